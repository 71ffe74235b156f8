/*
 * Lists the measurement groups read from the master database and shows the points of the selected
 * group, with a context menu to edit, add or delete groups. The lists stay empty until a caller
 * runs MakeGroupList. That call rebuilds the groups buffer and the group list view together, and
 * each row's Tag holds that group's index in the buffer. Edit and add open GroupEdit, save the
 * result with DBGroup.SetGroup, rebuild the list, then run a Progress background job with the
 * dialog's route numbers. Point rows are filled through the owner's GetPointData, so the Owner
 * must be a MainForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelriRel
{
    /// <summary>
    /// 計測グループ編集画面
    /// </summary>
    public partial class MeasGroup : Form
    {
        /// <summary>
        /// Passed to GroupEdit by the edit and add handlers, so the caller sets it before the user
        /// can open the context menu.
        /// </summary>
        public Database Db;
        /// <summary>
        /// Row Tags index into this buffer, so it must only be refilled together with groupList, as
        /// MakeGroupList does.
        /// </summary>
        private List<Database.Group> groups;

        /// <summary>
        /// Column headers come from localized resources, and the widths are in pixels; pointList
        /// gets four columns to match the four values added per row in
        /// groupList_SelectedIndexChanged.
        /// </summary>
        public MeasGroup()
        {
            InitializeComponent();

            string init_meas_group_list = Properties.Resources.labelGroupName;
            string init_point_list_col1 = Properties.Resources.labelPlantName;
            string init_point_list_col2 = Properties.Resources.labelMachineName;
            string init_point_list_col3 = Properties.Resources.labelPointName;
            string init_point_list_col4 = Properties.Resources.labelDirection;

            this.groupList.Columns.Add(init_meas_group_list, 500);

            this.pointList.Columns.Add(init_point_list_col1, 140);
            this.pointList.Columns.Add(init_point_list_col2, 140);
            this.pointList.Columns.Add(init_point_list_col3, 140);
            this.pointList.Columns.Add(init_point_list_col4, 80);


            // Items are looked up by their designer Name, so renaming a menu item in the designer
            // breaks these lookups.
            this.contextMenuStrip1.Items["miEdit"].Text = Properties.Resources.miEdit;
            this.contextMenuStrip1.Items["miAdd"].Text = Properties.Resources.miAdd;
            this.contextMenuStrip1.Items["miDelete"].Text = Properties.Resources.miDelete;

            // 計測グループ情報取得用バッファを確保
            this.groups = new List<Database.Group>();
        }

        /// <summary>
        /// 計測グループ一覧表作成
        /// </summary>
        /// <param name="initIndex">選択初期位置</param>
        /// <returns>成功したらtrue</returns>
        public bool MakeGroupList(int initIndex)
        {
            // Any exception, from the database or from the final selection, is reported in a
            // message box and turned into a false return, which the edit and add handlers use to
            // stop before starting the progress job.
            try
            {
                int i;

                // Clearing both views and the buffer first keeps row Tags and buffer indices from
                // pointing at stale groups.
                this.groupList.Items.Clear();
                this.pointList.Items.Clear();
                this.groups.Clear();

                // 計測グループ名一覧を読み込む
                DBGroup.GetGroupData(Database.MasterDBPath, this.groups);

                // リストビューに計測グループ名を追加
                int groupsCount = groups.Count;
                // groupList sorts rows by name, so a row's display position can differ from its
                // buffer index; the Tag keeps the buffer index. For example, if groups B then A
                // are loaded, A is shown first but carries Tag 1.
                for (i = 0; i < groupsCount; i++)
                {
                    ListViewItem lvItem = this.groupList.Items.Add(this.groups[i].GroupName);
                    lvItem.Tag = i;
                }

                // なぜがListviewItemのコレクションがnullになることがある
                if (this.groupList.Items != null && initIndex < this.groupList.Items.Count)
                {
                    // initIndex is a position in the sorted view, and selecting the row raises
                    // SelectedIndexChanged, which fills pointList. An index equal to or past the
                    // row count selects nothing and leaves pointList empty.
                    this.groupList.Items[initIndex].Selected = true;
                }
                return (true);
            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.msgErrorMakeList + MainForm.ErrorMessageTitle(er));
                return (false);
            }
        }

        /// <summary>
        /// Works only when a row is selected; otherwise it does nothing.
        /// </summary>
        private void miEdit_Click(object sender, EventArgs e)
        {
            int groupId;

            try
            {
                // 計測グループが選択中なら
                if (groupList.SelectedItems.Count > 0)
                {
                    // 計測グループIDを取得
                    ListViewItem lvItem = groupList.SelectedItems[0];
                    // The Tag is the buffer index written by MakeGroupList, and it is used to read
                    // the group's database ID.
                    groupId = this.groups[(int)lvItem.Tag].GroupID;

                    // 計測グループ名編集のダイアログを開く
                    using (GroupEdit f = new GroupEdit(this.Db, this, groupId, lvItem.Text))
                    {
                        // OKボタンが押されたら
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            // 計測グループ名/ポイント編集
                            Database.Group group = new Database.Group();
                            // The new group record keeps the old ID, so SetGroup stores the new
                            // name and point IDs under the same group.
                            group.GroupID = groupId;
                            group.GroupName = f.GroupName;
                            group.PointID = f.PointIDs;

                            DBGroup.SetGroup(Database.MasterDBPath, group);
                            // 計測グループ名一覧を表示
                            if (MakeGroupList(groupList.SelectedIndices[0]) == false) return;

                            // The dialog's point count sizes both the worker's step count and the
                            // Progress dialog, and its route numbers go to the worker as the job's
                            // object.
                            int logNum = f.PointNum;
                            Progress.WorkerArgs _args = new Progress.WorkerArgs();
                            _args.procType = Progress.ProcType.Group;
                            _args.DataNum = logNum;
                            _args.Name = Database.MasterDBPath;
                            _args.Id = group.GroupID;
                            _args.Object = f.RouteNos;
                            using (Progress progress = new Progress(logNum))
                            {
                                // The worker is started before ShowDialog because ShowDialog
                                // blocks this handler until the Progress dialog closes.
                                progress.backgroundWorker1.RunWorkerAsync(_args);
                                progress.ShowDialog();
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.msgErrorDataEdit + MainForm.ErrorMessageTitle(er));
            }
        }

        /// <summary>
        /// GroupEdit receives the selected group's ID, or 0 when no row is selected or the row has
        /// no Tag.
        /// </summary>
        private void miAdd_Click(object sender, EventArgs e)
        {
            int groupId = 0;

            try
            {
                // 計測グループが選択中なら
                if ((groupList.SelectedItems.Count > 0) &&(groupList.SelectedItems[0].Tag!= null))
                {
                    groupId = groups[(int)groupList.SelectedItems[0].Tag].GroupID;
                }

                // 計測グループ名編集のダイアログを開く
                using (GroupEdit f = new GroupEdit(Db,this,groupId,""))
                {
                    // OKボタンが押されたら
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        // 計測グループ名を取得し、追加
                        // すでに登録されているなら終了
                        Database.Group group = new Database.Group();
                        // A negative result from IsGroupNameExist ends the handler without saving;
                        // a non-negative result becomes the ID of the group that is written.
                        if ((groupId = DBGroup.IsGroupNameExist(Database.MasterDBPath, f.GroupName)) >= 0)
                        {
                            group.GroupID = groupId;
                        }
                        else
                        {
                            return;
                        }
                        group.GroupName = f.GroupName;
                        group.PointID = f.PointIDs;
                        DBGroup.SetGroup(Database.MasterDBPath, group);

                        // 計測グループ名一覧を表示
                        if (MakeGroupList(groupList.Items.Count) == false) return;

                        int logNum = f.PointNum;
                        Progress.WorkerArgs _args = new Progress.WorkerArgs();
                        _args.procType = Progress.ProcType.Group;
                        _args.DataNum = logNum;
                        _args.Name = Database.MasterDBPath;
                        _args.Id = group.GroupID;
                        _args.Object = f.RouteNos;
                        using (Progress progress = new Progress(logNum))
                        {
                            progress.backgroundWorker1.RunWorkerAsync(_args);
                            progress.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.msgErrorDataAdd + MainForm.ErrorMessageTitle(er));
            }
        }

        /// <summary>
        /// 削除ボタン押下時の削除処理
        /// </summary>
        private void miDelete_Click(object sender, EventArgs e)
        {
            // The Opening handler disables this item when no row is selected, so SelectedItems[0]
            // is expected to exist; if it does not, the exception ends in the error message below.
            try
            {
                // 削除する計測グループの計測グループIDを取得
                if (System.Windows.Forms.MessageBox.Show(this.groupList.SelectedItems[0].Text + Properties.Resources.msgDeleteConfirm,"", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    if (groupList.SelectedItems[0].Tag != null)
                    {
                        // The Tag maps the selected row to its buffer entry to get the ID that is
                        // passed to Database.DeleteGroup.
                        int DeleteGroupID = groups[(int)groupList.SelectedItems[0].Tag].GroupID;
                        // 選択している計測グループを削除
                        Database.DeleteGroup(Database.MasterDBPath, DeleteGroupID);

                        // 計測グループ名一覧を表示
                        MakeGroupList(0);
                    }
                }
            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.msgErrorDataDelete + MainForm.ErrorMessageTitle(er));
            }
        }

        /// <summary>
        /// Runs each time the menu opens, so the enabled states always match the current selection.
        /// Add stays available even with nothing selected.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // 計測グループリストビュー一つ以上が選択中なら編集か削除を実行可能
            if (this.groupList.SelectedItems.Count > 0)
            {
                this.contextMenuStrip1.Items["miEdit"].Enabled = true;
                this.contextMenuStrip1.Items["miAdd"].Enabled = true;
                this.contextMenuStrip1.Items["miDelete"].Enabled = true;
            }
            else
            {
                this.contextMenuStrip1.Items["miEdit"].Enabled = false;
                this.contextMenuStrip1.Items["miAdd"].Enabled = true;
                this.contextMenuStrip1.Items["miDelete"].Enabled = false;
            }
        }

        /// <summary>
        /// Fills pointList from the buffered point IDs of each selected row. A cast failure on
        /// Owner, or a failing lookup, is reported in a message box.
        /// </summary>
        private void groupList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // 選択したグループの一覧を表示
                // ポイント情報はDBにあるものを優先し、
                // 情報が無い場合はファイルより情報を取ってくる
                MainForm form = (MainForm)Owner;
                pointList.Items.Clear();
                foreach (ListViewItem lvItem in groupList.SelectedItems)
                {
                    if (lvItem.Tag != null)
                    {
                        // IDs of zero or less are skipped, so a group's points are the positive
                        // entries only.
                        foreach (int ptID in groups[(int)lvItem.Tag].PointID)
                        {
                            if (ptID > 0)
                            {
                                string plantName = "", machineName = "", pointName = "", direction = "";
                                form.GetPointData(ptID, ref plantName, ref machineName, ref pointName, ref direction);
                                ListViewItem lv = this.pointList.Items.Add(plantName);
                                lv.SubItems.Add(machineName);
                                lv.SubItems.Add(pointName);
                                lv.SubItems.Add(direction);
                                // The point ID is kept in the Tag so later code can read the ID
                                // without parsing the row text.
                                lv.Tag = ptID;
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.msgErrorMakeList + MainForm.ErrorMessageTitle(er));
            }
        }

        /// <summary>
        /// ポイントID一覧をリストビューに表示する
        /// </summary>
        /// <param name="listView">ポイントID表示先のリストビューコントロール</param>
        /// <returns>処理の成否</returns>
        public bool MakePointList(ListView listView)
        {
            // Fills a caller's list view with five columns: the four point fields plus a route
            // number. It returns true after the first selected row that has a Tag, or false when
            // no row qualifies; exceptions are reported in a message box and also give false.
            try
            {
                MainForm form = (MainForm)Owner;

                listView.Items.Clear();
                foreach (ListViewItem lvItem in this.groupList.SelectedItems)
                {
                    if (lvItem.Tag != null)
                    {
                        List<Point> routes;
                        // Each Point in routes pairs a point ID in X with a route number in Y for
                        // this group.
                        Database.GetInspectRoute(Database.MasterDBPath, this.groups[(int)lvItem.Tag].GroupID, out routes);

                        // 選択したグループの一覧を表示
                        // ポイント情報はDBにあるものを優先し、
                        // 情報が無い場合はマシンと設備の情報をファイルから取ってくる
                        foreach (int ptID in this.groups[(int)lvItem.Tag].PointID)
                        {
                            if (ptID > 0)
                            {
                                string plantName = "", machineName = "", pointName = "", direction = "";
                                form.GetPointData(ptID, ref plantName, ref machineName, ref pointName, ref direction);
                                ListViewItem lv = listView.Items.Add(plantName);
                                lv.SubItems.Add(machineName);
                                lv.SubItems.Add(pointName);
                                lv.SubItems.Add(direction);
                                string route = "";
                                // This is a linear search that keeps the first match. A point with
                                // no entry gets an empty route cell, so every row still has five
                                // columns.
                                for (int i = 0; i < routes.Count; i++)
                                {
                                    if (routes[i].X == ptID)
                                    {
                                        route = routes[i].Y.ToString();
                                        break;
                                    }
                                }
                                lv.SubItems.Add(route);
                                lv.Tag = ptID;
                            }
                        }
                        // Returning here means only the first tagged selected group is listed,
                        // even when several rows are selected.
                        return (true);
                    }
                }
                return (false);
            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.msgErrorMakeList + MainForm.ErrorMessageTitle(er));
                return (false);
            }
        }
    }
}
