// Stand-in for the Microsoft Project object model (Microsoft.Office.Interop.MSProject), which only
// exists where Microsoft Project is installed. It holds just the members RiskTool calls; the
// project comes from a small XML file (ProjectFile.cs). It schedules nothing itself: a task's
// finish is its start plus its duration in working time, a summary task spans its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.MSProject
{
    public enum PjCalculation { pjManual = 0, pjAutomatic = -1 }

    public enum PjTaskLinkType { pjFinishToFinish = 0, pjFinishToStart = 1, pjStartToFinish = 2, pjStartToStart = 3 }

    public enum PjFormatUnit
    {
        pjMinute = 3, pjElapsedMinute = 4, pjHour = 5, pjElapsedHour = 6, pjDay = 7, pjElapsedDay = 8,
        pjWeek = 9, pjElapsedWeek = 10, pjMonthUnit = 11, pjElapsedMonthUnit = 12,
        pjElapsedMinutes = pjElapsedMinute, pjElapsedHours = pjElapsedHour, pjElapsedDays = pjElapsedDay,
        pjElapsedWeeks = pjElapsedWeek, pjElapsedMonths = pjElapsedMonthUnit
    }

    /// <summary>The application object: the open project, calculation mode and working-time arithmetic.</summary>
    public class _MSProject
    {
        public Project ActiveProject { get; set; }
        public PjCalculation Calculation { get; set; } = PjCalculation.pjAutomatic;
        public Microsoft.Office.Core.CommandBars CommandBars { get; } = new Microsoft.Office.Core.CommandBars();

        /// <summary>Recalculation is the host's job; the stand-in keeps the dates it holds.</summary>
        public void CalculateAll() { }

        /// <summary>
        /// The Calendar argument is ignored here, and every date follows the fixed week of
        /// WorkTime; in Project the given calendar, or the project's own, decides the working time.
        /// Duration is rounded to whole minutes, so 90.5 becomes 90 and 91.5 becomes 92.
        /// </summary>
        public object DateAdd(object StartDate, object Duration, object Calendar = null)
        {
            return WorkTime.Add(Convert.ToDateTime(StartDate), Convert.ToInt64(Convert.ToDouble(Duration)));
        }

        /// <summary>
        /// As with DateAdd, the Calendar argument is ignored.
        /// </summary>
        public object DateSubtract(object FinishDate, object Duration, object Calendar = null)
        {
            return WorkTime.Add(Convert.ToDateTime(FinishDate), -Convert.ToInt64(Convert.ToDouble(Duration)));
        }

        /// <summary>
        /// Like DateAdd, this ignores the Calendar argument and counts minutes of the fixed week.
        /// </summary>
        public int DateDifference(object StartDate, object FinishDate, object Calendar = null)
        {
            return (int)WorkTime.Difference(Convert.ToDateTime(StartDate), Convert.ToDateTime(FinishDate));
        }
    }

    public class Application : _MSProject { }

    /// <summary>Working time of every calendar: Monday to Friday, 08:00-12:00 and 13:00-17:00.</summary>
    public static class WorkTime
    {
        /// <summary>
        /// One fixed week stands for every calendar, with no holidays or exceptions, and nothing in
        /// WorkTime reads a calendar. Project instead takes working time from each calendar.
        /// </summary>
        static readonly int[,] Shifts = { { 8 * 60, 12 * 60 }, { 13 * 60, 17 * 60 } };

        static bool WorkDay(DateTime d) { return d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday; }

        /// <summary>Working minutes from a to b, negative when b lies before a.</summary>
        public static long Difference(DateTime a, DateTime b)
        {
            if (b < a) return -Difference(b, a);
            long total = 0;
            for (DateTime day = a.Date; day <= b.Date; day = day.AddDays(1))
            {
                if (!WorkDay(day)) continue;
                for (int s = 0; s < 2; s++)
                {
                    DateTime from = day.AddMinutes(Shifts[s, 0]), to = day.AddMinutes(Shifts[s, 1]);
                    if (from < a) from = a;
                    if (to > b) to = b;
                    if (to > from) total += (long)(to - from).TotalMinutes;
                }
            }
            return total;
        }

        /// <summary>Moves a date by working minutes (backwards when negative); the result stays at the
        /// end of the working time it reaches, as a finish date does.</summary>
        public static DateTime Add(DateTime start, long minutes)
        {
            DateTime t = start;
            if (minutes >= 0)
            {
                while (true)
                {
                    for (int s = 0; s < 2 && WorkDay(t.Date); s++)
                    {
                        DateTime from = t.Date.AddMinutes(Shifts[s, 0]), to = t.Date.AddMinutes(Shifts[s, 1]);
                        if (t > to) continue;
                        if (t < from) t = from;
                        long room = (long)(to - t).TotalMinutes;
                        if (minutes <= room) return t.AddMinutes(minutes);
                        minutes -= room;
                        t = to;
                    }
                    t = t.Date.AddDays(1);
                }
            }
            minutes = -minutes;
            while (true)
            {
                for (int s = 1; s >= 0 && WorkDay(t.Date); s--)
                {
                    DateTime from = t.Date.AddMinutes(Shifts[s, 0]), to = t.Date.AddMinutes(Shifts[s, 1]);
                    if (t < from) continue;
                    if (t > to) t = to;
                    long room = (long)(t - from).TotalMinutes;
                    if (minutes <= room) return t.AddMinutes(-minutes);
                    minutes -= room;
                    t = from;
                }
                t = t.Date.AddMinutes(-1);
            }
        }
    }

    /// <summary>The project document.</summary>
    public class _IProjectDoc
    {
        public Tasks Tasks { get; } = new Tasks();
        public Resources Resources { get; } = new Resources();
        public Calendar Calendar { get; set; }
        public Calendars BaseCalendars { get; } = new Calendars();
        public object HoursPerDay { get; set; } = 8.0;
        public object Start { get; set; }
        public object Finish { get { return Tasks.Count == 0 ? Start : Tasks.Max(t => Convert.ToDateTime(t.Finish)); } }
        public object BaselineDuration { get; set; } = 0;
        /// <summary>The level-0 summary task: every top-level task's OutlineParent.</summary>
        public Task ProjectSummaryTask { get; } = new Task { OutlineLevel = 0, Summary = true, Name = "Project" };
    }

    public class Project : _IProjectDoc { }

    public class Calendar
    {
        public string Guid { get; set; }
    }

    public class Calendars : List<Calendar> { }

    /// <summary>
    /// A List, so it is indexed from 0, while Project's Tasks collection is indexed from 1; the
    /// same holds for the other collections below.
    /// </summary>
    public class Tasks : List<Task> { }

    public class Resources : List<Resource> { }

    public class TaskDependencies : List<TaskDependency> { }

    public class SplitParts : List<SplitPart> { }

    public class Assignments : List<Assignment> { }

    public class TaskDependency
    {
        public Task From { get; set; }
        public Task To { get; set; }
        public PjTaskLinkType Type { get; set; } = PjTaskLinkType.pjFinishToStart;
        public object Lag { get; set; } = 0;
        public PjFormatUnit LagType { get; set; } = PjFormatUnit.pjDay;
    }

    public class Resource
    {
        public int UniqueID { get; set; }
        public string Name { get; set; }
        public object MaxUnits { get; set; } = 1.0;
        public Assignments Assignments { get; } = new Assignments();
    }

    public class Assignment
    {
        public int TaskUniqueID { get; set; }
        public string TaskName { get; set; }
        public object Units { get; set; } = 1.0;
    }

    /// <summary>One stretch of work of a task; a task that is not split has one.</summary>
    public class SplitPart
    {
        internal Task Owner;
        object start, finish;

        public object Start
        {
            get { return start; }
            set
            {
                // The part keeps its work and moves; touching parts join, the task's finish follows.
                long work = WorkTime.Difference(Convert.ToDateTime(start), Convert.ToDateTime(finish));
                start = Convert.ToDateTime(value);
                finish = WorkTime.Add(Convert.ToDateTime(value), work);
                Owner.JoinParts();
            }
        }

        public object Finish { get { return finish; } }

        internal SplitPart(Task owner, DateTime s, DateTime f) { Owner = owner; start = s; finish = f; }
    }

    public class Task
    {
        public int UniqueID { get; set; }
        public string Name { get; set; }
        public short OutlineLevel { get; set; } = 1;
        public Task OutlineParent { get; set; }
        public object Summary { get; set; } = false;
        /// <summary>
        /// Start, Finish and Duration are plain values here: setting one leaves the others as they
        /// are. Project reschedules the task, moving its finish when the start or duration changes.
        /// </summary>
        public object Start { get; set; }
        public object Finish { get; set; }
        /// <summary>Working minutes.</summary>
        public object Duration { get; set; } = 0;
        public object BaselineDuration { get; set; } = 0;
        /// <summary>A DateTime, or "NA" when the task has none.</summary>
        public object Deadline { get; set; } = "NA";
        public object ConstraintType { get; set; } = (short)0;
        public object ConstraintDate { get; set; } = "NA";
        public string CalendarGuid { get; set; }
        public TaskDependencies TaskDependencies { get; } = new TaskDependencies();

        /// <summary>Custom fields Number1-20, Cost1-10, Duration1-10 (minutes) and Flag1-20, by name.</summary>
        public Dictionary<string, object> Fields { get; } = new Dictionary<string, object>();

        object Field(string name, object empty) { object v; return Fields.TryGetValue(name, out v) ? v : empty; }

        public object Number1 { get { return Field("Number1", 0.0); } set { Fields["Number1"] = Convert.ToDouble(value); } }
        public object Number2 { get { return Field("Number2", 0.0); } set { Fields["Number2"] = Convert.ToDouble(value); } }
        public object Number3 { get { return Field("Number3", 0.0); } set { Fields["Number3"] = Convert.ToDouble(value); } }
        public object Number4 { get { return Field("Number4", 0.0); } set { Fields["Number4"] = Convert.ToDouble(value); } }
        public object Number5 { get { return Field("Number5", 0.0); } set { Fields["Number5"] = Convert.ToDouble(value); } }
        public object Number6 { get { return Field("Number6", 0.0); } set { Fields["Number6"] = Convert.ToDouble(value); } }
        public object Number7 { get { return Field("Number7", 0.0); } set { Fields["Number7"] = Convert.ToDouble(value); } }
        public object Number8 { get { return Field("Number8", 0.0); } set { Fields["Number8"] = Convert.ToDouble(value); } }
        public object Number9 { get { return Field("Number9", 0.0); } set { Fields["Number9"] = Convert.ToDouble(value); } }
        public object Number10 { get { return Field("Number10", 0.0); } set { Fields["Number10"] = Convert.ToDouble(value); } }
        public object Number11 { get { return Field("Number11", 0.0); } set { Fields["Number11"] = Convert.ToDouble(value); } }
        public object Number12 { get { return Field("Number12", 0.0); } set { Fields["Number12"] = Convert.ToDouble(value); } }
        public object Number13 { get { return Field("Number13", 0.0); } set { Fields["Number13"] = Convert.ToDouble(value); } }
        public object Number14 { get { return Field("Number14", 0.0); } set { Fields["Number14"] = Convert.ToDouble(value); } }
        public object Number15 { get { return Field("Number15", 0.0); } set { Fields["Number15"] = Convert.ToDouble(value); } }
        public object Number16 { get { return Field("Number16", 0.0); } set { Fields["Number16"] = Convert.ToDouble(value); } }
        public object Number17 { get { return Field("Number17", 0.0); } set { Fields["Number17"] = Convert.ToDouble(value); } }
        public object Number18 { get { return Field("Number18", 0.0); } set { Fields["Number18"] = Convert.ToDouble(value); } }
        public object Number19 { get { return Field("Number19", 0.0); } set { Fields["Number19"] = Convert.ToDouble(value); } }
        public object Number20 { get { return Field("Number20", 0.0); } set { Fields["Number20"] = Convert.ToDouble(value); } }
        public object Cost1 { get { return Field("Cost1", 0.0); } set { Fields["Cost1"] = Convert.ToDouble(value); } }
        public object Cost2 { get { return Field("Cost2", 0.0); } set { Fields["Cost2"] = Convert.ToDouble(value); } }
        public object Cost3 { get { return Field("Cost3", 0.0); } set { Fields["Cost3"] = Convert.ToDouble(value); } }
        public object Cost4 { get { return Field("Cost4", 0.0); } set { Fields["Cost4"] = Convert.ToDouble(value); } }
        public object Cost5 { get { return Field("Cost5", 0.0); } set { Fields["Cost5"] = Convert.ToDouble(value); } }
        public object Cost6 { get { return Field("Cost6", 0.0); } set { Fields["Cost6"] = Convert.ToDouble(value); } }
        public object Cost7 { get { return Field("Cost7", 0.0); } set { Fields["Cost7"] = Convert.ToDouble(value); } }
        public object Cost8 { get { return Field("Cost8", 0.0); } set { Fields["Cost8"] = Convert.ToDouble(value); } }
        public object Cost9 { get { return Field("Cost9", 0.0); } set { Fields["Cost9"] = Convert.ToDouble(value); } }
        public object Cost10 { get { return Field("Cost10", 0.0); } set { Fields["Cost10"] = Convert.ToDouble(value); } }
        public object Duration1 { get { return Field("Duration1", 0); } set { Fields["Duration1"] = Convert.ToInt32(value); } }
        public object Duration2 { get { return Field("Duration2", 0); } set { Fields["Duration2"] = Convert.ToInt32(value); } }
        public object Duration3 { get { return Field("Duration3", 0); } set { Fields["Duration3"] = Convert.ToInt32(value); } }
        public object Duration4 { get { return Field("Duration4", 0); } set { Fields["Duration4"] = Convert.ToInt32(value); } }
        public object Duration5 { get { return Field("Duration5", 0); } set { Fields["Duration5"] = Convert.ToInt32(value); } }
        public object Duration6 { get { return Field("Duration6", 0); } set { Fields["Duration6"] = Convert.ToInt32(value); } }
        public object Duration7 { get { return Field("Duration7", 0); } set { Fields["Duration7"] = Convert.ToInt32(value); } }
        public object Duration8 { get { return Field("Duration8", 0); } set { Fields["Duration8"] = Convert.ToInt32(value); } }
        public object Duration9 { get { return Field("Duration9", 0); } set { Fields["Duration9"] = Convert.ToInt32(value); } }
        public object Duration10 { get { return Field("Duration10", 0); } set { Fields["Duration10"] = Convert.ToInt32(value); } }
        public object Flag1 { get { return Field("Flag1", false); } set { Fields["Flag1"] = Convert.ToBoolean(value); } }
        public object Flag2 { get { return Field("Flag2", false); } set { Fields["Flag2"] = Convert.ToBoolean(value); } }
        public object Flag3 { get { return Field("Flag3", false); } set { Fields["Flag3"] = Convert.ToBoolean(value); } }
        public object Flag4 { get { return Field("Flag4", false); } set { Fields["Flag4"] = Convert.ToBoolean(value); } }
        public object Flag5 { get { return Field("Flag5", false); } set { Fields["Flag5"] = Convert.ToBoolean(value); } }
        public object Flag6 { get { return Field("Flag6", false); } set { Fields["Flag6"] = Convert.ToBoolean(value); } }
        public object Flag7 { get { return Field("Flag7", false); } set { Fields["Flag7"] = Convert.ToBoolean(value); } }
        public object Flag8 { get { return Field("Flag8", false); } set { Fields["Flag8"] = Convert.ToBoolean(value); } }
        public object Flag9 { get { return Field("Flag9", false); } set { Fields["Flag9"] = Convert.ToBoolean(value); } }
        public object Flag10 { get { return Field("Flag10", false); } set { Fields["Flag10"] = Convert.ToBoolean(value); } }
        public object Flag11 { get { return Field("Flag11", false); } set { Fields["Flag11"] = Convert.ToBoolean(value); } }
        public object Flag12 { get { return Field("Flag12", false); } set { Fields["Flag12"] = Convert.ToBoolean(value); } }
        public object Flag13 { get { return Field("Flag13", false); } set { Fields["Flag13"] = Convert.ToBoolean(value); } }
        public object Flag14 { get { return Field("Flag14", false); } set { Fields["Flag14"] = Convert.ToBoolean(value); } }
        public object Flag15 { get { return Field("Flag15", false); } set { Fields["Flag15"] = Convert.ToBoolean(value); } }
        public object Flag16 { get { return Field("Flag16", false); } set { Fields["Flag16"] = Convert.ToBoolean(value); } }
        public object Flag17 { get { return Field("Flag17", false); } set { Fields["Flag17"] = Convert.ToBoolean(value); } }
        public object Flag18 { get { return Field("Flag18", false); } set { Fields["Flag18"] = Convert.ToBoolean(value); } }
        public object Flag19 { get { return Field("Flag19", false); } set { Fields["Flag19"] = Convert.ToBoolean(value); } }
        public object Flag20 { get { return Field("Flag20", false); } set { Fields["Flag20"] = Convert.ToBoolean(value); } }

        readonly SplitParts parts = new SplitParts();

        /// <summary>The stretches of work; one spanning Start to Finish when the task is not split.</summary>
        public SplitParts SplitParts
        {
            get
            {
                SplitParts copy = new SplitParts();
                copy.AddRange(Parts());
                return copy;
            }
        }

        SplitParts Parts()
        {
            // The single part is made from Start and Finish the first time it is asked for and
            // then kept, so later changes to those dates do not reach it. In Project, the one part
            // of an unsplit task follows the task's dates.
            if (parts.Count == 0) parts.Add(new SplitPart(this, Convert.ToDateTime(Start), Convert.ToDateTime(Finish)));
            return parts;
        }

        /// <summary>Interrupts the work at StartSplitOn and resumes it at EndSplitOn; the finish moves
        /// by the working time in between.</summary>
        public void Split(object StartSplitOn, object EndSplitOn)
        {
            DateTime a = Convert.ToDateTime(StartSplitOn), b = Convert.ToDateTime(EndSplitOn);
            long gap = WorkTime.Difference(a, b);
            SplitParts all = Parts();
            for (int i = 0; i < all.Count; i++)
            {
                DateTime s = Convert.ToDateTime(all[i].Start), f = Convert.ToDateTime(all[i].Finish);
                if (s < a && a < f)
                {
                    all[i] = new SplitPart(this, s, a);
                    all.Insert(i + 1, new SplitPart(this, b, WorkTime.Add(b, WorkTime.Difference(a, f))));
                    for (int j = i + 2; j < all.Count; j++)
                    {
                        DateTime js = WorkTime.Add(Convert.ToDateTime(all[j].Start), gap);
                        all[j] = new SplitPart(this, js, WorkTime.Add(js, WorkTime.Difference(Convert.ToDateTime(all[j].Start), Convert.ToDateTime(all[j].Finish))));
                    }
                    break;
                }
            }
            JoinParts();
        }

        internal void JoinParts()
        {
            parts.Sort((x, y) => Convert.ToDateTime(x.Start).CompareTo(Convert.ToDateTime(y.Start)));
            for (int i = parts.Count - 1; i > 0; i--)
            {
                if (WorkTime.Difference(Convert.ToDateTime(parts[i - 1].Finish), Convert.ToDateTime(parts[i].Start)) <= 0)
                {
                    DateTime s = Convert.ToDateTime(parts[i - 1].Start);
                    long work = WorkTime.Difference(s, Convert.ToDateTime(parts[i - 1].Finish)) + WorkTime.Difference(Convert.ToDateTime(parts[i].Start), Convert.ToDateTime(parts[i].Finish));
                    parts[i - 1] = new SplitPart(this, s, WorkTime.Add(s, work));
                    parts.RemoveAt(i);
                }
            }
            Start = parts[0].Start;
            Finish = parts[parts.Count - 1].Finish;
        }
    }
}
