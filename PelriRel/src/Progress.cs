using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace PelriRel
{
    /// <summary>
    /// Runs one long job on backgroundWorker1 and shows its progress; each ReportProgress(1)
    /// advances the bar by one step. The dialog closes when the job ends.
    /// </summary>
    public partial class Progress : Form
    {
        public enum ProcType
        {
            Group, Send, Receive, Delete, Import, Export
        }

        public class WorkerArgs
        {
            public ProcType procType;
            public int DataNum;
            public string Name;
            public string Name2;
            public int Id;
            public object Object;
        }

        /// <summary>The worker of the job running now, null when none runs.</summary>
        public static BackgroundWorker BGWorker;

        /// <summary>
        /// Set from the dialog's own message loop; the job waits for it. ShowDialog disables every form that is
        /// open when its loop starts (Mono), so a message box the job showed before that could not be answered.
        /// </summary>
        private readonly ManualResetEvent looping = new ManualResetEvent(false);

        public Progress(int maximum)
        {
            InitializeComponent();
            SetMaximum(maximum);
            Shown += (s, e) => BeginInvoke((MethodInvoker)(() => looping.Set()));
        }

        public void SetMode(ProgressBarStyle style)
        {
            progressBar1.Style = style;
        }

        public void SetMaximum(int maximum)
        {
            progressBar1.Maximum = Math.Max(1, maximum);
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            looping.WaitOne();
            BGWorker = backgroundWorker1;
            WorkerArgs args = (WorkerArgs)e.Argument;
            switch (args.procType)
            {
                case ProcType.Group:
                    Database.SetInspectRoute(args.Name, args.Id, (List<Point>)args.Object);
                    break;
                case ProcType.Send:
                    if (!Database.CopyGroupData(args.Name, args.Name2, (int[])args.Object, args.Id) || !Database.SetAllPointIDs(args.Name2))
                    {
                        throw new Exception(Properties.Resources.msgErrorTransfer);
                    }
                    break;
                case ProcType.Receive:
                    ((MeasRecv)args.Object).ExecRead(args.Name, args.Name2, this);
                    break;
                case ProcType.Delete:
                    DBDelete.DeleteDatas(args.Name, args.Id, (int)args.Object);
                    break;
                case ProcType.Import:
                    // Object: the CSV lines "plant,machine,point,direction"
                    using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + args.Name))
                    {
                        connection.Open();
                        foreach (string line in (List<string>)args.Object)
                        {
                            string[] cols = (line + ",,,").Split(',');
                            if (!DBImport.ImportDatabase(connection, cols[0], cols[1], cols[2], cols[3]))
                            {
                                break;
                            }
                        }
                    }
                    break;
                case ProcType.Export:
                    using (StreamWriter writer = new StreamWriter(args.Name2))
                    {
                        DBExport.ExportDatabase(args.Name, writer);
                    }
                    break;
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = Math.Min(progressBar1.Maximum, progressBar1.Value + e.ProgressPercentage);
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BGWorker = null;
            Close();
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message + MainForm.ErrorMessageTitle(e.Error), Properties.Resources.msgDatabaseError);
            }
        }
    }
}
