/*
 * Declares the delegate type for handlers of events carrying SecurityCodeEventArgs.
 */
namespace PrilaDex.Puchatek.AppClient
{
    public delegate void SecurityCodeEventHandler(object sender, SecurityCodeEventArgs e);
}
