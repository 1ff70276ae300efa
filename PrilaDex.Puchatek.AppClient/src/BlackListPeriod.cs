/*
 * One blacklist interval; a null ToDate leaves the period open-ended.
 */
using System;

namespace PrilaDex.Puchatek.AppClient
{
    public class BlackListPeriod
    {
        public DateTime FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }
}
