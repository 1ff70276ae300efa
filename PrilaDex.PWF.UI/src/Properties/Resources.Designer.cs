namespace PrilaDex.PWF.UI.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("PrilaDex.PWF.UI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string BottomButton_Finish
        {
            get { return ResourceManager.GetString("BottomButton_Finish", resourceCulture); }
        }

        internal static string LeftTitle_LoggingPageView
        {
            get { return ResourceManager.GetString("LeftTitle_LoggingPageView", resourceCulture); }
        }

        internal static string LeftTitle_SumaryPageView
        {
            get { return ResourceManager.GetString("LeftTitle_SumaryPageView", resourceCulture); }
        }

        internal static string LeftTitle_UsersPageView
        {
            get { return ResourceManager.GetString("LeftTitle_UsersPageView", resourceCulture); }
        }

        internal static string LeftTitle_WelcomePageView
        {
            get { return ResourceManager.GetString("LeftTitle_WelcomePageView", resourceCulture); }
        }

        internal static string Message_ConfirmClose
        {
            get { return ResourceManager.GetString("Message_ConfirmClose", resourceCulture); }
        }

        internal static string Message_ValidationErrors
        {
            get { return ResourceManager.GetString("Message_ValidationErrors", resourceCulture); }
        }

        internal static string SmfCantEdit
        {
            get { return ResourceManager.GetString("SmfCantEdit", resourceCulture); }
        }

        internal static string SmfConfigurationView_NotConfigured
        {
            get { return ResourceManager.GetString("SmfConfigurationView_NotConfigured", resourceCulture); }
        }

        internal static string UnknownException
        {
            get { return ResourceManager.GetString("UnknownException", resourceCulture); }
        }
    }
}
