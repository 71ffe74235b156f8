/*
 * Exercises the data code that the main window's menus call, each test on a fresh database from
 * TestEnv that env.Sql seeds with the shared tree plus its own rows. Calls run inside
 * TestEnv.WithMessageBoxes, and asserting its returned list of shown messages empty makes any
 * message box fail the test. runProgress runs export and import jobs through a Progress dialog.
 * treeLines reads the plant, machine and point tree back through Database, so a CSV round trip can
 * be compared line by line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace PelriRel.Tests
{
    /// <summary>Memos, pictures, unit, CSV export and import, and FFT dump of the main window, through the code its menus call.</summary>
    public class MainWindowDataTests
    {
        // plant 1 > machine 1 > points 1 (H), 2 (V); machine 2 without points or memo labels (as receive makes
        // it); plant 2 without machines
        const string tree =
            "INSERT INTO MasterPlant VALUES (1,'Plant A',0),(2,'Plant B',0);" +
            "INSERT INTO MasterMachine (MachineID,MachineName,PlantID) VALUES (1,'Pump',1),(2,'Fan',1);" +
            "INSERT INTO MasterPoint (PointID,PointName,MachineID,Direction,\"PointMemo1 Label\",\"PointMemo2 Label\",\"PointMemo3 Label\",\"PointMemo4 Label\",\"PointMemo5 Label\") VALUES (1,'DE',1,'H',1,2,3,4,5),(2,'NDE',1,'V',1,2,3,4,5);";

        /// <summary>
        /// Point 1 has memos 7 and 8 and point 2 has memo 9, so listing point "1" must give only
        /// the first two, and after deleting 7 only 8 is left.
        /// </summary>
        [Fact]
        public void MemosOfAPointAndAMachineAreListedAndOneIsDeleted()
        {
            using (TestEnv env = new TestEnv())
            {
                // The tree sets each point's five memo label columns to 1 to 5, and these resolve
                // through MasterMemoPoint to Temp, Noise, c, d and e.
                env.Sql(tree + "INSERT INTO MasterMemoPoint VALUES (1,'Temp'),(2,'Noise'),(3,'c'),(4,'d'),(5,'e');" +
                    "INSERT INTO MeasuredMemoPoint VALUES (7,1,'2024/01/02 10:00:00','40C','low','','','','')," +
                    "(8,1,'2024/01/03 10:00:00','41C','high','','','',''),(9,2,'2024/01/03 10:00:00','other','','','','','');" +
                    "INSERT INTO MeasuredMemoMachine VALUES (3,2,'2024/01/02 10:00:00','full','','','','','');");
                string[] labels = new string[5];
                var memos = new List<Database.PointMemo>();
                var machineMemos = new List<Database.MachineMemo>();
                Assert.Empty(TestEnv.WithMessageBoxes(() =>
                {
                    Assert.True(DBMemo.GetPointMemo(Database.MasterDBPath, "1", ref labels, memos));
                    Assert.Equal(new[] { "Temp", "Noise", "c", "d", "e" }, labels);
                    Assert.Equal(new[] { "40C", "41C" }, memos.Select(m => m.Memo[0]));
                    Assert.True(DBDelete.DeleteMemoPoint(Database.MasterDBPath, 7));
                    // The list is emptied before the re-read so that the next assertion sees only
                    // what that read returns.
                    memos.Clear();
                    DBMemo.GetPointMemo(Database.MasterDBPath, "1", ref labels, memos);
                    Assert.Equal(new[] { 8 }, memos.Select(m => m.PointMemoID));

                    // The same labels array is reused here; machine 2 was inserted without memo
                    // labels, so five empty strings show that the machine read replaces the point
                    // labels left by the earlier call.
                    Assert.True(DBMemo.GetMachineMemo(Database.MasterDBPath, "2", ref labels, machineMemos));
                    Assert.Equal(new[] { "", "", "", "", "" }, labels);
                    Assert.Equal("full", machineMemos.Single().Memo[0]);
                    Assert.True(DBDelete.DeleteMemoMachine(Database.MasterDBPath, 3));
                }));
                // Checked with SQL outside the lambda, so the delete is seen in the table itself
                // and not only through DBMemo.
                Assert.Equal("0", env.Sql("SELECT COUNT(*) FROM MeasuredMemoMachine;"));
            }
        }

        [Fact]
        public void PicturesSetOnTwoPointsAreShownAndListed()
        {
            using (TestEnv env = new TestEnv())
            {
                env.Sql(tree);
                var ids = new List<int>();
                var files = new List<string>();
                Assert.Empty(TestEnv.WithMessageBoxes(() =>
                {
                    Assert.True(DBPoint.SetPointImage(Database.MasterDBPath, 1, "/tmp/de.png"));
                    Assert.True(DBPoint.SetPointImage(Database.MasterDBPath, 2, "/tmp/nde.png"));
                    Assert.Equal("/tmp/nde.png", DBPoint.GetPointImage(Database.MasterDBPath, 2));
                    Assert.Equal(2, DBPoint.GetAllPointImage(Database.MasterDBPath, ids, files));
                }));
                Assert.Equal(new[] { 1, 2 }, ids);
                Assert.Equal(new[] { "/tmp/de.png", "/tmp/nde.png" }, files);
            }
        }

        [Fact]
        public void UnitMenuSwitchesToEnglishAndBack()
        {
            using (new TestEnv())
            using (MainForm form = new MainForm())
            {
                // miUnit_Click is private and serves both menu items, so it is invoked by
                // reflection with the item as sender, and the stored unit setting shows which
                // branch ran.
                MethodInfo click = typeof(MainForm).GetMethod("miUnit_Click", BindingFlags.Instance | BindingFlags.NonPublic);
                Func<string, object> item = name => typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.Empty(TestEnv.WithMessageBoxes(() =>
                {
                    click.Invoke(form, new[] { item("miEnglish"), EventArgs.Empty });
                    Assert.Equal((int)DBUnit.UnitType.English, DBUnit.GetUnitSetting(Database.MasterDBPath));
                    click.Invoke(form, new[] { item("miMetric"), EventArgs.Empty });
                    Assert.Equal((int)DBUnit.UnitType.Metric, DBUnit.GetUnitSetting(Database.MasterDBPath));
                }));
            }
        }

        [Fact]
        public void TreeExportedToCsvAndImportedIntoAnEmptyDBIsTheSame()
        {
            using (TestEnv env = new TestEnv())
            {
                // a point without a direction, on a machine that the import has made by then
                env.Sql(tree + "INSERT INTO MasterPoint (PointID,PointName,MachineID,Direction) VALUES (3,'Top',1,'');");
                string csv = Path.Combine(env.Folder, "tree.csv");
                runProgress(new Progress.WorkerArgs { procType = Progress.ProcType.Export, Name = Database.MasterDBPath, Name2 = csv, DataNum = 7 });
                // Each point gives plant,machine,point,direction, the machine without points and
                // the plant without machines give lines with empty trailing fields, and point Top
                // keeps its empty direction field.
                Assert.Equal(new[] { "Plant A,Pump,DE,H", "Plant A,Pump,NDE,V", "Plant A,Pump,Top,", "Plant A,Fan,,", "Plant B,,," }, File.ReadAllLines(csv));
                List<string> before = treeLines();

                // The import target is a new empty database in the same folder, and MasterDBPath
                // is switched to it because the import is handed that path and treeLines reads it.
                env.MakeDb("empty.db");
                Database.MasterDBPath = env.Folder + "\\empty.db";
                runProgress(new Progress.WorkerArgs { procType = Progress.ProcType.Import, Name = Database.MasterDBPath, Object = File.ReadAllLines(csv).ToList(), DataNum = 5 });
                // The same plants, machines and points, with their directions and in the same
                // order, as before the export.
                Assert.Equal(before, treeLines());
            }
        }

        [Fact]
        public void FFTDumpOfAMachineIsWrittenAsCsv()
        {
            using (TestEnv env = new TestEnv())
            {
                env.Sql(tree);
                // 1024 big-endian doubles: 1.0 at bin 80 of point 1, 2.0 at bin 80 of point 2
                for (int p = 1; p <= 2; p++)
                {
                    // Each point's file holds 1024 doubles whose bytes are reversed from
                    // BitConverter's order; bin 80 holds p, so 1.0 for point 1 and 2.0 for point
                    // 2, and every other bin holds 0.0.
                    File.WriteAllBytes(Path.Combine(env.Folder, p + ".cfd"), Enumerable.Range(0, 1024)
                        .SelectMany(k => Enumerable.Reverse(BitConverter.GetBytes(k == 80 ? p : 0.0))).ToArray());
                    env.Sql("INSERT INTO MeasuredDataFFT (FFTDataID,DateTime,PointID,UnitSetting,Mode,Sampling,Frequency,Line,Remark,Folder_File) " +
                        "VALUES (" + p + ",'2024/01/02 10:00:00'," + p + ",0,'A',2560,1000,1024,'r','" + Path.Combine(env.Folder, p + ".cfd") + "');");
                }
                FFTDump dump = new FFTDump();
                Assert.Empty(TestEnv.WithMessageBoxes(() =>
                {
                    // Reads the FFT data under machine 1 by node type Machine, so both of its
                    // points become columns of the dump.
                    Assert.True(dump.Read(1, "Pump", (int)Database.NodeType.Machine));
                    dump.Write(env.Folder + "\\dump.txt");
                }));
                // Write was given dump.txt, yet the file read back is dump with MainForm.csvExt,
                // so the extension is replaced when writing.
                string[] lines = File.ReadAllLines(Path.Combine(env.Folder, "dump." + MainForm.csvExt));
                Assert.Equal(10 + 12800, lines.Length);
                // Header row 0 names the plant of each point column and row 2 names the point.
                Assert.EndsWith(",\"Plant A\",\"Plant A\"", lines[0]);
                Assert.EndsWith(",\"DE\",\"NDE\"", lines[2]);
                Assert.EndsWith(",800,800", lines[8]);
                // Ten header rows come first; data row 80 has an empty first cell, then bin 80 of
                // each point with six decimals, 1.000000 and 2.000000.
                Assert.Equal(",1.000000,2.000000", lines[10 + 80]);
                // Data row 800 has only empty cells for both points.
                Assert.Equal(",,", lines[10 + 800]);
            }
        }

        /// <summary>Runs a Progress job as MainForm.RunProgress does.</summary>
        static void runProgress(Progress.WorkerArgs args)
        {
            Assert.Empty(TestEnv.WithMessageBoxes(() =>
            {
                using (Progress progress = new Progress(args.DataNum))
                {
                    // The job is started on the worker before ShowDialog, which blocks until the
                    // dialog closes, so runProgress returns only once the dialog is closed.
                    progress.backgroundWorker1.RunWorkerAsync(args);
                    progress.ShowDialog();
                }
            }));
        }

        /// <summary>The tree of Database.MasterDBPath as the main window shows it.</summary>
        static List<string> treeLines()
        {
            Database db = new Database();
            Assert.True(db.ReadDatabase());
            // Yields the plant name, then plant>machine for each machine, then plant>machine>point
            // -direction for each of its points, for example Plant A>Pump>DE -H.
            return db.PlantDatas.SelectMany(pl => new[] { pl.Name }.Concat(pl.Child.SelectMany(m =>
                new[] { pl.Name + ">" + m.Name }.Concat(m.Child.Select(p => pl.Name + ">" + m.Name + ">" + p.Name + " -" + p.Direction))))).ToList();
        }
    }
}
