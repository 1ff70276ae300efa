/*
 * Tests the PKCS#11 layer and its selection dialogs against a real software token. SoftHsmToken is
 * shared through an xunit collection fixture. It builds a SoftHSM2 token with openssl and
 * pkcs11-tool, points the registry at the stub library folder and calls FCryptoki.Initialize once.
 * Its Dispose finalizes, deinitializes and removes all of this. The tests list slots and tokens,
 * pick a certificate through SelectTokenDlg and SelectCertificateDlg, and sign a SHA-256 hash that
 * is checked with the certificate's public key. WithDialogs answers the modal dialogs from a
 * WinForms timer that polls Application.OpenForms while the blocking call runs on the same thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Microsoft.Win32;
using PrilaDex.EDK.Crypto;
using PrilaDex.EDK.Crypto.UI;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>
    /// A SoftHSM2 token made for the tests (its own config and token folder), holding an RSA key
    /// pair and a self-signed certificate under Id 01, and Mono's registry pointing the card
    /// library's folder at stubs/CCPkiP11/bin, as the card software's installation would.
    /// </summary>
    public sealed class SoftHsmToken : IDisposable
    {
        public const string Label = "Karta testowa", Pin = "1234", RegKey = @"SOFTWARE\CryptoTech\CCSuite";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "softhsm-" + Guid.NewGuid().ToString("N"));
        public readonly X509Certificate2 Certificate;

        public SoftHsmToken()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "tokens"));
            // The config keeps token storage inside this fixture's folder. SOFTHSM2_CONF makes
            // softhsm2-util, pkcs11-tool and the library all read this config, so the tokens exist
            // only in this folder.
            File.WriteAllText(Path.Combine(Folder, "softhsm2.conf"), "directories.tokendir = " + Path.Combine(Folder, "tokens") + "\nobjectstore.backend = file\nlog.level = ERROR\n");
            Environment.SetEnvironmentVariable("SOFTHSM2_CONF", Path.Combine(Folder, "softhsm2.conf"));
            Run("softhsm2-util", "--init-token --free --label \"" + Label + "\" --so-pin 87654321 --pin " + Pin);
            // key.pem and cert.der are written to the working directory, which Run sets to Folder.
            // -nodes leaves key.pem unencrypted, so the import below needs no passphrase.
            Run("openssl", "req -x509 -newkey rsa:2048 -nodes -days 30 -subj \"/CN=Jan Kowalski\" -keyout key.pem -outform DER -out cert.der");
            // The key and the certificate both get Id 01. CardCertificate and the Id assertion in
            // the tests rely on this pairing.
            Run("softhsm2-util", "--import key.pem --token \"" + Label + "\" --label podpis --id 01 --pin " + Pin);
            Run("pkcs11-tool", "--module /usr/lib/softhsm/libsofthsm2.so --token-label \"" + Label + "\" --login --pin " + Pin + " --write-object cert.der --type cert --id 01 --label podpis");
            Certificate = new X509Certificate2(Path.Combine(Folder, "cert.der"));

            // An existing MONO_REGISTRY_PATH is kept. Otherwise the registry written below lives
            // in this fixture's folder and is deleted with it.
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder, one parent at a time, to the first folder
            // that contains stubs/CCPkiP11.
            while (!Directory.Exists(Path.Combine(root, "stubs", "CCPkiP11")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegKey))
                key.SetValue("FolderName", Path.Combine(root, "stubs", "CCPkiP11", "bin"));
            // Initialize is called only after the registry value is written, because that value
            // points at the card library's folder.
            Assert.Equal(0, FCryptoki.Initialize());
        }

        internal void Run(string file, string arguments)
        {
            // Both output streams are redirected so that a failure can report what the tool
            // printed.
            var start = new ProcessStartInfo(file, arguments) { WorkingDirectory = Folder, UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                // The output is collected only so it can go into the exception message when the
                // exit code is not zero.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0) throw new InvalidOperationException(file + " " + arguments + ": " + output);
            }
        }

        /// <summary>The token's certificate, as GetCertificateFromToken wraps it.</summary>
        public X509Certificate2OnSmartCard CardCertificate()
        {
            // Finds the token by its label across all slots, opens a session with the false
            // argument as given, and loads its objects. It expects exactly one X.509 certificate
            // and wraps that certificate's value and Id together with the token.
            Assert.Equal(0, FCryptoki.GetAllTokens(out Dictionary<string, Token[]> tokens));
            Token token = tokens.Values.SelectMany(t => t).Single(t => t.Info.Label == Label);
            Assert.Equal(0, token.OpenSession(false, out Session session));
            Assert.Equal(0, session.FindObjects());
            CertificateX509 certificate = session.Objects.OfType<CertificateX509>().Single();
            return new X509Certificate2OnSmartCard(certificate.Value, certificate.Id, token);
        }

        public void Dispose()
        {
            // The card certificates that the tests leave log out and close their sessions in their finalizers: let those
            // run now, while the library is loaded, not on the finalizer thread while Deinitialize unloads it.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            FCryptoki.Deinitialize();
            // The false argument lets the delete pass quietly if the key is already gone.
            Registry.LocalMachine.DeleteSubKeyTree(RegKey, false);
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>The tests that use the token or open screens run one at a time, on one token.</summary>
    [CollectionDefinition("SoftHSM2 token")]
    public class SoftHsmTokenCollection : ICollectionFixture<SoftHsmToken> { }

    [Collection("SoftHSM2 token")]
    public class EDKCryptoTests
    {
        readonly SoftHsmToken card;
        public EDKCryptoTests(SoftHsmToken card) { this.card = card; }

        /// <summary>
        /// Returns every control under parent, depth-first, with each control listed before its own
        /// children.
        /// </summary>
        internal static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>
        /// Single throws unless the form has exactly one button whose DialogResult is OK.
        /// </summary>
        internal static void ClickOK(Form form) => All(form).OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();

        /// <summary>Answers each dialog that the call opens once, as a user would (the card's dialogs, or
        /// those that <paramref name="expected"/> names); any other form is closed and recorded.</summary>
        internal static T WithDialogs<T>(Func<T> call, Action<Form> answer, List<string> unexpected, Func<Form, bool> expected = null)
        {
            // Each form is answered or closed once, on the first tick that finds it visible. On
            // later ticks HashSet.Add returns false, so the form is skipped.
            var answered = new HashSet<Form>();
            // This WinForms timer ticks on the calling thread's message loop, which the modal
            // dialogs pump while call is blocked. That is how the handler gets to run during call.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList copies the matching forms first, because answering or closing a form
                    // changes Application.OpenForms while the loop is running.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && answered.Add(f)).ToList())
                    {
                        // With no expected predicate, only the three card dialogs count as
                        // expected. Any other form has its title added to unexpected and is
                        // closed, so a test can assert that list stays empty.
                        if (expected != null ? expected(form) : form is SelectTokenDlg || form is SelectCertificateDlg || form is EnterPinDlg) answer(form);
                        else { unexpected.Add(form.Text); form.Close(); }
                    }
                };
                timer.Start();
                return call();
            }
        }

        [Fact]
        public void GetAllTokens_ListsTheSlotsAndTheTokenByItsLabel()
        {
            Assert.Equal(0, FCryptoki.GetAllSlots(out Slot[] slots));
            Assert.NotEmpty(slots);
            Assert.All(slots, s => Assert.StartsWith("SoftHSM slot", s.Info.SlotDescription));

            Assert.Equal(0, FCryptoki.GetAllTokens(out Dictionary<string, Token[]> tokens));
            Token token = tokens.Values.SelectMany(t => t).Single(t => t.Info.Label == SoftHsmToken.Label);
            Assert.True(token.Slot.TokenPresent);
            // Each dictionary key is a slot description and its value holds the tokens in that
            // slot, so the key found for the token must equal its slot's description.
            Assert.Equal(token.Slot.Info.SlotDescription, tokens.Single(kv => kv.Value.Contains(token)).Key);
        }

        [Fact]
        public void GetCertificateFromToken_ShowsTheTokenAndItsCertificate_AndReturnsTheChosenOne()
        {
            var shown = new List<string>();
            var unexpected = new List<string>();
            // Null is the call's only argument. The token dialog appears first, then the
            // certificate list, and the handler answers each in turn.
            X509Certificate2Collection chosen = WithDialogs(() => FCryptokiUI.GetCertificateFromToken(null), form =>
            {
                if (form is SelectTokenDlg)
                {
                    TreeView tree = All(form).OfType<TreeView>().Single();
                    // Tokens sit one level below the tree's root nodes, so the search goes through
                    // the children of the roots.
                    TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == SoftHsmToken.Label);
                    shown.Add(node.Text);
                    tree.SelectedNode = node;
                }
                else
                {
                    ListView list = All(form).OfType<ListView>().Single();
                    shown.AddRange(list.Items.Cast<ListViewItem>().Select(i => i.Text));
                    list.Items[0].Selected = true;
                }
                ClickOK(form);
            }, unexpected);

            Assert.Empty(unexpected);
            Assert.Equal(new[] { SoftHsmToken.Label, "Jan Kowalski" }, shown);
            var certificate = Assert.IsType<X509Certificate2OnSmartCard>(Assert.Single(chosen));
            Assert.Equal(card.Certificate.Thumbprint, certificate.Thumbprint);
            // Id is the single byte 01 that softhsm2-util and pkcs11-tool gave to the key and the
            // certificate.
            Assert.Equal(new byte[] { 1 }, certificate.Id);
        }

        [Fact]
        public void SignHash_WithThePinEntered_SignsSha256SoThatTheCertificatesKeyVerifiesIt()
        {
            X509Certificate2OnSmartCard certificate = card.CardCertificate();
            byte[] hash = SHA256.Create().ComputeHash(new byte[] { 1, 2, 3 });
            byte[] signature = null;
            var unexpected = new List<string>();
            int result = WithDialogs(() => certificate.SignHash(null, hash, out signature, null), form =>
            {
                // The PIN dialog has exactly one text box; the PIN is typed into it before OK is
                // clicked.
                All(form).OfType<TextBox>().Single().Text = SoftHsmToken.Pin;
                ClickOK(form);
            }, unexpected);

            Assert.Empty(unexpected);
            Assert.Equal(0, result);
            // The signature is checked with the public key taken from the certificate file that
            // openssl wrote, not with anything read from the token, using the SHA-256 OID.
            var key = (RSACryptoServiceProvider)card.Certificate.PublicKey.Key;
            Assert.True(key.VerifyHash(hash, CryptoConfig.MapNameToOID("SHA256"), signature));
        }

        [Fact]
        public void SignHash_WithAWrongPin_GivesTheWrongPinMessage()
        {
            X509Certificate2OnSmartCard certificate = card.CardCertificate();
            // The PIN is passed directly, so no dialog opens and WithDialogs is not needed. A
            // wrong PIN comes back as a result code, not as an exception.
            int result = certificate.SignHash("0000", new byte[32], out byte[] signature, null);

            Assert.Null(signature);
            // Verify turns the non-zero code into a CryptokiException that carries the wrong-PIN
            // text.
            var error = Assert.Throws<CryptokiException>(() => FCryptokiUI.Verify(result));
            Assert.Equal("Nieprawidłowy PIN.", error.Message);
        }
    }
}
