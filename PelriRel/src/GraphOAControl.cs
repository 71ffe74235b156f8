/*
 * Shows a vibration overall-value trend as one chart with two areas: the upper area holds RMS and
 * PEAK, and the lower area holds C.F. The X value of every point is the record's OLE Automation
 * date. On Load, OAGraphData fills the header labels and drawOAGraph builds the series, axis
 * ranges and Y maximums. After that, the zoom and pan buttons move the X range of both areas
 * together, and drawAxisX relabels it. Each Y maximum can be set from its text box or its scroll
 * bar; both paths pass through changeYRate. With the cursor box checked, mouse clicks and drags
 * move a shared X cursor, and showCursorData fills the value labels from the nearest record.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace PelriRel {
    public partial class GraphOAControl : UserControl {

        /// <summary>
        /// drawAxisX splits the visible X range into this many grid intervals. It writes this plus
        /// one date labels, one at each tick, 0 through 4.
        /// </summary>
        private const int axisXInterval = 4;
        /// <summary>
        /// drawAxisY divides each Y range by this to get the grid and tick step, so a range of 0 to
        /// 2 gives a step of 0.5.
        /// </summary>
        private const int axisYInterval = 4;
        /// <summary>
        /// Must be set before the control loads, because Load reads it without a null check.
        /// showCursorData takes OaDataList index i to match point i of chart1.Series[0].
        /// </summary>
        public SelectMoveForm.DetailData OAGraphData {get; set;}
        /// <summary>
        /// Pixel bounds of the plot area, read once at Load through GraphUtil.GetPlotRange. Mouse
        /// drags outside them are ignored.
        /// </summary>
        private double plotLeft;
        private double plotRight;
        /// <summary>
        /// OLE dates of the last and first records in OaDataList, set by drawOAGraph. They limit
        /// zoom-out and panning, so the list is taken to be in time order.
        /// </summary>
        private double maxDateTimeBin;
        private double minDateTimeBin;
        /// <summary>
        /// Y maximums computed from the data by GraphUtil.CalcYMax. The scroll bars multiply these
        /// by a zoom rate, and an empty or zero text box is restored from them.
        /// </summary>
        private double maxY1;
        private double maxY2;
        /// <summary>
        /// Both formats are reset to "#0.000" by initCursorData and replaced by the axis label
        /// format whenever a max-Y text box changes.
        /// </summary>
        private string yValue1Format = "";  //cursor用 RMSとPEAKのフォーマット用文字列
        private string yValue2Format = "";   //cursor用 C.F.のフォーマット用文字列
        public int oaControlIndex;
        /// <summary>
        /// Chart position and size captured at the end of Load. ChangeControlSize measures every
        /// later scale factor against these values, not against its previous call.
        /// </summary>
        public int locationX ;
        public int locationY ;
        public int sizeX ;
        public int sizeY ;
        public int windowHeight;
        /// <summary>
        /// Vertical gaps from the bottom of vScrollBar1 to the tops of vScrollBar2 and maxY2text,
        /// as laid out at Load.
        /// </summary>
        public int vscroll2Location ;
        public int max2textLocation ;

        /// <summary>
        /// Localized resource strings replace the designer titles. They are assigned after
        /// InitializeComponent so that the designer's ApplyResources calls do not overwrite them.
        /// </summary>
        public GraphOAControl() {
            this.InitializeComponent();
            this.labelPlantTitle.Text       = Properties.Resources.miPlantView;
            this.labelMachineTitle.Text     = Properties.Resources.miMachineView;
            this.labelPointTitle.Text       = Properties.Resources.miPointView;
            this.labelDirectionTitle.Text   = Properties.Resources.labelDirection;
            this.labelModeTitle.Text        = Properties.Resources.labelMode;
            this.labelUnitTitle.Text        = Properties.Resources.labelUnit;
            this.labelDataTimeTitle.Text    = Properties.Resources.labelDateTime;
            this.labelRMSTitle.Text         = Properties.Resources.labelRMS;
            this.labelPEAKTitle.Text        = Properties.Resources.labelPEAK;
            this.labelCFTitle.Text          = Properties.Resources.labelCF;
        }
    
        /// <summary>
        /// The unit setting is read from the master database and, together with the pickup mode,
        /// chooses the unit name shown in labelUnit and passed on to drawOAGraph.
        /// </summary>
        private void GraphOAControl_Load(object sender, EventArgs e) {
            this.labelPlant.Text = OAGraphData.PlantName;
            this.labelMachine.Text = OAGraphData.MacheneName;
            this.labelPoint.Text = OAGraphData.PointName;
            this.labelDirection.Text = OAGraphData.Direction;
            this.labelMode.Text = OAGraphData.ModeName;
            int unitSetting = DBUnit.GetUnitSetting(Database.MasterDBPath);
            this.labelUnit.Text = DBUnit.UnitNames[OAGraphData.Mode, unitSetting];
            // Records the plot's pixel bounds before any data is drawn. They are not read again,
            // so a later resize keeps the Load-time bounds.
            GraphUtil.GetPlotRange(this.chart1, ref this.plotLeft, ref this.plotRight);

            this.drawOAGraph(OAGraphData.Mode, OAGraphData.OaDataList, unitSetting);
            //cursorの表示をOFF
            for (int i = 0; i < 2; ++i) {
                ChartArea ca = this.chart1.ChartAreas[i];
                ca.CursorX.Position = double.NaN;
                ca.CursorX.IsUserEnabled = false;
            }
            // This baseline must be taken after layout has sized the chart, because
            // ChangeControlSize divides by sizeX, sizeY and locationX.
            locationX      = this.chart1.Left;
            locationY      = this.chart1.Top;
            sizeX          = this.chart1.Width;
            sizeY          = this.chart1.Height;
            vscroll2Location = this.vScrollBar2.Top - (vScrollBar1.Top + vScrollBar1.Height);
            max2textLocation = this.maxY2text.Top - (vScrollBar1.Top + vScrollBar1.Height);
            windowHeight   = this.Height;
        }
        #region 印刷用画像取得
        public Bitmap GetPrintImage() {
            Bitmap bmp      = new Bitmap(this.Width, this.Height);
            // Taken from the screen, as the graph windows print: the control must be visible and uncovered.
            Rectangle rc    = this.RectangleToScreen(new Rectangle(0, 0, this.Width, this.Height));
            using (Graphics g = Graphics.FromImage(bmp)) g.CopyFromScreen(rc.Location, Point.Empty, rc.Size);
            return bmp;
        }
        #endregion

        #region ディスプレイのInch制御
        /// <summary>
        /// ディスプレイのInch制御
        /// </summary>
        /// <param name="screenHeight">フォーム表示ディスプレイの高さ</param>
        public void ChangeControlSize(float screenHeight) {
            // Ratios of the chart's current size and left edge to the Load baseline. For example,
            // a chart that was 800 pixels wide at Load and is now 1000 gives a rate of 1.25, so
            // maxY1text.Left moves from 40 to 50. The screenHeight argument is not read.
            float sizeWidthRate = float.Parse(chart1.Width.ToString()) / float.Parse(sizeX.ToString());
            float sizeHeightRate = float.Parse(chart1.Height.ToString()) / float.Parse(sizeY.ToString());
            float locationWidthRate = float.Parse(chart1.Left.ToString()) / float.Parse(locationX.ToString());

            maxY1text.Left = (int)(float.Parse(maxY1text.Left.ToString()) * locationWidthRate);
            maxY1text.Width = (int)(float.Parse(maxY1text.Width.ToString()) * sizeWidthRate);
            // The text box's offset from the chart top is scaled, not its absolute Top, so it
            // stays in the same place relative to the chart as it grows.
            maxY1text.Top = (int)(float.Parse(chart1.Top.ToString()) + float.Parse((maxY1text.Top - chart1.Top).ToString()) * sizeHeightRate);
            maxY1text.Height = (int)(float.Parse(maxY1text.Height.ToString()) * sizeHeightRate);
            vScrollBar1.Left = (int)(float.Parse(vScrollBar1.Left.ToString()) * locationWidthRate);
            vScrollBar1.Width = (int)(float.Parse(vScrollBar1.Width.ToString()) * sizeWidthRate);
            vScrollBar1.Top = (int)(float.Parse(chart1.Top.ToString()) + float.Parse((vScrollBar1.Top - chart1.Top).ToString()) * sizeHeightRate);
            vScrollBar1.Height = (int)(float.Parse(vScrollBar1.Height.ToString()) * sizeHeightRate);
            maxY2text.Left = (int)(float.Parse(maxY2text.Left.ToString()) * locationWidthRate);
            maxY2text.Width = (int)(float.Parse(maxY2text.Width.ToString()) * sizeWidthRate);
            // maxY2text and vScrollBar2 are placed below the first scroll bar's new bottom, using
            // the Load-time gaps scaled by the height rate. This keeps them in step with the
            // resized vScrollBar1 above them.
            maxY2text.Top = vScrollBar1.Top + vScrollBar1.Height + (int)(float.Parse(max2textLocation.ToString()) * sizeHeightRate);
            maxY2text.Height = (int)(float.Parse(maxY2text.Height.ToString()) * sizeHeightRate);
            vScrollBar2.Left = (int)(float.Parse(vScrollBar2.Left.ToString()) * locationWidthRate);
            vScrollBar2.Width = (int)(float.Parse(vScrollBar2.Width.ToString()) * sizeWidthRate);
            vScrollBar2.Top = vScrollBar1.Top + vScrollBar1.Height + (int)(float.Parse(vscroll2Location.ToString()) * sizeHeightRate);
            vScrollBar2.Height = (int)(float.Parse(vScrollBar2.Height.ToString()) * sizeHeightRate);
        }

        #endregion
        #region イベント処理

        /// <summary>
        /// Dragging with the left button while the cursor box is checked moves the cursors of both
        /// areas to the same X value and refreshes the readout. Pixels left of plotLeft or right of
        /// plotRight are skipped.
        /// </summary>
        private void chart1_MouseMove(object sender, MouseEventArgs e) {
            if (chart1.Series.Count == 0) return;
            if (e.X < plotLeft || e.X > plotRight) return;
            if (cursorBtn.CheckState == CheckState.Checked && e.Button == MouseButtons.Left) {
                for (int i = 0; i < 2; ++i) {
                    ChartArea ca = this.chart1.ChartAreas[i];
                    ca.CursorX.Position = ca.AxisX.PixelPositionToValue(e.X);
                }
                showCursorData(e.X);
            }
        }

        private void chart1_MouseUp(object sender, MouseEventArgs e) {
            if (chart1.Series.Count == 0) return;
            //クリックでのカーソル移動は無し
            if (cursorBtn.CheckState != CheckState.Checked) {
                for (int i = 0; i < 2; ++i) {
                    ChartArea ca = this.chart1.ChartAreas[i];
                }
            }
        }
        /// <summary>
        /// A press while the cursor is on jumps both cursors to the pressed X. Unlike MouseMove,
        /// there is no check against plotLeft and plotRight here.
        /// </summary>
        private void chart1_MouseDown(object sender, MouseEventArgs e) {
            if (chart1.Series.Count == 0) return;
            if (cursorBtn.CheckState == CheckState.Checked) {
                for (int i = 0; i < 2; ++i) {
                    ChartArea ca = this.chart1.ChartAreas[i];
                    ca.CursorX.Position = ca.AxisX.PixelPositionToValue(e.X);
                }
                showCursorData(e.X);
            }
        }

        /// <summary>
        /// Checking the box centres the cursor. Unchecking it hides the cursor with offButton
        /// false, because the box is already clear.
        /// </summary>
        private void cursorBtn_CheckedChanged(object sender, EventArgs e) {
            if (chart1.Series.Count == 0) return;
            if (this.cursorBtn.CheckState == CheckState.Checked) {
                this.showCursor();
            } else {
                this.hideCursor(false);
            }
        }

        /// <summary>
        /// Halves the visible width while keeping the left edge fixed. For example, a one-day view
        /// (1.0) becomes 0.5 days. Both areas get the same range, so the two charts stay aligned.
        /// </summary>
        private void zoomInBtn_Click(object sender, EventArgs e) {
            if (chart1.Series.Count == 0) return;
            for (int i = 0; i < 2; ++i) {
                Axis ax1 = chart1.ChartAreas[i].AxisX;
                Axis ax2 = chart1.ChartAreas[i].AxisX2;
                double max = ax1.Maximum;
                double min = ax1.Minimum;
                double width = max - min;    //現在の表示範囲
                long minMin = 10;
                // Ten minutes as a time-only DateTime, which ToOADate converts to a fraction of a
                // day (10/1440 ≈ 0.00694). Zooming in therefore stops once the view is 20 minutes
                // or less, which keeps the halved view at no less than 10 minutes.
                DateTime size = new DateTime(minMin * TimeSpan.TicksPerMinute);
                if (width > size.ToOADate() * 2) {
                    width /= 2;
                    max = min + width;
                    ax1.Maximum = max;
                    ax1.Minimum = min;
                    ax2.Maximum = max;
                    ax2.Minimum = min;
                    GraphUtil.SetIntervalX(ax1, ax2);
                }
            }
            this.drawAxisX();
            // Zooming hides the cursor and clears the check box. If the box was checked, clearing
            // it raises CheckedChanged, which runs hideCursor(false) a second time.
            this.hideCursor(true);
        }
        /// <summary>
        /// Doubles the width from the left edge. If that passes the last record, the right edge is
        /// pinned to it and the left edge is clamped at the first record. For example, with a view
        /// of 10 to 12 and records from 9 to 13, the width becomes 4 and max 14 is over 13, so the
        /// view becomes 9 to 13.
        /// </summary>
        private void zoomOutBtn_Click(object sender, EventArgs e) {
            if (chart1.Series.Count == 0) return;
            for (int i = 0; i < 2; ++i) {
                Axis ax1 = chart1.ChartAreas[i].AxisX;
                Axis ax2 = chart1.ChartAreas[i].AxisX2;
                double max = ax1.Maximum;
                double min = ax1.Minimum;
                double width = max - min;    //現在の表示範囲
                width *= 2;
                max = min + width;
                if (max >= maxDateTimeBin) {
                    max = maxDateTimeBin;
                    min = max - width;
                    if (min < minDateTimeBin) min = minDateTimeBin;
                }
                ax1.Maximum = max;
                ax1.Minimum = min;
                ax2.Maximum = max;
                ax2.Minimum = min;
                GraphUtil.SetIntervalX(ax1, ax2);
            }
            this.drawAxisX();
            this.hideCursor(true);
        }
        /// <summary>
        /// Shifts the view one full width earlier and clamps at the first record without changing
        /// the width. When the cursor is on, its pixel position is saved before the shift and
        /// restored after it, so the line stays at the same spot on screen and now points to a new
        /// time.
        /// </summary>
        private void leftBtn_Click(object sender, EventArgs e) {
            if (chart1.Series.Count == 0) return;
            for (int i = 0; i < 2; ++i) {
                Axis ax1 = chart1.ChartAreas[i].AxisX;
                Axis ax2 = chart1.ChartAreas[i].AxisX2;
                double cursorPos = ax1.ValueToPixelPosition(chart1.ChartAreas[i].CursorX.Position);
                double max = ax1.Maximum;
                double min = ax1.Minimum;
                double width = max - min;
                max -= width;
                min -= width;
                if (min < minDateTimeBin) {
                    min = minDateTimeBin;
                    max = min + width;
                }
                ax1.Maximum = max;
                ax1.Minimum = min;
                ax2.Maximum = max;
                ax2.Minimum = min;
                if (this.cursorBtn.Checked) {
                    chart1.ChartAreas[i].CursorX.Position = ax1.PixelPositionToValue(cursorPos);
                }
            }
            this.drawAxisX();
        }
        /// <summary>
        /// Mirror of leftBtn_Click: shifts one width later and clamps the right edge to the last
        /// record while keeping the width.
        /// </summary>
        private void rightBtn_Click(object sender, EventArgs e) {
            if (chart1.Series.Count == 0) return;
            for (int i = 0; i < 2; ++i) {
                Axis ax1 = chart1.ChartAreas[i].AxisX;
                Axis ax2 = chart1.ChartAreas[i].AxisX2;
                double cursorPos = ax1.ValueToPixelPosition(chart1.ChartAreas[i].CursorX.Position);
                double max = ax1.Maximum;
                double min = ax1.Minimum;
                double width = max - min;
                max += width;
                min += width;
                if (max > maxDateTimeBin) {
                    max = maxDateTimeBin;
                    min = max - width;
                }
                ax1.Maximum = max;
                ax2.Maximum = max;
                ax1.Minimum = min;
                ax2.Minimum = min;
                if (this.cursorBtn.Checked) {
                    chart1.ChartAreas[i].CursorX.Position = ax1.PixelPositionToValue(cursorPos);
                }
            }
            this.drawAxisX();
        }
        private void maxY1text_KeyPress(object sender, KeyPressEventArgs e) {
            this.YTextKeyPress(e, this.maxY1text);
        }
        /// <summary>
        /// Restores the RMS/PEAK maximum when the box is left empty, zero or unparseable.
        /// </summary>
        private void maxY1text_Leave(object sender, EventArgs e) {
            this.YTextLeave(this.maxY1text, maxY1);
        }
        /// <summary>
        /// Applies the typed maximum to the upper area. It also derives the label format from the
        /// text, and that format is reused for the RMS and PEAK cursor readouts.
        /// </summary>
        private void maxY1text_TextChanged(object sender, EventArgs e) {
            this.changeYRate(this.maxY1text);
            string fmt = GraphUtil.MakeAxisLabelFormat(this.maxY1text);
            chart1.ChartAreas[0].AxisY.LabelStyle.Format = fmt;
            chart1.ChartAreas[0].AxisY2.LabelStyle.Format = fmt;
            yValue1Format = fmt;
        }

        /// <summary>
        /// The scroll bars run from 0 to 6 with LargeChange 1, so GraphUtil.YZoomRate is indexed
        /// from 0 to 6, and the start value of 3 selects its middle entry. Setting Text already
        /// runs changeYRate through TextChanged, so changeYRate runs twice here.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e) {
            double newVal = maxY1 * GraphUtil.YZoomRate[e.NewValue];
            maxY1text.Text = newVal.ToString(GraphUtil.MakeFormat2(newVal));
            this.changeYRate(maxY1text);
        }
        private void maxY2text_KeyPress(object sender, KeyPressEventArgs e) {
            this.YTextKeyPress(e, this.maxY2text);
        }
        private void maxY2text_Leave(object sender, EventArgs e) {
            this.YTextLeave(this.maxY2text, maxY2);
        }
        /// <summary>
        /// Same as maxY1text_TextChanged, but for the lower C.F. area and yValue2Format.
        /// </summary>
        private void maxY2text_TextChanged(object sender, EventArgs e) {
            this.changeYRate(this.maxY2text);
            string fmt = GraphUtil.MakeAxisLabelFormat(this.maxY2text);
            chart1.ChartAreas[1].AxisY.LabelStyle.Format = fmt;
            chart1.ChartAreas[1].AxisY2.LabelStyle.Format = fmt;
            yValue2Format = fmt;
        }
        private void vScrollBar2_Scroll(object sender, ScrollEventArgs e) {
            double newVal = maxY2 * GraphUtil.YZoomRate[e.NewValue];
            maxY2text.Text = newVal.ToString(GraphUtil.MakeFormat2(newVal));
            this.changeYRate(maxY2text);
        }
        #endregion

        #region 作図
        /// <summary>
        /// Builds the RMS, PEAK and C.F. series from oaDatas and sets both areas' axes to the full
        /// time span and to the Y maximums. At least one record is required, because the last and
        /// first entries and the series maximums are read without a count check.
        /// </summary>
        private void drawOAGraph(int pickupMode, List<Database.OAData> oaDatas, int unit) {
            string measTitle = DBUnit.UnitNames[pickupMode, unit];
            this.labelDataTimeTitle.Text = Properties.Resources.labelDateTime;
            this.labelDataTime.Text = "";
            this.initCursorData();

            Series seriesRms = new Series("RMS", 1);
            Series seriesPeak = new Series("PEAK", 1);
            Series seriesCf = new Series("C.F.", 1);
            int N = oaDatas.Count;
            for (int i = 0; i < N; ++i) {
                // Each record uses its own stored unit setting (null counts as 0) to get the
                // conversion coefficient. C.F. is added unscaled.
                int setting = oaDatas[i].UnitSetting ?? 0;
                double coef = GraphUtil.OACalcCoef((DBUnit.UnitType)unit, setting, (Database.OAPickupMode)pickupMode);
                seriesRms.Points.AddXY(oaDatas[i].DateTime.ToOADate(), oaDatas[i].MeasData[pickupMode, 0] * coef);
                seriesPeak.Points.AddXY(oaDatas[i].DateTime.ToOADate(), oaDatas[i].MeasData[pickupMode, 1] * coef);
                seriesCf.Points.AddXY(oaDatas[i].DateTime.ToOADate(), oaDatas[i].MeasData[pickupMode, 2]);
            }
            // RMS and PEAK share one Y axis, so its top comes from the larger of their two
            // maximums.
            double max1 = seriesRms.Points.FindMaxByValue().YValues[0];
            double max2 = seriesPeak.Points.FindMaxByValue().YValues[0];
            maxY1 = GraphUtil.CalcYMax(Math.Max(max1, max2));
            maxY2 = GraphUtil.CalcYMax(seriesCf.Points.FindMaxByValue().YValues[0]);

            chart1.Series.Clear();
            maxDateTimeBin = oaDatas[N - 1].DateTime.ToOADate();
            minDateTimeBin = oaDatas[0].DateTime.ToOADate();

            for (int j = 0; j < 2; ++j) {
                Axis ax  = chart1.ChartAreas[j].AxisX;
                Axis ax2 = chart1.ChartAreas[j].AxisX2;
                Axis ay  = chart1.ChartAreas[j].AxisY;
                Axis ay2 = chart1.ChartAreas[j].AxisY2;
                ax.Maximum  = maxDateTimeBin;
                ax.Minimum  = minDateTimeBin;
                ax2.Maximum = maxDateTimeBin;
                ax2.Minimum = minDateTimeBin;
                ay.Minimum  = 0;
                ay.Maximum  = j == 0 ? maxY1 : maxY2;
                ay2.Minimum = 0;
                ay2.Maximum = j == 0 ? maxY1 : maxY2;
                GraphUtil.SetIntervalX(ax, ax2);
                GraphUtil.SetIntervalY(ay, ay2);
                string fmt = GraphUtil.MakeFormat2(ay.Maximum);
                ay.LabelStyle.Format = fmt;
                ay2.LabelStyle.Format = fmt;
                // Setting Text raises TextChanged. changeYRate returns early here because the
                // series were cleared above, but the axis label format and the cursor format are
                // still taken from the text.
                if (j == 0) maxY1text.Text = maxY1.ToString(fmt);
                else maxY2text.Text = maxY2.ToString(fmt);
            }
            // Series order matters: index 0 is RMS, 1 is PEAK and 2 is C.F. showCursorData reads
            // point X values from Series[0].
            chart1.Series.Add(seriesRms);
            chart1.Series.Add(seriesPeak);
            chart1.Series.Add(seriesCf);
            chart1.Series[0].ChartArea = "ChartArea1";
            chart1.Series[0].Color = GraphUtil.RmsColor;
            chart1.Series[1].ChartArea = "ChartArea1";
            chart1.Series[1].Color = GraphUtil.PeakColor;
            chart1.Series[2].ChartArea = "ChartArea2";
            chart1.Series[2].Color = GraphUtil.CfColor;
            for (int i = 0; i < 3; ++i) {
                chart1.Series[i].ChartType = SeriesChartType.Line;
                chart1.Series[i].MarkerStyle = MarkerStyle.Circle;
                chart1.Series[i].Enabled = true;
                // X values are OLE dates stored as doubles. The date and time text comes from the
                // custom labels set in drawAxisX, not from the axis itself.
                chart1.Series[i].XValueType = ChartValueType.Double;
            }
            // The first chart title sits over the upper area and shows the measurement unit name.
            chart1.Titles[0].Text = measTitle;
            this.drawAxisX(); //下軸目盛線付け
        }
        /// <summary>
        /// Resets both cursor formats to three decimals and the value readouts to zero. hideCursor
        /// also calls this, so after hiding, the formats no longer follow the Y text boxes until
        /// their text changes again.
        /// </summary>
        private void initCursorData() {
            this.yValue1Format = "#0.000";
            this.yValue2Format = "#0.000";
            this.labelRMS.Text = "0.000";
            this.labelPEAK.Text = "0.000";
            this.labelCF.Text = "0.000";
        }
        /// <summary>
        /// Reads the range from the upper area's X axis, which the zoom and pan handlers keep equal
        /// to the lower one. Labels go only on the lower area's axis, because the designer turns
        /// off the upper area's X labels. Each label covers half an interval on either side of its
        /// tick: for a range of 0 to 4 days, the ticks fall at 0, 1, 2, 3 and 4, each label
        /// spanning 1 day centred on its tick.
        /// </summary>
        private void drawAxisX() {
            if (chart1.Series.Count == 0) return;
            Axis ax = chart1.ChartAreas[0].AxisX;
            Axis ax2 = chart1.ChartAreas[1].AxisX;
            double max = ax.Maximum;
            double min = ax.Minimum;
            ax.MajorGrid.Interval = (max - min) / axisXInterval;
            ax2.MajorGrid.Interval = (max - min) / axisXInterval;
            ax2.CustomLabels.Clear();
            for (int i = 0; i <= axisXInterval; ++i) {
                double pos = min + (max - min) * i / axisXInterval;
                double width = (min + (max - min) * (i + 1) / axisXInterval - pos) / 2;
                DateTime dt = DateTime.FromOADate(pos);
                ax2.CustomLabels.Add(pos - width, pos + width, dt.ToShortDateString() + "\n" + dt.ToShortTimeString());
            }
        }
        /// <summary>
        /// Grid lines and tick marks on both Y axes of each area are set to a quarter of that
        /// area's Y range.
        /// </summary>
        private void drawAxisY() {
            if (chart1.Series.Count == 0) return;
            for (int j = 0; j < 2; ++j) {
                Axis ay = chart1.ChartAreas[j].AxisY;
                Axis ay2 = chart1.ChartAreas[j].AxisY2;
                double max = ay.Maximum;
                double min = ay.Minimum;
                double interval = (max - min) / axisYInterval;
                ay.MajorGrid.Interval = interval;
                ay.MajorTickMark.Interval = interval;
                ay2.MajorGrid.Interval = interval;
                ay2.MajorTickMark.Interval = interval;
            }
        }
        #endregion

        #region カーソル
        /// <summary>
        /// Puts the cursor in the middle of the visible X range of each area. The value labels stay
        /// as they are until the mouse moves the cursor.
        /// </summary>
        private void showCursor() {
            for (int i = 0; i < 2; ++i) {
                ChartArea ca = chart1.ChartAreas[i];
                ca.CursorX.Position = (ca.AxisX.Maximum + ca.AxisX.Minimum) / 2;
                ca.CursorX.LineWidth = 2;
                ca.CursorX.LineColor = GraphUtil.CursorGreen;
            }
        }
        /// <summary>
        /// NaN and width 0 hide the line. When offButton is true, clearing a checked box raises
        /// CheckedChanged, which comes back here with false.
        /// </summary>
        private void hideCursor(bool offButton) {
            for (int i = 0; i < 2; ++i) {
                ChartArea ca = chart1.ChartAreas[i];
                ca.CursorX.Position = double.NaN;
                ca.CursorX.LineWidth = 0;
            }
            this.initCursorData();
            if (offButton) cursorBtn.Checked = false;
        }
        #endregion

        #region Y軸制御
        /// <summary>
        /// Empty text and a lone "." are passed over so that a number can be typed one character at
        /// a time. A value of zero or below leaves the maximum unchanged, but the grid is still
        /// redrawn. For example, "5" sets both Y axes of the chosen area to 5, and drawAxisY gives
        /// a grid step of 1.25.
        /// </summary>
        private void changeYRate(TextBox text) {
            if (chart1.Series.Count == 0 || text.TextLength == 0 || text.Text == ".") return;
            double value = 0;
            if (!double.TryParse(text.Text, out value)) {
                // Text that does not parse is replaced by the computed maximum. This raises
                // TextChanged again, which re-enters this method with a value that parses.
                text.Text = (text == maxY1text) ? maxY1.ToString() : maxY2.ToString();
                return;
            }
            if (value > 0) {
                int id = (text == maxY1text) ? 0 : 1;
                Axis ay = chart1.ChartAreas[id].AxisY;
                Axis ay2 = chart1.ChartAreas[id].AxisY2;
                ay.Maximum = value;
                ay2.Maximum = value;
                GraphUtil.SetIntervalY(ay, ay2);
            }
            this.drawAxisY();
        }
        /// <summary>
        /// Keys that GraphUtil.IsNumericOrBS rejects are swallowed. Accepted keys go to
        /// GraphUtil.ModifyMaxYText before the text box takes them.
        /// </summary>
        private void YTextKeyPress(KeyPressEventArgs e, TextBox textBox) {
            if (!GraphUtil.IsNumericOrBS(e.KeyChar)) {
                e.Handled = true;
                return;
            }
            GraphUtil.ModifyMaxYText(e.KeyChar, textBox);
        }
        /// <summary>
        /// Text that is present, parses and is nonzero is kept. Otherwise the maximum is rebuilt
        /// from the stored maxY and the matching scroll bar's current zoom step.
        /// </summary>
        private void YTextLeave(TextBox textBox, double maxY) {
            double current;
            if (!string.IsNullOrEmpty(textBox.Text) && double.TryParse(textBox.Text, out current) && current != 0) return;
            VScrollBar scrollBar = (textBox == maxY2text) ? this.vScrollBar2 : this.vScrollBar1;
            double newVal = maxY * GraphUtil.YZoomRate[scrollBar.Value];
            textBox.Text = newVal.ToString(GraphUtil.MakeFormat2(newVal));
            this.changeYRate(textBox);
        }

        #endregion

        #region カーソル移動
        /// <summary>
        /// Finds the first point whose pixel X lies within 2 pixels of the cursor. For example, a
        /// cursor at 300 matches a point at 301.5, because 1.5 is less than 2. The coefficient is
        /// rebuilt here from the master database unit setting and the record's own setting. Null
        /// measurements show as 0, and if no point matches, every readout is cleared.
        /// </summary>
        private void showCursorData(int cursorPos) {
            int N = this.OAGraphData.OaDataList.Count;
            for (int i = 0; i < N; ++i) {
                double pos = this.chart1.ChartAreas[0].AxisX.ValueToPixelPosition(chart1.Series[0].Points[i].XValue);
                if (Math.Abs(pos - cursorPos) < 2) {
                    Database.OAData data = OAGraphData.OaDataList[i];
                    this.labelDataTime.Text = data.DateTime.ToString();
                    int setting = data.UnitSetting ?? 0;
                    double coef = GraphUtil.OACalcCoef(
                        (DBUnit.UnitType)DBUnit.GetUnitSetting(Database.MasterDBPath),
                        setting,
                        (Database.OAPickupMode)this.OAGraphData.Mode
                    );
                    double val1 = (data.MeasData[this.OAGraphData.Mode, 0] ?? 0) * coef;
                    double val2 = (data.MeasData[this.OAGraphData.Mode, 1] ?? 0) * coef;
                    double val3 = (data.MeasData[this.OAGraphData.Mode, 2] ?? 0);
                    this.labelRMS.Text = val1.ToString(this.yValue1Format);
                    this.labelPEAK.Text = val2.ToString(this.yValue1Format);
                    this.labelCF.Text = val3.ToString(this.yValue2Format);
                    return;
                }
            }
            this.labelDataTime.Text = "";
            this.labelRMS.Text = "";
            this.labelPEAK.Text = "";
            this.labelCF.Text = "";
        }
        #endregion
    }
}
