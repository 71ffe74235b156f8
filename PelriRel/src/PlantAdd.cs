/*
 * Adds a plant name to the master database. The OK button is enabled only while the text box is
 * non-empty. OK normalizes the name with MainForm.DelSpace, checks its length, and looks it up
 * with DBPlant.SearchPlant, storing it only when the found record's PlantID is 0. A successful add
 * sets isUpdated, and closing the dialog turns that flag into an OK or Cancel result for the
 * caller.
 */
using System;
using System.Windows.Forms;

namespace PelriRel
{
	public partial class PlantAdd : Form
	{
		private MainForm mainForm;
		// 工場名リストが更新されたかどうか
		private bool isUpdated;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PlantAdd(MainForm f)
		{
			InitializeComponent();
			mainForm = f;
			// OKを押せないようにする
			okBtn.Enabled = false;
		}
		
		/// <summary>
		/// OKボタンクリック
		/// </summary>
		private void okBtn_Click(object sender, EventArgs e)
		{
			try
			{
				plantNameText.Text = MainForm.DelSpace(plantNameText.Text);
				// 文字数が制限を超えている
				if (plantNameText.Text.Length > 30)
				{
					// Names longer than 30 characters are rejected and the text is selected for
					// retyping; the same 30 fills the message's placeholder.
					MessageBox.Show(string.Format(Properties.Resources.msgErrorNameLength, 30));
					plantNameText.SelectAll();      
					plantNameText.Select();                  
				}
              // 名前
              else if (plantNameText.Text.Length > 0)                 
              {
				  Database.PlantData plant;

				  // 同じ名前がないか？
				  if (DBPlant.SearchPlant(Database.MasterDBPath, plantNameText.Text, out plant))
				  	{
					  // 名前が見つからなければ更新
					  if (plant.PlantID == 0)
					  {
					  	// A PlantID of 0 from the search means the name is not yet stored; it is
					  	// then written with ID 0 and the flag is set, while the dialog stays open
					  	// for more entries.
					  	plant.Name = plantNameText.Text;
					  	DBPlant.SetPlant(Database.MasterDBPath, 0, plant);
					  	MessageBox.Show(Properties.Resources.msgDataAdded);
					  	isUpdated = true; // 更新を知らせる
					  }
					  else
					  {
						  MessageBox.Show(Properties.Resources.msgPlantExistent);
						  plantNameText.Select();
						  plantNameText.SelectAll();
					  }
				  }
				}
				// データの入力されていない項目があるかを調べる
				else
				{
					// Reached when the name is empty after DelSpace.
					MessageBox.Show(Properties.Resources.msgInputName);
					plantNameText.Select();
				}
			}
			catch(Exception ex)
			{
                MessageBox.Show(Properties.Resources.msgErrorDataAdd + MainForm.ErrorMessageTitle(ex));
			}
		}

		/// <summary>
		/// ダイアログの終了時にメインフォームに更新を知らせるかどうか
		/// </summary>
		private void PlantAdd_FormClosing(object sender, FormClosingEventArgs e)
		{
			// 新規に追加してウィンドウを閉じる
			if (isUpdated)
			{
				// Closing by Cancel or by the window button still reports OK once any plant was
				// added, so the caller can refresh its list.
				DialogResult = DialogResult.OK;
			}
			// 追加しないで終了する
				else
			{
				DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// 入力値チェック
		/// </summary>
		private void plantNameText_TextChanged(object sender, EventArgs e)
		{
			// テキストボックスが空ならOKは押せない
			okBtn.Enabled = plantNameText.Text.Length > 0;
		}
	}
}
