/*
 * Runs a step-by-step form that takes the risks one at a time. For each risk it asks which
 * activity groups the risk hits, the impact type, the probability, and the best, worst and most
 * plausible impact. It then writes one CSV row per risk, activity group and stored scenario. The
 * steps are group boxes that enable and disable one another in turn: group selection, impact type,
 * then one of three probability panels chosen by impact type, then the triangular values. Each
 * impact-type pass claims a subset of the chosen groups and stores its answers in
 * lm_iteration_IMP. Once no group is left, RecordCurrentRisk folds the passes into lm_PAR_risk_AG.
 * OutputWriter writes the table after the last risk, and the same arrays can be saved, autosaved
 * and loaded as one value per line. All handlers share counters and scratch fields on the form, so
 * state is carried from one click to the next through fields rather than parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RiskTool
{
    /// Represents the Form_risk_assessment in the RiskTool
    /** In this class, a Windows Form is created to assist the Risk Manager
     * evaluate the quantitative impacts of a given risk*/

    public class RiskAssessmentForm : Form
    {

        #region CONTROLS

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Buttons: Next, Skip, Save and Load sit in the group-selection box, and Next and Previous
        /// sit in each later box. Next Scenario is added to the values box in mode 0 only. Each
        /// Click handler further down is named after its button, so following a button name leads
        /// straight to the code that runs for it.
        /// </summary>
        private Button Btn0G0S0;
        private Button Btn1G0S0;
        private Button Btn2G0S0;
        private Button Btn3G0S0;
        private Button Btn0G0S1;
        private Button Btn1G0S1;
        private Button Btn0G0S2;
        private Button Btn1G0S2;
        private Button Btn0G1S2;
        private Button Btn1G1S2;
        private Button Btn0G2S2;
        private Button Btn1G2S2;
        private Button Btn0G0S3;
        private Button Btn1G0S3;
        private Button Btn2G0S3;
        /// <summary>
        /// ChckBX0G0S2 is the identical-impact flag of the probability panel and ChckBX0G2S2 the
        /// exact-number flag of the breakdown panel; both are copied into scenario slot 6, which
        /// RecordCurrentRisk turns into column 22 or column 21 depending on the impact type.
        /// </summary>
        private CheckBox ChckBX0G0S2;
        private CheckBox ChckBX0G2S2;
        /// <summary>
        /// The selected item index is used directly as the impact ID: 0 proportional, 1 fixed, 2
        /// start-time delay, 3 breakdown, 4 weather delay, the last listed only when GC.mv_mode is
        /// 0. Reordering the items changes every stored and printed impact ID.
        /// </summary>
        private ComboBox CmbBx0G0S1;
        /// <summary>
        /// Six step boxes laid out top to bottom; the three probability panels share one position,
        /// and only the one matching the chosen impact type is made visible. Enabling exactly one
        /// step and disabling the others is what moves the user through the sequence.
        /// </summary>
        private GroupBox GrpBx0G0S0;
        private GroupBox GrpBx0G0S1;
        private GroupBox GrpBx0G0S2;
        private GroupBox GrpBx0G1S2;
        private GroupBox GrpBx0G2S2;
        private GroupBox GrpBx0G0S3;
        /// <summary>
        /// LstBx0G0S0 lists every group for multi-selection, LstBx0G0S1 the current risk's groups
        /// not yet claimed by a pass, and LstBx0G0S2 the open pass's groups, one selectable at a
        /// time, feeding the read-only info boxes.
        /// </summary>
        private ListBox LstBx0G0S0;
        private ListBox LstBx0G0S1;
        private ListBox LstBx0G0S2;
        /// <summary>
        /// Radio options that sit beside the labels 'Only one activity', 'All activities' and
        /// 'Random selection of activities'; all three share the probability panel as container, so
        /// at most one is checked, and the third is added only in mode 0.
        /// </summary>
        private RadioButton RdBttn0G0S2;
        private RadioButton RdBttn1G0S2;
        private RadioButton RdBttn2G0S2;
        /// <summary>
        /// Read-only labels; at run time only the risk name and comment texts change, and the four
        /// unit hints of the values step are shown or hidden according to the impact type.
        /// </summary>
        private RichTextBox RchTxtBx0G0S0;
        private RichTextBox RchTxtBx1G0S0;
        private RichTextBox RchTxtBx2G0S0;
        private RichTextBox RchTxtBx0G0S1;
        private RichTextBox RchTxtBx1G0S1;
        private RichTextBox RchTxtBx0G0S2;
        private RichTextBox RchTxtBx1G0S2;
        private RichTextBox RchTxtBx2G0S2;
        private RichTextBox RchTxtBx3G0S2;
        private RichTextBox RchTxtBx4G0S2;
        private RichTextBox RchTxtBx5G0S2;
        private RichTextBox RchTxtBx6G0S2;
        private RichTextBox RchTxtBx7G0S2;
        private RichTextBox RchTxtBx8G0S2;
        private RichTextBox RchTxtBx9G0S2;
        private RichTextBox RchTxtBx10G0S2;
        private RichTextBox RchTxtBx11G0S2;
        private RichTextBox RchTxtBx0G2S2;
        private RichTextBox RchTxtBx1G2S2;
        private RichTextBox RchTxtBx0G0S3;
        private RichTextBox RchTxtBx1G0S3;
        private RichTextBox RchTxtBx2G0S3;
        private RichTextBox RchTxtBx3G0S3;
        private RichTextBox RchTxtBx4G0S3;
        private RichTextBox RchTxtBx5G0S3;
        private RichTextBox RchTxtBx6G0S3;
        /// <summary>
        /// TxtBx0G0S2 to TxtBx2G0S2 take the probability, exact percentage and approximate
        /// percentage; TxtBx3G0S2 to TxtBx5G0S2 are disabled displays for group size, duration and
        /// expected count. TxtBx0G2S2 takes the mean time between breakdowns, and the three G0S3
        /// boxes take best, worst and most plausible values.
        /// </summary>
        private TextBox TxtBx0G0S2;
        private TextBox TxtBx1G0S2;
        private TextBox TxtBx2G0S2;
        private TextBox TxtBx3G0S2;
        private TextBox TxtBx4G0S2;
        private TextBox TxtBx5G0S2;
        private TextBox TxtBx0G2S2;
        private TextBox TxtBx0G0S3;
        private TextBox TxtBx1G0S3;
        private TextBox TxtBx2G0S3;

        #endregion

        #region CLASS VARIABLES

        //Vars from input
        private int[,] lm_RiskInputData;
        /// <summary>
        /// Indexed by risk number; the entry for lv_current_risk fills the name label, and
        /// OutputWriter looks names up by the risk index stored in column 0.
        /// </summary>
        private string[] lsa_RiskNames;
        /// <summary>
        /// Indexed by risk number like the names; only ever shown in the comment label.
        /// </summary>
        private string[] lsa_RiskComments;
        /// <summary>
        /// A group's index is its position in this array; list items are these strings and are
        /// mapped back to indices by linear search, so if two groups share a name the lower index
        /// is always the one found.
        /// </summary>
        private string[] lsa_AGIDNames;
        /// <summary>
        /// Per-group total duration, shown in the info box after division by 480 and rounding.
        /// </summary>
        private double[] la_AGID_total_duration;
        /// <summary>
        /// Per-group value printed in the ACTIVITY GROUP column, looked up by the group index in
        /// column 3.
        /// </summary>
        private int[] la_AG;
        /// <summary>
        /// Per-group activity count, used as n in the expected count and in the one-activity FPAR2
        /// of 1/n.
        /// </summary>
        private int[] la_AGID_cardinality;
        /// <summary>
        /// Path of the output CSV; its folder also receives the autosave and is where the Save
        /// dialog starts.
        /// </summary>
        private String lsv_RiskOutputFile;

        //newly created vars
        private int lv_nrr;                                     //nr of risks
        private int lv_nrAG;                                    //nr of activity groups
        /// <summary>
        /// Upper bound on scenario slots per pass and the third dimension of both working arrays;
        /// the Next Scenario button is disabled once a pass's counter reaches it.
        /// </summary>
        private int lv_max_scen;                                //maximum nr of scenarios for task
        /// <summary>
        /// Indexed [risk, group, scenario, parameter]; filled by RecordCurrentRisk, printed by
        /// OutputWriter, and written out and read back by Save, autosave and Load in that same
        /// index order.
        /// </summary>
        private double[, , ,] lm_PAR_risk_AG;                    //matrix which stores all simulation paramaters for all risks & AG
        /// <summary>
        /// Indexed [pass, scenario, slot]. Slot 0 probability fraction (1 for breakdowns), 1 exact
        /// percentage or mean time between breakdowns, 2 approximate percentage, 3 to 5 radio
        /// flags, 6 checkbox flag, 9 to 11 best, worst and most plausible; -1 means not given.
        /// </summary>
        private double[,,] lm_iteration_IMP;                    //stores the specified impact BEFORE task is asked
        /// <summary>
        /// RecordCurrentRisk adds one per stored scenario; OutputWriter prints exactly that many
        /// rows for the risk and group pair, so a pair left at 0 yields no line.
        /// </summary>
        private int[,] lm_nr_scen;                              //stores the number of scenarios where risk [RISK ID] impacts AG [AG ID]
        /// <summary>
        /// Incremented once per group per recorded risk, on that group's first scenario.
        /// </summary>
        private int[] la_nr_risk_AG;                            //stores how often each risk is specified: to monitor risk weight

        /// <summary>
        /// Only the first lv_current_S0_nrAG entries are meaningful; they are overwritten by each
        /// group-selection Next.
        /// </summary>
        private int[] la_S0_AGID;                               //selection of AGID where AGID=index of array variable - temporary storage
        /// <summary>
        /// Only the first lv_current_S1_nrAG entries are meaningful; they feed the probability
        /// panel's info list.
        /// </summary>
        private int[] la_S1_AGID;                               //selection of AGID where AGID=index of array variable - temporary storage
        /// <summary>
        /// Per group: the number of the pass that claimed it, or -1; list rebuilds and
        /// RecordCurrentRisk both filter on this value.
        /// </summary>
        private int[] la_S1_active_AGID;                        //stores the active iteration where AGID=index of array | "-1" : not active
        /// <summary>
        /// Impact ID per group, set at the moment a pass claims the group.
        /// </summary>
        private int[] la_S1_IMP_AG;                             //stores the status in S1
        /// <summary>
        /// Next scenario slot per pass; the probability and breakdown Next buttons write at this
        /// value and the values step writes at one less.
        /// </summary>
        private int[] la_current_scen;                          //stores the current scenario where iteration=index of array
        /// <summary>
        /// Impact ID per pass, read by RecordCurrentRisk to choose between the breakdown row layout
        /// and the general one.
        /// </summary>
        private int[] la_current_IMP;                           //stores the current status in S1 where iteration = index of array

        /// <summary>
        /// Shared scratch string: a handler that sets another box's Text runs that box's
        /// TextChanged handler, which overwrites this field, so values are re-read from the box
        /// afterwards.
        /// </summary>
        private String lsv_temp;                                //temporary storage variable
        /// <summary>
        /// Held in percent, so 40 means 40%; the probability Next stores 0.4 in the scenario slot.
        /// </summary>
        private double lv_G0_S2_FPAR1;                          //NORMAL true/false user specified number (G0) (three impact setups)
        private double lv_G0_S2_FPAR2a;                         //NORMAL percentage of AG impacted (G0) (three impact setups)
        private double lv_G0_S2_FPAR2b;                         //NORMAL percentage of tasks impacted (G0) (three impact setups)
        /// <summary>
        /// Shown in TxtBx5G0S2 after rounding to two decimals.
        /// </summary>
        private double lv_G0_S2_ENAI;                           //NORMAL expected number of activities impacted (checked in '0G0S2')
        private double lv_G2_S2_FPAR2;                          //EXP "mtbf"

        /// <summary>
        /// 0 probability panel, 1 weather-delay panel, 2 breakdown panel; set by the impact-type
        /// Next and checked by every button that returns to a panel.
        /// </summary>
        private int lv_GX_S2;                                   //specifies the determined setup of variable that monitors the current data specification
        /// <summary>
        /// Index of the risk on screen; all risks below it are recorded or skipped, and Save writes
        /// only those.
        /// </summary>
        private int lv_current_risk;
        /// <summary>
        /// Number of groups chosen at step one for the current risk.
        /// </summary>
        private int lv_current_S0_nrAG;
        /// <summary>
        /// Number of groups in the open pass.
        /// </summary>
        private int lv_current_S1_nrAG;
        /// <summary>
        /// One past the open pass: 0 before a risk's first impact-type Next, 1 while pass 0 is
        /// open, and so on, which is why handlers index with it minus one.
        /// </summary>
        private int lv_current_S1_iteration;
        /// <summary>
        /// Slots per scenario in lm_iteration_IMP, covering indices 0 to 11.
        /// </summary>
        private int lv_nr_status2PAR;
        /// <summary>
        /// Parameters per output row, taken from GC.mv_nr_PAR.
        /// </summary>
        private int lv_nr_PAR;

        /// <summary>
        /// Loop counters shared by all methods, including the name lookups; a method called from
        /// inside a loop over one of them must not reuse it.
        /// </summary>
        private int lv_i;
        private int lv_j;
        private int lv_k;
        private int lv_m;

        #endregion

        #region INITIATION
        /// <summary>
        /// Releases the components container, if one was set, before the base Form disposes its
        /// controls; the container is only touched on an explicit dispose, not from the finalizer
        /// path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /**User interface initiation*/
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RiskAssessmentForm));
            this.SuspendLayout();

            //GROUPBOXES
            GrpBx0G0S0 = new System.Windows.Forms.GroupBox();
            GrpBx0G0S0.Enabled = true;
            GrpBx0G0S0.Location = new System.Drawing.Point(10, 10);
            GrpBx0G0S0.Size = new System.Drawing.Size(600, 150);
            GrpBx0G0S0.Text = "Select activity groups that are impacted by the risk";
            GrpBx0G0S0.Visible = true;

            GrpBx0G0S1 = new System.Windows.Forms.GroupBox();
            GrpBx0G0S1.Enabled = true;
            GrpBx0G0S1.Location = new System.Drawing.Point(10, 170);
            GrpBx0G0S1.Size = new System.Drawing.Size(600, 150);
            GrpBx0G0S1.Text = "Select the type of impact";
            GrpBx0G0S1.Visible = true;

            GrpBx0G0S2 = new System.Windows.Forms.GroupBox();
            GrpBx0G0S2.Enabled = true;
            GrpBx0G0S2.Location = new System.Drawing.Point(10, 330);
            GrpBx0G0S2.Size = new System.Drawing.Size(600, 255);
            GrpBx0G0S2.Text = "Assess the probability of impact";
            GrpBx0G0S2.Visible = true;

            GrpBx0G1S2 = new System.Windows.Forms.GroupBox();
            GrpBx0G1S2.Enabled = true;
            GrpBx0G1S2.Location = new System.Drawing.Point(10, 330);
            GrpBx0G1S2.Size = new System.Drawing.Size(600, 365);
            GrpBx0G1S2.Text = "Assess the impact of weatherdelay";
            GrpBx0G1S2.Visible = false;

            GrpBx0G2S2 = new System.Windows.Forms.GroupBox();
            GrpBx0G2S2.Enabled = true;
            GrpBx0G2S2.Location = new System.Drawing.Point(10, 330);
            GrpBx0G2S2.Size = new System.Drawing.Size(600, 255);
            GrpBx0G2S2.Text = "Assess the impact of the breakdown";
            GrpBx0G2S2.Visible = false;

            GrpBx0G0S3 = new System.Windows.Forms.GroupBox();
            GrpBx0G0S3.Enabled = true;
            GrpBx0G0S3.Location = new System.Drawing.Point(10, 595);
            GrpBx0G0S3.Size = new System.Drawing.Size(600, 100);
            GrpBx0G0S3.Text = "Assess the impact";
            GrpBx0G0S3.Visible = true;

            this.Controls.Add(GrpBx0G0S0);
            this.Controls.Add(GrpBx0G0S1);
            this.Controls.Add(GrpBx0G0S2);
            this.Controls.Add(GrpBx0G1S2);
            this.Controls.Add(GrpBx0G2S2);
            this.Controls.Add(GrpBx0G0S3);

            //BTN
            Btn0G0S0 = new System.Windows.Forms.Button();
            Btn0G0S0.Enabled = true;
            Btn0G0S0.Location = new System.Drawing.Point(85, 120);
            Btn0G0S0.Size = new System.Drawing.Size(75, 25);
            Btn0G0S0.Text = "Next";
            Btn0G0S0.UseVisualStyleBackColor = true;
            Btn0G0S0.TabIndex = 1;
            Btn0G0S0.Visible = true;
            Btn0G0S0.Click += new EventHandler(Btn0G0S0_Click);

            Btn1G0S0 = new System.Windows.Forms.Button();
            Btn1G0S0.Enabled = true;
            Btn1G0S0.Location = new System.Drawing.Point(5, 120);
            Btn1G0S0.Size = new System.Drawing.Size(75, 25);
            Btn1G0S0.Text = "Skip";
            Btn1G0S0.UseVisualStyleBackColor = true;
            Btn1G0S0.TabIndex = 1;
            Btn1G0S0.Visible = true;
            Btn1G0S0.Click += new EventHandler(Btn1G0S0_Click);

            Btn2G0S0 = new System.Windows.Forms.Button();
            Btn2G0S0.Enabled = true;
            Btn2G0S0.Location = new System.Drawing.Point(175, 120);
            Btn2G0S0.Size = new System.Drawing.Size(75, 25);
            Btn2G0S0.Text = "Save";
            Btn2G0S0.UseVisualStyleBackColor = true;
            Btn2G0S0.TabIndex = 1;
            Btn2G0S0.Visible = true;
            Btn2G0S0.Click += new EventHandler(Btn2G0S0_Click);

            Btn3G0S0 = new System.Windows.Forms.Button();
            Btn3G0S0.Enabled = true;
            Btn3G0S0.Location = new System.Drawing.Point(255, 120);
            Btn3G0S0.Size = new System.Drawing.Size(75, 25);
            Btn3G0S0.Text = "Load";
            Btn3G0S0.UseVisualStyleBackColor = true;
            Btn3G0S0.TabIndex = 1;
            Btn3G0S0.Visible = true;
            Btn3G0S0.Click += new EventHandler(Btn3G0S0_Click);



            Btn0G0S1 = new System.Windows.Forms.Button();
            Btn0G0S1.Enabled = true;
            Btn0G0S1.Location = new System.Drawing.Point(85, 120);
            Btn0G0S1.Size = new System.Drawing.Size(75, 25);
            Btn0G0S1.Text = "Next";
            Btn0G0S1.UseVisualStyleBackColor = true;
            Btn0G0S1.TabIndex = 1;
            Btn0G0S1.Visible = true;
            Btn0G0S1.Click += new EventHandler(Btn0G0S1_Click);

            Btn1G0S1 = new System.Windows.Forms.Button();
            Btn1G0S1.Enabled = true;
            Btn1G0S1.Location = new System.Drawing.Point(5, 120);
            Btn1G0S1.Size = new System.Drawing.Size(75, 25);
            Btn1G0S1.Text = "Previous";
            Btn1G0S1.UseVisualStyleBackColor = true;
            Btn1G0S1.TabIndex = 1;
            Btn1G0S1.Visible = true;
            Btn1G0S1.Click += new EventHandler(Btn1G0S1_Click);



            Btn0G0S2 = new System.Windows.Forms.Button();
            Btn0G0S2.Enabled = true;
            Btn0G0S2.Location = new System.Drawing.Point(85, 225);
            Btn0G0S2.Size = new System.Drawing.Size(75, 25);
            Btn0G0S2.Text = "Next";
            Btn0G0S2.UseVisualStyleBackColor = true;
            Btn0G0S2.TabIndex = 1;
            Btn0G0S2.Visible = true;
            Btn0G0S2.Click += new EventHandler(Btn0G0S2_Click);

            Btn1G0S2 = new System.Windows.Forms.Button();
            Btn1G0S2.Enabled = true;
            Btn1G0S2.Location = new System.Drawing.Point(5, 225);
            Btn1G0S2.Size = new System.Drawing.Size(75, 25);
            Btn1G0S2.Text = "Previous";
            Btn1G0S2.UseVisualStyleBackColor = true;
            Btn1G0S2.TabIndex = 1;
            Btn1G0S2.Visible = true;
            Btn1G0S2.Click += new EventHandler(Btn1G0S2_Click);




            Btn0G1S2 = new System.Windows.Forms.Button();
            Btn0G1S2.Enabled = true;
            Btn0G1S2.Location = new System.Drawing.Point(85, 280);
            Btn0G1S2.Size = new System.Drawing.Size(75, 25);
            Btn0G1S2.Text = "Next";
            Btn0G1S2.UseVisualStyleBackColor = true;
            Btn0G1S2.TabIndex = 1;
            Btn0G1S2.Visible = true;
            Btn0G1S2.Click += new EventHandler(Btn0G1S2_Click);

            Btn1G1S2 = new System.Windows.Forms.Button();
            Btn1G1S2.Enabled = true;
            Btn1G1S2.Location = new System.Drawing.Point(5, 280);
            Btn1G1S2.Size = new System.Drawing.Size(75, 25);
            Btn1G1S2.Text = "Previous";
            Btn1G1S2.UseVisualStyleBackColor = true;
            Btn1G1S2.TabIndex = 1;
            Btn1G1S2.Visible = true;
            Btn1G1S2.Click += new EventHandler(Btn1G1S2_Click);



            Btn0G2S2 = new System.Windows.Forms.Button();
            Btn0G2S2.Enabled = true;
            Btn0G2S2.Location = new System.Drawing.Point(5, 225);
            Btn0G2S2.Size = new System.Drawing.Size(75, 25);
            Btn0G2S2.Text = "Next";
            Btn0G2S2.UseVisualStyleBackColor = true;
            Btn0G2S2.TabIndex = 1;
            Btn0G2S2.Visible = true;
            Btn0G2S2.Click += new EventHandler(Btn0G2S2_Click);

            Btn1G2S2 = new System.Windows.Forms.Button();
            Btn1G2S2.Enabled = true;
            Btn1G2S2.Location = new System.Drawing.Point(85, 225);
            Btn1G2S2.Size = new System.Drawing.Size(75, 25);
            Btn1G2S2.Text = "Previous";
            Btn1G2S2.UseVisualStyleBackColor = true;
            Btn1G2S2.TabIndex = 1;
            Btn1G2S2.Visible = true;
            Btn1G2S2.Click += new EventHandler(Btn1G2S2_Click);



            Btn0G0S3 = new System.Windows.Forms.Button();
            Btn0G0S3.Enabled = true;
            Btn0G0S3.Location = new System.Drawing.Point(85, 70);
            Btn0G0S3.Size = new System.Drawing.Size(75, 25);
            Btn0G0S3.Text = "Next";
            Btn0G0S3.UseVisualStyleBackColor = true;
            Btn0G0S3.TabIndex = 1;
            Btn0G0S3.Visible = true;
            Btn0G0S3.Click += new EventHandler(Btn0G0S3_Click);

            Btn1G0S3 = new System.Windows.Forms.Button();
            Btn1G0S3.Enabled = true;
            Btn1G0S3.Location = new System.Drawing.Point(5, 70);
            Btn1G0S3.Size = new System.Drawing.Size(75, 25);
            Btn1G0S3.Text = "Previous";
            Btn1G0S3.UseVisualStyleBackColor = true;
            Btn1G0S3.TabIndex = 1;
            Btn1G0S3.Visible = true;
            Btn1G0S3.Click += new EventHandler(Btn1G0S3_Click);

            Btn2G0S3 = new System.Windows.Forms.Button();
            Btn2G0S3.Enabled = false;
            Btn2G0S3.Location = new System.Drawing.Point(175, 70);
            Btn2G0S3.Size = new System.Drawing.Size(100, 25);
            Btn2G0S3.Text = "Next Scenario";
            Btn2G0S3.UseVisualStyleBackColor = true;
            Btn2G0S3.TabIndex = 1;
            Btn2G0S3.Visible = true;
            Btn2G0S3.Click += new EventHandler(Btn2G0S3_Click);

            //CHCKBX
            ChckBX0G0S2 = new System.Windows.Forms.CheckBox();
            ChckBX0G0S2.Enabled = true;
            ChckBX0G0S2.Location = new System.Drawing.Point(10, 200);
            ChckBX0G0S2.Size = new System.Drawing.Size(20, 20);
            ChckBX0G0S2.Checked = false;
            ChckBX0G0S2.TabIndex = 1;
            ChckBX0G0S2.Visible = true;

            ChckBX0G2S2 = new System.Windows.Forms.CheckBox();
            ChckBX0G2S2.Enabled = true;
            ChckBX0G2S2.Location = new System.Drawing.Point(10, 75);
            ChckBX0G2S2.Size = new System.Drawing.Size(20, 20);
            ChckBX0G2S2.Checked = false;
            ChckBX0G2S2.TabIndex = 1;
            ChckBX0G2S2.Visible = false;

            //CMBBOX
            CmbBx0G0S1 = new System.Windows.Forms.ComboBox();
            CmbBx0G0S1.Enabled = true;
            CmbBx0G0S1.Location = new System.Drawing.Point(10, 35);
            CmbBx0G0S1.Size = new System.Drawing.Size(150, 21);
            CmbBx0G0S1.Text = "Choose Impact Type";
            CmbBx0G0S1.TabIndex = 1;
            CmbBx0G0S1.Visible = true;
            CmbBx0G0S1.Items.Add("Proportional Impact");
            CmbBx0G0S1.Items.Add("Fixed Impact");
            CmbBx0G0S1.Items.Add("Start-time Delay");
            CmbBx0G0S1.Items.Add("Breakdown");

            if(GC.mv_mode == 0)
                CmbBx0G0S1.Items.Add("Weather Delay");

            //LSTBOX 1 -G0S0
            LstBx0G0S0 = new System.Windows.Forms.ListBox();
            LstBx0G0S0.Enabled = true;
            LstBx0G0S0.Location = new System.Drawing.Point(350, 30);
            LstBx0G0S0.Size = new System.Drawing.Size(240, 108);
            LstBx0G0S0.TabIndex = 1;
            LstBx0G0S0.Visible = true;
            LstBx0G0S0.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;

            for (lv_i = 0; lv_i < lv_nrAG; lv_i++)
            {
                LstBx0G0S0.Items.Add(lsa_AGIDNames[lv_i]);
            }

            //LSTBOX 2 - G0S1
            LstBx0G0S1 = new System.Windows.Forms.ListBox();
            LstBx0G0S1.Enabled = true;
            LstBx0G0S1.Location = new System.Drawing.Point(350, 30);
            LstBx0G0S1.Size = new System.Drawing.Size(240, 108);
            LstBx0G0S1.TabIndex = 1;
            LstBx0G0S1.Visible = true;
            LstBx0G0S1.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;

            //LSTBOX 3 - G0S2
            LstBx0G0S2 = new System.Windows.Forms.ListBox();
            LstBx0G0S2.Enabled = true;
            LstBx0G0S2.Location = new System.Drawing.Point(350, 30);
            LstBx0G0S2.Size = new System.Drawing.Size(240, 108);
            LstBx0G0S2.TabIndex = 1;
            LstBx0G0S2.Visible = true;
            LstBx0G0S2.SelectionMode = System.Windows.Forms.SelectionMode.One;
            LstBx0G0S2.SelectedIndexChanged += new EventHandler(LstBx0G0S2_SelectedIndexChanged);


            //RDBTTN
            RdBttn0G0S2 = new System.Windows.Forms.RadioButton();
            RdBttn0G0S2.Enabled = true;
            RdBttn0G0S2.Location = new System.Drawing.Point(10, 75);
            RdBttn0G0S2.Checked = false;
            RdBttn0G0S2.TabIndex = 1;
            RdBttn0G0S2.Visible = true;
            RdBttn0G0S2.CheckedChanged += new EventHandler(RdBttn0G0S2_CheckedChanged);

            RdBttn1G0S2 = new System.Windows.Forms.RadioButton();
            RdBttn1G0S2.Enabled = true;
            RdBttn1G0S2.Location = new System.Drawing.Point(10, 100);
            RdBttn1G0S2.Checked = false;
            RdBttn1G0S2.TabIndex = 1;
            RdBttn1G0S2.Visible = true;
            RdBttn1G0S2.CheckedChanged += new EventHandler(RdBttn1G0S2_CheckedChanged);

            RdBttn2G0S2 = new System.Windows.Forms.RadioButton();
            RdBttn2G0S2.Enabled = true;
            RdBttn2G0S2.Location = new System.Drawing.Point(10, 150);
            RdBttn2G0S2.Checked = false;
            RdBttn2G0S2.TabIndex = 1;
            RdBttn2G0S2.Visible = true;
            RdBttn2G0S2.CheckedChanged += new EventHandler(RdBttn2G0S2_CheckedChanged);

            //RCHTXTBX
            //G0S0 - CONSTANT RCHTXTBX - Risk Name
            RchTxtBx0G0S0 = new System.Windows.Forms.RichTextBox();
            RchTxtBx0G0S0.Enabled = true;
            RchTxtBx0G0S0.Location = new System.Drawing.Point(5, 20);
            RchTxtBx0G0S0.Size = new System.Drawing.Size(340, 20);
            RchTxtBx0G0S0.Text = "Risk Name: ";
            RchTxtBx0G0S0.Text += lsa_RiskNames[lv_current_risk];
            RchTxtBx0G0S0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx0G0S0.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx0G0S0.BackColor = SystemColors.Control;
            RchTxtBx0G0S0.BorderStyle = BorderStyle.None;
            RchTxtBx0G0S0.Visible = true;
            RchTxtBx0G0S0.ReadOnly = true;


            //G0S0 - CONSTANT RCHTXTBX - Risk Desciption
            RchTxtBx1G0S0 = new System.Windows.Forms.RichTextBox();
            RchTxtBx1G0S0.Enabled = true;
            RchTxtBx1G0S0.Location = new System.Drawing.Point(5, 40);
            RchTxtBx1G0S0.Size = new System.Drawing.Size(340, 50);
            RchTxtBx1G0S0.Text = "Risk Comment: ";
            RchTxtBx1G0S0.Text += lsa_RiskComments[lv_current_risk];
            RchTxtBx1G0S0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx1G0S0.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            RchTxtBx1G0S0.BackColor = SystemColors.Control;
            RchTxtBx1G0S0.BorderStyle = BorderStyle.None;
            RchTxtBx1G0S0.Visible = true;
            RchTxtBx1G0S0.ReadOnly = true;

            //G0S0 - CONSTANT RCHTXTBX - Activity Group
            RchTxtBx2G0S0 = new System.Windows.Forms.RichTextBox();
            RchTxtBx2G0S0.Enabled = true;
            RchTxtBx2G0S0.Location = new System.Drawing.Point(350, 10);
            RchTxtBx2G0S0.Size = new System.Drawing.Size(120, 20);
            RchTxtBx2G0S0.Text = "Activity Group";
            RchTxtBx2G0S0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx2G0S0.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx2G0S0.BackColor = SystemColors.Control;
            RchTxtBx2G0S0.BorderStyle = BorderStyle.None;
            RchTxtBx2G0S0.Visible = true;
            RchTxtBx2G0S0.ReadOnly = true;

            //G0S1 - CONSTANT RCHTXTBX - Impact Type
            RchTxtBx0G0S1 = new System.Windows.Forms.RichTextBox();
            RchTxtBx0G0S1.Enabled = true;
            RchTxtBx0G0S1.Location = new System.Drawing.Point(0, 0);
            RchTxtBx0G0S1.Size = new System.Drawing.Size(0, 0);
            RchTxtBx0G0S1.Text = "Impact Type";
            RchTxtBx0G0S1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx0G0S1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx0G0S1.BackColor = SystemColors.Control;
            RchTxtBx0G0S1.BorderStyle = BorderStyle.None;
            RchTxtBx0G0S1.Visible = false;
            RchTxtBx0G0S1.ReadOnly = true;

            //G0S1 - CONSTANT RCHTXTBX - Activity Group
            RchTxtBx1G0S1 = new System.Windows.Forms.RichTextBox();
            RchTxtBx1G0S1.Enabled = true;
            RchTxtBx1G0S1.Location = new System.Drawing.Point(350, 10);
            RchTxtBx1G0S1.Size = new System.Drawing.Size(120, 20);
            RchTxtBx1G0S1.Text = "Activity Group";
            RchTxtBx1G0S1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx1G0S1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx1G0S1.BackColor = SystemColors.Control;
            RchTxtBx1G0S1.BorderStyle = BorderStyle.None;
            RchTxtBx1G0S1.Visible = true;
            RchTxtBx1G0S1.ReadOnly = true;


            //G0S2 - CONSTANT RCHTXTBX - Percentage activities impacted
            RchTxtBx0G0S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx0G0S2.Enabled = true;
            RchTxtBx0G0S2.Location = new System.Drawing.Point(60, 33);
            RchTxtBx0G0S2.Size = new System.Drawing.Size(285, 20);
            RchTxtBx0G0S2.Text = "Percentage chance of the risk impacting an AG (0-100)?";
            RchTxtBx0G0S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx0G0S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx0G0S2.BackColor = SystemColors.Control;
            RchTxtBx0G0S2.BorderStyle = BorderStyle.None;
            RchTxtBx0G0S2.Visible = true;
            RchTxtBx0G0S2.ReadOnly = true;


            //G0S2 - CONSTANT RCHTXTBX - Specify number of activities impacted
            RchTxtBx1G0S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx1G0S2.Enabled = true;
            RchTxtBx1G0S2.Location = new System.Drawing.Point(10, 58);
            RchTxtBx1G0S2.Size = new System.Drawing.Size(250, 20);
            RchTxtBx1G0S2.Text = "How many activities in the AG are impacted?";
            RchTxtBx1G0S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx1G0S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx1G0S2.BackColor = SystemColors.Control;
            RchTxtBx1G0S2.BorderStyle = BorderStyle.None;
            RchTxtBx1G0S2.Visible = true;
            RchTxtBx1G0S2.ReadOnly = true;



            //G0S2 - CONSTANT RCHTXTBX - 
            RchTxtBx2G0S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx2G0S2.Enabled = true;
            RchTxtBx2G0S2.Location = new System.Drawing.Point(60, 78);
            RchTxtBx2G0S2.Size = new System.Drawing.Size(200, 20);
            RchTxtBx2G0S2.Text = "Only one activity";
            RchTxtBx2G0S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx2G0S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx2G0S2.BackColor = SystemColors.Control;
            RchTxtBx2G0S2.BorderStyle = BorderStyle.None;
            RchTxtBx2G0S2.Visible = true;
            RchTxtBx2G0S2.ReadOnly = true;


            //G0S2 - CONSTANT RCHTXTBX - 
            RchTxtBx3G0S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx3G0S2.Enabled = true;
            RchTxtBx3G0S2.Location = new System.Drawing.Point(60, 103);
            RchTxtBx3G0S2.Size = new System.Drawing.Size(200, 20);
            RchTxtBx3G0S2.Text = "All activities";
            RchTxtBx3G0S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx3G0S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx3G0S2.BackColor = SystemColors.Control;
            RchTxtBx3G0S2.BorderStyle = BorderStyle.None;
            RchTxtBx3G0S2.Visible = true;
            RchTxtBx3G0S2.ReadOnly = true;



            //G0S2 - CONSTANT RCHTXTBX - 
            RchTxtBx4G0S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx4G0S2.Enabled = true;
            RchTxtBx4G0S2.Location = new System.Drawing.Point(60, 153);
            RchTxtBx4G0S2.Size = new System.Drawing.Size(200, 20);
            RchTxtBx4G0S2.Text = "Random selection of activities";
            RchTxtBx4G0S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx4G0S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx4G0S2.BackColor = SystemColors.Control;
            RchTxtBx4G0S2.BorderStyle = BorderStyle.None;
            RchTxtBx4G0S2.Visible = true;
            RchTxtBx4G0S2.ReadOnly = true;



            //G0S2 - CONSTANT RCHTXTBX - 
            RchTxtBx5G0S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx5G0S2.Enabled = true;
            RchTxtBx5G0S2.Location = new System.Drawing.Point(60, 128);
            RchTxtBx5G0S2.Size = new System.Drawing.Size(200, 20);
            RchTxtBx5G0S2.Text = "Exact percentage of the activities (0-100)";
            RchTxtBx5G0S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx5G0S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx5G0S2.BackColor = SystemColors.Control;
            RchTxtBx5G0S2.BorderStyle = BorderStyle.None;
            RchTxtBx5G0S2.Visible = true;
            RchTxtBx5G0S2.ReadOnly = true;



            //G0S2 - CONSTANT RCHTXTBX - 
            RchTxtBx6G0S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx6G0S2.Enabled = true;
            RchTxtBx6G0S2.Location = new System.Drawing.Point(60, 178);
            RchTxtBx6G0S2.Size = new System.Drawing.Size(230, 20);
            RchTxtBx6G0S2.Text = "Approximate percentage of the activities (0-100)";
            RchTxtBx6G0S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx6G0S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx6G0S2.BackColor = SystemColors.Control;
            RchTxtBx6G0S2.BorderStyle = BorderStyle.None;
            RchTxtBx6G0S2.Visible = true;
            RchTxtBx6G0S2.ReadOnly = true;

            //G0S2 - CONSTANT RCHTXTBX - 
            RchTxtBx7G0S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx7G0S2.Enabled = true;
            RchTxtBx7G0S2.Location = new System.Drawing.Point(60, 203);
            RchTxtBx7G0S2.Size = new System.Drawing.Size(200, 20);
            RchTxtBx7G0S2.Text = "Identical impact";
            RchTxtBx7G0S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx7G0S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx7G0S2.BackColor = SystemColors.Control;
            RchTxtBx7G0S2.BorderStyle = BorderStyle.None;
            RchTxtBx7G0S2.Visible = true;
            RchTxtBx7G0S2.ReadOnly = true;


            //G0S2 - CONSTANT RCHTXTBX - 
            RchTxtBx8G0S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx8G0S2.Enabled = true;
            RchTxtBx8G0S2.Location = new System.Drawing.Point(350, 10);
            RchTxtBx8G0S2.Size = new System.Drawing.Size(220, 20);
            RchTxtBx8G0S2.Text = "Select Activity Group (AG) for additional info";
            RchTxtBx8G0S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx8G0S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx8G0S2.BackColor = SystemColors.Control;
            RchTxtBx8G0S2.BorderStyle = BorderStyle.None;
            RchTxtBx8G0S2.Visible = true;
            RchTxtBx8G0S2.ReadOnly = true;

            //G0S2 - CONSTANT RCHTXTBX - 
            RchTxtBx9G0S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx9G0S2.Enabled = true;
            RchTxtBx9G0S2.Location = new System.Drawing.Point(390, 153);
            RchTxtBx9G0S2.Size = new System.Drawing.Size(200, 20);
            RchTxtBx9G0S2.Text = "Number of activities";
            RchTxtBx9G0S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx9G0S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx9G0S2.BackColor = SystemColors.Control;
            RchTxtBx9G0S2.BorderStyle = BorderStyle.None;
            RchTxtBx9G0S2.Visible = true;
            RchTxtBx9G0S2.ReadOnly = true;

            //G0S2 - CONSTANT RCHTXTBX - 
            RchTxtBx10G0S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx10G0S2.Enabled = true;
            RchTxtBx10G0S2.Location = new System.Drawing.Point(390, 178);
            RchTxtBx10G0S2.Size = new System.Drawing.Size(200, 20);
            RchTxtBx10G0S2.Text = "Total duration of all activities";
            RchTxtBx10G0S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx10G0S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx10G0S2.BackColor = SystemColors.Control;
            RchTxtBx10G0S2.BorderStyle = BorderStyle.None;
            RchTxtBx10G0S2.Visible = true;
            RchTxtBx10G0S2.ReadOnly = true;

            //G0S2 - CONSTANT RCHTXTBX - 
            RchTxtBx11G0S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx11G0S2.Enabled = true;
            RchTxtBx11G0S2.Location = new System.Drawing.Point(390, 203);
            RchTxtBx11G0S2.Size = new System.Drawing.Size(200, 20);
            RchTxtBx11G0S2.Text = "Expected number of activities impacted";
            RchTxtBx11G0S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx11G0S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx11G0S2.BackColor = SystemColors.Control;
            RchTxtBx11G0S2.BorderStyle = BorderStyle.None;
            RchTxtBx11G0S2.Visible = true;
            RchTxtBx11G0S2.ReadOnly = true;

            //G2S2 - CONSTANT RCHTXTBX - Average MTBF
            RchTxtBx0G2S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx0G2S2.Enabled = true;
            RchTxtBx0G2S2.Location = new System.Drawing.Point(60, 33);
            RchTxtBx0G2S2.Size = new System.Drawing.Size(275, 40);
            RchTxtBx0G2S2.Text = "How many days are there on average in between two breakdowns (i.e. what is the mean time to failure)?";
            RchTxtBx0G2S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx0G2S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx0G2S2.BackColor = SystemColors.Control;
            RchTxtBx0G2S2.BorderStyle = BorderStyle.None;
            RchTxtBx0G2S2.Visible = true;
            RchTxtBx0G2S2.ReadOnly = true;

            //G0S2 - CONSTANT RCHTXTBX - Exact number of breakdowns
            RchTxtBx1G2S2 = new System.Windows.Forms.RichTextBox();
            RchTxtBx1G2S2.Enabled = true;
            RchTxtBx1G2S2.Location = new System.Drawing.Point(60, 78);
            RchTxtBx1G2S2.Size = new System.Drawing.Size(200, 20);
            RchTxtBx1G2S2.Text = "Exact number of breakdowns";
            RchTxtBx1G2S2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx1G2S2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx1G2S2.BackColor = SystemColors.Control;
            RchTxtBx1G2S2.BorderStyle = BorderStyle.None;
            RchTxtBx1G2S2.Visible = false;
            RchTxtBx1G2S2.ReadOnly = true;

            //hide certain impact types in mode 1 (advanced mode)
            if (GC.mv_mode == 1)
            {
                RchTxtBx4G0S2.Visible = false;
                RchTxtBx6G0S2.Visible = false;
                RchTxtBx7G0S2.Visible = false;
            }


            //G0S3 - CONSTANT RCHTXTBX - Best case
            RchTxtBx0G0S3 = new System.Windows.Forms.RichTextBox();
            RchTxtBx0G0S3.Enabled = true;
            RchTxtBx0G0S3.Location = new System.Drawing.Point(52, 33);
            RchTxtBx0G0S3.Size = new System.Drawing.Size(90, 20);
            RchTxtBx0G0S3.Text = "Best case";
            RchTxtBx0G0S3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx0G0S3.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx0G0S3.BackColor = SystemColors.Control;
            RchTxtBx0G0S3.BorderStyle = BorderStyle.None;
            RchTxtBx0G0S3.Visible = true;
            RchTxtBx0G0S3.ReadOnly = true;

            //G0S3 - CONSTANT RCHTXTBX - Worst case
            RchTxtBx1G0S3 = new System.Windows.Forms.RichTextBox();
            RchTxtBx1G0S3.Enabled = true;
            RchTxtBx1G0S3.Location = new System.Drawing.Point(192, 33);
            RchTxtBx1G0S3.Size = new System.Drawing.Size(90, 20);
            RchTxtBx1G0S3.Text = "Worst case";
            RchTxtBx1G0S3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx1G0S3.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx1G0S3.BackColor = SystemColors.Control;
            RchTxtBx1G0S3.BorderStyle = BorderStyle.None;
            RchTxtBx1G0S3.Visible = true;
            RchTxtBx1G0S3.ReadOnly = true;

            //G0S3 - CONSTANT RCHTXTBX - Most plausible case
            RchTxtBx2G0S3 = new System.Windows.Forms.RichTextBox();
            RchTxtBx2G0S3.Enabled = true;
            RchTxtBx2G0S3.Location = new System.Drawing.Point(332, 33);
            RchTxtBx2G0S3.Size = new System.Drawing.Size(100, 20);
            RchTxtBx2G0S3.Text = "Most plausible case";
            RchTxtBx2G0S3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx2G0S3.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx2G0S3.BackColor = SystemColors.Control;
            RchTxtBx2G0S3.BorderStyle = BorderStyle.None;
            RchTxtBx2G0S3.Visible = true;
            RchTxtBx2G0S3.ReadOnly = true;

            //G0S3 - CONSTANT RCHTXTBX - Enter Percentage in Risk F1 - PROPORTIONAL MOVEMENT IMPLEMENTATION (Percentage)
            RchTxtBx3G0S3 = new System.Windows.Forms.RichTextBox();
            RchTxtBx3G0S3.Enabled = false;
            RchTxtBx3G0S3.Location = new System.Drawing.Point(175, 65);
            RchTxtBx3G0S3.Size = new System.Drawing.Size(400, 30);
            RchTxtBx3G0S3.Text = "Proportional impact: expressed as a percentage [75 = 25% faster] [100 = no impact] [125 = 25% slower]";
            RchTxtBx3G0S3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx3G0S3.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx3G0S3.BackColor = SystemColors.Control;
            RchTxtBx3G0S3.BorderStyle = BorderStyle.None;
            RchTxtBx3G0S3.Visible = false;
            RchTxtBx3G0S3.ReadOnly = true;

            //G0S3 - CONSTANT RCHTXTBX - Enter Integer Number in Risk F1 - FIXED MOVEMENT IMPLEMENTATION (Integer Number)
            RchTxtBx4G0S3 = new System.Windows.Forms.RichTextBox();
            RchTxtBx4G0S3.Enabled = false;
            RchTxtBx4G0S3.Location = new System.Drawing.Point(220, 75);
            RchTxtBx4G0S3.Size = new System.Drawing.Size(300, 20);
            RchTxtBx4G0S3.Text = "Fixed impact: expressed in number of days";
            RchTxtBx4G0S3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx4G0S3.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx4G0S3.BackColor = SystemColors.Control;
            RchTxtBx4G0S3.BorderStyle = BorderStyle.None;
            RchTxtBx4G0S3.Visible = false;
            RchTxtBx4G0S3.ReadOnly = true;

            //G0S3 - CONSTANT RCHTXTBX - Enter Proportional Movement in Risk F1 - Start-time slippage (Percentage)
            RchTxtBx5G0S3 = new System.Windows.Forms.RichTextBox();
            RchTxtBx5G0S3.Enabled = false;
            RchTxtBx5G0S3.Location = new System.Drawing.Point(220, 75);
            RchTxtBx5G0S3.Size = new System.Drawing.Size(300, 20);
            RchTxtBx5G0S3.Text = "Start-time delay: expressed in number of days";
            RchTxtBx5G0S3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx5G0S3.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx5G0S3.BackColor = SystemColors.Control;
            RchTxtBx5G0S3.BorderStyle = BorderStyle.None;
            RchTxtBx5G0S3.Visible = false;
            RchTxtBx5G0S3.ReadOnly = true;

            //G0S3 - CONSTANT RCHTXTBX - Enter Integer Breakdown in Risk F1 - FIXED MOVEMENT IMPLEMENTATION (Integer Number)
            RchTxtBx6G0S3 = new System.Windows.Forms.RichTextBox();
            RchTxtBx6G0S3.Enabled = false;
            RchTxtBx6G0S3.Location = new System.Drawing.Point(220, 75);
            RchTxtBx6G0S3.Size = new System.Drawing.Size(300, 20);
            RchTxtBx6G0S3.Text = "Breakdown: expressed in number of days";
            RchTxtBx6G0S3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            RchTxtBx6G0S3.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            RchTxtBx6G0S3.BackColor = SystemColors.Control;
            RchTxtBx6G0S3.BorderStyle = BorderStyle.None;
            RchTxtBx6G0S3.Visible = false;
            RchTxtBx6G0S3.ReadOnly = true;

            //TXTBX
            //G0S2 - VARIABLE TXTBX - FPAR1 field
            TxtBx0G0S2 = new System.Windows.Forms.TextBox();
            TxtBx0G0S2.Enabled = true;
            TxtBx0G0S2.Location = new System.Drawing.Point(10, 30);
            TxtBx0G0S2.Size = new System.Drawing.Size(40, 20);
            TxtBx0G0S2.TabIndex = 1;
            TxtBx0G0S2.Visible = true;
            TxtBx0G0S2.TextChanged += new EventHandler(TxtBx0G0S2_TextChanged);

            //G0S2 - VARIABLE TXTBX - FPAR2a field
            TxtBx1G0S2 = new System.Windows.Forms.TextBox();
            TxtBx1G0S2.Enabled = true;
            TxtBx1G0S2.Location = new System.Drawing.Point(10, 125);
            TxtBx1G0S2.Size = new System.Drawing.Size(40, 20);
            TxtBx1G0S2.TabIndex = 1;
            TxtBx1G0S2.Visible = true;
            TxtBx1G0S2.TextChanged += new EventHandler(TxtBx1G0S2_TextChanged);
            TxtBx1G0S2.Enter += new EventHandler(TxtBx1G0S2_Enter);

            //G0S2 - VARIABLE TXTBX - FPAR2b field
            TxtBx2G0S2 = new System.Windows.Forms.TextBox();
            TxtBx2G0S2.Enabled = true;
            TxtBx2G0S2.Location = new System.Drawing.Point(10, 175);
            TxtBx2G0S2.Size = new System.Drawing.Size(40, 20);
            TxtBx2G0S2.TabIndex = 1;
            TxtBx2G0S2.Visible = true;
            TxtBx2G0S2.TextChanged += new EventHandler(TxtBx2G0S2_TextChanged);
            TxtBx2G0S2.Enter += new EventHandler(TxtBx2G0S2_Enter);

            //G0S2 - VARIABLE TXTBX - Number of activities
            TxtBx3G0S2 = new System.Windows.Forms.TextBox();
            TxtBx3G0S2.Enabled = false;
            TxtBx3G0S2.Location = new System.Drawing.Point(350, 150);
            TxtBx3G0S2.Size = new System.Drawing.Size(35, 20);
            TxtBx3G0S2.TabIndex = 1;
            TxtBx3G0S2.Visible = true;

            //G0S2 - VARIABLE TXTBX - Total duration of activities
            TxtBx4G0S2 = new System.Windows.Forms.TextBox();
            TxtBx4G0S2.Enabled = false;
            TxtBx4G0S2.Location = new System.Drawing.Point(350, 175);
            TxtBx4G0S2.Size = new System.Drawing.Size(35, 20);
            TxtBx4G0S2.TabIndex = 1;
            TxtBx4G0S2.Visible = true;

            //G0S2 - VARIABLE TXTBX - Expected number of activiteis impacted
            TxtBx5G0S2 = new System.Windows.Forms.TextBox();
            TxtBx5G0S2.Enabled = false;
            TxtBx5G0S2.Location = new System.Drawing.Point(350, 200);
            TxtBx5G0S2.Size = new System.Drawing.Size(35, 20);
            TxtBx5G0S2.TabIndex = 1;
            TxtBx5G0S2.Visible = true;

            //G2S2 - VARIABLE TXTBX - Average MTBF
            TxtBx0G2S2 = new System.Windows.Forms.TextBox();
            TxtBx0G2S2.Enabled = true;
            TxtBx0G2S2.Location = new System.Drawing.Point(10, 30);
            TxtBx0G2S2.Size = new System.Drawing.Size(40, 20);
            TxtBx0G2S2.TabIndex = 1;
            TxtBx0G2S2.Visible = true;
            TxtBx0G2S2.TextChanged += new EventHandler(TxtBx0G2S2_TextChanged);

            //G0S3 - VARIABLE TXTBX - Best case value of impact
            TxtBx0G0S3 = new System.Windows.Forms.TextBox();
            TxtBx0G0S3.Enabled = true;
            TxtBx0G0S3.Location = new System.Drawing.Point(10, 30);
            TxtBx0G0S3.Size = new System.Drawing.Size(40, 20);
            TxtBx0G0S3.TabIndex = 1;
            TxtBx0G0S3.Visible = true;
            TxtBx0G0S3.TextChanged += new EventHandler(TxtBx0G0S3_TextChanged);

            //G0S3 - VARIABLE TXTBX - Worst case value of impact
            TxtBx1G0S3 = new System.Windows.Forms.TextBox();
            TxtBx1G0S3.Enabled = true;
            TxtBx1G0S3.Location = new System.Drawing.Point(150, 30);
            TxtBx1G0S3.Size = new System.Drawing.Size(40, 20);
            TxtBx1G0S3.TabIndex = 1;
            TxtBx1G0S3.Visible = true;
            TxtBx1G0S3.TextChanged += new EventHandler(TxtBx1G0S3_TextChanged);

            //G0S3 - VARIABLE TXTBX - Most plausible case of impact
            TxtBx2G0S3 = new System.Windows.Forms.TextBox();
            TxtBx2G0S3.Enabled = true;
            TxtBx2G0S3.Location = new System.Drawing.Point(290, 30);
            TxtBx2G0S3.Size = new System.Drawing.Size(40, 20);
            TxtBx2G0S3.TabIndex = 1;
            TxtBx2G0S3.Visible = true;
            TxtBx2G0S3.TextChanged += new EventHandler(TxtBx2G0S3_TextChanged);

            // ADD CONTROLS to GROUPBOXES

            //GRPBX 1 - G0S0
            GrpBx0G0S0.Controls.Add(Btn0G0S0); //next
            GrpBx0G0S0.Controls.Add(Btn1G0S0); //skip
            GrpBx0G0S0.Controls.Add(Btn2G0S0); //save
            GrpBx0G0S0.Controls.Add(Btn3G0S0); //load
            GrpBx0G0S0.Controls.Add(LstBx0G0S0); //lst containing activity groups
            GrpBx0G0S0.Controls.Add(RchTxtBx0G0S0); //constant info text
            GrpBx0G0S0.Controls.Add(RchTxtBx1G0S0); //constant info text
            GrpBx0G0S0.Controls.Add(RchTxtBx2G0S0); //constant info text


            //GRPBX 2 - G0S1
            GrpBx0G0S1.Controls.Add(Btn0G0S1); //next
            GrpBx0G0S1.Controls.Add(Btn1G0S1); //previous
            GrpBx0G0S1.Controls.Add(CmbBx0G0S1); //cmb box for choosing impact type
            GrpBx0G0S1.Controls.Add(LstBx0G0S1); //lst containing selected risks   
            GrpBx0G0S1.Controls.Add(RchTxtBx0G0S1); //constant info text
            GrpBx0G0S1.Controls.Add(RchTxtBx1G0S1); //constant info text

            //GRPBX 3 - G0S2
            GrpBx0G0S2.Controls.Add(Btn0G0S2); //btn 0 next
            GrpBx0G0S2.Controls.Add(Btn1G0S2); //btn 1 previous

            GrpBx0G0S2.Controls.Add(LstBx0G0S2); //lst containing selected single task 

            GrpBx0G0S2.Controls.Add(RchTxtBx0G0S2); //constant info text
            GrpBx0G0S2.Controls.Add(RchTxtBx1G0S2); //constant info text
            GrpBx0G0S2.Controls.Add(RchTxtBx2G0S2); //constant info text
            GrpBx0G0S2.Controls.Add(RchTxtBx3G0S2); //constant info text
            GrpBx0G0S2.Controls.Add(RchTxtBx5G0S2); //constant info text
            GrpBx0G0S2.Controls.Add(RchTxtBx8G0S2); //constant info text
            GrpBx0G0S2.Controls.Add(RchTxtBx9G0S2); //constant info text
            GrpBx0G0S2.Controls.Add(RchTxtBx10G0S2); //constant info text
            GrpBx0G0S2.Controls.Add(RchTxtBx11G0S2); //constant info text

            GrpBx0G0S2.Controls.Add(RdBttn0G0S2); //rdbttn for Impact: Percentage of tasks in AG affected
            GrpBx0G0S2.Controls.Add(RdBttn1G0S2); //rdbttn for Impact: All tasks in AG affected
            GrpBx0G0S2.Controls.Add(TxtBx0G0S2); //txt box for user input fpar1

            GrpBx0G0S2.Controls.Add(TxtBx1G0S2); //txt box for user input fpar2a
            GrpBx0G0S2.Controls.Add(TxtBx3G0S2); //txt box for lstbox impact info, number of tasks
            GrpBx0G0S2.Controls.Add(TxtBx4G0S2); //txt box for lstbox impact info, total duration of tasks
            GrpBx0G0S2.Controls.Add(TxtBx5G0S2); //txt box for digit expected tasks invoked

            //GRPBX 4 - G1S2 - Merely risk input, no further advanced methods
            GrpBx0G1S2.Controls.Add(Btn0G1S2);
            GrpBx0G1S2.Controls.Add(Btn1G1S2);


            //GRPBX 4 - G2S2 - On Off
            GrpBx0G2S2.Controls.Add(Btn0G2S2);
            GrpBx0G2S2.Controls.Add(Btn1G2S2);
            //one constant txt & one
            GrpBx0G2S2.Controls.Add(RchTxtBx0G2S2);
            GrpBx0G2S2.Controls.Add(TxtBx0G2S2);

            //GRPBX 5 - G0S3
            GrpBx0G0S3.Controls.Add(Btn0G0S3); //btn next
            GrpBx0G0S3.Controls.Add(Btn1G0S3); //btn previous
            GrpBx0G0S3.Controls.Add(RchTxtBx0G0S3); //constant info text
            GrpBx0G0S3.Controls.Add(RchTxtBx1G0S3); //constant info text
            GrpBx0G0S3.Controls.Add(RchTxtBx2G0S3); //constant info text
            GrpBx0G0S3.Controls.Add(RchTxtBx3G0S3); //constant info text
            GrpBx0G0S3.Controls.Add(RchTxtBx4G0S3); //constant info text
            GrpBx0G0S3.Controls.Add(RchTxtBx5G0S3); //constant info text
            GrpBx0G0S3.Controls.Add(RchTxtBx6G0S3); //constant info text
            GrpBx0G0S3.Controls.Add(TxtBx0G0S3); //user input field0
            GrpBx0G0S3.Controls.Add(TxtBx1G0S3); //user input field1
            GrpBx0G0S3.Controls.Add(TxtBx2G0S3); //user input field2

            if (GC.mv_mode == 0)
            {
                GrpBx0G0S2.Controls.Add(ChckBX0G0S2); //optional ... for further advanced methods
                GrpBx0G0S2.Controls.Add(RchTxtBx4G0S2); //constant info text
                GrpBx0G0S2.Controls.Add(RchTxtBx6G0S2); //constant info text
                GrpBx0G0S2.Controls.Add(RchTxtBx7G0S2); //constant info text
                GrpBx0G0S2.Controls.Add(RdBttn2G0S2); //rdbttn for Impact: Random selection of tasks
                GrpBx0G0S2.Controls.Add(TxtBx2G0S2); //txt box for user input fpar2b
                GrpBx0G0S3.Controls.Add(Btn2G0S3); //btn next optional button for further advance methods
            }


            GrpBx0G0S0.Enabled = true;
            GrpBx0G0S1.Enabled = false;
            GrpBx0G0S2.Enabled = false;
            GrpBx0G1S2.Enabled = false;
            GrpBx0G2S2.Enabled = false;
            GrpBx0G0S3.Enabled = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 705);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RiskAssessmentForm";
            this.Text = "Risk Analysis";
            this.ResumeLayout(false);
        }
        #endregion

        #region LIST:EVENT DIRECTED METHODS


        /// <summary>
        /// Fills the read-only info boxes for the one group picked in the pass list and refreshes
        /// the expected count; with single selection the count is 0 or 1, and when nothing is
        /// selected the boxes keep their last text.
        /// </summary>
        private void LstBx0G0S2_SelectedIndexChanged(Object sender, EventArgs e)
        {


            if (LstBx0G0S2.SelectedItems.Count == 1)
            {
                // The -1 is replaced on the first enumerator step, which the Count check
                // guarantees happens.
                int lv_AGID = -1;
                System.Collections.IEnumerator myEnumerator;
                myEnumerator = LstBx0G0S2.SelectedItems.GetEnumerator();
                while (myEnumerator.MoveNext())
                {
                    // Maps the item text back to its group index; items were built from
                    // lsa_AGIDNames, so the loop stops at the first equal name.
                    lv_i = 0;
                    while (myEnumerator.Current.ToString() != lsa_AGIDNames[lv_i])
                    {
                        lv_i++;
                    }
                    lv_AGID = lv_i;
                }

                TxtBx3G0S2.Text = la_AGID_cardinality[lv_AGID].ToString();

                // Total duration divided by 480, rounded with Math.Round's default
                // round-half-to-even rule: 2400 gives 5, 1200 (exactly 2.5) gives 2.
                TxtBx4G0S2.Text = Math.Round((la_AGID_total_duration[lv_AGID] / 480d)).ToString();

                // Recomputed because the group size the estimate multiplies by has just changed.
                CalculateExpectedNumberActivitiesImpacted();
            }
        }
        #endregion

        #region TXT:EVENT DIRECTED METHODS
        /// <summary>
        /// Keeps only digits in the box and moves the caret back one place per removed character,
        /// so '30x' with caret 3 becomes '30' with caret 2. Decimal points and minus signs are
        /// stripped as well, so this box only ever holds a non-negative whole number.
        /// </summary>
        private void TxtBx0G2S2_TextChanged(object sender, EventArgs e)
        {
            int intSelectionStart = TxtBx0G2S2.SelectionStart;
            lsv_temp = "";
            for (int i = 0; i < TxtBx0G2S2.Text.Length; i++)
            {
                if (char.IsDigit(TxtBx0G2S2.Text[i]))
                {
                    lsv_temp += TxtBx0G2S2.Text[i];
                }
                else
                {
                    intSelectionStart--;
                }
            }
            TxtBx0G2S2.Text = lsv_temp;
            TxtBx0G2S2.SelectionStart = intSelectionStart;
        }

        /// <summary>
        /// Same digit filter, applied to the most plausible case value, so a proportional impact
        /// has to be typed as a whole percentage such as 125.
        /// </summary>
        private void TxtBx2G0S3_TextChanged(object sender, EventArgs e)
        {
            int intSelectionStart = TxtBx2G0S3.SelectionStart;
            lsv_temp = "";
            for (int i = 0; i < TxtBx2G0S3.Text.Length; i++)
            {
                if (char.IsDigit(TxtBx2G0S3.Text[i]))
                {
                    lsv_temp += TxtBx2G0S3.Text[i];
                }
                else
                {
                    intSelectionStart--;
                }
            }
            TxtBx2G0S3.Text = lsv_temp;
            TxtBx2G0S3.SelectionStart = intSelectionStart;
        }
        /// <summary>
        /// Same digit filter for the worst case value.
        /// </summary>
        private void TxtBx1G0S3_TextChanged(object sender, EventArgs e)
        {
            int intSelectionStart = TxtBx1G0S3.SelectionStart;
            lsv_temp = "";
            for (int i = 0; i < TxtBx1G0S3.Text.Length; i++)
            {
                if (char.IsDigit(TxtBx1G0S3.Text[i]))
                {
                    lsv_temp += TxtBx1G0S3.Text[i];
                }
                else
                {
                    intSelectionStart--;
                }
            }
            TxtBx1G0S3.Text = lsv_temp;
            TxtBx1G0S3.SelectionStart = intSelectionStart;
        }
        /// <summary>
        /// Same digit filter for the best case value.
        /// </summary>
        private void TxtBx0G0S3_TextChanged(object sender, EventArgs e)
        {
            int intSelectionStart = TxtBx0G0S3.SelectionStart;
            lsv_temp = "";
            for (int i = 0; i < TxtBx0G0S3.Text.Length; i++)
            {
                if (char.IsDigit(TxtBx0G0S3.Text[i]))
                {
                    lsv_temp += TxtBx0G0S3.Text[i];
                }
                else
                {
                    intSelectionStart--;
                }
            }
            TxtBx0G0S3.Text = lsv_temp;
            TxtBx0G0S3.SelectionStart = intSelectionStart;
        }

        /// <summary>
        /// Focusing either percentage box unchecks all three radio buttons, because the probability
        /// Next rejects a radio choice combined with a percentage.
        /// </summary>
        private void TxtBx2G0S2_Enter(object sender, EventArgs e)
        {
            RdBttn0G0S2.Checked = false;
            RdBttn1G0S2.Checked = false;
            RdBttn2G0S2.Checked = false;
        }

        /// <summary>
        /// As for the approximate box: entering the exact-percentage box drops any radio choice.
        /// </summary>
        private void TxtBx1G0S2_Enter(object sender, EventArgs e)
        {
            RdBttn0G0S2.Checked = false;
            RdBttn1G0S2.Checked = false;
            RdBttn2G0S2.Checked = false;
        }

        /// <summary>
        /// Approximate-percentage box: after the digit filter, a non-empty value clears the radios
        /// and the exact box, stores FPAR2b and refreshes the expected count, so only one of the
        /// two percentages is ever filled.
        /// </summary>
        private void TxtBx2G0S2_TextChanged(Object sender, EventArgs e)
        {
            int intSelectionStart = TxtBx2G0S2.SelectionStart;
            lsv_temp = "";
            for (int i = 0; i < TxtBx2G0S2.Text.Length; i++)
            {
                if (char.IsDigit(TxtBx2G0S2.Text[i]))
                {
                    lsv_temp += TxtBx2G0S2.Text[i];
                }
                else
                {
                    intSelectionStart--;
                }
            }
            TxtBx2G0S2.Text = lsv_temp;
            TxtBx2G0S2.SelectionStart = intSelectionStart;

            if (!string.IsNullOrEmpty(lsv_temp))
            {
                RdBttn0G0S2.Checked = false;
                RdBttn1G0S2.Checked = false;
                RdBttn2G0S2.Checked = false;
                // Clearing the exact box runs its TextChanged handler, which rewrites the shared
                // lsv_temp; that is why the value is read from this box again on the next line.
                TxtBx1G0S2.Text = "";
                lsv_temp = TxtBx2G0S2.Text;

                if (IsNumeric(lsv_temp))
                {
                    // The box holds digits only, so ReturnDouble takes its whole-number path: '35'
                    // gives 35, kept in percent here and divided by 100 only when the probability
                    // Next stores it.
                    lv_G0_S2_FPAR2b = ReturnDouble(lsv_temp);
                    CalculateExpectedNumberActivitiesImpacted();
                }
                else
                {
                    lv_G0_S2_FPAR2b = 0;
                    TxtBx2G0S2.Text = null;
                    MessageBox.Show("Invalid Input");
                }
            }
        }

        /// <summary>
        /// Exact-percentage box: mirror of the approximate box, storing FPAR2a and clearing the
        /// approximate box instead.
        /// </summary>
        private void TxtBx1G0S2_TextChanged(Object sender, EventArgs e)
        {
            int intSelectionStart = TxtBx1G0S2.SelectionStart;
            lsv_temp = "";
            for (int i = 0; i < TxtBx1G0S2.Text.Length; i++)
            {
                if (char.IsDigit(TxtBx1G0S2.Text[i]))
                {
                    lsv_temp += TxtBx1G0S2.Text[i];
                }
                else
                {
                    intSelectionStart--;
                }
            }
            TxtBx1G0S2.Text = lsv_temp;
            TxtBx1G0S2.SelectionStart = intSelectionStart;

            if (!string.IsNullOrEmpty(lsv_temp))
            {
                RdBttn0G0S2.Checked = false;
                RdBttn1G0S2.Checked = false;
                RdBttn2G0S2.Checked = false;
                // Same re-read as in the approximate box: clearing it runs that box's handler,
                // which overwrites lsv_temp.
                TxtBx2G0S2.Text = "";
                lsv_temp = TxtBx1G0S2.Text;

                if (IsNumeric(lsv_temp))
                {
                    lv_G0_S2_FPAR2a = ReturnDouble(lsv_temp);
                    CalculateExpectedNumberActivitiesImpacted();

                }
                else
                {
                    lv_G0_S2_FPAR2a = 0;
                    TxtBx1G0S2.Text = null;
                    MessageBox.Show("Invalid Input");
                }

            }
        }

        /// <summary>
        /// Probability box: digits only, then FPAR1 is updated and the expected count refreshed;
        /// unlike the percentage boxes it leaves the radios and the other boxes alone.
        /// </summary>
        private void TxtBx0G0S2_TextChanged(Object sender, EventArgs e)
        {
            int intSelectionStart = TxtBx0G0S2.SelectionStart;
            lsv_temp = "";
            for (int i = 0; i < TxtBx0G0S2.Text.Length; i++)
            {
                if (char.IsDigit(TxtBx0G0S2.Text[i]))
                {
                    lsv_temp += TxtBx0G0S2.Text[i];
                }
                else
                {
                    intSelectionStart--;
                }
            }
            TxtBx0G0S2.Text = lsv_temp;
            TxtBx0G0S2.SelectionStart = intSelectionStart;

            if (!string.IsNullOrEmpty(lsv_temp))
            {
                if (IsNumeric(lsv_temp))
                {
                    // A cleared box skips this block and FPAR1 keeps its last value; the
                    // expected-count method also checks the box text, so the old value is not used
                    // for display.
                    lv_G0_S2_FPAR1 = ReturnDouble(lsv_temp);
                    CalculateExpectedNumberActivitiesImpacted();
                }
                else
                {
                    lv_G0_S2_FPAR1 = 0;
                    TxtBx0G0S2.Text = null;
                    MessageBox.Show("Invalid Input");
                }
            }
        }
        //Leave

        private void TxtBx2G0S2_Leave(object sender, EventArgs e)
        {
            // On focus loss, repeats what the approximate box's TextChanged does: clears the
            // radios and the exact box, stores FPAR2b and recomputes the estimate.
            lsv_temp = TxtBx2G0S2.Text;
            if (!string.IsNullOrEmpty(lsv_temp))
            {
                RdBttn0G0S2.Checked = false;
                RdBttn1G0S2.Checked = false;
                RdBttn2G0S2.Checked = false;
                TxtBx1G0S2.Text = "";
                lsv_temp = TxtBx2G0S2.Text;

                if (IsNumeric(lsv_temp))
                {
                    lv_G0_S2_FPAR2b = ReturnDouble(lsv_temp);
                    CalculateExpectedNumberActivitiesImpacted();

                }
                else
                {
                    lv_G0_S2_FPAR2b = 0;
                    TxtBx2G0S2.Text = null;
                    MessageBox.Show("Invalid Input");
                }

            }
        }

        private void TxtBx1G0S2_Leave(object sender, EventArgs e)
        {
            // On focus loss, repeats what the exact box's TextChanged does, clearing the
            // approximate box instead.
            lsv_temp = TxtBx1G0S2.Text;
            if (!string.IsNullOrEmpty(lsv_temp))
            {
                RdBttn0G0S2.Checked = false;
                RdBttn1G0S2.Checked = false;
                RdBttn2G0S2.Checked = false;
                TxtBx2G0S2.Text = "";
                lsv_temp = TxtBx1G0S2.Text;

                if (IsNumeric(lsv_temp))
                {
                    lv_G0_S2_FPAR2a = ReturnDouble(lsv_temp);
                    CalculateExpectedNumberActivitiesImpacted();

                }
                else
                {
                    lv_G0_S2_FPAR2a = 0;
                    TxtBx1G0S2.Text = null;
                    MessageBox.Show("Invalid Input");
                }

            }
        }
        private void TxtBx0G0S2_Leave(object sender, EventArgs e)
        {
            // On focus loss, stores the probability and recomputes the estimate, as the
            // probability box's TextChanged does.
            lsv_temp = TxtBx0G0S2.Text;
            if (!string.IsNullOrEmpty(lsv_temp))
            {
                if (IsNumeric(lsv_temp))
                {
                    lv_G0_S2_FPAR1 = ReturnDouble(lsv_temp);
                    CalculateExpectedNumberActivitiesImpacted();
                }
                else
                {
                    lv_G0_S2_FPAR1 = 0;
                    TxtBx0G0S2.Text = null;
                    MessageBox.Show("Invalid Input");
                }
            }
        }
        private void TxtBx0G2S2_Leave(object sender, EventArgs e)
        {
            // Stores the typed mean time between breakdowns; the breakdown Next reads the box text
            // itself rather than this field.
            lsv_temp = TxtBx0G2S2.Text;
            if (!string.IsNullOrEmpty(lsv_temp))
            {
                if (IsNumeric(lsv_temp))
                {
                    lv_G2_S2_FPAR2 = ReturnDouble(lsv_temp);
                }
                else
                {
                    lv_G2_S2_FPAR2 = 0;
                    TxtBx0G2S2.Text = null;
                    MessageBox.Show("Invalid Input");
                }
            }
        }
        #endregion

        #region RDBTTN:EVENT DIRECTED METHODS
        //optional 2
        private void RdBttn2G0S2_CheckedChanged(Object sender, System.EventArgs e)
        {
            // Choosing random selection clears both percentage boxes, since a radio plus a
            // percentage fails validation, then refreshes the estimate; the handler also runs on
            // uncheck, when it does nothing.
            if (RdBttn2G0S2.Checked)
            {
                TxtBx1G0S2.Text = null;
                TxtBx2G0S2.Text = null;
                TxtBx2G0S2.Text = null;
                CalculateExpectedNumberActivitiesImpacted();
            }
        }

        //optional 1
        private void RdBttn1G0S2_CheckedChanged(Object sender, System.EventArgs e)
        {
            // Same for 'All activities': percentage boxes cleared, estimate refreshed.
            if (RdBttn1G0S2.Checked)
            {
                TxtBx1G0S2.Text = null;
                TxtBx2G0S2.Text = null;
                TxtBx2G0S2.Text = null;
                CalculateExpectedNumberActivitiesImpacted();
            }
        }

        private void RdBttn0G0S2_CheckedChanged(Object sender, System.EventArgs e)
        {
            // Same for 'Only one activity': percentage boxes cleared, estimate refreshed.
            if (RdBttn0G0S2.Checked)
            {
                TxtBx1G0S2.Text = null;
                TxtBx2G0S2.Text = null;
                TxtBx2G0S2.Text = null;
                CalculateExpectedNumberActivitiesImpacted();
            }
        }
        #endregion

        #region BTN:EVENT DIRECTED METHODS

        /// <summary>
        /// Next Scenario: stores the three triangular values like Next does, then returns to the
        /// probability panel of the same pass for another scenario instead of closing the pass.
        /// </summary>
        private void Btn2G0S3_Click(Object sender, System.EventArgs e)
        {
            double lv_value;

            bool lv_allow_next = true;

            lsv_temp = TxtBx0G0S3.Text;
            if (!string.IsNullOrEmpty(lsv_temp))
            {
                if (IsNumeric(lsv_temp))
                {
                    lv_value = ReturnDouble(lsv_temp);
                    // The slot is la_current_scen minus one because the probability Next already
                    // advanced the counter past the slot it filled, so these values land in that
                    // same slot; 9, 10 and 11 are best, worst and most plausible.
                    lm_iteration_IMP[(lv_current_S1_iteration - 1), (la_current_scen[lv_current_S1_iteration - 1] - 1), 9] = lv_value;
                    lsv_temp = TxtBx1G0S3.Text;
                    if (!string.IsNullOrEmpty(lsv_temp))
                    {
                        if (IsNumeric(lsv_temp))
                        {
                            lv_value = ReturnDouble(lsv_temp);
                            lm_iteration_IMP[(lv_current_S1_iteration - 1), (la_current_scen[lv_current_S1_iteration - 1] - 1), 10] = lv_value;
                            lsv_temp = TxtBx2G0S3.Text;
                            if (!string.IsNullOrEmpty(lsv_temp))
                            {
                                if (IsNumeric(lsv_temp))
                                {
                                    lv_value = ReturnDouble(lsv_temp);
                                    lm_iteration_IMP[(lv_current_S1_iteration - 1), (la_current_scen[lv_current_S1_iteration - 1] - 1), 11] = lv_value;
                                }
                                else
                                {
                                    MessageBox.Show("Invalid Input: Field 3");
                                    lv_allow_next = false;
                                }
                            }
                            else
                            {
                                MessageBox.Show("Missing Input: Field 3");
                                lv_allow_next = false;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Invalid Input: Field 2");
                            lv_allow_next = false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Missing Input: Field 2");
                        lv_allow_next = false;
                    }
                }
                else
                {
                    MessageBox.Show("Invalid Input: Field 1");
                    lv_allow_next = false;
                }
            }
            else
            {
                MessageBox.Show("Missing Input: Field 1");
                lv_allow_next = false;
            }

            // Runs even after a missing or invalid field; the slots then hold whatever was stored
            // before (-1 right after the pass opened), and a failed check only adds a second
            // message.
            if (!IsTriangular(lm_iteration_IMP[(lv_current_S1_iteration - 1), (la_current_scen[lv_current_S1_iteration - 1] - 1), 9],
                      lm_iteration_IMP[(lv_current_S1_iteration - 1), (la_current_scen[lv_current_S1_iteration - 1] - 1), 10],
                      lm_iteration_IMP[(lv_current_S1_iteration - 1), (la_current_scen[lv_current_S1_iteration - 1] - 1), 11]))
            {
                lv_allow_next = false;
            }

            if (lv_allow_next)
            {
                GrpBx0G0S3.Enabled = false;

                // Goes back to the panel this pass uses; lv_GX_S2 is 1 only for weather delay,
                // which never opens the values step.
                if (lv_GX_S2 == 0)
                {
                    GrpBx0G0S2.Enabled = true;
                }
                else if (lv_GX_S2 == 2)
                {
                    GrpBx0G2S2.Enabled = true;
                }
                else
                {
                    MessageBox.Show("Error A");
                }

                //reset future options for easily adjustment (-> previous)
                TxtBx0G0S2.Text = null;
                TxtBx1G0S2.Text = null;
                TxtBx2G0S2.Text = null;
                TxtBx0G2S2.Text = null;
                TxtBx0G0S3.Text = null;
                TxtBx1G0S3.Text = null;
                TxtBx2G0S3.Text = null;
                RdBttn0G0S2.Checked = false;
                RdBttn1G0S2.Checked = false;
                RdBttn2G0S2.Checked = false;
                ChckBX0G0S2.Checked = false;


                la_current_scen[lv_current_S1_iteration - 1]++;

            }
        }

        /// <summary>
        /// Previous on the values step: steps the scenario counter back over the slot the
        /// probability or breakdown Next filled, so pressing that Next again rewrites the same
        /// slot, then reopens that panel.
        /// </summary>
        private void Btn1G0S3_Click(Object sender, System.EventArgs e)
        {

            la_current_scen[lv_current_S1_iteration - 1]--;

            TxtBx0G0S3.Text = null;
            TxtBx1G0S3.Text = null;
            TxtBx2G0S3.Text = null;

            if (lv_GX_S2 == 0)
            {
                GrpBx0G0S2.Enabled = true;
            }
            else if (lv_GX_S2 == 2)
            {
                GrpBx0G2S2.Enabled = true;
            }
            else
            {
                MessageBox.Show("Error B");
            }

            // Hides all four unit hints; the probability Next shows the one for the impact type
            // again when the user comes back.
            RchTxtBx3G0S3.Visible = false;
            RchTxtBx4G0S3.Visible = false;
            RchTxtBx5G0S3.Visible = false;
            RchTxtBx6G0S3.Visible = false;
            GrpBx0G0S3.Enabled = false;
        }

        /// <summary>
        /// Next on the values step: stores the triangular values and closes the pass. If any group
        /// chosen at step one has no pass yet, it returns to the impact-type step. Otherwise it
        /// records the risk, moves on or writes the output after the last risk, and writes the
        /// autosave.
        /// </summary>
        private void Btn0G0S3_Click(Object sender, System.EventArgs e)
        {
            //store data
            String lv_temp;
            double lv_temp2;

            bool lv_allow_next = true;
            bool lv_loop_next = true;
            lv_temp = TxtBx0G0S3.Text;

            if (!string.IsNullOrEmpty(lv_temp))
            {
                if (IsNumeric(lv_temp))
                {
                    lv_temp2 = ReturnDouble(lv_temp);
                    // Same slot rule as Next Scenario: counter minus one is the slot filled by the
                    // preceding panel.
                    lm_iteration_IMP[(lv_current_S1_iteration - 1), (la_current_scen[lv_current_S1_iteration - 1] - 1), 9] = lv_temp2;
                    lv_temp = TxtBx1G0S3.Text;
                    if (!string.IsNullOrEmpty(lv_temp))
                    {
                        if (IsNumeric(lv_temp))
                        {
                            lv_temp2 = ReturnDouble(lv_temp);
                            lm_iteration_IMP[(lv_current_S1_iteration - 1), (la_current_scen[lv_current_S1_iteration - 1] - 1), 10] = lv_temp2;
                            lv_temp = TxtBx2G0S3.Text;
                            if (!string.IsNullOrEmpty(lv_temp))
                            {
                                if (IsNumeric(lv_temp))
                                {
                                    lv_temp2 = ReturnDouble(lv_temp);
                                    lm_iteration_IMP[(lv_current_S1_iteration - 1), (la_current_scen[lv_current_S1_iteration - 1] - 1), 11] = lv_temp2;
                                }
                                else
                                {
                                    MessageBox.Show("Invalid Input: Field 3");
                                    lv_allow_next = false;
                                }
                            }
                            else
                            {
                                MessageBox.Show("Missing Input: Field 3");
                                lv_allow_next = false;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Invalid Input: Field 2");
                            lv_allow_next = false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Missing Input: Field 2");
                        lv_allow_next = false;
                    }
                }
                else
                {
                    MessageBox.Show("Invalid Input: Field 1");
                    lv_allow_next = false;
                }
            }
            else
            {
                MessageBox.Show("Missing Input: Field 1");
                lv_allow_next = false;
            }

            if (!IsTriangular(lm_iteration_IMP[(lv_current_S1_iteration - 1), (la_current_scen[lv_current_S1_iteration - 1] - 1), 9],
                    lm_iteration_IMP[(lv_current_S1_iteration - 1), (la_current_scen[lv_current_S1_iteration - 1] - 1), 10],
                    lm_iteration_IMP[(lv_current_S1_iteration - 1), (la_current_scen[lv_current_S1_iteration - 1] - 1), 11]))
            {
                lv_allow_next = false;
            }

            if (lv_allow_next)
            {
                GrpBx0G0S3.Enabled = false;

                //reset inputs in s2
                TxtBx0G0S2.Text = null;
                TxtBx1G0S2.Text = null;
                TxtBx2G0S2.Text = null;
                TxtBx3G0S2.Text = null;
                TxtBx4G0S2.Text = null;
                TxtBx5G0S2.Text = null;
                TxtBx0G2S2.Text = null;
                TxtBx0G0S3.Text = null;
                TxtBx1G0S3.Text = null;
                TxtBx2G0S3.Text = null;
                RdBttn0G0S2.Checked = false;
                RdBttn1G0S2.Checked = false;
                RdBttn2G0S2.Checked = false;
                ChckBX0G0S2.Checked = false;
                RchTxtBx3G0S3.Visible = false;
                RchTxtBx4G0S3.Visible = false;
                RchTxtBx5G0S3.Visible = false;
                RchTxtBx6G0S3.Visible = false;

                //reset s1
                CmbBx0G0S1.SelectedIndex = -1;
                CmbBx0G0S1.Text = "Choose Impact Type";
                LstBx0G0S2.Items.Clear();
                LstBx0G0S1.Items.Clear();
                // Rebuilds the impact-type list from the step-one choices, keeping only groups
                // whose pass tag is still -1; finding any such group means the risk is not
                // finished.
                for (lv_i = 0; lv_i < lv_current_S0_nrAG; lv_i++)
                {
                    if (la_S1_active_AGID[la_S0_AGID[lv_i]] == -1)
                    {
                        LstBx0G0S1.Items.Add(lsa_AGIDNames[la_S0_AGID[lv_i]]);
                        lv_loop_next = false;
                    }
                }


                // No unclaimed group left, so the risk is complete; RecordCurrentRisk must run
                // before lv_current_risk is advanced, since it indexes the risk with it.
                if (lv_loop_next)
                {
                    //store data


                    RecordCurrentRisk();

                    //initialize next risk
                    lv_current_risk++;

                    //if all risks are done
                    if (lv_current_risk == lv_nrr)
                    {
                        // After the last risk the CSV is written and DialogResult set, but the
                        // autosave below still runs in this same click.
                        OutputWriter();
                    }
                    else
                    {
                        // Reopens step one for the next risk, showing its name and comment with no
                        // groups selected.
                        GrpBx0G0S0.Enabled = true;
                        RchTxtBx0G0S0.Text = "Risk Name: ";
                        RchTxtBx0G0S0.Text += lsa_RiskNames[lv_current_risk];
                        RchTxtBx1G0S0.Text = "Risk Comment: ";
                        RchTxtBx1G0S0.Text += lsa_RiskComments[lv_current_risk];
                        LstBx0G0S0.SelectedItems.Clear();
                    }

                    //SAVE AUTO
                    System.IO.FileInfo lsv_temp_file = new System.IO.FileInfo(lsv_RiskOutputFile);
                    // The autosave goes into the output CSV's folder under a fixed file name and
                    // covers every risk below the new lv_current_risk.
                    lv_temp = lsv_temp_file.Directory.ToString();
                    lv_temp += "\\RiskToolAutoSave.dat";

                    if (System.IO.File.Exists(lv_temp))
                    {
                        // Repeats the message for as long as the existing autosave cannot be
                        // opened exclusively for writing, so the loop only ends once whatever
                        // holds the file releases it.
                        while (!IsFileWritable(lv_temp))
                        {
                            MessageBox.Show("File 'RiskToolAutoSave.dat' not accessible: please close file");
                        }
                        System.IO.File.Delete(lv_temp);
                    }
                    // The old file was deleted above, so append mode starts from an empty file.
                    System.IO.StreamWriter myWriter = new System.IO.StreamWriter(lv_temp, true);


                    // Same layout that Save writes and Load reads: a title line, then label and
                    // value pairs for risks, groups, scenarios, parameters and the current risk.
                    lv_temp = "RiskTool Risk Assessment: Save File";
                    myWriter.WriteLine(lv_temp);

                    lv_temp = "NUMBER OF RISKS";
                    myWriter.WriteLine(lv_temp);
                    lv_temp = lv_nrr.ToString();
                    myWriter.WriteLine(lv_temp);

                    lv_temp = "NUMBER OF AG";
                    myWriter.WriteLine(lv_temp);
                    lv_temp = lv_nrAG.ToString();
                    myWriter.WriteLine(lv_temp);

                    lv_temp = "NUMBER OF SCENARIOS";
                    myWriter.WriteLine(lv_temp);
                    lv_temp = lv_max_scen.ToString();
                    myWriter.WriteLine(lv_temp);

                    lv_temp = "NUMBER OF PARAMETERS";
                    myWriter.WriteLine(lv_temp);
                    lv_temp = lv_nr_PAR.ToString();
                    myWriter.WriteLine(lv_temp);

                    lv_temp = "CURRENT RISK";
                    myWriter.WriteLine(lv_temp);
                    lv_temp = lv_current_risk.ToString();
                    myWriter.WriteLine(lv_temp);


                    lv_temp = "RISK DATA";
                    myWriter.WriteLine(lv_temp);
                    // Only risks below lv_current_risk are written; with 2 of them, 3 groups, 2
                    // scenarios and 23 parameters this block has 2 × 3 × 2 × 23 = 276 value lines.
                    for (lv_i = 0; lv_i < lv_current_risk; lv_i++)
                    {
                        for (lv_j = 0; lv_j < lv_nrAG; lv_j++)
                        {
                            for (lv_k = 0; lv_k < lv_max_scen; lv_k++)
                            {
                                for (lv_m = 0; lv_m < lv_nr_PAR; lv_m++)
                                {
                                    lv_temp = lm_PAR_risk_AG[lv_i, lv_j, lv_k, lv_m].ToString();
                                    myWriter.WriteLine(lv_temp);
                                }
                            }
                        }
                    }


                    // Second block: one scenario count per risk and group, in risk-major order,
                    // which Load reads back into lm_nr_scen.
                    lv_temp = "RISK DATA - PART 2";
                    myWriter.WriteLine(lv_temp);
                    for (lv_i = 0; lv_i < lv_current_risk; lv_i++)
                    {
                        for (lv_j = 0; lv_j < lv_nrAG; lv_j++)
                        {
                            lv_temp = lm_nr_scen[lv_i, lv_j].ToString();
                            myWriter.WriteLine(lv_temp);
                        }
                    }

                    myWriter.Flush();
                    myWriter.Close();
                    myWriter.Dispose();



                }
                else
                {
                    // Groups remain unclaimed: back to the impact-type step for the next pass.
                    GrpBx0G0S1.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Breakdown Next: stores the mean time between breakdowns in slot 1 and the exact-number
        /// checkbox in slot 6 of the current scenario, then opens the values step with the
        /// breakdown hint.
        /// </summary>
        private void Btn0G2S2_Click(Object sender, System.EventArgs e)
        {
            String lv_temp;
            double lv_temp2;
            bool lv_allow_next = true;
            lv_temp = TxtBx0G2S2.Text;
            if (!string.IsNullOrEmpty(lv_temp))
            {
                if (IsNumeric(lv_temp))
                {
                    lv_temp2 = ReturnDouble(lv_temp);

                    lv_G2_S2_FPAR2 = lv_temp2;
                    // Writes at the counter itself; the counter is advanced below, so the values
                    // step reaches the same slot as counter minus one. E.g. with counter 0, slot 0
                    // is filled here, the counter becomes 1, and the values go to slot 0.
                    lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 1] = (lv_temp2);
                    // Breakdowns carry probability 1 in slot 0; RecordCurrentRisk writes a
                    // constant 1 into FPAR1 for them.
                    lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 0] = 1;

                }
                else
                {
                    MessageBox.Show("Invalid Input: Only Numeric Input Allowed");
                    lv_allow_next = false;
                }
            }
            else
            {
                MessageBox.Show("Missing Input: Please Provide Number of Breakdowns");
                lv_allow_next = false;
            }

            // The checkbox state is stored even when the value was rejected; a later retry writes
            // it again.
            if (ChckBX0G2S2.Checked)
            {
                lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 6] = 1;
            }
            else
            {
                lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 6] = 0;
            }

            if (lv_allow_next)
            {
                if (lv_GX_S2 == 2)
                {
                    GrpBx0G2S2.Enabled = false;
                    GrpBx0G0S3.Enabled = true;

                    // The breakdown hint is shown in both modes, while the probability Next shows
                    // the other hints only in mode 1.
                    RchTxtBx6G0S3.Visible = true;
                }
                else
                {
                    MessageBox.Show("Error C");
                }


                la_current_scen[lv_current_S1_iteration - 1]++;

                // Once every scenario slot is used, Next Scenario is disabled; Next still closes
                // the pass.
                if (la_current_scen[lv_current_S1_iteration - 1] == lv_max_scen)
                {
                    Btn2G0S3.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Previous from the breakdown panel: undoes the impact-type Next by stepping the pass
        /// counter back and releasing the groups that pass claimed, then returns to the impact-type
        /// step.
        /// </summary>
        private void Btn1G2S2_Click(Object sender, System.EventArgs e)
        {
            // The impact-type Next left the counter one past the pass it opened, so after this
            // decrement it equals that pass's number, which is the tag held in la_S1_active_AGID.
            lv_current_S1_iteration--;
            for (lv_i = 0; lv_i < lv_current_S0_nrAG; lv_i++)
            {
                if (la_S1_active_AGID[la_S0_AGID[lv_i]] == lv_current_S1_iteration)
                {
                    la_S1_active_AGID[la_S0_AGID[lv_i]] = -1;
                }
            }
            // Rebuilt from scratch, so released groups reappear once each, in step-one order.
            LstBx0G0S1.Items.Clear();
            for (lv_i = 0; lv_i < lv_current_S0_nrAG; lv_i++)
            {
                if (la_S1_active_AGID[la_S0_AGID[lv_i]] == -1)
                {
                    LstBx0G0S1.Items.Add(lsa_AGIDNames[la_S0_AGID[lv_i]]);
                }
            } // if one or more AG are reset: remaining AGs are a unique set 

            //RESET ALL G0S2 FIELDS: TRY AGAIN COMMAND
            TxtBx0G0S2.Text = null;
            TxtBx1G0S2.Text = null;
            TxtBx2G0S2.Text = null;
            TxtBx3G0S2.Text = null;
            TxtBx4G0S2.Text = null;
            TxtBx5G0S2.Text = null;
            TxtBx0G2S2.Text = null;
            RdBttn0G0S2.Checked = false;
            RdBttn1G0S2.Checked = false;
            RdBttn2G0S2.Checked = false;
            ChckBX0G0S2.Checked = false;
            RchTxtBx6G0S3.Visible = false;

            LstBx0G0S2.Items.Clear();
            GrpBx0G0S1.Enabled = true;
            // The impact-type Next sets lv_GX_S2 to 2 whenever it opens this panel.
            if (lv_GX_S2 == 2)
            {
                GrpBx0G2S2.Enabled = false;
            }
            else
            {
                MessageBox.Show("Error D");
            }

        }

        /// <summary>
        /// Weather delay takes no values, so this only closes the pass. When the risk completes, it
        /// records the risk's passes as S3 Next does, but does not autosave.
        /// </summary>
        private void Btn0G1S2_Click(Object sender, System.EventArgs e)
        {
            // The panel takes no input, so nothing is validated before the pass is closed.
            bool lv_allow_next = true;
            bool bloop_next = true;
            if (lv_allow_next)
            {
                GrpBx0G1S2.Enabled = false;

                CmbBx0G0S1.SelectedIndex = -1;
                CmbBx0G0S1.Text = "Choose Impact Type";

                // Same rebuild and completeness test as the values step's Next: groups still
                // tagged -1 keep the risk open.
                LstBx0G0S1.Items.Clear();
                for (lv_i = 0; lv_i < lv_current_S0_nrAG; lv_i++)
                {
                    if (la_S1_active_AGID[la_S0_AGID[lv_i]] == -1)
                    {
                        LstBx0G0S1.Items.Add(lsa_AGIDNames[la_S0_AGID[lv_i]]);
                        bloop_next = false;
                    }
                } // if one or more AG are reset: remaining AGs are a unique set 
                if (bloop_next)
                {
                    RecordCurrentRisk();
                    lv_current_risk++;
                    if (lv_current_risk == lv_nrr)
                    {
                        OutputWriter();
                    }
                    else
                    {
                        GrpBx0G0S0.Enabled = true;
                        RchTxtBx0G0S0.Text = "Risk Name: ";
                        RchTxtBx0G0S0.Text += lsa_RiskNames[lv_current_risk];
                        RchTxtBx1G0S0.Text = "Risk Comment: ";
                        RchTxtBx1G0S0.Text += lsa_RiskComments[lv_current_risk];
                        LstBx0G0S0.SelectedItems.Clear();
                    }
                }
                else
                {
                    GrpBx0G0S1.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Previous from the weather-delay panel: the same undo as the other Previous buttons,
        /// stepping the pass counter back and releasing its groups.
        /// </summary>
        private void Btn1G1S2_Click(Object sender, System.EventArgs e)
        {
            lv_current_S1_iteration--;
            for (lv_i = 0; lv_i < lv_current_S0_nrAG; lv_i++)
            {
                if (la_S1_active_AGID[la_S0_AGID[lv_i]] == lv_current_S1_iteration)
                {
                    la_S1_active_AGID[la_S0_AGID[lv_i]] = -1;
                }
            }
            LstBx0G0S1.Items.Clear();
            for (lv_i = 0; lv_i < lv_current_S0_nrAG; lv_i++)
            {
                if (la_S1_active_AGID[la_S0_AGID[lv_i]] == -1)
                {
                    LstBx0G0S1.Items.Add(lsa_AGIDNames[la_S0_AGID[lv_i]]);
                }
            } // if one or more AG are reset: remaining AGs are a unique set 

            // Back to the impact-type step with the released groups listed again.
            GrpBx0G0S1.Enabled = true;
            if (lv_GX_S2 == 1)
            {
                GrpBx0G1S2.Enabled = false;
            }
            else
            {
                MessageBox.Show("Error E");
            }
        }

        /// <summary>
        /// Probability Next for proportional, fixed and start-time impacts. Copies the probability,
        /// at most one percentage, the three radio flags and the identical-impact flag into the
        /// current scenario slot. It then checks that exactly one way of counting activities was
        /// given and opens the values step.
        /// </summary>
        private void Btn0G0S2_Click(Object sender, System.EventArgs e)
        {
            String lv_temp;
            double lv_temp2;

            bool lv_allow_next = true;
            lv_temp = TxtBx0G0S2.Text;
            if (!string.IsNullOrEmpty(lv_temp))
            {
                if (IsNumeric(lv_temp))
                {
                    lv_temp2 = ReturnDouble(lv_temp);
                    lv_G0_S2_FPAR1 = lv_temp2;
                    // Stored as a fraction: typing 40 stores 0.4 in slot 0.
                    lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 0] = (lv_temp2 / 100);
                }
                else
                {
                    MessageBox.Show("Invalid Input: Only Numeric Input Allowed");
                    lv_allow_next = false;
                }
            }
            else
            {
                MessageBox.Show("Missing Input: Please Provide Percentage");
                lv_allow_next = false;
            }

            // Slot 1 takes the exact percentage and slot 2 the approximate one, both as fractions.
            // A blank box leaves its slot at -1 from when the pass opened, unless an earlier
            // attempt at this slot stored a value, and the checks below read -1 as not given.
            lv_temp = TxtBx1G0S2.Text;
            if (!string.IsNullOrEmpty(lv_temp))
            {
                if (IsNumeric(lv_temp))
                {
                    lv_temp2 = ReturnDouble(lv_temp);
                    lv_G0_S2_FPAR2a = lv_temp2;
                    lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 1] = (lv_temp2 / 100);
                }
                else
                {
                    MessageBox.Show("Invalid Input: Only Numeric Input Allowed");
                    lv_allow_next = false;
                }
            }
            else
            {
                lv_temp = TxtBx2G0S2.Text;
                // Both percentage boxes blank and no radio chosen means nothing says how many
                // activities are hit.
                if (string.IsNullOrEmpty(lv_temp) && !RdBttn0G0S2.Checked && !RdBttn1G0S2.Checked && !RdBttn2G0S2.Checked)
                {
                    MessageBox.Show("Invalid Input");
                    lv_allow_next = false;
                }
            }

            lv_temp = TxtBx2G0S2.Text;
            if (!string.IsNullOrEmpty(lv_temp))
            {
                if (IsNumeric(lv_temp))
                {
                    lv_temp2 = ReturnDouble(lv_temp);
                    lv_G0_S2_FPAR2b = lv_temp2;
                    lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 2] = (lv_temp2 / 100);
                }
                else
                {
                    MessageBox.Show("Invalid Input: Only Numeric Input Allowed");
                    lv_allow_next = false;
                }
            }
            else
            {
                lv_temp = TxtBx1G0S2.Text;
                if (string.IsNullOrEmpty(lv_temp) && !RdBttn0G0S2.Checked && !RdBttn1G0S2.Checked && !RdBttn2G0S2.Checked)
                {
                    MessageBox.Show("Invalid Input");
                    lv_allow_next = false;
                }
            }
            // Radio choices become 0/1 flags in slots 3 to 5, overwriting any earlier attempt at
            // this slot.
            if (RdBttn0G0S2.Checked)
            {
                lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 3] = 1;
            }
            else
            {
                lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 3] = 0;
            }
            if (RdBttn1G0S2.Checked)
            {
                lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 4] = 1;
            }
            else
            {
                lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 4] = 0;
            }
            if (RdBttn2G0S2.Checked)
            {
                lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 5] = 1;
            }
            else
            {
                lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 5] = 0;
            }
            // The identical-impact checkbox becomes the 0/1 flag in slot 6, later printed as the
            // IDENTICAL FLAG column.
            if (ChckBX0G0S2.Checked)
            {
                lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 6] = 1;
            }
            else
            {
                lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 6] = 0;
            }

            // Adds up the three radio flags; since the radios share one container the sum is 0 or
            // 1.
            lv_temp2 = 0;
            for (lv_i = 0; lv_i < 3; lv_i++)
            {
                lv_temp2 = lv_temp2 + lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], (lv_i + 3)];
            }
            // Case order: a radio plus any percentage is rejected first, then neither given, then
            // both percentages, then a negative one. E.g. 'All activities' with the exact box at
            // 30 (slot 1 = 0.3, above -1) fails the first test.
            if (lv_temp2 > 0)
            {
                if (lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 1] > -1 || lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 2] > -1)
                {
                    MessageBox.Show("Invalid Input: Cannot Select Radio Buttons and Provide Percentage");
                    lv_allow_next = false;
                }
            }
            else if (lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 1] == -1 && lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 2] == -1)
            {
                MessageBox.Show("Invalid Input: Please Select Radio Button or Provide Percentage");
                lv_allow_next = false;
            }
            else if (lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 1] > -1 && lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 2] > -1)
            {
                MessageBox.Show("Invalid Input: Provide One Percentage");
                lv_allow_next = false;
            }
            else if (lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 1] != -1 && lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 1] < 0)
            {
                MessageBox.Show("Invalid Input: Please Provide a Positive Percentage");
                lv_allow_next = false;
            }
            else if (lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 2] != -1 && lm_iteration_IMP[(lv_current_S1_iteration - 1), la_current_scen[lv_current_S1_iteration - 1], 2] < 0)
            {
                MessageBox.Show("Invalid Input: Please Provide a Positive Percentage");
                lv_allow_next = false;
            }

            if (lv_allow_next)
            {
                if (lv_GX_S2 == 0)
                {
                    GrpBx0G0S2.Enabled = false;
                    GrpBx0G0S3.Enabled = true;

                    // In mode 1 a unit hint for the chosen impact type is shown. Proportional
                    // impacts also get the most plausible case prefilled with 100, which the hint
                    // describes as no impact.
                    if (GC.mv_mode == 1)
                    {
                        if (CmbBx0G0S1.SelectedIndex == 0)
                        {
                            RchTxtBx3G0S3.Visible = true;
                            TxtBx2G0S3.Text = "100";
                        }
                        else if (CmbBx0G0S1.SelectedIndex == 1)
                        {
                            RchTxtBx4G0S3.Visible = true;
                        }
                        else if (CmbBx0G0S1.SelectedIndex == 2)
                        {
                            RchTxtBx5G0S3.Visible = true;
                        }
                        else if (CmbBx0G0S1.SelectedIndex == 3)
                        {
                            RchTxtBx6G0S3.Visible = true;
                        }

                    }
                }
                else
                {
                    MessageBox.Show("Error F");
                }

                // The counter now points one past the slot just filled; the values step writes at
                // counter minus one.
                la_current_scen[lv_current_S1_iteration - 1]++; //strictly scenario

                // Once every scenario slot is used, Next Scenario is disabled; Next still closes
                // the pass.
                if (la_current_scen[lv_current_S1_iteration - 1] == lv_max_scen)
                {
                    Btn2G0S3.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Previous from the probability panel: the same undo as the breakdown Previous, also
        /// emptying the pass's group list so the next impact-type Next fills it afresh.
        /// </summary>
        private void Btn1G0S2_Click(Object sender, System.EventArgs e)
        {
            // Steps back to the number of the pass being abandoned, which is the tag its groups
            // carry.
            lv_current_S1_iteration--;
            for (lv_i = 0; lv_i < lv_current_S0_nrAG; lv_i++)
            {
                if (la_S1_active_AGID[la_S0_AGID[lv_i]] == lv_current_S1_iteration)
                {
                    la_S1_active_AGID[la_S0_AGID[lv_i]] = -1;
                }
            }
            LstBx0G0S1.Items.Clear();
            for (lv_i = 0; lv_i < lv_current_S0_nrAG; lv_i++)
            {
                if (la_S1_active_AGID[la_S0_AGID[lv_i]] == -1)
                {
                    LstBx0G0S1.Items.Add(lsa_AGIDNames[la_S0_AGID[lv_i]]);
                }
            } // if one or more AG are reset: remaining AGs are a unique set 

            //RESET ALL G0S2 FIELDS: TRY AGAIN COMMAND
            TxtBx0G0S2.Text = null;
            TxtBx1G0S2.Text = null;
            TxtBx2G0S2.Text = null;
            TxtBx3G0S2.Text = null;
            TxtBx4G0S2.Text = null;
            TxtBx5G0S2.Text = null;
            TxtBx0G2S2.Text = null;
            RdBttn0G0S2.Checked = false;
            RdBttn1G0S2.Checked = false;
            RdBttn2G0S2.Checked = false;
            ChckBX0G0S2.Checked = false;


            // The impact-type Next appends to this list, so it is emptied here before a new pass
            // fills it.
            LstBx0G0S2.Items.Clear();
            GrpBx0G0S1.Enabled = true;
            if (lv_GX_S2 == 0)
            {
                GrpBx0G0S2.Enabled = false;
            }
            else
            {
                MessageBox.Show("Error G");

            }
        }
        /// <summary>
        /// Previous from the impact-type step back to group selection; the combo is reset so no
        /// impact type carries over.
        /// </summary>
        private void Btn1G0S1_Click(Object sender, System.EventArgs e)
        {
            // Emptied because the group-selection Next appends its choices here; the pass counter
            // is reset there too.
            LstBx0G0S1.Items.Clear();



            CmbBx0G0S1.SelectedIndex = -1;
            CmbBx0G0S1.Text = "Choose Impact Type";

            GrpBx0G0S0.Enabled = true;
            GrpBx0G0S1.Enabled = false;
        }

        /// <summary>
        /// Impact-type Next: opens a pass for the groups selected in the list with the chosen
        /// impact type, picks the panel by type and prepares the pass's scenario slots.
        /// </summary>
        private void Btn0G0S1_Click(Object sender, System.EventArgs e)
        {
            // Needs at least one group and an impact type; otherwise the click does nothing.
            if (LstBx0G0S1.SelectedItems.Count > 0 && CmbBx0G0S1.SelectedIndex > -1)
            {
                // The combo index is the impact ID: 0 to 2 use the probability panel, 3 the
                // breakdown panel and 4, offered only in mode 0, the weather-delay panel.
                la_current_IMP[lv_current_S1_iteration] = CmbBx0G0S1.SelectedIndex;

                System.Collections.IEnumerator myEnumerator;
                myEnumerator = LstBx0G0S1.SelectedItems.GetEnumerator();
                lv_current_S1_nrAG = 0; //reset

                while (myEnumerator.MoveNext())
                {
                    lv_i = 0;
                    while (myEnumerator.Current.ToString() != lsa_AGIDNames[lv_i])
                    {
                        lv_i++;
                    }
                    // Selected groups go into la_S1_AGID for the panel's list and are tagged with
                    // this pass's number, which keeps them out of the list on every later rebuild.
                    la_S1_AGID[lv_current_S1_nrAG] = lv_i;
                    lv_current_S1_nrAG++;

                    la_S1_active_AGID[lv_i] = lv_current_S1_iteration;
                    la_S1_IMP_AG[lv_i] = la_current_IMP[lv_current_S1_iteration];
                }

                //G1S1 is off
                GrpBx0G0S1.Enabled = false;

                //G2S1.. determine G2S2 depending on impact type
                if (la_current_IMP[lv_current_S1_iteration] < 3)
                {
                    //GRPBX 3 : for 1, 2 and 3

                    GrpBx0G0S2.Enabled = true;
                    //if method is changed into advanced method
                    GrpBx0G0S2.Visible = true;
                    GrpBx0G1S2.Visible = false;
                    GrpBx0G2S2.Visible = false;
                    GrpBx0G0S3.Visible = true;

                    // The probability panel's info list shows only this pass's groups.
                    for (lv_i = 0; lv_i < lv_current_S1_nrAG; lv_i++)
                    {
                        LstBx0G0S2.Items.Add(lsa_AGIDNames[la_S1_AGID[lv_i]]);
                    }

                    // Records which panel is open so the Next and Previous buttons can return to
                    // it.
                    lv_GX_S2 = 0;

                }
                else if (la_current_IMP[lv_current_S1_iteration] == 3)
                {
                    //GRPBX 5: G0S2 for breakdown
                    GrpBx0G2S2.Enabled = true;
                    //if method is changed into advanced method
                    GrpBx0G0S2.Visible = false;
                    GrpBx0G1S2.Visible = false;
                    GrpBx0G2S2.Visible = true;
                    GrpBx0G0S3.Visible = true;

                    lv_GX_S2 = 2;
                }
                else
                {
                    //GRPBX 4: G0S2 for weatherdelay
                    GrpBx0G1S2.Enabled = true;
                    //if method is changed into advanced method
                    GrpBx0G0S2.Visible = false;
                    GrpBx0G1S2.Visible = true;
                    GrpBx0G2S2.Visible = false;
                    GrpBx0G0S3.Visible = false;

                    lv_GX_S2 = 1;
                }

                // Marks every slot of every scenario of this pass as -1 (not given). The
                // probability Next depends on this to tell a blank box from a value; e.g. 'neither
                // radio nor percentage' is exactly the case where slots 1 and 2 are both still -1.
                for (lv_i = 0; lv_i < lv_max_scen; lv_i++)
                {
                    for (lv_j = 0; lv_j < lv_nr_status2PAR; lv_j++)
                    {
                        lm_iteration_IMP[lv_current_S1_iteration, lv_i, lv_j] = -1;
                    }
                }
                // The scenario counter starts at 0, and the pass counter moves past this pass, so
                // from here on handlers address the open pass as lv_current_S1_iteration - 1.
                la_current_scen[lv_current_S1_iteration] = 0;
                lv_current_S1_iteration++;

            }
        }

        /// <summary>
        /// Load: reads a file written by Save or the autosave and accepts it only when all four
        /// sizes match this form's. It restores the recorded risks and continues at the saved
        /// current risk, or writes the output at once if every risk was done. Load and Save sit in
        /// the group-selection box, so they only work while that step is enabled.
        /// </summary>
        private void Btn3G0S0_Click(Object sender, System.EventArgs e)
        {
            String lv_temp;
            bool lv_allow_next = false;
            double lv_temp2;
            MessageBox.Show("Please Select File to Load");
            System.Windows.Forms.OpenFileDialog myOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            if (myOpenFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The second argument lets the reader pick the encoding from a byte-order mark if
                // the file has one.
                System.IO.StreamReader myReader = new System.IO.StreamReader(myOpenFileDialog.FileName, true);

                // First line is the title; each value is preceded by its label line, so a label is
                // read and discarded before every value.
                lv_temp = myReader.ReadLine();
                lv_temp = myReader.ReadLine(); //nrr
                lv_temp = myReader.ReadLine();
                if (IsNumeric(lv_temp))
                {
                    lv_temp2 = ReturnDouble(lv_temp);
                    // Exact match required: a file from a run with a different number of risks,
                    // groups, scenarios or parameters is rejected and none of its data is loaded.
                    if (Convert.ToInt32(lv_temp2) == lv_nrr)
                    {
                        lv_temp = myReader.ReadLine();
                        lv_temp = myReader.ReadLine(); //nrAG
                        if (IsNumeric(lv_temp))
                        {
                            lv_temp2 = ReturnDouble(lv_temp);
                            if (Convert.ToInt32(lv_temp2) == lv_nrAG)
                            {
                                lv_temp = myReader.ReadLine();
                                lv_temp = myReader.ReadLine(); //nr of scenarios
                                if (IsNumeric(lv_temp))
                                {
                                    lv_temp2 = ReturnDouble(lv_temp);
                                    if (Convert.ToInt32(lv_temp2) == lv_max_scen)
                                    {
                                        lv_temp = myReader.ReadLine();
                                        lv_temp = myReader.ReadLine(); //nr of parameters
                                        if (IsNumeric(lv_temp))
                                        {
                                            lv_temp2 = ReturnDouble(lv_temp);
                                            if (Convert.ToInt32(lv_temp2) == lv_nr_PAR)
                                            {
                                                lv_temp = myReader.ReadLine();
                                                lv_temp = myReader.ReadLine(); //current risk
                                                if (IsNumeric(lv_temp))
                                                {
                                                    lv_temp2 = ReturnDouble(lv_temp);
                                                    // Becomes the risk shown next; risks below it are
                                                    // taken from the file.
                                                    lv_current_risk = Convert.ToInt32(lv_temp2);
                                                    lv_allow_next = true;
                                                }
                                            }
                                            else
                                            {
                                                MessageBox.Show("Error in Safe File.");
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show("Error in Safe File.");
                                        }

                                    }
                                    else
                                    {
                                        MessageBox.Show("Error in Safe File.");
                                    }

                                }
                                else
                                {
                                    MessageBox.Show("Error in Safe File.");
                                }

                            }
                            else
                            {
                                MessageBox.Show("Error in Safe File.");
                            }

                        }
                        else
                        {
                            MessageBox.Show("Error in Safe File.");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Error in Safe File.");
                    }
                }
                else
                {
                    MessageBox.Show("Error in Safe File.");
                }

                //RISK DATA
                lv_temp = myReader.ReadLine();

                // The label line of the first block has just been read, whether or not the header
                // passed; the data is only read when it did.
                if (lv_allow_next)
                {


                    for (lv_i = 0; lv_i < lv_current_risk; lv_i++)
                    {
                        for (lv_j = 0; lv_j < lv_nrAG; lv_j++)
                        {
                            for (lv_k = 0; lv_k < lv_max_scen; lv_k++)
                            {
                                for (lv_m = 0; lv_m < lv_nr_PAR; lv_m++)
                                {
                                    lv_temp = myReader.ReadLine();
                                    if (IsNumeric(lv_temp))
                                    {
                                        lv_temp2 = ReturnDouble(lv_temp);
                                        lm_PAR_risk_AG[lv_i, lv_j, lv_k, lv_m] = lv_temp2;
                                    }
                                    else
                                    {
                                        MessageBox.Show("Error in Safe File.");
                                        // Setting every loop variable to its bound ends all four
                                        // loops after this step, so reading stops at the first bad
                                        // line; values read before it stay in place.
                                        lv_allow_next = false;
                                        //exit:
                                        lv_i = lv_current_risk;
                                        lv_j = lv_nrAG;
                                        lv_k = lv_max_scen;
                                        lv_m = lv_nr_PAR;

                                    }
                                }
                            }

                        }
                    }
                }

                // Label line of the second block; a count line that fails the check is skipped and
                // leaves that count unchanged.
                lv_temp = myReader.ReadLine();
                for (lv_i = 0; lv_allow_next && lv_i < lv_current_risk; lv_i++)
                {
                    for (lv_j = 0; lv_j < lv_nrAG; lv_j++)
                    {
                        lv_temp = myReader.ReadLine();

                        if (IsNumeric(lv_temp))
                        {
                            lv_temp2 = ReturnDouble(lv_temp);
                            lm_nr_scen[lv_i, lv_j] = Convert.ToInt32(lv_temp2);
                        }


                    }
                }
                // An autosave made after the last risk holds every risk, so the table is written.
                if (lv_allow_next && lv_current_risk == lv_nrr)
                {
                    // Every risk was already done when the file was written, so the output is
                    // written straight away and DialogResult is set.
                    OutputWriter();
                }
                else if (lv_allow_next)
                {

                    RchTxtBx0G0S0.Text = "Risk Name: ";
                    RchTxtBx0G0S0.Text += lsa_RiskNames[lv_current_risk];
                    RchTxtBx1G0S0.Text = "Risk Comment: ";
                    RchTxtBx1G0S0.Text += lsa_RiskComments[lv_current_risk];
                    LstBx0G0S0.SelectedItems.Clear();

                    // Clears the pass counters so the loaded risk starts fresh at step one.
                    la_current_scen[lv_current_S1_iteration] = 0;
                    lv_current_S0_nrAG = 0;
                    lv_current_S1_nrAG = 0;
                    lv_current_S1_iteration = 0;
                }
                myReader.Close();
                myReader.Dispose();
            }
        }

        /// <summary>
        /// Save: writes the same layout as the autosave to RiskToolSave.dat in a chosen folder,
        /// replacing any earlier file there; only risks before the one on screen are included.
        /// </summary>
        private void Btn2G0S0_Click(Object sender, System.EventArgs e)
        {
            MessageBox.Show("Please Select Save Directory");
            String lv_temp;

            System.Windows.Forms.FolderBrowserDialog myFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            myFolderBrowserDialog.Description = "Please Select Save Directory";

            System.IO.FileInfo lsv_temp_file = new System.IO.FileInfo(lsv_RiskOutputFile);
            // The folder dialog starts in the output CSV's folder.
            myFolderBrowserDialog.SelectedPath = (lsv_temp_file.Directory).ToString();

            if (myFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {

                lv_temp = myFolderBrowserDialog.SelectedPath;
                lv_temp += "\\RiskToolSave.dat";

                // An existing file is deleted without the wait loop the autosave uses; if the file
                // is open elsewhere, File.Delete throws an IOException.
                if (System.IO.File.Exists(lv_temp))
                {
                    System.IO.File.Delete(lv_temp);
                }
                System.IO.StreamWriter myWriter = new System.IO.StreamWriter(lv_temp, true);




                lv_temp = "RiskTool Risk Assessment: Save File";
                myWriter.WriteLine(lv_temp);

                lv_temp = "NUMBER OF RISKS";
                myWriter.WriteLine(lv_temp);
                lv_temp = lv_nrr.ToString();
                myWriter.WriteLine(lv_temp);

                lv_temp = "NUMBER OF AG";
                myWriter.WriteLine(lv_temp);
                lv_temp = lv_nrAG.ToString();
                myWriter.WriteLine(lv_temp);

                lv_temp = "NUMBER OF SCENARIOS";
                myWriter.WriteLine(lv_temp);
                lv_temp = lv_max_scen.ToString();
                myWriter.WriteLine(lv_temp);

                lv_temp = "NUMBER OF PARAMETERS";
                myWriter.WriteLine(lv_temp);
                lv_temp = lv_nr_PAR.ToString();
                myWriter.WriteLine(lv_temp);

                lv_temp = "CURRENT RISK";
                myWriter.WriteLine(lv_temp);
                lv_temp = lv_current_risk.ToString();
                myWriter.WriteLine(lv_temp);


                lv_temp = "RISK DATA";
                myWriter.WriteLine(lv_temp);
                // Same block order as the autosave: four nested loops over risk, group, scenario
                // and parameter, then the scenario counts.
                for (lv_i = 0; lv_i < lv_current_risk; lv_i++)
                {
                    for (lv_j = 0; lv_j < lv_nrAG; lv_j++)
                    {
                        for (lv_k = 0; lv_k < lv_max_scen; lv_k++)
                        {
                            for (lv_m = 0; lv_m < lv_nr_PAR; lv_m++)
                            {
                                lv_temp = lm_PAR_risk_AG[lv_i, lv_j, lv_k, lv_m].ToString();
                                myWriter.WriteLine(lv_temp);
                            }
                        }
                    }
                }


                lv_temp = "RISK DATA - PART 2";
                myWriter.WriteLine(lv_temp);
                for (lv_i = 0; lv_i < lv_current_risk; lv_i++)
                {
                    for (lv_j = 0; lv_j < lv_nrAG; lv_j++)
                    {
                        lv_temp = lm_nr_scen[lv_i, lv_j].ToString();
                        myWriter.WriteLine(lv_temp);
                    }
                }
                myWriter.Close();
                myWriter.Dispose();
            }
        }

        /// <summary>
        /// Skip: moves to the next risk without recording anything, so the skipped risk keeps zero
        /// counts in lm_nr_scen and produces no CSV lines; skipping the last risk writes the
        /// output.
        /// </summary>
        private void Btn1G0S0_Click(Object sender, System.EventArgs e)
        {
            lv_current_risk++;
            if (lv_current_risk == lv_nrr)
            {
                OutputWriter();
            }
            else
            {
                RchTxtBx0G0S0.Text = "Risk Name: ";
                RchTxtBx0G0S0.Text += lsa_RiskNames[lv_current_risk];
                RchTxtBx1G0S0.Text = "Risk Comment: ";
                RchTxtBx1G0S0.Text += lsa_RiskComments[lv_current_risk];
            }
        }

        /// <summary>
        /// Group-selection Next: starts a risk by resetting every group's pass tag to -1, copying
        /// the selected groups' indices into la_S0_AGID and listing them for the impact-type step.
        /// </summary>
        private void Btn0G0S0_Click(Object sender, System.EventArgs e)
        {
            // Nothing selected: the click does nothing.
            if (LstBx0G0S0.SelectedItems.Count > 0)
            {

                // Every group starts unclaimed; groups not selected here are never listed, so they
                // stay at -1 without producing rows.
                for (lv_i = 0; lv_i < lv_nrAG; lv_i++)
                {
                    la_S1_active_AGID[lv_i] = -1;
                } //none of the selected AG are used in a risk event
                System.Collections.IEnumerator myEnumerator;
                myEnumerator = LstBx0G0S0.SelectedItems.GetEnumerator();
                lv_current_S0_nrAG = 0; //reset
                while (myEnumerator.MoveNext())
                {

                    lv_i = 0;
                    while (myEnumerator.Current.ToString() != lsa_AGIDNames[lv_i])
                    {
                        lv_i++;
                    }
                    la_S0_AGID[lv_current_S0_nrAG] = lv_i;
                    lv_current_S0_nrAG++;
                    // Appended rather than replaced; the impact-type Previous clears this list
                    // before returning here.
                    LstBx0G0S1.Items.Add(lsa_AGIDNames[lv_i]);
                }

                // Pass numbering restarts at 0 for each risk.
                lv_current_S1_iteration = 0;

                GrpBx0G0S0.Enabled = false;
                GrpBx0G0S1.Enabled = true;
            }
        }
        #endregion

        # region OTHER VARIABLE CHECK METHODS
        /// <summary>
        /// Parses text with at most one non-digit after the first digit, taking any punctuation or
        /// separator character as the decimal mark: '12,5' and '12.5' both give 12.5. Characters
        /// before the first digit are skipped, and a '-' among them makes the result negative.
        /// </summary>
        private double ReturnDouble(String lsv_temp)
        {
            // Callers must pass text that contains a digit, since the leading scan below only
            // stops at one.
            double lv_ret = 0;
            int lv_counter = 0;
            int lv_location = -1;
            bool lv_negative = false;
            bool lv_allow_next = true;
            int i = 0;

            //determine whether there is a leading integer
            while (!char.IsDigit(lsv_temp[i]))
            {
                if (lsv_temp[i].ToString().Equals("-"))
                {
                    lv_negative = true;
                }
                i++;
            }
            //set string to first integer after leading symbols
            lsv_temp = lsv_temp.Substring(i);

            if (string.IsNullOrEmpty(lsv_temp))
            {
                MessageBox.Show("Invalid input");
                lv_allow_next = false;
            }

            if (lv_allow_next)
            {
                // Counts non-digits after the first digit; more than one, as in '1.000,5' or
                // '1-2', is rejected with a message and 0 is returned.
                for (i = 0; i < lsv_temp.Length; i++)
                {
                    if (!char.IsDigit(lsv_temp[i]))
                    {
                        lv_counter++;
                        lv_location = i;
                    }
                }

                if (lv_counter > 1)
                {
                    MessageBox.Show("Invalid input");
                    lv_allow_next = false;
                }
            }
            // No separator: the whole string converts directly, e.g. '35' gives 35.
            if (lv_allow_next && lv_counter == 0)
            {
                lv_ret = Convert.ToDouble(lsv_temp);
            }
            else if (lv_allow_next && lv_counter == 1)
            {
                if (!char.IsPunctuation(lsv_temp[lv_location]) && !char.IsSeparator(lsv_temp[lv_location]))
                {
                    MessageBox.Show("Invalid input");
                    lv_allow_next = false;
                    return 0;
                }

                // Integer part from the text before the mark, then each following digit adds digit
                // / 10^i: '3.25' gives 3 + 2/10 + 5/100 = 3.25, whatever the current culture's
                // decimal separator is.
                lv_ret = Convert.ToDouble(lsv_temp.Substring(0, lv_location));
                i = 1;
                while (lv_location + i < lsv_temp.Length)
                {
                    lv_ret = lv_ret + Convert.ToDouble(lsv_temp.Substring((lv_location + i), 1)) / Convert.ToDouble(Math.Pow(10, i));
                    i++;
                    // Stops after ten decimals, so 0,333333333333333 reads back as 0.3333333333.
                    if (i > 10)
                        i = lsv_temp.Length;
                }
            }
            // Only positive results are returned as parsed, negated if a '-' came first; zero
            // comes back as 0, so '-0' gives 0.
            if (lv_ret > 0)
            {
                if (lv_negative)
                {
                    lv_ret = -lv_ret;
                }
                return lv_ret;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Accepts text made only of digits, punctuation and separator characters, so '-1', '0,25'
        /// and '1.2.3' pass and '1e5' fails with a message; null or empty text counts as numeric.
        /// </summary>
        private bool IsNumeric(String lsv_temp)
        {
            if (!(string.IsNullOrEmpty(lsv_temp)))
            {
                for (int i = 0; i < lsv_temp.Length; i++)
                {
                    if (!char.IsDigit(lsv_temp[i]) && !char.IsPunctuation(lsv_temp[i]) && !char.IsSeparator(lsv_temp[i]))
                    {
                        MessageBox.Show("Non Numeric Input");
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Takes best, worst and most plausible in that order and requires best &lt;= most
        /// plausible &lt;= worst: 80, 130, 100 passes; 80, 100, 130 fails because the most
        /// plausible exceeds the worst. Equal values pass, so 100, 100, 100 is accepted.
        /// </summary>
        private bool IsTriangular(double lv_a, double lv_b, double lv_c)
        {
            if (lv_a > lv_b || lv_a > lv_c || lv_c > lv_b)
            {
                MessageBox.Show("Error in Triangular Distribution Input");
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region :: AUXILARY ::


        #region RecordCurrentRisk

        /// <summary>
        /// Turns the finished risk's passes into output rows. For every pass, each scenario slot
        /// below that pass's counter, and each group tagged with the pass, it fills one parameter
        /// row in lm_PAR_risk_AG and counts it in lm_nr_scen. A pass whose counter is still 0 adds
        /// nothing.
        /// </summary>
        private void RecordCurrentRisk()
        {
            for (lv_i = 0; lv_i < lv_current_S1_iteration; lv_i++)
            {
                for (lv_j = 0; lv_j < la_current_scen[lv_i]; lv_j++)
                {
                    for (lv_k = 0; lv_k < lv_nrAG; lv_k++)
                    {
                        // Groups are matched by their pass tag, so each group gets rows only from
                        // the one pass that claimed it.
                        if (la_S1_active_AGID[lv_k] == lv_i)
                        {

                            // Row j of a group is written to scenario index j, so rows are
                            // contiguous from 0 and the final count equals that pass's scenario
                            // counter, which OutputWriter uses as its row count.
                            lm_nr_scen[lv_current_risk, lv_k]++;


                            if (lv_j == 0)
                            {
                                // Counted on the first scenario only, so la_nr_risk_AG gains one
                                // per group per risk.
                                la_nr_risk_AG[lv_current_risk]++;
                            }

                            // Columns 0 to 6 are the risk index, column 0 of lm_RiskInputData for
                            // the risk, -1, the group index, -1, the impact ID and -1;
                            // OutputWriter prints 0, 1, 5 and 6 directly and uses 0 and 3 to look
                            // up names.
                            lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 0] = lv_current_risk;
                            //defaults:
                            lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 1] = lm_RiskInputData[lv_current_risk, 0];
                            if (lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 1] < 0)
                            {
                                MessageBox.Show("Negative?");
                            }
                            lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 2] = -1;
                            lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 3] = lv_k;
                            lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 4] = -1;
                            lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 5] = la_current_IMP[lv_i];
                            lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 6] = -1;

                            //IMPACT ALGORITHMS
                            if (la_current_IMP[lv_i] == 3)
                            {
                                //Assumption: if one task occurs, value given equals to impact for a single task

                                for (lv_m = 7; lv_m < 22; lv_m++)
                                {
                                    // Columns 7 to 21 start at 0, so parameters with no input for
                                    // this impact type print as 0.
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, lv_m] = 0;
                                }

                                // Breakdown row: FPAR1 is 1, FPAR2 the mean time between
                                // breakdowns as typed (not divided by 100), DPAR1 to DPAR3 the
                                // triangular values, and column 21 the exact-number checkbox.
                                lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 7] = 1;
                                lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 8] = lm_iteration_IMP[lv_i, lv_j, 1];
                                lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 9] = lm_iteration_IMP[lv_i, lv_j, 9];
                                lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 10] = lm_iteration_IMP[lv_i, lv_j, 10];
                                lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 11] = lm_iteration_IMP[lv_i, lv_j, 11];

                                if (lm_iteration_IMP[lv_i, lv_j, 6] == 1)
                                {
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 21] = 1;
                                }
                                else if (lm_iteration_IMP[lv_i, lv_j, 6] == 0)
                                {
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 21] = 0;
                                }
                                else
                                {
                                    MessageBox.Show("Error X");
                                }
                            }
                            else
                            {
                                for (lv_m = 7; lv_m < 22; lv_m++)
                                {
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, lv_m] = 0;
                                }

                                // Other impacts: FPAR1 is the probability fraction, and FPAR2 with
                                // the flag in column 21 follows the option chosen. One activity
                                // gives 1/n with flag 1 (n = 4 gives 0.25). All activities gives 1
                                // with flag 1, random selection 0 with flag 0, an approximate
                                // percentage its fraction with flag 0, and an exact percentage its
                                // fraction with flag 1.
                                lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 7] = lm_iteration_IMP[lv_i, lv_j, 0];
                                if (lm_iteration_IMP[lv_i, lv_j, 3] == 1)
                                {//KEPT for further advanced methods
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 8] = (1 / Convert.ToDouble(la_AGID_cardinality[lv_k]));
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 21] = 1;
                                }
                                else if (lm_iteration_IMP[lv_i, lv_j, 4] == 1)
                                {//KEPT for further advanced methods
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 8] = 1;
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 21] = 1;
                                }
                                else if (lm_iteration_IMP[lv_i, lv_j, 5] == 1)
                                {
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 8] = 0;
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 21] = 0;
                                }
                                else if (lm_iteration_IMP[lv_i, lv_j, 2] > 0)
                                {//KEPT for further advanced methods
                                    // Percentages are tested with > 0, so a percentage of 0 falls
                                    // through and leaves FPAR2 and the flag at 0, the same as
                                    // random selection.
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 8] = lm_iteration_IMP[lv_i, lv_j, 2];
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 21] = 0;
                                }
                                else if (lm_iteration_IMP[lv_i, lv_j, 1] > 0)
                                {//KEPT for further advanced methods
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 8] = lm_iteration_IMP[lv_i, lv_j, 1];
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 21] = 1;
                                }
                                lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 9] = lm_iteration_IMP[lv_i, lv_j, 9];
                                lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 10] = lm_iteration_IMP[lv_i, lv_j, 10];
                                lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 11] = lm_iteration_IMP[lv_i, lv_j, 11];
                                // Column 22 lies outside the 7 to 21 reset above, so both outcomes
                                // set it explicitly from the identical-impact checkbox.
                                if (lm_iteration_IMP[lv_i, lv_j, 6] == 1)
                                {
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 22] = 1;
                                }
                                else
                                {
                                    lm_PAR_risk_AG[lv_current_risk, lv_k, lv_j, 22] = 0;
                                }
                            }

                        }
                    }
                }
            }
        }
        #endregion

        #region OutputWriter
        /// <summary>
        /// Writes the CSV: a header row, then one row per risk, group and stored scenario, as many
        /// per pair as lm_nr_scen holds, with fields joined by GC.ms_sep_csv. It ends by setting
        /// DialogResult to OK.
        /// </summary>
        private void OutputWriter()
        {
            //FILE CHECK

            if (System.IO.File.Exists(lsv_RiskOutputFile))
            {
                // Repeats the message until the existing output file can be opened exclusively for
                // writing, then replaces it.
                while (!IsFileWritable(lsv_RiskOutputFile))
                {
                    MessageBox.Show("File not accessible: please close file");
                }
                System.IO.File.Delete(lsv_RiskOutputFile);
            }

            // The old file was deleted above, so append mode starts from an empty file.
            System.IO.StreamWriter myWriter = new System.IO.StreamWriter(lsv_RiskOutputFile, true);

            String lv_output_temp;

            //[RISK ID]
            //[RISK NAME]
            //[ACTIVITY GROUP]
            //[ACTIVITY GROUP NAME]
            //[IMPACT ID]
            //[IMPACT NAME]
            //[FPAR1]
            //[FPAR2]
            //[DPAR1]
            //[DPAR2]
            //[DPAR3]
            //[DPAR4]
            //[DPAR5]
            //[CPAR1]
            //[CPAR2]
            //[CPAR3]
            //[CPAR4]
            //[CPAR5]
            //[Q1]
            //[E1]
            //[EXACT FLAG]
            //[IDENTICAL FLAG]

            lv_output_temp = "RISK ID (internal)";
            // The header has 23 names and each data row below has 23 fields in the same order;
            // adding or moving a column means changing both.
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp += "RISK ID (unique)";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "RISK NAME";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "ACTIVITY GROUP";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "AG NAME";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "IMPACT ID";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "IMPACT NAME";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "FPAR1";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "FPAR2";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "DPAR1";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "DPAR2";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "DPAR3";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "DPAR4";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "DPAR5";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "CPAR1";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "CPAR2";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "CPAR3";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "CPAR4";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "CPAR5";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "Q1";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "E1";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "EXACT FLAG";
            lv_output_temp += GC.ms_sep_csv;

            lv_output_temp = lv_output_temp + "IDENTICAL FLAG";
            myWriter.WriteLine(lv_output_temp);
            for (lv_i = 0; lv_i < lv_nrr; lv_i++)
            {
                for (lv_j = 0; lv_j < lv_nrAG; lv_j++)
                {
                    // Scenarios are printed from 0 up to the stored count, which matches how
                    // RecordCurrentRisk fills them.
                    for (lv_k = 0; lv_k < lm_nr_scen[lv_i, lv_j]; lv_k++)
                    {
                        // Field order: parameters 0 and 1, the risk name looked up by 0, la_AG and
                        // the group name looked up by 3, then parameters 5 to 22 in order, so 2
                        // and 4 are never printed.
                        lv_output_temp = lm_PAR_risk_AG[lv_i, lv_j, lv_k, 0].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 1].ToString();
                        if (lm_PAR_risk_AG[lv_i, lv_j, lv_k, 1] < 0)
                        {
                            MessageBox.Show("NEGATIVE???");
                        }
                        lv_output_temp += GC.ms_sep_csv;

                        // The risk index in column 0 was stored as a double and is converted back
                        // to pick the name.
                        lv_output_temp = lv_output_temp + lsa_RiskNames[Convert.ToInt32(lm_PAR_risk_AG[lv_i, lv_j, lv_k, 0])];
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + la_AG[Convert.ToInt32(lm_PAR_risk_AG[lv_i, lv_j, lv_k, 3])].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lsa_AGIDNames[Convert.ToInt32(lm_PAR_risk_AG[lv_i, lv_j, lv_k, 3])];
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 5].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 6].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 7].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 8].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 9].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 10].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 11].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 12].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 13].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 14].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 15].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 16].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 17].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 18].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 19].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 20].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 21].ToString();
                        lv_output_temp += GC.ms_sep_csv;

                        lv_output_temp = lv_output_temp + lm_PAR_risk_AG[lv_i, lv_j, lv_k, 22].ToString();


                        myWriter.WriteLine(lv_output_temp);
                    }
                }
            }
            myWriter.Close();
            myWriter.Dispose();


            // On a form shown with ShowDialog, setting DialogResult closes it once the current
            // handler returns.
            DialogResult = DialogResult.OK;
        }
        #endregion

        /// <summary>
        /// Returns whether the file can be opened for reading with no sharing, i.e. nothing else
        /// holds it open. OpenOrCreate creates the file if it is missing, and only IOException is
        /// caught, so other failures such as a denied path propagate.
        /// </summary>
        public static bool IsFileReadable(string lsv_FileName)
        {
            try
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(lsv_FileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read, System.IO.FileShare.None)) { }
                return true;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
        }
        /// <summary>
        /// Same probe with write access; the wait loops call it only for files that exist, so its
        /// OpenOrCreate does not create one there.
        /// </summary>
        public bool IsFileWritable(string lsv_FileName)
        {
            try
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(lsv_FileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write, System.IO.FileShare.None)) { }
                return true;
            }
            catch (System.IO.IOException)
            {
                return false;
            }

        }
        /// <summary>
        /// Shows the expected number of activities hit in the selected group: probability p% times
        /// a count set by the option, with n the group's activity count. One activity gives p/100,
        /// all p/100·n, random p/100·0.5·n, a percentage a p/100·a/100·n. E.g. p = 40, n = 10: 0.4,
        /// 4, 2, and 1.2 for a = 30.
        /// </summary>
        private void CalculateExpectedNumberActivitiesImpacted()
        {
            lv_G0_S2_ENAI = 0;
            // Nothing is shown unless exactly one group is selected and the probability box holds
            // a value above 0, so the display can keep an older figure.
            if (LstBx0G0S2.SelectedItems.Count == 1)
            {
                int lv_AGID = -1;
                System.Collections.IEnumerator myEnumerator;
                myEnumerator = LstBx0G0S2.SelectedItems.GetEnumerator();
                while (myEnumerator.MoveNext())
                {
                    lv_i = 0;
                    while (myEnumerator.Current.ToString() != lsa_AGIDNames[lv_i])
                    {
                        lv_i++;
                    }
                    lv_AGID = lv_i;
                }

                lsv_temp = TxtBx0G0S2.Text;
                if (!string.IsNullOrEmpty(lsv_temp))
                {
                    if (lv_G0_S2_FPAR1 > 0d)
                    {
                        if (RdBttn0G0S2.Checked)
                        {
                            lv_G0_S2_ENAI = lv_G0_S2_FPAR1 * 0.01;
                        }
                        else if (RdBttn1G0S2.Checked)
                        {
                            lv_G0_S2_ENAI = lv_G0_S2_FPAR1 * 0.01 * Convert.ToDouble(la_AGID_cardinality[lv_AGID]);
                        }
                        else if (RdBttn2G0S2.Checked)
                        {
                            lv_G0_S2_ENAI = lv_G0_S2_FPAR1 * 0.01 * 0.5 * Convert.ToDouble(la_AGID_cardinality[lv_AGID]);
                        }
                        else if (!string.IsNullOrEmpty(TxtBx1G0S2.Text) && lv_G0_S2_FPAR2a > 0)
                        {
                            lv_G0_S2_ENAI = lv_G0_S2_FPAR1 * 0.01 * lv_G0_S2_FPAR2a * 0.01 * Convert.ToDouble(la_AGID_cardinality[lv_AGID]);
                        }
                        else if (!string.IsNullOrEmpty(TxtBx2G0S2.Text) && lv_G0_S2_FPAR2b > 0)
                        {
                            lv_G0_S2_ENAI = lv_G0_S2_FPAR1 * 0.01 * lv_G0_S2_FPAR2b * 0.01 * Convert.ToDouble(la_AGID_cardinality[lv_AGID]);
                        }
                        // With no option set the estimate stays 0 and 0 is shown; otherwise it is
                        // rounded to two decimals.
                        lv_G0_S2_ENAI = Math.Round(lv_G0_S2_ENAI, 2);
                        TxtBx5G0S2.Text = lv_G0_S2_ENAI.ToString();
                    }
                }
            }
        }
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Stores the input arrays by reference, sizes the working arrays from the counts and
        /// builds the controls last. The order matters because InitializeComponent lists
        /// lsa_AGIDNames over lv_nrAG and shows the name and comment of lv_current_risk.
        /// </summary>
        public RiskAssessmentForm(
            int[,] dm_RiskInputData,
            String[] dsa_RiskNames,
            String[] dsa_RiskComments,
            String[] dsa_AGIDNames,
            double[] da_AGID_total_duration,
            int[] da_AG,
            int[] da_AGID_cardinality,
            int dv_nrr,
            int dv_nrAG,
            int dv_max_scen,
            String dsv_RiskOutputFile)
        {
            //Declare Class Variables
            lm_RiskInputData = dm_RiskInputData;
            lsa_RiskNames = dsa_RiskNames;
            lsa_RiskComments = dsa_RiskComments;
            lsa_AGIDNames = dsa_AGIDNames;
            la_AGID_total_duration = da_AGID_total_duration;
            la_AG = da_AG;
            la_AGID_cardinality = da_AGID_cardinality;
            lsv_RiskOutputFile = dsv_RiskOutputFile;

            lv_nrr = dv_nrr;
            lv_nrAG = dv_nrAG;
            lv_nrAG = dv_nrAG;
            lv_max_scen = dv_max_scen;
            // Row width comes from GC.mv_nr_PAR; RecordCurrentRisk and OutputWriter use parameter
            // indices up to 22, so it must be at least 23.
            lv_nr_PAR = GC.mv_nr_PAR;

            // Every risk, group and scenario gets a full parameter row, whether or not it is ever
            // filled.
            lm_PAR_risk_AG = new double[lv_nrr, lv_nrAG, lv_max_scen, lv_nr_PAR];

            lv_nr_status2PAR = 12;
            // A risk has at most one pass per group it selected, and pass numbers restart at 0 for
            // each risk, so this many pass rows is enough; the 12 slots cover indices 0 to 11.
            lm_iteration_IMP = new double[(lv_nrAG * lv_nrr), lv_max_scen, lv_nr_status2PAR];


            lm_nr_scen = new int[lv_nrr, lv_nrAG];
            la_nr_risk_AG = new int[lv_nrr];

            la_S0_AGID = new int[lv_nrAG];
            la_S1_AGID = new int[lv_nrAG];
            la_S1_active_AGID = new int[lv_nrAG];
            la_S1_IMP_AG = new int[lv_nrAG];

            // Indexed by pass number, sized the same way as the pass rows above.
            la_current_IMP = new int[(lv_nrAG * lv_nrr)];
            la_current_scen = new int[(lv_nrAG * lv_nrr)];


            for (lv_i = 0; lv_i < lv_nrr; lv_i++)
            {
                for (lv_j = 0; lv_j < lv_nrAG; lv_j++)
                {
                    lm_nr_scen[lv_i, lv_j] = 0;
                }
                la_nr_risk_AG[lv_i] = 0;
            }

            // Starts at the first risk; Load can move it forward.
            lv_current_risk = 0;

            // Must come after every assignment above, since building the controls reads the names,
            // counts and current risk.
            InitializeComponent();
        }
        #endregion
    }
}
