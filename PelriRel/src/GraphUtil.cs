/*
 * Static helpers for MS Chart displays and the numeric text boxes beside them. They pick
 * number-format strings by magnitude, split each axis into four gridline intervals, round a Y
 * maximum up, and give unit factors for velocity, displacement and acceleration data. They also
 * find the pixel bounds of a chart's plot area, filter and format typed axis limits, colour a pair
 * of X cursors, and copy Y values between point collections and arrays. The scale helpers read the
 * global CoreSettings.Units, while CalcCoef and OACalcCoef take the unit as an argument. No
 * instance state is kept; the static colours and zoom table are shared with callers.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System.Drawing;

namespace PelriRel
{
    class GraphUtil
    {
        /// <summary>
        /// CursorGreen and CursorBlue are the two colours ControlDoubleCursor swaps, so the left
        /// cursor shows green and the right one blue.
        /// </summary>
        public static Color PeakColor   = Color.FromArgb(200, 0, 80  );
        public static Color RmsColor    = Color.FromArgb(0, 180, 120 );
        public static Color CfColor     = Color.FromArgb(0, 80, 200  );
        public static Color GraphColor  = Color.FromArgb(0, 180, 240 );
        public static Color CursorGreen = Color.FromArgb(0, 240, 140);
        public static Color CursorBlue  = Color.FromArgb(0, 80, 200);
        /// <summary>
        /// Y zoom factors, halving or doubling per step from 1/8 to 8, with 1 at index 3.
        /// </summary>
        public static double[] YZoomRate = new double[] { 0.125, 0.25, 0.5, 1, 2, 4, 8 };

        /// <summary>
        /// Number of parts SetIntervalX and SetIntervalY cut each axis range into.
        /// </summary>
        private const int axisXInterval = 4;
        private const int axisYInterval = 4;

        /// <summary>
        /// Formats num with the pattern MakeFormat2 picks for its magnitude; for example 42.1234
        /// uses "#0.00" and gives 42.12.
        /// </summary>
        public static string MakeFormat(double num)
        {
            return num.ToString(MakeFormat2(num));
        }

        public static string MakeFormat2(double num)
        {
            double n = Math.Abs(num);
            // The sign is ignored. Above 0.004, fewer decimals are kept as the magnitude grows: 3
            // places below 10, 2 below 100, 1 below 1000 and none from 1000 up.
            if (n > 0.004)
            {
                if (n < 10)
                {
                    return "#0.000";
                }
                else if (n < 100)
                {
                    return "#0.00";
                }
                else if (n < 1000)
                {
                    return "#0.0";
                }
                else
                {
                    return "#0.";
                }
            }
            else
            {
                string str = "#0.";
                // Small values get one zero per factor of ten needed to reach 1, at most six:
                // 0.003 steps to 0.03, then 0.3, then 3, giving "#0.000". Zero never reaches 1 and
                // stops at six places.
                for (int i = 0; n < 1 && i < 6; n *= 10, i++)
                {
                    str += "0";
                }
                return str;
            }
        }

        public static void SetIntervalX(Axis axisX, Axis axisX2)
        {
            // For example, Minimum 0 and Maximum 200 give 50. An empty or inverted range falls
            // back to 1. The secondary axis gets the same interval, so both axes stay aligned.
            double interval = (axisX.Maximum - axisX.Minimum) / axisXInterval;
            if (interval <= 0)
            {
                interval = 1;
            }
            axisX.Interval = interval;
            axisX2.Interval = interval;
        }

        public static void SetIntervalY(Axis axisY, Axis axisY2)
        {
            // Same rule for Y: the range is split into axisYInterval parts, both Y axes share the
            // result, and a span of zero or below becomes 1.
            double interval = (axisY.Maximum - axisY.Minimum) / axisYInterval;
            if (interval <= 0)
            {
                interval = 1;
            }
            axisY.Interval = interval;
            axisY2.Interval = interval;
        }

        /// <summary>
        /// Rounds a maximum up to the next value with one significant digit, for example 0.034 to
        /// 0.04 and 347 to 400. A maximum of zero or below gives zero, the axes' minimum.
        /// </summary>
        public static double CalcYMax(double maxValue)
        {
            if (maxValue <= 0)
            {
                return 0;
            }

            double temp = maxValue;
            double tenScale = 1;
            // Values below 1 are scaled up until one digit sits before the point, and values of 10
            // or more are scaled down; tenScale records the factor so it can be undone.
            if (maxValue < 1)
            {
                while (temp < 1)
                {
                    temp *= 10;
                    tenScale *= 10;
                }
            }
            else
            {
                while (temp >= 10)
                {
                    temp /= 10;
                    tenScale /= 10;
                }
            }
            // Truncating and adding one always moves up a step: an exact 400 becomes 500 (4 + 1 =
            // 5, divided by 0.01), and 7.2, which skips both loops, becomes 8.
            return ((int)temp+1) / tenScale;
        }

        /// <summary>
        /// In V and D modes, English with dataUnit 0 gives 1/25.4, any other unit with dataUnit 1
        /// gives 25.4, and other pairings give 1. In every other mode, only MetricMss changes the
        /// factor, to 9.806.
        /// </summary>
        public static double CalcCoef(DBUnit.UnitType unit, int dataUnit, Database.PickupMode mode)
        {
            double coef = 1;

            if (mode == Database.PickupMode.V || mode == Database.PickupMode.D)
            {
                if(unit == DBUnit.UnitType.English && dataUnit == 0)
                {
                    coef = 1.0 / 25.4;
                }
                if(unit != DBUnit.UnitType.English && dataUnit == 1)
                {
                    coef = 25.4;
                }
            }
            else if (unit == DBUnit.UnitType.MetricMss)
            {
                coef = 9.806;
            }
            return coef;
        }

        /// <summary>
        /// Same factor rules as CalcCoef, keyed on an OAPickupMode instead.
        /// </summary>
        public static double OACalcCoef(DBUnit.UnitType unit, int dataUnit, Database.OAPickupMode mode)
        {
            double coef = 1;

            if (mode == Database.OAPickupMode.V || mode == Database.OAPickupMode.D)
            {
                if (unit == DBUnit.UnitType.English && dataUnit == 0)
                {
                    coef = 1.0 / 25.4;
                }
                if (unit != DBUnit.UnitType.English && dataUnit == 1)
                {
                    coef = 25.4;
                }
            }
            else if (unit == DBUnit.UnitType.MetricMss)
            {
                coef = 9.806;
            }
            return coef;
        }

        /// <summary>
        /// Converts percentage layout into control x coordinates: Position is a percentage of the
        /// chart, and InnerPlotPosition a percentage of that area. A 1000-pixel chart with the area
        /// at 5 to 95 and the plot at 10 to 90 gives plotLeft 140 and plotRight 860. Only the first
        /// chart area is used, and a null chart leaves both values unchanged.
        /// </summary>
        public static void GetPlotRange(Chart chart, ref double plotLeft, ref double plotRight)
        {
            if (chart == null)
            {
                return;
            }
            Rectangle rcControl = chart.DisplayRectangle;

            ElementPosition pos1 = chart.ChartAreas[0].Position;
            ElementPosition pos2 = chart.ChartAreas[0].InnerPlotPosition;
            double chartLeft = rcControl.Left + rcControl.Width * pos1.X / 100.0;
            double chartRight = rcControl.Left + rcControl.Width * pos1.Right / 100.0;
            plotLeft = chartLeft + (chartRight - chartLeft) * pos2.X / 100.0;
            plotRight = chartLeft + (chartRight - chartLeft) * pos2.Right / 100.0;
        }

        /// <summary>
        /// True only for the digits 0 to 9, the decimal point and backspace, so signs, letters and
        /// every other key are rejected.
        /// </summary>
        public static bool IsNumericOrBS(char key)
        {
            if (!((key >= '0') && (key <= '9')) && (key != '.') && (key != '\b'))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds "#0." plus one zero per character after the last point, so "2.50" gives "#0.00"
        /// and text without a point gives "#0.". It may also rewrite the box's text.
        /// </summary>
        public static string MakeAxisLabelFormat(TextBox textBox)
        {
            int chrPos = textBox.Text.LastIndexOf('.');
            // Text that starts with a point gets a leading 0. If the box is full, the last
            // character is dropped first so the text still fits MaxLength. The point then sits at
            // index 1, so ".25" becomes "0.25" with 2 decimals.
            if (chrPos == 0)
            {
                string str = textBox.Text;
                if (str.Length >= textBox.MaxLength)
                {
                    str = str.Substring(0, str.Length - 1);
                }
                textBox.Text = "0" + str;
                chrPos = 1;
            }
            int decimalCount = 0;
            if(chrPos >= 0)
            {
                decimalCount = textBox.Text.Length - chrPos - 1;
            }

            string format = "#0.";
            for (int i = 0; i < decimalCount; i++)
            {
                format = format + "0";
            }
            return format;
        }

        /// <summary>
        /// When a point is typed into text that already has one, the old point is removed so the
        /// typed one takes its place, and the caret stays on the same characters.
        /// </summary>
        public static void ModifyMaxYText(char keyChar, TextBox textBox)
        {
            if (keyChar == '.')
            {
                int pos = textBox.Text.IndexOf('.');
                if(pos >=0)
                {
                    // Saved before Text is assigned, because assigning Text resets the selection.
                    int selectionStart = textBox.SelectionStart;
                    int selectionLength = textBox.SelectionLength;

                    textBox.Text = textBox.Text.Replace(".", "");
                    // If the old point lies inside the selection, the selection shrinks by one; if
                    // it lies before it, the start moves left. For example, "12.5" with the caret
                    // at 4 becomes "125" with the caret at 3.
                    if (pos >= selectionStart && pos < (selectionStart + selectionLength))
                    {
                        selectionLength--;
                    }
                    else if(pos < selectionStart)
                    {
                        selectionStart--;
                    }

                    textBox.SelectionStart = selectionStart;
                    textBox.SelectionLength = selectionLength;
                }
            }
        }

        /// <summary>
        /// Series 1 and 2 hold the two cursors' positions as the X of their first point, so the
        /// chart needs at least three series and each of those two needs a point. The CursorX line
        /// stands for the cursor being dragged to xVal, compared with the other cursor's series.
        /// Whichever cursor lies further left is coloured green.
        /// </summary>
        public static void ControlDoubleCursor(Chart chart, double xVal, bool isMovingCursor1)
        {
            if (chart == null)
            {
                return;
            }
            if (chart.Series.Count < 3)
            {
                return;
            }
            ChartArea chartArea = chart.ChartAreas[0];
            if (isMovingCursor1)
            {
                // On a tie, the moving cursor 1 takes green.
                if (xVal > chart.Series[2].Points[0].XValue)
                {
                    chartArea.CursorX.LineColor = CursorBlue;
                    chart.Series[2].Color = CursorGreen;
                }
                else
                {
                    chartArea.CursorX.LineColor = CursorGreen;
                    chart.Series[2].Color = CursorBlue;
                }
            }
            else if (!isMovingCursor1)
            {
                // On a tie, series 1 keeps green.
                if (xVal < chart.Series[1].Points[0].XValue)
                {
                    chartArea.CursorX.LineColor = CursorGreen;
                    chart.Series[1].Color = CursorBlue;
                }
                else
                {
                    chartArea.CursorX.LineColor = CursorBlue;
                    chart.Series[1].Color = CursorGreen;
                }
            }
        }

        /// <summary>
        /// Reads the global CoreSettings.Units: MetricMss gives 9.80665, and every other unit gives
        /// 1.
        /// </summary>
        public static double DetermineAccelerationScale()
        {
            double scale = 1.0;
            if (CoreSettings.Units == DBUnit.UnitType.MetricMss)
            {
                scale = 9.80665;
            }
            return scale;
        }

        /// <summary>
        /// Multiplies the first Y value of each point by scale; X and any further Y values are left
        /// as they are.
        /// </summary>
        public static void ScaleData(DataPointCollection dataIn, double scale)
        {
            int count = dataIn.Count;
            for (int i = 0; i < count; i++)
            {
                dataIn[i].YValues[0] *= scale;
            }
        }

        /// <summary>
        /// English units give 0.03937 here whatever unit the data holds; every other unit gives 1.
        /// </summary>
        public static double DetermineVelocityScale()
        {
            double scale = 1.0;
            if (CoreSettings.Units == DBUnit.UnitType.English)
            {
                scale = 0.03937; // mm/sec -> in/sec
            }

            return scale;
        }

        /// <summary>
        /// Same rule as the velocity scale without a data unit: 0.03937 for English, otherwise 1.
        /// </summary>
        public static double DetermineDisplacementScale()
        {
            double scale = 1.0;
            if (CoreSettings.Units == DBUnit.UnitType.English)
            {
                scale = 0.03937;
            }
            return scale;
        }

        /// <summary>
        /// Follows CalcCoef's pairing but reads CoreSettings.Units. English with dataUnit 0 gives
        /// 0.03937, any other unit with dataUnit 1 gives 25.4 (its inverse), and other pairings
        /// give 1.
        /// </summary>
        public static double DetermineVelocityScale(int dataUnit)
        {
            double scale = 1.0;
            if (CoreSettings.Units == DBUnit.UnitType.English && dataUnit == 0)
            {
                scale = 0.03937; // mm/sec -> in/sec
            }
            if (CoreSettings.Units != DBUnit.UnitType.English && dataUnit == 1)
            {
                scale = 25.4;
            }

            return scale;
        }

        /// <summary>
        /// Same pairing rules as the velocity overload above.
        /// </summary>
        public static double DetermineDisplacementScale(int dataUnit)
        {
            double scale = 1.0;
            if (CoreSettings.Units == DBUnit.UnitType.English && dataUnit == 0)
            {
                scale = 0.03937;
            }
            if (CoreSettings.Units != DBUnit.UnitType.English && dataUnit == 1)
            {
                scale = 25.4;
            }

            return scale;
        }

        /// <summary>
        /// Collects each point's first Y value into a new array with one entry per point.
        /// </summary>
        public static double[] Copy(DataPointCollection ASrc)
        {
            double[] dest = new double[ASrc.Count];
            int size = dest.Length;
            for (int i = 0; i < size; i++)
            {
                dest[i] = ASrc[i].YValues[0];
            }
            return dest;
        }

        public static double[] Copy(double[] ASrc)
        {
            double[] dest = new double[ASrc.Length];
            Array.Copy(ASrc, dest, dest.Length);
            return dest;
        }

        /// <summary>
        /// Writes src into the first Y of dest's points. dest needs at least src.Length points; any
        /// points past that keep their values.
        /// </summary>
        public static void Copy(double[] src, DataPointCollection dest)
        {
            int size = src.Length;
            for (int i = 0; i < size; i++)
            {
                dest[i].YValues[0] = src[i];
            }
        }

        /// <summary>
        /// Copies the X and first Y of the first newSize points into a new single-Y series and
        /// returns its points. newSize may not exceed ASrc.Count, so this can only shorten.
        /// </summary>
        public static DataPointCollection ReSize(DataPointCollection ASrc, int newSize)
        {
            Series s = new Series("name", 1);
            for (int i = 0; i < newSize; i++)
            {
                s.Points.AddXY(ASrc[i].XValue, ASrc[i].YValues[0]);
            }
            return s.Points;
        }
    }
}
