/*
 * Edits the memo label texts for either machine or point level, chosen in the constructor, which
 * loads the matching table from the master database. Each row shows the label ID and its text. A
 * left click on the text column opens an inline editor, and when editing finishes the cleaned and
 * shortened text is written into the clicked cell. On OK, row i's text is copied into element i of
 * the loaded list and the whole table is saved, so the row order must match the list order; the
 * list view has no sorting set. Any other level loads and saves nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PelriRel
{
    public partial class MemoLabels : Form
    {
        /// <summary>
        /// Set by the click handler and written by edit1_FinishEdit, so it always refers to the
        /// cell of the most recent edit.
        /// </summary>
        private ListViewItem.ListViewSubItem editSubItem;	// 編集対象のサブアイテム

        private MainForm.Level objectLevel;                 // ポイントやマシンの場合の分岐

        /// <summary>
        /// Column 0 holds the label ID and column 1 the editable label text.
        /// </summary>
        private const int subItemIndex = 1;
        private List<Database.MemoMachine> memoMachines;
        private List<Database.MemoPoint> memoPoints;
        /// <summary>
        /// The editor accepts up to 256 characters, but the stored label is cut to maxLabelLength
        /// when editing finishes.
        /// </summary>
        private const int maxInputLength = 256;
        private const int maxLabelLength = 20;

        public MemoLabels(MainForm.Level level)
        {
            InitializeComponent();

            String colMemo = Properties.Resources.labelMemoLabel;

            memoLabelList.Columns.Add("", 50);
            memoLabelList.Columns.Add(colMemo, 200);

            // The level is kept so that okBtn_Click writes back the same table that was loaded
            // here.
            objectLevel = level;
            if (level == MainForm.Level.Machine)
            {
                this.Text = Properties.Resources.labelMachineMemoLabelEdit;
                DBMemo.GetMachineLabelTable(Database.MasterDBPath, out memoMachines);
                foreach (Database.MemoMachine memoMachine in memoMachines)
                {
                    ListViewItem lvItem = memoLabelList.Items.Add(memoMachine.MachineMemoLabelID.ToString());
                    lvItem.SubItems.Add(memoMachine.MemoLabel);
                }
            }
            else if (level == MainForm.Level.Point)
            {
                this.Text = Properties.Resources.labelPointMemoLabelEdit;
                DBMemo.GetPointLabelTable(Database.MasterDBPath, out memoPoints);
                foreach (Database.MemoPoint memoPoint in memoPoints)
                {
                    ListViewItem lvItem = memoLabelList.Items.Add(memoPoint.PointMemoLabelID.ToString());
                    lvItem.SubItems.Add(memoPoint.MemoLabel);
                }
            }
        }

        private void memoLabelList_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // クリックした位置を取得する
                ListViewHitTestInfo info = memoLabelList.HitTest(e.X, e.Y);
                // Clicks outside any cell, and all non-left buttons, are ignored.
                if(info.SubItem != null)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // N列目の場合編集可能
                        bool isTarget = false;
                        switch (subItemIndex)
                        {
                            case 1:
                                // GetSubitemIndex maps the click's x coordinate to a column, so
                                // only clicks in the text column open the editor.
                                if (ListViewEdit.GetSubitemIndex(memoLabelList, e.X) == subItemIndex) isTarget = true;
                                break;
                        }
                        if (isTarget == true)
                        {
                            this.editSubItem = info.SubItem;

                            ListViewEdit edit = new ListViewEdit(memoLabelList, info.Item, subItemIndex);
                            // The handler is tied to this editor instance; editSubItem was saved
                            // first so the handler knows which cell to update.
                            edit.FinishEdit += new ListViewEdit.EditEventHandler(edit1_FinishEdit);
                            edit.MaxLength = maxInputLength;
                            edit.Show();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void edit1_FinishEdit(object sender, ListViewEdit.EditEventArgs e)
        {
            // Text is passed through MainForm.DelSpace before the length check. For example, a
            // 25-character result keeps its first 20 characters.
            this.editSubItem.Text = MainForm.DelSpace(e.EditText);
            if (this.editSubItem.Text.Length > maxLabelLength)
            {
                this.editSubItem.Text = this.editSubItem.Text.Substring(0, maxLabelLength);
            }
        }
        // OKボタンクリック時の処理
        private void okBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // リストアイテムからメモを取得し、データベースに保存する
                if (objectLevel == MainForm.Level.Machine)
                {
                    // Row i is matched to list element i by position, which holds because rows
                    // were added in list order and are never sorted.
                    for (int i = 0; i < memoMachines.Count; i++)
                    {
                        memoMachines[i].MemoLabel = memoLabelList.Items[i].SubItems[subItemIndex].Text;
                    }
                    DBMemo.SetMachineLabelTable(Database.MasterDBPath, memoMachines);
                }
                else if (objectLevel == MainForm.Level.Point)
                {
                    for (int i = 0; i < memoPoints.Count; i++)
                    {
                        memoPoints[i].MemoLabel = memoLabelList.Items[i].SubItems[subItemIndex].Text;
                    }
                    DBMemo.SetPointLabelTable(Database.MasterDBPath, memoPoints);
                }
            }
            catch (Exception er)
            {
                // The OK button's DialogResult is OK, so the dialog still closes with OK after
                // this error message, even though the save failed.
                System.Windows.Forms.MessageBox.Show(Properties.Resources.msgErrorMakeList + MainForm.ErrorMessageTitle(er));
            }
        }
    }
}
