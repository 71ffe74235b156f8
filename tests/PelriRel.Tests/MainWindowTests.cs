/*
 * Drives the main window and its dialogs on a database seeded with Plant A, machine Pump and point
 * Motor, which the window opens from the INI LastDB entry when the constructor shows it. xUnit
 * builds a new instance per test, so each test gets its own environment and window. Private event
 * handlers are invoked by reflection through Click, which returns the shown message texts, and
 * private controls are read through Get. Select picks a tree node by full path so the list view
 * shows its children, and Reopen reloads the database after dialogs write to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PelriRel.Tests
{
    /// <summary>The main window's tree and the dialogs it opens.</summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Field initializers run in order before the constructor body, so the environment is set
        /// up before the window is created.
        /// </summary>
        private readonly TestEnv env = new TestEnv();
        private readonly MainForm main = new MainForm();

        public MainWindowTests()
        {
            env.Sql("INSERT INTO MasterPlant VALUES (1, 'Plant A', 1);" +
                    "INSERT INTO MasterMachine (MachineID, MachineName, MachineNo, PlantID, Editable) VALUES (1, 'Pump', '-', 1, 1);" +
                    "INSERT INTO MasterPoint (PointID, PointName, MachineID, Direction, Editable) VALUES (1, 'Motor', 1, 'H', 1);");
            // The window opens the last DB of the INI file when it is shown.
            IniFile.SetValue("Setting", "LastDB", Database.MasterDBPath);
            main.Show();
            // Lets queued window messages run, so the tree is built before a test reads it.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // The window is disposed before the environment it uses.
            main.Dispose();
            env.Dispose();
        }

        /// <summary>
        /// Reads a private instance field of the object's runtime type by name; with a wrong name
        /// GetField returns null and the call throws.
        /// </summary>
        internal static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>Calls a control's event handler as its click would.</summary>
        internal static List<string> Click(object o, string handler, DialogResult answer = DialogResult.Yes)
        {
            // The object itself is passed as sender with empty event args; answer goes to
            // WithMessageBoxes for any box the handler shows, and the texts of those boxes are
            // returned.
            MethodInfo method = o.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            return TestEnv.WithMessageBoxes(() => method.Invoke(o, new object[] { o, EventArgs.Empty }), answer);
        }

        private TreeView Tree => Get<TreeView>(main, "treeView");
        private ListView List => Get<ListView>(main, "listView");

        /// <summary>
        /// Lists nodes depth first, each FullPath before its children's, with the levels joined by
        /// backslashes.
        /// </summary>
        private IEnumerable<string> Texts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n.FullPath }.Concat(Texts(n.Nodes)));
        }

        /// <summary>
        /// Selecting a node makes the window list its children; item then selects the first list
        /// entry with that text.
        /// </summary>
        private void Select(string path, string item = null)
        {
            Tree.SelectedNode = FindNode(Tree.Nodes, path);
            if (item != null)
            {
                List.Items.Cast<ListViewItem>().First(i => i.Text == item).Selected = true;
            }
        }

        private static TreeNode FindNode(TreeNodeCollection nodes, string path)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.FullPath == path) return n;
                TreeNode found = FindNode(n.Nodes, path);
                if (found != null) return found;
            }
            return null;
        }

        private void Reopen()
        {
            main.OpenDatabase(Database.MasterDBPath);
        }

        /// <summary>
        /// The root is Equipment and point nodes show the direction after the name; Motor's list
        /// item has direction H in its second column and point ID 1 as its Tag.
        /// </summary>
        [Fact]
        public void StartOpensLastDBAndShowsTheTreeAndTheChildren()
        {
            Assert.Equal(new[] { "Equipment", "Equipment\\Plant A", "Equipment\\Plant A\\Pump", "Equipment\\Plant A\\Pump\\Motor -H" }, Texts(Tree.Nodes));
            Select("Equipment\\Plant A\\Pump");
            Assert.Equal("Motor", List.Items[0].Text);
            Assert.Equal("H", List.Items[0].SubItems[1].Text);
            Assert.Equal(1, (int)List.Items[0].Tag);
        }

        /// <summary>
        /// The name has a leading space and a trailing ideographic space; it is added, refused as
        /// existent on a second OK in the same dialog, and appears trimmed as Plant B after the
        /// reload.
        /// </summary>
        [Fact]
        public void AddPlantRefusesAnEmptyNameAndAddsNewOnes()
        {
            using (PlantAdd dialog = new PlantAdd(main))
            {
                Assert.Equal(new[] { Properties.Resources.msgInputName }, Click(dialog, "okBtn_Click"));
                Get<TextBox>(dialog, "plantNameText").Text = " Plant B\u3000";
                Assert.Equal(new[] { Properties.Resources.msgDataAdded }, Click(dialog, "okBtn_Click"));
                Assert.Equal(new[] { Properties.Resources.msgPlantExistent }, Click(dialog, "okBtn_Click"));
            }
            Reopen();
            Assert.Contains("Equipment\\Plant B", Texts(Tree.Nodes));
        }

        /// <summary>
        /// The rename handler places a ListViewEdit on the window, and Return in its text box
        /// commits the text to both the tree and MasterPlant.
        /// </summary>
        [Fact]
        public void RenamePlantInPlace()
        {
            Select("Equipment", "Plant A");
            Click(main, "miRenamePlant_Click");
            ListViewEdit edit = main.Controls.OfType<ListViewEdit>().Single();
            edit.Text = "Plant Z";
            edit.GetType().GetMethod("textbox_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(edit, new object[] { edit, new KeyEventArgs(Keys.Return) });
            Assert.Contains("Equipment\\Plant Z\\Pump\\Motor -H", Texts(Tree.Nodes));
            Assert.Equal("Plant Z", env.Sql("SELECT PlantName FROM MasterPlant WHERE PlantID = 1"));
        }

        /// <summary>
        /// miEditMachine_Click opens MachineEdit modally, so a timer, which ticks on the UI thread
        /// inside that modal loop, fills in the dialog.
        /// </summary>
        [Fact]
        public void AddAndEditMachine()
        {
            Select("Equipment\\Plant A");
            using (MachineAdd dialog = new MachineAdd(main))
            {
                Get<TextBox>(dialog, "machineNameText").Text = "Fan";
                Click(dialog, "okBtn_Click");
            }
            Reopen();
            Select("Equipment\\Plant A", "Pump");
            // Opened as the menu opens it: a refused name leaves the dialog open with what was typed,
            // a good one closes it with OK (the tree is reloaded).
            List<string> seen = new List<string>();
            // Stops a re-entrant tick: PerformClick may show a message box whose modal loop lets
            // the timer tick again inside this handler.
            bool busy = false;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    MachineEdit dialog = Application.OpenForms.OfType<MachineEdit>().SingleOrDefault();
                    // Ticks are skipped while a MessageBoxForm is open, so the dialog is touched
                    // only after the previous message is answered.
                    if (busy || dialog == null || Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")) return;
                    busy = true;
                    TextBox name = Get<TextBox>(dialog, "machineNameText");
                    seen.Add(name.Text);
                    // Index 7 of the first memo list is saved as label 8, as checked at the end.
                    Get<ComboBox>(dialog, "memoList1").SelectedIndex = 7;
                    // The first tick records Pump and types Fan, which exists and is refused,
                    // leaving the dialog open; the second records Fan and types Pump 2, which is
                    // accepted and closes it. A third opening would only be closed.
                    name.Text = seen.Count == 1 ? "Fan" : "Pump 2";
                    if (seen.Count > 2) dialog.Close(); else Get<Button>(dialog, "okBtn").PerformClick();
                    busy = false;
                };
                timer.Start();
                Assert.Equal(new[] { Properties.Resources.msgMachineExistent }, Click(main, "miEditMachine_Click"));
            }
            Assert.Equal(new[] { "Pump", "Fan" }, seen);
            // Paths with two backslashes are machines: the added Fan and the renamed Pump.
            Assert.Equal(new[] { "Equipment\\Plant A\\Fan", "Equipment\\Plant A\\Pump 2" },
                Texts(Tree.Nodes).Where(t => t.Count(c => c == '\\') == 2).OrderBy(t => t));
            Assert.Equal("8", env.Sql("SELECT \"MachineMemo1 Label\" FROM MasterMachine WHERE MachineID = 1"));
        }

        /// <summary>
        /// A second point named Motor with direction A is accepted on the same machine; the first
        /// Motor in the list, the original H one, then becomes Bearing with V.
        /// </summary>
        [Fact]
        public void AddAndEditPoint()
        {
            Select("Equipment\\Plant A\\Pump");
            using (PointAdd dialog = new PointAdd(main, List.Items.Count))
            {
                Get<TextBox>(dialog, "pointNameText").Text = "Motor";
                Click(dialog, "checkA_Click");
                Assert.Equal(new[] { Properties.Resources.msgDataAdded }, Click(dialog, "okBtn_Click"));
            }
            Reopen();
            Select("Equipment\\Plant A\\Pump", "Motor");
            using (PointEdit dialog = new PointEdit(main))
            {
                Get<TextBox>(dialog, "pointNameText").Text = "Bearing";
                Click(dialog, "checkV_Click");
                Click(dialog, "okBtn_Click");
            }
            Reopen();
            Assert.Equal(new[] { "Equipment\\Plant A\\Pump\\Bearing -V", "Equipment\\Plant A\\Pump\\Motor -A" },
                Texts(Tree.Nodes).Where(t => t.Count(c => c == '\\') == 3).OrderBy(t => t));
        }

        [Fact]
        public void DeletePointThenMachineWithItsPoints()
        {
            // A second point, so the machine still has one point after Motor is deleted.
            env.Sql("INSERT INTO MasterPoint (PointID, PointName, MachineID, Direction, Editable) VALUES (2, 'Fan', 1, 'V', 1);");
            Select("Equipment\\Plant A\\Pump\\Motor -H");
            // Afterwards the PointIDs blob starts with ID 2 as four little-endian bytes and its
            // other 140 bytes are zero.
            Click(main, "miDelete_Click");
            // The machine's PointIDs keep only the point that is left.
            Assert.Equal("02000000" + new string('0', 280), env.Sql("SELECT hex(PointIDs) FROM MasterMachine WHERE MachineID = 1"));
            // A file that cannot be deleted (here a folder) stops the cascade, and all of it is rolled back.
            env.Sql("INSERT INTO MeasuredDataOA (OADataID, PointID) VALUES (1, 2);" +
                    "INSERT INTO MeasuredDataFFT (FFTDataID, PointID, Folder_File) VALUES (1, 2, '" + env.Folder + "');");
            Select("Equipment\\Plant A\\Pump");
            // Deleting the machine now raises two messages and removes nothing.
            Assert.Equal(2, Click(main, "miDelete_Click").Count);
            // env.Sql joins columns with |, so one point and one OA row are still there after the
            // rollback.
            Assert.Equal("1|1", env.Sql("SELECT COUNT(*), (SELECT COUNT(*) FROM MeasuredDataOA) FROM MasterPoint"));
            // With no file path the FFT row no longer stops the cascade, so the next delete
            // removes the machine and its point.
            env.Sql("UPDATE MeasuredDataFFT SET Folder_File = NULL;");
            Select("Equipment\\Plant A\\Pump");
            Click(main, "miDelete_Click");
            Assert.Equal(new[] { "Equipment", "Equipment\\Plant A" }, Texts(Tree.Nodes));
            Assert.Equal("0", env.Sql("SELECT COUNT(*) FROM MasterPoint"));
        }

        [Fact]
        public void EditMachineMemoLabels()
        {
            using (MemoLabels dialog = new MemoLabels(MainForm.Level.Machine))
            {
                // Setting the second column of the first row stands for typing a label; OK saves
                // the rows to the machine label table.
                Get<ListView>(dialog, "memoLabelList").Items[0].SubItems[1].Text = "Oil";
                Click(dialog, "okBtn_Click");
            }
            List<Database.MemoMachine> labels;
            DBMemo.GetMachineLabelTable(Database.MasterDBPath, out labels);
            Assert.Equal("Oil", labels[0].MemoLabel);
        }

        /// <summary>Each localizable form opens with a control its code uses placed in its client area and captioned.</summary>
        [Fact]
        public void FormsOpenWithTheirLayout()
        {
            // machineEdit is built while Pump is selected, before the selection moves to Motor for
            // PointEdit.
            Select("Equipment\\Plant A", "Pump");
            Form machineEdit = new MachineEdit(main);
            Select("Equipment\\Plant A\\Pump", "Motor");
            var forms = new List<Tuple<Form, string>>
            {
                Tuple.Create((Form)new PlantAdd(main), "okBtn"), Tuple.Create((Form)new MachineAdd(main), "okBtn"),
                Tuple.Create(machineEdit, "okBtn"), Tuple.Create((Form)new PointAdd(main, 1), "okBtn"),
                Tuple.Create((Form)new PointEdit(main), "okBtn"), Tuple.Create((Form)new MemoLabels(MainForm.Level.Point), "okBtn"),
                Tuple.Create((Form)new SelectMoveForm(1), "okBtn"), Tuple.Create((Form)new MeasGroup(), "groupList"),
                Tuple.Create((Form)new MeasSend(), "groupList"), Tuple.Create((Form)new MeasRecv(), "dataList"),
                Tuple.Create((Form)new GraphOA(Database.OAPickupMode.A, null, 0, null), "zoomInBtn"),
                Tuple.Create((Form)new GraphFFT(Database.PickupMode.A, null, 0, null), "zoomInBtn"),
                Tuple.Create((Form)new GraphWV(Database.PickupMode.A, null, 0, null), "zoomInBtn"),
            };
            foreach (var form in forms)
            {
                using (form.Item1)
                {
                    // The field is looked up on the concrete form type, and it must be a ListView
                    // or carry text.
                    Control control = Get<Control>(form.Item1, form.Item2);
                    Assert.True(control is ListView || control.Text != "", form.Item1.Name);
                    System.Drawing.Rectangle bounds = control.Bounds;
                    // The bounds are shifted by each parent's Left and Top up to the form, giving
                    // client coordinates; the control must have width and lie wholly inside the
                    // client area.
                    for (Control parent = control.Parent; parent != form.Item1; parent = parent.Parent)
                        bounds.Offset(parent.Left, parent.Top);
                    Assert.True(bounds.Width > 0 && form.Item1.ClientRectangle.Contains(bounds), form.Item1.Name + " " + bounds);
                }
            }
        }
    }
}
