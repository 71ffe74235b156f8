/*
 * Shows the FFT measurements of one measuring point and plots the spectra of up to ten selected
 * rows on one chart. The user can measure with two cursors, zoom and pan the frequency axis,
 * rescale the Y axis, list the highest peaks, print, export a CSV, and delete or move a
 * measurement. The constructor fills the header list and the measurement list from the given
 * FFTData records and keeps fftDatasIndex as the map from each row to its record. Selecting rows
 * raises ItemSelectionChanged, which calls drawFFTGraph2. That method reads each row's binary file
 * through seriesSet, which applies a per-mode correction to the plotted points. The fields
 * frequency and lineNum keep the values of the last series read, and every cursor, zoom and peak
 * calculation converts between frequency and bin index with them. Cursors, readouts and peaks work
 * only while exactly one row is selected, because only then are the two cursor series added at
 * chart indices 1 and 2, behind the spectrum at index 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Windows.Forms.DataVisualization.Charting;
using Dongle;
using static PelriRel.Database;
using PelriRel;
 
namespace PelriRel
{
    /// <summary>
    /// The designer controls come from InitializeComponent and the rows from the constructor; all
    /// later drawing is driven by list selection events, and the button, mouse and text handlers
    /// return early while the chart has no series.
    /// </summary>
    public class GraphFFT : Form
    {
        #region 変数定義
        /// <summary>
        /// Set on MouseDown to whichever cursor line lies nearer the press, then read by MouseMove
        /// and MouseUp to decide which of the two cursors the drag moves.
        /// </summary>
        private bool isMovingCursor1 = true; // カーソルのドラッグ状態を保持
        
        /// <summary>
        /// Unit text shown after frequencies in the unit labels, the X title and the peak list.
        /// </summary>
        private string xUnit = "Hz";
        /// <summary>
        /// Y unit text, looked up in the constructor from the display mode and the stored unit
        /// setting, and shown in the Y title, the readout unit labels, the peak list and the header
        /// row.
        /// </summary>
        private string yUnit = "";
        /// <summary>
        /// Multiplier applied to every sample as it is read from a file, before any mode
        /// correction.
        /// </summary>
        private double coef = 1.0;
        /// <summary>
        /// Number format for the Y readouts and the peak list; initCursorData resets it to three
        /// decimals and maxY1text_TextChanged replaces it with the axis label format.
        /// </summary>
        private string yValueFormat = string.Empty;
        /// <summary>
        /// Frequency column of the last row whose file was read; it is the X span of that spectrum
        /// and, with lineNum, the scale between a bin index and its frequency (x = index *
        /// frequency / lineNum).
        /// </summary>
        private int frequency = 0;
        /// <summary>
        /// Number of bins read from the last file: the file length in 8-byte doubles, capped at the
        /// row's Line column.
        /// </summary>
        private int lineNum = 0;
        /// <summary>
        /// Y maximum of the last draw, the largest CalcYMax over the drawn series; the scroll bar
        /// and the Leave handler multiply it by a zoom rate.
        /// </summary>
        private double maxY1 = 0;
        /// <summary>
        /// Pixel bounds of the plot area, taken once in the constructor; mouse moves outside them
        /// are ignored, and rightBtn turns the cursors off when one falls outside them.
        /// </summary>
        private double plotLeft, plotRight;
        /// <summary>
        /// Row index drawn by drawFFTGraph, -1 until then; ItemSelectionChanged compares the
        /// changed row with it.
        /// </summary>
        private int currentGraphIndex = -1;
        /// <summary>
        /// The caller's record list, held by reference, so the removals done by delete and move
        /// also change the caller's list.
        /// </summary>
        private List<FFTData> fftDatas = null;
        /// <summary>
        /// Maps each listView1 row to its position in fftDatas, since rows are made only for
        /// records whose mode matches; e.g. if only records 0 and 2 match, rows 0 and 1 map to 0
        /// and 2.
        /// </summary>
        private List<int> fftDatasIndex = new List<int>();

        /// <summary>
        /// Chart series indices of the two cursor lines; they are valid only when a single spectrum
        /// sits at index 0, so they are used only with one row selected.
        /// </summary>
        private const int cursor1Series = 1;
        private const int cursor2Series = 2;

        private Color[] DrawColor = new Color[2];
        /// <summary>
        /// graphSeries[0] is the series read by the readouts, the peak list and the CSV export, the
        /// first spectrum drawn.
        /// </summary>
        private int[] graphSeries = { 0, 0 };  // 0 : Mode (mm) ,1 : Mode (mm/s)
        #endregion
        #region プロパティ
        /// <summary>
        /// Set to true after a row has been deleted or moved; nothing in this class sets it back.
        /// </summary>
        public bool IsDataRemoved { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="mode">表示モード</param>
        public GraphFFT(PickupMode mode, TreeNode treeNode, int pickupMode,List<FFTData> fftDatas)
        {
            // The designer controls must exist before the lists and the menu below are filled.
            InitializeComponent();

            // パラメータが必要な項目をチェック
            if (treeNode == null || treeNode.Tag == null || treeNode.Parent == null || treeNode.Parent.Parent == null)
            {
                // On this return the form keeps only its designer content, with no rows and no
                // Load handler.
                return; // ありえないため何もしない
            }

            // Line values of the matching records are rewritten below, and delete and move remove
            // entries, all on the caller's objects.
            this.fftDatas = fftDatas;

            listView2.Clear();

            string[] strcolumn = {
                Properties.Resources.labelPlantName,
                Properties.Resources.labelMachineName,
                Properties.Resources.labelPointName,
                Properties.Resources.labelDirection,
                Properties.Resources.labelMode,
                Properties.Resources.labelUnit
            };
            // Column widths in pixels, paired by position with strcolumn.
            int[] colwidth = { 140, 140, 140,50, 70, 50 };
            for (int colno = 0, imax = strcolumn.Length; colno < imax; colno++)
            {
                listView2.Columns.Add(strcolumn[colno], colwidth[colno]);
            }

            // Header row: the grandparent tree node's text, the parent's text, then the point's
            // name and direction from the node's PointData tag.
            ListViewItem item2 = listView2.Items.Add(treeNode.Parent.Parent.Text);
            item2.SubItems.Add(treeNode.Parent.Text);
            item2.SubItems.Add(((PointData)treeNode.Tag).Name);
            item2.SubItems.Add(((PointData)treeNode.Tag).Direction.ToString());
            item2.SubItems.Add(mode.ToString());

            // Unit setting index from the master database; it selects the Y unit name and the
            // global unit type below.
            int unit = DBUnit.GetUnitSetting(Database.MasterDBPath);
                xUnit = "Hz";

            // UnitNames is indexed first by display mode, then by unit setting.
            yUnit = DBUnit.UnitNames[(int)mode, unit];

            item2.SubItems.Add(yUnit);
            // Kept for miDataMove, which passes it to the point selection dialog.
            selectPointID = ((PointData)treeNode.Tag).PointID;


            // Sets the global unit type outside this form: 0 gives Metric, 1 English, 2 MetricMss,
            // any other value UnitTypeNum.
            if (unit == 0)
            {
                CoreSettings.Units = DBUnit.UnitType.Metric;
            }
            else if (unit == 1)
            {
                CoreSettings.Units = DBUnit.UnitType.English;
            }
            else if (unit == 2)
            {
                CoreSettings.Units = DBUnit.UnitType.MetricMss;
            }
            else 
            {
                CoreSettings.Units = DBUnit.UnitType.UnitTypeNum;
            }


            // LisView1で使用する定数を文字列に格納
            string strMeasureDate = Properties.Resources.labelMeasureDate;
            string strFrequency = Properties.Resources.labelFrequency;
            string strLineNum = Properties.Resources.labelLineNum;
            string strRemarks = Properties.Resources.labelRemarks;
            
            listView1.Clear();

            // 項目名をパネルに表示
            listView1.Columns.Add(strMeasureDate, 70);
            listView1.Columns.Add(strFrequency, 60);
            listView1.Columns.Add(strLineNum, 60);
            listView1.Columns.Add(strRemarks, 60);

            Type calendar = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetType();
            // A culture copy whose calendar can be replaced, so that dates can be written in the
            // Japanese era format.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name, true);
            string DateTimetxt = null;

            // 測定ポイントに属するFFTデータを表示
            string pickMode = null;
            // The filter letter is the last character of the pickup mode's enum name, or the whole
            // name if it has one character; records whose Mode contains that letter are listed.
            if (((PickupMode)pickupMode).ToString().Length == 1)
            {
                pickMode = ((PickupMode)pickupMode).ToString();
            }else if (((PickupMode)pickupMode).ToString().Length >= 2)
            {
                pickMode = ((PickupMode)pickupMode).ToString().Substring(((PickupMode)pickupMode).ToString().Length - 1, 1);
            }

            for (int i = 0; i < fftDatas.Count; i++)
            {
                if (fftDatas[i].Mode.IndexOf(pickMode) >= 0)
                {
                    // Under the Gregorian calendar the default date text is used; under the
                    // Japanese calendar the era form ggyy/MM/dd HH:mm:ss is used.
                    if (calendar.Name == "GregorianCalendar")
                    {
                        ci.DateTimeFormat.Calendar = new System.Globalization.GregorianCalendar();
                        DateTimetxt = (fftDatas[i].DateTime).ToString();
                    }
                    else if (calendar.Name == "JapaneseCalendar")
                    {
                        ci.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();
                        DateTimetxt = (fftDatas[i].DateTime).ToString("ggyy/MM/dd HH:mm:ss", ci);
                    }

                    //to display
                    ListViewItem item = listView1.Items.Add(DateTimetxt);
                    item.SubItems.Add(fftDatas[i].Frequency.ToString());
                    // Line is divided by 1.28 in place on the shared record before it is shown;
                    // the shown value later caps the number of bins read from the file.
                    fftDatas[i].Line = Int32.Parse((fftDatas[i].Line / 1.28).ToString());
                    item.SubItems.Add(fftDatas[i].Line.ToString());
                    item.SubItems.Add(fftDatas[i].Remark.ToString());
                    // The Tag holds the record itself for the draw, delete and move code, and
                    // fftDatasIndex gets the record's list position for the same row.
                    item.Tag = fftDatas[i];
                    fftDatasIndex.Add(i);
                }
            }

            // 右クリックメニューの表示文字列を設定
            this.contextMenuStrip1.Items["miDelete"].Text = Properties.Resources.miDelete;
            this.contextMenuStrip1.Items["miSaveCSV"].Text = Properties.Resources.miSaveCSV;
            this.contextMenuStrip1.Items["miDataMove"].Text = Properties.Resources.miDataMove;

            // Pixel range of the plot area, taken before the window is shown.
            GraphUtil.GetPlotRange(chart1, ref plotLeft, ref plotRight);

            // Allows several rows to be selected; drawFFTGraph2 draws at most ten of them.
            listView1.MultiSelect = true;

            // Selecting the last row raises ItemSelectionChanged, which draws it. At least one
            // measurement must have been listed, or the index here is -1.
            // Mono's ListView reports no SelectedIndices until its handle exists, so the row is
            // selected when the window loads.
            Load += (sender, e) =>
            {
                listView1.Items[listView1.Items.Count - 1].Selected = true;
                listView1.Select();
            };

            // The peak panel stays hidden until the peak button is checked.
            this.high5.Visible=false;

        }
        #endregion

        #region メソッド
        /// <summary>
        /// 波形データを設定
        /// </summary>
        /// <param name="itemID">表示するリストビューの行番号</param>
        private void drawFFTGraph(int itemID)
        {
            // Draws one row's spectrum: it reads the row's binary file into one series, sets both
            // axis pairs to 0..frequency and 0..maxY1, and resets the readouts, the Y text and the
            // scroll bar.
            double tempData;

            Series graph1 = new Series("name", 1);

            chart1.Series.Clear();

            // Deep 3D point depth for a single series; drawFFTGraph2 uses 1.
            chart1.ChartAreas[0].Area3DStyle.PointDepth = 100;
            chart1.ChartAreas[0].Area3DStyle.PointGapDepth = 100;

            this.initCursorData();
            freqUnit1Label.Text = xUnit;
            freqUnit2Label.Text = xUnit;
            freqUnit3Label.Text = xUnit;
            accelUnit1Label.Text = yUnit;
            accelUnit2Label.Text = yUnit;
            accelUnit3Label.Text = yUnit;

            // NaN hides the chart's built-in cursor line, and user selection is turned off, so
            // that only the two cursor series are used.
            chart1.ChartAreas[0].CursorX.Position = Double.NaN;
            chart1.ChartAreas[0].CursorX.IsUserEnabled = false;

            // リストから周波数を取得
            frequency = Convert.ToInt32(listView1.Items[itemID].SubItems[1].Text);

            // FFTデータを取得s
            FFTData selectData = (FFTData)listView1.Items[itemID].Tag;
            if (selectData == null)
            {
                return; // ポイントが非選択のためあり得ないが、何もしない
            }

            string fileName = selectData.FolderFile;

            // 描画中はボタン等を押せないようにしておく
            enableButtons(false);

            // currentGraphIndex records the first selected row, which ItemSelectionChanged
            // compares against.
            currentGraphIndex = listView1.SelectedIndices[0];

    

            // FFTデータを読込
            try
            {
                FileInfo file1 = new FileInfo(fileName);
                // Each sample is an 8-byte double, so the byte length divided by 8 is the number
                // of bins; e.g. 3200 bytes give 400.
                lineNum = (int)file1.Length / 8;

                // Caps the bins at the row's Line column, so a longer file is read only up to that
                // count.
                if (lineNum >= Convert.ToInt32(listView1.Items[itemID].SubItems[2].Text))
                {
                    lineNum = Convert.ToInt32(listView1.Items[itemID].SubItems[2].Text);
                }

                using (BinaryReader bReader = new BinaryReader(File.OpenRead(fileName)))
                {
                    bReader.BaseStream.Position = 0;

                    // Bin 0 is plotted as zero, and the first stored value is read and dropped, so
                    // the stream stays aligned with bin 1.
                    graph1.Points.AddXY(0, 0);
                    tempData = bReader.ReadDouble();

                    for (int i = 1; i < lineNum; i++)
                    {
                        tempData = bReader.ReadDouble();

                        // Reverses the byte order of each stored double, turning it from the
                        // file's byte order into the machine order that BitConverter uses.
                        byte[] b = BitConverter.GetBytes(tempData);
                        Array.Reverse(b);
                        tempData = BitConverter.ToDouble(b, 0);

                        // Bin i is placed at i * frequency / lineNum; e.g. frequency 1000 and
                        // lineNum 400 give 2.5 Hz per bin, so bin 4 lands at 10 Hz.
                        graph1.Points.AddXY((double)i * frequency / lineNum, tempData * coef);
                    }
                }
            }
            catch (Exception err)
            {
                // Types are compared exactly, so FileNotFoundException, though derived from
                // IOException, reaches its own branch; any other error shows the generic title.
                Type errType = err.GetType();

                if (errType == typeof(IOException))
                {
                    MessageBox.Show(Properties.Resources.msgFileReadError + "\n" + fileName, Properties.Resources.msgFileError);
                }
                else if (errType == typeof(FileNotFoundException))
                {
                    MessageBox.Show(Properties.Resources.msgFileNotFound + "\n" + fileName, Properties.Resources.msgFileError);
                }
                else
                {
                    MessageBox.Show(MainForm.ErrorMessageTitle(err));
                }
                return; // 本来はメッセージを表示して中断
            }

            // Y軸の最大値を求める
            maxY1 = GraphUtil.CalcYMax(graph1.Points.FindMaxByValue().YValues[0]);

            // 計算されたX軸の最大値, Y1軸を設定する
            Axis x1axis = chart1.ChartAreas[0].AxisX;
            Axis x2axis = chart1.ChartAreas[0].AxisX2;
            Axis y1axis = chart1.ChartAreas[0].AxisY;
            Axis y2axis = chart1.ChartAreas[0].AxisY2;
            // Primary and secondary axes get the same ranges, so the enabled X2 and Y2 frame lines
            // match X and Y.
            x1axis.Maximum = frequency;
            x1axis.Minimum = 0;
            x2axis.Maximum = frequency;
            x2axis.Minimum = 0;
            y1axis.Maximum = maxY1;
            y1axis.Minimum = 0;
            y2axis.Maximum = maxY1;
            y2axis.Minimum = 0;
            GraphUtil.SetIntervalX(x1axis, x2axis);
            GraphUtil.SetIntervalY(y1axis, y2axis);

            chart1.ChartAreas[0].ShadowOffset = 0;
            
            // グラフを表示        
            chart1.Series.Add(graph1);
            // Series 0 is the spectrum just added.
            chart1.Series[graphSeries[0]].ChartType = SeriesChartType.Line;

            // 軸ラベルのフォーマット設定
            string format1 = GraphUtil.MakeFormat2(maxY1);
            y1axis.LabelStyle.Format = format1;
            y2axis.LabelStyle.Format = format1;

            // X labels keep one decimal.
            x1axis.LabelStyle.Format = "#0.0";
            x2axis.LabelStyle.Format = "#0.0";

            // テキストボックスに y1値をセットしておく
            maxY1text.Text = maxY1.ToString(format1);

            // タイトルを表示する加速度の単位に変更しておく
            chart1.Titles[0].Text = yUnit;
            // Titles[0] shows the Y unit and Titles[1] the X unit.
            chart1.Titles[1].Text = xUnit;

            // スクロールバーのサムを中位置に持ってくる
            vScrollBar1.Value = (vScrollBar1.Maximum + vScrollBar1.Minimum) / 2;

            // ボタン等を操作できるようにする
            enableButtons(true);

        }

        /// <summary>
        /// Draws up to the first ten selected rows, each through seriesSet, on shared axes: X runs
        /// from 0 to the largest Frequency column among them, and Y from 0 to the largest
        /// per-series maximum. With exactly one row selected it also adds the two hidden cursor
        /// series at indices 1 and 2. With no row selected it stops after clearing the chart, and
        /// every other handler then returns on the empty series list.
        /// </summary>
        private void drawFFTGraph2()
        {
            int frequency;
            int maxFrequency = 0;
            int[] currentIndex = new int[10];
            double tempY = 0;
            maxY1 = 0;
            chart1.Series.Clear();

            // Slots beyond the selection stay -1.
            for (int i = 0; i < 10; i++)
            {
                currentIndex[i] = -1;
            }

            chart1.Series.Clear();
            // The selected indices are copied before any series is added.
            for (int i = 0; i <= listView1.SelectedIndices.Count - 1 && i < 10; i++)
            {
                currentIndex[i] = listView1.SelectedIndices[i];

            }



            // The cursor series are built here but added only when a single row is selected.
            Series cursor1Data = new Series("X1",1);
            Series cursor2Data = new Series("X2",1);
            for (int i = 0; i <= listView1.SelectedIndices.Count - 1 && i < 10; i++)
            {
                // The series is named after the row's date text, which seriesSet also uses as its
                // legend text.
                Series graph = new Series(listView1.Items[currentIndex[i]].SubItems[0].Text);

                if (currentIndex[i] != -1)
                {
                    // seriesSet fills the series, applies the mode correction and returns that
                    // series' Y maximum; it also overwrites the frequency and lineNum fields,
                    // which end up holding the last row's values.
                    tempY = seriesSet(i, ref graph);
                    chart1.Series.Add(graph);
                }
                // maxY1 keeps the largest maximum over the drawn series; e.g. maxima of 0.8 and
                // 1.2 give 1.2.
                if (maxY1 < tempY) maxY1 = tempY;
                chart1.Series[i].ChartType = SeriesChartType.Line;
            }
            // Flat point depth for the overlaid spectra.
            chart1.ChartAreas[0].Area3DStyle.PointDepth = 1;
            chart1.ChartAreas[0].Area3DStyle.PointGapDepth = 100;

            // Reset before maxY1text is written below, so the TextChanged raised there can replace
            // yValueFormat with the axis format.
            initCursorData();
            freqUnit1Label.Text = xUnit;
            freqUnit2Label.Text = xUnit;
            freqUnit3Label.Text = xUnit;
            accelUnit1Label.Text = yUnit;
            accelUnit2Label.Text = yUnit;
            accelUnit3Label.Text = yUnit;
            chart1.ChartAreas[0].CursorX.Position = Double.NaN;
            chart1.ChartAreas[0].CursorX.IsUserEnabled = false;

            // With no selection the chart stays empty, the readouts are reset, and the buttons
            // keep their last state.
            if (listView1.SelectedIndices.Count < 1) return;

            //Y, Xの最大値を求める
            for (int i = 0; i <= listView1.SelectedIndices.Count - 1 && i < 10; i++)
            {
                // The X span is the widest Frequency among the drawn rows, so a narrower spectrum
                // ends short of the right edge.
                frequency = Convert.ToInt32(listView1.Items[currentIndex[i]].SubItems[1].Text);

                if (maxFrequency < frequency)
                {
                    maxFrequency = frequency;
                }
            }
  
            Axis x1axis = chart1.ChartAreas[0].AxisX;
            Axis x2axis = chart1.ChartAreas[0].AxisX2;
            Axis y1axis = chart1.ChartAreas[0].AxisY;
            Axis y2axis = chart1.ChartAreas[0].AxisY2;
            x1axis.Maximum = maxFrequency;
            x1axis.Minimum = 0;
            x2axis.Maximum = maxFrequency;
            x2axis.Minimum = 0;
            y1axis.Maximum = maxY1;
            y1axis.Minimum = 0;
            y2axis.Maximum = maxY1;
            y2axis.Minimum = 0;
            GraphUtil.SetIntervalX(x1axis, x2axis);
            GraphUtil.SetIntervalY(y1axis, y2axis);
            chart1.ChartAreas[0].ShadowOffset = 0;

            // Each cursor is a two-point line that becomes a vertical segment once resetCursor
            // sets its X and its Y ends; it starts disabled, so it stays hidden until the cursor
            // box is checked.
            if (listView1.SelectedIndices.Count == 1)
            {
                cursor1Data.Points.AddXY(0, 0);
                cursor1Data.Points.AddXY(0, 0);
                chart1.Series.Add(cursor1Data);
                chart1.Series[cursor1Series].ChartType = SeriesChartType.Line;
                chart1.Series[cursor1Series].Color = GraphUtil.CursorGreen;
                chart1.Series[cursor1Series].BorderWidth = 2;
                chart1.Series[cursor1Series].Enabled = false;

                cursor2Data.Points.AddXY(0, 0);
                cursor2Data.Points.AddXY(0, 0);
                chart1.Series.Add(cursor2Data);
                chart1.Series[cursor2Series].ChartType = SeriesChartType.Line;
                chart1.Series[cursor2Series].Color = GraphUtil.CursorBlue;
                chart1.Series[cursor2Series].BorderWidth = 2;
                chart1.Series[cursor2Series].Enabled = false;
            }

            // 軸ラベルのフォーマット設定
            string format1 = GraphUtil.MakeFormat2(maxY1);
            // The label format comes from GraphUtil.MakeFormat2 for the Y maximum and is used for
            // both Y axes and for the max text.
            y1axis.LabelStyle.Format = format1;
            y2axis.LabelStyle.Format = format1;
            x1axis.LabelStyle.Format = "#0.0";
            x2axis.LabelStyle.Format = "#0.0";

            // テキストボックスに y1値をセットしておく
            maxY1text.Text = maxY1.ToString(format1);

            // タイトルを表示する加速度の単位に変更しておく
            chart1.Titles[0].Text = yUnit;
            chart1.Titles[1].Text = xUnit;

            // スクロールバーのサムを中位置に持ってくる
            vScrollBar1.Value = (vScrollBar1.Maximum + vScrollBar1.Minimum) / 2;

            // ボタン等を操作できるようにする
            enableButtons(true);
        }

        /// <summary>
        /// Fills one series from the file of the idx-th selected row and pads it with zeros to 1.28
        /// times its bins. It then wraps the points in a SignalData, corrects them in place by the
        /// record's mode, and returns GraphUtil.CalcYMax of the largest corrected value. On an
        /// error it shows a message and returns 0, keeping whatever points were already added.
        /// </summary>
        private double seriesSet(int idx, ref Series series)
        {
            string fileName;
            SignalData fftData = null;

            BinPositions bPos;

            double tempData;
            // Mode scale factor; it stays 1.0 for modes with no correction.
            double multipleRatio = 1.0; // doubleになったdataの桁あわせ


            series.LegendText = listView1.Items[listView1.SelectedIndices[idx]].SubItems[0].Text;

            // Sets the shared frequency field; drawFFTGraph2 and the cursor code rely on it
            // holding the value of the last row read.
            frequency = Convert.ToInt32(listView1.Items[listView1.SelectedIndices[idx]].SubItems[1].Text);

            // FFTデータを取得s
            FFTData selectData = (FFTData)listView1.Items[listView1.SelectedIndices[idx]].Tag;
            if (selectData == null)
            {
                return 0; // ポイントが非選択のためあり得ないが、何もしない
            }

            fileName = selectData.FolderFile;

            // 描画中はボタン等を押せないようにしておく
            enableButtons(false);

  


            // FFTデータを読込
            try
            {
                FileInfo file1 = new FileInfo(fileName);
                // The bin count is the file's byte length divided by 8, capped by the row's Line
                // column, as in drawFFTGraph.
                lineNum = (int)file1.Length / 8;

                if (lineNum >= Convert.ToInt32(listView1.Items[listView1.SelectedIndices[idx]].SubItems[2].Text))
                {
                    lineNum = Convert.ToInt32(listView1.Items[listView1.SelectedIndices[idx]].SubItems[2].Text);
                }

                using (BinaryReader bReader = new BinaryReader(File.OpenRead(fileName)))
                {
                    bReader.BaseStream.Position = 0;

                    // Bin 0 is plotted as zero, and the first stored double is read and dropped.
                    series.Points.AddXY(0, 0);
                    tempData = bReader.ReadDouble();

                    for (int i = 1; i < lineNum; i++)
                    {
                        tempData = bReader.ReadDouble();

                        // The byte order of each value is reversed before use.
                        byte[] b = BitConverter.GetBytes(tempData);
                        Array.Reverse(b);
                        tempData = BitConverter.ToDouble(b, 0);


                        series.Points.AddXY((double)i * frequency / lineNum, tempData * coef);
                    }
                    // The zero padding keeps the same bin spacing up to lineNum * 1.28; e.g.
                    // lineNum 400 adds bins 400 to 511, giving 512 points, whose last X (1277.5
                    // for frequency 1000) lies beyond the X axis maximum.
                    for (int j = lineNum; j < lineNum * 1.28; j++)
                    {
                        series.Points.AddXY((double)j * frequency / lineNum, 0); //128/100
                    }
                }

 

                // The record is found through fftDatasIndex because the rows skip records of other
                // modes.
                FFTData mS = fftDatas[fftDatasIndex[listView1.SelectedIndices[idx]]]; //measured data

                // The SignalData shares the series' point collection, so every change below alters
                // the plotted points directly.
                fftData = new SignalData();

                fftData.DomainType = SignalData.SignalDomainTypes.Acceleration;
                // The sample rate is taken from the record's Sampling value.
                fftData.SampleRate = mS.Sampling.Value;
                fftData.Scale = SignalData.SignalScales.Normal;
                fftData.SignalType = SignalData.SignalTypes.FFT;
                fftData.SpecialType = SignalData.SignalSpecialTypes.Normal;
                fftData.Data = series.Points;

                // モード別の補正
                if (mS.Mode == "A")
                {
                    // Acceleration: the spectrum is multiplied by the acceleration scale; the
                    // multiplication is skipped when that scale is 1.0.
                    multipleRatio = GraphUtil.DetermineAccelerationScale();
                    if (multipleRatio != 1.0)
                    {
                        GraphUtil.ScaleData(fftData.Data, multipleRatio);
                    }
                }
                else if (mS.Mode == "V")
                {
                    // A missing unit setting counts as 0.
                    int unitSetting = mS.UnitSetting ?? 0;
                    // Velocity: 9810 times the velocity scale for the unit setting is passed to
                    // SignalFunctions.Velocity.
                    multipleRatio = 9810.0 * GraphUtil.DetermineVelocityScale(unitSetting);
                    bPos = new BinPositions();
                    // Bins in the range that CalculateBinRange gives for 0 to 5.0 are zeroed
                    // before the conversion.
                    SignalInfo.CalculateBinRange(fftData, 0, 5.0, bPos);

                    for (int i = bPos.StartPos; i <= bPos.EndPos; i++)
                    {
                        fftData.Data[i].YValues[0] = 0;
                    }
                    SignalFunctions.Velocity(fftData, multipleRatio, GraphUtil.DetermineDisplacementScale(unitSetting));

                    // The top one percent of bins is then zeroed from the end; for 512 points
                    // (int)5.12 is 5, so bins 511 down to 508 are cleared.
                    for (int i = fftData.Data.Count - 1; i > fftData.Data.Count - (int)(fftData.Data.Count * 0.01); i--)
                    {
                        fftData.Data[i].YValues[0] = 0;
                    }

                }
                else if (mS.Mode == "D")
                {
                    int unitSetting = mS.UnitSetting ?? 0;
                    // Displacement: 1000 times the displacement scale for the unit setting, passed
                    // with 9810 to SignalFunctions.Displacement.
                    multipleRatio = 1000.0 * GraphUtil.DetermineDisplacementScale(unitSetting);

                    BinPositions bPos2 = new BinPositions();
                    // As for velocity, bins in the 0 to 5.0 range are zeroed first.
                    SignalInfo.CalculateBinRange(fftData, 0, 5.0, bPos2);

                    for (int i = bPos2.StartPos; i <= bPos2.EndPos; i++)
                    {
                        fftData.Data[i].YValues[0] = 0;
                    }
                    SignalFunctions.Displacement(fftData, 9810d, multipleRatio);
                    // Then the lowest one percent of bins is zeroed; for 512 points i runs while
                    // it is below 5.12, clearing bins 0 to 5.
                    for (int i = 0; i < fftData.Data.Count * 0.01; i++)
                    {
                        fftData.Data[i].YValues[0] = 0;
                    }
                }
                else if (mS.Mode == "S1" || mS.Mode == "S2" || mS.Mode == "S3" || mS.Mode == "S4" ||
                        mS.Mode == "E1" || mS.Mode == "E2" || mS.Mode == "E3" || mS.Mode == "E4")
                {
                    // Modes S1 to S4 and E1 to E4 use the acceleration scale times 2.56.
                    multipleRatio = GraphUtil.DetermineAccelerationScale();
                    multipleRatio *= 2.56;
                    if (multipleRatio != 1.0)
                    {
                        GraphUtil.ScaleData(fftData.Data, multipleRatio);
                    }

                    // The top three percent of bins is zeroed; for 512 points (int)15.36 is 15, so
                    // bins 511 down to 498 are cleared.
                    for (int i = fftData.Data.Count - 1; i > fftData.Data.Count - (int)(fftData.Data.Count * 0.03); i--)
                    {
                        fftData.Data[i].YValues[0] = 0;
                    }
                }

                // The maximum is taken after the correction, so the Y axis fits the corrected
                // values; modes not matched above are returned without correction.
                return GraphUtil.CalcYMax(series.Points.FindMaxByValue().YValues[0]);
                    
            }
            catch (Exception err)
            {
                // Same exact-type error dispatch as in drawFFTGraph.
                Type errType = err.GetType();

                if (errType == typeof(IOException))
                {
                    MessageBox.Show(Properties.Resources.msgFileReadError + "\n" + fileName, Properties.Resources.msgFileError);
                }
                else if (errType == typeof(FileNotFoundException))
                {
                    MessageBox.Show(Properties.Resources.msgFileNotFound + "\n" + fileName, Properties.Resources.msgFileError);
                }
                else
                {
                    MessageBox.Show(MainForm.ErrorMessageTitle(err));
                }
                return 0; // 本来はメッセージを表示して中断
            }
        }

        /// <summary>
        /// 各ボタン等の有効・無効を切り替える
        /// </summary>
        /// <param name="isEnable">処理中はfalse, 終わったらtrueにする</param>
        void enableButtons(bool isEnable)
        {
            // Turned off while a file is read and back on at the end of a draw, so the zoom, pan,
            // cursor, peak, print and Y-scale inputs can't act on a half-built chart.
            cursorBtn.Enabled = isEnable;
            zoomInBtn.Enabled = isEnable;
            zoomOutBtn.Enabled = isEnable;
            leftBtn.Enabled = isEnable;
            rightBtn.Enabled = isEnable;
            h5Btn.Enabled = isEnable;
            printBtn.Enabled = isEnable;
            maxY1text.Enabled = isEnable;
            vScrollBar1.Enabled = isEnable;
        }
        #endregion

        #region イベント処理
        /// <summary>
        // リストの選択時
        /// </summary>
        private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Redraws when a row becomes selected, or when the deselected row is not
            // currentGraphIndex; while currentGraphIndex holds -1, every deselection redraws too.
            if ((e.IsSelected) || (e.ItemIndex != this.currentGraphIndex))
            {
                drawFFTGraph2();
            }
        }
        
        /// <summary>
        // カーソルボタンのON/OFF   
        /// </summary>
        private void cursorBtn_CheckedChanged(object sender, EventArgs e)
        {
            // The cursor series exist only when one row is selected, so any other selection does
            // nothing here.
            if (chart1.Series.Count == 0)
            {
                return;
            }
            if (listView1.SelectedIndices.Count == 1)
            {
            // Checking places both cursors at their default thirds; unchecking hides them, and
            // hideCursor gets false so it doesn't set Checked again and re-enter this handler.
            if (cursorBtn.CheckState == CheckState.Checked)
            {
                // カーソルを表示に、グラフをカーソルを初期位置に移動
                resetCursor(null, null);
            }
            else
            {
                // グラフ削除に、カーソルを非表示に
                hideCursor(false);
            }
            }
        }

        /// <summary>
        // カーソル位置をリセット   
        /// </summary>
        private void resetCursor(double? pos1, double? pos2)
        {
            // Draws both cursor lines from the Y minimum to the Y maximum at the given X values,
            // or at one and two thirds of the visible X range when a value is null, then updates
            // both readouts.
            if (chart1.Series.Count == 0)
            {
                return;
            }
            if (listView1.SelectedIndices.Count == 1)
            {
            DataPointCollection points1 = chart1.Series[cursor1Series].Points;
            DataPointCollection points2 = chart1.Series[cursor2Series].Points;
            points1[0].YValues[0] = chart1.ChartAreas[0].AxisY.Minimum;
            points1[1].YValues[0] = chart1.ChartAreas[0].AxisY.Maximum;
            points2[0].YValues[0] = chart1.ChartAreas[0].AxisY.Minimum;
            points2[1].YValues[0] = chart1.ChartAreas[0].AxisY.Maximum;

            double min = chart1.ChartAreas[0].AxisX.Minimum;
            double max = chart1.ChartAreas[0].AxisX.Maximum;
            if (pos1 == null)
            {
                // Default for cursor 1 is a third of the visible range; e.g. 0..1000 gives 333.3.
                points1[0].XValue = min + (max - min) / 3;
                points1[1].XValue = min + (max - min) / 3;
            }
            else
            {
                points1[0].XValue = (double)pos1;
                points1[1].XValue = (double)pos1;
            }
            chart1.Series[cursor1Series].Enabled = true;
            chart1.Series[cursor1Series].Color = GraphUtil.CursorGreen;
            if (pos2 == null)
            {
                // Default for cursor 2 is two thirds of the range, e.g. 666.7 for 0..1000.
                points2[0].XValue = min + (max - min) * 2 / 3;
                points2[1].XValue = min + (max - min) * 2 / 3;
            }
            else
            {
                points2[0].XValue = (double)pos2;
                points2[1].XValue = (double)pos2;
            }
            chart1.Series[cursor2Series].Enabled = true;
            chart1.Series[cursor2Series].Color = GraphUtil.CursorBlue;

            chart1.ChartAreas[0].CursorX.LineWidth = 2;

            // X is converted to the nearest bin; e.g. 333.3 * 400 / 1000 = 133.3 rounds to bin
            // 133, whose X is 332.5.
            this.showCursorData((int)Math.Round(points1[0].XValue * lineNum / frequency), true);
            this.showCursorData((int)Math.Round(points2[0].XValue * lineNum / frequency), false);
            }
    }

        /// <summary>
        // カーソルを非表示にする
        /// </summary>
        private void hideCursor(bool offButton)
        {
            // NaN removes the chart's built-in cursor line used during a drag.
            chart1.ChartAreas[0].CursorX.Position = double.NaN;
            chart1.Series[cursor1Series].Enabled = false;
            chart1.Series[cursor2Series].Enabled = false;

            this.initCursorData();

            // Passing true unchecks the cursor box; that raises CheckedChanged, which calls
            // hideCursor again with false.
            if (offButton)
            {
                cursorBtn.Checked = false;
            }
        }

        /// <summary>
        // ズームインボタン
        /// </summary>
        private void zoomInBtn_Click(object sender, EventArgs e)
        {
            if (chart1.Series.Count == 0)
            {
                return;
            }
            // Halves the visible X range and keeps its left edge, but only while the range is
            // wider than two bins; e.g. with 2.5 Hz bins, 0..1000 becomes 0..500, and zooming
            // stops once the width is 5 Hz or less. The cursors are not moved.
            Axis xaxis1 = chart1.ChartAreas[0].AxisX;
            Axis xaxis2 = chart1.ChartAreas[0].AxisX2;

            double max = xaxis1.Maximum;
            double min = xaxis1.Minimum;
            double gap = max - min;
            if (gap > 2.0 * frequency / lineNum)
            {
                gap /= 2;
                max = min + gap;
                xaxis1.Maximum = max;
                xaxis1.Minimum = min;
                xaxis2.Maximum = max;
                xaxis2.Minimum = min;
                GraphUtil.SetIntervalX(xaxis1, xaxis2);
            }
        }

        /// <summary>
        // ズームアウトボタン
        /// </summary>
        private void zoomOutBtn_Click(object sender, EventArgs e)
        {
            if (chart1.Series.Count == 0)
            {
                return;
            }
            // Doubles the range from its left edge. If the new range passes frequency, the right
            // edge is set to frequency and the left edge to frequency minus the new width, but not
            // below 0; e.g. with frequency 1000, 600..850 becomes 500..1000.
            Axis xaxis1 = chart1.ChartAreas[0].AxisX;
            Axis xaxis2 = chart1.ChartAreas[0].AxisX2;

            double max = xaxis1.Maximum;
            double min = xaxis1.Minimum;
            double gap = max - min;

            gap *= 2;
            max = min + gap;
            if (max > frequency)
            {
                max = frequency;
                min = max - gap;
                if (min < 0)
                {
                    min = 0;
                }
            }
            xaxis1.Maximum = max;
            xaxis1.Minimum = min;
            xaxis2.Maximum = max;
            xaxis2.Minimum = min;
            GraphUtil.SetIntervalX(xaxis1, xaxis2);
        }
        
        /// <summary>
        // 左ボタン
        /// </summary>
        private void leftBtn_Click(object sender, EventArgs e)
        {
            if (chart1.Series.Count == 0)
            {
                return;
            }
            // Shifts the view left by its own width; at the 0 edge it becomes 0..width; e.g.
            // 300..500 gives 100..300, and 100..300 then gives 0..200.
            Axis xaxis1 = chart1.ChartAreas[0].AxisX;
            Axis xaxis2 = chart1.ChartAreas[0].AxisX2;

            double max = xaxis1.Maximum;
            double min = xaxis1.Minimum;
            double gap = max - min;
            max -= gap;
            min -= gap;

            if (min < 0)
            {
                min = 0;
                max = gap;
            }
            xaxis1.Maximum = max;
            xaxis2.Maximum = max;
            xaxis1.Minimum = min;
            xaxis2.Minimum = min;

            // With the cursor on, each cursor X is converted to a pixel position on the updated
            // axis and back, written to both points of its line, and its readout is refreshed.
            if (cursorBtn.CheckState == CheckState.Checked && listView1.SelectedIndices.Count == 1)
            {
                double cusPos1 = xaxis1.ValueToPixelPosition(chart1.Series[cursor1Series].Points[0].XValue);
                double cusPos2 = xaxis1.ValueToPixelPosition(chart1.Series[cursor2Series].Points[0].XValue);

                double cusVal1 = xaxis1.PixelPositionToValue(cusPos1);
                double cusVal2 = xaxis1.PixelPositionToValue(cusPos2);

                chart1.Series[cursor1Series].Points[0].XValue = cusVal1;
                chart1.Series[cursor1Series].Points[1].XValue = cusVal1;
                chart1.Series[cursor2Series].Points[0].XValue = cusVal2;
                chart1.Series[cursor2Series].Points[1].XValue = cusVal2;

                this.showCursorData((int)Math.Round(cusVal1 * lineNum / frequency), true);
                this.showCursorData((int)Math.Round(cusVal2 * lineNum / frequency), false);
            }
        }

        /// <summary>
        // 右ボタン
        /// </summary>
        private void rightBtn_Click(object sender, EventArgs e)
        {
            if (chart1.Series.Count == 0)
            {
                return;
            }
            // Shifts the view right by its width; past frequency it becomes (frequency minus
            // width)..frequency.
            Axis xaxis1 = chart1.ChartAreas[0].AxisX;
            Axis xaxis2 = chart1.ChartAreas[0].AxisX2;

            double max = xaxis1.Maximum;
            double min = xaxis1.Minimum;
            double gap = max - min;
            max += gap;
            min += gap;

            if (max > frequency)
            {
                max = frequency;
                min = max - gap;
            }
            xaxis1.Maximum = max;
            xaxis2.Maximum = max;
            xaxis1.Minimum = min;
            xaxis2.Minimum = min;

            if (cursorBtn.CheckState == CheckState.Checked && listView1.SelectedIndices.Count == 1)
            {
                double cusPos1 = xaxis1.ValueToPixelPosition(chart1.Series[cursor1Series].Points[0].XValue);
                double cusPos2 = xaxis1.ValueToPixelPosition(chart1.Series[cursor2Series].Points[0].XValue);

                // The cursors stay on only if both lie strictly inside the plot's pixel bounds;
                // otherwise the box is unchecked, which hides them through
                // cursorBtn_CheckedChanged.
                if (cusPos1 > plotLeft && cusPos1 < plotRight && cusPos2 > plotLeft && cusPos2 < plotRight)
                {
                    double cusVal1 = xaxis1.PixelPositionToValue(cusPos1);
                    double cusVal2 = xaxis1.PixelPositionToValue(cusPos2);

                    chart1.Series[cursor1Series].Points[0].XValue = cusVal1;
                    chart1.Series[cursor1Series].Points[1].XValue = cusVal1;
                    chart1.Series[cursor2Series].Points[0].XValue = cusVal2;
                    chart1.Series[cursor2Series].Points[1].XValue = cusVal2;

                    this.showCursorData((int)Math.Round(cusVal1 * lineNum / frequency), true);
                    this.showCursorData((int)Math.Round(cusVal2 * lineNum / frequency), false);
                }
                else
                {
                    cursorBtn.CheckState = CheckState.Unchecked;
                }
            }
        }

        /// <summary>
        // 印刷ボタン
        /// </summary>
        private void printBtn_Click(object sender, EventArgs e)
        {
            if (chart1.Series.Count == 0)
            {
                return;
            }
            // Holds the list views to print after the screen capture.
            List<ListView> listViewList = new List<ListView>();

            // The capture runs from the bottom of the cursor box down to the bottom of the chart,
            // at the chart's screen left edge and with the chart's width.
            Rectangle r1 = cursorBtn.RectangleToScreen(cursorBtn.DisplayRectangle);
            int top = r1.Bottom;

            Rectangle r2 = chart1.RectangleToScreen(chart1.DisplayRectangle);
            int width = r2.Width;
            int height = r2.Bottom - r1.Bottom;
            int left = r2.Left;
            // 画面キャプチャ取得
            // ビットマップを作成
            using (Bitmap bmp = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    try
                    {
                        // Copies those screen pixels into the bitmap and puts it on the clipboard,
                        // where it is kept after the application exits; on failure a message is
                        // shown and nothing is printed.
                        g.CopyFromScreen(left, top, 0, 0, new Size(width, height));
                        // クリップボードへコピー
                        Clipboard.SetDataObject(bmp, true);
                    }
                    catch
                    {
                        MessageBox.Show(Properties.Resources.msgErrorClipboard);
                        return;
                    }
                }
            }

            // Prints the header list first, then the measurement list.
            listViewList.Add(listView2);
            listViewList.Add(listView1);

            MainForm.PrintListView(listViewList, "");
        }

        /// <summary>
        // グラフ上をマウス移動したとき。 ドラッグ中と非ドラッグ中両方
        /// </summary>
        private void chart1_MouseMove(object sender, MouseEventArgs e)
        {
            if (chart1.Series.Count == 0)
            {
                return;
            }
            // A pointer X outside the plot area is ignored, so a cursor can't be dragged past the
            // axes.
            if (e.X < plotLeft || e.X > plotRight)
            {
                return;
            }
            // Only a left-button drag with the cursor on and one row selected moves a cursor;
            // MouseDown has already chosen which one.
            if (cursorBtn.CheckState == CheckState.Checked && e.Button == MouseButtons.Left && listView1.SelectedIndices.Count == 1)
            {
                ChartArea area = chart1.ChartAreas[0];
                double xval = area.AxisX.PixelPositionToValue(e.X);
                GraphUtil.ControlDoubleCursor(chart1, xval, isMovingCursor1);
                this.showCursorData((int)Math.Round(xval * lineNum / frequency), isMovingCursor1);

                // The built-in cursor line follows the pointer and stands in for the hidden cursor
                // series.
                area.CursorX.SetCursorPixelPosition(new PointF(e.X, e.Y), false);
            }
        }

        /// <summary>
        // カーソルデータを表示   
        /// </summary>
        private void showCursorData(int index, bool isCursor1)
        {
            // Shows the X and Y of one bin of series 0 in the readout for cursor 1 or cursor 2; an
            // index outside 0..lineNum-1, or any selection other than one row, changes nothing.
            if (listView1.SelectedIndices.Count == 1 && index >= 0 && index < lineNum)
            {
                if (isCursor1)
                {
                    freq1Label.Text = GraphUtil.MakeFormat(chart1.Series[graphSeries[0]].Points[index].XValue);
                    accel1Label.Text = chart1.Series[graphSeries[0]].Points[index].YValues[0].ToString(yValueFormat);
                }
                else
                {
                    freq2Label.Text = GraphUtil.MakeFormat(chart1.Series[graphSeries[0]].Points[index].XValue);
                    accel2Label.Text = chart1.Series[graphSeries[0]].Points[index].YValues[0].ToString(yValueFormat);
                }

                // The third row shows the absolute differences, parsed back from the two readout
                // texts; e.g. 332.5 and 667.5 Hz give 335.
                freq3Label.Text = GraphUtil.MakeFormat(Math.Abs(Convert.ToDouble(freq1Label.Text) - Convert.ToDouble(freq2Label.Text)));
                accel3Label.Text = (Math.Abs(Convert.ToDouble(accel1Label.Text) - Convert.ToDouble(accel2Label.Text))).ToString(yValueFormat);
            }
        }

        /// <summary>
        // グラフ上でマウス押下されたとき
        /// </summary>
        private void chart1_MouseDown(object sender, MouseEventArgs e)
        {
            if (chart1.Series.Count == 0)
            {
                return;
            }
            if (cursorBtn.CheckState == CheckState.Checked && listView1.SelectedIndices.Count == 1)
            {
                // Picks the cursor nearer the press by X, taking cursor 2 on a tie; that cursor's
                // series is hidden, and the built-in cursor line, in its color, stands in for it
                // during the drag.
                double mx = chart1.ChartAreas[0].AxisX.PixelPositionToValue(e.X);
                DataPointCollection points1 = chart1.Series[cursor1Series].Points;
                DataPointCollection points2 = chart1.Series[cursor2Series].Points;

                chart1.ChartAreas[0].CursorX.Position = mx;

                if (Math.Abs(mx - points1[0].XValue) < Math.Abs(mx - points2[0].XValue))
                {
                    isMovingCursor1 = true;
                    chart1.ChartAreas[0].CursorX.LineColor = chart1.Series[cursor1Series].Color;
                    chart1.Series[cursor1Series].Enabled = false;
                }
                else
                {
                    isMovingCursor1 = false;
                    chart1.ChartAreas[0].CursorX.LineColor = chart1.Series[cursor2Series].Color;
                    chart1.Series[cursor2Series].Enabled = false;
                }

                this.showCursorData((int)Math.Round(mx * lineNum / frequency), isMovingCursor1);
            }
        }

        /// <summary>
        // グラフ上でマウス開放されたとき
        /// </summary>
        private void chart1_MouseUp(object sender, MouseEventArgs e)
        {
            if (chart1.Series.Count == 0)
            {
                return;
            }
            if (cursorBtn.CheckState == CheckState.Checked && listView1.SelectedIndices.Count == 1)
            {
                DataPointCollection points1 = chart1.Series[cursor1Series].Points;
                DataPointCollection points2 = chart1.Series[cursor2Series].Points;
                double mx = chart1.ChartAreas[0].AxisX.PixelPositionToValue(e.X);

                // The released cursor takes the pointer X. If cursor 1 is dropped past cursor 2,
                // or cursor 2 before cursor 1, the two swap so cursor 1 stays the lower one; e.g.
                // cursor 1 dropped at 700 with cursor 2 at 600 leaves cursor 1 at 600 and cursor 2
                // at 700.
                if (isMovingCursor1)
                {
                    if (mx > points2[0].XValue)
                    {
                        points1[0].XValue = points2[0].XValue;
                        points1[1].XValue = points2[1].XValue;
                        points2[0].XValue = mx;
                        points2[1].XValue = mx;
                    }
                    else
                    {
                        points1[0].XValue = mx;
                        points1[1].XValue = mx;
                    }
                }
                else if (!isMovingCursor1)
                {
                    if (mx < points1[0].XValue)
                    {
                        points2[0].XValue = points1[0].XValue;
                        points2[1].XValue = points1[1].XValue;
                        points1[0].XValue = mx;
                        points1[1].XValue = mx;
                    }
                    else
                    {
                        points2[0].XValue = mx;
                        points2[1].XValue = mx;
                    }
                }

                // Both lines are shown again in their own colors, and the drag line is removed.
                chart1.Series[cursor1Series].Enabled = true;
                chart1.Series[cursor2Series].Enabled = true;
                chart1.Series[cursor1Series].Color = GraphUtil.CursorGreen;
                chart1.Series[cursor2Series].Color = GraphUtil.CursorBlue;

                chart1.ChartAreas[0].CursorX.Position = double.NaN;
            }
        }

        /// <summary>
        // Y軸のmaxのテキストを書き換えたとき（Y1）
        /// </summary>
        private void maxY1text_TextChanged(object sender, EventArgs e)
        {
            if (chart1.Series.Count == 0)
            {
                return;
            }
            // Applies the typed maximum to the Y axis, then uses its label format for the readouts
            // and the peak list as well.
            changeYRate(this.maxY1text);
            string format = GraphUtil.MakeAxisLabelFormat(this.maxY1text);
            chart1.ChartAreas[0].AxisY.LabelStyle.Format = format;
            chart1.ChartAreas[0].AxisY2.LabelStyle.Format = format;
            yValueFormat = format;
        }

        /// <summary>
        // Y軸のmaxのテキストを矢印ボタンで書き換えたとき（Y1）
        /// </summary>
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            if (chart1.Series.Count == 0)
            {
                return;
            }
            // The new maximum is maxY1 times the zoom rate at the scroll value; writing the text
            // also raises TextChanged, which applies the label format.
            double max = maxY1 * GraphUtil.YZoomRate[e.NewValue];
            this.maxY1text.Text = max.ToString(GraphUtil.MakeFormat2(max));
            changeYRate(this.maxY1text);
        }

        /// <summary>
        // maxY1textの編集
        /// </summary>
        private void maxY1text_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (chart1.Series.Count == 0)
            {
                e.Handled = true;
                return;
            }
            // Keys that IsNumericOrBS rejects are swallowed; accepted keys are passed with the
            // text box to ModifyMaxYText.
            if (!GraphUtil.IsNumericOrBS(e.KeyChar))
            {
                e.Handled = true;
                return;
            }
            GraphUtil.ModifyMaxYText(e.KeyChar, this.maxY1text);
        }

        /// <summary>
        /// On leaving, an empty, lone "." or zero value is replaced by maxY1 at the current zoom step.
        /// </summary>
        private void maxY1text_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.maxY1text.Text) || this.maxY1text.Text == "." || Convert.ToDouble(this.maxY1text.Text) == 0)
            {
                double max = maxY1 * GraphUtil.YZoomRate[this.vScrollBar1.Value];
                this.maxY1text.Text = max.ToString(GraphUtil.MakeFormat2(max));
                changeYRate(this.maxY1text);
            }
        }

        /// <summary>
        // Yのmax値を変更
        /// </summary>
        private void changeYRate(TextBox text)
        {
            // Empty text or a lone "." is a partial entry and is ignored; text that can't be
            // parsed is replaced by maxY1, and zero or negative values leave the axis unchanged.
            if (chart1.Series.Count == 0 || text.TextLength == 0 || text.Text == ".")
            {
                return;
            }
            double max = 0;
            try
            {
                max = Convert.ToDouble(text.Text);
            }
            catch
            {
                text.Text = maxY1.ToString();
                return;
            }
            if (max > 0)
            {
                int i = 0;
                // maxY1text selects chart area 0.
                if (text == maxY1text)
                {
                    i = 0;
                }
                else
                {
                    i = 1;
                }
                Axis y1axis = chart1.ChartAreas[i].AxisY;
                Axis y2axis = chart1.ChartAreas[i].AxisY2;
                // Only the maxima change; the minimum stays at 0 from the draw.
                y1axis.Maximum = max;
                y2axis.Maximum = max;
                GraphUtil.SetIntervalY(y1axis, y2axis);
            }
        }
        #endregion

        #region H5
        /// <summary>
        /// Measuring point the rows belong to. A move to another point leaves it as it is.
        /// </summary>
        int selectPointID;
        /// <summary>
        /// Checking the box lists up to five of the highest, well-separated bins in the visible X
        /// range; unchecking it hides the list and moves the cursors to the checked peaks.
        /// </summary>
        private void h5Btn_CheckedChanged(object sender, EventArgs e)
        {
            if (chart1.Series.Count == 0)
            {
                return;
            }
            if (h5Btn.CheckState == CheckState.Checked && listView1.SelectedIndices.Count == 1)
            {
                int h5num = 5;
                high5.Visible = true;
                high5.BringToFront();
                high5List.Clear(); 
                high5List.Columns.Add("n", 80);
                high5List.Columns.Add("x", 100);
                high5List.Columns.Add("y", 100);
                high5List.HeaderStyle = ColumnHeaderStyle.None;

                // The axis bounds are truncated to whole Hz before they are converted to bins.
                int max = (int)chart1.ChartAreas[0].AxisX.Maximum;
                int min = (int)chart1.ChartAreas[0].AxisX.Minimum;

                // These give the number of bins in view and the first bin in view; e.g. frequency
                // 1000 and lineNum 400 with view 0..1000 give maxLine 400 and minLine 0, and view
                // 200..300 gives 40 and 80.
                int maxLine = (max - min) * lineNum / frequency;
                int minLine = min * lineNum / frequency;

                // When fewer than five bins are in view, the count is cut to that number.
                if (h5num > maxLine)
                {
                    h5num = maxLine;
                }

                // The array has one slot more than is filled; the empty slot sorts ahead of all
                // entries, so after the descending sort the largest value is at index 1, which is
                // why maxNo starts at 1 and the scan at 2.
                H5SortCompare[] data = new H5SortCompare[maxLine + 1];
                for (int i = 0; i < maxLine; i++)
                {
                    data[i] = new H5SortCompare(i + minLine, chart1.Series[graphSeries[0]].Points[i+minLine].YValues[0]);
                }

                Array.Sort(data);

                int[] maxNo = new int[h5num];
                maxNo[0] = 1;
                int cntH5 = 1;
                // Minimum spacing in Hz: one bin width when frequency exceeds lineNum, otherwise
                // 1; e.g. 2.5 Hz for 1000 and 400.
                double minSpacing = (frequency > lineNum ? ((double)frequency / lineNum) : 1);

                // Walks down the sorted values and takes a bin only if it lies more than
                // minSpacing from every bin taken so far; with 2.5 Hz, a neighbor 2.5 Hz from a
                // peak is passed over, and one 5 Hz away is taken.
                for (int i = 2; i < maxLine && cntH5 < h5num; i++)
                {
                    bool skip = true;
                    for (int j = 0; j < cntH5; j++)
                    {
                        if (Math.Abs((data[i].No - data[maxNo[j]].No) * (double)frequency / lineNum) <= minSpacing) // 第一位で近くを取り除くようにする
                        {
                            skip = false;
                            break;
                        }
                    }
                    if (skip)
                    {
                        maxNo[cntH5] = i;
                        cntH5++;
                    }
                }

                for (int i = 0; i < cntH5; i++)
                {
                    // Converts the bin back to a frequency; the Tag keeps it for placing the
                    // cursors when the list closes.
                    double x = (double)data[maxNo[i]].No * frequency / lineNum;
                    double y = data[maxNo[i]].Val;
                    high5List.Items.Add("No." + (i + 1).ToString());
                    high5List.Items[i].SubItems.Add(x.ToString(GraphUtil.MakeFormat2(x)) + " " + xUnit);
                    high5List.Items[i].SubItems.Add(y.ToString(yValueFormat) + " " + yUnit);
                    high5List.Items[i].Tag = x;
                }
            }
            else
            {
                // Closing the list with checked peaks turns the cursor on, which first places the
                // cursors at their defaults, then moves them to the checked frequencies.
                high5.Visible = false;
                int checkCount = this.high5List.CheckedItems.Count;
                if (checkCount > 0)
                {
                    cursorBtn.CheckState = CheckState.Checked;
                }
                // With two checks, the lower frequency goes to cursor 1 and the higher to cursor
                // 2.
                if (checkCount == 2)
                {
                    double f1 = (double)high5List.CheckedItems[0].Tag;
                    double f2 = (double)high5List.CheckedItems[1].Tag;
                    if (f1 < f2)
                    {
                        resetCursor(f1, f2);
                    }
                    else
                    {
                        resetCursor(f2, f1);
                    }
                }
                else if (checkCount == 1)
                {
                    double f1 = (double)high5List.CheckedItems[0].Tag;
                    // With one check, a frequency below two thirds of frequency, computed in
                    // integers (1000 gives 666), goes to cursor 1 and cursor 2 stays at its
                    // default; otherwise it goes to cursor 2.
                    if (f1 < frequency * 2 / 3)
                    {
                        resetCursor(f1, null);
                    }
                    else
                    {
                        resetCursor(null, f1);
                    }
                }
            }
        }

        /// <summary>
        /// Pairs a bin index with its Y value so that the bins can be sorted by value.
        /// </summary>
        private class H5SortCompare : IComparable
        {
            public int No;
            public double Val;
            public H5SortCompare(int no, double val)
            {
                No = no;
                Val = val;
            }

            public int CompareTo(object obj)
            {
                // Compares the other value with this one, so Array.Sort puts larger values first.
                return ((H5SortCompare)obj).Val.CompareTo(Val);
            }
        }

        private void high5List_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (chart1.Series.Count == 0)
            {
                return;
            }
            // A third check is undone at once, so at most two peaks are checked.
            if (high5List.CheckedItems.Count > 2 && e.Item.Checked)
            {
                e.Item.Checked = false;
            }
        }

        #endregion

        #region 右クリックメニュー機能定義 : CSV Move Delete

        /// <summary>
        // CSVファイルへ書き出し
        /// </summary>
        private void miSaveCSV_Click(object sender, EventArgs e)
        {
            // Writes the header columns, the first selected row's values and the corrected Y
            // values of series 0 to a UTF-8 file, overwriting an existing file after confirmation.
            using (SaveFileDialog outputExport = new SaveFileDialog())
            {
                outputExport.DefaultExt = MainForm.csvExt;
                outputExport.AddExtension = true;
                outputExport.Filter = "CSV file|*." + MainForm.csvExt;
                outputExport.OverwritePrompt = true;

                try
                {
                    if (outputExport.ShowDialog(this) == DialogResult.OK)
                    {
                        using (StreamWriter sw = new StreamWriter(outputExport.FileName, false, Encoding.UTF8))
                        {
                            string temp = "";
                            // The first five header columns, plus listView1's date and remarks
                            // headers, then the values below them.
                            for (int i = 0; i < 5; i++)
                            {
                                temp += listView2.Columns[i].Text + ",";
                            }
                            temp += listView1.Columns[0].Text + ",";
                            temp += listView1.Columns[3].Text;
                            sw.WriteLine(temp);

                            temp = "";
                            for (int i = 0; i < 5; i++)
                            {
                                temp += listView2.Items[0].SubItems[i].Text + ",";
                            }
                            // The export names the first selected row, whose spectrum is series 0
                            // (the focused row need not be the drawn one).
                            temp += listView1.Items[listView1.SelectedIndices[0]].SubItems[0].Text + ",";
                            temp += listView1.Items[listView1.SelectedIndices[0]].SubItems[3].Text;
                            sw.WriteLine(temp);
                            temp = "";
                            // Frequency, line and unit headers, each followed by a comma, then
                            // their values.
                            temp += listView1.Columns[1].Text + ",";
                            temp += listView1.Columns[2].Text + ",";
                            temp += listView2.Columns[5].Text + ",";
                            sw.WriteLine(temp);
                            temp = "";
                            temp += listView1.Items[listView1.SelectedIndices[0]].SubItems[1].Text + ",";
                            temp += listView1.Items[listView1.SelectedIndices[0]].SubItems[2].Text + ",";
                            temp += listView2.Items[0].SubItems[5].Text + ",";
                            sw.WriteLine(temp);
                            sw.WriteLine(Properties.Resources.strFFTData);

                            // Writes lineNum Y values, one per line with six decimals; the zero
                            // padding beyond lineNum is not written.
                            for (int i = 0; i < lineNum; i++)
                            {
                                sw.WriteLine(chart1.Series[graphSeries[0]].Points[i].YValues[0].ToString("#0.000000"));
                            }
                        }
                    }
                }
                catch(Exception err)
                {
                    // The type check is exact, so only a plain IOException gets the write-error
                    // message.
                    if (err.GetType() == typeof(IOException))
                    {
                        MessageBox.Show(Properties.Resources.msgFileWriteError, Properties.Resources.msgFileError);
                    }
                    else
                    {
                        MessageBox.Show(MainForm.ErrorMessageTitle(err));
                    }
                }
            }
        }

        /// <summary>
            // リストから選択したデータを削除
        /// </summary>
        private void miDelete_Click(object sender, EventArgs e)
        {
            // 削除するデータが選択されていない時
            if (listView1.SelectedItems.Count == 0)
            {
                return;
            }

            // Only the first selected row is deleted, after confirmation.
            if (MessageBox.Show(this, Properties.Resources.msgDeleteMeasDataConfirm, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                FFTData fftData = (FFTData)listView1.SelectedItems[0].Tag; // 必要な情報の取得
                
                if (fftData == null)
                {
                    return; // 中断
                }

                // 時相データを削除
                if (DBDelete.DeleteFFTData(Database.MasterDBPath, fftData.FFTDataID))
                {
                    // Runs only after the database call succeeded. On failure the list, chart and
                    // fftDatas are unchanged.
                    // The row maps to its record through fftDatasIndex; the rows after it map one lower.
                    int row = listView1.SelectedItems[0].Index;
                    fftDatas.RemoveAt(fftDatasIndex[row]);
                    fftDatasIndex.RemoveAt(row);
                    for (int i = row; i < fftDatasIndex.Count; i++)
                    {
                        fftDatasIndex[i]--;
                    }
                    listView1.Items.Remove(listView1.SelectedItems[0]);

                    // リストに値が入っていたら入っていた最後の値を選択して表示する。
                    // 値がなくなれば、すべて画面からなくして、空のパネルを表示させておく
                    if (listView1.Items.Count > 0)
                    {
                        // Selecting the row already redraws through ItemSelectionChanged, unless
                        // it was selected before; drawFFTGraph2 redraws the selection with its
                        // mode correction and cursor series.
                        listView1.Items[listView1.Items.Count - 1].Selected = true;
                        // The peak list is hidden because its entries belong to the old drawing.
                        high5.Visible = false;
                        this.drawFFTGraph2();
                    }
                    else
                    {
                        chart1.Series.Clear();
                        MessageBox.Show(Properties.Resources.msgNoData);
                        // With the last row gone the window closes, and IsDataRemoved is still set
                        // below.
                        this.Close();
                    }
                    // Set after any successful delete, including one that closed the window.
                    this.IsDataRemoved = true;
                }
            }

        }

        /// <summary>
            // 選択したデータを別の測定ポイントへ移動
        /// </summary>
        private void miDataMove_Click(object sender, EventArgs e)
        {
            // 移動するデータが選択されていない時
            if (listView1.SelectedItems.Count == 0)
            {
                return;
            }

            if (MessageBox.Show(this, Properties.Resources.msgMoveMeasDataConfirm, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {

                //移動ポイント選択フォーム用意
                //移動先決定
                int point;
                // The move dialog is given the current point ID.
                using (SelectMoveForm sltPointFrm = new SelectMoveForm(this.selectPointID))
                {
                    if (sltPointFrm.ShowDialog(this) == DialogResult.OK)
                    {
                        point = sltPointFrm.SelectPointID;
                        // Choosing the current point again ends the move without any database
                        // change. The window stays on its own point, whatever the target.
                        if (this.selectPointID == point)
                            return;
                    }
                    else
                        return;
                }


                // As in delete, only the first selected row is moved.
                FFTData fftData = (FFTData)listView1.SelectedItems[0].Tag; // 必要な情報の取得

                if (fftData == null)
                {
                    return; // 中断
                }

                // 時相データを移動
                if (DBMeasData.UpdateFFTData(Database.MasterDBPath, fftData.FFTDataID, point))
                {
                    // The row maps to its record through fftDatasIndex; the rows after it map one lower.
                    int row = listView1.SelectedItems[0].Index;
                    fftDatas.RemoveAt(fftDatasIndex[row]);
                    fftDatasIndex.RemoveAt(row);
                    for (int i = row; i < fftDatasIndex.Count; i++)
                    {
                        fftDatasIndex[i]--;
                    }
                    listView1.Items.Remove(listView1.SelectedItems[0]);

                    // リストに値が入っていたら入っていた最後の値を選択して表示する。
                    // 値がなくなれば、すべて画面からなくして、空のパネルを表示させておく
                    if (listView1.Items.Count > 0)
                    {
                        // Same refresh as after a delete: select the last row, hide the peak list,
                        // redraw.
                        listView1.Items[listView1.Items.Count - 1].Selected = true;
                        high5.Visible = false;
                        this.drawFFTGraph2();
                    }
                    else
                    {
                        chart1.Series.Clear();
                        MessageBox.Show(Properties.Resources.msgNoData);
                        this.Close();
                    }
                    // Set after any successful move.
                    this.IsDataRemoved = true;
                }
            }

        }


        /// <summary>
        /// 右クリックメニュー
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Save, move and delete are enabled only while a row is selected.
            foreach (ToolStripItem item in contextMenuStrip1.Items)
            {
                item.Enabled = listView1.SelectedItems.Count > 0;
            }
        }

        #endregion

        #region 補助関数
        /// <summary>
        // 初期化
        /// </summary>
        private void initCursorData()
        {
            // Restores the three-decimal readout format and zeroes all six readouts; both draw
            // methods and hideCursor call it.
            yValueFormat = "#0.000";

            freq1Label.Text = "0.000";
            freq2Label.Text = "0.000";
            freq3Label.Text = "0.000";
            accel1Label.Text = "0.000";
            accel2Label.Text = "0.000";
            accel3Label.Text = "0.000";
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer component container, which holds the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup of the chart, lists, buttons and peak panel, attaching the event methods
        /// above. The one chart area has 3D enabled, and the draw methods change its point depths.
        /// Series1 is cleared on the first draw, and title1 and title2 become Titles[0] and
        /// Titles[1]. The scroll bar runs from 0 to 6 with LargeChange 1, so the user can reach 6,
        /// and it starts at 3. high5 is added to Controls last, which puts it at the back, so it
        /// needs BringToFront when shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphFFT));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.Title title2 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.accel3Label = new System.Windows.Forms.Label();
            this.accel2Label = new System.Windows.Forms.Label();
            this.accel1Label = new System.Windows.Forms.Label();
            this.freq3Label = new System.Windows.Forms.Label();
            this.freq2Label = new System.Windows.Forms.Label();
            this.freq1Label = new System.Windows.Forms.Label();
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
            this.freqUnit1Label = new System.Windows.Forms.Label();
            this.freqUnit2Label = new System.Windows.Forms.Label();
            this.freqUnit3Label = new System.Windows.Forms.Label();
            this.accelUnit1Label = new System.Windows.Forms.Label();
            this.accelUnit2Label = new System.Windows.Forms.Label();
            this.accelUnit3Label = new System.Windows.Forms.Label();
            this.maxY1text = new System.Windows.Forms.TextBox();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.high5 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.high5List = new System.Windows.Forms.ListView();
            this.h5Btn = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.high5.SuspendLayout();
            this.SuspendLayout();
            // 
            // chart1
            // 
            resources.ApplyResources(this.chart1, "chart1");
            this.chart1.BorderSkin.PageColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.chart1.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Raised;
            chartArea1.Area3DStyle.Enable3D = true;
            chartArea1.Area3DStyle.IsClustered = true;
            chartArea1.Area3DStyle.PointDepth = 5;
            chartArea1.Area3DStyle.PointGapDepth = 1000;
            chartArea1.Area3DStyle.WallWidth = 0;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisX.MajorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.InsideArea;
            chartArea1.AxisX.MinorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisX.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea1.AxisX2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea1.AxisX2.IsLabelAutoFit = false;
            chartArea1.AxisX2.LabelStyle.Enabled = false;
            chartArea1.AxisX2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisX2.MajorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.InsideArea;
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
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Name = "chart1";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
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
            title2.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            title2.Name = "title2";
            title2.Position.Auto = false;
            title2.Position.Height = 4F;
            title2.Position.Width = 10F;
            title2.Position.X = 84F;
            title2.Position.Y = 90F;
            title2.Text = "Hz";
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
            // freq3Label
            // 
            resources.ApplyResources(this.freq3Label, "freq3Label");
            this.freq3Label.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.freq3Label.Name = "freq3Label";
            // 
            // freq2Label
            // 
            resources.ApplyResources(this.freq2Label, "freq2Label");
            this.freq2Label.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.freq2Label.Name = "freq2Label";
            // 
            // freq1Label
            // 
            resources.ApplyResources(this.freq1Label, "freq1Label");
            this.freq1Label.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.freq1Label.Name = "freq1Label";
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
            // freqUnit1Label
            // 
            resources.ApplyResources(this.freqUnit1Label, "freqUnit1Label");
            this.freqUnit1Label.Name = "freqUnit1Label";
            // 
            // freqUnit2Label
            // 
            resources.ApplyResources(this.freqUnit2Label, "freqUnit2Label");
            this.freqUnit2Label.Name = "freqUnit2Label";
            // 
            // freqUnit3Label
            // 
            resources.ApplyResources(this.freqUnit3Label, "freqUnit3Label");
            this.freqUnit3Label.Name = "freqUnit3Label";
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
            // high5
            // 
            resources.ApplyResources(this.high5, "high5");
            this.high5.BackColor = System.Drawing.SystemColors.Window;
            this.high5.Controls.Add(this.label1);
            this.high5.Controls.Add(this.high5List);
            this.high5.Name = "high5";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // high5List
            // 
            resources.ApplyResources(this.high5List, "high5List");
            this.high5List.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.high5List.CheckBoxes = true;
            this.high5List.Name = "high5List";
            this.high5List.UseCompatibleStateImageBehavior = false;
            this.high5List.View = System.Windows.Forms.View.Details;
            this.high5List.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.high5List_ItemChecked);
            // 
            // h5Btn
            // 
            resources.ApplyResources(this.h5Btn, "h5Btn");
            this.h5Btn.Name = "h5Btn";
            this.h5Btn.UseVisualStyleBackColor = true;
            this.h5Btn.CheckedChanged += new System.EventHandler(this.h5Btn_CheckedChanged);
            // 
            // GraphFFT
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Controls.Add(this.h5Btn);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.maxY1text);
            this.Controls.Add(this.title3Label);
            this.Controls.Add(this.title2Label);
            this.Controls.Add(this.accelUnit3Label);
            this.Controls.Add(this.accelUnit2Label);
            this.Controls.Add(this.accelUnit1Label);
            this.Controls.Add(this.freqUnit3Label);
            this.Controls.Add(this.freqUnit2Label);
            this.Controls.Add(this.freqUnit1Label);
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
            this.Controls.Add(this.freq3Label);
            this.Controls.Add(this.freq2Label);
            this.Controls.Add(this.freq1Label);
            this.Controls.Add(this.chart1);
            this.Controls.Add(this.high5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphFFT";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.high5.ResumeLayout(false);
            this.high5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Holds the spectra from index 0 and, with one row selected, the two cursor lines at
        /// indices 1 and 2.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.Label accel3Label;
        private System.Windows.Forms.Label accel2Label;
        private System.Windows.Forms.Label accel1Label;
        private System.Windows.Forms.Label freq3Label;
        private System.Windows.Forms.Label freq2Label;
        private System.Windows.Forms.Label freq1Label;
        private System.Windows.Forms.CheckBox cursorBtn;
        private System.Windows.Forms.Button zoomOutBtn;
        private System.Windows.Forms.Button zoomInBtn;
        /// <summary>
        /// One row per listed measurement; each Tag holds its FFTData, and fftDatasIndex maps the
        /// row to fftDatas.
        /// </summary>
        private System.Windows.Forms.ListView listView1;
        /// <summary>
        /// A single row built in the constructor from the tree node and the unit; the CSV export
        /// reads its cells.
        /// </summary>
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.Button leftBtn;
        private System.Windows.Forms.Button rightBtn;
        private System.Windows.Forms.Button printBtn;
        private System.Windows.Forms.Label title1Label;
        private System.Windows.Forms.Label title2Label;
        private System.Windows.Forms.Label title3Label;
        private System.Windows.Forms.Label freqUnit1Label;
        private System.Windows.Forms.Label freqUnit2Label;
        private System.Windows.Forms.Label freqUnit3Label;
        private System.Windows.Forms.Label accelUnit1Label;
        private System.Windows.Forms.Label accelUnit2Label;
        private System.Windows.Forms.Label accelUnit3Label;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem miSaveCSV;
        private System.Windows.Forms.ToolStripMenuItem miDelete;
        private System.Windows.Forms.ToolStripMenuItem miDataMove;
        /// <summary>
        /// Y axis maximum text; the draw methods, the scroll bar and the Leave handler write it,
        /// and TextChanged applies it.
        /// </summary>
        private System.Windows.Forms.TextBox maxY1text;
        /// <summary>
        /// Its value indexes GraphUtil.YZoomRate.
        /// </summary>
        private System.Windows.Forms.VScrollBar vScrollBar1;
        /// <summary>
        /// Panel holding the peak list, shown over the chart while h5Btn is checked.
        /// </summary>
        private System.Windows.Forms.Panel high5;
        /// <summary>
        /// Its check boxes pick up to two peaks, and each item's Tag holds that peak's frequency.
        /// </summary>
        private System.Windows.Forms.ListView high5List;
        private System.Windows.Forms.CheckBox h5Btn;
        private System.Windows.Forms.Label label1;

        #endregion
    }
}
