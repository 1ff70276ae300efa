// Stand-in for DevExpress.XtraPrinting (commercial DevExpress library), what the pivot window prints with: the
// printing system's commands (export to a file chosen in a save dialog, print; a command handler may take a command
// over; a command may be hidden), the margins asked of BeforeMarginsChange as a document is laid out, the export
// options' preview settings saved to and restored from a stream, XLS and XLSX export to a stream, printing the pages
// to a printer, the preview's command bar, page header and footer areas (with the [Date Printed], [Time Printed],
// [User Name] and [Page #] fields filled in) and the user name the document names. A pivot grid prints its lines, a
// chart its picture with its points.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace DevExpress.XtraPrinting
{
    public enum PrintingSystemCommand
    {
        None,
        Print,
        PrintDirect,
        PageSetup,
        Customize,
        ExportPdf,
        ExportXls,
        ExportXlsx,
        ExportCsv,
        ExportHtm,
        ExportRtf,
        SendPdf,
        SendXls,
        SendXlsx,
        ClosePreview
    }

    public enum CommandVisibility
    {
        None,
        Toolbar,
        Menu,
        All
    }

    /// <summary>What shows a printing system's document (the preview).</summary>
    public interface IPrintControl
    {
        PrintingSystemBase PrintingSystem { get; }
    }

    /// <summary>Takes over commands of a printing system.</summary>
    public interface ICommandHandler
    {
        bool CanHandleCommand(PrintingSystemCommand command, IPrintControl printControl);
        void HandleCommand(PrintingSystemCommand command, object[] args, IPrintControl printControl, ref bool handled);
    }

    public enum MarginSide
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public class MarginsChangeEventArgs : EventArgs
    {
        internal MarginsChangeEventArgs(MarginSide side, float value)
        {
            Side = side;
            Value = value;
        }

        public MarginSide Side { get; }
        public float Value { get; set; }
    }

    public delegate void MarginsChangeEventHandler(object sender, MarginsChangeEventArgs e);

    public partial class PrintingSystemBase : IPrintControl
    {
        /// <summary>The user that documents name in their [User Name] field.</summary>
        static string userName = Environment.UserName;
        readonly List<ICommandHandler> handlers = new List<ICommandHandler>();
        readonly Dictionary<PrintingSystemCommand, CommandVisibility> visibility = new Dictionary<PrintingSystemCommand, CommandVisibility>();

        internal static string UserName { get { return userName; } }

        PrintingSystemBase IPrintControl.PrintingSystem { get { return this; } }

        public void SetCommandVisibility(PrintingSystemCommand command, CommandVisibility commandVisibility)
        {
            visibility[command] = commandVisibility;
        }

        internal bool Shows(PrintingSystemCommand command)
        {
            return !visibility.TryGetValue(command, out var shown) || shown != CommandVisibility.None;
        }

        public void AddCommandHandler(ICommandHandler handler)
        {
            handlers.Add(handler);
        }

        public void RemoveCommandHandler(ICommandHandler handler)
        {
            handlers.Remove(handler);
        }

        public void ExecCommand(PrintingSystemCommand command)
        {
            ExecCommand(command, this);
        }

        /// <summary>Runs a command for what shows the document: a handler that takes it, else the stand-in's own work.</summary>
        internal void ExecCommand(PrintingSystemCommand command, IPrintControl control)
        {
            bool handled = false;
            foreach (var handler in handlers.ToList())
                if (handler.CanHandleCommand(command, control))
                {
                    handler.HandleCommand(command, new object[0], control, ref handled);
                    if (handled) return;
                }
            var format = Formats.FirstOrDefault(f => f.Item1 == command);
            if (format != null)
                using (var dialog = new SaveFileDialog { Filter = format.Item2, InitialDirectory = ExportOptions.PrintPreview.DefaultDirectory, FileName = ExportOptions.PrintPreview.DefaultFileName })
                {
                    if (dialog.ShowDialog() != DialogResult.OK) return;
                    using (var stream = File.Create(dialog.FileName)) format.Item3(this, stream);
                }
            else if (command == PrintingSystemCommand.Print)
                using (var dialog = new PrintDialog())
                    if (dialog.ShowDialog() == DialogResult.OK) Print(dialog.PrinterSettings.PrinterName);
        }

        static readonly Tuple<PrintingSystemCommand, string, Action<PrintingSystemBase, Stream>>[] Formats =
        {
            Tuple.Create(PrintingSystemCommand.ExportPdf, "PDF (*.pdf)|*.pdf", (Action<PrintingSystemBase, Stream>)((p, s) => p.ExportOptions.Pdf.Export(p.Pages, s))),
            Tuple.Create(PrintingSystemCommand.ExportXls, "Excel (*.xls)|*.xls", (Action<PrintingSystemBase, Stream>)((p, s) => p.ExportToXls(s))),
            Tuple.Create(PrintingSystemCommand.ExportXlsx, "Excel (*.xlsx)|*.xlsx", (Action<PrintingSystemBase, Stream>)((p, s) => p.ExportToXlsx(s))),
            Tuple.Create(PrintingSystemCommand.ExportCsv, "CSV (*.csv)|*.csv", (Action<PrintingSystemBase, Stream>)((p, s) => p.ExportOptions.Csv.Export(p.Pages, s))),
            Tuple.Create(PrintingSystemCommand.ExportHtm, "HTML (*.html)|*.html", (Action<PrintingSystemBase, Stream>)((p, s) => p.ExportOptions.Html.Export(p.Pages, s))),
            Tuple.Create(PrintingSystemCommand.ExportRtf, "RTF (*.rtf)|*.rtf", (Action<PrintingSystemBase, Stream>)((p, s) => p.ExportOptions.Rtf.Export(p.Pages, s)))
        };

        /// <summary>The document as an Excel 2003 XML workbook (one sheet: each page's captions and rows; numbers as numbers).</summary>
        public void ExportToXls(Stream stream)
        {
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var rows = Pages.SelectMany(p => (p.Captions == null ? new object[0][] : new[] { p.Captions.ToArray<object>() }).Concat(p.Rows));
            new XDocument(new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""),
                new XElement(ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", ss),
                    new XElement(ss + "Worksheet", new XAttribute(ss + "Name", ExportOptions.Xlsx.SheetName),
                        new XElement(ss + "Table", rows.Select(r => new XElement(ss + "Row", r.Select(v => new XElement(ss + "Cell",
                            new XElement(ss + "Data", new XAttribute(ss + "Type", v is IConvertible && !(v is string) && !(v is DateTime) && !(v is bool) && !(v is DBNull) ? "Number" : "String"),
                                v is IConvertible c && !(v is string) && !(v is DateTime) && !(v is bool) && !(v is DBNull) ? c.ToString(System.Globalization.CultureInfo.InvariantCulture) : Page.Text(v)))))))))).Save(stream);
        }

        public void ExportToXlsx(Stream stream)
        {
            ExportOptions.Xlsx.Export(Pages, stream);
        }

        /// <summary>Prints the pages on the printer, one page a sheet.</summary>
        internal void Print(string printerName)
        {
            var pages = Pages.ToList();
            int next = 0;
            using (var document = new PrintDocument())
            {
                document.PrinterSettings.PrinterName = printerName;
                document.PrintPage += (s, e) =>
                {
                    if (next < pages.Count) pages[next++].Draw(e.Graphics);
                    e.HasMorePages = next < pages.Count;
                };
                document.Print();
            }
        }
    }

    public partial class PrintingSystem : ISupportInitialize
    {
        public PrintingSystem(IContainer container) : this()
        {
            container?.Add(this);
        }

        public event MarginsChangeEventHandler BeforeMarginsChange;

        /// <summary>The margins a document is laid out with: each side as BeforeMarginsChange leaves it.</summary>
        internal Margins AskMargins(Margins margins)
        {
            if (margins == null) return null;
            Func<MarginSide, int, int> ask = (side, value) =>
            {
                var e = new MarginsChangeEventArgs(side, value);
                BeforeMarginsChange?.Invoke(this, e);
                return (int)Math.Round(e.Value);
            };
            return new Margins(ask(MarginSide.Left, margins.Left), ask(MarginSide.Right, margins.Right), ask(MarginSide.Top, margins.Top), ask(MarginSide.Bottom, margins.Bottom));
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public partial class PrintableComponentLink
    {
        public PrintableComponentLink(IContainer container) : this()
        {
            container?.Add(this);
        }

        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);

        public PrintingSystemBase PrintingSystemBase
        {
            get { return PrintingSystem; }
            set { PrintingSystem = value as PrintingSystem; }
        }
    }

    public partial class ExportOptions
    {
        public PrintPreviewExportOptions PrintPreview { get; } = new PrintPreviewExportOptions();

        /// <summary>Writes the preview settings and the options of the formats that have some, as XML.</summary>
        public void SaveToStream(Stream stream)
        {
            new XElement("ExportOptions",
                new XElement("PrintPreview", typeof(PrintPreviewExportOptions).GetProperties().Select(p => new XElement(p.Name, p.GetValue(PrintPreview, null)))),
                new XElement("CsvSeparator", Csv.Separator), new XElement("XlsxSheetName", Xlsx.SheetName)).Save(stream);
        }

        /// <summary>Reads back what SaveToStream wrote (from the start of the stream).</summary>
        public void RestoreFromStream(Stream stream)
        {
            if (stream.CanSeek) stream.Seek(0, SeekOrigin.Begin);
            var options = XElement.Load(stream);
            foreach (var p in typeof(PrintPreviewExportOptions).GetProperties())
            {
                var value = options.Element("PrintPreview").Element(p.Name);
                if (value != null) p.SetValue(PrintPreview, TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString(value.Value), null);
            }
            Csv.Separator = (string)options.Element("CsvSeparator") ?? Csv.Separator;
            Xlsx.SheetName = (string)options.Element("XlsxSheetName") ?? Xlsx.SheetName;
        }
    }

    public class PrintPreviewExportOptions
    {
        public bool ShowOptionsBeforeExport { get; set; } = true;
        public PrintingSystemCommand DefaultExportFormat { get; set; } = PrintingSystemCommand.ExportPdf;
        public PrintingSystemCommand DefaultSendFormat { get; set; } = PrintingSystemCommand.SendPdf;
        public string DefaultDirectory { get; set; } = "";
        public string DefaultFileName { get; set; } = "Document";
    }

    public partial class PrintTool
    {
        /// <summary>The ribbon preview; the stand-in's preview is the bar one.</summary>
        public Form PreviewRibbonForm { get { return null; } }

        /// <summary>Called with the preview form before it is shown.</summary>
        protected virtual void BeforeShowPreview(XtraForm form, UserLookAndFeel lookAndFeel)
        {
        }

        /// <summary>Prints the printing system's document on the printer.</summary>
        public void Print(string printerName)
        {
            PrintingSystem.Print(printerName);
        }
    }

    public partial class PrintPreviewForm : IPrintControl
    {
        BarDockControl barDock;

        protected override void OnLoad(EventArgs e)
        {
            if (barDock == null)
            {
                barDock = new BarDockControl { Dock = DockStyle.Top };
                Controls.Add(barDock);
                PrintBarManager.DockControls.Add(barDock);
                PrintBarManager.Form = this;
                PrintBarManager.Commands(this);
                PrintBarManager.Bars[0].DockStyle = BarDockStyle.Top;
                PrintBarManager.UpdateCommands();
                PrintBarManager.Bars[0].Show(PrintBarManager);
            }
            base.OnLoad(e);
        }
    }

    public partial class PrintBarManager
    {
        static readonly Tuple<PrintingSystemCommand, string>[] CommandCaptions =
        {
            Tuple.Create(PrintingSystemCommand.Print, "Drukuj..."), Tuple.Create(PrintingSystemCommand.Customize, "Dostosuj"),
            Tuple.Create(PrintingSystemCommand.ExportPdf, "PDF"), Tuple.Create(PrintingSystemCommand.ExportXls, "XLS"),
            Tuple.Create(PrintingSystemCommand.ExportXlsx, "XLSX"), Tuple.Create(PrintingSystemCommand.ExportCsv, "CSV"),
            Tuple.Create(PrintingSystemCommand.ExportHtm, "HTML"), Tuple.Create(PrintingSystemCommand.ExportRtf, "RTF"),
            Tuple.Create(PrintingSystemCommand.ClosePreview, "Zamknij")
        };
        readonly Dictionary<PrintingSystemCommand, BarItem> commands = new Dictionary<PrintingSystemCommand, BarItem>();
        PrintPreviewForm preview;

        /// <summary>The preview's buttons, one a command, on its first bar (made once).</summary>
        internal void Commands(PrintPreviewForm form)
        {
            if (form != null) preview = form;
            if (commands.Count > 0) return;
            foreach (var command in CommandCaptions)
            {
                var item = Items.CreateButton(command.Item2);
                var which = command.Item1;
                item.ItemClick += (s, e) =>
                {
                    if (which == PrintingSystemCommand.ClosePreview) preview?.Close();
                    else preview?.PrintingSystem?.ExecCommand(which, preview);
                };
                commands[which] = item;
                Bars[0].LinksPersistInfo.Add(new LinkPersistInfo(item));
            }
            GC.KeepAlive(Bars[0].ItemLinks); // the links are made now, so that each command's item has its link
        }

        public BarItem GetBarItemByCommand(PrintingSystemCommand command)
        {
            Commands(null);
            return commands.TryGetValue(command, out var item) ? item : null;
        }

        /// <summary>Shows the buttons of the commands the printing system shows.</summary>
        public void UpdateCommands()
        {
            Commands(null);
            foreach (var command in commands)
                command.Value.Visibility = preview?.PrintingSystem?.Shows(command.Key) == false ? BarItemVisibility.Never : BarItemVisibility.Always;
        }
    }

    public enum BrickAlignment
    {
        None,
        Near,
        Center,
        Far
    }

    /// <summary>A page's header or footer: up to three texts (left, centre, right).</summary>
    public class PageArea
    {
        public PageArea()
        {
        }

        public PageArea(string[] content, Font font, BrickAlignment lineAlignment)
        {
            Content.AddRange(content);
            Font = font;
            LineAlignment = lineAlignment;
        }

        public StringCollection Content { get; } = new StringCollection();
        public Font Font { get; set; } = Control.DefaultFont;
        public BrickAlignment LineAlignment { get; set; }

        /// <summary>The texts with their fields filled in.</summary>
        internal string[] Texts(int page)
        {
            return Content.Cast<string>().Select(t => (t ?? "").Replace("[Date Printed]", DateTime.Now.ToShortDateString())
                .Replace("[Time Printed]", DateTime.Now.ToShortTimeString()).Replace("[User Name]", PrintingSystemBase.UserName)
                .Replace("[Page #]", page.ToString())).ToArray();
        }
    }

    public class PageHeaderArea : PageArea
    {
        public PageHeaderArea()
        {
        }

        public PageHeaderArea(string[] content, Font font, BrickAlignment lineAlignment) : base(content, font, lineAlignment)
        {
        }
    }

    public class PageFooterArea : PageArea
    {
        public PageFooterArea()
        {
        }

        public PageFooterArea(string[] content, Font font, BrickAlignment lineAlignment) : base(content, font, lineAlignment)
        {
        }
    }

    public class PageHeaderFooter
    {
        public PageHeaderFooter(PageHeaderArea header, PageFooterArea footer)
        {
            Header = header ?? new PageHeaderArea();
            Footer = footer ?? new PageFooterArea();
        }

        public PageHeaderArea Header { get; }
        public PageFooterArea Footer { get; }
    }

    public partial class Page
    {
        /// <summary>A printed component's page set on a sheet: the margins around it, the header above, the footer below.
        /// Its data are the header's texts, the page's (captions first) and the footer's.</summary>
        internal static Page OnSheet(Page page, Margins margins, PageHeaderFooter headerFooter, int number)
        {
            string[] header = headerFooter?.Header.Texts(number) ?? new string[0], footer = headerFooter?.Footer.Texts(number) ?? new string[0];
            int line = Control.DefaultFont.Height * 2;
            var rows = new List<object[]>();
            if (header.Any(t => t != "")) rows.Add(header);
            rows.AddRange(page.TextRows);
            if (footer.Any(t => t != "")) rows.Add(footer);
            var size = new Size(margins.Left + page.Size.Width + margins.Right, margins.Top + line + page.Size.Height + line + margins.Bottom);
            return new Page(rows, size, g =>
            {
                g.FillRectangle(Brushes.White, 0, 0, size.Width, size.Height);
                g.DrawRectangle(Pens.Gray, 0, 0, size.Width - 1, size.Height - 1);
                Texts(g, header, new Rectangle(margins.Left, margins.Top / 2, page.Size.Width, line));
                var state = g.Save();
                g.TranslateTransform(margins.Left, margins.Top + line);
                page.Draw(g);
                g.Restore(state);
                Texts(g, footer, new Rectangle(margins.Left, size.Height - margins.Bottom / 2 - line, page.Size.Width, line));
            });
        }

        static void Texts(Graphics g, string[] texts, Rectangle area)
        {
            var placing = new[] { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
            for (int i = 0; i < texts.Length && i < 3; i++)
                using (var format = new StringFormat { Alignment = placing[i] })
                    g.DrawString(texts[i], Control.DefaultFont, Brushes.Black, area, format);
        }
    }
}

namespace DevExpress.XtraPrinting.Localization
{
    public enum PreviewStringId
    {
        PageHeader_CurrentDateTime
    }

    /// <summary>The texts of the printing part; the header/footer texts hold fields filled in as a page is printed.</summary>
    public class PreviewLocalizer
    {
        public static PreviewLocalizer Active { get; } = new PreviewLocalizer();

        public string GetLocalizedString(PreviewStringId id)
        {
            return "[Date Printed] [Time Printed]";
        }
    }
}

namespace DevExpress.XtraPrintingLinks
{
    using DevExpress.XtraPrinting;

    /// <summary>A link made of other links: its document is their pages, one after another, each on a sheet of the
    /// composite's margins (asked of the printing system's BeforeMarginsChange) with its page header and footer;
    /// BeforeCreateAreas comes first.</summary>
    public partial class CompositeLink : LinkBase
    {
        LinkCollection links;

        public CompositeLink()
        {
        }

        public CompositeLink(PrintingSystem printingSystem) : this()
        {
            PrintingSystem = printingSystem;
        }

        public CompositeLink(IContainer container) : this()
        {
            container?.Add(this);
        }

        public LinkCollection Links { get { return links ?? (links = new LinkCollection(null)); } }
        public bool Landscape { get; set; }
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public LinkBase Owner { get; set; }
        public object PageHeaderFooter { get; set; }

        public PrintingSystemBase PrintingSystemBase
        {
            get { return PrintingSystem; }
            set { PrintingSystem = value as PrintingSystem; }
        }

        public event EventHandler BeforeCreateAreas;

        internal override IEnumerable<Page> CreatePages()
        {
            BeforeCreateAreas?.Invoke(this, EventArgs.Empty);
            Margins = PrintingSystem?.AskMargins(Margins) ?? Margins;
            int number = 0;
            return Links.SelectMany(l => l.CreatePages()).ToList().Select(p => Page.OnSheet(p, Margins, PageHeaderFooter as PageHeaderFooter, ++number)).ToList();
        }
    }
}
