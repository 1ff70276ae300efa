/*
 * Creates typed controls, optionally with a named string function, and shows them with window
 * parameters.
 */
using System.Windows;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IJPK_SF_ControlNavigator
    {
        T CreateControl<T>();

        T CreateControl<T>(string paramName, System.Func<string, string> func);

        bool? ShowControl<T>(T control, ShowWindowParams swp, bool filterMessage = false);
    }
}
