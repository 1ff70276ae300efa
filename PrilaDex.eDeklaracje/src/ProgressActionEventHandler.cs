/*
 * Handler signature for progress events, taking the sender and a ProgressActionEventArgs.
 */
namespace PrilaDex.eDeklaracje
{	
	public delegate void ProgressActionEventHandler	(object sender, ProgressActionEventArgs e);
}
