using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using RiskToolHost;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RiskTool.Tests
{
    /// <summary>
    /// Runs the add-in as the host does, in a fresh working folder whose C:/RiskTool is a copy of
    /// data/ (MONO_IOMAP=all maps the add-in's C:\RiskTool\ paths there), and answers its dialogs.
    /// </summary>
    public class Session
    {
        public static readonly string Repo = FindRepo();
        public readonly string Folder;
        public readonly List<string> Messages = new List<string>();
        /// <summary>Answers a form other than a message box; returns false to leave it open.</summary>
        public Func<Form, bool> Answer = f => false;
        public HostWindow Host;
        readonly Timer timer = new Timer { Interval = 50 };
        readonly HashSet<Form> answered = new HashSet<Form>();
        static Session current;

        public Session()
        {
            Folder = Path.Combine(Path.GetTempPath(), "risktool-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, "C:", "RiskTool"));
            foreach (string f in Directory.GetFiles(Path.Combine(Repo, "data")))
                File.Copy(f, Path.Combine(Folder, "C:", "RiskTool", Path.GetFileName(f)));
            Environment.CurrentDirectory = Folder;
            if (current != null) current.timer.Stop();
            current = this;
            timer.Tick += (s, e) => AnswerDialogs();
            timer.Start();
        }

        /// <summary>Writes a project file (README format) starting 4 January 2027 with the given elements.</summary>
        public string ProjectFile(string elements, string baselineDuration = "0")
        {
            string path = Path.Combine(Folder, "project.xml");
            File.WriteAllText(path, "<Project Start=\"2027-01-04T08:00:00\" HoursPerDay=\"8\" BaselineDuration=\"" + baselineDuration + "\">"
                + "<Calendar Guid=\"{00000000-0000-0000-0000-000000000001}\" Name=\"Standard\" />" + elements + "</Project>");
            return path;
        }

        public string DataFile(string name) { return Path.Combine(Folder, "C:", "RiskTool", name); }

        /// <summary>Opens the project in the host window, which starts the add-in.</summary>
        public HostWindow Start(string projectFile = null)
        {
            Host = new HostWindow(projectFile ?? Path.Combine(Repo, "stubs", "SampleProject.xml"));
            return Host;
        }

        public CommandBarButton Button(string caption)
        {
            foreach (CommandBarControl c in Host.ProjectApplication.CommandBars[0].Controls)
                if (c.Caption == caption) return (CommandBarButton)c;
            throw new ArgumentException(caption);
        }

        public Microsoft.Office.Interop.MSProject.Task Task(int uniqueId)
        {
            return Host.ProjectApplication.ActiveProject.Tasks.Find(t => t.UniqueID == uniqueId);
        }

        /// <summary>Answers a file dialog: types the path and presses Open; a folder dialog: presses
        /// OK on the folder it shows.</summary>
        public static bool ChooseFile(Form dialog, string path)
        {
            FieldInfo owner = dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
            if (owner == null) return false;
            object common = owner.GetValue(dialog);
            if (common is FolderBrowserDialog)
            {
                Field<Button>(common, "okButton").PerformClick();
                return true;
            }
            Field<ComboBox>(common, "fileNameComboBox").Text = path;
            Field<Button>(common, "openSaveButton").PerformClick();
            return true;
        }

        /// <summary>A private field of a form or dialog, as the user sees it on screen.</summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(owner);
            }
            throw new ArgumentException(name);
        }

        void AnswerDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add((string)text.GetValue(f));
                    f.DialogResult = DialogResult.OK;
                }
                else if (f.Modal && !answered.Contains(f))
                {
                    answered.Add(f);
                    Form form = f;
                    f.BeginInvoke(new Action(() => AnswerOrClose(form)));
                }
            }
        }

        /// <summary>An exception while answering is recorded and the form closed, so the test fails
        /// instead of waiting.</summary>
        void AnswerOrClose(Form form)
        {
            try { Answer(form); }
            catch (Exception e) { Messages.Add(e.ToString()); form.Close(); }
        }

        static string FindRepo()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "RiskTool.csproj"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }
}
