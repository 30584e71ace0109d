/*
 * Computes earliest start and end dates for a network of activities using a recursive forward
 * pass. Working-time arithmetic uses Microsoft Project calendars. Each call takes the batch in
 * la_fin_act, moves it from the busy bitset la_bin_bus to the finished bitset la_bin_fin, and
 * releases each successor whose predecessor bits are all finished. A released successor gets a
 * candidate date pair from each predecessor link (type, lag and calendar from the GC tables),
 * keeps the latest candidate start, and is then pushed later by its task date constraint. The call
 * then gathers the busy activities sharing the smallest early end into la_fin_act and recurses,
 * with the date arrays and bitsets changed in place across all levels.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;
using ZedGraph;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Office = Microsoft.Office.Core;
using MSProject = Microsoft.Office.Interop.MSProject;

namespace RiskTool
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn
    {
        /// <summary>
        /// Bitsets are int arrays of lv_nrb words holding lv_binnr bits each, with la_bin[b] the
        /// mask for bit b, and activity i sits in word i / lv_binnr at bit i % lv_binnr. lm_bin_pre
        /// holds, per activity, the bitset of its predecessors. la_fin_act lists the lv_nr_fin_act
        /// activities handled in this call. lda_start_temp and lda_end_temp are scratch arrays
        /// indexed by predecessor position, so they need room for the largest predecessor count.
        /// la_dur_act, la_dur_nac and la_delay are per-activity day counts summed into the
        /// scheduling duration.
        /// </summary>
        void f_rec_earl_old(int[,] lm_bin_pre, int[,] lm_crit, int[] la_nr_crit, int[] la_bin_fin, int[] la_bin_bus, int[] la_bin, DateTime[] la_end_time_earl, DateTime[] la_start_time_earl, DateTime[] lda_end_temp, DateTime[] lda_start_temp, int[] la_dur_act, int[] la_dur_nac, int[] la_delay, int[] la_fin_act, int lv_nrb, int lv_nr_fin_act, int lv_binnr)
        {
            // Calendar for working-time arithmetic on the current successor: the task's own
            // calendar, or the project calendar when the successor maps to no task.
            MSProject.Calendar lv_cld;
            // ld_dur_cp is the successor's total duration in days; ld_lag is the link lag in days
            // and may be negative.
            double ld_dur_cp, ld_lag;
            // ld_ed switches duration arithmetic to plain calendar days; is_management records
            // whether a predecessor candidate has already been accepted for the current successor.
            bool ld_ed, is_management;
            int la_row = 0;
            int lc_bin_word, lc_bin_bit, la_suc, ai, lv_actid1, lv_actid2, lv_actnr2;

            //Markiere Aktivitäten, bei denen alle Nachfolger erreicht und ein Finish-Zeitpunkt zugewiesen wurde;
            for (la_row = 0; la_row < lv_nr_fin_act; la_row++)
            {
                // Word index by floor division: with lv_binnr = 32 and activity 70 the word is 2,
                // and the bit computed next is 70 - 64 = 6.
                lc_bin_word = Convert.ToInt32(Math.Floor(Convert.ToDouble(la_fin_act[la_row]) / Convert.ToDouble(lv_binnr)));
                lc_bin_bit = la_fin_act[la_row] - lv_binnr * lc_bin_word;

                // Exclusive-or toggles the bit; for activities selected from the busy set at the
                // end of the previous call the bit is set, so this clears it and they drop out of
                // the next minimum-end search.
                la_bin_bus[lc_bin_word] = la_bin_bus[lc_bin_word] ^ la_bin[lc_bin_bit];
                // Marking the batch finished is what lets the predecessor test below release their
                // successors.
                la_bin_fin[lc_bin_word] = la_bin_fin[lc_bin_word] | la_bin[lc_bin_bit];
            }

            // This pass starts only after the whole batch is marked finished, so a successor whose
            // last predecessors all end at the same moment is released within this call.
            for (la_row = 0; la_row < lv_nr_fin_act; la_row++)
            {
                int ai_temp;
                bool ld_pre;

                //Suche Nachfolgeaktivitäten der gefundenen Aktivitäten
                for (ai_temp = 0; ai_temp < GC.ma_act_nrs[la_fin_act[la_row]]; ai_temp++)
                {
                    // la_suc is an activity index into the date and bitset arrays; lv_actnr2 is
                    // the matching task index into the GC task tables, or -1 when the activity has
                    // no task.
                    la_suc = GC.mm_act_suc_ID[la_fin_act[la_row], ai_temp];
                    lv_actnr2 = GC.ma_trans_a2t[la_suc];

                    // Duration in days is the sum of the three per-activity parts; 3 + 1 + 2 gives
                    // 6.
                    ld_dur_cp = Convert.ToDouble(la_dur_act[la_suc] + la_dur_nac[la_suc] + la_delay[la_suc]);
                    if (lv_actnr2 > -1)
                    {
                        lv_cld = GC.mca_tsk_cld[lv_actnr2];
                        ld_ed = GC.ma_tsk_eday[lv_actnr2];
                    }
                    else
                    {
                        // Without a task there is no task calendar, so the project calendar is
                        // used and calendar-day mode is off.
                        lv_cld = Application.ActiveProject.Calendar;
                        ld_ed = false;
                    }

                    //Prüfe ob alle Vorgänger schon gefunden wurden
                    ld_pre = true;

                    // Every word of the successor's predecessor mask must be contained in the
                    // finished set; the loop checks all words without stopping at the first
                    // failure.
                    for (ai = 0; ai < lv_nrb; ai++)
                    {
                        // Finished word 1011 and predecessor word 0011 AND to 0011, equal to the
                        // mask, so that word passes; a predecessor word 0100 would give 0000 and
                        // fail.
                        if ((la_bin_fin[ai] & lm_bin_pre[la_suc, ai]) != lm_bin_pre[la_suc, ai])
                        {
                            ld_pre = false;
                        }
                    }

                    // The successor is scheduled only once its last predecessor has finished;
                    // otherwise it is revisited when a later batch finishes another of its
                    // predecessors.
                    if (ld_pre == true)
                    {
                        //Bestimme den besten durch den Vorgänger gesetzten Frühtermin
                        lc_bin_word = Convert.ToInt32(Math.Floor(Convert.ToDouble(la_suc) / Convert.ToDouble(lv_binnr)));
                        lc_bin_bit = la_suc - lv_binnr * lc_bin_word;

                        // Setting the busy bit makes the successor eligible for the minimum-end
                        // search at the end of this call once its dates are set.
                        la_bin_bus[lc_bin_word] = la_bin_bus[lc_bin_word] | la_bin[lc_bin_bit];

                        // Reset per successor so the project-start fallback below applies only
                        // until one candidate has been accepted.
                        is_management = false;

                        // One candidate start/end per predecessor is built in slot ai of the
                        // scratch arrays and folded into the successor's early dates right away.
                        for (ai = 0; ai < GC.ma_act_nrp[la_suc]; ai++)
                        {
                            // lv_actid1 indexes the predecessor's early dates; lv_actid2 is its
                            // task index, used with lv_actnr2 to look up the link's lag, type and
                            // lag mode.
                            lv_actid1 = GC.mm_act_pre_ID[la_suc, ai];
                            lv_actid2 = GC.ma_trans_a2t[lv_actid1];

                            // Default candidate start; it is kept when the predecessor has no task
                            // and overwritten in the link branches.
                            lda_start_temp[ai] = GC.mdv_proj_start;

                            if (lv_actnr2 == -1) //Nachfolge-Aktivität ist ein Management-Reserve-Task (Financial Task)
                            {
                                // With no task on the successor, link type and lag are ignored and
                                // the candidate is a zero-length point at the predecessor's early
                                // end.
                                lda_start_temp[ai] = la_end_time_earl[lv_actid1];
                                lda_end_temp[ai] = lda_start_temp[ai];
                            }
                            else if (lv_actid2 > -1)
                            {
                                // When the lag mode flag is false the lag is working time: 60 *
                                // HoursPerDay * lag minutes passed to DateAdd or DateSubtract on
                                // lv_cld, so lag 2 with 8 hours per day is 960 minutes. When true
                                // it is added as plain calendar days.
                                ld_lag = GC.mm_td_lag[lv_actid2, lv_actnr2];

                                // DateSubtract receives the size of a negative lag as a positive
                                // amount.
                                double lag = Math.Abs(ld_lag);

                                // Type 0 anchors the successor's end to the predecessor's early
                                // end plus lag, then derives the start backward by the duration.
                                if (GC.mm_td_type[lv_actid2, lv_actnr2] == 0)
                                {
                                    // In calendar-day mode, or for a zero duration, the duration
                                    // is applied with AddDays instead of through the calendar.
                                    if (ld_ed == true || ld_dur_cp == 0)
                                    {
                                        if (GC.mm_td_lag_eday[lv_actid2, lv_actnr2] == false)
                                        {
                                            if (ld_lag >= 0)
                                            {
                                                // Working-time lag from the predecessor's end; the
                                                // duration is then taken off in calendar days, so 6
                                                // days before a Wednesday end is the Thursday of the
                                                // week before.
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_lag, lv_cld));
                                                lda_start_temp[ai] = lda_end_temp[ai].AddDays(-ld_dur_cp);
                                            }
                                            else
                                            {
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lag, lv_cld));
                                                // Going back one working minute and forward again
                                                // moves an end that sits at the opening of a working
                                                // period of lv_cld to the close of the preceding
                                                // one, so the end shows on the earlier working day.
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[ai], 1, lv_cld));
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[ai], 1, lv_cld));
                                                lda_start_temp[ai] = lda_end_temp[ai].AddDays(-ld_dur_cp);
                                            }
                                        }
                                        else
                                        {
                                            // Calendar-day lag, added with AddDays regardless of
                                            // working time.
                                            lda_end_temp[ai] = la_end_time_earl[lv_actid1].AddDays(ld_lag);
                                            lda_start_temp[ai] = lda_end_temp[ai].AddDays(-ld_dur_cp);
                                        }
                                    }
                                    else
                                    {
                                        if (GC.mm_td_lag_eday[lv_actid2, lv_actnr2] == false)
                                        {
                                            if (ld_lag >= 0)
                                            {
                                                // Both lag and duration go through the calendar:
                                                // with 8 hours per day, lag 1 and duration 2 put the
                                                // end 480 working minutes after the predecessor's
                                                // end and the start 960 working minutes before that
                                                // end.
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_lag, lv_cld));
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[ai], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                            }
                                            else
                                            {
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lag, lv_cld));
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[ai], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                                // Same end snap as above, done after the start has
                                                // been derived from the unsnapped end.
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[ai], 1, lv_cld));
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[ai], 1, lv_cld));
                                            }
                                        }
                                        else
                                        {
                                            lda_end_temp[ai] = la_end_time_earl[lv_actid1].AddDays(ld_lag);
                                            lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[ai], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                        }
                                    }
                                }
                                else if (GC.mm_td_type[lv_actid2, lv_actnr2] == 1)
                                {
                                    // Type 1 anchors the successor's start to the predecessor's
                                    // early end plus lag and derives the end forward by the
                                    // duration.
                                    if (ld_ed == true || ld_dur_cp == 0)
                                    {
                                        if (GC.mm_td_lag_eday[lv_actid2, lv_actnr2] == false)
                                        {
                                            if (ld_lag >= 0)
                                            {
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_lag, lv_cld));
                                                lda_end_temp[ai] = lda_start_temp[ai].AddDays(ld_dur_cp);
                                            }
                                            else
                                            {
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lag, lv_cld));
                                                lda_end_temp[ai] = lda_start_temp[ai].AddDays(ld_dur_cp);
                                            }
                                        }
                                        else
                                        {
                                            lda_start_temp[ai] = la_end_time_earl[lv_actid1].AddDays(ld_lag);
                                            lda_end_temp[ai] = lda_start_temp[ai].AddDays(ld_dur_cp);
                                        }
                                    }
                                    else
                                    {
                                        if (GC.mm_td_lag_eday[lv_actid2, lv_actnr2] == false)
                                        {
                                            if (ld_lag >= 0)
                                            {
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_lag, lv_cld));
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                                // Going forward one working minute and back again
                                                // moves a start that sits at the close of a working
                                                // period to the opening of the next one, so the
                                                // start lands where work resumes.
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 1, lv_cld));
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[ai], 1, lv_cld));
                                            }
                                            else
                                            {
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lag, lv_cld));
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 1, lv_cld));
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[ai], 1, lv_cld));
                                            }
                                        }
                                        else
                                        {
                                            lda_start_temp[ai] = la_end_time_earl[lv_actid1].AddDays(ld_lag);
                                            lda_end_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                            lda_start_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 1, lv_cld));
                                            lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[ai], 1, lv_cld));
                                        }
                                    }
                                }
                                else if (GC.mm_td_type[lv_actid2, lv_actnr2] == 2)
                                {
                                    // Type 2 anchors the successor's end to the predecessor's
                                    // early start plus lag and derives the start backward by the
                                    // duration.
                                    if (ld_ed == true || ld_dur_cp == 0)
                                    {
                                        if (GC.mm_td_lag_eday[lv_actid2, lv_actnr2] == false)
                                        {
                                            if (ld_lag >= 0)
                                            {
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_lag, lv_cld));
                                                lda_start_temp[ai] = lda_end_temp[ai].AddDays(-ld_dur_cp);
                                            }
                                            else
                                            {
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lag, lv_cld));
                                                lda_start_temp[ai] = lda_end_temp[ai].AddDays(-ld_dur_cp);
                                            }
                                        }
                                        else
                                        {
                                            lda_end_temp[ai] = la_start_time_earl[lv_actid1].AddDays(ld_lag);
                                            lda_start_temp[ai] = lda_end_temp[ai].AddDays(-ld_dur_cp);
                                        }
                                    }
                                    else
                                    {
                                        if (GC.mm_td_lag_eday[lv_actid2, lv_actnr2] == false)
                                        {
                                            if (ld_lag >= 0)
                                            {
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_lag, lv_cld));
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[ai], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                            }
                                            else
                                            {
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lag, lv_cld));
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[ai], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                            }
                                        }
                                        else
                                        {
                                            lda_end_temp[ai] = la_start_time_earl[lv_actid1].AddDays(ld_lag);
                                            lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[ai], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                        }
                                    }
                                }
                                else if (GC.mm_td_type[lv_actid2, lv_actnr2] == 3)
                                {
                                    // Type 3 anchors the successor's start to the predecessor's
                                    // early start plus lag and derives the end forward by the
                                    // duration.
                                    if (ld_ed == true || ld_dur_cp == 0)
                                    {
                                        if (GC.mm_td_lag_eday[lv_actid2, lv_actnr2] == false)
                                        {
                                            if (ld_lag >= 0)
                                            {
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_lag, lv_cld));
                                                lda_end_temp[ai] = lda_start_temp[ai].AddDays(ld_dur_cp);
                                            }
                                            else
                                            {
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lag, lv_cld));
                                                lda_end_temp[ai] = lda_start_temp[ai].AddDays(ld_dur_cp);
                                            }
                                        }
                                        else
                                        {
                                            lda_start_temp[ai] = la_start_time_earl[lv_actid1].AddDays(ld_lag);
                                            lda_end_temp[ai] = lda_start_temp[ai].AddDays(ld_dur_cp);
                                        }
                                    }
                                    else
                                    {
                                        if (GC.mm_td_lag_eday[lv_actid2, lv_actnr2] == false)
                                        {
                                            if (ld_lag >= 0)
                                            {
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_lag, lv_cld));
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 1, lv_cld));
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[ai], 1, lv_cld));
                                            }
                                            else
                                            {
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_actid1], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lag, lv_cld));
                                                lda_end_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 1, lv_cld));
                                                lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[ai], 1, lv_cld));
                                            }
                                        }
                                        else
                                        {
                                            lda_start_temp[ai] = la_start_time_earl[lv_actid1].AddDays(ld_lag);
                                            lda_end_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                            lda_start_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 1, lv_cld));
                                            lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[ai], 1, lv_cld));
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other type value shows a message box and scheduling
                                    // continues with the default start set above for this slot.
                                    MessageBox.Show("Dependency type not defined");
                                }
                            }
                            else
                            {
                                // Predecessor without a task: the candidate starts at the project
                                // start and runs for the successor's duration.
                                if (ld_ed == true || ld_dur_cp == 0)
                                {
                                    lda_end_temp[ai] = lda_start_temp[ai].AddDays(ld_dur_cp);
                                }
                                else
                                {
                                    // Working-time duration of 60 * HoursPerDay * ld_dur_cp
                                    // minutes on lv_cld, followed by the start snap to the next
                                    // working period.
                                    lda_end_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                    lda_start_temp[ai] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[ai], 1, lv_cld));
                                    lda_start_temp[ai] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[ai], 1, lv_cld));
                                }
                            }
                            //Setze den frühesten Start, wenn ein späterer Start-Zeitpunkt gefunden wird
                            if (lda_start_temp[ai] >= la_start_time_earl[la_suc])
                            {
                                // Candidates are folded in as a running maximum compared with the
                                // value held so far, so the latest start wins and a tie takes the
                                // later predecessor's end.
                                la_start_time_earl[la_suc] = lda_start_temp[ai];
                                la_end_time_earl[la_suc] = lda_end_temp[ai];
                                is_management = true;
                            }
                            // Setze den Start-Zeitpunkt auf das Projektstart-Datum falls noch keiner gefunden wurde
                            else if (lda_start_temp[ai] < GC.mdv_proj_start && is_management == false)
                            {
                                // A candidate before the project start, with none accepted yet, is
                                // replaced by the project start and the end is rebuilt from the
                                // duration; a candidate between the project start and the current
                                // value changes nothing.
                                la_start_time_earl[la_suc] = GC.mdv_proj_start;
                                if ((ld_ed == true) || (ld_dur_cp == 0))
                                {
                                    la_end_time_earl[la_suc] = la_start_time_earl[la_suc].AddDays(ld_dur_cp);
                                }
                                else
                                {
                                    // Working-time end from the project start, then the start snap
                                    // so a start at the close of a working period moves to the
                                    // next opening.
                                    la_end_time_earl[la_suc] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[la_suc], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                    la_start_time_earl[la_suc] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[la_suc], 1, lv_cld));
                                    la_start_time_earl[la_suc] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[la_suc], 1, lv_cld));
                                }
                            } //Ende if-Schleife Bestimmung Frühstart/-Ende
                        } //Ende for-Schleife Vorgänger

                        // Bearbeite Constraints
                        if (lv_actnr2 > -1)
                        {
                            // Constraints are applied after all predecessors are folded in, and
                            // every handled type only moves dates later; a zero or unlisted type
                            // leaves them as they are.
                            if (GC.ma_tsk_cType[lv_actnr2] > 0)
                            {
                                if (GC.ma_tsk_cType[lv_actnr2] == 1) //ASAP
                                {
                                    // Die Aktivität wird so früh wie möglich ausgeführt. Es ist keine Bearbeitung notwendig.
                                }
                                else if (GC.ma_tsk_cType[lv_actnr2] == 2)
                                {
                                    // A start earlier than the constraint date moves to that date,
                                    // and the end is rebuilt forward by the duration, through the
                                    // calendar when the duration is in working days.
                                    if (la_start_time_earl[la_suc] < GC.ma_tsk_cDate[lv_actnr2])
                                    {
                                        la_start_time_earl[la_suc] = GC.ma_tsk_cDate[lv_actnr2];
                                        if (ld_ed == false && ld_dur_cp > 0)
                                        {
                                            la_end_time_earl[la_suc] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[la_suc], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                            la_start_time_earl[la_suc] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[la_suc], 1, lv_cld));
                                            la_start_time_earl[la_suc] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[la_suc], 1, lv_cld));
                                        }
                                        else
                                        {
                                            la_end_time_earl[la_suc] = la_start_time_earl[la_suc].AddDays(ld_dur_cp);
                                        } // Ende Bestimmung Bearbeitungszeitpunkte
                                    } // Ende Kontrolle Frühstart-Termin
                                }
                                else if (GC.ma_tsk_cType[lv_actnr2] == 3)
                                {
                                    // An end earlier than the constraint date moves to that date,
                                    // the start is derived backward by the duration, and the end
                                    // is then snapped as in the type 0 links.
                                    if (la_end_time_earl[la_suc] < GC.ma_tsk_cDate[lv_actnr2])
                                    {
                                        la_end_time_earl[la_suc] = GC.ma_tsk_cDate[lv_actnr2];
                                        if (ld_ed == false && ld_dur_cp > 0)
                                        {
                                            la_start_time_earl[la_suc] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[la_suc], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                            la_end_time_earl[la_suc] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[la_suc], 1, lv_cld)); 
                                            la_end_time_earl[la_suc] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[la_suc], 1, lv_cld));
                                        }
                                        else
                                        {
                                            la_start_time_earl[la_suc] = la_end_time_earl[la_suc].AddDays(-ld_dur_cp);
                                        }
                                    }
                                }
                                else if (GC.ma_tsk_cType[lv_actnr2] == 4)
                                {
                                    // Same handling as type 2: the start is raised to the
                                    // constraint date and the end rebuilt.
                                    if (la_start_time_earl[la_suc] < GC.ma_tsk_cDate[lv_actnr2])
                                    {
                                        la_start_time_earl[la_suc] = GC.ma_tsk_cDate[lv_actnr2];
                                        if (ld_ed == false && ld_dur_cp > 0)
                                        {
                                            la_end_time_earl[la_suc] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[la_suc], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                            la_start_time_earl[la_suc] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[la_suc], 1, lv_cld));
                                            la_start_time_earl[la_suc] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[la_suc], 1, lv_cld));
                                        }
                                        else
                                        {
                                            la_end_time_earl[la_suc] = la_start_time_earl[la_suc].AddDays(ld_dur_cp);
                                        } // Ende Bestimmung Bearbeitungszeitpunkte
                                    }// Ende Kontrolle Frühstart-Termin
                                }
                                else if (GC.ma_tsk_cType[lv_actnr2] == 5)
                                {
                                    if (la_start_time_earl[la_suc] > GC.ma_tsk_cDate[lv_actnr2])
                                    {
                                    }
                                } //nicht bearbeitet
                                else if (GC.ma_tsk_cType[lv_actnr2] == 6)
                                {
                                    // Same handling as type 3: the end is raised to the constraint
                                    // date and the start rebuilt.
                                    if (la_end_time_earl[la_suc] < GC.ma_tsk_cDate[lv_actnr2])
                                    {
                                        la_end_time_earl[la_suc] = GC.ma_tsk_cDate[lv_actnr2];
                                        if (ld_ed == false && ld_dur_cp > 0)
                                        {
                                            la_start_time_earl[la_suc] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[la_suc], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * ld_dur_cp, lv_cld));
                                            la_end_time_earl[la_suc] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[la_suc], 1, lv_cld));
                                            la_end_time_earl[la_suc] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[la_suc], 1, lv_cld));
                                        }
                                        else
                                        {
                                            la_start_time_earl[la_suc] = la_end_time_earl[la_suc].AddDays(-ld_dur_cp);
                                        } // Ende Bestimmung Bearbeitungszeitpunkte
                                    }
                                }
                                else if (GC.ma_tsk_cType[lv_actnr2] == 7)
                                {
                                    if (la_end_time_earl[la_suc] > GC.ma_tsk_cDate[lv_actnr2])
                                    {
                                    }
                                } //nicht bearbeitet
                            }// Ende if-Schleife für Behandlung von Nebenbedingungen
                        } //Ende Suche Nebenbedingung (MS Project Constraints)
                    } //Ende if-Schleife, wenn alle Vorgänger schon erreicht wurden
                } // Ende for-Schleife Nachfolger
            } // Ende for-Schleife gefundene Aktivitäten

            // Start from the largest DateTime so any busy activity's end is smaller; if none is
            // busy it stays at MaxValue and no activity is selected below.
            DateTime ld_fin_univ = DateTime.MaxValue;

            // Every activity is scanned, since activities released in earlier calls may still be
            // busy with later ends.
            for (la_row = 0; la_row < GC.mv_nra; la_row++)
            {
                // Same word and bit split as at the top of the method.
                lc_bin_word = Convert.ToInt32(Math.Floor(Convert.ToDouble(la_row) / Convert.ToDouble(lv_binnr)));
                lc_bin_bit = la_row - lv_binnr * lc_bin_word;

                //Wenn Aktivität bearbeitet wurde, finde den frühestene Finish-Zeitpunkt
                if ((la_bin_bus[lc_bin_word] & la_bin[lc_bin_bit]) == la_bin[lc_bin_bit])
                {
                    //Finde frühesten Finish-Zeitpunkt
                    if (la_end_time_earl[la_row] < ld_fin_univ)
                    {
                        ld_fin_univ = la_end_time_earl[la_row];
                    }
                }
            }

            // The parameter is reused as the new batch counter; being an int it changes only this
            // call's copy, and the new count is passed to the next call.
            lv_nr_fin_act = 0;

            // Collects all busy activities whose end equals the minimum, in ascending index order,
            // so ties finish together; busy ends of Tue, Tue and Fri select the two Tuesday
            // activities.
            for (la_row = 0; la_row < GC.mv_nra; la_row++)
            {
                lc_bin_word = Convert.ToInt32(Math.Floor(Convert.ToDouble(la_row) / Convert.ToDouble(lv_binnr)));
                lc_bin_bit = la_row - lv_binnr * lc_bin_word;

                if ((la_bin_bus[lc_bin_word] & la_bin[lc_bin_bit]) == la_bin[lc_bin_bit])
                {
                    // Exact equality is used, so only ends identical to the minimum down to the
                    // tick join the batch.
                    if (la_end_time_earl[la_row].Equals(ld_fin_univ))
                    {
                        // la_fin_act is refilled from slot 0; entries past the new count are left
                        // from earlier calls and are not read, since all loops stop at
                        // lv_nr_fin_act.
                        la_fin_act[lv_nr_fin_act] = la_row;
                        lv_nr_fin_act = lv_nr_fin_act + 1;
                    }
                }
            }

            // Recursion continues while an activity was selected and the first selected index is
            // below the last activity index (mv_nra - 1). The depth grows with the number of
            // distinct finish times, one frame per step.
            if (lv_nr_fin_act > 0 && la_fin_act[0] < GC.mv_nra - 1)
            {
                // The same arrays are passed down, so the next level sees the finished and busy
                // bits and the dates computed here.
                f_rec_earl_old(lm_bin_pre, lm_crit, la_nr_crit, la_bin_fin, la_bin_bus, la_bin, la_end_time_earl, la_start_time_earl, lda_end_temp, lda_start_temp, la_dur_act, la_dur_nac, la_delay, la_fin_act, lv_nrb, lv_nr_fin_act, lv_binnr);
            }
        } //Ende Funktion - Rekursion Frühestes Ende bestimmen   
    }
}
