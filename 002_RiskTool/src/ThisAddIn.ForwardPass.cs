/*
 * Computes early start and early finish dates for the activities of a precedence network by an
 * event-driven forward pass over Microsoft Project calendars. Each call takes the activities that
 * finish at the current earliest time, marks them finished in word-packed bit sets and ranks them.
 * It then releases each not-yet-released successor whose predecessors are all finished. For a
 * released activity it builds one candidate date pair per predecessor from link type, lag and
 * calendar, keeps the latest start-driven candidate, applies date constraints and records which
 * predecessors drive it. It then finds the busy activities with the smallest early end and
 * recurses with them as the next finished set, filling the shared arrays in place.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;

namespace RiskTool
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// Takes lv_nr_fin_act activity indices in la_fin_act as just finished and releases their
        /// successors. Activity sets are bit sets of lv_nrb words with lv_binnr bits each, and
        /// la_bin[h] is the mask for bit h. la_bool marks activities already scheduled, so each
        /// activity is scheduled at most once across all recursion levels. la_trans_a2t maps an
        /// activity index to a task index, or -1 when the activity is not a task. lda_start_temp
        /// and lda_end_temp are scratch arrays indexed by predecessor slot. la_rank is filled
        /// downward from lv_rank.
        /// </summary>
        private void f_rec_earl(double[,] lm_act_dur, int[,] lm_bin_pre, int[,] lm_crit, int[] la_nr_crit, int[] la_rank,
            int[] la_bin_fin, int[] la_bin_bus, int[] la_bin, DateTime[] la_end_time_earl, DateTime[] la_start_time_earl, DateTime[] lda_end_temp,
            DateTime[] lda_start_temp, DateTime[] la_start_time_base, int[] la_fin_act, bool[] la_bool, int lv_nrb,
            int lv_nr_fin_act, int lv_binnr, int lv_rank, int lv_nra, bool lv_baseline, double[,] lm_td_lag, int[,] lm_td_type,
            int[,] lm_act_suc_ID, int[,] lm_act_pre_ID, bool[,] lm_td_lag_eday, Calendar[] lca_tsk_cld,
            DateTime[] la_tsk_cDate, int[] la_trans_a2t, int[] la_act_nrs, int[] la_act_nrp, int[] la_tsk_cType,
            bool[] la_tsk_eday, bool[] la_tsk_railway, DateTime ldv_proj_start)


        {
            // Indexed by predecessor slot i of the current successor, so la_act_nrp[j] must not
            // exceed lv_nra. It keeps each candidate start after working-time snapping, and the
            // critical-path step compares it with the successor's final early start.
            DateTime[] lda_start = new DateTime[lv_nra]; // start time per predecessor
            // Set before any add/subtract-one-minute snapping, so it keeps the raw candidate
            // start. The elapsed-day branches of the critical-path step match against this value
            // rather than against lda_start.
            DateTime[] lda_start_base = new DateTime[lv_nra]; // unadjusted start time per predecessor
            // Only slots marked true take part in choosing the successor's early start below.
            // End-driven candidates are still computed, but they only feed the critical-path
            // matching.
            bool[] la_status = new bool[lv_nra]; // status of each start time: true --> start time defined 
            // by DependencyType 1/3 (FS/SS)--> Worksite can be suspended
            // false-->DependencyType = 0/2 (FF,SF) --> Continuous work on worksite required

            DateTime ldv_max_end;
            // Duration of the current successor in days, read from column 9 of lm_act_dur.
            // Working-time arithmetic turns days into minutes as 60 * HoursPerDay * days; for
            // example, 1.5 days at 8 hours per day is 720 minutes.
            double ldv_a_d;
            // Link lag in days. Its sign decides between DateAdd and DateSubtract, which are
            // always given the absolute value.
            double ldv_lag;
            double ldv_lag_abs;

            // Reused flag: first it records whether any start-driven candidate set the early
            // start, later whether any non-elapsed predecessor was found critical.
            bool lv_strack;
            // Number of activities collected into la_fin_act for the next recursion level.
            int lv_nr_end;

            // Calendar used for all working-time arithmetic of the current successor: its own task
            // calendar, or the project calendar when it is not a task.
            Calendar lv_tsk_cld;
            bool lv_tsk_td_lag_eday, lv_tsk_eday;
            // i is reused as word index, predecessor slot and plain loop counter. Its value does
            // not carry over between loops.
            int i, i2, j, t_act_pre_id, t_pre_id, t_act_id;
            // e and h hold the word index and bit position of an activity within the bit sets.
            int e, f, h, p;
            i = 0;
            f = 0;
            bool ldv_all_act_pre_set;
            //START finished activities
            while (f++ < lv_nr_fin_act)
            {
                // Splits the activity index into word and bit. With lv_binnr = 32 and activity 70,
                // the word is floor(70 / 32) = 2 and the bit is 70 - 64 = 6.
                i = Convert.ToInt32(Math.Floor(Convert.ToDouble(la_fin_act[f - 1]) / Convert.ToDouble(lv_binnr)));
                h = la_fin_act[f - 1] - (lv_binnr * i);
                // The XOR toggles the busy bit. For an activity that was marked busy when it was
                // released, this clears it, so finished activities drop out of the minimum-end
                // search at the end.
                la_bin_bus[i] = la_bin_bus[i] ^ la_bin[h];
                // The finished bit must be set for every activity of this batch before any
                // successor is tested. Otherwise a successor whose predecessors finish together
                // would look blocked.
                la_bin_fin[i] = la_bin_fin[i] | la_bin[h];
              
            }
            f = 0;
            // Second pass over the same finished set, now that la_bin_fin is complete.
            while (f++ < lv_nr_fin_act)
            {
                // Ranks fill la_rank from the back. With lv_rank = 10 and finished [3, 5],
                // la_rank[9] = 3 and la_rank[8] = 5, and the recursive call continues from 8.
                lv_rank--;
                la_rank[lv_rank] = la_fin_act[f - 1];
              
                // Visits every successor of the finished activity. A successor shared by several
                // finished activities is handled once thanks to la_bool.
                for (i2 = 0; i2 < la_act_nrs[la_fin_act[f - 1]]; i2++)
                {
                    j = lm_act_suc_ID[la_fin_act[f - 1], i2];
                    // Skips successors that were already released at this or an earlier level.
                    if (!la_bool[j])
                    {
                        // A value of -1 marks an activity that is not a task. Such an activity is
                        // placed at its predecessors' end with no duration.
                        t_act_id = la_trans_a2t[j];
                        ldv_a_d = lm_act_dur[j, 9];
                        if (t_act_id > -1)
                        {
                            lv_tsk_cld = lca_tsk_cld[t_act_id];
                            lv_tsk_eday = la_tsk_eday[t_act_id];
                        }
                        else
                        {
                            // A non-task activity has no calendar of its own, so the active
                            // project's calendar is used instead.
                            lv_tsk_cld = ((Project)Application.ActiveProject).Calendar;
                            lv_tsk_eday = false;
                        }
                        // The successor is released only when, in every word, its predecessor mask
                        // is a subset of the finished set. One missing predecessor keeps it
                        // waiting for a later level.
                        ldv_all_act_pre_set = true;
                        for (i = 0; i < lv_nrb; i++)
                            if ((la_bin_fin[i] & lm_bin_pre[j, i]) != lm_bin_pre[j, i])
                                ldv_all_act_pre_set = false;
                        if (ldv_all_act_pre_set)
                        {
                            // Same word/bit split as above, for the successor j.
                            e = Convert.ToInt32(Math.Floor(Convert.ToDouble(j) / Convert.ToDouble(lv_binnr)));
                            h = j - (lv_binnr * e);
                            // Marks j busy so that the minimum-end search at the end of this call
                            // can pick it up as a future finished activity.
                            la_bin_bus[e] = la_bin_bus[e] | la_bin[h];
                            // Setting this before the dates are computed stops any other finished
                            // activity from releasing j a second time.
                            la_bool[j] = true;
                            // Builds one candidate start/end pair per predecessor slot i in the
                            // scratch arrays.
                            for (i = 0; i < la_act_nrp[j]; i++)
                            {
                                p = lm_act_pre_ID[j, i];
                                t_pre_id = la_trans_a2t[p];
                                // Default candidate is the project start. A candidate keeps it
                                // when the link type is not recognised.
                                lda_start_temp[i] = ldv_proj_start;

                                lda_start_base[i] = lda_start_temp[i];
                                // A non-task successor takes each predecessor's early end as both
                                // start and end, which makes it a zero-length point that is
                                // treated as start-driven.
                                if (t_act_id == -1)
                                {
                                    lda_start_temp[i] = la_end_time_earl[p];
                                    lda_end_temp[i] = lda_start_temp[i];
                                    la_status[i] = true;
                                }
                                else if (t_pre_id > -1)
                                {
                                    // Task index of the predecessor. It is used together with the
                                    // successor's task index to look up lag, lag unit and link
                                    // type.
                                    t_act_pre_id = la_trans_a2t[p];
                                    // When true, the lag is counted in calendar days with AddDays.
                                    // Otherwise it is counted as working minutes on the
                                    // successor's calendar.
                                    lv_tsk_td_lag_eday = lm_td_lag_eday[t_act_pre_id, t_act_id];

                                    ldv_lag = lm_td_lag[t_act_pre_id, t_act_id];
                                    ldv_lag_abs = Math.Abs(ldv_lag);
                                    // Finish-to-finish: the predecessor's early end plus lag gives
                                    // the candidate end, and the start is derived backward from
                                    // it.
                                    if (lm_td_type[t_act_pre_id, t_act_id] == 0) //FF
                                    {
                                        la_status[i] = false;
                                        // Elapsed-duration tasks and zero-duration tasks apply
                                        // their duration with AddDays. Other tasks apply it as
                                        // working minutes on the calendar.
                                        if (lv_tsk_eday || ldv_a_d == 0)
                                        {
                                            //ermittel Enddatum zu Startdatum    
                                            if (!lv_tsk_td_lag_eday)
                                            {
                                                if (ldv_lag >= 0)
                                                {
                                                    // A lag of 2 days at 8 hours per day passes 60 * 8 *
                                                    // 2 = 960 working minutes to DateAdd.
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag, lv_tsk_cld));
                                                    lda_start_temp[i] = lda_end_temp[i].AddDays(-ldv_a_d);
                                                    lda_start_base[i] = lda_start_temp[i];
                                                }
                                                else
                                                {
                                                    // Negative lag is applied by subtracting its
                                                    // absolute value in working minutes.
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag_abs, lv_tsk_cld));
                                                    // Subtracting and then adding one working minute is
                                                    // the mirror of the snapping step used for starts.
                                                    // It moves an end that falls on a working-period
                                                    // boundary back to the end of the previous working
                                                    // span.
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i], 1, lv_tsk_cld));
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[i], 1, lv_tsk_cld));
                                                    lda_start_temp[i] = lda_end_temp[i].AddDays(-ldv_a_d);

                                                    lda_start_base[i] = lda_start_temp[i];
                                                }
                                            }
                                            else
                                            {
                                                // Elapsed-day lag: AddDays(2) moves the date exactly
                                                // 48 hours, whether or not that time is working
                                                // time.
                                                lda_end_temp[i] = la_end_time_earl[p].AddDays(ldv_lag);
                                                lda_start_temp[i] = lda_end_temp[i].AddDays(-ldv_a_d);

                                                lda_start_base[i] = lda_start_temp[i];
                                            }
                                        }
                                        else
                                        {
                                            // ermittel Enddatum zu Startdatum
                                            if (!lv_tsk_td_lag_eday)
                                            {
                                                if (ldv_lag >= 0)
                                                {
                                                    // Non-elapsed successor: both lag and duration are
                                                    // counted in working minutes, so the start may land
                                                    // several calendar days before the end.
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag, lv_tsk_cld));
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                                    lda_start_base[i] = lda_start_temp[i];
                                                }
                                                else
                                                {
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag_abs, lv_tsk_cld));
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                                    lda_start_base[i] = lda_start_temp[i];
                                                    // The candidate end is snapped back after
                                                    // lda_start_base was stored, so the base keeps the
                                                    // unsnapped start.
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i], 1, lv_tsk_cld));
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[i], 1, lv_tsk_cld));
                                                }
                                            }
                                            else
                                            {
                                                lda_end_temp[i] = la_end_time_earl[p].AddDays(ldv_lag);
                                                lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                                lda_start_base[i] = lda_start_temp[i];
                                            }
                                        }
                                    }

                                    else if (lm_td_type[t_act_pre_id, t_act_id] == 1) //FS
                                    {
                                        // Start-driven link, so this candidate can set the
                                        // successor's early start.
                                        la_status[i] = true;
                                        if (lv_tsk_eday || ldv_a_d == 0)
                                        {
                                            //Ermittle Startdatum zu Enddatum
                                            if (!lv_tsk_td_lag_eday)
                                            {
                                                if (ldv_lag >= 0)
                                                {
                                                    // With an elapsed or zero duration the end is start
                                                    // plus duration in calendar days. A zero duration
                                                    // therefore gives end equal to start.
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag, lv_tsk_cld));
                                                    lda_start_base[i] = lda_start_temp[i];
                                                    lda_end_temp[i] = lda_start_temp[i].AddDays(ldv_a_d);
                                                }
                                                else
                                                {
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag_abs, lv_tsk_cld));
                                                    lda_start_base[i] = lda_start_temp[i];
                                                    lda_end_temp[i] = lda_start_temp[i].AddDays(ldv_a_d);
                                                }
                                            }
                                            else
                                            {
                                                lda_start_temp[i] = la_end_time_earl[p].AddDays(ldv_lag);
                                                lda_start_base[i] = lda_start_temp[i];
                                                lda_end_temp[i] = lda_start_temp[i].AddDays(ldv_a_d);
                                            }
                                        }
                                        else
                                        {
                                            //Ermittle Startdatum zu Enddatum
                                            if (!lv_tsk_td_lag_eday)
                                            {
                                                if (ldv_lag >= 0)
                                                {
                                                    // The lag is applied from the predecessor's end
                                                    // before the base is stored, so the base is the
                                                    // start exactly at lag distance.
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag, lv_tsk_cld));
                                                    lda_start_base[i] = lda_start_temp[i];
                                                    // The end is computed from the unsnapped start.
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                                    // Adding and then subtracting one working minute
                                                    // moves a start that lies outside working time, or
                                                    // on the end of a working span, forward to the next
                                                    // working moment. Only the start is moved; the end
                                                    // computed just above stays as it is.
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 1, lv_tsk_cld));
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i], 1, lv_tsk_cld));
                                                }
                                                else
                                                {
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag_abs, lv_tsk_cld));
                                                    lda_start_base[i] = lda_start_temp[i];
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 1, lv_tsk_cld));
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i], 1, lv_tsk_cld));
                                                }
                                            }
                                            else
                                            {
                                                // Calendar-day lag followed by working-time
                                                // duration. The start is snapped forward afterwards,
                                                // the same as in the other FS branches.
                                                lda_start_temp[i] = la_end_time_earl[p].AddDays(ldv_lag);
                                                lda_start_base[i] = lda_start_temp[i];
                                                lda_end_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                                lda_start_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 1, lv_tsk_cld));
                                                lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i], 1, lv_tsk_cld));
                                            }
                                        }
                                    }

                                    else if (lm_td_type[t_act_pre_id, t_act_id] == 2) //SF
                                    {
                                        // End-driven like FF, so this candidate does not compete
                                        // for the early start.
                                        la_status[i] = false;
                                        if (lv_tsk_eday || ldv_a_d == 0)
                                        {
                                            //ermittel Enddatum zu Startdatum

                                            if (!lv_tsk_td_lag_eday)
                                            {
                                                if (ldv_lag >= 0)
                                                {
                                                    // Unlike FF, the anchor here is la_start_time_earl
                                                    // of the predecessor, not its end.
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag, lv_tsk_cld));
                                                    lda_start_temp[i] = lda_end_temp[i].AddDays(-ldv_a_d);
                                                    lda_start_base[i] = lda_start_temp[i];
                                                }
                                                else
                                                {
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag_abs, lv_tsk_cld));
                                                    lda_start_temp[i] = lda_end_temp[i].AddDays(-ldv_a_d);
                                                    lda_start_base[i] = lda_start_temp[i];
                                                }
                                            }
                                            else
                                            {
                                                lda_end_temp[i] = la_start_time_earl[p].AddDays(ldv_lag);
                                                lda_start_temp[i] = lda_end_temp[i].AddDays(-ldv_a_d);
                                                lda_start_base[i] = lda_start_temp[i];
                                            }
                                        }
                                        else
                                        {
                                            // Ermittel Enddatum zu Startdatum
                                            if (!lv_tsk_td_lag_eday)
                                            {
                                                if (ldv_lag >= 0)
                                                {
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag, lv_tsk_cld));
                                                    // The duration is subtracted in working minutes from
                                                    // the candidate end.
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                                    lda_start_base[i] = lda_start_temp[i];

                                                }
                                                else
                                                {
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag_abs, lv_tsk_cld));
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                                    lda_start_base[i] = lda_start_temp[i];
                                                }
                                            }
                                            else
                                            {
                                                lda_end_temp[i] = la_start_time_earl[p].AddDays(ldv_lag);
                                                lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                                lda_start_base[i] = lda_start_temp[i];
                                            }
                                        }
                                    }
                                    else if (lm_td_type[t_act_pre_id, t_act_id] == 3) //SS
                                    {
                                        // Start-driven, so this candidate competes for the early
                                        // start like FS.
                                        la_status[i] = true;
                                        if (lv_tsk_eday || ldv_a_d == 0)
                                        {
                                            //Ermittle Startdatum zu Enddatum
                                            if (!lv_tsk_td_lag_eday)
                                            {
                                                if (ldv_lag >= 0)
                                                {
                                                    // Same arithmetic as FS, but anchored on the
                                                    // predecessor's early start.
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag, lv_tsk_cld));
                                                    lda_start_base[i] = lda_start_temp[i];
                                                    lda_end_temp[i] = lda_start_temp[i].AddDays(ldv_a_d);
                                                }
                                                else
                                                {
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag_abs, lv_tsk_cld));
                                                    lda_start_base[i] = lda_start_temp[i];
                                                    lda_end_temp[i] = lda_start_temp[i].AddDays(ldv_a_d);
                                                }
                                            }
                                            else
                                            {
                                                lda_start_temp[i] = la_start_time_earl[p].AddDays(ldv_lag);
                                                lda_start_base[i] = lda_start_temp[i];
                                                lda_end_temp[i] = lda_start_temp[i].AddDays(ldv_a_d);
                                            }
                                        }
                                        else
                                        {
                                            //Ermittle Startdatum zu Enddatum
                                            if (!lv_tsk_td_lag_eday)
                                            {
                                                if (ldv_lag >= 0)
                                                {
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag, lv_tsk_cld));
                                                    lda_start_base[i] = lda_start_temp[i];
                                                    // The end is taken from the unsnapped start, and the
                                                    // start is then moved onto the next working moment.
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 1, lv_tsk_cld));
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i], 1, lv_tsk_cld));
                                                }
                                                else
                                                {
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[p], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_lag_abs, lv_tsk_cld));
                                                    lda_start_base[i] = lda_start_temp[i];
                                                    lda_end_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 1, lv_tsk_cld));
                                                    lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i], 1, lv_tsk_cld));
                                                }
                                            }
                                            else
                                            {
                                                lda_start_temp[i] = la_start_time_earl[p].AddDays(ldv_lag);
                                                lda_start_base[i] = lda_start_temp[i];
                                                lda_end_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                                lda_start_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 1, lv_tsk_cld));
                                                lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i], 1, lv_tsk_cld));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For an unrecognised type the candidate dates keep the
                                        // project start set above, and processing continues with
                                        // the next predecessor.
                                        System.Windows.Forms.MessageBox.Show("Dependency type not defined");
                                    }
                                }
                                else //Vorgänger nicht Task
                                {
                                    // Predecessor that is not a task: the candidate starts at the
                                    // project start set above, and the duration is added without
                                    // any lag.
                                    if (lv_tsk_eday || ldv_a_d == 0)
                                    {
                                        lda_end_temp[i] = lda_start_temp[i].AddDays(ldv_a_d);
                                    }
                                    else
                                    {
                                        lda_end_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));

                                        // The start is snapped forward onto working time after the
                                        // end has been computed.
                                        lda_start_temp[i] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i], 1, lv_tsk_cld));
                                        lda_start_temp[i] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i], 1, lv_tsk_cld));
                                    }
                                    // Treated as start-driven, so a non-task predecessor can hold
                                    // the successor at the project start.
                                    la_status[i] = true;
                                }
                                // Copied after snapping, so for working-time tasks lda_start may
                                // differ from lda_start_base.
                                lda_start[i] = lda_start_temp[i];
                            }
                            // The early start is reset to the project start. This is the floor
                            // that candidates have to reach or pass to replace it.
                            la_start_time_earl[j] = ldv_proj_start;

                            // Outside a baseline run, a task whose la_tsk_railway flag is set
                            // cannot start earlier than its baseline start, so the floor is raised
                            // to it.
                            if (!lv_baseline && t_act_id > -1 && la_tsk_railway[t_act_id] && la_start_time_earl[j].Ticks < la_start_time_base[j].Ticks)
                                la_start_time_earl[j] = la_start_time_base[j];
                            lv_strack = false;
                            // Keeps the latest start-driven candidate. Because the test is >=, a
                            // later slot wins a tie, and the end is taken from that same slot.
                            for (i = 0; i < la_act_nrp[j]; i++)
                            {
                                // End-driven candidates (status false) are skipped here whatever
                                // their dates are.
                                if ((la_status[i]) && lda_start_temp[i].Ticks >= la_start_time_earl[j].Ticks)
                                {
                                    la_start_time_earl[j] = lda_start_temp[i];
                                    la_end_time_earl[j] = lda_end_temp[i];
                                    lv_strack = true;
                                }
                            }

                            // No start-driven candidate reached the floor, so the end is computed
                            // from the floor itself, which is the project start or the baseline
                            // start.
                            if (!lv_strack)
                            {
                                if (lv_tsk_eday || ldv_a_d == 0)
                                {
                                    la_end_time_earl[j] = la_start_time_earl[j].AddDays(ldv_a_d);

                                }
                                else
                                {
                                    la_end_time_earl[j] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[j], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));

                                    // Adding one minute and subtracting it again moves the start
                                    // forward onto the next working moment.
                                    la_start_time_earl[j] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[j], 1, lv_tsk_cld));
                                    la_start_time_earl[j] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[j], 1, lv_tsk_cld));
                                }

                            }

                            // Constraint types 2, 3, 4 and 6 can only push dates later. Any other
                            // positive value leaves the computed dates as they are.
                            if (t_act_id > -1 && la_tsk_cType[t_act_id] > 0)
                            {
                                if (la_tsk_cType[t_act_id] == 2) //start nicht frueher als
                                {
                                    // The start is moved only when it lies before the constraint
                                    // date. For example, a computed start on the 3rd and a
                                    // constraint date on the 5th give a start on the 5th and a new
                                    // end from there.
                                    if (la_start_time_earl[j].Ticks < la_tsk_cDate[t_act_id].Ticks)
                                    {
                                        la_start_time_earl[j] = la_tsk_cDate[t_act_id];
                                        if (!lv_tsk_eday && ldv_a_d > 0)
                                        {
                                            la_end_time_earl[j] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[j], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                            // Snaps the start forward onto working time after the
                                            // end has been recomputed.
                                            la_start_time_earl[j] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[j], 1, lv_tsk_cld));
                                            la_start_time_earl[j] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[j], 1, lv_tsk_cld));
                                        }
                                        else
                                        {
                                            la_end_time_earl[j] = la_start_time_earl[j].AddDays(ldv_a_d);
                                        }

                                    }
                                }
                                else if (la_tsk_cType[t_act_id] == 3)
                                {
                                    if (la_end_time_earl[j].Ticks < la_tsk_cDate[t_act_id].Ticks)
                                    {
                                        la_end_time_earl[j] = la_tsk_cDate[t_act_id];

                                        if (!lv_tsk_eday && ldv_a_d > 0)
                                        {
                                            // The start is derived from the unsnapped constraint
                                            // date before the end is snapped back.
                                            la_start_time_earl[j] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[j], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                            la_end_time_earl[j] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[j], 1, lv_tsk_cld));
                                            la_end_time_earl[j] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[j], 1, lv_tsk_cld));
                                        }
                                        else
                                        {
                                            la_start_time_earl[j] = la_end_time_earl[j].AddDays(-ldv_a_d);
                                        }
                                    }
                                }
                                else if (la_tsk_cType[t_act_id] == 4)
                                {
                                    if (la_start_time_earl[j].Ticks < la_tsk_cDate[t_act_id].Ticks)
                                    {
                                        la_start_time_earl[j] = la_tsk_cDate[t_act_id];
                                        if (!lv_tsk_eday && ldv_a_d > 0)
                                        {
                                            la_end_time_earl[j] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[j], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                            la_start_time_earl[j] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[j], 1, lv_tsk_cld));
                                            la_start_time_earl[j] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[j], 1, lv_tsk_cld));
                                        }
                                        else
                                        {
                                            la_end_time_earl[j] = la_start_time_earl[j].AddDays(ldv_a_d);
                                        }

                                    }
                                }
                                else if (la_tsk_cType[t_act_id] == 6)
                                {
                                    if (la_end_time_earl[j].Ticks < la_tsk_cDate[t_act_id].Ticks)
                                    {
                                        la_end_time_earl[j] = la_tsk_cDate[t_act_id];
                                        if (!lv_tsk_eday && ldv_a_d > 0)
                                        {
                                            la_start_time_earl[j] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[j], 60.0 * Convert.ToDouble(((Project)Application.ActiveProject).HoursPerDay) * ldv_a_d, lv_tsk_cld));
                                            la_end_time_earl[j] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[j], 1, lv_tsk_cld));
                                            la_end_time_earl[j] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[j], 1, lv_tsk_cld));
                                        }
                                        else
                                        {
                                            la_start_time_earl[j] = la_end_time_earl[j].AddDays(-ldv_a_d);
                                        }
                                    }
                                }
                            }

                            // Only the first predecessor is checked to decide between full
                            // critical-path matching and the fallback entry. la_nr_crit[j] is used
                            // as an append counter and is not reset here, so it starts from the
                            // caller's value.
                            if (la_trans_a2t[lm_act_pre_ID[j, 0]] > -1)
                            {
                                //Ermittle den kritischen Pfad 
                                //
                                // Unter den Vorgängern den finden mit dem gleichem frühestem Anfangs und Ende
                                // wie die Nachfolge.
                                // Bei - Vorgänger Ende kleiner Nachfolger Anfang - unter den Vorgänger mit Kalendertdagen
                                // Abstand kleiner 1 Tag den maximalen Endtermin suchen, und diesen Vorgänger zum kritischen
                                // Pfade rechnen

                                lv_strack = false;      //Nachfolger Anfangsdatum = Vorgänger Enddatum Aussnahme: Zeitvorgang Tag
                                // First rule: a predecessor that is not elapsed-day is critical
                                // when its snapped candidate start equals the successor's final
                                // early start, after the railway floor and constraints have been
                                // applied.
                                for (i = 0; i < la_act_nrp[j]; i++)
                                {
                                    p = lm_act_pre_ID[j, i];
                                    t_act_pre_id = la_trans_a2t[p];
                                    if (!la_tsk_eday[t_act_pre_id] && (lda_start[i].Equals(la_start_time_earl[j])))
                                    {
                                        lv_strack = true;
                                        // Appends p at the next free column of row j, so lm_crit
                                        // needs at least as many columns as j has critical
                                        // predecessors.
                                        lm_crit[j, la_nr_crit[j]] = p;
                                        la_nr_crit[j]++;
                                    }
                                }
                                // No exact match among the working-time predecessors, so
                                // elapsed-day predecessors are checked, comparing their unsnapped
                                // base starts.
                                if (!lv_strack) 	//Nachfolger Anfangsdatum = Vorgänger Ende Tagweise im Kalender AUSNAHME
                                {
                                    // Vorgängerende meist 24-Uhr --> immer das letzte NAchfolgeranfangsdatum

                                    ldv_max_end = DateTime.MinValue;
                                    // Finds the latest base start among elapsed-day predecessors.
                                    // It stays at DateTime.MinValue when there are none.
                                    for (i = 0; i < la_act_nrp[j]; i++)
                                    {
                                        p = lm_act_pre_ID[j, i];
                                        t_act_pre_id = la_trans_a2t[p];
                                        if (la_tsk_eday[t_act_pre_id])
                                        {
                                            // Strict > keeps the first slot on ties, but the
                                            // marking loop below matches every slot equal to the
                                            // maximum.
                                            if (lda_start_base[i].Ticks > ldv_max_end.Ticks)
                                            {
                                                ldv_max_end = lda_start_base[i];
                                            }
                                        }
                                    }
                                    // Predecessors are matched only when this latest base start
                                    // does not lie after the successor's early start.
                                    if (ldv_max_end.Ticks <= la_start_time_earl[j].Ticks)
                                    {
                                        for (i = 0; i < la_act_nrp[j]; i++)
                                        {
                                            p = lm_act_pre_ID[j, i];
                                            t_act_pre_id = la_trans_a2t[p];
                                            // A zero working-time difference on the project
                                            // calendar counts as touching. For example, an elapsed
                                            // predecessor ending Friday 17:00 on a Monday–Friday
                                            // 8–17 calendar touches a successor starting Monday
                                            // 08:00.
                                            if (la_tsk_eday[t_act_pre_id] &&
                                                (Convert.ToDouble(Application.DateDifference(ldv_max_end, la_start_time_earl[j], ((Project)Application.ActiveProject).Calendar))) == 0 &&
                                                lda_start_base[i].Equals(ldv_max_end))
                                            {
                                                lm_crit[j, la_nr_crit[j]] = p;
                                                la_nr_crit[j]++;
                                            }
                                        }
                                    }
                                }
                                else   // Vorgänger haben als Kalendereinheit Tage
                                {
                                    // At least one working-time predecessor was already critical;
                                    // elapsed-day predecessors are added only when their base
                                    // start equals the successor's start exactly.
                                    for (i = 0; i < la_act_nrp[j]; i++)
                                    {
                                        p = lm_act_pre_ID[j, i];
                                        t_act_pre_id = la_trans_a2t[p];
                                        if (la_tsk_eday[t_act_pre_id] && lda_start_base[i].Equals(la_start_time_earl[j]))
                                        {
                                            lm_crit[j, la_nr_crit[j]] = p;
                                            la_nr_crit[j]++;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // keine Vorgänger
                                lm_crit[j, 0] = 0;
                                // Records index 0 as the only critical predecessor and sets the
                                // count to 1, overwriting any earlier count.
                                la_nr_crit[j] = 1;
                            }
                        }
                    }
                }
            }

            // Reused here as a running minimum over early ends, so it starts at DateTime.MaxValue.
            ldv_max_end = DateTime.MaxValue;
            for (i = 0; i < lv_nra; i++)
            {
                // Word/bit split for activity i, used to test its busy bit.
                e = Convert.ToInt32(Math.Floor(Convert.ToDouble(i) / Convert.ToDouble(lv_binnr)));
                h = i - (lv_binnr * e);
                // Only busy activities count: released at this or an earlier level and not yet
                // finished. With busy ends Mon 17:00, Tue 12:00 and Mon 17:00, the minimum is Mon
                // 17:00.
                if (((la_bin_bus[e] & la_bin[h]) == la_bin[h]) && la_end_time_earl[i].Ticks < ldv_max_end.Ticks)
                {
                    ldv_max_end = la_end_time_earl[i];
                }
            }
            // la_fin_act is overwritten from index 0. This is safe because both passes over the
            // old finished set are already done.
            lv_nr_end = 0;

            for (i = 0; i < lv_nra; i++)
            {
                e = Convert.ToInt32(Math.Floor(Convert.ToDouble(i) / Convert.ToDouble(lv_binnr)));
                h = i - (lv_binnr * e);
                // Collects every busy activity whose end equals the minimum, so activities that
                // end together finish at the same level. In the example above, activities 4 and 9
                // would form la_fin_act = [4, 9].
                if (((la_bin_bus[e] & la_bin[h]) == la_bin[h]) && (la_end_time_earl[i]).Equals(ldv_max_end))
                {
                    la_fin_act[lv_nr_end] = i;
                    lv_nr_end++;
                }
            }
            // Recursion stops once the first activity of the new finished set is the last index,
            // which is taken as the network's end activity, or when no activity is busy.
            if (lv_nr_end > 0 && la_fin_act[0] < lv_nra - 1)
            {
                // The recursion passes lv_rank as decremented in this call and lv_nr_end as the
                // new finished count. Every other array is shared by reference, and each level
                // adds one recursion frame.
                f_rec_earl(lm_act_dur, lm_bin_pre, lm_crit, la_nr_crit, la_rank, la_bin_fin, la_bin_bus, la_bin,
                    la_end_time_earl, la_start_time_earl, lda_end_temp, lda_start_temp, la_start_time_base,
                    la_fin_act, la_bool, lv_nrb, lv_nr_end, lv_binnr, lv_rank, lv_nra, lv_baseline, lm_td_lag,
                    lm_td_type, lm_act_suc_ID, lm_act_pre_ID, lm_td_lag_eday, lca_tsk_cld, la_tsk_cDate, la_trans_a2t,
                    la_act_nrs, la_act_nrp, la_tsk_cType, la_tsk_eday, la_tsk_railway, ldv_proj_start);
            }
        }
    }
}
