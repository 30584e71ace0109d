/*
 * Marks every activity reachable from a starting activity by walking, depth first, the successor
 * lists stored row by row in a matrix.
 */
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using ZedGraph;


namespace RiskTool
{
    public sealed partial class ThisAddIn
    {
        private void f_rec_crit(int[,] lm_crit, int[] la_nr_crit, bool[] la_crit, int lv_current_act)
        {
            // Only the first la_nr_crit[lv_current_act] columns of the row hold entries; with a
            // count of 2, columns 0 and 1 are read.
            for (int fr_crit = 0; fr_crit < la_nr_crit[lv_current_act]; fr_crit++)
            {
                // Only the successors are flagged, so the starting activity stays unmarked unless
                // another path reaches it.
                la_crit[lm_crit[lv_current_act, fr_crit]] = true;
                f_rec_crit(lm_crit, la_nr_crit, la_crit, lm_crit[lv_current_act, fr_crit]);
            };
        }
    }
}
