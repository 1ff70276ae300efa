/*
 * Json.NET date converter whose format string writes dates as year-month-day, dropping the time of
 * day.
 */
using Newtonsoft.Json.Converters;

namespace PrilaDex.PWF.Defs
{
    public class JsonDateTimeConverter : IsoDateTimeConverter
    {
        public JsonDateTimeConverter()
        {
            base.DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
