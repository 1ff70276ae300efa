/*
 * Base for view models that raise PropertyChanged with the property name given as a string.
 * Nothing happens while no handler is attached.
 */
using System.ComponentModel;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
