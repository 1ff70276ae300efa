namespace PrilaDex.EDK.Service.Send.Properties
{
    /// <summary>
    /// The part's settings, read from the program's config (see the part's app.config). gateUrl is the
    /// gateway address that GateService calls; it is application-scoped, set in memory by Sender
    /// (Mono takes a user-scoped setting's default over the value in the program's config).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string gateUrl
        {
            get { return ((string)(this["gateUrl"])); }
            set { this["gateUrl"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string netAutUserName
        {
            get { return ((string)(this["netAutUserName"])); }
            set { this["netAutUserName"] = value; }
        }
    }
}
