// Part of the Microsoft Project stand-in: reads the stand-in's own project file (an XML format
// described in the README) into an Application with its ActiveProject.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.MSProject
{
    public static class ProjectFile
    {
        /// <summary>
        /// Takes the place of opening a file in Project. Only this XML format is read, and each
        /// task's finish is fixed once from its start plus its duration. The Link elements read
        /// after that move no date, whereas Project schedules successors along their links.
        /// </summary>
        public static Application Open(string path)
        {
            XElement root = XDocument.Load(path).Root;
            Project project = new Project();
            project.Start = Date(root, "Start");
            project.HoursPerDay = Convert.ToDouble((string)root.Attribute("HoursPerDay") ?? "8", CultureInfo.InvariantCulture);
            project.BaselineDuration = Convert.ToDouble((string)root.Attribute("BaselineDuration") ?? "0", CultureInfo.InvariantCulture);
            foreach (XElement c in root.Elements("Calendar"))
                project.BaseCalendars.Add(new Calendar { Guid = (string)c.Attribute("Guid") });
            project.Calendar = project.BaseCalendars.Count > 0 ? project.BaseCalendars[0] : new Calendar { Guid = "" };

            Dictionary<int, Task> byId = new Dictionary<int, Task>();
            List<Task> parents = new List<Task> { project.ProjectSummaryTask };
            foreach (XElement t in root.Elements("Task"))
            {
                Task task = new Task { UniqueID = (int)t.Attribute("UniqueID"), Name = (string)t.Attribute("Name") };
                task.OutlineLevel = (short)((int?)t.Attribute("OutlineLevel") ?? 1);
                task.Start = Date(t, "Start") ?? project.Start;
                task.Duration = (int?)t.Attribute("Duration") ?? 0;
                task.BaselineDuration = (int?)t.Attribute("BaselineDuration") ?? 0;
                task.CalendarGuid = (string)t.Attribute("CalendarGuid") ?? "";
                if (t.Attribute("Deadline") != null) task.Deadline = Date(t, "Deadline");
                task.ConstraintType = (short)((int?)t.Attribute("ConstraintType") ?? 0);
                if (t.Attribute("ConstraintDate") != null) task.ConstraintDate = Date(t, "ConstraintDate");
                foreach (XAttribute a in t.Attributes())
                {
                    string n = a.Name.LocalName;
                    if (n.StartsWith("Number") || n.StartsWith("Cost")) task.Fields[n] = Convert.ToDouble(a.Value, CultureInfo.InvariantCulture);
                    else if (n.StartsWith("Duration") && n != "Duration") task.Fields[n] = Convert.ToInt32(a.Value);
                    else if (n.StartsWith("Flag")) task.Fields[n] = Convert.ToBoolean(a.Value);
                }
                task.Finish = WorkTime.Add(Convert.ToDateTime(task.Start), Convert.ToInt64(task.Duration));
                while (parents.Count > task.OutlineLevel) parents.RemoveAt(parents.Count - 1);
                task.OutlineParent = parents[parents.Count - 1];
                parents.Add(task);
                project.Tasks.Add(task);
                byId[task.UniqueID] = task;
            }
            // A summary task spans its children, deepest first.
            for (int i = project.Tasks.Count - 1; i >= 0; i--)
            {
                Task s = project.Tasks[i];
                List<Task> children = project.Tasks.FindAll(c => c.OutlineParent == s);
                if (children.Count == 0) continue;
                s.Summary = true;
                DateTime start = DateTime.MaxValue, finish = DateTime.MinValue;
                foreach (Task c in children)
                {
                    if (Convert.ToDateTime(c.Start) < start) start = Convert.ToDateTime(c.Start);
                    if (Convert.ToDateTime(c.Finish) > finish) finish = Convert.ToDateTime(c.Finish);
                }
                s.Start = start;
                s.Finish = finish;
                s.Duration = (int)WorkTime.Difference(start, finish);
            }
            foreach (XElement l in root.Elements("Link"))
            {
                TaskDependency d = new TaskDependency
                {
                    From = byId[(int)l.Attribute("From")],
                    To = byId[(int)l.Attribute("To")],
                    Type = (PjTaskLinkType)Enum.Parse(typeof(PjTaskLinkType), (string)l.Attribute("Type") ?? "pjFinishToStart"),
                    Lag = (int?)l.Attribute("Lag") ?? 0,
                    LagType = (PjFormatUnit)Enum.Parse(typeof(PjFormatUnit), (string)l.Attribute("LagUnit") ?? "pjDay")
                };
                d.From.TaskDependencies.Add(d);
                d.To.TaskDependencies.Add(d);
            }
            foreach (XElement r in root.Elements("Resource"))
            {
                Resource resource = new Resource { UniqueID = (int)r.Attribute("UniqueID"), Name = (string)r.Attribute("Name") };
                resource.MaxUnits = Convert.ToDouble((string)r.Attribute("MaxUnits") ?? "1", CultureInfo.InvariantCulture);
                foreach (XElement a in r.Elements("Assignment"))
                {
                    Task task = byId[(int)a.Attribute("Task")];
                    resource.Assignments.Add(new Assignment
                    {
                        TaskUniqueID = task.UniqueID, TaskName = task.Name,
                        Units = Convert.ToDouble((string)a.Attribute("Units") ?? "1", CultureInfo.InvariantCulture)
                    });
                }
                project.Resources.Add(resource);
            }
            return new Application { ActiveProject = project };
        }

        static object Date(XElement e, string name)
        {
            string v = (string)e.Attribute(name);
            if (v == null) return null;
            return DateTime.Parse(v, CultureInfo.InvariantCulture);
        }
    }
}
