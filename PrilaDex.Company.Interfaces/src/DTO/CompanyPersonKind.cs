namespace PrilaDex.Company.Interfaces.DTO
{
    /// <summary>
    /// Whether the company is run by a natural person or is a legal person.
    /// </summary>
    public enum CompanyPersonKind
    {
        ckpLegalPerson = 0,
        ckpNaturalPerson = 1
    }
}
