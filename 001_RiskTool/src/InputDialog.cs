/*
 * Two-button choice whose answer reaches the caller only through the DialogResult of ShowDialog:
 * Yes for reading a file, No for entering risks.
 */
namespace RiskTool
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Asks where the risk input comes from: Yes reads an existing input file, No enters the
    /// risks in RiskForm1.
    /// </summary>
    public class InputDialog : Form
    {
        private Label Lbl0;
        private Button Bttn0;
        private Button Bttn1;

        public InputDialog()
        {
            Lbl0 = new Label();
            Lbl0.Location = new System.Drawing.Point(10, 10);
            Lbl0.Size = new System.Drawing.Size(300, 20);
            Lbl0.Text = "Read the risks from an existing input file?";

            Bttn0 = new Button();
            Bttn0.Location = new System.Drawing.Point(10, 40);
            Bttn0.Size = new System.Drawing.Size(145, 25);
            Bttn0.Text = "Read Input File";
            // A button with a DialogResult closes the modal form with that value. Closing with the
            // title bar gives Cancel, so a caller can see three outcomes.
            Bttn0.DialogResult = DialogResult.Yes;

            Bttn1 = new Button();
            Bttn1.Location = new System.Drawing.Point(165, 40);
            Bttn1.Size = new System.Drawing.Size(145, 25);
            Bttn1.Text = "Enter Risks";
            Bttn1.DialogResult = DialogResult.No;

            this.Controls.Add(Lbl0);
            this.Controls.Add(Bttn0);
            this.Controls.Add(Bttn1);
            this.ClientSize = new System.Drawing.Size(320, 75);
            // FixedDialog stops resizing, which the fixed pixel layout above depends on.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "Risk Input";
        }
    }
}
