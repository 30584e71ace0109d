/*
 * Loads the active Microsoft Project schedule into arrays and publishes them through the shared GC
 * fields for later stages. ReadProjectData walks the task collection many times in the same
 * enumeration order, so a task's position (its task index) lines up across passes. id_tsk_uid maps
 * a UniqueID to that index, and tsk_anr/id_tsk_anr map non-summary tasks to activity numbers 1..n,
 * with a dummy start 0 and a dummy end mv_nra-1. From these it builds link matrices, an activity
 * network closed by the dummies, resource requirements and summary-task membership. Outside demo
 * mode it also writes that network to a text file. It reads GC custom-field numbers that must be
 * set beforehand.
 */
using System;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Interop.MSProject;
using Microsoft.Office.Tools;
using System.IO;

namespace RiskTool
{
    public sealed partial class ThisAddIn
    {
        /// <summary>
        /// Returns false only when no activity group is found. By then mv_nrt, mv_nra, mv_max_AG
        /// and mv_nrAG are already updated but no arrays are published. Other data problems only
        /// raise message boxes and reading continues, so it returns true with default zeros in the
        /// affected slots.
        /// </summary>
        private bool ReadProjectData()
        {
			// Initialize variables
			DateTime min_dur = DateTime.MinValue.AddMinutes(1);
			// Every per-task array below is sized by this count and indexed by enumeration
			// position.
			GC.mv_nrt = Application.ActiveProject.Tasks.Count;
			GC.mdv_proj_start = Convert.ToDateTime(Application.ActiveProject.Start);
			GC.mdv_proj_end = Convert.ToDateTime(Application.ActiveProject.Finish);

			DateTime[] tsk_deadline = new DateTime[GC.mv_nrt];
			Boolean[] tsk_did_td = new Boolean[GC.mv_nrt];
			Calendar[] tsk_cal = new Calendar[GC.mv_nrt];
			DateTime[] tsk_start = new DateTime[GC.mv_nrt];
			DateTime[] tsk_end = new DateTime[GC.mv_nrt];
			DateTime[] tsk_cdate = new DateTime[GC.mv_nrt];
			double[] tsk_dur = new double[GC.mv_nrt];
			int[] tsk_ctype = new int[GC.mv_nrt];
			Boolean[] tsk_eday = new Boolean[GC.mv_nrt];
			string[] tsk_name = new string[GC.mv_nrt];
			// Counts tasks whose Deadline comes back as a DateTime.
			GC.mv_nrd = 0;

			int my_tsk = 0;
			foreach (Microsoft.Office.Interop.MSProject.Task tsk in Application.ActiveProject.Tasks)
			{
				tsk_name[my_tsk] = tsk.Name;
				tsk_start[my_tsk] = Convert.ToDateTime(tsk.Start);
				tsk_end[my_tsk] = Convert.ToDateTime(tsk.Finish);
				// A Deadline of any other runtime type is treated as no deadline; tsk_deadline
				// then keeps its default value.
				if (tsk.Deadline.GetType() == typeof(System.DateTime))
				{
					tsk_deadline[my_tsk] = Convert.ToDateTime(tsk.Deadline);
					tsk_did_td[my_tsk] = true;
					GC.mv_nrd++;
				}
				else
				{
					tsk_did_td[my_tsk] = false;
				}
				// Duration of the task in days
				if (tsk.Start.Equals(tsk.Finish))
				{
					// Start equal to Finish gives a zero-duration task measured on the project
					// calendar.
					tsk_cal[my_tsk] = Application.ActiveProject.Calendar;
					tsk_dur[my_tsk] = 0;
					tsk_eday[my_tsk] = false;
				}
				else
				{
					Boolean did_breakout = false;
					// There is no break, so if several base calendars share the GUID the last one
					// wins; did_breakout only records that a match happened.
					foreach (Microsoft.Office.Interop.MSProject.Calendar cal in Application.ActiveProject.BaseCalendars)
					{
						if (cal.Guid.Equals(tsk.CalendarGuid))
						{
							tsk_cal[my_tsk] = cal;
							// DateDifference returns working minutes on the given calendar, so
							// dividing by 60*HoursPerDay gives working days, e.g. 960 minutes at 8
							// hours per day is 2 days.
							tsk_dur[my_tsk] = Convert.ToDouble(Application.DateDifference(tsk.Start, tsk.Finish, cal)) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
							did_breakout = true;
						}
					}
					if (!did_breakout)
					{
						// With no matching calendar, a Finish within one minute of Start plus
						// Duration minutes marks elapsed time. Example: Start Monday 08:00 with
						// Duration 2880 ends Wednesday 08:00, giving 2880/1440 = 2 calendar days
						// and tsk_eday true. Otherwise working days are taken on the project
						// calendar.
						if (Math.Abs((Convert.ToDateTime(tsk.Finish).Ticks - Convert.ToDateTime(tsk.Start).AddMinutes(Convert.ToDouble(tsk.Duration)).Ticks)) <= min_dur.Ticks)
						{
							tsk_cal[my_tsk] = Application.ActiveProject.Calendar;
							tsk_dur[my_tsk] = Convert.ToDouble(tsk.Duration) / 1440;
							tsk_eday[my_tsk] = true;
						}
						else
						{
							tsk_cal[my_tsk] = Application.ActiveProject.Calendar;
							tsk_dur[my_tsk] = Convert.ToDouble(Application.DateDifference(tsk.Start, tsk.Finish, Application.ActiveProject.Calendar)) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
							tsk_eday[my_tsk] = false;
						}
					}
				}
				// Constrain type
				if (tsk.ConstraintType.GetType() == typeof(System.Int16))           
				{
					// Only an Int16 constraint type is stored.
					tsk_ctype[my_tsk] = Convert.ToInt32(tsk.ConstraintType);
				}
				else
				{
					// The array slot is not written here; it keeps the 0 it got at allocation,
					// which is what the message states.
					String message_cdate = "ConstraintType error: ";
					message_cdate += tsk.Name;
					message_cdate += " is not initialized. ConstraintType set at 0.";
					MessageBox.Show(message_cdate);
				}
				// Constrain date
				if (tsk.ConstraintDate.GetType() == typeof(System.DateTime))            
				{
					tsk_cdate[my_tsk] = Convert.ToDateTime(tsk.ConstraintDate);
				}
				else
				{
					// DateTime.MinValue marks "no constraint date".
					tsk_cdate[my_tsk] = DateTime.MinValue;
				}
				my_tsk++;
			}
			// The largest UniqueID sizes id_tsk_uid so it can be indexed directly by UniqueID. For
			// example, IDs 0, 1 and 5 need an array of 6 slots.
			int mx_tsk_uid = 0;
			foreach (Microsoft.Office.Interop.MSProject.Task tsk in Application.ActiveProject.Tasks)
			{
				if (tsk.UniqueID > mx_tsk_uid) { mx_tsk_uid = tsk.UniqueID; }
			}
			int[] id_tsk_uid = new int[mx_tsk_uid + 1];
			double[] tsk_sysdate = new double[GC.mv_nrt];
			double[] tsk_actdate = new double[GC.mv_nrt];
			int[] tsk_anr = new int[GC.mv_nrt];
			// Two extra slots leave room for the dummy start (0) and the dummy end (mv_nra-1)
			// activity numbers.
			int[] id_tsk_anr = new int[GC.mv_nrt + 2];
			int[] tsk_sum_tsk = new int[GC.mv_nrt];
			// Activity numbering starts at 1 because 0 is reserved for the dummy start.
			int tsk_anr_nr = 1;
			// Index of the task in the task list
			int tsk_anr_in = 0;
			// Go over all tasks.
			foreach (Microsoft.Office.Interop.MSProject.Task tsk in Application.ActiveProject.Tasks)
			{
				// Index in id_tsk_uid = original index in Microsoft Project.
				id_tsk_uid[tsk.UniqueID] = tsk_anr_in;
				if (tsk.Start.GetType() == typeof(System.DateTime))
				{
					tsk_sysdate[tsk_anr_in] = System.Convert.ToDateTime(tsk.Start).Ticks;
				}
				else
				{
					// Start date not initialized
					String message_start = "Start error: ";
					message_start += tsk.Name;
					message_start += " is not initialized. Start set at 0";
					MessageBox.Show(message_start);
					tsk_sysdate[tsk_anr_in] = 0;
				}
				tsk_actdate[tsk_anr_in] = tsk_sysdate[tsk_anr_in];
				// If task is summary task
				if (tsk.Summary.Equals(true))
				{
					// tsk_sum_tsk is 0 for summary tasks and -1 for real activities; later tests
					// for -1 therefore mean "not a summary".
					tsk_sum_tsk[tsk_anr_in] = 0;
					tsk_anr[tsk_anr_in] = -1;
				}
				else
				{
					tsk_sum_tsk[tsk_anr_in] = -1;
					tsk_anr[tsk_anr_in] = tsk_anr_nr;
					id_tsk_anr[tsk_anr_nr] = tsk_anr_in;
					tsk_anr_nr++;
				}
				tsk_anr_in++;
			}
			// tsk_anr_nr ends at (non-summary count)+1, so mv_nra = n+2. For example, 5 tasks with
			// 2 summaries give mv_nra 5, real activities 1..3 and the dummy end 4.
			GC.mv_nra = tsk_anr_nr + 1;
			// The dummy activities have no task behind them, which -1 records.
			id_tsk_anr[0] = -1; id_tsk_anr[GC.mv_nra - 1] = -1;
			double[] tsk_pen_fixed = new double[GC.mv_nrt];
			double[] tsk_pen_var = new double[GC.mv_nrt];
			double[] tsk_ac_ADDC = new double[GC.mv_nrt];
			double[] tsk_ac_IDDC = new double[GC.mv_nrt];
			double[] tsk_ac_RC = new double[GC.mv_nrt];
			double[] tsk_buffer = new double[GC.mv_nrt];
			double[] tsk_addedbuffer = new double[GC.mv_nrt];
			GC.mv_max_AG = 0;
			int lv_AG_nr;
			double lv_field_value;
			
			foreach (Microsoft.Office.Interop.MSProject.Task tsk in Application.ActiveProject.Tasks)
			{
				// A missing field is reported once per task, and the loop carries on.
				if (GC.mv_custnrfield_AG < 1)
				{
					MessageBox.Show("Error: Activity Group Custom Field Not Defined");
				}
				else
				{
					lv_AG_nr = Convert.ToInt32(GetNumberField(tsk, GC.mv_custnrfield_AG));
					if (lv_AG_nr > GC.mv_max_AG)
					{
						GC.mv_max_AG = lv_AG_nr;
					}
				}
				// In demo mode, or with no field configured, the cost is 0. A negative field value
				// is reported and the slot stays at its default 0; the four cost fields below
				// follow the same pattern.
				if (GC.mv_custcostfield_FP < 1 || GC.mv_demo)
				{
					tsk_pen_fixed[id_tsk_uid[tsk.UniqueID]] = 0;
				}
				else
				{
					lv_field_value = Convert.ToDouble(GetCostField(tsk, GC.mv_custcostfield_FP));
					if (lv_field_value >= 0)
					{
						tsk_pen_fixed[id_tsk_uid[tsk.UniqueID]] = lv_field_value;
					}
					else
					{
						MessageBox.Show("Error in Fixed Penalty Cost Field");
					}
				}
				if (GC.mv_custcostfield_VP < 1 || GC.mv_demo)
				{
					tsk_pen_var[id_tsk_uid[tsk.UniqueID]] = 0;
				}
				else
				{
					lv_field_value = Convert.ToDouble(GetCostField(tsk, GC.mv_custcostfield_VP));
					if (lv_field_value >= 0)
					{
						tsk_pen_var[id_tsk_uid[tsk.UniqueID]] = lv_field_value;
					}
					else
					{
						MessageBox.Show("Error in Variable Penalty Cost Field");
					}
				}
				if (GC.mv_custcostfield_ADDC < 1 || GC.mv_demo)
				{
					tsk_ac_ADDC[id_tsk_uid[tsk.UniqueID]] = 0;
				}
				else
				{
					lv_field_value = Convert.ToDouble(GetCostField(tsk, GC.mv_custcostfield_ADDC));
					if (lv_field_value >= 0)
					{
						tsk_ac_ADDC[id_tsk_uid[tsk.UniqueID]] = lv_field_value;
					}
					else
					{
						MessageBox.Show("Error in Variable Penalty Cost Field");
					}
				}
				if (GC.mv_custcostfield_IDDC < 1 || GC.mv_demo)
				{
					tsk_ac_IDDC[id_tsk_uid[tsk.UniqueID]] = 0;
				}
				else
				{
					lv_field_value = Convert.ToDouble(GetCostField(tsk, GC.mv_custcostfield_IDDC));
					if (lv_field_value >= 0)
					{
						tsk_ac_IDDC[id_tsk_uid[tsk.UniqueID]] = lv_field_value;
					}
					else
					{
						MessageBox.Show("Error in Variable Penalty Cost Field");
					}
				}
				if (GC.mv_custcostfield_RC < 1 || GC.mv_demo)
				{
					tsk_ac_RC[id_tsk_uid[tsk.UniqueID]] = 0;
				}
				else
				{
					lv_field_value = Convert.ToDouble(GetCostField(tsk, GC.mv_custcostfield_RC));
					if (lv_field_value >= 0)
					{
						// A zero rescheduling cost is accepted on any task; a nonzero one on a
						// summary task is reported and left at 0.
						if (lv_field_value == 0)
						{
							tsk_ac_RC[id_tsk_uid[tsk.UniqueID]] = 0;
						}
						else
						{
							if (tsk.Summary.Equals(true))
							{
								MessageBox.Show("Error: Rescheduling Cost Assigned to Summary Task");
							}
							else
							{
								tsk_ac_RC[id_tsk_uid[tsk.UniqueID]] = lv_field_value;
							}
						}
					}
					else
					{
						MessageBox.Show("Error in Variable Rescheduling Cost Field");
					}
				}
				if (GC.mv_custdurationfield_EXTRA_BUFFER < 1)
				{
					MessageBox.Show("Error: Buffer Custom Field Not Defined");
				}
				else
				{
					// The duration field is read in minutes and converted to working days, e.g.
					// 960 at 8 hours per day gives 2. Only real activities (tsk_anr > -1) keep the
					// value, and a positive value on a summary task triggers a warning.
					lv_field_value = Convert.ToDouble(GetDurationField(tsk, GC.mv_custdurationfield_EXTRA_BUFFER));
					if (lv_field_value >= 0)
					{
						lv_field_value = lv_field_value / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));	// Converts to days
						if (tsk_anr[(id_tsk_uid[tsk.UniqueID])] > -1)
						{
							tsk_buffer[id_tsk_uid[tsk.UniqueID]] = lv_field_value;
						}
						else
						{
							if (lv_field_value > 0)
							{
								MessageBox.Show("Warning: buffer assigned to summary task. Buffer ignored.");
							}
						}
					}
					else
					{
						MessageBox.Show("Error in Buffer duration Field");
					}
				}
				if (GC.mv_custdurationfield_CURRENT_BUFFER < 1)
				{
					MessageBox.Show("Error: Buffer Custom Field Not Defined");
				}
				else
				{
					// Same conversion and summary-task rule as the extra buffer, stored in
					// tsk_addedbuffer.
					lv_field_value = Convert.ToDouble(GetDurationField(tsk, GC.mv_custdurationfield_CURRENT_BUFFER));
					if (lv_field_value >= 0)
					{
						lv_field_value = lv_field_value / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));	// Converts to days
						if (tsk_anr[id_tsk_uid[tsk.UniqueID]] > -1)
						{
							tsk_addedbuffer[id_tsk_uid[tsk.UniqueID]] = lv_field_value;
						}
						else
						{
							if (lv_field_value > 0)
							{
								MessageBox.Show("Warning: added buffer assigned to summary task. Buffer ignored.");
							}
						}
					}
					else
					{
						MessageBox.Show("Error in Added Buffer duration Field");
					}
				}
			}
			// Find the total number of Activity Groups.
			GC.mv_max_AG++;
			// Initialize each Activity Group to -1.
			int[] act_AG = new int[GC.mv_nra];
			// AG_maxCost maps a group number to a compact group id, with -1 where no real activity
			// uses that group; id_AG_AG is the reverse map. act_AG maps an activity number to its
			// group number.
			int[] AG_maxCost = new int[GC.mv_max_AG];
			int[] id_AG_AG = new int[GC.mv_nra];
			
			for (int i = 0; i < GC.mv_max_AG; i++)
				AG_maxCost[i] = -1;
			GC.mv_nrAG = 0;
			// Current Activity Group
			int current_AG;
			// Index in id_tsk_uid
			int id_tsk = 0;
			// countAG starts at 1 and rises only for non-summary tasks in the same order as
			// tsk_anr, so act_AG[k] belongs to activity k. The dummies hold -1.
			int countAG = 1; act_AG[0] = -1; act_AG[GC.mv_nra - 1] = -1;
			Boolean doesNotExist;
			foreach (Microsoft.Office.Interop.MSProject.Task tsk in Application.ActiveProject.Tasks)
			{
				if (tsk_sum_tsk[id_tsk] == -1)
				{
					current_AG = Convert.ToInt32(GetNumberField(tsk, GC.mv_custnrfield_AG));
					act_AG[countAG] = current_AG;
					// See if current_AG has been found before
					doesNotExist = true;
					// A group counts as new only if no earlier activity had it. For example,
					// groups 3, 1, 3 give AG_maxCost[3]=0, AG_maxCost[1]=1, id_AG_AG={3,1} and
					// mv_nrAG=2.
					for (int i = 0; i < countAG; i++)
					{
						if (current_AG == act_AG[i])
						{
							doesNotExist = false;
						}
					}
					if (doesNotExist)
					{
						AG_maxCost[current_AG] = GC.mv_nrAG;
						id_AG_AG[GC.mv_nrAG] = current_AG;
						GC.mv_nrAG++;								// counts the AG's
					}
					countAG++;
				}
				id_tsk++;
			}
			// Without any group the later stages have nothing to work on, so nothing is published.
			if (GC.mv_nrAG == 0)
			{
				MessageBox.Show("No activity groups have been identified");
				return false;
			}
			// Sorting the start times of tasks

			tsk_sysdate = new double[GC.mv_nrt];
			// In this pass id_tsk_uid[tsk.UniqueID] equals id_tsk, because enumeration order is
			// the same as in the mapping pass.
			tsk_actdate = new double[GC.mv_nrt];

			id_tsk = 0;
			foreach (Microsoft.Office.Interop.MSProject.Task tsk in Application.ActiveProject.Tasks)
			{
				tsk_sysdate[id_tsk] = Convert.ToDateTime(tsk_start[(id_tsk_uid[tsk.UniqueID])]).Ticks;
				tsk_actdate[id_tsk] = tsk_sysdate[id_tsk];
				id_tsk++;
			}
			Boolean[] alrdy_found = new Boolean[GC.mv_nrt];
			for (int i = 0; i < GC.mv_nrt; i++)
			{
				alrdy_found[i] = false;
			}
			// Sort de x.
			tsk_actdate = QuickSortDouble(tsk_actdate, GC.mv_nrt);
			// sort_tsk[ii] becomes the rank of task ii by start time. id_act[k] becomes the
			// 1-based position of activity k among real activities in start order.
			int[] sort_tsk = new int[GC.mv_nrt];
			int[] id_act = new int[GC.mv_nra];
			int ij = 1;
			int found_at = 0;
			for (int i = 0; i < GC.mv_nrt; i++)
			{
				found_at = 0;
				// Find index of x_id[i].
				int ii = 0;
				// Each sorted value is matched to the first still-unmatched task with equal ticks,
				// so ties get distinct ranks. This needs the sorted array to be a permutation of
				// tsk_sysdate so that a match always exists.
				while (found_at == 0)
				{
					if (alrdy_found[ii] == false)
					{
						if (tsk_actdate[i] == tsk_sysdate[ii])
						{
							sort_tsk[ii] = i;
							alrdy_found[ii] = true;
							found_at = 1;
							if (tsk_sum_tsk[ii] == -1)
							{
								id_act[tsk_anr[ii]] = ij;
								ij++;
							}
						}
					}
					ii++;
				}
			}

			// Dummy start
			id_act[0] = 0;
			// Dummy end
			id_act[GC.mv_nra - 1] = GC.mv_nra - 1;
			// Matrices are indexed by task index: m_ss[from,to] marks a successor and
			// m_pp[to,from] a predecessor. md_tsk_rel_type stays -1 where there is no link.
			bool[,] m_pp = new bool[GC.mv_nrt, GC.mv_nrt];
			bool[,] m_ss = new bool[GC.mv_nrt, GC.mv_nrt];
			bool[,] md_tsk_rel_eday = new bool[GC.mv_nrt, GC.mv_nrt];
			int[,] md_tsk_rel_type = new int[GC.mv_nrt, GC.mv_nrt];
			double[,] md_tsk_rel_lag = new double[GC.mv_nrt, GC.mv_nrt];
			for (int i = 0; i < GC.mv_nrt; i++)
			{
				for (int j = 0; j < GC.mv_nrt; j++)
				{
					m_pp[i, j] = false;
					m_ss[i, j] = false;
					md_tsk_rel_type[i, j] = -1;
					md_tsk_rel_eday[i, j] = false;
				}
			}
			foreach (Microsoft.Office.Interop.MSProject.Task tsk in Application.ActiveProject.Tasks)
			{
				// The writes are idempotent, so a link reached from either of its tasks yields the
				// same entries.
				foreach (Microsoft.Office.Interop.MSProject.TaskDependency td in tsk.TaskDependencies)
				{
					m_ss[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = true;
					m_pp[(id_tsk_uid[td.To.UniqueID]), (id_tsk_uid[td.From.UniqueID])] = true;
					if (td.Type.Equals(PjTaskLinkType.pjFinishToFinish))
					{
						// The link type is coded as 0 for finish-to-finish, 1 for finish-to-start,
						// 2 for start-to-finish and 3 for start-to-start. Lags are stored in days,
						// as elapsed days when the lag unit is elapsed, or as working days
						// otherwise. For example, 2880 elapsed minutes gives 2 days, and 960
						// working minutes at 8 hours per day also gives 2.
						md_tsk_rel_type[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = 0;
						// MS Project measures lags in minutes. Convert to elapsed days or workdays:
						if (td.LagType.Equals(PjFormatUnit.pjElapsedDay) || td.LagType.Equals(PjFormatUnit.pjElapsedWeek) || td.LagType.Equals(PjFormatUnit.pjElapsedMonthUnit) || td.LagType.Equals(PjFormatUnit.pjElapsedHour) || td.LagType.Equals(PjFormatUnit.pjElapsedMinute))
						{
							md_tsk_rel_eday[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = true;
							md_tsk_rel_lag[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = Convert.ToDouble(td.Lag) / 1440;
						}
						else
						{
							md_tsk_rel_lag[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = Convert.ToDouble(td.Lag) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
						}
					}
					else if (td.Type.Equals(PjTaskLinkType.pjFinishToStart))
					{
						md_tsk_rel_type[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = 1;
						if (td.LagType.Equals(PjFormatUnit.pjElapsedDay) || td.LagType.Equals(PjFormatUnit.pjElapsedWeek) || td.LagType.Equals(PjFormatUnit.pjElapsedMonthUnit) || td.LagType.Equals(PjFormatUnit.pjElapsedHour) || td.LagType.Equals(PjFormatUnit.pjElapsedMinute))
						{
							md_tsk_rel_eday[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = true;
							md_tsk_rel_lag[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = Convert.ToDouble(td.Lag) / 1440;
						}
						else
						{
							md_tsk_rel_lag[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = Convert.ToDouble(td.Lag) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
						}
					}
					else if (td.Type.Equals(PjTaskLinkType.pjStartToFinish))
					{
						md_tsk_rel_type[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = 2;
						if (td.LagType.Equals(PjFormatUnit.pjElapsedDay) || td.LagType.Equals(PjFormatUnit.pjElapsedWeek) || td.LagType.Equals(PjFormatUnit.pjElapsedMonthUnit) || td.LagType.Equals(PjFormatUnit.pjElapsedHour) || td.LagType.Equals(PjFormatUnit.pjElapsedMinute))
						{
							md_tsk_rel_eday[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = true;
							md_tsk_rel_lag[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = Convert.ToDouble(td.Lag) / 1440;
						}
						else
						{
							md_tsk_rel_lag[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = Convert.ToDouble(td.Lag) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
						}
					}
					else if (td.Type.Equals(PjTaskLinkType.pjStartToStart))
					{
						md_tsk_rel_type[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = 3;
						if (td.LagType.Equals(PjFormatUnit.pjElapsedDay) || td.LagType.Equals(PjFormatUnit.pjElapsedWeek) || td.LagType.Equals(PjFormatUnit.pjElapsedMonthUnit) || td.LagType.Equals(PjFormatUnit.pjElapsedHour) || td.LagType.Equals(PjFormatUnit.pjElapsedMinute))
						{
							md_tsk_rel_eday[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = true;
							md_tsk_rel_lag[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = Convert.ToDouble(td.Lag) / 1440;
						}
						else
						{
							md_tsk_rel_lag[(id_tsk_uid[td.From.UniqueID]), (id_tsk_uid[td.To.UniqueID])] = Convert.ToDouble(td.Lag) / (60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
						}
					}
				}
			}
			// Some validity checks in the data.
			foreach (Microsoft.Office.Interop.MSProject.Task tsk in Application.ActiveProject.Tasks)
			{
				//If the current task is a sub-task of a parent summary task
				if (tsk.Summary.Equals(false))
				{
					// This applies to a real task whose outline parent is not the project root.
					// Every link touching that parent summary is reported, once per such child,
					// naming the linked task and the child.
					if (tsk.OutlineParent.OutlineLevel != 0)
					{
						//For all other tasks
						for (int i = 0; i < GC.mv_nrt; i++)
						{
							if (m_pp[id_tsk_uid[tsk.OutlineParent.UniqueID], i])
							{
								String message = "Summary task precedence relation: '";
								message += tsk_name[i].ToString();
								message += "' AND '";
								message += tsk.Name.ToString();
								message += "'";
								MessageBox.Show(message);
							}
							if (m_ss[id_tsk_uid[tsk.OutlineParent.UniqueID], i])
							{
								String message = "Summary task precedence relation: '";
								message += tsk_name[i].ToString();
								message += "' AND '";
								message += tsk.Name.ToString();
								message += "'";
								MessageBox.Show(message);
							}
						}
					}
				}
			}
			// Check on start_to_start
			for (int i = 0; i < GC.mv_nrt; i++)
			{
				for (int j = 0; j < GC.mv_nrt; j++)
				{
					// m_pp[i,j] means j precedes i. The warning fires, whatever the link type,
					// when successor i both starts and ends earlier than predecessor j.
					if (m_pp[i, j])
					{
						if (tsk_sysdate[i] < tsk_sysdate[j])
						{
							if (tsk_end[i].Ticks < tsk_end[j].Ticks)
							{
								String message = "Precedence Relation Error (successor task '";
								message += tsk_name[i];
								message += "' starts before its predecessor '";
								message += tsk_name[j];
								message += "')";
								MessageBox.Show(message);
							}
						}
					}
				}
			}
			// Uitgangspunt de parameters.
			DateTime[] as_pass = new DateTime[GC.mv_nra];
			DateTime[] as_fin = new DateTime[GC.mv_nra];
			double[] act_dur = new double[GC.mv_nra];
			// Dates and durations are copied into activity order. The dummies take the project
			// start and finish and zero duration.
			for (int i = 1; i < GC.mv_nra - 1; i++)
			{
				as_pass[i] = tsk_start[id_tsk_anr[i]];
				as_fin[i] = tsk_end[id_tsk_anr[i]];
				act_dur[i] = tsk_dur[id_tsk_anr[i]];
			}
			as_pass[0] = Convert.ToDateTime(Application.ActiveProject.Start);
			as_fin[0] = Convert.ToDateTime(Application.ActiveProject.Start);
			as_pass[GC.mv_nra - 1] = Convert.ToDateTime(Application.ActiveProject.Finish);
			as_fin[GC.mv_nra - 1] = Convert.ToDateTime(Application.ActiveProject.Finish);
			act_dur[0] = 0;
			act_dur[GC.mv_nra - 1] = 0;
			// Ask the successors.
			Boolean[,] m_act_suc = new bool[GC.mv_nra, GC.mv_nra];
			for (int i = 0; i < GC.mv_nra; i++)
			{
				for (int j = 0; j < GC.mv_nra; j++)
				{
					m_act_suc[i, j] = false;
				}
			}
			// Only links between two real tasks enter the activity network, translated to activity
			// numbers.
			for (int i = 0; i < GC.mv_nrt; i++)
			{
				for (int j = 0; j < GC.mv_nrt; j++)
				{
					if (m_ss[i, j])
					{
						if (tsk_sum_tsk[i] == -1)
						{
							if (tsk_sum_tsk[j] == -1)
							{
								m_act_suc[(tsk_anr[i]), (tsk_anr[j])] = true;
							}
						}
					}
				}
			}
			// backward pass na-ondervanging.
			for (int i = 1; i < GC.mv_nra - 1; i++)
			{
				Boolean found = false;
				int j = 1;
				while (j < GC.mv_nra - 1)
				{
					if (m_act_suc[i, j])
					{
						found = true;
					}
					j++;
				}
				if (!found)
				{
					m_act_suc[i, GC.mv_nra - 1] = true;
				}
				found = false;
				j = 1;
				while (j < GC.mv_nra - 1)
				{
					if (m_act_suc[j, i])
					{
						found = true;
					}
					j++;
				}
				if (!found)
				{
					m_act_suc[0, i] = true;
				}
				found = false;
			}
			
			// Go by the contents: m_act_pre[j,i] is true when i precedes j. n_act_pre[i] counts
			// the successors of i, which are listed in m_act_suc_ID[i,0..n-1].
			Boolean[,] m_act_pre = new bool[GC.mv_nra, GC.mv_nra];
			int[,] m_act_suc_ID = new int[GC.mv_nra, GC.mv_nra];
			int[] n_act_pre = new int[GC.mv_nra];
			for (int i = 0; i < GC.mv_nra; i++)
			{
				n_act_pre[i] = 0;
				for (int j = 0; j < GC.mv_nra; j++)
				{
					if (m_act_suc[i, j])
					{
						m_act_pre[j, i] = true;
						m_act_suc_ID[i, n_act_pre[i]] = j;
						n_act_pre[i]++;
					}
				}
			}
			int[] n_act_suc = new int[GC.mv_nra];
			for (int i = 0; i < GC.mv_nra; i++)
			{
				n_act_suc[i] = 0;
			}
			// m_act_pre_ID[j,k] lists the predecessors of j, and n_act_suc[j] counts them.
			int[,] m_act_pre_ID = new int[GC.mv_nra, GC.mv_nra];
			// For i is a successor of j, stores the name of i at actvity j.
			// m_act_pre_ID[j, n_act_suc[j]] = i.
			for (int i = 0; i < GC.mv_nra; i++)
			{
				for (int j = 0; j < GC.mv_nra; j++)
				{
					if (m_act_suc[i, j])
					{
						m_act_pre_ID[j, n_act_suc[j]] = i;
						n_act_suc[j]++;
					}
				}
			}
			// How many resources there are.
			GC.mv_nrrx = Application.ActiveProject.Resources.Count;
			double[,] m_tsk_rx_req;
			double[] rx_ava;
			int[] id_rx_uid;
			// Requirements and availabilities are indexed by task index and by the resource's
			// position in the Resources collection.
			if (GC.mv_nrrx > 0)
			{
				m_tsk_rx_req = new double[GC.mv_nrt, GC.mv_nrrx];
				rx_ava = new double[GC.mv_nrrx];
				for (int i = 0; i < GC.mv_nrt; i++)
				{
					for (int j = 0; j < GC.mv_nrrx; j++)
					{
						m_tsk_rx_req[i, j] = 0;
					}
				}
				// Find the maximum UID of a resource.
				int mx_rx_uid = 0;
				foreach (Microsoft.Office.Interop.MSProject.Resource rx in Application.ActiveProject.Resources)
				{
					if (mx_rx_uid < rx.UniqueID)
					{
						mx_rx_uid = rx.UniqueID;
					}
				}
				// id_rx_uid maps a resource UniqueID to its position, sized by the largest
				// UniqueID like id_tsk_uid.
				id_rx_uid = new int[mx_rx_uid + 1];
				int id_rx = 0;
				foreach (Microsoft.Office.Interop.MSProject.Resource rx in Application.ActiveProject.Resources)
				{
					id_rx_uid[rx.UniqueID] = id_rx;
					// MaxUnits is kept as a fraction, with 1 standing for the 100% named in the
					// fallback message.
					if (rx.MaxUnits.GetType() == typeof(System.Double))
					{
						rx_ava[id_rx] = System.Convert.ToDouble(rx.MaxUnits);
					}
					else
					{
						String message = "MaxUnits error: ";
						message += rx.Name;
						message += " not initialized. MaxUnits set at 100%";
						MessageBox.Show(message);
						rx_ava[id_rx] = 1;
					}
					foreach (Microsoft.Office.Interop.MSProject.Assignment Assgnmnt in rx.Assignments)
					{
						if (Assgnmnt.Units.GetType() == typeof(System.Double))
						{
							// A task with no assignment for this resource keeps a requirement of
							// 0.
							m_tsk_rx_req[(id_tsk_uid[Assgnmnt.TaskUniqueID]), id_rx_uid[rx.UniqueID]] = System.Convert.ToDouble(Assgnmnt.Units);
						}
						else
						{
							String message = "Units error: ";
							message += rx.Name;
							message += " on ";
							message += Assgnmnt.TaskName;
							message += " not initialized. Units set at 100%";
							MessageBox.Show(message);
							m_tsk_rx_req[(id_tsk_uid[Assgnmnt.TaskUniqueID]), id_rx_uid[rx.UniqueID]] = 1;
						}
					}
					id_rx++;
				}
				GC.mm_tsk_rx_req = m_tsk_rx_req;
				GC.ma_rx_ava = rx_ava;
				GC.ma_trans_UID2rx = id_rx_uid;
			}
			else
			{
				// With no resources, one placeholder resource is created with zero requirement for
				// every task and availability 10, so the file layout and GC arrays keep a resource
				// dimension.
				GC.mv_nrrx = 1;
				id_rx_uid = new int[1];
				id_rx_uid[0] = -1;
				m_tsk_rx_req = new double[GC.mv_nrt, GC.mv_nrrx];
				rx_ava = new double[GC.mv_nrrx];
				for (int i = 0; i < GC.mv_nrt; i++)
				{
					m_tsk_rx_req[i, 0] = 0;
					rx_ava[0] = 10;
				}
				GC.mm_tsk_rx_req = m_tsk_rx_req;
				GC.ma_rx_ava = rx_ava;
				GC.ma_trans_UID2rx = id_rx_uid;
			
			}
			// Store the summuary tasks.
			int[,] m_tsk_cld = new int[GC.mv_nrt, GC.mv_nrt];
			// m_tsk_cld[t,*] lists task t itself and every task below it in the outline;
			// n_tsk_cld[t] is the count.
			int[] n_tsk_cld = new int[GC.mv_nrt];

			
			int[] o_tsk_out_lev = new int[GC.mv_nrt];
			int[] o_tsk_par_uid = new int[GC.mv_nrt];
			
			for (int i = 0; i < GC.mv_nrt; i++)
			{
				n_tsk_cld[i] = 0;
			}
			id_tsk = 0;
			foreach (Microsoft.Office.Interop.MSProject.Task tsk in Application.ActiveProject.Tasks)
			{
				// This holds the parent's outline level. o_tsk_par_uid holds the parent's task
				// index, despite its name, and is set only when that parent is not the root.
				o_tsk_out_lev[id_tsk] = tsk.OutlineParent.OutlineLevel;
				if (o_tsk_out_lev[id_tsk] > 0)
				{
					o_tsk_par_uid[id_tsk] = (id_tsk_uid[tsk.OutlineParent.UniqueID]);
				}
				id_tsk++;
			}
			// Fill the matrix.
			id_tsk = 0;
			foreach (Microsoft.Office.Interop.MSProject.Task tsk in Application.ActiveProject.Tasks)
			{
				// Each task is added to its own list and then to each ancestor's list, with
				// level_temp+1 steps in all. Example: a task whose parent sits at level 1 is added
				// to itself, then to that parent.
				int lv_ancestor = id_tsk;
				int level_temp = o_tsk_out_lev[id_tsk];
				int i;
				for (i = level_temp; i >= 0; i--)
				{
					m_tsk_cld[lv_ancestor, n_tsk_cld[lv_ancestor]] = id_tsk;
					n_tsk_cld[lv_ancestor]++;
					lv_ancestor = o_tsk_par_uid[lv_ancestor];
				}
				id_tsk++;
			}
			GC.mm_tsk_members = m_tsk_cld;
			GC.ma_tsk_nrm = n_tsk_cld;

			//creating rcp-file
			if (!GC.mv_demo)
			{
				// The file is deleted, and the writer overwrites it, so each run starts a fresh
				// file.
				if (File.Exists(@"C:\RiskTool\Network.rcp"))
				{
					File.Delete(@"C:\RiskTool\Network.rcp");
				}
				StreamWriter sw = new StreamWriter(@"C:\RiskTool\Network.rcp", false);
				sw.WriteLine(GC.mv_nra);
				sw.WriteLine(GC.mv_nrrx);

				for (int i = 0; i < GC.mv_nrrx; i++)
				{
					sw.Write(Math.Ceiling(rx_ava[i]));
					sw.Write(' ');
				}
				sw.WriteLine();
				for (int i = 0; i < GC.mv_nra; i++)
				{
					sw.Write(Math.Ceiling(act_dur[i]));
					sw.Write(' ');
					for (int m = 0; m < GC.mv_nrrx; m++)
					{
						// The dummies have no task, so their requirements are written as 0.
						if (id_tsk_anr[i] == -1) { sw.Write("0"); }
						else sw.Write(Math.Ceiling(m_tsk_rx_req[id_tsk_anr[i], m]));
						sw.Write(' ');
					}
					// This is the successor count, followed by the successors.
					sw.Write(n_act_pre[i]);
					sw.Write(' ');
					for (int j = 0; j < n_act_pre[i]; j++)
					{
						// Successor numbers are written 1-based, so the dummy start is 1 and the
						// dummy end is mv_nra.
						sw.Write(m_act_suc_ID[i, j] + 1);
						sw.Write(' ');
					}
					sw.WriteLine();
				}

				sw.WriteLine();
				for (int i = 0; i < GC.mv_nrrx; i++)
				{
					sw.Write(rx_ava[i]);
					sw.Write(' ');
				}
				sw.WriteLine();
				for (int i = 0; i < GC.mv_nra; i++)
				{
					for (int m = 0; m < GC.mv_nrrx; m++)
					{
						if (id_tsk_anr[i] == -1) { sw.Write("0"); }
						else sw.Write(m_tsk_rx_req[id_tsk_anr[i], m]);
						sw.Write(' ');
					}
					sw.Write(act_dur[i]);
					sw.WriteLine();
				}
				sw.WriteLine();
				sw.WriteLine("FILE STRUCTURE:");
				sw.WriteLine("NUMBER OF ACTIVITIES");
				sw.WriteLine("NUMBER OF RESOURCE TYPES");
				sw.WriteLine("AVAILABILITY OF EACH RESOURCE TYPE");
				sw.WriteLine("FIRST ACTIVITY: ROUNDED DURATION, RESOURCE REQUIREMENTS FOR ALL RESOURCE TYPES, NUMBER OF SUCCESSORS, SUCCESSORS");
				sw.WriteLine("...");
				sw.WriteLine("EMPTY LINE");
				sw.WriteLine("REAL RESOURCE AVAILABILITIES");
				sw.WriteLine("FIRST ACTIVITY: REAL RESOURCE REQUIREMENTS, REAL DURATION (IN DAYS)");
				sw.WriteLine("...");

				sw.Close();
			}
			// Publishing order does not matter; note that mm_act_suc receives the
			// predecessor-oriented m_act_pre, ma_act_nrs the successor counts and ma_act_nrp the
			// predecessor counts.
			GC.mca_tsk_cld = tsk_cal;
			GC.ma_trans_a2t = id_tsk_anr;
			GC.ma_trans_t2a = tsk_anr;
			GC.ma_trans_UID2t = id_tsk_uid; 
			GC.ma_trans_a2AG = act_AG;
			GC.ma_trans_AG2AGID = AG_maxCost;
			GC.ma_trans_AGID2AG = id_AG_AG;
			GC.mm_act_suc = m_act_pre;
			GC.mm_act_pre_ID = m_act_pre_ID;
			GC.mm_act_suc_ID = m_act_suc_ID;
			GC.ma_act_start = as_pass;
			GC.ma_act_end = as_fin;
			GC.ma_act_dur = act_dur;
			GC.ma_act_nrs = n_act_pre;
			GC.ma_act_nrp = n_act_suc;
			GC.msa_tsk_name = tsk_name;
			GC.ma_tsk_cType = tsk_ctype;
			GC.ma_tsk_cDate = tsk_cdate;
			GC.mm_td_lag = md_tsk_rel_lag;
			GC.mm_td_lag_eday = md_tsk_rel_eday;
			GC.mm_td_type = md_tsk_rel_type;
			GC.ma_tsk_extra_buffer = tsk_buffer;
			// ma_tsk_deadline holds only the has-deadline flags; the dates go to mda_tsk_deadline.
			GC.ma_tsk_deadline = tsk_did_td;
			GC.ma_tsk_eday = tsk_eday;
			GC.ma_tsk_fixpen = tsk_pen_fixed;
			GC.ma_tsk_IDDC = tsk_ac_IDDC;
			GC.ma_tsk_varpen = tsk_pen_var;
			GC.ma_tsk_ADDC = tsk_ac_ADDC;
			GC.ma_tsk_RC = tsk_ac_RC;
			GC.mda_tsk_deadline = tsk_deadline;
			GC.ma_tsk_start = tsk_start;
			GC.ma_tsk_dur = tsk_dur;
			GC.ma_tsk_current_buffer = tsk_addedbuffer;

			return true;
		}
    }
}
