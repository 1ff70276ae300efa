/*
 * Pairs a display text with a FormSubmittingPurpose value by setting the inherited Text and Value
 * properties of ComboBoxItem.
 */
using PrilaDex.EDK.Definition;

namespace PrilaDex.eDeklaracje.UI
{
	public class SubmittingPurposeItem: ComboBoxItem<FormSubmittingPurpose>
	{
		public SubmittingPurposeItem(string text, FormSubmittingPurpose value)
		{
			base.Text = text;
			base.Value = value;
		}
	}
}
