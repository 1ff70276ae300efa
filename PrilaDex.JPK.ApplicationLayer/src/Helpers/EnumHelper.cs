using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.JPK.ApplicationLayer.Helpers
{
    public static class EnumHelper
    {
        /// <summary>
        /// The system code (without variant) that a file of this kind carries, such as "JPK_V7K"
        /// for JPK_V7D; both JPK_FA kinds give "JPK_FA".
        /// </summary>
        public static string GetSystemCode(ReportType reportType)
        {
            switch (reportType)
            {
                case ReportType.JPK_V7D: return "JPK_V7K";
                case ReportType.FAS:
                case ReportType.FAZ: return "JPK_FA";
                case ReportType.FASRA: return "JPK_FA_RR";
                default: return reportType.ToString();
            }
        }
    }
}
