/*
 * Drives keyboard focus navigation through elements marked with FocusIndex inside a container that
 * carries NavigationRules. On its first load after FocusIndex or AutoFocusIndex is set, each
 * indexed element is counted, added to EditingNavigationPool and subscribed to the default rule.
 * When a container loads and is not read-only, every rule in its collection is subscribed on every
 * FocusIndex owner that FindAttachedPropertyOwnersDown returns, and focus is then posted to the
 * owner with the lowest index. On unload, the elements the pool removes for that container are
 * unsubscribed again.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrilaDex.Common.Styles.Generic.Commons;
using PrilaDex.Common.Styles.Generic.ControlsNavigation;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
	public static class EditingNavigator
	{
		#region NavigationRules
		/// <summary>
		/// The default is one collection instance shared by every object that doesn't set its own.
		/// A default value raises no change callback, so a container gets its Loaded and Unloaded
		/// handlers only once NavigationRules is set on it.
		/// </summary>
		public static readonly DependencyProperty NavigationRulesProperty
		   = DependencyProperty.RegisterAttached("NavigationRules",
			   typeof(NavigationRulesCollection), typeof(EditingNavigator),
			   new PropertyMetadata(new NavigationRulesCollection(), NavigationRulesChanged));

		public static NavigationRulesCollection GetNavigationRules(DependencyObject dependencyObject)
		{
			return (NavigationRulesCollection)dependencyObject.GetValue(NavigationRulesProperty);
		}

		public static void SetNavigationRules(DependencyObject dependencyObject, NavigationRulesCollection value)
		{
			dependencyObject.SetValue(NavigationRulesProperty, value);
		}

		/// <summary>
		/// Each container holds one Loaded and one Unloaded handler; they stay attached across
		/// unloads.
		/// </summary>
		private static void NavigationRulesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as FrameworkElement).Loaded -= RulesContainer_Loaded;
			(d as FrameworkElement).Unloaded -= RulesContainer_Unloaded;
			(d as FrameworkElement).Loaded += RulesContainer_Loaded;
			(d as FrameworkElement).Unloaded += RulesContainer_Unloaded;
		}

		private static void RulesContainer_Loaded(object sender, RoutedEventArgs e)
		{
			if (sender is DependencyObject container)
			{
				// A read-only container gets neither rule subscriptions nor initial focus.
				var isReadOnly = (bool)container.GetValue(ReadOnlyHelper.IsReadOnlyProperty);
				if (!isReadOnly)
				{
					if (container.GetValue(NavigationRulesProperty) is NavigationRulesCollection rules)
					{
						var elementsIndexOwners = container.FindAttachedPropertyOwnersDown(FocusIndexProperty);
						// Each rule is subscribed on each indexed element, so two rules and three
						// elements make six subscriptions.
						foreach (var rule in rules)
						{
							foreach (var indexOwner in elementsIndexOwners)
								if (indexOwner is FrameworkElement element)
									rule.SubscribeNavigationEvents(element);
						}
					}

					FocusOnFirstElement(container);
				}
			}
		}

		/// <summary>
		/// Incremented once per element registered in IndexedElement_Loaded, and reduced by the
		/// number of elements the pool returns when a container unloads.
		/// </summary>
		private static int counter_ = 0;

		private static void FocusOnFirstElement(DependencyObject navigationHost)
		{
			if (DesignerProperties.GetIsInDesignMode(navigationHost))
				return;

			// Posted at Loaded priority rather than run now, so it waits for pending
			// higher-priority work such as binding and rendering, and the owners are looked up
			// again at that time.
			Application.Current.Dispatcher.BeginInvoke(new Action(() =>
			{
				// Owners are sorted by FocusIndex ascending and the first is taken: indices 3, 1
				// and 2 pick the element holding 1. With no owners, FirstOrDefault gives null and
				// nothing is focused.
				var firstElemIndexOwner = navigationHost
					.FindAttachedPropertyOwnersDown(FocusIndexProperty)
					.OrderBy(indexOwner => indexOwner.GetValue(FocusIndexProperty)).FirstOrDefault();
				if (firstElemIndexOwner != null &&
					firstElemIndexOwner is FrameworkElement)
				{
					EditingNavigationPool.TryFocusingOnElement(navigationHost, firstElemIndexOwner as FrameworkElement);
				}
			}), System.Windows.Threading.DispatcherPriority.Loaded);
		}

		private static void RulesContainer_Unloaded(object sender, RoutedEventArgs e)
		{
			if (sender is FrameworkElement element)
			{
				var rules = element.GetValue(NavigationRulesProperty) as NavigationRulesCollection;
				// Each element RemoveAll returns is unsubscribed from the default rule and from
				// every rule the container still carries. A null result skips all of this.
				var elements = EditingNavigationPool.RemoveAll(element);
				if (elements != null)
				{
					foreach (var elem in elements)
					{
						NavigationRuleBase.DefaultNavigationRule.UnsubscribeNavigationEvents(elem);

						if (rules != null)
							foreach (var rule in rules)
								rule.UnsubscribeNavigationEvents(elem);
					}

					counter_ -= elements.Count;
					elements.Clear();
					elements = null;
				}

				// Both handlers stay attached so a container loaded again gets its rule
				// subscriptions and initial focus again.
			}
		}
		#endregion

		#region FocusHosting
		public static readonly DependencyProperty IsNavigationFocusHostProperty
		  = DependencyProperty.RegisterAttached("IsNavigationFocusHost",
			  typeof(bool), typeof(EditingNavigator),
			  new PropertyMetadata(false));

		public static bool GetIsNavigationFocusHost(DependencyObject d) =>
			(bool)(d.GetValue(IsNavigationFocusHostProperty));

		public static void SetIsNavigationFocusHost(DependencyObject d, bool value) =>
			d.SetValue(IsNavigationFocusHostProperty, value);
		#endregion

		#region FocusIndex
		public static readonly DependencyProperty FocusIndexProperty
		  = DependencyProperty.RegisterAttached("FocusIndex",
			  typeof(int), typeof(EditingNavigator),
			  new PropertyMetadata(-1, FocusIndexChanged));

		public static int GetFocusIndex(DependencyObject d) =>
			(int)(d.GetValue(FocusIndexProperty));

		public static void SetFocusIndex(DependencyObject d, int value) =>
			d.SetValue(FocusIndexProperty, value);

		private static void FocusIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Each change of FocusIndex attaches a one-shot Loaded handler, so the element is
			// registered when it next loads, not immediately.
			if ((d as FrameworkElement) is FrameworkElement element && e.NewValue is int)
				element.Loaded += IndexedElement_Loaded;
		}
		#endregion

		#region AutoFocusIndex
		public static readonly DependencyProperty AutoFocusIndexProperty
		  = DependencyProperty.RegisterAttached("AutoFocusIndex",
			  typeof(bool), typeof(EditingNavigator),
			  new PropertyMetadata(false, AutoFocusIndexChanged));

		public static bool GetAutoFocusIndex(DependencyObject d) =>
			(bool)(d.GetValue(AutoFocusIndexProperty));

		public static void SetAutoFocusIndex(DependencyObject d, bool value) =>
			d.SetValue(AutoFocusIndexProperty, value);

		private static void AutoFocusIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Only a change to true attaches the Loaded handler; turning the property off detaches
			// nothing.
			if ((d as FrameworkElement) is FrameworkElement element && e.NewValue is bool && (bool)e.NewValue)
				element.Loaded += IndexedElement_Loaded;
		}

		public static void TryFocusingOnNextElement(FrameworkElement element)
		{
			if (DesignerProperties.GetIsInDesignMode(element))
				return;

			EditingNavigationPool.TryFocusingOnNextElement(element);
		}
		#endregion
		
		private static void IndexedElement_Loaded(object sender, RoutedEventArgs e)
		{
			if (sender is FrameworkElement element)
			{
				counter_++;
				EditingNavigationPool.AddEditingIndex(element);
				NavigationRuleBase.DefaultNavigationRule.SubscribeNavigationEvents(element);
				// Because the handler is detached here, a later reload does not register the
				// element again unless FocusIndex or AutoFocusIndex changes once more.
				element.Loaded -= IndexedElement_Loaded;
			}
		}
	}
}
