using PrilaDex.JPK.ApplicationLayer.Upload;

namespace PrilaDex.JPK.ApplicationLayer.Interface
{
    /// <summary>
    /// Asks the user to complete the authorisation data of a file (the view layer's
    /// AuthorizationDataProvider): true when completed and valid, false to leave the file out, null
    /// to stop.
    /// </summary>
    public interface IAuthorizationDataProvider
    {
        bool? CompleteAuthorizationData(string purpose, IAuthorizationData authorizationData);
    }
}
