/*
 * Shows a busy indicator with the given text, and hides it again.
 */
namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IAppBusyUIService
    {
        void ShowAppBusy(string txt);
        void HideAppBusy();
    }
}
