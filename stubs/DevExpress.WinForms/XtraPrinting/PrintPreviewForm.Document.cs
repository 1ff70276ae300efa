// Stand-in for the DevExpress.XtraPrinting print preview (commercial DevExpress library): the preview of a printing
// system's document, its pages one under the other.
using System.Drawing;
using System.Linq;

namespace DevExpress.XtraPrinting
{
    public partial class PrintPreviewForm
    {
        const int PageGap = 20;
        PrintingSystemBase printingSystem;

        public PrintingSystemBase PrintingSystem
        {
            get { return printingSystem; }
            set
            {
                printingSystem = value;
                var pages = value.Pages.ToList();
                var size = new Size(pages.Select(p => p.Size.Width).DefaultIfEmpty(0).Max(), pages.Sum(p => p.Size.Height + PageGap));
                ShowPage(size, g =>
                {
                    foreach (var page in pages)
                    {
                        var state = g.Save();
                        page.Draw(g);
                        g.Restore(state);
                        g.TranslateTransform(0, page.Size.Height + PageGap);
                    }
                });
            }
        }
    }
}
