using System.ComponentModel;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The invoice date that picks the documents of a JPK_FA period (sales or purchase).
    /// </summary>
    public enum DateType
    {
        None = 0,
        [Description("Data operacji")]
        OperationDate,
        [Description("Data wystawienia")]
        IssueDate,
        [Description("Data sprzedaży")]
        SaleDate,
        [Description("Data otrzymania")]
        ReceiptDate,
        [Description("Data rejestracji")]
        RegistrationDate
    }
}
