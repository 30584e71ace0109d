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
    internal static partial class GC
    {
        /****Input****/
        //0th entry P:~(mu,sigma,P5*=0.00135, Q1* in |min|, Q2* in |min|, low tail* in |min|, Q3* in |min|, Q4* in |min|, upper tail* in |min|, P9995* = 0.99865, beta3) ; w:100% in h

        static string[,] gsm_AG_data;
        static string[,] gsm_PAR_data;
        /// <summary>
        /// Buffer and added buffer are per task and correspond to the custom duration fields
        /// gv_custdurationfield_BUFFER and gv_custdurationfield_ADDEDBUFFER.
        /// </summary>
        static double[] ga_tsk_buffer;
        static double[] ga_tsk_addedbuffer;
        static int gv_custdurationfield_BUFFER;
        static int gv_custdurationfield_ADDEDBUFFER;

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

    }
}
