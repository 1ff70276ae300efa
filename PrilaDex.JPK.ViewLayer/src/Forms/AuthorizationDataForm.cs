using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.Main;
using PrilaDex.JPK.ApplicationLayer.Upload;

namespace PrilaDex.JPK.ViewLayer.Forms
{
    /// <summary>
    /// The authorisation data of a JPK_V7 file (AuthorizationDataProvider): the e-declarations' form
    /// of the same data (021), which edits the data in place. The data are 033's AuthorizationData,
    /// the e-declarations' SAutorizationData.
    /// </summary>
    public class AuthorizationDataForm : GetAutorizationDataForm
    {
        public AuthorizationDataForm(IAuthorizationData authorizationData) : base((SAutorizationData)authorizationData)
        {
            AuthorizationData = authorizationData;
        }

        public IAuthorizationData AuthorizationData { get; }
    }
}
