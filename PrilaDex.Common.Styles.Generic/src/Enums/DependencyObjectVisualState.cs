/*
 * Lists four visual states: Default, Disabled, Hoover and Pressed.
 */
namespace PrilaDex.Common.Styles.Generic.Enums
{
	public enum DependencyObjectVisualState
	{
		Default,
		Disabled,
		Hoover,
		Pressed
	}
}
