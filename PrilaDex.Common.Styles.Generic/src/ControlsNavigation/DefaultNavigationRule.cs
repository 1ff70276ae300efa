/*
 * Default rule for keyboard movement between editors. Pressing Return in a text editor, or closing
 * a popup normally, moves focus on through EditingNavigationPool, and tabbing into a popup editor
 * tries to open it. TryActivateEditing decides whether an element can take editing; a false result
 * lets the pool skip to the following element. NavigationRuleBase keeps one shared instance, so
 * the Focusing counter is shared by every call on it.
 */
using DevExpress.Xpf.Editors;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PrilaDex.Common.Styles.Generic.ControlsNavigation
{
    internal sealed class DefaultNavigationRule : NavigationRuleBase
    {
        /// <summary>
        /// subscribe for certain events to control navigation between controls on the form
        /// </summary>
        /// <param name="frameworkElement"></param>
        public override void SubscribeNavigationEvents(FrameworkElement frameworkElement)
        {
            // Popup editors are checked first, so they get only the popup handlers and not the
            // Return-key handler.
            if (frameworkElement is PopupBaseEdit)
            {
                (frameworkElement as PopupBaseEdit).PopupClosed += PopupEdit_PopupClosed;
                (frameworkElement as PopupBaseEdit).GotFocus += PopupEdit_GotFocus; ;
            }
            else if (frameworkElement is TextEdit)
                (frameworkElement as TextEdit).KeyDown += TextBox_KeyDown;
        }

        /// <summary>
        /// The counter tracks nested activations, so an inner call cannot clear the state early.
        /// While it is above zero, TryActivateEditing scrolls the control into view but does not
        /// call Focus again.
        /// </summary>
        private bool Focusing
        {
            get => focusing_ > 0;
            set
            {
                if (value == true)
                    focusing_++;
                else
                    focusing_--;
            }
        }
        int focusing_ = 0;

        private void PopupEdit_GotFocus(object sender, RoutedEventArgs e)
        {
            // When focus arrives without Tab held down, for example from a mouse click, the popup
            // stays closed.
            if (!Keyboard.IsKeyDown(Key.Tab))
                return;

            // The finally block keeps the counter balanced even if activation throws.
            try
            {
                Focusing = true;
                TryActivateEditing(sender as FrameworkElement);
            }
            finally
            {
                Focusing = false;
            }
        }

        /// <summary>
        /// unsubscribe from events related to navigation
        /// </summary>
        /// <param name="frameworkElement"></param>
        public override void UnsubscribeNavigationEvents(FrameworkElement frameworkElement)
        {
            if (frameworkElement is PopupBaseEdit)
            {
                (frameworkElement as PopupBaseEdit).PopupClosed -= PopupEdit_PopupClosed;
                (frameworkElement as PopupBaseEdit).GotFocus -= PopupEdit_GotFocus;
            }
            else if (frameworkElement is TextEdit)
                (frameworkElement as TextEdit).KeyDown -= TextBox_KeyDown;
        }

        private static void PopupEdit_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            // Only a normal close moves focus on; other close modes leave focus on the editor.
            if (e.CloseMode == PopupCloseMode.Normal)
                EditingNavigationPool.TryFocusingOnNextElement(sender as FrameworkElement);
        }

        private static void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return moves focus on, but the key event is not marked as handled.
            if (e.Key == Key.Return)
                EditingNavigationPool.TryFocusingOnNextElement(sender as FrameworkElement);
        }

        /// <summary>
        /// action which must be invoked on control when it is go into focus
        /// overriding this method custom implementation of focus behanviour can be archived.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public override bool TryActivateEditing(FrameworkElement control)
        {
            bool success = true;

            // LookUpEditBase is tested before PopupBaseEdit. User controls, and text editors that
            // already hold text, return false so the pool skips them: an editor showing "abc" is
            // passed over, while an empty one is accepted. Any other element counts as activated.
            if (control is LookUpEditBase)
                success = LookupEditBaseActivator.TryActivateLookUpEdit(control as LookUpEditBase);
            else if (control is PopupBaseEdit)
                success = TryActivatePopUpEdit(control as PopupBaseEdit);
            else if (control is UserControl)
                success = false;
            else if (control is TextEditBase && !String.IsNullOrEmpty((control as TextEditBase).Text))
                success = false;


            // A control that already has focus is left alone. Otherwise focus is requested, except
            // during a GotFocus-driven activation, and the control is scrolled into view.
            if (success && !control.IsFocused)
            {
                if (!Focusing)
                    control.Focus();
                control.BringIntoView();
            }
            return success;
        }

        private bool TryActivatePopUpEdit(PopupBaseEdit popUpEdit)
        {
            // The popup is opened only for an editable, closed editor with no value; true means it
            // was opened here.
            if (!popUpEdit.IsReadOnly
                && !popUpEdit.IsPopupOpen
                && popUpEdit.EditValue == null
                )
            {
                popUpEdit.IsPopupOpen = true;
                return true;
            }
            return false;
        }
    }
}
