/*
 * Builds a checkable tree of every plant, machine and point read from the database and offers the
 * OA pickup modes. On OK it reads each ticked point's OA data, keeps only the records valid for
 * the chosen mode, and collects one DetailData per point into SelectDataList. The form closes with
 * OK only when between 1 and SelectMoveForm.MAX points are ticked. A ticked point with no matching
 * record is dropped silently, so the list can still be empty after OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PelriRel
{
    /// <summary>
    /// Picks 1 to SelectMoveForm.MAX points and one OA pickup mode for MultipleGraphOAForm.
    /// </summary>
    public partial class SelectPointsForm : Form
    {
        /// <summary>The checked points that have OA data of the chosen mode.</summary>
        public List<SelectMoveForm.DetailData> SelectDataList { get; } = new List<SelectMoveForm.DetailData>();

        public SelectPointsForm()
        {
            InitializeComponent();
            // SelectedIndex is later used directly as the mode number, so the list must hold the
            // enum names in their declared order, cut off at modeNum.
            modeList.Items.AddRange(Enum.GetNames(typeof(Database.OAPickupMode)).Take((int)Database.OAPickupMode.modeNum).ToArray());
            modeList.SelectedIndex = 0;

            Database db = new Database();
            db.ReadDatabase();
            // Tree levels are 0 for this root, 1 for a plant, 2 for a machine and 3 for a point.
            // Only the point nodes carry a Tag, and okBtn_Click reads it back as PointData.
            TreeNode tn = pointTree.Nodes.Add("", Properties.Resources.labelEquip);
            foreach (Database.PlantData plant in db.PlantDatas)
            {
                TreeNode tnPlant = tn.Nodes.Add("", plant.Name);
                foreach (Database.MachineData machine in plant.Child)
                {
                    TreeNode tnMachine = tnPlant.Nodes.Add("", machine.Name);
                    foreach (Database.PointData point in machine.Child)
                    {
                        tnMachine.Nodes.Add("", point.Name + " -" + point.Direction).Tag = point;
                    }
                }
            }
            pointTree.ExpandAll();
        }

        private IEnumerable<TreeNode> CheckedPoints(TreeNodeCollection nodes)
        {
            // Recurses down to level 3 and yields the ticked point nodes. Ticking a plant or
            // machine node selects nothing on its own, because TreeView does not pass a check
            // state on to child nodes.
            return nodes.Cast<TreeNode>().SelectMany(n => n.Level == 3 ? (n.Checked ? new[] { n } : new TreeNode[0]) : CheckedPoints(n.Nodes));
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            List<TreeNode> points = CheckedPoints(pointTree.Nodes).ToList();
            if (points.Count == 0 || points.Count > SelectMoveForm.MAX)
            {
                MessageBox.Show(string.Format(Properties.Resources.msgSelectPoints, SelectMoveForm.MAX));
                return;
            }

            int mode = modeList.SelectedIndex;
            // Cleared on each accepted click, so pressing OK again rebuilds the list instead of
            // appending to it.
            SelectDataList.Clear();
            foreach (TreeNode node in points)
            {
                Database.PointData point = (Database.PointData)node.Tag;
                List<Database.OAData> oaDatas = new List<Database.OAData>();
                DBMeasData.ReadOAData(Database.MasterDBPath, point.PointID.ToString(), oaDatas);
                // The position i of a record in the list as read is the first index into
                // IsValidPickup. With three records and only [1, mode] true, one record remains.
                oaDatas = oaDatas.Where((d, i) => DBMeasData.IsValidPickup[i, mode]).ToList();
                if (oaDatas.Count == 0)
                {
                    continue;
                }
                SelectDataList.Add(new SelectMoveForm.DetailData
                {
                    PlantName = node.Parent.Parent.Text,
                    MacheneName = node.Parent.Text,
                    PointName = point.Name,
                    Direction = point.Direction,
                    ModeName = modeList.Text,
                    PickupTypeName = oaDatas[0].PickupTypeName,
                    PointID = point.PointID,
                    Mode = mode,
                    OaDataList = oaDatas,
                });
            }
            // Setting DialogResult closes the modal form. The early return above leaves
            // DialogResult unset, so the form stays open.
            DialogResult = DialogResult.OK;
        }
    }
}
