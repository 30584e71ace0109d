using System;
using System.IO;

namespace RiskTool
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// Reads the risk register and the project's activity groups and opens the risk assessment
        /// wizard on them. The wizard writes its risk log as Output.csv in the register's folder.
        /// </summary>
        private void RiskAssessment(string lsv_RiskFile)
        {
            int lv_i, lv_j;
            if (!ReadRiskFile(lsv_RiskFile)) return;
            if (!ReadProjectData()) return;

            int[,] lm_RiskInputData = new int[GC.mv_nrr, 1];
            string[] lsa_RiskNames = new string[GC.mv_nrr];
            string[] lsa_RiskComments = new string[GC.mv_nrr];
            for (lv_i = 0; lv_i < GC.mv_nrr; lv_i++)
            {
                // Register columns: index; name; description; risk number; owner; comment
                lm_RiskInputData[lv_i, 0] = Convert.ToInt32(GC.msm_risk_data[lv_i, 3]);
                lsa_RiskNames[lv_i] = GC.msm_risk_data[lv_i, 1];
                lsa_RiskComments[lv_i] = GC.msm_risk_data[lv_i, 5];
            }

            string[] lsa_AGIDNames = new string[GC.mv_nrAG];
            double[] la_AGID_total_duration = new double[GC.mv_nrAG];
            int[] la_AG = new int[GC.mv_nrAG];
            int[] la_AGID_cardinality = new int[GC.mv_nrAG];
            for (lv_j = 0; lv_j < GC.mv_nrAG; lv_j++)
            {
                la_AG[lv_j] = GC.ma_trans_AGID2AG[lv_j];
                lsa_AGIDNames[lv_j] = GC.msm_AG_data[la_AG[lv_j], 1];
            }
            // Activities 1 .. nra-2 are the project's tasks; durations are in working days.
            for (lv_i = 1; lv_i < GC.mv_nra - 1; lv_i++)
            {
                lv_j = GC.ma_trans_AG2AGID[GC.ma_trans_a2AG[lv_i]];
                la_AGID_cardinality[lv_j]++;
                la_AGID_total_duration[lv_j] += GC.ma_act_dur[lv_i] * 60d * Convert.ToDouble(Application.ActiveProject.HoursPerDay);
            }

            RiskAssessmentForm lo_form = new RiskAssessmentForm(lm_RiskInputData, lsa_RiskNames, lsa_RiskComments, lsa_AGIDNames,
                la_AGID_total_duration, la_AG, la_AGID_cardinality, GC.mv_nrr, GC.mv_nrAG, GC.mv_max_scen,
                Path.Combine(Path.GetDirectoryName(lsv_RiskFile), "Output.csv"));
            lo_form.ShowDialog();
        }

        private void ProjectSimulation(string lsv_LogFile)
        {
            throw new NotImplementedException("issue 8: ProjectSimulation(string)");
        }
    }
}
