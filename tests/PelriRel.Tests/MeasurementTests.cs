using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static PelriRel.Tests.MainWindowTests;

namespace PelriRel.Tests
{
    /// <summary>
    /// Groups and routes, send, the collector device (a folder under $PELRIREL_DEVICES), receive, and the
    /// key check. Send and receive begin behind the key check, which the Dongle stand-in always refuses.
    /// </summary>
    public class MeasurementTests
    {
        /// <summary>Plant "Plant A" > machine "Pump" > points P1 H, P2 V, P3 A in the plant DB; returns their IDs.</summary>
        private static int[] MakeTree()
        {
            // ID 0 makes a new row, and the returned ID is used for the next call.
            int plant = DBPlant.SetPlant(Database.MasterDBPath, 0, new Database.PlantData { Name = "Plant A" });
            int machine = DBMachine.SetMachine(Database.MasterDBPath, plant, 0, new Database.MachineData { Name = "Pump" });
            // "P1 H" is split into the name "P1" and the direction "H".
            return new[] { "P1 H", "P2 V", "P3 A" }.Select(p => DBPoint.SetPoint(Database.MasterDBPath, machine, 0,
                new Database.PointData { Name = p.Split(' ')[0], Direction = p.Split(' ')[1] })).ToArray();
        }

        /// <summary>A device folder dev1 with \Internal\Data and \Internal\Wave\FFT, \WV, chosen as the device in use.</summary>
        private static string MakeDevice(TestEnv env)
        {
            string root = Path.Combine(env.Folder, "devices"), dev = Path.Combine(root, "dev1", "Internal");
            Directory.CreateDirectory(Path.Combine(dev, "Data"));
            Directory.CreateDirectory(Path.Combine(dev, "Wave", "FFT"));
            Directory.CreateDirectory(Path.Combine(dev, "Wave", "WV"));
            // Device folders are looked up under this variable's root.
            Environment.SetEnvironmentVariable("PELRIREL_DEVICES", root);
            // These static properties keep their values after the test, so every test that uses a
            // device sets them again.
            typeof(MainForm).GetProperty("DeviceID").SetValue(null, "dev1");
            typeof(MainForm).GetProperty("DeviceDBFolder").SetValue(null, "\\Internal\\Data");
            typeof(MainForm).GetProperty("DeviceWaveFolder").SetValue(null, "\\Internal\\Wave");
            return dev;
        }

        /// <summary>Runs act on the first visible form of type T once one opens (e.g. a modal dialog).</summary>
        private static void OnShown<T>(Action<T> act) where T : Form
        {
            // Ticks every 50 ms until a visible form of type T is open.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // The timer is disposed before act runs, so a modal loop that act starts cannot
                // run act again.
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        [Fact]
        public void SendCopiesTheGroupsPointsAndRoutesToTheInterfaceDb()
        {
            using (TestEnv env = new TestEnv())
            {
                int[] points = MakeTree();
                DBGroup.SetGroup(Database.MasterDBPath, new Database.Group { GroupName = "G", PointID = new List<int> { points[0], points[2], 0 } });
                // A route Point is (X = PointID, Y = route number).
                Database.SetInspectRoute(Database.MasterDBPath, 1, new List<Point> { new Point(points[0], 1), new Point(points[2], 2) });

                // MeasSend.miSend_Click after the key check: Send with the group's points, DataNum = points + 1
                using (Progress progress = new Progress(3))
                {
                    // DataNum is 2 points + 1 = 3.
                    progress.backgroundWorker1.RunWorkerAsync(new Progress.WorkerArgs { procType = Progress.ProcType.Send, DataNum = 3,
                        Name = Database.MasterDBPath, Name2 = Database.InterfaceDBPath, Id = 1, Object = new[] { points[0], points[2] } });
                    Assert.Empty(TestEnv.WithMessageBoxes(() => progress.ShowDialog()));
                }

                string iface = Path.Combine(env.Folder, "interface.db");
                // P2 was not in the group and must not be sent.
                Assert.Equal("Plant A|Pump|P1|H\nPlant A|Pump|P3|A", TestEnv.Sql(iface, "SELECT PlantName, MachineName, PointName, Direction FROM MasterPoint "
                    + "JOIN MasterMachine USING (MachineID) JOIN MasterPlant USING (PlantID) ORDER BY PointID;"));
                Assert.Equal(points[0] + "|1\n" + points[2] + "|2", TestEnv.Sql(iface, "SELECT PointID, RouteNo FROM InspectRouteMaster ORDER BY RouteNo;"));
                // SetAllPointIDs: the machine lists only the points sent
                Assert.Equal(hex(points[0], points[2]), TestEnv.Sql(iface, "SELECT hex(PointIDs) FROM MasterMachine;"));
            }
        }

        private static string hex(params int[] ids)
        {
            // Pads with zeros to MaxPointNum IDs and writes each ID's bytes as uppercase hex, as
            // SQLite's hex() does.
            return string.Concat(ids.Concat(new int[Database.MaxPointNum - ids.Length]).SelectMany(BitConverter.GetBytes).Select(b => b.ToString("X2")));
        }

        [Fact]
        public void DeviceMenuSyncsTheInterfaceDbAndCopiesAndClearsWaveFiles()
        {
            using (TestEnv env = new TestEnv())
            using (MainForm form = new MainForm())
            {
                string dev = MakeDevice(env);
                string iface = Path.Combine(env.Folder, "interface.db");
                // Folder_File paths are relative to the device folder.
                TestEnv.Sql(iface, "INSERT INTO MeasuredDataFFT (FFTDataID, Folder_File) VALUES (1, '\\Internal\\Wave\\FFT\\F1.cfd');"
                    + "INSERT INTO MeasuredDataWV (WVDataID, Folder_File) VALUES (1, '\\Internal\\Wave\\WV\\W1.cwd');");
                File.WriteAllText(Path.Combine(dev, "Wave", "FFT", "F1.cfd"), "fft");
                File.WriteAllText(Path.Combine(dev, "Wave", "WV", "W1.cwd"), "wv");
                string wave = Path.Combine(env.Folder, "wave");
                Directory.CreateDirectory(wave);
                Database.WavePath = env.Folder + "\\wave";

                // Sync to device copies interface.db byte for byte into the device's Data folder.
                Assert.Empty(Click(form, "miSyncToDevice_Click"));
                Assert.Equal(File.ReadAllBytes(iface), File.ReadAllBytes(Path.Combine(dev, "Data", "interface.db")));

                // The local copy is removed so that sync to PC has to bring it back.
                File.Delete(iface);
                File.WriteAllText(Path.Combine(dev, "Data", "face.txt"), "not the DB");
                // The flag is cleared so that the test sees sync to PC set it.
                MainForm.IsSyncToPcDone = false;
                // sync to PC copies interface.db, not face.txt; then FileSearch finds both records' files on the device (no message)
                Assert.Empty(Click(form, "miSyncToPC_Click"));
                Assert.True(MainForm.IsSyncToPcDone);
                Assert.Equal(File.ReadAllBytes(Path.Combine(dev, "Data", "interface.db")), File.ReadAllBytes(iface));

                Click(form, "miCopyWaveFiles_Click");
                // The files from both FFT and WV land directly in WavePath.
                Assert.Equal(new[] { "F1.cfd", "W1.cwd" }, Directory.GetFiles(wave).Select(Path.GetFileName).OrderBy(n => n));

                Click(form, "miClearWaveFiles_Click");
                // Clearing removes every file under the device's Wave folder.
                Assert.Empty(Directory.GetFiles(Path.Combine(dev, "Wave"), "*", SearchOption.AllDirectories));
            }
        }

        [Fact]
        public void ReceiveImportsOaFftAndWvRecordsAndCopiesTheirFiles()
        {
            using (TestEnv env = new TestEnv())
            {
                string dev = MakeDevice(env);
                string tree = "INSERT INTO MasterPlant VALUES (1, 'Plant A', 0);"
                    + "INSERT INTO MasterMachine (MachineID, MachineName, PlantID) VALUES (1, 'Pump', 1);"
                    + "INSERT INTO MasterPoint (PointID, PointName, MachineID, Direction) VALUES (1, 'P1', 1, 'H');";
                // the PC DB also has an OA record and memos of point P2 and machine Fan at the times of the device's
                env.Sql(tree + "INSERT INTO MasterPoint (PointID, PointName, MachineID, Direction) VALUES (2, 'P2', 1, 'V');"
                    + "INSERT INTO MasterMachine (MachineID, MachineName, PlantID) VALUES (2, 'Fan', 1);"
                    + "INSERT INTO MeasuredDataOA (OADataID, DateTime, PointID, A_Rms) VALUES (1, '2024/05/01 10:00:00', 2, 9);"
                    + "INSERT INTO MeasuredMemoMachine (MachineMemoID, MachineID, DateTime, Memo1) VALUES (1, 2, '2024/05/01 10:00:00', 'fan');"
                    + "INSERT INTO MeasuredMemoPoint (PointMemoID, PointID, DateTime, Memo1) VALUES (1, 2, '2024/05/01 10:00:00', 'p2');");
                // Its point IDs 1 and 2 are P1 and P9, while the PC DB has P2 as point 2.
                string iface = Path.Combine(env.Folder, "interface.db");
                // the WV record is of a point P9 that the PC DB lacks
                TestEnv.Sql(iface, tree + "INSERT INTO MasterPoint (PointID, PointName, MachineID, Direction) VALUES (2, 'P9', 1, 'A');"
                    + "INSERT INTO MeasuredMemoMachine (MachineMemoID, MachineID, DateTime, Memo1) VALUES (3, 1, '2024/05/01 10:00:00', 'pump');"
                    + "INSERT INTO MeasuredMemoPoint (PointMemoID, PointID, DateTime, Memo1) VALUES (4, 1, '2024/05/01 10:00:00', 'p1');"
                    + "INSERT INTO MeasuredDataCtrl (DataNo, DateTime, MeasureKind, DataID) VALUES (1, '2024/05/01 10:00:00', 'O', 5),"
                    + " (2, '2024/05/01 10:01:00', 'F', 6), (3, '2024/05/01 10:02:00', 'W', 7);"
                    + "INSERT INTO MeasuredDataOA (OADataID, DateTime, PointID, A_Rms) VALUES (5, '2024/05/01 10:00:00', 1, 1.5);"
                    + "INSERT INTO MeasuredDataFFT (FFTDataID, DateTime, PointID, Mode, Folder_File) VALUES (6, '2024/05/01 10:01:00', 1, 'A', '\\Internal\\Wave\\FFT\\F6.cfd');"
                    + "INSERT INTO MeasuredDataWV (WVDataID, DateTime, PointID, Mode, Folder_File) VALUES (7, '2024/05/01 10:02:00', 2, 'A', '\\Internal\\Wave\\WV\\W7.cwd');");
                File.WriteAllText(Path.Combine(dev, "Wave", "FFT", "F6.cfd"), "fft");
                File.WriteAllText(Path.Combine(dev, "Wave", "WV", "W7.cwd"), "wv");

                // MeasRecv.ExecRead after the key check and its confirmation
                bool done = false;
                using (Progress progress = new Progress(100))
                {
                    // CopyRecvData is called directly, without its key check.
                    Assert.Empty(TestEnv.WithMessageBoxes(() => done = Database.CopyRecvData(Database.InterfaceDBPath, Database.MasterDBPath, "dev1", "\\Internal\\Wave", progress)));
                }
                Assert.True(done);

                // The device's OA record 5 is added after the PC's record as ID 2, and the
                // existing record 1 is kept.
                Assert.Equal("1|2|9.0\n2|1|1.5", env.Sql("SELECT OADataID, PointID, A_Rms FROM MeasuredDataOA ORDER BY rowid;"));
                // Received memos are renumbered after the PC's memos in the same way.
                Assert.Equal("1|2|fan\n2|1|pump", env.Sql("SELECT MachineMemoID, MachineID, Memo1 FROM MeasuredMemoMachine ORDER BY rowid;"));
                Assert.Equal("1|2|p2\n2|1|p1", env.Sql("SELECT PointMemoID, PointID, Memo1 FROM MeasuredMemoPoint ORDER BY rowid;"));
                // P9 is missing on the PC, so it is added as point 3 with PointNo "-".
                Assert.Equal("P9|-", env.Sql("SELECT PointName, PointNo FROM MasterPoint WHERE PointID = 3;"));
                // The FFT record is renumbered to 1, and its path points at the copy in the test
                // folder.
                Assert.Equal("1|1|" + env.Folder + "\\F6.cfd", env.Sql("SELECT FFTDataID, PointID, Folder_File FROM MeasuredDataFFT;"));
                // The WV record follows P9 to its new PointID 3.
                Assert.Equal("1|3|" + env.Folder + "\\W7.cwd", env.Sql("SELECT WVDataID, PointID, Folder_File FROM MeasuredDataWV;"));
                Assert.Equal("fft", File.ReadAllText(Path.Combine(env.Folder, "F6.cfd")));
                Assert.Equal("wv", File.ReadAllText(Path.Combine(env.Folder, "W7.cwd")));
            }
        }

        [Fact]
        public void GroupMadeAndEditedInMeasGroupKeepsItsRoute()
        {
            using (TestEnv env = new TestEnv())
            using (MainForm main = new MainForm())
            {
                int[] points = MakeTree();
                main.OpenDatabase(Database.MasterDBPath);
                // Groups > context menu Add: the machine's three points, auto-numbered (the renumbering question answered Yes)
                OnShown<MeasGroup>(groups =>
                {
                    OnShown<GroupEdit>(edit =>
                    {
                        Get<TextBox>(edit, "groupNameText").Text = "Route 1";
                        TreeView tree = Get<TreeView>(edit, "pointTree");
                        tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
                        Click(edit, "addBtn_Click");
                        Get<Button>(edit, "okBtn").PerformClick();
                    });
                    Click(groups, "miAdd_Click");
                    // MeasGroup is closed so that miGroups_Click can return.
                    groups.Close();
                });
                Click(main, "miGroups_Click");
                List<Point> route;
                Database.GetInspectRoute(Database.MasterDBPath, 1, out route);
                // The three points get route numbers 1 to 3 in the order they were added.
                Assert.Equal(points.Select((p, i) => new Point(p, i + 1)), route.OrderBy(p => p.Y));

                // Edit (the dialog gets the group's ID): the first point removed, the rest numbered again
                int editedId = 0;
                OnShown<MeasGroup>(groups =>
                {
                    OnShown<GroupEdit>(edit =>
                    {
                        // The ID is read while the dialog is open.
                        editedId = edit.GroupID;
                        Get<ListView>(edit, "groupList").Items[0].Selected = true;
                        Click(edit, "deleteBtn_Click");
                        Get<Button>(edit, "okBtn").PerformClick();
                    });
                    Click(groups, "miEdit_Click");
                    groups.Close();
                });
                Click(main, "miGroups_Click");
                Database.GetInspectRoute(Database.MasterDBPath, 1, out route);
                // After the first point is removed, the other two are numbered again from 1.
                Assert.Equal(new[] { new Point(points[1], 1), new Point(points[2], 2) }, route.OrderBy(p => p.Y));
                Assert.Equal(1, editedId);
                // Editing changes the existing group; it does not add a second one.
                Assert.Equal("Route 1|1", env.Sql("SELECT GroupName, COUNT(*) FROM MasterGroup;"));
            }
        }

        [Fact]
        public void SendAndReceiveStopAtTheKeyCheck()
        {
            using (TestEnv env = new TestEnv())
            using (MainForm main = new MainForm())
            {
                MakeDevice(env);
                int[] points = MakeTree();
                main.OpenDatabase(Database.MasterDBPath);
                DBGroup.SetGroup(Database.MasterDBPath, new Database.Group { GroupName = "G", PointID = new List<int> { points[0], 0 } });
                string iface = Path.Combine(env.Folder, "interface.db");
                TestEnv.Sql(iface, "INSERT INTO MasterPlant VALUES (9, 'Old', 0);"
                    + "INSERT INTO MeasuredDataCtrl (DataNo, DateTime, MeasureKind, DataID) VALUES (1, '2024/05/01 10:00:00', 'O', 5),"
                    + " (2, '2024/05/01 10:01:00', 'R', 6), (3, '2024/05/01 10:02:00', 'F', 7);"
                    + "INSERT INTO MeasuredDataOA (OADataID, DateTime, PointID) VALUES (5, '2024/05/01 10:00:00', 1);");
                // This is the message shown when the key check refuses.
                string key = "Please insert USB key to PC for DB-2012 program.";

                using (MeasSend send = new MeasSend())
                {
                    send.Owner = main;
                    send.MakeGroupList();
                    Assert.Equal(new[] { key }, Click(send, "miSend_Click"));
                }
                // Receive > Execute: the Progress Receive work stops in ExecRead
                using (MeasRecv recv = new MeasRecv())
                {
                    // kind "R" is not received: the list skips it and goes on
                    Assert.Empty(TestEnv.WithMessageBoxes(() => recv.SetDataList()));
                    // DataNo 2, of kind "R", is skipped.
                    Assert.Equal(new[] { "1", "3" }, Get<ListView>(recv, "dataList").Items.Cast<ListViewItem>().Select(i => i.Text));
                    Assert.Equal(new[] { key }, Click(recv, "mnExec_Click"));
                }
                // The refused receive leaves the interface DB as it was.
                Assert.Equal("Old|1", TestEnv.Sql(iface, "SELECT PlantName, (SELECT COUNT(*) FROM MeasuredDataOA) FROM MasterPlant;"));
                // Nothing reached the PC DB.
                Assert.Equal("0", env.Sql("SELECT COUNT(*) FROM MeasuredDataOA;"));
            }
        }
    }
}
