using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    /// <summary>
    /// The send list's filter: the module and the repository (company data set) whose files are
    /// listed, picked among those found in the report folders; none picked lists them all.
    /// </summary>
    public class ChooseRepositoryAndModuleViewModel : ViewModelBase
    {
        private string module;
        private string repository;

        public ChooseRepositoryAndModuleViewModel(IEnumerable<string> modules, IEnumerable<string> repositories)
        {
            Modules = modules.Where(m => !string.IsNullOrEmpty(m)).OrderBy(m => m).ToList();
            Repositories = repositories.Where(r => !string.IsNullOrEmpty(r)).OrderBy(r => r).ToList();
        }

        public List<string> Modules { get; }

        public List<string> Repositories { get; }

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

        public string Repository
        {
            get { return repository; }
            set
            {
                if (repository != value)
                {
                    repository = value;
                    OnPropertyChanged("Repository");
                }
            }
        }
    }
}
