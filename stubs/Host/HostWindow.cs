// Stand-in for the Microsoft Project window that hosts the RiskTool add-in: it opens a project
// file, loads the add-in with the Office add-in start sequence, shows the tasks with their fields
// in a grid and the add-in's command bars as toolbars. It schedules nothing itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.MSProject;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace RiskToolHost
{
    public class HostWindow : Form, IServiceProvider
    {
        public readonly Microsoft.Office.Interop.MSProject.Application ProjectApplication;
        public readonly RiskTool.ThisAddIn AddIn;
        /// <summary>
        /// The grid is read-only, unlike the task views of Microsoft Project, where task fields can
        /// be edited.
        /// </summary>
        public readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells };

        public HostWindow(string projectFile)
        {
            Text = "Project - " + System.IO.Path.GetFileName(projectFile);
            Width = 1200;
            Height = 500;
            ProjectApplication = ProjectFile.Open(projectFile);
            AddIn = new RiskTool.ThisAddIn();
            IEntryPoint entryPoint = AddIn;
            entryPoint.Initialize(this);
            entryPoint.InitializeDataBindings();
            entryPoint.FinishInitialization();
            Controls.Add(Grid);
            foreach (CommandBar bar in ProjectApplication.CommandBars)
            {
                ToolStrip strip = new ToolStrip { Name = bar.Name, Visible = bar.Visible };
                foreach (CommandBarControl control in bar.Controls)
                {
                    CommandBarControl clicked = control;
                    strip.Items.Add(new ToolStripButton(control.Caption, null, (s, e) => { clicked.Execute(); RefreshGrid(); }));
                }
                Controls.Add(strip);
            }
            RefreshGrid();
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            return serviceType == typeof(Microsoft.Office.Interop.MSProject.Application) ? ProjectApplication : null;
        }

        /// <summary>Shows every task with its dates, duration in days and the custom fields set.</summary>
        public void RefreshGrid()
        {
            Project project = ProjectApplication.ActiveProject;
            double minutesPerDay = 60 * Convert.ToDouble(project.HoursPerDay);
            List<string> fields = project.Tasks.SelectMany(t => t.Fields.Keys).Distinct().OrderBy(f => f.TrimEnd("0123456789".ToCharArray())).ThenBy(f => f.Length).ThenBy(f => f).ToList();
            Grid.Columns.Clear();
            foreach (string c in new[] { "ID", "Name", "Start", "Finish", "Duration (d)", "Deadline" }.Concat(fields))
                Grid.Columns.Add(c, c);
            foreach (Task t in project.Tasks)
            {
                List<object> row = new List<object> { t.UniqueID, new string(' ', 2 * (t.OutlineLevel - 1)) + t.Name, t.Start, t.Finish, Convert.ToDouble(t.Duration) / minutesPerDay, t.Deadline };
                foreach (string f in fields)
                    row.Add(t.Fields.ContainsKey(f) ? t.Fields[f] : null);
                Grid.Rows.Add(row.ToArray());
            }
        }

        [STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.Run(new HostWindow(args.Length > 0 ? args[0] : "stubs/SampleProject.xml"));
        }
    }
}
