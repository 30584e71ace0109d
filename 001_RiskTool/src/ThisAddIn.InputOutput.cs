namespace RiskTool
{
    using System;
    using Office = Microsoft.Office.Core;
    using System.IO;
    using Microsoft.Office.Interop.MSProject;
    using System.Windows.Forms;
    using MSProject = Microsoft.Office.Interop.MSProject;



    public partial class ThisAddIn
    {
        #region input and output files

        /// <summary>
        /// Reads the file chosen in a dialog into GC and makes its folder the target of
        /// OutputWriter. Layout: a title, the risk count, a title, one count per risk, a header,
        /// then one line per risk and activity group. Returns false only when the dialog is
        /// cancelled; INPUT ERROR messages do not stop the read.
        /// </summary>
        private bool InputReader()
        {
            // out file as first input

            MessageBox.Show("Please provide output file");
            // in file

            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                double[, ,] lm3_var_Param;
                int[,] lm2_var_Imp_ID;
                bool[,] lm2_var_AG_under_risk;
                int[] la_int_nrAG_under_risk;
                        

                string lv_line;

                int lv_rid; //r
                int lv_imp;
                int lv_ag;
                int lv_i; //param num
                int lv_j; //risk
                int lv_k;
                int lv_tcell;


                // The second argument lets the reader take the encoding from a byte order mark.
                StreamReader streamReader = new StreamReader(openFileDialog1.FileName, true);

                string lv_filepath = openFileDialog1.FileName;

                // Cutting the file name leaves the folder with its trailing separator, for example
                // "D:\runs\in.csv" gives "D:\runs\". OutputWriter relies on this when it appends
                // "Output.csv" directly.
                lv_filepath = lv_filepath.Substring(0, lv_filepath.Length - openFileDialog1.SafeFileName.Length);
                GC.ms_targetdir = lv_filepath;

                lv_line = streamReader.ReadLine();
                lv_line = streamReader.ReadLine();
                // Only the text before the first separator counts, and a line without one is read
                // whole. A line starting with the separator fails the > 0 test and reaches
                // Convert.ToInt32 whole, which throws FormatException.
                if (lv_line != null && lv_line.IndexOf(GC.ms_sep_csv) > 0)
                {
                    GC.mv_nrr = Convert.ToInt32(lv_line.Substring(0, lv_line.IndexOf(GC.ms_sep_csv)));
                    
                }
                else
                {
                    // At end of file only the message is shown, and mv_nrr keeps its earlier
                    // value.
                    if (lv_line == null)
                    { MessageBox.Show("INPUT ERROR"); }
                    else {GC.mv_nrr = Convert.ToInt32(lv_line);}
                    
                }

                lv_line = streamReader.ReadLine();
                // One count per risk follows. A missing line leaves that count 0.
                la_int_nrAG_under_risk = new int[GC.mv_nrr];
                for (lv_i = 0; lv_i < GC.mv_nrr; lv_i++)
                {
                    lv_line = streamReader.ReadLine();
                    if (lv_line != null && lv_line.IndexOf(GC.ms_sep_csv) > 0)
                    {
                        la_int_nrAG_under_risk[lv_i] = Convert.ToInt32(lv_line.Substring(0, lv_line.IndexOf(GC.ms_sep_csv)));
                    }
                    else
                    {
                        if (lv_line == null)
                        { MessageBox.Show("INPUT ERROR"); }
                        else { la_int_nrAG_under_risk[lv_i] = Convert.ToInt32(lv_line); }

                    }
                }
                   
                GC.ma_nrAG_under_risk = la_int_nrAG_under_risk;

                lv_line = streamReader.ReadLine();//Risk;Imp_ID;...

                // GC.mv_nrAG is not read from the file; the arrays take the group count already
                // set in GC.
                lm2_var_Imp_ID = new int[GC.mv_nrr, GC.mv_nrAG];
                lm2_var_AG_under_risk = new bool[GC.mv_nrr, GC.mv_nrAG];
                lm3_var_Param = new double[GC.mv_nrr, GC.mv_nrAG, GC.mv_max_nri2];
                for (lv_j = 0; lv_j < GC.mv_nrr; lv_j++)
                {
                    for (lv_k = 0; lv_k < GC.mv_nrAG; lv_k++)
                    {
                        lm2_var_Imp_ID[lv_j, lv_k] = 0; //0 means not in impact table
                        lm2_var_AG_under_risk[lv_j, lv_k] = false;
                        for (lv_i = 0; lv_i < GC.mv_max_nri2; lv_i++)
                        {
                            lm3_var_Param[lv_j, lv_k, lv_i] = 0;
                        }
                    }
                    
                }
                

                lv_line = streamReader.ReadLine();//r

                while (lv_line != null)
                {
                    // lv_ag stays -1 unless the group number maps to a group of the project. Every
                    // write below checks it, so lines for other groups are parsed but stored
                    // nowhere.
                    lv_tcell = 0;
                    lv_rid = 0;
                    lv_ag = -1;
                    ///Risk
                    if (lv_line.IndexOf(GC.ms_sep_csv) > 0)
                    {
                        // The risk field is used directly as the first array index, so it must lie
                        // in 0 to mv_nrr - 1.
                        lv_rid = Convert.ToInt32(lv_line.Substring(0, lv_line.IndexOf(GC.ms_sep_csv)));
                        // Keeps the text after the first separator and skips one character for it.
                        // In "12;ab" the separator is at 2, so Substring(3, 5 - 2 - 1) gives "ab".
                        lv_line = lv_line.Substring(lv_line.IndexOf(GC.ms_sep_csv) + 1, Convert.ToInt32(lv_line.Length) - lv_line.IndexOf(GC.ms_sep_csv) - 1);
                    }
                    else
                    {
                        // The line is not shortened here, so the next field is read from the same
                        // text.
                        MessageBox.Show("INPUT ERROR");
                    }
                    lv_tcell += 1; ;//1 is risk

                    /////IMPACT ID
                    lv_imp = 0;
                    if (lv_line.IndexOf(GC.ms_sep_csv) > 0)
                    {
                        lv_imp = Convert.ToInt32(lv_line.Substring(0, lv_line.IndexOf(GC.ms_sep_csv)));
                        lv_line = lv_line.Substring(lv_line.IndexOf(GC.ms_sep_csv) + 1, Convert.ToInt32(lv_line.Length) - lv_line.IndexOf(GC.ms_sep_csv) - 1);
                    }
                    else
                    {
                        MessageBox.Show("INPUT ERROR");
                    }
                    lv_tcell += 1; ;//2 is IMPLE ACTIVITY ID

                    /////IMPACT DESCRIPTION
                    if (lv_line.IndexOf(GC.ms_sep_csv) > 0)
                    {
                        lv_line = lv_line.Substring(lv_line.IndexOf(GC.ms_sep_csv) + 1, Convert.ToInt32(lv_line.Length) - lv_line.IndexOf(GC.ms_sep_csv) - 1);
                    }
                    else
                    {
                        MessageBox.Show("INPUT ERROR");
                    }
                    lv_tcell += 1; ;//3 is IMPLE ACTIVITY DESCRIPTION

                    if (lv_line.IndexOf(GC.ms_sep_csv) > 0)
                    {
                              // ma_trans_AG2AGID turns the group number of the file into the group
                              // index of the GC arrays, and -1 marks a group the project lacks. A
                              // number outside the table throws IndexOutOfRangeException.
                              lv_ag = GC.ma_trans_AG2AGID[Convert.ToInt32(lv_line.Substring(0, lv_line.IndexOf(GC.ms_sep_csv)))];
                              if (lv_ag > (-1))
                              {
                                  lv_ag = GC.ma_trans_AG2AGID[Convert.ToInt32(lv_line.Substring(0, lv_line.IndexOf(GC.ms_sep_csv)))];
                                  lm3_var_Param[lv_rid, lv_ag, lv_tcell] = lv_ag;
                                  // A later line for the same risk and group overwrites only the
                                  // slots it supplies.
                                  lm2_var_AG_under_risk[lv_rid, lv_ag] = true;

                              }
                              lv_line = lv_line.Substring(lv_line.IndexOf(GC.ms_sep_csv) + 1, Convert.ToInt32(lv_line.Length) - lv_line.IndexOf(GC.ms_sep_csv) - 1);
                    }
                    else
                    {
                        MessageBox.Show("INPUT ERROR");
                    }
                    if (lv_ag > (-1))
                    {

                           // Slots 0 to 6 describe the line and parameters start at slot 7. This
                           // matches lv_first_PAR in RiskForm1 and the 7 to 20 range written by
                           // OutputWriter.
                           lm3_var_Param[lv_rid, lv_ag, 0] = lv_rid;
                           lm3_var_Param[lv_rid, lv_ag, 1] = -1; //F1: Start = "FS-100",
                           lm3_var_Param[lv_rid, lv_ag, 2] = lv_imp; //F2: Activity = Available idx!
                        
                    }

                    //F1 F2 set
                    lv_tcell += 1;

                    if (lv_line.IndexOf(GC.ms_sep_csv) > 0)
                    {
                        lv_line = lv_line.Substring(lv_line.IndexOf(GC.ms_sep_csv) + 1, Convert.ToInt32(lv_line.Length) - lv_line.IndexOf(GC.ms_sep_csv) - 1);
                    }
                    else
                    {
                        MessageBox.Show("INPUT ERROR");
                    }
                    if (lv_ag > (-1)) { lm3_var_Param[lv_rid, lv_ag, lv_tcell] = -1; }

                    lv_tcell += 1;
                    if (lv_line.IndexOf(GC.ms_sep_csv) > 0)
                    {
                        if (lv_ag > (-1))
                        {
                            // The impact type ID is kept both in mm_IMP_ID and in slot 5.
                            // OutputWriter names it by msa_lang_data[18 + ID].
                            lm2_var_Imp_ID[lv_rid, lv_ag] = Convert.ToInt32(lv_line.Substring(0, lv_line.IndexOf(GC.ms_sep_csv))); //reading TYPID
                            lm3_var_Param[lv_rid, lv_ag, lv_tcell] = lm2_var_Imp_ID[lv_rid, lv_ag];
                        }
                        lv_line = lv_line.Substring(lv_line.IndexOf(GC.ms_sep_csv) + 1, Convert.ToInt32(lv_line.Length) - lv_line.IndexOf(GC.ms_sep_csv) - 1);
                    }
                    else
                    {
                        MessageBox.Show("INPUT ERROR");
                    }

                    lv_tcell += 1;
                    if (lv_line.IndexOf(GC.ms_sep_csv) > 0)
                    {
                        lv_line = lv_line.Substring(lv_line.IndexOf(GC.ms_sep_csv) + 1, Convert.ToInt32(lv_line.Length) - lv_line.IndexOf(GC.ms_sep_csv) - 1);
                    }
                    else
                    {
                        MessageBox.Show("INPUT ERROR");
                    }
                    if (lv_ag > (-1)) { lm3_var_Param[lv_rid, lv_ag, lv_tcell] = -1; }


                    // The remaining fields fill slots 7 up to mv_max_nri2 - 1 in order. With ';'
                    // as separator, "2;4;x;15;y;1;z;10;20" gives risk 2, slot 2 = 4, impact type
                    // 1, slot 7 = 10, slot 8 = 20 and 0 in later slots, provided group 15 is in
                    // the project.
                    for (lv_i = lv_tcell + 1; lv_i < GC.mv_max_nri2; lv_i++)//D1 to C5
                    {
                        if (lv_line.IndexOf(GC.ms_sep_csv) > 0)
                        {
                            if (lv_ag > (-1))
                            {
                                // Parsed with the current culture. A non-numeric field throws
                                // FormatException, which ends the read before mm_PAR, mm_IMP_ID
                                // and mm_AG_under_risk are replaced.
                                lm3_var_Param[lv_rid, lv_ag, lv_i] = Convert.ToDouble(lv_line.Substring(0, lv_line.IndexOf(GC.ms_sep_csv))); //surely will be numeric
                            }
                            lv_line = lv_line.Substring(lv_line.IndexOf(GC.ms_sep_csv) + 1, Convert.ToInt32(lv_line.Length) - lv_line.IndexOf(GC.ms_sep_csv) - 1);
                        }
                        else 
                        {
                            if (lv_line == null)
                            { MessageBox.Show("INPUT ERROR"); 
                            }
                            else if (lv_line.Length > 0)
                            {
                                if (lv_ag > (-1))
                                {
                                    lm3_var_Param[lv_rid, lv_ag, lv_i] = Convert.ToDouble(lv_line);
                                }
                                // The last field has no separator after it. Clearing the line
                                // makes every further slot keep 0.
                                lv_line = "";
                            }
 
                        }

                    }

                    lv_line = streamReader.ReadLine();
                } //lines cycle

                // These three arrays replace GC's only after the last line. mv_nrr,
                // ma_nrAG_under_risk and ms_targetdir were already set above.
                GC.mm_AG_under_risk = lm2_var_AG_under_risk;
                GC.mm_IMP_ID = lm2_var_Imp_ID;
                GC.mm_PAR = lm3_var_Param;
                streamReader.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes Output.csv into GC.ms_targetdir in the layout InputReader reads. It writes a
        /// title, the risk count, a title, one line per risk with its count of groups under risk, a
        /// header, then one line per risk and group under risk.
        /// </summary>
        private bool OutputWriter()
        {
            string lv_filepath = GC.ms_targetdir;
            lv_filepath += "Output.csv";
            string lv_line; //r
            int lv_irisk;
            int lv_iparam;
            int lv_iag;




            // The writer below appends, so an old file is deleted first. Without this the new
            // lines would follow the previous run's.
            if (File.Exists(lv_filepath))
            {File.Delete(lv_filepath);}

            StreamWriter streamWriter = new StreamWriter(lv_filepath, true);
            streamWriter.WriteLine("***Number of risks:");
            streamWriter.WriteLine(GC.mv_nrr);
            streamWriter.WriteLine("***Number of activity groups impacted for each risk:");
            for (lv_irisk = 0; lv_irisk < GC.mv_nrr; lv_irisk++)
            {streamWriter.WriteLine(GC.ma_nrAG_under_risk[lv_irisk]);}

            lv_line = "ID"; lv_line += GC.ms_sep_csv;
            lv_line += "Risk ID"; lv_line += GC.ms_sep_csv;
            lv_line += "Risk Name"; lv_line += GC.ms_sep_csv;
            lv_line += "Activity Group"; lv_line += GC.ms_sep_csv;
            lv_line += "Activity Group Name"; lv_line += GC.ms_sep_csv;
            lv_line += "Impact Type ID"; lv_line += GC.ms_sep_csv;
            lv_line += "Impact Type Name"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter F1"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter F2"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter D1"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter D2"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter D3"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter D4"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter D5"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter C1"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter C2"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter C3"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter C4"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter C5"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter Q1"; lv_line += GC.ms_sep_csv;
            lv_line += "Parameter E1"; 
            streamWriter.WriteLine(lv_line);
                for (lv_irisk = 0; lv_irisk < GC.mv_nrr; lv_irisk++)
                {
                         for (lv_iag = 0; lv_iag < GC.mv_nrAG; lv_iag++)
                         {
                             // Only pairs under risk get a line, so the line count need not equal
                             // mv_nrr × mv_nrAG.
                             if(GC.mm_AG_under_risk[lv_irisk, lv_iag])
                             {
                                 // Field order must stay in step with InputReader. It reads the
                                 // first field as risk index and the second as an integer, skips
                                 // the third, maps the fourth through ma_trans_AG2AGID, skips the
                                 // fifth, reads the sixth as impact type ID and skips the seventh.
                                 lv_line = GC.msm_risk_data[lv_irisk, 0];//risk id
                                 lv_line += GC.ms_sep_csv;
                                 lv_line += GC.msm_risk_data[lv_irisk,3];//risk name
                                 lv_line += GC.ms_sep_csv;
                                 lv_line += GC.msm_risk_data[lv_irisk, 1];//risk desc
                                 lv_line += GC.ms_sep_csv;
                                 // The group number, not the index, is written; InputReader maps
                                 // it back through ma_trans_AG2AGID.
                                 lv_line += GC.ma_trans_AGID2AG[lv_iag].ToString();
                                 lv_line += GC.ms_sep_csv;
                                 lv_line += GC.msm_AG_data[GC.ma_trans_AGID2AG[lv_iag], 1];
                                 lv_line += GC.ms_sep_csv;
                                 lv_line += GC.mm_IMP_ID[lv_irisk, lv_iag];//Imp ID
                                 lv_line += GC.ms_sep_csv;
                                 lv_line += GC.msa_lang_data[18 + GC.mm_IMP_ID[lv_irisk, lv_iag]];//IMP DESC
                                 lv_line += GC.ms_sep_csv;

                                 // Slots 7 to 20 are the 14 parameters F1 to E1. Each is formatted
                                 // with the current culture and followed by a separator, E1
                                 // included, so every data line ends with one.
                                 for (lv_iparam = 7; lv_iparam < 21; lv_iparam++)
                                 {lv_line += GC.mm_PAR[lv_irisk, lv_iag,lv_iparam]; lv_line += GC.ms_sep_csv;}
                                 //param 
                                 streamWriter.WriteLine(lv_line);
                             }
                         }
                }

            // Close flushes the buffered lines to the file.
            streamWriter.Close();
            return true;
        }
        #endregion

        /// <summary>
        /// Draws from a triangular distribution with minimum lv_a, maximum lv_b and mode lv_c by
        /// inverting its distribution function. Needs lv_a &lt;= lv_c &lt;= lv_b.
        /// </summary>
        private double GetTriangular(double lv_a, double lv_b, double lv_c)
        {
            double lv_U = RandomClass.NextDouble();
            // Two values are drawn per call and only the second is used, so a seeded run depends
            // on both draws.
            lv_U = RandomClass.NextDouble();//

            // The ratio is the share of the area left of the mode. With lv_a 0, lv_b 10, lv_c 5
            // and U 0.5, the result is 0 + √(0.5 · 10 · 5) = 5. When lv_a equals lv_b, both
            // branches return that value.
            if (lv_U <= ((lv_c - lv_a) / (lv_b - lv_a)))
            {
                return (lv_a + Math.Sqrt(lv_U * (lv_b - lv_a) * (lv_c - lv_a)));
            }
            else
            {
                return (lv_b - Math.Sqrt((1 - lv_U) * (lv_b - lv_a) * (lv_b - lv_c)));
            }
        }

        /// <summary>
        /// Counts events in lv_dur for a Poisson process with mean lv_dur / lv_MTTF. It adds P(0),
        /// P(1), … until the sum exceeds U and returns the last count. With lv_dur 10, lv_MTTF 10
        /// and U 0.5, P(0) ≈ 0.368 is below U, while adding P(1) gives ≈ 0.736, so 1 is returned.
        /// </summary>
        private int GetPoisson(double lv_dur, double lv_MTTF)
        {
            double lv_U = RandomClass.NextDouble();
            // As in GetTriangular, only the second of two draws is used.
            lv_U = RandomClass.NextDouble();//
            double lv_temp;
            int lv_i = 0;

            lv_temp = 0;

            do
            {
                lv_temp = lv_temp + ((Math.Pow(Math.E, (-lv_dur * (1 / lv_MTTF))))
                    * (Math.Pow((lv_dur * (1 / lv_MTTF)), lv_i)) / (GetFactorial(lv_i)));
                lv_i += 1;

            }
            while ((lv_U >= lv_temp) && (lv_i < 21));

            // The loop stops after at most 21 terms, so the result is at most 20, the largest
            // argument GetFactorial holds.
            return (lv_i - 1);
        }

        /// <summary>
        /// Sorts the first lv_array_size elements of la_array ascending in place and returns the
        /// same array. lv_array_size must lie in 1 to la_array.Length; 0 throws
        /// IndexOutOfRangeException at the pivot copy.
        /// </summary>
        private double[] QuickSortDouble(double[] la_array, int lv_array_size)
        {
            double[] lv_arr1 = new double[lv_array_size];
            double[] lv_arr2 = new double[lv_array_size];

            int lv_i;


            int lv_c1;
            int lv_c2;

            lv_c1 = 0;
            lv_c2 = 0;

            // The last element is the pivot. Smaller values go to lv_arr1, and equal or larger
            // ones go to lv_arr2. For example {3, 1, 2} splits into {1} and {3} around 2 and
            // becomes {1, 2, 3}.
            for (lv_i = 0; lv_i < (lv_array_size - 1); lv_i++)
            {
                if (la_array[lv_i] < la_array[lv_array_size - 1])
                {
                    lv_arr1[lv_c1] = la_array[lv_i];
                    lv_c1++;
                }
                else
                {
                    lv_arr2[lv_c2] = la_array[lv_i];
                    lv_c2++;
                }
            }
            // Parts of 0 or 1 element are already sorted. On sorted input the recursion depth
            // reaches lv_array_size, since every value then falls on one side.
            if (lv_c1 > 1)
            { lv_arr1 = QuickSortDouble(lv_arr1, lv_c1); }
            if (lv_c2 > 1)
            { lv_arr2 = QuickSortDouble(lv_arr2, lv_c2); }


            for (lv_i = 0; lv_i < lv_c1; lv_i++)
            {
                la_array[lv_i] = lv_arr1[lv_i];
            }

            // The pivot must be copied before the loop below, which overwrites the last slot when
            // lv_arr2 is not empty.
            la_array[lv_c1] = la_array[lv_array_size - 1];

            for (lv_i = (lv_c1 + 1); lv_i < lv_array_size; lv_i++)
            {
                la_array[lv_i] = lv_arr2[lv_i - lv_c1 - 1];
            }
            return la_array;

        }

        /// <summary>
        /// Returns n! from a table for 0 to 20. Arguments above 20 return 20!, and a negative one
        /// throws IndexOutOfRangeException.
        /// </summary>
        private double GetFactorial(int lv_fact)
        {
            double[] facts = new double[21];

            facts[0] = 1; facts[1] = 1; facts[2] = 2; facts[3] = 6; facts[4] = 24; facts[5] = 120;
            facts[6] = 720; facts[7] = 5040; facts[8] = 40320; facts[9] = 362880; facts[10] = 3628800;
            facts[11] = 39916800; facts[12] = 479001600; facts[13] = 6227020800; facts[14] = 87178291200;
            facts[15] = 1307674368000; facts[16] = 20922789888000; facts[17] = 355687428096000;
            facts[18] = 6402373705728000; facts[19] = 121645100408832000; facts[20] = 2432902008176640000;


            if (lv_fact > 20) { return facts[20]; }
            else { return facts[lv_fact]; }
        }

        /// <summary>
        /// Reads the task's NumberN field for lv_custnrfield 1 to 20. For any other number, or a
        /// value that is not a boxed double, it shows a message and returns -1, which is also a
        /// possible field value.
        /// </summary>
        private double GetNumberField(Task tsk, int lv_custnrfield)
        {
            if (lv_custnrfield == 1)
            { if (tsk.Number1.GetType() == typeof(double)) { return (double)tsk.Number1; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 2)
            { if (tsk.Number2.GetType() == typeof(double)) { return (double)tsk.Number2; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 3)
            { if (tsk.Number3.GetType() == typeof(double)) { return (double)tsk.Number3; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 4)
            { if (tsk.Number4.GetType() == typeof(double)) { return (double)tsk.Number4; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 5)
            { if (tsk.Number5.GetType() == typeof(double)) { return (double)tsk.Number5; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 6)
            { if (tsk.Number6.GetType() == typeof(double)) { return (double)tsk.Number6; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 7)
            { if (tsk.Number7.GetType() == typeof(double)) { return (double)tsk.Number7; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 8)
            { if (tsk.Number8.GetType() == typeof(double)) { return (double)tsk.Number8; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 9)
            { if (tsk.Number9.GetType() == typeof(double)) { return (double)tsk.Number9; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 10)
            { if (tsk.Number10.GetType() == typeof(double)) { return (double)tsk.Number10; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 11)
            { if (tsk.Number11.GetType() == typeof(double)) { return (double)tsk.Number11; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 12)
            { if (tsk.Number12.GetType() == typeof(double)) { return (double)tsk.Number12; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 13)
            { if (tsk.Number13.GetType() == typeof(double)) { return (double)tsk.Number13; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 14)
            { if (tsk.Number14.GetType() == typeof(double)) { return (double)tsk.Number14; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 15)
            { if (tsk.Number15.GetType() == typeof(double)) { return (double)tsk.Number15; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 16)
            { if (tsk.Number16.GetType() == typeof(double)) { return (double)tsk.Number16; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 17)
            { if (tsk.Number17.GetType() == typeof(double)) { return (double)tsk.Number17; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 18)
            { if (tsk.Number18.GetType() == typeof(double)) { return (double)tsk.Number18; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 19)
            { if (tsk.Number19.GetType() == typeof(double)) { return (double)tsk.Number19; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else if (lv_custnrfield == 20)
            { if (tsk.Number20.GetType() == typeof(double)) { return (double)tsk.Number20; } else { MessageBox.Show("Error in GetNumberField"); return -1; } }
            else
            {
                MessageBox.Show("Error in GetNumberField");
                return -1;
            }

        }
        /// <summary>
        /// Reads FlagN for 1 to 20 and needs a boxed bool. A failure returns false, the same as a
        /// cleared flag.
        /// </summary>
        private bool GetFlagField(Task tsk, int lv_custnrfield)
        {
            if (lv_custnrfield == 1)
            { if (tsk.Flag1.GetType() == typeof(bool)) { return (bool)tsk.Flag1; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 2)
            { if (tsk.Flag2.GetType() == typeof(bool)) { return (bool)tsk.Flag2; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 3)
            { if (tsk.Flag3.GetType() == typeof(bool)) { return (bool)tsk.Flag3; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 4)
            { if (tsk.Flag4.GetType() == typeof(bool)) { return (bool)tsk.Flag4; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 5)
            { if (tsk.Flag5.GetType() == typeof(bool)) { return (bool)tsk.Flag5; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 6)
            { if (tsk.Flag6.GetType() == typeof(bool)) { return (bool)tsk.Flag6; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 7)
            { if (tsk.Flag7.GetType() == typeof(bool)) { return (bool)tsk.Flag7; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 8)
            { if (tsk.Flag8.GetType() == typeof(bool)) { return (bool)tsk.Flag8; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 9)
            { if (tsk.Flag9.GetType() == typeof(bool)) { return (bool)tsk.Flag9; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 10)
            { if (tsk.Flag10.GetType() == typeof(bool)) { return (bool)tsk.Flag10; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 11)
            { if (tsk.Flag11.GetType() == typeof(bool)) { return (bool)tsk.Flag11; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 12)
            { if (tsk.Flag12.GetType() == typeof(bool)) { return (bool)tsk.Flag12; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 13)
            { if (tsk.Flag13.GetType() == typeof(bool)) { return (bool)tsk.Flag13; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 14)
            { if (tsk.Flag14.GetType() == typeof(bool)) { return (bool)tsk.Flag14; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 15)
            { if (tsk.Flag15.GetType() == typeof(bool)) { return (bool)tsk.Flag15; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 16)
            { if (tsk.Flag16.GetType() == typeof(bool)) { return (bool)tsk.Flag16; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 17)
            { if (tsk.Flag17.GetType() == typeof(bool)) { return (bool)tsk.Flag17; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 18)
            { if (tsk.Flag18.GetType() == typeof(bool)) { return (bool)tsk.Flag18; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 19)
            { if (tsk.Flag19.GetType() == typeof(bool)) { return (bool)tsk.Flag19; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else if (lv_custnrfield == 20)
            { if (tsk.Flag20.GetType() == typeof(bool)) { return (bool)tsk.Flag20; } else { MessageBox.Show("Error in GetFlagField"); return false; } }
            else
            {
                MessageBox.Show("Error in GetFlagField");
                return false;
            }

        }
        /// <summary>
        /// Reads DurationN for 1 to 10 and needs a boxed int. A failure returns -1.
        /// </summary>
        private int GetDurationField(Task tsk, int lv_custnrfield)
        {
            if (lv_custnrfield == 1)
            { if (tsk.Duration1.GetType() == typeof(int)) { return Convert.ToInt32(tsk.Duration1); } else { MessageBox.Show("Error in GetDurationField"); return -1; } }
            else if (lv_custnrfield == 2)
            { if (tsk.Duration2.GetType() == typeof(int)) { return Convert.ToInt32(tsk.Duration2); } else { MessageBox.Show("Error in GetDurationField"); return -1; } }
            else if (lv_custnrfield == 3)
            { if (tsk.Duration3.GetType() == typeof(int)) { return Convert.ToInt32(tsk.Duration3); } else { MessageBox.Show("Error in GetDurationField"); return -1; } }
            else if (lv_custnrfield == 4)
            { if (tsk.Duration4.GetType() == typeof(int)) { return Convert.ToInt32(tsk.Duration4); } else { MessageBox.Show("Error in GetDurationField"); return -1; } }
            else if (lv_custnrfield == 5)
            { if (tsk.Duration5.GetType() == typeof(int)) { return Convert.ToInt32(tsk.Duration5); } else { MessageBox.Show("Error in GetDurationField"); return -1; } }
            else if (lv_custnrfield == 6)
            { if (tsk.Duration6.GetType() == typeof(int)) { return Convert.ToInt32(tsk.Duration6); } else { MessageBox.Show("Error in GetDurationField"); return -1; } }
            else if (lv_custnrfield == 7)
            { if (tsk.Duration7.GetType() == typeof(int)) { return Convert.ToInt32(tsk.Duration7); } else { MessageBox.Show("Error in GetDurationField"); return -1; } }
            else if (lv_custnrfield == 8)
            { if (tsk.Duration8.GetType() == typeof(int)) { return Convert.ToInt32(tsk.Duration8); } else { MessageBox.Show("Error in GetDurationField"); return -1; } }
            else if (lv_custnrfield == 9)
            { if (tsk.Duration9.GetType() == typeof(int)) { return Convert.ToInt32(tsk.Duration9); } else { MessageBox.Show("Error in GetDurationField"); return -1; } }
            else if (lv_custnrfield == 10)
            { if (tsk.Duration10.GetType() == typeof(int)) { return Convert.ToInt32(tsk.Duration10); } else { MessageBox.Show("Error in GetDurationField"); return -1; } }
            else
            {
                MessageBox.Show("Error in GetDurationField");
                return -1;
            }

        }
        /// <summary>
        /// Reads CostN for 1 to 10 and needs a boxed double. A failure returns -1.
        /// </summary>
        private double GetCostField(Task tsk, int lv_custnrfield)
        {
            if (lv_custnrfield == 1)
            { if (tsk.Cost1.GetType() == typeof(double)) { return Convert.ToDouble(tsk.Cost1); } else { MessageBox.Show("Error in GetCostField"); return -1; } }
            else if (lv_custnrfield == 2)
            { if (tsk.Cost2.GetType() == typeof(double)) { return Convert.ToDouble(tsk.Cost2); } else { MessageBox.Show("Error in GetCostField"); return -1; } }
            else if (lv_custnrfield == 3)
            { if (tsk.Cost3.GetType() == typeof(double)) { return Convert.ToDouble(tsk.Cost3); } else { MessageBox.Show("Error in GetCostField"); return -1; } }
            else if (lv_custnrfield == 4)
            { if (tsk.Cost4.GetType() == typeof(double)) { return Convert.ToDouble(tsk.Cost4); } else { MessageBox.Show("Error in GetCostField"); return -1; } }
            else if (lv_custnrfield == 5)
            { if (tsk.Cost5.GetType() == typeof(double)) { return Convert.ToDouble(tsk.Cost5); } else { MessageBox.Show("Error in GetCostField"); return -1; } }
            else if (lv_custnrfield == 6)
            { if (tsk.Cost6.GetType() == typeof(double)) { return Convert.ToDouble(tsk.Cost6); } else { MessageBox.Show("Error in GetCostField"); return -1; } }
            else if (lv_custnrfield == 7)
            { if (tsk.Cost7.GetType() == typeof(double)) { return Convert.ToDouble(tsk.Cost7); } else { MessageBox.Show("Error in GetCostField"); return -1; } }
            else if (lv_custnrfield == 8)
            { if (tsk.Cost8.GetType() == typeof(double)) { return Convert.ToDouble(tsk.Cost8); } else { MessageBox.Show("Error in GetCostField"); return -1; } }
            else if (lv_custnrfield == 9)
            { if (tsk.Cost9.GetType() == typeof(double)) { return Convert.ToDouble(tsk.Cost9); } else { MessageBox.Show("Error in GetCostField"); return -1; } }
            else if (lv_custnrfield == 10)
            { if (tsk.Cost10.GetType() == typeof(double)) { return Convert.ToDouble(tsk.Cost10); } else { MessageBox.Show("Error in GetCostField"); return -1; } }
            else
            {
                MessageBox.Show("Error in GetCostField");
                return -1;
            }

        }

        /// <summary>
        /// Writes lv_value to NumberN for 1 to 20. Any other number only shows a message and writes
        /// nothing.
        /// </summary>
        private void SetNumberField(Task tsk, int lv_custnrfield, double lv_value)
        {
            if (lv_custnrfield == 1)
            {
                tsk.Number1 = lv_value;
            }
            else if (lv_custnrfield == 2)
            {
                tsk.Number2 = lv_value;
            }
            else if (lv_custnrfield == 3)
            {
                tsk.Number3 = lv_value;
            }
            else if (lv_custnrfield == 4)
            {
                tsk.Number4 = lv_value;
            }
            else if (lv_custnrfield == 5)
            {
                tsk.Number5 = lv_value;
            }
            else if (lv_custnrfield == 6)
            {
                tsk.Number6 = lv_value;
            }
            else if (lv_custnrfield == 7)
            {
                tsk.Number7 = lv_value;
            }
            else if (lv_custnrfield == 8)
            {
                tsk.Number8 = lv_value;
            }
            else if (lv_custnrfield == 9)
            {
                tsk.Number9 = lv_value;
            }
            else if (lv_custnrfield == 10)
            {
                tsk.Number10 = lv_value;
            }
            else if (lv_custnrfield == 11)
            {
                tsk.Number11 = lv_value;
            }
            else if (lv_custnrfield == 12)
            {
                tsk.Number12 = lv_value;
            }
            else if (lv_custnrfield == 13)
            {
                tsk.Number13 = lv_value;
            }
            else if (lv_custnrfield == 14)
            {
                tsk.Number14 = lv_value;
            }
            else if (lv_custnrfield == 15)
            {
                tsk.Number15 = lv_value;
            }
            else if (lv_custnrfield == 16)
            {
                tsk.Number16 = lv_value;
            }
            else if (lv_custnrfield == 17)
            {
                tsk.Number17 = lv_value;
            }
            else if (lv_custnrfield == 18)
            {
                tsk.Number18 = lv_value;
            }
            else if (lv_custnrfield == 19)
            {
                tsk.Number19 = lv_value;
            }
            else if (lv_custnrfield == 20)
            {
                tsk.Number20 = lv_value;
            }
            else { MessageBox.Show("Error in SetNumberField"); }
        }
        /// <summary>
        /// Same rule for CostN, 1 to 10.
        /// </summary>
        private void SetCostField(Task tsk, int lv_custnrfield, double lv_value)
        {
            if (lv_custnrfield == 1)
            {
                tsk.Cost1 = lv_value;
            }
            else if (lv_custnrfield == 2)
            {
                tsk.Cost2 = lv_value;
            }
            else if (lv_custnrfield == 3)
            {
                tsk.Cost3 = lv_value;
            }
            else if (lv_custnrfield == 4)
            {
                tsk.Cost4 = lv_value;
            }
            else if (lv_custnrfield == 5)
            {
                tsk.Cost5 = lv_value;
            }
            else if (lv_custnrfield == 6)
            {
                tsk.Cost6 = lv_value;
            }
            else if (lv_custnrfield == 7)
            {
                tsk.Cost7 = lv_value;
            }
            else if (lv_custnrfield == 8)
            {
                tsk.Cost8 = lv_value;
            }
            else if (lv_custnrfield == 9)
            {
                tsk.Cost9 = lv_value;
            }
            else if (lv_custnrfield == 10)
            {
                tsk.Cost10 = lv_value;
            }
            else { MessageBox.Show("Error in SetCostField"); }
        }
        /// <summary>
        /// Same rule for DurationN, 1 to 10.
        /// </summary>
        private void SetDurationField(Task tsk, int lv_custnrfield, int lv_value)
        {
            if (lv_custnrfield == 1)
            {
                tsk.Duration1 = lv_value;
            }
            else if (lv_custnrfield == 2)
            {
                tsk.Duration2 = lv_value;
            }
            else if (lv_custnrfield == 3)
            {
                tsk.Duration3 = lv_value;
            }
            else if (lv_custnrfield == 4)
            {
                tsk.Duration4 = lv_value;
            }
            else if (lv_custnrfield == 5)
            {
                tsk.Duration5 = lv_value;
            }
            else if (lv_custnrfield == 6)
            {
                tsk.Duration6 = lv_value;
            }
            else if (lv_custnrfield == 7)
            {
                tsk.Duration7 = lv_value;
            }
            else if (lv_custnrfield == 8)
            {
                tsk.Duration8 = lv_value;
            }
            else if (lv_custnrfield == 9)
            {
                tsk.Duration9 = lv_value;
            }
            else if (lv_custnrfield == 10)
            {
                tsk.Duration10 = lv_value;
            }
            else { MessageBox.Show("Error in SetDurationField"); }
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
        #endregion

    }
}
