/*
 * Runs the add-in's two simulation buttons on a four-task project through Session and checks what
 * they write back. Simulate feeds the risk-simulation button a register and an input file.
 * SimulateLog feeds the project-simulation button a risk log. Each helper sets Session.Answer to
 * answer every dialog the add-in opens until the button's handler returns. Results are read from
 * task fields and from static arrays on RiskTool.GC through reflection. Those arrays outlive a
 * session, so SimulateLog clears ma_dur_proj before each run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RiskTool.Tests
{
    public class RiskSimulationTests
    {
        // A (2 days, group 1) -> B (3 days, group 2) -> C (1 day, group 2, deadline a day before its
        // planned finish, penalty 100 + 50 a day); D (1 day, group 1) runs beside them.
        const string Project =
            "<Task UniqueID=\"1\" Name=\"A\" Start=\"2027-01-04T08:00:00\" Duration=\"960\" Number1=\"1\" />"
            + "<Task UniqueID=\"2\" Name=\"B\" Start=\"2027-01-06T08:00:00\" Duration=\"1440\" Number1=\"2\" />"
            + "<Task UniqueID=\"3\" Name=\"C\" Start=\"2027-01-11T08:00:00\" Duration=\"480\" Number1=\"2\" Deadline=\"2027-01-08T17:00:00\" Cost1=\"100\" Cost2=\"50\" />"
            + "<Task UniqueID=\"4\" Name=\"D\" Start=\"2027-01-04T08:00:00\" Duration=\"480\" Number1=\"1\" />"
            + "<Link From=\"1\" To=\"2\" /><Link From=\"2\" To=\"3\" />";

        /// <summary>
        /// Its NUMBER column, 7, matches the Risk ID of FixedImpactRow, and the first test row also
        /// carries Risk ID 7.
        /// </summary>
        const string Register = "INDEX;NAME;DESCRIPTION;NUMBER;OWNER;COMMENT\n0;Rework;Design rework;7;Owner;none\n";

        // One fixed-impact risk on group 2: one event on average, 1 to 3 days, most plausibly 2.
        static string InputFile(string row)
        {
            // The row is appended as given, so a caller passing several rows must end each one
            // with a newline.
            return "***Number of risks:\n1\n***Number of activity groups impacted for each risk:\n1\n"
                + "ID;Risk ID;Risk Name;Activity Group;Activity Group Name;Impact Type ID;Impact Type Name;Parameter F1;Parameter F2;"
                + "Parameter D1;Parameter D2;Parameter D3;Parameter D4;Parameter D5;Parameter C1;Parameter C2;Parameter C3;Parameter C4;"
                + "Parameter C5;Parameter Q1;Parameter E1\n" + row;
        }

        /// <summary>
        /// Read against the header: group 2, impact type 1, F1 = 1, F2 = 0, D1..D3 = 1, 3, 2, and
        /// every other parameter 0, with a trailing separator after E1.
        /// </summary>
        const string FixedImpactRow = "0;7;Rework;2;Construction;1;Fixed impact;1;0;1;3;2;0;0;0;0;0;0;0;0;0;";

        /// <summary>
        /// Copying into a new dictionary lets Assert.Equal compare two sessions' fields entry by
        /// entry.
        /// </summary>
        static Dictionary<string, object> Fields(Session session, int task)
        {
            return new Dictionary<string, object>(session.Task(task).Fields);
        }

        /// <summary>Runs the risk simulation button with the input file (null: its dialog is
        /// cancelled); returns the session and the number of activity graphs shown with a
        /// non-empty distribution.</summary>
        static Session Simulate(string inputFile, out int graphs, Action<Form> riskForm = null)
        {
            Session session = new Session();
            session.Start(session.ProjectFile(Project));
            string register = Path.Combine(session.Folder, "register.csv");
            File.WriteAllText(register, Register);
            string input = Path.Combine(session.Folder, "input.csv");
            File.WriteAllText(input, inputFile ?? "");
            // The first file dialog gets the register, the second gets the input file; a null
            // second entry makes the answer cancel that dialog.
            Queue<string> files = new Queue<string>(new[] { register, inputFile == null ? null : input });
            int shown = 0;
            session.Answer = form =>
            {
                // The null is dequeued before closing, so a later file dialog finds the queue
                // empty and Peek throws; AnswerOrClose records that and closes the form.
                if (form.GetType().Name == "DialogForm" && files.Peek() == null) { files.Dequeue(); form.Close(); return true; }
                if (form.GetType().Name == "DialogForm") return Session.ChooseFile(form, files.Dequeue());
                // Pressing Bttn1 only when a riskForm callback is given is what leads the add-in
                // to RiskForm1 in the form-entry test.
                if (form is InputDialog) { Session.Field<Button>(form, riskForm == null ? "Bttn0" : "Bttn1").PerformClick(); return true; }
                if (form is RiskForm1) { riskForm(form); return true; }
                if (form is ZGraph1)
                {
                    ZedGraph.GraphPane pane = Session.Field<ZedGraph.ZedGraphControl>(form, "ZdGrphCntrl0").GraphPane;
                    // A graph counts only when its first curve has points and their Y values sum
                    // above 99, so an empty or near-zero curve is not counted.
                    if (pane.CurveList[0].Points.Count > 0 && Enumerable.Range(0, pane.CurveList[0].Points.Count).Sum(i => pane.CurveList[0].Points[i].Y) > 99) shown++;
                    Session.Field<Button>(form, "Bttn0").PerformClick();
                    return true;
                }
                return false;
            };
            // Execute returns only after the click handlers finish; meanwhile the Session timer
            // answers each modal form as it opens.
            session.Button("Risk Simulation").Execute();
            graphs = shown;
            return session;
        }

        /// <summary>
        /// The log has the input file's 21 columns plus the exact and identical flags, so each log
        /// row has 23 fields.
        /// </summary>
        const string LogHeader = "RISK ID (internal);RISK ID (unique);RISK NAME;ACTIVITY GROUP;AG NAME;IMPACT ID;IMPACT NAME;FPAR1;FPAR2;"
            + "DPAR1;DPAR2;DPAR3;DPAR4;DPAR5;CPAR1;CPAR2;CPAR3;CPAR4;CPAR5;Q1;E1;EXACT FLAG;IDENTICAL FLAG\n";

        /// <summary>Runs the project simulation button on a risk log; returns the session and the
        /// average simulated project duration in days (NaN where none ran).</summary>
        static Session SimulateLog(string log, out double duration, string project = Project)
        {
            Session session = new Session();
            session.Start(session.ProjectFile(project));
            string path = Path.Combine(session.Folder, "Output.csv");
            File.WriteAllText(path, LogHeader + log);
            session.Answer = form =>
            {
                if (form.GetType().Name == "DialogForm") return Session.ChooseFile(form, path);
                if (form is ZGraph1) { Session.Field<Button>(form, "Bttn0").PerformClick(); return true; }
                return false;
            };
            System.Reflection.PropertyInfo runs = typeof(ThisAddIn).Assembly.GetType("RiskTool.GC").GetProperty("ma_dur_proj");
            // Clearing the static array first means a run that simulates nothing leaves null, and
            // duration comes out NaN rather than the previous test's value.
            runs.SetValue(null, null);
            session.Button("Project Simulation").Execute();
            duration = ((double[])runs.GetValue(null))?.Average() ?? double.NaN;
            return session;
        }

        [Fact]
        public void RiskLogOfTheWizardDrivesTheSimulation()
        {
            double planned, risky;
            Session none = SimulateLog("", out planned);
            // One risk on group 2 with F1 = 1, F2 = 1, D1..D3 = 1, 3, 2, exact flag 1 and
            // identical flag 0.
            Session session = SimulateLog("0;101;Late permit;2;Construction;1;-1;1;1;1;3;2;0;0;0;0;0;0;0;0;0;1;0\n", out risky);

            // A, B and C run in sequence, giving 2 + 3 + 1 = 6 days; D runs beside A and adds
            // nothing.
            Assert.Equal(6.0, planned);
            Assert.True(risky > planned + 0.5);
            Assert.Equal(0.0, none.Task(2).Number4);
            Assert.Equal(0.0, none.Task(3).Number6);
            Assert.True((double)session.Task(2).Number4 > 0.5);
            Assert.True((double)session.Task(3).Number4 > 0.1);
            // A belongs to group 1, which the logged risk does not touch.
            Assert.Equal(0.0, session.Task(1).Number4);
        }

        [Fact]
        public void RiskLogRowOfAnUnknownGroupIsIgnored()
        {
            double duration;
            // The project only has groups 1 and 2, so a row for group 0 matches no task.
            Session session = SimulateLog("0;101;Late permit;0;Milestones;1;-1;1;1;1;3;2;0;0;0;0;0;0;0;0;0;1;0\n", out duration);

            Assert.Equal(6.0, duration);
            for (int id = 1; id <= 4; id++)
                Assert.Equal(0.0, session.Task(id).Number4);
        }

        [Fact]
        public void TaskLinkedOnlyByItsFinishStartsWithTheProject()
        {
            // A (2 days) -FF-> B (1 day) -SS, one elapsed day-> C (3 days): B starts on Monday
            // with the project, C on Tuesday, and C ends on Thursday, as planned.
            double duration;
            Session session = SimulateLog("", out duration,
                "<Task UniqueID=\"1\" Name=\"A\" Start=\"2027-01-04T08:00:00\" Duration=\"960\" Number1=\"1\" />"
                + "<Task UniqueID=\"2\" Name=\"B\" Start=\"2027-01-05T08:00:00\" Duration=\"480\" Number1=\"1\" />"
                + "<Task UniqueID=\"3\" Name=\"C\" Start=\"2027-01-06T08:00:00\" Duration=\"1440\" Number1=\"1\" />"
                + "<Link From=\"1\" To=\"2\" Type=\"pjFinishToFinish\" />"
                + "<Link From=\"2\" To=\"3\" Type=\"pjStartToStart\" Lag=\"1440\" LagUnit=\"pjElapsedDay\" />");

            Assert.Equal(4.0, duration);
            Assert.Equal(0.0, session.Task(3).Number6);
        }

        [Fact]
        public void NegativeActivityGroupIsReportedAndSimulatesNothing()
        {
            double duration;
            // The only task with Duration 480 and group 1 is D, so only D's group becomes -1.
            Session session = SimulateLog("", out duration, Project.Replace("Duration=\"480\" Number1=\"1\"", "Duration=\"480\" Number1=\"-1\""));

            Assert.Contains("All activities should be given an activity group number", session.Messages);
            // xUnit's Assert.Equal treats NaN as equal to NaN, and NaN here means ma_dur_proj
            // stayed null.
            Assert.Equal(double.NaN, duration);
            Assert.Equal(0.0, session.Task(1).Number3);
        }

        [Fact]
        public void SimulationThroughAnInputFileWritesTheRiskFields()
        {
            int graphs;
            Session session = Simulate(InputFile(FixedImpactRow), out graphs);

            // The test expects four graphs with a non-empty distribution.
            Assert.Equal(4, graphs);
            // A, B and C always form the critical path; D never does.
            Assert.Equal(1.0, session.Task(1).Number3);
            Assert.Equal(1.0, session.Task(3).Number3);
            Assert.Equal(0.0, session.Task(4).Number3);
            // A and D start with the project and cannot start late.
            Assert.Equal(0.0, session.Task(1).Number6);
            Assert.Equal(0.0, session.Task(4).Number6);
            // C misses its deadline in every run, by one day or more.
            Assert.Equal(1.0, session.Task(3).Number7);
            // With the penalty of 100 plus 50 a day, C being one day late costs 150, so any added
            // delay pushes Cost3 above 150.
            Assert.True((double)session.Task(3).Cost3 > 150.0);
            // Group 1 carries no risk; group 2 grows by about the expected impact.
            Assert.Equal(0.0, session.Task(1).Number4);
            Assert.Equal(0, session.Task(1).Duration1);
            Assert.True((double)session.Task(2).Number4 > 0.5);
            Assert.True((int)session.Task(2).Duration1 > 0);
            Assert.Equal(0.0, session.Task(2).Number5);

            // The same row again, its last value (E1) a decimal with no closing separator.
            int again;
            // Dropping the last two characters removes E1's "0" and its separator, and "0.5" takes
            // its place; the test expects the same fields as the first session.
            Session second = Simulate(InputFile(FixedImpactRow.Substring(0, FixedImpactRow.Length - 2) + "0.5"), out again);
            for (int id = 1; id <= 4; id++)
                Assert.Equal(Fields(session, id), Fields(second, id));
        }

        [Fact]
        public void TwoRisksOnOneGroupAreDrawnApart()
        {
            // Two alike risks on group 1, each adding one whole day per event: drawn alike, they
            // would only ever add an even number of days to A (2 days).
            string row = ";Rework;1;Design;1;Fixed impact;1;0;1;1;1;0;0;0;0;0;0;0;0;0;\n";
            int graphs;
            // The Replace calls set the risk count to 2 and give each of the two risks one
            // impacted group.
            Simulate(InputFile("0;7" + row + "1;8" + row).Replace("risks:\n1\n", "risks:\n2\n").Replace("risk:\n1\n", "risk:\n1\n1\n"), out graphs);

            double[,] active = (double[,])typeof(ThisAddIn).Assembly.GetType("RiskTool.GC").GetProperty("mm_dur_act").GetValue(null);
            // mm_dur_act is static, so it still holds the values from the run just finished.
            Assert.True(active[1, 3] > 10.0);
        }

        [Fact]
        public void RisksEnteredInTheFormReachTheInputFile()
        {
            int graphs;
            Session session = Simulate("", out graphs, form =>
            {
                // Cells 2 to 8 take the selection flag, impact type, F1 and D1..D3, the values of
                // FixedImpactRow.
                DataGridViewRow row = Session.Field<DataGridView>(form, "DtGrdVw0").Rows[1];
                row.Cells[2].Value = true;
                row.Cells[3].Value = "Fixed impact";
                row.Cells[4].Value = "1";
                row.Cells[6].Value = "1";
                row.Cells[7].Value = "3";
                row.Cells[8].Value = "2";
                Session.Field<Button>(form, "Bttn0").PerformClick();
            });
            string output = Path.Combine(session.Folder, "Output.csv");
            string[] lines = File.ReadAllLines(output);
            // The form must write exactly FixedImpactRow, trailing separator included, as the last
            // line of Output.csv.
            Assert.Equal(FixedImpactRow, lines[lines.Length - 1]);

            // Reading back the file the form wrote must give the same task fields as the run that
            // wrote it.
            Session second = Simulate(File.ReadAllText(output), out graphs);
            for (int id = 1; id <= 4; id++)
                Assert.Equal(Fields(session, id), Fields(second, id));
            Assert.True((double)second.Task(2).Number4 > 0.5);
        }

        [Fact]
        public void InputFileWithoutTheRiskCountIsReportedAndSimulatesNoRisk()
        {
            int graphs;
            // The file stops after the heading, so no risk count can be read.
            Session session = Simulate("***Number of risks:\n", out graphs);

            Assert.Contains("INPUT ERROR", session.Messages);
            Assert.Equal(0.0, session.Task(2).Number4);
            Assert.Equal(0.0, session.Task(2).Number6);
            Assert.Equal(0, session.Task(2).Duration1);
        }

        [Fact]
        public void CancelledInputFileSimulatesNothing()
        {
            int graphs;
            // The null entry cancels the input-file dialog after the register is chosen.
            Session session = Simulate(null, out graphs);

            // A is critical in every simulation run; here none runs.
            Assert.Equal(0.0, session.Task(1).Number3);
            Assert.Equal(0, graphs);
        }
    }
}
