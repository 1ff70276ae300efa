// Stand-in for DevExpress.XtraGrid.GridControl printing (commercial DevExpress library): the grid prints its main
// view's rows, and shows them in the print preview.
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid
{
    public partial class GridControl : IPrintable
    {
        /// <summary>The printing part of the library is there (in the stand-in, always).</summary>
        public bool IsPrintingAvailable { get { return true; } }

        /// <summary>Prints the grid into a new document and shows it in the print preview (not modal).</summary>
        public void ShowPrintPreview()
        {
            var link = new PrintableComponentLink(new PrintingSystem()) { Component = this };
            link.CreateDocument();
            new PrintPreviewForm { PrintingSystem = link.PrintingSystem }.Show();
        }

        Page IPrintable.CreatePage()
        {
            return ((GridView)MainView).CreatePage();
        }
    }
}
