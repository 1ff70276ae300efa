using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;
using PrilaDex.Common.Styles.Generic.AttachedProperties;
using PrilaDex.Common.Styles.Generic.Commons;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
    /// <summary>
    /// Enter key press handler.
    /// </summary>
    [TargetType(typeof(UIElement))]
    public class EnterToCommand : DevExpress.Mvvm.UI.Interactivity.Behavior<UIElement>
    {
        #region DependencyProperty "Command"

        /// <summary>
        /// Registers the associated object's specified property as a DP.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command",
            typeof(ICommand),
            typeof(EnterToCommand));

        /// <summary>
        /// Provides a scalar value for the associated object's property.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Guards against unhooking twice, because detaching can come both from Unloaded and from
        /// the normal detach path.
        /// </summary>
        private bool attached = false;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Method called when the behavior is attached to an object.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;
            FrameworkElement focusElement = AssociatedObject as FrameworkElement;

            if (focusElement != null)
            {
                focusElement.Unloaded += AssociatedObject_Unloaded;
            }
            attached = true;
        }

        /// <summary>
        /// Method called when the behavior is detached from an object.
        /// </summary>
        protected override void OnDetaching()
        {
            // When not attached, base.OnDetaching is skipped as well, so a second detach is a
            // complete no-op.
            if (attached)
            {
                AssociatedObject.PreviewKeyDown -= AssociatedObject_PreviewKeyDown;
                FrameworkElement focusElement = AssociatedObject as FrameworkElement;

                if (focusElement != null)
                {
                    focusElement.Unloaded -= AssociatedObject_Unloaded;
                }
                attached = false;
                base.OnDetaching();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handler for the dependency "Unloaded" event.
        /// </summary>
        /// <param name="sender">The object calling the event.</param>
        /// <param name="e">Args for the event.</param>
        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            if (attached)
            {
                // Detaching on Unloaded releases the handlers; the behavior is attached again
                // when the element is loaded again.
                this.DetachUntilLoaded((FrameworkElement)sender);
            }
        }

        /// <summary>
        /// Preview key down input handler.
        /// </summary>
        /// <param name="sender">The object calling the event.</param>
        /// <param name="e">Args for the key event.</param>
        private void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Return is handled; every other key passes through unchanged.
            if (e.Key != Key.Return)
            {
                return;
            }
            // Enter on a focused button is left to the button itself, so it is not run twice.
            if (e.OriginalSource is Button)
            {
                return;
            }

            // Multiline text boxes keep Enter for inserting new lines.
            if (e.OriginalSource is System.Windows.Controls.Primitives.TextBoxBase original)
            {
                if (original.AcceptsReturn)
                {
                    return;
                }
            }

            // The same check is needed for DevExpress editors, which do not derive from
            // TextBoxBase.
            if (e.OriginalSource is TextEdit editor)
            {
                if (editor.AcceptsReturn)
                {
                    return;
                }
            }

            // When the origin is not a UIElement, the cast yields null and is passed to the getter
            // as is.
            if (!WizardAttachedProperties.GetBlockEnterKeyToNextPage(e.OriginalSource as UIElement))
            {
                if (Command != null && Command.CanExecute(null))
                {
                    // The key is marked handled only when the command actually runs, so a disabled
                    // command leaves Enter to other handlers.
                    e.Handled = true;
                    Command.Execute(null);
                }
            }
        }

        #endregion
    }
}
