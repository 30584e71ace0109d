/*
 * Dialog that plots, for activity GC.mv_cra, four day tables from GC as curves over whole days.
 * All four are cut at the same last day, taken from the total-duration table, so they share one x
 * range. GC.mv_cra and the four tables must be filled before the form is constructed.
 */
namespace RiskTool
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ZedGraph;

    /// <summary>
    /// The distributions of activity GC.mv_cra after RiskSimulation: total duration, active
    /// duration, new work and delay, in percent of the runs per whole day.
    /// </summary>
    public class ZGraph1 : Form
    {
        private ZedGraphControl ZdGrphCntrl0;
        private Button Bttn0;

        public ZGraph1()
        {
            ZdGrphCntrl0 = new ZedGraphControl();
            ZdGrphCntrl0.Location = new Point(10, 10);
            ZdGrphCntrl0.Size = new Size(600, 400);
            GraphPane lo_pane = ZdGrphCntrl0.GraphPane;
            // The title is the task name, reached from the activity index through ma_trans_a2t.
            lo_pane.Title.Text = GC.msa_tsk_name[GC.ma_trans_a2t[GC.mv_cra]];
            lo_pane.XAxis.Title.Text = "Days";
            lo_pane.YAxis.Title.Text = "% of runs";
            lo_pane.AddCurve("Duration", Points(GC.mm_dur_out), Color.Black, SymbolType.Circle);
            lo_pane.AddCurve("Active duration", Points(GC.mm_dur_act), Color.Blue, SymbolType.None);
            lo_pane.AddCurve("New work", Points(GC.mm_dur_nac), Color.Green, SymbolType.None);
            lo_pane.AddCurve("Delay", Points(GC.mm_delay), Color.Red, SymbolType.None);
            // AxisChange recomputes the axis ranges from the curves just added. Without it the
            // axes keep their default scale.
            ZdGrphCntrl0.AxisChange();

            Bttn0 = new Button();
            Bttn0.Location = new Point(10, 420);
            Bttn0.Size = new Size(125, 25);
            Bttn0.Text = "OK";
            Bttn0.DialogResult = DialogResult.OK;

            this.Controls.Add(ZdGrphCntrl0);
            this.Controls.Add(Bttn0);
            this.ClientSize = new Size(620, 455);
            // Enter also presses OK, which closes the dialog with OK.
            this.AcceptButton = Bttn0;
            this.Text = "Activity Distributions";
        }

        /// <summary>
        /// The days from 0 to one past the longest simulated duration of the activity.
        /// </summary>
        private static PointPairList Points(double[,] lm_dist)
        {
            int lv_last = 0;
            for (int lv_d = 0; lv_d < GC.mv_dur_max; lv_d++)
                if (GC.mm_dur_out[GC.mv_cra, lv_d] > 0) lv_last = lv_d;
            PointPairList lo_points = new PointPairList();
            // One day past the last positive one, but never beyond the last index: if the last
            // positive day is 12, days 0 to 13 are plotted.
            for (int lv_d = 0; lv_d <= Math.Min(lv_last + 1, GC.mv_dur_max - 1); lv_d++)
                lo_points.Add(lv_d, lm_dist[GC.mv_cra, lv_d]);
            return lo_points;
        }
    }
}
