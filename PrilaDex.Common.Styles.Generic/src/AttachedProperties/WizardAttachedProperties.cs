/*
 * Declares an inheritable attached boolean flag, false by default, with static accessors for
 * reading and assigning it on any DependencyObject.
 */
namespace PrilaDex.Common.Styles.Generic.AttachedProperties
{
	using System.Windows;

	public class WizardAttachedProperties : DependencyObject
	{
		/// <summary>
		/// Inherits lets a value set on an ancestor apply to every descendant that sets none of its
		/// own.
		/// </summary>
		public static readonly DependencyProperty BlockEnterKeyToNextPageProperty =
			DependencyProperty.RegisterAttached("BlockEnterKeyToNextPage", typeof(bool), typeof(WizardAttachedProperties), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

		public static bool GetBlockEnterKeyToNextPage(DependencyObject d)
		{
			// A null object reads as false instead of throwing.
			return d != null && (bool)d.GetValue(BlockEnterKeyToNextPageProperty);
		}

		public static void SetBlockEnterKeyToNextPage(DependencyObject d, bool value)
		{
			d.SetValue(BlockEnterKeyToNextPageProperty, value);
		}
	}
}
