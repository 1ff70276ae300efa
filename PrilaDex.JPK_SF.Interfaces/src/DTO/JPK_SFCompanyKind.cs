/*
 * Immutable company kind code with a description; ToString returns only the code, so bound lists
 * show it.
 */
namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class JPK_SFCompanyKind
    {
        public string Kind { get; }
        public string Description { get; }

        public JPK_SFCompanyKind(string compKind, string compDescription)
        {
            this.Kind = compKind;
            this.Description = compDescription;
        }

        public override string ToString()
        {
            return Kind;
        }
    }
}
