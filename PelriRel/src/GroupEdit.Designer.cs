namespace PelriRel {
	partial class GroupEdit {
		private System.ComponentModel.IContainer components = null;
		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupEdit));
			this.groupNameText = new System.Windows.Forms.TextBox();
			this.groupNameLabel = new System.Windows.Forms.Label();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.orderCheck = new System.Windows.Forms.CheckBox();
			this.groupList = new System.Windows.Forms.ListView();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.pointTree = new System.Windows.Forms.TreeView();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.addBtn = new System.Windows.Forms.Button();
			this.deleteBtn = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupNameText
			// 
			resources.ApplyResources(this.groupNameText, "groupNameText");
			this.groupNameText.Name = "groupNameText";
			this.groupNameText.TextChanged += new System.EventHandler(this.groupNameText_TextChanged);
			// 
			// groupNameLabel
			// 
			resources.ApplyResources(this.groupNameLabel, "groupNameLabel");
			this.groupNameLabel.Name = "groupNameLabel";
			// 
			// okBtn
			// 
			resources.ApplyResources(this.okBtn, "okBtn");
			this.okBtn.Name = "okBtn";
			this.okBtn.UseVisualStyleBackColor = true;
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			resources.ApplyResources(this.cancelBtn, "cancelBtn");
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// orderCheck
			// 
			resources.ApplyResources(this.orderCheck, "orderCheck");
			this.orderCheck.Name = "orderCheck";
			this.orderCheck.UseVisualStyleBackColor = true;
			// 
			// groupList
			// 
			resources.ApplyResources(this.groupList, "groupList");
			this.groupList.FullRowSelect = true;
			this.groupList.HideSelection = false;
			this.groupList.Name = "groupList";
			this.groupList.UseCompatibleStateImageBehavior = false;
			this.groupList.View = System.Windows.Forms.View.Details;
			this.groupList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.groupList_ItemSelectionChanged);
			this.groupList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.groupList_MouseClick);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// pointTree
			// 
			resources.ApplyResources(this.pointTree, "pointTree");
			this.pointTree.HideSelection = false;
			this.pointTree.Name = "pointTree";
			this.pointTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.pointTree_AfterSelect);
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.pointTree);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// addBtn
			// 
			resources.ApplyResources(this.addBtn, "addBtn");
			this.addBtn.Name = "addBtn";
			this.addBtn.UseVisualStyleBackColor = true;
			this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
			// 
			// deleteBtn
			// 
			resources.ApplyResources(this.deleteBtn, "deleteBtn");
			this.deleteBtn.Name = "deleteBtn";
			this.deleteBtn.UseVisualStyleBackColor = true;
			this.deleteBtn.Click += new System.EventHandler(this.deleteBtn_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "equip.bmp");
			this.imageList1.Images.SetKeyName(1, "plant1.bmp");
			this.imageList1.Images.SetKeyName(2, "machine1.bmp");
			this.imageList1.Images.SetKeyName(3, "point1.bmp");
			// 
			// GroupEdit
			// 
			this.AcceptButton = this.okBtn;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.Controls.Add(this.deleteBtn);
			this.Controls.Add(this.addBtn);
			this.Controls.Add(this.groupList);
			this.Controls.Add(this.orderCheck);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.groupNameLabel);
			this.Controls.Add(this.groupNameText);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GroupEdit";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox groupNameText;
		private System.Windows.Forms.Label groupNameLabel;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.CheckBox orderCheck;
		private System.Windows.Forms.ListView groupList;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TreeView pointTree;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button addBtn;
		private System.Windows.Forms.Button deleteBtn;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ListViewItem.ListViewSubItem editSubItem;
		private const int inspectRouteIndex = 4;
		private const int maxGroupItemNum = 1000;
	}
}
