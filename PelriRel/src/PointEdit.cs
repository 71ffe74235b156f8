/*
 * Runs a dialog that edits the point selected in the main form's list. The constructor reads that
 * item's name and id from the main form, then loads the stored record and the memo label table to
 * show the point's memos and direction. The OK handler trims and checks the name and refuses a
 * name and direction already held by another point. Otherwise it saves the record under the same
 * id and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using static PelriRel.Database;               // PointData

namespace PelriRel {
  public partial class PointEdit : Form {
// ***** Declaration of Variable *****
    private MainForm mainForm;
    /// <summary>
    /// These are the name and id of the item selected when the dialog is built, and pointID is the
    /// record each save writes to.
    /// </summary>
    private string originalName;
    private int pointID;

// ***** Constructor *****
    public PointEdit(MainForm f) {
      InitializeComponent();
      mainForm = f;
      int imageIndex;
      string direction;

      // Reads the list item selected in the main form, so the dialog has to be built while a point
      // is selected.
      mainForm.GetSelectedItemData(out originalName, out pointID, out imageIndex, out direction);
      PointData point;
      List<MemoPoint> pointLabelArray;

      DBMemo.GetPointLabelTable(Database.MasterDBPath, out pointLabelArray);
      DBPoint.GetPoint(Database.MasterDBPath, pointID, out point, null);

      int memoCnt = pointLabelArray.Count;
      pointNameText.Text = originalName;
      pointNameText.SelectAll();                   // 測定点名はすべて選択する
      for (int i = 0; i < memoCnt; i++) {
        MemoPoint mp = pointLabelArray[i];
        memoList1.Items.Add(mp.MemoLabel?? "");
        memoList2.Items.Add(mp.MemoLabel?? "");
        memoList3.Items.Add(mp.MemoLabel?? "");
        memoList4.Items.Add(mp.MemoLabel?? "");
        memoList5.Items.Add(mp.MemoLabel?? "");
      }
      // Memo fields are nullable and one-based: a stored 3 selects index 2, while a null makes the
      // subtraction null and falls back to the defaults 0 to 4.
      memoList1.SelectedIndex = point.Memo1 - 1 ?? 0;
      memoList2.SelectedIndex = point.Memo2 - 1 ?? 1;
      memoList3.SelectedIndex = point.Memo3 - 1 ?? 2;
      memoList4.SelectedIndex = point.Memo4 - 1 ?? 3;
      memoList5.SelectedIndex = point.Memo5 - 1 ?? 4;

      // Each box matches one code, so a stored value other than V, H or A leaves all three
      // unchecked until one is clicked.
      checkV.Checked = point.Direction == "V";
      checkH.Checked = point.Direction == "H";
      checkA.Checked = point.Direction == "A";
    }

// ------ Event ------
    private void checkV_Click(object sender, EventArgs e) {
      // The handlers act as a radio group, as in the add dialog: the clicked box is forced on and
      // the other two off.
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
      // okBtn carries no DialogResult; the dialog closes with OK only once the point is saved,
      // so a refused input, the catch path and a false search leave it open.
      try {
        // 始めと終わりの半角、全角スペースを削除
        pointNameText.Text = MainForm.DelSpace(pointNameText.Text);
        
        // Trimming re-fires TextChanged, so a name of only spaces lands in the empty-name branch;
        // 31 characters or more is refused.
        if (pointNameText.Text.Length > 30) {
          MessageBox.Show(string.Format(Properties.Resources.msgErrorNameLength, 30));
          pointNameText.SelectAll();
          pointNameText.Select();
          DialogResult = DialogResult.None;
        }
        else if (pointNameText.Text.Length > 0) {
          // The search and the save use the node selected when OK is clicked.
          int machineID = mainForm.GetSelectedNodeObjectID();

          // ポイントテーブルを検索する
          PointData point;
          if (DBPoint.SearchPoint(Database.MasterDBPath, pointNameText.Text, 
              checkV.Checked ? "V" : checkH.Checked ? "H" : "A", machineID, out point)) {
            // A match on this point's own id is not a clash, so saving with the name and direction
            // unchanged goes through: when editing point 12, finding 12 saves and finding 7 is
            // refused.
            if (point.PointID == 0 || point.PointID == pointID) {
              point.Name = pointNameText.Text;
              point.Direction = checkV.Checked ? "V" : checkH.Checked ? "H" : "A";
              point.Memo1 = memoList1.SelectedIndex + 1;
              point.Memo2 = memoList2.SelectedIndex + 1;
              point.Memo3 = memoList3.SelectedIndex + 1;
              point.Memo4 = memoList4.SelectedIndex + 1;
              point.Memo5 = memoList5.SelectedIndex + 1;
              // Passes this point's id rather than 0, the value the add dialog uses for a new
              // record.
              DBPoint.SetPoint(Database.MasterDBPath, machineID, pointID, point);
              // Setting the result on a modal form closes it with OK.
              DialogResult = DialogResult.OK;
            }
            else {
              // 測定点の名前が重複しています。
              MessageBox.Show(Properties.Resources.msgPointExistent);
              pointNameText.SelectAll();
              pointNameText.Select();
              DialogResult = DialogResult.None;
            }
          }
        }
        else {
          // 測定点の名前を入力してください。
          MessageBox.Show(Properties.Resources.msgInputName);
          pointNameText.Select();
          DialogResult = DialogResult.None;
        }
      }
      catch (Exception ex) {
        // 測定点を編集できませんでした。
        MessageBox.Show(Properties.Resources.msgErrorDataEdit + MainForm.ErrorMessageTitle(ex));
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
