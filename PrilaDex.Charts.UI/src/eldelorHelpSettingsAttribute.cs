/*
 * Declarative help settings placed on a class: a help file name in Namespace, plus keyword,
 * string, navigator and show-help flag, which eldelorHelper copies onto a HelpProvider.
 */
using System;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// At most one instance per class, and it is not inherited by subclasses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class eldelorHelpSettingsAttribute : Attribute
    {
        /// <summary>
        /// Defaults are TopicId navigation with help shown, so an attribute that sets only
        /// Namespace and HelpKeyWord still turns help on.
        /// </summary>
        private System.Windows.Forms.HelpNavigator m_navigator = System.Windows.Forms.HelpNavigator.TopicId;
        private bool m_showHelp = true;

        private string m_helpKeyWord;
        private string m_helpString;
        private string m_namespace;

        public static eldelorHelpSettingsAttribute[] Empty
        {
            get
            {
                // A new zero-length array on each read.
                return new eldelorHelpSettingsAttribute[0];
            }
        }

        public System.Windows.Forms.HelpNavigator Navigator
        {
            get { return m_navigator; }
            set { m_navigator = value; }
        }

        public bool ShowHelp
        {
            get { return m_showHelp; }
            set { m_showHelp = value; }
        }

        public string HelpKeyWord
        {
            get { return m_helpKeyWord; }
            set { m_helpKeyWord = value; }
        }

        public string HelpString
        {
            get { return m_helpString; }
            set { m_helpString = value; }
        }

        public string Namespace
        {
            get { return m_namespace; }
            set { m_namespace = value; }
        }
    }
}
