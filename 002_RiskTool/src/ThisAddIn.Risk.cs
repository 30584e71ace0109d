using System;

namespace RiskTool
{
    public partial class ThisAddIn
    {
        private void RiskAssessment(string lsv_RiskFile)
        {
            throw new NotImplementedException("issue 6: RiskAssessment(string)");
        }

        private void ProjectSimulation(string lsv_LogFile)
        {
            throw new NotImplementedException("issue 8: ProjectSimulation(string)");
        }
    }
}
