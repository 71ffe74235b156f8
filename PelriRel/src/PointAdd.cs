/*
 * Runs a dialog that adds measurement points one at a time under the node selected in the main
 * form, and stays open after each add so several can be entered. The constructor fills five memo
 * drop-downs from the label table and stores the caller's current point count. The OK handler
 * trims and checks the name, searches for a point with the same name and direction, writes the new
 * point and counts it. On closing, the result is OK if any point was added, whichever way the
 * dialog was closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using static PelriRel.Database;               // PointData

namespace PelriRel {
  public partial class PointAdd : Form {
// ***** Declaration of Variable *****
    private MainForm mainForm;
    /// <summary>
    /// Set once a point is saved and read when the form closes, so after one add even a later
    /// Cancel reports OK.
    /// </summary>
    private bool isUpdated = false;
    /// <summary>
    /// Count of points already under the node; it goes up after each add and is compared with
    /// MaxPointNum.
    /// </summary>
    private int pointNum;

// ***** Constructor *****
    public PointAdd(MainForm f, int pointNum) {
      InitializeComponent();
      mainForm = f;

      // Every combo gets the same labels in table order, so an index means the same label in each,
      // and a null label shows as an empty entry.
      List<MemoPoint> pointLabelArray;
      DBMemo.GetPointLabelTable(Database.MasterDBPath, out pointLabelArray);
      for (int i = 0, n = pointLabelArray.Count; i < n; i++) {
        MemoPoint mp = pointLabelArray[i];
        memoList1.Items.Add(mp.MemoLabel?? "");
        memoList2.Items.Add(mp.MemoLabel?? "");
        memoList3.Items.Add(mp.MemoLabel?? "");
        memoList4.Items.Add(mp.MemoLabel?? "");
        memoList5.Items.Add(mp.MemoLabel?? "");
      }
      // The defaults pick the first five labels in turn, and setting SelectedIndex past the end of
      // the list throws, so the table needs at least five labels.
      memoList1.SelectedIndex = 0;
      memoList2.SelectedIndex = 1;
      memoList3.SelectedIndex = 2;
      memoList4.SelectedIndex = 3;
      memoList5.SelectedIndex = 4;

      checkV.Checked = true;
      checkH.Checked = false;
      checkA.Checked = false;
      okBtn.Enabled = false;
      this.pointNum = pointNum;
    }

// ***** Event *****
    private void checkV_Click(object sender, EventArgs e) {
      // The three click handlers act as a radio group: the clicked box is forced on and the other
      // two off, so clicking a checked box cannot clear it.
      checkV.Checked = true;
      checkH.Checked = false;
      checkA.Checked = false;
    }

    private void checkH_Click(object sender, EventArgs e) {
      checkV.Checked = false;
      checkH.Checked = true;
      checkA.Checked = false;
    }

    private void checkA_Click(object sender, EventArgs e) {
      checkV.Checked = false;
      checkH.Checked = false;
      checkA.Checked = true;
    }

    // OKボタンクリック
    private void okBtn_Click(object sender, EventArgs e) {
      try {
        // 始めと終わりの半角、全角スペースを削除
        pointNameText.Text = MainForm.DelSpace(pointNameText.Text);
        
        // Trimming re-fires TextChanged, so a name of only spaces turns OK off and falls to the
        // empty-name branch below; a 30-character name is allowed and 31 is refused.
        if (pointNameText.Text.Length > 30) {
          MessageBox.Show(string.Format(Properties.Resources.msgErrorNameLength, 30));
          pointNameText.SelectAll();
          pointNameText.Select();
        }
        else if (pointNameText.Text.Length > 0) {
          // Read when OK is clicked, so the point goes under whatever node is selected at that
          // moment.
          int machineID = mainForm.GetSelectedNodeObjectID();

          // ポイントテーブルを検索する
          PointData point;
          // A PointID of 0 in point means no point with this name and direction exists under the
          // building. When the search returns false, nothing is shown and the dialog stays open.
          if (DBPoint.SearchPoint(Database.MasterDBPath, pointNameText.Text,
              checkV.Checked ? "V" : checkH.Checked ? "H" : "A", machineID, out point)) {
            if (point.PointID == 0) {
              point.Name = pointNameText.Text;
              point.Direction = checkV.Checked ? "V" : checkH.Checked ? "H" : "A";
              // Memo ids are one-based: the third label, at index 2, is stored as 3.
              point.Memo1 = memoList1.SelectedIndex + 1;
              point.Memo2 = memoList2.SelectedIndex + 1;
              point.Memo3 = memoList3.SelectedIndex + 1;
              point.Memo4 = memoList4.SelectedIndex + 1;
              point.Memo5 = memoList5.SelectedIndex + 1;
              // Id 0 asks SetPoint for a new record, and its return is kept as the new id; a
              // result of 0 or less skips the message and the count.
              point.PointID = DBPoint.SetPoint(Database.MasterDBPath, machineID, 0, point);      // 測定点データを作成し、作成できた時は、測定点IDを保存

              if (point.PointID > 0) {
                // 測定点を追加しました。
                MessageBox.Show(Properties.Resources.msgDataAdded);
                isUpdated = true;
                ++pointNum;
              }
              // This test sits outside the success check, so it runs after every attempt in this
              // branch; once the count reaches the limit the dialog closes and FormClosing sets
              // the result.
              if(pointNum >= MaxPointNum){
                // Maksimum nombre de points est : 36 
                MessageBox.Show(string.Format(Properties.Resources.msgExceedMaxPointNum, MaxPointNum));
                this.Close();
              }
            }
            else {
              // 測定点の名前が重複しています。
              MessageBox.Show(Properties.Resources.msgPointExistent);
              pointNameText.Select();
              pointNameText.SelectAll();
            }
          }
        }
        else {
          // 測定点の名前を入力してください。
          MessageBox.Show(Properties.Resources.msgInputName);
          pointNameText.Select();
        }
      }
      catch (Exception ex) {
        // 測定点を追加できませんでした。
        MessageBox.Show(Properties.Resources.msgErrorDataAdd + MainForm.ErrorMessageTitle(ex));
      }
    }

    // **********
    private void PointAdd_FormClosing(object sender, FormClosingEventArgs e) {
        // This replaces any DialogResult already set, including the Cancel that cancelBtn
        // supplies.
        if (isUpdated) {
          DialogResult = DialogResult.OK;
        }
        else {
          DialogResult = DialogResult.Cancel;
        }
    }

    // **********
    private void pointNameText_TextChanged(object sender, EventArgs e) {
      // Only the raw length is checked here; trimming and the 30-character limit are handled on
      // OK.
      okBtn.Enabled = pointNameText.Text.Length > 0;
    }
  }
}
