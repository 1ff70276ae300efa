// Stand-in for the DevExpress.XtraReports.UI bands and printed controls (commercial DevExpress library): labels,
// page numbers and lines placed in report units, and the named styles that they take their font, padding and
// alignment from where StylePriority says so.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public partial class XRControl : Component
    {
        public string Name { get; set; }
        public string Text { get; set; } = "";
        public Font Font { get; set; }
        public float Dpi { get; set; } = 100F;
        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public BorderSide Borders { get; set; }
        public string StyleName { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();

        /// <summary>Raised when the control is printed, before its text is laid out.</summary>
        public event PrintEventHandler BeforePrint;

        internal virtual void Print()
        {
            BeforePrint?.Invoke(this, new PrintEventArgs());
        }

        /// <summary>Draws the text in the control's bounds, offset by the band's origin, in pixels.</summary>
        internal virtual void Draw(Graphics g, XtraReport report, PointF origin, float scale)
        {
            var bounds = new RectangleF(origin.X + LocationFloat.X * scale, origin.Y + LocationFloat.Y * scale, SizeF.Width * scale, SizeF.Height * scale);
            XRControlStyle style = report.FindStyle(StyleName);
            if (style != null && !style.BackColor.IsEmpty)
                using (var brush = new SolidBrush(style.BackColor)) g.FillRectangle(brush, bounds);
            if (Borders == BorderSide.All) g.DrawRectangle(Pens.Black, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            PaddingInfo padding = StylePriority.UsePadding && style != null ? style.Padding : Padding;
            float dots = padding.Dpi > 0 ? 96F / padding.Dpi : 0;
            var text = RectangleF.FromLTRB(bounds.Left + padding.Left * dots, bounds.Top + padding.Top * dots, bounds.Right - padding.Right * dots, bounds.Bottom - padding.Bottom * dots);
            Font font = StylePriority.UseFont && style?.Font != null ? style.Font : Font ?? Control.DefaultFont;
            TextAlignment alignment = StylePriority.UseTextAlignment && style != null ? style.TextAlignment : TextAlignment;
            string name = alignment.ToString();
            using (var format = new StringFormat())
            {
                format.LineAlignment = name.StartsWith("Top") ? StringAlignment.Near : name.StartsWith("Middle") ? StringAlignment.Center : StringAlignment.Far;
                format.Alignment = name.EndsWith("Left") ? StringAlignment.Near : name.EndsWith("Center") ? StringAlignment.Center : StringAlignment.Far;
                g.DrawString(Text, font, Brushes.Black, text, format);
            }
        }
    }

    public partial class XRControlCollection : Collection<XRControl>
    {
        public void AddRange(XRControl[] controls)
        {
            foreach (var control in controls) Add(control);
        }
    }

    /// <summary>Which of the style's values win over the control's own.</summary>
    public partial class StylePriority
    {
        public bool UseFont { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
    }

    public partial class XRLabel : XRControl
    {
    }

    /// <summary>The page number: Format with {0} the page and {1} the number of pages.</summary>
    public partial class XRPageInfo : XRControl
    {
        public string Format { get; set; } = "{0}";

        internal override void Print()
        {
            // Every page is printed as page 1 of 1 in this stub. In DevExpress XtraReports,
            // XRPageInfo shows the actual page number and page count of the printed document.
            Text = string.Format(Format, 1, 1);
            base.Print();
        }
    }

    public partial class XRLine : XRControl
    {
        public int LineWidth { get; set; } = 1;

        internal override void Draw(Graphics g, XtraReport report, PointF origin, float scale)
        {
            float y = origin.Y + (LocationFloat.Y + SizeF.Height / 2) * scale;
            using (var pen = new Pen(Color.Black, Math.Max(1F, LineWidth * scale)))
                g.DrawLine(pen, origin.X + LocationFloat.X * scale, y, origin.X + (LocationFloat.X + SizeF.Width) * scale, y);
        }
    }

    public partial class XRControlStyle : Component
    {
        public string Name { get; set; }
        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
    }

    /// <summary>A horizontal strip of the report; the bands print in the order of their kind.</summary>
    public partial class Band : XRControl
    {
        public XRControlCollection Controls { get; } = new XRControlCollection();
        public float HeightF { get; set; }
        internal virtual int PrintOrder { get { return 2; } }
    }

    public partial class TopMarginBand : Band
    {
        internal override int PrintOrder { get { return 0; } }
    }

    public partial class ReportHeaderBand : Band
    {
        internal override int PrintOrder { get { return 1; } }
    }

    public partial class DetailBand : Band
    {
    }

    public partial class BottomMarginBand : Band
    {
        internal override int PrintOrder { get { return 3; } }
    }
}
