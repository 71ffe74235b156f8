using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PelriRel.Tests
{
    /// <summary>
    /// A plant DB and an interface DB made from schema.sql in a new folder, opened as the program
    /// opens them; and a closer for the message boxes the code shows.
    /// </summary>
    public class TestEnv : IDisposable
    {
        public readonly string Folder;

        public TestEnv()
        {
            Folder = Path.Combine(Path.GetTempPath(), "pelrirel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            MakeDb("plant.db");
            MakeDb("interface.db");
            // The code builds paths with '\' (MONO_IOMAP=all maps them).
            Database.MasterDBPath = Folder + "\\plant.db";
            Database.InterfaceDBPath = Database.GetInterfaceDBPath(Database.MasterDBPath);
            Database.WavePath = Folder;
            Database.Language = "en";
        }

        public string MakeDb(string name)
        {
            string path = Path.Combine(Folder, name);
            Sql(path, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            return path;
        }

        /// <summary>Runs SQL with the sqlite3 shell; returns what it prints.</summary>
        public static string Sql(string dbFile, string sql)
        {
            ProcessStartInfo info = new ProcessStartInfo("sqlite3", "\"" + dbFile + "\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            };
            using (Process p = Process.Start(info))
            {
                p.StandardInput.Write(sql);
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new Exception(error);
                return output.Trim();
            }
        }

        public string Sql(string sql)
        {
            return Sql(Path.Combine(Folder, "plant.db"), sql);
        }

        /// <summary>
        /// Runs action while a UI timer answers every message box with answer; returns their texts.
        /// </summary>
        public static List<string> WithMessageBoxes(Action action, DialogResult answer = DialogResult.Yes)
        {
            List<string> texts = new List<string>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.GetType().Name != "MessageBoxForm") continue;
                        FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        lock (texts) texts.Add(field?.GetValue(form) as string ?? form.Text);
                        form.BeginInvoke((MethodInvoker)(() => { form.DialogResult = answer; form.Close(); }));
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        public void Dispose()
        {
            try { Directory.Delete(Folder, true); } catch { }
        }
    }
}
