// Stand-in for DevExpress.XtraReports.UI.XtraReport (commercial DevExpress library): a report of bands holding
// printed controls, with page size, margins and named styles. CreateDocument raises each control's BeforePrint
// (where a report fills its texts) and lays the bands out on one page: the stand-in has no data source, so the
// detail band prints once. The page, in the report's printing system, is drawn by the print tool's preview.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit
    {
        TenthsOfAMillimeter
    }

    public partial class XtraReport : Component, IReport, ISupportInitialize
    {
        public BandCollection Bands { get; } = new BandCollection();
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
        /// <summary>Report units per inch.</summary>
        public float Dpi { get; set; } = 100F;
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public int PageWidth { get; set; } = 827;
        public int PageHeight { get; set; } = 1169;
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public ReportUnit ReportUnit { get; set; }
        public float SnapGridSize { get; set; }
        public string Version { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void CreateDocument()
        {
            foreach (Band band in Bands)
                foreach (XRControl control in band.Controls)
                    control.Print();
            PrintingSystem.Pages.Clear();
            PrintingSystem.Pages.Add(new Page(PrintedRows(), PageSize, DrawPage));
        }

        internal Size PageSize { get { return Size.Round(new SizeF(PageWidth * Scale, PageHeight * Scale)); } }

        /// <summary>Pixels (96 per inch) per report unit.</summary>
        float Scale { get { return 96F / Dpi; } }

        /// <summary>Draws the page: the margin bands at the page's edges, the others one under the other between them.</summary>
        internal void DrawPage(Graphics g)
        {
            g.FillRectangle(Brushes.White, 0, 0, PageWidth * Scale, PageHeight * Scale);
            g.DrawRectangle(Pens.Gray, 0, 0, PageWidth * Scale, PageHeight * Scale);
            float y = 0;
            foreach (Band band in Bands.OrderBy(b => b.PrintOrder))
            {
                if (band is BottomMarginBand) y = PageHeight - Margins.Bottom;
                foreach (XRControl control in band.Controls)
                    control.Draw(g, this, new PointF(Margins.Left * Scale, y * Scale), Scale);
                y += band.HeightF;
            }
        }

        internal XRControlStyle FindStyle(string name)
        {
            return StyleSheet.FirstOrDefault(s => s.Name == name);
        }
    }

    public partial class BandCollection : Collection<Band>
    {
        public void AddRange(Band[] bands)
        {
            foreach (var band in bands) Add(band);
        }
    }

    public partial class XRControlStyleSheet : Collection<XRControlStyle>
    {
        public void AddRange(XRControlStyle[] styles)
        {
            foreach (var style in styles) Add(style);
        }
    }
}
