/*
 * Holds the repository and module the user picks and offers four fixed module codes. CanSave
 * checks that both fields are filled before saving.
 */
using System.Collections.Generic;
using System.Windows;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    public class SetRepositoryAndModuleViewModel : ViewModelBase
    {
        private string repository;
        private string module;
        private List<string> modules;

        public SetRepositoryAndModuleViewModel()
        {
            // The list starts with these four codes; the Modules setter can replace it.
            modules = new List<string>();

            modules.Add("HM");
            modules.Add("FK");
            modules.Add("MKP");
            modules.Add("KD");
        }

        public string Repository
        {
            get { return repository; }
            set
            {
                // Notifies only on a real change, so assigning the same text raises nothing.
                if (repository != value)
                {
                    repository = value;
                    OnPropertyChanged("Repository");
                }
            }
        }
        public string Module
        {
            get { return module; }
            set
            {
                if (module != value)
                {
                    module = value;
                    OnPropertyChanged("Module");
                }
            }
        }

        public List<string> Modules
        {
            get
            {
                return modules;
            }
            set
            {
                // Compares references, so a new list with equal items still notifies.
                if (modules != value)
                {
                    modules = value;
                    OnPropertyChanged("Modules");
                }
            }
        }


        public bool CanSave()
        {
            // Shows the error box itself, so calling CanSave has a visible side effect. A null or
            // empty value in either field fails the check.
            if (string.IsNullOrEmpty(Repository) || string.IsNullOrEmpty(Module))
            {
                System.Windows.MessageBox.Show("Wszystkie pola są wymagane.", "Błąd", MessageBoxButton.OK, MessageBoxImage.Hand);

                return false;
            }

            return true;
        }
    }

}
