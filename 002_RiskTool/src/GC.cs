using System;
using System.Collections.Generic;
using System.Linq;

namespace RiskTool
{
    /// <summary>
    /// Process-wide store shared by every part of the analysis. All members are static and have no
    /// initialiser, so each array stays null and each number, flag and date keeps its type default
    /// until some caller assigns it. Nothing here locks, so readers and writers on different
    /// threads see each other's changes without ordering. Inside namespace RiskTool, the simple
    /// name GC binds to this class rather than System.GC, so garbage-collector calls in this
    /// namespace must write System.GC in full.
    /// </summary>
    static partial class GC
    {
        

        #region Arrays

        /// <summary>
        /// Each array property hands out the stored reference, not a copy. Writing an element
        /// through the getter changes the shared data for every other reader, and assigning a new
        /// array replaces it for all of them.
        /// </summary>
        private static string[] gsa_AGNames;
        public static string[] msa_AGNames { get { return gsa_AGNames; } set { gsa_AGNames = value; } }

        /// <summary>
        /// Empty until assigned. Every cell is a string, including the int and double columns
        /// listed below, so readers have to parse them.
        /// </summary>
        private static string[,] gsm_PARQuestions;

        /// <summary>
        /// 1: char, Question name: letter of alphabet
        /// 2: char, Responsibility ID: letter of alphabet
        /// 3: char, Data type: i - int, d - double, t - time span
        /// 4: char, Unit for Question: $, d, number
        /// 5: int, nr of minimum responses
        /// 6: int, nr of maximum responses
        /// 7: double  , min,
        /// 8: double, max,
        /// 9: double, weight
        /// </summary>
        public static string[,] msm_PARQuestions { get { return gsm_PARQuestions; } set { gsm_PARQuestions = value; } }

        #endregion


        #region Variables
        /// <summary>
        /// Starts at 0. Several dimensions below are documented in terms of this count, so it needs
        /// to be set before those arrays are sized.
        /// </summary>
        private static int gv_max_AG;
        /// <summary>
        /// Maximum number of activity groups to be modeled.
        /// </summary>
        public static int mv_max_AG { get { return gv_max_AG; } set { gv_max_AG = value; } }

        /// <summary>
        /// Starts at 0. Together with mv_max_AG it fixes the column count of msm_risk_data: 1 +
        /// mv_max_scen * mv_max_AG. For example, 3 scenarios and 4 groups give 1 + 3 * 4 = 13
        /// columns.
        /// </summary>
        private static int gv_max_scen;
        /// <summary>
        /// Maximum number of scenarios - use in excel
        /// </summary>
        public static int mv_max_scen { get { return gv_max_scen; } set { gv_max_scen = value; } }

        /// <summary>
        /// Starts at 0 until assigned.
        /// </summary>
        private static int gv_nr_PAR;
        /// <summary>
        /// Number of should answers - use in database
        /// </summary>
        public static int mv_nr_PAR { get { return gv_nr_PAR; } set { gv_nr_PAR = value; } }

        /// <summary>
        /// Is it a baseline project or not used for activity duration prediction
        /// </summary>
        private static bool gv_baseline;
        /// <summary>
        /// False until assigned, so the non-baseline path applies by default.
        /// </summary>
        public static bool mv_baseline { get { return gv_baseline; } set { gv_baseline = value; } }

        /// <summary>
        /// Is it a railway project or not (used for time of day delays)
        /// </summary>
        private static bool gv_railway;
        /// <summary>
        /// False until assigned, so time-of-day handling is off by default.
        /// </summary>
        public static bool mv_railway { get { return gv_railway; } set { gv_railway = value; } }


        /// <summary>
        /// Starts at 0, which is none of the modes listed below. A value has to be assigned before
        /// any code branches on it.
        /// </summary>
        private static int gv_mode;
        
        /// <summary>
        /// 1 - ConPlan  - 2 levels
        /// 2 - ConPlan+ - 3 levels
        /// 3 - ConPlan 4 - 3 level + behavioral risk
        ///     + Detailed durations
        ///     + Baseline tasks
        /// </summary>
        public static int mv_mode { get { return gv_mode; } set { gv_mode = value; } }
        #endregion
        #region Arrays


        /// <summary>
        /// 
        /// [0] =  Question k weight
        /// [1] =  Question mean
        /// [2] =  Question std
        /// </summary>
        private static double[,,] gm_PAR;
        /// <summary>
        /// 1d: activity group
        /// 2d: scenario
        /// 3d: question
        /// 
        /// The procedure works like this:
        /// 
        ///  A project can have multiple activity groups. The first activity group is numbered 0.
        /// 
        ///  For each there are likely to be multiple scenarios - situations, containing the answers to all
        ///  relevant risk questions.
        /// 
        ///  The first scenario is numbered 0 and is worst case, scenario 1 is most likely and scenario 2 is best case.
        /// 
        ///  These questions are numbered between 1 and nr_q.  A sensitivity weight, k, is assigned to each question. 
        ///  The sum of these weights equals 1.
        /// 
        /// When it is required to determine the impact of q answers  in scenario s on activity group g, it is determined 
        /// by following equation:
        /// 
        ///  impact = C + sum [ k * N( x[q,s,g], mean[q,s,g], std[q,s,g] ) ]
        /// 
        ///  Where N(x, mean, std) is the normal distribution probability density function,
        ///  i.e., the area under the normal curve at x.
        /// 
        /// C is the average constant that ensures when the probability density function is 
        /// equal to the mean probability density function, the resulting impact equals one for that (q, s, g).
        /// 
        /// 
        /// First calculate for all qgs:  kTavg * Tavg * N( mean[q,s,g], mean[q,s,g], std[q,s,g] ) / A
        /// Everytime multiply by adjustment factor to make impact = 1 by trial end error, using the average sensitivity weight.
        /// Where:
        ///    
        /// A = [0:100 for x-values as percentages]
        /// And: sum A [A/100 * N (A, mean, std)]
        /// 
        /// kTavg: avarage sensitivity weight
        /// 
        ///   
        /// </summary>
        public static double[,,] mm_PAR { get { return gm_PAR; } set { gm_PAR = value; } }

        /// <summary>
        /// Column 0 is separate from the scenario-by-group block, which is why the count carries
        /// the leading 1 + term.
        /// </summary>
        private static string[,] gsm_risk_data;
        /// <summary>
        /// d1: answers to risk analysis questions
        /// d2: 1 + (mv_max_scen * mv_max_AG) cols, 7 rows
        /// </summary>
        public static string[,] msm_risk_data { get { return gsm_risk_data; } set { gsm_risk_data = value; } }

        /// <summary>
        /// Every column is stored as text, including the counts in [1] and [2], so readers parse
        /// them back to numbers.
        /// </summary>
        private static string[,] gsa_AG;
        /// <summary>
        /// d1 AG
        /// d2  [0]   Names
        ///     [1]   Nr. Activities
        ///     [2]   Nr. Precedences 
        /// </summary>
        public static string[,] msa_AG { get { return gsa_AG; } set { gsa_AG = value; } }

        /// <summary>
        /// Row i and column j line up with the same cells of mm_td_lag_eday and mm_td_type. The
        /// three arrays describe the same path positions and should be sized together.
        /// </summary>
        private static double[,] gm_td_lag;
        /// <summary>
        /// d1: path i
        /// d2: position j of lag connection in path
        /// </summary>
        public static double[,] mm_td_lag { get { return gm_td_lag; } set { gm_td_lag = value; } }


        /// <summary>
        /// Read together with mm_td_lag at the same [i, j].
        /// </summary>
        private static bool[,] gm_td_lag_eday;
        /// <summary>
        /// d1: path i
        /// d2: position j of lag connection in path
        /// </summary>
        public static bool[,] mm_td_lag_eday { get { return gm_td_lag_eday; } set { gm_td_lag_eday = value; } }


        /// <summary>
        /// Read together with mm_td_lag at the same [i, j].
        /// </summary>
        private static int[,] gm_td_type;
        /// <summary>
        /// d1: path i
        /// d2: position j of link type in path
        /// </summary>
        public static int[,] mm_td_type { get { return gm_td_type; } set { gm_td_type = value; } }



        /// <summary>
        /// The first index is zero-based even though task IDs are not, so callers shift the ID
        /// before indexing.
        /// </summary>
        private static int[,] gm_IMP_ID;
        /// <summary>
        /// d1: activity index ( use all task IDs, but start at index 0 )
        /// d2 AG
        /// </summary>
        public static int[,] mm_IMP_ID { get { return gm_IMP_ID; } set { gm_IMP_ID = value; } }

        /// <summary>
        /// The second dimension is a fixed width per activity. The number of slots actually in use
        /// for an activity is held in ma_act_nrs.
        /// </summary>
        private static int[,] gm_act_suc_ID;
        /// <summary>
        /// d1: activity index ( use all task IDs, but start at index 0 )
        /// d2: successor possible branches per activity
        /// </summary>
        public static int[,] mm_act_suc_ID { get { return gm_act_suc_ID; } set { gm_act_suc_ID = value; } }

        /// <summary>
        /// As with successors, only the first ma_act_nrp[a] slots of row a hold predecessors.
        /// </summary>
        private static int[,] gm_act_pre_ID;
        /// <summary>
        /// d1: activity index ( use all task IDs, but start at index 0 )
        /// d2: predecessor possible branches per activity
        /// </summary>
        public static int[,] mm_act_pre_ID { get { return gm_act_pre_ID; } set { gm_act_pre_ID = value; } }

        /// <summary>
        /// Rows have a fixed width. Slots beyond a task's members hold -1, so loops stop at -1 or
        /// use the count in ma_tsk_nrm.
        /// </summary>
        private static int[,] gm_tsk_members;
        /// <summary>
        /// d1: task index
        /// d2: activity indeces
        ///     unused activities == -1
        /// </summary>
        public static int[,] mm_tsk_members { get { return gm_tsk_members; } set { gm_tsk_members = value; } }


        /// <summary>
        /// Stored as double, so fractional resource counts are allowed.
        /// </summary>
        private static double[,] gm_tsk_rx_req;
        /// <summary>
        /// d1: task index
        /// d2: resource indeces
        /// storing the number of resources of each type required by the task
        /// usage: gm_tsk_rx_req[t, r] = 4
        /// </summary>
        public static double[,] mm_tsk_rx_req { get { return gm_tsk_rx_req; } set { gm_tsk_rx_req = value; } }



        /// <summary>
        /// The scenario order stated here (0 normal, 1 worse, 2 best) is not the order given for
        /// mm_PAR. Index each array by the order documented for that array. Unlike mm_dur_act, this
        /// array has no rows for the start and finish dummies.
        /// </summary>
        private static double[,] gm_dur_out;
        /// <summary>
        /// d1: activity index ( use from activity 0 to n - (start and finish dummies don't have outcomes )
        /// d2: scenario index - NORmal == 0
        ///                    - WORse  == 1
        ///                    - BEst   == 2
        /// </summary>
        public static double[,] mm_dur_out { get { return gm_dur_out; } set { gm_dur_out = value; } }

        /// <summary>
        /// This array includes the dummy rows, so its activity index range is wider than that of
        /// mm_dur_out.
        /// </summary>
        private static double[,] gm_dur_act;
        /// <summary>
        /// d1: activity index ( use from activity 0 to n, includes start and finish dummy )
        /// d2: scenario index - NORmal == 0
        ///                    - WORse  == 1
        ///                    - BEst   == 2
        /// </summary>
        public static double[,] mm_dur_act { get { return gm_dur_act; } set { gm_dur_act = value; } }


        /// <summary>
        /// Same row range and scenario order as mm_dur_act.
        /// </summary>
        private static double[,] gm_dur_nac;
        /// <summary>
        /// d1: activity index ( use from activity 0 to n, includes start and finish dummy )
        /// d2: scenario index - NORmal == 0
        ///                    - WORse  == 1
        ///                    - BEst   == 2
        /// </summary>
        public static double[,] mm_dur_nac { get { return gm_dur_nac; } set { gm_dur_nac = value; } }


        /// <summary>
        /// Values are in hours, while mv_dur_max is in days.
        /// </summary>
        private static double[,] gm_delay;
        /// <summary>
        /// Array containing the delay of each task type in hours.
        /// d1: task index
        /// d2: scenario index - NORmal == 0
        ///                    - WORse  == 1
        ///                    - BEst   == 2
        /// </summary>
        public static double[,] mm_delay { get { return gm_delay; } set { gm_delay = value; } }


        /// <summary>
        /// A row index here is an AG index, not an AG ID. Map between the two with ma_trans_AGID2AG
        /// and ma_trans_AG2AGID.
        /// </summary>
        private static bool[,] gm_AG_under_risk;
        /// <summary>
        /// Whether or not this AG is under risk for the given scenario.
        /// d1: AG Index
        /// d2: risk scenario
        /// </summary>
        public static bool[,] mm_AG_under_risk { get { return gm_AG_under_risk; } set { gm_AG_under_risk = value; } }



        /// <summary>
        /// Square adjacency matrix: cell [a, b] is true when b follows a. In the 3 x 3 example,
        /// only 1 -&gt; 2 is set.
        /// </summary>
        private static bool[,] gm_act_suc;
        /// <summary>
        /// d1: activity index - to - activity index
        /// d2: activity index - to - activity index
        /// -------------------
        /// 0 0 0
        /// 0 0 1
        /// 0 0 0
        /// (for baseline project)
        /// 
        /// </summary>
        public static bool[,] mm_act_suc { get { return gm_act_suc; } set { gm_act_suc = value; } }
        #endregion


        #region Lists
        private static string[] gsa_lang_data;

        /// <summary>
        /// All terms and explanations in the language chosen by the user.
        /// </summary>
        public static string[] msa_lang_data { get { return gsa_lang_data; } set { gsa_lang_data = value; } }

        

        private static string[] gsa_tsk_name;
        /// <summary>
        /// Array with names of all the tasks of the project [0 untill max-1]
        /// </summary>
        public static string[] msa_tsk_name { get { return gsa_tsk_name; } set { gsa_tsk_name = value; } }
        

        /// <summary>
        /// Each entry refers to a Calendar object of the Project object model, not a copy of its
        /// data.
        /// </summary>
        private static Microsoft.Office.Interop.MSProject.Calendar[] gca_tsk_cld;
        /// <summary>
        /// List containing the calendar of each task  index
        /// </summary>
        public static Microsoft.Office.Interop.MSProject.Calendar[] mca_tsk_cld { get { return gca_tsk_cld; } set { gca_tsk_cld = value; } }


        /// <summary>
        /// Every task has an entry even when it has no deadline. Check ma_tsk_deadline before
        /// trusting a date, and keep in mind that unset entries are DateTime.MinValue.
        /// </summary>
        private static DateTime[] gda_tsk_deadline;
        /// <summary>
        /// List containing planned deadline for all tasks (even non mandetory one)
        /// d1: task index
        /// </summary>
        public static DateTime[] mda_tsk_deadline { get { return gda_tsk_deadline; } set { gda_tsk_deadline = value; } }





        private static DateTime[] ga_act_start;
        /// <summary>
        /// array containing the start time of each actviity
        /// d1: act index
        /// </summary>
        public static DateTime[] ma_act_start { get { return ga_act_start; } set { ga_act_start = value; } }

        private static DateTime[] ga_act_end;
        /// <summary>
        /// array containing the end time of each actviity
        /// d1: act index
        /// </summary>
        public static DateTime[] ma_act_end { get { return ga_act_end; } set { ga_act_end = value; } }



        private static DateTime[] ga_tsk_start;
        /// <summary>
        /// array containing the start time of each task
        /// d1: task index
        /// </summary>
        public static DateTime[] ma_tsk_start { get { return ga_tsk_start; } set { ga_tsk_start = value; } }
        
            
        /// <summary>
        /// Read together with ma_tsk_cType at the same task index.
        /// </summary>
        private static DateTime[] ga_tsk_cDate;
        /// <summary>
        /// array containing the deadline time of each task
        /// d1: task index
        /// </summary>
        public static DateTime[] ma_tsk_cDate { get { return ga_tsk_cDate; } set { ga_tsk_cDate = value; } }
        
        private static int[] ga_tsk_cType;
        /// <summary>
        /// array containing the deadline type of each task
        /// d1: task index
        /// </summary>
        public static int[] ma_tsk_cType { get { return ga_tsk_cType; } set { ga_tsk_cType = value; } }
        

        /// <summary>
        /// The index is a combined scenario-and-activity position rather than a plain activity
        /// index.
        /// </summary>
        private static int[] ga_trans_a2AG;
        /// <summary>
        /// array containing the IDs of all AGs corresponding to a relevant activity for this criticality index result
        /// 
        /// d1: scenario - activity index
        /// </summary>
        public static int[] ma_trans_a2AG { get { return ga_trans_a2AG; } set { ga_trans_a2AG = value; } }



        /// <summary>
        /// Reverse of ma_trans_AGID2AG. The two must be updated together so each maps back through
        /// the other.
        /// </summary>
        private static int[] ga_trans_AG2AGID;
        /// <summary>
        /// array containing the selected AG indeces and their AG IDs
        /// </summary>
        public static int[] ma_trans_AG2AGID { get { return ga_trans_AG2AGID;} set {ga_trans_AG2AGID = value;}}
        




        private static int[] ga_nrAG_under_risk;
        /// <summary>
        /// Number of AGs under risk in this risk scenario
        /// </summary>
        public static int[] ma_nrAG_under_risk { get { return ga_nrAG_under_risk; } set { ga_nrAG_under_risk = value; } }


        /// <summary>
        /// This count is the number of used slots in the matching row of mm_act_suc_ID.
        /// </summary>
        private static int[] ga_act_nrs;
        /// <summary>
        /// Array containing the unique number of successors of each activity.
        /// 
        /// d1: individual activity
        /// </summary>
        public static int[] ma_act_nrs { get { return ga_act_nrs; } set { ga_act_nrs = value; } }


        /// <summary>
        /// This count is the number of used slots in the matching row of mm_act_pre_ID.
        /// </summary>
        private static int[] ga_act_nrp;
        /// <summary>
        /// Array containing the unique number of predecessors of each activity.
        /// d1: individual activity
        /// </summary>
        public static int[] ma_act_nrp { get { return ga_act_nrp; } set { ga_act_nrp = value; } }


        /// <summary>
        /// This count is the number of non -1 slots in the matching row of mm_tsk_members.
        /// </summary>
        private static int[] ga_tsk_nrm;
        /// <summary>
        /// Array containing the number of activities belonging to each project milestone
        /// 
        /// d1: project milestone from 0 to gv_tsk_max-1
        /// </summary>
        public static int[] ma_tsk_nrm { get { return ga_tsk_nrm; } set { ga_tsk_nrm = value; } }


        /// <summary>
        /// Direction differs between the two summary lines. The code only shows an int-to-int
        /// table, so check which side is the index before using it.
        /// </summary>
        private static int[] ga_trans_AGID2AG;
        /// <summary>
        /// Array containing AG index for each AG ID
        /// Transforms an AG space (model configuration) index to an AG ID
        /// 
        /// d1: AG space index till max_AGs-1
        /// </summary>
        public static int[] ma_trans_AGID2AG {get{return ga_trans_AGID2AG;} set{ga_trans_AGID2AG = value;}}



        /// <summary>
        /// Indexed by Unique ID, so the array has to be at least as long as the largest Unique ID
        /// plus one, and gaps between IDs leave unused slots.
        /// </summary>
        private static int[] ga_trans_UID2t;
        /// <summary>
        /// Array containing task index for each Unique ID
        /// Transforms a task space index to a Unique ID
        /// 
        /// d1: Unique ID
        /// </summary>
        public static int[] ma_trans_UID2t { get { return ga_trans_UID2t; } set { ga_trans_UID2t = value; } }



        /// <summary>
        /// -1 marks unused slots.
        /// </summary>
        private static int[] ga_trans_t2a;
        /// <summary>
        /// array containing the IDs of all activities grouped per task
        /// 
        /// d1: task index = task number ( mat.index - 1)
        /// 
        /// unused activities = -1
        /// </summary>
        public static int[] ma_trans_t2a { get { return ga_trans_t2a; } set { ga_trans_t2a = value; } }





        /// <summary>
        /// -1 marks activities with no task. Task ID and array index differ by one, as the summary
        /// notes.
        /// </summary>
        private static int[] ga_trans_a2t;
        /// <summary>
        /// array containing the task IDs of the task relevent for each activity (task ID and programming ID not same!)
        /// unused activities == -1
        /// 
        /// d1: activity index = task index - 1, index starts at 0 is activity ID used first
        /// </summary>
        public static int[] ma_trans_a2t { get { return ga_trans_a2t; } set { ga_trans_a2t = value; } }




        /// <summary>
        /// Indexed by Unique ID like ma_trans_UID2t, so it needs length of at least the largest
        /// Unique ID plus one.
        /// </summary>
        private static int[] ga_trans_UID2rx;
        /// <summary>
        /// Array containing the resource indeces corresponding to a given Unique ID
        /// 
        /// d1: Unique ID
        /// </summary>
        public static int[] ma_trans_UID2rx { get { return ga_trans_UID2rx; } set { ga_trans_UID2rx = value; } }



        private static double[] ga_rx_ava;
        /// <summary>
        /// List containing the average availability factor of each resource in the list.
        /// d1: list row = unique number for resource in list
        /// </summary>
        public static double[] ma_rx_ava { get { return ga_rx_ava; } set { ga_rx_ava = value; } }




        /// <summary>
        /// Hours here, like mm_delay.
        /// </summary>
        private static double[] ga_act_dur;
        /// <summary>
        /// List containing the duration of each activity in Hours
        /// d1: activity index
        /// </summary>
        public static double[] ma_act_dur { get { return ga_act_dur; } set { ga_act_dur = value; } }
        





        /// <summary>
        /// Both penalty arrays are indexed by task and hold totals per task.
        /// </summary>
        private static double[] ga_tsk_fixpen;
        /// <summary>
        /// List containing the total fixed penalty of each task in £
        /// d1: task index
        /// </summary>
        public static double[] ma_tsk_fixpen { get { return ga_tsk_fixpen; } set { ga_tsk_fixpen = value; } }



        private static double[] ga_tsk_varpen;
        /// <summary>
        /// List containing the total variable penalty of each task in £
        /// d1: task index
        /// </summary>
        public static double[] ma_tsk_varpen { get { return ga_tsk_varpen; } set { ga_tsk_varpen = value; } }
        


        private static double[] ga_tsk_ADDC;
        /// <summary>
        /// List containing the assessed avoidable disruption costs of each task in £
        /// </summary>
        public static double[] ma_tsk_ADDC { get { return ga_tsk_ADDC; } set { ga_tsk_ADDC = value; } }



        private static double[] ga_tsk_IDDC;
        /// <summary>
        /// List containing the assessed avoidable indirect disruption costs of each task in £
        /// </summary>
        public static double[] ma_tsk_IDDC { get { return ga_tsk_IDDC; } set { ga_tsk_IDDC = value; } }


        private static double[] ga_tsk_RC;
        /// <summary>
        /// List containing the assessed recovery costs of each task in £
        /// </summary>
        public static double[] ma_tsk_RC { get { return ga_tsk_RC; } set { ga_tsk_RC = value; } }



        private static double[] ga_tsk_extra_buffer;
        /// <summary>
        /// List containing the estimated extra buffer duration at project completion, prior to pro-active response in hour.
        /// </summary>
        public static double[] ma_tsk_extra_buffer { get { return ga_tsk_extra_buffer; } set { ga_tsk_extra_buffer = value; } }



        private static double[] ga_tsk_current_buffer;
        /// <summary>
        /// List containing the estiamted current buffer duration at project completion in hour - from APT.
        /// </summary>
        public static double[] ma_tsk_current_buffer { get { return ga_tsk_current_buffer; } set { ga_tsk_current_buffer = value; } }




        private static double[] ga_tsk_current_internal_buffer;
        /// <summary>
        /// List containing the estimated internal buffer duration at project completion in hour - from APT.
        /// </summary>
        public static double[] ma_tsk_current_internal_buffer { get { return ga_tsk_current_internal_buffer; } set { ga_tsk_current_internal_buffer = value; } }


        /// <summary>
        /// Despite holding a start time, this is described as a path sum. It holds DateTime values,
        /// and unset entries are DateTime.MinValue.
        /// </summary>
        private static DateTime[] ga_start_time;
        /// <summary>
        /// Shortest path for each task indicating sum of duration of critical task route until start of task.
        /// Calculated from original MS project array
        /// d1: task index - nr tasks
        /// </summary>
        public static DateTime[] ma_start_time { get { return ga_start_time; } set { ga_start_time = value; } }




        /// <summary>
        /// Unset entries are DateTime.MinValue until the schedule is read in.
        /// </summary>
        private static DateTime[] ga_late_end_time;
        /// <summary>
        /// Latest end time at which it is allowable for task to finish without affecting the project finish date, unless a task constraint dictates otherwise.
        /// uses SPA in update critical duration, ola calc is for baseline
        /// Calculated from original MS project array
        /// d1: task index - nt
        /// </summary>
        public static DateTime[] ma_late_end_time { get { return ga_late_end_time; } set { ga_late_end_time = value; } }



        private static DateTime[] ga_late_start_time;
        /// <summary>
        /// Latest end time at which it is allowable for task to start without affecting the project finish date, unless a task constraint dictates otherwise.
        /// uses SPA in update critical duration, ola calc is for baseline
        /// Calculated from original MS project array
        /// d1: task index - nt
        /// </summary>
        public static DateTime[] ma_late_start_time { get { return ga_late_start_time; } set { ga_late_start_time = value; } }


        /// <summary>
        /// No unit is fixed here. Compare with ma_act_dur (hours) before mixing the two.
        /// </summary>
        private static double[] ga_tsk_dur;
        /// <summary>
        /// Estimated duration for each task
        /// d1: task index - nt
        /// </summary>
        public static double[] ma_tsk_dur { get { return ga_tsk_dur; } set { ga_tsk_dur = value; } }
        


        /// <summary>
        /// Gate for mda_tsk_deadline and ma_tsk_cDate at the same task index.
        /// </summary>
        private static bool[] ga_tsk_deadline;
        /// <summary>
        /// Whether or not this task has a deadline.
        /// d1: task index
        /// </summary>
        public static bool[] ma_tsk_deadline { get { return ga_tsk_deadline; } set { ga_tsk_deadline = value; } }


        /// <summary>
        /// Per-task counterpart of mv_railway.
        /// </summary>
        private static bool[] ga_tsk_railway;
        /// <summary>
        /// Whether or not this task is indeed a railway task.
        /// d1: task index
        /// </summary>
        public static bool[] ma_tsk_railway { get { return ga_tsk_railway; } set { ga_tsk_railway = value; } }

        private static bool[] ga_tsk_eday;
        /// <summary>
        /// The delays of this task are only included in the project
        /// delay risk link scenario is applied and if he task is in the critical path.
        /// d1 task Index
        /// </summary>
        public static bool[] ma_tsk_eday { get { return ga_tsk_eday; } set { ga_tsk_eday = value; } }
        


        /// <summary>
        /// Sized by the number of iterations, one project duration per iteration.
        /// </summary>
        private static double[] ga_dur_proj;
        /// <summary>
        /// 
        /// d1: iteration - n
        /// </summary>
        public static double[] ma_dur_proj { get { return ga_dur_proj; } set { ga_dur_proj = value; } }
        
        #endregion


        #region Other General Variables

        private static double gv_appraisal_sum;
        /// <summary>
        /// Appraisal summary from the EvaluationResponse-Class from the sum function
        /// </summary>
        public static double mv_appraisal_sum { get { return gv_appraisal_sum; } set { gv_appraisal_sum = value; } }

        private static double gv_act_percentile;
        /// <summary>
        /// Percentile of each activity within the critical subgraph
        /// </summary>
        public static double mv_act_percentile { get { return gv_act_percentile; } set { gv_act_percentile = value; } }




        /// <summary>
        /// Starts at 0. Per-task arrays indexed up to mv_nrt - 1 need at least this length.
        /// </summary>
        private static int gv_nrt;
        /// <summary>
        /// Current number of total tasks in the project (at run time)
        /// </summary>
        public static int mv_nrt { get { return gv_nrt; } set { gv_nrt = value; } }


        private static int gv_nrrx;
        /// <summary>
        /// Number of different resource types in the model at project runtime.
        /// </summary>
        public static int mv_nrrx { get { return gv_nrrx; } set { gv_nrrx = value; } }


        /// <summary>
        /// Documented range is 1 to mv_max_AG. A value of 0, the type default, means no group has
        /// been set up yet.
        /// </summary>
        private static int gv_nrAG;
        /// <summary>
        /// Number of active AG models during this run.
        /// May be one to max_AG
        /// </summary>
        public static int mv_nrAG { get { return gv_nrAG; } set { gv_nrAG = value; } }


        private static int gv_nrr;
        /// <summary>
        /// Number of responders at project runtime.
        /// </summary>
        public static int mv_nrr { get { return gv_nrr; } set { gv_nrr = value; } }


        private static int gv_max_nri;
        /// <summary>
        /// Maximum number of integers from a data field
        /// </summary>
        public static int mv_max_nri { get { return gv_max_nri; } set { gv_max_nri = value; } }


        private static int gv_max_nri2;
        /// <summary>
        /// First dimension of integer universe. Do not know till run-time
        /// (not purely generic for excel due to number of responders)
        /// </summary>
        public static int mv_max_nri2 { get { return gv_max_nri2; } set { gv_max_nri2 = value; } }


        private static int gv_max_nrs;
        /// <summary>
        /// maximum number of successors a random activity can have
        /// </summary>
        public static int mv_max_nrs { get { return gv_max_nrs; } set { gv_max_nrs = value; } }


        /// <summary>
        /// Days, unlike the hour-based duration arrays.
        /// </summary>
        private static int gv_dur_max;
        /// <summary>
        /// Maximum duration for an activity in days
        /// </summary>
        public static int mv_dur_max { get { return gv_dur_max; } set { gv_dur_max = value; } }

        private static int gv_cra;
        /// <summary>
        /// Number of times all risk factors are initiated or reststed.
        /// </summary>
        public static int mv_cra { get { return gv_cra; } set { gv_cra = value; } }


        /// <summary>
        /// Arrays built from the task import are sized from this count, so it should be fixed
        /// before they are allocated.
        /// </summary>
        private static int gv_tsk_max;
        /// <summary>
        /// Number of tasks in project, used to build risk kernel structure after import of tasks from MS project.
        /// </summary>
        public static int mv_tsk_max { get { return gv_tsk_max; } set { gv_tsk_max = value; } }


        private static int gv_tsk_min;
        /// <summary>
        /// First task of the project
        /// </summary>
        public static int mv_tsk_min { get { return gv_tsk_min; } set { gv_tsk_min = value; } }




        private static int gv_nra;
        /// <summary>
        /// Number of activities belonging to the set of activity groups and trasformed to MS project task IDs.
        /// Relevant activities are those that are on the path between the start and finish dummy.
        /// </summary>
        public static int mv_nra { get { return gv_nra; } set { gv_nra = value; } }




        /// <summary>
        /// Counts working days only, so it cannot be derived from a calendar-day difference of two
        /// dates.
        /// </summary>
        private static int gv_nrd;
        /// <summary>
        /// Horizon of calculation:
        /// Number of working days from now till project completion
        /// </summary>
        public static int mv_nrd { get { return gv_nrd; } set { gv_nrd = value; } }


        private static int gv_nrPARfields;
        /// <summary>
        /// Number of input fields for risk analysis, per scenario, in 4d array
        /// </summary>
        public static int mv_nrPARfields { get { return gv_nrPARfields; } set { gv_nrPARfields = value; } }




        /// <summary>
        /// Holds a field identifier, not a value. The Number, Cost, Duration, Finish and Flag
        /// identifiers below work the same way, and all start at 0 until configured.
        /// </summary>
        private static int gv_custnrfield_AG;
        /// <summary>
        /// NUMBER1 custom field in MS project where selected AG in the task info pane is stored
        /// </summary>
        public static int mv_custnrfield_AG { get { return gv_custnrfield_AG; } set { gv_custnrfield_AG = value; } }
        

        private static int gv_custnrfield_CDC;
        /// <summary>
        /// NUMBER10
        /// </summary>
        public static int mv_custnrfield_CDC { get { return gv_custnrfield_CDC; } set { gv_custnrfield_CDC = value; } }



        private static int gv_custnrfield_CRIT;
        /// <summary>
        /// Custom index field in MS project where criticality index is stored or edited
        /// </summary>
        public static int mv_custnrfield_CRIT { get { return gv_custnrfield_CRIT; } set { gv_custnrfield_CRIT = value; } }



        private static int gv_custnrfield_AADD;
        /// <summary>
        /// NUMBER3
        /// </summary>
        public static int mv_custnrfield_AADD { get { return gv_custnrfield_AADD; } set { gv_custnrfield_AADD = value; } }



        private static int gv_custnrfield_AIDD;
        /// <summary>
        /// NUMBER4
        /// </summary>
        public static int mv_custnrfield_AIDD { get { return gv_custnrfield_AIDD; } set { gv_custnrfield_AIDD = value; } }



        private static int gv_custnrfield_SDP;
        /// <summary>
        /// NUMBER5
        /// </summary>
        public static int mv_custnrfield_SDP { get { return gv_custnrfield_SDP; } set { gv_custnrfield_SDP = value; } }



        private static int gv_custnrfield_DEP;
        /// <summary>
        /// NUMBER6
        /// </summary>
        public static int mv_custnrfield_DEP { get { return gv_custnrfield_DEP; } set { gv_custnrfield_DEP = value; } }





        private static int gv_custcostfield_FP;
        /// <summary>
        /// Cost field for fixed penalty
        /// Cost 10
        /// </summary>
        public static int mv_custcostfield_FP { get { return gv_custcostfield_FP; } set { gv_custcostfield_FP = value; } }



        private static int gv_custcostfield_VP;
        /// <summary>
        /// Cost field for variable penalty
        /// Cost 9
        /// </summary>
        public static int mv_custcostfield_VP { get { return gv_custcostfield_VP; } set { gv_custcostfield_VP = value; } }



        private static int gv_custcostfield_EPC;
        /// <summary>
        /// Cost 1
        /// </summary>
        public static int mv_custcostfield_EPC { get { return gv_custcostfield_EPC; } set { gv_custcostfield_EPC = value; } }


        private static int gv_custcostfield_ADDC;
        /// <summary>
        /// ADDED
        /// </summary>
        public static int mv_custcostfield_ADDC { get { return gv_custcostfield_ADDC; } set { gv_custcostfield_ADDC = value; } }


        private static int gv_custcostfield_IDDC;
        /// <summary>
        /// CostField2
        /// </summary>
        public static int mv_custcostfield_IDDC { get { return gv_custcostfield_IDDC; } set { gv_custcostfield_IDDC = value; } }




        private static int gv_custcostfield_ABC;
        /// <summary>
        /// Cost6
        /// </summary>
        public static int mv_custcostfield_ABC { get { return gv_custcostfield_ABC; } set { gv_custcostfield_ABC = value; } }



        private static int gv_custcostfield_RC;
        /// <summary>
        /// Cost5
        /// </summary>
        public static int mv_custcostfield_RC { get { return gv_custcostfield_RC; } set { gv_custcostfield_RC = value; } }



        private static int gv_custdurationfield_EXTRA_BUFFER;
        /// <summary>
        /// DURATION2
        /// </summary>
        public static int mv_custdurationfield_EXTRA_BUFFER { get { return gv_custdurationfield_EXTRA_BUFFER; } set { gv_custdurationfield_EXTRA_BUFFER = value; } }


        private static int gv_custdurationfield_CURRENT_BUFFER;
        /// <summary>
        /// DURATION7 custom field in MS project that store the current project buffer for after
        /// sending risk assessment to the risk assessment program.
        /// </summary>
        public static int mv_custdurationfield_CURRENT_BUFFER { get { return gv_custdurationfield_CURRENT_BUFFER; } set { gv_custdurationfield_CURRENT_BUFFER = value; } }



        private static int gv_custdurationfield_CURRENT_INTERNAL_BUFFER;
        /// <summary>
        /// DURATION5 custom field in MS project that store the current project buffer for after
        /// sending risk assessment to the risk assessment program.
        /// </summary>
        public static int mv_custdurationfield_CURRENT_INTERNAL_BUFFER { get { return gv_custdurationfield_CURRENT_INTERNAL_BUFFER; } set { gv_custdurationfield_CURRENT_INTERNAL_BUFFER = value; } }



        private static int gv_custfinishfield_START_BUFFER;
        /// <summary>
        /// Finish1
        /// </summary>
        public static int mv_custfinishfield_START_BUFFER { get { return gv_custfinishfield_START_BUFFER; } set { gv_custfinishfield_START_BUFFER = value; } }




        private static int gv_custflagfield_RAILWAY;
        /// <summary>
        /// FLAG1
        /// </summary>
        public static int mv_custflagfield_RAILWAY { get { return gv_custflagfield_RAILWAY; } set { gv_custflagfield_RAILWAY = value; } }




        /// <summary>
        /// Starts at 0, which matches neither formula listed below.
        /// </summary>
        private static int gv_penalty_formula;
        /// <summary>
        /// 1 - PAS-ADDING method, all days are weighted equally.
        /// 2 - similar to day-per-day method
        /// 
        /// </summary>
        public static int mv_penalty_formula { get { return gv_penalty_formula; } set { gv_penalty_formula = value; } }

        /// <summary>
        /// False until assigned.
        /// </summary>
        private static bool gv_demo;
        /// <summary>
        /// ALWAYS SET TO TRUE FOR DEMO
        /// </summary>
        public static bool mv_demo { get { return gv_demo; } set { gv_demo = value; } }


        /// <summary>
        /// 0 until a milestone is added, so 0 stands for "not recorded" only if no real task uses
        /// that Unique ID.
        /// </summary>
        private static int gv_AddedMilestone_UniqueID;
        /// <summary>
        /// Added Milestone
        /// </summary>
        public static int mv_AddedMilestone_UniqueID { get { return gv_AddedMilestone_UniqueID; } set { gv_AddedMilestone_UniqueID = value; } }



        private static bool gv_debug;
        /// <summary>
        /// Print results to .txt in temp folder.
        /// </summary>
        public static bool mv_debug { get { return gv_debug; } set { gv_debug = value; } }





        /// <summary>
        /// Null until assigned. Path joins that use it fail or drop the separator if it has not
        /// been set.
        /// </summary>
        private static string gs_sep;
        /// <summary>
        /// "\"
        /// System seperator
        /// </summary>
        public static string ms_sep { get { return gs_sep; } set { gs_sep = value; } }


        private static string gs_version;
        /// <summary>
        /// Current version number
        /// </summary>
        public static string ms_version { get { return gs_version; } set { gs_version = value; } }



        /// <summary>
        /// Null until assigned, like ms_sep.
        /// </summary>
        private static string gs_sep_csv;
        /// <summary>
        /// seperator used to separata csv numbers, should be ","
        /// </summary>
        public static string ms_sep_csv { get { return gs_sep_csv; } set { gs_sep_csv = value; } }





        /// <summary>
        /// DateTime.MinValue until assigned. Comparisons made before that treat every date as later
        /// than the deadline.
        /// </summary>
        private static DateTime gdv_deadline;
        /// <summary>
        /// DateTime containing deadline of current project. Date is 30 days before? or on? formal EIA.
        /// </summary>
        public static DateTime mdv_deadline { get { return gdv_deadline; } set { gdv_deadline = value; } }


        /// <summary>
        /// DateTime.MinValue until the analysis writes it.
        /// </summary>
        private static DateTime gdv_proj_end;
        /// <summary>
        /// Array element of project end date calculated in risk analysis.
        /// </summary>
        public static DateTime mdv_proj_end { get { return gdv_proj_end; } set { gdv_proj_end = value; } }


        private static DateTime gdv_proj_start;
        /// <summary>
        /// DateTime containing start date of current project.
        /// </summary>
        public static DateTime mdv_proj_start { get { return gdv_proj_start; } set { gdv_proj_start = value; } }




        /// <summary>
        /// Null until assigned. Paths built from it before then are incomplete.
        /// </summary>
        private static string gs_targetdir;
        /// <summary>
        /// Target directory where logging program works to find .xls and data directories.
        /// </summary>
        public static string ms_targetdir { get { return gs_targetdir; } set { gs_targetdir = value; } }


        private static string gs_install_dir;
        /// <summary>
        /// Directory where programs are installed. Python and Risk Assessment installed here.
        /// </summary>
        public static string ms_install_dir { get { return gs_install_dir; } set { gs_install_dir = value; } }
        #endregion


    }
}
