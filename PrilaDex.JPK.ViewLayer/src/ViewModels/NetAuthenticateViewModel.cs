using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using DevExpress.Mvvm;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    /// <summary>
    /// The proxy's login asked for while the send list talks to the gate (NetAuthenticateView in
    /// the dialog service "DialogNetAuthenticate"): the user, as "domain\user" or "user", and the
    /// password.
    /// </summary>
    public class NetAuthenticateViewModel : ViewModelBase
    {
        private string userName;
        private string password;

        public NetAuthenticateViewModel(Uri uri)
        {
            Address = uri;
            DialogCommands = new List<UICommand>
            {
                new UICommand { Caption = "Dalej", IsDefault = true, Id = MessageBoxResult.OK },
                new UICommand { Caption = "Anuluj", IsCancel = true, Id = MessageBoxResult.Cancel }
            };
        }

        public Uri Address { get; }

        public string Connecting => "Łączenie z " + Address;

        public IEnumerable<UICommand> DialogCommands { get; }

        public string UserName
        {
            get { return userName; }
            set
            {
                if (userName != value)
                {
                    userName = value;
                    OnPropertyChanged("UserName");
                    OnPropertyChanged("Domain");
                }
            }
        }

        public string Password
        {
            get { return password; }
            set
            {
                if (password != value)
                {
                    password = value;
                    OnPropertyChanged("Password");
                }
            }
        }

        /// <summary>
        /// The part before the backslash of "domain\user"; empty without one.
        /// </summary>
        public string Domain
        {
            get
            {
                string[] splits = (userName ?? string.Empty).Split('\\');
                return splits.Length == 2 ? splits[0] : string.Empty;
            }
        }

        /// <summary>
        /// Null without a user name.
        /// </summary>
        public NetworkCredential Credential
        {
            get
            {
                if (string.IsNullOrEmpty(userName))
                    return null;
                string[] splits = userName.Split('\\');
                string user = splits.Length == 2 ? splits[1] : userName;
                return string.IsNullOrEmpty(Domain) ? new NetworkCredential(user, password) : new NetworkCredential(user, password, Domain);
            }
        }
    }
}
