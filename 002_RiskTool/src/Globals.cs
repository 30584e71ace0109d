namespace RiskTool
{
    /// <summary>
    /// The running add-in, set by ThisAddIn.Initialize.
    /// </summary>
    internal sealed partial class Globals
    {
        internal static ThisAddIn ThisAddIn;
    }
}
