// Stand-in for DevExpress.XtraReports.IReport (commercial DevExpress library): a report that a print tool previews.
namespace DevExpress.XtraReports
{
    public interface IReport
    {
        void CreateDocument();
    }
}
