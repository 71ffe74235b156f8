using System.Windows.Forms.DataVisualization.Charting;

namespace PelriRel {
    partial class GraphOAControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphOAControl));
            ChartArea chartArea1 = new ChartArea();
            ChartArea chartArea2 = new ChartArea();
            Legend legend1 = new Legend();
            Series series1 = new Series();
            Title title1 = new Title();
            Title title2 = new Title();
            this.rightBtn = new System.Windows.Forms.Button();
            this.leftBtn = new System.Windows.Forms.Button();
            this.cursorBtn = new System.Windows.Forms.CheckBox();
            this.zoomOutBtn = new System.Windows.Forms.Button();
            this.zoomInBtn = new System.Windows.Forms.Button();
            this.labelCFTitle = new System.Windows.Forms.Label();
            this.labelPEAKTitle = new System.Windows.Forms.Label();
            this.labelRMSTitle = new System.Windows.Forms.Label();
            this.labelDataTimeTitle = new System.Windows.Forms.Label();
            this.labelCF = new System.Windows.Forms.Label();
            this.labelPEAK = new System.Windows.Forms.Label();
            this.labelRMS = new System.Windows.Forms.Label();
            this.labelDataTime = new System.Windows.Forms.Label();
            this.labelPlantTitle = new System.Windows.Forms.Label();
            this.labelPlant = new System.Windows.Forms.Label();
            this.labelMachineTitle = new System.Windows.Forms.Label();
            this.labelMachine = new System.Windows.Forms.Label();
            this.labelPointTitle = new System.Windows.Forms.Label();
            this.labelPoint = new System.Windows.Forms.Label();
            this.labelDirectionTitle = new System.Windows.Forms.Label();
            this.labelDirection = new System.Windows.Forms.Label();
            this.labelModeTitle = new System.Windows.Forms.Label();
            this.labelMode = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.labelUnitTitle = new System.Windows.Forms.Label();
            this.labelUnit = new System.Windows.Forms.Label();
            this.vScrollBar2 = new System.Windows.Forms.VScrollBar();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.maxY2text = new System.Windows.Forms.TextBox();
            this.maxY1text = new System.Windows.Forms.TextBox();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // rightBtn
            // 
            resources.ApplyResources(this.rightBtn, "rightBtn");
            this.rightBtn.Name = "rightBtn";
            this.rightBtn.UseVisualStyleBackColor = true;
            this.rightBtn.Click += new System.EventHandler(this.rightBtn_Click);
            // 
            // leftBtn
            // 
            resources.ApplyResources(this.leftBtn, "leftBtn");
            this.leftBtn.Name = "leftBtn";
            this.leftBtn.UseVisualStyleBackColor = true;
            this.leftBtn.Click += new System.EventHandler(this.leftBtn_Click);
            // 
            // cursorBtn
            // 
            resources.ApplyResources(this.cursorBtn, "cursorBtn");
            this.cursorBtn.Name = "cursorBtn";
            this.cursorBtn.UseVisualStyleBackColor = true;
            this.cursorBtn.CheckedChanged += new System.EventHandler(this.cursorBtn_CheckedChanged);
            // 
            // zoomOutBtn
            // 
            resources.ApplyResources(this.zoomOutBtn, "zoomOutBtn");
            this.zoomOutBtn.Name = "zoomOutBtn";
            this.zoomOutBtn.UseVisualStyleBackColor = true;
            this.zoomOutBtn.Click += new System.EventHandler(this.zoomOutBtn_Click);
            // 
            // zoomInBtn
            // 
            resources.ApplyResources(this.zoomInBtn, "zoomInBtn");
            this.zoomInBtn.Name = "zoomInBtn";
            this.zoomInBtn.UseVisualStyleBackColor = true;
            this.zoomInBtn.Click += new System.EventHandler(this.zoomInBtn_Click);
            // 
            // labelCFTitle
            // 
            resources.ApplyResources(this.labelCFTitle, "labelCFTitle");
            this.labelCFTitle.Name = "labelCFTitle";
            // 
            // labelPEAKTitle
            // 
            resources.ApplyResources(this.labelPEAKTitle, "labelPEAKTitle");
            this.labelPEAKTitle.Name = "labelPEAKTitle";
            // 
            // labelRMSTitle
            // 
            resources.ApplyResources(this.labelRMSTitle, "labelRMSTitle");
            this.labelRMSTitle.Name = "labelRMSTitle";
            // 
            // labelDataTimeTitle
            // 
            resources.ApplyResources(this.labelDataTimeTitle, "labelDataTimeTitle");
            this.labelDataTimeTitle.Name = "labelDataTimeTitle";
            // 
            // labelCF
            // 
            resources.ApplyResources(this.labelCF, "labelCF");
            this.labelCF.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelCF.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelCF.Name = "labelCF";
            // 
            // labelPEAK
            // 
            resources.ApplyResources(this.labelPEAK, "labelPEAK");
            this.labelPEAK.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelPEAK.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPEAK.Name = "labelPEAK";
            // 
            // labelRMS
            // 
            resources.ApplyResources(this.labelRMS, "labelRMS");
            this.labelRMS.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelRMS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelRMS.Name = "labelRMS";
            // 
            // labelDataTime
            // 
            this.labelDataTime.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelDataTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelDataTime, "labelDataTime");
            this.labelDataTime.Name = "labelDataTime";
            // 
            // labelPlantTitle
            // 
            resources.ApplyResources(this.labelPlantTitle, "labelPlantTitle");
            this.labelPlantTitle.Name = "labelPlantTitle";
            // 
            // labelPlant
            // 
            resources.ApplyResources(this.labelPlant, "labelPlant");
            this.labelPlant.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelPlant.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPlant.Name = "labelPlant";
            // 
            // labelMachineTitle
            // 
            resources.ApplyResources(this.labelMachineTitle, "labelMachineTitle");
            this.labelMachineTitle.Name = "labelMachineTitle";
            // 
            // labelMachine
            // 
            resources.ApplyResources(this.labelMachine, "labelMachine");
            this.labelMachine.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelMachine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelMachine.Name = "labelMachine";
            // 
            // labelPointTitle
            // 
            resources.ApplyResources(this.labelPointTitle, "labelPointTitle");
            this.labelPointTitle.Name = "labelPointTitle";
            // 
            // labelPoint
            // 
            this.labelPoint.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelPoint.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelPoint, "labelPoint");
            this.labelPoint.Name = "labelPoint";
            // 
            // labelDirectionTitle
            // 
            resources.ApplyResources(this.labelDirectionTitle, "labelDirectionTitle");
            this.labelDirectionTitle.Name = "labelDirectionTitle";
            // 
            // labelDirection
            // 
            this.labelDirection.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelDirection.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelDirection, "labelDirection");
            this.labelDirection.Name = "labelDirection";
            // 
            // labelModeTitle
            // 
            resources.ApplyResources(this.labelModeTitle, "labelModeTitle");
            this.labelModeTitle.Name = "labelModeTitle";
            // 
            // labelMode
            // 
            this.labelMode.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelMode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelMode, "labelMode");
            this.labelMode.Name = "labelMode";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.labelPointTitle);
            this.flowLayoutPanel1.Controls.Add(this.labelPoint);
            this.flowLayoutPanel1.Controls.Add(this.labelDirectionTitle);
            this.flowLayoutPanel1.Controls.Add(this.labelDirection);
            this.flowLayoutPanel1.Controls.Add(this.labelModeTitle);
            this.flowLayoutPanel1.Controls.Add(this.labelMode);
            this.flowLayoutPanel1.Controls.Add(this.labelUnitTitle);
            this.flowLayoutPanel1.Controls.Add(this.labelUnit);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // labelUnitTitle
            // 
            resources.ApplyResources(this.labelUnitTitle, "labelUnitTitle");
            this.labelUnitTitle.Name = "labelUnitTitle";
            // 
            // labelUnit
            // 
            this.labelUnit.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelUnit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelUnit, "labelUnit");
            this.labelUnit.Name = "labelUnit";
            // 
            // vScrollBar2
            // 
            this.vScrollBar2.LargeChange = 1;
            resources.ApplyResources(this.vScrollBar2, "vScrollBar2");
            this.vScrollBar2.Maximum = 6;
            this.vScrollBar2.Name = "vScrollBar2";
            this.vScrollBar2.Value = 3;
            this.vScrollBar2.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar2_Scroll);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.LargeChange = 1;
            resources.ApplyResources(this.vScrollBar1, "vScrollBar1");
            this.vScrollBar1.Maximum = 6;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Value = 3;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // maxY2text
            // 
            resources.ApplyResources(this.maxY2text, "maxY2text");
            this.maxY2text.Name = "maxY2text";
            this.maxY2text.TextChanged += new System.EventHandler(this.maxY2text_TextChanged);
            this.maxY2text.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maxY2text_KeyPress);
            this.maxY2text.Leave += new System.EventHandler(this.maxY2text_Leave);
            // 
            // maxY1text
            // 
            resources.ApplyResources(this.maxY1text, "maxY1text");
            this.maxY1text.Name = "maxY1text";
            this.maxY1text.TextChanged += new System.EventHandler(this.maxY1text_TextChanged);
            this.maxY1text.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maxY1text_KeyPress);
            this.maxY1text.Leave += new System.EventHandler(this.maxY1text_Leave);
            // 
            // chart1
            // 
            resources.ApplyResources(this.chart1, "chart1");
            this.chart1.BorderSkin.PageColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.chart1.BorderSkin.SkinStyle = BorderSkinStyle.Raised;
            chartArea1.AxisX.Enabled = AxisEnabled.True;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.StaggeredLabels | LabelAutoFitStyles.WordWrap;
            chartArea1.AxisX.LabelStyle.Enabled = false;
            chartArea1.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            chartArea1.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.None;
            chartArea1.AxisX.MinorGrid.LineDashStyle = ChartDashStyle.Dot;
            chartArea1.AxisX.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea1.AxisX2.IsLabelAutoFit = false;
            chartArea1.AxisX2.LabelStyle.Enabled = false;
            chartArea1.AxisX2.MinorGrid.LineDashStyle = ChartDashStyle.Dot;
            chartArea1.AxisX2.TextOrientation = TextOrientation.Horizontal;
            chartArea1.AxisY.IsLabelAutoFit = false;
            chartArea1.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            chartArea1.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.InsideArea;
            chartArea1.AxisY.TextOrientation = TextOrientation.Horizontal;
            chartArea1.AxisY2.Enabled = AxisEnabled.True;
            chartArea1.AxisY2.IsLabelAutoFit = false;
            chartArea1.AxisY2.LabelStyle.Enabled = false;
            chartArea1.AxisY2.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            chartArea1.AxisY2.MajorTickMark.TickMarkStyle = TickMarkStyle.InsideArea;
            chartArea1.AxisY2.MinorGrid.LineDashStyle = ChartDashStyle.Dot;
            chartArea1.AxisY2.TextOrientation = TextOrientation.Horizontal;
            chartArea1.BackColor = System.Drawing.Color.FromArgb(216, 216, 255);
            chartArea1.BackGradientStyle = GradientStyle.TopBottom;
            chartArea1.CursorX.Interval = 0.01D;
            chartArea1.CursorX.IsUserEnabled = true;
            chartArea1.InnerPlotPosition.Auto = false;
            chartArea1.InnerPlotPosition.Height = 100F;
            chartArea1.InnerPlotPosition.Width = 90F;
            chartArea1.InnerPlotPosition.X = 10F;
            chartArea1.Name = "ChartArea1";
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 50F;
            chartArea1.Position.Width = 90F;
            chartArea1.Position.X = 6F;
            chartArea1.Position.Y = 5F;
            chartArea1.ShadowOffset = 5;
            chartArea2.AxisX.IsLabelAutoFit = false;
            chartArea2.AxisX.LabelAutoFitMaxFontSize = 8;
            chartArea2.AxisX.LabelAutoFitMinFontSize = 8;
            chartArea2.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.StaggeredLabels | LabelAutoFitStyles.WordWrap;
            chartArea2.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            chartArea2.AxisX.MajorTickMark.Enabled = false;
            chartArea2.AxisY.IsLabelAutoFit = false;
            chartArea2.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            chartArea2.AxisY.MajorTickMark.IntervalOffset = 0D;
            chartArea2.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.InsideArea;
            chartArea2.AxisY.TextOrientation = TextOrientation.Horizontal;
            chartArea2.BackColor = System.Drawing.Color.FromArgb(216, 216, 255);
            chartArea2.BackGradientStyle = GradientStyle.TopBottom;
            chartArea2.CursorX.Interval = 0.01D;
            chartArea2.CursorX.IsUserEnabled = true;
            chartArea2.InnerPlotPosition.Auto = false;
            chartArea2.InnerPlotPosition.Height = 80F;
            chartArea2.InnerPlotPosition.Width = 90F;
            chartArea2.InnerPlotPosition.X = 10F;
            chartArea2.InnerPlotPosition.Y = 2F;
            chartArea2.Name = "ChartArea2";
            chartArea2.Position.Auto = false;
            chartArea2.Position.Height = 35F;
            chartArea2.Position.Width = 90F;
            chartArea2.Position.X = 6F;
            chartArea2.Position.Y = 60F;
            chartArea2.ShadowOffset = 5;
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.ChartAreas.Add(chartArea2);
            legend1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            legend1.IsTextAutoFit = false;
            legend1.LegendStyle = LegendStyle.Row;
            legend1.Name = "Legend1";
            legend1.Position.Auto = false;
            legend1.Position.Height = 5F;
            legend1.Position.Width = 45F;
            legend1.Position.X = 40F;
            this.chart1.Legends.Add(legend1);
            this.chart1.Name = "chart1";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Line;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart1.Series.Add(series1);
            title1.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            title1.Name = "title1";
            title1.Position.Auto = false;
            title1.Position.Height = 4F;
            title1.Position.Width = 84F;
            title1.Position.X = 16F;
            title1.Position.Y = 1F;
            title1.Text = "μm p-p";
            title1.TextOrientation = TextOrientation.Horizontal;
            title2.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            title2.Name = "title2";
            title2.Position.Auto = false;
            title2.Position.Height = 4F;
            title2.Position.Width = 14F;
            title2.Position.X = 16F;
            title2.Position.Y = 57F;
            title2.Text = "PEAK / RMS";
            title2.TextOrientation = TextOrientation.Horizontal;
            this.chart1.Titles.Add(title1);
            this.chart1.Titles.Add(title2);
            this.chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseDown);
            this.chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseMove);
            this.chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseUp);
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.labelPlantTitle);
            this.flowLayoutPanel2.Controls.Add(this.labelPlant);
            this.flowLayoutPanel2.Controls.Add(this.labelMachineTitle);
            this.flowLayoutPanel2.Controls.Add(this.labelMachine);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // GraphOAControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.vScrollBar2);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.maxY2text);
            this.Controls.Add(this.maxY1text);
            this.Controls.Add(this.chart1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.labelCFTitle);
            this.Controls.Add(this.labelPEAKTitle);
            this.Controls.Add(this.labelRMSTitle);
            this.Controls.Add(this.labelDataTimeTitle);
            this.Controls.Add(this.labelCF);
            this.Controls.Add(this.labelPEAK);
            this.Controls.Add(this.labelRMS);
            this.Controls.Add(this.labelDataTime);
            this.Controls.Add(this.rightBtn);
            this.Controls.Add(this.leftBtn);
            this.Controls.Add(this.cursorBtn);
            this.Controls.Add(this.zoomOutBtn);
            this.Controls.Add(this.zoomInBtn);
            this.Name = "GraphOAControl";
            this.Load += new System.EventHandler(this.GraphOAControl_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button rightBtn;
        private System.Windows.Forms.Button leftBtn;
        private System.Windows.Forms.CheckBox cursorBtn;
        private System.Windows.Forms.Button zoomOutBtn;
        private System.Windows.Forms.Button zoomInBtn;
        private System.Windows.Forms.Label labelCFTitle;
        private System.Windows.Forms.Label labelPEAKTitle;
        private System.Windows.Forms.Label labelRMSTitle;
        private System.Windows.Forms.Label labelDataTimeTitle;
        private System.Windows.Forms.Label labelCF;
        private System.Windows.Forms.Label labelPEAK;
        private System.Windows.Forms.Label labelRMS;
        private System.Windows.Forms.Label labelDataTime;
        private System.Windows.Forms.Label labelPlantTitle;
        private System.Windows.Forms.Label labelPlant;
        private System.Windows.Forms.Label labelMachineTitle;
        private System.Windows.Forms.Label labelMachine;
        private System.Windows.Forms.Label labelPointTitle;
        private System.Windows.Forms.Label labelPoint;
        private System.Windows.Forms.Label labelDirectionTitle;
        private System.Windows.Forms.Label labelDirection;
        private System.Windows.Forms.Label labelModeTitle;
        private System.Windows.Forms.Label labelMode;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label labelUnitTitle;
        private System.Windows.Forms.Label labelUnit;
        private System.Windows.Forms.VScrollBar vScrollBar2;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.TextBox maxY2text;
        private System.Windows.Forms.TextBox maxY1text;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
    }
}
