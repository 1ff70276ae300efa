// Stand-in for DevExpress.XtraPrinting.PrintTool (commercial DevExpress library): shows the document of a printing
// system in the print preview form.
using System;

namespace DevExpress.XtraPrinting
{
    public partial class PrintTool : IDisposable
    {
        public PrintTool(PrintingSystemBase printingSystem)
        {
            PrintingSystem = printingSystem;
            PreviewForm.PrintingSystem = printingSystem;
        }

        public PrintingSystemBase PrintingSystem { get; }
        public PrintPreviewForm PreviewForm { get; } = new PrintPreviewForm();

        /// <summary>Creates the document where the tool has one to create, and shows its pages in the preview, modal.</summary>
        public void ShowPreviewDialog()
        {
            CreateDocument();
            OnBeforeShowPreview();
            PreviewForm.ShowDialog();
        }

        internal virtual void CreateDocument()
        {
        }

        internal virtual void OnBeforeShowPreview()
        {
            BeforeShowPreview(PreviewForm, LookAndFeel.UserLookAndFeel.Default);
        }

        public void Dispose()
        {
            PreviewForm.Dispose();
        }
    }
}
