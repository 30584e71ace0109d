namespace RiskTool.Properties
{
    /// <summary>
    /// The add-in's toolbar icons, read from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("RiskTool.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Icon Braralia { get { return (System.Drawing.Icon)ResourceManager.GetObject("Braralia"); } }

        internal static System.Drawing.Icon BraraliaA { get { return (System.Drawing.Icon)ResourceManager.GetObject("BraraliaA"); } }

        internal static System.Drawing.Icon BraraliaB { get { return (System.Drawing.Icon)ResourceManager.GetObject("BraraliaB"); } }

        internal static System.Drawing.Icon BraraliaBCross { get { return (System.Drawing.Icon)ResourceManager.GetObject("BraraliaBCross"); } }

        internal static System.Drawing.Icon BraraliaC { get { return (System.Drawing.Icon)ResourceManager.GetObject("BraraliaC"); } }
    }
}
