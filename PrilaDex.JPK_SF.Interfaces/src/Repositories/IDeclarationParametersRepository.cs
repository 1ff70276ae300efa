using System.Xml.Linq;

namespace PrilaDex.JPK_SF.Interfaces.Repositories
{
    /// <summary>
    /// Interfejs dostepu do ostatnio uzytego deklaracji
    /// </summary>
    public interface IDeclarationParametersRepository
    {
        XDocument ReadDeclarationParameters();
        /// <summary>
        /// Takes the parameters as XML text and returns them as a parsed document on read.
        /// </summary>
        void UpdateDeclarationParameters(string xmlParameters);
    }
}
