/*
 * Lets the user pick an X509 certificate from one of three sources: a Windows certificate store
 * chosen by location and store name, a certificate file opened with an optional password, or a
 * token read through the Cryptoki layer. Each source that yields a certificate hands it to
 * Ceretyfikat, whose setter enables the Dalej (OK) button only while the value is non-null.
 * Construction fills the location and store-name combo boxes from sorted dictionaries keyed by
 * resource texts. Changing either selection reloads the certificate list. File import runs after
 * browsing and when the path or password box is validated, and it reports failures through the
 * error provider.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using PrilaDex.EDK.Crypto;
using System.ComponentModel;

namespace PrilaDex.EDK.Service.Certificate
{
    internal partial class CertificateForm : Form
    {
        /// <summary>
        /// Wlasciciel
        /// </summary>
        private eCertificatStore m_owner = null;
        /// <summary>
        /// Backing field for Ceretyfikat; it is read directly to fill the description text boxes.
        /// </summary>
        private X509Certificate2 m_cert = null;
        /// <summary>
        /// Sortowane asocjacje z wyliczeniem bo systemowe dziwnie sortuje
        /// </summary>
        private SortedDictionary<string, StoreLocation> m_StoreLocation = null;
        /// <summary>
        /// Maps the displayed store-name texts to StoreName values. Its keys fill comboBoxRodzaj,
        /// and a lookup by that combo's text picks the store to open.
        /// </summary>
        private SortedDictionary<string, StoreName> m_StoreName = null;

        public CertificateForm()
        {
            // Must run before InitializeMembers, which fills combo boxes that this call creates.
            InitializeComponent();
            InitializeMembers();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the controls and lists exist before the
        /// owner is stored.
        /// </summary>
        public CertificateForm(eCertificatStore owner):this()
        {
            m_owner = owner;
        }

        public bool HasOwner
        {
            get { return m_owner != null; }
        }

        public X509Certificate2 Ceretyfikat
        {
            get { return m_cert; }
            // Every assignment also toggles ButtonDalej, so that button is clickable only while a
            // certificate is held.
            private set 
            { 
                m_cert = value;
                ButtonDalej.Enabled = m_cert != null;
            }
        }

        /// <summary>
        /// Adds the items in enumeration order, which is sorted for SortedDictionary keys, and
        /// selects the one equal to initVal. Items.Add returns the new index, which is used to
        /// fetch that item and select it. If no item matches, nothing is selected.
        /// </summary>
        private void _InitComboBox(ComboBox cbx, IEnumerable<string> Items, string initVal)
        {
            foreach (string item in Items)
            {
                if (item == initVal)
                    cbx.SelectedItem = cbx.Items[cbx.Items.Add(item)];
                else
                    cbx.Items.Add(item);
            }
        }

        /// <summary>
        /// Checks both selections and shows a message without touching the list if either is empty.
        /// Otherwise it opens the chosen store read-only and adds each certificate object as an
        /// item. Any exception is shown and then rethrown.
        /// </summary>
        private void _InitCertyfikatComboBox()
        {
            try
            {
                if ((comboBoxMagazyn.SelectedItem == null) || (comboBoxMagazyn.SelectedItem == (object)string.Empty))
                {
                    MessageBox.Show(Resource.PustaLokalizacja);
                    return;
                }
                if ((comboBoxRodzaj.SelectedItem == null) || (comboBoxRodzaj.SelectedItem == (object)string.Empty))
                {
                    MessageBox.Show(Resource.PustyNazwaMagazymu);
                    return;
                }
                // The list is cleared before the store is opened, so a failing lookup or open
                // leaves it empty rather than stale.
                comboBoxCertyfikat.Text = string.Empty;
                comboBoxCertyfikat.Items.Clear();
                X509Store xs = new X509Store(m_StoreName[comboBoxRodzaj.Text],
                                             m_StoreLocation[comboBoxMagazyn.Text]);
                xs.Open(OpenFlags.ReadOnly);
                foreach (X509Certificate2 cert in xs.Certificates)
                {
                    comboBoxCertyfikat.Items.Add(cert);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                throw e;
            }
        }

        private void InitializeMembers()
        {
            /// lokalizacje magazynu
            m_StoreLocation = new SortedDictionary<string, StoreLocation>();
            m_StoreLocation[Resource.CurrentUser] = StoreLocation.CurrentUser;
            m_StoreLocation[Resource.LocalMachine] = StoreLocation.LocalMachine;
            
            // The location combo is filled first and defaults to the current user.
            _InitComboBox(comboBoxMagazyn, m_StoreLocation.Keys, Resource.CurrentUser);

            /// typy magazynu
            m_StoreName = new SortedDictionary<string, StoreName>();
            m_StoreName[Resource.AddressBook] = StoreName.AddressBook;
            m_StoreName[Resource.AuthRoot] = StoreName.AuthRoot;
            m_StoreName[Resource.CertificateAuthority] = StoreName.CertificateAuthority;
            m_StoreName[Resource.My] = StoreName.My;
            m_StoreName[Resource.Root] = StoreName.Root;
            m_StoreName[Resource.TrustedPeople] = StoreName.TrustedPeople;
            m_StoreName[Resource.TrustedPublisher] = StoreName.TrustedPublisher;

            // Selecting My here raises comboBoxRodzaj's SelectedIndexChanged. Because a location
            // is already selected, the certificate list loads during construction.
            _InitComboBox(comboBoxRodzaj, m_StoreName.Keys, Resource.My);          
        }

        /// <summary>
        /// Loads the file named in the path box, using the password box text as the password. On
        /// success it shows the certificate description. An empty path only shows a message and
        /// keeps the current certificate. A CryptographicException always clears Ceretyfikat.
        /// </summary>
        private void _ImportCertyfikatFromFile(object sender)
        {
            try
            {
                errorProvider.Clear();
                if (textBoxPlikCertyfikatu.Text != string.Empty)
                {
                    m_cert = new X509Certificate2(textBoxPlikCertyfikatu.Text,
                                  textBoxPassword.Text, X509KeyStorageFlags.DefaultKeySet);
                    this.Ceretyfikat = m_cert;
                    textBoxPlikCertyfikat.Text = m_cert.ToString();
                }
                else
                {
                    MessageBox.Show(Resource.EMPTY_FILENAMME);
                }
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                // When the import comes from the browse button, the message box is skipped and
                // only the error mark reports the failure.
                if (sender != this.buttonPlikPrzegladaj)
                {
                    MessageBox.Show(string.Format(Resource.ErrorReadFile, System.Environment.NewLine, ex.Message),
                                    Resource.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The mark goes on the password box only when a password was typed; otherwise it
                // goes on the path box.
                if (string.IsNullOrEmpty(textBoxPassword.Text))
                {
                    errorProvider.SetError(this.textBoxPlikCertyfikatu, ex.Message);
                    
                }
                else
                {
                    errorProvider.SetError(this.textBoxPassword, ex.Message);
                }
                // Clears the certificate through Ceretyfikat, which also disables ButtonDalej.
                this.Ceretyfikat = null;
            }
             catch (Exception e)
            {
                throw e;
            }
        }

        private void buttonPlikPrzegladaj_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancelling the file dialog leaves the path and the certificate unchanged.
                if (openCertFile.ShowDialog() == DialogResult.OK)
                {
                    textBoxPlikCertyfikatu.Text = openCertFile.FileName;
                    _ImportCertyfikatFromFile(sender);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Wired to both the path and the password boxes, so leaving either one reruns the import.
        /// e.Cancel is never set, so focus moves on even after a failure.
        /// </summary>
        private void textBoxPlikCertyfikatu_Validating(object sender, CancelEventArgs e)
        {
            _ImportCertyfikatFromFile(sender);
        }

        /// <summary>
        /// SelectionChangeCommitted fires only on user choice, unlike the store-name handler below,
        /// which also reacts to programmatic selection.
        /// </summary>
        private void comboBoxMagazyn_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (comboBoxRodzaj.SelectedItem != null)
            {
                _InitCertyfikatComboBox();
            }
        }

        private void comboBoxRodzaj_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxMagazyn.SelectedItem != null)
            {
                _InitCertyfikatComboBox();
            }
        }

        private void comboBoxCertyfikat_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (comboBoxCertyfikat.SelectedItem != null)
            {
                // Items are the X509Certificate2 objects added in _InitCertyfikatComboBox, so the
                // cast succeeds for them.
                this.Ceretyfikat =
                    comboBoxCertyfikat.SelectedItem as X509Certificate2;
                textBoxMagazynCertyfikat.Text = m_cert.ToString();
            }
        }

        private void buttonCzytnikImport_Click(object sender,
                                               EventArgs e)
        {
            /* Initialize the Cryptoki application interface. */
            try
            {
                // Shows a wait cursor only while Cryptoki initializes. The finally block restores
                // the default cursor if an exception is thrown.
                Cursor = Cursors.WaitCursor;
                FCryptoki.Initialize();
                Cursor = Cursors.Default;
                X509Certificate2Collection certList = FCryptokiUI.GetCertificateFromToken(this);
                // Only the first certificate of a non-empty collection is taken. A null or empty
                // result keeps the current certificate.
                if (certList != null && certList.Count > 0)
                {
                    this.Ceretyfikat = certList[0];
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
