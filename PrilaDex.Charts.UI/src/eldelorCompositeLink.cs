using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Klasa odpowiedzialna za wydruk/eksport komponentu składającego się z wielu CompositeLink
    /// </summary>
    public class eldelorCompositeLink : CompositeLink
    {
        #region Konstruktory

        /// <summary>
        /// Konstruktor bezparametrowy
        /// </summary>
        public eldelorCompositeLink()
        {
            // Every constructor applies the same defaults: landscape A4 with margins 40, 40, 60,
            // 85 (left, right, top, bottom) and no owner link.
            initializeDefaultSettings();
        }

        /// <summary>
        /// Konstruktor klasy przyjmujący obiekt PrintingSystem
        /// </summary>
        /// <param name="ps">System Drukowania</param>
        public eldelorCompositeLink(PrintingSystem ps)
            : base(ps)
        {
            initializeDefaultSettings();
        }

        /// <summary>
        /// Konstruktor klasy przyjmujący obiekt IContainer
        /// </summary>
        /// <param name="container">IContainer</param>
        public eldelorCompositeLink(IContainer container)
            : base(container)
        {
            initializeDefaultSettings();
        }

        #endregion Konstruktory

        #region Metody

        /// <summary>
        /// Inicjalizuje ustawienia domyślne ustawienia drukowania
        /// </summary>
        private void initializeDefaultSettings()
        {
            //Format W-poziomo
            Landscape = true;
            //Z-odpowiednie wartości
            Margins = new Margins(40, 40, 60, 85);
            //Brak linku nadrzędnego
            Owner = null;
            //Rozmiar arkusza - A4
            PaperKind = PaperKind.A4;
        }

        /// <summary>
        /// Tworzy dokument
        /// </summary>
        /// <param name="buildPagesInBackground">Wartość określająca czy w tle</param>
        public override void CreateDocument(bool buildPagesInBackground)
        {
            //Zapamiętaj ustawienia eksportu
            MemoryStream optionsStream = new MemoryStream();
            // The export options are saved before the document is built because building it can
            // change them; the stream is kept in memory and read back after the base call.
            PrintingSystem.ExportOptions.SaveToStream(optionsStream);

            // If the base call throws, the saved export options are not restored.
            base.CreateDocument(buildPagesInBackground);

            //Przywróć ustawienia eksportu
            optionsStream.Position = 0;
            PrintingSystem.ExportOptions.RestoreFromStream(optionsStream);
        }

        /// <summary>
        /// Generuje link dla drukowania/eksportu dla danego PolyMatrixa - wykorzystywana przez Framework
        /// </summary>
        public void CreateDocument(LinkBase[] links)
        {
            //Przypisanie PolyMatrixa
            Links.Clear();
            // The previous links are cleared first, so each call prints only the links passed in,
            // in the order given.
            Links.AddRange(links);

            //Generuj dokument PrintingSystemBase do podglądu wydruku i eksportu
            //(używany zarówno do wyświetlenia podglądu PolyMatrixa jak i jego eksportu)
            CreateDocument();
        }

        /// <summary>
        /// Obsługa przycisku "Dostosuj..." podglądu: ustawienia wydruku wykresu i tabeli z łączy; po OK lub Zastosuj
        /// dokument jest tworzony od nowa
        /// </summary>
        public void OnCustomizeItemClick(object sender, ItemClickEventArgs e)
        {
            using (formPrintPreviewCustomize form = new formPrintPreviewCustomize(Links))
            {
                form.CreateDocumentAction += () => CreateDocument();
                form.ShowDialog();
            }
        }

        #endregion Metody
    }
}
