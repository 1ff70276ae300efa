/*
 * Pairs a VAT number with a date; there is no parameterless constructor, so both values are
 * supplied at creation.
 */
using System;

namespace PrilaDex.Lorvomex.Online.Services.Client.DTO
{
    public class VatData
    {
        public VatData(string vatNumber, DateTime date)
        {
            VatNumber = vatNumber;
            Date = date;
        }
        public string VatNumber { get; set; }
        public DateTime Date { get; set; }
    }
}
