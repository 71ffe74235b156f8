// Stand-in for System.Windows.Forms.DataVisualization.Charting (the chart control), whose Mono
// assembly throws NotImplementedException as soon as a ChartArea or Series is added. It holds only
// the types and members that the graph windows and the signal code of PelriRel call, and draws
// plainly: each enabled series as a line in its chart area, the dotted major grid, the X cursor line,
// the custom axis labels and the titles. No 3D, no legend, no automatic axis labels.
// The values the code reads back (axis range, pixel <-> value conversion, maximum and minimum points,
// the live Y arrays, the cursor position) are computed, not canned.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Holds one member where the real enum has many, so only this name resolves here and its
    /// numeric value need not match the real one.
    /// </summary>
    public enum SeriesChartType
    {
        Line,
    }

    public enum ChartDashStyle
    {
        Dot,
    }

    public enum TextOrientation
    {
        Horizontal,
    }

    [Flags]
    public enum LabelAutoFitStyles
    {
        IncreaseFont = 1,
        DecreaseFont = 2,
        StaggeredLabels = 4,
        WordWrap = 8,
    }

    public enum AxisEnabled
    {
        True,
    }

    public enum GradientStyle
    {
        TopBottom,
    }

    public enum MarkerStyle
    {
        Circle,
    }

    public enum LegendStyle
    {
        Row,
    }

    public enum BorderSkinStyle
    {
        Raised,
    }

    public enum ChartValueType
    {
        Double,
    }

    public enum TickMarkStyle
    {
        None,
        InsideArea,
        AcrossAxis,
    }

    /// <summary>
    /// The chart control. It paints its areas, series, cursors and titles in OnPaint; every setter
    /// that changes what is shown invalidates it.
    /// </summary>
    public class Chart : Control, ISupportInitialize
    {
        /// <summary>
        /// Series without a colour of their own are drawn in these colours, which are not the real
        /// chart's default palette.
        /// </summary>
        private static readonly Color[] palette =
        {
            Color.RoyalBlue, Color.OrangeRed, Color.SeaGreen, Color.DarkOrange, Color.MediumPurple,
            Color.SaddleBrown, Color.DeepPink, Color.Teal, Color.Olive, Color.Navy,
        };

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            ChartAreas = new ChartElementCollection<ChartArea>(this);
            Series = new ChartElementCollection<Series>(this);
            Legends = new ChartElementCollection<Legend>(this);
            Titles = new ChartElementCollection<Title>(this);
            // PageColor and SkinStyle are stored but never drawn here, whereas the real control
            // paints a frame around itself when SkinStyle is Raised.
            BorderSkin = new BorderSkin();
        }

        public ChartElementCollection<ChartArea> ChartAreas { get; private set; }
        public ChartElementCollection<Series> Series { get; private set; }
        public ChartElementCollection<Legend> Legends { get; private set; }
        public ChartElementCollection<Title> Titles { get; private set; }
        public BorderSkin BorderSkin { get; private set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            Invalidate();
        }

        internal void Changed()
        {
            Invalidate();
        }

        /// <summary>
        /// The area a series is drawn in: the one named by Series.ChartArea, or the first area when
        /// that name is empty.
        /// </summary>
        internal ChartArea FindArea(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return ChartAreas.items.Count > 0 ? ChartAreas.items[0] : null;
            }
            foreach (ChartArea area in ChartAreas.items)
            {
                if (area.Name == name)
                {
                    return area;
                }
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            foreach (ChartArea area in ChartAreas.items)
            {
                DrawArea(g, area);
            }
            Rectangle rc = DisplayRectangle;
            foreach (Title title in Titles.items)
            {
                RectangleF rect;
                if (title.Position.Auto)
                {
                    rect = new RectangleF(rc.Left, rc.Top, rc.Width, Font.Height + 4);
                }
                else
                {
                    rect = title.Position.ToRectangle(rc);
                }
                int a = (int)title.Alignment;
                StringAlignment h = (a & 0x111) != 0 ? StringAlignment.Near
                    : (a & 0x444) != 0 ? StringAlignment.Far : StringAlignment.Center;
                StringAlignment v = (a & 0x007) != 0 ? StringAlignment.Near
                    : (a & 0x700) != 0 ? StringAlignment.Far : StringAlignment.Center;
                DrawText(g, title.Text, rect, h, v);
            }
        }

        private void DrawArea(Graphics g, ChartArea area)
        {
            double left, top, right, bottom;
            area.GetPlotBounds(out left, out top, out right, out bottom);
            RectangleF plot = RectangleF.FromLTRB((float)left, (float)top, (float)right, (float)bottom);
            if (!(plot.Width > 0 && plot.Height > 0))
            {
                return;
            }
            if (!area.BackColor.IsEmpty)
            {
                using (Brush brush = new SolidBrush(area.BackColor))
                {
                    g.FillRectangle(brush, plot);
                }
            }
            DrawGrid(g, area.AxisX, plot);
            DrawGrid(g, area.AxisY, plot);

            GraphicsState state = g.Save();
            g.SetClip(plot, CombineMode.Intersect);
            int index = 0;
            foreach (Series series in Series.items)
            {
                if (series.Enabled && FindArea(series.ChartArea) == area)
                {
                    DrawSeries(g, series, area, index);
                }
                index++;
            }
            Cursor cursor = area.CursorX;
            if (!double.IsNaN(cursor.Position) && cursor.LineWidth > 0)
            {
                float x = ToPixel(area.AxisX.ValueToPixelPosition(cursor.Position));
                if (!float.IsNaN(x))
                {
                    using (Pen pen = new Pen(cursor.LineColor, cursor.LineWidth))
                    {
                        g.DrawLine(pen, x, plot.Top, x, plot.Bottom);
                    }
                }
            }
            g.Restore(state);

            g.DrawRectangle(Pens.Black, plot.X, plot.Y, plot.Width, plot.Height);
            DrawCustomLabels(g, area.AxisX, plot);
            DrawCustomLabels(g, area.AxisX2, plot);
            DrawCustomLabels(g, area.AxisY, plot);
            DrawCustomLabels(g, area.AxisY2, plot);
        }

        /// <summary>
        /// Major grid lines from Minimum every MajorGrid.Interval (or Axis.Interval). A zero,
        /// negative or NaN interval, or more than 100 lines, draws no grid.
        /// </summary>
        private static void DrawGrid(Graphics g, Axis axis, RectangleF plot)
        {
            // Interval starts at 0 and Minimum and Maximum start at NaN, so no grid is drawn until
            // the code sets them. The real chart works out an automatic interval and range
            // instead.
            double interval = axis.MajorGrid.Interval;
            if (!(interval > 0) || double.IsInfinity(interval))
            {
                interval = axis.Interval;
            }
            if (!axis.MajorGrid.Enabled || !(interval > 0) || double.IsInfinity(interval))
            {
                return;
            }
            double count = (axis.Maximum - axis.Minimum) / interval;
            if (!(count >= 0 && count <= 100))
            {
                return;
            }
            using (Pen pen = new Pen(Color.Gray))
            {
                pen.DashStyle = DashStyle.Dot;
                int n = (int)(count + 1e-9);
                for (int i = 0; i <= n; i++)
                {
                    float p = ToPixel(axis.ValueToPixelPosition(axis.Minimum + i * interval));
                    if (axis.vertical)
                    {
                        g.DrawLine(pen, plot.Left, p, plot.Right, p);
                    }
                    else
                    {
                        g.DrawLine(pen, p, plot.Top, p, plot.Bottom);
                    }
                }
            }
        }

        /// <summary>
        /// One polyline per run of points; an empty point or a value off the axes breaks the line.
        /// </summary>
        private static void DrawSeries(Graphics g, Series series, ChartArea area, int index)
        {
            Color color = series.Color.IsEmpty ? palette[index % palette.Length] : series.Color;
            List<PointF> run = new List<PointF>();
            using (Pen pen = new Pen(color, Math.Max(1, series.BorderWidth)))
            {
                foreach (DataPoint point in series.Points.items)
                {
                    float x = ToPixel(area.AxisX.ValueToPixelPosition(point.XValue));
                    float y = ToPixel(area.AxisY.ValueToPixelPosition(point.YValues[0]));
                    if (point.isEmpty || float.IsNaN(x) || float.IsNaN(y))
                    {
                        DrawRun(g, pen, run);
                        continue;
                    }
                    run.Add(new PointF(x, y));
                }
                DrawRun(g, pen, run);
            }
        }

        private static void DrawRun(Graphics g, Pen pen, List<PointF> run)
        {
            if (run.Count > 1)
            {
                g.DrawLines(pen, run.ToArray());
            }
            run.Clear();
        }

        private void DrawCustomLabels(Graphics g, Axis axis, RectangleF plot)
        {
            if (!axis.LabelStyle.Enabled || axis.CustomLabels.items.Count == 0)
            {
                return;
            }
            double min = Math.Min(axis.Minimum, axis.Maximum);
            double max = Math.Max(axis.Minimum, axis.Maximum);
            double tolerance = (max - min) * 1e-9;
            foreach (CustomLabel label in axis.CustomLabels.items)
            {
                double center = (label.From + label.To) / 2;
                if (!(center >= min - tolerance && center <= max + tolerance))
                {
                    continue;
                }
                float p = ToPixel(axis.ValueToPixelPosition(center));
                if (axis.vertical)
                {
                    float x = axis.secondary ? plot.Right + 2 : plot.Left - 2;
                    DrawText(g, label.Text, new PointF(x, p),
                        axis.secondary ? StringAlignment.Near : StringAlignment.Far, StringAlignment.Center);
                }
                else
                {
                    float y = axis.secondary ? plot.Top - 2 : plot.Bottom + 2;
                    DrawText(g, label.Text, new PointF(p, y),
                        StringAlignment.Center, axis.secondary ? StringAlignment.Far : StringAlignment.Near);
                }
            }
        }

        /// <summary>
        /// Text aligned on a point: h and v say which side of the text touches it.
        /// </summary>
        private void DrawText(Graphics g, string text, PointF at, StringAlignment h, StringAlignment v)
        {
            const float w = 1000, hgt = 200;
            float x = h == StringAlignment.Near ? at.X : h == StringAlignment.Center ? at.X - w / 2 : at.X - w;
            float y = v == StringAlignment.Near ? at.Y : v == StringAlignment.Center ? at.Y - hgt / 2 : at.Y - hgt;
            DrawText(g, text, new RectangleF(x, y, w, hgt), h, v);
        }

        private void DrawText(Graphics g, string text, RectangleF rect, StringAlignment h, StringAlignment v)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                format.Alignment = h;
                format.LineAlignment = v;
                g.DrawString(text, Font, brush, rect, format);
            }
        }

        /// <summary>
        /// A pixel position as a float GDI+ can take; NaN and infinity stay NaN, far values are
        /// held within a million pixels.
        /// </summary>
        private static float ToPixel(double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                return float.NaN;
            }
            return (float)Math.Max(-1e6, Math.Min(1e6, value));
        }
    }

    /// <summary>An element that belongs to one chart once added to it.</summary>
    public class ChartElement
    {
        internal Chart chart;
    }

    /// <summary>
    /// The chart's areas, series, legends and titles. Series with the same name are accepted (the
    /// FFT window names series by date text).
    /// </summary>
    public class ChartElementCollection<T> where T : ChartElement
    {
        private readonly Chart chart;
        internal readonly List<T> items = new List<T>();

        internal ChartElementCollection(Chart chart)
        {
            this.chart = chart;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        public void Add(T item)
        {
            item.chart = chart;
            items.Add(item);
            chart.Changed();
        }

        public void Clear()
        {
            foreach (T item in items)
            {
                item.chart = null;
            }
            items.Clear();
            chart.Changed();
        }
    }

    public class BorderSkin
    {
        internal BorderSkin()
        {
        }

        public Color PageColor { get; set; }
        public BorderSkinStyle SkinStyle { get; set; }
    }

    /// <summary>
    /// A position in percent of the element that holds it.
    /// </summary>
    public class ElementPosition
    {
        internal ElementPosition()
        {
            Auto = true;
            Width = 100;
            Height = 100;
        }

        public bool Auto { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        public float Right
        {
            get { return X + Width; }
        }

        internal float Bottom
        {
            get { return Y + Height; }
        }

        internal RectangleF ToRectangle(Rectangle rc)
        {
            return RectangleF.FromLTRB(rc.Left + rc.Width * X / 100f, rc.Top + rc.Height * Y / 100f,
                rc.Left + rc.Width * Right / 100f, rc.Top + rc.Height * Bottom / 100f);
        }
    }

    public class ChartArea : ChartElement
    {

        public ChartArea()
        {
            AxisX = new Axis(this, false, false);
            AxisX2 = new Axis(this, false, true);
            AxisY = new Axis(this, true, false);
            AxisY2 = new Axis(this, true, true);
            CursorX = new Cursor(this);
            Position = new ElementPosition();
            InnerPlotPosition = new ElementPosition();
            Area3DStyle = new ChartArea3DStyle();
        }

        public string Name { get; set; }
        public Axis AxisX { get; private set; }
        public Axis AxisX2 { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisY2 { get; private set; }
        public Cursor CursorX { get; private set; }
        public Color BackColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public ElementPosition Position { get; private set; }
        public ElementPosition InnerPlotPosition { get; private set; }
        /// <summary>
        /// Stored but never drawn; the real chart area casts a shadow of this many pixels.
        /// </summary>
        public int ShadowOffset { get; set; }
        public ChartArea3DStyle Area3DStyle { get; private set; }

        internal void Changed()
        {
            if (chart != null)
            {
                chart.Changed();
            }
        }

        /// <summary>
        /// The plot rectangle in control pixels: DisplayRectangle x Position% x InnerPlotPosition%,
        /// worked out as GraphUtil.GetPlotRange does. Without a chart it is empty.
        /// </summary>
        internal void GetPlotBounds(out double left, out double top, out double right, out double bottom)
        {
            Rectangle rc = chart != null ? chart.DisplayRectangle : Rectangle.Empty;
            ElementPosition pos1 = Position;
            ElementPosition pos2 = InnerPlotPosition;
            double areaLeft = rc.Left + rc.Width * pos1.X / 100.0;
            double areaRight = rc.Left + rc.Width * pos1.Right / 100.0;
            double areaTop = rc.Top + rc.Height * pos1.Y / 100.0;
            double areaBottom = rc.Top + rc.Height * pos1.Bottom / 100.0;
            left = areaLeft + (areaRight - areaLeft) * pos2.X / 100.0;
            right = areaLeft + (areaRight - areaLeft) * pos2.Right / 100.0;
            top = areaTop + (areaBottom - areaTop) * pos2.Y / 100.0;
            bottom = areaTop + (areaBottom - areaTop) * pos2.Bottom / 100.0;
        }
    }

    public class ChartArea3DStyle
    {
        internal ChartArea3DStyle()
        {
        }

        public bool Enable3D { get; set; }
        public bool IsClustered { get; set; }
        public int PointDepth { get; set; }
        public int PointGapDepth { get; set; }
        public int WallWidth { get; set; }
    }

    public class Axis
    {
        private readonly ChartArea area;
        internal readonly bool vertical;
        internal readonly bool secondary;
        private double maximum = double.NaN;
        private double minimum = double.NaN;
        private double interval;

        internal Axis(ChartArea area, bool vertical, bool secondary)
        {
            this.area = area;
            this.vertical = vertical;
            this.secondary = secondary;
            LabelStyle = new LabelStyle();
            MajorGrid = new Grid(this);
            MinorGrid = new Grid(this);
            MajorTickMark = new TickMark();
            MinorTickMark = new TickMark();
            ScrollBar = new AxisScrollBar();
            CustomLabels = new CustomLabelsCollection(this);
        }

        /// <summary>NaN until set; then exactly the value set.</summary>
        public double Maximum
        {
            // Never filled in from the data, unlike the real axis, which computes an automatic
            // range from the points. While either end is NaN, ValueToPixelPosition returns NaN, so
            // no grid, series point or cursor is drawn on that axis.
            get { return maximum; }
            set { maximum = value; Changed(); }
        }

        public double Minimum
        {
            get { return minimum; }
            set { minimum = value; Changed(); }
        }

        public double Interval
        {
            get { return interval; }
            set { interval = value; Changed(); }
        }

        /// <summary>
        /// Stored but never read. Labels always sit at the plot edge and no axis line is drawn at
        /// this value, unlike the real chart, which places the axis where it crosses.
        /// </summary>
        public double Crossing { get; set; }
        public AxisEnabled Enabled { get; set; }
        public bool IsLabelAutoFit { get; set; }
        /// <summary>
        /// The auto-fit settings are ignored. Label text is always drawn in the control's own Font,
        /// whereas the real chart grows or shrinks the font to fit.
        /// </summary>
        public LabelAutoFitStyles LabelAutoFitStyle { get; set; }
        public int LabelAutoFitMaxFontSize { get; set; }
        public int LabelAutoFitMinFontSize { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public LabelStyle LabelStyle { get; private set; }
        public Grid MajorGrid { get; private set; }
        public Grid MinorGrid { get; private set; }
        public TickMark MajorTickMark { get; private set; }
        public TickMark MinorTickMark { get; private set; }
        public AxisScrollBar ScrollBar { get; private set; }
        public CustomLabelsCollection CustomLabels { get; private set; }

        internal void Changed()
        {
            area.Changed();
        }

        /// <summary>
        /// Pixel of the control for a value, linear over the plot rectangle, not clamped. On a
        /// vertical axis Minimum is at the bottom. NaN gives NaN. When Minimum equals Maximum the
        /// axis spans that value +-0.5, so the value sits in the middle.
        /// </summary>
        public double ValueToPixelPosition(double axisValue)
        {
            double lo, hi, p0, p1;
            GetScale(out lo, out hi, out p0, out p1);
            return p0 + (axisValue - lo) / (hi - lo) * (p1 - p0);
        }

        /// <summary>
        /// The inverse of ValueToPixelPosition. A plot of no size gives Minimum.
        /// </summary>
        public double PixelPositionToValue(double position)
        {
            double lo, hi, p0, p1;
            GetScale(out lo, out hi, out p0, out p1);
            if (p1 == p0)
            {
                return lo;
            }
            return lo + (position - p0) / (p1 - p0) * (hi - lo);
        }

        /// <summary>
        /// Value range lo..hi and the pixels p0 (at lo) and p1 (at hi).
        /// </summary>
        private void GetScale(out double lo, out double hi, out double p0, out double p1)
        {
            lo = minimum;
            hi = maximum;
            if (lo == hi)
            {
                lo -= 0.5;
                hi += 0.5;
            }
            double left, top, right, bottom;
            area.GetPlotBounds(out left, out top, out right, out bottom);
            p0 = vertical ? bottom : left;
            p1 = vertical ? top : right;
        }
    }

    public class LabelStyle
    {
        internal LabelStyle()
        {
            Enabled = true;
        }

        public string Format { get; set; }
        public bool Enabled { get; set; }
    }

    public class Grid
    {
        private readonly Axis axis;
        private double interval = double.NaN;
        private bool enabled = true;

        internal Grid(Axis axis)
        {
            this.axis = axis;
        }

        public ChartDashStyle LineDashStyle { get; set; }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; axis.Changed(); }
        }

        /// <summary>NaN, zero or negative: the axis Interval is used.</summary>
        public double Interval
        {
            get { return interval; }
            set { interval = value; axis.Changed(); }
        }
    }

    public class TickMark
    {
        internal TickMark()
        {
            Enabled = true;
        }

        /// <summary>
        /// Tick marks are never drawn in this stub, whatever is set here. The real axis draws major
        /// tick marks by default.
        /// </summary>
        public TickMarkStyle TickMarkStyle { get; set; }
        public bool Enabled { get; set; }
        public double IntervalOffset { get; set; }
        public double Interval { get; set; }
    }

    public class AxisScrollBar
    {
        internal AxisScrollBar()
        {
        }

        public Color LineColor { get; set; }
    }

    public class CustomLabelsCollection
    {
        private readonly Axis axis;
        internal readonly List<CustomLabel> items = new List<CustomLabel>();

        internal CustomLabelsCollection(Axis axis)
        {
            this.axis = axis;
        }

        public void Add(double fromPosition, double toPosition, string text)
        {
            items.Add(new CustomLabel(fromPosition, toPosition, text));
            axis.Changed();
        }

        public void Clear()
        {
            items.Clear();
            axis.Changed();
        }
    }

    /// <summary>
    /// A label shown centred on the middle of From..To while that middle is within the axis range.
    /// </summary>
    internal class CustomLabel
    {
        internal readonly double From;
        internal readonly double To;
        internal readonly string Text;

        internal CustomLabel(double from, double to, string text)
        {
            From = from;
            To = to;
            Text = text;
        }
    }

    /// <summary>
    /// The vertical cursor line of a chart area, drawn at Position unless Position is NaN or
    /// LineWidth is 0. It moves only when the code sets it.
    /// </summary>
    public class Cursor
    {
        private readonly ChartArea area;
        private double position = double.NaN;
        private int lineWidth = 1;
        private Color lineColor = Color.Red;

        internal Cursor(ChartArea area)
        {
            this.area = area;
        }

        public double Position
        {
            get { return position; }
            set { position = value; area.Changed(); }
        }

        public int LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; area.Changed(); }
        }

        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; area.Changed(); }
        }

        public bool IsUserEnabled { get; set; }
        public double Interval { get; set; }

        /// <summary>
        /// Puts the cursor at the X axis value of the pixel, without rounding to Interval.
        /// </summary>
        public void SetCursorPixelPosition(PointF point, bool roundToBoundary)
        {
            Position = area.AxisX.PixelPositionToValue(point.X);
        }
    }

    public class Legend : ChartElement
    {
        public Legend()
        {
            Enabled = true;
            Position = new ElementPosition();
        }

        public string Name { get; set; }
        public Font Font { get; set; }
        public bool IsTextAutoFit { get; set; }
        public LegendStyle LegendStyle { get; set; }
        public ElementPosition Position { get; private set; }
        public bool Enabled { get; set; }
    }

    public class Title : ChartElement
    {
        private string text = "";

        public Title()
        {
            Alignment = ContentAlignment.MiddleCenter;
            Position = new ElementPosition();
        }

        public string Name { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (chart != null)
                {
                    chart.Changed();
                }
            }
        }

        public ContentAlignment Alignment { get; set; }
        public ElementPosition Position { get; private set; }
        public TextOrientation TextOrientation { get; set; }
    }

    public class Series : ChartElement
    {
        internal readonly int yValuesPerPoint;
        private string chartArea = "";
        private Color color = Color.Empty;
        private bool enabled = true;
        private int borderWidth = 1;

        public Series()
            : this("", 1)
        {
        }

        public Series(string name)
            : this(name, 1)
        {
        }

        public Series(string name, int yValues)
        {
            Name = name;
            yValuesPerPoint = Math.Max(1, yValues);
            Points = new DataPointCollection(this);
        }

        public string Name { get; set; }

        /// <summary>Name of the chart area to draw in; empty means the first area.</summary>
        public string ChartArea
        {
            get { return chartArea; }
            set { chartArea = value ?? ""; Changed(); }
        }

        public string Legend { get; set; }
        public string LegendText { get; set; }
        public SeriesChartType ChartType { get; set; }

        /// <summary>Color.Empty until set; the series is then drawn in a palette colour.</summary>
        public Color Color
        {
            get { return color; }
            set { color = value; Changed(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Changed(); }
        }

        /// <summary>
        /// Never read, so no markers are drawn. The real chart draws a marker at each point once a
        /// style such as Circle is set.
        /// </summary>
        public MarkerStyle MarkerStyle { get; set; }
        public ChartValueType XValueType { get; set; }

        public int BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; Changed(); }
        }

        public DataPointCollection Points { get; private set; }

        internal void Changed()
        {
            if (chart != null)
            {
                chart.Changed();
            }
        }
    }

    public class DataPointCollection
    {
        private readonly Series series;
        internal readonly List<DataPoint> items = new List<DataPoint>();

        internal DataPointCollection(Series series)
        {
            this.series = series;
        }

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>Throws ArgumentOutOfRangeException outside 0..Count-1.</summary>
        public DataPoint this[int index]
        {
            get { return items[index]; }
        }

        public int AddXY(double xValue, double yValue)
        {
            double[] y = new double[series.yValuesPerPoint];
            y[0] = yValue;
            return Add(new DataPoint(this, xValue, y, false));
        }

        /// <summary>
        /// A null Y value (such as a null double?) adds an empty point with Y 0, so the point
        /// indexes still match the records.
        /// </summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            int n = yValue == null ? 0 : yValue.Length;
            double[] y = new double[Math.Max(series.yValuesPerPoint, n)];
            bool empty = n == 0;
            for (int i = 0; i < n; i++)
            {
                if (yValue[i] == null)
                {
                    empty = true;
                }
                else
                {
                    y[i] = Convert.ToDouble(yValue[i], CultureInfo.InvariantCulture);
                }
            }
            if (empty)
            {
                Array.Clear(y, 0, y.Length);
            }
            double x = xValue == null ? 0 : Convert.ToDouble(xValue, CultureInfo.InvariantCulture);
            return Add(new DataPoint(this, x, y, empty));
        }

        /// <summary>
        /// The first point with the largest YValues[0], skipping empty and NaN points; null if
        /// there is none.
        /// </summary>
        public DataPoint FindMaxByValue()
        {
            return Find(true);
        }

        /// <summary>The first point with the smallest YValues[0], as FindMaxByValue.</summary>
        public DataPoint FindMinByValue()
        {
            return Find(false);
        }

        private DataPoint Find(bool largest)
        {
            DataPoint best = null;
            foreach (DataPoint point in items)
            {
                double y = point.YValues[0];
                if (point.isEmpty || double.IsNaN(y))
                {
                    continue;
                }
                if (best == null || (largest ? y > best.YValues[0] : y < best.YValues[0]))
                {
                    best = point;
                }
            }
            return best;
        }

        private int Add(DataPoint point)
        {
            items.Add(point);
            Changed();
            return items.Count - 1;
        }

        internal void Changed()
        {
            series.Changed();
        }
    }

    public class DataPoint
    {
        private readonly DataPointCollection owner;
        private readonly double[] yValues;
        private double xValue;
        internal readonly bool isEmpty;

        internal DataPoint(DataPointCollection owner, double xValue, double[] yValues, bool isEmpty)
        {
            this.owner = owner;
            this.xValue = xValue;
            this.yValues = yValues;
            this.isEmpty = isEmpty;
        }

        public double XValue
        {
            get { return xValue; }
            set { xValue = value; owner.Changed(); }
        }

        /// <summary>
        /// The point's own array: writing an element changes the point. The change shows at the
        /// next repaint.
        /// </summary>
        public double[] YValues
        {
            get { return yValues; }
        }
    }
}
