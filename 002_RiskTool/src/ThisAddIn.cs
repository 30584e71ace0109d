/*
 * A Microsoft Project add-in that sets values on GC at startup, reads four data files, and then
 * adds a "RiskTool" toolbar with one caption button per function. Each button's Click handler
 * opens a file dialog, a form or a buffer routine. AddBuffers inserts each task's buffer as a gap
 * just before its last working minute, using the CURRENT_BUFFER and EXTRA_BUFFER custom duration
 * fields. Remove Buffers reuses AddBuffers with both fields zeroed, then puts the EXTRA_BUFFER
 * values back. Both buffer routines switch Project to manual calculation while they edit tasks,
 * and restore automatic calculation only if it was on when they started.
 */
using System;
using System.ComponentModel;
using Microsoft.VisualStudio.Tools.Office;
using Microsoft.VisualStudio.Tools.Applications;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.MSProject;
using System.Runtime.InteropServices;
using System.Resources;
using System.Reflection;
using ZedGraph;
using System.Diagnostics;
using System.Security.Permissions;
using System.Text;

namespace RiskTool
{ 
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddIn, Microsoft.VisualStudio.Tools.Office.IOfficeEntryPoint, Microsoft.VisualStudio.Tools.Applications.Runtime.IEntryPoint
    {
        Random RandomClass;
        private CommandBar commandBar;
        private CommandBarButton firstButtony;
        private CommandBarButton firstButton;
        private CommandBarButton firstButtonx;
        private CommandBarButton firstButtonx2;
        private CommandBarButton firstButtonx3;

        /// <summary>
        /// Does nothing when there is no DataHost, and fills cached members only once the host
        /// reports its cache as initialized. Initialize calls this before the other setup steps.
        /// </summary>
        private void InitializeCachedData()
        { if (DataHost == null) return; if (DataHost.IsCacheInitialized) { DataHost.FillCachedData(this); } }

        private void InitializeData()
        {
        }

        private void BindToData()
        {
        }

        /// <summary>
        /// This method and the other DataHost wrappers below pass this add-in as the owner, so each
        /// cached member is tracked against this instance.
        /// </summary>
        private void StartCaching(System.String MemberName)
        {
            DataHost.StartCaching(this, MemberName);
        }

        private void StopCaching(System.String MemberName)
        {
            DataHost.StopCaching(this, MemberName);
        }

        private bool IsCached(System.String MemberName)
        {
            return DataHost.IsCached(this, MemberName);
        }

        private void BeginInitialization()
        {
            BeginInit();
        }

        private void EndInitialization()
        {
            EndInit();
        }

        private void InitializeControls()
        {

        }

        private void InitializeComponents()
        {

        }

        private bool NeedsFill(System.String MemberName)
        {
            return DataHost.NeedsFill(this, MemberName);
        }

        /// <summary>
        /// Sets the version text that the startup message shows, and the fixed install folder.
        /// ThisAddIn_Startup calls this first, so both values are set before the data files are
        /// read.
        /// </summary>
        void LogBook()
        {
            //version 8
            GC.ms_version = "8.00";
            GC.ms_install_dir = "C:\\RiskTool\\";
        }

        /// <summary>
        /// Runs once when Project loads the add-in. It sets the GC values, reads the data files in
        /// a fixed order, and builds the toolbar only if every read succeeds.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            LogBook();
            // The group separator comes from the current culture, for example "," under en-US and
            // "." under de-DE.
            GC.ms_sep = NumberFormatInfo.CurrentInfo.NumberGroupSeparator;
            GC.mv_demo = false;
            GC.mv_debug = true; 
            GC.mv_nr_PAR = 23;
            GC.mv_max_scen = 10;
            GC.mv_AddedMilestone_UniqueID = -1; // removing added milestone after run

            // The four reads run in sequence, and the first one that fails shows its own message
            // and returns. After any failure, AddToolbar and the closing message are skipped, so
            // the add-in loads with no toolbar.
            if (!(ReadSystemData()))
            {
                MessageBox.Show("RiskTool System File Error");
                return;
            }
            if (!(ReadLangData()))
            {
                MessageBox.Show("RiskTool Language File Error");
                return;
            }
            if (!(ReadAGNames()))
            {
                MessageBox.Show("Activity Group File Error");
                return;
            }
            if (!(ReadPARQuestions()))
            {
                MessageBox.Show("Parameter Questions File Error");
                return;
            }    
            AddToolbar();
            string mbtext = "RiskTool AddIn Version ";
            mbtext += GC.ms_version;
            mbtext += " Initialized";
            MessageBox.Show(mbtext);
        }
        
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Adds the RiskTool command bar with one caption button per function.
        /// </summary>
        private void AddToolbar()
        {
            // The last argument marks the bar as temporary, so Office drops it when Project closes
            // and it is rebuilt on each startup. AddButton depends on this field, so the bar must
            // exist before any button is added.
            commandBar = Application.CommandBars.Add("RiskTool", MsoBarPosition.msoBarTop, missing, true);
            commandBar.Visible = true;
            // The buttons are kept in fields because COM Click events only fire while the managed
            // wrapper stays alive. A button held only in a local variable could be collected and
            // stop raising Click.
            firstButtony = AddButton("Risk Assessment");
            firstButtony.Click += new _CommandBarButtonEvents_ClickEventHandler(firstButtony_Click);
            firstButton = AddButton("Project Simulation");
            firstButton.Click += new _CommandBarButtonEvents_ClickEventHandler(ButtonClick1);
            firstButtonx = AddButton("Add Buffers");
            firstButtonx.Click += new _CommandBarButtonEvents_ClickEventHandler(ButtonClickx);
            firstButtonx2 = AddButton("Remove Buffers");
            firstButtonx2.Click += new _CommandBarButtonEvents_ClickEventHandler(firstButtonx2_Click);
            firstButtonx3 = AddButton("Parameters");
            firstButtonx3.Click += new _CommandBarButtonEvents_ClickEventHandler(firstButtonx3_Click);
            firstButton2 = AddButton("Delay Cost Allocation");
            firstButton2.Click += new _CommandBarButtonEvents_ClickEventHandler(ButtonClick2);
            firstButton3 = AddButton("Risk Simulation");
            firstButton3.Click += new _CommandBarButtonEvents_ClickEventHandler(ButtonClick3);
            firstButton4 = AddButton("Fold Buffers");
            firstButton4.Click += new _CommandBarButtonEvents_ClickEventHandler(ButtonClick4);
        }

        /// <summary>
        /// Appends a temporary, text-only button to commandBar. The missing arguments take Office
        /// defaults, so each new button goes after the previous one.
        /// </summary>
        private CommandBarButton AddButton(string caption)
        {
            CommandBarButton button = (CommandBarButton)commandBar.Controls.Add(MsoControlType.msoControlButton, missing, missing, missing, true);
            button.Style = MsoButtonStyle.msoButtonCaption;
            button.Caption = caption;
            return button;
        }
        
        /// <summary>
        /// Asks for a risk register file and passes its path to RiskAssessment. Cancelling the
        /// dialog does nothing.
        /// </summary>
        private void firstButtony_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
         MessageBox.Show("Please Provide Risk Register File");

         OpenFileDialog myUserFileDialog = new OpenFileDialog();
         if (myUserFileDialog.ShowDialog() == DialogResult.OK)
         {
             // Loops until the file can be read: the user closes the file while the message box is
             // shown, or cancels.
             while (!RiskAssessmentForm.IsFileReadable(myUserFileDialog.FileName))
             {
                 if (MessageBox.Show("File not readable: please close file", "", MessageBoxButtons.OKCancel) == DialogResult.Cancel) return;
             }
                 RiskAssessment(myUserFileDialog.FileName);
         }
     }

     /// <summary>
     /// Shows the parameter form modally. Closing it by any means other than OK skips the Close
     /// call.
     /// </summary>
     private void firstButtonx3_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
     {
      ParameterForm parform1 = new ParameterForm();
      if (parform1.ShowDialog() == DialogResult.OK)
      {
          parform1.Close();
      }
  }

  /// <summary>
  /// Removes the buffer gaps while keeping any pending extra buffer. With CURRENT_BUFFER and
  /// EXTRA_BUFFER both at zero, AddBuffers collapses each existing buffer split and adds no new
  /// one. Afterwards, each task's saved EXTRA_BUFFER value is written back.
  /// </summary>
  private void firstButtonx2_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
  {
   // Remove Buffers
   int[] arr_sbufs;
   int n_tasks = Application.ActiveProject.Tasks.Count;
   arr_sbufs = new int[n_tasks];
   bool alreadyManualCalc;
   // Manual calculation stops Project from rescheduling after every field write or split. The
   // original mode is remembered so it can be restored at the end.
   if (Application.Calculation.Equals(PjCalculation.pjManual)) {alreadyManualCalc = true;}
   else {
           alreadyManualCalc = false;
           Application.Calculation = PjCalculation.pjManual;
        }           
              
   // k counts only non-null tasks, so arr_sbufs[k] matches the k-th real task. Tasks.Count gives
   // enough slots.
   int k = 0;
   foreach (Task task in Application.ActiveProject.Tasks)
    {
     // A blank task row comes as null and is passed over, here and below.
     if (task == null) continue;
     SetDurationField(task, GC.mv_custdurationfield_CURRENT_BUFFER, 0);
     arr_sbufs[k] = GetDurationField(task, GC.mv_custdurationfield_EXTRA_BUFFER);
     SetDurationField(task, GC.mv_custdurationfield_EXTRA_BUFFER, 0);

     k = k + 1;
    }
   
   // AddBuffers sees added duration 0 for every task, so it only merges any final buffer split
   // back into the task and sets CURRENT_INTERNAL_BUFFER to 0.
   this.AddBuffers();

   // The second pass walks the same task order and skips the same nulls as the first, so each task
   // gets back its own saved value.
   k = 0;
   foreach (Task task in Application.ActiveProject.Tasks)
    {
      if (task == null) continue;
      SetDurationField(task, GC.mv_custdurationfield_EXTRA_BUFFER, arr_sbufs[k]);
      k = k + 1;
    }
   // Automatic calculation is switched back on, with a full recalculation, only if this method was
   // the one that switched it off.
   if (!alreadyManualCalc)   
    {
        Application.Calculation = PjCalculation.pjAutomatic;
        Application.CalculateAll();
    }    
  }
    
 /// <summary>
 /// For each task, removes any gap left by an earlier run and then splits the task one working
 /// minute before its finish. The remaining part resumes after CURRENT_BUFFER + EXTRA_BUFFER
 /// working minutes. EXTRA_BUFFER is then folded into CURRENT_BUFFER, so running this again
 /// rebuilds the same total gap rather than stacking a second one. Remove Buffers also relies on
 /// this method.
 /// </summary>
 public void AddBuffers()
 {
  Microsoft.Office.Interop.MSProject.Calendar cal;
  DateTime splitstart;
  DateTime addedfinish;
  DateTime oneMinute;
  long msOneMinute;
  long msFinishGap;
  int addedduration;
  bool splitend;
  bool baseCalendarUsed;
  bool alreadyManualCalc;

  // One minute after DateTime.MinValue is 600,000,000 ticks. It is used below as the tolerance
  // when comparing finish times.
  oneMinute = DateTime.MinValue;
  oneMinute = oneMinute.AddMinutes(1);
  msOneMinute = oneMinute.Ticks;
  if (Application.Calculation.Equals(PjCalculation.pjManual)) {alreadyManualCalc = true;}
  else {
           alreadyManualCalc = false;
           Application.Calculation = PjCalculation.pjManual;
        }           
   foreach (Task task1 in Application.ActiveProject.Tasks)
   {
    if (task1 == null) continue;
    splitstart = DateTime.MinValue;

    splitend = false;
    // The project calendar is the default. It is replaced by the base calendar whose Guid matches
    // the task's CalendarGuid, and if several match, the last one wins.
    cal = Application.ActiveProject.Calendar;
    baseCalendarUsed = false;
    foreach (Microsoft.Office.Interop.MSProject.Calendar basecal in Application.ActiveProject.BaseCalendars)
    {
     if (basecal.Guid.Equals(task1.CalendarGuid))
      {
       cal = basecal;
       baseCalendarUsed = true;
      }
    }
    // fix bug if project has been saved before a split has initiaised
    if (!baseCalendarUsed)
      {
      DateTime start = Convert.ToDateTime(task1.Start);
      if (start.Ticks != Convert.ToDateTime(task1.Finish).Ticks)
        {
        DateTime finish = Convert.ToDateTime(task1.Finish);
        // For a task on the project calendar, msFinishGap is the distance between the real finish
        // and start plus Duration taken as plain minutes. If that distance is at most one minute
        // (msOneMinute), the task is handled like one on a base calendar and its buffer is
        // rescaled below.
        msFinishGap = Math.Abs(finish.Ticks - (Convert.ToDateTime(task1.Start).AddMinutes(Convert.ToDouble(task1.Duration))).Ticks);
        if (msOneMinute >= msFinishGap) {baseCalendarUsed = true;}
        }
      }
    // addedfinish is one working minute before the finish. A previous run left a final split part
    // exactly that long, starting here.
    addedfinish = Convert.ToDateTime(Application.DateSubtract(Convert.ToDateTime(task1.Finish), 1, cal));
    // A split part starting at addedfinish marks a buffer gap from an earlier run. Its start is
    // remembered in splitstart.
    foreach (SplitPart sp in task1.SplitParts)
    {
     if (Convert.ToInt32(Application.DateDifference(sp.Start, addedfinish, cal)) == 0)
     {
      splitend = true;
      splitstart = Convert.ToDateTime(sp.Start);
     }
    }
    // bestprev becomes the latest finish among the parts that end before that final part, which is
    // where the gap begins. If no part qualifies, bestprev stays at DateTime.MinValue.
    if (splitend)
    {
     DateTime bestprev;
     bestprev = DateTime.MinValue;
     foreach (SplitPart sp in task1.SplitParts)
     {
      if (Convert.ToDateTime(sp.Finish).Ticks > bestprev.Ticks)
      {
       if (Convert.ToDateTime(sp.Finish).Ticks < splitstart.Ticks)
       {
        bestprev = Convert.ToDateTime(sp.Finish);
       }
      }
     }
     addedfinish = Convert.ToDateTime(Application.DateSubtract(Convert.ToDateTime(task1.Finish), 1, cal));
     foreach (SplitPart sp in task1.SplitParts)
     {
      if (Convert.ToInt32(Application.DateDifference(sp.Start, addedfinish, cal)) == 0)
      {
       // Moving the final part's start back to bestprev closes the gap, so the task is whole again
       // before the new buffer is added.
       sp.Start = bestprev;
      }
     }
    }
    // CURRENT_BUFFER holds the buffer already applied, and EXTRA_BUFFER holds buffer that is still
    // pending. Their sum is the full gap to rebuild.
    addedduration = GetDurationField(task1, GC.mv_custdurationfield_CURRENT_BUFFER) + GetDurationField(task1, GC.mv_custdurationfield_EXTRA_BUFFER);

    if (addedduration > 0)
    {
     if (baseCalendarUsed)
     {
      // The value is scaled by HoursPerDay×60/1440. For example, 480 with 8 hours per day gives
      // 480×480/1440 = 160. Small values can round down to 0.
      addedduration = Convert.ToInt32((Convert.ToDouble(addedduration) * 60.0 * Convert.ToDouble(Application.ActiveProject.HoursPerDay)) / 1440.0);
     }
     // Checked again because the rescaling above can reduce a positive buffer to 0, in which case
     // no split is made.
     if (addedduration > 0)
     {
      addedfinish = Convert.ToDateTime(Application.DateSubtract(Convert.ToDateTime(task1.Finish), 1, cal));
      // DateAdd counts addedduration working minutes on cal from addedfinish. Project skips
      // non-working time between the two parts, so the task's finish moves later by the buffer.
      splitstart = Convert.ToDateTime(Application.DateAdd(addedfinish, addedduration, cal));
      task1.Split(addedfinish, splitstart);
     }
     // This runs even when the rescaled value is 0, so EXTRA_BUFFER is still folded into
     // CURRENT_BUFFER.
     SetDurationField(task1, GC.mv_custdurationfield_CURRENT_BUFFER, GetDurationField(task1, GC.mv_custdurationfield_CURRENT_BUFFER) + GetDurationField(task1, GC.mv_custdurationfield_EXTRA_BUFFER));
     SetDurationField(task1, GC.mv_custdurationfield_EXTRA_BUFFER, 0);
    }
    // Set for every task, including those with no buffer, where the result is 0. When a buffer was
    // applied, EXTRA_BUFFER is already 0 here, so this copies CURRENT_BUFFER.
    SetDurationField(task1, GC.mv_custdurationfield_CURRENT_INTERNAL_BUFFER, GetDurationField(task1, GC.mv_custdurationfield_CURRENT_BUFFER) + GetDurationField(task1, GC.mv_custdurationfield_EXTRA_BUFFER));

   }
    if (!alreadyManualCalc)   
    {
        Application.Calculation = PjCalculation.pjAutomatic;
        Application.CalculateAll();
    }
 }


        private void ButtonClickx(Microsoft.Office.Core.CommandBarButton ctrl, ref bool cancel)
        {
            AddBuffers();
        }

        /// <summary>
        /// Asks for a log file and runs ProjectSimulation on it. Cancelling skips both the run and
        /// the reset.
        /// </summary>
        private void ButtonClick1(Microsoft.Office.Core.CommandBarButton ctrl, ref bool cancel)
        {           
            MessageBox.Show("Please Provide Risk Expert Log File");

          OpenFileDialog myUserFileDialog = new OpenFileDialog();
            if (myUserFileDialog.ShowDialog() == DialogResult.OK)
            {
                ProjectSimulation(myUserFileDialog.FileName);
                GC.mv_AddedMilestone_UniqueID = -1; // removing added milestone after run
            }
        }

        /// <summary>
        /// Maps IDs 1 to 5 to icon resources and converts the chosen icon to an OLE picture for
        /// Office controls. Any other ID, or an exception, shows a message and returns null.
        /// </summary>
        private stdole.IPictureDisp getImage(int lv_ImageID)
        {
            stdole.IPictureDisp myImagePic = null;

            try
            {
                if (lv_ImageID == 1)
                {
                    System.Drawing.Icon myIcon = RiskTool.Properties.Resources.Braralia;
                    // Adding the icon to an ImageList gives back a System.Drawing.Image, which is
                    // the type Convert takes. The same steps repeat for each ID.
                    ImageList myImagelist = new ImageList();
                    myImagelist.Images.Add(myIcon);
                    myImagePic = ThisAddIn.ConvertImage.Convert(myImagelist.Images[0]);
                }
                else if (lv_ImageID == 2)
                {
                    // Braralia B version
                    System.Drawing.Icon myIcon = RiskTool.Properties.Resources.BraraliaB;
                    ImageList myImagelist = new ImageList();
                    myImagelist.Images.Add(myIcon);
                    myImagePic = ThisAddIn.ConvertImage.Convert(myImagelist.Images[0]);
                }
                else if (lv_ImageID == 3)
                {
                    // Braralia BCross
                    System.Drawing.Icon myIcon = RiskTool.Properties.Resources.BraraliaBCross;
                    ImageList myImagelist = new ImageList();
                    myImagelist.Images.Add(myIcon);
                    myImagePic = ThisAddIn.ConvertImage.Convert(myImagelist.Images[0]);
                }
                else if (lv_ImageID == 4)
                {
                    // Braralia 3 Red version
                    System.Drawing.Icon myIcon = RiskTool.Properties.Resources.BraraliaC;
                    ImageList myImagelist = new ImageList();
                    myImagelist.Images.Add(myIcon);
                    myImagePic = ThisAddIn.ConvertImage.Convert(myImagelist.Images[0]);
                }
                else if (lv_ImageID == 5)
                {
                    System.Drawing.Icon myIcon = RiskTool.Properties.Resources.BraraliaA;
                    ImageList myImagelist = new ImageList();
                    myImagelist.Images.Add(myIcon);
                    myImagePic = ThisAddIn.ConvertImage.Convert(myImagelist.Images[0]);
                }

                else
                {
                    // No picture is built, so null is returned.
                    MessageBox.Show("Icon Error");
                }
            }
            catch (System.Exception ex)
            {
                // The error is shown rather than rethrown, and null is returned.
                MessageBox.Show(ex.Message);
            }

            return myImagePic;
        }

        /// <summary>
        /// Derives from AxHost only to reach its protected static GetIPictureDispFromPicture, which
        /// turns a .NET Image into an OLE IPictureDisp.
        /// </summary>
        public class ConvertImage : AxHost
        {
            /// <summary>
            /// AxHost needs a class id string, and an empty one is passed because no ActiveX
            /// control is hosted.
            /// </summary>
            public ConvertImage()
                : base(String.Empty)
            {
            }

            #region Methods
            /// <summary>
            /// Returns the OLE picture built from altImage and logs each call to the debug output.
            /// </summary>
            public static stdole.IPictureDisp Convert(System.Drawing.Image altImage)
            {
                Debug.WriteLine(" ConvertImage class Convert      ");
                return (stdole.IPictureDisp)GetIPictureDispFromPicture(altImage);
            }
            #endregion


            #region Protected Methods
            protected override void AttachInterfaces()
            {
                Debug.WriteLine(" ConvertImage class AttachInterfaces      ");
                Guid theType = typeof(stdole.StdPicture).GUID;
                GetIPictureDispFromPicture(null);
            }
            #endregion

        }

        #region VSTO generated code
        /// <summary>
        /// The Project application object, set in Initialize. The startup and buffer code reads
        /// tasks, calendars and calculation mode through it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        internal Microsoft.Office.Interop.MSProject.Application Application;
        /// <summary>
        /// Passed for optional COM arguments so Office uses their defaults.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        object missing = System.Type.Missing;
        [System.Diagnostics.DebuggerNonUserCode(), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public ThisAddIn()
            : base("AddIn", "ThisAddIn")
        {
        }

        /// <summary>
        /// Gets the host Application and registers this instance in Globals.ThisAddIn before the
        /// empty init hooks run. This means later code can use both.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode(), System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0"), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void Initialize()
        {
            base.Initialize();
            this.Application = base.GetHostItem<Microsoft.Office.Interop.MSProject.Application>(typeof(Microsoft.Office.Interop.MSProject.Application), "Application");
            Globals.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        /// <summary>
        /// Runs InternalStartup before OnStartup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode(), System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0"), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }

        /// <summary>
        /// BindToData is bracketed by BeginInit and EndInit.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode(), System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0"), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void InitializeDataBindings()
        {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

#endregion
    }
}
