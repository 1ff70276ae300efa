// Stand-in for DevExpress.XtraReports.IReport (commercial DevExpress library): a report that a print tool previews.
namespace DevExpress.XtraReports
{
    public interface IReport
    {
        /// <summary>The printing system that holds the report's document.</summary>
        XtraPrinting.PrintingSystemBase PrintingSystemBase { get; }
        void CreateDocument();
    }
}
