/*
 * Lets the user pick one measurement group, since multi-select is off, and send its points to the
 * interface database. MakeGroupList loads the groups and selects the first row, which fills
 * pointList through SelectedIndexChanged. Sending checks the dongle and that the interface
 * database file exists, and asks before removing measured data. It then looks up the group ID by
 * name, collects the point IDs from pointList's Tags and runs a Progress background job of type
 * Send. The Send item is enabled only when a group is selected and has points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

namespace PelriRel
{
    /// <summary>
    /// 計測グループ送信画面
    /// </summary>
    public partial class MeasSend : Form
    {
        /// <summary>
        /// Group records in load order; each groupList row's Tag is an index into this list.
        /// </summary>
        private List<Database.Group> groups;

        public MeasSend()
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

            this.contextMenuStrip1.Items["miSend"].Text = Properties.Resources.miSend;

            this.groups = new List<Database.Group>();
        }

        /// <summary>
        /// 計測グループ一覧表作成
        /// </summary>
        public void MakeGroupList()
        {
            // Errors from loading the groups are reported in a message box, not thrown.
            try
            {
                int i;

                // 計測グループ情報を取得
                this.groups.Clear();
                DBGroup.GetGroupData(Database.MasterDBPath, this.groups);

                // リストビューに計測グループ名を追加
                int groupsCount = groups.Count;
                for (i = 0; i < groupsCount; i++)
                {
                    ListViewItem lvItem = this.groupList.Items.Add(this.groups[i].GroupName);
                    // The list view sorts by name, so the Tag keeps the buffer index for
                    // SelectedIndexChanged.
                    lvItem.Tag = i;
                }

                // 頭の計測グループ名を選択
                if (this.groupList.Items.Count > 0)
                {
                    // Selecting the first sorted row raises SelectedIndexChanged, so pointList is
                    // filled without the user clicking.
                    this.groupList.Items[0].Selected = true;
                }
            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.msgErrorMakeList + MainForm.ErrorMessageTitle(er));
            }
        }

        /// <summary>
        /// 送信ボタン押下時の処理
        /// </summary>
        private void miSend_Click(object sender, EventArgs e)
        {
            // Stays 0 if no row is found selected in the loop below.
            int groupId = 0;

            // 機器認証チェック
            // ドングル
            string PublicKey = "<RSAKeyValue><Modulus>qTTtAqYkfAlqqrX8uTX1NFsw2SOVZtySC6v8mntWXTDELN6ijtjpLEyA4t/E++sYHQ2MWAnJcTllq3PBBB4ssq8IrPly5d1U1qraX9SMLM7MgMKrefb/b+g3YirQsGN9+5eqNuWNJQjNlV4IkztAvDRz3yxNdg1MrnuesoukD7E=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
            string FileName = "be59fdafae78400ca3d82921894813b9.ath";
            // Any result other than LicenseOK shows a message and ends the handler before either
            // database is touched.
            Dongle.DongleUtility.VerifyResult JudgeResult = Dongle.DongleUtility.VerifyDongle(PublicKey, FileName);

            if (JudgeResult.VerifyState != Dongle.VerifyState.LicenseOK)
            {
                System.Windows.Forms.MessageBox.Show("Please insert USB key to PC for DB-2012 program.");
                return;
            }

            try
            {
                // 電送用デバイスファイルを確認し、なければ終了
                if (File.Exists(Database.InterfaceDBPath) == false)
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.msgFileNotFound + "\n" + Database.InterfaceDBPath);
                    return;
                }

                // ID情報を取得
                if ((Database.HasMesuredData(Database.InterfaceDBPath) == true))
                {

                    // トレンド情報があったらファイル削除
                    if (System.Windows.Forms.MessageBox.Show(this, Properties.Resources.msgDeleteMeasuredDataConfirm, Properties.Resources.msgDeleteData, MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        return;
                    }
                    else
                    {
                        // 計測データ削除
                        Database.RemoveMeasuredData(Database.InterfaceDBPath);
                    }
                }

                // トレンドファイル情報削除
                Database.removeInfoData(Database.InterfaceDBPath);

                // 計測グループIDを求める
                int i;
                // The ID is looked up by the row's name in the master database rather than through
                // the Tag. Since multi-select is off, the loop stops at the one selected row.
                for (i = 0; i < this.groupList.Items.Count; i++)
                {
                    if (this.groupList.Items[i].Selected == true)
                    {
                        groupId = DBGroup.IsGroupNameExist(Database.MasterDBPath, this.groupList.Items[i].Text);
                        break;
                    }
                }

                // 選択計測グループのポイント情報と比較し、
                // 電送用デバイスのデータファイルに無いものの情報は削除する
                int ptNum = pointList.Items.Count;
                // Only positive IDs were put in pointList, so every entry here is a point of the
                // selected group. The Opening handler ensures there is at least one point.
                int[] ptIDs = new int[ptNum];
                for (i = 0; i < ptNum; i++)
                {
                    ptIDs[i] = (int)pointList.Items[i].Tag;
                }

                Progress.WorkerArgs _args = new Progress.WorkerArgs();
                _args.procType = Progress.ProcType.Send;
                // One extra step beyond the point count: 3 points give 4 steps, and the Progress
                // dialog is sized the same way.
                _args.DataNum = ptNum + 1;
                _args.Name = Database.MasterDBPath;
                _args.Name2 = Database.InterfaceDBPath;
                _args.Object = ptIDs;
                _args.Id = groupId;
                using (Progress progress = new Progress(ptNum + 1))
                {
                    progress.backgroundWorker1.RunWorkerAsync(_args);
                    progress.ShowDialog();
                }
                // Shown once the Progress dialog has returned, whatever the worker's outcome.
                System.Windows.Forms.MessageBox.Show(Properties.Resources.msgSendCompleted);
            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.msgErrorTransfer + MainForm.ErrorMessageTitle(er));
            }
        }

        private void groupList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // 選択したグループの一覧を表示
                // ポイント情報はDBにあるものを優先し、
                // 情報が無い場合はマシンと設備の情報をファイルから取ってくる
                MainForm form = (MainForm)Owner;
                pointList.Items.Clear();
                foreach (ListViewItem lvItem in groupList.SelectedItems)
                {
                    // The Tag is cast without a null check, because every row here comes from
                    // MakeGroupList, which always sets it.
                    foreach (int ptID in this.groups[(int)lvItem.Tag].PointID)
                    {
                        if (ptID > 0)
                        {
                            string plantName = "", machineName = "", pointName = "", direction = "";
                            form.GetPointData(ptID, ref plantName, ref machineName, ref pointName, ref direction);
                            ListViewItem lv = this.pointList.Items.Add(plantName);
                            lv.SubItems.Add(machineName);
                            lv.SubItems.Add(pointName);
                            lv.SubItems.Add(direction);
                            lv.Tag = ptID;
                        }
                    }
                }
            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.msgErrorMakeList + MainForm.ErrorMessageTitle(er));
            }
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            foreach (ToolStripItem item in this.contextMenuStrip1.Items)
            {
                // Both conditions are needed: a selected group whose point list is empty leaves
                // the menu disabled.
                item.Enabled = (this.groupList.SelectedItems.Count > 0) && (this.pointList.Items.Count > 0);
            }
        }
    }
}
