/*
 * Runs the buffer buttons of a fresh Session end to end. Each test starts its own session, clicks
 * a toolbar button by its caption through Execute, then checks finish dates, split parts and the
 * Duration1, Duration2 and Duration3 fields (in minutes) of tasks 2, 4 and 5. The fold test first
 * writes a risk list into the session folder and answers the file form with it.
 */
using System;
using System.IO;
using Xunit;

namespace RiskTool.Tests
{
    public class BufferTests
    {
        /// <summary>
        /// Task finishes are objects; converting them lets the tests compare against exact DateTime
        /// values.
        /// </summary>
        static DateTime Finish(Session session, int task) { return Convert.ToDateTime(session.Task(task).Finish); }

        [Fact]
        public void AddBuffersSplitsTheTaskAndFoldsTheFields()
        {
            Session session = new Session();
            session.Start();
            session.Button("Add Buffers").Execute();

            // Requirements: 480 minutes of extra buffer move its finish by one working day.
            Assert.Equal(new DateTime(2027, 1, 6, 17, 0, 0), Finish(session, 2));
            // Two parts show that the buffer was added as a split rather than by lengthening the
            // task.
            Assert.Equal(2, session.Task(2).SplitParts.Count);
            Assert.Equal(480, session.Task(2).Duration2);
            Assert.Equal(0, session.Task(2).Duration1);
            Assert.Equal(480, session.Task(2).Duration3);
            // Structure: 960 minutes, two working days.
            Assert.Equal(new DateTime(2027, 1, 22, 17, 0, 0), Finish(session, 5));
            Assert.Equal(new DateTime(2027, 1, 15, 17, 0, 0), Finish(session, 4));
        }

        [Fact]
        public void AddBuffersRescalesTheBufferOfATaskOnABaseCalendar()
        {
            Session session = new Session();
            session.Start();
            session.Task(2).CalendarGuid = session.Host.ProjectApplication.ActiveProject.BaseCalendars[0].Guid;
            session.Button("Add Buffers").Execute();

            // 480 * 60 * 8 / 1440 = 160 minutes of gap after 16:59 on 5 January.
            Assert.Equal(new DateTime(2027, 1, 6, 10, 40, 0), Finish(session, 2));
            Assert.Equal(480, session.Task(2).Duration2);
        }

        [Fact]
        public void RemoveBuffersClosesTheSplitAndKeepsTheExtraBuffer()
        {
            Session session = new Session();
            session.Start();
            session.Button("Add Buffers").Execute();
            // Setting Duration1 after adding buffers checks that Remove Buffers keeps this value
            // while it clears Duration2 and closes the split.
            session.Task(2).Duration1 = 240;
            session.Button("Remove Buffers").Execute();

            Assert.Equal(new DateTime(2027, 1, 5, 17, 0, 0), Finish(session, 2));
            Assert.Single(session.Task(2).SplitParts);
            Assert.Equal(0, session.Task(2).Duration2);
            Assert.Equal(240, session.Task(2).Duration1);
            Assert.Equal(new DateTime(2027, 1, 20, 17, 0, 0), Finish(session, 5));
        }

        [Fact]
        public void FoldBuffersAddsMinutesToMinutes()
        {
            Session session = new Session();
            session.Start();
            string risks = Path.Combine(session.Folder, "risks.csv");
            File.WriteAllText(risks, "INDEX;NAME;DESCRIPTION;NUMBER;OWNER;COMMENT\n1;Late permit;Permit comes late;1;Owner;none\n");
            session.Task(2).Duration2 = 480;
            session.Task(2).Duration1 = 720;
            // Answer handles the form the button opens by choosing the risks file written above.
            session.Answer = form => Session.ChooseFile(form, risks);
            session.Button("Fold Buffers").Execute();

            // The 480 minutes already in Duration2 plus the 720 in Duration1 give 1200, and the
            // fold empties Duration1.
            Assert.Equal(1200, session.Task(2).Duration2);
            Assert.Equal(0, session.Task(2).Duration1);
            Assert.Equal(960, session.Task(5).Duration2);
        }
    }
}
