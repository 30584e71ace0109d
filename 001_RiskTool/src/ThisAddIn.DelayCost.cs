/*
 * Prices deadline overruns in the active MS Project plan and spreads the cost over the activities
 * that drive them. ProjectSimulationCDC builds a bit mask of transitive predecessors for each
 * activity with f_rec_pre. It then runs the earliest-time pass f_rec_earl twice: once with
 * buffered static durations and once with current durations alone. Each deadline task whose latest
 * member ends after its deadline yields a penalty. That delay is traced through f_rec_crit and
 * f_rec_CDC, and each activity's resulting pav_expval share weights its part of the penalty.
 * Everything after ReadProjectData reads the shared GC tables, and the results go back into each
 * task's custom cost and number fields.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Office=Microsoft.Office.Core;
using MSProject = Microsoft.Office.Interop.MSProject;
using ZedGraph;


namespace RiskTool
{
    public sealed partial class ThisAddIn
    {
        /// <summary>
        /// Runs the whole delay-cost computation against Application.ActiveProject, so a project
        /// must be open and the custom field IDs in GC must be set.
        /// </summary>
        private void ProjectSimulationCDC()
        {
            // Copies MSProject data informat to common data structures.

            ReadProjectData();


            // Creates for each activity a bit mask of all (transitive) predecessors of the task.

            int e, f, g;

            int la_nra = GC.mv_nra; // Active nr activities - just to make it easier.

            // Each int in a mask row holds 15 flags, one per activity, so every flag fits among
            // the 15 powers of two in la_bin.
            int la_binnr = 15;
            // Ints needed per activity row, rounded up: 40 activities give ceil(40/15) = 3 ints,
            // covering activity IDs 0 to 44.
            int la_bintmp = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(la_nra) / Convert.ToDouble(la_binnr)));

            // One day after DateTime.MinValue; passed unchanged to every f_rec_CDC call.
            DateTime lv_dt_sd = System.DateTime.MinValue;
            lv_dt_sd = lv_dt_sd.AddDays(1);
            int[,] lm_bin_unrel;
            // Powers of two 2^0 to 2^14; la_bin[k] is the flag for the k-th activity inside a
            // 15-activity block.
            int[] la_bin = { 1, 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024, 2048, 4096, 8192, 16384 };
            lm_bin_unrel = new int[la_nra, la_bintmp];
            for (e = 0; e < la_nra; e++)
            {
                for (g = 0; g < la_bintmp; g++)
                {
                    lm_bin_unrel[e, g] = 0;
                }
                // Row e is cleared first, then gets a flag for every activity reachable backwards
                // from e through predecessor links.
                f_rec_pre(lm_bin_unrel, la_bin, e, e, la_binnr);
            }

            // Computes the static duration of each activity (baseline or current duration plus buffer).

            int[] lm_myduration = new int[la_nra];
            int[] la_earlstop = new int[la_nra];
            int[] pmmy_dif = new int[la_nra];
            int[] pam_static = new int[la_nra];
            pam_static[0] = 0;
            pam_static[la_nra - 1] = 0;
            int lv_ID;
            int lv_act;

            // With a baseline, static durations use each task's baseline duration, otherwise its
            // current duration; both come in minutes.
            if (Convert.ToDouble(Application.ActiveProject.BaselineDuration) > 0)
            {

                foreach (MSProject.Task tsk in Application.ActiveProject.Tasks)
                {
                    // Tasks are matched through their UniqueID; an activity index of -1 marks a
                    // task outside the network, which is skipped.
                    lv_ID = GC.ma_trans_UID2t[tsk.UniqueID];
                    lv_act = GC.ma_trans_t2a[lv_ID];
                    if (lv_act > -1)
                    {
                        if (GC.ma_tsk_eday[lv_ID] == false)
                        {
                            // Minutes become working days via HoursPerDay, rounded to the nearest
                            // day by Convert.ToInt32, with halves going to the even day: 2400
                            // minutes at 8 hours per day give 5 days.
                            pam_static[lv_act] = Convert.ToInt32(Convert.ToDouble(tsk.BaselineDuration) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay)));
                        }
                        else
                        {
                            // Elapsed-duration tasks count all 24 hours of a day: 2880 minutes
                            // give 2 days.
                            pam_static[lv_act] = Convert.ToInt32(Convert.ToDouble(tsk.BaselineDuration) / (60 * 24));
                        }
                        // The task's extra buffer is added on top, so the first scheduling pass
                        // includes it.
                        pam_static[lv_act] = pam_static[lv_act] + Convert.ToInt32(GC.ma_tsk_extra_buffer[lv_ID]);
                    }
                }
            }
            else
            {
                foreach (MSProject.Task tsk in Application.ActiveProject.Tasks)
                {
                    lv_ID = GC.ma_trans_UID2t[tsk.UniqueID];
                    lv_act = GC.ma_trans_t2a[lv_ID];
                    if (lv_act > -1)
                    {
                        if (GC.ma_tsk_eday[lv_ID] == false)
                        {
                            pam_static[lv_act] = Convert.ToInt32(Convert.ToDouble(tsk.Duration) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay)));
                        }
                        else
                        {
                            pam_static[lv_act] = Convert.ToInt32(Convert.ToDouble(tsk.Duration) / (60 * 24));
                        }

                        pam_static[lv_act] = pam_static[lv_act] + Convert.ToInt32(GC.ma_tsk_extra_buffer[lv_ID]);
                    }
                }
            }


            for (e = 0; e < la_nra; e++)
            {
                // The first pass uses the static durations as working durations; the early-stop
                // and difference arrays start at zero.
                lm_myduration[e] = pam_static[e];
                la_earlstop[e] = 0;
                pmmy_dif[e] = 0;
            }

            // Computes earliest start and end times.
            // Declarations
            DateTime[] la_mintime = new DateTime[la_nra];
            DateTime[] la_minstart = new DateTime[la_nra];
            DateTime[] la_maxend = new DateTime[la_nra];
            DateTime[] la_maxstart = new DateTime[la_nra];
            int[] lm_binmask_single = new int[la_nra];
            int[,] lm_binmask = new int[la_nra, la_nra];
            int[] lm_criticalpath = new int[la_nra];
            int[] lm_critbintmp = new int[la_bintmp];
            int[] lm_critidxtmp = new int[la_bintmp];
            int[] la_pps = new int[la_nra];
            bool[] lm_bf_evaluated = new bool[la_nra];

            int lv_af_actpnt = la_nra;
            int lv_actpnt;
            lm_criticalpath[0] = la_nra - 1;
            for (e = 0; e < la_nra; e++)
            {
                lm_binmask_single[e] = 0;
                lm_bf_evaluated[e] = false;
            }

            for (e = 0; e < la_bintmp; e++)
            {
                lm_critbintmp[e] = 0;
                lm_critidxtmp[e] = 0;
            }

            for (e = 0; e < la_nra; e++)
            {
                // Every activity's times start at the project start date before f_rec_earl fills
                // them.
                la_maxend[e] = GC.mdv_proj_start;
                la_mintime[e] = la_maxend[e];
            }

            // Seeds state for f_rec_earl: activity 0 is marked evaluated and stored first in
            // la_pps.
            lm_critidxtmp[0] = 1;
            lv_actpnt = 1;
            la_pps[0] = 0;
            lm_bf_evaluated[0] = true;
            // First pass: la_mintime and la_maxend receive the schedule with buffered durations.
            // la_mintime later supplies the default project deadline, and both arrays are passed
            // to f_rec_CDC.
            f_rec_earl(lm_bin_unrel, lm_binmask, lm_binmask_single, lm_criticalpath, lm_critbintmp, lm_critidxtmp, la_bin, la_mintime, la_maxend, la_maxstart, la_minstart, pam_static, lm_myduration, la_earlstop, pmmy_dif, la_pps, lm_bf_evaluated, la_bintmp, lv_actpnt, la_binnr, lv_af_actpnt);
            // Working durations are cleared so that activities with no mapped task count as zero
            // in the second pass.
            for (e = 0; e < la_nra; e++)
            {
                lm_myduration[e] = 0;
                la_earlstop[e] = 0;
                pmmy_dif[e] = 0;
            }

            foreach (MSProject.Task tsk in Application.ActiveProject.Tasks)
            {
                lv_ID = GC.ma_trans_UID2t[tsk.UniqueID];
                lv_act = GC.ma_trans_t2a[lv_ID];
                if (lv_act > -1)
                {
                    if (GC.ma_tsk_eday[lv_ID] == false)
                    {
                        // Second-pass durations are current durations only, with no baseline and
                        // no extra buffer.
                        lm_myduration[lv_act] = Convert.ToInt32(Convert.ToDouble(tsk.Duration) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay)));
                    }
                    else
                    {
                        lm_myduration[lv_act] = Convert.ToInt32(Convert.ToDouble(tsk.Duration) / (60 * 24));
                    }
                }
            }


            // Recomputes earliest start and end times with the current task durations.
            DateTime[] la_mintime4 = new DateTime[la_nra];
            DateTime[] la_maxend4 = new DateTime[la_nra];

            lv_af_actpnt = la_nra;
            lm_criticalpath[0] = la_nra - 1;
            // Single masks, evaluated flags, the critical-path seed and the temporary bins are
            // reset so the second f_rec_earl run starts as the first did.
            for (e = 0; e < la_nra; e++)
            {
                lm_binmask_single[e] = 0;
                lm_bf_evaluated[e] = false;
            }

            for (e = 0; e < la_bintmp; e++)
            {
                lm_critbintmp[e] = 0;
                lm_critidxtmp[e] = 0;
            }

            for (e = 0; e < la_nra; e++)
            {
                la_maxend4[e] = GC.mdv_proj_start;
                la_mintime4[e] = la_maxend4[e];
            }


            lm_critidxtmp[0] = 1;
            lv_actpnt = 1;
            la_pps[0] = 0;
            lm_bf_evaluated[0] = true;
            // Second pass: la_mintime4 and la_maxend4 hold the schedule with current durations,
            // which is what deadlines are checked against; pam_static still carries the buffered
            // durations.
            f_rec_earl(lm_bin_unrel, lm_binmask, lm_binmask_single, lm_criticalpath, lm_critbintmp, lm_critidxtmp, la_bin, la_mintime4, la_maxend4, la_maxstart, la_minstart, pam_static, lm_myduration, la_earlstop, pmmy_dif, la_pps, lm_bf_evaluated, la_bintmp, lv_actpnt, la_binnr, lv_af_actpnt);

            // Assumes the end of the schedule as project deadline if the last task has none.
            if (!GC.ma_tsk_deadline[GC.mv_nrt - 1])
            {
                // The assumed deadline is the last activity's end from the first, buffered pass,
                // not from the current-duration pass.
                string lv_msg = "Warning: no project deadline assigned (last project task/milestone should be assigned a deadline). Assuming [ ";
                lv_msg += la_mintime[la_nra - 1].ToLongDateString();
                if (GC.ma_tsk_fixpen[GC.mv_nrt - 1] == 0 && GC.ma_tsk_varpen[GC.mv_nrt - 1] == 0)
                {
                    lv_msg += " ] to be the project deadline. No costs/penalty are assigned to this deadline.";
                }
                else
                {
                    lv_msg += " ] to be the project deadline. Final task penalty assigned to the deadline.";
                }
                MessageBox.Show(lv_msg);
                // The deadline is recorded only when the last task maps to an activity; otherwise
                // only an error is shown.
                if (GC.ma_trans_t2a[GC.mv_nrt - 1] > -1)
                {
                    GC.ma_tsk_deadline[GC.mv_nrt - 1] = true;
                    GC.mda_tsk_deadline[GC.mv_nrt - 1] = la_mintime[la_nra - 1];
                }
                else
                {
                    MessageBox.Show("Error: last task is not allowed to be a summary task.");
                }
            }


            // Default computations of deviation.
            double[] pav_vce = new double[la_nra];
            // Penalties are kept per task index in la_pen, while cost shares (pav_vce) and delay
            // shares (pav_expval) are per activity index.
            double[] la_pen = new double[GC.mv_nrt];
            double[] pav_frc = new double[la_nra];
            double[] pav_expval = new double[la_nra];
            bool[] pbf_evaluated = new bool[la_nra];
            for (e = 0; e < la_nra; e++)
            {
                pav_vce[e] = 0;
            }

            int lv_i;
            // Counts how many member activities share the latest end date of the current deadline
            // task.
            int pmv_deadlineViolations = 0;
            for (e = 0; e < GC.mv_nrt; e++)
            {
                if (GC.ma_tsk_deadline[e])
                {
                    // check if it is violated and to what amount
                    DateTime dv_maxEndmember = System.DateTime.MinValue;
                    // Keeps the latest second-pass end among activity members and how many reach
                    // it: a later end resets the count to 1, an equal one adds to it.
                    for (f = 0; f < GC.ma_tsk_nrm[e]; f++)
                    {
                        g = GC.ma_trans_t2a[GC.mm_tsk_members[e, f]];
                        if (g > -1)
                        {
                            if (la_mintime4[g] > dv_maxEndmember)
                            {
                                dv_maxEndmember = la_mintime4[g];
                                pmv_deadlineViolations = 1;
                            }
                            else if (la_mintime4[g].Equals(dv_maxEndmember))
                            {
                                pmv_deadlineViolations++;
                            }
                        }
                    }
                    // Nothing is charged when the latest member ends on or before the deadline.
                    if (dv_maxEndmember > GC.mda_tsk_deadline[e])
                    {
                        // DateDifference returns minutes on the project calendar; dividing by
                        // minutes per working day gives working days of delay, e.g. 1440 minutes
                        // at 8 hours a day is 3 days.
                        double pmv_delayDays = Convert.ToDouble(Application.DateDifference(GC.mda_tsk_deadline[e], dv_maxEndmember, Application.ActiveProject.Calendar)) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                        // Fixed penalty plus a daily rate: 1000 fixed and 200 per day over 3 days
                        // give 1600, which becomes the task's EPC value.
                        double pmv_infringementPenalty = GC.ma_tsk_fixpen[e] + GC.ma_tsk_varpen[e] * pmv_delayDays;
                        la_pen[e] = pmv_infringementPenalty;
                        // The penalty is split evenly between the members tied for the latest end:
                        // two tied members get 800 each.
                        pmv_infringementPenalty = pmv_infringementPenalty / Convert.ToDouble(pmv_deadlineViolations);
                        for (f = 0; f < GC.ma_tsk_nrm[e]; f++)
                        {
                            g = GC.ma_trans_t2a[GC.mm_tsk_members[e, f]];
                            if (g > -1)
                            {
                                if (la_mintime4[g].Equals(dv_maxEndmember))
                                {
                                    // Each tied member is traced on its own, so the frc,
                                    // expected-value and evaluated arrays are cleared before each
                                    // trace.
                                    for (lv_i = 0; lv_i < GC.mv_nra; lv_i++)
                                    {
                                        pav_frc[lv_i] = 0;
                                        pav_expval[lv_i] = 0;
                                        pbf_evaluated[lv_i] = false;
                                    }
                                    // The violating member starts with the full delay in days and
                                    // is the only node marked evaluated.
                                    pav_expval[g] = pmv_delayDays;
                                    pbf_evaluated[g] = true;

                                    // set component to zero nodes who are not a pred or succ of the violated/main nodes
                                    f_rec_crit(lm_binmask, lm_binmask_single, pbf_evaluated, g);
                                    // Finds the first position where g appears in lm_criticalpath.
                                    // It then calls f_rec_CDC for each index from there to the
                                    // last activity, reusing g as the loop counter. Setting lv_i
                                    // to mv_nra ends the search after that match.
                                    for (lv_i = 0; lv_i < GC.mv_nra; lv_i++)
                                    {
                                        if (lm_criticalpath[lv_i].Equals(g))
                                        {
                                            for (g = lv_i; g < GC.mv_nra; g++)
                                            {
                                                f_rec_CDC(lm_binmask, lm_binmask_single, pbf_evaluated, lm_criticalpath, pav_frc, pav_expval, la_mintime, la_maxend, la_mintime4, la_maxend4, lv_dt_sd, g, false);
                                            }
                                            lv_i = GC.mv_nra;
                                        }
                                    }
                                    for (lv_i = 0; lv_i < GC.mv_nra; lv_i++)
                                    {
                                        // pav_expval over the delay days is each activity's
                                        // fraction of the delay, and that fraction of the member's
                                        // penalty share is added to its cost: with 3 delay days,
                                        // 1.5 days and an 800 share give 400. Costs from several
                                        // deadlines and tied members add up.
                                        pav_vce[lv_i] = pav_vce[lv_i] + pav_expval[lv_i] / pmv_delayDays * pmv_infringementPenalty;
                                    }
                                }
                            }
                        }
                    }

                }
            }

            // When the final activity ends by the project deadline, frc and expected values are
            // cleared, so every CDC field written below is zero; otherwise they keep the values
            // left by the last traced violation.
            if (la_mintime4[la_nra - 1] <= GC.mda_tsk_deadline[GC.mv_nrt - 1])
            {
                for (g = 0; g < la_nra; g++)
                {
                    pav_frc[g] = 0;
                    pav_expval[g] = 0;
                }
                // f_rec_crit still runs from the last activity, which is marked evaluated first.
                pbf_evaluated[la_nra - 1] = true;
                f_rec_crit(lm_binmask, lm_binmask_single, pbf_evaluated, la_nra - 1);
            }


            // EPC gets the task's own penalty by task index, which is zero without an overrun. ABC
            // gets the activity's accumulated cost share and CDC its delay share. Tasks with no
            // activity get only EPC.
            foreach (MSProject.Task tsk in Application.ActiveProject.Tasks)
            {
                lv_ID = GC.ma_trans_UID2t[tsk.UniqueID];
                lv_act = GC.ma_trans_t2a[lv_ID];
                SetCostField(tsk, GC.mv_custcostfield_EPC, la_pen[lv_ID]);
                if (lv_act > -1)
                {
                    SetCostField(tsk, GC.mv_custcostfield_ABC, pav_vce[lv_act]);
                    SetNumberField(tsk, GC.mv_custnrfield_CDC, pav_expval[lv_act]);
                }
            }
        }





        /// <summary>
        /// Sets, in row lv_main_act, the flag of every activity reachable from lv_cur_act by
        /// predecessor links; called with both indices equal, it collects all transitive
        /// predecessors of that activity.
        /// </summary>
        private void f_rec_pre(int[,] lm_bin_pre, int[] la_bin, int lv_main_act, int lv_cur_act, int lv_binnr)
        {
            // Computes all (transitive) predecessors.
            int e;
            int lv_pos, lv_binidx;
            for (lv_pos = 0; lv_pos < GC.ma_act_nrp[lv_cur_act]; lv_pos++)
            {
                // Block index and bit position come from dividing the predecessor ID by lv_binnr:
                // ID 37 with 15 per block goes to block 2, bit 7, flag 128.
                lv_binidx = Convert.ToInt32(Math.Floor(Convert.ToDouble(GC.mm_act_pre_ID[lv_cur_act, lv_pos]) / Convert.ToDouble(lv_binnr)));
                e = GC.mm_act_pre_ID[lv_cur_act, lv_pos] - lv_binnr * lv_binidx;
                // OR makes repeated visits harmless, so a predecessor reached along several paths
                // keeps one flag but is walked again on each path.
                lm_bin_pre[lv_main_act, lv_binidx] = lm_bin_pre[lv_main_act, lv_binidx] | la_bin[e];
                // The recursion has no visited check, so predecessor links must be acyclic or it
                // never ends.
                f_rec_pre(lm_bin_pre, la_bin, lv_main_act, GC.mm_act_pre_ID[lv_cur_act, lv_pos], lv_binnr);
            }
        }

        /// <summary>
        /// Mirror of f_rec_pre over successor links: sets flags for all transitive successors in
        /// row lv_main_act.
        /// </summary>
        private void f_rec_suc(int[,] lm_bin_suc, int[] la_bin, int lv_main_act, int lv_cur_act, int lv_binnr)
        {
            // Computes all (transitive) successors.
            int e;
            int lv_pos, lv_binidx;
            for (lv_pos = 0; lv_pos < GC.ma_act_nrs[lv_cur_act]; lv_pos++)
            {
                lv_binidx = Convert.ToInt32(Math.Floor(Convert.ToDouble(GC.mm_act_suc_ID[lv_cur_act, lv_pos]) / Convert.ToDouble(lv_binnr)));
                e = GC.mm_act_suc_ID[lv_cur_act, lv_pos] - lv_binnr * lv_binidx;
                // Same block and bit arithmetic as f_rec_pre, with the same need for acyclic
                // links.
                lm_bin_suc[lv_main_act, lv_binidx] = lm_bin_suc[lv_main_act, lv_binidx] | la_bin[e];
                f_rec_suc(lm_bin_suc, la_bin, lv_main_act, GC.mm_act_suc_ID[lv_cur_act, lv_pos], lv_binnr);
            }
        }
    }
}
