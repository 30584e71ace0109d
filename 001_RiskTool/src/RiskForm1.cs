/*
 * Shows one grid row per pair of risk and activity group, in risk-major order, filled with
 * defaults: not under risk, the first impact type and zero for every parameter. The OK handler
 * reads the rows back with the same index arithmetic. It builds new arrays and hands them to GC
 * only after every row has parsed, then closes the form with OK. GC must already hold the counts,
 * the risk and group names, the group translation, the language strings and the parameter
 * questions when the form is constructed.
 */
namespace RiskTool
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Entry of the risks: one row per risk of the risk file and activity group of the project,
    /// with whether the group is under the risk, the impact type and the parameters F1 to E1
    /// (slots 7 to 20 of GC.mm_PAR). OK stores them in GC for OutputWriter and RiskSimulation.
    /// </summary>
    public class RiskForm1 : Form
    {
        /// <summary>
        /// The 14 grid parameters go to slots 7 to 20 of the third dimension of mm_PAR, so
        /// GC.mv_max_nri2 must be at least 21 or the store in the OK handler throws.
        /// </summary>
        private const int lv_first_PAR = 7;
        private const int lv_nr_PAR = 14;
        private DataGridView DtGrdVw0;
        private Button Bttn0;

        public RiskForm1()
        {
            int lv_i, lv_j, lv_k;
            DtGrdVw0 = new DataGridView();
            DtGrdVw0.Location = new System.Drawing.Point(10, 10);
            DtGrdVw0.Size = new System.Drawing.Size(900, 300);
            DtGrdVw0.AllowUserToAddRows = false;
            DtGrdVw0.Columns.Add("Risk", "Risk");
            DtGrdVw0.Columns.Add("AG", "Activity Group");
            DtGrdVw0.Columns[0].ReadOnly = true;
            DtGrdVw0.Columns[1].ReadOnly = true;
            DtGrdVw0.Columns.Add(new DataGridViewCheckBoxColumn());
            DtGrdVw0.Columns[2].HeaderText = "Under Risk";
            DataGridViewComboBoxColumn lo_impact = new DataGridViewComboBoxColumn();
            lo_impact.HeaderText = "Impact Type";
            // Impact kinds 0 to 3 are named by lines 21 to 24 of the language file.
            for (lv_k = 0; lv_k < 4; lv_k++)
                lo_impact.Items.Add(GC.msa_lang_data[18 + lv_k]);
            DtGrdVw0.Columns.Add(lo_impact);
            for (lv_k = 0; lv_k < lv_nr_PAR; lv_k++)
            {
                // Grid column 4 + k carries parameter k. Its header is column 0 of the question
                // table and its tooltip is column 9.
                DtGrdVw0.Columns.Add("PAR" + lv_k, GC.msm_PARQuestions[lv_k, 0]);
                DtGrdVw0.Columns[4 + lv_k].ToolTipText = GC.msm_PARQuestions[lv_k, 9];
            }
            for (lv_i = 0; lv_i < GC.mv_nrr; lv_i++)
            {
                for (lv_j = 0; lv_j < GC.mv_nrAG; lv_j++)
                {
                    object[] la_row = new object[4 + lv_nr_PAR];
                    la_row[0] = GC.msm_risk_data[lv_i, 1];
                    // lv_j is a group index. ma_trans_AGID2AG turns it into the group number that
                    // indexes msm_AG_data.
                    la_row[1] = GC.msm_AG_data[GC.ma_trans_AGID2AG[lv_j], 1];
                    la_row[2] = false;
                    // The default is the first item of the impact list, so an untouched row reads
                    // back as impact 0.
                    la_row[3] = GC.msa_lang_data[18];
                    for (lv_k = 0; lv_k < lv_nr_PAR; lv_k++)
                        la_row[4 + lv_k] = "0";
                    // Rows are added risk by risk, so row = risk * mv_nrAG + group. With 3 groups,
                    // risk 2 and group 1 is row 7. The OK handler relies on this order.
                    DtGrdVw0.Rows.Add(la_row);
                }
            }

            Bttn0 = new Button();
            Bttn0.Location = new System.Drawing.Point(10, 320);
            Bttn0.Size = new System.Drawing.Size(125, 25);
            Bttn0.Text = "OK";
            Bttn0.Click += new EventHandler(this.Bttn0_Click);

            this.Controls.Add(DtGrdVw0);
            this.Controls.Add(Bttn0);
            this.ClientSize = new System.Drawing.Size(920, 355);
            this.Text = "Risks";
        }

        /// <summary>
        /// Stores the rows in GC; an empty parameter counts as 0.
        /// </summary>
        private void Bttn0_Click(object sender, EventArgs e)
        {
            int lv_i, lv_j, lv_k, lv_row;
            int[] la_nrAG_under_risk = new int[GC.mv_nrr];
            bool[,] lm_AG_under_risk = new bool[GC.mv_nrr, GC.mv_nrAG];
            int[,] lm_IMP_ID = new int[GC.mv_nrr, GC.mv_nrAG];
            double[,,] lm_PAR = new double[GC.mv_nrr, GC.mv_nrAG, GC.mv_max_nri2];
            // EndEdit commits the cell still being edited. Without it, the last value typed would
            // not be read.
            DtGrdVw0.EndEdit();
            for (lv_i = 0; lv_i < GC.mv_nrr; lv_i++)
            {
                for (lv_j = 0; lv_j < GC.mv_nrAG; lv_j++)
                {
                    lv_row = lv_i * GC.mv_nrAG + lv_j;
                    DataGridViewRow lo_row = DtGrdVw0.Rows[lv_row];
                    // An unset checkbox value converts to false.
                    lm_AG_under_risk[lv_i, lv_j] = Convert.ToBoolean(lo_row.Cells[2].Value);
                    if (lm_AG_under_risk[lv_i, lv_j])
                        la_nrAG_under_risk[lv_i]++;
                    // The impact ID is the position of the chosen text in the combo list, 0 to 3
                    // in the order added in the constructor.
                    lm_IMP_ID[lv_i, lv_j] = ((DataGridViewComboBoxColumn)DtGrdVw0.Columns[3]).Items.IndexOf(lo_row.Cells[3].Value);
                    for (lv_k = 0; lv_k < lv_nr_PAR; lv_k++)
                    {
                        string lsv_value = Convert.ToString(lo_row.Cells[4 + lv_k].Value);
                        lm_PAR[lv_i, lv_j, lv_first_PAR + lv_k] = string.IsNullOrEmpty(lsv_value) ? 0 : Convert.ToDouble(lsv_value);
                    }
                }
            }
            // The four arrays are replaced whole. Slots 0 to 6 of every mm_PAR entry stay 0.
            GC.ma_nrAG_under_risk = la_nrAG_under_risk;
            GC.mm_AG_under_risk = lm_AG_under_risk;
            GC.mm_IMP_ID = lm_IMP_ID;
            GC.mm_PAR = lm_PAR;
            // Setting DialogResult on a modal form closes it and returns OK to ShowDialog.
            this.DialogResult = DialogResult.OK;
        }
    }
}
