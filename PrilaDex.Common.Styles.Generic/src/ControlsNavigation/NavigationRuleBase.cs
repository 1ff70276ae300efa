using DevExpress.Xpf.Editors;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace PrilaDex.Common.Styles.Generic.ControlsNavigation
{
    /// <summary>
    /// base class for implementing a logic which will be used to navigate when tabbing between controls on a form
    /// </summary>
    public abstract class NavigationRuleBase
    {
        public abstract void SubscribeNavigationEvents(FrameworkElement frameworkElement);
        public abstract void UnsubscribeNavigationEvents(FrameworkElement frameworkElement);

        /// <summary>
        /// One shared instance, used as the fallback after a host's own rules.
        /// </summary>
        protected static readonly NavigationRuleBase DefaultRule = new DefaultNavigationRule();

        internal static NavigationRuleBase DefaultNavigationRule => DefaultRule;

        /// <summary>
        /// action which must be invoked on control when it is go into focus
        /// overriding this method custom implementation of focus behanviour can be archived.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public virtual bool TryActivateEditing(FrameworkElement control)
        {
            // The base version always returns true, so a rule that does not override it accepts
            // every control and ends the rule chain.
            control.Focus();
            control.BringIntoView();
            return true;
        }

        /// <summary>
        /// Counts a non-generic sequence by enumerating it in full.
        /// </summary>
        protected int CountEnum(IEnumerable source)
        {
            int count = 0;

            foreach (var item in source)
                count++;

            return count;
        }
    }
}
