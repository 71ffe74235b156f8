namespace PelriRel {
  partial class PointAdd {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointAdd));
      this.pointNameText = new System.Windows.Forms.TextBox();
      this.pointNameLabel = new System.Windows.Forms.Label();
      this.okBtn = new System.Windows.Forms.Button();
      this.cancelBtn = new System.Windows.Forms.Button();
      this.memoLabel1 = new System.Windows.Forms.Label();
      this.memoList1 = new System.Windows.Forms.ComboBox();
      this.memoList2 = new System.Windows.Forms.ComboBox();
      this.memoLabel2 = new System.Windows.Forms.Label();
      this.memoLabel3 = new System.Windows.Forms.Label();
      this.memoList3 = new System.Windows.Forms.ComboBox();
      this.memoLabel4 = new System.Windows.Forms.Label();
      this.memoList4 = new System.Windows.Forms.ComboBox();
      this.memoLabel5 = new System.Windows.Forms.Label();
      this.memoList5 = new System.Windows.Forms.ComboBox();
      this.directionLabel = new System.Windows.Forms.Label();
      this.checkV = new System.Windows.Forms.CheckBox();
      this.checkH = new System.Windows.Forms.CheckBox();
      this.checkA = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // pointNameText
      // 
      resources.ApplyResources(this.pointNameText, "pointNameText");
      this.pointNameText.Name = "pointNameText";
      this.pointNameText.TextChanged += new System.EventHandler(this.pointNameText_TextChanged);
      // 
      // pointNameLabel
      // 
      resources.ApplyResources(this.pointNameLabel, "pointNameLabel");
      this.pointNameLabel.Name = "pointNameLabel";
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
      this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.cancelBtn, "cancelBtn");
      this.cancelBtn.Name = "cancelBtn";
      this.cancelBtn.UseVisualStyleBackColor = true;
      // 
      // memoLabel1
      // 
      resources.ApplyResources(this.memoLabel1, "memoLabel1");
      this.memoLabel1.Name = "memoLabel1";
      // 
      // memoList1
      // 
      this.memoList1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.memoList1.FormattingEnabled = true;
      resources.ApplyResources(this.memoList1, "memoList1");
      this.memoList1.Name = "memoList1";
      // 
      // memoList2
      // 
      this.memoList2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.memoList2.FormattingEnabled = true;
      resources.ApplyResources(this.memoList2, "memoList2");
      this.memoList2.Name = "memoList2";
      // 
      // memoLabel2
      // 
      resources.ApplyResources(this.memoLabel2, "memoLabel2");
      this.memoLabel2.Name = "memoLabel2";
      // 
      // memoLabel3
      // 
      resources.ApplyResources(this.memoLabel3, "memoLabel3");
      this.memoLabel3.Name = "memoLabel3";
      // 
      // memoList3
      // 
      this.memoList3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.memoList3.FormattingEnabled = true;
      resources.ApplyResources(this.memoList3, "memoList3");
      this.memoList3.Name = "memoList3";
      // 
      // memoLabel4
      // 
      resources.ApplyResources(this.memoLabel4, "memoLabel4");
      this.memoLabel4.Name = "memoLabel4";
      // 
      // memoList4
      // 
      this.memoList4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.memoList4.FormattingEnabled = true;
      resources.ApplyResources(this.memoList4, "memoList4");
      this.memoList4.Name = "memoList4";
      // 
      // memoLabel5
      // 
      resources.ApplyResources(this.memoLabel5, "memoLabel5");
      this.memoLabel5.Name = "memoLabel5";
      // 
      // memoList5
      // 
      this.memoList5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.memoList5.FormattingEnabled = true;
      resources.ApplyResources(this.memoList5, "memoList5");
      this.memoList5.Name = "memoList5";
      // 
      // directionLabel
      // 
      resources.ApplyResources(this.directionLabel, "directionLabel");
      this.directionLabel.Name = "directionLabel";
      // 
      // checkV
      // 
      resources.ApplyResources(this.checkV, "checkV");
      this.checkV.Name = "checkV";
      this.checkV.UseVisualStyleBackColor = true;
      this.checkV.Click += new System.EventHandler(this.checkV_Click);
      // 
      // checkH
      // 
      resources.ApplyResources(this.checkH, "checkH");
      this.checkH.Name = "checkH";
      this.checkH.UseVisualStyleBackColor = true;
      this.checkH.Click += new System.EventHandler(this.checkH_Click);
      // 
      // checkA
      // 
      resources.ApplyResources(this.checkA, "checkA");
      this.checkA.Name = "checkA";
      this.checkA.UseVisualStyleBackColor = true;
      this.checkA.Click += new System.EventHandler(this.checkA_Click);
      // 
      // PointAdd
      // 
      this.AcceptButton = this.okBtn;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelBtn;
      this.Controls.Add(this.checkA);
      this.Controls.Add(this.checkH);
      this.Controls.Add(this.checkV);
      this.Controls.Add(this.memoList5);
      this.Controls.Add(this.memoList4);
      this.Controls.Add(this.memoList2);
      this.Controls.Add(this.memoLabel5);
      this.Controls.Add(this.memoLabel4);
      this.Controls.Add(this.memoLabel2);
      this.Controls.Add(this.memoList3);
      this.Controls.Add(this.memoLabel3);
      this.Controls.Add(this.memoList1);
      this.Controls.Add(this.memoLabel1);
      this.Controls.Add(this.cancelBtn);
      this.Controls.Add(this.okBtn);
      this.Controls.Add(this.directionLabel);
      this.Controls.Add(this.pointNameLabel);
      this.Controls.Add(this.pointNameText);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PointAdd";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PointAdd_FormClosing);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.TextBox pointNameText;
    private System.Windows.Forms.Label pointNameLabel;
    private System.Windows.Forms.Button okBtn;
    private System.Windows.Forms.Button cancelBtn;
    private System.Windows.Forms.Label memoLabel1;
    private System.Windows.Forms.ComboBox memoList1;
    private System.Windows.Forms.ComboBox memoList2;
    private System.Windows.Forms.Label memoLabel2;
    private System.Windows.Forms.Label memoLabel3;
    private System.Windows.Forms.ComboBox memoList3;
    private System.Windows.Forms.Label memoLabel4;
    private System.Windows.Forms.ComboBox memoList4;
    private System.Windows.Forms.Label memoLabel5;
    private System.Windows.Forms.ComboBox memoList5;
    private System.Windows.Forms.Label directionLabel;
    private System.Windows.Forms.CheckBox checkV;
    private System.Windows.Forms.CheckBox checkH;
    private System.Windows.Forms.CheckBox checkA;
  }
}
