/*
 * Drives the Risk Assessment wizard with a two-risk register, written as a semicolon-separated CSV
 * into the session folder, and fills the wizard's step controls by name. Each answer first gives
 * the file dialog a path, then acts on the wizard form. The asserts read Output.csv, the risk log:
 * its rows carry the register NUMBER, the risk name, the chosen activity group and impact, and the
 * typed values. Other tests save and reload the wizard's progress through RiskToolSave.dat or
 * RiskToolAutoSave.dat.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RiskTool.Tests
{
    public class RiskAssessmentTests
    {
        /// <summary>
        /// The NUMBER column gives the first risk 101, which the log shows in its second field.
        /// </summary>
        const string Register = "INDEX;NAME;DESCRIPTION;NUMBER;OWNER;COMMENT\n1;Late permit;Permit comes late;101;Owner;check early\n2;Storm;Heavy weather;102;Owner;none\n";

        static void Click(Form form, string button) { Session.Field<Button>(form, button).PerformClick(); }

        static void Text(Form form, string box, string text) { Session.Field<TextBox>(form, box).Text = text; }

        /// <summary>Steps S0 to S3 of one risk: Construction, fixed impact, 40 % chance on all its
        /// activities (or on the exact percentage, typed after an approximate one), best/worst/most
        /// plausible as given.</summary>
        static void FixedImpactOnConstruction(Form wizard, string best, string worst, string likely, string exactPercentage = null)
        {
            // Index 1, the second entry, is what puts activity group 2, Construction, into the
            // expected log rows.
            Session.Field<ListBox>(wizard, "LstBx0G0S0").SetSelected(1, true);
            Click(wizard, "Btn0G0S0");
            FixedImpact(wizard, best, worst, likely, exactPercentage);
        }

        /// <summary>Steps S1 to S3: a fixed impact on the first group S1 lists.</summary>
        static void FixedImpact(Form wizard, string best, string worst, string likely, string exactPercentage = null)
        {
            Session.Field<ListBox>(wizard, "LstBx0G0S1").SetSelected(0, true);
            // Impact index 1 appears in the log as IMPACT ID 1.
            Session.Field<ComboBox>(wizard, "CmbBx0G0S1").SelectedIndex = 1;
            Click(wizard, "Btn0G0S1");
            Text(wizard, "TxtBx0G0S2", "40");
            // Without an exact percentage, the log keeps 1 in the field that the exact-percentage
            // test sees as 0.05.
            if (exactPercentage == null)
                Session.Field<RadioButton>(wizard, "RdBttn1G0S2").Checked = true;
            else
            {
                Text(wizard, "TxtBx2G0S2", "7");
                Text(wizard, "TxtBx1G0S2", exactPercentage);
            }
            Click(wizard, "Btn0G0S2");
            Text(wizard, "TxtBx0G0S3", best);
            Text(wizard, "TxtBx1G0S3", worst);
            Text(wizard, "TxtBx2G0S3", likely);
            Click(wizard, "Btn0G0S3");
        }

        static Session Assess(Func<Form, bool> wizard)
        {
            Session session = new Session();
            session.Start();
            string register = Path.Combine(session.Folder, "register.csv");
            File.WriteAllText(register, Register);
            // ChooseFile returns false for a form without an owner field, so the wizard falls
            // through to the test's own answer.
            session.Answer = form => Session.ChooseFile(form, register) || wizard(form);
            session.Button("Risk Assessment").Execute();
            return session;
        }

        [Fact]
        public void WizardWritesTheRiskLog()
        {
            string shown = null;
            Session session = Assess(wizard =>
            {
                shown = Session.Field<RichTextBox>(wizard, "RchTxtBx0G0S0").Text;
                FixedImpactOnConstruction(wizard, "1", "5", "2");
                Click(wizard, "Btn1G0S0");
                return true;
            });

            Assert.Equal("Risk Name: Late permit", shown);
            string[] log = File.ReadAllLines(Path.Combine(session.Folder, "Output.csv"));
            // The header plus one row, since only the first risk was assessed before Btn1G0S0.
            Assert.Equal(2, log.Length);
            Assert.StartsWith("RISK ID (internal);RISK ID (unique);RISK NAME;ACTIVITY GROUP;AG NAME;IMPACT ID;", log[0]);
            // Traced: internal id 0, NUMBER 101, group 2 Construction, impact 1, 0.4 from the
            // typed 40, then best 1, worst 5 and most plausible 2.
            Assert.Equal("0;101;Late permit;2;Construction;1;-1;0.4;1;1;5;2;0;0;0;0;0;0;0;0;0;1;0", log[1]);
        }

        [Fact]
        public void RiskEndingInAWeatherPassKeepsItsEarlierPass()
        {
            Session session = Assess(wizard =>
            {
                // Design and Construction: a fixed impact on Design, then weather delay on Construction.
                Session.Field<ListBox>(wizard, "LstBx0G0S0").SetSelected(0, true);
                Session.Field<ListBox>(wizard, "LstBx0G0S0").SetSelected(1, true);
                Click(wizard, "Btn0G0S0");
                FixedImpact(wizard, "1", "5", "2");
                Session.Field<ListBox>(wizard, "LstBx0G0S1").SetSelected(0, true);
                Session.Field<ComboBox>(wizard, "CmbBx0G0S1").SelectedIndex = 4;
                Click(wizard, "Btn0G0S1");
                Click(wizard, "Btn0G1S2");
                Click(wizard, "Btn1G0S0");
                return true;
            });

            // Only the Design row is logged, because the later weather pass on Construction
            // neither adds a row nor replaces it.
            Assert.Equal(new[] { "0;101;Late permit;1;Design;1;-1;0.4;1;1;5;2;0;0;0;0;0;0;0;0;0;1;0" },
                File.ReadAllLines(Path.Combine(session.Folder, "Output.csv")).Skip(1));
        }

        [Fact]
        public void TypedExactPercentageIsTheShareHit()
        {
            Session session = Assess(wizard =>
            {
                FixedImpactOnConstruction(wizard, "1", "5", "2", "5");
                Click(wizard, "Btn1G0S0");
                return true;
            });

            // The typed exact 5 turns the field after 0.4 from 1 into 0.05.
            Assert.Equal("0;101;Late permit;2;Construction;1;-1;0.4;0.05;1;5;2;0;0;0;0;0;0;0;0;0;1;0",
                File.ReadAllLines(Path.Combine(session.Folder, "Output.csv"))[1]);
        }

        [Fact]
        public void MostPlausibleOutsideBestAndWorstIsRefused()
        {
            bool stillInS3 = false;
            Session session = Assess(wizard =>
            {
                // Most plausible 7 lies above the worst case of 5.
                FixedImpactOnConstruction(wizard, "1", "5", "7");
                // An enabled S3 group box after the click shows that the wizard stayed on that
                // step.
                stillInS3 = Session.Field<GroupBox>(wizard, "GrpBx0G0S3").Enabled;
                wizard.Close();
                return true;
            });

            Assert.Contains("Error in Triangular Distribution Input", session.Messages);
            Assert.True(stillInS3);
            Assert.False(File.Exists(Path.Combine(session.Folder, "Output.csv")));
        }

        [Fact]
        public void LoadRestoresWhatSaveKept()
        {
            Session session = Assess(wizard =>
            {
                FixedImpactOnConstruction(wizard, "1", "5", "2");
                // Btn2G0S0 saves after the first risk is done, and the wizard is closed without
                // writing a log.
                Click(wizard, "Btn2G0S0");
                wizard.Close();
                return true;
            });
            string saved = Path.Combine(session.Folder, "RiskToolSave.dat");
            Assert.True(File.Exists(saved));

            string shown = null;
            Queue<string> files = new Queue<string>(new[] { Path.Combine(session.Folder, "register.csv"), saved });
            // Dialog forms take paths from the queue in turn, the register first and then the
            // save; the wizard itself goes to Reload.
            session.Answer = form => (form.GetType().Name == "DialogForm" && Session.ChooseFile(form, files.Dequeue())) || Reload(form, ref shown);
            session.Button("Risk Assessment").Execute();

            // After loading, the wizard shows the second risk, and the first risk's row still
            // reaches the log.
            Assert.Equal("Risk Name: Storm", shown);
            Assert.Equal("0;101;Late permit;2;Construction;1;-1;0.4;1;1;5;2;0;0;0;0;0;0;0;0;0;1;0",
                File.ReadAllLines(Path.Combine(session.Folder, "Output.csv"))[1]);
        }

        [Fact]
        public void LoadOfAnotherRegistersSaveLeavesTheFinishedRisks()
        {
            // The save is made before any risk is done, the second time with a third risk in the
            // register.
            Session session = Assess(wizard => { Click(wizard, "Btn2G0S0"); wizard.Close(); return true; });
            string register = Path.Combine(session.Folder, "register.csv");
            File.AppendAllText(register, "3;Strike;Crew strike;103;Owner;none\n");
            // This run still uses the first answer, so the save is written again, this time from
            // the three-risk register.
            session.Button("Risk Assessment").Execute();
            // Restoring the two-risk register makes the save refer to a different register from
            // the one loaded next.
            File.WriteAllText(register, Register);

            Queue<string> files = new Queue<string>(new[] { register, Path.Combine(session.Folder, "RiskToolSave.dat") });
            session.Answer = form =>
            {
                if (form.GetType().Name == "DialogForm") return Session.ChooseFile(form, files.Dequeue());
                FixedImpactOnConstruction(form, "1", "5", "2");
                // The load fails with "Error in Safe File.", yet the risk finished before it is
                // still written by Btn1G0S0.
                Click(form, "Btn3G0S0");
                Click(form, "Btn1G0S0");
                return true;
            };
            session.Button("Risk Assessment").Execute();

            Assert.Contains("Error in Safe File.", session.Messages);
            Assert.Equal(new[] { "0;101;Late permit;2;Construction;1;-1;0.4;1;1;5;2;0;0;0;0;0;0;0;0;0;1;0" },
                File.ReadAllLines(Path.Combine(session.Folder, "Output.csv")).Skip(1));
        }

        [Fact]
        public void LoadOfTheAutosaveAfterTheLastRiskWritesTheLog()
        {
            Session session = Assess(wizard =>
            {
                FixedImpactOnConstruction(wizard, "1", "5", "2");
                FixedImpactOnConstruction(wizard, "2", "6", "3");
                return true;
            });
            string log = Path.Combine(session.Folder, "Output.csv");
            string[] written = File.ReadAllLines(log);
            // The log is deleted so that loading the autosave has to write it again.
            File.Delete(log);

            Queue<string> files = new Queue<string>(new[] { Path.Combine(session.Folder, "register.csv"), Path.Combine(session.Folder, "RiskToolAutoSave.dat") });
            session.Answer = form => (form.GetType().Name == "DialogForm" && Session.ChooseFile(form, files.Dequeue())) || Load(form);
            session.Button("Risk Assessment").Execute();

            Assert.Equal(3, written.Length);
            Assert.Equal(written, File.ReadAllLines(log));
        }

        static bool Load(Form wizard)
        {
            // Loading is the only action here, so with both risks done in the autosave the log is
            // written without Btn1G0S0.
            Click(wizard, "Btn3G0S0");
            return true;
        }

        static bool Reload(Form wizard, ref string shown)
        {
            Click(wizard, "Btn3G0S0");
            shown = Session.Field<RichTextBox>(wizard, "RchTxtBx0G0S0").Text;
            Click(wizard, "Btn1G0S0");
            return true;
        }
    }
}
