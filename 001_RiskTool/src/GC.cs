using System;
using System.Windows.Forms;

namespace RiskTool
{
    /// <summary>
    /// Process-wide store for the simulation's input and result arrays, exposed through static
    /// get/set pairs. Inside this namespace the name GC hides System.GC, so the garbage collector
    /// has to be written with its full name here. Each property hands out the array reference
    /// itself, so a caller that changes elements changes the shared data for every other reader.
    /// </summary>
    internal static class GC
    {
        /****Input****/
        //0th entry P:~(mu,sigma,P5*=0.00135, Q1* in |min|, Q2* in |min|, low tail* in |min|, Q3* in |min|, Q4* in |min|, upper tail* in |min|, P9995* = 0.99865, beta3) ; w:100% in h
        static double[,,] gm_PAR;

        /// <summary>
        /// Text tables kept as read; parsing into numbers happens elsewhere, so these hold strings.
        /// </summary>
        static string[,] gsm_risk_data;
        static string[,] gsm_AG_data;
        static string[,] gsm_PAR_data;
        /// <summary>
        /// Lag per dependency, read together with gm_td_type and gm_td_lag_eday at the same
        /// indices.
        /// </summary>
        static double[,] gm_td_lag;
        static bool[,] gm_td_lag_eday; //is the time delay fed by restriction (=true) or RBT (=false)
        /// <summary>
        /// The codes go from 1 to 4, so an unset entry holds the default 0 and matches none of the
        /// listed types.
        /// </summary>
        static int[,] gm_td_type; //type of timedelay 1=NA-2=CA-3=N2A-4=A2N
        /// <summary>
        /// Rows are indexed the same way as the other per-row two-dimensional tables.
        /// </summary>
        static int[,] gm_IMP_ID; //Row _-IMPATICENCE-ID
        /// <summary>
        /// Successor and predecessor ID tables are meant to be read as a pair with gm_act_suc
        /// marking which direction a row holds.
        /// </summary>
        static int[,] gm_act_suc_ID; //Row _-ACTIVITY-SUCCESSOR-ID
        static int[,] gm_act_pre_ID; //Row _-ACTIVITY-PREDECESSOR-ID
        static int[,] gm_tsk_members; //task member
        /// <summary>
        /// Resource requirement per task and resource; the resource index lines up with
        /// ga_trans_UID2rx and ga_rx_ava.
        /// </summary>
        static double[,] gm_tsk_rx_req; //resource requirement
        /// <summary>
        /// Planned, actual and no-coefficient durations share one shape so the same indices compare
        /// one run's values across the three.
        /// </summary>
        static double[,] gm_dur_out; //planned duration
        static double[,] gm_dur_act; //actual duration
        static double[,] gm_dur_nac; //actual duration without activity coefficient
        static double[,] gm_delay;
        static bool[,] gm_AG_under_risk; //is the task related to a risk
        static bool[,] gm_act_suc; //Row _-IS-SUCCESSOR-OR-PREDECESSOR
        static string[] gsa_lang_data;
        static string[] gsa_tsk_name;
        /// <summary>
        /// Holds host calendar objects, not copies of their data, so they belong to the running
        /// host session.
        /// </summary>
        static Microsoft.Office.Interop.MSProject.Calendar[] gca_tsk_cld;
        static DateTime[] gda_tsk_deadline;
        static DateTime[] ga_act_start;
        static DateTime[] ga_act_end;
        static DateTime[] ga_tsk_start;
        static DateTime[] ga_tsk_cDate;
        static int[] ga_tsk_cType;
        /// <summary>
        /// Values map an assignment index to a risk group index; the same array does this double
        /// duty in demand mode.
        /// </summary>
        static int[] ga_trans_a2AG; //in demand mode this is used to check if assignment has a risk realtionship
        /// <summary>
        /// AG2AGID and AGID2AG translate in opposite directions; updating one without the other
        /// leaves lookups that do not round-trip.
        /// </summary>
        static int[] ga_trans_AG2AGID; //Columns              -TRANSLATION-AG2AGID
        static int[] ga_nrAG_under_risk; //Row                -NR-AG-UNDER-RISK
        static int[] ga_act_nrs; //Row                -ACTIVITY-OR-PRESON-NRS
        static int[] ga_act_nrp; //Row                -ACTIVITY-OR-PRESON-NRP
        static int[] ga_tsk_nrm;

        static int[] ga_trans_AGID2AG; //Rows                  -TRANSLATION-AGID2AG (DEMAND-calculation)
        /// <summary>
        /// Maps a host unique ID to a row index, so its length follows the highest UID, not the row
        /// count.
        /// </summary>
        static int[] ga_trans_UID2t; //Rows                  -TRANSLATION-UID2AG
        /// <summary>
        /// t2a and a2t are the two directions of one mapping and must be rebuilt together.
        /// </summary>
        static int[] ga_trans_t2a; //Columns               -TRANSLATION-AG2T (supply-calculation)
        static int[] ga_trans_a2t; //Rows              -TRANSLATION-T2AG (DEMAND-calculation)
        /// <summary>
        /// Like UID2t, sized by the highest resource unique ID rather than by gv_nrrx.
        /// </summary>
        static int[] ga_trans_UID2rx; //Rows            -TRANSLATION-UID2RX
        /// <summary>
        /// Availability per resource, indexed the same way as the resource columns of
        /// gm_tsk_rx_req.
        /// </summary>
        static double[] ga_rx_ava; //Row                   -RX-AVAILABILITY
        static double[] ga_act_dur;
        /// <summary>
        /// Fixed and variable penalties, direct and indirect delay costs, and RC are per task and
        /// indexed like gsa_tsk_name.
        /// </summary>
        static double[] ga_tsk_fixpen;
        static double[] ga_tsk_varpen;
        static double[] ga_tsk_ADDC;
        static double[] ga_tsk_IDDC;
        static double[] ga_tsk_RC;
        /// <summary>
        /// Buffer and added buffer are per task and correspond to the custom duration fields
        /// gv_custdurationfield_BUFFER and gv_custdurationfield_ADDEDBUFFER.
        /// </summary>
        static double[] ga_tsk_buffer;
        static double[] ga_tsk_addedbuffer;
        static DateTime[] ga_start_time;
        static DateTime[] ga_late_end_time;
        static DateTime[] ga_late_start_time;
        static double[] ga_tsk_dur;
        /// <summary>
        /// Flag per task, separate from gda_tsk_deadline, which holds the date itself.
        /// </summary>
        static bool[] ga_tsk_deadline;
        static bool[] ga_tsk_eday;
        static double[] ga_dur_proj;
        /// <summary>
        /// A percentile level; gm_PAR's comment gives its tail values as 0.00135 and 0.99865.
        /// </summary>
        static double gv_act_percentile;
        /// <summary>
        /// Row count of the project; per-task arrays are expected to hold at least this many
        /// entries.
        /// </summary>
        static int gv_nrt; //number of rows in project
        static int gv_nrrx; //number of resources in project
        static int gv_nrAG; //number of risk libraryentries
        static int gv_max_AG;
        static int gv_nrr;
        static int gv_max_nri;
        static int gv_max_nri2;
        static int gv_max_nrs;
        static int gv_dur_max;
        static int gv_cra;
        static int gv_tsk_max;
        static int gv_tsk_min;
        static int gv_nra;
        static int gv_nrd;
        /// <summary>
        /// Custom field numbers are kept as ints and say which host custom field holds each value;
        /// two names pointing at the same field would overwrite one another.
        /// </summary>
        static int gv_custnrfield_AG;
        static int gv_custnrfield_CDC;
        static int gv_custnrfield_CRIT;
        static int gv_custnrfield_AADD;
        static int gv_custnrfield_AIDD;
        static int gv_custnrfield_SDP;
        static int gv_custnrfield_DEP;
        static int gv_custcostfield_FP;
        static int gv_custcostfield_VP;
        static int gv_custcostfield_EPC;
        static int gv_custcostfield_ADDC;
        static int gv_custcostfield_IDDC;
        static int gv_custcostfield_ABC;
        static int gv_custcostfield_RC;
        static int gv_custdurationfield_BUFFER;
        static int gv_custdurationfield_ADDEDBUFFER;
        /// <summary>
        /// Plain flag; reading it before it is set gives false.
        /// </summary>
        static bool gv_demo;
        /// <summary>
        /// Two separators are kept so general text splitting and CSV output can use different
        /// characters.
        /// </summary>
        static string gs_sep;
        static string gs_sep_csv;
        /// <summary>
        /// A default DateTime is DateTime.MinValue, so an unset deadline or project date reads as
        /// the earliest possible date, not as missing.
        /// </summary>
        static DateTime gdv_deadline;
        static DateTime gdv_proj_end;
        static DateTime gdv_proj_start;
        /// <summary>
        /// Null until set; the static fields start as null like any unassigned reference.
        /// </summary>
        static string gs_targetdir;

        /// <summary>
        /// Shape follows the comment above gm_PAR: the last dimension holds mu, sigma, the quantile
        /// and tail values, then beta3, and the 0th entry is laid out differently from the others.
        /// </summary>
        public static double[,,] mm_PAR
        {
            get { return GC.gm_PAR; }
            set { GC.gm_PAR = value; }
        }

        public static string[,] msm_risk_data
        {
            get { return GC.gsm_risk_data; }
            set { GC.gsm_risk_data = value; }
        }

        public static string[,] msm_AG_data
        {
            get { return GC.gsm_AG_data; }
            set { GC.gsm_AG_data = value; }
        }

        public static string[,] msm_PAR_data
        {
            get { return GC.gsm_PAR_data; }
            set { GC.gsm_PAR_data = value; }
        }

        public static double[,] mm_td_lag
        {
            get { return GC.gm_td_lag; }
            set { GC.gm_td_lag = value; }
        }

        /// <summary>
        /// Indices match mm_td_lag; true means the lag comes from a restriction, false from RBT.
        /// </summary>
        public static bool[,] mm_td_lag_eday
        {
            get { return GC.gm_td_lag_eday; }
            set { GC.gm_td_lag_eday = value; }
        }

        /// <summary>
        /// Holds the 1 to 4 dependency type codes; any other value falls outside the listed types.
        /// </summary>
        public static int[,] mm_td_type
        {
            get { return GC.gm_td_type; }
            set { GC.gm_td_type = value; }
        }

        public static int[,] mm_IMP_ID
        {
            get { return GC.gm_IMP_ID; }
            set { GC.gm_IMP_ID = value; }
        }

        public static int[,] mm_act_suc_ID
        {
            get { return GC.gm_act_suc_ID; }
            set { GC.gm_act_suc_ID = value; }
        }

        public static int[,] mm_act_pre_ID
        {
            get { return GC.gm_act_pre_ID; }
            set { GC.gm_act_pre_ID = value; }
        }

        public static int[,] mm_tsk_members
        {
            get { return GC.gm_tsk_members; }
            set { GC.gm_tsk_members = value; }
        }

        public static double[,] mm_tsk_rx_req
        {
            get { return GC.gm_tsk_rx_req; }
            set { GC.gm_tsk_rx_req = value; }
        }

        public static double[,] mm_dur_out
        {
            get { return GC.gm_dur_out; }
            set { GC.gm_dur_out = value; }
        }

        /// <summary>
        /// Same shape as mm_dur_out so planned and actual values line up index by index.
        /// </summary>
        public static double[,] mm_dur_act
        {
            get { return GC.gm_dur_act; }
            set { GC.gm_dur_act = value; }
        }

        public static double[,] mm_dur_nac
        {
            get { return GC.gm_dur_nac; }
            set { GC.gm_dur_nac = value; }
        }

        public static double[,] mm_delay
        {
            get { return GC.gm_delay; }
            set { GC.gm_delay = value; }
        }

        /// <summary>
        /// Marks whether a task is tied to a risk; ma_nrAG_under_risk holds the matching counts.
        /// </summary>
        public static bool[,] mm_AG_under_risk
        {
            get { return GC.gm_AG_under_risk; }
            set { GC.gm_AG_under_risk = value; }
        }

        public static bool[,] mm_act_suc
        {
            get { return GC.gm_act_suc; }
            set { GC.gm_act_suc = value; }
        }

        public static string[] msa_lang_data
        {
            get { return GC.gsa_lang_data; }
            set { GC.gsa_lang_data = value; }
        }

        public static string[] msa_tsk_name
        {
            get { return GC.gsa_tsk_name; }
            set { GC.gsa_tsk_name = value; }
        }

        /// <summary>
        /// Returns live host calendar objects; they are only valid while the host session that
        /// produced them is open.
        /// </summary>
        public static Microsoft.Office.Interop.MSProject.Calendar[] mca_tsk_cld
        {
            get { return GC.gca_tsk_cld; }
            set { GC.gca_tsk_cld = value; }
        }

        public static DateTime[] mda_tsk_deadline
        {
            get { return GC.gda_tsk_deadline; }
            set { GC.gda_tsk_deadline = value; }
        }

        public static DateTime[] ma_act_start
        {
            get { return GC.ga_act_start; }
            set { GC.ga_act_start = value; }
        }

        public static DateTime[] ma_act_end
        {
            get { return GC.ga_act_end; }
            set { GC.ga_act_end = value; }
        }

        public static DateTime[] ma_tsk_start
        {
            get { return GC.ga_tsk_start; }
            set { GC.ga_tsk_start = value; }
        }

        public static DateTime[] ma_tsk_cDate
        {
            get { return GC.ga_tsk_cDate; }
            set { GC.ga_tsk_cDate = value; }
        }

        public static int[] ma_tsk_cType
        {
            get { return GC.ga_tsk_cType; }
            set { GC.ga_tsk_cType = value; }
        }

        /// <summary>
        /// In demand mode this is the check for whether an assignment has a risk relationship.
        /// </summary>
        public static int[] ma_trans_a2AG
        {
            get { return GC.ga_trans_a2AG; }
            set { GC.ga_trans_a2AG = value; }
        }

        public static int[] ma_trans_AG2AGID
        {
            get { return GC.ga_trans_AG2AGID; }
            set { GC.ga_trans_AG2AGID = value; }
        }

        public static int[] ma_nrAG_under_risk
        {
            get { return GC.ga_nrAG_under_risk; }
            set { GC.ga_nrAG_under_risk = value; }
        }

        public static int[] ma_act_nrs
        {
            get { return GC.ga_act_nrs; }
            set { GC.ga_act_nrs = value; }
        }

        public static int[] ma_act_nrp
        {
            get { return GC.ga_act_nrp; }
            set { GC.ga_act_nrp = value; }
        }

        public static int[] ma_tsk_nrm
        {
            get { return GC.ga_tsk_nrm; }
            set { GC.ga_tsk_nrm = value; }
        }

        public static int[] ma_trans_AGID2AG
        {
            get { return GC.ga_trans_AGID2AG; }
            set { GC.ga_trans_AGID2AG = value; }
        }

        /// <summary>
        /// Indexed by host unique ID, so a UID beyond the array length throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static int[] ma_trans_UID2t
        {
            get { return GC.ga_trans_UID2t; }
            set { GC.ga_trans_UID2t = value; }
        }

        public static int[] ma_trans_t2a
        {
            get { return GC.ga_trans_t2a; }
            set { GC.ga_trans_t2a = value; }
        }

        public static int[] ma_trans_a2t
        {
            get { return GC.ga_trans_a2t; }
            set { GC.ga_trans_a2t = value; }
        }

        /// <summary>
        /// Indexed by resource unique ID, with the same length rule as ma_trans_UID2t.
        /// </summary>
        public static int[] ma_trans_UID2rx
        {
            get { return GC.ga_trans_UID2rx; }
            set { GC.ga_trans_UID2rx = value; }
        }

        public static double[] ma_rx_ava
        {
            get { return GC.ga_rx_ava; }
            set { GC.ga_rx_ava = value; }
        }

        public static double[] ma_act_dur
        {
            get { return GC.ga_act_dur; }
            set { GC.ga_act_dur = value; }
        }

        public static double[] ma_tsk_fixpen
        {
            get { return GC.ga_tsk_fixpen; }
            set { GC.ga_tsk_fixpen = value; }
        }

        public static double[] ma_tsk_varpen
        {
            get { return GC.ga_tsk_varpen; }
            set { GC.ga_tsk_varpen = value; }
        }

        public static double[] ma_tsk_ADDC
        {
            get { return GC.ga_tsk_ADDC; }
            set { GC.ga_tsk_ADDC = value; }
        }

        public static double[] ma_tsk_IDDC
        {
            get { return GC.ga_tsk_IDDC; }
            set { GC.ga_tsk_IDDC = value; }
        }

        public static double[] ma_tsk_RC
        {
            get { return GC.ga_tsk_RC; }
            set { GC.ga_tsk_RC = value; }
        }

        public static double[] ma_tsk_buffer
        {
            get { return GC.ga_tsk_buffer; }
            set { GC.ga_tsk_buffer = value; }
        }

        public static double[] ma_tsk_addedbuffer
        {
            get { return GC.ga_tsk_addedbuffer; }
            set { GC.ga_tsk_addedbuffer = value; }
        }

        public static DateTime[] ma_start_time
        {
            get { return GC.ga_start_time; }
            set { GC.ga_start_time = value; }
        }

        public static DateTime[] ma_late_end_time
        {
            get { return GC.ga_late_end_time; }
            set { GC.ga_late_end_time = value; }
        }

        public static DateTime[] ma_late_start_time
        {
            get { return GC.ga_late_start_time; }
            set { GC.ga_late_start_time = value; }
        }

        public static double[] ma_tsk_dur
        {
            get { return GC.ga_tsk_dur; }
            set { GC.ga_tsk_dur = value; }
        }

        public static bool[] ma_tsk_deadline
        {
            get { return GC.ga_tsk_deadline; }
            set { GC.ga_tsk_deadline = value; }
        }

        public static bool[] ma_tsk_eday
        {
            get { return GC.ga_tsk_eday; }
            set { GC.ga_tsk_eday = value; }
        }

        public static double[] ma_dur_proj
        {
            get { return GC.ga_dur_proj; }
            set { GC.ga_dur_proj = value; }
        }

        /// <summary>
        /// Used together with the percentile levels stored in mm_PAR.
        /// </summary>
        public static double mv_act_percentile
        {
            get { return GC.gv_act_percentile; }
            set { GC.gv_act_percentile = value; }
        }

        /// <summary>
        /// Other per-row arrays are sized from this count, so changing it without reallocating them
        /// leaves lengths out of step.
        /// </summary>
        public static int mv_nrt
        {
            get { return GC.gv_nrt; }
            set { GC.gv_nrt = value; }
        }

        public static int mv_nrrx
        {
            get { return GC.gv_nrrx; }
            set { GC.gv_nrrx = value; }
        }

        public static int mv_nrAG
        {
            get { return GC.gv_nrAG; }
            set { GC.gv_nrAG = value; }
        }

        public static int mv_max_AG
        {
            get { return GC.gv_max_AG; }
            set { GC.gv_max_AG = value; }
        }

        public static int mv_nrr
        {
            get { return GC.gv_nrr; }
            set { GC.gv_nrr = value; }
        }

        public static int mv_max_nri
        {
            get { return GC.gv_max_nri; }
            set { GC.gv_max_nri = value; }
        }

        public static int mv_max_nri2
        {
            get { return GC.gv_max_nri2; }
            set { GC.gv_max_nri2 = value; }
        }

        public static int mv_max_nrs
        {
            get { return GC.gv_max_nrs; }
            set { GC.gv_max_nrs = value; }
        }

        public static int mv_dur_max
        {
            get { return GC.gv_dur_max; }
            set { GC.gv_dur_max = value; }
        }

        public static int mv_cra
        {
            get { return GC.gv_cra; }
            set { GC.gv_cra = value; }
        }

        public static int mv_tsk_max
        {
            get { return GC.gv_tsk_max; }
            set { GC.gv_tsk_max = value; }
        }

        public static int mv_tsk_min
        {
            get { return GC.gv_tsk_min; }
            set { GC.gv_tsk_min = value; }
        }

        public static int mv_nra
        {
            get { return GC.gv_nra; }
            set { GC.gv_nra = value; }
        }

        public static int mv_nrd
        {
            get { return GC.gv_nrd; }
            set { GC.gv_nrd = value; }
        }

        /// <summary>
        /// Number of the host custom field that holds the AG value; the other custnrfield,
        /// custcostfield and custdurationfield properties follow the same pattern for their own
        /// fields.
        /// </summary>
        public static int mv_custnrfield_AG
        {
            get { return GC.gv_custnrfield_AG; }
            set { GC.gv_custnrfield_AG = value; }
        }

        public static int mv_custnrfield_CDC
        {
            get { return GC.gv_custnrfield_CDC; }
            set { GC.gv_custnrfield_CDC = value; }
        }

        public static int mv_custnrfield_CRIT
        {
            get { return GC.gv_custnrfield_CRIT; }
            set { GC.gv_custnrfield_CRIT = value; }
        }

        public static int mv_custnrfield_AADD
        {
            get { return GC.gv_custnrfield_AADD; }
            set { GC.gv_custnrfield_AADD = value; }
        }

        public static int mv_custnrfield_AIDD
        {
            get { return GC.gv_custnrfield_AIDD; }
            set { GC.gv_custnrfield_AIDD = value; }
        }

        public static int mv_custnrfield_SDP
        {
            get { return GC.gv_custnrfield_SDP; }
            set { GC.gv_custnrfield_SDP = value; }
        }

        public static int mv_custnrfield_DEP
        {
            get { return GC.gv_custnrfield_DEP; }
            set { GC.gv_custnrfield_DEP = value; }
        }

        public static int mv_custcostfield_FP
        {
            get { return GC.gv_custcostfield_FP; }
            set { GC.gv_custcostfield_FP = value; }
        }

        public static int mv_custcostfield_VP
        {
            get { return GC.gv_custcostfield_VP; }
            set { GC.gv_custcostfield_VP = value; }
        }

        public static int mv_custcostfield_EPC
        {
            get { return GC.gv_custcostfield_EPC; }
            set { GC.gv_custcostfield_EPC = value; }
        }

        public static int mv_custcostfield_ADDC
        {
            get { return GC.gv_custcostfield_ADDC; }
            set { GC.gv_custcostfield_ADDC = value; }
        }

        public static int mv_custcostfield_IDDC
        {
            get { return GC.gv_custcostfield_IDDC; }
            set { GC.gv_custcostfield_IDDC = value; }
        }

        public static int mv_custcostfield_ABC
        {
            get { return GC.gv_custcostfield_ABC; }
            set { GC.gv_custcostfield_ABC = value; }
        }

        public static int mv_custcostfield_RC
        {
            get { return GC.gv_custcostfield_RC; }
            set { GC.gv_custcostfield_RC = value; }
        }

        public static int mv_custdurationfield_BUFFER
        {
            get { return GC.gv_custdurationfield_BUFFER; }
            set { GC.gv_custdurationfield_BUFFER = value; }
        }

        public static int mv_custdurationfield_ADDEDBUFFER
        {
            get { return GC.gv_custdurationfield_ADDEDBUFFER; }
            set { GC.gv_custdurationfield_ADDEDBUFFER = value; }
        }

        /// <summary>
        /// Shared flag read by any code that needs it; false until set.
        /// </summary>
        public static bool mv_demo
        {
            get { return GC.gv_demo; }
            set { GC.gv_demo = value; }
        }

        /// <summary>
        /// A null separator reaches any split or join that uses it, so set it before reading text
        /// data.
        /// </summary>
        public static string ms_sep
        {
            get { return GC.gs_sep; }
            set { GC.gs_sep = value; }
        }

        public static string ms_sep_csv
        {
            get { return GC.gs_sep_csv; }
            set { GC.gs_sep_csv = value; }
        }

        /// <summary>
        /// Reads as DateTime.MinValue until assigned.
        /// </summary>
        public static DateTime mdv_deadline
        {
            get { return GC.gdv_deadline; }
            set { GC.gdv_deadline = value; }
        }

        public static DateTime mdv_proj_end
        {
            get { return GC.gdv_proj_end; }
            set { GC.gdv_proj_end = value; }
        }

        public static DateTime mdv_proj_start
        {
            get { return GC.gdv_proj_start; }
            set { GC.gdv_proj_start = value; }
        }

        public static string ms_targetdir
        {
            get { return GC.gs_targetdir; }
            set { GC.gs_targetdir = value; }
        }
    }
}
