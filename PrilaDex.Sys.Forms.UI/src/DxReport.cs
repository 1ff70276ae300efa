/*
 * Defines an A4 report layout with a company header in the top margin, a boxed title in the report
 * header, and program info with page numbers in the bottom margin, plus the plain data classes
 * that feed it. Each label's BeforePrint handler copies its value from Context into the label just
 * before the label renders, so changes to the context made before printing still appear. Units are
 * tenths of a millimetre (Dpi 254): the page is 2100×2970 with margins 200, 200, 300 and 200, so
 * the usable width is 2100−200−200=1700, which matches the lines and the title label.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace PrilaDex.Sys.Forms.UI
{
    /// <summary>
    /// Groups the values the report prints. The BeforePrint handlers read Program, Firma and Raport
    /// without checks, so these three must be set before the report prints.
    /// </summary>
    public class DxReportContext
    {
        public DrukInfo Druk { get; set; }
        public FirmaInfo Firma { get; set; }
        public ProgramInfo Program { get; set; }
        public RaportInfo Raport { get; set; }
    }

    public class DrukInfo
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so every read of Fonty returns this
        /// same dictionary.
        /// </summary>
        private Dictionary<string, Font> mapFonty;

        public DrukInfo()
        {
            mapFonty = new Dictionary<string, Font>();
        }

        public bool Domyslna { get; set; }
        public string Drukarka { get; set; }
        public string Port { get; set; }
        public string Sterownik { get; set; }
        public Margins Marginesy { get; set; }
        public int LiczbaKopii { get; set; }
        
        /// <summary>
        /// No setter: callers add or remove fonts through the returned dictionary, and those
        /// changes land in this object's own map.
        /// </summary>
        public IDictionary<string, Font> Fonty 
        { 
            get { return this.mapFonty; } 
        }
    }

    public class RaportInfo
    {
        public int Id { get; set; }
        public string Nazwa { get; set; }
        public string Opis { get; set; }
        public string Podtytul { get; set; }
        public string Podsumowanie { get; set; }
    }

    public class FirmaInfo
    {
        public string Nazwa { get; set; }
        public string NIP { get; set; }
        public string AdresLinia1 { get; set; }
        public string AdresLinia2 { get; set; }
    }

    public class ProgramInfo
    {
        public string Nazwa { get; set; }
        public string Wersja { get; set; }
    }

    public class DxReport : XtraReport
    {
        #region Components

        private System.ComponentModel.IContainer components;
        
        public DetailBand Detail;

        /// <summary>
        /// Without arguments the report gets a sample context with Firma, Program and Raport filled
        /// in, so every handler has data. Druk stays null and Factory is null.
        /// </summary>
        public DxReport()
        {
            this.Factory = null;
            this.Context = new DxReportContext()
            {
                Firma = new FirmaInfo()
                {
                    Nazwa = "Firma demostracyjna",
                    NIP = "000-222-44-66",
                    AdresLinia1 = "ul. Sasankowa 123a",
                    AdresLinia2 = "02-345 Warszawa"
                },
                Program = new ProgramInfo()
                {
                    Nazwa = "Sage Lorvomex 2.0 Mała Księgowość",
                    Wersja = "2016.5"
                },
                Raport = new RaportInfo()
                {
                    Id = 0,
                    Nazwa = "Raport szczegółowy danych",
                    Opis = "od dnia 2015-01-01 do dnia 2015-01-01 z buforem"
                }
            };
            InitializeComponent();
        }

        /// <summary>
        /// Only the context itself is checked for null, and the check runs before any property is
        /// assigned.
        /// </summary>
        public DxReport(object factory, DxReportContext context)
        {
            if (context == null) throw new ArgumentNullException("context");

            this.Factory = factory;
            this.Context = context;
            InitializeComponent();
        }

        /// <summary>
        /// Joins name and version with a space after the prefix, for example "X" and "1.0" give
        /// "Druk: X 1.0". This replaces the design-time text "Druk: ".
        /// </summary>
        private void xrLabelProgram_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            ((XRLabel)sender).Text = String.Format("Druk: {0} {1}", Context.Program.Nazwa, Context.Program.Wersja);
        }

        /// <summary>
        /// This label sits in the top margin band, so the handler runs and refreshes the text on
        /// every page.
        /// </summary>
        private void xrLabelFirmaNazwa_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            ((XRLabel)sender).Text = Context.Firma.Nazwa;
        }

        /// <summary>
        /// Both address lines go into one single-line label, separated by a space.
        /// </summary>
        private void xrLabelFirmaAdres_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            ((XRLabel)sender).Text = String.Format("{0} {1}", Context.Firma.AdresLinia1, Context.Firma.AdresLinia2);
        }

        private void xrLabelFirmaNip_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            ((XRLabel)sender).Text = String.Format("NIP: {0}", Context.Firma.NIP);
        }

        /// <summary>
        /// The title label is in the ReportHeader band, so this text is set once, at the start of
        /// the report.
        /// </summary>
        private void xrLabelTytul_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            ((XRLabel)sender).Text = Context.Raport.Nazwa;
        }  

        /// <summary>
        /// Shared by all the BeforePrint handlers. Because the values are read when printing
        /// happens, replacing Context after construction still changes the output.
        /// </summary>
        protected DxReportContext Context
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as given and may be null, including from the parameterless constructor.
        /// </summary>
        protected object Factory
        {
            get;
            set;
        }

        #endregion Components

        /// <summary>
        /// Only the designer container is disposed here. The bands and controls belong to the
        /// report and are released through the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Wymagana metoda dla Projektanta — nie należy modyfikować
        /// zawartośc tej metody z edytorem kodu.
        /// </summary>
		private void InitializeComponent()
		{
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.xrLabelFirmaNip = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLineTop = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabelFirmaAdres = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelFirmaNazwa = new DevExpress.XtraReports.UI.XRLabel();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrPageInfoStrona = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrLabelProgram = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLineBottom = new DevExpress.XtraReports.UI.XRLine();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLabelTytul = new DevExpress.XtraReports.UI.XRLabel();
            this.xrStyleNaglowek = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrStyleStopka = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrStyleTekst = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrStyleKwota = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrStyleTytul = new DevExpress.XtraReports.UI.XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 553F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            this.TopMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelFirmaNip,
            this.xrLineTop,
            this.xrLabelFirmaAdres,
            this.xrLabelFirmaNazwa});
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 300F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabelFirmaNip
            // 
            this.xrLabelFirmaNip.Dpi = 254F;
            this.xrLabelFirmaNip.LocationFloat = new DevExpress.Utils.PointFloat(0F, 240F);
            this.xrLabelFirmaNip.Name = "xrLabelFirmaNip";
            this.xrLabelFirmaNip.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 5, 5, 254F);
            this.xrLabelFirmaNip.SizeF = new System.Drawing.SizeF(1000F, 50F);
            this.xrLabelFirmaNip.StyleName = "xrStyleStopka";
            this.xrLabelFirmaNip.StylePriority.UsePadding = false;
            this.xrLabelFirmaNip.Text = "NIP firmy";
            this.xrLabelFirmaNip.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrLabelFirmaNip_BeforePrint);
            // 
            // xrLineTop
            // 
            this.xrLineTop.Dpi = 254F;
            this.xrLineTop.LineWidth = 4;
            this.xrLineTop.LocationFloat = new DevExpress.Utils.PointFloat(0F, 110F);
            this.xrLineTop.Name = "xrLineTop";
            this.xrLineTop.SizeF = new System.Drawing.SizeF(1700F, 20F);
            // 
            // xrLabelFirmaAdres
            // 
            this.xrLabelFirmaAdres.Dpi = 254F;
            this.xrLabelFirmaAdres.LocationFloat = new DevExpress.Utils.PointFloat(0F, 190F);
            this.xrLabelFirmaAdres.Name = "xrLabelFirmaAdres";
            this.xrLabelFirmaAdres.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 5, 5, 254F);
            this.xrLabelFirmaAdres.SizeF = new System.Drawing.SizeF(1000F, 50F);
            this.xrLabelFirmaAdres.StyleName = "xrStyleStopka";
            this.xrLabelFirmaAdres.StylePriority.UsePadding = false;
            this.xrLabelFirmaAdres.Text = "Adres firmy";
            this.xrLabelFirmaAdres.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrLabelFirmaAdres_BeforePrint);
            // 
            // xrLabelFirmaNazwa
            // 
            this.xrLabelFirmaNazwa.Dpi = 254F;
            this.xrLabelFirmaNazwa.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xrLabelFirmaNazwa.LocationFloat = new DevExpress.Utils.PointFloat(0F, 130F);
            this.xrLabelFirmaNazwa.Name = "xrLabelFirmaNazwa";
            this.xrLabelFirmaNazwa.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 5, 5, 254F);
            this.xrLabelFirmaNazwa.SizeF = new System.Drawing.SizeF(1000F, 60F);
            this.xrLabelFirmaNazwa.StyleName = "xrStyleStopka";
            this.xrLabelFirmaNazwa.StylePriority.UseFont = false;
            this.xrLabelFirmaNazwa.Text = "Nazwa firmy";
            this.xrLabelFirmaNazwa.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrLabelFirmaNazwa_BeforePrint);
            // 
            // BottomMargin
            // 
            this.BottomMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageInfoStrona,
            this.xrLabelProgram,
            this.xrLineBottom});
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 200F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPageInfoStrona
            // 
            this.xrPageInfoStrona.Dpi = 254F;
            this.xrPageInfoStrona.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xrPageInfoStrona.Format = "Strona: {0} z {1}";
            this.xrPageInfoStrona.LocationFloat = new DevExpress.Utils.PointFloat(1400F, 20F);
            this.xrPageInfoStrona.Name = "xrPageInfoStrona";
            this.xrPageInfoStrona.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfoStrona.SizeF = new System.Drawing.SizeF(300F, 50F);
            this.xrPageInfoStrona.StyleName = "xrStyleStopka";
            this.xrPageInfoStrona.StylePriority.UseFont = false;
            this.xrPageInfoStrona.StylePriority.UsePadding = false;
            this.xrPageInfoStrona.StylePriority.UseTextAlignment = false;
            this.xrPageInfoStrona.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabelProgram
            // 
            this.xrLabelProgram.Dpi = 254F;
            this.xrLabelProgram.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xrLabelProgram.LocationFloat = new DevExpress.Utils.PointFloat(0F, 20F);
            this.xrLabelProgram.Name = "xrLabelProgram";
            this.xrLabelProgram.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabelProgram.SizeF = new System.Drawing.SizeF(1000F, 50F);
            this.xrLabelProgram.StyleName = "xrStyleStopka";
            this.xrLabelProgram.StylePriority.UseFont = false;
            this.xrLabelProgram.Text = "Druk: ";
            this.xrLabelProgram.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrLabelProgram_BeforePrint);
            // 
            // xrLineBottom
            // 
            this.xrLineBottom.Dpi = 254F;
            this.xrLineBottom.LineWidth = 4;
            this.xrLineBottom.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLineBottom.Name = "xrLineBottom";
            this.xrLineBottom.SizeF = new System.Drawing.SizeF(1700F, 20F);
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelTytul});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 100F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrLabelTytul
            // 
            this.xrLabelTytul.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrLabelTytul.Dpi = 254F;
            this.xrLabelTytul.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabelTytul.Name = "xrLabelTytul";
            this.xrLabelTytul.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabelTytul.SizeF = new System.Drawing.SizeF(1700F, 100F);
            this.xrLabelTytul.StyleName = "xrStyleTytul";
            this.xrLabelTytul.StylePriority.UseBorders = false;
            this.xrLabelTytul.Text = "xrLabelTytul";
            this.xrLabelTytul.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrLabelTytul_BeforePrint);
            // 
            // xrStyleNaglowek
            // 
            this.xrStyleNaglowek.BackColor = System.Drawing.Color.Gainsboro;
            this.xrStyleNaglowek.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xrStyleNaglowek.Name = "xrStyleNaglowek";
            this.xrStyleNaglowek.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 5, 5, 254F);
            this.xrStyleNaglowek.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrStyleStopka
            // 
            this.xrStyleStopka.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xrStyleStopka.Name = "xrStyleStopka";
            this.xrStyleStopka.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 5, 5, 254F);
            // 
            // xrStyleTekst
            // 
            this.xrStyleTekst.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xrStyleTekst.Name = "xrStyleTekst";
            this.xrStyleTekst.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 5, 5, 254F);
            // 
            // xrStyleKwota
            // 
            this.xrStyleKwota.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xrStyleKwota.Name = "xrStyleKwota";
            this.xrStyleKwota.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 5, 5, 254F);
            this.xrStyleKwota.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrStyleTytul
            // 
            this.xrStyleTytul.BackColor = System.Drawing.Color.Gainsboro;
            this.xrStyleTytul.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xrStyleTytul.Name = "xrStyleTytul";
            this.xrStyleTytul.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 5, 5, 254F);
            this.xrStyleTytul.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // DxReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader});
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(200, 200, 300, 200);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 10F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrStyleNaglowek,
            this.xrStyleStopka,
            this.xrStyleTekst,
            this.xrStyleKwota,
            this.xrStyleTytul});
            this.Version = "14.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}

        #endregion

        /// <summary>
        /// Controls and bands are protected so derived reports can reach them. Styles are private,
        /// so controls refer to them only through StyleName.
        /// </summary>
        protected XRLabel xrLabelFirmaAdres;
        protected XRLabel xrLabelFirmaNazwa;
        protected XRPageInfo xrPageInfoStrona;
        protected XRLabel xrLabelProgram;
        protected ReportHeaderBand ReportHeader;
        protected XRLine xrLineTop;
        protected XRLine xrLineBottom;
        protected XRLabel xrLabelTytul;
        protected XRLabel xrLabelFirmaNip;
        private XRControlStyle xrStyleTekst;
        private XRControlStyle xrStyleKwota;
        private XRControlStyle xrStyleTytul;
        private XRControlStyle xrStyleNaglowek;
        private XRControlStyle xrStyleStopka;
        protected BottomMarginBand BottomMargin;
        protected TopMarginBand TopMargin;
    }
}
