/*
 * Runs the bound command for one key only, Return by default. It listens on PreviewKeyDown and
 * marks a matching key event handled once the command has run.
 */
using DevExpress.Mvvm.UI;
using System.Windows.Input;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
	public class KeyEventToCommandBehavior : EventToCommand
	{
		public KeyEventToCommandBehavior()
		{
			EventName = "PreviewKeyDown";
			Key = Key.Return;
		}

		public Key Key { get; set; }

		protected override void Invoke(object sender, object eventArgs)
		{
			KeyEventArgs args = eventArgs as KeyEventArgs;
			if (args != null && args.Key == Key)
			{
				base.Invoke(sender, eventArgs);
				args.Handled = true;
			}
		}
	}
}
