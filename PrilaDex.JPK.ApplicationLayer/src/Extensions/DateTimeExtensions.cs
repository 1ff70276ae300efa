/*
 * Pure static extension helpers with no shared state. Three compute month bounds and the quarter
 * of a DateTime, and one builds a one-line description of a Declaration from its Period.
 */
using System;
using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.JPK.ApplicationLayer.Extensions
{
    public static class DateTimeExtensions
    {
        public static DateTime GetFirstDayOfMonth(this DateTime date)
        {
            // The result is midnight of the first day, so any time of day in date is dropped.
            return new DateTime(date.Year, date.Month, 1);
        }

        public static DateTime GetLastDayOfMonth(this DateTime date)
        {
            // DaysInMonth handles leap years, so February of a leap year ends on the 29th. The
            // time is midnight.
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
        }

        /// <summary>
        /// 1 to 4.
        /// </summary>
        public static int GetQuarter(this DateTime date)
        {
            // Integer division groups months in threes. Month 1 gives 3/3 = 1, month 3 gives 5/3 =
            // 1, month 4 gives 6/3 = 2 and month 12 gives 14/3 = 4.
            return (date.Month + 2) / 3;
        }
    }

    public static class DeclarationExtension
    {
        public static string GetDescription(this Declaration declaration)
        {
            // The yyyy-MM pattern keeps only the year and month of Period.
            return string.Format("Deklaracja VAT za {0:yyyy-MM}", declaration.Period);
        }
    }
}
