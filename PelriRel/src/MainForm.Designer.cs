namespace PelriRel
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.miOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.miExport = new System.Windows.Forms.ToolStripMenuItem();
            this.miImport = new System.Windows.Forms.ToolStripMenuItem();
            this.miFFTDump = new System.Windows.Forms.ToolStripMenuItem();
            this.miPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.miAddPlant = new System.Windows.Forms.ToolStripMenuItem();
            this.miRenamePlant = new System.Windows.Forms.ToolStripMenuItem();
            this.miAddMachine = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditMachine = new System.Windows.Forms.ToolStripMenuItem();
            this.miAddPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.miMachineMemoLabels = new System.Windows.Forms.ToolStripMenuItem();
            this.miPointMemoLabels = new System.Windows.Forms.ToolStripMenuItem();
            this.miMemos = new System.Windows.Forms.ToolStripMenuItem();
            this.miSetPicture = new System.Windows.Forms.ToolStripMenuItem();
            this.miShowPicture = new System.Windows.Forms.ToolStripMenuItem();
            this.miListPictures = new System.Windows.Forms.ToolStripMenuItem();
            this.unitMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.miMetric = new System.Windows.Forms.ToolStripMenuItem();
            this.miEnglish = new System.Windows.Forms.ToolStripMenuItem();
            this.miMetricMss = new System.Windows.Forms.ToolStripMenuItem();
            this.measMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.miGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.miSend = new System.Windows.Forms.ToolStripMenuItem();
            this.miReceive = new System.Windows.Forms.ToolStripMenuItem();
            this.miMultipleOA = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.miSelectDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.miSyncToPC = new System.Windows.Forms.ToolStripMenuItem();
            this.miSyncToDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopyWaveFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.miClearWaveFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView = new System.Windows.Forms.TreeView();
            this.listView = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnSub = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.openDBDialog = new System.Windows.Forms.OpenFileDialog();
            this.openCsvDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveCsvDialog = new System.Windows.Forms.SaveFileDialog();
            this.openPictureDialog = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.fileMenu, this.editMenu, this.unitMenu, this.measMenu, this.deviceMenu });
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.TabIndex = 0;
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.miOpen, this.miExport, this.miImport, this.miFFTDump, this.miPrint, new System.Windows.Forms.ToolStripSeparator(), this.miExit });
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Text = "&File";
            this.fileMenu.DropDownOpening += new System.EventHandler(this.menu_DropDownOpening);
            this.miOpen.Name = "miOpen";
            this.miOpen.Text = "&Open...";
            this.miOpen.Click += new System.EventHandler(this.miOpen_Click);
            this.miExport.Name = "miExport";
            this.miExport.Text = "&Export CSV...";
            this.miExport.Click += new System.EventHandler(this.miExport_Click);
            this.miImport.Name = "miImport";
            this.miImport.Text = "&Import CSV...";
            this.miImport.Click += new System.EventHandler(this.miImport_Click);
            this.miFFTDump.Name = "miFFTDump";
            this.miFFTDump.Text = "&FFT dump...";
            this.miFFTDump.Click += new System.EventHandler(this.miFFTDump_Click);
            this.miPrint.Name = "miPrint";
            this.miPrint.Text = "&Print list";
            this.miPrint.Click += new System.EventHandler(this.miPrint_Click);
            this.miExit.Name = "miExit";
            this.miExit.Text = "E&xit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            this.editMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.miAddPlant, this.miRenamePlant, this.miAddMachine, this.miEditMachine, this.miAddPoint, this.miEditPoint, this.miDelete, new System.Windows.Forms.ToolStripSeparator(), this.miMachineMemoLabels, this.miPointMemoLabels, this.miMemos, new System.Windows.Forms.ToolStripSeparator(), this.miSetPicture, this.miShowPicture, this.miListPictures });
            this.editMenu.Name = "editMenu";
            this.editMenu.Text = "&Edit";
            this.editMenu.DropDownOpening += new System.EventHandler(this.menu_DropDownOpening);
            this.miAddPlant.Name = "miAddPlant";
            this.miAddPlant.Text = "Add plant...";
            this.miAddPlant.Click += new System.EventHandler(this.miAddPlant_Click);
            this.miRenamePlant.Name = "miRenamePlant";
            this.miRenamePlant.Text = "Rename plant";
            this.miRenamePlant.Click += new System.EventHandler(this.miRenamePlant_Click);
            this.miAddMachine.Name = "miAddMachine";
            this.miAddMachine.Text = "Add machine...";
            this.miAddMachine.Click += new System.EventHandler(this.miAddMachine_Click);
            this.miEditMachine.Name = "miEditMachine";
            this.miEditMachine.Text = "Edit machine...";
            this.miEditMachine.Click += new System.EventHandler(this.miEditMachine_Click);
            this.miAddPoint.Name = "miAddPoint";
            this.miAddPoint.Text = "Add point...";
            this.miAddPoint.Click += new System.EventHandler(this.miAddPoint_Click);
            this.miEditPoint.Name = "miEditPoint";
            this.miEditPoint.Text = "Edit point...";
            this.miEditPoint.Click += new System.EventHandler(this.miEditPoint_Click);
            this.miDelete.Name = "miDelete";
            this.miDelete.Text = "Delete...";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            this.miMachineMemoLabels.Name = "miMachineMemoLabels";
            this.miMachineMemoLabels.Text = "Machine memo labels...";
            this.miMachineMemoLabels.Click += new System.EventHandler(this.miMachineMemoLabels_Click);
            this.miPointMemoLabels.Name = "miPointMemoLabels";
            this.miPointMemoLabels.Text = "Point memo labels...";
            this.miPointMemoLabels.Click += new System.EventHandler(this.miPointMemoLabels_Click);
            this.miMemos.Name = "miMemos";
            this.miMemos.Text = "Measured memos...";
            this.miMemos.Click += new System.EventHandler(this.miMemos_Click);
            this.miSetPicture.Name = "miSetPicture";
            this.miSetPicture.Text = "Set point picture...";
            this.miSetPicture.Click += new System.EventHandler(this.miSetPicture_Click);
            this.miShowPicture.Name = "miShowPicture";
            this.miShowPicture.Text = "Show point picture...";
            this.miShowPicture.Click += new System.EventHandler(this.miShowPicture_Click);
            this.miListPictures.Name = "miListPictures";
            this.miListPictures.Text = "Points with pictures...";
            this.miListPictures.Click += new System.EventHandler(this.miListPictures_Click);
            this.unitMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.miMetric, this.miEnglish, this.miMetricMss });
            this.unitMenu.Name = "unitMenu";
            this.unitMenu.Text = "&Unit";
            this.unitMenu.DropDownOpening += new System.EventHandler(this.unitMenu_DropDownOpening);
            this.miMetric.Name = "miMetric";
            this.miMetric.Text = "Metric";
            this.miMetric.Click += new System.EventHandler(this.miUnit_Click);
            this.miEnglish.Name = "miEnglish";
            this.miEnglish.Text = "English";
            this.miEnglish.Click += new System.EventHandler(this.miUnit_Click);
            this.miMetricMss.Name = "miMetricMss";
            this.miMetricMss.Text = "Metric m/s²";
            this.miMetricMss.Click += new System.EventHandler(this.miUnit_Click);
            this.measMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.miGroups, this.miSend, this.miReceive, this.miMultipleOA });
            this.measMenu.Name = "measMenu";
            this.measMenu.Text = "&Measurement";
            this.miGroups.Name = "miGroups";
            this.miGroups.Text = "Groups...";
            this.miGroups.Click += new System.EventHandler(this.miGroups_Click);
            this.miSend.Name = "miSend";
            this.miSend.Text = "Send...";
            this.miSend.Click += new System.EventHandler(this.miSend_Click);
            this.miReceive.Name = "miReceive";
            this.miReceive.Text = "Receive...";
            this.miReceive.Click += new System.EventHandler(this.miReceive_Click);
            this.miMultipleOA.Name = "miMultipleOA";
            this.miMultipleOA.Text = "Several OA trends...";
            this.miMultipleOA.Click += new System.EventHandler(this.miMultipleOA_Click);
            this.deviceMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.miSelectDevice, this.miSyncToPC, this.miSyncToDevice, this.miCopyWaveFiles, this.miClearWaveFiles });
            this.deviceMenu.Name = "deviceMenu";
            this.deviceMenu.Text = "&Device";
            this.miSelectDevice.Name = "miSelectDevice";
            this.miSelectDevice.Text = "Select device...";
            this.miSelectDevice.Click += new System.EventHandler(this.miSelectDevice_Click);
            this.miSyncToPC.Name = "miSyncToPC";
            this.miSyncToPC.Text = "Sync to PC";
            this.miSyncToPC.Click += new System.EventHandler(this.miSyncToPC_Click);
            this.miSyncToDevice.Name = "miSyncToDevice";
            this.miSyncToDevice.Text = "Sync to device";
            this.miSyncToDevice.Click += new System.EventHandler(this.miSyncToDevice_Click);
            this.miCopyWaveFiles.Name = "miCopyWaveFiles";
            this.miCopyWaveFiles.Text = "Copy wave files to PC";
            this.miCopyWaveFiles.Click += new System.EventHandler(this.miCopyWaveFiles_Click);
            this.miClearWaveFiles.Name = "miClearWaveFiles";
            this.miClearWaveFiles.Text = "Clear wave files on device";
            this.miClearWaveFiles.Click += new System.EventHandler(this.miClearWaveFiles_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.treeView);
            this.splitContainer1.Panel2.Controls.Add(this.listView);
            this.splitContainer1.Size = new System.Drawing.Size(800, 536);
            this.splitContainer1.SplitterDistance = 260;
            this.splitContainer1.TabIndex = 1;
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.ImageList = this.imageList;
            this.treeView.Name = "treeView";
            this.treeView.TabIndex = 0;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnName, this.columnSub });
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.SmallImageList = this.imageList;
            this.listView.TabIndex = 0;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
            this.columnName.Text = "Name";
            this.columnName.Width = 240;
            this.columnSub.Text = "No. / Direction";
            this.columnSub.Width = 120;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // dialogs
            // 
            this.openDBDialog.Filter = "Plant database (*.db)|*.db|All files (*.*)|*.*";
            this.openCsvDialog.Filter = "CSV (*.csv)|*.csv";
            this.saveCsvDialog.Filter = "CSV (*.csv)|*.csv";
            this.openPictureDialog.Filter = "Pictures (*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png|All files (*.*)|*.*";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(800, 560);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "PelriRel";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem miOpen;
        private System.Windows.Forms.ToolStripMenuItem miExport;
        private System.Windows.Forms.ToolStripMenuItem miImport;
        private System.Windows.Forms.ToolStripMenuItem miFFTDump;
        private System.Windows.Forms.ToolStripMenuItem miPrint;
        private System.Windows.Forms.ToolStripMenuItem miExit;
        private System.Windows.Forms.ToolStripMenuItem editMenu;
        private System.Windows.Forms.ToolStripMenuItem miAddPlant;
        private System.Windows.Forms.ToolStripMenuItem miRenamePlant;
        private System.Windows.Forms.ToolStripMenuItem miAddMachine;
        private System.Windows.Forms.ToolStripMenuItem miEditMachine;
        private System.Windows.Forms.ToolStripMenuItem miAddPoint;
        private System.Windows.Forms.ToolStripMenuItem miEditPoint;
        private System.Windows.Forms.ToolStripMenuItem miDelete;
        private System.Windows.Forms.ToolStripMenuItem miMachineMemoLabels;
        private System.Windows.Forms.ToolStripMenuItem miPointMemoLabels;
        private System.Windows.Forms.ToolStripMenuItem miMemos;
        private System.Windows.Forms.ToolStripMenuItem miSetPicture;
        private System.Windows.Forms.ToolStripMenuItem miShowPicture;
        private System.Windows.Forms.ToolStripMenuItem miListPictures;
        private System.Windows.Forms.ToolStripMenuItem unitMenu;
        private System.Windows.Forms.ToolStripMenuItem miMetric;
        private System.Windows.Forms.ToolStripMenuItem miEnglish;
        private System.Windows.Forms.ToolStripMenuItem miMetricMss;
        private System.Windows.Forms.ToolStripMenuItem measMenu;
        private System.Windows.Forms.ToolStripMenuItem miGroups;
        private System.Windows.Forms.ToolStripMenuItem miSend;
        private System.Windows.Forms.ToolStripMenuItem miReceive;
        private System.Windows.Forms.ToolStripMenuItem miMultipleOA;
        private System.Windows.Forms.ToolStripMenuItem deviceMenu;
        private System.Windows.Forms.ToolStripMenuItem miSelectDevice;
        private System.Windows.Forms.ToolStripMenuItem miSyncToPC;
        private System.Windows.Forms.ToolStripMenuItem miSyncToDevice;
        private System.Windows.Forms.ToolStripMenuItem miCopyWaveFiles;
        private System.Windows.Forms.ToolStripMenuItem miClearWaveFiles;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnSub;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.OpenFileDialog openDBDialog;
        private System.Windows.Forms.OpenFileDialog openCsvDialog;
        private System.Windows.Forms.SaveFileDialog saveCsvDialog;
        private System.Windows.Forms.OpenFileDialog openPictureDialog;
    }
}
