namespace PrilaDex.Common.Styles.Generic.Behaviors
{
	using DevExpress.Xpf.Core;

	public static class Styles
	{
		public const string SageThemeName = "Sage";

		/// <summary>
		/// Registers the Sage theme once and makes it the theme of every window of the application.
		/// </summary>
		public static void SetApplicationSageTheme()
		{
			if (Theme.FindTheme(SageThemeName) == null)
			{
				Theme.RegisterTheme(new Theme(SageThemeName, "DevExpress.Xpf.Themes.Sage.v20.2") { AssemblyName = "DevExpress.Xpf.Themes.Sage.v20.2" });
			}
			ThemeManager.ApplicationThemeName = SageThemeName;
		}
	}
}
