// Stand-in for System.Windows.Forms.DataVisualization.Charting (framework charting), not the real
// library. Mono's copy of that assembly throws NotImplementedException in Chart.BeginInit/EndInit,
// DataPointCollection.AddXY and Axis.RoundAxisValues, so the DPD view could not build its
// charts. Only the members the DPD view uses: titles, legends (held, not drawn), one plot area
// whose axes span the data, and every series' points drawn as dots with GDI+; and those the
// TDD/FDD Switching view uses: range bars (horizontal, one category a row) between the
// chart area's axis limits, with custom labels on the category axis and the value axis' major
// grid.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, RangeBar }
    public enum AxisEnabled { Auto, True, False }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum ChartHatchStyle { None }

    public abstract class ChartNamedElement
    {
        public string Name { get; set; }
    }

    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement, new()
    {
        internal Control Owner;

        public T Add(string name)
        {
            var item = new T { Name = name };
            Add(item);
            return item;
        }

        public T this[string name]
        {
            get { return this.FirstOrDefault(e => e.Name == name) ?? throw new ArgumentException("No chart element named " + name); }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (item is Series s) s.Points.Owner = Owner;
        }
    }

    public class Title : ChartNamedElement
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font(FontFamily.GenericSansSerif, 8F);
        public Color ForeColor { get; set; } = Color.Black;
        public bool Visible { get; set; } = true;
    }

    public class Legend : ChartNamedElement
    {
        public Legend() { }
        public Legend(string name) { Name = name; }
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public double Interval { get; set; }
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
    }

    public class TickMark : Grid { }

    public class CustomLabel
    {
        public string Text { get; set; } = "";
        public Color ForeColor { get; set; } = Color.Black;
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
    }

    public class Axis
    {
        /// <summary>The chart always draws the axes from the data's rounded bounds (see Chart.Bounds).</summary>
        public void RoundAxisValues() { }

        public AxisEnabled Enabled { get; set; }
        public bool IsLabelAutoFit { get; set; } = true;
        public int LabelAutoFitMaxFontSize { get; set; } = 10;
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public string Title { get; set; } = "";
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid { Enabled = false };
        public TickMark MajorTickMark { get; } = new TickMark();
        public Collection<CustomLabel> CustomLabels { get; } = new Collection<CustomLabel>();
    }

    public class ChartArea : ChartNamedElement
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        internal Control Owner;

        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint { XValue = xValue, YValues = new[] { yValue } });
            return Count - 1;
        }

        /// <summary>One point at xValue with the y values given (a RangeBar point: start, end).</summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            Add(new DataPoint { XValue = Convert.ToDouble(xValue), YValues = yValue.Select(y => Convert.ToDouble(y, Globalization.CultureInfo.InvariantCulture)).ToArray() });
            return Count - 1;
        }

        protected override void InsertItem(int index, DataPoint item) { base.InsertItem(index, item); Owner?.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); Owner?.Invalidate(); }
    }

    public class Series : ChartNamedElement
    {
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
        public int YValuesPerPoint { get; set; } = 1;
        public Color Color { get; set; } = Color.Empty;
        public ChartHatchStyle BackHatchStyle { get; set; }
        readonly Collections.Generic.Dictionary<string, string> custom = new Collections.Generic.Dictionary<string, string>();

        /// <summary>Custom properties ("PixelPointWidth": bar thickness in pixels).</summary>
        public string this[string name]
        {
            get { return custom.TryGetValue(name, out string v) ? v : null; }
            set { custom[name] = value; }
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] palette = { Color.SteelBlue, Color.DarkOrange, Color.SeaGreen, Color.Firebrick };

        public ChartNamedElementCollection<ChartArea> ChartAreas { get; } = new ChartNamedElementCollection<ChartArea>();
        public ChartNamedElementCollection<Series> Series { get; }
        public ChartNamedElementCollection<Title> Titles { get; } = new ChartNamedElementCollection<Title>();
        public ChartNamedElementCollection<Legend> Legends { get; } = new ChartNamedElementCollection<Legend>();

        public Chart()
        {
            Series = new ChartNamedElementCollection<Series> { Owner = this };
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            float top = 4;
            foreach (Title t in Titles)
            {
                SizeF size = g.MeasureString(t.Text, t.Font);
                // Title.ForeColor and Visible are never read, so every title is drawn black and
                // shown, where the library colours a title with its ForeColor and hides it when
                // Visible is false.
                g.DrawString(t.Text, t.Font, Brushes.Black, (Width - size.Width) / 2, top);
                top += size.Height + 4;
            }
            var area = new Rectangle(50, (int)top + 4, Width - 60, Height - (int)top - 28);
            if (area.Width <= 0 || area.Height <= 0) return;
            g.DrawRectangle(Pens.Gray, area);
            if (Series.Any(s => s.ChartType == SeriesChartType.RangeBar)) { DrawRangeBars(g, area); return; }

            var points = Series.SelectMany(s => s.Points).Where(p => Finite(p.XValue) && Finite(p.YValues[0])).ToList();
            if (points.Count == 0) return;
            // Axis Minimum and Maximum are not read for point series; the axes always span the
            // data's rounded bounds, where the library keeps limits that were set.
            Bounds(points.Select(p => p.XValue), out double x0, out double x1);
            Bounds(points.Select(p => p.YValues[0]), out double y0, out double y1);
            // Only the two ends of each axis are labelled and no grid or tick marks are drawn for
            // point series, unlike the library, which by default draws the major grid and a label
            // at each interval.
            g.DrawString(x0.ToString("G4"), Font, Brushes.Black, area.Left, area.Bottom + 2);
            g.DrawString(x1.ToString("G4"), Font, Brushes.Black, area.Right - 40, area.Bottom + 2);
            g.DrawString(y1.ToString("G4"), Font, Brushes.Black, 2, area.Top);
            g.DrawString(y0.ToString("G4"), Font, Brushes.Black, 2, area.Bottom - 12);
            // Each series takes its colour from this palette by index, so Series.Color is ignored
            // for points, unlike the library, which uses a colour that was set.
            for (int k = 0; k < Series.Count; k++)
                using (var brush = new SolidBrush(palette[k % palette.Length]))
                    foreach (DataPoint p in Series[k].Points.Where(p => Finite(p.XValue) && Finite(p.YValues[0])))
                        g.FillEllipse(brush, area.Left + (float)((p.XValue - x0) / (x1 - x0) * area.Width) - 2,
                            area.Bottom - (float)((p.YValues[0] - y0) / (y1 - y0) * area.Height) - 2, 5, 5);
        }

        // Categories (AxisX) run up the area, values (AxisY) across it, each between its axis limits.
        void DrawRangeBars(Graphics g, Rectangle area)
        {
            // Only the first chart area is drawn and Series.ChartArea is not read, where the
            // library draws every area with the series assigned to it.
            Axis ax = ChartAreas[0].AxisX, ay = ChartAreas[0].AxisY;
            // If either axis' Minimum or Maximum is left at NaN, nothing is drawn, while the
            // library scales such an axis from the data.
            if (!(ax.Maximum > ax.Minimum) || !(ay.Maximum > ay.Minimum)) return;
            Func<double, float> across = v => area.Left + (float)((Math.Min(Math.Max(v, ay.Minimum), ay.Maximum) - ay.Minimum) / (ay.Maximum - ay.Minimum) * area.Width);
            Func<double, float> up = c => area.Bottom - (float)((c - ax.Minimum) / (ax.Maximum - ax.Minimum) * area.Height);
            using (var grid = new Pen(Color.LightGray) { DashStyle = ay.MajorGrid.LineDashStyle == ChartDashStyle.Dot ? Drawing.Drawing2D.DashStyle.Dot : Drawing.Drawing2D.DashStyle.Solid })
                for (double v = ay.Minimum; ay.MajorGrid.Interval > 0 && v <= ay.Maximum; v += ay.MajorGrid.Interval)
                {
                    g.DrawLine(grid, across(v), area.Top, across(v), area.Bottom);
                    g.DrawString(v.ToString("G6"), Font, Brushes.Black, across(v) - 12, area.Bottom + 2);
                }
            g.DrawString(ay.Title, Font, Brushes.Black, area.Left + area.Width / 2, area.Bottom + 14);
            foreach (CustomLabel l in ax.CustomLabels)
                using (var brush = new SolidBrush(l.ForeColor))
                    g.DrawString(l.Text, Font, brush, 2, up((l.FromPosition + l.ToPosition) / 2) - Font.Height / 2);
            float room = (float)(area.Height / (ax.Maximum - ax.Minimum)) * 0.8f;
            foreach (Series s in Series.Where(s => s.ChartType == SeriesChartType.RangeBar))
                using (var brush = new SolidBrush(s.Color))
                {
                    float thick = int.TryParse(s["PixelPointWidth"], out int w) ? Math.Min(w, room) : room;
                    foreach (DataPoint p in s.Points.Where(p => p.YValues.Length > 1))
                        g.FillRectangle(brush, across(Math.Min(p.YValues[0], p.YValues[1])), up(p.XValue) - thick / 2,
                            Math.Abs(across(p.YValues[1]) - across(p.YValues[0])), thick);
                }
        }

        static bool Finite(double v) => !double.IsNaN(v) && !double.IsInfinity(v);

        // Data bounds widened outward to a multiple of a round step (1, 2 or 5 times a power of ten).
        static void Bounds(System.Collections.Generic.IEnumerable<double> values, out double min, out double max)
        {
            min = values.Min(); max = values.Max();
            if (max == min) { min -= 1; max += 1; }
            double step = Math.Pow(10, Math.Floor(Math.Log10((max - min) / 5)));
            step *= (max - min) / step > 25 ? 5 : (max - min) / step > 10 ? 2 : 1;
            min = Math.Floor(min / step) * step;
            max = Math.Ceiling(max / step) * step;
        }
    }
}
