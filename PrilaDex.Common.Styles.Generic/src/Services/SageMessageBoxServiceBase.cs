/*
 * A view service that shows DXMessageBox dialogs for questions, errors, information and warnings,
 * with Polish captions picked from the icon. Every public method funnels into the virtual Show,
 * which decides placement. With no Application it shows a plain box. On the UI thread it shows a
 * box over the main window when one exists. From any other thread it throws, so background callers
 * must switch to the dispatcher first. Overloads taking args pass the text through string.Format.
 */
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;
using System;
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.Services
{
    public class SageMessageBoxServiceBase : ServiceBase, ISageMessageBoxService
    {
        /// <summary>
        /// Maps the icon to the title-bar caption. MessageBoxImage.None, or any value outside the
        /// four handled ones, throws NotImplementedException, so Show works only with these icons
        /// unless a derived class overrides this method.
        /// </summary>
        protected virtual string GetCaption(MessageBoxImage image)
        {
            switch (image)
            {
                case MessageBoxImage.Error:
                    return "Błąd";
                case MessageBoxImage.Information:
                    return "Informacja";
                case MessageBoxImage.Warning:
                    return "Ostrzeżenie";
                case MessageBoxImage.Question:
                    return "Pytanie";
                default:
                    throw new NotImplementedException();
            }
        }
        public MessageBoxResult ShowQuestion(string messageBoxText, MessageBoxResult defaultResult = MessageBoxResult.Yes)
        {
            return Show(
                messageBoxText,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                defaultResult);
        }

        /// <summary>
        /// The default result comes first so that params args can follow the format string; for
        /// example, ShowQuestion(MessageBoxResult.No, "Delete {0}?", name).
        /// </summary>
        public MessageBoxResult ShowQuestion(MessageBoxResult defaultResult, string messageBoxText, params object[] args)
        {
            messageBoxText = string.Format(messageBoxText, args);
            return Show(
                messageBoxText,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                defaultResult);
        }

        public MessageBoxResult ShowQuestionWarning(string messageBoxText, MessageBoxResult defaultResult = MessageBoxResult.Yes)
        {
            return Show(
                messageBoxText,
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning,
                defaultResult);
        }

        public MessageBoxResult ShowQuestionWarning(MessageBoxResult defaultResult, string messageBoxText, params object[] args)
        {
            messageBoxText = string.Format(messageBoxText, args);
            return Show(
                messageBoxText,
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning,
                defaultResult);
        }

        /// <summary>
        /// Only the exception's Message is shown; its inner exceptions and stack trace are not.
        /// </summary>
        public MessageBoxResult ShowException(Exception ex)
        {
            return Show(
                ex.Message,
                MessageBoxButton.OK,
                MessageBoxImage.Error,
                MessageBoxResult.None);
        }

        /// <summary>
        /// string.Format parses the text even when args is empty, so a literal brace must be
        /// doubled, and a placeholder beyond args throws FormatException.
        /// </summary>
        public MessageBoxResult ShowError(string messageBoxText, params object[] args)
        {
            messageBoxText = string.Format(messageBoxText, args);
            return Show(
                messageBoxText,
                MessageBoxButton.OK,
                MessageBoxImage.Error,
                MessageBoxResult.None);
        }

        public MessageBoxResult ShowInformation(string messageBoxText, params object[] args)
        {
            messageBoxText = string.Format(messageBoxText, args);
            return Show(
                messageBoxText,
                MessageBoxButton.OK,
                MessageBoxImage.Information,
                MessageBoxResult.None);
        }

        public MessageBoxResult ShowWarning(string messageBoxText, params object[] args)
        {
            messageBoxText = string.Format(messageBoxText, args);
            return Show(
                messageBoxText,
                MessageBoxButton.OK,
                MessageBoxImage.Warning,
                MessageBoxResult.None);
        }

        protected virtual MessageBoxResult Show(
            string messageBoxText,
            MessageBoxButton button,
            MessageBoxImage icon,
            MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            // With no WPF Application there is no dispatcher to compare against, so the box is
            // shown directly on the calling thread.
            if (Application.Current == null)
            {
                return DXMessageBox.Show(messageBoxText, GetCaption(icon), button, icon, defaultResult);
            }

            // Thread ids are compared to tell whether the caller runs on the UI thread; only there
            // is a window-owned dialog shown.
            if (Application.Current.Dispatcher.Thread.ManagedThreadId == System.Threading.Thread.CurrentThread.ManagedThreadId)
            {
                if (Application.Current.MainWindow != null)
                {
                    // Owned by the main window and floating as an adorner, the box is drawn inside
                    // that window rather than as a separate top-level window.
                    return DXMessageBox.Show(Application.Current.MainWindow, messageBoxText, GetCaption(icon), button, icon, defaultResult, MessageBoxOptions.None, FloatingMode.Adorner);
                }

                // Before a main window exists, the box is shown without an owner.
                var resDXMessage = DXMessageBox.Show(messageBoxText, GetCaption(icon), button, icon, defaultResult);
                return resDXMessage;
            }

            // Callers on other threads get an exception rather than implicit marshalling and must
            // invoke on the UI thread themselves.
            throw new InvalidOperationException("Try to invoke first. Watch out for deadlocks.");
        }
    }
}
