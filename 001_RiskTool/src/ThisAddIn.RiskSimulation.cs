/*
 * Samples how risks change the durations of project activities, turns the samples into percentage
 * histograms, and loads the settings and CSV tables that feed that work. ReadSystemData fills
 * sizes and the CSV separator in GC members that the other readers use to size arrays and split
 * lines, so it has to run before them. RiskSimulation reads durations, group links and risk
 * parameters from GC members and writes four histogram tables back to GC. ShowActivityGraphs sets
 * GC.mv_cra before each dialog it opens. f_rec_CDC moves buffer amounts between caller-owned
 * arrays using dates from the active Microsoft Project plan.
 */
namespace RiskTool
{
    using System;
    using System.Windows.Forms;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using Office = Microsoft.Office.Core;
    using MSProject = Microsoft.Office.Interop.MSProject;

    using ZedGraph;
    using System.IO;


    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddIn, Microsoft.VisualStudio.Tools.Office.IOfficeEntryPoint, Microsoft.VisualStudio.Tools.Applications.Runtime.IEntryPoint
    {
        /// <summary>
        /// Handles the activity at position lv_rank of la_rank. If that activity is flagged in
        /// la_crit and still holds buffer in la_bucket_end, part or all of that buffer moves to
        /// la_bucket_start. The moved amount is then shared equally among the la_nr_crit[i] indices
        /// listed in row i of lm_crit and added to their la_bucket_end, so a later call for one of
        /// them finds that extra buffer to pass on. lv_dayticks only supplies its Ticks as the
        /// length of one day.
        /// </summary>
        private void f_rec_CDC(int[,] lm_crit, int[] la_nr_crit, bool[] la_crit, int[] la_rank, double[] la_bucket_start, double[] la_bucket_end, 
            DateTime[] la_end_time_base, DateTime[] la_start_time_base, DateTime[] la_end_time_earl, DateTime[] la_start_time_earl, DateTime lv_dayticks, int lv_rank, bool lv_bool)
        {
            // lv_dur_end and lv_dur_start both measure how much longer the early dates run than
            // the baseline dates: the first in working days on the project calendar, the second in
            // plain calendar days.
            double lv_dur_end, lv_dur_start, lv_dur_shift, lv_dur_max;
            int lv_j, i;

            // la_rank maps a position to an activity index, so callers step through activities in
            // whatever order la_rank holds.
            i = la_rank[lv_rank];
            if (la_crit[i] && la_bucket_end[i] > 0)
            {
                // DateDifference returns minutes of working time on the project calendar, so
                // dividing by 60 × HoursPerDay gives working days. Example at 8 hours per day: an
                // early span of 2400 minutes is 5 days and a baseline span of 1440 minutes is 3
                // days, so lv_dur_end is 2.
                lv_dur_end = Convert.ToDouble(Application.DateDifference(la_start_time_earl[i], la_end_time_earl[i], Application.ActiveProject.Calendar)) / (60d * Convert.ToDouble(Application.ActiveProject.HoursPerDay)) -
                Convert.ToDouble(Application.DateDifference(la_start_time_base[i], la_end_time_base[i], Application.ActiveProject.Calendar)) / (60d * Convert.ToDouble(Application.ActiveProject.HoursPerDay));


                // This is the calendar-day change, counting weekends and holidays. Early and
                // baseline spans of 7 calendar days each give 0, which takes the first branch
                // below even when lv_dur_end is not 0.
                lv_dur_start = Convert.ToDouble(((la_end_time_earl[i].Ticks - la_start_time_earl[i].Ticks) - (la_end_time_base[i].Ticks - la_start_time_base[i].Ticks))) / Convert.ToDouble(lv_dayticks.Ticks);

                // When the calendar duration has not changed, or the caller passes lv_bool as
                // true, the whole buffer moves to the start side and nothing stays at the end.
                if (lv_dur_start == 0 | lv_bool)
                {
                    la_bucket_start[i] = la_bucket_end[i];
                    la_bucket_end[i] = 0;
                }
                else if (lv_dur_start > 0)
                {
                    // Growing duration: lv_dur_max takes the smaller of the two growth measures.
                    // Both inner branches compute the same signed start shift, so only lv_dur_max
                    // differs between them.
                    if (lv_dur_start < lv_dur_end)
                    {
                        lv_dur_max = lv_dur_start;
                        // lv_dur_shift is the start shift in working days, negative when the early
                        // start lies before the baseline start. DateDifference is always called
                        // with the earlier date first, and the sign is applied afterwards.
                        if (la_start_time_base[i].Ticks > la_start_time_earl[i].Ticks)
                        {
                            lv_dur_shift = -Convert.ToDouble(Application.DateDifference(la_start_time_earl[i], la_start_time_base[i], Application.ActiveProject.Calendar)) / (60d * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                        }
                        else
                        {
                            lv_dur_shift = Convert.ToDouble(Application.DateDifference(la_start_time_base[i], la_start_time_earl[i], Application.ActiveProject.Calendar)) / (60d * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                        }

                    }
                    else
                    {
                        lv_dur_max = lv_dur_end;
                        if (la_start_time_base[i].Ticks > la_start_time_earl[i].Ticks)
                        {
                            lv_dur_shift = -Convert.ToDouble(Application.DateDifference(la_start_time_earl[i], la_start_time_base[i], Application.ActiveProject.Calendar)) / (60d * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                        }
                        else
                        {
                            lv_dur_shift = Convert.ToDouble(Application.DateDifference(la_start_time_base[i], la_start_time_earl[i], Application.ActiveProject.Calendar)) / (60d * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                        }
                    }

                    // A negative working-day growth is raised to 0 here, so the start shift alone
                    // decides the split. With lv_dur_max at 0 and a shift of 2, the whole buffer
                    // goes to the start side. This clamp exists only in the growing branch.
                    if (lv_dur_max < 0)
                    {
                        lv_dur_max = 0;
                    }
                    // Splits the buffer in the ratio start shift : weight. With a buffer of 4, lv_dur_shift
                    // 1 and lv_dur_max 3, the start side gets 1 and the end side keeps 3.
                    // If lv_dur_shift + lv_dur_max is 0, the division yields NaN or infinity.
                    la_bucket_start[i] = la_bucket_end[i] * lv_dur_shift / (lv_dur_shift + lv_dur_max);
                    // What is not moved stays on the end side, so start plus end still equals the
                    // buffer held before the split.
                    la_bucket_end[i] = la_bucket_end[i] - la_bucket_start[i];
                }
                else
                {
                    // Shrinking duration: lv_dur_max takes the larger of the two measures, with no
                    // clamp afterwards. Example: lv_dur_start -2 and lv_dur_end -1 give lv_dur_max
                    // -1; with a shift of -1 and a buffer of 4, the start side gets 4 × (-1) /
                    // (-2) = 2 and the end side keeps 2.
                    if (lv_dur_start >= lv_dur_end)
                    {
                        lv_dur_max = lv_dur_start;
                        if (la_start_time_base[i].Ticks > la_start_time_earl[i].Ticks)
                        {
                            lv_dur_shift = -Convert.ToDouble(Application.DateDifference(la_start_time_earl[i], la_start_time_base[i], Application.ActiveProject.Calendar)) / (60d * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                        }
                        else
                        {
                            lv_dur_shift = Convert.ToDouble(Application.DateDifference(la_start_time_base[i], la_start_time_earl[i], Application.ActiveProject.Calendar)) / (60d * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                        }
                    }
                    else
                    {
                        lv_dur_max = lv_dur_end;
                        if (la_start_time_base[i].Ticks > la_start_time_earl[i].Ticks)
                        {
                            lv_dur_shift = -Convert.ToDouble(Application.DateDifference(la_start_time_earl[i], la_start_time_base[i], Application.ActiveProject.Calendar)) / (60d * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                        }
                        else
                        {
                            lv_dur_shift = Convert.ToDouble(Application.DateDifference(la_start_time_base[i], la_start_time_earl[i], Application.ActiveProject.Calendar)) / (60d * Convert.ToDouble(Application.ActiveProject.HoursPerDay));
                        }
                    }
                    // Same ratio split as in the growing branch, here using the signed values
                    // chosen in this branch.
                    la_bucket_start[i] = la_bucket_end[i] * lv_dur_shift / (lv_dur_shift + lv_dur_max);
                    la_bucket_end[i] = la_bucket_end[i] - la_bucket_start[i];
                }

                // Shares the moved amount equally. With la_nr_crit[i] at 0 the loop does not run,
                // and the amount stays only in la_bucket_start[i]. Example: moving 3 with 2 listed
                // entries adds 1.5 to each.
                for (lv_j = 0; lv_j < la_nr_crit[i]; lv_j++)
                {
                    la_bucket_end[lm_crit[i, lv_j]] = la_bucket_end[lm_crit[i, lv_j]] + la_bucket_start[i] / la_nr_crit[i];
                }
            }
        }

        /// <summary>
        /// Opens one modal dialog per activity index from 1 to GC.mv_nra - 2, skipping the first
        /// and last index just as the risk passes in RiskSimulation do. GC.mv_cra is set to that
        /// index before each dialog is built. The next dialog opens only after the current one has
        /// closed.
        /// </summary>
        private void ShowActivityGraphs()
        {
            int i;
            for (i = 1; i < GC.mv_nra - 1; i++)
            {
                GC.mv_cra = i;
                ZGraph1 rg2 = new ZGraph1();
                if (rg2.ShowDialog() == DialogResult.OK)
                {

                    // Close runs only on an OK result. Dispose below runs for every dialog, so
                    // each one is released before the next is created.
                    rg2.Close();
                }
                rg2.Dispose();
            }
        }

        /// <summary>
        /// Works on GC.mv_max_nrs runs per activity. Each run starts at the activity's base
        /// duration. Four passes then go over every risk and group pair marked in
        /// GC.mm_AG_under_risk and apply the effect kind in GC.mm_IMP_ID, in the order 1, 2, 0, 3.
        /// The order matters: kind 0 scales durations that kind 1 has already raised, and kind 3
        /// draws from durations after both. Random is seeded from fixed indices at each step, so
        /// the seeds do not change between calls.
        /// </summary>
        private void RiskSimulation()
        {
            // Rows are activities and columns are runs. The unrounded values carry fractions until
            // the rounding step near the end.
            double[,] la_act_dur_unrounded = new double[GC.mv_nra, GC.mv_max_nrs];
            double[,] la_new_act_unrounded = new double[GC.mv_nra, GC.mv_max_nrs];
            double[,] la_delay_unrounded = new double[GC.mv_nra, GC.mv_max_nrs];
            int[,] la_act_dur = new int[GC.mv_nra, GC.mv_max_nrs];
            int[,] la_new_act = new int[GC.mv_nra, GC.mv_max_nrs];
            int[,] la_delay = new int[GC.mv_nra, GC.mv_max_nrs];
            // Histogram counts: rows are activities and a column index is a whole number of
            // duration units, so every rounded result must lie in 0 to GC.mv_dur_max - 1.
            int[,] lm_dur_out = new int[GC.mv_nra, GC.mv_dur_max];
            int[,] lm_dur_act = new int[GC.mv_nra, GC.mv_dur_max];
            int[,] lm_dur_nac = new int[GC.mv_nra, GC.mv_dur_max];
            int[,] lm_dur_del = new int[GC.mv_nra, GC.mv_dur_max];
            double[,] lm_dur_OUT = new double[GC.mv_nra, GC.mv_dur_max];
            double[,] lm_dur_ACT = new double[GC.mv_nra, GC.mv_dur_max];
            double[,] lm_dur_NAC = new double[GC.mv_nra, GC.mv_dur_max];
            double[,] lm_DELAY = new double[GC.mv_nra, GC.mv_dur_max];

            double[] la_duration_unrounded;
            double[] la_durationL;
            double lv_dur_sum;
            double lv_r;
            double lv_probability;

            int i, j, k, l, l_i, lv_n;
            int lv_x;


            la_duration_unrounded = new double[GC.mv_nra];
            la_durationL = new double[GC.mv_nra];

            for (i = 0; i < GC.mv_nra; i++)
            {
                for (j = 0; j < GC.mv_max_nrs; j++)
                {
                    // Every run starts from the same base duration; the risk passes then change
                    // each run on its own.
                    la_act_dur_unrounded[i, j] = GC.ma_act_dur[i];
                    la_new_act_unrounded[i, j] = 0;
                    la_delay_unrounded[i, j] = 0;
                }

                la_duration_unrounded[i] = 0;
                la_durationL[i] = GC.mv_dur_max;
            }

            for (i = 0; i < GC.mv_nra; i++)
            {
                for (j = 0; j < GC.mv_dur_max; j++)
                {
                    lm_dur_out[i, j] = 0;
                    lm_dur_act[i, j] = 0;
                    lm_dur_nac[i, j] = 0;
                    lm_dur_del[i, j] = 0;
                }
            }

            for (i = 0; i < GC.mv_nrr; i++)
            {
                for (j = 0; j < GC.mv_nrAG; j++)
                {
                    if (GC.mm_AG_under_risk[i, j])
                    {

                        if (GC.mm_IMP_ID[i, j] == 1)
                        {
                            // Verdeling Over AG
                            RandomClass = new Random((i * GC.mv_nrAG + j) * (GC.mv_max_nrs));
                            // RandomClass was seeded just above from the risk and group indices
                            // alone. Example: risk 1, group 2, 5 groups and 1000 runs give (1 × 5
                            // + 2) × 1000 = 7000. This first draw is overwritten before it is
                            // read, so it only moves the generator on by one value.
                            lv_probability = RandomClass.NextDouble();

                            lv_dur_sum = 0;
                            for (k = 1; k < GC.mv_nra - 1; k++)
                            {
                                // Activity k belongs to group j when its group, mapped through
                                // GC.ma_trans_AG2AGID, equals j. The k loop leaves out index 0 and
                                // index GC.mv_nra - 1.
                                if (GC.ma_trans_AG2AGID[GC.ma_trans_a2AG[k]] == j)
                                {
                                    lv_dur_sum = lv_dur_sum + GC.ma_act_dur[k];
                                }
                            }

                            for (k = 1; k < GC.mv_nra - 1; k++)
                            {
                                if (GC.ma_trans_AG2AGID[GC.ma_trans_a2AG[k]] == j)
                                {
                                    // Kind 1 adds extra work. Each event hits activity k with a
                                    // chance equal to its share of the group's base duration.
                                    // Example: base durations 2, 3 and 5 give the 3-day activity
                                    // lv_r = 0.3.
                                    lv_r = GC.ma_act_dur[k] / lv_dur_sum;
                                    for (l_i = 0; l_i < GC.mv_max_nrs; l_i++)
                                    {
                                        // Each run draws its own event count. Every event that
                                        // hits adds a fresh triangular sample with parameters 9,
                                        // 10 and 11, so several hits in one run add up.
                                        lv_x = GetPoisson(1, 1 / GC.mm_PAR[i, j, 7]);
                                        for (lv_n = 0; lv_n < lv_x; lv_n++)
                                        {
                                            lv_probability = RandomClass.NextDouble();
                                            double lv_tmp = 0;
                                            if (lv_r > lv_probability)
                                            {
                                                lv_tmp = GetTriangular(GC.mm_PAR[i, j, 9], GC.mm_PAR[i, j, 10], GC.mm_PAR[i, j, 11]);
                                            }
                                            if (GC.mm_IMP_ID[i, j] == 1)
                                            {
                                                {
                                                    la_act_dur_unrounded[k, l_i] += lv_tmp;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Kind 2 sets a delay instead of changing the duration. The delay goes to
            // la_delay_unrounded, which the later passes do not read, so the place of this pass in
            // the order does not affect them.
            for (i = 0; i < GC.mv_nrr; i++)
            {
                for (j = 0; j < GC.mv_nrAG; j++)
                {
                    if (GC.mm_AG_under_risk[i, j])
                    {
                        if (GC.mm_IMP_ID[i, j] == 2)
                        {
                            // Verdeling Over Ag
                            RandomClass = new Random((i * GC.mv_nrAG + j) * (GC.mv_max_nrs));
                            lv_probability = RandomClass.NextDouble();

                            lv_dur_sum = 0;
                            for (k = 1; k < GC.mv_nra - 1; k++)
                            {
                                if (GC.ma_trans_AG2AGID[GC.ma_trans_a2AG[k]] == j)
                                {
                                    // Counts the activities in the group instead of summing
                                    // durations, so each activity has the same chance: with 4
                                    // activities lv_r is 0.25.
                                    lv_dur_sum++;
                                }
                            }

                            for (k = 1; k < GC.mv_nra - 1; k++)
                            {
                                if (GC.ma_trans_AG2AGID[GC.ma_trans_a2AG[k]] == j)
                                {
                                    lv_r = 1 / lv_dur_sum;
                                    for (l_i = 0; l_i < GC.mv_max_nrs; l_i++)
                                    {
                                        lv_x = GetPoisson(1, 1 / GC.mm_PAR[i, j, 7]);
                                        for (lv_n = 0; lv_n < lv_x; lv_n++)
                                        {
                                            lv_probability = RandomClass.NextDouble();
                                            double lv_tmp = 0;
                                            if (lv_r > lv_probability)
                                            {
                                                lv_tmp = GetTriangular(GC.mm_PAR[i, j, 9], GC.mm_PAR[i, j, 10], GC.mm_PAR[i, j, 11]);
                                                // Setting lv_n to lv_x ends the event loop after the
                                                // first hit, so a risk gives at most one delay per
                                                // activity and run.
                                                lv_n = lv_x;
                                            }
                                            // Delays from different risks do not add up; each
                                            // activity and run keeps only the largest delay drawn.
                                            // Example: delays of 2 and 5 from two risks leave 5.
                                            if (lv_tmp > la_delay_unrounded[k, l_i])
                                            {
                                                la_delay_unrounded[k, l_i] = lv_tmp;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Kind 0 scales the duration already sampled for each run. That value includes
            // additions from kind 1 and any scaling from risks handled earlier in this pass.
            for (i = 0; i < GC.mv_nrr; i++)
            {
                for (j = 0; j < GC.mv_nrAG; j++)
                {
                    if (GC.mm_AG_under_risk[i, j])
                    {
                        if (GC.mm_IMP_ID[i, j] == 0)
                        {
                            // Verdeling Over AG
                            RandomClass = new Random((i * GC.mv_nrAG + j) * (GC.mv_max_nrs));
                            lv_probability = RandomClass.NextDouble();

                            for (k = 1; k < GC.mv_nra - 1; k++)
                            {
                                if (GC.ma_trans_AG2AGID[GC.ma_trans_a2AG[k]] == j)
                                {
                                    for (l_i = 0; l_i < GC.mv_max_nrs; l_i++)
                                    {
                                        // The group total is rebuilt for every activity and run
                                        // from the current values. So once one activity in the
                                        // group is scaled, the shares of the activities after it
                                        // under the same risk change.
                                        lv_dur_sum = 0;

                                        for (l = 1; l < GC.mv_nra - 1; l++)
                                        {
                                            if (GC.ma_trans_AG2AGID[GC.ma_trans_a2AG[l]] == j)
                                            {
                                                lv_dur_sum = lv_dur_sum + la_act_dur_unrounded[l, l_i];
                                            }
                                        }


                                        lv_r = la_act_dur_unrounded[k, l_i] / lv_dur_sum;
                                        lv_x = GetPoisson(1, 1 / GC.mm_PAR[i, j, 7]);
                                        for (lv_n = 0; lv_n < lv_x; lv_n++)
                                        {
                                            lv_probability = RandomClass.NextDouble();
                                            // 100 stands for no change: a draw that misses
                                            // multiplies by 100 / 100 = 1.
                                            double lv_tmp = 100;
                                            if (lv_r > lv_probability)
                                            {
                                                // The third parameter is the mean of parameters 10
                                                // and 11. Example: 110 and 150 give 130.
                                                lv_tmp = GetTriangular(GC.mm_PAR[i, j, 9], GC.mm_PAR[i, j, 10], (GC.mm_PAR[i, j, 11] + GC.mm_PAR[i, j, 10]) / 2);
                                                lv_n = lv_x;
                                            }
                                            // The sample is a percentage. Example: 120 turns 5
                                            // days into 6. After a hit, lv_n was set to lv_x, so
                                            // this line runs once more and then the loop stops.
                                            // Each risk therefore scales an activity at most once
                                            // per run.
                                            la_act_dur_unrounded[k, l_i] = la_act_dur_unrounded[k, l_i] * (lv_tmp / 100);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Kind 3: new work. The number of events is Poisson, driven by the sampled duration
            // and parameter 8 (mean days between breakdowns), and each event adds a triangular
            // amount.
            for (i = 0; i < GC.mv_nrr; i++)
            {
                for (j = 0; j < GC.mv_nrAG; j++)
                {
                    if (GC.mm_AG_under_risk[i, j])
                    {
                        if (GC.mm_IMP_ID[i, j] == 3)
                        {
                            // Verdeling Over AG
                            RandomClass = new Random((i * GC.mv_nrAG + j) * (GC.mv_max_nrs));
                            lv_probability = RandomClass.NextDouble();

                            for (k = 1; k < GC.mv_nra - 1; k++)
                            {
                                if (GC.ma_trans_AG2AGID[GC.ma_trans_a2AG[k]] == j)
                                {
                                    for (l_i = 0; l_i < GC.mv_max_nrs; l_i++)
                                    {
                                        // Uses the duration after kinds 1 and 0 as the first
                                        // argument. The result feeds only la_new_act_unrounded and
                                        // leaves the duration unchanged.
                                        lv_x = GetPoisson(la_act_dur_unrounded[k, l_i], GC.mm_PAR[i, j, 8]);
                                        for (lv_n = 0; lv_n < lv_x; lv_n++)
                                        {
                                            double lv_tmp = GetTriangular(GC.mm_PAR[i, j, 9], GC.mm_PAR[i, j, 10], GC.mm_PAR[i, j, 11]);
                                            // Each event adds its own triangular sample, so the
                                            // new work of a run is a sum over its events.
                                            la_new_act_unrounded[k, l_i] += lv_tmp;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }


            // Rounds each unrounded value up or down at random, with the chance of rounding up
            // equal to its fraction part, so the average over many runs keeps the fraction.
            // Example: 4.3 becomes 5 when lv_r is at most 0.3 and 4 otherwise. This loop covers
            // every activity index, including the first and last that the risk passes skip.
            for (i = 0; i < GC.mv_nra; i++)
            {
                for (j = 0; j < GC.mv_max_nrs; j++)
                {
                    // Seeded per activity and run. Example: activity 2, run 7 with 1000 runs gives
                    // 2007. The three draws below come from this one generator in a fixed order:
                    // duration, new work, delay.
                    RandomClass = new Random(i * GC.mv_max_nrs + j);
                    lv_r = RandomClass.NextDouble();
                    if (lv_r > (la_act_dur_unrounded[i, j] - Math.Floor(la_act_dur_unrounded[i, j])))
                    {
                        // Convert.ToInt32 throws OverflowException on NaN or on a double outside
                        // the int range, so a non-finite value from the risk passes stops the
                        // method here.
                        la_act_dur[i, j] = Convert.ToInt32(Math.Floor(la_act_dur_unrounded[i, j]));
                    }
                    else
                    {
                        la_act_dur[i, j] = Convert.ToInt32(Math.Ceiling(la_act_dur_unrounded[i, j]));
                    }
                    // An activity with base work never rounds down to zero; it keeps at least 1.
                    // The non-short-circuit & on two bools gives the same result as &&.
                    if (la_act_dur[i, j] == 0 & GC.ma_act_dur[i] > 0)
                    {
                        la_act_dur[i, j] = 1;
                    }

                    lv_r = RandomClass.NextDouble();
                    if (lv_r > (la_new_act_unrounded[i, j] - Math.Floor(la_new_act_unrounded[i, j])))
                    {
                        la_new_act[i, j] = Convert.ToInt32(Math.Floor(la_new_act_unrounded[i, j]));
                    }
                    else
                    {
                        la_new_act[i, j] = Convert.ToInt32(Math.Ceiling(la_new_act_unrounded[i, j]));
                    }

                    lv_r = RandomClass.NextDouble();
                    if (lv_r > (la_delay_unrounded[i, j] - Math.Floor(la_delay_unrounded[i, j])))
                    {
                        la_delay[i, j] = Convert.ToInt32(Math.Floor(la_delay_unrounded[i, j]));
                    }
                    else
                    {
                        la_delay[i, j] = Convert.ToInt32(Math.Ceiling(la_delay_unrounded[i, j]));
                    }
                }
            }

            for (i = 0; i < GC.mv_nra; i++)
            {
                for (j = 0; j < GC.mv_max_nrs; j++)
                {
                    // The sum of duration, new work and delay picks the bin. A sum of
                    // GC.mv_dur_max or more, or a negative value, throws IndexOutOfRangeException.
                    // Each run adds exactly one count to each of the four tables for activity i.
                    lm_dur_out[i, la_act_dur[i, j] + la_new_act[i, j] + la_delay[i, j]] += 1;
                    lm_dur_act[i, la_act_dur[i, j]] += 1;
                    lm_dur_nac[i, la_new_act[i, j]] += 1;
                    lm_dur_del[i, la_delay[i, j]] += 1;
                }
            }

            for (i = 0; i < GC.mv_nra; i++)
            {
                for (j = 0; j < GC.mv_dur_max; j++)
                {
                    // Turns counts into percentages of runs, so each row sums to 100. Example: 250
                    // of 1000 runs give 25.0. Dividing by a double keeps the fraction that integer
                    // division would drop.
                    lm_dur_OUT[i, j] = 100 * (lm_dur_out[i, j]) / Convert.ToDouble(GC.mv_max_nrs);
                    lm_dur_ACT[i, j] = 100 * (lm_dur_act[i, j]) / Convert.ToDouble(GC.mv_max_nrs);
                    lm_dur_NAC[i, j] = 100 * (lm_dur_nac[i, j]) / Convert.ToDouble(GC.mv_max_nrs);
                    lm_DELAY[i, j] = 100 * (lm_dur_del[i, j]) / Convert.ToDouble(GC.mv_max_nrs);
                }
            }

            // Only these four percentage tables leave the method; the per-run arrays are dropped
            // when it returns.
            GC.mm_dur_out = lm_dur_OUT;
            GC.mm_dur_act = lm_dur_ACT;
            GC.mm_dur_nac = lm_dur_NAC;
            GC.mm_delay = lm_DELAY;

        }

        /// <summary>
        /// Reads the system file in the order ParameterForm writes it: each value sits on the line
        /// after its label line, and the first line is skipped. A bad custom field number only shows a
        /// message; the reading carries on and still returns true.
        /// </summary>
        private bool ReadSystemData()
        {
            string lv_string;
            StreamReader SR;
            // Only IOException is caught, and that covers a missing file or folder. The true
            // argument lets the reader detect the encoding from a byte order mark.
            try { SR = new StreamReader("C:\\RiskTool\\RTV.sys", true); } catch (IOException) { return false; }
            lv_string = SR.ReadLine();
            lv_string = SR.ReadLine();
            // Convert.ToInt32 on a null line gives 0, so a file that ends early leaves zeros
            // instead of throwing. Text that is not a number throws FormatException out of the
            // method.
            GC.mv_mode = Convert.ToInt32(SR.ReadLine());
            lv_string = SR.ReadLine();
            // The CSV readers below split their lines on this separator, so they depend on this
            // method having run.
            GC.ms_sep_csv = SR.ReadLine();
            lv_string = SR.ReadLine();
            // GC.mv_max_nri sizes the arrays in ReadLangData, ReadAGNames, ReadPARQuestions and
            // ReadRiskFile.
            GC.mv_max_nri = Convert.ToInt32(SR.ReadLine());
            lv_string = SR.ReadLine();
            GC.mv_max_nri2 = Convert.ToInt32(SR.ReadLine());
            lv_string = SR.ReadLine();
            // GC.mv_max_nrs and GC.mv_dur_max set the run count and the histogram width that
            // RiskSimulation uses.
            GC.mv_max_nrs = Convert.ToInt32(SR.ReadLine());
            lv_string = SR.ReadLine();
            GC.mv_dur_max = Convert.ToInt32(SR.ReadLine());
            lv_string = SR.ReadLine();
            GC.mv_nrPARfields = Convert.ToInt32(SR.ReadLine());
            lv_string = SR.ReadLine();
            GC.mv_act_percentile = Convert.ToDouble(SR.ReadLine());
            lv_string = SR.ReadLine();
            // Only the exact text 1 turns this on; anything else, including a missing line, gives
            // false.
            GC.mv_baseline = SR.ReadLine() == "1";
            lv_string = SR.ReadLine();
            GC.mv_custnrfield_AG = Convert.ToInt32(SR.ReadLine());
            // Six custom number fields are checked this way, each showing the same message. The
            // CDC field and the cost, duration, finish and flag fields are read without a check.
            if (GC.mv_custnrfield_AG < 1)
            {
                MessageBox.Show("Error Custom Fields (system file)");
            }

            lv_string = SR.ReadLine();
            GC.mv_custnrfield_CDC = Convert.ToInt32(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_custnrfield_CRIT = Convert.ToInt32(SR.ReadLine());
            if (GC.mv_custnrfield_CRIT < 1)
            {
                MessageBox.Show("Error Custom Fields (system file)");
            }

            lv_string = SR.ReadLine();
            GC.mv_custnrfield_AADD = Convert.ToInt32(SR.ReadLine());
            if (GC.mv_custnrfield_AADD < 1)
            {
                MessageBox.Show("Error Custom Fields (system file)");
            }

            lv_string = SR.ReadLine();
            GC.mv_custnrfield_AIDD = Convert.ToInt32(SR.ReadLine());
            if (GC.mv_custnrfield_AIDD < 1)
            {
                MessageBox.Show("Error Custom Fields (system file)");
            }

            lv_string = SR.ReadLine();
            GC.mv_custnrfield_SDP = Convert.ToInt32(SR.ReadLine());
            if (GC.mv_custnrfield_SDP < 1)
            {
                MessageBox.Show("Error Custom Fields (system file)");
            }

            lv_string = SR.ReadLine();
            GC.mv_custnrfield_DEP = Convert.ToInt32(SR.ReadLine());
            if (GC.mv_custnrfield_DEP < 1)
            {
                MessageBox.Show("Error Custom Fields (system file)");
            }

            lv_string = SR.ReadLine();
            GC.mv_custcostfield_FP = Convert.ToInt32(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_custcostfield_VP = Convert.ToInt32(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_custcostfield_EPC = Convert.ToInt32(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_custcostfield_ADDC = Convert.ToInt32(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_custcostfield_IDDC = Convert.ToInt32(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_custcostfield_ABC = Convert.ToInt32(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_custcostfield_RC = Convert.ToInt32(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_custdurationfield_EXTRA_BUFFER = Convert.ToInt32(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_custdurationfield_CURRENT_BUFFER = Convert.ToInt32(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_custdurationfield_CURRENT_INTERNAL_BUFFER = Convert.ToInt32(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_custfinishfield_START_BUFFER = Convert.ToInt32(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_custflagfield_RAILWAY = Convert.ToInt32(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_appraisal_sum = Convert.ToDouble(SR.ReadLine());

            lv_string = SR.ReadLine();
            GC.mv_penalty_formula = Convert.ToInt32(SR.ReadLine());
            SR.Close();
            return true;
        }

        /// <summary>
        /// Reads the text lines of a second system file, after two skipped lines, into
        /// GC.msa_lang_data in file order. The array has GC.mv_max_nri slots, and the loop also
        /// stores the null that marks the end of the file, so k text lines need k + 1 slots. More
        /// lines than that throw IndexOutOfRangeException, and a GC.mv_max_nri of 0 fails on the
        /// first store.
        /// </summary>
        private bool ReadLangData()
        {
            int lv_i = 0;
            string lv_dummy;
            string[] lm_string2;

            StreamReader SR;
            try { SR = new StreamReader("C:\\RiskTool\\RiskTool.sys", true); } catch (IOException) { return false; }
            lv_dummy = SR.ReadLine();
            lv_dummy = SR.ReadLine();
            lm_string2 = new string[GC.mv_max_nri];
            do
            {
                lm_string2[lv_i] = SR.ReadLine();
                lv_i++;
            } while (lm_string2[lv_i - 1] != null);
            GC.msa_lang_data = lm_string2;

            SR.Close();
            return true;
        }

        /// <summary>
        /// Reads group rows after one header line, three fields each. Only the part before each
        /// separator is kept, so a third field needs a trailing separator, and an empty field at
        /// the start of a line is left null. The number of rows must stay below GC.mv_max_nri.
        /// </summary>
        private bool ReadAGNames()
        {
            int lv_i, lv_j;
            string lv_line;
            string[,] lm_AG_data = new string[GC.mv_max_nri, 3];

            StreamReader SR;
            try { SR = new StreamReader("C:\\RiskTool\\Import_Groups.csv", true); } catch (IOException) { return false; }
            // The first read drops the header line and the second gets the first data row. A file
            // with only a header leaves every entry null.
            lv_line = SR.ReadLine();
            lv_line = SR.ReadLine();

            lv_i = 0;
            while (lv_line != null)
            {
                for (lv_j = 0; lv_j < 3; lv_j++)
                {
                    // IndexOf returns -1 when no separator is left and 0 when the field is empty,
                    // and neither case stores a value. Example with ';': A;B;C; gives A, B and C.
                    if (lv_line.IndexOf(GC.ms_sep_csv) > 0)
                    {
                        lm_AG_data[lv_i, lv_j] = lv_line.Substring(0, lv_line.IndexOf(GC.ms_sep_csv));
                    };
                    // Moves past the first separator. With none left, IndexOf is -1 and the whole
                    // remaining text is kept. The step is one character, so the split works for a
                    // one-character separator.
                    lv_line = lv_line.Substring(lv_line.IndexOf(GC.ms_sep_csv) + 1, Convert.ToInt32(lv_line.Length) - lv_line.IndexOf(GC.ms_sep_csv) - 1);
                }
                // Fields after the third are ignored.
                lv_i++;
                lv_line = SR.ReadLine();
            }

            GC.msm_AG_data = lm_AG_data;

            SR.Close();
            return true;
        }

        /// <summary>
        /// Reads question rows after one header line into up to 20 columns, splitting them the
        /// same way as the group data.
        /// </summary>
        private bool ReadPARQuestions()
        {
            int lv_i, lv_j;
            // Fields past the twentieth are ignored, and rows with fewer fields leave their last
            // columns null.
            int tmpmaxnrcolumns = 20;
            string lv_line;
            string[,] lm_PAR_data = new string[GC.mv_max_nri, tmpmaxnrcolumns];

            StreamReader SR;
            try { SR = new StreamReader("C:\\RiskTool\\Import_Questions.csv", true); } catch (IOException) { return false; }
            lv_line = SR.ReadLine();
            lv_line = SR.ReadLine();

            lv_j = 0;
            while (lv_line != null)
            {

                for (lv_i = 0; lv_i < tmpmaxnrcolumns; lv_i++)
                {
                    if (lv_line.IndexOf(GC.ms_sep_csv) > 0)
                    {
                        // Here the row index is lv_j and the column index is lv_i, the reverse of
                        // the other readers' names.
                        lm_PAR_data[lv_j, lv_i] = lv_line.Substring(0, lv_line.IndexOf(GC.ms_sep_csv));
                    };
                    lv_line = lv_line.Substring(lv_line.IndexOf(GC.ms_sep_csv) + 1, Convert.ToInt32(lv_line.Length) - lv_line.IndexOf(GC.ms_sep_csv) - 1);
                }
                lv_j++;
                lv_line = SR.ReadLine();
            }

            GC.msm_PARQuestions = lm_PAR_data;

            SR.Close();
            return true;
        }

        /// <summary>
        /// Reads risk rows after one header line. The first three fields must end in a separator
        /// or the whole read fails. The sixth field may be the plain rest of the line. GC.mv_nrr
        /// counts the rows, so risks read before a failure still stay counted.
        /// </summary>
        private bool ReadRiskFile(string ls_RiskFile)
        {
            int lv_i;
            string lv_line;

            string[,] lm_risk_data = new string[GC.mv_max_nri, 6];

            // Unlike the other readers, opening the file is not guarded, so a missing file throws
            // out of the method.
            StreamReader SR = new StreamReader(ls_RiskFile, true);
            lv_line = SR.ReadLine();
            lv_line = SR.ReadLine();

            // Reset so that only rows of this file are counted.
            GC.mv_nrr = 0;
            while (lv_line != null)
            {
                for (lv_i = 0; lv_i < 6; lv_i++)
                {
                    // A field is taken only when its separator sits after position 0. An empty
                    // first, second or third field therefore also takes the error branch below,
                    // because IndexOf returns 0 for it.
                    if (lv_line.IndexOf(GC.ms_sep_csv) > 0)
                    {
                        lm_risk_data[GC.mv_nrr, lv_i] = lv_line.Substring(0, lv_line.IndexOf(GC.ms_sep_csv));
                    }
                    else
                        if (lv_i < 3)
                    {
                        MessageBox.Show("Error in Risk File (.csv)");
                        SR.Close();
                        // On this return GC.msm_risk_data is left as it was, so it may not match
                        // GC.mv_nrr.
                        return false;
                    }
                    else if (lv_i == 5)
                    {
                        // A sixth field without a trailing separator takes the rest of the line; a
                        // fourth or fifth without one stays null. Example with ';':
                        // R1;A;2;x;y;text gives R1, A, 2, x, y and text.
                        lm_risk_data[GC.mv_nrr, lv_i] = lv_line;
                    }
                    lv_line = lv_line.Substring(lv_line.IndexOf(GC.ms_sep_csv) + 1, Convert.ToInt32(lv_line.Length) - lv_line.IndexOf(GC.ms_sep_csv) - 1);
                }
                // The count rises after each full row, so GC.mv_nrr also serves as the next row
                // index. More than GC.mv_max_nri rows throw IndexOutOfRangeException.
                GC.mv_nrr++;
                lv_line = SR.ReadLine();
            }

            GC.msm_risk_data = lm_risk_data;

            SR.Close();
            return true;
        }

    }
}
