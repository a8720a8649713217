using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The native library keeps one state and the dialogs share one screen: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gimapi32_test_cs.Tests
{
    /// <summary>
    /// Test helper: runs Form1's own methods by reflection in a folder of databases made from the
    /// shipped SQL, answering its dialogs and reading its message boxes with a WinForms Timer.
    /// </summary>
    public sealed class Bench : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "gimapi32-tests-" + Guid.NewGuid().ToString("N"));
        public readonly Form1 Form = new Form1();
        private readonly string startFolder = Environment.CurrentDirectory;
        private readonly string startPath = Environment.GetEnvironmentVariable("PATH");
        private readonly string zenityAnswers;

        /// <summary>
        /// The texts of the message boxes of the last Click, also when its handler threw.
        /// </summary>
        public readonly List<string> Boxes = new List<string>();

        public Bench()
        {
            var sql = Path.Combine(RepositoryFolder(), "stubs", "gimapi32");
            var schema = File.ReadAllText(Path.Combine(sql, "schema.sql"));
            Directory.CreateDirectory(Path.Combine(Folder, "<GIMS_DB_PATH>"));
            foreach (var gims in new[] { "gims.db", @"c:\projects\gimsdb_update\grefdb.mdb", "<GIMS_DB_PATH>/<GIMS_DB_NAME>" })
            {
                Sqlite(gims, schema + File.ReadAllText(Path.Combine(sql, "gims.sql")));
            }
            Sqlite("empty.db", schema);
            Sqlite("<SPS_DB_PATH>", File.ReadAllText(Path.Combine(sql, "sps.sql")));

            // A fake zenity on PATH answers the library's browse dialog with the next line of its answers file
            zenityAnswers = Path.Combine(Folder, "zenity.answers");
            File.WriteAllText(Path.Combine(Folder, "zenity"),
                "#!/bin/sh\nline=$(head -n 1 \"$0.answers\"); sed -i 1d \"$0.answers\"\n[ \"$line\" = CANCEL ] && exit 1\necho \"$line\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(Folder, "zenity") + "\"").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", Folder + ":" + startPath);
            Environment.SetEnvironmentVariable("GIMS_REFDB", Path.Combine(Folder, "gims.db"));
            Environment.CurrentDirectory = Folder;
        }

        public string InFolder(string name)
        {
            return Path.Combine(Folder, name);
        }

        /// <summary>
        /// The files the browse dialog chooses, in order; CANCEL cancels it.
        /// </summary>
        public void Browse(params string[] files)
        {
            File.WriteAllLines(zenityAnswers, files.Select(file => file == "CANCEL" ? file : InFolder(file)));
        }

        public object Call(string method, params object[] args)
        {
            try
            {
                return typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(Form, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Clicks the button's handler. Each InputDialog or folder dialog takes the next answer
        /// (null cancels it); each message box is read and closed. Gives the boxes' texts.
        /// </summary>
        public List<string> Click(string handler, params string[] answers)
        {
            Boxes.Clear();
            var pending = new Queue<string>(answers);
            var handled = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(form => form.Visible && handled.Add(form)).ToList())
                {
                    var field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    var owner = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (field != null)
                    {
                        Boxes.Add((string)field.GetValue(form));
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (form is InputDialog || owner != null)
                    {
                        var answer = pending.Dequeue();
                        if (answer != null && owner != null)
                        {
                            ((FolderBrowserDialog)owner.GetValue(form)).SelectedPath = answer;
                        }
                        else if (answer != null)
                        {
                            form.Controls["uiInputTextBox"].Text = answer;
                        }
                        form.DialogResult = answer == null ? DialogResult.Cancel : DialogResult.OK;
                    }
                }
            };
            timer.Start();
            try
            {
                Call(handler, null, EventArgs.Empty);
            }
            finally
            {
                timer.Stop();
            }
            return Boxes;
        }

        /// <summary>
        /// Runs a query with the sqlite3 shell and gives its output, one row a line.
        /// </summary>
        public string Sqlite(string database, string sql)
        {
            var info = new ProcessStartInfo("sqlite3", "\"" + InFolder(database) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(info))
            {
                process.StandardInput.Write(sql);
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output.Trim();
            }
        }

        private static string RepositoryFolder()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "stubs", "gimapi32", "schema.sql")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd('/'));
            }
            return folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = startFolder;
            Environment.SetEnvironmentVariable("PATH", startPath);
            Form.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
