/*
 * Dialog for renaming a machine and changing its five memo label choices. The constructor takes
 * the selected machine's name and ID from the main form, loads the label table and the stored
 * record, and shows the current picks. On OK the name is trimmed and checked, searched under the
 * selected node, and written back to the same ID. Only that success sets OK and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelriRel.Properties;

namespace PelriRel
{
	public partial class MachineEdit : Form
	{
		private MainForm mainForm;
		/// <summary>
		/// Name shown when the dialog opens; saves read the text box instead.
		/// </summary>
		private string originalName;
		/// <summary>
		/// ID of the machine being edited. It is used both to accept a search hit on itself and as
		/// the save target.
		/// </summary>
		private int machineID;
	
		public MachineEdit(MainForm f)
		{
			InitializeComponent();

			mainForm = f;

			int originalImageIndex;
			string originalNo;
			mainForm.GetSelectedItemData(out originalName, out machineID, out originalImageIndex, out originalNo);

			List<Database.MemoMachine> labels;
			DBMemo.GetMachineLabelTable(Database.MasterDBPath, out labels);
			Database.MachineData machineDatum;
			DBMachine.GetMachine(Database.MasterDBPath, machineID, out machineDatum);
			int n = labels.Count;
			machineNameText.Text = originalName;
			machineNameText.SelectAll();
			Database.MemoMachine item;
			for (int i = 0; i < n; i++) {
				item = labels[i];
				memoList1.Items.Add(item.MemoLabel ?? "");
				memoList2.Items.Add(item.MemoLabel ?? "");
				memoList3.Items.Add(item.MemoLabel ?? "");
				memoList4.Items.Add(item.MemoLabel ?? "");
				memoList5.Items.Add(item.MemoLabel ?? "");
			}

			// Stored memo values are 1-based. An empty value falls back to that list's default
			// position, so a missing Memo3 selects index 2, the third label.
			memoList1.SelectedIndex = (machineDatum.Memo1 ?? 1) - 1;
			memoList2.SelectedIndex = (machineDatum.Memo2 ?? 2) - 1;
			memoList3.SelectedIndex = (machineDatum.Memo3 ?? 3) - 1;
			memoList4.SelectedIndex = (machineDatum.Memo4 ?? 4) - 1;
			memoList5.SelectedIndex = (machineDatum.Memo5 ?? 5) - 1;
		}

		private void okBtn_Click(object sender, EventArgs e)
		{
			try {
				// The length checked is that of the text after MainForm.DelSpace, and that text is
				// also written back to the box.
				machineNameText.Text = MainForm.DelSpace(machineNameText.Text);
				if (machineNameText.Text.Length > 30) {
					MessageBox.Show(string.Format(Resources.msgErrorNameLength, 30));
					machineNameText.SelectAll();
					machineNameText.Select();
					// okBtn carries no DialogResult; the dialog closes with OK only once the
					// machine is saved, so it stays open while the name is corrected.
					DialogResult = DialogResult.None;
					return;
				} else if (machineNameText.Text.Length <= 0) {
					MessageBox.Show(Resources.msgInputName);
					machineNameText.Select();
					DialogResult = DialogResult.None;
					return;
				}

				Database.MachineData machineDatum;
				int pNodeID = mainForm.GetSelectedNodeObjectID();
				if (DBMachine.SearchMachine(Database.MasterDBPath, machineNameText.Text, pNodeID, out machineDatum)) {
					// Zero means no machine under the node has this name; the edited machine itself
					// may keep its name. The save goes to the edited machine's ID.
					if (machineDatum.MachineID == 0 || machineDatum.MachineID == machineID) {
						machineDatum.Name = machineNameText.Text;
						// MachineNo is overwritten with the strDummy resource on every save, as in
						// the add dialog.
						machineDatum.MachineNo = Resources.strDummy;
						machineDatum.Memo1 = memoList1.SelectedIndex + 1;
						machineDatum.Memo2 = memoList2.SelectedIndex + 1;
						machineDatum.Memo3 = memoList3.SelectedIndex + 1;
						machineDatum.Memo4 = memoList4.SelectedIndex + 1;
						machineDatum.Memo5 = memoList5.SelectedIndex + 1;
						DBMachine.SetMachine(Database.MasterDBPath, pNodeID, machineID, machineDatum);
						DialogResult = DialogResult.OK;
					} else {
						MessageBox.Show(Resources.msgMachineExistent);
						machineNameText.SelectAll();
						machineNameText.Select();
						DialogResult = DialogResult.None;
					}
				}
			} catch (Exception exception) {
				// On an exception DialogResult is not set, so the dialog stays open with its
				// entries kept.
				MessageBox.Show(Resources.msgErrorDataEdit + MainForm.ErrorMessageTitle(exception));
			}
		}

		private void machineNameText_TextChanged(object sender, EventArgs e)
		{
			// A non-empty box enables OK; the length and duplicate checks wait for the click.
			okBtn.Enabled = machineNameText.Text.Length > 0;
		}
	}
}
