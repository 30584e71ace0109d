/*
 * Reads the active Microsoft Project plan into the arrays the caller passes in, turns it into an
 * activity network and, outside demo mode, writes that network to a text file. Tasks are walked
 * several times in the collection's enumeration order. The second pass builds la_trans_UID2t
 * (UniqueID to task index), la_trans_t2a and la_trans_a2t (task index to activity index and back),
 * and every later pass reaches task data through these maps, so that pass must run before them.
 * Summary tasks become no activity; non-summary tasks are numbered from 1, and indices 0 and
 * lv_nra - 1 are zero-length start and end nodes. Links held by nested tasks are spread over the
 * outline members at both ends, start and end links give the network one source and one sink, and
 * resources, cost, buffer, group and flag fields fill the other outputs. The method returns false
 * on a negative group number or when no group is found; the other problems it detects are shown in
 * message boxes while reading goes on.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.Office.Interop.MSProject;
using ZedGraph;

namespace RiskTool
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// Fills the passed arrays in place, so the caller must size them first: task arrays by
        /// lv_nrt, activity arrays by at least the non-summary task count plus two, la_trans_UID2t
        /// and la_trans_UID2rx beyond the largest task and resource UniqueID, and la_trans_AG2AGID
        /// by lv_max_AG, which must exceed every group number used. The incoming lv_nra is replaced
        /// by a count made from the tasks.
        /// </summary>
        private bool ReadProjectData(double[,] lm_tsk_rx_req, double[,] lm_td_lag, int[,] lm_td_type,
            int[,] lm_act_suc_ID, int[,] lm_act_pre_ID, int[,] lm_tsk_members, bool[,] lm_act_suc, bool[,] lm_td_lag_eday,
            Calendar[] lca_tsk_cld, DateTime[] la_tsk_start, DateTime[] la_act_start, DateTime[] la_act_end, DateTime[] lda_tsk_deadline, DateTime[] la_tsk_cDate,
            string[] lsa_tsk_name, double[] la_rx_ava, double[] la_tsk_dur, double[] la_act_dur,
            double[] la_tsk_fixpen, double[] la_tsk_varpen, double[] la_tsk_ADDC, double[] la_tsk_IDDC, double[] la_tsk_RC,
            double[] la_tsk_extra_buffer, double[] la_tsk_current_buffer, double[] la_tsk_current_internal_buffer,
            int[] la_trans_UID2t, int[] la_trans_a2t, int[] la_trans_t2a, int[] la_trans_UID2rx,
            int[] la_act_nrs, int[] la_act_nrp, int[] la_tsk_nrm, int[] la_trans_a2AG, int[] la_trans_a2AGID,
            int[] la_trans_AG2AGID, int[] la_trans_AGID2AG, int[] la_tsk_cType, bool[] la_tsk_eday, bool[] la_tsk_railway, bool[] la_tsk_deadline,
            DateTime ldv_proj_start, DateTime ldv_proj_end, int lv_nrt, int lv_nra, int lv_nrd, int lv_max_AG, int lv_nrrx)
        {
            // lma_pre and lma_suc hold links between task indices; lma_fpre holds links between
            // activity indices, including the two dummy nodes.
            bool[,] lma_pre, lma_suc, lma_fpre;
            DateTime[] lda_tsk_finish;
            double[] lda_tsk_start, lda_tsk_start_copy;
            // lva_tsk_1Parent marks summary tasks with 0 and the others with -1; lva_tsk_1ParentID
            // ranks activities by start; the outline arrays record each task's parent for the
            // member lists.
            int[] lva_tsk_1Parent, lva_tsk_1ParentID, lva_sorted_tsk_starts, lva_tsk_outline_level, lva_tsk_outline_parent;
            bool[] lba_task_selected;
            int lv_counter, lv_j, lv_i, lv_temp;
            bool lb_flag;
            string lsv_temp;
            double ld_value;
            // ldv_date is one minute after DateTime.MinValue, so its Ticks equal one minute
            // (600,000,000 ticks); it is the tolerance in the elapsed-duration test below.
            DateTime ldv_date = System.DateTime.MinValue;
            ldv_date = ldv_date.AddMinutes(1);

            // Finish dates stay local; they feed the activity end dates and the precedence check
            // further down.
            lda_tsk_finish = new DateTime[lv_nrt];

            lv_counter = 0;

            // First pass: the enumeration position lv_counter is the task index used by all task
            // arrays, so each later pass depends on seeing the tasks in this same order.
            foreach (Task tsk in Application.ActiveProject.Tasks)
            {
                la_tsk_start[lv_counter] = Convert.ToDateTime(tsk.Start);
                lda_tsk_finish[lv_counter] = Convert.ToDateTime(tsk.Finish);

                // A task without a deadline holds a non-date value in this field, so the type test
                // picks out real deadlines; lv_nrd counts the tasks that have one.
                if (tsk.Deadline.GetType() == typeof(DateTime))
                {
                    lda_tsk_deadline[lv_counter] = Convert.ToDateTime(tsk.Deadline);
                    la_tsk_deadline[lv_counter] = true;
                    lv_nrd++;
                }
                else
                {
                    la_tsk_deadline[lv_counter] = false;
                }

                // Zero-length tasks, where start equals finish as for milestones, take the project
                // calendar and a duration of 0 days.
                if (tsk.Start.Equals(tsk.Finish))
                {
                    lca_tsk_cld[lv_counter] = Application.ActiveProject.Calendar;
                    la_tsk_dur[lv_counter] = 0;
                    la_tsk_eday[lv_counter] = false;
                }
                else
                {

                    // A task whose own base calendar matches by GUID keeps that calendar and gets
                    // its duration in working days: tsk.Duration is in minutes, so 960 minutes
                    // with 8 hours per day gives 960 / 480 = 2 days.
                    lb_flag = false;
                    foreach (Calendar CE in Application.ActiveProject.BaseCalendars)
                    {
                        if (CE.Guid.Equals(tsk.CalendarGuid))
                        {
                            lca_tsk_cld[lv_counter] = CE;
                            la_tsk_dur[lv_counter] = Convert.ToDouble(tsk.Duration) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                            lb_flag = true;
                        }
                    }
                    
                    // Without a calendar of its own, a task counts as an elapsed-time task when
                    // its start plus its duration in raw minutes lands within one minute of its
                    // finish.
                    if (!lb_flag)
                    {
                        // Example: a start of Monday 08:00 plus 2880 minutes is Wednesday 08:00;
                        // if Finish is also Wednesday 08:00 the gap is 0, so the duration becomes
                        // 2880 / 1440 = 2 calendar days. A 960-minute working task on a calendar
                        // that skips nonworking hours finishes later than start plus 960 raw
                        // minutes, so it takes the working-day branch.
                        if (ldv_date.Ticks >= Math.Abs(Convert.ToDateTime(tsk.Finish).Ticks - Convert.ToDateTime(tsk.Start).AddMinutes(Convert.ToDouble(tsk.Duration)).Ticks))
                        {
                            lca_tsk_cld[lv_counter] = Application.ActiveProject.Calendar;
                            la_tsk_dur[lv_counter] = Convert.ToDouble(tsk.Duration) / 1440;
                            la_tsk_eday[lv_counter] = true;
                        }
                        else
                        {
                            lca_tsk_cld[lv_counter] = Application.ActiveProject.Calendar;
                            la_tsk_dur[lv_counter] = Convert.ToDouble(tsk.Duration) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                            la_tsk_eday[lv_counter] = false;
                        }
                    }
                }

                lsa_tsk_name[lv_counter] = tsk.Name;

                // ConstraintType arrives as a short when it is set; any other type leads to the
                // message below.
                if (tsk.ConstraintType.GetType() == typeof(short))
                {
                    la_tsk_cType[lv_counter] = Convert.ToInt32(tsk.ConstraintType);
                }
                else
                {
                    lsv_temp = "ConstraintType error: ";
                    lsv_temp = lsv_temp + tsk.Name;
                    lsv_temp = lsv_temp + " is not initialized. ConstraintType set at 0.";
                    System.Windows.Forms.MessageBox.Show(lsv_temp);
                }

                // DateTime.MinValue marks a task with no constraint date.
                if (tsk.ConstraintDate.GetType() == typeof(DateTime))
                {
                    la_tsk_cDate[lv_counter] = Convert.ToDateTime(tsk.ConstraintDate);
                }
                else
                {
                    la_tsk_cDate[lv_counter] = DateTime.MinValue;
                }
                lv_counter++;
            }

            // Second pass, which builds the index maps. lv_counter starts at 1 because activity 0
            // is the dummy start node.
            lda_tsk_start = new double[lv_nrt];
            lda_tsk_start_copy = new double[lv_nrt];
            lva_tsk_1Parent = new int[lv_nrt];
            
            lv_counter = 1;
            lv_temp = 0;
            foreach (Task tsk in Application.ActiveProject.Tasks)
            {
                // la_trans_UID2t is indexed by UniqueID, so it needs a slot for the largest
                // UniqueID in the plan, not just lv_nrt slots.
                la_trans_UID2t[tsk.UniqueID] = lv_temp;
                
                // The start is kept as ticks in a double so it can be sorted and compared as a
                // number; a non-date start is reported and becomes 0.
                if (tsk.Start.GetType() == typeof(DateTime))
                    lda_tsk_start[lv_temp] = Convert.ToDateTime(tsk.Start).Ticks;
                else
                {
                    lsv_temp = "Start error: ";
                    lsv_temp = lsv_temp + tsk.Name;
                    lsv_temp = lsv_temp + " is not initialized. Start set at 0";
                    System.Windows.Forms.MessageBox.Show(lsv_temp);
                    lda_tsk_start[lv_temp] = 0;
                }
                lda_tsk_start_copy[lv_temp] = lda_tsk_start[lv_temp];
                // Summary tasks get 0 in lva_tsk_1Parent and -1 in la_trans_t2a because they
                // become no activity; every other task takes the next activity number plus the
                // reverse entry in la_trans_a2t.
                if (tsk.Summary.Equals(true))
                {
                    lva_tsk_1Parent[lv_temp] = 0;
                    la_trans_t2a[lv_temp] = -1;
                }
                else
                {
                    lva_tsk_1Parent[lv_temp] = -1;
                    la_trans_t2a[lv_temp] = lv_counter;
                    la_trans_a2t[lv_counter] = lv_temp;
                    lv_counter++;
                }
                lv_temp++;
            }
            
            // After k non-summary tasks lv_counter is k + 1, so lv_nra = k + 2: activities 1..k
            // plus dummy start 0 and dummy end k + 1. Example: 5 tasks of which 2 are summaries
            // give k = 3, lv_nra = 5 and the end node at index 4.
            lv_nra = lv_counter + 1;

            // -1 in la_trans_a2t marks the two dummy nodes; the file writer tests for it to print
            // zero requirements for them.
            la_trans_a2t[0] = -1;
            la_trans_a2t[lv_nra - 1] = -1;

            // Third pass, which reads custom fields. A field setting below 1 means the field is
            // not configured; for the group field this shows a message once per task.
            foreach (Task tsk in Application.ActiveProject.Tasks)
            {
                // The task whose UniqueID equals GC.mv_AddedMilestone_UniqueID is put in group 0
                // without reading the field.
                if (GC.mv_custnrfield_AG < 1)
                    System.Windows.Forms.MessageBox.Show("Error: Activity Group Custom Field Not Defined");
                else if (tsk.UniqueID == GC.mv_AddedMilestone_UniqueID)
                    lv_temp = 0;
                else
                {
                    // This pass only checks the group number; the group passes below store it and
                    // end the read with false on a negative value.
                    lv_temp = Convert.ToInt32(GetNumberField(tsk, GC.mv_custnrfield_AG));
                    if (lv_temp < 0)
                        System.Windows.Forms.MessageBox.Show("All activities should be given an activity group number");
                }

                // In demo mode, or when the field is not configured, the fixed penalty is 0. A
                // negative value shows a message and leaves the entry as the caller passed it, and
                // the next cost fields follow the same rule.
                if (GC.mv_custcostfield_FP < 1 || GC.mv_demo)
                    la_tsk_fixpen[la_trans_UID2t[tsk.UniqueID]] = 0;
                else
                {
                    ld_value = Convert.ToDouble(GetCostField(tsk, GC.mv_custcostfield_FP));
                    if (ld_value >= 0) { la_tsk_fixpen[la_trans_UID2t[tsk.UniqueID]] = ld_value; } else { System.Windows.Forms.MessageBox.Show("Error in Fixed Penalty Cost Field");  }
                }

                if (GC.mv_custcostfield_VP < 1 || GC.mv_demo)
                    la_tsk_varpen[la_trans_UID2t[tsk.UniqueID]] = 0;
                else
                {
                    ld_value = Convert.ToDouble(GetCostField(tsk, GC.mv_custcostfield_VP));
                    if (ld_value >= 0) { la_tsk_varpen[la_trans_UID2t[tsk.UniqueID]] = ld_value; } else { System.Windows.Forms.MessageBox.Show("Error in Variable Penalty Cost Field"); }
                }

                if (GC.mv_custcostfield_ADDC < 1 || GC.mv_demo)
                    la_tsk_ADDC[la_trans_UID2t[tsk.UniqueID]] = 0;
                else
                {
                    ld_value = Convert.ToDouble(GetCostField(tsk, GC.mv_custcostfield_ADDC));
                    if (ld_value >= 0) { la_tsk_ADDC[la_trans_UID2t[tsk.UniqueID]] = ld_value; } else { System.Windows.Forms.MessageBox.Show("Error in Variable Penalty Cost Field"); }
                }

                if (GC.mv_custcostfield_IDDC < 1 || GC.mv_demo)
                    la_tsk_IDDC[la_trans_UID2t[tsk.UniqueID]] = 0;
                else
                {
                    ld_value = Convert.ToDouble(GetCostField(tsk, GC.mv_custcostfield_IDDC));
                    if (ld_value >= 0) { la_tsk_IDDC[la_trans_UID2t[tsk.UniqueID]] = ld_value; } else { System.Windows.Forms.MessageBox.Show("Error in Variable Penalty Cost Field"); }
                }

                // Rescheduling cost also rejects a nonzero value on a summary task, since summary
                // tasks are not activities; 0 is accepted for any task.
                if (GC.mv_custcostfield_RC < 1 || GC.mv_demo)
                    la_tsk_RC[la_trans_UID2t[tsk.UniqueID]] = 0;
                else
                {
                    ld_value = Convert.ToDouble(GetCostField(tsk, GC.mv_custcostfield_RC));
                    if (ld_value >= 0)
                    {
                        if (ld_value == 0)
                            la_tsk_RC[la_trans_UID2t[tsk.UniqueID]] = 0;
                        else if (tsk.Summary.Equals(true))
                            System.Windows.Forms.MessageBox.Show("Error: Rescheduling Cost Assigned to Summary Task");
                        else
                            la_tsk_RC[la_trans_UID2t[tsk.UniqueID]] = ld_value;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Error in Variable Rescheduling Cost Field");
                    }
                }

                // Buffer fields hold minutes, and dividing by 60 × HoursPerDay gives working days:
                // 240 minutes on an 8-hour day is 0.5 day. Buffers are stored only for tasks with
                // an activity number, and a positive buffer on a summary task is dropped with a
                // warning.
                if (GC.mv_custdurationfield_EXTRA_BUFFER < 1)
                    System.Windows.Forms.MessageBox.Show("Error: Buffer Custom Field Not Defined");
                else
                {
                    ld_value = Convert.ToDouble(GetDurationField(tsk, GC.mv_custdurationfield_EXTRA_BUFFER));
                    ld_value /= (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                    if (la_trans_t2a[la_trans_UID2t[tsk.UniqueID]] > -1)
                        la_tsk_extra_buffer[la_trans_UID2t[tsk.UniqueID]] = ld_value;
                    else if (ld_value > 0)
                        System.Windows.Forms.MessageBox.Show("Warning: extra buffer assigned to summary task. Buffer ignored.");
                }

                if (GC.mv_custdurationfield_CURRENT_BUFFER < 1)
                    System.Windows.Forms.MessageBox.Show("Error: Buffer Custom Field Not Defined");
                else
                {
                    ld_value = Convert.ToDouble(GetDurationField(tsk, GC.mv_custdurationfield_CURRENT_BUFFER));
                    // A negative current buffer is reported and not stored; the internal buffer
                    // below is handled the same way.
                    if (ld_value >= 0)
                    {
                        ld_value /= (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                        if (la_trans_t2a[la_trans_UID2t[tsk.UniqueID]] > -1)
                            la_tsk_current_buffer[la_trans_UID2t[tsk.UniqueID]] = ld_value;
                        else if (ld_value > 0)
                            System.Windows.Forms.MessageBox.Show("Warning: current buffer assigned to summary task. Buffer ignored.");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Error in Current Buffer duration Field");
                    }
                }

                if (GC.mv_custdurationfield_CURRENT_INTERNAL_BUFFER < 1)
                    System.Windows.Forms.MessageBox.Show("Error: Buffer Custom Field Not Defined");
                else
                {
                    ld_value = Convert.ToDouble(GetDurationField(tsk, GC.mv_custdurationfield_CURRENT_INTERNAL_BUFFER));
                    if (ld_value >= 0)
                    {
                        ld_value /= (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                        if (la_trans_t2a[la_trans_UID2t[tsk.UniqueID]] > -1)
                            la_tsk_current_internal_buffer[la_trans_UID2t[tsk.UniqueID]] = ld_value;
                        else if (ld_value > 0)
                            System.Windows.Forms.MessageBox.Show("Warning: current buffer assigned to summary task. Buffer ignored.");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Error in Current Internal Buffer duration Field");
                    }
                }

                // The start-buffer field is only checked for configuration here; its value is not
                // read in this method.
                if (GC.mv_custfinishfield_START_BUFFER < 1)
                    System.Windows.Forms.MessageBox.Show("Error: Buffer Custom Field Not Defined");

                // The railway flag is false when its field is not configured.
                if (GC.mv_custflagfield_RAILWAY < 1)
                    la_tsk_railway[la_trans_UID2t[tsk.UniqueID]] = false;
                else
                    la_tsk_railway[la_trans_UID2t[tsk.UniqueID]] = GetFlagField(tsk, GC.mv_custflagfield_RAILWAY);
            }
            
            // storing activity groups
            for (lv_counter = 0; lv_counter < lv_max_AG; lv_counter++)
                la_trans_AG2AGID[lv_counter] = -1;
            // lv_j counts distinct groups and hands out compact IDs 0, 1, 2 and so on in order of
            // first appearance; lv_counter walks activity numbers from 1 in step with
            // la_trans_t2a.
            lv_j = 0;
            lv_counter = 1;
            // The dummy nodes belong to no group.
            la_trans_a2AG[0] = -1;
            la_trans_a2AGID[0] = -1;
            la_trans_a2AG[lv_nra - 1] = -1;
            la_trans_a2AGID[lv_nra - 1] = -1;
            foreach (Task tsk in Application.ActiveProject.Tasks)
            {
                // Only non-summary tasks, marked -1 in lva_tsk_1Parent, carry a group.
                if (lva_tsk_1Parent[la_trans_UID2t[tsk.UniqueID]] == -1)
                {
                    if (tsk.UniqueID == GC.mv_AddedMilestone_UniqueID)
                        lv_temp = 0;
                    else
                    {
                        // A negative group number ends the whole read with false.
                        lv_temp = Convert.ToInt32(GetNumberField(tsk, GC.mv_custnrfield_AG));
                        if (lv_temp < 0)
                        {
                            System.Windows.Forms.MessageBox.Show("All activities should be given an activity group number");
                            return false;
                        }
                    }
                    // The activity index taken from la_trans_t2a equals lv_counter here, so the
                    // duplicate scan covers only earlier activities and slot 0, which holds -1 and
                    // matches no valid group.
                    la_trans_a2AG[la_trans_t2a[la_trans_UID2t[tsk.UniqueID]]] = lv_temp;
                    lb_flag = true;
                    for (lv_i = 0; lv_i < lv_counter; lv_i++)
                    {
                        if (lv_temp == la_trans_a2AG[lv_i])
                            lb_flag = false;
                    }
                    // Example: groups 3, 5, 3 in task order give AG2AGID[3] = 0, AG2AGID[5] = 1,
                    // AGID2AG = {3, 5} and lv_j = 2. A group number at or above lv_max_AG falls
                    // outside la_trans_AG2AGID.
                    if (lb_flag)
                    {
                        la_trans_AG2AGID[lv_temp] = lv_j;
                        la_trans_AGID2AG[lv_j] = lv_temp;
                        lv_j++;
                    }
                    lv_counter++;
                }
            }
            // Separate pass because mapping each activity to its compact group ID needs the
            // complete AG2AGID table built above.
            foreach (Task tsk in Application.ActiveProject.Tasks)
            {
                if (lva_tsk_1Parent[la_trans_UID2t[tsk.UniqueID]] == -1)
                {
                    if (tsk.UniqueID == GC.mv_AddedMilestone_UniqueID)
                        lv_temp = 0;
                    else
                    {
                        lv_temp = Convert.ToInt32(GetNumberField(tsk, GC.mv_custnrfield_AG));
                        if (lv_temp < 0)
                            System.Windows.Forms.MessageBox.Show("All activities should be given an activity group number");
                    }
                    la_trans_a2AGID[la_trans_t2a[la_trans_UID2t[tsk.UniqueID]]] = la_trans_AG2AGID[lv_temp];
                }
            }
            // A plan with no non-summary activities yields no groups and ends the read with false.
            if (lv_j == 0)
            {
                System.Windows.Forms.MessageBox.Show("No activity groups have been identified");
                return false;
            }
            
            // Start ticks are rebuilt from the first-pass la_tsk_start values, and a sorted copy
            // is made so each task can be ranked by start.
            lda_tsk_start = new double[lv_nrt];
            lda_tsk_start_copy = new double[lv_nrt];
            lv_counter = 0;
            foreach (Task tsk in Application.ActiveProject.Tasks)
            {
                lda_tsk_start[lv_counter] = la_tsk_start[lv_counter].Ticks;
                lda_tsk_start_copy[lv_counter] = lda_tsk_start[lv_counter];
                lv_counter++;
            }

            lba_task_selected = new bool[lv_nrt];

            for (lv_counter = 0; lv_counter < lv_nrt; lv_counter++)
            {
                lba_task_selected[lv_counter] = false;
            }

            // For each sorted position the first still-unselected task with that start gets the
            // rank, so equal starts are ranked in task order. The search ends only on a match, so
            // it relies on the sorted copy holding exactly the values of lda_tsk_start.
            lda_tsk_start_copy = QuickSortDouble(lda_tsk_start_copy, lv_nrt);
            lva_sorted_tsk_starts = new int[lv_nrt];
            lva_tsk_1ParentID = new int[lv_nra];
            lv_j = 1;
            for (lv_counter = 0; lv_counter < lv_nrt; lv_counter++)
            {
                lb_flag = false;
                lv_i = 0;
                while (!lb_flag)
                {
                    if (!lba_task_selected[lv_i] && lda_tsk_start_copy[lv_counter] == lda_tsk_start[lv_i])
                    {
                        lva_sorted_tsk_starts[lv_i] = lv_counter;
                        lba_task_selected[lv_i] = true;
                        lb_flag = true;
                        // Non-summary tasks also get a 1-based rank among activities: starts 3, 1,
                        // 2 for activities A, B, C give B = 1, C = 2, A = 3.
                        if (lva_tsk_1Parent[lv_i] == -1)
                        {
                            lva_tsk_1ParentID[la_trans_t2a[lv_i]] = lv_j;
                            lv_j++;
                        }
                    }
                    lv_i++;
                }
            }
            // The dummy start and end keep their own index as rank.
            lva_tsk_1ParentID[0] = 0;
            lva_tsk_1ParentID[lv_nra - 1] = lv_nra - 1;

            // storing precedence relations
            lma_pre = new bool[lv_nrt, lv_nrt];
            // Task-level links are stored as lma_suc[from, to] with the mirror lma_pre[to, from];
            // -1 in lm_td_type means no link between the pair.
            lma_suc = new bool[lv_nrt, lv_nrt];
            // initializing
            for (lv_counter = 0; lv_counter < lv_nrt; lv_counter++)
                for (lv_i = 0; lv_i < lv_nrt; lv_i++)
                {
                    lma_pre[lv_counter, lv_i] = false;
                    lma_suc[lv_counter, lv_i] = false;
                    lm_td_type[lv_counter, lv_i] = -1;
                    lm_td_lag_eday[lv_counter, lv_i] = false;
                }
            foreach (Task tsk in Application.ActiveProject.Tasks)
                foreach (TaskDependency LTD in tsk.TaskDependencies)
                {
                    // Both ends are mapped from UniqueID to task index, so any task at either end
                    // of a link must be one of the enumerated tasks.
                    lma_suc[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = true;
                    lma_pre[la_trans_UID2t[LTD.To.UniqueID], la_trans_UID2t[LTD.From.UniqueID]] = true;

                    // Link type codes are FF = 0, FS = 1, SF = 2, SS = 3. A lag in elapsed units
                    // is calendar minutes divided by 1440 and flagged in lm_td_lag_eday; any other
                    // lag becomes working days. Example: 2880 elapsed minutes is 2 days, and 960
                    // working minutes on an 8-hour day is also 2 days.
                    if (LTD.Type.Equals(PjTaskLinkType.pjFinishToFinish))
                    {
                        // Finish-Finish
                        lm_td_type[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = 0;
                        if (LTD.LagType.Equals(PjFormatUnit.pjElapsedDays) || LTD.LagType.Equals(PjFormatUnit.pjElapsedWeeks) || LTD.LagType.Equals(PjFormatUnit.pjElapsedMonths)
                            || LTD.LagType.Equals(PjFormatUnit.pjElapsedHours) || LTD.LagType.Equals(PjFormatUnit.pjElapsedMinutes))
                        {
                            lm_td_lag_eday[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = true;
                            lm_td_lag[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = Convert.ToDouble(LTD.Lag) / 1440;
                        }
                        else
                            lm_td_lag[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = Convert.ToDouble(LTD.Lag) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                    }
                    else if (LTD.Type.Equals(PjTaskLinkType.pjFinishToStart))
                    {
                        // Finish-Start
                        lm_td_type[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = 1;
                        if (LTD.LagType.Equals(PjFormatUnit.pjElapsedDays) || LTD.LagType.Equals(PjFormatUnit.pjElapsedWeeks) || LTD.LagType.Equals(PjFormatUnit.pjElapsedMonths)
                            || LTD.LagType.Equals(PjFormatUnit.pjElapsedHours) || LTD.LagType.Equals(PjFormatUnit.pjElapsedMinutes))
                        {
                            lm_td_lag_eday[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = true;
                            lm_td_lag[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = Convert.ToDouble(LTD.Lag) / 1440;
                        }
                        else
                            lm_td_lag[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = Convert.ToDouble(LTD.Lag) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                    }
                    else if (LTD.Type.Equals(PjTaskLinkType.pjStartToFinish))
                    {
                        // Start-Finish
                        lm_td_type[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = 2;
                        if (LTD.LagType.Equals(PjFormatUnit.pjElapsedDays) || LTD.LagType.Equals(PjFormatUnit.pjElapsedWeeks) || LTD.LagType.Equals(PjFormatUnit.pjElapsedMonths)
                            || LTD.LagType.Equals(PjFormatUnit.pjElapsedHours) || LTD.LagType.Equals(PjFormatUnit.pjElapsedMinutes))
                        {
                            lm_td_lag_eday[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = true;
                            lm_td_lag[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = Convert.ToDouble(LTD.Lag) / 1440;
                        }
                        else
                            lm_td_lag[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = Convert.ToDouble(LTD.Lag) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                    }
                    else if (LTD.Type.Equals(PjTaskLinkType.pjStartToStart))
                    {
                        // Start-Start
                        lm_td_type[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = 3;
                        if (LTD.LagType.Equals(PjFormatUnit.pjElapsedDays) || LTD.LagType.Equals(PjFormatUnit.pjElapsedWeeks) || LTD.LagType.Equals(PjFormatUnit.pjElapsedMonths)
                            || LTD.LagType.Equals(PjFormatUnit.pjElapsedHours) || LTD.LagType.Equals(PjFormatUnit.pjElapsedMinutes))
                        {
                            lm_td_lag_eday[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = true;
                            lm_td_lag[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = Convert.ToDouble(LTD.Lag) / 1440;
                        }
                        else
                            lm_td_lag[la_trans_UID2t[LTD.From.UniqueID], la_trans_UID2t[LTD.To.UniqueID]] = Convert.ToDouble(LTD.Lag) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                    }
                }

            // establish parent structures
            lva_tsk_outline_level = new int[lv_nrt];
            // lva_tsk_outline_level holds the outline level of each task's parent, which is 0 for
            // top-level tasks; lva_tsk_outline_parent is filled only when that level is above 0.
            lva_tsk_outline_parent = new int[lv_nrt];
            // Member counts must start at 0 because the loop below appends to each list.
            for (lv_counter = 0; lv_counter < lv_nrt; lv_counter++)
                la_tsk_nrm[lv_counter] = 0;
            lv_counter = 0;
            foreach (Task tsk in Application.ActiveProject.Tasks)
            {
                lva_tsk_outline_level[lv_counter] = tsk.OutlineParent.OutlineLevel;
                if (lva_tsk_outline_level[lv_counter] > 0)
                    lva_tsk_outline_parent[lv_counter] = la_trans_UID2t[tsk.OutlineParent.UniqueID];
                lv_counter++;
            }
            lv_counter = 0;
            // finds all members of a task
            foreach (Task tsk in Application.ActiveProject.Tasks)
            {
                // Each task is added to its own member list and then to each ancestor's list,
                // moving up one parent per step for parent level + 1 steps. Example: a task whose
                // parent is at level 2 is listed under itself, its parent and its grandparent. So
                // lm_tsk_members[s, 0..la_tsk_nrm[s] - 1] holds s and every task below it in the
                // outline.
                lv_i = lv_counter;
                lv_j = lva_tsk_outline_level[lv_counter];
                while (lv_j >= 0)
                {
                    lm_tsk_members[lv_i, la_tsk_nrm[lv_i]] = lv_counter;
                    la_tsk_nrm[lv_i]++;
                    lv_i = lva_tsk_outline_parent[lv_i];
                    lv_j--;
                }
                lv_counter++;
            }
            // adjust precedence relations to/from summary tasks
            foreach (Task tsk in Application.ActiveProject.Tasks)
                if (tsk.OutlineParent.OutlineLevel != 0)
                {
                    // For a task nested under a summary, each of its successor links is copied to
                    // every pair (member of this task, member of the successor), so a link on a
                    // summary reaches the tasks inside it at both ends. A pair whose mirror entry
                    // is missing from lma_pre gets a message instead of a predecessor entry.
                    lv_j = la_trans_UID2t[tsk.UniqueID];
                    for (lv_counter = 0; lv_counter < lv_nrt; lv_counter++)
                        if (lma_suc[lv_j, lv_counter])
                        {
                            for (lv_i = 0; lv_i < la_tsk_nrm[lv_j]; lv_i++)
                                for (lv_temp = 0; lv_temp < la_tsk_nrm[lv_counter]; lv_temp++)
                                {
                                    if (lma_pre[lv_counter, lv_j])
                                        lma_pre[lm_tsk_members[lv_counter, lv_temp], lm_tsk_members[lv_j, lv_i]] = true;
                                    else
                                        System.Windows.Forms.MessageBox.Show("Summary Task Precedence Relation Error");
                                    // The new pair takes the type, lag flag and lag of the
                                    // original link, replacing any link that pair already had.
                                    lma_suc[lm_tsk_members[lv_j, lv_i], lm_tsk_members[lv_counter, lv_temp]] = true;
                                    lm_td_type[lm_tsk_members[lv_j, lv_i], lm_tsk_members[lv_counter, lv_temp]] 
                                        = lm_td_type[lv_j, lv_counter];
                                    lm_td_lag_eday[lm_tsk_members[lv_j, lv_i], lm_tsk_members[lv_counter, lv_temp]]
                                        = lm_td_lag_eday[lv_j, lv_counter];
                                    lm_td_lag[lm_tsk_members[lv_j, lv_i], lm_tsk_members[lv_counter, lv_temp]]
                                        = lm_td_lag[lv_j, lv_counter];
                                }
                        }
                }
            // check for remaining precedence relations to/from summary tasks
            foreach (Task tsk in Application.ActiveProject.Tasks)
                if (tsk.Summary.Equals(false) && tsk.OutlineParent.OutlineLevel != 0)
                    for (lv_counter = 0; lv_counter < lv_nrt; lv_counter++)
                    {
                        lv_j = la_trans_UID2t[tsk.OutlineParent.UniqueID];
                        if (lma_pre[lv_j, lv_counter])
                        {
                            lsv_temp = "Summary task precedence relation: '";
                            lsv_temp = lsv_temp + lsa_tsk_name[lv_counter].ToString();
                            lsv_temp = lsv_temp + "' AND '";
                            lsv_temp = lsv_temp + tsk.Name;
                            lsv_temp = lsv_temp + "'";
                        }
                        if (lma_suc[lv_j, lv_counter])
                        {
                            lsv_temp = "Summary task precedence relation: '";
                            lsv_temp = lsv_temp + lsa_tsk_name[lv_counter].ToString();
                            lsv_temp = lsv_temp + "' AND '";
                            lsv_temp = lsv_temp + tsk.Name;
                            lsv_temp = lsv_temp + "'";
                        }
                    }
            // check for incorrect precedence relations b/c of mistakes during previous parsing
            for (lv_counter = 0; lv_counter < lv_nrt; lv_counter++)
                for (lv_i = 0; lv_i < lv_nrt; lv_i++)
                    if (lma_pre[lv_counter, lv_i] && lda_tsk_start[lv_counter] < lda_tsk_start[lv_i] && lda_tsk_finish[lv_counter].Ticks < lda_tsk_finish[lv_i].Ticks)
                    {
                        // Reached when task i is a predecessor of task lv_counter yet lv_counter
                        // both starts and finishes earlier than i, which the message reports as a
                        // precedence error.
                        lsv_temp = "Precedence Relation Error (successor task '";
                        lsv_temp = lsv_temp + lsa_tsk_name[lv_counter];
                        lsv_temp = lsv_temp + "' starts before its predecessor '";
                        lsv_temp = lsv_temp + lsa_tsk_name[lv_i];
                        lsv_temp = lsv_temp + "')";
                        System.Windows.Forms.MessageBox.Show(lsv_temp);
                    }

            // configure active structure
            for (lv_counter = 1; lv_counter < lv_nra - 1; lv_counter++)
            {
                // Real activities take start, finish and duration from their task through
                // la_trans_a2t.
                la_act_start[lv_counter] = la_tsk_start[la_trans_a2t[lv_counter]];
                la_act_end[lv_counter] = lda_tsk_finish[la_trans_a2t[lv_counter]];
                la_act_dur[lv_counter] = la_tsk_dur[la_trans_a2t[lv_counter]];
            }

            // The dummy start sits at the project start and the dummy end at the project finish,
            // both with zero duration.
            la_act_start[0] = Convert.ToDateTime(Application.ActiveProject.Start);
            la_act_end[0] = Convert.ToDateTime(Application.ActiveProject.Start);

            la_act_start[lv_nra - 1] = Convert.ToDateTime(Application.ActiveProject.Finish);
            la_act_end[lv_nra - 1] = Convert.ToDateTime(Application.ActiveProject.Finish);
            
            la_act_dur[0] = 0;
            la_act_dur[lv_nra - 1] = 0;

            lma_fpre = new bool[lv_nra, lv_nra];

            for (lv_counter = 0; lv_counter < lv_nra; lv_counter++)
                for (lv_i = 0; lv_i < lv_nra; lv_i++)
                    lma_fpre[lv_counter, lv_i] = false;

            // Only links between two non-summary tasks are carried over to activities; after the
            // expansion above these include links inherited from summaries.
            for (lv_counter = 0; lv_counter < lv_nrt; lv_counter++)
                for (lv_i = 0; lv_i < lv_nrt; lv_i++)
                    if (lma_suc[lv_counter, lv_i] && lva_tsk_1Parent[lv_counter] == -1 && lva_tsk_1Parent[lv_i] == -1)
                        lma_fpre[la_trans_t2a[lv_counter], la_trans_t2a[lv_i]] = true;

            // Each real activity with no real successor is linked to the dummy end, and each with
            // no real predecessor is linked from the dummy start, giving one source and one sink.
            // Example with lv_nra = 5 and the single link 1 → 2: links 2 → 4, 3 → 4, 0 → 1 and 0 →
            // 3 are added.
            for (lv_counter = 1; lv_counter < lv_nra - 1; lv_counter++)
            {
                lb_flag = false;
                for (lv_i = 1; lv_i < lv_nra - 1; lv_i++)
                {
                    if (lma_fpre[lv_counter, lv_i])
                        lb_flag = true;
                }
                if (!lb_flag)
                    lma_fpre[lv_counter, lv_nra - 1] = true;
                lb_flag = false;
                for (lv_i = 1; lv_i < lv_nra - 1; lv_i++)
                {
                    if (lma_fpre[lv_i, lv_counter])
                        lb_flag = true;
                }
                if (!lb_flag)
                    lma_fpre[0, lv_counter] = true;
                lb_flag = false;
            }
            
            // Successor lists: lm_act_suc_ID[a, k] lists the successors of a in ascending order
            // and la_act_nrs[a] counts them.
            for (lv_counter = 0; lv_counter < lv_nra; lv_counter++)
            {
                la_act_nrs[lv_counter] = 0;
                for (lv_i = 0; lv_i < lv_nra; lv_i++)
                    if (lma_fpre[lv_counter, lv_i])
                    {
                        // lm_act_suc is filled transposed, indexed as [successor, predecessor].
                        lm_act_suc[lv_i, lv_counter] = true;
                        lm_act_suc_ID[lv_counter, la_act_nrs[lv_counter]] = lv_i;
                        la_act_nrs[lv_counter]++;
                    }
            }
            for (lv_counter = 0; lv_counter < lv_nra; lv_counter++)
                la_act_nrp[lv_counter] = 0;
            // Predecessor lists are built the same way: lm_act_pre_ID[b, k] lists the predecessors
            // of b in ascending order, counted in la_act_nrp[b].
            for (lv_counter = 0; lv_counter < lv_nra; lv_counter++)
                for (lv_i = 0; lv_i < lv_nra; lv_i++)
                    if (lma_fpre[lv_counter, lv_i])
                    {
                        lm_act_pre_ID[lv_i, la_act_nrp[lv_i]] = lv_counter;
                        la_act_nrp[lv_i]++;
                    }

            // Resources are indexed in enumeration order and reached by UniqueID through
            // la_trans_UID2rx. MaxUnits and assignment Units use 1 for 100%, so a missing value
            // defaults to 1.
            if (lv_nrrx > 0)
            {
                for (lv_counter = 0; lv_counter < lv_nrt; lv_counter++)
                    for (lv_i = 0; lv_i < lv_nrrx; lv_i++)
                        lm_tsk_rx_req[lv_counter, lv_i] = 0;
                lv_counter = 0;
                foreach (Microsoft.Office.Interop.MSProject.Resource RE in Application.ActiveProject.Resources)
                {
                    la_trans_UID2rx[RE.UniqueID] = lv_counter;
                    if (RE.MaxUnits.GetType() == typeof(double))
                        la_rx_ava[lv_counter] = Convert.ToDouble(RE.MaxUnits);
                    else
                    {
                        lsv_temp = "MaxUnits error: ";
                        lsv_temp = lsv_temp + RE.Name;
                        lsv_temp = lsv_temp + " not initialized. MaxUnits set at 100%";
                        System.Windows.Forms.MessageBox.Show(lsv_temp);
                        la_rx_ava[lv_counter] = 1;
                    }
                    // An assignment's units go to the row of its task and the column of this
                    // resource.
                    foreach (Assignment AS in RE.Assignments)
                        if (AS.Units.GetType() == typeof(double))
                            lm_tsk_rx_req[la_trans_UID2t[AS.TaskUniqueID], la_trans_UID2rx[RE.UniqueID]] = Convert.ToDouble(AS.Units);
                        else
                        {
                            lsv_temp = "Units error: ";
                            lsv_temp = lsv_temp + RE.Name;
                            lsv_temp = lsv_temp + " on ";
                            lsv_temp = lsv_temp + AS.TaskName;
                            lsv_temp = lsv_temp + " not initialized. Units set at 100%";
                            System.Windows.Forms.MessageBox.Show(lsv_temp);
                            lm_tsk_rx_req[la_trans_UID2t[AS.TaskUniqueID], la_trans_UID2rx[RE.UniqueID]] = 1;
                        }
                    lv_counter++;
                }
            }
            else
            {
                // With no resources, one placeholder resource with availability 10 and zero
                // requirements keeps a resource column in the file.
                lv_nrrx = 1;
                la_trans_UID2rx = new int[1];
                la_trans_UID2rx[0] = -1;
                lm_tsk_rx_req = new double[lv_nrt, lv_nrrx];
                la_rx_ava = new double[lv_nrrx];
                for (lv_counter = 0; lv_counter < lv_nrt; lv_counter++)
                {
                    lm_tsk_rx_req[lv_counter, 0] = 0;
                    la_rx_ava[0] = 10;
                }
            }

            if (GC.mv_demo == false)
            {
                // The file is deleted first, and the writer overwrites it, so it always starts
                // empty. The folder must already exist, or the constructor throws.
                if (File.Exists("C:\\RiskTool\\Network.rcp"))
                    File.Delete("C:\\RiskTool\\Network.rcp");
                StreamWriter SW = new StreamWriter("C:\\RiskTool\\Network.rcp", false);
                // Header: activity count including both dummies, then resource count, then each
                // availability rounded up.
                SW.WriteLine(lv_nra);
                SW.WriteLine(lv_nrrx);
                for (lv_counter = 0; lv_counter < lv_nrrx; lv_counter++)
                {
                    SW.Write(Math.Ceiling(la_rx_ava[lv_counter]));
                    SW.Write(' ');
                }
                SW.WriteLine();
                // First block, one line per activity: duration rounded up to whole days, each
                // requirement rounded up (0 for dummies), successor count, then the successors.
                // Example: duration 2.25, requirement 0.5 and successors 2 and 4 give the line "3
                // 1 2 3 5 ".
                for (lv_counter = 0; lv_counter < lv_nra; lv_counter++)
                {
                    SW.Write(Math.Ceiling(la_act_dur[lv_counter]));
                    SW.Write(' ');
                    for (lv_i = 0; lv_i < lv_nrrx; lv_i++)
                    {
                        if (la_trans_a2t[lv_counter] == -1)
                            SW.Write("0");
                        else
                            SW.Write(Math.Ceiling(lm_tsk_rx_req[la_trans_a2t[lv_counter], lv_i]));
                        SW.Write(' ');
                    }
                    SW.Write(la_act_nrs[lv_counter]);
                    SW.Write(' ');
                    for (lv_i = 0; lv_i < la_act_nrs[lv_counter]; lv_i++)
                    {
                        // Adding 1 turns 0-based activity indices into the file's 1-based
                        // numbering, so the dummy start is activity 1 in the file.
                        SW.Write(lm_act_suc_ID[lv_counter, lv_i] + 1);
                        SW.Write(' ');
                    }
                    SW.WriteLine();
                }
                // After a blank line the second block repeats availabilities and requirements
                // unrounded, with the real duration in days last on each line.
                SW.WriteLine();
                for (lv_counter = 0; lv_counter < lv_nrrx; lv_counter++)
                {
                    SW.Write(la_rx_ava[lv_counter]);
                    SW.Write(' ');
                }
                SW.WriteLine();
                for (lv_counter = 0; lv_counter < lv_nra; lv_counter++)
                {
                    for (lv_i = 0; lv_i < lv_nrrx; lv_i++)
                    {
                        if (la_trans_a2t[lv_counter] == -1)
                            SW.Write("0");
                        else
                            SW.Write(lm_tsk_rx_req[la_trans_a2t[lv_counter], lv_i]);
                        SW.Write(' ');
                    }
                    SW.Write(la_act_dur[lv_counter]);
                    SW.WriteLine();
                }
                SW.WriteLine();
                
                // The trailing text lines describe the layout of both numeric blocks inside the
                // file itself.
                SW.WriteLine("FILE STRUCTURE:");
                SW.WriteLine("NUMBER OF ACTIVITIES");
                SW.WriteLine("NUMBER OF RESOURCE TYPES");
                SW.WriteLine("AVAILABILITY OF EACH RESOURCE TYPE");
                SW.WriteLine("FIRST ACTIVITY: ROUNDED DURATION, RESOURCE REQUIREMENTS FOR ALL RESOURCE TYPES, NUMBER OF SUCCESSORS, SUCCESSORS");
                SW.WriteLine("...");
                SW.WriteLine("EMPTY LINE");
                SW.WriteLine("REAL RESOURCE AVAILABILITIES");
                SW.WriteLine("FIRST ACTIVITY: REAL RESOURCE REQUIREMENTS, REAL DURATION (IN DAYS)");
                SW.WriteLine("...");
                SW.Close();
                SW.Dispose();
            }

            // Reaching here means both group checks passed; problems shown in message boxes along
            // the way do not change the result.
            return true;
        }
    }
}
