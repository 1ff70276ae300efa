// Stand-in for the DevExpress.XtraPrinting print preview (commercial DevExpress library): a form that shows the
// created page of a document, with the bar manager of its toolbars.
using System;
using System.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace DevExpress.XtraPrinting
{
    public partial class PrintPreviewForm : XtraForm
    {
        const int PageMargin = 20;
        Action<Graphics> drawPage;

        public PrintPreviewForm()
        {
            Text = "Podgląd wydruku";
            AutoScroll = true;
            BackColor = SystemColors.AppWorkspace;
            Size = new Size(900, 700);
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        }

        public PrintBarManager PrintBarManager { get; } = new PrintBarManager();

        /// <summary>Shows a page of the given size in pixels, drawn from its top left corner.</summary>
        internal void ShowPage(Size size, Action<Graphics> draw)
        {
            drawPage = draw;
            AutoScrollMinSize = size + new Size(2 * PageMargin, 2 * PageMargin);
            Invalidate();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            if (drawPage == null) return;
            e.Graphics.TranslateTransform(AutoScrollPosition.X + PageMargin, AutoScrollPosition.Y + PageMargin);
            drawPage(e.Graphics);
        }
    }

    /// <summary>The bar manager of the preview; it holds the preview's toolbar.</summary>
    public partial class PrintBarManager : BarManager
    {
        public PrintBarManager()
        {
            Bars.Add(new Bar());
        }
    }
}
