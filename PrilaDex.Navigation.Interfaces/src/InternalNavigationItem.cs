/*
 * Holds one internal navigation entry: title, path, hotkey, command, command parameter and order.
 * Its visibility is computed on every read.
 */
using System;
using System.Windows.Input;

namespace PrilaDex.Navigation.Interfaces
{
    public class InternalNavigationItem
    {
        /// <summary>
        /// Set only by the four-argument constructor; the parameterless one leaves it null.
        /// </summary>
        private Func<bool> funcVisible;

        public string Title { get; set; }

        public string Path { get; set; }

        public KeyGesture HotKey { get; set; }

        public ICommand Command { get; set; }

        public object CommandParam { get; set; }

        public double Order { get; set; }

        public bool Visible
        {
            get
            {
                // A null predicate means visible; otherwise the predicate runs on each read, so
                // the result can change between reads.
                return (funcVisible == null) ? true: funcVisible();
            }
        }

        public InternalNavigationItem()
        {
        }

        /// <summary>
        /// HotKey and CommandParam stay null and Order stays 0 unless they are set through their
        /// properties.
        /// </summary>
        public InternalNavigationItem(string title, string path, ICommand command, Func<bool> funcVisible = null)
        {
            Title = title;
            Path = path;
            Command = command;
            this.funcVisible = funcVisible;
        }
    }
}
