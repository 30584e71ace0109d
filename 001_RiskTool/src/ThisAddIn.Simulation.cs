/*
 * Turns the risk distributions left in GC into per-task figures in the project's custom fields.
 * ProjectSimulation sizes the GC network arrays from the active project and lets ReadProjectData
 * fill them. It then schedules the plan once with f_earl_queue and builds predecessor bins with
 * f_rec_pre. In each run it draws days with DrawDays, reschedules with f_rec_earl_new and follows
 * the critical links with f_rec_crit. Per-activity counters are divided by the run count only when
 * the fields are written, and ShowActivityGraphs runs last.
 */
namespace RiskTool
{
    using System;
    using Microsoft.Office.Interop.MSProject;

    public sealed partial class ThisAddIn
    {
        /// <summary>
        /// Monte Carlo simulation of the schedule. RiskSimulation must have left the per-activity
        /// distributions in GC.mm_dur_act, mm_dur_nac and mm_delay (percent per whole day), and
        /// RandomClass must be seeded. The planned schedule is one forward pass on the planned
        /// durations; each of the GC.mv_max_nrs runs draws active days, new work and delay for
        /// every activity and makes a forward pass on their sum. The results go to the custom
        /// fields: CRIT (share of runs on the critical path), SDP (share of runs starting later
        /// than planned), DEP (share of runs finishing past the deadline), AADD and AIDD (average
        /// active and inactive duration disruption in days), EXTRA_BUFFER (percentile of the
        /// simulated duration less the planned one, in minutes) and EPC (expected penalty).
        /// </summary>
        private void ProjectSimulation()
        {
            int lv_nrt, lv_nra, lv_nrrx, lv_max_AG, lv_max_UID, lv_max_rxUID, lv_nrb, lv_a, lv_r, lv_t;
            int lv_binnr = 15;
            // la_bin holds the 15 powers of two, 1 to 16384, one per slot of an int bin. lv_nrb is
            // the bin count; for example, 40 activities need ceil(40 / 15) = 3 bins.
            int[] la_bin = { 1, 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024, 2048, 4096, 8192, 16384 };
            // Used to turn DateDifference minutes into working days: with 8 hours a day, one day
            // is 480 minutes.
            double lv_HoursPerDay = Convert.ToDouble(Application.ActiveProject.HoursPerDay);

            // Sizes of the network the project gives.
            lv_nrt = Application.ActiveProject.Tasks.Count;
            // Two activities beyond the tasks, index 0 and lv_nra - 1, are never sampled. The
            // first is pinned to the project start, and the finish of the last gives the project
            // duration.
            lv_nra = 2;
            lv_max_AG = 1;
            lv_max_UID = 1;
            foreach (Task tsk in Application.ActiveProject.Tasks)
            {
                if (tsk.Summary.Equals(false))
                {
                    lv_nra++;
                    // lv_max_AG ends one past the largest group number of a non-summary task, so
                    // group numbers index the group arrays directly; groups 0, 3 and 5 give 6.
                    lv_max_AG = Math.Max(lv_max_AG, Convert.ToInt32(GetNumberField(tsk, GC.mv_custnrfield_AG)) + 1);
                }
                // UniqueIDs can have gaps, so ma_trans_UID2t is sized to the largest one plus one
                // and indexed by UniqueID.
                lv_max_UID = Math.Max(lv_max_UID, tsk.UniqueID + 1);
            }
            lv_nrrx = Application.ActiveProject.Resources.Count;
            lv_max_rxUID = 1;
            foreach (Resource rx in Application.ActiveProject.Resources)
                lv_max_rxUID = Math.Max(lv_max_rxUID, rx.UniqueID + 1);
            lv_nrb = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(lv_nra) / Convert.ToDouble(lv_binnr)));

            GC.mv_nrt = lv_nrt;
            GC.mv_nra = lv_nra;
            GC.mv_nrrx = lv_nrrx;
            // Keeps at least one resource slot when the project has no resources.
            GC.mm_tsk_rx_req = new double[lv_nrt, Math.Max(lv_nrrx, 1)];
            GC.mm_td_lag = new double[lv_nrt, lv_nrt];
            GC.mm_td_type = new int[lv_nrt, lv_nrt];
            GC.mm_act_suc_ID = new int[lv_nra, lv_nra];
            GC.mm_act_pre_ID = new int[lv_nra, lv_nra];
            GC.mm_tsk_members = new int[lv_nrt, lv_nrt];
            GC.mm_act_suc = new bool[lv_nra, lv_nra];
            GC.mm_td_lag_eday = new bool[lv_nrt, lv_nrt];
            GC.mca_tsk_cld = new Calendar[lv_nrt];
            GC.ma_tsk_start = new DateTime[lv_nrt];
            GC.ma_act_start = new DateTime[lv_nra];
            GC.ma_act_end = new DateTime[lv_nra];
            GC.mda_tsk_deadline = new DateTime[lv_nrt];
            GC.ma_tsk_cDate = new DateTime[lv_nrt];
            GC.msa_tsk_name = new string[lv_nrt];
            GC.ma_rx_ava = new double[Math.Max(lv_nrrx, 1)];
            GC.ma_tsk_dur = new double[lv_nrt];
            GC.ma_act_dur = new double[lv_nra];
            GC.ma_tsk_fixpen = new double[lv_nrt];
            GC.ma_tsk_varpen = new double[lv_nrt];
            GC.ma_tsk_ADDC = new double[lv_nrt];
            GC.ma_tsk_IDDC = new double[lv_nrt];
            GC.ma_tsk_RC = new double[lv_nrt];
            GC.ma_tsk_extra_buffer = new double[lv_nrt];
            GC.ma_tsk_current_buffer = new double[lv_nrt];
            GC.ma_tsk_current_internal_buffer = new double[lv_nrt];
            GC.ma_trans_UID2t = new int[lv_max_UID];
            GC.ma_trans_a2t = new int[lv_nra];
            GC.ma_trans_t2a = new int[lv_nrt];
            GC.ma_trans_UID2rx = new int[lv_max_rxUID];
            GC.ma_act_nrs = new int[lv_nra];
            GC.ma_act_nrp = new int[lv_nra];
            GC.ma_tsk_nrm = new int[lv_nrt];
            GC.ma_trans_a2AG = new int[lv_nra];
            int[] la_trans_a2AGID = new int[lv_nra];
            GC.ma_trans_AG2AGID = new int[lv_max_AG];
            GC.ma_trans_AGID2AG = new int[lv_max_AG];
            GC.ma_tsk_cType = new int[lv_nrt];
            GC.ma_tsk_eday = new bool[lv_nrt];
            GC.ma_tsk_railway = new bool[lv_nrt];
            GC.ma_tsk_deadline = new bool[lv_nrt];
            GC.mdv_proj_start = Convert.ToDateTime(Application.ActiveProject.Start);
            GC.mdv_proj_end = Convert.ToDateTime(Application.ActiveProject.Finish);

            // ReadProjectData fills the arrays in place. On false the method ends before any run
            // and no custom field is changed.
            if (!ReadProjectData(GC.mm_tsk_rx_req, GC.mm_td_lag, GC.mm_td_type, GC.mm_act_suc_ID, GC.mm_act_pre_ID, GC.mm_tsk_members,
                GC.mm_act_suc, GC.mm_td_lag_eday, GC.mca_tsk_cld, GC.ma_tsk_start, GC.ma_act_start, GC.ma_act_end, GC.mda_tsk_deadline,
                GC.ma_tsk_cDate, GC.msa_tsk_name, GC.ma_rx_ava, GC.ma_tsk_dur, GC.ma_act_dur, GC.ma_tsk_fixpen, GC.ma_tsk_varpen,
                GC.ma_tsk_ADDC, GC.ma_tsk_IDDC, GC.ma_tsk_RC, GC.ma_tsk_extra_buffer, GC.ma_tsk_current_buffer,
                GC.ma_tsk_current_internal_buffer, GC.ma_trans_UID2t, GC.ma_trans_a2t, GC.ma_trans_t2a, GC.ma_trans_UID2rx,
                GC.ma_act_nrs, GC.ma_act_nrp, GC.ma_tsk_nrm, GC.ma_trans_a2AG, la_trans_a2AGID, GC.ma_trans_AG2AGID,
                GC.ma_trans_AGID2AG, GC.ma_tsk_cType, GC.ma_tsk_eday, GC.ma_tsk_railway, GC.ma_tsk_deadline,
                GC.mdv_proj_start, GC.mdv_proj_end, lv_nrt, lv_nra, 0, lv_max_AG, lv_nrrx))
            {
                return;
            }

            // Planned schedule: one pass over the activities in predecessor order.
            double[,] lm_act_dur = new double[lv_nra, 10];
            int[,] lm_crit = new int[lv_nra, lv_nra];
            int[] la_nr_crit = new int[lv_nra];
            DateTime[] la_start_plan = new DateTime[lv_nra];
            DateTime[] la_end_plan = new DateTime[lv_nra];
            DateTime[] lda_end_temp = new DateTime[lv_nra];
            DateTime[] lda_start_temp = new DateTime[lv_nra];
            bool[] la_done = new bool[lv_nra];
            for (lv_a = 0; lv_a < lv_nra; lv_a++)
                lm_act_dur[lv_a, 9] = GC.ma_act_dur[lv_a];
            // Each outer pass schedules the first unscheduled activity whose predecessors are all
            // done, then breaks, so lv_nra passes schedule in predecessor order. With A before B,
            // pass one takes A and pass two B. An activity whose predecessors never all get done
            // stays unscheduled.
            for (int lv_count = 0; lv_count < lv_nra; lv_count++)
            {
                for (lv_a = 0; lv_a < lv_nra; lv_a++)
                {
                    bool lb_ready = !la_done[lv_a];
                    for (int i = 0; lb_ready && i < GC.ma_act_nrp[lv_a]; i++)
                        lb_ready = la_done[GC.mm_act_pre_ID[lv_a, i]];
                    if (lb_ready)
                    {
                        // This pass gives the planned dates that the runs compare with:
                        // la_start_plan in the late-start count and la_end_plan in the penalty
                        // base.
                        f_earl_queue(lm_act_dur, lm_crit, la_nr_crit, la_end_plan, la_start_plan, lda_end_temp, lda_start_temp, la_start_plan,
                            lv_nra, true, GC.mm_td_lag, GC.mm_td_type, GC.mm_act_suc_ID, GC.mm_act_pre_ID, GC.mm_td_lag_eday, GC.mca_tsk_cld,
                            GC.ma_tsk_cDate, GC.ma_trans_a2t, GC.ma_act_nrs, GC.ma_act_nrp, GC.ma_tsk_cType, GC.ma_tsk_eday, GC.ma_tsk_railway,
                            GC.mdv_proj_start, lv_a);
                        la_done[lv_a] = true;
                        break;
                    }
                }
            }

            // Transitive predecessor sets, as f_rec_earl_new needs them.
            int[,] lm_bin_pre = new int[lv_nra, lv_nrb];
            for (lv_a = 0; lv_a < lv_nra; lv_a++)
                f_rec_pre(lm_bin_pre, la_bin, lv_a, lv_a, lv_binnr);

            // Every average divides by this count, and it must be at least 1; with 0 the
            // percentile index below becomes -1.
            int lv_nrs = GC.mv_max_nrs;
            double[,] lm_sim_dur = new double[lv_nra, lv_nrs];
            double[] la_crit = new double[lv_nra];
            double[] la_late_start = new double[lv_nra];
            double[] la_late_deadline = new double[lv_nra];
            double[] la_active = new double[lv_nra];
            double[] la_inactive = new double[lv_nra];
            double[] la_penalty = new double[lv_nra];
            GC.ma_dur_proj = new double[lv_nrs];

            // Scratch arrays for f_rec_earl_new, allocated once and passed to every run.
            DateTime[,] ldm_imposed = new DateTime[lv_nra + 1, lv_nra];
            DateTime[,] ldm_imposed2 = new DateTime[lv_nra + 1, lv_nra];
            bool[,] lm_strong_impose = new bool[lv_nra + 1, lv_nra];
            Calendar[] lca_temp = new Calendar[lv_nra + 1];
            DateTime[] lda_temp = new DateTime[lv_nra + 1];
            DateTime[] la_start_earl = new DateTime[lv_nra];
            DateTime[] la_end_earl = new DateTime[lv_nra];
            int[] la_rank = new int[lv_nra];
            int[] la_fin_act = new int[lv_nra];
            for (lv_r = 0; lv_r < lv_nrs; lv_r++)
            {
                for (lv_a = 1; lv_a < lv_nra - 1; lv_a++)
                {
                    // The three draws per activity keep this order, so the same seed of
                    // RandomClass reproduces the same runs.
                    int lv_active = DrawDays(GC.mm_dur_act, lv_a);
                    int lv_new = DrawDays(GC.mm_dur_nac, lv_a);
                    int lv_delay = DrawDays(GC.mm_delay, lv_a);
                    // Overwrites the planned duration, in whole days: 5 active, 1 new and 2 delay
                    // give 8.
                    lm_act_dur[lv_a, 9] = lv_active + lv_new + lv_delay;
                    lm_sim_dur[lv_a, lv_r] = lm_act_dur[lv_a, 9];
                    // Active disruption is measured against the planned duration and can be
                    // negative. Planned 7 with draws 5 and 1 adds -1.
                    la_active[lv_a] += lv_active + lv_new - GC.ma_act_dur[lv_a];
                    la_inactive[lv_a] += lv_delay;
                }

                int[] la_bin_fin = new int[lv_nrb];
                int[] la_bin_bus = new int[lv_nrb];
                bool[] la_bool = new bool[lv_nra];
                // A fresh la_nr_crit keeps the critical links of the previous run from carrying
                // over.
                la_nr_crit = new int[lv_nra];
                // Bit 1 of bin 0 and la_bool[0] mark activity 0 as placed, at the project start,
                // before the recursive pass begins.
                la_bin_bus[0] = 1;
                la_bool[0] = true;
                la_fin_act[0] = 0;
                la_start_earl[0] = GC.mdv_proj_start;
                la_end_earl[0] = GC.mdv_proj_start;
                f_rec_earl_new(ldm_imposed, ldm_imposed2, lm_strong_impose, lca_temp, lda_temp, lm_act_dur, lm_bin_pre, lm_crit, la_nr_crit,
                    la_rank, la_bin_fin, la_bin_bus, la_bin, la_end_earl, la_start_earl, lda_end_temp, lda_start_temp, la_start_plan,
                    la_fin_act, la_bool, lv_nrb, 1, lv_binnr, lv_nra, lv_nra, false, GC.mm_td_lag, GC.mm_td_type, GC.mm_act_suc_ID,
                    GC.mm_act_pre_ID, GC.mm_td_lag_eday, GC.mca_tsk_cld, GC.ma_tsk_cDate, GC.ma_trans_a2t, GC.ma_act_nrs, GC.ma_act_nrp,
                    GC.ma_tsk_cType, GC.ma_tsk_eday, GC.ma_tsk_railway, GC.mdv_proj_start, 0, lv_HoursPerDay);

                // Run duration in working days on the project calendar. For example, 4800 minutes
                // at 8 hours a day is 10 days.
                GC.ma_dur_proj[lv_r] = Convert.ToDouble(Application.DateDifference(GC.mdv_proj_start, la_end_earl[lv_nra - 1], Application.ActiveProject.Calendar)) / (60d * lv_HoursPerDay);
                bool[] lb_crit = new bool[lv_nra];
                lb_crit[lv_nra - 1] = true;
                // Starts at the end activity and marks every activity reached backwards through
                // the critical links of this run.
                f_rec_crit(lm_crit, la_nr_crit, lb_crit, lv_nra - 1);
                for (lv_a = 1; lv_a < lv_nra - 1; lv_a++)
                {
                    if (lb_crit[lv_a]) la_crit[lv_a]++;
                    // Only a strictly later start counts. An equal start does not.
                    if (la_start_earl[lv_a] > la_start_plan[lv_a]) la_late_start[lv_a]++;
                    lv_t = GC.ma_trans_a2t[lv_a];
                    if (GC.ma_tsk_deadline[lv_t] && la_end_earl[lv_a] > GC.mda_tsk_deadline[lv_t])
                    {
                        la_late_deadline[lv_a]++;
                        // Lateness in working days on the project calendar.
                        double lv_late = Convert.ToDouble(Application.DateDifference(GC.mda_tsk_deadline[lv_t], la_end_earl[lv_a], Application.ActiveProject.Calendar)) / (60d * lv_HoursPerDay);
                        if (GC.mv_penalty_formula == 1)
                        {
                            double lv_plan = Convert.ToDouble(Application.DateDifference(GC.mdv_proj_start, la_end_plan[lv_a], Application.ActiveProject.Calendar)) / (60d * lv_HoursPerDay);
                            // Formula 1 grows with the square of lateness over planned finish.
                            // Appraisal sum 100000, 2 days late and a planned finish 20 days after
                            // the project start give 0.45 * 100000 * 4 / 400 = 450.
                            la_penalty[lv_a] += 0.45 * GC.mv_appraisal_sum * lv_late * lv_late / (lv_plan * lv_plan);
                        }
                        else
                        {
                            // Otherwise a fixed amount plus a daily rate: 500 fixed, 100 a day and
                            // 3 days late give 800.
                            la_penalty[lv_a] += GC.ma_tsk_fixpen[lv_t] + GC.ma_tsk_varpen[lv_t] * lv_late;
                        }
                    }
                }
            }

            foreach (Task tsk in Application.ActiveProject.Tasks)
            {
                lv_a = GC.ma_trans_t2a[GC.ma_trans_UID2t[tsk.UniqueID]];
                // Tasks whose translation gives -1 have no activity and keep their fields.
                if (lv_a > -1)
                {
                    double[] la_sorted = new double[lv_nrs];
                    for (lv_r = 0; lv_r < lv_nrs; lv_r++)
                        la_sorted[lv_r] = lm_sim_dur[lv_a, lv_r];
                    la_sorted = QuickSortDouble(la_sorted, lv_nrs);
                    // Index of the percentile in the sorted run durations, clamped to the array.
                    // With 90 percent and 1000 runs it is ceil(900) - 1 = 899, the 900th smallest.
                    int lv_p = Math.Min(lv_nrs - 1, Math.Max(0, Convert.ToInt32(Math.Ceiling(GC.mv_act_percentile / 100d * lv_nrs)) - 1));
                    // The buffer is never negative. A percentile below the planned duration gives
                    // 0.
                    double lv_buffer = Math.Max(0d, la_sorted[lv_p] - GC.ma_act_dur[lv_a]);

                    SetNumberField(tsk, GC.mv_custnrfield_CRIT, la_crit[lv_a] / lv_nrs);
                    SetNumberField(tsk, GC.mv_custnrfield_SDP, la_late_start[lv_a] / lv_nrs);
                    SetNumberField(tsk, GC.mv_custnrfield_DEP, la_late_deadline[lv_a] / lv_nrs);
                    SetNumberField(tsk, GC.mv_custnrfield_AADD, la_active[lv_a] / lv_nrs);
                    SetNumberField(tsk, GC.mv_custnrfield_AIDD, la_inactive[lv_a] / lv_nrs);
                    // Days become minutes for the duration field, rounded to an int: 1.5 days at 8
                    // hours a day is 720.
                    SetDurationField(tsk, GC.mv_custdurationfield_EXTRA_BUFFER, Convert.ToInt32(lv_buffer * 60d * lv_HoursPerDay));
                    // Divided by all runs, including those that met the deadline, so this is a
                    // mean penalty per run.
                    SetCostField(tsk, GC.mv_custcostfield_EPC, la_penalty[lv_a] / lv_nrs);
                }
            }

            ShowActivityGraphs();
        }

        /// <summary>
        /// Draws a whole number of days from an activity's distribution (percent per day).
        /// </summary>
        private int DrawDays(double[,] lm_dist, int lv_act)
        {
            // Picks the first day whose running sum of percentages exceeds a uniform number in [0,
            // 100). With 30 on day 4 and 70 on day 5, u = 25 gives 4 and u = 50 gives 5. If the
            // sum stays below u, the last day with a positive share is returned, and 0 when the
            // table is empty. RandomClass must be set.
            double lv_u = RandomClass.NextDouble() * 100d;
            double lv_sum = 0;
            int lv_last = 0;
            for (int lv_d = 0; lv_d < GC.mv_dur_max; lv_d++)
            {
                if (lm_dist[lv_act, lv_d] > 0)
                {
                    lv_sum += lm_dist[lv_act, lv_d];
                    lv_last = lv_d;
                    if (lv_u < lv_sum) return lv_d;
                }
            }
            return lv_last;
        }
    }
}
