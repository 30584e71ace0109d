/*
 * Computes late start and late end dates for a network of activities by working backwards from the
 * end in layers, with one recursive call per layer and Microsoft Project's calendar arithmetic. A
 * call takes the activities of the current layer, sets their bits in a finished mask and toggles
 * them out of a busy mask. It then examines each predecessor of those activities. A predecessor
 * whose successors are all finished is marked busy, given the earliest end its successor links
 * allow, and then adjusted by its constraint type. The busy activities with the latest late start
 * become the next layer, and the method calls itself on them. The masks, the date arrays and
 * la_fin_act are passed by reference through the recursion, so each layer builds on the results of
 * the previous one.
 */
using System;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;
using MSProject = Microsoft.Office.Interop.MSProject;
//Import the calendar layer from the PJ library
using Microsoft.Office.Interop.MSProject;

namespace RiskTool
{
    public sealed partial class ThisAddIn
    {
        /// <summary>
        /// Handles one layer of the backward pass. Activity index i is stored in the bit masks at
        /// row i / lv_binnr, with bit value la_bin[i % lv_binnr]. la_bin_fin, la_bin_bus and each
        /// row of lm_bin_suc use this layout across lv_nrb rows. lda_end_temp and lda_start_temp
        /// are scratch arrays indexed by a successor's position in the successor list, so they need
        /// at least as many entries as the largest successor count. Results are written in place
        /// into la_end_time_late and la_start_time_late.
        /// </summary>
        private void f_rec_late(DateTime lv_project_early_end, int[,] lm_bin_suc, int[] la_bin_fin, int[] la_bin_bus, int[] la_bin, DateTime[] la_end_time_late, DateTime[] la_start_time_late, DateTime[] lda_end_temp, DateTime[] lda_start_temp, int[] la_dur_act, int[] la_dur_nac, int[] la_delay, int[] la_fin_act, int lv_nrb, int lv_nr_fin_act, int lv_binnr)
        {
            // The lag is moved on the successor's calendar and the duration on the predecessor's
            // calendar.
            Calendar lca_pre, lca_suc;
            // Despite its name, this ends up holding the latest late start among busy activities,
            // and that value selects the next layer.
            DateTime late_end_temp;
            // Lag and duration are treated as days: plain AddDays in the elapsed branches, and 60
            // * HoursPerDay minutes per day in the working-time branches.
            double lv_dur_norm, lv_lag_f, lv_ncd_f;
            // When true, the predecessor's duration is applied as calendar days with AddDays
            // instead of working minutes.
            bool lv_start_on_edate;

            // lv_row is the predecessor activity and lv_col one of its successors; lv_pre and
            // lv_suc are their indices into the GC task and link tables, where -1 means there is
            // no entry.
            int lv_row, lv_col, lv_pre, lv_suc, lv_row_bin, lv_col_bin;

            //Update der Bin-Variablen je Binärzeile wird gesetzt wenn ein uantz aus dem Row-Inidze als Vorgänger verschwindet
            for (int lv_cnt = 0; lv_cnt < lv_nr_fin_act; lv_cnt++)
            {
                //Binary Teile bauen
                lv_row_bin = Convert.ToInt32(Math.Floor(Convert.ToDouble(la_fin_act[lv_cnt]) / Convert.ToDouble(lv_binnr))); //Zeilennummer des Binärmaskenwertes
                // Worked example with lv_binnr 32: activity 70 gives row floor(70 / 32) = 2 and
                // column 70 - 64 = 6.
                lv_col_bin = la_fin_act[lv_cnt] - lv_binnr * lv_row_bin; //Spaltenummer des Binärmaskenwertes
                //bus und fin vektoren updaten
                la_bin_bus[lv_row_bin] = la_bin_bus[lv_row_bin] ^ la_bin[lv_col_bin]; //Kein Nachfolger mehr ist als schon busy markiert. la_bin(lv_col_bin), weil der Zeilenvektor zur Addierung bei jeder Zeile von vorne beginnt. Das Binär-Produkt aus bus und der aktuellen Spalte muss 0 sein (0 + 1) oder (1 + 0) oder (0,0)
                // The XOR above clears the busy bit only if it was already set. Layers collected
                // at the end of each call come from busy activities, so for them the XOR always
                // clears. The OR leaves the finished bit set even if an entry repeats.
                la_bin_fin[lv_row_bin] = la_bin_fin[lv_row_bin] | la_bin[lv_col_bin]; //In der binary finisch Matix ist jetzt eine 1 an jeder in lv_fin_act angeführten stelle. Bei der anschließenden Abfrage der forwärts expandierenden Vorgänger werden die fertigen an dieser stelle mit 1 kodiert sein
            }

            //Binärmatrix-Operation
            for (int lv_fin_cnt = 0; lv_fin_cnt < lv_nr_fin_act; lv_fin_cnt++)
            {
                // For each activity in this layer, walks its predecessors: GC.ma_act_nrp gives the
                // count and GC.mm_act_pre_ID lists them.
                for (int lv_nrs_cnt = 0; lv_nrs_cnt < GC.ma_act_nrp[la_fin_act[lv_fin_cnt]]; lv_nrs_cnt++)
                {
                    lv_row = GC.mm_act_pre_ID[la_fin_act[lv_fin_cnt], lv_nrs_cnt];
                    // Maps the predecessor activity into the GC task tables; -1 means it has no
                    // entry there.
                    lv_pre = GC.ma_trans_a2t[lv_row];
                    // The predecessor's duration is the sum of three parts, for example 3 + 1 + 0
                    // = 4 days. A sum of zero sends every placement below to the plain AddDays
                    // branches.
                    lv_dur_norm = Convert.ToDouble(la_dur_act[lv_row] + la_dur_nac[lv_row] + la_delay[lv_row]);

                    if (lv_pre > -1)
                    {
                        lca_pre = GC.mca_tsk_cld[lv_pre];
                        // Without a task entry the duration is always applied in working time on
                        // the project calendar.
                        lv_start_on_edate = GC.ma_tsk_eday[lv_pre];
                    }
                    else
                    {
                        // Falls back to the active project's calendar when there is no task entry.
                        lca_pre = Application.ActiveProject.Calendar;
                        lv_start_on_edate = false;
                    }


                    // This counter is reused first by the mask check and then by the successor
                    // loop.
                    int lv_cnt;
                    // Stays true only if, in every mask row, each successor bit of the predecessor
                    // is also set in the finished mask.
                    bool check_succ = true;
                    //Prüfe, ob die Nachfolger des Vorgängers der aktuellen neuen Vorgänger fertig sind
                    for (lv_cnt = 0; lv_cnt < lv_nrb; lv_cnt++)
                    {
                        // Example: successor bits 0b0110 AND finished bits 0b0100 gives 0b0100,
                        // which differs from 0b0110. The predecessor therefore waits for the layer
                        // in which its last successor finishes.
                        if ((la_bin_fin[lv_cnt] & lm_bin_suc[lv_row, lv_cnt]) != lm_bin_suc[lv_row, lv_cnt])
                        {
                            //Vorgänger ist noch nicht fertig.
                            check_succ = false;
                        }
                    }

                    // The predecessor is placed only after all its successors have late dates. If
                    // it is reached again from another activity in the same layer, it is
                    // recomputed against its already stored late end.
                    if (check_succ) //Wenn alle Prüfungen bestanden, sonst nächsten PÜV
                    {
                        //Mache den Vorgänger zum Fertig
                        lv_row_bin = Convert.ToInt32(Math.Floor(Convert.ToDouble(lv_row) / Convert.ToDouble(lv_binnr))); //Zeilennummer des Binärmaskenwertes
                        lv_col_bin = lv_row - lv_binnr * lv_row_bin; //Spaltenummer des Binärmaskenwertes
                        // Marks the predecessor busy, which makes it a candidate for the next
                        // layer chosen at the end of this call.
                        la_bin_bus[lv_row_bin] = la_bin_bus[lv_row_bin] | la_bin[lv_col_bin];

                        // Becomes true once some successor gives an end no later than the stored
                        // late end; from then on the project-end clamp is skipped for this
                        // predecessor.
                        bool lv_dc = false;
                        // Each successor produces one candidate end and start, stored at the
                        // successor's position in the scratch arrays.
                        for (lv_cnt = 0; lv_cnt < GC.ma_act_nrs[lv_row]; lv_cnt++)
                        {
                            lv_col = GC.mm_act_suc_ID[lv_row, lv_cnt];
                            lv_suc = GC.ma_trans_a2t[lv_col];
                            if (lv_suc > -1)
                            {
                                // The successor's calendar is used only to move the lag.
                                lca_suc = GC.mca_tsk_cld[lv_suc];
                            }
                            else
                            {
                                lca_suc = Application.ActiveProject.Calendar;
                            }
                            // Default candidate end. Only the branch for a successor without a
                            // task entry keeps it, and so does an undefined link type.
                            lda_end_temp[lv_cnt] = lv_project_early_end;


                            // A predecessor without a task entry is reduced to a zero-length point
                            // at its successor's late start.
                            if (lv_pre == -1)
                            {
                                lda_end_temp[lv_cnt] = la_start_time_late[lv_col];
                                lda_start_temp[lv_cnt] = lda_end_temp[lv_cnt];
                            }
                            else if (lv_suc > -1)
                            {
                                // The lag is read from the link tables for this predecessor and
                                // successor pair.
                                lv_lag_f = GC.mm_td_lag[lv_pre, lv_suc];
                                // Negative lags use this magnitude with DateAdd, so the date moves
                                // forward instead of back.
                                lv_ncd_f = Math.Abs(lv_lag_f);

                                // Type 0 anchors the predecessor's end on the successor's late
                                // end.
                                if (GC.mm_td_type[lv_pre, lv_suc] == 0)
                                {
                                    // Elapsed or zero-duration predecessor: the duration is
                                    // subtracted as calendar days, not working time.
                                    if (lv_start_on_edate || lv_dur_norm == 0)
                                    {
                                        // Working-time lag: converted to minutes as 60 *
                                        // HoursPerDay * lag on the successor's calendar. With 8
                                        // hours per day, a lag of 2 is 960 minutes.
                                        if (!GC.mm_td_lag_eday[lv_pre, lv_suc])
                                        {
                                            if (lv_lag_f >= 0)
                                            {
                                                // A non-negative lag places the predecessor's end
                                                // that many working minutes before the successor's
                                                // late end.
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(la_end_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_lag_f, lca_suc));
                                                lda_start_temp[lv_cnt] = lda_end_temp[lv_cnt].AddDays(-lv_dur_norm);
                                            }
                                            else
                                            {
                                                // Negative lag: the predecessor's end falls after
                                                // the successor's late end by the lag's magnitude.
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(la_end_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_ncd_f, lca_suc));
                                                lda_start_temp[lv_cnt] = lda_end_temp[lv_cnt].AddDays(-lv_dur_norm);
                                            }
                                        }
                                        else
                                        {
                                            // Elapsed-day lag: subtracted as calendar days without
                                            // regard to working time; a negative lag moves the
                                            // date forward.
                                            lda_end_temp[lv_cnt] = la_end_time_late[lv_col].AddDays(-lv_lag_f);
                                            lda_start_temp[lv_cnt] = lda_end_temp[lv_cnt].AddDays(-lv_dur_norm);
                                        }
                                    }
                                    else
                                    {
                                        // Predecessor with a working-time duration: the duration
                                        // is subtracted in working minutes on its own calendar.
                                        if (!GC.mm_td_lag_eday[lv_pre, lv_suc])
                                        {
                                            if (lv_lag_f >= 0)
                                            {
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(la_end_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_lag_f, lca_suc));
                                                // Example: 4 days at 8 hours per day subtracts 1920
                                                // working minutes from the candidate end.
                                                lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                                // Stepping back one working minute and then forward
                                                // one moves an end that sits at the opening of a
                                                // working period to the close of the previous
                                                // period. An end inside working time stays
                                                // unchanged.
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 1, lca_pre));
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[lv_cnt], 1, lca_pre));
                                            }
                                            else
                                            {
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(la_end_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_ncd_f, lca_suc));
                                                lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 1, lca_pre));
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[lv_cnt], 1, lca_pre));
                                            }
                                        }
                                        else
                                        {
                                            // Elapsed lag, then the working-time duration and the
                                            // end snapping, as in the branches above.
                                            lda_end_temp[lv_cnt] = la_end_time_late[lv_col].AddDays(-lv_lag_f);
                                            lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                            lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 1, lca_pre));
                                            lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[lv_cnt], 1, lca_pre));
                                        }
                                    }
                                }
                                else if (GC.mm_td_type[lv_pre, lv_suc] == 1)
                                {
                                    // Type 1 anchors the predecessor's end on the successor's late
                                    // start instead of its late end; otherwise the branches match
                                    // type 0.
                                    if (lv_start_on_edate || lv_dur_norm == 0)
                                    {
                                        if (!GC.mm_td_lag_eday[lv_pre, lv_suc])
                                        {
                                            if (lv_lag_f >= 0)
                                            {
                                                // The successor's late start moved back by the lag
                                                // gives the predecessor's end.
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(la_start_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_lag_f, lca_suc));
                                                lda_start_temp[lv_cnt] = lda_end_temp[lv_cnt].AddDays(-lv_dur_norm);
                                            }
                                            else
                                            {
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(la_start_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_ncd_f, lca_suc));
                                                lda_start_temp[lv_cnt] = lda_end_temp[lv_cnt].AddDays(-lv_dur_norm);
                                            }
                                        }
                                        else
                                        {
                                            // Elapsed lag taken directly from the successor's late
                                            // start.
                                            lda_end_temp[lv_cnt] = la_start_time_late[lv_col].AddDays(-lv_lag_f);
                                            lda_start_temp[lv_cnt] = lda_end_temp[lv_cnt].AddDays(-lv_dur_norm);
                                        }
                                    }
                                    else
                                    {
                                        if (!GC.mm_td_lag_eday[lv_pre, lv_suc])
                                        {
                                            if (lv_lag_f >= 0)
                                            {
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(la_start_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_lag_f, lca_suc));
                                                // The start is the end minus the duration in working
                                                // minutes, followed by the same one-minute end
                                                // snapping.
                                                lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 1, lca_pre));
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[lv_cnt], 1, lca_pre));
                                            }
                                            else
                                            {
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(la_start_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_ncd_f, lca_suc));
                                                lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 1, lca_pre));
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[lv_cnt], 1, lca_pre));
                                            }
                                        }
                                        else
                                        {
                                            lda_end_temp[lv_cnt] = la_start_time_late[lv_col].AddDays(-lv_lag_f);
                                            lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                            lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 1, lca_pre));
                                            lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[lv_cnt], 1, lca_pre));
                                        }
                                    }
                                }
                                else if (GC.mm_td_type[lv_pre, lv_suc] == 2)
                                {
                                    // Type 2 anchors the predecessor's start on the successor's
                                    // late end. The end is found by adding the duration forward,
                                    // without the one-minute snapping.
                                    if (lv_start_on_edate || lv_dur_norm == 0)
                                    {
                                        if (!GC.mm_td_lag_eday[lv_pre, lv_suc])
                                        {
                                            if (lv_lag_f >= 0)
                                            {
                                                // Start is the successor's late end moved back by
                                                // the lag on the successor's calendar.
                                                lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(la_end_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_lag_f, lca_suc));
                                                lda_end_temp[lv_cnt] = lda_start_temp[lv_cnt].AddDays(lv_dur_norm);
                                            }
                                            else
                                            {
                                                lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(la_end_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_ncd_f, lca_suc));
                                                // Calendar-day duration added forward from the
                                                // start.
                                                lda_end_temp[lv_cnt] = lda_start_temp[lv_cnt].AddDays(lv_dur_norm);
                                            }
                                        }
                                        else
                                        {
                                            // Elapsed lag: calendar days subtracted from the
                                            // successor's late end.
                                            lda_start_temp[lv_cnt] = la_end_time_late[lv_col].AddDays(-lv_lag_f);
                                            lda_end_temp[lv_cnt] = lda_start_temp[lv_cnt].AddDays(lv_dur_norm);
                                        }
                                    }
                                    else
                                    {
                                        if (!GC.mm_td_lag_eday[lv_pre, lv_suc])
                                        {
                                            if (lv_lag_f >= 0)
                                            {
                                                lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(la_end_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_lag_f, lca_suc));
                                                // End is the start plus the duration in working
                                                // minutes on the predecessor's calendar.
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[lv_cnt], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                            }
                                            else
                                            {
                                                lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(la_end_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_ncd_f, lca_suc));
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[lv_cnt], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                            }
                                        }
                                        else
                                        {
                                            lda_start_temp[lv_cnt] = la_end_time_late[lv_col].AddDays(-lv_lag_f);
                                            lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[lv_cnt], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                        }
                                    }
                                }
                                else if (GC.mm_td_type[lv_pre, lv_suc] == 3)
                                {
                                    // Type 3 anchors the predecessor's start on the successor's
                                    // late start; otherwise it follows type 2.
                                    if (lv_start_on_edate || lv_dur_norm == 0)
                                    {
                                        if (!GC.mm_td_lag_eday[lv_pre, lv_suc])
                                        {
                                            if (lv_lag_f >= 0)
                                            {
                                                // Start is the successor's late start moved back by
                                                // the lag.
                                                lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(la_start_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_lag_f, lca_suc));
                                                lda_end_temp[lv_cnt] = lda_start_temp[lv_cnt].AddDays(lv_dur_norm);
                                            }
                                            else
                                            {
                                                lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(la_start_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_ncd_f, lca_suc));
                                                lda_end_temp[lv_cnt] = lda_start_temp[lv_cnt].AddDays(lv_dur_norm);
                                            }
                                        }
                                        else
                                        {
                                            // Elapsed lag taken from the successor's late start.
                                            lda_start_temp[lv_cnt] = la_start_time_late[lv_col].AddDays(-lv_lag_f);
                                            lda_end_temp[lv_cnt] = lda_start_temp[lv_cnt].AddDays(lv_dur_norm);
                                        }
                                    }
                                    else
                                    {
                                        if (!GC.mm_td_lag_eday[lv_pre, lv_suc])
                                        {
                                            if (lv_lag_f >= 0)
                                            {
                                                lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(la_start_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_lag_f, lca_suc));
                                                // Working-time duration added forward on the
                                                // predecessor's calendar.
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[lv_cnt], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                            }
                                            else
                                            {
                                                lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(la_start_time_late[lv_col], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_ncd_f, lca_suc));
                                                lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[lv_cnt], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                            }
                                        }
                                        else
                                        {
                                            lda_start_temp[lv_cnt] = la_start_time_late[lv_col].AddDays(-lv_lag_f);
                                            lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(lda_start_temp[lv_cnt], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other type only shows a message. The candidate end then
                                    // still holds the project early end set above, and the
                                    // comparison below uses it.
                                    MessageBox.Show("Dependency type not defined");
                                }
                            }

                            else
                            {
                                // Successor without a task entry: the candidate end stays at the
                                // project early end, and only the start is derived from it.
                                if (lv_start_on_edate || lv_dur_norm == 0)
                                {
                                    lda_start_temp[lv_cnt] = lda_end_temp[lv_cnt].AddDays(-lv_dur_norm);
                                }
                                else
                                {
                                    // Working-time duration subtracted from the project early end,
                                    // followed by the one-minute end snapping.
                                    lda_start_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                    lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateSubtract(lda_end_temp[lv_cnt], 1, lca_pre));
                                    lda_end_temp[lv_cnt] = Convert.ToDateTime(Application.DateAdd(lda_end_temp[lv_cnt], 1, lca_pre));
                                }
                            }

                            // Keeps the smallest candidate end across all successors; equal ticks
                            // also replace. This works only if the stored late end starts no
                            // earlier than the candidates, because otherwise nothing is accepted.
                            if (lda_end_temp[lv_cnt].Ticks <= la_end_time_late[lv_row].Ticks)
                            {
                                //Keine neue Vorgänger EAP oder SSP
                                la_end_time_late[lv_row] = lda_end_temp[lv_cnt];
                                // Start and end are copied from the same candidate, so the stored
                                // pair stays consistent.
                                la_start_time_late[lv_row] = lda_start_temp[lv_cnt];
                                // Blocks the project-end clamp for the remaining successors of
                                // this predecessor.
                                lv_dc = true;
                            }

                            else if ((lda_end_temp[lv_cnt].Ticks > GC.mdv_proj_end.Ticks) & (!lv_dc))
                            {
                                //Wenn Vorgänger bis ans Ende des Projekts verschoben (sehr selten, WICHTIG - Überschüsse landen am Ende des Projekts (od. in 2020))
                                la_end_time_late[lv_row] = GC.mdv_proj_end;
                                // Clamped to GC.mdv_proj_end only while no candidate has been
                                // accepted yet. The start is then derived again from the clamped
                                // end with the same duration rules.
                                if (lv_start_on_edate || lv_dur_norm == 0)
                                {
                                    la_start_time_late[lv_row] = la_end_time_late[lv_row].AddDays(-lv_dur_norm);
                                }
                                else
                                {
                                    // Working-time duration subtracted from the clamped end,
                                    // followed by the end snapping.
                                    la_start_time_late[lv_row] = Convert.ToDateTime(Application.DateSubtract(la_end_time_late[lv_row], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                    la_end_time_late[lv_row] = Convert.ToDateTime(Application.DateSubtract(la_end_time_late[lv_row], 1, lca_pre));
                                    la_end_time_late[lv_row] = Convert.ToDateTime(Application.DateAdd(la_end_time_late[lv_row], 1, lca_pre));
                                }
                            }
                        }

                        //Prüfung, ob der Vorgänger ein Constraint außer As-Soon hat. Rückwärtsrechnung muss an der korrekten Stelle starten!
                        if (lv_pre > -1)
                        {
                            // Constraints are applied after all successors are merged, so a
                            // constraint date overrides the link-derived dates. Types 0, 1, 4 and
                            // 6 leave the dates unchanged.
                            if (GC.ma_tsk_cType[lv_pre] == 1)
                            {
                                //Wenn es's Vorgängers As-Late-As-Possible ist: (Keine Aktion erforderlich)
                            }
                            else if (GC.ma_tsk_cType[lv_pre] == 0)
                            {
                                //Wenn es's Vorgängers As-Soon-As-Possible ist: (Keine Aktion erforderlich)
                            }
                            else if (GC.ma_tsk_cType[lv_pre] == 2)
                            {
                                //Wenn es's Vorgängers Start Exactly ist: Rückrechunung ab diesem Datum: 
                                if (la_start_time_late[lv_row].Ticks < GC.ma_tsk_cDate[lv_pre].Ticks)
                                {
                                    //Keine neue Vorgänger EAP oder SSP
                                }
                                else
                                {
                                    // Type 2: if the late start is at or after the constraint
                                    // date, it is set to that date and the end is recomputed; an
                                    // earlier start is kept.
                                    la_start_time_late[lv_row] = GC.ma_tsk_cDate[lv_pre];
                                    if ((!lv_start_on_edate) & (lv_dur_norm > 0))
                                    {
                                        // End is derived forward from the constrained start in
                                        // working minutes.
                                        la_end_time_late[lv_row] = Convert.ToDateTime(Application.DateAdd(la_start_time_late[lv_row], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                        // Stepping forward one working minute and back one moves a
                                        // start that sits at the close of a working period to the
                                        // opening of the next one.
                                        la_start_time_late[lv_row] = Convert.ToDateTime(Application.DateAdd(la_start_time_late[lv_row], 1, lca_pre));
                                        la_start_time_late[lv_row] = Convert.ToDateTime(Application.DateSubtract(la_start_time_late[lv_row], 1, lca_pre));
                                    }
                                    else
                                    {
                                        // Elapsed or zero duration: the end is the start plus
                                        // calendar days.
                                        la_end_time_late[lv_row] = la_start_time_late[lv_row].AddDays(lv_dur_norm); //Daten mit Zeitwerten (Nicht null)
                                    }
                                }
                            }
                            else if (GC.ma_tsk_cType[lv_pre] == 3)
                            {
                                //Wenn es's Vorgängers As-Finish-Exactly ist: Rückrechunung ab diesem Datum: 
                                if (la_end_time_late[lv_row].Ticks < GC.ma_tsk_cDate[lv_pre].Ticks)
                                {
                                    //Keine neue Vorgänger EAP oder SSP
                                }
                                else
                                {
                                    // Type 3: if the late end is at or after the constraint date,
                                    // it is set to that date and the start is derived again.
                                    la_end_time_late[lv_row] = GC.ma_tsk_cDate[lv_pre];
                                    if ((!lv_start_on_edate) & (lv_dur_norm > 0))
                                    {
                                        // Working-time duration subtracted, followed by the
                                        // one-minute end snapping.
                                        la_start_time_late[lv_row] = Convert.ToDateTime(Application.DateSubtract(la_end_time_late[lv_row], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                        la_end_time_late[lv_row] = Convert.ToDateTime(Application.DateSubtract(la_end_time_late[lv_row], 1, lca_pre));
                                        la_end_time_late[lv_row] = Convert.ToDateTime(Application.DateAdd(la_end_time_late[lv_row], 1, lca_pre));
                                    }
                                    else
                                    {
                                        // Elapsed or zero duration: the start is the end minus
                                        // calendar days.
                                        la_start_time_late[lv_row] = la_end_time_late[lv_row].AddDays(-lv_dur_norm);
                                    }
                                }
                            }
                            else if (GC.ma_tsk_cType[lv_pre] == 4)
                            {
                                //Wenn es's Vorgängers Start-No-Earlier-Than ist: Wenn früheres Datum BLEIBT bestehen.
                                if (la_start_time_late[lv_row].Ticks < GC.ma_tsk_cDate[lv_pre].Ticks)
                                {
                                    //(Keine Aktion erforderlich)
                                }
                            }
                            else if (GC.ma_tsk_cType[lv_pre] == 5)
                            {
                                //Wenn es's Vorgängers Start-No-Later-Than ist: Wenn späteres Datum VERWENDET wird.
                                if (la_start_time_late[lv_row].Ticks > GC.ma_tsk_cDate[lv_pre].Ticks)
                                {
                                    //Wenn später als in der Terminplanung eingestellt, dann setze den späteren Startzeitpunkt: Rückrechunung ab diesem Datum: 
                                    la_start_time_late[lv_row] = GC.ma_tsk_cDate[lv_pre];
                                    // Type 5 applies only when the late start is strictly later
                                    // than the date, and then recomputes exactly as type 2 does.
                                    if ((!lv_start_on_edate) & (lv_dur_norm > 0))
                                    {
                                        la_end_time_late[lv_row] = Convert.ToDateTime(Application.DateAdd(la_start_time_late[lv_row], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                        // Snaps the constrained start forward off the close of a
                                        // working period.
                                        la_start_time_late[lv_row] = Convert.ToDateTime(Application.DateAdd(la_start_time_late[lv_row], 1, lca_pre));
                                        la_start_time_late[lv_row] = Convert.ToDateTime(Application.DateSubtract(la_start_time_late[lv_row], 1, lca_pre));
                                    }
                                    else
                                    {
                                        la_end_time_late[lv_row] = la_start_time_late[lv_row].AddDays(lv_dur_norm); //Daten mit Zeitwerten (Nicht null)
                                    }
                                }
                                else
                                {
                                    //Keine neue Vorgänger EAP oder SSP
                                }
                            }
                            else if (GC.ma_tsk_cType[lv_pre] == 6)
                            {
                                //Wenn es's Vorgängers Finish-No-Earlier-Than ist: Wenn früheres Datum BLEIBT bestehen.
                                if (la_end_time_late[lv_row].Ticks < GC.ma_tsk_cDate[lv_pre].Ticks)
                                {
                                    //(Keine Aktion erforderlich)
                                }
                            }
                            else if (GC.ma_tsk_cType[lv_pre] == 7)
                            {
                                //Wenn es's Vorgängers Finish-No-Later-Than ist: Wenn späteres Datum VERWENDET wird.
                                if (la_end_time_late[lv_row].Ticks > GC.ma_tsk_cDate[lv_pre].Ticks)
                                {
                                    //Wenn später als in der Terminplanung eingestellt, dann setze den späteren Startzeitpunkt: Rückrechunung ab diesem Datum: 
                                    la_end_time_late[lv_row] = GC.ma_tsk_cDate[lv_pre];
                                    // Type 7 applies only when the late end is strictly later than
                                    // the date, and then recomputes as type 3 does.
                                    if ((!lv_start_on_edate) & (lv_dur_norm > 0))
                                    {
                                        la_start_time_late[lv_row] = Convert.ToDateTime(Application.DateSubtract(la_end_time_late[lv_row], 60 * Convert.ToDouble(Application.ActiveProject.HoursPerDay) * lv_dur_norm, lca_pre));
                                        // Snaps the constrained end back onto the close of the
                                        // last worked period.
                                        la_end_time_late[lv_row] = Convert.ToDateTime(Application.DateSubtract(la_end_time_late[lv_row], 1, lca_pre));
                                        la_end_time_late[lv_row] = Convert.ToDateTime(Application.DateAdd(la_end_time_late[lv_row], 1, lca_pre));
                                    }
                                    else
                                    {
                                        la_start_time_late[lv_row] = la_end_time_late[lv_row].AddDays(-lv_dur_norm);
                                    }
                                }
                                else
                                {
                                    //Keine neue Vorgänger EAP oder SSP
                                }
                            }
                        }
                    }
                }
            }

            //Check for finished late end times
            late_end_temp = DateTime.MinValue;
            // Scans all GC.mv_nra activities. Starting from DateTime.MinValue, any busy activity
            // raises the value.
            for (int lv_cnt = 0; lv_cnt < GC.mv_nra; lv_cnt++)
            {    
                //Binary Teile bauen
                lv_row_bin = Convert.ToInt32(Math.Floor(Convert.ToDouble(lv_cnt) / Convert.ToDouble(lv_binnr))); //Zeilennummer des Binärmaskenwertes
                // Uses the same row and column split as above, for example 70 → row 2, column 6
                // when lv_binnr is 32.
                lv_col_bin = lv_cnt - lv_binnr * lv_row_bin; //Spaltenummer des Binärmaskenwertes

                // An activity is busy when its bit is set in the busy mask. Busy activities not
                // picked here stay busy and compete again in later calls.
                if ((la_bin_bus[lv_row_bin] & la_bin[lv_col_bin]) == la_bin[lv_col_bin])
                {
                    //Aktive umdrehen, in den frühesten FZ-Anfang zurück
                    if (la_start_time_late[lv_cnt].Ticks > late_end_temp.Ticks)
                    {
                        // Keeps the latest late start, because the backward pass proceeds from
                        // later activities to earlier ones.
                        late_end_temp = la_start_time_late[lv_cnt];
                    }
                }
            }

            // la_fin_act is reused for the next layer; this call has finished reading it above.
            lv_nr_fin_act = 0;
            //Find activities with last FZ-start = late_end_temp (and can be greater than 1)
            for (int lv_cnt = 0; lv_cnt < GC.mv_nra; lv_cnt++)
            {
                //Binary Teile bauen
                lv_row_bin = Convert.ToInt32(Math.Floor(Convert.ToDouble(lv_cnt) / Convert.ToDouble(lv_binnr))); //Zeilennummer des Binärmaskenwertes
                lv_col_bin = lv_cnt - lv_binnr * lv_row_bin; //Spaltenummer des Binärmaskenwertes
                // Only busy activities can enter the next layer.
                if ((la_bin_bus[lv_row_bin] & la_bin[lv_col_bin]) == la_bin[lv_col_bin])
                {
                    // Exact tick equality, so every busy activity that shares the latest start
                    // joins the next layer, in ascending index order. la_fin_act[0] is therefore
                    // the smallest tied index.
                    if (la_start_time_late[lv_cnt].Equals(late_end_temp))
                    {
                        // la_fin_act needs room for every tied activity.
                        la_fin_act[lv_nr_fin_act] = lv_cnt;
                        lv_nr_fin_act++;
                    }
                }
            }

            //Repeat the recursion until the project start has been reached
            if (lv_nr_fin_act > 0 && la_fin_act[0] > 0)
            {
                // Recursion continues only while something was collected and the first collected
                // index is above zero. It stops when that entry is activity 0, or when nothing
                // was collected. The recursion depth grows with the number of layers.
                f_rec_late(lv_project_early_end, lm_bin_suc, la_bin_fin, la_bin_bus, la_bin, la_end_time_late, la_start_time_late, lda_end_temp, lda_start_temp, la_dur_act, la_dur_nac, la_delay, la_fin_act, lv_nrb, lv_nr_fin_act, lv_binnr);
            }
        }
    }
}
