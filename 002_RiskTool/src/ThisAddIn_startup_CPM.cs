/*
 * Computes the forward-pass earliest start and finish of one activity, lv_suc_act, in a CPM
 * schedule that follows working-time calendars, and records which predecessors drive that start.
 * For each predecessor it builds a candidate start and end from the dependency type, the lag and
 * the duration. Working-time steps go through Project's DateAdd and DateSubtract on the task
 * calendar, while end-day tasks, zero durations and elapsed lags use plain calendar days. The
 * latest eligible candidate becomes the result, but never earlier than the project start, or than
 * the baseline start for railway tasks outside baseline runs; start or finish constraints can then
 * move it later. The method reads the predecessors' earliest dates from the same arrays it writes,
 * so predecessors must be computed before their successors. Critical drivers are appended to the
 * successor's row of lm_crit, with la_nr_crit as the running count.
 */
namespace RiskTool
{
    using System;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.MSProject;

    /// <summary>
    /// CPM scheduling with working time calendar
    /// </summary>
    public sealed partial class ThisAddIn
    {
        /// <summary>
        /// Activities are mapped to task numbers through la_trans_a2t, where -1 marks an activity
        /// without a task. Dependency data (lm_td_lag, lm_td_type, lm_td_lag_eday) is indexed by
        /// task numbers [predecessor, successor], while lm_act_pre_ID lists predecessors by
        /// activity number. lda_start_temp and lda_end_temp are written per predecessor position
        /// and read again in the selection step, so they, like the local arrays sized lv_nra, need
        /// at least la_act_nrp[lv_suc_act] entries.
        /// </summary>
        private void f_earl_queue(double[,] lm_act_dur, int[,] lm_crit, int[] la_nr_crit,
                                  DateTime[] la_end_time_earl, DateTime[] la_start_time_earl,
                                  DateTime[] lda_end_temp, DateTime[] lda_start_temp, DateTime[] la_start_time_base,
                                  int lv_nra, bool lv_baseline,
                                  double[,] lm_td_lag, int[,] lm_td_type, int[,] lm_act_suc_ID, int[,] lm_act_pre_ID,
                                  bool[,] lm_td_lag_eday, Calendar[] lca_tsk_cld, DateTime[] la_tsk_cDate, int[] la_trans_a2t,
                                  int[] la_act_nrs, int[] la_act_nrp, int[] la_tsk_cType, bool[] la_tsk_eday, bool[] la_tsk_railway,
                                  DateTime ldv_proj_start, int lv_suc_act)
        {
            // Indexed by predecessor position, not by activity; lv_nra only sets the size. It
            // receives each candidate's start after snapping, and the critical-path step matches
            // these values against the chosen earliest start.
            DateTime[] lda_end = new DateTime[lv_nra];
            // Candidate starts as set inside the dependency branches, before any working-time
            // snapping; the critical-path step compares end-day predecessors by these values.
            DateTime[] lda_start = new DateTime[lv_nra];
            // Eligibility flag per predecessor position for the earliest-start choice. It defaults
            // to false, so any branch that does not set it, such as an unknown dependency type,
            // leaves that candidate out.
            bool[] la_defcon = new bool[lv_nra];

            Calendar lc_cld;
            double ldv_dur, ldv_lag_d, ldv_lag_d2;
            bool lv_suc_act_endday;
            int lv_suc_nr, lv_pre_act, lv_pre_nr;

            // Task number of the successor; -1 selects the project calendar and switches every
            // predecessor to the simple finish-to-start handling below.
            lv_suc_nr = la_trans_a2t[lv_suc_act];
            // Duration in days, taken from column 9. Working-time steps convert it to minutes as
            // 60 × HoursPerDay × days, so 2 days at 8 hours per day gives 960 working minutes.
            ldv_dur = lm_act_dur[lv_suc_act, 9];
            // End-day tasks and zero-duration activities are later moved by whole calendar days
            // with AddDays instead of by working minutes.
            if (lv_suc_nr > -1)
            {
                lc_cld = lca_tsk_cld[lv_suc_nr];
                lv_suc_act_endday = la_tsk_eday[lv_suc_nr];
            }
            else
            {
//don't mess with the project calendar, because it may affect other tasks (also if they already have their own personal calendar)
                lc_cld = (Calendar)this.Application.ActiveProject.Calendar;
                // Activities without a task are never treated as end-day, so non-zero durations go
                // through the project calendar.
                lv_suc_act_endday = false;
            }
            // ----- calculate forward pass duration if this is a successor -----------
            for (int i1 = 0; i1 < la_act_nrp[lv_suc_act]; i1++)
            {
                lv_pre_act = lm_act_pre_ID[lv_suc_act, i1];
                // A value of -1 means the predecessor has no task, which is handled by the last
                // branch of the type chain.
                lv_pre_nr = la_trans_a2t[lv_pre_act];

                // ----------- type of predecessor work calendar stuff is handled here ----
                lda_start_temp[i1] = ldv_proj_start;  //start with this, that might change depending on predecessor settings!
                // Seeding lda_start keeps it defined for branches that do not overwrite it:
                // project-level successors, predecessors without a task and unknown dependency
                // types.
                lda_start[i1] = lda_start_temp[i1];

                // A successor without a task ignores lag and dependency type: the candidate start
                // and end both equal the predecessor's earliest finish, and the candidate is
                // eligible.
                if (lv_suc_nr == -1)
                {
                    lda_start_temp[i1] = la_end_time_earl[lv_pre_act]; //finish-to-start
                    lda_end_temp[i1] = lda_start_temp[i1];
                    la_defcon[i1] = true;
                }
                else if (lv_pre_nr > -1)
                {
                    // Lag in days. Its sign picks DateAdd or DateSubtract, and the absolute value
                    // is what DateSubtract receives, so the calendar gets a non-negative minute
                    // count.
                    ldv_lag_d = lm_td_lag[lv_pre_nr, lv_suc_nr];
                    ldv_lag_d2 = Math.Abs(ldv_lag_d);

                    // Type codes are 0 FF, 1 FS, 2 SF and 3 SS; any other value only shows a
                    // message. Each branch splits three ways: end-day or zero-duration successor
                    // or not, lag in working time or elapsed days, and for working-time lags the
                    // sign of the lag.
                    if (lm_td_type[/*FROM*/ lv_pre_nr, /*TO*/ lv_suc_nr] == 0) // finish-to-finish (FF)
                    {
                        // FF and SF candidates get la_defcon false, so they never take part in
                        // choosing the earliest start below. Only FS, SS, project-level successors
                        // and calendar-free predecessors are compared.
                        la_defcon[i1] = false;
                        // For end-day or zero-duration successors, the finish comes from the
                        // predecessor finish plus lag, and the start lies duration calendar days
                        // earlier. A finish of Friday 00:00 with a 2-day duration gives Wednesday
                        // 00:00.
                        if (lv_suc_act_endday || (ldv_dur == 0.0d))
                        {
                            // A lag that is not in elapsed days is applied in working minutes on
                            // the successor's calendar, skipping non-working time.
                            if (!lm_td_lag_eday[lv_pre_nr, lv_suc_nr])
                            {
                                if (ldv_lag_d >= 0.0d) //successor start date = endtime_earliest_predecessor + lag
                                {
                                    // With a positive lag, working minutes are added to the
                                    // predecessor's earliest finish; a lag of 0.5 at 8 hours per
                                    // day adds 240 minutes.
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d), lc_cld));
                                    lda_start_temp[i1] = lda_end_temp[i1].AddDays(-ldv_dur);
                                    lda_start[i1] = lda_start_temp[i1];
                                }
                                else
                                {
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d2), lc_cld));
                                    // Subtracting and re-adding one working minute moves a finish
                                    // that lies in non-working time, or at the start of a working
                                    // period, back to the end of the preceding working period. A
                                    // finish inside working time comes back unchanged.
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i1], 1, lc_cld));
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[i1], 1, lc_cld));
                                    lda_start_temp[i1] = lda_end_temp[i1].AddDays(-ldv_dur);
                                    lda_start[i1] = lda_start_temp[i1];
                                }
                            }
                            else
                            {
                                // Elapsed-day lags bypass the calendar: the predecessor finish is
                                // shifted by the lag in calendar days, weekends included.
                                lda_end_temp[i1] = la_end_time_earl[lv_pre_act].AddDays(ldv_lag_d);
                                lda_start_temp[i1] = lda_end_temp[i1].AddDays(-ldv_dur);
                                lda_start[i1] = lda_start_temp[i1];
                            }
                        }
                        else
                        {
                            if (!lm_td_lag_eday[lv_pre_nr, lv_suc_nr])
                            {
                                if (ldv_lag_d >= 0.0d)
                                {
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d), lc_cld));
                                    // The start is the lagged finish minus the duration in working
                                    // minutes, so non-working time inside the span stretches it in
                                    // calendar terms.
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i1], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                                    lda_start[i1] = lda_start_temp[i1];
                                }
                                else
                                {
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d2), lc_cld));
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i1], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                                    lda_start[i1] = lda_start_temp[i1];
                                    // The finish is snapped only after the start has been derived
                                    // from the unsnapped finish, so the start is not affected by
                                    // the snap.
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i1], 1, lc_cld));
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[i1], 1, lc_cld));
                                }
                            }
                            else
                            {
                                lda_end_temp[i1] = la_end_time_earl[lv_pre_act].AddDays(ldv_lag_d);
                                lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i1], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                                lda_start[i1] = lda_start_temp[i1];
                            }
                        }
                    }
                    else if (lm_td_type[lv_pre_nr, lv_suc_nr] == 1) // finish-to-start (FS)
                    {
                        // FS is handled here from the predecessor's finish, exactly like SS is
                        // from its start: the lagged date becomes the start and the duration is
                        // added to it.
                        la_defcon[i1] = true;
                        // For end-day or zero-duration successors, the finish is the candidate
                        // start plus the duration in whole calendar days.
                        if (lv_suc_act_endday || (ldv_dur == 0.0d))
                        {
                            if (!lm_td_lag_eday[lv_pre_nr, lv_suc_nr])
                            {
                                if (ldv_lag_d >= 0.0d)
                                {
                                    // A negative lag, in the branch below, subtracts the absolute
                                    // lag on the successor's calendar, letting the successor start
                                    // before the predecessor finishes.
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d), lc_cld));
                                    lda_start[i1] = lda_start_temp[i1];
                                    lda_end_temp[i1] = lda_start_temp[i1].AddDays(ldv_dur);
                                }
                                else
                                {
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d2), lc_cld));
                                    lda_start[i1] = lda_start_temp[i1];
                                    lda_end_temp[i1] = lda_start_temp[i1].AddDays(ldv_dur);
                                }
                            }
                            else
                            {
                                // Elapsed-day lag: the predecessor finish plus the lag in calendar
                                // days gives the start, and no calendar is used anywhere in this
                                // case.
                                lda_start_temp[i1] = la_end_time_earl[lv_pre_act].AddDays(ldv_lag_d);
                                lda_start[i1] = lda_start_temp[i1];
                                lda_end_temp[i1] = lda_start_temp[i1].AddDays(ldv_dur);
                            }
                        }
                        else
                        {
                            if (!lm_td_lag_eday[lv_pre_nr, lv_suc_nr])
                            {
                                if (ldv_lag_d >= 0.0d)
                                {
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d), lc_cld));
                                    lda_start[i1] = lda_start_temp[i1];
                                    // The finish is computed from the unsnapped start; the snap
                                    // that follows only changes the stored candidate start.
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                                    // Adding then subtracting one working minute moves a start
                                    // that lies at the end of a working period, or in non-working
                                    // time, forward to the next working period. On a calendar
                                    // working 08:00 to 17:00 Monday to Friday, Friday 17:00
                                    // becomes Monday 08:00.
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], 1, lc_cld));
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i1], 1, lc_cld));
                                }
                                else
                                {
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d2), lc_cld));
                                    lda_start[i1] = lda_start_temp[i1];
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], 1, lc_cld));
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i1], 1, lc_cld));
                                }
                            }
                            else
                            {
                                lda_start_temp[i1] = la_end_time_earl[lv_pre_act].AddDays(ldv_lag_d);
                                lda_start[i1] = lda_start_temp[i1];
                                lda_end_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                                lda_start_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], 1, lc_cld));
                                lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i1], 1, lc_cld));
                            }
                        }
                    }
                    else if (lm_td_type[lv_pre_nr, lv_suc_nr] == 2) // start-to-finish (SF)
                    {
                        // SF, like FF, fixes the finish and is left out of the earliest-start
                        // choice, but it measures the lag from the predecessor's earliest start
                        // rather than its finish.
                        la_defcon[i1] = false;
                        if (lv_suc_act_endday || (ldv_dur == 0.0d))
                        {
                            if (!lm_td_lag_eday[lv_pre_nr, lv_suc_nr])
                            {
                                if (ldv_lag_d >= 0.0d)
                                {
                                    // The lag counted from the predecessor's earliest start fixes
                                    // the successor's finish, and the start lies duration calendar
                                    // days before it.
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d), lc_cld));
                                    lda_start_temp[i1] = lda_end_temp[i1].AddDays(-ldv_dur);
                                    lda_start[i1] = lda_start_temp[i1];
                                }
                                else
                                {
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d2), lc_cld));
                                    lda_start_temp[i1] = lda_end_temp[i1].AddDays(-ldv_dur);
                                    lda_start[i1] = lda_start_temp[i1];
                                }
                            }
                            else
                            {
                                lda_end_temp[i1] = la_start_time_earl[lv_pre_act].AddDays(ldv_lag_d);
                                lda_start_temp[i1] = lda_end_temp[i1].AddDays(-ldv_dur);
                                lda_start[i1] = lda_start_temp[i1];
                            }
                        }
                        else
                        {
                            if (!lm_td_lag_eday[lv_pre_nr, lv_suc_nr])
                            {
                                if (ldv_lag_d >= 0.0d)
                                {
                                    // Working-time variant: the finish is the predecessor start
                                    // plus the lag, and the start is that finish minus the
                                    // duration, both on the successor's calendar; neither date is
                                    // snapped.
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d), lc_cld));
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i1], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                                    lda_start[i1] = lda_start_temp[i1];
                                }
                                else
                                {
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d2), lc_cld));
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i1], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                                    lda_start[i1] = lda_start_temp[i1];
                                }
                            }
                            else
                            {
                                lda_end_temp[i1] = la_start_time_earl[lv_pre_act].AddDays(ldv_lag_d);
                                lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[i1], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                                lda_start[i1] = lda_start_temp[i1];
                            }
                        }
                    }

                    else if (lm_td_type[lv_pre_nr, lv_suc_nr] == 3) // start-to-start (SS)
                    {
                        // SS follows FS but measures the lag from the predecessor's earliest
                        // start, and it is eligible for the earliest-start choice.
                        la_defcon[i1] = true;
                        if (lv_suc_act_endday || (ldv_dur == 0.0d))
                        {
                            if (!lm_td_lag_eday[lv_pre_nr, lv_suc_nr])
                            {
                                if (ldv_lag_d >= 0.0d)
                                {
                                    // The start is the predecessor start plus the lag in working
                                    // minutes; the finish then adds the duration in plain calendar
                                    // days.
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d), lc_cld));
                                    lda_start[i1] = lda_start_temp[i1];
                                    lda_end_temp[i1] = lda_start_temp[i1].AddDays(ldv_dur);
                                }
                                else
                                {
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d2), lc_cld));
                                    lda_start[i1] = lda_start_temp[i1];
                                    lda_end_temp[i1] = lda_start_temp[i1].AddDays(ldv_dur);
                                }
                            }
                            else
                            {
                                lda_start_temp[i1] = la_start_time_earl[lv_pre_act].AddDays(ldv_lag_d);
                                lda_start[i1] = lda_start_temp[i1];
                                lda_end_temp[i1] = lda_start_temp[i1].AddDays(ldv_dur);
                            }
                        }
                        else
                        {
                            if (!lm_td_lag_eday[lv_pre_nr, lv_suc_nr])
                            {
                                if (ldv_lag_d >= 0.0d)
                                {
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d), lc_cld));
                                    lda_start[i1] = lda_start_temp[i1];
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur), lc_cld));
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], 1, lc_cld));
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i1], 1, lc_cld));
                                }
                                else
                                {
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_pre_act], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_lag_d2), lc_cld));
                                    lda_start[i1] = lda_start_temp[i1];
                                    lda_end_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur), lc_cld));
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], 1, lc_cld));
                                    lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i1], 1, lc_cld));
                                }
                            }
                            else
                            {
                                lda_start_temp[i1] = la_start_time_earl[lv_pre_act].AddDays(ldv_lag_d);
                                lda_start[i1] = lda_start_temp[i1];
                                lda_end_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], ((60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur), lc_cld));
                                lda_start_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], 1, lc_cld));
                                lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i1], 1, lc_cld));
                            }
                        }
                    }
                    else
                    {
                        // The message appears once for each predecessor with an unknown type. That
                        // candidate keeps the project-start seed and stays ineligible because
                        // la_defcon is not set.
                        MessageBox.Show("Dependency type not defined");
                    }
                }
                else
                {
                    // Predecessor without a task: the candidate starts at the project-start seed
                    // and only the duration is applied.
                    if ((lv_suc_act_endday) || ldv_dur == 0.0d)
                    {
                        // A zero duration here gives an end equal to the start.
                        lda_end_temp[i1] = lda_start_temp[i1].AddDays(ldv_dur);
                    }
                    else
                    {
                        // The working-time duration is counted from the unsnapped project start;
                        // only after that is the start snapped forward to working time.
                        lda_end_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                        lda_start_temp[i1] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[i1], 1, lc_cld));
                        lda_start_temp[i1] = Convert.ToDateTime(Application.DateSubtract(lda_start_temp[i1], 1, lc_cld));
                    }
                    // Being eligible, such a predecessor sets a candidate at the project start,
                    // which ties the initial floor and so can supply the end.
                    la_defcon[i1] = true;
                }
                // Stores the snapped candidate start under lda_end, while lda_start keeps the
                // unsnapped value; the two arrays feed different tests in the critical-path step.
                lda_end[i1] = lda_start_temp[i1];

            }

            // forward pass earliest start time equals the earliest finish time from all predecessors, done outside type actions because earliest not earliest enough!!!!
            la_start_time_earl[lv_suc_act] = ldv_proj_start;
            // Outside baseline runs, a railway task cannot start before its baseline start, which
            // raises the floor that candidates must reach.
            if (!lv_baseline && (lv_suc_nr > -1) && la_tsk_railway[lv_suc_nr] && (la_start_time_earl[lv_suc_act].Ticks < la_start_time_base[lv_suc_act].Ticks))
            {
                la_start_time_earl[lv_suc_act] = la_start_time_base[lv_suc_act];
            }

            // Picks the latest eligible candidate start at or after the floor. Because the test is
            // >=, a tie goes to the later predecessor position, and its end is taken. With a floor
            // of Monday 08:00, an FS candidate at Tuesday 08:00 and an SS candidate at Tuesday
            // 13:00, the result is Tuesday 13:00 with the SS candidate's end.
            bool lb_found = false;
            for (int lv_i1 = 0; lv_i1 < la_act_nrp[lv_suc_act]; lv_i1++)
            {
                if (la_defcon[lv_i1])
                {
                    if (lda_start_temp[lv_i1].Ticks >= la_start_time_earl[lv_suc_act].Ticks)
                    {
                        la_start_time_earl[lv_suc_act] = lda_start_temp[lv_i1];
                        la_end_time_earl[lv_suc_act] = lda_end_temp[lv_i1];
                        lb_found = true;
                    }
                }
            }
            // No candidate reached the floor, or none was eligible (no predecessors, or only FF,
            // SF or unknown types), so the start stays at the floor and the finish is derived from
            // the duration.
            if (!lb_found)
            {
                if (lv_suc_act_endday || (ldv_dur == 0.0d))
                {
                    // With end-day arithmetic, a zero-duration activity finishes at its start.
                    la_end_time_earl[lv_suc_act] = la_start_time_earl[lv_suc_act].AddDays(ldv_dur);
                }
                else
                {
                    la_end_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_suc_act], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                    // The add-then-subtract pair moves a start that lies on a non-working boundary
                    // forward onto working time.
                    la_start_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_suc_act], 1, lc_cld));
                    la_start_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_suc_act], 1, lc_cld));
                }
            }
            // ----------- handle constraints here ----
            if (lv_suc_nr > -1)
            {
                // Only codes 2, 3, 4 and 6 change anything, and each one acts only when the date
                // it checks lies before la_tsk_cDate.
                if (la_tsk_cType[lv_suc_nr] > 0)
                {
                    switch (la_tsk_cType[lv_suc_nr])
                    {
                        // Codes 2 and 4 are handled identically: a start earlier than the
                        // constraint date is raised to it, the finish is recomputed from the
                        // duration, and the start is snapped forward to working time.
                        case 2:
                            {
                                //start_time_earl >= tsk_cDate
                                if (la_start_time_earl[lv_suc_act].Ticks < la_tsk_cDate[lv_suc_nr].Ticks)
                                {
                                    la_start_time_earl[lv_suc_act] = la_tsk_cDate[lv_suc_nr];
                                    if (!lv_suc_act_endday && ldv_dur > 0.0d)
                                    {
                                        la_end_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_suc_act], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                                        la_start_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_suc_act], 1, lc_cld));
                                        la_start_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_suc_act], 1, lc_cld));
                                    }
                                    else
                                    {
                                        la_end_time_earl[lv_suc_act] = la_start_time_earl[lv_suc_act].AddDays(ldv_dur);
                                    }
                                }
                            } break;
                        // Codes 3 and 6 are handled identically: a finish earlier than the
                        // constraint date is raised to it, and the start is derived backwards by
                        // the duration.
                        case 3:
                            {
                                if (la_end_time_earl[lv_suc_act].Ticks < la_tsk_cDate[lv_suc_nr].Ticks)
                                {
                                    la_end_time_earl[lv_suc_act] = la_tsk_cDate[lv_suc_nr];
                                    if (!lv_suc_act_endday && ldv_dur > 0.0d)
                                    {
                                        la_start_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_suc_act], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                                        // The finish is snapped back to the end of the previous
                                        // working period only after the start has been derived
                                        // from the constraint date itself.
                                        la_end_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_suc_act], 1, lc_cld));
                                        la_end_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_suc_act], 1, lc_cld));
                                    }
                                    else
                                    {
                                        la_start_time_earl[lv_suc_act] = la_end_time_earl[lv_suc_act].AddDays(-ldv_dur);
                                    }
                                }
                            } break;
                        case 4:
                            {
                                if (la_start_time_earl[lv_suc_act].Ticks < la_tsk_cDate[lv_suc_nr].Ticks)
                                {
                                    la_start_time_earl[lv_suc_act] = la_tsk_cDate[lv_suc_nr];
                                    if (!lv_suc_act_endday && ldv_dur > 0.0d)
                                    {
                                        la_end_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_suc_act], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                                        la_start_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateAdd(la_start_time_earl[lv_suc_act], 1, lc_cld));
                                        la_start_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateSubtract(la_start_time_earl[lv_suc_act], 1, lc_cld));
                                    }
                                    else
                                    {
                                        la_end_time_earl[lv_suc_act] = la_start_time_earl[lv_suc_act].AddDays(ldv_dur);
                                    }
                                }
                            } break;
                        case 6:
                            {
                                if (la_end_time_earl[lv_suc_act].Ticks < la_tsk_cDate[lv_suc_nr].Ticks)
                                {
                                    la_end_time_earl[lv_suc_act] = la_tsk_cDate[lv_suc_nr];
                                    if (!lv_suc_act_endday && ldv_dur > 0.0d)
                                    {
                                        la_start_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_suc_act], (60.0d * Convert.ToDouble(this.Application.ActiveProject.HoursPerDay)) * ldv_dur, lc_cld));
                                        la_end_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateSubtract(la_end_time_earl[lv_suc_act], 1, lc_cld));
                                        la_end_time_earl[lv_suc_act] = Convert.ToDateTime(Application.DateAdd(la_end_time_earl[lv_suc_act], 1, lc_cld));
                                    }
                                    else
                                    {
                                        la_start_time_earl[lv_suc_act] = la_end_time_earl[lv_suc_act].AddDays(-ldv_dur);
                                    }
                                }
                            } break;
                    }
                }
            }
            // calculate critical path, but story is different in case of lag because of lack of total float = 0.0d, so no need to do it.
            // if only one pred, no worry since total float = 0.0d
            // pref are just for FS and lag<0.0d

            if (la_trans_a2t[lm_act_pre_ID[lv_suc_act, 0]] > -1)
            {
                // The critical-driver search runs only when the first listed predecessor has a
                // task. A predecessor that is not end-day counts as critical when its snapped
                // candidate start equals the chosen earliest start.
                lb_found = false;
                for (int lv_j1 = 0; lv_j1 < la_act_nrp[lv_suc_act]; lv_j1++)
                {
                    lv_pre_act = lm_act_pre_ID[lv_suc_act, lv_j1];
                    lv_pre_nr = la_trans_a2t[lv_pre_act];
                    if (!la_tsk_eday[lv_pre_nr])  //The whole day in this case if not endday!!!
                    {
                        // Equality is exact to the tick, time of day included.
                        if (lda_end[lv_j1].Equals(la_start_time_earl[lv_suc_act]))
                        {
                            lb_found = true;
                            // Appends to the successor's row. la_nr_crit is not reset here, so its
                            // value on entry decides where the appends begin.
                            lm_crit[lv_suc_act, la_nr_crit[lv_suc_act]] = lv_pre_act;
                            la_nr_crit[lv_suc_act]++;
                        }
                    }
                }
                // With no exact match, end-day predecessors are checked against the latest
                // unsnapped candidate start among them.
                if (!lb_found)
                {
                    // MinValue lets any end-day candidate replace it. With no end-day predecessors
                    // it stays MinValue, and the loop below records nothing.
                    DateTime ldt_endofday = DateTime.MinValue;
                    for (int lv_j1 = 0; lv_j1 < la_act_nrp[lv_suc_act]; lv_j1++)
                    {
                        lv_pre_act = lm_act_pre_ID[lv_suc_act, lv_j1];
                        lv_pre_nr = la_trans_a2t[lv_pre_act];
                        if (la_tsk_eday[lv_pre_nr])
                        {
                            if (lda_start[lv_j1].Ticks > ldt_endofday.Ticks)
                            {
                                ldt_endofday = lda_start[lv_j1];
                            }
                        }
                    }
                    // Only a latest end-day date that is not after the chosen start can be
                    // critical.
                    if (ldt_endofday.Ticks <= la_start_time_earl[lv_suc_act].Ticks)
                    {
                        for (int lv_j1 = 0; lv_j1 < la_act_nrp[lv_suc_act]; lv_j1++)
                        {
                            lv_pre_act = lm_act_pre_ID[lv_suc_act, lv_j1];
                            lv_pre_nr = la_trans_a2t[lv_pre_act];
                            // DateDifference on the project calendar gives the working minutes
                            // between the two dates, so zero means only non-working time separates
                            // them, as between Saturday 00:00 and Monday 08:00 on a weekday
                            // calendar. Every end-day predecessor tied at the latest date is
                            // recorded.
                            if ((la_tsk_eday[lv_pre_nr]) && (Convert.ToDouble(Application.DateDifference(ldt_endofday, la_start_time_earl[lv_suc_act], this.Application.ActiveProject.Calendar)) == 0.0d) && (lda_start[lv_j1].Equals(ldt_endofday)))
                            {
                                lm_crit[lv_suc_act, la_nr_crit[lv_suc_act]] = lv_pre_act;
                                la_nr_crit[lv_suc_act]++;
                            }
                        }
                    }
                }
                else
                {
                    //see if there are also critical days at end?
                    //not find the temp date for all with critical status and see how big it is!!!
                    for (int lv_j1 = 0; lv_j1 < la_act_nrp[lv_suc_act]; lv_j1++)
                    {
                        lv_pre_act = lm_act_pre_ID[lv_suc_act, lv_j1];
                        lv_pre_nr = la_trans_a2t[lv_pre_act];
                        // When a match that is not end-day exists, end-day predecessors are added
                        // too if their unsnapped candidate start equals the chosen start exactly.
                        if ((la_tsk_eday[lv_pre_nr]) && (lda_start[lv_j1].Equals(la_start_time_earl[lv_suc_act])))
                        {
                            lm_crit[lv_suc_act, la_nr_crit[lv_suc_act]] = lv_pre_act;
                            la_nr_crit[lv_suc_act]++;
                        }
                    }
                }
            }
            else
            {
                // Overwrites rather than appends: the row holds activity 0 and the count is reset
                // to 1.
                lm_crit[lv_suc_act, 0] = 0; // no predecessors are critical, this is a lie but here lv_suc_act acts like the first one!!
                la_nr_crit[lv_suc_act] = 1;
            }
        }
    }
}
