/*
 * Runs CertificateStore.GetCertificate through its selection form for each source the form offers.
 * These are a PKCS#12 file on the file tab, the current user's personal store, and the card
 * button, which opens the token and certificate dialogs over the form. The tests share the
 * SoftHSM2 fixture, whose folder holds the pfx files that MakePfx creates. They use the dialog
 * helpers from EDKCryptoTests through a static import. Controls are found by Name, fields are set
 * directly and OK is clicked, and the returned ICert is then checked against the certificate that
 * was chosen.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using PrilaDex.EDK.Crypto;
using PrilaDex.EDK.Crypto.UI;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.Certificate;
using Xunit;
using static PrilaDex.Tests.EDKCryptoTests;

namespace PrilaDex.Tests
{
    [Collection("SoftHSM2 token")]
    public class EDKServiceCertificateTests
    {
        public const string PfxPassword = "haslo";
        readonly SoftHsmToken card;
        public EDKServiceCertificateTests(SoftHsmToken card) { this.card = card; }

        /// <summary>A PKCS#12 file with a key and a self-signed certificate, made with openssl in the
        /// token's folder (3DES, which Mono reads).</summary>
        public static string MakePfx(SoftHsmToken card, string name)
        {
            // Makes a self-signed RSA key and certificate whose CN is name, written unencrypted
            // into the fixture folder as name.key and name.pem.
            card.Run("openssl", "req -x509 -newkey rsa:2048 -nodes -days 30 -subj \"/CN=" + name + "\" -keyout " + name + ".key -out " + name + ".pem");
            // Both the key and the certificate are encrypted with that scheme and the file gets a
            // SHA-1 MAC, so the whole file opens with PfxPassword.
            card.Run("openssl", "pkcs12 -export -in " + name + ".pem -inkey " + name + ".key -out " + name + ".pfx -passout pass:" + PfxPassword + " -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1");
            return Path.Combine(card.Folder, name + ".pfx");
        }

        static bool IsCertificateForm(Form form) => form.Name == "CertificateForm";

        static T Find<T>(Form form, string name) where T : Control => All(form).OfType<T>().Single(c => c.Name == name);

        [Fact]
        public void GetCertificate_OpensTheForm_AndReturnsThePfxGivenOnTheFileTab()
        {
            string pfx = MakePfx(card, "Plik");
            var unexpected = new List<string>();
            ICert cert = null;
            IResult result = WithDialogs(() => CertificateStore.GetCertificate(out cert), form =>
            {
                Assert.Equal("Wybór certyfikatu", form.Text);
                Find<TabControl>(form, "tabControl").SelectedTab = Find<TabPage>(form, "TabPlik");
                Find<TextBox>(form, "textBoxPlikCertyfikatu").Text = pfx;
                Find<TextBox>(form, "textBoxPassword").Text = PfxPassword;
                // Validation reads the file with the password. Afterwards the certificate field
                // shows the file's subject, which the next line asserts.
                Assert.True(form.ValidateChildren());
                Assert.Contains("CN=Plik", Find<TextBox>(form, "textBoxPlikCertyfikat").Text);
                ClickOK(form);
            }, unexpected, IsCertificateForm);

            Assert.Empty(unexpected);
            // If this fails, the message lists every exception the result collected.
            Assert.False(result.Error, string.Join("\n", result.Exceptions.Select(e => e.ToString())));
            Assert.True(cert.IsProperlySet);
            Assert.Equal("CN=Plik", cert.X509Certificat.Subject);
            Assert.True(cert.X509Certificat.HasPrivateKey);
        }

        [Fact]
        public void GetCertificate_ListsTheStoreChosenByLocationAndName_AndReturnsTheOnePicked()
        {
            // The certificate is loaded from the pfx bytes with the password before it is added to
            // the current user's personal store.
            var mine = new X509Certificate2(File.ReadAllBytes(MakePfx(card, "Magazyn")), PfxPassword);
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(mine);
            try
            {
                var unexpected = new List<string>();
                ICert cert = null;
                WithDialogs(() => CertificateStore.GetCertificate(out cert), form =>
                {
                    // The form opens on the current user's personal store; these are the combo
                    // boxes' display texts for that store.
                    Assert.Equal("Bieżący użytkownik", Find<ComboBox>(form, "comboBoxMagazyn").SelectedItem);
                    Assert.Equal("Certyfikaty osobiste", Find<ComboBox>(form, "comboBoxRodzaj").SelectedItem);
                    ComboBox certificates = Find<ComboBox>(form, "comboBoxCertyfikat");
                    certificates.SelectedItem = certificates.Items.Cast<X509Certificate2>().Single(c => c.Thumbprint == mine.Thumbprint);
                    // Setting SelectedItem in code does not raise SelectionChangeCommitted, so the
                    // protected OnSelectionChangeCommitted is invoked by reflection to make the
                    // form take the choice.
                    typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(certificates, new object[] { System.EventArgs.Empty });
                    ClickOK(form);
                }, unexpected, IsCertificateForm);

                Assert.Empty(unexpected);
                Assert.Equal(mine.Thumbprint, cert.X509Certificat.Thumbprint);
            }
            finally
            {
                // Runs in finally, so the certificate leaves the user's store even when an
                // assertion fails.
                store.Remove(mine);
                store.Close();
            }
        }

        /// <summary>The form's card button: the token and its certificate are listed, and the
        /// one chosen is returned, still tied to the card.</summary>
        [Fact]
        public void GetCertificate_CardButton_ListsTheTokensCertificate_AndReturnsItOnTheCard()
        {
            var shown = new List<string>();
            var unexpected = new List<string>();
            ICert cert = null;
            IResult result = WithDialogs(() => CertificateStore.GetCertificate(out cert), form =>
            {
                if (IsCertificateForm(form))
                {
                    // Clicked from the form's message loop, not from the timer (which does not tick
                    // again while its handler runs), so that the card's dialogs are answered too.
                    form.BeginInvoke((System.Action)(() =>
                    {
                        // PerformClick blocks while the card dialogs are open, so OK on the form
                        // is clicked only after they have been answered.
                        Find<Button>(form, "buttonCzytnikImport").PerformClick();
                        ClickOK(form);
                    }));
                }
                else if (form is SelectTokenDlg)
                {
                    TreeView tree = All(form).OfType<TreeView>().Single();
                    // The tokens are children of the tree's root nodes, as in the crypto tests.
                    tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == SoftHsmToken.Label);
                    shown.Add(tree.SelectedNode.Text);
                    ClickOK(form);
                }
                else
                {
                    ListView list = All(form).OfType<ListView>().Single();
                    shown.AddRange(list.Items.Cast<ListViewItem>().Select(i => i.Text));
                    list.Items[0].Selected = true;
                    ClickOK(form);
                }
            }, unexpected, f => IsCertificateForm(f) || f is SelectTokenDlg || f is SelectCertificateDlg);

            Assert.Empty(unexpected);
            Assert.False(result.Error, string.Join("\n", result.Exceptions.Select(e => e.ToString())));
            Assert.Equal(new[] { SoftHsmToken.Label, "Jan Kowalski" }, shown);
            // Asserting the type shows that the card-backed certificate object is what reaches the
            // caller.
            var onCard = Assert.IsType<X509Certificate2OnSmartCard>(cert.X509Certificat);
            Assert.Equal(card.Certificate.Thumbprint, onCard.Thumbprint);
        }
    }
}
