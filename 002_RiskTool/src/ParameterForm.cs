/*
 * A modal settings dialog that shows 21 numeric parameters, read from static fields on GC, in text
 * boxes beside read-only labels, plus a checkbox for the penalty formula. InitializeComponent
 * builds the whole layout in code and fills each box from GC when the form is constructed. Save
 * checks every box. It then checks that the custom field numbers are unique within each group,
 * writes the values back to GC, rewrites RTV.sys in the install folder, and sets DialogResult to
 * OK. Cancel only sets DialogResult to Cancel, which leaves GC and the file untouched.
 */
namespace RiskTool {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Diagnostics;

  public class ParameterForm : Form {
    /// <summary>
    /// Running y coordinate used while laying out rows. It is reset to 15 after the labels so that
    /// each text box lines up with its label, and its final value sizes the group box and the
    /// client area.
    /// </summary>
    private int lv_current_height;
    /// <summary>
    /// Number of input text boxes, counted up to 21 in InitializeComponent; Bttn0_Click sizes its
    /// arrays with it but indexes them 0 to 20 by hand.
    /// </summary>
    private int lv_nrTxtBx;
    /// <summary>
    /// Loop counters kept as fields, so Bttn0_Click and IsNumeric share lv_i; lv_k and lv_m hold
    /// the start index and length of the group being checked for duplicates.
    /// </summary>
    private int lv_i, lv_j, lv_k, lv_m;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button Bttn0;
    private System.Windows.Forms.Button Bttn1;
    private System.Windows.Forms.CheckBox ChckBX0;
    private System.Windows.Forms.GroupBox GrpBx0;
    private System.Windows.Forms.RichTextBox RchTxtBx0;
    private System.Windows.Forms.RichTextBox RchTxtBx1;
    private System.Windows.Forms.RichTextBox RchTxtBx2;
    private System.Windows.Forms.RichTextBox RchTxtBx3;
    private System.Windows.Forms.RichTextBox RchTxtBx4;
    private System.Windows.Forms.RichTextBox RchTxtBx5;
    private System.Windows.Forms.RichTextBox RchTxtBx6;
    private System.Windows.Forms.RichTextBox RchTxtBx7;
    private System.Windows.Forms.RichTextBox RchTxtBx8;
    private System.Windows.Forms.RichTextBox RchTxtBx9;
    private System.Windows.Forms.RichTextBox RchTxtBx10;
    private System.Windows.Forms.RichTextBox RchTxtBx11;
    private System.Windows.Forms.RichTextBox RchTxtBx12;
    private System.Windows.Forms.RichTextBox RchTxtBx13;
    private System.Windows.Forms.RichTextBox RchTxtBx14;
    private System.Windows.Forms.RichTextBox RchTxtBx15;
    private System.Windows.Forms.RichTextBox RchTxtBx16;
    private System.Windows.Forms.RichTextBox RchTxtBx17;
    private System.Windows.Forms.RichTextBox RchTxtBx18;
    private System.Windows.Forms.RichTextBox RchTxtBx19;
    private System.Windows.Forms.RichTextBox RchTxtBx20;
    private System.Windows.Forms.RichTextBox RchTxtBx21;
    private System.Windows.Forms.TextBox TxtBx0;
    private System.Windows.Forms.TextBox TxtBx1;
    private System.Windows.Forms.TextBox TxtBx2;
    private System.Windows.Forms.TextBox TxtBx3;
    private System.Windows.Forms.TextBox TxtBx4;
    private System.Windows.Forms.TextBox TxtBx5;
    private System.Windows.Forms.TextBox TxtBx6;
    private System.Windows.Forms.TextBox TxtBx7;
    private System.Windows.Forms.TextBox TxtBx8;
    private System.Windows.Forms.TextBox TxtBx9;
    private System.Windows.Forms.TextBox TxtBx10;
    private System.Windows.Forms.TextBox TxtBx11;
    private System.Windows.Forms.TextBox TxtBx12;
    private System.Windows.Forms.TextBox TxtBx13;
    private System.Windows.Forms.TextBox TxtBx14;
    private System.Windows.Forms.TextBox TxtBx15;
    private System.Windows.Forms.TextBox TxtBx16;
    private System.Windows.Forms.TextBox TxtBx17;
    private System.Windows.Forms.TextBox TxtBx18;
    private System.Windows.Forms.TextBox TxtBx19;
    private System.Windows.Forms.TextBox TxtBx20;

    public ParameterForm() {
      // Required for Windows Form Designer support
      InitializeComponent();
    }

    /// <summary> 
    /// Clean up any resources being used.
    ///  </summary>
    protected override void Dispose(bool disposing) {
      // disposing is true on an explicit Dispose call, the only case in which managed components
      // should be released.
      if (disposing) {
        if (components != null) {
          components.Dispose( );
          }
        }
      // Runs on both paths so the form releases its window handle and child controls.
      base.Dispose(disposing);
      }

    /// <summary>
    /// Labels sit at x=100 and inputs at x=10, with rows every 20 pixels from y=15: 22 labels reach
    /// y=435, the 21 boxes reach y=415, and the checkbox takes y=435 beside the last label. The
    /// buttons then go to y=465, the group box is 500 high, and the client area is 420 by 520. A
    /// nonzero mv_penalty_formula ticks the checkbox, and the percentile is shown rounded to a
    /// whole number.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources;
      resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterForm));
      this.SuspendLayout();

      lv_current_height = 15;
      RchTxtBx0 = new System.Windows.Forms.RichTextBox();
      RchTxtBx0.Enabled = true;
      RchTxtBx0.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx0.Size = new System.Drawing.Size(280,20);
      RchTxtBx0.Text = "Maximum number of simulations";
      RchTxtBx0.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx0.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx0.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx0.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx0.Visible = true;

      lv_current_height += 20;
      RchTxtBx1 = new System.Windows.Forms.RichTextBox();
      RchTxtBx1.Enabled = true;
      RchTxtBx1.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx1.Size = new System.Drawing.Size(280,20);
      RchTxtBx1.Text = "Activity duration percentile";
      RchTxtBx1.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx1.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx1.Visible = true;

      lv_current_height += 20;
      RchTxtBx2 = new System.Windows.Forms.RichTextBox();
      RchTxtBx2.Enabled = true;
      RchTxtBx2.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx2.Size = new System.Drawing.Size(280,20);
      RchTxtBx2.Text = "Number field: Activity Group (AG)";
      RchTxtBx2.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx2.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx2.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx2.Visible = true;

      lv_current_height += 20;
      RchTxtBx3 = new System.Windows.Forms.RichTextBox();
      RchTxtBx3.Enabled = true;
      RchTxtBx3.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx3.Size = new System.Drawing.Size(280,20);
      RchTxtBx3.Text = "Number field: Critical Delay Contribution (CDC)";
      RchTxtBx3.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx3.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx3.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx3.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx3.Visible = true;

      lv_current_height += 20;
      RchTxtBx4 = new System.Windows.Forms.RichTextBox();
      RchTxtBx4.Enabled = true;
      RchTxtBx4.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx4.Size = new System.Drawing.Size(280,20);
      RchTxtBx4.Text = "Number field: Criticality (CRIT)";
      RchTxtBx4.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx4.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx4.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx4.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx4.Visible = true;

      lv_current_height += 20;
      RchTxtBx5 = new System.Windows.Forms.RichTextBox();
      RchTxtBx5.Enabled = true;
      RchTxtBx5.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx5.Size = new System.Drawing.Size(280,20);
      RchTxtBx5.Text = "Number field: Average Active Duration Disruption (AADD)";
      RchTxtBx5.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx5.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx5.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx5.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx5.Visible = true;

      lv_current_height += 20;
      RchTxtBx6 = new System.Windows.Forms.RichTextBox();
      RchTxtBx6.Enabled = true;
      RchTxtBx6.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx6.Size = new System.Drawing.Size(280,20);
      RchTxtBx6.Text = "Number field: Average Inactive Duration Disruption (AIDD)";
      RchTxtBx6.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx6.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx6.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx6.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx6.Visible = true;

      lv_current_height += 20;
      RchTxtBx7 = new System.Windows.Forms.RichTextBox();
      RchTxtBx7.Enabled = true;
      RchTxtBx7.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx7.Size = new System.Drawing.Size(280,20);
      RchTxtBx7.Text = "Number field: Starttime Disruption Probability (SDP)";
      RchTxtBx7.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx7.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx7.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx7.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx7.Visible = true;

      lv_current_height += 20;
      RchTxtBx8 = new System.Windows.Forms.RichTextBox();
      RchTxtBx8.Enabled = true;
      RchTxtBx8.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx8.Size = new System.Drawing.Size(280,20);
      RchTxtBx8.Text = "Number field: Deadline Exceeding Probability (DEP)";
      RchTxtBx8.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx8.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx8.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx8.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx8.Visible = true;

      lv_current_height += 20;
      RchTxtBx9 = new System.Windows.Forms.RichTextBox();
      RchTxtBx9.Enabled = true;
      RchTxtBx9.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx9.Size = new System.Drawing.Size(280,20);
      RchTxtBx9.Text = "Cost field: Fixed Penalty (FP)";
      RchTxtBx9.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx9.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx9.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx9.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx9.Visible = true;

      lv_current_height += 20;
      RchTxtBx10 = new System.Windows.Forms.RichTextBox();
      RchTxtBx10.Enabled = true;
      RchTxtBx10.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx10.Size = new System.Drawing.Size(280,20);
      RchTxtBx10.Text = "Cost field: Variable Penalty (VP)";
      RchTxtBx10.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx10.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx10.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx10.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx10.Visible = true;

      lv_current_height += 20;
      RchTxtBx11 = new System.Windows.Forms.RichTextBox();
      RchTxtBx11.Enabled = true;
      RchTxtBx11.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx11.Size = new System.Drawing.Size(280,20);
      RchTxtBx11.Text = "Cost field: Expected Penalty Cost (EPC)";
      RchTxtBx11.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx11.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx11.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx11.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx11.Visible = true;

      lv_current_height += 20;
      RchTxtBx12 = new System.Windows.Forms.RichTextBox();
      RchTxtBx12.Enabled = true;
      RchTxtBx12.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx12.Size = new System.Drawing.Size(280,20);
      RchTxtBx12.Text = "Cost field: Active Duration Disruption Cost (ADDC)";
      RchTxtBx12.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx12.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx12.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx12.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx12.Visible = true;

      lv_current_height += 20;
      RchTxtBx13 = new System.Windows.Forms.RichTextBox();
      RchTxtBx13.Enabled = true;
      RchTxtBx13.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx13.Size = new System.Drawing.Size(280,20);
      RchTxtBx13.Text = "Cost field: Inactive Duration Disruption Cost (IDDC)";
      RchTxtBx13.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx13.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx13.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx13.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx13.Visible = true;

      lv_current_height += 20;
      RchTxtBx14 = new System.Windows.Forms.RichTextBox();
      RchTxtBx14.Enabled = true;
      RchTxtBx14.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx14.Size = new System.Drawing.Size(280,20);
      RchTxtBx14.Text = "Cost field: ABC Cost (ABC)";
      RchTxtBx14.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx14.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx14.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx14.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx14.Visible = true;

      lv_current_height += 20;
      RchTxtBx15 = new System.Windows.Forms.RichTextBox();
      RchTxtBx15.Enabled = true;
      RchTxtBx15.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx15.Size = new System.Drawing.Size(280,20);
      RchTxtBx15.Text = "Cost field: Rescheduling Cost (RC)";
      RchTxtBx15.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx15.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx15.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx15.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx15.Visible = true;

      lv_current_height += 20;
      RchTxtBx16 = new System.Windows.Forms.RichTextBox();
      RchTxtBx16.Enabled = true;
      RchTxtBx16.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx16.Size = new System.Drawing.Size(280,20);
      RchTxtBx16.Text = "Duration field: Extra Buffer (EB)";
      RchTxtBx16.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx16.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx16.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx16.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx16.Visible = true;

      lv_current_height += 20;
      RchTxtBx17 = new System.Windows.Forms.RichTextBox();
      RchTxtBx17.Enabled = true;
      RchTxtBx17.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx17.Size = new System.Drawing.Size(280,20);
      RchTxtBx17.Text = "Duration field: Current Buffer (CB)";
      RchTxtBx17.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx17.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx17.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx17.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx17.Visible = true;

      lv_current_height += 20;
      RchTxtBx18 = new System.Windows.Forms.RichTextBox();
      RchTxtBx18.Enabled = true;
      RchTxtBx18.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx18.Size = new System.Drawing.Size(280,20);
      RchTxtBx18.Text = "Duration field: Internal Buffer (IB)";
      RchTxtBx18.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx18.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx18.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx18.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx18.Visible = true;

      lv_current_height += 20;
      RchTxtBx19 = new System.Windows.Forms.RichTextBox();
      RchTxtBx19.Enabled = true;
      RchTxtBx19.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx19.Size = new System.Drawing.Size(280,20);
      RchTxtBx19.Text = "Flag field: Railway Scheduling Flag (RSF)";
      RchTxtBx19.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx19.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx19.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx19.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx19.Visible = true;

      lv_current_height += 20;
      RchTxtBx20 = new System.Windows.Forms.RichTextBox();
      RchTxtBx20.Enabled = true;
      RchTxtBx20.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx20.Size = new System.Drawing.Size(280,20);
      RchTxtBx20.Text = "Appraisal Sum (AS).";
      RchTxtBx20.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx20.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx20.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx20.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx20.Visible = true;
     
      lv_current_height += 20;
      RchTxtBx21 = new System.Windows.Forms.RichTextBox();
      RchTxtBx21.Enabled = true;
      RchTxtBx21.Location = new System.Drawing.Point(100, lv_current_height);
      RchTxtBx21.Size = new System.Drawing.Size(280,20);
      RchTxtBx21.Text = "Use penalty formula (0.45*AS*OVERRUN²/PLAN²)?";
      RchTxtBx21.RightToLeft = System.Windows.Forms.RightToLeft.No;
      RchTxtBx21.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
      RchTxtBx21.BackColor = System.Drawing.SystemColors.InactiveBorder;
      RchTxtBx21.BorderStyle = System.Windows.Forms.BorderStyle.None;
      RchTxtBx21.Visible = true;

      lv_current_height += 20;
      lv_current_height = 15;
      lv_nrTxtBx = 0;

      TxtBx0 = new System.Windows.Forms.TextBox();
      TxtBx0.Enabled = true;
      TxtBx0.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx0.Size = new System.Drawing.Size(80,20);
      TxtBx0.Text = GC.mv_max_nrs.ToString();
      TxtBx0.TabIndex = 1;
      TxtBx0.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx1 = new System.Windows.Forms.TextBox();
      TxtBx1.Enabled = true;
      TxtBx1.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx1.Size = new System.Drawing.Size(80,20);
      TxtBx1.Text = Math.Round(GC.mv_act_percentile).ToString();
      TxtBx1.TabIndex = 1;
      TxtBx1.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx2 = new System.Windows.Forms.TextBox();
      TxtBx2.Enabled = true;
      TxtBx2.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx2.Size = new System.Drawing.Size(80,20);
      TxtBx2.Text = GC.mv_custnrfield_AG.ToString();
      TxtBx2.TabIndex = 1;
      TxtBx2.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx3 = new System.Windows.Forms.TextBox();
      TxtBx3.Enabled = true;
      TxtBx3.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx3.Size = new System.Drawing.Size(80,20);
      TxtBx3.Text = GC.mv_custnrfield_CDC.ToString();
      TxtBx3.TabIndex = 1;
      TxtBx3.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx4 = new System.Windows.Forms.TextBox();
      TxtBx4.Enabled = true;
      TxtBx4.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx4.Size = new System.Drawing.Size(80,20);
      TxtBx4.Text = GC.mv_custnrfield_CRIT.ToString();
      TxtBx4.TabIndex = 1;
      TxtBx4.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx5 = new System.Windows.Forms.TextBox();
      TxtBx5.Enabled = true;
      TxtBx5.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx5.Size = new System.Drawing.Size(80,20);
      TxtBx5.Text = GC.mv_custnrfield_AADD.ToString();
      TxtBx5.TabIndex = 1;
      TxtBx5.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx6 = new System.Windows.Forms.TextBox();
      TxtBx6.Enabled = true;
      TxtBx6.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx6.Size = new System.Drawing.Size(80,20);
      TxtBx6.Text = GC.mv_custnrfield_AIDD.ToString();
      TxtBx6.TabIndex = 1;
      TxtBx6.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx7 = new System.Windows.Forms.TextBox();
      TxtBx7.Enabled = true;
      TxtBx7.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx7.Size = new System.Drawing.Size(80,20);
      TxtBx7.Text = GC.mv_custnrfield_SDP.ToString();
      TxtBx7.TabIndex = 1;
      TxtBx7.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx8 = new System.Windows.Forms.TextBox();
      TxtBx8.Enabled = true;
      TxtBx8.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx8.Size = new System.Drawing.Size(80,20);
      TxtBx8.Text = GC.mv_custnrfield_DEP.ToString();
      TxtBx8.TabIndex = 1;
      TxtBx8.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx9 = new System.Windows.Forms.TextBox();
      TxtBx9.Enabled = true;
      TxtBx9.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx9.Size = new System.Drawing.Size(80,20);
      TxtBx9.Text = GC.mv_custcostfield_FP.ToString();
      TxtBx9.TabIndex = 1;
      TxtBx9.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx10 = new System.Windows.Forms.TextBox();
      TxtBx10.Enabled = true;
      TxtBx10.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx10.Size = new System.Drawing.Size(80,20);
      TxtBx10.Text = GC.mv_custcostfield_VP.ToString();
      TxtBx10.TabIndex = 1;
      TxtBx10.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx11 = new System.Windows.Forms.TextBox();
      TxtBx11.Enabled = true;
      TxtBx11.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx11.Size = new System.Drawing.Size(80,20);
      TxtBx11.Text = GC.mv_custcostfield_EPC.ToString();
      TxtBx11.TabIndex = 1;
      TxtBx11.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx12 = new System.Windows.Forms.TextBox();
      TxtBx12.Enabled = true;
      TxtBx12.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx12.Size = new System.Drawing.Size(80,20);
      TxtBx12.Text = GC.mv_custcostfield_ADDC.ToString();
      TxtBx12.TabIndex = 1;
      TxtBx12.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx13 = new System.Windows.Forms.TextBox();
      TxtBx13.Enabled = true;
      TxtBx13.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx13.Size = new System.Drawing.Size(80,20);
      TxtBx13.Text = GC.mv_custcostfield_IDDC.ToString();
      TxtBx13.TabIndex = 1;
      TxtBx13.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx14 = new System.Windows.Forms.TextBox();
      TxtBx14.Enabled = true;
      TxtBx14.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx14.Size = new System.Drawing.Size(80,20);
      TxtBx14.Text = GC.mv_custcostfield_ABC.ToString();
      TxtBx14.TabIndex = 1;
      TxtBx14.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx15 = new System.Windows.Forms.TextBox();
      TxtBx15.Enabled = true;
      TxtBx15.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx15.Size = new System.Drawing.Size(80,20);
      TxtBx15.Text = GC.mv_custcostfield_RC.ToString();
      TxtBx15.TabIndex = 1;
      TxtBx15.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx16 = new System.Windows.Forms.TextBox();
      TxtBx16.Enabled = true;
      TxtBx16.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx16.Size = new System.Drawing.Size(80,20);
      TxtBx16.Text = GC.mv_custdurationfield_EXTRA_BUFFER.ToString();
      TxtBx16.TabIndex = 1;
      TxtBx16.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx17 = new System.Windows.Forms.TextBox();
      TxtBx17.Enabled = true;
      TxtBx17.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx17.Size = new System.Drawing.Size(80,20);
      TxtBx17.Text = GC.mv_custdurationfield_CURRENT_BUFFER.ToString();
      TxtBx17.TabIndex = 1;
      TxtBx17.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx18 = new System.Windows.Forms.TextBox();
      TxtBx18.Enabled = true;
      TxtBx18.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx18.Size = new System.Drawing.Size(80,20);
      TxtBx18.Text = GC.mv_custdurationfield_CURRENT_INTERNAL_BUFFER.ToString();
      TxtBx18.TabIndex = 1;
      TxtBx18.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx19 = new System.Windows.Forms.TextBox();
      TxtBx19.Enabled = true;
      TxtBx19.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx19.Size = new System.Drawing.Size(80,20);
      TxtBx19.Text = GC.mv_custflagfield_RAILWAY.ToString();
      TxtBx19.TabIndex = 1;
      TxtBx19.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      TxtBx20 = new System.Windows.Forms.TextBox();
      TxtBx20.Enabled = true;
      TxtBx20.Location = new System.Drawing.Point(10, lv_current_height);
      TxtBx20.Size = new System.Drawing.Size(80,20);
      TxtBx20.Text = GC.mv_appraisal_sum.ToString();
      TxtBx20.TabIndex = 1;
      TxtBx20.Visible = true;
      lv_current_height += 20;
      lv_nrTxtBx++;

      ChckBX0 = new System.Windows.Forms.CheckBox();
      ChckBX0.Enabled = true;
      ChckBX0.Location = new System.Drawing.Point(10, lv_current_height);
      ChckBX0.Size = new System.Drawing.Size(20,20);
      if(GC.mv_penalty_formula == 0) {
        ChckBX0.Checked = false;
        } else {
        ChckBX0.Checked = true;
        }
      ChckBX0.TabIndex = 1;
      ChckBX0.Visible = true;
      lv_current_height += 20;

      lv_current_height += 10;
      Bttn0 = new System.Windows.Forms.Button();
      Bttn0.Enabled = true;
      Bttn0.Location = new System.Drawing.Point(5, lv_current_height);
      Bttn0.Size = new System.Drawing.Size(125,25);
      Bttn0.Text = "Save Changes";
      Bttn0.UseVisualStyleBackColor = true;
      Bttn0.TabIndex = 1;
      Bttn0.Visible = true;
      Bttn0.Click += new System.EventHandler(this.Bttn0_Click);

      Bttn1 = new System.Windows.Forms.Button();
      Bttn1.Enabled = true;
      Bttn1.Location = new System.Drawing.Point(135, lv_current_height);
      Bttn1.Size = new System.Drawing.Size(125,25);
      Bttn1.Text = "Cancel";
      Bttn1.UseVisualStyleBackColor = true;
      Bttn1.TabIndex = 1;
      Bttn1.Visible = true;
      Bttn1.Click += new System.EventHandler(this.Bttn1_Click);

      lv_current_height += 35;
      GrpBx0 = new System.Windows.Forms.GroupBox();
      GrpBx0.Enabled = true;
      GrpBx0.Location = new System.Drawing.Point(10, 10);
      GrpBx0.Size = new System.Drawing.Size(400, lv_current_height);
      GrpBx0.Visible = true;
      this.Controls.Add(GrpBx0);
      GrpBx0.Controls.Add(Bttn0);
      GrpBx0.Controls.Add(Bttn1);
      GrpBx0.Controls.Add(RchTxtBx0);
      GrpBx0.Controls.Add(RchTxtBx1);
      GrpBx0.Controls.Add(RchTxtBx2);
      GrpBx0.Controls.Add(RchTxtBx3);
      GrpBx0.Controls.Add(RchTxtBx4);
      GrpBx0.Controls.Add(RchTxtBx5);
      GrpBx0.Controls.Add(RchTxtBx6);
      GrpBx0.Controls.Add(RchTxtBx7);
      GrpBx0.Controls.Add(RchTxtBx8);
      GrpBx0.Controls.Add(RchTxtBx9);
      GrpBx0.Controls.Add(RchTxtBx10);
      GrpBx0.Controls.Add(RchTxtBx11);
      GrpBx0.Controls.Add(RchTxtBx12);
      GrpBx0.Controls.Add(RchTxtBx13);
      GrpBx0.Controls.Add(RchTxtBx14);
      GrpBx0.Controls.Add(RchTxtBx15);
      GrpBx0.Controls.Add(RchTxtBx16);
      GrpBx0.Controls.Add(RchTxtBx17);
      GrpBx0.Controls.Add(RchTxtBx18);
      GrpBx0.Controls.Add(RchTxtBx19);
      GrpBx0.Controls.Add(RchTxtBx20);
      GrpBx0.Controls.Add(RchTxtBx21);
      GrpBx0.Controls.Add(TxtBx0);
      GrpBx0.Controls.Add(TxtBx1);
      GrpBx0.Controls.Add(TxtBx2);
      GrpBx0.Controls.Add(TxtBx3);
      GrpBx0.Controls.Add(TxtBx4);
      GrpBx0.Controls.Add(TxtBx5);
      GrpBx0.Controls.Add(TxtBx6);
      GrpBx0.Controls.Add(TxtBx7);
      GrpBx0.Controls.Add(TxtBx8);
      GrpBx0.Controls.Add(TxtBx9);
      GrpBx0.Controls.Add(TxtBx10);
      GrpBx0.Controls.Add(TxtBx11);
      GrpBx0.Controls.Add(TxtBx12);
      GrpBx0.Controls.Add(TxtBx13);
      GrpBx0.Controls.Add(TxtBx14);
      GrpBx0.Controls.Add(TxtBx15);
      GrpBx0.Controls.Add(TxtBx16);
      GrpBx0.Controls.Add(TxtBx17);
      GrpBx0.Controls.Add(TxtBx18);
      GrpBx0.Controls.Add(TxtBx19);
      GrpBx0.Controls.Add(TxtBx20);
      GrpBx0.Controls.Add(ChckBX0);

      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(420, lv_current_height + 20);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "ParameterForm";
      this.Text = "Customize Parameters";
      this.ResumeLayout(false);
      }

    /// <summary>
    /// Closes a dialog shown with ShowDialog without touching GC or RTV.sys.
    /// </summary>
    private void Bttn1_Click(object sender, System.EventArgs e) {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      }

    /// <summary>
    /// Validates all 21 boxes, checks that custom field numbers are unique within each group, then
    /// saves them with the penalty flag. Every failure shows its own message box, so several
    /// messages can appear in one click.
    /// </summary>
    private void Bttn0_Click(object sender, System.EventArgs e) {
      string[] lsv_textbox;
      double[] lsv_textboxV;
      string lsv_temp;
      double lsv_temp2;
      bool lv_test;
      bool lv_test2 = true;

      // Indexes 0 to 20 follow the on-screen order of TxtBx0 to TxtBx20, and the group ranges and
      // save block below depend on that order.
      lsv_textbox = new string[lv_nrTxtBx];
      lsv_textboxV = new double[lv_nrTxtBx];
      lsv_textbox[0] = TxtBx0.Text;
      lsv_textbox[1] = TxtBx1.Text;
      lsv_textbox[2] = TxtBx2.Text;
      lsv_textbox[3] = TxtBx3.Text;
      lsv_textbox[4] = TxtBx4.Text;
      lsv_textbox[5] = TxtBx5.Text;
      lsv_textbox[6] = TxtBx6.Text;
      lsv_textbox[7] = TxtBx7.Text;
      lsv_textbox[8] = TxtBx8.Text;
      lsv_textbox[9] = TxtBx9.Text;
      lsv_textbox[10] = TxtBx10.Text;
      lsv_textbox[11] = TxtBx11.Text;
      lsv_textbox[12] = TxtBx12.Text;
      lsv_textbox[13] = TxtBx13.Text;
      lsv_textbox[14] = TxtBx14.Text;
      lsv_textbox[15] = TxtBx15.Text;
      lsv_textbox[16] = TxtBx16.Text;
      lsv_textbox[17] = TxtBx17.Text;
      lsv_textbox[18] = TxtBx18.Text;
      lsv_textbox[19] = TxtBx19.Text;
      lsv_textbox[20] = TxtBx20.Text;

      // A box passes only if it is non-empty and every character is a digit, so "", "-5", "1.5"
      // and " 3" all give "Numeric input required". The percentile can therefore only be saved as
      // a whole number.
      for(lv_j=0; lv_j<lv_nrTxtBx; lv_j++) {
        lsv_temp = lsv_textbox[lv_j];
        lv_test = lsv_temp.Length > 0;
        for(lv_i=0; lv_i<lsv_temp.Length; lv_i++) {
          if(!Char.IsDigit(lsv_temp[lv_i])) {
            lv_test = false;
            }
          }
        if(lv_test) {
          // A long digit string such as "3000000000" is refused, because the save below converts
          // each value with Convert.ToInt32, which stops at 2147483647.
          lsv_temp2 = Convert.ToDouble(lsv_temp);
          if(lsv_temp2 > Int32.MaxValue) {
            MessageBox.Show("Input too large");
            lv_test2 = false;
            } else if(lsv_temp2 >= 0) {
            lsv_textboxV[lv_j] = lsv_temp2;
            } else {
            MessageBox.Show("Input should be non-negative");
            lv_test2 = false;
            }
          } else {
          MessageBox.Show("Numeric input required");
          lv_test2 = false;
          }
        }

      // Extra test if formula disruption penalty must be used
      if(ChckBX0.Checked.Equals(true)) {
        // This is only a warning: lv_test2 stays true and the save goes ahead. The lv_test2 guard
        // ensures Convert.ToInt32 only sees a digit string already checked to fit in Int32.
        if(lv_test2 && Convert.ToInt32(lsv_textbox[20]) <= 0) {
          MessageBox.Show("Warning: penalty formula enabled yet no Appraisal Sum (AS) is specified.");
          }
        }
      
      // Custom fields must be unique (to assure used in .csv file)
      if(lv_test2) {                          // Number fields
        // Groups by index are: number fields 2 to 8 (7), cost fields 9 to 15 (7), duration fields
        // 16 to 18 (3), and flag 19 (1). Indexes 0, 1 and 20 are never compared. For example, AG=1
        // and CRIT=1 match at indexes 2 and 4, which shows one message and blocks the save.
        // Because of the lv_test2 guard, only the first duplicate is reported.
        lv_k = 2; lv_m = 7;
        for(lv_i=lv_k; lv_i<(lv_k+lv_m); lv_i++) {
          for(lv_j=lv_i+1; lv_j<(lv_k+lv_m); lv_j++) {
            if(lv_test2 && lsv_textboxV[lv_i] == lsv_textboxV[lv_j]) {
              MessageBox.Show("Duplicate fields are not allowed");
              lv_test2 = false;
              }
            }
          }

        // Start moves to 2+7=9; the same number may appear in two different groups, since only
        // pairs within one group are compared.
        lv_k = lv_k + lv_m; lv_m = 7;         // Cost fields
        for(lv_i=lv_k; lv_i<(lv_k+lv_m); lv_i++) {
          for(lv_j=lv_i+1; lv_j<(lv_k+lv_m); lv_j++) {
            if(lv_test2 && lsv_textboxV[lv_i] == lsv_textboxV[lv_j]) {
              MessageBox.Show("Duplicate fields are not allowed");
              lv_test2 = false;
              }
            }
          }

        lv_k = lv_k + lv_m; lv_m = 3;         // Duration fields
        for(lv_i=lv_k; lv_i<(lv_k+lv_m); lv_i++) {
          for(lv_j=lv_i+1; lv_j<(lv_k+lv_m); lv_j++) {
            if(lv_test2 && lsv_textboxV[lv_i] == lsv_textboxV[lv_j]) {
              MessageBox.Show("Duplicate fields are not allowed");
              lv_test2 = false;
              }
            }
          }

        // With one member the inner loop never runs, so this group cannot produce a duplicate.
        lv_k = lv_k + lv_m; lv_m = 1;         // Flag fields
        for(lv_i=lv_k; lv_i<(lv_k+lv_m); lv_i++) {
          for(lv_j=lv_i+1; lv_j<(lv_k+lv_m); lv_j++) {
            if(lv_test2 && lsv_textboxV[lv_i] == lsv_textboxV[lv_j]) {
              MessageBox.Show("Duplicate fields are not allowed");
              lv_test2 = false;
              }
            }
          }

        }

      // Save new values and close form
      if(lv_test2) {
        // Values are converted again from the strings, not from lsv_textboxV; digit-only input up
        // to Int32.MaxValue cannot fail here. GC is assigned before the file is written, so if
        // writing throws, GC already holds the new values and DialogResult stays unset.
        GC.mv_max_nrs = Convert.ToInt32(lsv_textbox[0]);
        GC.mv_act_percentile = Convert.ToDouble(lsv_textbox[1]);
        GC.mv_custnrfield_AG = Convert.ToInt32(lsv_textbox[2]);
        GC.mv_custnrfield_CDC = Convert.ToInt32(lsv_textbox[3]);
        GC.mv_custnrfield_CRIT = Convert.ToInt32(lsv_textbox[4]);
        GC.mv_custnrfield_AADD = Convert.ToInt32(lsv_textbox[5]);
        GC.mv_custnrfield_AIDD = Convert.ToInt32(lsv_textbox[6]);
        GC.mv_custnrfield_SDP = Convert.ToInt32(lsv_textbox[7]);
        GC.mv_custnrfield_DEP = Convert.ToInt32(lsv_textbox[8]);
        GC.mv_custcostfield_FP = Convert.ToInt32(lsv_textbox[9]);
        GC.mv_custcostfield_VP = Convert.ToInt32(lsv_textbox[10]);
        GC.mv_custcostfield_EPC = Convert.ToInt32(lsv_textbox[11]);
        GC.mv_custcostfield_ADDC = Convert.ToInt32(lsv_textbox[12]);
        GC.mv_custcostfield_IDDC = Convert.ToInt32(lsv_textbox[13]);
        GC.mv_custcostfield_ABC = Convert.ToInt32(lsv_textbox[14]);
        GC.mv_custcostfield_RC = Convert.ToInt32(lsv_textbox[15]);
        GC.mv_custdurationfield_EXTRA_BUFFER = Convert.ToInt32(lsv_textbox[16]);
        GC.mv_custdurationfield_CURRENT_BUFFER = Convert.ToInt32(lsv_textbox[17]);
        GC.mv_custdurationfield_CURRENT_INTERNAL_BUFFER = Convert.ToInt32(lsv_textbox[18]);
        GC.mv_custflagfield_RAILWAY = Convert.ToInt32(lsv_textbox[19]);
        GC.mv_appraisal_sum = Convert.ToInt32(lsv_textbox[20]);
        GC.mv_penalty_formula = ChckBX0.Checked ? 1 : 0;

        // Rewrite all system variables to file RTV.sys
        lsv_temp = GC.ms_install_dir; lsv_temp += "RTV.sys";
        // The file is deleted first, and the writer below overwrites it, so it starts from an empty file.
        if(System.IO.File.Exists(lsv_temp)) { System.IO.File.Delete(lsv_temp); }
        System.IO.StreamWriter file_temp = new System.IO.StreamWriter(lsv_temp, false);
        // Each setting is a caption line followed by its value line. Settings this form does not
        // edit (mode, CSV separator, input limits, maximum duration, parameter field count,
        // baseline flag and start buffer field) are written back from GC so the file keeps every
        // value.
        file_temp.WriteLine("RISKTOOL SYSTEM VARIABLES FILE");
        file_temp.WriteLine("RISKTOOL MODE SETTING"); 
        lsv_temp = GC.mv_mode.ToString();
        file_temp.WriteLine(lsv_temp); 
        file_temp.WriteLine("SEPARATOR USED IN CSV FILES"); 
        lsv_temp = GC.ms_sep_csv;
        file_temp.WriteLine(lsv_temp); 
        file_temp.WriteLine("MAX NUMBER OF INPUTS"); 
        lsv_temp = Convert.ToString(GC.mv_max_nri);
        file_temp.WriteLine(lsv_temp); 
        file_temp.WriteLine("MAX NUMBER OF INPUTS 2"); 
        lsv_temp = Convert.ToString(GC.mv_max_nri2); 
        file_temp.WriteLine(lsv_temp); 
        file_temp.WriteLine("MAX NUMBER OF SIMULATION RUNS"); 
        lsv_temp = Convert.ToString(GC.mv_max_nrs); 
        file_temp.WriteLine(lsv_temp); 
        file_temp.WriteLine("MAX DURATION OF AN ACTIVITY IN DAYS"); 
        lsv_temp = Convert.ToString(GC.mv_dur_max); 
        file_temp.WriteLine(lsv_temp); 
        file_temp.WriteLine("MAX NUMBER OF PARAMETER FIELDS");
        lsv_temp = Convert.ToString(GC.mv_nrPARfields);
        file_temp.WriteLine(lsv_temp); 
        file_temp.WriteLine("ACTIVITY DURATION PERCENTILE (COMMA-SENSITIVE!!!)"); 
        // The percentile was just set from a digit-only string, so it is whole and its text
        // contains no culture-dependent decimal separator.
        lsv_temp = Convert.ToString(GC.mv_act_percentile);  
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("USE PROJECT BASELINE SCHEDULE WHEN SETTING EARLY-START SCHEDULE IF POSSIBLE (0 = NO; 1 = YES)");
        // The bool is stored as 1 or 0 to match the caption's 0 = NO, 1 = YES.
        if(GC.mv_baseline == true) { lsv_temp = "1"; } else { lsv_temp = "0"; };
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM NUMBER-FIELD: ACTIVITY GROUPS (AG)");
        lsv_temp = Convert.ToString(GC.mv_custnrfield_AG);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM NUMBER-FIELD: CRITICAL DELAY CONTRIBUTION (CDC)");
        lsv_temp = Convert.ToString(GC.mv_custnrfield_CDC);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM NUMBER-FIELD: CRITICALITY (CRIT)");
        lsv_temp = Convert.ToString(GC.mv_custnrfield_CRIT);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM NUMBER-FIELD: AVERAGE ACTIVE DURATION DISRUPTION (AADD)");
        lsv_temp = Convert.ToString(GC.mv_custnrfield_AADD);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM NUMBER-FIELD: AVERAGE INACTIVE DURATION DISRUPTION (AIDD)");
        lsv_temp = Convert.ToString(GC.mv_custnrfield_AIDD);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM NUMBER-FIELD: START-TIME DISRUPTION PROBABILITY (SDP)");
        lsv_temp = Convert.ToString(GC.mv_custnrfield_SDP);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM NUMBER-FIELD: DEADLINE EXCEED PROBABILTIY (DEP)");
        lsv_temp = Convert.ToString(GC.mv_custnrfield_DEP);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM COST-FIELD: FIXED PENALTY (FP)");
        lsv_temp = Convert.ToString(GC.mv_custcostfield_FP);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM COST-FIELD: VARIABLE PENALTY (VP)");
        lsv_temp = Convert.ToString(GC.mv_custcostfield_VP);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM COST-FIELD: EXPECTED PENALTY COST (EPC)");
        lsv_temp = Convert.ToString(GC.mv_custcostfield_EPC);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM COST-FIELD: ACTIVE DURATION DISRUPTION COST (ADDC)");
        lsv_temp = Convert.ToString(GC.mv_custcostfield_ADDC);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM COST-FIELD: INACTIVE DURATION DISRUPTION COST (IDDC)");
        lsv_temp = Convert.ToString(GC.mv_custcostfield_IDDC);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM COST-FIELD: ABC COST (ABC)");
        lsv_temp = Convert.ToString(GC.mv_custcostfield_ABC);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM COST-FIELD: RESCHEDULING COSTS (RC)");
        lsv_temp = Convert.ToString(GC.mv_custcostfield_RC);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM DURATION-FIELD: EXTRA BUFFER DURATION (EXTRA_BUFFER)");
        lsv_temp = Convert.ToString(GC.mv_custdurationfield_EXTRA_BUFFER);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM DURATION-FIELD: CURRENT BUFFER DURATION (CURRENT_BUFFER)");
        lsv_temp = Convert.ToString(GC.mv_custdurationfield_CURRENT_BUFFER);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM DURATION-FIELD: INTERNAL CURRENT BUFFER DURATION (INTERNAL_CURRENT_BUFFER)");
        lsv_temp = Convert.ToString(GC.mv_custdurationfield_CURRENT_INTERNAL_BUFFER);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM FINISH-FIELD: START BUFFER DURATION (FRSB): RESERVED FOR FORMULA");
        lsv_temp = Convert.ToString(GC.mv_custfinishfield_START_BUFFER);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM FLAG-FIELD: RAILWAY FLAG (RAILWAY)");
        lsv_temp = Convert.ToString(GC.mv_custflagfield_RAILWAY);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM COST-FIELD: APPRAISAL SUM (AS)");
        lsv_temp = Convert.ToString(GC.mv_appraisal_sum);
        file_temp.WriteLine(lsv_temp);
        file_temp.WriteLine("CUSTOM FLAG-FIELD: USE OF PENALTY FORMULA (0 = NO; 1 = YES)");
        lsv_temp = Convert.ToString(GC.mv_penalty_formula);
        file_temp.WriteLine(lsv_temp);
        // Closing flushes the buffered lines to disk.
        file_temp.Close();
        file_temp.Dispose();

        // Reached only when every check passed and the file was written; this ends the modal
        // dialog with OK.
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
      }

    /// <summary>
    /// Returns false on the first character that is not a digit, punctuation mark or separator, so
    /// "1,5" and "1 000" pass. A null or empty string skips the loop and returns true. It uses the
    /// shared field lv_i as its counter.
    /// </summary>
    private bool IsNumeric(string lsv_temp) {
      if (!string.IsNullOrEmpty(lsv_temp)) {
        for (lv_i = 0; lv_i < lsv_temp.Length; lv_i++) {
          if (!char.IsDigit(lsv_temp[lv_i]) && !char.IsPunctuation(lsv_temp[lv_i]) && !char.IsSeparator(lsv_temp[lv_i])) {
            return false;
            }
          }
        }
      return true;
      }
    }
  }
