using PrilaDex.JPK.ApplicationLayer.Upload;

namespace PrilaDex.JPK.ViewLayer.Forms
{
    // Temporary, until 021 (GetAutorizationDataForm, which this form becomes) is in the build.
    public class AuthorizationDataForm : System.Windows.Forms.Form
    {
        public AuthorizationDataForm(IAuthorizationData authorizationData) { AuthorizationData = authorizationData; }
        public IAuthorizationData AuthorizationData { get; }
        public void DisableJpkPart() { }
    }
}
