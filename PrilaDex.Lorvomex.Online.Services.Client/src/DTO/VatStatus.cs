/*
 * Codes for a VAT registration status, with NotInCache fixed at 999 rather than following on in
 * sequence.
 */
namespace PrilaDex.Lorvomex.Online.Services.Client.DTO
{
public enum VatStatus
{
    Unknown,
    NotRegistered,
    RegisteredActive,
    RegisteredExempt,
    NotInCache = 999
}
}
