/*
 * Runs an action and shows any exception it throws in a message box instead of letting it
 * propagate. The method returns true only when the action completed.
 */
using System;
using PrilaDex.Common.Styles.Generic.Services;
using DevExpress.Mvvm;
using PrilaDex.PWF.UI.Properties;
using PrilaDex.PWF.Defs;

namespace PrilaDex.PWF.UI.Commons
{
    public static class ExceptionHelpers
    {
        public static bool ProtectSmf(Action protectedBlock, ISageMessageBoxService messageBoxService, IDispatcherService ds = null)
        {
            try
            {
                protectedBlock();
                return true;
            }
            catch (SmfException smfException)
            {
                // With a dispatcher service, the message box is queued through BeginInvoke. The
                // method then returns false without waiting for the message to be shown.
                if (ds != null)
                    ds.BeginInvoke(() => messageBoxService.ShowException(smfException));
                else
                    messageBoxService.ShowException(smfException);
            }
            catch (Exception)
            {
                // Any exception other than SmfException loses its details and shows only the fixed
                // resource text.
                if (ds != null)
                    ds.BeginInvoke(() => messageBoxService.ShowError(Resources.UnknownException));
                else
                    messageBoxService.ShowError(Resources.UnknownException);
            }
            return false;
        }
    }
}
