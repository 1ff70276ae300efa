using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;

namespace PrilaDex.EDK.Service.Send
{
    public partial class NetAuthenticateForm : Form
    {
        public NetAuthenticateForm()
        {
            InitializeComponent();
        }

        public NetworkCredential Credential
        {
            get
            {
                // With no user name the result is null, whatever the password.
                if (string.IsNullOrEmpty(textUzytkownik.Text))
                    return null;
                if (string.IsNullOrEmpty(Domena))
                    return new NetworkCredential(User, textHaslo.Text);
                else
                    return new NetworkCredential(User, textHaslo.Text, Domena);
            }
        }

        public string User
        {
            get
            {
                string[] splits = textUzytkownik.Text.Split('\\');
                if (splits != null && splits.Length == 2)
                    return splits[1];
                else return textUzytkownik.Text;
            }
        }

        public string Domena
        {
            get
            {
                string[] splits = textUzytkownik.Text.Split('\\');
                if (splits != null && splits.Length == 2)
                    return splits[0];
                // Empty unless there is exactly one backslash, so Credential then builds a
                // credential without a domain.
                return string.Empty;
            }
        }

        private void textUzytkownik_Validating(object sender, CancelEventArgs e)
        {
            // Shows the parsed domain under the password box each time the name field is
            // validated, normally as focus leaves it.
            labelDomena.Text = Domena;
        }
    }
}
