/*
 * Drives the application's graph windows against a small SQLite database filled in the
 * constructor, with spectrum and wave files written beside it as big-endian doubles. Most tests
 * open MainForm, select a point, check a list item and open its graph through OpenGraph. WhenShown
 * polls Application.OpenForms with a timer, so a handler can inspect or drive each new window,
 * even a modal one, before it is closed. Private controls and handlers are reached by name through
 * MainWindowTests.Get and Click. The last two tests call the chart and signal routines directly.
 * xUnit creates a new instance for each test, so every test gets a fresh TestEnv, which Dispose
 * releases.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace PelriRel.Tests
{
    /// <summary>The graphs of a point, opened from the main window.</summary>
    public class GraphTests : IDisposable
    {
        /// <summary>
        /// Each test instance owns its environment; the constructor fills it and Dispose releases
        /// it.
        /// </summary>
        private readonly TestEnv env = new TestEnv();

        /// <summary>
        /// P1 > M1 > points Pt1 (ID 1) and Pt2 (ID 2). Pt1 has two A records of OA, FFT and WV, the
        /// FFT and WV ones around a V record. Spectra: Frequency 1000, Line 1024
        /// (800 lines), Sampling 2560; waves: Sampling = N samples, Time 1 s.
        /// </summary>
        public GraphTests()
        {
            // The data files go into the environment's folder, and the records name them by this
            // full path.
            string f = env.Folder + "/";
            // f1 holds 1.0 at bin 80 and f3 holds 2.0 at bin 160. At 1000 Hz over 800 lines each
            // bin is 1.25 Hz, so their peaks fall at 100 Hz and 200 Hz.
            WriteBigEndian(f + "f1.cfd", Spectrum(80, 1.0));
            WriteBigEndian(f + "f3.cfd", Spectrum(160, 2.0));
            // w1 has 1024 samples of a 0.5 sine with 50 cycles, and w3 has 2048 samples of a 1.0
            // sine with 100 cycles. Over Time 1 s these are 50 Hz and 100 Hz tones.
            WriteBigEndian(f + "w1.cwd", Sine(1024, 0.5, 50));
            WriteBigEndian(f + "w3.cwd", Sine(2048, 1.0, 100));
            // For Pt1 this gives 2 OA records (IDs 1, 2), 2 A and 1 V of FFT, and 2 A and 1 V of
            // WV, which are the counts the list items are checked against. The V records reuse f1
            // and w1.
            env.Sql("INSERT INTO MasterPlant VALUES (1, 'P1', 1);"
                + "INSERT INTO MasterMachine (MachineID, MachineName, MachineNo, PlantID) VALUES (1, 'M1', 'No1', 1);"
                + "INSERT INTO MasterPoint (PointID, PointName, MachineID, Direction) VALUES (1, 'Pt1', 1, 'H'), (2, 'Pt2', 1, 'V');"
                + "INSERT INTO MeasuredDataOA (OADataID, DateTime, PointID, UnitSetting, Remark, A_Rms, A_Peak, A_CF) VALUES"
                + " (1, '2024-01-01 10:00:00', 1, 0, '', 1.0, 1.5, 1.5), (2, '2024-01-02 10:00:00', 1, 0, '', 2.0, 3.2, 1.6),"
                + " (3, '2024-01-01 10:00:00', 2, 0, '', 0.5, 0.7, 1.4);"
                + "INSERT INTO MeasuredDataFFT (FFTDataID, DateTime, PointID, UnitSetting, Mode, Sampling, Frequency, Line, Remark, Folder_File) VALUES"
                + " (1, '2024-01-01 10:00:00', 1, 0, 'A', 2560, 1000, 1024, '', '" + f + "f1.cfd'),"
                + " (2, '2024-01-02 10:00:00', 1, 0, 'V', 2560, 1000, 1024, '', '" + f + "f1.cfd'),"
                + " (3, '2024-01-03 10:00:00', 1, 0, 'A', 2560, 1000, 1024, '', '" + f + "f3.cfd');"
                + "INSERT INTO MeasuredDataWV (WVDataID, DateTime, PointID, UnitSetting, Mode, Sampling, Time, Remark, Folder_File) VALUES"
                + " (1, '2024-01-01 10:00:00', 1, 0, 'A', 1024, 1.0, '', '" + f + "w1.cwd'),"
                + " (2, '2024-01-02 10:00:00', 1, 0, 'V', 1024, 1.0, '', '" + f + "w1.cwd'),"
                + " (3, '2024-01-03 10:00:00', 1, 0, 'A', 2048, 1.0, '', '" + f + "w3.cwd');");
        }

        public void Dispose()
        {
            env.Dispose();
        }

        /// <summary>A .cfd/.cwd file: IEEE doubles, most significant byte first.</summary>
        private static void WriteBigEndian(string path, double[] values)
        {
            // Reversing the 8 bytes BitConverter gives puts the most significant byte first on a
            // little-endian machine.
            File.WriteAllBytes(path, values.SelectMany(v => Enumerable.Reverse(BitConverter.GetBytes(v))).ToArray());
        }

        private static double[] Spectrum(int bin, double value)
        {
            return Enumerable.Range(0, 1024).Select(k => k == bin ? value : 0.0).ToArray();
        }

        private static double[] Sine(int n, double amplitude, int cycles)
        {
            // Sample i is amplitude * sin(2π * cycles * i / n), so the n samples hold exactly that
            // many whole periods.
            return Enumerable.Range(0, n).Select(i => amplitude * Math.Sin(2 * Math.PI * cycles * i / n)).ToArray();
        }

        private static T Get<T>(object owner, string field)
        {
            return MainWindowTests.Get<T>(owner, field);
        }

        private static IEnumerable<double> Ys(Series series)
        {
            // The first Y value of each point, in series order.
            return Enumerable.Range(0, series.Points.Count).Select(i => series.Points[i].YValues[0]);
        }

        /// <summary>The main window on the test DB with point pointID selected; list is its list.</summary>
        private static MainForm OpenPoint(int pointID, out TreeNode node, out ListView list)
        {
            // The LastDB setting is pointed at the test database before the window is created.
            IniFile.SetValue("Setting", "LastDB", Database.MasterDBPath);
            MainForm main = new MainForm();
            main.Show();
            // DoEvents lets the shown window handle its pending messages before its controls are
            // read.
            Application.DoEvents();
            TreeView tree = Get<TreeView>(main, "treeView");
            // Three steps through the first node lead to the machine's node, whose children are
            // indexed by pointID - 1; 1 gives Pt1 and 2 gives Pt2.
            node = tree.Nodes[0].Nodes[0].Nodes[0].Nodes[pointID - 1];
            tree.SelectedNode = node;
            list = Get<ListView>(main, "listView");
            return main;
        }

        /// <summary>The list item of that text, checking its image and record count.</summary>
        private static ListViewItem Item(ListView list, string text, int image, int count)
        {
            // Single throws if no item, or more than one, has the text; SubItems[1] holds the
            // record count as text.
            ListViewItem item = list.Items.Cast<ListViewItem>().Single(i => i.Text == text);
            Assert.Equal(image, item.ImageIndex);
            Assert.Equal(count.ToString(), item.SubItems[1].Text);
            return item;
        }

        /// <summary>
        /// Runs action; each window of type T that shows meanwhile is handed once to handle, which
        /// closes it. What handle throws is thrown afterwards.
        /// </summary>
        private static void WhenShown<T>(Action<T> handle, Action action) where T : Form
        {
            // seen keeps each handled form, so a form that stays open is not handed over twice;
            // error keeps only the first exception.
            List<T> seen = new List<T>();
            Exception error = null;
            // A WinForms timer ticks on the UI thread, so ticks run only while action pumps
            // messages, for example inside a ShowDialog.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Each tick takes at most one visible form that has not been handled yet.
                    T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !seen.Contains(f));
                    if (form == null) return;
                    seen.Add(form);
                    try { handle(form); }
                    catch (Exception ex) { error = error ?? ex; }
                    // The form is closed after handle, unless handle already disposed it.
                    if (!form.IsDisposed) form.Close();
                };
                timer.Start();
                action();
            }
            // An assertion that fails inside a tick would only reach the message loop; rethrowing
            // it here after the timer is disposed fails the test.
            if (error != null) throw error;
        }

        /// <summary>Opens the list item's graph through MainForm.OpenGraph; inspect runs on it before it closes.</summary>
        private static void OpenGraph<T>(MainForm main, TreeNode node, ListViewItem item, Action<T> inspect) where T : Form
        {
            // The item's ImageIndex and its Tag, unboxed to int, become OpenGraph's arguments.
            WhenShown(inspect, () => main.OpenGraph(node, item.ImageIndex, (int)item.Tag));
        }

        /// <summary>Moves the graph's selected record to Pt2 through its context menu and SelectMoveForm.</summary>
        private static void MoveToPt2(Form graph)
        {
            // This inner WhenShown waits for the SelectMoveForm opened by the graph's move
            // handler, while the outer one still holds the graph.
            WhenShown<SelectMoveForm>(move =>
            {
                TreeView tree = Get<TreeView>(move, "treeView1");
                // The second child of the machine's node is Pt2.
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0].Nodes[1];
                Get<Button>(move, "okBtn").PerformClick();
            }, () => MainWindowTests.Click(graph, "miDataMove_Click"));
        }

        [Fact]
        public void OATrendOpensFromThePointList()
        {
            using (MainForm main = OpenPoint(1, out TreeNode node, out ListView list))
            {
                // "OA A" has image 4 and Pt1's two OA records.
                OpenGraph<GraphOA>(main, node, Item(list, "OA A", 4, 2), graph =>
                {
                    Chart chart = Get<Chart>(graph, "chart1");
                    // Series 0 holds the two records' A_Rms values and series 1 their A_Peak
                    // values, in record order.
                    Assert.Equal(new[] { 1.0, 2.0 }, Ys(chart.Series[0]));
                    Assert.Equal(new[] { 1.5, 3.2 }, Ys(chart.Series[1]));
                    // The cursor put on the second record reads its values.
                    Get<CheckBox>(graph, "cursorBtn").Checked = true;
                    // The pixel is taken from the axis, so the simulated click lands on the second
                    // record whatever size the chart is drawn at.
                    int x = (int)Math.Round(chart.ChartAreas[0].AxisX.ValueToPixelPosition(chart.Series[0].Points[1].XValue));
                    // The private mouse-down handler is invoked by reflection as a left click at
                    // that pixel.
                    typeof(GraphOA).GetMethod("chart1_MouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(graph, new object[] { chart, new MouseEventArgs(MouseButtons.Left, 1, x, 50, 0) });
                    // 3.2 is the A_Peak of OA record 2.
                    Assert.Equal(3.2, double.Parse(Get<Label>(graph, "labelPEAK").Text));
                    Assert.Equal(Get<ListView>(graph, "listView1").Items[1].Text, Get<Label>(graph, "labelDataTime").Text);
                });
            }
        }

        [Fact]
        public void FFTSpectrumOpensFromThePointList()
        {
            using (MainForm main = OpenPoint(1, out TreeNode node, out ListView list))
            {
                OpenGraph<GraphFFT>(main, node, Item(list, "FFT A", 5, 2), graph =>
                {
                    // The last record is drawn: 2 G at bin 160 = 200 Hz, padded to 1024 points.
                    Series spectrum = Get<Chart>(graph, "chart1").Series[0];
                    Assert.Equal(1024, spectrum.Points.Count);
                    DataPoint max = spectrum.Points.FindMaxByValue();
                    Assert.Equal(200.0, max.XValue);
                    Assert.Equal(2.0, max.YValues[0]);
                });
            }
        }

        [Fact]
        public void WaveformOpensFromThePointList()
        {
            using (MainForm main = OpenPoint(1, out TreeNode node, out ListView list))
            {
                OpenGraph<GraphWV>(main, node, Item(list, "WV A", 6, 2), graph =>
                {
                    // The last record: 2048 samples at x = i * Sampling / N, and one more at x = Sampling.
                    Series wave = Get<Chart>(graph, "chart1").Series[0];
                    Assert.Equal(2049, wave.Points.Count);
                    Assert.Equal(2048.0, wave.Points[2048].XValue);
                    // The wave is regenerated and compared at sample 5 to 9 decimal places.
                    Assert.Equal(Sine(2048, 1.0, 100)[5], wave.Points[5].YValues[0], 9);
                    // The cursors at 1/3 and 2/3 of the view: their time difference in seconds.
                    Get<CheckBox>(graph, "cursorBtn").Checked = true;
                    Func<string, double> time = name => double.Parse(Get<Label>(graph, name).Text);
                    // The third label must equal the difference of the first two to 3 decimal
                    // places.
                    Assert.Equal(time("time2Label") - time("time1Label"), time("time3Label"), 3);
                });
            }
        }

        [Fact]
        public void VelocityWaveformIsTheIntegralOfTheAcceleration()
        {
            using (MainForm main = OpenPoint(1, out TreeNode node, out ListView list))
            {
                // "WV V" is record 2, which reads w1: 1024 samples of a 0.5 G, 50 Hz sine.
                OpenGraph<GraphWV>(main, node, Item(list, "WV V", 6, 1), graph =>
                {
                    // 0.5 G sin(wt) at 50 Hz gives -0.5 * 9810 / w cos(wt) mm/s.
                    Series wave = Get<Chart>(graph, "chart1").Series[0];
                    double w = 2 * Math.PI * 50;
                    foreach (int i in new[] { 100, 203, 517 })
                    {
                        // Point i lies at time i / 1024 s, and the amplitude 0.5 * 9810 / (2π *
                        // 50) is about 15.61 mm/s; the tolerance is 1e-6.
                        Assert.Equal(-0.5 * 9810 / w * Math.Cos(w * i / 1024), wave.Points[i].YValues[0], 1e-6);
                    }
                });
            }
        }

        [Fact]
        public void SpectrumDeletedInTheGraphLeavesThePointList()
        {
            using (MainForm main = OpenPoint(1, out TreeNode node, out ListView list))
            {
                OpenGraph<GraphFFT>(main, node, Item(list, "FFT A", 5, 2), graph =>
                {
                    // The delete handler removes the drawn record, FFT 3.
                    MainWindowTests.Click(graph, "miDelete_Click");
                    // The V record between the two A records stays in the graph's list.
                    Assert.Equal(new[] { 1, 2 }, Get<List<Database.FFTData>>(graph, "fftDatas").Select(d => d.FFTDataID));
                    // The other A record is drawn, with its two cursor series.
                    Chart chart = Get<Chart>(graph, "chart1");
                    // 100 Hz is f1's peak (bin 80 * 1.25 Hz), so record 1 is now drawn.
                    Assert.Equal(100.0, chart.Series[0].Points.FindMaxByValue().XValue);
                    Assert.Equal(3, chart.Series.Count);
                });
                // Once the graph has closed, the point list shows one FFT A record and the table
                // keeps IDs 1 and 2.
                Item(list, "FFT A", 5, 1);
                Assert.Equal("1,2", env.Sql("SELECT group_concat(FFTDataID) FROM MeasuredDataFFT"));
            }
        }

        [Fact]
        public void WaveformMovedInTheGraphGoesToTheOtherPoint()
        {
            using (MainForm main = OpenPoint(1, out TreeNode node, out ListView list))
            {
                OpenGraph<GraphWV>(main, node, Item(list, "WV A", 6, 2), graph =>
                {
                    // The drawn record, WV 3, is the one moved.
                    MoveToPt2(graph);
                    Assert.Equal(new[] { 1, 2 }, Get<List<Database.WVData>>(graph, "wvDatas").Select(d => d.WVDataID));
                });
                Item(list, "WV A", 6, 1);
                // Record 3 now belongs to point 2.
                Assert.Equal("2", env.Sql("SELECT PointID FROM MeasuredDataWV WHERE WVDataID = 3"));
            }
        }

        [Fact]
        public void TwoRecordsMovedInTurnToOnePointBothGoThere()
        {
            using (MainForm main = OpenPoint(1, out TreeNode node, out ListView list))
            {
                // The first list row is selected before each of the two moves, for each kind of
                // graph in turn.
                Action<Form> moveTwice = graph =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        Get<ListView>(graph, "listView1").Items[0].Selected = true;
                        MoveToPt2(graph);
                    }
                };
                OpenGraph<GraphOA>(main, node, Item(list, "OA A", 4, 2), moveTwice);
                OpenGraph<GraphFFT>(main, node, Item(list, "FFT A", 5, 2), moveTwice);
                OpenGraph<GraphWV>(main, node, Item(list, "WV A", 6, 2), moveTwice);
            }
            // This query collects the point IDs of OA records 1 and 2 and every A record of FFT
            // and WV; six 2s mean all six records moved.
            Assert.Equal("2,2,2,2,2,2", env.Sql("SELECT group_concat(PointID) FROM (SELECT PointID FROM MeasuredDataOA WHERE OADataID IN (1, 2)"
                + " UNION ALL SELECT PointID FROM MeasuredDataFFT WHERE Mode = 'A' UNION ALL SELECT PointID FROM MeasuredDataWV WHERE Mode = 'A')"));
        }

        [Fact]
        public void SpectrumYMaximumLeftAsALonePointIsRefilled()
        {
            using (MainForm main = OpenPoint(1, out TreeNode node, out ListView list))
            {
                OpenGraph<GraphFFT>(main, node, Item(list, "FFT A", 5, 2), graph =>
                {
                    // With no row selected the box is not rewritten as it is edited, so Delete can
                    // leave "." in it.
                    Get<ListView>(graph, "listView1").SelectedItems.Clear();
                    TextBox maxY = Get<TextBox>(graph, "maxY1text");
                    // A lone "." parses as no number.
                    maxY.Text = ".";
                    // The Leave handler is called directly, as if focus had left the box.
                    MainWindowTests.Click(graph, "maxY1text_Leave");
                    // Refilled from the automatic maximum, which is 0 with nothing drawn.
                    Assert.Equal(0.0, double.Parse(maxY.Text));
                });
            }
        }

        [Fact]
        public void SeveralTrendsPickerListsTheCheckedPoints()
        {
            using (SelectPointsForm picker = new SelectPointsForm())
            {
                picker.Show();
                // Three steps through the first node lead to the machine's node in the picker's
                // tree.
                TreeNode machine = Get<TreeView>(picker, "pointTree").Nodes[0].Nodes[0].Nodes[0];
                machine.Nodes[0].Checked = machine.Nodes[1].Checked = true;
                Assert.Empty(MainWindowTests.Click(picker, "okBtn_Click"));
                List<SelectMoveForm.DetailData> picked = picker.SelectDataList;
                // Each checked point gives one entry in mode A, Pt1 first.
                Assert.Equal(new[] { "M1 Pt1 A", "M1 Pt2 A" }, picked.Select(d => d.MacheneName + " " + d.PointName + " " + d.ModeName));
                // Pt1 has two OA records and Pt2 one.
                Assert.Equal(new[] { 2, 1 }, picked.Select(d => d.OaDataList.Count));
                using (MultipleGraphOAForm graphs = new MultipleGraphOAForm(picked))
                {
                    graphs.Show();
                    // One GraphOAControl is placed for each picked entry.
                    Assert.Equal(2, Get<TableLayoutPanel>(graphs, "tablePanel").Controls.OfType<GraphOAControl>().Count());
                }
            }
        }

        [Fact]
        public void VelocitySpectrumPeakAndPixelRoundTripThroughTheChart()
        {
            // A V spectrum as GraphFFT.seriesSet builds it: 1 G at bin 80 of 800 lines up to 1000 Hz.
            Series series = new Series("V", 1);
            // Point i sits at i * 1.25 Hz, so bin 80 is 100 Hz.
            series.Points.AddXY(0, 0);
            for (int i = 1; i < 800; i++)
            {
                series.Points.AddXY(i * 1000.0 / 800, i == 80 ? 1.0 : 0.0);
            }
            // Since 800 * 1.28 is 1024, this adds zeros at j = 800 to 1023.
            for (int j = 800; j < 800 * 1.28; j++)
            {
                series.Points.AddXY(j * 1000.0 / 800, 0);
            }
            SignalData sd = new SignalData { DomainType = SignalData.SignalDomainTypes.Acceleration, SampleRate = 2560, SignalType = SignalData.SignalTypes.FFT, Data = series.Points };
            BinPositions bins = new BinPositions();
            // With 1.25 Hz bins, 0 to 5.0 Hz ends at bin 5.0 / 1.25 = 4.
            SignalInfo.CalculateBinRange(sd, 0, 5.0, bins);
            Assert.Equal(4, bins.EndPos);
            // Integration divides the peak by 2π * 100 and scales it by 9810, giving about 15.61
            // at 100 Hz.
            Assert.True(SignalFunctions.Velocity(sd, 9810.0, 1.0));
            DataPoint max = series.Points.FindMaxByValue();
            Assert.Equal(100.0, max.XValue);
            Assert.Equal(9810 / (2 * Math.PI * 100), max.YValues[0], 3);

            using (Chart chart = new Chart { Size = new Size(600, 300) })
            {
                // The area spans 5% to 95% of the 600-pixel chart, 30 to 570 px. The inner plot
                // spans 10% to 90% of that 540 px width, so its left edge is 30 + 54 = 84 px and
                // its right edge 516 px.
                ChartArea area = new ChartArea();
                area.Position.X = 5;
                area.Position.Width = 90;
                area.InnerPlotPosition.X = 10;
                area.InnerPlotPosition.Width = 80;
                chart.ChartAreas.Add(area);
                chart.Series.Add(series);
                area.AxisX.Minimum = 0;
                area.AxisX.Maximum = 1000;
                double left = 0, right = 0;
                // The plot's pixel edges must map back to the axis minimum and maximum.
                GraphUtil.GetPlotRange(chart, ref left, ref right);
                Assert.Equal(30 + 54, left, 6);
                Assert.Equal(0.0, area.AxisX.PixelPositionToValue(left), 6);
                Assert.Equal(1000.0, area.AxisX.PixelPositionToValue(right), 6);
                // Value to pixel and back must return the peak's 100 Hz.
                Assert.Equal(100.0, area.AxisX.PixelPositionToValue(area.AxisX.ValueToPixelPosition(max.XValue)), 6);
            }
        }

        /// <summary>Rules of the graphs' signal routines that the test records reach no other way.</summary>
        [Fact]
        public void SignalRoutinesKeepTheirRules()
        {
            // A maximum below zero ends at zero.
            double yMax = 1;
            // Running on a background thread with a 5-second Join means a call that never returns
            // fails the test instead of hanging it.
            System.Threading.Thread max = new System.Threading.Thread(() => yMax = GraphUtil.CalcYMax(-3.2)) { IsBackground = true };
            max.Start();
            Assert.True(max.Join(5000));
            Assert.Equal(0.0, yMax);
            // A waveform as GraphWV builds it: n samples at n a second, and the last once more.
            Func<int, Func<int, double>, SignalData> wave = (n, y) =>
            {
                Series s = new Series("w", 1);
                // The loop makes n + 1 points, and Math.Min repeats sample n - 1 at the end; for n
                // = 3 the Y values are 0, 1, 2, 2.
                for (int i = 0; i <= n; i++) s.Points.AddXY(i, y(Math.Min(i, n - 1)));
                return new SignalData { SampleRate = n, DomainType = SignalData.SignalDomainTypes.Acceleration, Data = s.Points };
            };
            // 8 cycles over 64 samples, at a sample rate of 64, put the tone on bin 8.
            Func<int, double> tone = i => Math.Cos(2 * Math.PI * 8 * i / 64);
            // Integration writes every point, the last one too.
            SignalData sd = wave(64, tone);
            // Besides succeeding, integration switches the signal's domain to velocity.
            Assert.True(SignalFunctions.Velocity(sd, 1, 1));
            Assert.Equal(SignalData.SignalDomainTypes.Velocity, sd.DomainType);
            // A tone on the band's first bin passes whole.
            sd = wave(64, tone);
            Assert.True(SignalFunctions.BandFilter2(sd, 8, 16));
            // Only the first 64 samples are compared, within 1e-9.
            Assert.All(Enumerable.Range(0, 64), i => Assert.Equal(tone(i), sd.Data[i].YValues[0], 1e-9));
            // From a pair of doubles both routines keep one value, the first of the pair.
            Assert.Equal(new[] { 3.0 }, SignalFunctions.FlatComplexToRealTimeDomain(new[] { 3.0, 1.0 }));
            Assert.Equal(new[] { 3.0 }, SignalExtras.ComplexTimeDomainToRealTimeDomain(new[] { 3.0, 1.0 }));
            // A derivative is the first difference.
            sd = wave(3, i => i);
            SignalFunctionsHelper.Differentiate(sd.Data, 1, 1);
            // Point i becomes y[i] - y[i-1], and point 0 becomes 0: from 0, 1, 2, 2 this gives 0,
            // 1, 1, 0.
            Assert.Equal(new[] { 0.0, 1, 1, 0 }, Enumerable.Range(0, 4).Select(i => sd.Data[i].YValues[0]));
            // The flat-top window peaks at the sum of its coefficients, 1, over 0.22.
            Assert.Equal(1.0, SignalExtras.Window(SignalExtras.WindowEnum.FlatTop, 8, 16) * 0.22, 1e-6);
            // A ratio of 30 decimates in stage one alone; a constant stays constant.
            sd = wave(FIRDecimator.NeededSamples(30, 10), i => 1.0);
            // The constant input is sized by NeededSamples for a ratio of 30 and 10 outputs; every
            // value Process returns must stay 1 within 1e-9.
            Assert.All(new FIRDecimator(30).Process(sd.Data, 10), v => Assert.Equal(1.0, v, 1e-9));
        }
    }
}
