/*
 * Lets the user pick one measurement point from a plant, machine and point tree that is read from
 * a new Database on Load. The node whose ID was passed to the constructor starts out selected.
 * okBtn's DialogResult is OK, so the dialog closes with OK even when no point is selected.
 * okBtn_Click copies the chosen ID only for a level-3 node; otherwise SelectPointID keeps its
 * starting value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelriRel {
	public partial class SelectMoveForm : Form {
		internal const int MAX = 6;
		private Database db;
		/// <summary>
		/// These index imageList slots 4 to 6, after the four tree icons at 0 to 3.
		/// </summary>
		internal const int OA_IMAGE = 4;
		internal const int FFT_IMAGE = 5;
		internal const int WV_IMAGE = 6;

		public class DetailData {
			public DetailData() {
				OaDataList = new List<Database.OAData>();
			}
			public string PlantName { get; set; }
			public string MacheneName { get; set; }
			public string PointName { get; set; }
			public string Direction { get; set; }
			public string ModeName { get; set; }
			public string PickupTypeName { get; set; }
			public int PointID { get; set; }
			public int Mode { get; set; }
			public List<Database.OAData> OaDataList { get; set; }
		}

		Dictionary<string, object> SelectedDataList = new Dictionary<string, object>();

		int selectPointID = 0;

		public SelectMoveForm(int pointID) {
			InitializeComponent();

			selectPointID = pointID;
		}

		/// <summary>
		/// If ReadDatabase returns false the tree stays empty, and OK returns the starting point
		/// ID.
		/// </summary>
		private void SelectMoveForm_Load(object sender, EventArgs e) {
			db = new Database();
			// DBから取得できるか？
			if (db.ReadDatabase()) {
				// treeViewのセット
				SetTreeView(db);
			}

		}

		private void okBtn_Click(object sender, EventArgs e) {
			// 測定点が選択されているか？
			TreeNode selectTN = this.treeView1.SelectedNode;
			Database.PointData pd = selectTN == null ? null : selectTN.Tag as Database.PointData;
			// Level below 3 means the equipment, a plant or a machine is selected; only point
			// nodes carry PointData.
			if (selectTN == null || selectTN.Level < 3)
				return;

			selectPointID = pd.PointID;
		}
		// treeViewのセット
		private void SetTreeView(Database db) {
			treeView1.Nodes.Clear();
			// With no plants the tree is left empty, and ImageList and TopNode are not set.
			if (db.PlantDatas.Count == 0) {
				return;
			}

			this.treeView1.ImageList = imageList;

			//ノードのイメージ画像設定
			string Equip = Properties.Resources.labelEquip;
			
			// The keys "equip", "plant", "machine" and "point" are shared by every node of their
			// level, so they cannot find a single node.
			TreeNode tn = this.treeView1.Nodes.Add("equip", Equip, 0);
			tn.Tag = db;	// 設備ノードにはDatabaseを格納する
			this.treeView1.TopNode = tn;
			
			for (int i = 0; i < db.PlantDatas.Count; i++) {
				TreeNode tnPlant = tn.Nodes.Add("plant", db.PlantDatas[i].Name, 1);
				tnPlant.SelectedImageIndex = 1;
				tnPlant.Tag = db.PlantDatas[i];
				for (int j = 0; j < db.PlantDatas[i].Child.Count; j++) {
					TreeNode tnMachine = tnPlant.Nodes.Add("machine", db.PlantDatas[i].Child[j].Name, 2);
					tnMachine.SelectedImageIndex = 2;
					tnMachine.Tag = db.PlantDatas[i].Child[j];
					for (int k = 0; k < db.PlantDatas[i].Child[j].Child.Count; k++) {
						TreeNode tnPoint = tnMachine.Nodes.Add("point", db.PlantDatas[i].Child[j].Child[k].Name + " -" + db.PlantDatas[i].Child[j].Child[k].Direction, 3);
						tnPoint.SelectedImageIndex = 3;
						tnPoint.Tag = db.PlantDatas[i].Child[j].Child[k];
						int pointId = db.PlantDatas[i].Child[j].Child[k].PointID;
						// このPointIDがselectPointIDと一致すればこのノードを選択状態に
						if (selectPointID == pointId) {
							this.treeView1.SelectedNode = tnPoint;
						}
					}
				}
			}
			// Treeを展開
			this.treeView1.TopNode.Expand();
			// The root and the two levels below it are expanded, so every point node is visible.
			foreach (TreeNode tn1 in this.treeView1.TopNode.Nodes) {
				tn1.Expand();
				foreach (TreeNode tn2 in tn1.Nodes) {
					tn2.Expand();
				}
			}
			// 選択している項目(今回は常に測定点)が表示されるようにスクロールされた状態で表示する
			this.ActiveControl = this.treeView1;
			if (this.treeView1.SelectedNode != null)
				this.treeView1.SelectedNode.EnsureVisible();
		}

		public int SelectPointID {
			get { return selectPointID; }
			set { selectPointID = value; }
		}


	}
}
