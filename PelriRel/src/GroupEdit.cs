/*
 * Lets the user build or re-edit a group of measurement points. The constructor fills a four-level
 * tree of equipment, plants, machines and points, and has the parent group fill the list. addBtn
 * copies points from the selected tree node into the list, and an inline editor sets each row's
 * route number. okBtn_Click tidies and checks the name, collects the point IDs, then either
 * renumbers the routes 1..n or checks the typed ones for range and duplicates before closing with
 * OK. Each row's Tag holds its point ID as a boxed int, and column inspectRouteIndex (4) holds its
 * route number as text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace PelriRel {
	public partial class GroupEdit : Form {
		/// <summary>
		/// Results for the caller: GroupID is the group handed to the constructor, the others are
		/// set when okBtn_Click gets through its checks. RouteNos pairs each row as X = point ID
		/// and Y = inspection route number.
		/// </summary>
		public int GroupID;
		public string GroupName;
		public List<int> PointIDs;
		public List<Point> RouteNos;

		/// <summary>
		/// The tree and the list must be filled before the three Enabled lines at the end, because
		/// they read the text, the tree selection and the list selection left by that setup.
		/// </summary>
		public GroupEdit(Database db, MeasGroup parent, int groupID, string groupName) {
			InitializeComponent();

			string PlantName = Properties.Resources.labelPlantName;
			string MachineName = Properties.Resources.labelMachineName;
			string PointName = Properties.Resources.labelPointName;
			string Direction = Properties.Resources.labelDirection;
			string InspectRoute = Properties.Resources.labelInspectRoute;
			groupList.Columns.Add(PlantName, 100);
			groupList.Columns.Add(MachineName, 100);
			groupList.Columns.Add(PointName, 100);
			groupList.Columns.Add(Direction, 40);
			groupList.Columns.Add(InspectRoute, 65);

			// With the box checked, OK numbers the routes in list order, so a new group needs no
			// typed route numbers.
			orderCheck.CheckState = CheckState.Checked;
			GroupID = groupID;
			GroupName = groupName;
			groupNameText.Text = groupName;
			SetTreeView(db);
			// The parent fills groupList with its current rows; addOnePoint and okBtn_Click cast
			// each row's Tag to int, so those rows must carry the point ID there.
			parent.MakePointList(groupList);
			okBtn.Enabled = groupNameText.TextLength > 0;
			addBtn.Enabled = pointTree.SelectedNode != null;
			deleteBtn.Enabled = groupList.SelectedItems.Count > 0;
		}

		/// <summary>
		/// Builds the tree so that each node's Level matches the type in its Tag: 0 Database, 1
		/// PlantData, 2 MachineData, 3 PointData. addBtn_Click casts the Tag by Level, so that
		/// pairing must hold. Image indexes 0 to 3 follow imageList1's key order. On an exception a
		/// message is shown and the tree may be left partly built.
		/// </summary>
		private void SetTreeView(Database db) {
			try {
				pointTree.Nodes.Clear();

				string Equip = Properties.Resources.labelEquip;
				
				//ノードのイメージ画像設定
				TreeNode tn = pointTree.Nodes.Add("", Equip, 0);
				tn.Tag = db;
				pointTree.TopNode = tn;

				pointTree.ImageList = imageList1;
				for (int i = 0; i < db.PlantDatas.Count; i++) {
					TreeNode tnPlant = tn.Nodes.Add("", db.PlantDatas[i].Name, 1);
					tnPlant.SelectedImageIndex = 1;
					tnPlant.Tag = db.PlantDatas[i];
					for (int j = 0; j < db.PlantDatas[i].Child.Count; j++) {
						TreeNode tnMachine = tnPlant.Nodes.Add("", db.PlantDatas[i].Child[j].Name, 2);
						tnMachine.SelectedImageIndex = 2;
						tnMachine.Tag = db.PlantDatas[i].Child[j];
						for (int k = 0; k < db.PlantDatas[i].Child[j].Child.Count; k++) {
							// The label is the name, " -" and the direction, so a point named
							// "Pump" with direction "V" shows as "Pump -V".
							TreeNode tnPoint = tnMachine.Nodes.Add("", db.PlantDatas[i].Child[j].Child[k].Name + " -" + db.PlantDatas[i].Child[j].Child[k].Direction, 3);
							tnPoint.SelectedImageIndex = 3;
							tnPoint.Tag = db.PlantDatas[i].Child[j].Child[k];
						}
					}
				}
				pointTree.ExpandAll();
			}
			catch (Exception ex) {
				MessageBox.Show(Properties.Resources.msgErrorMakeList + MainForm.ErrorMessageTitle(ex));
			}
		}

		/// <summary>
		/// Adds every point under the selected node. The nested loops are bounded by MachineNum and
		/// PointNum. A false from addOnePoint means the 1000-row limit was reached, and the whole
		/// add stops there; points added up to then stay in the list.
		/// </summary>
		private void addBtn_Click(object sender, EventArgs e) {
			if (pointTree.SelectedNode == null) return;
			try {
				TreeNode tn = pointTree.SelectedNode;
				if (tn.Level == 0) {//設備が選択されている場合
					Database db = (Database)tn.Tag;
					for (int i = 0; i < db.PlantDatas.Count; i++) {
						for (int j = 0; j < db.PlantDatas[i].MachineNum; j++) {
							for (int k = 0; k < db.PlantDatas[i].Child[j].PointNum; k++) {
								if (!addOnePoint(db.PlantDatas[i].Child[j].Child[k]))
									return;
							}
						}
					}
				}
				else if (tn.Level == 1) {//プラントが選択されている場合
					Database.PlantData pd = (Database.PlantData)tn.Tag;
					for (int j = 0; j < pd.MachineNum; j++) {
						for (int k = 0; k < pd.Child[j].PointNum; k++) {
							if (!addOnePoint(pd.Child[j].Child[k]))
								return;
						}
					}
				}
				else if (tn.Level == 2) {//機械が選択されている場合
					Database.MachineData md = (Database.MachineData)tn.Tag;
					for (int k = 0; k < md.PointNum; k++) {
						if (!addOnePoint(md.Child[k]))
							return;
					}
				}
				else if (tn.Level == 3) {//測定点が選択されている場合
					Database.PointData pd = (Database.PointData)tn.Tag;
					addOnePoint(pd);
				}
			}
			catch (Exception ex) {
				MessageBox.Show(Properties.Resources.msgErrorDataAdd + MainForm.ErrorMessageTitle(ex));
			}
		}

		/// <summary>
		/// Returns false only when the list already holds maxGroupItemNum (1000) rows. A point
		/// already in the list returns true without adding anything, so a bulk add skips it and
		/// goes on.
		/// </summary>
		private bool addOnePoint(Database.PointData data) {
			int gcount = groupList.Items.Count;
			//check if #of point exceeds limit
			if (gcount >= maxGroupItemNum) {
				MessageBox.Show(string.Format(Properties.Resources.msgErrorTooManyPointInGroup, maxGroupItemNum));
				return false;
			}
			//check if the point is already registered
			for (int i = 0; i < gcount; i++) {
				if ((int)groupList.Items[i].Tag == data.PointID)
					return true;
			}
			//add the point
			ListViewItem item = groupList.Items.Add(data.Parent.Parent.Name);//plant name
			item.SubItems.Add(data.Parent.Name);//machine name
			item.SubItems.Add(data.Name);//point name
			item.SubItems.Add(data.Direction);//direction
			item.SubItems.Add("0");//inspection route#
			item.Tag = data.PointID;
			return true;
		}

		private void deleteBtn_Click(object sender, EventArgs e) {
			foreach (ListViewItem item in groupList.SelectedItems)
				item.Remove();
		}

		/// <summary>
		/// okBtn carries no DialogResult; the dialog closes with OK only once every check has
		/// passed, so every failed check leaves the dialog open.
		/// </summary>
		private void okBtn_Click(object sender, EventArgs e) {
			try {
				// The length checks run on the text after MainForm.DelSpace. More than 30
				// characters is rejected with a message; an empty name only disables OK and puts
				// focus back on the box.
				groupNameText.Text = MainForm.DelSpace(groupNameText.Text);
				if (groupNameText.Text.Length > 30) {
					MessageBox.Show(string.Format(Properties.Resources.msgErrorNameLength, 30));
					groupNameText.SelectAll();
					groupNameText.Select();
					DialogResult = DialogResult.None;
					return;
				}
				if (groupNameText.Text.Length == 0) {
					okBtn.Enabled = false;
					groupNameText.Select();
					DialogResult = DialogResult.None;
					return;
				}
				// The name lookup runs only when the name differs from GroupName. A result of -1
				// keeps the dialog open with no message here. A positive ID means another group
				// has the name and asks whether to overwrite it. Any other result goes on.
				if (GroupName != groupNameText.Text) {
					int existingGroupID = DBGroup.IsGroupNameExist(Database.MasterDBPath, groupNameText.Text);
					if (existingGroupID == -1) {
						DialogResult = DialogResult.None;
						return;
					}
					if (existingGroupID > 0) {
						if (MessageBox.Show(Properties.Resources.msgOverWriteGroupConfirm, "", MessageBoxButtons.YesNo) != DialogResult.Yes) {
							DialogResult = DialogResult.None;
							return;
						}
					}
				}
				int itemCount = groupList.Items.Count;
				PointIDs = new List<int>();
				foreach (ListViewItem item in groupList.Items) {
					PointIDs.Add((int)item.Tag);
				}
				//Append "ALL" point at the end of each master group
				PointIDs.Add(0);

				// GroupName takes the new text before the route checks. If a later check returns,
				// a second OK finds the names equal and does not run the name lookup again.
				GroupName = groupNameText.Text;
				if (orderCheck.CheckState == CheckState.Checked) {
					//find existing inspect route number
					foreach (ListViewItem item in groupList.Items) {
						// The prompt appears at most once, because of the break. Rows added by
						// addOnePoint hold "0", which is not empty, so any such row triggers the
						// prompt.
						if (item.SubItems[inspectRouteIndex].Text != "") {
							if (MessageBox.Show(this, Properties.Resources.msgResetInspectRoute, "", MessageBoxButtons.YesNo) != DialogResult.Yes) {
								DialogResult = DialogResult.None;
								return;
							}
							break;
						}
					}

					//reset route numbers with subsequent number
					for (int i = 0; i < groupList.Items.Count; i++) {
						// Three rows get 1, 2 and 3 in their current list order. The loop below
						// parses these values again.
						groupList.Items[i].SubItems[inspectRouteIndex].Text = (i + 1).ToString();
					}
				}
				else {
					// Each cell must parse as an int in 1..65535. A parse failure or a value out
					// of range both reach the catch, which shows one message and keeps the dialog
					// open.
					int[] routeNos = new int[itemCount];
					//validate route number
					for (int i = 0; i < itemCount; i++) {
						try {
							routeNos[i] = int.Parse(groupList.Items[i].SubItems[inspectRouteIndex].Text);
							if (routeNos[i] < 1 || routeNos[i] > 65535)
								throw new Exception();
						}
						catch {
							MessageBox.Show(Properties.Resources.msgRouteNosIllegal + "\n" + Properties.Resources.msgInputValidRouteNo);
							DialogResult = DialogResult.None;
							return;
						}
					}
					//duplication check
					int[] sorted = (int[])routeNos.Clone();
					// After sorting, equal values sit next to each other. For example 3,1,3 sorts
					// to 1,3,3, and the message names 3.
					Array.Sort(sorted);
					for (int i = 1; i < itemCount; i++) {
						if (sorted[i] == sorted[i - 1]) {
							MessageBox.Show(Properties.Resources.msgRouteNotDuplicated + sorted[i]);
							DialogResult = DialogResult.None;
							return;
						}
					}
				}
				// X is the point ID from Tag and Y is the route number. Both paths above have
				// already made sure each cell parses.
				RouteNos = new List<Point>();
				for (int i = 0; i < itemCount; i++) {
					Point p = new Point();
					p.X = (int)groupList.Items[i].Tag;
					p.Y = int.Parse(groupList.Items[i].SubItems[inspectRouteIndex].Text);
					RouteNos.Add(p);
				}
				// Setting OK closes the modal dialog; every earlier return leaves it open.
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex) {
				// Any unexpected exception shows a message and leaves DialogResult short of OK, so
				// the dialog stays open.
				MessageBox.Show(MainForm.ErrorMessageTitle(ex));
			}
		}



		//=========================
		//点検順サブ項目の編集
		private void groupList_MouseClick(object sender, MouseEventArgs e) {
			// Only a left click on the route column opens the editor. editSubItem keeps the
			// clicked cell so that edit1_FinishEdit can write to it. MaxLength 5 fits 65535.
			// Exceptions are ignored without a message.
			try {
				// コントロール上のクリック位置の情報を取得する
				var hit = groupList.HitTest(e.X, e.Y);

				// クリック位置が点検順の列か？
				if (hit.SubItem != null && e.Button == MouseButtons.Left
					&& ListViewEdit.GetSubitemIndex(groupList, e.X) == inspectRouteIndex) {
					editSubItem = hit.SubItem;
					// サブ項目の編集フォームを表示する
					ListViewEdit edit1 = new ListViewEdit(groupList, hit.Item, inspectRouteIndex);
					edit1.FinishEdit += this.edit1_FinishEdit;
					edit1.MaxLength = 5;
					edit1.ImeMode = ImeMode.Disable;
					edit1.Show();
				}
			}
			catch { }
		}
		// 点検順のエディットで編集が完了した時に呼び出される
		private void edit1_FinishEdit(object sender, ListViewEdit.EditEventArgs e) {
			// Text that is not numeric leaves the old value. Text such as "1.5" passes IsNumeric
			// but later fails int.Parse in okBtn_Click when orderCheck is unchecked.
			if (Microsoft.VisualBasic.Information.IsNumeric(e.EditText)) {
				editSubItem.Text = e.EditText;
			}
		}

		private void groupNameText_TextChanged(object sender, EventArgs e) {
			okBtn.Enabled = groupNameText.TextLength > 0;
		}

		private void pointTree_AfterSelect(object sender, TreeViewEventArgs e) {
			addBtn.Enabled = pointTree.SelectedNode != null;
		}

		private void groupList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) {
			deleteBtn.Enabled = groupList.SelectedItems.Count > 0;
		}

		/// <summary>再編集対象のグループに含まれる測定点数</summary>
		public int PointNum {
			get { return groupList.Items.Count; }
		}
	}
}
