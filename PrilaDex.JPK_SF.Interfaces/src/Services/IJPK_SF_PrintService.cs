/*
 * Declares print options and printing actions. The options cover selected sheets as tuples,
 * skipped columns, margins, orientation, paper type, scale, centering and header and footer texts,
 * and CopyFrom takes them from another instance. Showing options, page setup, preview and printing
 * each have a matching Can query.
 */
using System;
using System.Collections.Generic;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IJPK_SF_PrintCustomOptions
    {
        IEnumerable<Tuple<string, bool, int>> SelectedSheets { get; set; }
        string[] SkipedColumns { get; set; }
        // Page Setup
        bool AdjustSheetFormatToPaperWidth { get; set; }
        bool UseOptionsToAllSheets { get; set; }
        float LeftMargin { get; set; }
        float TopMargin { get; set; }
        float RightMargin { get; set; }
        float BottomMargin { get; set; }
        float HeaderMargin { get; set; }
        float FooterMargin { get; set; }
        bool PortraitOrientation { get; set; }
        string PaperType { get; set; }
        int Scale { get; set; }
        bool CenterHorizontally { get; set; }
        bool CenterVertically { get; set; }
        string[] HeaderFooter { get; set; }
        void CopyFrom(IJPK_SF_PrintCustomOptions src);
    }

    public interface IJPK_SF_PrintService
    {
        void PrepeareToPrint();
        void ShowPrintOptions();
        bool CanShowPrintOptions();
        void ShowPageSetup();
        bool CanShowPageSetup();
        void PrintPreview();
        bool CanPrintPreview();
        void Print();
        bool CanPrint();
    }
}
