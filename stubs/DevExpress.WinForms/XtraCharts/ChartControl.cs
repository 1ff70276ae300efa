// Stand-in for DevExpress.XtraCharts.ChartControl (commercial DevExpress library). The chart renderer is not rebuilt:
// bound to a pivot grid, the chart takes the grid's data cells (the selected ones, all when none is) as points, one
// series per column-field value, and draws them plainly, one line per point: the argument, a bar as long as the value,
// and the label (CustomDrawSeriesPoint); the legend lists the series (CustomDrawSeries). Resting the mouse on a point
// raises CustomDrawCrosshair and shows its label. The series template holds the view type (the diagram follows it: XY,
// XY 3D, simple, simple 3D), the labels and their options; the layout (SaveToStream, LoadFromStream) is XML of it. A
// change of what is shown (the legend, the labels, the argument axis' labels) redraws the chart.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraCharts.Printing;
using DevExpress.XtraPivotGrid;

namespace DevExpress.XtraCharts
{
    public partial class ChartControl : Control, ISupportInitialize, DevExpress.XtraPrinting.IPrintable
    {
        const int LineHeight = 18;
        object dataSource;
        readonly List<Series> series = new List<Series>();
        readonly ToolTip crosshair = new ToolTip();
        SeriesPoint hovered;
        Diagram diagram;

        public ChartControl()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            SeriesTemplate = new SeriesBase(this);
            Diagram = new XYDiagram();
            Legend.Changed = Invalidate;
        }

        [XtraSerializableProperty]
        public bool AutoBindingSettingsEnabled { get; set; } = true;

        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public Legend Legend { get; } = new Legend();

        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public SeriesBase SeriesTemplate { get; }

        /// <summary>The diagram; a change of its argument axis' labels redraws the chart.</summary>
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public Diagram Diagram
        {
            get { return diagram; }
            internal set
            {
                diagram = value;
                if (value.ArgumentLabel != null) value.ArgumentLabel.Changed = Invalidate;
            }
        }

        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public ChartOptionsPrint OptionsPrint { get; } = new ChartOptionsPrint();

        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public CrosshairOptions CrosshairOptions { get; } = new CrosshairOptions();

        /// <summary>Series given in the designer (the chart bound to a grid makes its own).</summary>
        public Series[] SeriesSerializable { get; set; } = new Series[0];

        /// <summary>The series shown, as the last binding made them.</summary>
        public IList<Series> Series { get { return series.AsReadOnly(); } }

        /// <summary>A pivot grid whose data cells the chart shows; the chart follows its changes.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource is PivotGridControl old) old.ChartDataChanged -= GridDataChanged;
                dataSource = value;
                if (value is PivotGridControl grid) grid.ChartDataChanged += GridDataChanged;
                Bind();
            }
        }

        public event BoundDataChangedEventHandler BoundDataChanged;
        public event CustomDrawSeriesEventHandler CustomDrawSeries;
        public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;
        public event CustomDrawCrosshairEventHandler CustomDrawCrosshair;

        void GridDataChanged(object sender, EventArgs e)
        {
            Bind();
        }

        /// <summary>Makes the series from the data source again and raises BoundDataChanged.</summary>
        void Bind()
        {
            series.Clear();
            // Only a pivot grid produces series here, so any other data source leaves the chart
            // empty, and SeriesSerializable is never drawn. DevExpress binds other kinds of data
            // sources too and shows the series added in the designer.
            if (dataSource is PivotGridControl grid)
                foreach (var group in grid.ChartPoints().GroupBy(p => p.Series))
                {
                    var made = new Series(group.Key, SeriesTemplate) { Tag = group.Key };
                    foreach (var point in group)
                        made.Points.Add(new SeriesPoint(point.Argument, point.Value) { Tag = new PivotChartDataSourceRowItem(point.CellX, point.CellY, point.ArgumentValue, point.Series) });
                    series.Add(made);
                }
            Invalidate();
            BoundDataChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void ViewChanged()
        {
            var kind = SeriesTemplate.View.DiagramKind;
            if (Diagram.GetType() != kind) Diagram = (Diagram)Activator.CreateInstance(kind);
            Invalidate();
        }

        /// <summary>The layout: the view type, then the chart's settings.</summary>
        public void SaveToStream(Stream stream)
        {
            var layout = LayoutXml.Write("ChartControl", this);
            layout.AddFirst(new XElement("ViewType", SeriesTemplate.View.ViewType));
            layout.Save(stream);
        }

        public void LoadFromStream(Stream stream)
        {
            var layout = XElement.Load(stream);
            ViewType type;
            if (Enum.TryParse((string)layout.Element("ViewType"), out type)) SeriesTemplate.ChangeView(type);
            LayoutXml.Read(layout, this);
            Invalidate();
        }

        /// <summary>The points in drawing order, each with its series and line.</summary>
        IEnumerable<Tuple<Series, SeriesPoint, int>> Lines()
        {
            int line = 1;
            foreach (var s in series)
                foreach (var point in s.Points) yield return Tuple.Create(s, point, line++);
        }

        string LabelText(Series s, SeriesPoint point)
        {
            // The label text is the point's value as formatted by the pivot grid. The template
            // label's PointOptions.Pattern and ValueNumericOptions.Format are never applied,
            // whereas DevExpress builds the label text from them.
            var e = new CustomDrawSeriesPointEventArgs(s, point, PivotGridControl.Format(point.Values[0]));
            CustomDrawSeriesPoint?.Invoke(this, e);
            return e.LabelText;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.DrawString(ViewNames.Name(SeriesTemplate.View.ViewType), Font, Brushes.Gray, 4, 2);
            var all = Lines().ToList();
            if (all.Count == 0) return;
            bool arguments = Diagram.ArgumentLabel?.Visible != false;
            bool labels = SeriesTemplate.LabelsVisibility == DefaultBoolean.True;
            int legendWidth = Legend.Visible ? Math.Min(Width / 4, 200) : 0;
            int argumentWidth = arguments ? Math.Min(Width / 4, 160) : 0;
            int barLeft = argumentWidth + 8, barRight = Width - legendWidth - (labels ? 90 : 10);
            double max = all.Max(p => Math.Abs(p.Item2.Values[0]));
            var colours = new[] { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.Teal };
            // Every view type, pie and 3D included, is drawn as the same horizontal bars, one line
            // per point; only the view name written at the top changes. DevExpress draws each view
            // type in its own form.
            foreach (var p in all)
            {
                int y = p.Item3 * LineHeight + 4, colour = series.IndexOf(p.Item1);
                if (y > Height) break;
                if (arguments) g.DrawString(p.Item2.Argument, Font, Brushes.Black, new RectangleF(4, y, argumentWidth, LineHeight));
                int length = max == 0 ? 0 : (int)((barRight - barLeft) * Math.Abs(p.Item2.Values[0]) / max);
                using (var brush = new SolidBrush(colours[colour % colours.Length]))
                    g.FillRectangle(brush, barLeft, y + 3, Math.Max(1, length), LineHeight - 6);
                if (labels) g.DrawString(LabelText(p.Item1, p.Item2), Font, Brushes.Black, barLeft + length + 4, y);
            }
            if (!Legend.Visible) return;
            int legendY = LineHeight;
            foreach (var s in series)
            {
                var legend = new CustomDrawSeriesEventArgs(s, s.Name);
                CustomDrawSeries?.Invoke(this, legend);
                using (var brush = new SolidBrush(colours[series.IndexOf(s) % colours.Length]))
                    g.FillRectangle(brush, Width - legendWidth, legendY + 4, 10, 10);
                g.DrawString(legend.LegendText, Font, Brushes.Black, Width - legendWidth + 14, legendY);
                legendY += LineHeight;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        /// <summary>The point under the mouse gets a crosshair label (CustomDrawCrosshair may change or hide it).</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var line = Lines().FirstOrDefault(p => e.Y >= p.Item3 * LineHeight + 4 && e.Y < (p.Item3 + 1) * LineHeight + 4);
            if (line?.Item2 == hovered) return;
            hovered = line?.Item2;
            if (line == null)
            {
                crosshair.Hide(this);
                return;
            }
            // The crosshair here is only a tooltip near the mouse showing this one point's label.
            // No crosshair lines are drawn, so CrosshairOptions.ArgumentLineColor has no effect,
            // unlike in DevExpress.
            var element = new CrosshairElement(line.Item2, line.Item2.Argument + ": " + LabelText(line.Item1, line.Item2));
            CustomDrawCrosshair?.Invoke(this, new CustomDrawCrosshairEventArgs(new[] { element }));
            if (element.LabelElement.Visible) crosshair.Show(element.LabelElement.Text, this, e.X + 12, e.Y + 12);
            else crosshair.Hide(this);
        }

        /// <summary>Printed: the chart's picture (as shown, or stretched or zoomed to the page's width), its data the
        /// points (series, argument, value).</summary>
        DevExpress.XtraPrinting.Page DevExpress.XtraPrinting.IPrintable.CreatePage()
        {
            const int PageWidth = 700;
            var shown = new Size(Math.Max(1, Width), Math.Max(1, Height));
            var size = OptionsPrint.SizeMode == PrintSizeMode.None ? shown
                : new Size(PageWidth, OptionsPrint.SizeMode == PrintSizeMode.Zoom ? shown.Height * PageWidth / shown.Width : shown.Height);
            var picture = new Bitmap(shown.Width, shown.Height);
            DrawToBitmap(picture, new Rectangle(Point.Empty, shown));
            var points = Lines().Select(p => new object[] { p.Item1.Name, p.Item2.Argument, p.Item2.Values[0] }).ToList();
            return new DevExpress.XtraPrinting.Page(points, size, g => g.DrawImage(picture, new Rectangle(Point.Empty, size)));
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DataSource = null;
                crosshair.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public enum ViewType
    {
        Bar, StackedBar, FullStackedBar, Bar3D, StackedBar3D, FullStackedBar3D,
        Point, Line, StackedLine, FullStackedLine, StepLine, Line3D, StackedLine3D, FullStackedLine3D, StepLine3D,
        Pie, Doughnut, Pie3D, Doughnut3D,
        Area, StackedArea, FullStackedArea, StepArea, Area3D, StackedArea3D, FullStackedArea3D, StepArea3D
    }

    public enum ScaleType
    {
        Qualitative,
        Numerical,
        DateTime,
        Auto
    }

    public enum ResolveOverlappingMode
    {
        None,
        Default,
        HideOverlapped,
        JustifyAroundPoint,
        JustifyAllAroundPoint
    }

    public enum NumericFormat
    {
        General,
        Scientific,
        FixedPoint,
        Currency,
        Percent,
        Number
    }

    /// <summary>The settings that the chart's series are made with; the view decides the diagram.</summary>
    public class SeriesBase
    {
        readonly ChartControl chart;
        DefaultBoolean labelsVisibility = DefaultBoolean.Default;

        internal SeriesBase(ChartControl chart)
        {
            this.chart = chart;
        }

        public SeriesViewBase View { get; private set; } = new SeriesViewBase(ViewType.Bar);
        public ScaleType ArgumentScaleType { get; set; } = ScaleType.Auto;
        public DefaultBoolean LabelsVisibility { get { return labelsVisibility; } set { labelsVisibility = value; chart?.Invalidate(); } }
        public bool SynchronizePointOptions { get; set; } = true;
        public SeriesLabelBase Label { get; set; } = new SideBySideBarSeriesLabel();

        public void ChangeView(ViewType viewType)
        {
            View = new SeriesViewBase(viewType);
            chart?.ViewChanged();
        }
    }

    public class Series : SeriesBase
    {
        public Series(string name, SeriesBase template) : base(null)
        {
            Name = name;
            Label = template.Label;
            LabelsVisibility = template.LabelsVisibility;
        }

        public string Name { get; set; }
        public object Tag { get; set; }
        public List<SeriesPoint> Points { get; } = new List<SeriesPoint>();
    }

    public class SeriesPoint
    {
        public SeriesPoint(string argument, params double[] values)
        {
            Argument = argument;
            Values = values;
        }

        public string Argument { get; }
        public double[] Values { get; }
        public object Tag { get; set; }
    }

    public class SeriesViewBase
    {
        internal SeriesViewBase(ViewType viewType)
        {
            ViewType = viewType;
        }

        internal ViewType ViewType { get; }

        internal Type DiagramKind
        {
            get
            {
                string name = ViewType.ToString();
                bool pie = name.StartsWith("Pie") || name.StartsWith("Doughnut");
                return name.EndsWith("3D") ? (pie ? typeof(SimpleDiagram3D) : typeof(XYDiagram3D)) : (pie ? typeof(SimpleDiagram) : typeof(XYDiagram));
            }
        }
    }

    public class SeriesLabelBase : ISupportInitialize
    {
        /// <summary>
        /// ResolveOverlappingMode and LineVisibility are stored but never read when drawing, so
        /// here they change nothing, unlike in DevExpress.
        /// </summary>
        public ResolveOverlappingMode ResolveOverlappingMode { get; set; }
        public DefaultBoolean LineVisibility { get; set; } = DefaultBoolean.Default;
        public PointOptions PointOptions { get; } = new PointOptions();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SideBySideBarSeriesLabel : SeriesLabelBase
    {
    }

    public class PointOptions
    {
        public string Pattern { get; set; } = "{V}";
        public NumericOptions ValueNumericOptions { get; } = new NumericOptions();
    }

    public class NumericOptions
    {
        public NumericFormat Format { get; set; }
    }

    /// <summary>The legend; a change redraws the chart.</summary>
    public class Legend
    {
        bool visible = true;
        internal Action Changed;

        public bool Visible { get { return visible; } set { visible = value; Changed?.Invoke(); } }
    }

    public class CrosshairOptions
    {
        public Color ArgumentLineColor { get; set; } = Color.Gray;
    }

    public class ChartOptionsPrint
    {
        public PrintSizeMode SizeMode { get; set; }
    }

    public interface IXYDiagram
    {
    }

    public abstract class Diagram
    {
        /// <summary>The labels of the argument axis, where the diagram has one.</summary>
        internal virtual AxisLabel ArgumentLabel { get { return null; } }
    }

    public class XYDiagram2D : Diagram
    {
        /// <summary>
        /// These scrolling and zooming switches are stored but never read; this chart neither
        /// scrolls nor zooms, even when DevExpress would with them on.
        /// </summary>
        public bool EnableAxisXScrolling { get; set; }
        public bool EnableAxisYScrolling { get; set; }
        public bool EnableAxisXZooming { get; set; }
        public bool EnableAxisYZooming { get; set; }
    }

    public class XYDiagram : XYDiagram2D, IXYDiagram
    {
        public Axis2D AxisX { get; } = new Axis2D();
        public Axis2D AxisY { get; } = new Axis2D();
        internal override AxisLabel ArgumentLabel { get { return AxisX.Label; } }
    }

    public class Diagram3D : Diagram
    {
        /// <summary>
        /// Rotation, zooming and scrolling at run time never happen in this chart, whatever these
        /// properties hold, unlike DevExpress 3D diagrams.
        /// </summary>
        public bool RuntimeRotation { get; set; }
        public bool RuntimeZooming { get; set; }
        public bool RuntimeScrolling { get; set; }
    }

    public class XYDiagram3D : Diagram3D, IXYDiagram
    {
        public Axis3D AxisX { get; } = new Axis3D();
        public Axis3D AxisY { get; } = new Axis3D();
        internal override AxisLabel ArgumentLabel { get { return AxisX.Label; } }
    }

    public class SimpleDiagram : Diagram
    {
    }

    public class SimpleDiagram3D : Diagram3D
    {
    }

    public abstract class AxisBase
    {
        public AxisLabel Label { get; } = new AxisLabel();
    }

    public class Axis2D : AxisBase
    {
    }

    public class Axis3D : AxisBase
    {
    }

    public class AxisLabel
    {
        bool visible = true;
        internal Action Changed;

        public bool Visible { get { return visible; } set { visible = value; Changed?.Invoke(); } }
    }

    public delegate void BoundDataChangedEventHandler(object sender, EventArgs e);
    public delegate void CustomDrawSeriesEventHandler(object sender, CustomDrawSeriesEventArgs e);
    public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);
    public delegate void CustomDrawCrosshairEventHandler(object sender, CustomDrawCrosshairEventArgs e);

    public class CustomDrawSeriesEventArgs : EventArgs
    {
        internal CustomDrawSeriesEventArgs(Series series, string legendText)
        {
            Series = series;
            LegendText = legendText;
        }

        public Series Series { get; }
        public string LegendText { get; set; }
    }

    public class CustomDrawSeriesPointEventArgs : EventArgs
    {
        internal CustomDrawSeriesPointEventArgs(Series series, SeriesPoint point, string labelText)
        {
            Series = series;
            SeriesPoint = point;
            LabelText = labelText;
        }

        public Series Series { get; }
        public SeriesPoint SeriesPoint { get; }
        public string LabelText { get; set; }
    }

    public class CustomDrawCrosshairEventArgs : EventArgs
    {
        internal CustomDrawCrosshairEventArgs(IEnumerable<CrosshairElement> elements)
        {
            CrosshairElements = elements.ToList();
        }

        public IEnumerable<CrosshairElement> CrosshairElements { get; }
    }

    public class CrosshairElement
    {
        internal CrosshairElement(SeriesPoint point, string text)
        {
            SeriesPoint = point;
            LabelElement = new CrosshairLabelElement { Text = text };
        }

        public SeriesPoint SeriesPoint { get; }
        public CrosshairLabelElement LabelElement { get; }
    }

    public class CrosshairLabelElement
    {
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
    }

    /// <summary>The names the views are shown with.</summary>
    internal static class ViewNames
    {
        internal static string Name(ViewType type)
        {
            return System.Text.RegularExpressions.Regex.Replace(type.ToString(), "(?<=[a-z0-9])(?=[A-Z0-9])", " ");
        }
    }
}

namespace DevExpress.XtraCharts.Native
{
    using DevExpress.XtraCharts;

    public static class SeriesViewFactory
    {
        public static ViewType[] ViewTypes { get { return (ViewType[])Enum.GetValues(typeof(ViewType)); } }

        public static string[] StringIDs { get { return ViewTypes.Select(ViewNames.Name).ToArray(); } }

        /// <summary>A small picture per view type: its initial on a plain tile.</summary>
        public static Bitmap[] SeriesViewImages
        {
            get
            {
                return ViewTypes.Select(t =>
                {
                    var picture = new Bitmap(16, 16);
                    using (var g = Graphics.FromImage(picture))
                    using (var font = new Font(FontFamily.GenericSansSerif, 7))
                    {
                        g.Clear(Color.LightSteelBlue);
                        g.DrawString(t.ToString().Substring(0, 2), font, Brushes.Black, 0, 2);
                    }
                    return picture;
                }).ToArray();
            }
        }

        public static ViewType GetViewType(SeriesViewBase view)
        {
            return view.ViewType;
        }
    }
}

namespace DevExpress.XtraCharts.Printing
{
    public enum PrintSizeMode
    {
        None,
        Stretch,
        Zoom
    }
}

namespace DevExpress.Charts.Native
{
    /// <summary>The converter the property grid shows object-valued properties with.</summary>
    public class ObjectTypeConverter : TypeConverter
    {
    }
}
