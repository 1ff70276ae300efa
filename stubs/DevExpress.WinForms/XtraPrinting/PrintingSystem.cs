// Stand-in for the DevExpress.XtraPrinting document model (commercial DevExpress library): a printing system holds a
// document's pages, the links that create them and the export options. A link prints a component (IPrintable) into
// its printing system; a page holds the printed data as rows of cell values (the column captions first, where the
// component has columns) and draws itself for the preview. The stand-in does not break a document into paper pages:
// a printed component gives one page, as long as its data.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    public partial class PrintingSystemBase : Component
    {
        public PageList Pages { get; } = new PageList();
        public ExportOptions ExportOptions { get; } = new ExportOptions();

        /// <summary>Writes the pages to a file in the format of the options.</summary>
        internal void Export(string path, ExportOptionsBase options)
        {
            using (var stream = File.Create(path)) options.Export(Pages, stream);
        }
    }

    public partial class PrintingSystem : PrintingSystemBase
    {
        public PrintingSystem()
        {
            Links = new LinkCollection(this);
        }

        public LinkCollection Links { get; }
    }

    public partial class PageList : Collection<Page>
    {
        public void AddRange(IEnumerable<Page> pages)
        {
            foreach (var page in pages.ToList()) Add(page);
        }
    }

    /// <summary>A printed page: the data as rows of cell values, with the column captions where there are columns.</summary>
    public partial class Page
    {
        const int Margin = 40, CellPadding = 4;
        readonly Action<Graphics> draw;
        Size size;

        /// <summary>A page that draws its data as a table.</summary>
        internal Page(IList<string> captions, IList<object[]> rows)
        {
            Captions = captions;
            Rows = rows;
        }

        /// <summary>A page of the given size in pixels that draws itself; its data are the rows.</summary>
        internal Page(IList<object[]> rows, Size size, Action<Graphics> draw)
        {
            Rows = rows;
            this.size = size;
            this.draw = draw;
        }

        /// <summary>The column captions; null where the data has no columns.</summary>
        internal IList<string> Captions { get; }
        internal IList<object[]> Rows { get; }

        /// <summary>The captions (where there are) and the rows, as texts.</summary>
        internal IEnumerable<string[]> TextRows
        {
            get
            {
                if (Captions != null) yield return Captions.ToArray();
                foreach (var row in Rows) yield return row.Select(Text).ToArray();
            }
        }

        /// <summary>The page's size in pixels.</summary>
        internal Size Size
        {
            get
            {
                if (draw == null && size.IsEmpty)
                {
                    int[] widths = ColumnWidths();
                    size = new Size(2 * Margin + Math.Max(widths.Sum(), 200), 2 * Margin + TextRows.Count() * RowHeight);
                }
                return size;
            }
        }

        /// <summary>The text of a value as a cell shows it (dates without the time).</summary>
        internal static string Text(object value)
        {
            return value is DateTime date ? date.ToShortDateString() : Convert.ToString(value);
        }

        static int RowHeight { get { return Control.DefaultFont.Height + 2 * CellPadding; } }

        int[] ColumnWidths()
        {
            var widths = new int[TextRows.Select(r => r.Length).DefaultIfEmpty(0).Max()];
            foreach (var row in TextRows)
                for (int i = 0; i < row.Length; i++)
                    widths[i] = Math.Max(widths[i], TextRenderer.MeasureText(row[i], Control.DefaultFont).Width + 2 * CellPadding);
            return widths;
        }

        /// <summary>Draws the page from its top left corner.</summary>
        internal void Draw(Graphics g)
        {
            if (draw != null)
            {
                draw(g);
                return;
            }
            g.FillRectangle(Brushes.White, 0, 0, Size.Width, Size.Height);
            g.DrawRectangle(Pens.Gray, 0, 0, Size.Width, Size.Height);
            int[] widths = ColumnWidths();
            int y = Margin;
            using (var bold = new Font(Control.DefaultFont, FontStyle.Bold))
                foreach (var row in TextRows)
                {
                    int x = Margin;
                    for (int i = 0; i < row.Length; i++)
                    {
                        g.DrawRectangle(Pens.Gray, x, y, widths[i], RowHeight);
                        g.DrawString(row[i], Captions != null && y == Margin ? bold : Control.DefaultFont, Brushes.Black, x + CellPadding, y + CellPadding);
                        x += widths[i];
                    }
                    y += RowHeight;
                }
        }
    }

    /// <summary>A component that a link prints: it hands the page that shows its data.</summary>
    public interface IPrintable
    {
        Page CreatePage();
    }

    public abstract partial class LinkBase : Component
    {
        PrintingSystem printingSystem;

        public PrintingSystem PrintingSystem
        {
            get { return printingSystem; }
            set
            {
                if (printingSystem == value) return;
                printingSystem = value;
                if (value != null && !value.Links.Contains(this)) value.Links.Add(this);
            }
        }

        /// <summary>Prints into the printing system anew: its pages become this link's.</summary>
        public void CreateDocument()
        {
            CreateDocument(false);
        }

        public virtual void CreateDocument(bool buildPagesInBackground)
        {
            PrintingSystem.Pages.Clear();
            PrintingSystem.Pages.AddRange(CreatePages());
        }

        internal abstract IEnumerable<Page> CreatePages();
    }

    public partial class PrintableComponentLink : LinkBase
    {
        public PrintableComponentLink()
        {
        }

        public PrintableComponentLink(PrintingSystem printingSystem)
        {
            PrintingSystem = printingSystem;
        }

        /// <summary>The printed component: an IPrintable.</summary>
        public IComponent Component { get; set; }

        internal override IEnumerable<Page> CreatePages()
        {
            if (Component is IPrintable printable) yield return printable.CreatePage();
        }
    }

    /// <summary>The links of a printing system; a link added takes that printing system.</summary>
    public partial class LinkCollection : Collection<LinkBase>
    {
        readonly PrintingSystem owner;

        internal LinkCollection(PrintingSystem owner)
        {
            this.owner = owner;
        }

        public void AddRange(object[] links)
        {
            foreach (LinkBase link in links) Add(link);
        }

        protected override void InsertItem(int index, LinkBase link)
        {
            base.InsertItem(index, link);
            if (owner != null) link.PrintingSystem = owner;
        }
    }
}
