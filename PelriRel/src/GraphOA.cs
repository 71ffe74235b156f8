/*
 * Shows the overall readings (RMS, PEAK and C.F.) of one measurement point over time as a dialog
 * with two chart areas and a table. The constructor fills a one-row header from the tree node's
 * point and its two ancestors. It converts each reading to the current unit setting for the table,
 * then calls drawOAGraph, which builds three series, sets both areas to the same X range and
 * derives the Y maxima and label formats. Buttons zoom and pan that shared X range within the
 * first and last reading. Text boxes and scroll bars set the Y maxima, and a checkbox-driven
 * cursor reads values back from the table rows. Delete and move change the reading in the
 * database, remove it from oaDatas and the table, then redraw or close, and set IsDataRemoved; all
 * of this depends on oaDatas, table rows and series points sharing one index.
 */
using static PelriRel.Database;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data.SQLite;
namespace PelriRel
{
	/// <summary>
	/// グラフ(OA値)画面
	/// </summary>
	public class GraphOA : Form
    {
        /// <summary>フラグ変数（mp加工データが削除されたか）</summary>
        /// <remarks>加工データのグラフに表示している加工データが削除された場合フラグが建ち<br/>
        /// それを呼び元のデータ量算出時において取ることで算出のやり直しのタイミングがわかるように
        /// </remarks>
        public bool IsDataRemoved { get; set; }
        /// <summary>
        /// Number of X grid divisions; drawAxisX places axisXInterval + 1 = 5 date labels across
        /// the visible range.
        /// </summary>
        private const int axisXInterval = 4;
		/// <summary>
		/// Number of Y grid divisions used by drawAxisY for both chart areas.
		/// </summary>
		private const int axisYInterval = 4;
		/// <summary>
		/// OLE Automation dates of the first and last reading. Pan and zoom-out clamp the visible X
		/// range to these bounds.
		/// </summary>
		private double maxDateTimeBin;
		private double minDateTimeBin;
		/// <summary>
		/// Automatic Y maxima from GraphUtil.CalcYMax. The scroll bars and Leave handlers multiply
		/// these by YZoomRate, so they are the base values.
		/// </summary>
		private double maxY1;
		private double maxY2;
		/// <summary>
		/// Horizontal pixel limits of the plot, read once in the constructor. Mouse events outside
		/// them are ignored. The form is fixed-size with no maximize box, so they are not
		/// recomputed.
		/// </summary>
		private double plotLeft ;
		private double plotRight;
		/// <summary>
		/// Container that owns contextMenuStrip1, which is created with it, and is disposed in
		/// Dispose.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// Holds two chart areas: index 0 ("ChartArea1", upper) carries RMS and PEAK, index 1
		/// ("ChartArea2", lower) carries C.F. Handlers loop i &lt; 2 to keep both areas in step.
		/// </summary>
		private Chart chart1;
		private Label labelDataTime;
		private CheckBox cursorBtn;
		private Button zoomOutBtn;
		private Button zoomInBtn;
		/// <summary>
		/// Readings table; row i shows oaDatas[i] and its Tag holds that same OAData object.
		/// </summary>
		private ListView listView1;
		/// <summary>
		/// One-row header describing the point: plant, machine, point, direction, mode and unit.
		/// </summary>
		private ListView listView2;
		private Button leftBtn;
		private Button rightBtn;
		private Button printBtn;
		private Label labelDataTimeTitle;
		private Label labelRMSTitle;
		private Label labelRMS;
		private Label labelPEAK;
		private Label labelPEAKTitle;
		private Label labelCF;
		private Label labelCFTitle;
		/// <summary>
		/// Y maximum of the upper area; every text change goes through maxY1text_TextChanged and
		/// changeYRate.
		/// </summary>
		private TextBox maxY1text;
		private TextBox maxY2text;
		/// <summary>
		/// The designer sets Maximum 6, LargeChange 1 and Value 3, so scroll values run 0 to 6.
		/// Each value indexes GraphUtil.YZoomRate as a multiplier of maxY1.
		/// </summary>
		private VScrollBar vScrollBar1;
		private VScrollBar vScrollBar2;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem miDelete;
        private ToolStripMenuItem miDataMove;
		/// <summary>
		/// カーソル位置の値の表示フォーマット
		/// </summary>
        private string yValue1Format = "";
		private string yValue2Format = "";
		/// <summary>
		/// Row index into MeasData[pickupMode, k], where column 0 is RMS, 1 is PEAK and 2 is C.F.
		/// </summary>
		private int pickupMode;
		/// <summary>
		/// The caller's list, not a copy, so removals made by delete and move are also seen by the
		/// caller.
		/// </summary>
		private List<OAData> oaDatas;
		/// <summary>
		/// PointID of the point shown; it is the initial selection in SelectMoveForm and lets a
		/// move to the same point be skipped.
		/// </summary>
		private int selectPointID;

		/// <summary>
		/// コンストラクタ
		/// </summary>
        public GraphOA(OAPickupMode mode, TreeNode treeNode, int pickupMode, List<OAData> oaDatas)
		{
			// Must run first, since everything below uses the controls it creates.
			InitializeComponent();
			// 点以下の構造チェック
			if( treeNode == null || treeNode.Tag == null || treeNode.Parent == null || treeNode.Parent.Parent == null){
				// The node must be a point whose parent and grandparent exist, because their texts
				// fill the machine and plant columns. On early return the fields below stay unset.
				return;
			}
			
			this.pickupMode = pickupMode;
			this.oaDatas = oaDatas;

			int i;
			int[] columnWidth;
			string[] columnText;
			string colDate;
			string colRms;
			string colPeak;
			string colCf;
			string colRemark;
			Type cType;
			CultureInfo dtCal;
			ListViewItem listViewItem;
			int count;
			int columnCount;
			string dateText;
			int unitSetting;

			// oaDatas, listView1 rows and the points of each series share one index.
			// showCursorData and the delete/move handlers depend on this alignment.
			count = oaDatas.Count;

			//////////////////////////////////////////////////////
			// 件名、点情報テーブルの列名定義
			//////////////////////////////////////////////////////
			this.listView2.Clear();
			// Header column order; columnWidth below must have the same length, because the loop
			// only checks columnText.Length.
			columnText = new string[]{ Properties.Resources.labelPlantName, Properties.Resources.labelMachineName, Properties.Resources.labelPointName, Properties.Resources.labelDirection, Properties.Resources.labelMode, Properties.Resources.labelUnit } ;
			columnWidth = new int[]{140,140,140,50,70,50};
			for (i = 0, columnCount = columnText.Length; i < columnCount; i++)
			{
				this.listView2.Columns.Add(columnText[i], columnWidth[i]);
			}
			// Cell order matches the header columns: grandparent text, parent text, then name,
			// direction, mode and unit from the PointData in Tag.
			listViewItem = this.listView2.Items.Add(treeNode.Parent.Parent.Text);
			listViewItem.SubItems.Add(treeNode.Parent.Text);
			listViewItem.SubItems.Add(((PointData)treeNode.Tag).Name);
			listViewItem.SubItems.Add(((PointData)treeNode.Tag).Direction.ToString());
			listViewItem.SubItems.Add(mode.ToString());
			this.selectPointID = ((PointData)treeNode.Tag).PointID;
			// Current unit setting, used both as the column index into UnitNames and as the target
			// unit of every conversion coefficient.
			unitSetting = DBUnit.GetUnitSetting(Database.MasterDBPath);
			// 単位
			listViewItem.SubItems.Add(DBUnit.UnitNames[(int)mode, unitSetting]);

			//////////////////////////////////////////////////////
			// 測定データテーブルの列名定義
			//////////////////////////////////////////////////////
			colDate = Properties.Resources.labelMeasureDate;
			colRms = Properties.Resources.labelRMS;
			colPeak = Properties.Resources.labelPEAK;
			colCf = Properties.Resources.labelCF;
			colRemark = Properties.Resources.labelRemarks;
			this.listView1.Clear();
			// Column order here fixes the SubItems indices 1 (RMS), 2 (PEAK) and 3 (C.F.) that
			// showCursorData reads.
			this.listView1.Columns.Add(colDate, 75);
			this.listView1.Columns.Add(colRms, 60);
			this.listView1.Columns.Add(colPeak,60);
			this.listView1.Columns.Add(colCf, 60);
			this.listView1.Columns.Add(colRemark,100);

			// The calendar type is checked once per form, from the current culture.
			cType = CultureInfo.CurrentCulture.Calendar.GetType();
			// A writable copy of the current culture with user overrides, so its calendar can be
			// replaced without touching CurrentCulture.
			dtCal = new CultureInfo( CultureInfo.CurrentCulture.Name, true);
			dateText = null;
			for (int row = 0; row < count; row++)
			{
				// Gregorian rows use the culture's default text. Japanese rows use the era
				// pattern, so "gg" prints the era name.
				if (cType.Name == "GregorianCalendar")
				{
					dtCal.DateTimeFormat.Calendar = new GregorianCalendar();
					dateText = oaDatas[row].DateTime.ToString();
				} 
				else if (cType.Name == "JapaneseCalendar")
                {
					dtCal.DateTimeFormat.Calendar = new JapaneseCalendar();
					dateText = oaDatas[row].DateTime.ToString("ggyy/MM/dd HH:mm:ss", dtCal);
				}
				// Rows are appended in oaDatas order, so Items[row] below is the row just added.
				this.listView1.Items.Add(dateText);

				// 測定時の単位設定値
				int dataUnit;
				// Uses the same fallback as drawOAGraph, so list values and plotted values use the
				// same coefficient.
				if (oaDatas[row].UnitSetting != null)
				{
					dataUnit = oaDatas[row].UnitSetting.GetValueOrDefault();
				}
				else
				{
					dataUnit = 0;
				}
				
				// Converts from the unit in force at measurement time to the current unit setting.
				double coef = GraphUtil.OACalcCoef((DBUnit.UnitType)unitSetting, dataUnit, mode);
				// A missing value shows as 0 here. The six-decimal text is later parsed back by
				// showCursorData, using the same current culture that formatted it.
				this.listView1.Items[row].SubItems.Add((oaDatas[row].MeasData[pickupMode, 0].GetValueOrDefault(0.0) * coef).ToString("0.000000"));
				this.listView1.Items[row].SubItems.Add((oaDatas[row].MeasData[pickupMode, 1].GetValueOrDefault(0.0) * coef).ToString("0.000000"));
				// C.F. is not scaled because it is a ratio of PEAK to RMS, which are in the same
				// unit, so the coefficient would cancel.
				this.listView1.Items[row].SubItems.Add(oaDatas[row].MeasData[pickupMode, 2].GetValueOrDefault(0.0).ToString("0.000000"));
				// The Tag lets the delete and move handlers get the OAData of the selected row
				// directly.
				this.listView1.Items[row].SubItems.Add(oaDatas[row].Remark);
				// 削除・移動時に利用する
				this.listView1.Items[row].Tag = oaDatas[row];
			}

			// 右クリック時の表示項目のカルチャを対応                 
			this.contextMenuStrip1.Items["miDelete"].Text =  Properties.Resources.miDelete;                                                        
			// Items are looked up by the names set in InitializeComponent; a renamed item would
			// make this lookup fail.
			this.contextMenuStrip1.Items["miDataMove"].Text =  Properties.Resources.miDataMove;                                                        

			// 表示範囲を取得(左，右)                                                       
			GraphUtil.GetPlotRange(this.chart1, ref this.plotLeft, ref this.plotRight);                              
			//////////////////////////////////////////////////////
			// OAグラフの描画
			//////////////////////////////////////////////////////
			this.drawOAGraph(pickupMode, oaDatas, unitSetting);

			//////////////////////////////////////////////////////
			// 初期化
			//////////////////////////////////////////////////////
			for (int areaIndex = 0; areaIndex < 2; areaIndex++) 
			{
				// The chart's built-in cursor selection is disabled so a click does not move it.
				// The cursor position is set only by the handlers below.
				ChartArea chartArea = this.chart1.ChartAreas[areaIndex];
				// NaN keeps the cursor line hidden until showCursor or a mouse handler sets a
				// position.
				chartArea.CursorX.Position = double.NaN;
				chartArea.CursorX.IsUserEnabled = false;
			}
		}


		/// <summary>
		/// OAグラフを描画する
		/// </summary>
		private void drawOAGraph(int pickupMode, List<OAData> oaDatas, int unit)
		{
			// 単位
			String unitName = DBUnit.UnitNames[pickupMode, unit];

			////////////////////////////////////////
			// cursor
			////////////////////////////////////////
			this.labelDataTimeTitle.Text = Properties.Resources.labelDateTime;
			// Blanks the date readout; initCursorData below resets the three value readouts and
			// their formats.
			this.labelDataTime.Text = "";
			initCursorData();

			////////////////////////////////////////
			// Series
			////////////////////////////////////////
			Series seriesRms = new Series("RMS", 1);
			// The second argument of each Series constructor is one Y value per point.
			Series seriesPeak = new Series("PEAK", 1);
			Series seriesCf = new Series("C.F.", 1);
            int i, count;
            double maxCf, maxRms, maxPeak;

			////////////////////////////////////////
			// 系列にデータを追加
			////////////////////////////////////////
			count = oaDatas.Count;



			// Points are added in oaDatas order, so point i of each series matches oaDatas[i] and
			// table row i. X values are OLE Automation dates.
			for (i = 0; i < count; i++)
			{
				// 測定時の単位設定
				int unitSetting;
				// サニティチェック
				if (oaDatas[i].UnitSetting != null){
					// 測定された時点での単位設定で取得する
					unitSetting = oaDatas[i].UnitSetting.GetValueOrDefault();
				} else {
					// 単位設定が設定されていない場合は0(mm/s)と取得する
					unitSetting = 0;
				}
				// Computed per reading, because each reading may have been stored under a
				// different unit setting than the one now in force.
				double coef = GraphUtil.OACalcCoef((DBUnit.UnitType)unit, unitSetting, (OAPickupMode)pickupMode);
				seriesRms.Points.AddXY(oaDatas[i].DateTime.ToOADate(), new object[]{oaDatas[i].MeasData[pickupMode, 0] * coef});
				seriesPeak.Points.AddXY(oaDatas[i].DateTime.ToOADate(), new object[]{oaDatas[i].MeasData[pickupMode, 1] * coef});
				seriesCf.Points.AddXY(oaDatas[i].DateTime.ToOADate(), new object[]{oaDatas[i].MeasData[pickupMode, 2]});
			}
			
			// 最大値
			maxRms = seriesRms.Points.FindMaxByValue().YValues[0];		// RMSの最大値
			// The upper area uses one maximum for RMS and PEAK, taken over both series so both
			// lines fit. For example, a largest RMS of 1.2 and a largest PEAK of 3.4 give
			// CalcYMax(3.4).
			maxPeak = seriesPeak.Points.FindMaxByValue().YValues[0];	// Peak値の最大値
			this.maxY1 = GraphUtil.CalcYMax(Math.Max(maxRms, maxPeak));
			maxCf = seriesCf.Points.FindMaxByValue().YValues[0];	// C.F.値の最大値
			this.maxY2 = GraphUtil.CalcYMax(maxCf);
			// Removes the designer's placeholder series and, on redraw after delete or move, the
			// previous three series.
			this.chart1.Series.Clear();
			
			////////////////////////////////////////
			// axisX based on maximum date to minimum date
			////////////////////////////////////////
			this.maxDateTimeBin = oaDatas[count - 1].DateTime.ToOADate();
			// The first and last elements are taken as the earliest and latest readings, so
			// oaDatas is expected in ascending date order.
			this.minDateTimeBin = oaDatas[0].DateTime.ToOADate();
			
			// axixY
			for (int areaIndex = 0; areaIndex < 2; areaIndex++)
			{
				// Both areas and both of their X axes get identical ranges, so a reading's upper
				// and lower points line up vertically.
				Axis axisX = this.chart1.ChartAreas[areaIndex].AxisX;
				Axis axisXt = this.chart1.ChartAreas[areaIndex].AxisX2;
				Axis axisY = this.chart1.ChartAreas[areaIndex].AxisY;
				Axis axisYt = this.chart1.ChartAreas[areaIndex].AxisY2;
				// axisX max and min value
				axisX.Maximum = this.maxDateTimeBin;
				axisX.Minimum = this.minDateTimeBin;
				// axisX2 max and min value
				axisXt.Maximum = this.maxDateTimeBin;
				axisXt.Minimum = this.minDateTimeBin;
				// axisY max and min value
				axisY.Minimum = 0.0;
				// The upper area uses maxY1 and the lower area uses maxY2; Y starts at zero in
				// both.
				axisY.Maximum = (areaIndex == 0) ? this.maxY1 : this.maxY2;
				// axisY2 max and min value
				axisYt.Minimum = 0.0;
				axisYt.Maximum = (areaIndex == 0) ? this.maxY1 : this.maxY2;

				// set axixX interval
				GraphUtil.SetIntervalX(axisX,axisXt);	// x axix interval
				GraphUtil.SetIntervalY(axisY,axisYt);	// y axix interval

				// y目盛りの値の桁数をmaxYに比較して最適に表示する
				string format = GraphUtil.MakeFormat2(axisY.Maximum);
				// The label format follows the size of the axis maximum and is applied to both Y
				// axes of the area.
				axisY.LabelStyle.Format = format;
				axisYt.LabelStyle.Format = format;

				// Setting the text raises TextChanged. At this point chart1.Series is still empty
				// (cleared above, refilled below), so changeYRate returns at once and only the
				// label and readout formats are updated. No event fires if the text is unchanged.
				if (areaIndex == 0)
				{
					// Y軸最大値を画面に表示
					this.maxY1text.Text = this.maxY1.ToString(format);
				}
				else
				{
					// Y軸最大値を画面に表示
					this.maxY2text.Text = this.maxY2.ToString(format);
				}
			}

			// graph series1
			this.chart1.Series.Add(seriesRms);
			this.chart1.Series.Add(seriesPeak);
			this.chart1.Series.Add(seriesCf);
			// These area names must match the names set in InitializeComponent.
			this.chart1.Series[0].ChartArea = "ChartArea1";
			// Series indices follow the Add order above; showCursorData reads Series[0] for the X
			// positions.
			this.chart1.Series[0].Color = GraphUtil.RmsColor;
			this.chart1.Series[1].ChartArea = "ChartArea1";
			this.chart1.Series[1].Color = GraphUtil.PeakColor;
			this.chart1.Series[2].ChartArea = "ChartArea2";
			this.chart1.Series[2].Color = GraphUtil.CfColor;
			for (int seriesIndex = 0; seriesIndex < 3; seriesIndex++)
			{
				this.chart1.Series[seriesIndex].ChartType = SeriesChartType.Line;
				this.chart1.Series[seriesIndex].MarkerStyle = MarkerStyle.Circle;
				this.chart1.Series[seriesIndex].Enabled = true;
				// Dates are stored as plain doubles, so drawAxisX builds its own date labels.
				this.chart1.Series[seriesIndex].XValueType = ChartValueType.Double;
			}
			
			// title1 setting
			this.chart1.Titles[0].Text = unitName;
			// Called last because the labels are computed from the axis range set above.
			this.drawAxisX();
		}

		/// <summary>
		/// X軸を描画する
		/// </summary>
		private void drawAxisX()
		{
			// After the last reading is deleted the series are cleared, so this guard stops label
			// building on an empty chart.
			if (this.chart1.Series.Count == 0)
			{
				return;
			}

			// Only the lower area shows date labels, since labels on the upper area's X axes are
			// disabled in the designer.
			Axis axisX = this.chart1.ChartAreas[0].AxisX;
			Axis lowerAxisX = this.chart1.ChartAreas[1].AxisX;
			double max = axisX.Maximum;
			double min = axisX.Minimum;
			// Grid spacing is a quarter of the visible range; for a range of 4 days, lines fall
			// once per day.
			axisX.MajorGrid.Interval = (max - min) / axisXInterval;
			lowerAxisX.MajorGrid.Interval = (max - min) / axisXInterval;
			// Cleared first so each redraw replaces rather than appends the five labels.
			lowerAxisX.CustomLabels.Clear();

			// この間隔によって，ラベル(axis(i))の表示を切り替える。
			for (int i = 0; i <= axisXInterval; i++)
			{
				double p = min + (max - min) * i / axisXInterval;
				// Every label spans ±1/8 of the range around its tick. For a range of 40000 to
				// 40004 (days), ticks fall at 40000, 40001 … 40004 and each label covers ±0.5 day.
				double v = (min + (max - min) * (i+1) / axisXInterval - p) / 2.0; // ラベル幅の半分

				// ラベルの値を求める
				DateTime dt = System.DateTime.FromOADate(p);
				// Short date and short time use the current culture and are split over two lines.
				string str = dt.ToShortDateString() + "\n" + dt.ToShortTimeString();
				
				// Each label is centred on its tick p and spans p − v to p + v.
				lowerAxisX.CustomLabels.Add(p - v, p + v, str);
			}

		}

		/// <summary>
		/// Y軸を描画する
		/// </summary>
		private void drawAxisY()
		{
			if (this.chart1.Series.Count == 0){
				return;
			}
			// Both areas are recomputed, even when only one maximum changed.
			for (int i = 0; i < 2; i++)
			{
				Axis axisY = this.chart1.ChartAreas[i].AxisY;
				Axis axisYt = this.chart1.ChartAreas[i].AxisY2;
				double max = axisY.Maximum;
				double min = axisY.Minimum;
				// Four grid divisions over the current range. For example, 0 to 2.0 gives lines
				// every 0.5.
				double interval = (max - min) / axisYInterval;
				axisY.MajorGrid.Interval = interval;
				axisY.MajorTickMark.Interval = interval;
				axisYt.MajorGrid.Interval = interval;
				axisYt.MajorTickMark.Interval = interval;
			}
		}

		#region イベント処理
		/// <summary>
		/// グラフでマウス移動
		/// </summary>
		private void chart1_MouseMove(object sender, MouseEventArgs e)
		{
			// Clicks outside the horizontal plot bounds are ignored, so the cursor cannot be
			// dragged past the plot edges.
			if ((this.chart1.Series.Count == 0) || e.X < this.plotLeft || e.X > this.plotRight){
				return;
			}
			// The cursor follows the mouse only while cursor mode is on and the left button is
			// held.
			if ((this.cursorBtn.CheckState == CheckState.Checked) && e.Button == MouseButtons.Left)
			{
				for (int i = 0; i < 2; i++)
				{
					ChartArea ca = this.chart1.ChartAreas[i];
					// Converts the mouse pixel to an X value per area; since both areas share one
					// X range, both cursors get the same date.
					ca.CursorX.Position = ca.AxisX.PixelPositionToValue(e.X);
				}
				showCursorData(e.X);
			}
		}

		/// <summary>
		/// 位置マーカーの下の点情報を表示
		/// </summary>
		private void showCursorData(int cursorPos)
		{
			// Loops over oaDatas.Count and indexes Series[0] points and table rows with the same
			// i, relying on the shared-index rule.
			int count = this.oaDatas.Count;
			for (int i = 0; i < count; i++)
			{
				// A point matches when it lies within 2 pixels of the cursor, and the first match
				// wins. The values come from the list text, which is already converted to the
				// current unit, and are reformatted with the axis formats.
				double pos = this.chart1.ChartAreas[0].AxisX.ValueToPixelPosition(this.chart1.Series[0].Points[i].XValue);
				if (Math.Abs(pos - cursorPos) < 2.0)
				{
					this.labelDataTime.Text = this.listView1.Items[i].Text;
					// The table text is in the current unit, so the readout needs no further
					// conversion, only reformatting with the Y-axis digit format.
					this.labelRMS.Text = System.Convert.ToDouble(this.listView1.Items[i].SubItems[1].Text).ToString(this.yValue1Format);
					this.labelPEAK.Text = System.Convert.ToDouble(this.listView1.Items[i].SubItems[2].Text).ToString(this.yValue1Format);
					this.labelCF.Text = System.Convert.ToDouble(this.listView1.Items[i].SubItems[3].Text).ToString(this.yValue2Format);
					return;
				}
			}
			// Shown blank when no point is near the cursor.
			this.labelDataTime.Text = "";
			this.labelRMS.Text = "";
			this.labelPEAK.Text = "";
			this.labelCF.Text = "";
		}

		/// <summary>
		/// マウスダウン時の処理
		/// カーソル機能がONの時にカーソルを移動させてデータを表示する
		/// </summary>
        private void chart1_MouseDown(object sender, MouseEventArgs e)
        {
			if (this.chart1.Series.Count == 0){
				return;
			}
			// Unlike MouseMove, this handler reacts to any mouse button and does not check the
			// plot bounds.
			if ((this.cursorBtn.CheckState == CheckState.Checked))
			{
				for (int i = 0; i < 2; i++)
				{
					ChartArea ca = this.chart1.ChartAreas[i];
					ca.CursorX.Position = ca.AxisX.PixelPositionToValue(e.X);
				}
				showCursorData(e.X);
			}
        }

        /// <summary>
        /// マウスアップ時の処理
        /// </summary>
        private void chart1_MouseUp(object sender, MouseEventArgs e)
        {
			// Apart from the empty-chart guard, this handler does nothing.
			if (this.chart1.Series.Count == 0){
				return;
			}
        }

		private void cursorBtn_CheckedChanged(object sender, EventArgs e)
		{
			if (this.chart1.Series.Count == 0){
				return;
			}

			// Checking the box shows the cursor; unchecking it hides the cursor and resets the
			// readouts.
			if (this.cursorBtn.CheckState == CheckState.Checked)
			{
				showCursor();
			}
			else
			{
				hideCursor(false);
			}
		}

		private void showCursor()
		{
			for (int i = 0; i < 2; i++)
			{
				ChartArea chartArea = this.chart1.ChartAreas[i];
				// The cursor starts at the middle of the visible range.
				chartArea.CursorX.Position = (chartArea.AxisX.Maximum + chartArea.AxisX.Minimum) / 2.0;
				chartArea.CursorX.LineWidth = 2;
				chartArea.CursorX.LineColor = GraphUtil.CursorGreen;
			}
		}

		/// <summary>
		/// 縦マーカーを消す処理
		/// </summary>
		private void hideCursor(bool offButton)
		{
			for (int i = 0; i < 2; i++)
			{
				ChartArea chartArea = this.chart1.ChartAreas[i];
				// NaN and zero width together hide the cursor line in both areas.
				chartArea.CursorX.Position = double.NaN;
				chartArea.CursorX.LineWidth = 0;
			}
			// Resets the readout texts and the readout formats.
			initCursorData();

			// ここはボタンのチェックをオフにする時のみtrueとなる。
			if (offButton)
			{
				// Clearing Checked raises cursorBtn_CheckedChanged, which runs hideCursor(false)
				// once more.
				this.cursorBtn.Checked = false;
			}
		}

		/// <summary>
		/// ズームインボタン クリック時の処理
		/// </summary>
		private void zoomInBtn_Click(object sender, EventArgs e)
		{
			if (this.chart1.Series.Count == 0){
				return;
			}
			
			// ここでは，X軸だけズームする
			for (int i = 0; i < 2; i++)
			{
				Axis axisX = this.chart1.ChartAreas[i].AxisX;
				Axis axisXt = this.chart1.ChartAreas[i].AxisX2;

				// maxDateTimeBinとminDateTimeBinでの描画範囲を求める
				double max = axisX.Maximum;
				double min = axisX.Minimum;
				// Width of the current visible range in days.
				double d = max - min; 	// 差分
				
				// 最小単位時間
				// 最小単位時間をtickに変換
				long minMin = 10;	// 10min  --＞最短の点情報の間隔は10min と想定して実装
				// A tick count below one day is treated by ToOADate as a time of day, so
				// c.ToOADate() is 10/1440 ≈ 0.00694. Zoom-in therefore stops once the range is 20
				// minutes or less.
				DateTime c = new DateTime(minMin * TimeSpan.TicksPerMinute);
				if (d <= (c.ToOADate() * 2))
				{
					// Skips only this area. Both areas hold the same range, so in practice both
					// skip together.
					continue;
				}									

				// ズームする
				d /=  2.0;
				max = min + d;

				// axisXの描画指定
				axisX.Maximum = max;
				axisX.Minimum = min;
				axisXt.Maximum = max;
				axisXt.Minimum = min;

				// x軸の間隔設定
				GraphUtil.SetIntervalX(axisX, axisXt);
			}

			// Labels are rebuilt after both areas have their new range.
			this.drawAxisX();

			// カーソルを消す
			this.hideCursor(true);
		}

		/// <summary>
		/// ズームアウトボタン クリック時の処理
		/// </summary>
		private void zoomOutBtn_Click(object sender, EventArgs e)
		{
			if (this.chart1.Series.Count == 0){
				return;
			}
			
			// ここでは，X軸だけズームする
			for (int i = 0; i < 2; i++)
			{
				Axis axisX = this.chart1.ChartAreas[i].AxisX;
				Axis axisXt = this.chart1.ChartAreas[i].AxisX2;

				// maxDateTimeBinとminDateTimeBinでの描画範囲を求める
				double max = axisX.Maximum;
				double min = axisX.Minimum;
				double d = max - min; 	// 差分

				// ズームする
				d *= 2.0;
				max = min + d;

				// maxの確認
				if (max >= this.maxDateTimeBin)
				{
					max = this.maxDateTimeBin;
					min = max - d;

					// minの確認
					if (min < this.minDateTimeBin)
					{
						// Clamping min here can leave the view narrower than doubled when the data
						// span is shorter.
						min = this.minDateTimeBin;
					}
				}

				axisX.Maximum = max;
				axisX.Minimum = min;
				axisXt.Maximum = max;
				axisXt.Minimum = min;
				GraphUtil.SetIntervalX(axisX,axisXt);
			}
			// The cursor is hidden after zooming, because its screen position no longer matches a
			// reading.
			this.drawAxisX();

			// カーソルを消す
			this.hideCursor(true);
		}
		
		/// <summary>
		/// 左へ移動ボタンクリック時の処理
		/// </summary>
		private void leftBtn_Click(object sender, EventArgs e)
		{
			if (this.chart1.Series.Count == 0){
				return;
			}

			for (int i = 0; i < 2; i++)
			{
				Axis axisX = this.chart1.ChartAreas[i].AxisX;
				Axis axisXt = this.chart1.ChartAreas[i].AxisX2;
				
				// The cursor's pixel position is taken before the shift so the cursor stays at the
				// same screen X afterwards.
				double cursorPos = axisX.ValueToPixelPosition(this.chart1.ChartAreas[i].CursorX.Position);

				double right = axisX.Maximum;
				double left = axisX.Minimum;
				// Width of the current view, which the shift below keeps.
				double d = right - left;	// 差分

				// Shifts by one full view width. At the data start the width is kept and the view
				// is pinned to the first reading.
				right -= d;
				left -= d;
				// For bounds starting at 40000 and a view of 40002 to 40006, the shift gives 39998
				// to 40002, which is pinned to 40000 to 40004.
				if (left < this.minDateTimeBin)
				{
					left = this.minDateTimeBin;
					right = left + d;
				}
				axisX.Maximum = right;
				axisX.Minimum = left;
				axisXt.Maximum = right;
				axisXt.Minimum = left;
				// Only while cursor mode is on is the cursor moved back to its old pixel, now over
				// a different date.
				if (this.cursorBtn.Checked)
				{
					this.chart1.ChartAreas[i].CursorX.Position = axisX.PixelPositionToValue(cursorPos);
				}
			}
			this.drawAxisX();
		}

		/// <summary>
		/// 右へ移動ボタン クリック時の処理
		/// </summary>
		private void rightBtn_Click(object sender, EventArgs e)
		{
			if (this.chart1.Series.Count == 0){
				return;
			}

			for (int i = 0; i < 2; i++)
			{
				Axis axis = this.chart1.ChartAreas[i].AxisX;
				Axis axisXt = this.chart1.ChartAreas[i].AxisX2;
				// Taken before the range changes, for the same reason as in leftBtn_Click.
				double cursorPos = axis.ValueToPixelPosition(this.chart1.ChartAreas[i].CursorX.Position);
				double right = axis.Maximum;
				double left = axis.Minimum;
				double d = right - left;	// 差分
				// Same as leftBtn_Click, pinned to the last reading.
				right += d;
				left += d;
				// For bounds ending at 40010 and a view of 40004 to 40008, the shift gives 40008
				// to 40012, which is pinned to 40006 to 40010.
				if (right > this.maxDateTimeBin)
				{
					right = this.maxDateTimeBin;
					left = right - d;
				}
				axis.Maximum = right;
				axisXt.Maximum = right;
				axis.Minimum = left;
				axisXt.Minimum = left;
				if (this.cursorBtn.Checked)
				{
					this.chart1.ChartAreas[i].CursorX.Position = axis.PixelPositionToValue(cursorPos);
				}
			}
			this.drawAxisX();
		}

		/// <summary>
		/// 印刷ボタン クリック時の処理
		/// </summary>
		private void printBtn_Click(object sender, EventArgs e)
		{
			if (this.chart1.Series.Count == 0){
				return;
			}
			
			// 印刷するリストビュー
			List<ListView> Views = new List<ListView>();
			
			// カーソル移動ボタンの下端位置
			Rectangle rect = cursorBtn.RectangleToScreen(cursorBtn.DisplayRectangle);
			// The capture runs from the bottom of the cursor button to the bottom of the chart,
			// across the chart's width. CopyFromScreen reads screen pixels, so the form must be
			// visible and uncovered.
			int top = rect.Bottom;
			
			// グラフの右下隅の位置
			Rectangle rect2 = chart1.RectangleToScreen( chart1.DisplayRectangle );
			int width = rect2.Width;
			// The height runs from the bottom of the cursor button down to the bottom of the
			// chart.
			int height = rect2.Bottom - rect.Bottom;
			
			int left = rect2.Left;
			
			// 画面データをClipboardに転送する
			using (Bitmap memoryImage = new Bitmap(width, height)) {
				using (Graphics memoryGraphics = Graphics.FromImage(memoryImage)) {

					try {
						memoryGraphics.CopyFromScreen(left, top, 0, 0, new Size(width, height));
						// Places the captured image on the clipboard; the second argument asks for
						// the data to stay after the application exits.
						Clipboard.SetDataObject(memoryImage, true);
					} catch {
						// On clipboard failure the list views are not printed either.
						MessageBox.Show( Properties.Resources.msgErrorClipboard );
						return;
					}
				}
			}

			// The header table prints before the readings table.
			Views.Add(listView2);
			Views.Add(listView1);

			// クリップボードのテーブルを印刷する。
			MainForm.PrintListView(Views, "");
		}

		/// <summary>
		/// Y軸最大値1テキスト編集時の処理
		/// </summary>
		private void maxY1text_TextChanged(object sender, EventArgs e)
		{
			// Y軸最大値のを変更する（値だけ）
			this.changeYRate(this.maxY1text);

			// グラフラベルのYの桁数を最適化
			// Y軸のラベルフォーマットを取得
			string labelFormat = GraphUtil.MakeAxisLabelFormat(this.maxY1text);
			// Y軸のフォーマットが同じであることを前提とする
			this.chart1.ChartAreas[0].AxisY.LabelStyle.Format = labelFormat;
			// Both Y axes of the upper area use the same format.
			this.chart1.ChartAreas[0].AxisY2.LabelStyle.Format = labelFormat;
			// Keeps the cursor readout at the same number of digits as the axis labels.
			yValue1Format = labelFormat;
		}

		/// <summary>
		/// Y軸最大値2テキスト編集時の処理
		/// </summary>
		private void maxY2text_TextChanged(object sender, EventArgs e)
		{
			// Y軸最大値のを変更する（値だけ）
			this.changeYRate(this.maxY2text);
			// グラフラベルのYの桁数を最適化
			// Y軸のラベルフォーマットを取得
			string labelFormat = GraphUtil.MakeAxisLabelFormat(this.maxY2text);
			// Y軸のフォーマットが同じであることを前提とする
			this.chart1.ChartAreas[1].AxisY.LabelStyle.Format = labelFormat;
			// Same as the upper area, for the lower area and its readout format.
			this.chart1.ChartAreas[1].AxisY2.LabelStyle.Format = labelFormat;
			yValue2Format = labelFormat;
		}

		/// <summary>
		/// VScrloolBarで倍率変換する
		/// </summary>
		private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
		{
			// GraphUtil.calcMaxY()で算出した表示最大値に倍率を乗じる
			double d = this.maxY1 * GraphUtil.YZoomRate[e.NewValue];
			// グラフラベルのYの桁数を最適化
			maxY1text.Text = d.ToString( GraphUtil.MakeFormat2(d) ); 
			// When the text changed, TextChanged has already run changeYRate. This call also
			// covers the case where the new text equals the old one and no event fires.
			this.changeYRate(this.maxY1text);
		}

		/// <summary>
		/// VScrloolBarで倍率変換する
		/// </summary>
		private void vScrollBar2_Scroll(object sender, ScrollEventArgs e)
		{
			// GraphUtil.calcMaxY()で算出した表示最大値に倍率を乗じる
			// グラフラベルのYの桁数を最適化
			maxY2text.Text = (this.maxY2 * GraphUtil.YZoomRate[e.NewValue]).ToString( GraphUtil.MakeFormat2( this.maxY2 * GraphUtil.YZoomRate[e.NewValue] ) );
			// Repeats changeYRate for the same reason as vScrollBar1_Scroll; the multiplier is
			// applied to the automatic maxY2, not to the value now typed in.
			this.changeYRate(this.maxY2text);
		}

		/// <summary>
		/// Y軸最大値テキスト編集時の処理
		/// </summary>
		private void changeYRate(TextBox text)
		{
			// An empty box or a lone "." is a partial entry while typing and is left alone.
			if ((this.chart1.Series.Count == 0) || text.TextLength == 0 || text.Text == ".")
			{
				return;
			}
			// Zero stays if parsing fails, but the catch block returns before it is used.
			double max = 0;
			try
			{
				// Parsed with the current culture.
				max = System.Convert.ToDouble(text.Text);
			}
			catch
			{
				// Reverts to the automatic maximum. This raises TextChanged again with parseable
				// text.
				text.Text = ((text == this.maxY1text) ? this.maxY1 : this.maxY2).ToString();
				return;
			}
			// Zero or negative input leaves the axis maximum unchanged, but the grid below is
			// still recomputed.
			if (max > 0)
			{
				// The area is chosen by which text box was passed: maxY1text gives the upper area,
				// any other box gives the lower area.
				int i = (text == this.maxY1text) ? 0 : 1;
				Axis axisY = this.chart1.ChartAreas[i].AxisY;
				Axis axisYt = this.chart1.ChartAreas[i].AxisY2;
				axisY.Maximum = max;
				axisYt.Maximum = max;
				GraphUtil.SetIntervalY(axisY, axisYt);
			}
			// Recomputes grid and tick spacing in both areas from their current Maximum and
			// Minimum.
			this.drawAxisY();
		}

		/// <summary>
		/// 表示データ 削除
		/// </summary>
		private void miDelete_Click(object sender, EventArgs e)
		{
			// 選択されていない場合はそのまま戻る
			if (this.listView1.SelectedItems.Count == 0)
			{
				return;
			}

			// 確認メッセージ「グラフから削除してもデータベースからは削除されません。削除しますか？」
			if (MessageBox.Show(this, Properties.Resources.msgDeleteMeasDataConfirm, "", MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				return;
			}
			
			// 選択されている行のTagから値「OADataID」を取得
			OAData oaData = (OAData)this.listView1.SelectedItems[0].Tag;
			// A row with no OAData in its Tag is ignored.
			if( oaData == null ){
				return;
			}

			// 取得した値をキーにデータベースからOAの測定データを削除
			if (DBDelete.DeleteOAData(Database.MasterDBPath, oaData.OADataID))
			{
				// リストビューから削除
				this.oaDatas.Remove(this.oaDatas[this.listView1.SelectedItems[0].Index]);
				this.listView1.Items.Remove(this.listView1.SelectedItems[0]);

				// リストビューに項目が残っている場合
				if (this.oaDatas.Count > 0)
				{
					// 単位変換情報を取得して測定データを取得して再描画する
					int unitSetting = DBUnit.GetUnitSetting( Database.MasterDBPath );
					// Redraws with the unit setting read again from the database, so the graph
					// uses the setting in force now.
					this.drawOAGraph(this.pickupMode, this.oaDatas, unitSetting);
				} else {
					// グラフをクリアしてグラフ画面を閉じる
					this.chart1.Series.Clear();
					MessageBox.Show(Properties.Resources.msgNoData);
					this.Close();
				}

				// グラフから削除した点がありフラグ立
				this.IsDataRemoved = true;
			}
		}
		
		/// <summary>
		/// 表示データ 点移動
		/// </summary>
		private void miDataMove_Click(object sender, EventArgs e)
		{
			if (this.listView1.SelectedItems.Count == 0)
			{
				return;
			}

			// 確認メッセージ「点を移動しますか？」
			if (MessageBox.Show(this, Properties.Resources.msgMoveMeasDataConfirm, "", MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				return;
			}
			
			// 表示中点を初期値とした選択試験点参照
			using (SelectMoveForm form = new SelectMoveForm(this.selectPointID))
			{
			// ボタンがOKの時
			if (form.ShowDialog(this) == DialogResult.OK)
			{
				// 選択した点IDを取得
				int selPointID = form.SelectPointID;
				// 現在の試験点と同一か確認する（同一点ではない場合のみ下行へ
				// selectPointIDがOAGraphへ渡されたtreeNodeから作成したためPointIDが格納されている)
				if( this.selectPointID != selPointID ){
					// 選択されている行のTagから値「OADataID」を取得
					OAData oaData = (OAData)this.listView1.SelectedItems[0].Tag;
					if( oaData == null ){
						return;
					}
					
					// 取得した値をキーにデータベースからOAの測定データを試験点IDと共に移動
					if (DBMeasData.UpdateOAData(Database.MasterDBPath, oaData.OADataID, selPointID))
					{
						// リストビューから削除
						this.oaDatas.Remove(this.oaDatas[this.listView1.SelectedItems[0].Index]);
						this.listView1.Items.Remove(this.listView1.SelectedItems[0]);

						// リストビューに項目が残っている場合
						if (this.oaDatas.Count > 0)
						{
							// 単位変換情報を取得して測定データを取得して再描画する
							int unitSetting = DBUnit.GetUnitSetting( Database.MasterDBPath );
							this.drawOAGraph(this.pickupMode, this.oaDatas, unitSetting);
						} else {
							// グラフをクリアしてグラフ画面を閉じる
							this.chart1.Series.Clear();
							MessageBox.Show(Properties.Resources.msgNoData);
							this.Close();
						}

						// グラフから削除した点がありフラグ立
						this.IsDataRemoved = true;
					}
				}// 試験点と選択点が異なるか
			}// 試験点選択OKか
			}
		}

		/// <summary>
		/// 右クリックメニュー表示時の処理（選択行がある時のみ有効）
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			// The table is single-select (MultiSelect is false in the designer), so at most one
			// row is selected.
			foreach (ToolStripItem item in this.contextMenuStrip1.Items)
			{
				// Both items require a selected row, since the handlers read SelectedItems[0].
				item.Enabled = this.listView1.SelectedItems.Count > 0;
			}
		}
		#endregion

		/// <summary>
		/// 文字データ部にあるデータを初期化
		/// </summary>
		private void initCursorData()
		{
			// Resets the cursor readout formats. Both drawOAGraph and hideCursor call this.
			yValue1Format = "#0.000";
			yValue2Format = "#0.000";
			// Placeholder texts shown until a reading is under the cursor.
			this.labelRMS.Text = "0.000";
            this.labelPEAK.Text = "0.000";
            this.labelCF.Text = "0.000";
		}

		/// <summary>
		/// Y軸最大値1テキストKeyPress時の処理<br/>
		/// 理由：描画エラー発生を防ぐ
		/// </summary>
		private void maxY1text_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Keys rejected here never reach the text box.
			if (!GraphUtil.IsNumericOrBS(e.KeyChar))
			{
				// Marking the key as handled stops the character from being inserted.
				e.Handled = true;
				return;
			}
			
			// window編集前のテキスト
			GraphUtil.ModifyMaxYText(e.KeyChar, this.maxY1text);
		}

		/// <summary>
		/// Y軸最大値2テキストKeyPress時の処理<br/>
		/// 理由：描画エラー発生を防ぐ
		/// </summary>
		private void maxY2text_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Same key filter as maxY1text_KeyPress.
			if (!GraphUtil.IsNumericOrBS(e.KeyChar))
			{
				e.Handled = true;
				return;
			}
			// window編集前のテキスト
			GraphUtil.ModifyMaxYText(e.KeyChar, this.maxY2text);
		}

		/// <summary>
		/// Y軸最大値1テキスト編集終了時の処理
		/// </summary>
		private void maxY1text_Leave(object sender, EventArgs e)
		{
			// Only an empty or zero entry is replaced. The replacement is the automatic maximum
			// times the scroll bar's current rate.
			if (!string.IsNullOrEmpty(this.maxY1text.Text) && Convert.ToDouble(this.maxY1text.Text) != 0)
			{
				// Any non-zero number is kept as typed.
				return;
			}
			// yzoomで表示されているより小さい値を設定した時に音が出る事があるので修正
			double d = this.maxY1 * GraphUtil.YZoomRate[this.vScrollBar1.Value];
			this.maxY1text.Text = d.ToString(GraphUtil.MakeFormat2(d));
			// Called directly for the same reason as in vScrollBar1_Scroll, in case the restored
			// text equals the old one.
			this.changeYRate(this.maxY1text);
		}

		/// <summary>
		/// Y軸最大値2テキスト編集終了時の処理
		/// </summary>
		private void maxY2text_Leave(object sender, EventArgs e)
		{
			// Same rule as maxY1text_Leave, using the lower area's scroll bar.
			if (!string.IsNullOrEmpty(this.maxY2text.Text) && Convert.ToDouble(this.maxY2text.Text) != 0)
			{
				return;
			}
			// yzoomで表示されているより小さい値を設定した時に音が出る事があるので修正
			double d = this.maxY2 * GraphUtil.YZoomRate[this.vScrollBar2.Value];
			this.maxY2text.Text = d.ToString(GraphUtil.MakeFormat2(d));
			this.changeYRate(this.maxY2text);
		}

		/// <summary>
		/// This method is called by the Microsoft Windows Forms Designer.
		/// </summary>
		#region Designer Created Method
		protected override void Dispose(bool disposing)
		{
			// Only managed components are disposed here, and only when called from Dispose rather
			// than a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls, the two chart areas with fixed positions, the legend, a
		/// placeholder series that drawOAGraph clears, and two titles, then wires every event
		/// handler. The area names "ChartArea1" and "ChartArea2" and the menu item names are relied
		/// on elsewhere in the class.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphOA));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.Title title2 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.labelDataTime = new System.Windows.Forms.Label();
            this.cursorBtn = new System.Windows.Forms.CheckBox();
            this.zoomOutBtn = new System.Windows.Forms.Button();
            this.zoomInBtn = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.miDataMove = new System.Windows.Forms.ToolStripMenuItem();
            this.listView2 = new System.Windows.Forms.ListView();
            this.leftBtn = new System.Windows.Forms.Button();
            this.rightBtn = new System.Windows.Forms.Button();
            this.printBtn = new System.Windows.Forms.Button();
            this.labelDataTimeTitle = new System.Windows.Forms.Label();
            this.labelRMSTitle = new System.Windows.Forms.Label();
            this.labelRMS = new System.Windows.Forms.Label();
            this.labelPEAK = new System.Windows.Forms.Label();
            this.labelPEAKTitle = new System.Windows.Forms.Label();
            this.labelCF = new System.Windows.Forms.Label();
            this.labelCFTitle = new System.Windows.Forms.Label();
            this.maxY1text = new System.Windows.Forms.TextBox();
            this.maxY2text = new System.Windows.Forms.TextBox();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.vScrollBar2 = new System.Windows.Forms.VScrollBar();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chart1
            // 
            resources.ApplyResources(this.chart1, "chart1");
            this.chart1.BorderSkin.PageColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.chart1.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Raised;
            chartArea1.AxisX.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.LabelAutoFitStyle = ((System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles)((((System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.IncreaseFont | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.DecreaseFont) 
            | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.StaggeredLabels) 
            | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.WordWrap)));
            chartArea1.AxisX.LabelStyle.Enabled = false;
            chartArea1.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisX.MajorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.None;
            chartArea1.AxisX.MinorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisX.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea1.AxisX2.IsLabelAutoFit = false;
            chartArea1.AxisX2.LabelStyle.Enabled = false;
            chartArea1.AxisX2.MinorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisX2.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            chartArea1.AxisY.IsLabelAutoFit = false;
            chartArea1.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisY.MajorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.InsideArea;
            chartArea1.AxisY.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            chartArea1.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea1.AxisY2.IsLabelAutoFit = false;
            chartArea1.AxisY2.LabelStyle.Enabled = false;
            chartArea1.AxisY2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisY2.MajorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.InsideArea;
            chartArea1.AxisY2.MinorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisY2.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            chartArea1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(255)))));
            chartArea1.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;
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
            chartArea2.AxisX.LabelAutoFitStyle = ((System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles)((((System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.IncreaseFont | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.DecreaseFont) 
            | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.StaggeredLabels) 
            | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.WordWrap)));
            chartArea2.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea2.AxisX.MajorTickMark.Enabled = false;
            chartArea2.AxisY.IsLabelAutoFit = false;
            chartArea2.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea2.AxisY.MajorTickMark.IntervalOffset = 0D;
            chartArea2.AxisY.MajorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.InsideArea;
            chartArea2.AxisY.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            chartArea2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(255)))));
            chartArea2.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;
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
            legend1.LegendStyle = System.Windows.Forms.DataVisualization.Charting.LegendStyle.Row;
            legend1.Name = "Legend1";
            legend1.Position.Auto = false;
            legend1.Position.Height = 5F;
            legend1.Position.Width = 45F;
            legend1.Position.X = 40F;
            this.chart1.Legends.Add(legend1);
            this.chart1.Name = "chart1";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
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
            title1.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            title2.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            title2.Name = "title2";
            title2.Position.Auto = false;
            title2.Position.Height = 4F;
            title2.Position.Width = 14F;
            title2.Position.X = 16F;
            title2.Position.Y = 57F;
            title2.Text = "PEAK / RMS";
            title2.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            this.chart1.Titles.Add(title1);
            this.chart1.Titles.Add(title2);
            this.chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseDown);
            this.chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseMove);
            this.chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseUp);
            // 
            // labelDataTime
            // 
            resources.ApplyResources(this.labelDataTime, "labelDataTime");
            this.labelDataTime.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelDataTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelDataTime.Name = "labelDataTime";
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
            // listView1
            // 
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.ContextMenuStrip = this.contextMenuStrip1;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // contextMenuStrip1
            // 
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miDataMove,
            this.miDelete});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // miDelete
            // 
            resources.ApplyResources(this.miDelete, "miDelete");
            this.miDelete.Name = "miDelete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // miDataMove
            // 
            resources.ApplyResources(this.miDataMove, "miDataMove");
            this.miDataMove.Name = "miDataMove";
            this.miDataMove.Click += new System.EventHandler(this.miDataMove_Click);
            // 
            // listView2
            // 
            resources.ApplyResources(this.listView2, "listView2");
            this.listView2.Name = "listView2";
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            // 
            // leftBtn
            // 
            resources.ApplyResources(this.leftBtn, "leftBtn");
            this.leftBtn.Name = "leftBtn";
            this.leftBtn.UseVisualStyleBackColor = true;
            this.leftBtn.Click += new System.EventHandler(this.leftBtn_Click);
            // 
            // rightBtn
            // 
            resources.ApplyResources(this.rightBtn, "rightBtn");
            this.rightBtn.Name = "rightBtn";
            this.rightBtn.UseVisualStyleBackColor = true;
            this.rightBtn.Click += new System.EventHandler(this.rightBtn_Click);
            // 
            // printBtn
            // 
            resources.ApplyResources(this.printBtn, "printBtn");
            this.printBtn.Name = "printBtn";
            this.printBtn.UseVisualStyleBackColor = true;
            this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
            // 
            // labelDataTimeTitle
            // 
            resources.ApplyResources(this.labelDataTimeTitle, "labelDataTimeTitle");
            this.labelDataTimeTitle.Name = "labelDataTimeTitle";
            // 
            // labelRMSTitle
            // 
            resources.ApplyResources(this.labelRMSTitle, "labelRMSTitle");
            this.labelRMSTitle.Name = "labelRMSTitle";
            // 
            // labelRMS
            // 
            resources.ApplyResources(this.labelRMS, "labelRMS");
            this.labelRMS.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelRMS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelRMS.Name = "labelRMS";
            // 
            // labelPEAK
            // 
            resources.ApplyResources(this.labelPEAK, "labelPEAK");
            this.labelPEAK.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelPEAK.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPEAK.Name = "labelPEAK";
            // 
            // labelPEAKTitle
            // 
            resources.ApplyResources(this.labelPEAKTitle, "labelPEAKTitle");
            this.labelPEAKTitle.Name = "labelPEAKTitle";
            // 
            // labelCF
            // 
            resources.ApplyResources(this.labelCF, "labelCF");
            this.labelCF.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelCF.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelCF.Name = "labelCF";
            // 
            // labelCFTitle
            // 
            resources.ApplyResources(this.labelCFTitle, "labelCFTitle");
            this.labelCFTitle.Name = "labelCFTitle";
            // 
            // maxY1text
            // 
            resources.ApplyResources(this.maxY1text, "maxY1text");
            this.maxY1text.Name = "maxY1text";
            this.maxY1text.TextChanged += new System.EventHandler(this.maxY1text_TextChanged);
            this.maxY1text.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maxY1text_KeyPress);
            this.maxY1text.Leave += new System.EventHandler(this.maxY1text_Leave);
            // 
            // maxY2text
            // 
            resources.ApplyResources(this.maxY2text, "maxY2text");
            this.maxY2text.Name = "maxY2text";
            this.maxY2text.TextChanged += new System.EventHandler(this.maxY2text_TextChanged);
            this.maxY2text.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maxY2text_KeyPress);
            this.maxY2text.Leave += new System.EventHandler(this.maxY2text_Leave);
            // 
            // vScrollBar1
            // 
            resources.ApplyResources(this.vScrollBar1, "vScrollBar1");
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Maximum = 6;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Value = 3;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // vScrollBar2
            // 
            resources.ApplyResources(this.vScrollBar2, "vScrollBar2");
            this.vScrollBar2.LargeChange = 1;
            this.vScrollBar2.Maximum = 6;
            this.vScrollBar2.Name = "vScrollBar2";
            this.vScrollBar2.Value = 3;
            this.vScrollBar2.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar2_Scroll);
            // 
            // GraphOA
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Controls.Add(this.vScrollBar2);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.maxY2text);
            this.Controls.Add(this.maxY1text);
            this.Controls.Add(this.labelCFTitle);
            this.Controls.Add(this.labelPEAKTitle);
            this.Controls.Add(this.labelRMSTitle);
            this.Controls.Add(this.labelDataTimeTitle);
            this.Controls.Add(this.printBtn);
            this.Controls.Add(this.rightBtn);
            this.Controls.Add(this.leftBtn);
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.cursorBtn);
            this.Controls.Add(this.labelCF);
            this.Controls.Add(this.zoomOutBtn);
            this.Controls.Add(this.labelPEAK);
            this.Controls.Add(this.zoomInBtn);
            this.Controls.Add(this.labelRMS);
            this.Controls.Add(this.labelDataTime);
            this.Controls.Add(this.chart1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphOA";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
