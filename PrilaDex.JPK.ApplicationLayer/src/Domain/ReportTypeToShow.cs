using System;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The groups of report kinds that a caller of the parameters dialog offers; they add up.
    /// </summary>
    [Flags]
    public enum ReportTypeToShow
    {
        DeclarationsEditor = 1,
        Creator = 2,
        ReportsCreator = 4
    }
}
