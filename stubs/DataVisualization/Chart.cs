// Stand-in for System.Windows.Forms.DataVisualization.Charting (framework charting), not the real
// library. Mono's copy of that assembly throws NotImplementedException in Chart.BeginInit/EndInit,
// DataPointCollection.AddXY and Axis.RoundAxisValues, so the DPD view (014) could not build its
// charts. Only the members the DPD view uses: titles, one plot area whose axes span the data,
// and every series' points drawn as dots with GDI+.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point }

    public abstract class ChartNamedElement
    {
        public string Name { get; set; }
    }

    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        internal Control Owner;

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
    }

    public class Axis
    {
        /// <summary>The chart always draws the axes from the data's rounded bounds (see Chart.Bounds).</summary>
        public void RoundAxisValues() { }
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

        protected override void InsertItem(int index, DataPoint item) { base.InsertItem(index, item); Owner?.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); Owner?.Invalidate(); }
    }

    public class Series : ChartNamedElement
    {
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] palette = { Color.SteelBlue, Color.DarkOrange, Color.SeaGreen, Color.Firebrick };

        public ChartNamedElementCollection<ChartArea> ChartAreas { get; } = new ChartNamedElementCollection<ChartArea>();
        public ChartNamedElementCollection<Series> Series { get; }
        public ChartNamedElementCollection<Title> Titles { get; } = new ChartNamedElementCollection<Title>();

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
                g.DrawString(t.Text, t.Font, Brushes.Black, (Width - size.Width) / 2, top);
                top += size.Height + 4;
            }
            var area = new Rectangle(50, (int)top + 4, Width - 60, Height - (int)top - 28);
            if (area.Width <= 0 || area.Height <= 0) return;
            g.DrawRectangle(Pens.Gray, area);

            var points = Series.SelectMany(s => s.Points).Where(p => Finite(p.XValue) && Finite(p.YValues[0])).ToList();
            if (points.Count == 0) return;
            Bounds(points.Select(p => p.XValue), out double x0, out double x1);
            Bounds(points.Select(p => p.YValues[0]), out double y0, out double y1);
            g.DrawString(x0.ToString("G4"), Font, Brushes.Black, area.Left, area.Bottom + 2);
            g.DrawString(x1.ToString("G4"), Font, Brushes.Black, area.Right - 40, area.Bottom + 2);
            g.DrawString(y1.ToString("G4"), Font, Brushes.Black, 2, area.Top);
            g.DrawString(y0.ToString("G4"), Font, Brushes.Black, 2, area.Bottom - 12);
            for (int k = 0; k < Series.Count; k++)
                using (var brush = new SolidBrush(palette[k % palette.Length]))
                    foreach (DataPoint p in Series[k].Points.Where(p => Finite(p.XValue) && Finite(p.YValues[0])))
                        g.FillEllipse(brush, area.Left + (float)((p.XValue - x0) / (x1 - x0) * area.Width) - 2,
                            area.Bottom - (float)((p.YValues[0] - y0) / (y1 - y0) * area.Height) - 2, 5, 5);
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
