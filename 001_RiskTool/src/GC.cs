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

        public static string[,] msm_AG_data
        {
            get { return GC.gsm_AG_data; }
            set { GC.gsm_AG_data = value; }
        }
    }
}
