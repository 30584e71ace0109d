/*
 * Builds a three-task chain as a generated project file, runs the Delay Cost Allocation button on
 * it and checks the task fields the add-in fills. The tests differ only in the deadline given to
 * the last task, C, or in leaving it out. The expected penalty follows from how far the current
 * finish on Monday 11 January lies past that deadline.
 */
using System;
using Xunit;

namespace RiskTool.Tests
{
    public class DelayCostTests
    {
        // A (2 days) -> B (3 days, 1 in the baseline) -> C (1 day, fixed penalty 100, 50 a day).
        // The baseline schedule ends on Thursday 7 January, the current one on Monday 11 January.
        static string Chain(string deadline)
        {
            return "<Task UniqueID=\"1\" Name=\"A\" Start=\"2027-01-04T08:00:00\" Duration=\"960\" BaselineDuration=\"960\" Number1=\"1\" />"
                + "<Task UniqueID=\"2\" Name=\"B\" Start=\"2027-01-06T08:00:00\" Duration=\"1440\" BaselineDuration=\"480\" Number1=\"1\" />"
                + "<Task UniqueID=\"3\" Name=\"C\" Start=\"2027-01-11T08:00:00\" Duration=\"480\" BaselineDuration=\"480\" Number1=\"2\" Cost1=\"100\" Cost2=\"50\""
                + (deadline == null ? "" : " Deadline=\"" + deadline + "\"") + " />"
                + "<Link From=\"1\" To=\"2\" /><Link From=\"2\" To=\"3\" />";
        }

        static Session Run(string deadline)
        {
            Session session = new Session();
            // Task durations are in minutes at 480 to an eight-hour day, so A's 960 is two days.
            session.Start(session.ProjectFile(Chain(deadline), "2880"));
            session.Button("Delay Cost Allocation").Execute();
            return session;
        }

        [Fact]
        public void PenaltyOfTheLateEndTaskGoesToTheTaskThatGrew()
        {
            Session session = Run("2027-01-07T17:00:00");

            // Two working days late: 100 + 50 x 2.
            Assert.Equal(200.0, session.Task(3).Cost3);
            Assert.Equal(0.0, session.Task(1).Cost3);
            // The whole 200 is shared out through Cost6, and all of it lands on B, whose Number2
            // of 2 matches its growth from a one-day baseline to three days.
            Assert.Equal(200.0, (double)session.Task(1).Cost6 + (double)session.Task(2).Cost6 + (double)session.Task(3).Cost6);
            Assert.Equal(200.0, session.Task(2).Cost6);
            Assert.Equal(2.0, session.Task(2).Number2);
        }

        [Fact]
        public void ProjectOnTimeGetsNoPenalty()
        {
            Session session = Run("2027-01-11T17:00:00");

            // A deadline at the close of Monday 11 January equals the current finish, so no task
            // gets a penalty, a share or a Number2.
            for (int id = 1; id <= 3; id++)
            {
                Assert.Equal(0.0, session.Task(id).Cost3);
                Assert.Equal(0.0, session.Task(id).Cost6);
                Assert.Equal(0.0, session.Task(id).Number2);
            }
        }

        [Fact]
        public void LastTaskWithoutDeadlineTakesTheBaselineFinish()
        {
            Session session = Run(null);

            // The baseline finish, Thursday 7 January, is matched in the system's long date
            // format, and it gives the same 200 as the first test.
            Assert.Contains(session.Messages, m => m.StartsWith("Warning: no project deadline assigned")
                && m.Contains(new DateTime(2027, 1, 7).ToLongDateString()) && m.EndsWith("Final task penalty assigned to the deadline."));
            Assert.Equal(200.0, session.Task(3).Cost3);
            Assert.Equal(200.0, session.Task(2).Cost6);
        }
    }
}
