namespace RiskTool
{
    using System;

    public sealed partial class ThisAddIn
    {
        private void ProjectSimulation()
        {
            throw new NotImplementedException("issue 7: ProjectSimulation()");
        }
    }
}
