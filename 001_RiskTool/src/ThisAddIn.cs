/*
 * Handles clicks on three toolbar buttons of a Microsoft Project add-in. Two handlers run the same
 * load chain (language data, a user-chosen risk file, then the active project's data), and each
 * step runs only if the one before it returned true. The loaded values sit in static GC arrays
 * indexed by an internal task number, which link the loaders to the buffer and simulation
 * routines. One handler folds pending extra buffers into each task's current buffer. Another
 * writes or reads simulation inputs and then simulates.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text;
using System.Windows.Forms;
using ZedGraph;

using Office = Microsoft.Office.Core;
using Microsoft.Office.Interop.MSProject;

namespace RiskTool
{
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddIn, Microsoft.VisualStudio.Tools.Office.IOfficeEntryPoint, Microsoft.VisualStudio.Tools.Applications.Runtime.IEntryPoint
    {
        #region "Toolbar"
        
        private Office.CommandBarButton firstButton2;
        private Office.CommandBarButton firstButton3;
        private Office.CommandBarButton firstButton4;
        
        private void ButtonClick4(Office.CommandBarButton ctrl, ref bool cancel)
        {
            var l_TaskIndex = default(int);
            var l_Buffer = default(int);

            // If language data fails to load, this handler does nothing and shows no message.
            if (ReadLangData())
            {
                // Index 17 of the language table is shown as a prompt before the file picker
                // opens.
                MessageBox.Show(GC.msa_lang_data[17]);

                OpenFileDialog OpenFileDialog1 = new OpenFileDialog();

                if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
                {

                    if (ReadRiskFile(OpenFileDialog1.FileName))
                    {

                        if (ReadProjectData())
                        {
                            foreach (Task tsk in Application.ActiveProject.Tasks)
                            {
                                // Translates the task's UniqueID into the index shared by the GC
                                // arrays, so lookup depends on the project data just loaded.
                                l_TaskIndex = GC.ma_trans_UID2t[tsk.UniqueID];
                                // Converts the extra buffer from days to minutes: with 8 hours per
                                // day, 1.5 becomes 1.5 × 480 = 720, and Convert.ToInt32 rounds any
                                // fraction.
                                l_Buffer = Convert.ToInt32(GC.ma_tsk_extra_buffer[l_TaskIndex] * (60d * Convert.ToDouble(Application.ActiveProject.HoursPerDay)));
                                // The buffer is folded into the running added-buffer total, which
                                // ReadProjectData holds in days and is turned into minutes first,
                                // before the working buffer is zeroed, so repeated runs accumulate
                                // rather than overwrite.
                                GC.ma_tsk_current_buffer[l_TaskIndex] *= 60d * Convert.ToDouble(Application.ActiveProject.HoursPerDay);
                                GC.ma_tsk_current_buffer[l_TaskIndex] += l_Buffer;
                                l_Buffer += Convert.ToInt32(tsk.Duration.ToString());
                                GC.ma_tsk_extra_buffer[l_TaskIndex] = 0;

                                // Writes the zeroed extra buffer and the cumulative current
                                // buffer, now in minutes, back to the task's custom duration
                                // fields.
                                SetDurationField(tsk, GC.mv_custdurationfield_EXTRA_BUFFER, 0);
                                SetDurationField(tsk, GC.mv_custdurationfield_CURRENT_BUFFER, Convert.ToInt32(GC.ma_tsk_current_buffer[l_TaskIndex]));
                            }
                        }
                    }
                }
            }
        }

        private void ButtonClick2(Office.CommandBarButton ctrl, ref bool cancel)
        {
            // Runs the CDC simulation without the language, risk file and project loading that the
            // other handlers perform first.
            ProjectSimulationCDC();
        }

        private void ButtonClick3(Office.CommandBarButton ctrl, ref bool cancel)
        {
            if (ReadLangData())
            {
                MessageBox.Show(GC.msa_lang_data[17]);

                OpenFileDialog OpenFileDialog1 = new OpenFileDialog();

                if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
                {

                    if (ReadRiskFile(OpenFileDialog1.FileName))
                    {
                        // Output.csv goes to the risk file's folder.
                        GC.ms_targetdir = OpenFileDialog1.FileName.Substring(0, OpenFileDialog1.FileName.Length - OpenFileDialog1.SafeFileName.Length);
                        if (ReadProjectData())
                        {
                            //--- Input File
                            InputDialog InputDialog1 = new InputDialog();
                            // Yes reads inputs from a file; any other answer opens RiskForm1 and
                            // writes an output file instead.
                            if (InputDialog1.ShowDialog() == DialogResult.Yes)
                            {
                                // A failed read returns before the project simulation, but a
                                // failed write in the other branch still lets the project
                                // simulation run.
                                if (InputReader())
                                {
                                    RiskSimulation();
                                }
                                else return;
                            } else
                            //---Output File
                            {
                                RiskForm1 Form1 = new RiskForm1();
                                if (Form1.ShowDialog() == DialogResult.OK)
                                {
                                    Form1.Close();
                                }

                                if (OutputWriter())
                                {
                                    RiskSimulation();
                                }
                            }


                            // A fixed seed makes RandomClass produce the same number sequence on
                            // every run.
                            RandomClass = new Random(1000);

                            //---Simulation
                            ProjectSimulation();


                        }
                    }
                }
            }
            else
            {
                // The text is written in code because no language strings are available when this
                // branch runs.
                MessageBox.Show("Error in language file");
            }
        }

        #endregion
    }
}
