/*
 * Checks how the e-declarations module behaves when its licence check refuses it, and how it reads
 * install.ini. Initialization fails with error code 1 and leaves no secur object, and the status
 * dialog throws the component's error. Lookups return values only from the section that is named.
 * Tests that read install.ini run inside WithInstallIni, which swaps the shared static
 * AppSymbols.APP_RUNING_PATH for a fresh temp folder holding the given text, then puts the old
 * path back.
 */
using System;
using System.IO;
using PrilaDex.EDK.Activation;
using PrilaDex.JPK.ApplicationLayer.Interface;
using Xunit;

namespace PrilaDex.Tests
{
    public class EDKActivationTests
    {
        // install.ini is read from AppSymbols.APP_RUNING_PATH, as the module finds it once installed.
        internal static void WithInstallIni(string text, Action test)
        {
            // A folder named by a new GUID under the temp path keeps each call's install.ini apart
            // from every other call's.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string before = AppSymbols.APP_RUNING_PATH;
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "install.ini"), text);
            try
            {
                AppSymbols.APP_RUNING_PATH = folder;
                test();
            }
            finally
            {
                // The old path is restored in finally, so a failing assertion does not leave later
                // code pointing at a folder that is then deleted together with its ini.
                AppSymbols.APP_RUNING_PATH = before;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LicenceCheck_IsRefused_AndLeavesNoTestModeToAsk()
        {
            // An empty install.ini is all this test needs for Initialize to report the refusal
            // asserted below.
            WithInstallIni("", () =>
            {
                var result = eDeklaracjeActivation.Initialize();

                Assert.True(result.Error);
                Assert.Equal("Błąd podczas inicjalizacji obiektów zabezpieczeń (errcode = 1).", result.Message);
                Assert.Null(eDeklaracjeActivation.Secure);

                // As the JPK view layer calls it: Initialize's result is not looked at, and with no
                // secur object the test-mode query fails instead of opening the production gate.
                IActivation activation = new EdkActivation();
                activation.Initialize();
                Assert.Throws<NullReferenceException>(() => activation.IsTestMode());
            });
        }

        [Fact]
        public void LicenceDialog_IsRefusedWithTheComponentsErrorAndText()
        {
            var secure = new EDKSecurObject();
            // Once Initialize has failed, the object cannot be used, so ShowStatus raises
            // SecurException with error 1 and names the method in its message.
            Assert.True(secure.Initialize().Error);

            var ex = Assert.Throws<SecurException>(() => secure.ShowStatus());
            Assert.Equal(1, ex.Error);
            Assert.Contains("ShowStatus", ex.Message);
        }

        [Fact]
        public void InstallIni_ReadsAKeyOfItsSection_AndEmptyForAMissingKey()
        {
            // The file has two sections, CRLF line ends and a blank line between them. Path exists
            // only under EDK, so asking Inne for Path shows that a lookup never reaches into
            // another section.
            WithInstallIni("[EDK]\r\nPath=C:\\EDK\\Dok\r\n\r\n[Inne]\r\nKlucz=X\\Y\r\n", () =>
            {
                var ini = new InstallIni();
                Assert.Equal("X\\Y", ini.GetProfileString("Inne", "Klucz"));
                Assert.Equal("C:\\EDK\\Dok", ini.GetProfileString("EDK", "Path"));
                Assert.Equal("", ini.GetProfileString("Inne", "Path"));
                Assert.Equal("", ini.GetProfileString("EDK", "Missing"));
            });
        }
    }
}
