/*
 * Values reported as the connection state, including one for missing configuration.
 */
namespace PrilaDex.PWF.Defs
{
    public enum StateSdConnection
    { 
        NotAvailable = 0,
        Connected = 1,
        NotConnected = 2,
        NoConfig = 3
    }
}
