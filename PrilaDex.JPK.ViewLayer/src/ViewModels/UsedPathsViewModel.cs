/*
 * Exposes the archival path list of an IArchivalPathSettings for binding, plus a command that
 * saves it through that object.
 */
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    public class UsedPathsViewModel : ViewModelBase
    {
        private IArchivalPathSettings usedPaths;
        private bool buttonsVisibility;

        private DelegateCommand saveCommand;

        public UsedPathsViewModel(IArchivalPathSettings usedPaths)
        {
            this.usedPaths = usedPaths;
            buttonsVisibility = true;

            saveCommand = new DelegateCommand(SaveExecuted, CanExecuteSave);
        }

        public List<ArchivalPath> UsedPathsList
        {
            // Reads and writes straight through the settings object and raises no change
            // notification.
            get => usedPaths.ArchivalPathList;
            set => usedPaths.ArchivalPathList = value;
        }

        public bool ButtonsVisibility
        {
            get => buttonsVisibility;
            // Starts true. Changing it raises no notification, so bound controls are not told of
            // the change.
            set => buttonsVisibility = value;
        }

        public ICommand SaveCommand => saveCommand;

        private void SaveExecuted()
        {
            usedPaths.Save();
        }

        private bool CanExecuteSave()
        {
            // Always true, so the save command is always enabled.
            return true;
        }
    }
}
