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

        /// <summary>
        /// Simulates the project under the risks of a risk log written by the risk assessment
        /// wizard: one row per risk, activity group and scenario after a header line, with the
        /// risk index in column 0, the group number in column 3, the impact type in column 5 and
        /// the parameters in columns 7 to 20, read into the same slots of GC.mm_PAR. Rows of a
        /// group the project does not have are ignored.
        /// </summary>
        private void ProjectSimulation(string lsv_LogFile)
        {
            int lv_i, lv_rid, lv_ag;
            if (!ReadProjectData()) return;

            string[] lsa_lines = File.ReadAllLines(lsv_LogFile);
            GC.mv_nrr = 0;
            for (lv_i = 1; lv_i < lsa_lines.Length; lv_i++)
                GC.mv_nrr = Math.Max(GC.mv_nrr, Convert.ToInt32(lsa_lines[lv_i].Split(GC.ms_sep_csv[0])[0]) + 1);

            GC.ma_nrAG_under_risk = new int[GC.mv_nrr];
            GC.mm_AG_under_risk = new bool[GC.mv_nrr, GC.mv_nrAG];
            GC.mm_IMP_ID = new int[GC.mv_nrr, GC.mv_nrAG];
            GC.mm_PAR = new double[GC.mv_nrr, GC.mv_nrAG, GC.mv_max_nri2];
            for (lv_i = 1; lv_i < lsa_lines.Length; lv_i++)
            {
                string[] lsa_cells = lsa_lines[lv_i].Split(GC.ms_sep_csv[0]);
                lv_rid = Convert.ToInt32(lsa_cells[0]);
                lv_ag = GC.ma_trans_AG2AGID[Convert.ToInt32(lsa_cells[3])];
                if (lv_ag > -1)
                {
                    if (!GC.mm_AG_under_risk[lv_rid, lv_ag])
                        GC.ma_nrAG_under_risk[lv_rid]++;
                    GC.mm_AG_under_risk[lv_rid, lv_ag] = true;
                    GC.mm_IMP_ID[lv_rid, lv_ag] = Convert.ToInt32(lsa_cells[5]);
                    for (int lv_p = 7; lv_p < GC.mv_max_nri2; lv_p++)
                        GC.mm_PAR[lv_rid, lv_ag, lv_p] = Convert.ToDouble(lsa_cells[lv_p]);
                }
            }

            RiskSimulation();
            // A fixed seed makes the project simulation repeatable between runs.
            RandomClass = new Random(1000);
            ProjectSimulation();
        }
    }
}
