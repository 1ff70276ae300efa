/*
 * A List of NavigationRuleBase under its own type name, adding no members.
 */
using System.Collections.Generic;
using PrilaDex.Common.Styles.Generic.ControlsNavigation;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
    public class NavigationRulesCollection : List<NavigationRuleBase>
    {
    }
}
