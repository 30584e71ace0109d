/*
 * Runs an event-driven forward pass over an activity network, giving each activity an early start
 * and an early end. Each call takes the batch of activities that finish at one moment and marks
 * them finished in a bitset. It then schedules every successor whose predecessors are now all
 * finished, and recurses with the next batch: the busy activities with the smallest early end.
 * Successor dates come from a predecessor's early start or end plus a lag, shifted through a
 * Microsoft Project calendar in working minutes or by elapsed days, and are then bounded by
 * imposed starts, a base-start floor and task constraints. The caller owns every array, which is
 * changed in place, and per-level scratch slots are chosen by the recursion depth.
 */
namespace RiskTool
{
    using System;
    using System.Windows.Forms;

    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddIn
    {
        /// <summary>
        /// Handles one time step of the pass and then calls itself for the next. On entry,
        /// la_fin_act holds lv_nr_fin_act activity ids that finish now. On return,
        /// la_start_time_earl and la_end_time_earl hold dates for every activity reached, la_rank
        /// holds ids written from slot lv_rank downward, and lm_crit with la_nr_crit lists the
        /// predecessors recorded as driving each start. Ids map to task indexes through
        /// la_trans_a2t, where -1 means no task. Task-side arrays such as lca_tsk_cld, la_tsk_eday
        /// and the lag matrices use that task index, and arrays indexed by lv_recursion_depth need
        /// one row per distinct finish moment.
        /// </summary>
        private void f_rec_earl_new(DateTime[,] ldm_imposed, DateTime[,] ldm_imposed2, bool[,] lm_strong_impose, Microsoft.Office.Interop.MSProject.Calendar[] lca_temp, 
            DateTime[] lda_temp, double[,] lm_act_dur, int[,] lm_bin_pre, int[,] lm_crit, int[] la_nr_crit, int[] la_rank, int[] la_bin_fin, 
            int[] la_bin_bus, int[] la_bin, DateTime[] la_end_time_earl, DateTime[] la_start_time_earl, DateTime[] lda_end_temp, 
            DateTime[] lda_start_temp, DateTime[] la_start_time_base, int[] la_fin_act, bool[] la_bool, int lv_nrb, int lv_nr_fin_act, 
            int lv_binnr, int lv_rank, int lv_nra, bool lv_baseline, double[,] lm_td_lag, int[,] lm_td_type, int[,] lm_act_suc_ID, int[,] lm_act_pre_ID, 
            bool[,] lm_td_lag_eday, Microsoft.Office.Interop.MSProject.Calendar[] lca_tsk_cld, DateTime[] la_tsk_cDate, int[] la_trans_a2t, int[] la_act_nrs, int[] la_act_nrp, 
            int[] la_tsk_cType, bool[] la_tsk_eday, bool[] la_tsk_railway, DateTime ldv_proj_start, int lv_recursion_depth, double lv_HoursPerDay)
        {
            // Duration of the successor being scheduled, in days; each branch below either turns
            // it into working minutes or adds it as elapsed days.
            double ldv_dur_temp;
            double ldv_temp;
            double ldv_temp2;
            bool lv_tsk_eday_temp;
            int i;
            int ln_b;
            int ln_bb;
            int lv_suc_Id;
            int ln_bytebin_trans_index;
            int ln_bitbin_trans_index;
            int ln_pre_index;
            // Moves the current finishers from the busy set into the finished set. An id is split
            // into a word index and a bit position, with lv_binnr bits per word, and la_bin[k]
            // serves as the mask for bit position k.
            for (i = 0; i < lv_nr_fin_act; i += 1)
            {
                // Example: with lv_binnr 32, id 70 gives word 70 / 32 floored to 2, and bit 70 - 2
                // * 32 = 6.
                ln_bytebin_trans_index = System.Convert.ToInt32(Math.Floor(System.Convert.ToDouble(la_fin_act[i]) / System.Convert.ToDouble(lv_binnr)));
                ln_bitbin_trans_index = la_fin_act[i] - (lv_binnr * ln_bytebin_trans_index);
                // XOR flips the busy bit, so a finisher that was marked busy when it was scheduled
                // becomes not busy here.
                la_bin_bus[ln_bytebin_trans_index] = la_bin_bus[ln_bytebin_trans_index] ^ la_bin[ln_bitbin_trans_index];
                // OR sets the finished bit, so repeating it for an id already finished changes
                // nothing; the readiness test below reads this set.
                la_bin_fin[ln_bytebin_trans_index] = la_bin_fin[ln_bytebin_trans_index] | la_bin[ln_bitbin_trans_index];
            }
            // This second pass must follow the first loop, so that every finisher of the batch is
            // already in la_bin_fin when a shared successor is checked. A successor whose last
            // predecessors finish together is then scheduled in this call.
            for (i = 0; i < lv_nr_fin_act; i += 1)
            {
               // move successors to next recursion level
                lv_rank -= 1;
                // lv_rank is a by-value counter that is lowered before each write, so finishers
                // fill la_rank from the back. The lowered value is passed to the next call, so
                // later finishers take lower slots.
                la_rank[lv_rank] = la_fin_act[i];
                // Walks the finisher's successor list; la_act_nrs gives how many columns of its
                // lm_act_suc_ID row are filled.
                for (ln_b = 0; ln_b < la_act_nrs[la_fin_act[i]]; ln_b += 1)
                {
                    lv_suc_Id = lm_act_suc_ID[la_fin_act[i], ln_b];
                    // la_bool marks activities already scheduled. A successor reached again
                    // through another finisher, in this batch or a later one, is skipped and keeps
                    // its first computed dates.
                    if (!la_bool[lv_suc_Id])
                    {
                        int lv_act_trans_ID = la_trans_a2t[lv_suc_Id];
                        // Column 9 of the duration matrix is the duration this pass uses.
                        ldv_dur_temp = lm_act_dur[lv_suc_Id, 9];
                        // A task-backed activity uses its own calendar and elapsed-day flag. An
                        // activity with no task (-1) falls back to the active project's calendar
                        // and to working-time durations. The chosen calendar is kept in this
                        // level's lca_temp slot and is used for all date arithmetic below.
                        if (lv_act_trans_ID > -1)
                        {
                            lca_temp[lv_recursion_depth] = lca_tsk_cld[lv_act_trans_ID];
                            lv_tsk_eday_temp = la_tsk_eday[lv_act_trans_ID];
                        }
                        else
                        {
                            lca_temp[lv_recursion_depth] = this.Application.ActiveProject.Calendar;
                            lv_tsk_eday_temp = false;
                        }

                        int ln_p;
                        // The successor is ready only if every predecessor bit in its lm_bin_pre
                        // row is also set in la_bin_fin. The loop does not stop early; one missing
                        // predecessor leaves the flag false. The successor is then checked again
                        // when a later predecessor finishes and lists it.
                        bool lv_fin_flag = true;
                        for (ln_p = 0; ln_p < lv_nrb; ln_p += 1)
                        {
                            // A row with no predecessor bits passes this test trivially.
                            if ((la_bin_fin[ln_p] & lm_bin_pre[lv_suc_Id, ln_p]) != lm_bin_pre[lv_suc_Id, ln_p])
                            {
                                lv_fin_flag = false;
                            }
                        }
                        if (lv_fin_flag)
                        {
                            // The ready successor gets its busy bit set, using the same word and
                            // bit split as above. It can then be picked as a finisher once its
                            // early end is the smallest among busy activities.
                            ln_bytebin_trans_index = System.Convert.ToInt32(Math.Floor(System.Convert.ToDouble(lv_suc_Id) / System.Convert.ToDouble(lv_binnr)));
                            ln_bitbin_trans_index = lv_suc_Id - (lv_binnr * ln_bytebin_trans_index);
                            la_bin_bus[ln_bytebin_trans_index] = la_bin_bus[ln_bytebin_trans_index] | la_bin[ln_bitbin_trans_index];
                            // Setting la_bool here, before any dates are computed, is what stops a
                            // second finisher from scheduling this successor again.
                            la_bool[lv_suc_Id] = true;
                            // Builds one candidate start and end per predecessor slot ln_p in
                            // lda_start_temp and lda_end_temp. Those two arrays are shared by all
                            // levels and are overwritten for each successor. ldm_imposed,
                            // ldm_imposed2 and lm_strong_impose keep the per-slot results in this
                            // level's row for the criticality checks.
                            for (ln_p = 0; ln_p < la_act_nrp[lv_suc_Id]; ln_p += 1)
                            {
                                ln_pre_index = lm_act_pre_ID[lv_suc_Id, ln_p];
                                int lm_transpreindex = la_trans_a2t[ln_pre_index];
                                // The default candidate is the project start. It stays when the
                                // predecessor maps to no task, and it is also what an unknown
                                // dependency type leaves in the slot.
                                lda_start_temp[ln_p] = ldv_proj_start;
                                ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                // A successor without a task gets a zero-length candidate placed
                                // at the predecessor's early end. The candidate is strong, so the
                                // legalize step can pull the successor's start up to that end.
                                if (lv_act_trans_ID == -1)
                                {
                                    lda_start_temp[ln_p] = la_end_time_earl[ln_pre_index];
                                    lda_end_temp[ln_p] = lda_start_temp[ln_p];
                                    lm_strong_impose[lv_recursion_depth, ln_p] = true;
                                }
                                else if (lm_transpreindex > -1)
                                {
                                    // Lag of the task link, in days. A negative value is applied
                                    // by DateSubtract using its absolute value, held in ldv_temp2.
                                    ldv_temp = lm_td_lag[lm_transpreindex, lv_act_trans_ID];
                                    ldv_temp2 = Math.Abs(ldv_temp);
                                    // Type 0 anchors on the predecessor's early end, derives the
                                    // successor's end from it, and works back to the start by the
                                    // duration. The candidate is weak, so it takes no part in the
                                    // legalize step but is still stored for the criticality check.
                                    if (lm_td_type[lm_transpreindex, lv_act_trans_ID] == 0)
                                    {
                                        lm_strong_impose[lv_recursion_depth, ln_p] = false; 
                                        // Elapsed handling applies when the task counts in elapsed
                                        // days or has zero duration; the duration is then taken
                                        // off with AddDays instead of through the calendar.
                                        if (lv_tsk_eday_temp || ldv_dur_temp == 0.0)
                                        {
                                            // A lag not flagged as elapsed is converted to working
                                            // minutes and applied through the calendar.
                                            if (!lm_td_lag_eday[lm_transpreindex, lv_act_trans_ID])
                                            {
                                                if (ldv_temp >= 0.0)
                                                {
                                                    // Days become minutes at lv_HoursPerDay per day.
                                                    // With 8 hours per day and a lag of 2, DateAdd moves
                                                    // the end 60 × 8 × 2 = 960 working minutes past the
                                                    // predecessor's early end.
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(la_end_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp, lca_temp[lv_recursion_depth]));
                                                    // A zero duration leaves the start equal to the end.
                                                    // ldm_imposed2 records the start as first derived,
                                                    // before any later working-time adjustment.
                                                    lda_start_temp[ln_p] = lda_end_temp[ln_p].AddDays(-ldv_dur_temp);
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                }
                                                else
                                                {
                                                    // For a lag of -1.5 days at 8 hours per day,
                                                    // ldv_temp2 is 1.5, so the end steps back 720
                                                    // working minutes from the predecessor's end.
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(la_end_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp2, lca_temp[lv_recursion_depth]));
                                                    // Taking one working minute off and adding it back
                                                    // leaves an end inside working time where it is. An
                                                    // end that lands on the opening of a working period
                                                    // is pulled back to the close of the previous one.
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(lda_end_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(lda_end_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                    lda_start_temp[ln_p] = lda_end_temp[ln_p].AddDays(-ldv_dur_temp);
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                }
                                            }
                                            else
                                            {
                                                // An elapsed lag is added as plain calendar days,
                                                // ignoring working time. A negative lag moves
                                                // backwards because AddDays takes a signed amount.
                                                lda_end_temp[ln_p] = la_end_time_earl[ln_pre_index].AddDays(ldv_temp);
                                                lda_start_temp[ln_p] = lda_end_temp[ln_p].AddDays(-ldv_dur_temp);
                                                ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                            }
                                        }
                                        else
                                        {
                                            // Working-time task: the start is found by going back
                                            // from the derived end by the duration, converted to
                                            // working minutes.
                                            if (!lm_td_lag_eday[lm_transpreindex, lv_act_trans_ID])
                                            {
                                                if (ldv_temp >= 0.0)
                                                {
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(la_end_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp, lca_temp[lv_recursion_depth]));
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(lda_end_temp[ln_p], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                }
                                                else
                                                {
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(la_end_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp2, lca_temp[lv_recursion_depth]));
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(lda_end_temp[ln_p], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                    // In this branch the start and ldm_imposed2 are
                                                    // taken from the end before the one-minute
                                                    // back-and-forward step, so only the stored end is
                                                    // moved off a working-period opening.
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(lda_end_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(lda_end_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                }
                                            }
                                            else
                                            {
                                                // Elapsed lag on a working-time task: the end moves
                                                // in calendar days, and the start then goes back
                                                // through the calendar.
                                                lda_end_temp[ln_p] = la_end_time_earl[ln_pre_index].AddDays(ldv_temp);
                                                lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                    this.Application.DateSubtract(lda_end_temp[ln_p], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                                ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                            }
                                        }
                                    }
                                    else if (lm_td_type[lm_transpreindex, lv_act_trans_ID] == 1)
                                    {
                                        // Type 1 anchors on the predecessor's early end and
                                        // derives the successor's start from it, with the end
                                        // following by the duration. The candidate is strong, so
                                        // the legalize step may adopt it as the early start.
                                        lm_strong_impose[lv_recursion_depth, ln_p] = true; 
                                        if (lv_tsk_eday_temp || ldv_dur_temp == 0.0)
                                        {
                                            if (!lm_td_lag_eday[lm_transpreindex, lv_act_trans_ID])
                                            {
                                                if (ldv_temp >= 0.0)
                                                {
                                                    // Positive working lag: the start sits that many
                                                    // working minutes after the predecessor's end, and
                                                    // ldm_imposed2 keeps that start.
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(la_end_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp, lca_temp[lv_recursion_depth]));
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                    // Elapsed or zero-duration task: the end is the
                                                    // start plus the duration in calendar days, and the
                                                    // start gets no calendar adjustment.
                                                    lda_end_temp[ln_p] = lda_start_temp[ln_p].AddDays(ldv_dur_temp);
                                                }
                                                else
                                                {
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(la_end_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp2, lca_temp[lv_recursion_depth]));
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                    lda_end_temp[ln_p] = lda_start_temp[ln_p].AddDays(ldv_dur_temp);
                                                }
                                            }
                                            else
                                            {
                                                lda_start_temp[ln_p] = la_end_time_earl[ln_pre_index].AddDays(ldv_temp);
                                                ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                lda_end_temp[ln_p] = lda_start_temp[ln_p].AddDays(ldv_dur_temp);
                                            }
                                        }
                                        else
                                        {
                                            if (!lm_td_lag_eday[lm_transpreindex, lv_act_trans_ID])
                                            {
                                                if (ldv_temp >= 0.0)
                                                {
                                                    // Working-time duration: the end is computed first,
                                                    // from the start before it is adjusted.
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(la_end_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp, lca_temp[lv_recursion_depth]));
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(lda_start_temp[ln_p], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                                    // Adding one working minute and taking it back
                                                    // leaves a start inside working time unchanged. A
                                                    // start that falls on the close of a working period,
                                                    // such as the end of a workday, moves to the opening
                                                    // of the next one. ldm_imposed2 was written before
                                                    // this step, so it can differ from the adjusted
                                                    // start by such a gap.
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                }
                                                else
                                                {
                                                    // A negative lag steps back from the predecessor's
                                                    // end by the lag's absolute value in working
                                                    // minutes; the end and start adjustment then follow
                                                    // as in the positive case.
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(la_end_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp2, lca_temp[lv_recursion_depth]));
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(lda_start_temp[ln_p], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                }
                                            }
                                            else
                                            {
                                                // Elapsed lag added in calendar days, followed by
                                                // the working-time end and the same start
                                                // adjustment.
                                                lda_start_temp[ln_p] = la_end_time_earl[ln_pre_index].AddDays(ldv_temp);
                                                ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                    this.Application.DateAdd(lda_start_temp[ln_p], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                                lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                    this.Application.DateAdd(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                    this.Application.DateSubtract(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                            }
                                        }
                                    }
                                    else if (lm_td_type[lm_transpreindex, lv_act_trans_ID] == 2)
                                    {
                                        // Type 2 anchors on the predecessor's early start, derives
                                        // the successor's end from it, and goes back by the
                                        // duration to the start. Like type 0 it is weak and only
                                        // feeds the criticality check.
                                        lm_strong_impose[lv_recursion_depth, ln_p] = false; 
                                        if (lv_tsk_eday_temp || ldv_dur_temp == 0.0)
                                        {
                                            if (!lm_td_lag_eday[lm_transpreindex, lv_act_trans_ID])
                                            {
                                                if (ldv_temp >= 0.0)
                                                {
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(la_start_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp, lca_temp[lv_recursion_depth]));
                                                    lda_start_temp[ln_p] = lda_end_temp[ln_p].AddDays(-ldv_dur_temp);
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                }
                                                else
                                                {
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(la_start_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp2, lca_temp[lv_recursion_depth]));
                                                    lda_start_temp[ln_p] = lda_end_temp[ln_p].AddDays(-ldv_dur_temp);
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                }
                                            }
                                            else
                                            {
                                                lda_end_temp[ln_p] = la_start_time_earl[ln_pre_index].AddDays(ldv_temp);
                                                lda_start_temp[ln_p] = lda_end_temp[ln_p].AddDays(-ldv_dur_temp);
                                                ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                            }
                                        }
                                        else
                                        {
                                            if (!lm_td_lag_eday[lm_transpreindex, lv_act_trans_ID])
                                            {
                                                if (ldv_temp >= 0.0)
                                                {
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(la_start_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp, lca_temp[lv_recursion_depth]));
                                                    // The start is found by going back from the derived
                                                    // end by the duration in working minutes.
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(lda_end_temp[ln_p], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                }
                                                else
                                                {
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(la_start_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp2, lca_temp[lv_recursion_depth]));
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(lda_end_temp[ln_p], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                }
                                            }
                                            else
                                            {
                                                lda_end_temp[ln_p] = la_start_time_earl[ln_pre_index].AddDays(ldv_temp);
                                                lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                    this.Application.DateSubtract(lda_end_temp[ln_p], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                                ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                            }
                                        }
                                    }
                                    else if (lm_td_type[lm_transpreindex, lv_act_trans_ID] == 3)
                                    {
                                        // Type 3 anchors on the predecessor's early start and
                                        // derives the successor's start from it, with the end
                                        // following by the duration. It is strong, so it competes
                                        // in the legalize step.
                                        lm_strong_impose[lv_recursion_depth, ln_p] = true; 
                                        if (lv_tsk_eday_temp || ldv_dur_temp == 0.0)
                                        {
                                            if (!lm_td_lag_eday[lm_transpreindex, lv_act_trans_ID])
                                            {
                                                if (ldv_temp >= 0.0)
                                                {
                                                    // Positive lag in working minutes from the
                                                    // predecessor's early start; the end is then the
                                                    // start plus the duration in elapsed days.
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(la_start_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp, lca_temp[lv_recursion_depth]));
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                    lda_end_temp[ln_p] = lda_start_temp[ln_p].AddDays(ldv_dur_temp);
                                                }
                                                else
                                                {
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(la_start_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp2, lca_temp[lv_recursion_depth]));
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                    lda_end_temp[ln_p] = lda_start_temp[ln_p].AddDays(ldv_dur_temp);
                                                }
                                            }
                                            else
                                            {
                                                lda_start_temp[ln_p] = la_start_time_earl[ln_pre_index].AddDays(ldv_temp);
                                                ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                lda_end_temp[ln_p] = lda_start_temp[ln_p].AddDays(ldv_dur_temp);
                                            }
                                        }
                                        else
                                        {
                                            if (!lm_td_lag_eday[lm_transpreindex, lv_act_trans_ID])
                                            {
                                                if (ldv_temp >= 0.0)
                                                {
                                                    // Working-time task: start from the predecessor's
                                                    // early start plus the lag, end from that start plus
                                                    // the duration, then the one-minute start
                                                    // adjustment.
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(la_start_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp, lca_temp[lv_recursion_depth]));
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(lda_start_temp[ln_p], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                }
                                                else
                                                {
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(la_start_time_earl[ln_pre_index], 60.0 * lv_HoursPerDay * ldv_temp2, lca_temp[lv_recursion_depth]));
                                                    ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                    lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(lda_start_temp[ln_p], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateAdd(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                    lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                        this.Application.DateSubtract(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                }
                                            }
                                            else
                                            {
                                                // Elapsed lag from the predecessor's start, then the
                                                // working-time end and the start adjustment,
                                                // matching the type 1 elapsed-lag branch.
                                                lda_start_temp[ln_p] = la_start_time_earl[ln_pre_index].AddDays(ldv_temp);
                                                ldm_imposed2[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                                                lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                                    this.Application.DateAdd(lda_start_temp[ln_p], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                                lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                    this.Application.DateAdd(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                                lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                                    this.Application.DateSubtract(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Any other type code only shows a message box, and the
                                        // slot's start keeps the project-start default.
                                        MessageBox.Show("Dependency type not defined");
                                    }
                                }
                                else
                                {
                                    // Predecessor with no task: the candidate starts at the
                                    // project start and ends after the successor's duration, in
                                    // elapsed days or in working time as elsewhere.
                                    if (lv_tsk_eday_temp || ldv_dur_temp == 0.0)
                                    {
                                        lda_end_temp[ln_p] = lda_start_temp[ln_p].AddDays(ldv_dur_temp);
                                    }
                                    else
                                    {
                                        lda_end_temp[ln_p] = System.Convert.ToDateTime(
                                            this.Application.DateAdd(lda_start_temp[ln_p], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                        lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                            this.Application.DateAdd(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                        lda_start_temp[ln_p] = System.Convert.ToDateTime(
                                            this.Application.DateSubtract(lda_start_temp[ln_p], 1, lca_temp[lv_recursion_depth]));
                                    }
                                    // Marked strong, so this project-start candidate can set the
                                    // early start in the legalize step.
                                    lm_strong_impose[lv_recursion_depth, ln_p] = true; 
                                }
                                // ldm_imposed records each slot's final candidate start, after any
                                // working-time adjustment, while ldm_imposed2 holds the start as
                                // first derived. The criticality checks below compare ldm_imposed
                                // for ordinary predecessors and ldm_imposed2 for elapsed-day ones.
                                ldm_imposed[lv_recursion_depth, ln_p] = lda_start_temp[ln_p];
                            }
                            // The early start is reset to the project start, as the floor for the
                            // bounds that follow. This overwrites any earlier value for this id.
                            la_start_time_earl[lv_suc_Id] = ldv_proj_start;

                            //check BMP
                            if (!lv_baseline && lv_act_trans_ID > -1 && la_tsk_railway[lv_act_trans_ID] && la_start_time_earl[lv_suc_Id].Ticks < la_start_time_base[lv_suc_Id].Ticks)
                            {
                                // Outside a baseline run, a task flagged in la_tsk_railway may not
                                // start before its value in la_start_time_base, so the floor is
                                // lifted to that value.
                                la_start_time_earl[lv_suc_Id] = la_start_time_base[lv_suc_Id];
                            }

                            // legalize imposed dates. Task cannot start prior imposed start

                            bool legalized_earl = false;
                            // Each strong candidate whose start is at or after the running early
                            // start replaces it, and its end comes with it. The result is the
                            // maximum over the floor and all strong candidates, and on equal
                            // starts the later slot's end wins. Weak type 0 and type 2 candidates
                            // are not considered.
                            for (ln_p = 0; ln_p < la_act_nrp[lv_suc_Id]; ln_p += 1)
                            {
                                if (lm_strong_impose[lv_recursion_depth, ln_p])
                                {
                                    if (lda_start_temp[ln_p].Ticks >= la_start_time_earl[lv_suc_Id].Ticks)
                                    {
                                        la_start_time_earl[lv_suc_Id] = lda_start_temp[ln_p];
                                        la_end_time_earl[lv_suc_Id] = lda_end_temp[ln_p];
                                        legalized_earl = true;
                                    }
                                }
                            }
                            
                            // If no strong candidate reached the floor, the end is computed from
                            // the floor itself: by elapsed days for elapsed or zero-duration
                            // tasks, otherwise by working minutes through the calendar.
                            if (!legalized_earl)
                            {
                                if (lv_tsk_eday_temp || ldv_dur_temp == 0.0)
                                {
                                    la_end_time_earl[lv_suc_Id] = la_start_time_earl[lv_suc_Id].AddDays(ldv_dur_temp);
                                }
                                else
                                {
                                    // Example: with the floor at the project start, a duration of
                                    // 0.5 days and 8 hours per day, the end lands 240 working
                                    // minutes later. The start is then moved off a working-period
                                    // close by adding and removing one minute.
                                    la_end_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateAdd(la_start_time_earl[lv_suc_Id], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                    la_start_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateAdd(la_start_time_earl[lv_suc_Id], 1, lca_temp[lv_recursion_depth]));
                                    la_start_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateSubtract(la_start_time_earl[lv_suc_Id], 1, lca_temp[lv_recursion_depth]));
                                }
                            }

                            // check constraint type
                            if (lv_act_trans_ID > -1 && la_tsk_cType[lv_act_trans_ID] > 0 && la_tsk_cType[lv_act_trans_ID] != 1) //not ASAP
                            {
                                // Constraint 2 raises the early start to the constraint date only
                                // when the start is earlier, and then rebuilds the end from the
                                // new start. A start already after the date is left as it is.
                                if (la_tsk_cType[lv_act_trans_ID] == 2) //SNET
                                {
                                    if (la_start_time_earl[lv_suc_Id].Ticks < la_tsk_cDate[lv_act_trans_ID].Ticks)
                                    {
                                        la_start_time_earl[lv_suc_Id] = la_tsk_cDate[lv_act_trans_ID];
                                        if (!lv_tsk_eday_temp && ldv_dur_temp > 0.0)
                                        {
                                            la_end_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateAdd(la_start_time_earl[lv_suc_Id], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                            la_start_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateAdd(la_start_time_earl[lv_suc_Id], 1, lca_temp[lv_recursion_depth]));
                                            la_start_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateSubtract(la_start_time_earl[lv_suc_Id], 1, lca_temp[lv_recursion_depth]));
                                        }
                                        else
                                        {
                                            la_end_time_earl[lv_suc_Id] = la_start_time_earl[lv_suc_Id].AddDays(ldv_dur_temp);
                                        }
                                    }
                                }
                                else if (la_tsk_cType[lv_act_trans_ID] == 3) //MSO
                                {
                                    // Constraint 3 compares the early end with the constraint
                                    // date. If the end is earlier, it is set to the date and the
                                    // start is derived backwards by the duration; a later end is
                                    // left alone.
                                    if (la_end_time_earl[lv_suc_Id].Ticks < la_tsk_cDate[lv_act_trans_ID].Ticks)
                                    {
                                        la_end_time_earl[lv_suc_Id] = la_tsk_cDate[lv_act_trans_ID];
                                        if (!lv_tsk_eday_temp && ldv_dur_temp > 0.0)
                                        {
                                            la_start_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateSubtract(la_end_time_earl[lv_suc_Id], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                            // Subtracting and then adding one minute pulls an end
                                            // that sits on the opening of a working period back to
                                            // the close of the previous one.
                                            la_end_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateSubtract(la_end_time_earl[lv_suc_Id], 1, lca_temp[lv_recursion_depth]));
                                            la_end_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateAdd(la_end_time_earl[lv_suc_Id], 1, lca_temp[lv_recursion_depth]));
                                        }
                                        else
                                        {
                                            la_start_time_earl[lv_suc_Id] = la_end_time_earl[lv_suc_Id].AddDays(-ldv_dur_temp);
                                        }
                                    }
                                }
                                else if (la_tsk_cType[lv_act_trans_ID] == 4) //FNET
                                {
                                    // Constraint 4 tests and moves the early start against the
                                    // constraint date, and then rebuilds the end forward, using
                                    // the same steps as constraint 2.
                                    if (la_start_time_earl[lv_suc_Id].Ticks < la_tsk_cDate[lv_act_trans_ID].Ticks)
                                    {
                                        la_start_time_earl[lv_suc_Id] = la_tsk_cDate[lv_act_trans_ID];
                                        if (!lv_tsk_eday_temp && ldv_dur_temp > 0.0)
                                        {
                                            la_end_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateAdd(la_start_time_earl[lv_suc_Id], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                            la_start_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateAdd(la_start_time_earl[lv_suc_Id], 1, lca_temp[lv_recursion_depth]));
                                            la_start_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateSubtract(la_start_time_earl[lv_suc_Id], 1, lca_temp[lv_recursion_depth]));
                                        }
                                        else
                                        {
                                            la_end_time_earl[lv_suc_Id] = la_start_time_earl[lv_suc_Id].AddDays(ldv_dur_temp);
                                        }
                                    }
                                }
                                else if (la_tsk_cType[lv_act_trans_ID] == 6) //FNLT
                                {
                                    // Constraint 6 follows constraint 3: an early end before the
                                    // date is pushed to the date, and the start is derived
                                    // backwards. Codes 0 and 1 skip this block, and any code other
                                    // than 2, 3, 4 or 6 leaves the dates unchanged.
                                    if (la_end_time_earl[lv_suc_Id].Ticks < la_tsk_cDate[lv_act_trans_ID].Ticks)
                                    {
                                        la_end_time_earl[lv_suc_Id] = la_tsk_cDate[lv_act_trans_ID];
                                        if (!lv_tsk_eday_temp && ldv_dur_temp > 0.0)
                                        {
                                            la_start_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateSubtract(la_end_time_earl[lv_suc_Id], 60.0 * lv_HoursPerDay * ldv_dur_temp, lca_temp[lv_recursion_depth]));
                                            la_end_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateSubtract(la_end_time_earl[lv_suc_Id], 1, lca_temp[lv_recursion_depth]));
                                            la_end_time_earl[lv_suc_Id] = System.Convert.ToDateTime(
                                        this.Application.DateAdd(la_end_time_earl[lv_suc_Id], 1, lca_temp[lv_recursion_depth]));
                                        }
                                        else
                                        {
                                            la_start_time_earl[lv_suc_Id] = la_end_time_earl[lv_suc_Id].AddDays(-ldv_dur_temp);
                                        }
                                    }
                                }
                            }

                            // Critical flag
                            if (la_trans_a2t[lm_act_pre_ID[lv_suc_Id, 0]] > -1)
                            {
                                //first check if any pred has strong imposed start equal to the tasks early start
                                lv_fin_flag = false;
                                // This block runs only when the first predecessor slot maps to a
                                // task, and lv_fin_flag is reused as a found flag. A predecessor
                                // that is not elapsed-day is critical when its final candidate
                                // start in ldm_imposed equals the early start. Each such
                                // predecessor is appended at the next free column of lm_crit and
                                // counted in la_nr_crit.
                                for (ln_p = 0; ln_p < la_act_nrp[lv_suc_Id]; ln_p += 1)
                                {
                                    ln_pre_index = lm_act_pre_ID[lv_suc_Id, ln_p];
                                    int lm_transpreindex = la_trans_a2t[ln_pre_index];
                                    //Note:
                                    //Problematic when task has E-day predecessors --> # of critical relations exceeds internal array size
                                    //solution: B day gets criticality flag and "first" E-day gets also criticality flag (meaning first E-day of every week)
                                    if (!la_tsk_eday[lm_transpreindex])
                                    {
                                        // DateTime.Equals compares ticks, so a candidate that
                                        // differs by any amount, for example after a one-minute
                                        // adjustment, does not count.
                                        if (ldm_imposed[lv_recursion_depth, ln_p].Equals(la_start_time_earl[lv_suc_Id]))
                                        {
                                            lv_fin_flag = true;
                                            lm_crit[lv_suc_Id, la_nr_crit[lv_suc_Id]] = ln_pre_index;
                                            la_nr_crit[lv_suc_Id]++;
                                        }
                                    }
                                }
                                // When no ordinary predecessor matched, elapsed-day predecessors
                                // are judged by the latest of their first-derived starts. This
                                // level's lda_temp slot holds the running maximum, starting from
                                // DateTime.MinValue.
                                if (!lv_fin_flag)
                                {
                                    lda_temp[lv_recursion_depth] = DateTime.MinValue;
                                    // check potential criticality. Starting E-day ?
                                    for (ln_p = 0; ln_p < la_act_nrp[lv_suc_Id]; ln_p += 1)
                                    {
                                        ln_pre_index = lm_act_pre_ID[lv_suc_Id, ln_p];
                                        int lm_transpreindex = la_trans_a2t[ln_pre_index];
                                        if (la_tsk_eday[lm_transpreindex])
                                        {
                                            if (ldm_imposed2[lv_recursion_depth, ln_p].Ticks > lda_temp[lv_recursion_depth].Ticks)
                                            {
                                                lda_temp[lv_recursion_depth] = ldm_imposed2[lv_recursion_depth, ln_p];
                                            }
                                        }
                                    }
                                    // An elapsed-day predecessor can be critical only if that
                                    // latest start is not after the early start.
                                    if (lda_temp[lv_recursion_depth].Ticks <= la_start_time_earl[lv_suc_Id].Ticks)
                                    {
                                        for (ln_p = 0; ln_p < la_act_nrp[lv_suc_Id]; ln_p += 1)
                                        {
                                            ln_pre_index = lm_act_pre_ID[lv_suc_Id, ln_p];
                                            int lm_transpreindex = la_trans_a2t[ln_pre_index];
                                            if (la_tsk_eday[lm_transpreindex])
                                            {
                                                // A match needs zero working minutes between the
                                                // latest elapsed-day start and the early start in
                                                // the project calendar, so a gap made only of
                                                // non-working time still counts. The predecessor's
                                                // own first-derived start must also equal that
                                                // latest start, so every predecessor tied at it is
                                                // recorded.
                                                if (Convert.ToDouble(
                                                    this.Application.DateDifference(lda_temp[lv_recursion_depth], la_start_time_earl[lv_suc_Id],
                                                    this.Application.ActiveProject.Calendar)) == 0.0 &&
                                                    ldm_imposed2[lv_recursion_depth, ln_p].Equals(lda_temp[lv_recursion_depth]))
                                                {
                                                    // if duration = 0 then it is critical, but e-day on same week will be identified
                                                    lm_crit[lv_suc_Id, la_nr_crit[lv_suc_Id]] = ln_pre_index;
                                                    la_nr_crit[lv_suc_Id]++;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // When an ordinary predecessor was critical, elapsed-day
                                    // predecessors are added too, but only those whose
                                    // first-derived start equals the early start exactly.
                                    for (ln_p = 0; ln_p < la_act_nrp[lv_suc_Id]; ln_p += 1)
                                    {
                                        ln_pre_index = lm_act_pre_ID[lv_suc_Id, ln_p];
                                        int lm_transpreindex = la_trans_a2t[ln_pre_index];
                                        if (la_tsk_eday[lm_transpreindex])
                                        {
                                            if (ldm_imposed2[lv_recursion_depth, ln_p].Equals(la_start_time_earl[lv_suc_Id]))
                                            {
                                                lm_crit[lv_suc_Id, la_nr_crit[lv_suc_Id]] = ln_pre_index;
                                                la_nr_crit[lv_suc_Id]++;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // When the first predecessor slot maps to no task, the criticality
                                // list becomes the single entry 0 with a count of 1, replacing
                                // whatever was recorded before.
                                lm_crit[lv_suc_Id, 0] = 0;
                                la_nr_crit[lv_suc_Id] = 1;
                            }
                        }
                    }
                }
            }
            // Finds the next event time: the smallest early end among activities still marked
            // busy. This level's lda_temp slot is reused, starting from DateTime.MaxValue, which
            // stays there if nothing is busy.
            lda_temp[lv_recursion_depth] = DateTime.MaxValue;
            for (i = 0; i < lv_nra; i += 1)
            {
                // Same word and bit split as for the finishers; the test passes only when the bit
                // for id i is set in la_bin_bus.
                ln_b = System.Convert.ToInt32(Math.Floor(System.Convert.ToDouble(i) / System.Convert.ToDouble(lv_binnr)));
                ln_bb = i - (lv_binnr * ln_b);
                if ((la_bin_bus[ln_b] & la_bin[ln_bb]) == la_bin[ln_bb])
                {
                    if (la_end_time_earl[i].Ticks < lda_temp[lv_recursion_depth].Ticks)
                    {
                        lda_temp[lv_recursion_depth] = la_end_time_earl[i];
                    }
                }
            }
            // Collects, in ascending id order, every busy activity whose early end equals that
            // minimum as the next batch, so activities that end together are handled in one call.
            // lv_nr_fin_act is a by-value parameter, so reusing it here does not change the
            // caller's value.
            lv_nr_fin_act = 0;
            for (i = 0; i < lv_nra; i += 1)
            {
                ln_b = System.Convert.ToInt32(Math.Floor(System.Convert.ToDouble(i) / System.Convert.ToDouble(lv_binnr)));
                ln_bb = i - (lv_binnr * ln_b);
                if ((la_bin_bus[ln_b] & la_bin[ln_bb]) == la_bin[ln_bb])
                {
                    if (la_end_time_earl[i].Equals(lda_temp[lv_recursion_depth]))
                    {
                        la_fin_act[lv_nr_fin_act] = i;
                        lv_nr_fin_act += 1;
                    }
                }
            }
            // Recursion stops once the first next finisher is the last id, lv_nra - 1, which is
            // taken to be the end activity, or when no activity is busy and no id is stored.
            if (lv_nr_fin_act > 0 && la_fin_act[0] < lv_nra - 1)
            {
                // The recursive call passes the same shared arrays, the lowered lv_rank, the new
                // batch and a depth one higher. Each distinct finish time therefore adds one stack
                // frame and uses one more row of the depth-indexed scratch slots.
                this.f_rec_earl_new(ldm_imposed, ldm_imposed2, lm_strong_impose, lca_temp, lda_temp, lm_act_dur, lm_bin_pre, lm_crit,
                        la_nr_crit, la_rank, la_bin_fin, la_bin_bus, la_bin, la_end_time_earl,
                        la_start_time_earl, lda_end_temp, lda_start_temp, la_start_time_base, la_fin_act, la_bool,
                        lv_nrb, lv_nr_fin_act, lv_binnr, lv_rank, lv_nra, lv_baseline, lm_td_lag, lm_td_type, lm_act_suc_ID, lm_act_pre_ID,
                        lm_td_lag_eday, lca_tsk_cld, la_tsk_cDate, la_trans_a2t, la_act_nrs, la_act_nrp,
                        la_tsk_cType, la_tsk_eday, la_tsk_railway, ldv_proj_start, lv_recursion_depth + 1, lv_HoursPerDay);
            }
        }
    }
}
