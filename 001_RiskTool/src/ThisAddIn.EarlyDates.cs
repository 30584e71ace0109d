/*
 * Computes the earliest start and finish of every activity with a recursive forward pass, using
 * the active project's calendars through Application.DateAdd, DateSubtract and DateDifference,
 * whose durations are in minutes. Each call moves the set of activities with the smallest finish
 * from the busy bit set into the finished bit set. It then dates each successor whose predecessors
 * are all finished, records that successor's critical predecessors in lm_crit and la_nr_crit, and
 * ranks the finished activities into la_rank. Every array passed in is shared by all recursion
 * levels and changed in place, so the caller must clear it and seed the start activity first.
 * ProjectSimulationCDC marks activity 0 busy in la_bin_bus, makes it the only entry of la_fin_act
 * with a count of 1, and passes lv_rank as the number of activities.
 */
using System;
using System.Drawing.Imaging;
using System.Security.Permissions;
using System.Windows.Forms;
using MSProject = Microsoft.Office.Interop.MSProject;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using ZedGraph;

namespace RiskTool
{
    public partial class ThisAddIn
    {

        #region earlDates

            /// <summary>
            /// Recursive forward pass. Each call takes the activities in la_fin_act (the ones that
            /// all have the smallest earliest finish), marks them finished, schedules every
            /// successor whose predecessors are now all finished, then picks the next set with the
            /// smallest finish among the busy activities and calls itself again. Recursion stops
            /// only when the first entry of that set is the last activity (index GC.mv_nra - 1), so
            /// the network must end in a single sink activity. Recursion depth grows with the
            /// number of distinct finish times.
            /// </summary>
            private void f_rec_earl(int[,] lm_bin_pre, int[,] lm_crit, int[] la_nr_crit, int[] la_rank, int[] la_bin_fin, int[] la_bin_bus, int[] la_bin, DateTime[] la_end_time_earl, DateTime[] la_start_time_earl,
                                    DateTime[] lda_end_temp, DateTime[] lda_start_temp, int[] la_dur_base, int[] la_dur_act, int[] la_dur_nac, int[] la_delay, int[] la_fin_act, bool[] la_bool,
                                    int lv_nrb, int lv_nr_fin_act, int lv_binnr, int lv_rank)
            {
                // Initialization

                MSProject.Calendar lo_prec_calendar;
                // Indexed by predecessor position i2, not by activity number. Each slot holds the
                // start that one link into the current successor would give. The array is
                // allocated again on every call, so its values only matter while one successor is
                // being dated, and its length GC.mv_nra is the largest number of predecessors an
                // activity can have.
                DateTime[] lda_enda2a_temp = new DateTime[GC.mv_nra];
                // Per-predecessor start taken straight from the link arithmetic, before the
                // one-minute add-and-subtract step moves it. The critical-predecessor tests for
                // elapsed-day predecessors compare against this value rather than the moved one.
                DateTime[] lda_startd2d_temp = new DateTime[GC.mv_nra];
                // Per-predecessor flag: true when the link fixes the successor's start (types 1
                // and 3, and the cases with no task on either side), false when it fixes the
                // finish (types 0 and 2). Only true slots compete in the earliest-start selection.
                bool[] lb_ind_start = new bool[GC.mv_nra];
                // Latest unmoved start among the elapsed-day predecessors. It is used only when no
                // non-elapsed-day predecessor matched the chosen start.
                DateTime ldv_crit_end_tot_pre;
                // All three are in days. ldv_dur_succ is the successor's duration, ldv_lag is the
                // signed link lag, and ldv_lag_abs is its size. DateSubtract receives ldv_lag_abs
                // when the lag is negative, so the minute count it gets is never negative.
                double ldv_dur_succ, ldv_lag, ldv_lag_abs;
                // Set from the successor's task below, not from a predecessor. When it is true, or
                // when the duration is zero, durations are added as plain calendar days with
                // AddDays instead of working minutes.
                bool lv_prec_eday;
                // Holds a predecessor's task index while critical predecessors are searched. It
                // picks the predecessor's entry in GC.ma_tsk_eday.
                int k;
                // Word and bit position of one activity in the bit sets. They are worked out again
                // for each activity they are needed for.
                int lv_bin_word;
                int lv_bin_bit;
                int lv_prec;
                int lv_succ;
                // Task indices from GC.ma_trans_a2t. A value of -1 means the activity has no task,
                // and that selects the fallback branches below.
                int lv_trans_prec, lv_trans_succ;

                // 1. finished activities
                for (int i = 0; i < lv_nr_fin_act; i++)
                {
                    // Activity sets are stored as bit arrays: activity n is bit (n mod lv_binnr)
                    // of word (n / lv_binnr), with la_bin[r] holding the mask for bit r. For
                    // example, with lv_binnr = 30, activity 65 is word 2, bit 5.
                    lv_bin_word = Convert.ToInt32(Math.Floor(Convert.ToDouble(la_fin_act[i]) / Convert.ToDouble(lv_binnr)));
                    // With the lv_binnr of 15 that ProjectSimulationCDC passes, activity 37 gives
                    // word 2 and bit 37 - 30 = 7, whose mask la_bin[7] is 128.
                    lv_bin_bit = la_fin_act[i] - lv_binnr * lv_bin_word;
                    // XOR removes the activity from the busy set. This relies on the bit being set
                    // already, because XOR on a cleared bit would set it and leave a finished
                    // activity in the busy set.
                    la_bin_bus[lv_bin_word] = la_bin_bus[lv_bin_word] ^ la_bin[lv_bin_bit];
                    // Setting this bit is what later lets a successor pass the
                    // all-predecessors-finished test. OR leaves the bit set if it was already set.
                    la_bin_fin[lv_bin_word] = la_bin_fin[lv_bin_word] | la_bin[lv_bin_bit];
                }

                // 2. forward pass
                for (int i = 0; i < lv_nr_fin_act; i++)
                {
                    // la_rank is filled from the back, so activities that finish earlier end up at
                    // higher indices. lv_rank is passed by value, so each recursion level goes on
                    // from the count it was given.
                    lv_rank = lv_rank - 1;
                    // lv_rank starts at the number of activities, so the first finished activity
                    // lands at index GC.mv_nra - 1. If every other activity is ranked once, they
                    // fill indices GC.mv_nra - 1 down to 1, and index 0 keeps the last activity,
                    // which ProjectSimulationCDC put there.
                    la_rank[lv_rank] = la_fin_act[i];
                    for (int j2 = 0; j2 < GC.ma_act_nrs[la_fin_act[i]]; j2++)
                    {
                        // Successors are read by activity number from GC.mm_act_suc_ID.
                        // GC.ma_act_nrs gives how many entries in that row are valid.
                        lv_succ = GC.mm_act_suc_ID[la_fin_act[i], j2];
                        // la_bool marks a successor that has already been scheduled. Because of
                        // this, each activity is scheduled once, by the first finished predecessor
                        // set that completes all of its predecessors.
                        if (!la_bool[lv_succ])
                        {
                            // Task index of the successor. A value of -1 selects the project
                            // calendar, a false elapsed-day flag, and the branch that copies the
                            // predecessor's finish.
                            lv_trans_succ = GC.ma_trans_a2t[lv_succ];
                            // The working duration is actual plus non-actual duration plus delay,
                            // but never shorter than the base duration. For example, 2 + 1 + 0 = 3
                            // against a base of 5 gives 5.
                            ldv_dur_succ = Convert.ToDouble(la_dur_act[lv_succ] + la_dur_nac[lv_succ] + la_delay[lv_succ]);
                            // The inputs are whole days from the caller's int arrays. The sum is a
                            // double only so it can feed the minute arithmetic. Example: a current
                            // duration of 4 with no delay against a base of 6 gives 6.
                            if (ldv_dur_succ < la_dur_base[lv_succ]) ldv_dur_succ = la_dur_base[lv_succ];

                            // determine succ's calendar and whether edays matter for succ
                            if (lv_trans_succ > -1)
                            {
                                // The successor task's own calendar is used for all date
                                // arithmetic of this successor, including the lags on links that
                                // lead into it.
                                lo_prec_calendar = GC.mca_tsk_cld[lv_trans_succ];
                                lv_prec_eday = GC.ma_tsk_eday[lv_trans_succ];
                            }
                            else
                            {
                                // Fallback for an activity without a task: the project calendar,
                                // with working-time arithmetic.
                                lo_prec_calendar = Application.ActiveProject.Calendar;
                                lv_prec_eday = false;
                            }

                            // are preceding activities all in finished set?
                            bool lv_prec_finished = true;
                            // Scans every word of the bit sets. lv_nrb is the word count that
                            // ProjectSimulationCDC works out as the activity count divided by 15
                            // and rounded up.
                            int i2 = 0; while (i2 < lv_nrb)
                            {
                                // A successor can be scheduled only when every bit of its
                                // predecessor mask is also set in the finished mask, across all
                                // lv_nrb words.
                                if ((la_bin_fin[i2] & lm_bin_pre[lv_succ, i2]) != lm_bin_pre[lv_succ, i2])
                                {
                                    // The loop does not stop early. One unfinished predecessor is
                                    // enough to keep the successor waiting for a later finished
                                    // set.
                                    lv_prec_finished = false;
                                }
                                i2++;
                            }
                            // When the test fails, la_bool stays false, so the successor is tried
                            // again when a later finished set includes another of its
                            // predecessors.
                            if (lv_prec_finished)
                            {
                                // The same word and bit split as in step 1, now applied to the
                                // successor's number.
                                lv_bin_word = Convert.ToInt32(Math.Floor(Convert.ToDouble(lv_succ) / Convert.ToDouble(lv_binnr)));
                                lv_bin_bit = lv_succ - lv_binnr * lv_bin_word;
                                // The successor becomes busy. From then on it can be picked as the
                                // next finished activity in step 3.
                                la_bin_bus[lv_bin_word] = la_bin_bus[lv_bin_word] | la_bin[lv_bin_bit];
                                // Set before the dates are computed, so no other finished
                                // activity, in this call or a later one, dates this successor a
                                // second time.
                                la_bool[lv_succ] = true;

                                // we determine the earliest start over all precedessors and enter it into the bucket of this succ
                                i2 = 0;
                                // Pass over every predecessor of the successor. It fills the slots
                                // lda_start_temp, lda_end_temp, lda_startd2d_temp, lda_enda2a_temp
                                // and lb_ind_start at index i2 with the start and finish that this
                                // one link would allow.
                                while (i2 < GC.ma_act_nrp[lv_succ])
                                {
                                    // Predecessor activity at list position i2. The same position
                                    // is the slot index in all the per-predecessor temporary
                                    // arrays.
                                    lv_prec = GC.mm_act_pre_ID[lv_succ, i2];
                                    // Task index of the predecessor. Together with lv_trans_succ
                                    // it selects the entries of GC.mm_td_lag, GC.mm_td_type and
                                    // GC.mm_td_lag_eday.
                                    lv_trans_prec = GC.ma_trans_a2t[lv_prec];

                                    // initialization
                                    lda_start_temp[i2] = GC.mdv_proj_start;
                                    // The startd2d slot keeps the link-driven start before any
                                    // calendar shift is applied. It is used later to decide which
                                    // milestone predecessors are critical.
                                    lda_startd2d_temp[i2] = lda_start_temp[i2];
                                    // When the successor has no task, the predecessor's finish is
                                    // taken as both its start and finish, with no lag and no
                                    // duration.
                                    if (lv_trans_succ == -1)
                                    {
                                        // The predecessor is already in the finished set, so its
                                        // earliest finish is final and can be copied as is.
                                        lda_start_temp[i2] = la_end_time_earl[lv_prec];
                                        lda_end_temp[i2] = lda_start_temp[i2];
                                        // lb_ind_start marks candidates that come from links which
                                        // drive the start (types 1 and 3 and the fallback cases).
                                        // Only these take part in the choice of the earliest start
                                        // further down.
                                        lb_ind_start[i2] = true;
                                    }
                                    else if (lv_trans_prec > -1)
                                    {
                                        // Lags and link types come from task-to-task matrices
                                        // indexed by the two task numbers, not by activity number.
                                        ldv_lag = GC.mm_td_lag[lv_trans_prec, lv_trans_succ];
                                        // Only the negative-lag branches use the size of the lag,
                                        // and they pass it to DateSubtract.
                                        ldv_lag_abs = Math.Abs(ldv_lag);

                                        // Type 0 uses the predecessor's finish to fix the
                                        // successor's finish, and the start is then worked back
                                        // from that finish.
                                        if (GC.mm_td_type[lv_trans_prec, lv_trans_succ] == 0)
                                        {
                                            // Finish-driven, so this slot does not take part in
                                            // choosing the earliest start.
                                            lb_ind_start[i2] = false;
                                            // For elapsed-day calendars or zero durations,
                                            // duration is added as calendar days with AddDays.
                                            // Otherwise it goes through the project calendar in
                                            // working minutes.
                                            if (lv_prec_eday || ldv_dur_succ == 0)
                                            {
                                                // A working-day lag goes through the successor's
                                                // calendar as minutes. An elapsed-day lag, in the
                                                // else branch, is added with plain AddDays.
                                                if (GC.mm_td_lag_eday[lv_trans_prec, lv_trans_succ] == false)
                                                {
                                                    // A zero lag also takes this branch.
                                                    if (ldv_lag >= 0)
                                                    {
                                                        // Lags are in days and are turned into working
                                                        // minutes as 60 × HoursPerDay × lag. For example, 8
                                                        // h/day and a 2-day lag give 960 minutes.
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag, lo_prec_calendar));
                                                        // The start is the end minus the duration in
                                                        // calendar days. For example, an end on day 10 and a
                                                        // duration of 3 give a start on day 7.
                                                        lda_start_temp[i2] = lda_end_temp[i2].AddDays(-ldv_dur_succ);
                                                        // The calendar-day branches have no one-minute step
                                                        // on the start, so the recorded start is the same as
                                                        // the start.
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                    }
                                                    else
                                                    {
                                                        // A negative lag puts the end before the
                                                        // predecessor's finish by that many working days.
                                                        // For example, at 8 h/day a lag of -1 subtracts 480
                                                        // minutes.
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag_abs, lo_prec_calendar));
                                                        // Subtracting one working minute and then adding it
                                                        // back moves a result that lies at the start of a
                                                        // non-working gap back to the end of the previous
                                                        // working period.
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i2], 1, lo_prec_calendar));
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[i2], 1, lo_prec_calendar));
                                                        // The start is worked back in calendar days from the
                                                        // end after the end has been moved.
                                                        lda_start_temp[i2] = lda_end_temp[i2].AddDays(-ldv_dur_succ);
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                    }
                                                }
                                                else
                                                {
                                                    // An elapsed-day lag is added as plain calendar
                                                    // days, with no working calendar involved.
                                                    lda_end_temp[i2] = la_end_time_earl[lv_prec].AddDays(ldv_lag);
                                                    // Example: a predecessor finishing at noon on day 5,
                                                    // with an elapsed lag of 2 and a duration of 3,
                                                    // gives an end at noon on day 7 and a start at noon
                                                    // on day 4.
                                                    lda_start_temp[i2] = lda_end_temp[i2].AddDays(-ldv_dur_succ);
                                                    lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                }
                                            }
                                            else
                                            {
                                                // Working-calendar branch. The duration, like the
                                                // lag, becomes 60 × HoursPerDay × days minutes on
                                                // the successor's calendar.
                                                if (GC.mm_td_lag_eday[lv_trans_prec, lv_trans_succ] == false)
                                                {
                                                    if (ldv_lag >= 0)
                                                    {
                                                        // Example at 8 h/day: a lag of 1 adds 480 working
                                                        // minutes to the predecessor's finish, and a
                                                        // duration of 2 then subtracts 960 minutes from that
                                                        // end to give the start.
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag, lo_prec_calendar));
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i2], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                        // No one-minute step follows in this case, so the
                                                        // start and the recorded start stay equal.
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                    }
                                                    else
                                                    {
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag_abs, lo_prec_calendar));
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i2], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                        // The start is recorded before the end is moved by
                                                        // the next two lines, and it is not worked back
                                                        // again from the moved end.
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i2], 1, lo_prec_calendar));
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[i2], 1, lo_prec_calendar));
                                                    }
                                                }
                                                else
                                                {
                                                    // An elapsed-day lag on a working-calendar
                                                    // successor: the end moves by calendar days, and the
                                                    // start is then worked back in working minutes.
                                                    lda_end_temp[i2] = la_end_time_earl[lv_prec].AddDays(ldv_lag);
                                                    lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i2], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                    lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                }
                                            }
                                        }
                                        else if (GC.mm_td_type[lv_trans_prec, lv_trans_succ] == 1)
                                        {
                                            // Start-driven, so this slot competes for the earliest
                                            // start.
                                            lb_ind_start[i2] = true;
                                            if (lv_prec_eday || ldv_dur_succ == 0)
                                            {
                                                if (GC.mm_td_lag_eday[lv_trans_prec, lv_trans_succ] == false)
                                                {
                                                    if (ldv_lag >= 0)
                                                    {
                                                        // The start follows the predecessor's finish plus
                                                        // the lag, on the successor's calendar.
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag, lo_prec_calendar));
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                        // The end is the start plus calendar days, because
                                                        // this branch is for elapsed-day or zero-duration
                                                        // successors. With a zero duration the end equals
                                                        // the start.
                                                        lda_end_temp[i2] = lda_start_temp[i2].AddDays(ldv_dur_succ);
                                                    }
                                                    else
                                                    {
                                                        // A negative lag lets the successor start before the
                                                        // predecessor finishes. For example, at 8 h/day a
                                                        // lag of -0.5 starts it 240 working minutes before
                                                        // that finish.
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag_abs, lo_prec_calendar));
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                        lda_end_temp[i2] = lda_start_temp[i2].AddDays(ldv_dur_succ);
                                                    }
                                                }
                                                else
                                                {
                                                    // Both the lag and the duration are in calendar days
                                                    // here.
                                                    lda_start_temp[i2] = la_end_time_earl[lv_prec].AddDays(ldv_lag);
                                                    lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                    lda_end_temp[i2] = lda_start_temp[i2].AddDays(ldv_dur_succ);
                                                }
                                            }
                                            else
                                            {
                                                if (GC.mm_td_lag_eday[lv_trans_prec, lv_trans_succ] == false)
                                                {
                                                    if (ldv_lag >= 0)
                                                    {
                                                        // Working-calendar case: the lag is added in working
                                                        // minutes from the predecessor's finish.
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag, lo_prec_calendar));
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                        // The end is taken from the start before it is
                                                        // moved. Only lda_start_temp is changed by the next
                                                        // two lines, and lda_startd2d_temp keeps the earlier
                                                        // value.
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_startd2d_temp[i2], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                        // Adding one working minute and then subtracting it
                                                        // moves a start that falls at the end of a working
                                                        // period forward to the next working time.
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_startd2d_temp[i2], 1, lo_prec_calendar));
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i2], 1, lo_prec_calendar));
                                                    }
                                                    else
                                                    {
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag_abs, lo_prec_calendar));
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                        // Same order as the positive-lag case: first the end
                                                        // from the start before it is moved, then the start
                                                        // is moved forward.
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i2], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i2], 1, lo_prec_calendar));
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i2], 1, lo_prec_calendar));
                                                    }
                                                }
                                                else
                                                {
                                                    // The lag is added in calendar days, and the
                                                    // duration still runs on the working calendar.
                                                    lda_start_temp[i2] = la_end_time_earl[lv_prec].AddDays(ldv_lag);
                                                    lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                    lda_end_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i2], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                    lda_start_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i2], 1, lo_prec_calendar));
                                                    lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i2], 1, lo_prec_calendar));
                                                }
                                            }
                                        }
                                        else if (GC.mm_td_type[lv_trans_prec, lv_trans_succ] == 2)
                                        {
                                            // Finish-driven like type 0, but the reference is the
                                            // predecessor's earliest start instead of its finish.
                                            lb_ind_start[i2] = false;
                                            if (lv_prec_eday || ldv_dur_succ == 0)
                                            {
                                                if (GC.mm_td_lag_eday[lv_trans_prec, lv_trans_succ] == false)
                                                {
                                                    if (ldv_lag >= 0)
                                                    {
                                                        // The successor's end follows the predecessor's
                                                        // start plus the lag. The start is then worked back
                                                        // over the duration.
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag, lo_prec_calendar));
                                                        lda_start_temp[i2] = lda_end_temp[i2].AddDays(-ldv_dur_succ);
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                    }
                                                    else
                                                    {
                                                        // With a negative lag the end can come before the
                                                        // predecessor's start.
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag_abs, lo_prec_calendar));
                                                        lda_start_temp[i2] = lda_end_temp[i2].AddDays(-ldv_dur_succ);
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                    }
                                                }
                                                else
                                                {
                                                    // Both the lag and the duration are calendar days in
                                                    // this branch.
                                                    lda_end_temp[i2] = la_start_time_earl[lv_prec].AddDays(ldv_lag);
                                                    lda_start_temp[i2] = lda_end_temp[i2].AddDays(-ldv_dur_succ);
                                                    lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                }
                                            }
                                            else
                                            {
                                                // None of the type 2 branches moves the end by one
                                                // working minute.
                                                if (GC.mm_td_lag_eday[lv_trans_prec, lv_trans_succ] == false)
                                                {
                                                    if (ldv_lag >= 0)
                                                    {
                                                        // Example at 8 h/day: a predecessor start plus a lag
                                                        // of 1 gives the end 480 working minutes later, and
                                                        // a duration of 3 sets the start 1440 minutes before
                                                        // that end.
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag, lo_prec_calendar));
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i2], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                    }
                                                    else
                                                    {
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag_abs, lo_prec_calendar));
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i2], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                    }
                                                }
                                                else
                                                {
                                                    // An elapsed-day lag from the predecessor's start,
                                                    // then a working-minute duration back from the end.
                                                    lda_end_temp[i2] = la_start_time_earl[lv_prec].AddDays(ldv_lag);
                                                    lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i2], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                    lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                }
                                            }
                                        }
                                        else if (GC.mm_td_type[lv_trans_prec, lv_trans_succ] == 3)
                                        {
                                            // Start-driven, measured from the predecessor's start.
                                            lb_ind_start[i2] = true;
                                            if (lv_prec_eday || ldv_dur_succ == 0)
                                            {
                                                if (GC.mm_td_lag_eday[lv_trans_prec, lv_trans_succ] == false)
                                                {
                                                    if (ldv_lag >= 0)
                                                    {
                                                        // The successor may start lag days after the
                                                        // predecessor starts. A lag of 0 makes both start at
                                                        // the same time.
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag, lo_prec_calendar));
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                        lda_end_temp[i2] = lda_start_temp[i2].AddDays(ldv_dur_succ);
                                                    }
                                                    else
                                                    {
                                                        // A negative lag lets the successor start before its
                                                        // predecessor starts.
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag_abs, lo_prec_calendar));
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                        lda_end_temp[i2] = lda_start_temp[i2].AddDays(ldv_dur_succ);
                                                    }
                                                }
                                                else
                                                {
                                                    // Calendar days for both the lag and the duration.
                                                    lda_start_temp[i2] = la_start_time_earl[lv_prec].AddDays(ldv_lag);
                                                    lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                    lda_end_temp[i2] = lda_start_temp[i2].AddDays(ldv_dur_succ);
                                                }
                                            }
                                            else
                                            {
                                                if (GC.mm_td_lag_eday[lv_trans_prec, lv_trans_succ] == false)
                                                {
                                                    if (ldv_lag >= 0)
                                                    {
                                                        // Working-calendar case: the lag is added to the
                                                        // predecessor's start in working minutes.
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag, lo_prec_calendar));
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                        // The end comes from the start before it is moved,
                                                        // as for type 1.
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_startd2d_temp[i2], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i2], 1, lo_prec_calendar));
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i2], 1, lo_prec_calendar));
                                                    }
                                                    else
                                                    {
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_prec], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_lag_abs, lo_prec_calendar));
                                                        lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                        // The end is taken from the start before it is
                                                        // moved, and only the start is moved afterwards.
                                                        lda_end_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i2], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i2], 1, lo_prec_calendar));
                                                        lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i2], 1, lo_prec_calendar));
                                                    }
                                                }
                                                else
                                                {
                                                    // An elapsed-day lag from the predecessor's start.
                                                    // The duration and the one-minute step use the
                                                    // successor's calendar.
                                                    lda_start_temp[i2] = la_start_time_earl[lv_prec].AddDays(ldv_lag);
                                                    lda_startd2d_temp[i2] = lda_start_temp[i2];
                                                    lda_end_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i2], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                    lda_start_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i2], 1, lo_prec_calendar));
                                                    lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i2], 1, lo_prec_calendar));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other link type code only shows a message. The
                                            // slots for this predecessor then keep whatever was
                                            // set in the initialisation.
                                            MessageBox.Show("Dependency type not defined");
                                        }
                                    }
                                    else
                                    {
                                        // The predecessor has no task. The successor then starts
                                        // from the project start and runs for its own duration.
                                        if (lv_prec_eday || ldv_dur_succ == 0)
                                        {
                                            // lda_start_temp still holds the project start from
                                            // the initialisation, so the end is the project start
                                            // plus the duration in calendar days.
                                            lda_end_temp[i2] = lda_start_temp[i2].AddDays(ldv_dur_succ);
                                        }
                                        else
                                        {
                                            // The working duration runs from the project start,
                                            // and the start is then moved forward by one working
                                            // minute and back.
                                            lda_end_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i2], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                            lda_start_temp[i2] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i2], 1, lo_prec_calendar));
                                            lda_start_temp[i2] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i2], 1, lo_prec_calendar));
                                        }
                                        // Counts as start-driven, so a successor whose predecessor
                                        // has no task can still be placed at the project start.
                                        lb_ind_start[i2] = true;

                                    }
                                    // Kept as the start this link would give. It is compared with
                                    // the chosen start to find critical non-milestone
                                    // predecessors.
                                    lda_enda2a_temp[i2] = lda_start_temp[i2];
                                    i2 += 1;
                                }
                                // The start is reset to the project start before the selection.
                                // This makes the project start the lower bound, so no candidate
                                // earlier than it can win.
                                la_start_time_earl[lv_succ] = GC.mdv_proj_start;
                                // Tracks whether any start-driven candidate reached at least the
                                // project start.
                                bool lb_found = false;
                                i2 = 0;
                                // The earliest start is the latest start among the start-driven
                                // candidates, and it can never be earlier than the project start.
                                // Because of >=, a tie goes to the later predecessor in the list,
                                // and that predecessor's finish is used.
                                while (i2 < GC.ma_act_nrp[lv_succ])
                                {
                                    // Finish-driven slots are skipped here. Their dates reach the
                                    // activity only through the critical-predecessor checks
                                    // further down.
                                    if (lb_ind_start[i2])
                                    {
                                        // Example: with the project start on day 1 and
                                        // start-driven candidates on day 3 and day 5, day 3
                                        // replaces day 1 and then day 5 replaces day 3. The start
                                        // becomes day 5, and the finish is that candidate's end.
                                        if (lda_start_temp[i2].Ticks >= la_start_time_earl[lv_succ].Ticks)
                                        {
                                            la_start_time_earl[lv_succ] = lda_start_temp[i2];
                                            // The finish is copied from the winning slot, so it is
                                            // the end worked out for that link and is not
                                            // recomputed here.
                                            la_end_time_earl[lv_succ] = lda_end_temp[i2];
                                            lb_found = true;
                                        }
                                    }
                                    i2 += 1;
                                }
                                // When no start-driven candidate was found (only finish-driven
                                // links), the activity starts at the project start and its finish
                                // comes from its own duration. Finish-driven candidates are not
                                // used here.
                                if (!lb_found)
                                {
                                    // Elapsed-day or zero duration: the finish is the project
                                    // start plus the duration in calendar days.
                                    if (lv_prec_eday || ldv_dur_succ == 0)
                                    {
                                        la_end_time_earl[lv_succ] = la_start_time_earl[lv_succ].AddDays(ldv_dur_succ);
                                    }
                                    else
                                    {
                                        // Working duration in minutes from the project start. The
                                        // start is then moved forward by one working minute and
                                        // back.
                                        la_end_time_earl[lv_succ] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_succ], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                        la_start_time_earl[lv_succ] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_succ], 1, lo_prec_calendar));
                                        la_start_time_earl[lv_succ] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_succ], 1, lo_prec_calendar));
                                    }
                                }

                                // Date constraints are applied after the links, and only to
                                // activities that have a task. ASAP (type 1) changes nothing, and
                                // types 5 and 7 only test the date without changing it.
                                if (lv_trans_succ > -1)
                                {
                                    // Constraint types of zero or below leave the dates as the
                                    // links set them.
                                    if (GC.ma_tsk_cType[lv_trans_succ] > 0)
                                    {
                                        if (GC.ma_tsk_cType[lv_trans_succ] == 1)
                                        {
                                            // 1 = AsSoonAsPossible
                                        }
                                        else if (GC.ma_tsk_cType[lv_trans_succ] == 2)
                                        {
                                            // 2 = MustStartOn
                                            if (la_start_time_earl[lv_succ].Ticks < GC.ma_tsk_cDate[lv_trans_succ].Ticks)
                                            {
                                                // A MustStartOn date only ever moves the start
                                                // later. If the start is already past the date, it
                                                // is left unchanged.
                                                la_start_time_earl[lv_succ] = GC.ma_tsk_cDate[lv_trans_succ];
                                                // The finish is recomputed from the constraint date.
                                                // A working-calendar successor also has its start
                                                // moved by one minute forward and back, and an
                                                // elapsed-day or zero-duration one does not.
                                                if (!lv_prec_eday && ldv_dur_succ > 0)
                                                {
                                                    la_end_time_earl[lv_succ] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_succ], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                    la_start_time_earl[lv_succ] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_succ], 1, lo_prec_calendar));
                                                    la_start_time_earl[lv_succ] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_succ], 1, lo_prec_calendar));
                                                }
                                                else
                                                {
                                                    // Example: a constraint date of day 10 with an
                                                    // elapsed duration of 4 gives a finish on day 14.
                                                    la_end_time_earl[lv_succ] = la_start_time_earl[lv_succ].AddDays(ldv_dur_succ);
                                                }
                                            }
                                        }
                                        else if (GC.ma_tsk_cType[lv_trans_succ] == 3)
                                        {
                                            // 3 = MustFinishOn
                                            if (la_end_time_earl[lv_succ].Ticks < GC.ma_tsk_cDate[lv_trans_succ].Ticks)
                                            {
                                                // A MustFinishOn date only moves the finish later.
                                                // The start is then worked back from that finish.
                                                la_end_time_earl[lv_succ] = GC.ma_tsk_cDate[lv_trans_succ];
                                                // A working-calendar successor has its start
                                                // subtracted from the new finish in working minutes,
                                                // and then the finish is moved back by one minute
                                                // and forward again.
                                                if (!lv_prec_eday && ldv_dur_succ > 0)
                                                {
                                                    la_start_time_earl[lv_succ] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_succ], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                    la_end_time_earl[lv_succ] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_succ], 1, lo_prec_calendar));
                                                    la_end_time_earl[lv_succ] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_succ], 1, lo_prec_calendar));
                                                }
                                                else
                                                {
                                                    // Example: a finish raised to day 20 with 5 calendar
                                                    // days gives a start on day 15.
                                                    la_start_time_earl[lv_succ] = la_end_time_earl[lv_succ].AddDays(-ldv_dur_succ);
                                                }
                                            }
                                        }
                                        else if (GC.ma_tsk_cType[lv_trans_succ] == 4)
                                        {
                                            // 4 = StartNoEarlierThan
                                            if (la_start_time_earl[lv_succ].Ticks < GC.ma_tsk_cDate[lv_trans_succ].Ticks)
                                            {
                                                // The start moves up to the constraint date only
                                                // when it is earlier, which has the same effect as
                                                // type 2.
                                                la_start_time_earl[lv_succ] = GC.ma_tsk_cDate[lv_trans_succ];
                                                if (!lv_prec_eday && ldv_dur_succ > 0)
                                                {
                                                    la_end_time_earl[lv_succ] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_succ], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                    la_start_time_earl[lv_succ] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_succ], 1, lo_prec_calendar));
                                                    la_start_time_earl[lv_succ] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_succ], 1, lo_prec_calendar));
                                                }
                                                else
                                                {
                                                    // Calendar-day finish from the raised start, the
                                                    // same as the type 2 handling.
                                                    la_end_time_earl[lv_succ] = la_start_time_earl[lv_succ].AddDays(ldv_dur_succ);
                                                }
                                            }
                                        }
                                        else if (GC.ma_tsk_cType[lv_trans_succ] == 5)
                                        {
                                            // 5 = NoLaterThan
                                            if (la_start_time_earl[lv_succ].Ticks > GC.ma_tsk_cDate[lv_trans_succ].Ticks)
                                            {
                                                // Fehler !!
                                            }
                                        }
                                        else if (GC.ma_tsk_cType[lv_trans_succ] == 6)
                                        {
                                            // 6 = FinishNoEarlierThan
                                            if (la_end_time_earl[lv_succ].Ticks < GC.ma_tsk_cDate[lv_trans_succ].Ticks)
                                            {
                                                // The finish is raised to the constraint date, and
                                                // the start is worked back from it, as for type 3.
                                                la_end_time_earl[lv_succ] = GC.ma_tsk_cDate[lv_trans_succ];
                                                if (!lv_prec_eday && ldv_dur_succ > 0)
                                                {
                                                    la_start_time_earl[lv_succ] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_succ], 60D * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ldv_dur_succ, lo_prec_calendar));
                                                    la_end_time_earl[lv_succ] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_succ], 1, lo_prec_calendar));
                                                    la_end_time_earl[lv_succ] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_succ], 1, lo_prec_calendar));
                                                }
                                                else
                                                {
                                                    // Calendar-day case: the start is the raised finish
                                                    // minus the duration.
                                                    la_start_time_earl[lv_succ] = la_end_time_earl[lv_succ].AddDays(-ldv_dur_succ);
                                                }
                                            }
                                        }
                                        else if (GC.ma_tsk_cType[lv_trans_succ] == 7)
                                        {
                                            // 7 = DueDateConstraint
                                            if (la_end_time_earl[lv_succ].Ticks > GC.ma_tsk_cDate[lv_trans_succ].Ticks)
                                            {
                                                // Fehler !!
                                            }
                                        }
                                    }
                                }

                                // Critical predecessors are recorded only when the first
                                // predecessor has a task. Otherwise activity 0 is stored as the
                                // single critical predecessor. The same GC.ma_trans_a2t index is
                                // used as k further down without a -1 check, so all predecessors
                                // here are expected to have tasks.
                                if (GC.ma_trans_a2t[GC.mm_act_pre_ID[lv_succ, 1 - 1]] > -1)
                                {

                                    // now we store critical preccessors for each activity
                                    // first we determine whether there are critical milestones
                                    bool lv_critical_preccessor_found = false;
                                    i2 = 0;
                                    // First pass over the non-elapsed-day predecessors.
                                    // lda_enda2a_temp holds each link's start after any one-minute
                                    // step, so any link, start-driven or finish-driven, whose
                                    // start equals the chosen start is recorded.
                                    while (i2 < GC.ma_act_nrp[lv_succ])
                                    {
                                        lv_prec = GC.mm_act_pre_ID[lv_succ, i2];
                                        k = GC.ma_trans_a2t[lv_prec];
                                        if (!GC.ma_tsk_eday[k])
                                        {
                                            // A non-elapsed-day predecessor is critical when its
                                            // link-driven start is exactly the chosen start. This
                                            // is an exact DateTime match, so a start moved by a
                                            // constraint matches no predecessor.
                                            if (lda_enda2a_temp[i2].Equals(la_start_time_earl[lv_succ]))
                                            {
                                                lv_critical_preccessor_found = true;
                                                // Appends to the successor's row. la_nr_crit gives
                                                // the next free column, and ProjectSimulationCDC
                                                // clears these counts before each pass, so entries
                                                // left in lm_crit from an earlier pass lie beyond
                                                // the count.
                                                lm_crit[lv_succ, la_nr_crit[lv_succ]] = lv_prec;
                                                la_nr_crit[lv_succ] = la_nr_crit[lv_succ] + 1;
                                            }
                                        }
                                        i2 = i2 + 1;
                                    }
                                    // When no such predecessor exists, the elapsed-day
                                    // predecessors with the latest link-driven start become
                                    // critical. This happens only if that start is not after the
                                    // chosen start and is zero working time away from it on the
                                    // project calendar.
                                    if (!lv_critical_preccessor_found)
                                    {
                                        // find latest time over all predecessors which have milestone status
                                        ldv_crit_end_tot_pre = DateTime.MinValue;
                                        i2 = 0;
                                        // Looks for the latest unmoved start among the elapsed-day
                                        // predecessors.
                                        while (i2 < GC.ma_act_nrp[lv_succ])
                                        {
                                            lv_prec = GC.mm_act_pre_ID[lv_succ, i2];
                                            k = GC.ma_trans_a2t[lv_prec];
                                            if (GC.ma_tsk_eday[k])
                                            {
                                                // Strict > keeps the first of equal values, which
                                                // makes no difference because only the date is kept.
                                                // With no elapsed-day predecessor, the value stays
                                                // DateTime.MinValue.
                                                if (lda_startd2d_temp[i2].Ticks > ldv_crit_end_tot_pre.Ticks)
                                                {
                                                    ldv_crit_end_tot_pre = lda_startd2d_temp[i2];
                                                }
                                            }
                                            i2 = i2 + 1;
                                        }
                                        // If no predecessor is elapsed-day, the loop below records
                                        // nothing, because every entry has to pass the
                                        // GC.ma_tsk_eday test.
                                        if (ldv_crit_end_tot_pre.Ticks <= la_start_time_earl[lv_succ].Ticks)
                                        {
                                            i2 = 0;
                                            while (i2 < GC.ma_act_nrp[lv_succ])
                                            {
                                                lv_prec = GC.mm_act_pre_ID[lv_succ, i2];
                                                k = GC.ma_trans_a2t[lv_prec];
                                                if (GC.ma_tsk_eday[k])
                                                {
                                                    // This test does not depend on i2, so it passes or
                                                    // fails for all elapsed-day predecessors at once. A
                                                    // result of zero working minutes means no working
                                                    // time lies between the latest start and the chosen
                                                    // start.
                                                    if (Convert.ToDouble(Application.DateDifference(ldv_crit_end_tot_pre, la_start_time_earl[lv_succ], Application.ActiveProject.Calendar)) == 0)
                                                    {
                                                        // Every elapsed-day predecessor tied at the latest
                                                        // start is recorded, not only the first one.
                                                        if (lda_startd2d_temp[i2].Equals(ldv_crit_end_tot_pre))
                                                        {
                                                            lm_crit[lv_succ, la_nr_crit[lv_succ]] = lv_prec;
                                                            la_nr_crit[lv_succ] = la_nr_crit[lv_succ] + 1;
                                                        }
                                                    }
                                                }
                                                i2 = i2 + 1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Critical preccessors have been found, now find associated milestones
                                        i2 = 0;
                                        // Once non-elapsed-day predecessors have been found
                                        // critical, elapsed-day predecessors whose link-driven
                                        // start equals the chosen start are added to them.
                                        while (i2 < GC.ma_act_nrp[lv_succ])
                                        {
                                            lv_prec = GC.mm_act_pre_ID[lv_succ, i2];
                                            k = GC.ma_trans_a2t[lv_prec];
                                            if (GC.ma_tsk_eday[k])
                                            {
                                                // Here the unmoved start is compared with the chosen
                                                // start, while the first pass used the start after
                                                // the one-minute step.
                                                if (lda_startd2d_temp[i2].Equals(la_start_time_earl[lv_succ]))
                                                {
                                                    // Appended after the non-elapsed-day critical
                                                    // predecessors that were already recorded for this
                                                    // successor.
                                                    lm_crit[lv_succ, la_nr_crit[lv_succ]] = lv_prec;
                                                    la_nr_crit[lv_succ] = la_nr_crit[lv_succ] + 1;
                                                }
                                            }
                                            i2 = i2 + 1;
                                        }
                                    }



                                }
                                else
                                {
                                    // Slot 0 is overwritten and the count is set to 1 rather than
                                    // appended to, so the successor ends with exactly one critical
                                    // predecessor, activity 0.
                                    lm_crit[lv_succ, 0] = 0;
                                    la_nr_crit[lv_succ] = 1;
                                }
                            }
                        }
                    }
                }

                // 3. find minimum end for tot_fin repetition
                DateTime ldv_min_end = DateTime.MaxValue;
                // The next set is the busy activities with the smallest earliest finish. Scheduled
                // successors are busy, and the activities that were just finished were removed by
                // XOR.
                for (int i = 0; i < GC.mv_nra; i++)
                {
                    // Every activity number is tested, so each step costs GC.mv_nra bit tests no
                    // matter how few activities are busy.
                    lv_bin_word = Convert.ToInt32(Math.Floor(Convert.ToDouble(i) / Convert.ToDouble(lv_binnr)));
                    lv_bin_bit = i - lv_binnr * lv_bin_word;
                    // The bit test is true only for activities that were scheduled and have not
                    // yet been finished.
                    if ((la_bin_bus[lv_bin_word] & la_bin[lv_bin_bit]) == la_bin[lv_bin_bit])
                    {
                        // Strict < keeps the first minimum. Finishes equal to it are gathered by
                        // the next loop.
                        if (la_end_time_earl[i].Ticks < ldv_min_end.Ticks)
                        {
                            ldv_min_end = la_end_time_earl[i];
                        }
                    }
                }
                // The shared la_fin_act array is only overwritten now, after steps 1 and 2 have
                // finished reading the set this call was given.
                lv_nr_fin_act = 0;
                for (int i = 0; i < GC.mv_nra; i++)
                {
                    lv_bin_word = Convert.ToInt32(Math.Floor(Convert.ToDouble(i) / Convert.ToDouble(lv_binnr)));
                    lv_bin_bit = i - lv_binnr * lv_bin_word;
                    // Every busy activity whose finish equals the minimum exactly goes into the
                    // set, so ties are processed together in one recursion.
                    if ((la_bin_bus[lv_bin_word] & la_bin[lv_bin_bit]) == la_bin[lv_bin_bit])
                    {
                        if (la_end_time_earl[i].Equals(ldv_min_end))
                        {
                            // Entries are added in ascending activity order, so la_fin_act[0] is
                            // the smallest index in the new set.
                            la_fin_act[lv_nr_fin_act] = i;
                            lv_nr_fin_act++;
                        }
                    }
                }

                // 4. repetition
                if (la_fin_act[1 - 1] < GC.mv_nra - 1)
                {
                    // The recursion stops when the set's smallest index is the last activity,
                    // which means the set holds nothing else. That final set never passes through
                    // steps 1 and 2, so the last activity keeps its busy bit and gets no rank from
                    // this method.
                    f_rec_earl(lm_bin_pre, lm_crit, la_nr_crit, la_rank, la_bin_fin, la_bin_bus, la_bin, la_end_time_earl, la_start_time_earl, lda_end_temp, lda_start_temp,
                                   la_dur_base, la_dur_act, la_dur_nac, la_delay, la_fin_act, la_bool, lv_nrb, lv_nr_fin_act, lv_binnr, lv_rank);
                }
            }
        #endregion
    }
}
