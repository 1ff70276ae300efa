using System.Collections.Generic;
using System.Windows;
using DevExpress.Mvvm;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    /// <summary>
    /// A question of the send list shown through its dialog service "MessageBoxService"
    /// (MessageBoxView): go on (OK) or stop (Cancel), and whether to ask again about the same
    /// matter in this operation (IsChecked, kept by the caller's MessagesManager).
    /// </summary>
    public class MessageBoxViewModel : ViewModelBase
    {
        private bool isChecked;

        /// <summary>
        /// An error.
        /// </summary>
        public MessageBoxViewModel(string message) : this(message, MessageBoxImage.Error)
        {
        }

        public MessageBoxViewModel(string message, MessageBoxImage image)
        {
            Message = message;
            IsWarning = image == MessageBoxImage.Warning;
            DialogCommands = new List<UICommand>
            {
                new UICommand { Caption = "Tak", IsDefault = true, Id = MessageBoxResult.OK },
                new UICommand { Caption = "Nie", IsCancel = true, Id = MessageBoxResult.Cancel }
            };
        }

        public string Message { get; }

        /// <summary>
        /// A warning; an error otherwise.
        /// </summary>
        public bool IsWarning { get; }

        public bool IsError => !IsWarning;

        public IEnumerable<UICommand> DialogCommands { get; }

        /// <summary>
        /// "Nie pytaj ponownie": the answer holds for the rest of the operation.
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }
    }
}
