/*
 * Lists the stored time-waveform recordings of one measurement point, reads the selected
 * recording's binary file, converts its values by the recording's mode, and plots it with two
 * measuring cursors. The constructor fills the header list and the recording list, and records in
 * wvDatasIndex which wvDatas entry each row came from. Selecting a row (the last one, when the
 * window loads) runs drawWVGraph. drawWVGraph rebuilds the chart's series in a fixed order:
 * waveform, then cursor 1, then cursor 2, matching the indices that the other handlers use. The
 * zoom and scroll buttons change only the X axis range and keep xScale and xScrollPage for the
 * bottom title, while the mouse handlers and showCursorData move the cursors and turn an X value
 * back into a sample index. The context menu writes the plotted values to CSV files or deletes or
 * moves the recording in the database, then removes its row and sets IsDataRemoved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Resources;

namespace PelriRel
{
	/// <summary>
	/// 時間波形（WV）のグラフを表示するウィンドウクラス
	/// </summary>
	public class GraphWV : Form
	{
		/// <summary>
		/// Set to true after a recording is deleted or moved through the context menu, so the code
		/// that opened this window can tell the stored data changed.
		/// </summary>
		public bool IsDataRemoved { get; set; }
		/// <summary>
		/// Chosen on mouse down as the cursor nearest the click; true means cursor 1 (green) is
		/// being dragged, false means cursor 2 (blue).
		/// </summary>
		private bool isMovingCursor1 = true;
		/// <summary>
		/// Zoom factor of the X axis; it doubles on each zoom in and halves on zoom out, but never
		/// goes below 1.
		/// </summary>
		private int xScale = 1;
		/// <summary>
		/// One-based number of the X window within the whole record at the current zoom, shown in
		/// the bottom title; at xScale 4 the record is split into pages 1 to 4.
		/// </summary>
		private int xScrollPage = 1;
		/// <summary>
		/// Right end of the X axis. It is parsed from the row's Sampling column, and for envelope
		/// modes it is recomputed from the last plotted X; it is also the divisor in every
		/// X-to-index conversion.
		/// </summary>
		private int frequency;
		/// <summary>
		/// Number of samples read from the file (file length / 8), or the plotted point count after
		/// an envelope conversion; showCursorData rejects indices at or above it.
		/// </summary>
		private int lineNum;
		/// <summary>
		/// Numeric format for cursor values; initCursorData resets it to "#0.000" and the amplitude
		/// text box replaces it with a format derived from its text.
		/// </summary>
		private string yValueFormat = "";
		/// <summary>
		/// Automatic Y axis limit computed from the peak absolute sample when a graph is drawn; the
		/// scroll bar and an emptied amplitude box scale their value from it.
		/// </summary>
		private double maxY1 = 0.0;
		/// <summary>
		/// List row whose graph is shown, so reselecting the same row does not reread the file; -1
		/// until the first draw.
		/// </summary>
		private int currentGraphIndex = -1;
		/// <summary>
		/// Measurement time in seconds from the row's third column; showCursorData turns an X value
		/// into seconds as X * measureTime / frequency.
		/// </summary>
		private double measureTime;
		private List<Database.WVData> wvDatas;
		/// <summary>
		/// For each listView1 row, the position in wvDatas of the record it shows; rows are only
		/// added for records whose Mode passes the pickup-mode filter, so positions can skip.
		/// </summary>
		private List<int> wvDatasIndex = new List<int>();

		/// <summary>
		/// Set when an envelope mode is drawn; while true the Y axis starts at 0 instead of at
		/// -maximum.
		/// </summary>
		private bool isEnvelope;

		/// <summary>
		/// Pixel bounds of the plot area from GraphUtil.GetPlotRange; mouse moves outside them are
		/// ignored.
		/// </summary>
		private double plotLeft = 0.0;
		private double plotRight = 0.0;

		/// <summary>
		/// Series indices fixed by the order in which drawWVGraph adds the waveform and the two
		/// cursor series.
		/// </summary>
		private const int graphSeries = 0;
		private const int cursor1Series = 1;
		private const int cursor2Series = 2;

		/// <summary>
		/// PointID of the tree node's point data; a move only happens when the destination picked
		/// differs from it.
		/// </summary>
		private int selectPointID;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
		private System.Windows.Forms.Label accel3Label;
		private System.Windows.Forms.Label accel2Label;
		private System.Windows.Forms.Label accel1Label;
		private System.Windows.Forms.Label time3Label;
		private System.Windows.Forms.Label time2Label;
		private System.Windows.Forms.Label time1Label;
		private System.Windows.Forms.CheckBox cursorBtn;
		private System.Windows.Forms.Button zoomOutBtn;
		private System.Windows.Forms.Button zoomInBtn;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ListView listView2;
		private System.Windows.Forms.Button leftBtn;
		private System.Windows.Forms.Button rightBtn;
		private System.Windows.Forms.Button printBtn;
		private System.Windows.Forms.Label title1Label;
		private System.Windows.Forms.Label title2Label;
		private System.Windows.Forms.Label title3Label;
		private System.Windows.Forms.Label timeUnit1Label;
		private System.Windows.Forms.Label timeUnit2Label;
		private System.Windows.Forms.Label timeUnit3Label;
		private System.Windows.Forms.Label accelUnit1Label;
		private System.Windows.Forms.Label accelUnit2Label;
		private System.Windows.Forms.Label accelUnit3Label;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem miSaveCSV;
		private System.Windows.Forms.ToolStripMenuItem miDelete;
		private System.Windows.Forms.ToolStripMenuItem miDataMove;
		private System.Windows.Forms.TextBox maxY1text;
		private System.Windows.Forms.VScrollBar vScrollBar1;

		/// <summary>
		/// Opens the window for one measurement point. The tree node must carry point data in Tag
		/// and have a parent and a grandparent, which give the machine and plant names; otherwise
		/// the constructor returns with empty lists and no Load handler.
		/// </summary>
		public GraphWV(Database.PickupMode mode, TreeNode treeNode, int pickupMode, List<Database.WVData> wvDatas)
		{
			this.InitializeComponent();
			if (treeNode == null ||
				treeNode.Tag == null ||
				treeNode.Parent == null ||
				treeNode.Parent.Parent == null)
			{
				return;
			}
			this.wvDatas = wvDatas;

			listView2.Clear();
			string[] strHead = new string[6] {
				Properties.Resources.labelPlantName,
				Properties.Resources.labelMachineName,
				Properties.Resources.labelPointName,
				Properties.Resources.labelDirection,
				Properties.Resources.labelMode,
				Properties.Resources.labelUnit
			};
			// Widths line up by index with strHead, so both arrays need the same length of six.
			int[] headWidth = new int[6] { 140, 140, 140, 50, 70, 50 };
			int hLen = strHead.Length;
			for (int i = 0; i < hLen; i++)
			{
				listView2.Columns.Add(strHead[i], headWidth[i]);
			}
			// The single header row: plant (grandparent text), machine (parent text), point name,
			// direction, mode and unit. drawWVGraph and the CSV export read the unit back from its
			// sixth cell.
			ListViewItem item1 = listView2.Items.Add(treeNode.Parent.Parent.Text);
			item1.SubItems.Add(treeNode.Parent.Text);
			item1.SubItems.Add(((Database.PointData)treeNode.Tag).Name);
			item1.SubItems.Add(((Database.PointData)treeNode.Tag).Direction.ToString());
			item1.SubItems.Add(mode.ToString());

			//SettingsテーブルのUnitを取得する
			int tbl_Unit = DBUnit.GetUnitSetting(Database.MasterDBPath);

			// The unit label is looked up by the display mode and the stored unit setting, which
			// come from different sources and are used together as a row and column index.
			item1.SubItems.Add(DBUnit.UnitNames[(int)mode, tbl_Unit]);

			selectPointID = ((Database.PointData)treeNode.Tag).PointID;

			// The stored unit setting chooses the unit system kept in CoreSettings; 0, 1 and 2
			// choose Metric, English and MetricMss, and any other value chooses UnitTypeNum.
			if (tbl_Unit == 0)
			{
				CoreSettings.Units = DBUnit.UnitType.Metric;				//Metric
			}
			else if (tbl_Unit == 1)
			{
				CoreSettings.Units = DBUnit.UnitType.English;				//English
			}
			else if (tbl_Unit == 2)
			{
				CoreSettings.Units = DBUnit.UnitType.MetricMss;				//Metric、波形データをm/s^2で使用
			}
			else
			{
				CoreSettings.Units = DBUnit.UnitType.UnitTypeNum;
			}

			string title1 = Properties.Resources.labelMeasureDate;
			string title2 = Properties.Resources.labelSampling;
			string title3 = Properties.Resources.labelMeasureTime;
			string title4 = Properties.Resources.labelRemarks;
			listView1.Clear();

			listView1.Columns.Add(title1, 70);
			listView1.Columns.Add(title2, 60);
			listView1.Columns.Add(title3, 60);
			listView1.Columns.Add(title4, 60);

			string dateText = null;
			Type calendarType = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetType();
			// A writable copy of the current culture, so its calendar can be replaced to format
			// dates in the Japanese era style.
			System.Globalization.CultureInfo ciDateFormat = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name, true);

			//ピックアップモードの末尾の文字で波形データを絞り込む
			string strMeasMode = null;
			// A pickup mode whose name has two or more characters is reduced to its last
			// character; each recording whose Mode string contains that character is listed.
			string strPickupMode = ((Database.PickupMode)pickupMode).ToString();
			if (strPickupMode.Length == 1)
			{
				strMeasMode = strPickupMode;
			}
			else if (strPickupMode.Length >= 2)
			{
				strMeasMode = strPickupMode.Substring(strPickupMode.Length - 1, 1);
			}

			for (int i = 0; i < wvDatas.Count; i++)
			{
				if (wvDatas[i].Mode.IndexOf(strMeasMode) >= 0)
				{
					// With the Gregorian calendar the default DateTime text is shown; with the
					// Japanese calendar the era format "ggyy/MM/dd HH:mm:ss" is used. For other
					// calendars, dateText is not assigned in that pass.
					if (calendarType.Name == "GregorianCalendar")
					{
						ciDateFormat.DateTimeFormat.Calendar = new System.Globalization.GregorianCalendar();
						dateText = wvDatas[i].DateTime.ToString();
					}
					else if (calendarType.Name == "JapaneseCalendar")
					{
						ciDateFormat.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();
						dateText = wvDatas[i].DateTime.ToString("ggyy/MM/dd HH:mm:ss", ciDateFormat);
					}
					ListViewItem item = listView1.Items.Add(dateText);
					item.SubItems.Add(wvDatas[i].Sampling.ToString());
					// Times of 10000 or more are divided by 1,000,000 before display, so 2500000
					// is shown as 2.500000; smaller values are shown as they are. drawWVGraph
					// later parses this cell as measureTime.
					if (wvDatas[i].Time >= 10000)
					{
						item.SubItems.Add((wvDatas[i].Time / 1000000).GetValueOrDefault(0).ToString("#0.000000"));
					}
					else{
						item.SubItems.Add(wvDatas[i].Time.GetValueOrDefault(0).ToString("#0.000000"));
					}
					item.SubItems.Add(wvDatas[i].Remark.ToString());
					// The row keeps its WVData in Tag, and the matching wvDatas position is added
					// to wvDatasIndex at the same row number.
					item.Tag = wvDatas[i];
					this.wvDatasIndex.Add(i);
				}
			}

			contextMenuStrip1.Items["miDelete"].Text = Properties.Resources.miDelete;
			contextMenuStrip1.Items["miSaveCSV"].Text = Properties.Resources.miSaveCSV;
			contextMenuStrip1.Items["miDataMove"].Text = Properties.Resources.miDataMove;

			// The plot bounds are captured once here, from the chart as laid out by
			// InitializeComponent.
			GraphUtil.GetPlotRange(chart1, ref plotLeft, ref plotRight);

			xScrollPage = 1;
			// Selecting the last row raises ItemSelectionChanged, which draws the graph. It must
			// come after the list and the plot bounds are set up.
			// Mono's ListView reports no SelectedIndices until its handle exists, so the row is
			// selected when the window loads.
			Load += (sender, e) =>
			{
				listView1.Items[listView1.Items.Count - 1].Selected = true;
				listView1.Select();
			};

		}

		/// <summary>
		/// グラフ表示
		/// </summary>
		/// <param name="itemID">データID</param>
		private void drawWVGraph(int itemID)
		{
			// Each draw starts from an empty series list and resets cursor labels, so the series
			// indices 0, 1 and 2 hold only while this method adds the series in that order.
			chart1.Series.Clear();
			initCursorData();

			// 単位ラベル設定
			string xUnit = "sec";
			// The Y unit is the unit cell of the header row and becomes the top chart title.
			string yUnit = listView2.Items[0].SubItems[5].Text;
			timeUnit1Label.Text = xUnit;
			timeUnit2Label.Text = xUnit;
			timeUnit3Label.Text = xUnit;
			accelUnit1Label.Text = yUnit;
			accelUnit2Label.Text = yUnit;
			accelUnit3Label.Text = yUnit;

			// 系列の作成
			Series graphData = new Series("name", 1);
			Series cursor1Data = new Series("cursor1", 1);
			Series cursor2Data = new Series("cursor2", 1);
			if (chart1.ChartAreas[0].CursorX.Position != Double.NaN)
			{
				chart1.ChartAreas[0].CursorX.Position = Double.NaN;
			}
			if (chart1.ChartAreas[0].CursorX.IsUserEnabled == true)
			{
				chart1.ChartAreas[0].CursorX.IsUserEnabled = false;
			}

			// 周波数データ設定
			frequency = System.Convert.ToInt32(listView1.Items[itemID].SubItems[1].Text);

			Database.WVData selectData = (Database.WVData)listView1.Items[itemID].Tag;
			if (selectData == null)
			{
				return;
			}

			string wvPath = selectData.FolderFile;

			// ファイルの読込
			enableButtons(false);
			// The current index is taken from the list's selection rather than itemID; when called
			// from the selection event these are the same row.
			currentGraphIndex = listView1.SelectedIndices[0];
			try
			{

				FileInfo fI = new FileInfo(wvPath);
				// Each sample is an 8-byte double, so a 16384-byte file gives 2048 samples.
				lineNum = (int)fI.Length / 8;
				measureTime = System.Convert.ToDouble(listView1.Items[itemID].SubItems[2].Text);
				using (BinaryReader br = new BinaryReader(File.OpenRead(wvPath)))
				{
					br.BaseStream.Position = 0;
					// データの取得とグラフへの追加
					for (int i = 0; i < lineNum; i++)
					{
						// Each double is stored in the opposite byte order from BitConverter's, so
						// its 8 bytes are reversed before the value is used.
						double lineData = br.ReadDouble();
						//バイナリファイルが逆順になっているのを修正 
						byte[] byte_data = BitConverter.GetBytes(lineData);
						Array.Reverse(byte_data);
						lineData = BitConverter.ToDouble(byte_data, 0);
						// Sample i is placed at X = i * frequency / lineNum; with frequency 1000
						// and 2048 samples, sample 1024 sits at X 500.
						graphData.Points.AddXY((double)i * frequency / lineNum, lineData);
					}

					//最終データを周波数の位置に書くことで、グラフを右端まで伸ばす
					graphData.Points.AddXY(frequency, graphData.Points[lineNum - 1].YValues[0]);
				}

			}
			catch (Exception ex)
			{
				// Exception types are compared exactly, because FileNotFoundException also derives
				// from IOException; a read failure leaves the buttons disabled and the chart
				// empty.
				if (ex.GetType() == typeof(System.IO.IOException))
				{
					MessageBox.Show(Properties.Resources.msgFileReadError + "\n" + wvPath, Properties.Resources.msgFileError);
				}
				else if (ex.GetType() == typeof(System.IO.FileNotFoundException))
				{
					MessageBox.Show(Properties.Resources.msgFileNotFound + "\n" + wvPath, Properties.Resources.msgFileError);
				}
				else
				{
					MessageBox.Show(MainForm.ErrorMessageTitle(ex));
				}

				return;
			}

			// The WVData used for conversion is reached through wvDatasIndex, since list rows and
			// wvDatas positions can differ.
			Database.WVData cWV = wvDatas[wvDatasIndex[currentGraphIndex]];
			SignalData wv = new SignalData();

			wv.DomainType = SignalData.SignalDomainTypes.Acceleration;
			wv.SampleRate = (int)cWV.Sampling;
			wv.Scale = SignalData.SignalScales.Normal;
			wv.SignalType = SignalData.SignalTypes.TimeWaveform;
			wv.SpecialType = SignalData.SignalSpecialTypes.Normal;
			wv.Data = graphData.Points;

			// Mode "A" values are only multiplied by the acceleration unit factor, and only when
			// it is not 1.
			if (cWV.Mode == "A")
			{
				// 加速度　の処理
				double scale = GraphUtil.DetermineAccelerationScale();
				if (scale != 1.0)
				{
					GraphUtil.ScaleData(wv.Data, scale);
				}
			}
			else if (cWV.Mode == "V")
			{
				// 速度の処理
				//dataVersion==2 の場合、2011.12以降の計測データになる為計算変更
				if (cWV.dataVersion == null || cWV.dataVersion != 2)
				{
					double velocityScale = 9810.0 * GraphUtil.DetermineVelocityScale();
					SignalFunctions.Velocity(wv, velocityScale, GraphUtil.DetermineDisplacementScale());
				}
				else
				{
					double scale = GraphUtil.DetermineVelocityScale(cWV.UnitSetting ?? 0);
					if (scale != 1.0)
					{
						GraphUtil.ScaleData(wv.Data, scale);
					}
				}

				// 両端部分の１％をゼロにする
				for (int i = 0; i < (int)(graphData.Points.Count * 0.01); i++)
				{
					graphData.Points[i].YValues[0] = 0;
				}

				for (int i = graphData.Points.Count - 1; i > graphData.Points.Count - (int)(graphData.Points.Count * 0.01); i--)
				{
					graphData.Points[i].YValues[0] = 0;
				}

			}
			else if (cWV.Mode == "D")
			{
				// 変位の処理
				//dataVersion==2 の場合、2011.12以降の計測データになる為計算変更
				if (cWV.dataVersion == null || cWV.dataVersion != 2)
				{
					double displacementScale = 1000.0 * GraphUtil.DetermineDisplacementScale();
					SignalFunctions.Displacement(wv, 9810.0, displacementScale);
				}
				else
				{
					double scale = GraphUtil.DetermineDisplacementScale(cWV.UnitSetting ?? 0);
					if (scale != 1.0)
					{
						GraphUtil.ScaleData(wv.Data, scale);
					}
				}

				for (int i = 0; i < (int)(wv.Data.Count * 0.01); i++)
				{
					graphData.Points[i].YValues[0] = 0;
				}

				for (int i = wv.Data.Count - 1; i > wv.Data.Count - (int)(wv.Data.Count * 0.01); i--)
				{
					graphData.Points[i].YValues[0] = 0;
				}
			}
			else if (cWV.Mode == "S1" || cWV.Mode == "S2" || cWV.Mode == "S3"  || cWV.Mode == "S4" ||
			         cWV.Mode == "E1" || cWV.Mode == "E2" || cWV.Mode == "E3"  || cWV.Mode == "E4")
			{
				isEnvelope = true;

				// 包絡線の処理
				double loFreq = 1.0;
				double hiFreq = 1.0;
				// Band limits are passed to the envelope detector: digit 1 gives 5 to 100, 2 gives
				// 50 to 1000, 3 gives 500 to 10000, and any other (4) gives 5000 to 20000.
				if (cWV.Mode == "S1" || cWV.Mode == "E1")
				{
					loFreq = 5.0;
					hiFreq = 100.0;
				}
				else if (cWV.Mode == "S2" || cWV.Mode == "E2")
				{
					loFreq = 50.0;
					hiFreq = 1000.0;
				}
				else if (cWV.Mode == "S3" || cWV.Mode == "E3")
				{
					loFreq = 500.0;
					hiFreq = 10000.0;
				}
				else
				{
					loFreq = 5000.0;
					hiFreq = 20000.0;
				}	

				int bitLength = (int)wv.SampleRate;
				int decimate = 1;
				double aTime = 2000.0;
				//dataVersion==2 の場合、2011.12以降の計測データになる為計算変更
				if (cWV.dataVersion == null || cWV.dataVersion != 2)
				{
					SignalFunctions.EnvelopeDetector(wv, loFreq, hiFreq, decimate, bitLength, aTime);
					if ( CoreSettings.UseFIRDecimator == false )
					{
						// 間引きの処理
						SignalFunctions.ReSample (wv, -2);
					}
				}

				// グラフポイントの入れ替え
				graphData = new Series("name", 1);
				for (int i = 0, count = wv.Data.Count; i < count; i++)
				{
					graphData.Points.AddXY(wv.Data[i].XValue, wv.Data[i].YValues[0]);
				}

				// About 3% of points at each end are set to 0, e.g. indices 0 to 29 of 1000
				// points.
				for (int i = 0; i < (int)(wv.Data.Count * 0.03); i++)
				{
					graphData.Points[i].YValues[0] = 0;
				}
				for (int i = wv.Data.Count - 1; i > wv.Data.Count - (int)(wv.Data.Count * 0.03); i--)
				{
					graphData.Points[i].YValues[0] = 0;
				}
				//包絡線の単位変換を行う
				double scale = GraphUtil.DetermineAccelerationScale();
				if (scale != 1.0)
				{
					GraphUtil.ScaleData(graphData.Points, scale);
				}

				// After envelope processing the X span and point count are taken from the data
				// itself, so the axis maximum and the index conversion in showCursorData match the
				// new series.
				frequency = (int)Math.Ceiling(graphData.Points[graphData.Points.Count - 1].XValue);
				lineNum = graphData.Points.Count;
			}

			//最大値、最小値取得
			double yMin = graphData.Points.FindMinByValue().YValues[0];
			double yMax = graphData.Points.FindMaxByValue().YValues[0];

			maxY1 = 0;
			// The Y limit comes from the larger absolute peak, so the axis is symmetric around
			// zero, or starts at 0 for envelopes.
			maxY1 = GraphUtil.CalcYMax(Math.Max(Math.Abs(yMax), Math.Abs(yMin)));

			// グラフの設定
			Axis axisX1 = chart1.ChartAreas[0].AxisX;
			Axis axisX2 = chart1.ChartAreas[0].AxisX2;
			Axis axisY1 = chart1.ChartAreas[0].AxisY;
			Axis axisY2 = chart1.ChartAreas[0].AxisY2;

			axisX1.Maximum = frequency;
			axisX1.Minimum = 0;
			axisX2.Maximum = frequency;
			axisX2.Minimum = 0;
			axisY1.Maximum = maxY1;
			axisY2.Maximum = maxY1;
			if (isEnvelope)
			{
				axisY1.Minimum = 0.0;
				axisY2.Minimum = 0.0;
			}
			else
			{
				axisY1.Minimum = -maxY1;
				axisY2.Minimum = -maxY1;
			}
			GraphUtil.SetIntervalX(axisX1, axisX2);
			GraphUtil.SetIntervalY(axisY1, axisY2);

			chart1.Series.Add(graphData);
			chart1.Series[graphSeries].ChartType = SeriesChartType.Line;
			chart1.Series[graphSeries].Color = GraphUtil.GraphColor;


			// カーソル１の設定
			cursor1Data.Points.AddXY(0.0, 0.0);
			cursor1Data.Points.AddXY(0.0, 0.0);
			chart1.Series.Add(cursor1Data);
			chart1.Series[cursor1Series].ChartType = SeriesChartType.Line;
			chart1.Series[cursor1Series].Color = GraphUtil.CursorGreen;
			chart1.Series[cursor1Series].BorderWidth = 2;
			chart1.Series[cursor1Series].Enabled = false;

			// カーソル２の設定
			cursor2Data.Points.AddXY(0.0, 0.0);
			cursor2Data.Points.AddXY(0.0, 0.0);
			chart1.Series.Add(cursor2Data);
			chart1.Series[cursor2Series].ChartType = SeriesChartType.Line;
			chart1.Series[cursor2Series].Color = GraphUtil.CursorBlue;
			chart1.Series[cursor2Series].BorderWidth = 2;
			chart1.Series[cursor2Series].Enabled = false;

			//ラベル設定
			string ayFormat = GraphUtil.MakeFormat2(maxY1);
			axisY1.LabelStyle.Format = ayFormat;
			axisY2.LabelStyle.Format = ayFormat;
			axisX1.LabelStyle.Format = "#0.0";
			axisX2.LabelStyle.Format = "#0.0";
			maxY1text.Text = maxY1.ToString(ayFormat);

			// A new graph starts unzoomed. xScrollPage is not set here, so the title uses its
			// current value.
			xScale = 1;

			// タイトルを設定
			chart1.Titles[0].Text = yUnit;
			chart1.Titles[1].Text = xUnitComment;

			// Centers the amplitude scroll bar; with the designer range 0 to 6 this is position 3.
			vScrollBar1.Value = (vScrollBar1.Maximum + vScrollBar1.Minimum) / 2;

			enableButtons(true);
		}

		/// <summary>
		/// ボタンの使用可否の切り替え
		/// </summary>
		/// <param name="isEnable">使用可能にする場合はtrue</param>
		private void enableButtons(bool isEnable)
		{
			cursorBtn.Enabled = isEnable;
			zoomInBtn.Enabled = isEnable;
			zoomOutBtn.Enabled = isEnable;
			leftBtn.Enabled = isEnable;
			rightBtn.Enabled = isEnable;
			printBtn.Enabled = isEnable;
			maxY1text.Enabled = isEnable;
			vScrollBar1.Enabled = isEnable;
		}

		/// <summary>
		/// 波形一覧で選択を変更した場合
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Only a newly selected row that differs from the shown one redraws; clicking the
			// shown row again keeps the zoom and cursors.
			if (e.IsSelected)
			{
				if (e.ItemIndex != currentGraphIndex)
				{

					// Unchecking the cursor button first runs cursorBtn_CheckedChanged, which
					// hides the old cursors before the redraw.
					cursorBtn.Checked = false;
					drawWVGraph(e.ItemIndex);
				}
			}
		}

		/// <summary>
		/// カーソルボタン使用切替
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cursorBtn_CheckedChanged(object sender, EventArgs e)
		{
			if (chart1.Series.Count == 0)
			{
				return;
			}
			// Checking places both cursors at their default positions; unchecking hides them
			// without touching the button again.
			if (cursorBtn.CheckState == CheckState.Checked)
			{
				resetCursor(null, null);
			}
			else
			{
				hideCursor(false);
			}
		}

		/// <summary>
		/// カーソルをセットする
		/// </summary>
		/// <param name="pos1"></param>
		/// <param name="pos2"></param>
		private void resetCursor(double? pos1, double? pos2)
		{
			if (chart1.Series.Count == 0)
			{
				return;
			}

			DataPointCollection d1 = chart1.Series[cursor1Series].Points;
			DataPointCollection d2 = chart1.Series[cursor2Series].Points;

			d1[0].YValues[0] = chart1.ChartAreas[0].AxisY.Minimum;
			d1[1].YValues[0] = chart1.ChartAreas[0].AxisY.Maximum;
			d2[0].YValues[0] = chart1.ChartAreas[0].AxisY.Minimum;
			d2[1].YValues[0] = chart1.ChartAreas[0].AxisY.Maximum;

			double xmin = chart1.ChartAreas[0].AxisX.Minimum;
			double xmax = chart1.ChartAreas[0].AxisX.Maximum;

			if (pos1 == null)
			{
				d1[0].XValue = xmin + (xmax - xmin) * 1.0 / 3.0;
				d1[1].XValue = xmin + (xmax - xmin) * 1.0 / 3.0;
			}
			else
			{
				d1[0].XValue = (double)pos1;
				d1[1].XValue = (double)pos1;
			}

			chart1.Series[cursor1Series].Enabled = true;
			chart1.Series[cursor1Series].Color = GraphUtil.CursorGreen;

			if (pos2 == null)
			{
				d2[0].XValue = xmin + (xmax - xmin) * 2.0 / 3.0;
				d2[1].XValue = xmin + (xmax - xmin) * 2.0 / 3.0;
			}
			else
			{
				d2[0].XValue = (double)pos2;
				d2[1].XValue = (double)pos2;
			}

			chart1.Series[cursor2Series].Enabled = true;
			chart1.Series[cursor2Series].Color = GraphUtil.CursorBlue;

			// 線を２ドットにする
			chart1.ChartAreas[0].CursorX.LineWidth = 2;

			// X is turned back into a sample index by X * lineNum / frequency; X 333.3 with 2048
			// samples and frequency 1000 gives index 683.
			showCursorData((int)Math.Round(d1[0].XValue * lineNum / frequency), true);
			showCursorData((int)Math.Round(d2[0].XValue * lineNum / frequency), false);
		}

		/// <summary>
		/// カーソルを非表示にする
		/// </summary>
		private void hideCursor(bool offButton)
		{
			chart1.ChartAreas[0].CursorX.Position = Double.NaN;
			chart1.Series[cursor1Series].Enabled = false;
			chart1.Series[cursor2Series].Enabled = false;

			initCursorData();
			if (offButton)
			{
				cursorBtn.Checked = false;
			}
		}

		/// <summary>
		/// 拡大表示ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void zoomInBtn_Click(object sender, EventArgs e)
		{
			if (chart1.Series.Count == 0)
			{
				return;
			}

			Axis axisX1 = chart1.ChartAreas[0].AxisX;
			Axis axisX2 = chart1.ChartAreas[0].AxisX2;

			double xMax = axisX1.Maximum;
			double xMin = axisX1.Minimum;
			double xRange = xMax - xMin;

			// Halving is allowed only while the visible range is wider than two sample spacings;
			// with frequency 1000 and 2048 samples the range must exceed about 0.98.
			if (xRange > 2.0 * frequency / lineNum)
			{
				// The left edge stays put and the range halves, so page p at the old scale becomes
				// page 2p - 1 at the new one, e.g. page 2 of 2 becomes page 3 of 4.
				xRange /= 2.0;
				xMax = xMin + xRange;

				axisX1.Maximum = xMax;
				axisX1.Minimum = xMin;
				axisX2.Maximum = xMax;
				axisX2.Minimum = xMin;

				GraphUtil.SetIntervalX(axisX1, axisX2);
				hideCursor(true);

				xScale *= 2;
				xScrollPage = xScrollPage * 2 - 1;

				chart1.Titles[1].Text = xUnitComment;
			}
		}

		/// <summary>
		/// 縮小表示ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void zoomOutBtn_Click(object sender, EventArgs e)
		{
			if (chart1.Series.Count == 0)
			{
				return;
			}

			Axis axisX1 = chart1.ChartAreas[0].AxisX;
			Axis axisX2 = chart1.ChartAreas[0].AxisX2;

			double xMax = axisX1.Maximum;
			double xMin = axisX1.Minimum;
			double xRange = xMax - xMin;

			// The range doubles from the same left edge; if that passes frequency, the window is
			// pushed left to end at frequency and its left edge is clamped at 0.
			xRange *= 2.0;
			xMax = xMin + xRange;

			if (xMax > frequency)
			{
				xMax = frequency;
				xMin = xMax - xRange;
				if (xMin < 0)
				{
					xMin = 0;
				}
			}

			axisX1.Maximum = xMax;
			axisX1.Minimum = xMin;
			axisX2.Maximum = xMax;
			axisX2.Minimum = xMin;

			GraphUtil.SetIntervalX(axisX1, axisX2);
			hideCursor(true);

			// At scale 1 the range can still widen, but the scale and page stay at 1; otherwise
			// page p becomes (p + 1) / 2, e.g. page 3 of 4 becomes page 2 of 2.
			if (xScale > 1)
			{
				xScale /= 2;
				xScrollPage = (xScrollPage + 1) / 2;

				chart1.Titles[1].Text = xUnitComment;
			}
		}

		/// <summary>
		/// 左へスクロールボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void leftBtn_Click(object sender, EventArgs e)
		{
			if (chart1.Series.Count == 0)
			{
				return;
			}

			Axis axisX1 = chart1.ChartAreas[0].AxisX;
			Axis axisX2 = chart1.ChartAreas[0].AxisX2;

			// Cursor pixel positions are saved before the axis moves, so the cursors keep their
			// place on screen and their values are read again at the new X.
			double cur1pos = axisX1.ValueToPixelPosition(chart1.Series[cursor1Series].Points[0].XValue);
			double cur2pos = axisX1.ValueToPixelPosition(chart1.Series[cursor2Series].Points[0].XValue);

			double xMax = axisX1.Maximum;
			double xMin = axisX1.Minimum;
			double xRange = xMax - xMin;

			xMax -= xRange;
			xMin -= xRange;

			// Moving past the start snaps the window to begin at 0 and leaves the page number
			// unchanged.
			if (xMin < 0)
			{
				xMin = 0;
				xMax = xRange;
			}
			else
			{
				xScrollPage--;
			}
			axisX1.Maximum = xMax;
			axisX2.Maximum = xMax;
			axisX1.Minimum = xMin;
			axisX2.Minimum = xMin;

			if (cursorBtn.CheckState == CheckState.Checked)
			{
				double newx1 = axisX1.PixelPositionToValue(cur1pos);
				double newx2 = axisX1.PixelPositionToValue(cur2pos);

				chart1.Series[cursor1Series].Points[0].XValue = newx1;
				chart1.Series[cursor1Series].Points[1].XValue = newx1;
				chart1.Series[cursor2Series].Points[0].XValue = newx2;
				chart1.Series[cursor2Series].Points[1].XValue = newx2;

				showCursorData((int)Math.Round(newx1 * lineNum / frequency), true);
				showCursorData((int)Math.Round(newx2 * lineNum / frequency), false);
			}

			chart1.Titles[1].Text = xUnitComment;
		}

		/// <summary>
		/// 右へスクロールボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rightBtn_Click(object sender, EventArgs e)
		{
			if (chart1.Series.Count == 0)
			{
				return;
			}

			Axis axisX1 = chart1.ChartAreas[0].AxisX;
			Axis axisX2 = chart1.ChartAreas[0].AxisX2;

			double cur1pos = axisX1.ValueToPixelPosition(chart1.Series[cursor1Series].Points[0].XValue);
			double cur2pos = axisX1.ValueToPixelPosition(chart1.Series[cursor2Series].Points[0].XValue);

			double xMax = axisX1.Maximum;
			double xMin = axisX1.Minimum;
			double xRange = xMax - xMin;

			xMax += xRange;
			xMin += xRange;

			// Moving past the end snaps the window to end at frequency and leaves the page number
			// unchanged.
			if (xMax > frequency)
			{
				xMax = frequency;
				xMin = xMax - xRange;
			}
			else
			{
				xScrollPage++;
			}

			axisX1.Maximum = xMax;
			axisX2.Maximum = xMax;
			axisX1.Minimum = xMin;
			axisX2.Minimum = xMin;

			if (cursorBtn.CheckState == CheckState.Checked)
			{
				double newx1 = axisX1.PixelPositionToValue(cur1pos);
				double newx2 = axisX1.PixelPositionToValue(cur2pos);

				chart1.Series[cursor1Series].Points[0].XValue = newx1;
				chart1.Series[cursor1Series].Points[1].XValue = newx1;
				chart1.Series[cursor2Series].Points[0].XValue = newx2;
				chart1.Series[cursor2Series].Points[1].XValue = newx2;

				showCursorData((int)Math.Round(newx1 * lineNum / frequency), true);
				showCursorData((int)Math.Round(newx2 * lineNum / frequency), false);
			}
			chart1.Titles[1].Text = xUnitComment;
		}

		/// <summary>
		/// 印刷ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void printBtn_Click(object sender, EventArgs e)
		{
			if (chart1.Series.Count == 0)
			{
				return;
			}

			List<ListView> lvList = new List<ListView>();

			// The capture starts below the cursor button and ends at the chart's bottom edge, in
			// screen coordinates, so anything covering that area is captured too.
			Rectangle cursorRect = cursorBtn.RectangleToScreen(cursorBtn.DisplayRectangle);
			int fromTop = cursorRect.Bottom;
			Rectangle chartRect = chart1.RectangleToScreen(chart1.DisplayRectangle);
			int width = chartRect.Width;
			int height = chartRect.Bottom - cursorRect.Bottom;
			int left = chartRect.Left;

			using (Bitmap memoryImage = new Bitmap(width, height))
			{
				using (Graphics memoryGraphics = Graphics.FromImage(memoryImage))
				{
					try
					{
						memoryGraphics.CopyFromScreen(left, fromTop, 0, 0, new Size(width, height));
						// A failed capture or clipboard write shows a message and skips printing.
						Clipboard.SetDataObject(memoryImage, true);
					}
					catch
					{
						MessageBox.Show(Properties.Resources.msgErrorClipboard);
						return;
					}
				}
			}

			// The header list comes before the recording list in what is passed to PrintListView.
			lvList.Add(listView2);
			lvList.Add(listView1);

			MainForm.PrintListView(lvList, "");

		}

		/// <summary>
		/// マウスが移動中の場合
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chart1_MouseMove(object sender, MouseEventArgs e)
		{
			if (chart1.Series.Count == 0)
			{
				return;
			}
			// Mouse positions left or right of the plot area are ignored, so a cursor cannot be
			// dragged outside it.
			if (e.X < this.plotLeft || e.X > this.plotRight)
			{
				return;
			}

			if (cursorBtn.CheckState == CheckState.Checked)
			{
				if (e.Button == MouseButtons.Left)
				{
					ChartArea area = chart1.ChartAreas[0];
					double pos = area.AxisX.PixelPositionToValue(e.X);
					// While the left button is held, the chart's built-in cursor follows the mouse
					// and the labels show the sample under it.
					GraphUtil.ControlDoubleCursor(chart1, pos, isMovingCursor1);
					showCursorData((int)Math.Round(pos * lineNum / frequency), isMovingCursor1);
					area.CursorX.SetCursorPixelPosition(new PointF(e.X, e.Y), false);
				}
			}
		}

		/// <summary>
		/// カーソルを動かしたときの表示設定
		/// </summary>
		/// <param name="index"></param>
		/// <param name="isCursor1"></param>
		private void showCursorData(int index, bool isCursor1)
		{
			// Indices outside 0 to lineNum - 1 leave all labels unchanged, such as the extra end
			// point or an X left of 0.
			if (index < 0 || index >= lineNum)
			{
				return;
			}

			if (isCursor1)
			{
				// Time in seconds is X * measureTime / frequency; X 500 with measureTime 2.048 and
				// frequency 1000 gives 1.024.
				time1Label.Text = GraphUtil.MakeFormat(chart1.Series[graphSeries].Points[index].XValue * measureTime / frequency);
				accel1Label.Text = chart1.Series[graphSeries].Points[index].YValues[0].ToString(yValueFormat);
			}
			else
			{
				time2Label.Text = GraphUtil.MakeFormat(chart1.Series[graphSeries].Points[index].XValue * measureTime / frequency);
				accel2Label.Text = chart1.Series[graphSeries].Points[index].YValues[0].ToString(yValueFormat);
			}

			// カーソル１とカーソル２ の時間と値の差を表示する
			// Both time labels are already in seconds.
			time3Label.Text = GraphUtil.MakeFormat(Math.Abs(Convert.ToDouble(time1Label.Text) - Convert.ToDouble(time2Label.Text)));
			// The difference labels parse the two value labels back from text, so those labels
			// must always hold numbers; initCursorData sets them to "0.000".
			accel3Label.Text = Math.Abs(Convert.ToDouble(accel1Label.Text) - Convert.ToDouble(accel2Label.Text)).ToString(yValueFormat);
		}

		/// <summary>
		/// マウスのボタンが押されたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chart1_MouseDown(object sender, MouseEventArgs e)
		{
			if (chart1.Series.Count == 0)
			{
				return;
			}
			if (cursorBtn.CheckState == CheckState.Checked)
			{
				double pos = chart1.ChartAreas[0].AxisX.PixelPositionToValue(e.X);

				double cur1pos = chart1.Series[cursor1Series].Points[0].XValue;
				double cur2pos = chart1.Series[cursor2Series].Points[0].XValue;

				chart1.ChartAreas[0].CursorX.Position = pos;

				// The cursor nearer the click is picked; its series is hidden and the chart cursor
				// takes its color while it is dragged.
				if (Math.Abs(pos - cur1pos) < Math.Abs(pos - cur2pos))
				{
					this.isMovingCursor1 = true;
					chart1.ChartAreas[0].CursorX.LineColor = chart1.Series[cursor1Series].Color;
					chart1.Series[cursor1Series].Enabled = false;
				}
				else
				{
					this.isMovingCursor1 = false;
					chart1.ChartAreas[0].CursorX.LineColor = chart1.Series[cursor2Series].Color;
					chart1.Series[cursor2Series].Enabled = false;
				}

				showCursorData((int)Math.Round(pos * lineNum / frequency), isMovingCursor1);
			}
		}

		/// <summary>
		/// マウスのボタンが上がったとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chart1_MouseUp(object sender, MouseEventArgs e)
		{
			if (chart1.Series.Count == 0)
			{
				return;
			}
			//マウスの位置を取得して、カーソルにセットしている
			if (cursorBtn.CheckState == CheckState.Checked)
			{
				DataPointCollection d1 = chart1.Series[cursor1Series].Points;
				DataPointCollection d2 = chart1.Series[cursor2Series].Points;
				double pos = chart1.ChartAreas[0].AxisX.PixelPositionToValue(e.X);
				// On release the dragged cursor goes to the mouse X, but cursor 1 stays left of
				// cursor 2: with cursors at 300 and 600, dropping cursor 1 at 700 moves cursor 1
				// to 600 and cursor 2 to 700.
				if (isMovingCursor1)
				{
					if (pos > d2[0].XValue)
					{
						d1[0].XValue = d2[0].XValue;
						d1[1].XValue = d2[1].XValue;
						d2[0].XValue = pos;
						d2[1].XValue = pos;
					}
					else
					{
						d1[0].XValue = pos;
						d1[1].XValue = pos;
					}
				}
				else if (!isMovingCursor1)
				{
					if (pos < d1[0].XValue)
					{
						d2[0].XValue = d1[0].XValue;
						d2[1].XValue = d1[1].XValue;
						d1[0].XValue = pos;
						d1[1].XValue = pos;
					}
					else
					{
						d2[0].XValue = pos;
						d2[1].XValue = pos;
					}
				}

				// Both cursor series are shown again with their fixed colors, and the built-in
				// chart cursor is hidden.
				chart1.Series[cursor1Series].Enabled = true;
				chart1.Series[cursor2Series].Enabled = true;
				chart1.Series[cursor1Series].Color = GraphUtil.CursorGreen;
				chart1.Series[cursor2Series].Color = GraphUtil.CursorBlue;

				chart1.ChartAreas[0].CursorX.Position = Double.NaN;
			}
		}

		/// <summary>
		/// 振幅の最大値を指定テキストが変更された時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void maxY1text_TextChanged(object sender, EventArgs e)
		{
			if (chart1.Series.Count == 0)
			{
				return;
			}

			//振幅の変更
			changeYRate(maxY1text);
			
			//Ｙ軸のラベルのフォーマットを作成して設定する
			string format = GraphUtil.MakeAxisLabelFormat(maxY1text);
			chart1.ChartAreas[0].AxisY.LabelStyle.Format = format;
			chart1.ChartAreas[0].AxisY2.LabelStyle.Format = format;

			yValueFormat = format;
		}
		
		/// <summary>
		/// スクロールバーのスクロールをした場合
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
		{
			if (chart1.Series.Count == 0)
			{
				return;
			}
			// Position maps through GraphUtil.YZoomRate to a factor of the automatic maximum;
			// writing the text also raises TextChanged, which applies the limit as well.
			double maxY = maxY1 * GraphUtil.YZoomRate[e.NewValue];

			maxY1text.Text = maxY.ToString(GraphUtil.MakeFormat2(maxY));
			changeYRate(maxY1text);
		}

		/// <summary>
		/// チャート最大値の変更
		/// </summary>
		private void changeYRate(TextBox text)
		{
			// Empty text or a lone "." is ignored while typing; text that cannot be parsed is
			// replaced by maxY1, and 0 or negative values leave the axis unchanged.
			if (chart1.Series.Count == 0 || text.TextLength == 0 || text.Text == ".")
			{
				return;
			}

			//テキスト（文字列）から、振幅の最大値を取得する
			double maxY = 0;

			try
			{
				maxY = System.Convert.ToDouble(text.Text);
			}catch
			{
				text.Text = maxY1.ToString();
				return;
			}


			//「振幅の最大値」が「０より大きい」場合、以下処理を続行
			if (maxY > 0)
			{
				int graphArea = 0;

				// Only maxY1text is passed in, so chart area 0 is used.
				if (text == maxY1text)
				{
					graphArea = 0;
				}
				else
				{
					graphArea = 1;
				}
				Axis axisY1 = chart1.ChartAreas[graphArea].AxisY;
				Axis axisY2 = chart1.ChartAreas[graphArea].AxisY2;

				//Y軸の最大値・最小値に値を設定する。
				axisY1.Maximum = maxY;
				axisY2.Maximum = maxY;
				if (isEnvelope)
				{
					axisY1.Minimum = 0.0;
					axisY2.Minimum = 0.0;
				}
				else
				{
					axisY1.Minimum = -maxY;
					axisY2.Minimum = -maxY;
				}

				DataPointCollection d1 = chart1.Series[cursor1Series].Points;
				DataPointCollection d2 = chart1.Series[cursor2Series].Points;

				// Cursor lines are stretched from -maxY to maxY so they span the new Y range.
				d1[0].YValues[0] = -maxY;
				d2[0].YValues[0] = -maxY;
				d1[1].YValues[0] = maxY;
				d2[1].YValues[0] = maxY;

				//ラベルの表示
				GraphUtil.SetIntervalY(axisY1, axisY2);
			}
		}

		/// <summary>
		/// タイトルの作成
		/// </summary>
		private string xUnitComment
		{
			// Bottom title as "page * time s/scale", e.g. "3 * 2.048s/4" for page 3 at scale 4 of
			// a 2.048 s record.
			get
			{
				return xScrollPage.ToString() + " * " + measureTime.ToString("#0.000") + "s/" + xScale.ToString();
			}
		}

		private void miSaveCSV_Click(object sender, EventArgs e)
		{
			// Values are written in files of up to 7680 samples; 16384 samples give (16384 + 7679)
			// / 7680 = 3 files, the last holding 1024.
			int fileCount = (lineNum + 7680 - 1) / 7680;
			using (SaveFileDialog saveFileDialog1 = new SaveFileDialog())
			{
				saveFileDialog1.DefaultExt = MainForm.csvExt;
				saveFileDialog1.AddExtension = true;
				saveFileDialog1.Filter = "CSV file|*." + MainForm.csvExt;
				saveFileDialog1.OverwritePrompt = true;
				try
				{
					if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
					{
						int n = saveFileDialog1.FileName.LastIndexOf('.');
						// The name is cut at its last '.'; with more than one file, each gets _1,
						// _2 and so on before the extension.
						string baseName = saveFileDialog1.FileName.Substring(0, n);
						for (int fileCountNum = 0; fileCountNum < fileCount; fileCountNum++)
						{
							int sampleCount = 7680;
							if (fileCountNum == fileCount - 1)
							{
								sampleCount = lineNum - (fileCountNum) * 7680;
							}
							string fileName;
							if (fileCount <= 1)
							{
								fileName = baseName + "." + MainForm.csvExt;
							}
							else
							{
								fileName = baseName + "_" + (fileCountNum + 1).ToString() + "." + MainForm.csvExt;
							}
							// Each file repeats the same four header lines (names, dates,
							// sampling, file number) before the values, then the label from
							// strWVData.
							using (StreamWriter sw = new StreamWriter(fileName, false, System.Text.Encoding.UTF8))
							{
								String line = "";
								for (int i = 0; i < 5; i++)
								{
									line += listView2.Columns[i].Text + ",";
								}
								line += listView1.Columns[0].Text + ",";
								line += listView1.Columns[3].Text;
								sw.WriteLine(line);
								line = "";
								for (int i = 0; i < 5; i++)
								{
									line += listView2.Items[0].SubItems[i].Text + ",";
								}
								// The selected row, the recording drawn, supplies the header row
								// (the focused row need not be it).
								line += listView1.Items[listView1.SelectedIndices[0]].SubItems[0].Text + ",";
								line += listView1.Items[listView1.SelectedIndices[0]].SubItems[3].Text;
								sw.WriteLine(line);
								line = "";
								line += listView1.Columns[1].Text + ",";
								line += listView1.Columns[2].Text + ",";
								line += Properties.Resources.strFileNum + ",";
								line += listView2.Columns[5].Text + ",,,";
								sw.WriteLine(line);
								line = "";
								line += listView1.Items[listView1.SelectedIndices[0]].SubItems[1].Text + ",";
								line += listView1.Items[listView1.SelectedIndices[0]].SubItems[2].Text + ",";
								line += (fileCountNum + 1).ToString() + "/" + fileCount.ToString() + " files,";
								line += listView2.Items[0].SubItems[5].Text + ",,,";
								sw.WriteLine(line);
								sw.WriteLine(Properties.Resources.strWVData);
								int startIndex=fileCountNum*7680;
								for (int i = startIndex; i < startIndex + sampleCount; i++)
								{
									// Values come from the plotted waveform series, so they are
									// the converted values shown, not the raw file contents.
									sw.WriteLine(chart1.Series[graphSeries].Points[i].YValues[0].ToString("#0.000000"));
								}

							}
						}
					}
				}
				catch (Exception ex)
				{
					if (ex.GetType() == typeof(System.IO.IOException))
					{
						MessageBox.Show(Properties.Resources.msgFileWriteError, Properties.Resources.msgFileError);
					}
					else
					{
						MessageBox.Show(MainForm.ErrorMessageTitle(ex));
					}

					return;
				}
			}
		}

		private void miDelete_Click(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count == 0) { return; }
			
			if (MessageBox.Show(this, Properties.Resources.msgDeleteMeasDataConfirm, "", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
			{
				Database.WVData delWV = (Database.WVData)listView1.SelectedItems[0].Tag;

				if (delWV == null) {
					return;
				}

				// The list and wvDatas change only if the database delete reports success.
				if (DBDelete.DeleteWVData(Database.MasterDBPath, delWV.WVDataID))
				{
					// The row maps to its record through wvDatasIndex; the rows after it map one lower.
					int row = listView1.SelectedItems[0].Index;
					wvDatas.RemoveAt(wvDatasIndex[row]);
					wvDatasIndex.RemoveAt(row);
					for (int i = row; i < wvDatasIndex.Count; i++)
					{
						wvDatasIndex[i]--;
					}
					listView1.Items.Remove(listView1.SelectedItems[0]);
					if (listView1.Items.Count > 0)
					{
						// The last remaining row is selected and drawn; if none remain, the window
						// closes after a message.
						listView1.Items[listView1.Items.Count - 1].Selected = true;
						drawWVGraph(listView1.SelectedItems[0].Index);
					}
					else
					{
						chart1.Series.Clear();
						MessageBox.Show(Properties.Resources.msgNoData);
						this.Close();
					}
					this.IsDataRemoved = true;
				}
			}
		}
		
		//コンテキストメニューです。
		private void miDataMove_Click(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count == 0) { return; }
			
			if (MessageBox.Show(this, Properties.Resources.msgMoveMeasDataConfirm, "", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
			{
				bool isPointChanged = false;
				int selectedPointID = 0;
				// The move dialog starts at this window's point; leaving it without OK or picking
				// the same point does nothing.
				using (SelectMoveForm form = new SelectMoveForm(selectPointID))
				{
					if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
					{
						selectedPointID = form.SelectPointID;
						if (this.selectPointID != selectedPointID)
						{
							isPointChanged = true;
						}
					}
				}

				if (!isPointChanged)
				{
					return;
				}

				Database.WVData dataMoveWV = (Database.WVData)listView1.SelectedItems[0].Tag;

				if (dataMoveWV == null) {
					return;
				}

				// On success the moved recording leaves this point's list in the same way as a
				// deleted one.
				if (DBMeasData.UpdateWVData(Database.MasterDBPath, dataMoveWV.WVDataID, selectedPointID))
				{
					// The row maps to its record through wvDatasIndex; the rows after it map one lower.
					int row = listView1.SelectedItems[0].Index;
					wvDatas.RemoveAt(wvDatasIndex[row]);
					wvDatasIndex.RemoveAt(row);
					for (int i = row; i < wvDatasIndex.Count; i++)
					{
						wvDatasIndex[i]--;
					}
					listView1.Items.Remove(listView1.SelectedItems[0]);
					if (listView1.Items.Count > 0)
					{
						listView1.Items[listView1.Items.Count - 1].Selected = true;
						drawWVGraph(listView1.SelectedItems[0].Index);
					}
					else
					{
						chart1.Series.Clear();
						MessageBox.Show(Properties.Resources.msgNoData);
						this.Close();
					}
					this.IsDataRemoved = true;
				}
			}
		}

		//コンテキストメニューです。
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			// All menu items are enabled only while a recording row is selected.
			foreach (ToolStripItem item in contextMenuStrip1.Items)
			{
				item.Enabled = (listView1.SelectedItems.Count > 0);
			}
		}

		/// <summary>
		/// カーソルデータを初期化
		/// </summary>
		private void initCursorData()
		{
			// These zero texts keep showCursorData's difference parsing valid before both cursors
			// have values.
			yValueFormat = "#0.000";
			time1Label.Text = "0.000";
			time2Label.Text = "0.000";
			time3Label.Text = "0.000";
			accel1Label.Text = "0.000";
			accel2Label.Text = "0.000";
			accel3Label.Text = "0.000";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 振幅の最大値を指定テキストでキーが押された時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void maxY1text_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (chart1.Series.Count == 0)
			{
				e.Handled = true;
				return;
			}
			// Keys that GraphUtil.IsNumericOrBS rejects are discarded; accepted keys are passed to
			// GraphUtil.ModifyMaxYText along with the box.
			if (GraphUtil.IsNumericOrBS(e.KeyChar) == false)
			{
				e.Handled = true;
				return;
			}

			GraphUtil.ModifyMaxYText(e.KeyChar, maxY1text);
		}
		
		private void maxY1text_Leave(object sender, EventArgs e)
		{
			// Leaving an empty or zero amplitude box puts back the limit from maxY1 and the scroll
			// bar position, then applies it.
			if (String.IsNullOrEmpty(maxY1text.Text) == false && System.Convert.ToDouble(maxY1text.Text) != 0)
			{
				return;
			}

			double y1val = maxY1 * GraphUtil.YZoomRate[vScrollBar1.Value];
			maxY1text.Text = y1val.ToString(GraphUtil.MakeFormat2(y1val));

			changeYRate(maxY1text);
		}

		/// <summary>
		/// Designer setup. The chart area, the two titles (index 0 at top left for the unit, index
		/// 1 at bottom for the page text), the placeholder series and the amplitude scroll bar
		/// range 0 to 6 starting at 3 are all relied on by the code above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphWV));
			ChartArea chartArea1 = new ChartArea();
			Legend legend1 = new Legend();
			Series series1 = new Series();
			Title title1 = new Title();
			Title title2 = new Title();
			this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.accel3Label = new System.Windows.Forms.Label();
			this.accel2Label = new System.Windows.Forms.Label();
			this.accel1Label = new System.Windows.Forms.Label();
			this.time3Label = new System.Windows.Forms.Label();
			this.time2Label = new System.Windows.Forms.Label();
			this.time1Label = new System.Windows.Forms.Label();
			this.cursorBtn = new System.Windows.Forms.CheckBox();
			this.zoomOutBtn = new System.Windows.Forms.Button();
			this.zoomInBtn = new System.Windows.Forms.Button();
			this.listView1 = new System.Windows.Forms.ListView();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miSaveCSV = new System.Windows.Forms.ToolStripMenuItem();
			this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.miDataMove = new System.Windows.Forms.ToolStripMenuItem();
			this.listView2 = new System.Windows.Forms.ListView();
			this.leftBtn = new System.Windows.Forms.Button();
			this.rightBtn = new System.Windows.Forms.Button();
			this.printBtn = new System.Windows.Forms.Button();
			this.title1Label = new System.Windows.Forms.Label();
			this.title2Label = new System.Windows.Forms.Label();
			this.title3Label = new System.Windows.Forms.Label();
			this.timeUnit1Label = new System.Windows.Forms.Label();
			this.timeUnit2Label = new System.Windows.Forms.Label();
			this.timeUnit3Label = new System.Windows.Forms.Label();
			this.accelUnit1Label = new System.Windows.Forms.Label();
			this.accelUnit2Label = new System.Windows.Forms.Label();
			this.accelUnit3Label = new System.Windows.Forms.Label();
			this.maxY1text = new System.Windows.Forms.TextBox();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// chart1
			// 
			resources.ApplyResources(this.chart1, "chart1");
			this.chart1.BorderSkin.PageColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.chart1.BorderSkin.SkinStyle = BorderSkinStyle.Raised;
			chartArea1.AxisX.IsLabelAutoFit = false;
			chartArea1.AxisX.LabelStyle.Enabled = false;
			chartArea1.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
			chartArea1.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.AcrossAxis;
			chartArea1.AxisX.MinorTickMark.Enabled = true;
			chartArea1.AxisX.MinorTickMark.TickMarkStyle = TickMarkStyle.AcrossAxis;
			chartArea1.AxisX.ScrollBar.LineColor = System.Drawing.Color.Black;
			chartArea1.AxisX2.Enabled = AxisEnabled.True;
			chartArea1.AxisX2.IsLabelAutoFit = false;
			chartArea1.AxisX2.LabelStyle.Enabled = false;
			chartArea1.AxisX2.MajorGrid.Enabled = false;
			chartArea1.AxisX2.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
			chartArea1.AxisX2.MajorTickMark.Enabled = false;
			chartArea1.AxisX2.MajorTickMark.TickMarkStyle = TickMarkStyle.InsideArea;
			chartArea1.AxisX2.MinorGrid.LineDashStyle = ChartDashStyle.Dot;
			chartArea1.AxisX2.TextOrientation = TextOrientation.Horizontal;
			chartArea1.AxisY.Crossing = 0D;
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
			chartArea1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(255)))));
			chartArea1.BackGradientStyle = GradientStyle.TopBottom;
			chartArea1.CursorX.Interval = 0.01D;
			chartArea1.CursorX.IsUserEnabled = true;
			chartArea1.InnerPlotPosition.Auto = false;
			chartArea1.InnerPlotPosition.Height = 85F;
			chartArea1.InnerPlotPosition.Width = 90F;
			chartArea1.InnerPlotPosition.X = 10F;
			chartArea1.Name = "ChartArea1";
			chartArea1.Position.Auto = false;
			chartArea1.Position.Height = 95F;
			chartArea1.Position.Width = 90F;
			chartArea1.Position.X = 6F;
			chartArea1.Position.Y = 5F;
			chartArea1.ShadowOffset = 5;
			this.chart1.ChartAreas.Add(chartArea1);
			legend1.Enabled = false;
			legend1.Name = "Legend1";
			this.chart1.Legends.Add(legend1);
			this.chart1.Name = "chart1";
			series1.ChartArea = "ChartArea1";
			series1.ChartType = SeriesChartType.Line;
			series1.Legend = "Legend1";
			series1.Name = "Series1";
			this.chart1.Series.Add(series1);
			title1.Alignment = System.Drawing.ContentAlignment.TopLeft;
			title1.Name = "title1";
			title1.Position.Auto = false;
			title1.Position.Height = 4F;
			title1.Position.Width = 84F;
			title1.Position.X = 16F;
			title1.Position.Y = 1F;
			title1.Text = "μm p-p";
			title2.Alignment = System.Drawing.ContentAlignment.TopRight;
			title2.Name = "title2";
			title2.Position.Auto = false;
			title2.Position.Height = 4F;
			title2.Position.Width = 50F;
			title2.Position.X = 44F;
			title2.Position.Y = 88F;
			title2.Text = "sample";
			title2.TextOrientation = TextOrientation.Horizontal;
			this.chart1.Titles.Add(title1);
			this.chart1.Titles.Add(title2);
			this.chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseDown);
			this.chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseMove);
			this.chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseUp);
			// 
			// accel3Label
			// 
			resources.ApplyResources(this.accel3Label, "accel3Label");
			this.accel3Label.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.accel3Label.Name = "accel3Label";
			// 
			// accel2Label
			// 
			resources.ApplyResources(this.accel2Label, "accel2Label");
			this.accel2Label.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.accel2Label.Name = "accel2Label";
			// 
			// accel1Label
			// 
			resources.ApplyResources(this.accel1Label, "accel1Label");
			this.accel1Label.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.accel1Label.Name = "accel1Label";
			// 
			// time3Label
			// 
			resources.ApplyResources(this.time3Label, "time3Label");
			this.time3Label.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.time3Label.Name = "time3Label";
			// 
			// time2Label
			// 
			resources.ApplyResources(this.time2Label, "time2Label");
			this.time2Label.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.time2Label.Name = "time2Label";
			// 
			// time1Label
			// 
			resources.ApplyResources(this.time1Label, "time1Label");
			this.time1Label.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.time1Label.Name = "time1Label";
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
			this.listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView1_ItemSelectionChanged);
			// 
			// contextMenuStrip1
			// 
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miSaveCSV,
			this.miDataMove,
			this.miDelete});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// miSaveCSV
			// 
			resources.ApplyResources(this.miSaveCSV, "miSaveCSV");
			this.miSaveCSV.Name = "miSaveCSV";
			this.miSaveCSV.Click += new System.EventHandler(this.miSaveCSV_Click);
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
			// title1Label
			// 
			resources.ApplyResources(this.title1Label, "title1Label");
			this.title1Label.Name = "title1Label";
			// 
			// title2Label
			// 
			resources.ApplyResources(this.title2Label, "title2Label");
			this.title2Label.Name = "title2Label";
			// 
			// title3Label
			// 
			resources.ApplyResources(this.title3Label, "title3Label");
			this.title3Label.Name = "title3Label";
			// 
			// timeUnit1Label
			// 
			resources.ApplyResources(this.timeUnit1Label, "timeUnit1Label");
			this.timeUnit1Label.Name = "timeUnit1Label";
			// 
			// timeUnit2Label
			// 
			resources.ApplyResources(this.timeUnit2Label, "timeUnit2Label");
			this.timeUnit2Label.Name = "timeUnit2Label";
			// 
			// timeUnit3Label
			// 
			resources.ApplyResources(this.timeUnit3Label, "timeUnit3Label");
			this.timeUnit3Label.Name = "timeUnit3Label";
			// 
			// accelUnit1Label
			// 
			resources.ApplyResources(this.accelUnit1Label, "accelUnit1Label");
			this.accelUnit1Label.Name = "accelUnit1Label";
			// 
			// accelUnit2Label
			// 
			resources.ApplyResources(this.accelUnit2Label, "accelUnit2Label");
			this.accelUnit2Label.Name = "accelUnit2Label";
			// 
			// accelUnit3Label
			// 
			resources.ApplyResources(this.accelUnit3Label, "accelUnit3Label");
			this.accelUnit3Label.Name = "accelUnit3Label";
			// 
			// maxY1text
			// 
			resources.ApplyResources(this.maxY1text, "maxY1text");
			this.maxY1text.Name = "maxY1text";
			this.maxY1text.TextChanged += new System.EventHandler(this.maxY1text_TextChanged);
			this.maxY1text.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maxY1text_KeyPress);
			this.maxY1text.Leave += new System.EventHandler(this.maxY1text_Leave);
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
			// GraphWV
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.Controls.Add(this.vScrollBar1);
			this.Controls.Add(this.maxY1text);
			this.Controls.Add(this.title3Label);
			this.Controls.Add(this.title2Label);
			this.Controls.Add(this.accelUnit3Label);
			this.Controls.Add(this.accelUnit2Label);
			this.Controls.Add(this.accelUnit1Label);
			this.Controls.Add(this.timeUnit3Label);
			this.Controls.Add(this.timeUnit2Label);
			this.Controls.Add(this.timeUnit1Label);
			this.Controls.Add(this.title1Label);
			this.Controls.Add(this.printBtn);
			this.Controls.Add(this.rightBtn);
			this.Controls.Add(this.leftBtn);
			this.Controls.Add(this.listView2);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.cursorBtn);
			this.Controls.Add(this.zoomOutBtn);
			this.Controls.Add(this.zoomInBtn);
			this.Controls.Add(this.accel3Label);
			this.Controls.Add(this.accel2Label);
			this.Controls.Add(this.accel1Label);
			this.Controls.Add(this.time3Label);
			this.Controls.Add(this.time2Label);
			this.Controls.Add(this.time1Label);
			this.Controls.Add(this.chart1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GraphWV";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
