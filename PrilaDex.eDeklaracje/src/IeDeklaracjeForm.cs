/*
 * Exposes a single call, SetTitle, which takes no arguments, for a form's title.
 */
using System.Windows.Forms;

namespace PrilaDex.eDeklaracje
{
	public interface IeDeklaracjeForm
	{
		void SetTitle();
	}
}
