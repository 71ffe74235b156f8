/*
 * Dialog for adding machines under the node selected in the main form. The constructor fills five
 * identical drop-down lists from the machine memo label table. Each OK click trims and checks the
 * name, searches the master database under that node, and saves a new record only when no machine
 * there already has the name. The dialog stays open after a save, so several machines can be added
 * in one visit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelriRel.Properties;

namespace PelriRel
{
	public partial class MachineAdd : Form
	{
		private MainForm mainForm;
		/// <summary>
		/// Set after any successful save and read when the dialog closes.
		/// </summary>
		private bool isUpdated = false;

		public MachineAdd(MainForm f)
		{
			InitializeComponent();

			mainForm = f;

			List<Database.MemoMachine> labels;
			DBMemo.GetMachineLabelTable(Database.MasterDBPath, out labels);
			int n = labels.Count;
			Database.MemoMachine item;
			for (int i = 0; i < n; i++) {
				item = labels[i];
				memoList1.Items.Add(item.MemoLabel ?? "");
				memoList2.Items.Add(item.MemoLabel ?? "");
				memoList3.Items.Add(item.MemoLabel ?? "");
				memoList4.Items.Add(item.MemoLabel ?? "");
				memoList5.Items.Add(item.MemoLabel ?? "");
			}

			// The default picks are labels 1 to 5 in order, so the label table needs at least five
			// rows; setting an index past the item count throws.
			memoList1.SelectedIndex = 0;
			memoList2.SelectedIndex = 1;
			memoList3.SelectedIndex = 2;
			memoList4.SelectedIndex = 3;
			memoList5.SelectedIndex = 4;
			okBtn.Enabled = false;
		}

		private void okBtn_Click(object sender, EventArgs e)
		{
			try {
				machineNameText.Text = MainForm.DelSpace(machineNameText.Text);
				if (machineNameText.Text.Length > 30) {
					MessageBox.Show(string.Format(Resources.msgErrorNameLength, 30));
					machineNameText.SelectAll();
					machineNameText.Select();
					return;
				} else if (machineNameText.Text.Length <= 0) {
					MessageBox.Show(Resources.msgInputName);
					machineNameText.Select();
					return;
				}

				Database.MachineData machine;
				int pNodeID = mainForm.GetSelectedNodeObjectID();
				if (DBMachine.SearchMachine(Database.MasterDBPath, machineNameText.Text, pNodeID, out machine)) {
					if (machine.MachineID == 0) {
						machine.Name = machineNameText.Text;
						machine.MachineNo = Resources.strDummy;
						// Memo fields hold 1-based label positions: picking the third label (index
						// 2) stores 3.
						machine.Memo1 = memoList1.SelectedIndex + 1;
						machine.Memo2 = memoList2.SelectedIndex + 1;
						machine.Memo3 = memoList3.SelectedIndex + 1;
						machine.Memo4 = memoList4.SelectedIndex + 1;
						machine.Memo5 = memoList5.SelectedIndex + 1;
						// A machine ID of 0 makes SetMachine create a new record; the ID it
						// returns is kept in the record.
						machine.MachineID = DBMachine.SetMachine(Database.MasterDBPath, pNodeID, 0, machine);
						MessageBox.Show(Resources.msgDataAdded);
						isUpdated = true;
					} else {
						MessageBox.Show(Resources.msgMachineExistent);
						machineNameText.Select();
						machineNameText.SelectAll();
					}
				}
			} catch (Exception exception) {
				MessageBox.Show(Resources.msgErrorDataAdd + MainForm.ErrorMessageTitle(exception));
			}
		}

		private void MachineAdd_FormClosing(object sender, FormClosingEventArgs e)
		{
			// This runs for the Cancel button and the window's close box alike, so one saved
			// machine turns either of them into OK.
			if (isUpdated) {
				DialogResult = DialogResult.OK;
			} else {
				DialogResult = DialogResult.Cancel;
			}
		}

		private void machineNameText_TextChanged(object sender, EventArgs e)
		{
			okBtn.Enabled = machineNameText.Text.Length > 0;
		}
	}
}
