/*
 * Tests the EDKService facade. GetAutorizationData shows its form and saves the filled-in answer
 * to the given folder. On the next call it fills the form from that file, and cancelling there
 * gives success with null data. The certificate, signing, sending and confirmation calls are
 * checked to return errors and null outputs when the licence is refused. Fields are filled through
 * Type, which focuses a box before setting its text so that moving away later runs the form's
 * validation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.Main;
using Xunit;
using static PrilaDex.Tests.EDKCryptoTests;

namespace PrilaDex.Tests
{
    /// <summary>The facade that the e-declarations module calls (EDKService), as it calls it.</summary>
    public class EDKServiceMainTests
    {
        static T Find<T>(Form form, string name) where T : Control => All(form).OfType<T>().Single(c => c.Name == name);

        /// <summary>Types into a field as a user does: the field takes the focus, and leaving it validates it.</summary>
        static void Type(Form form, string name, string text)
        {
            TextBox box = Find<TextBox>(form, name);
            // Focus returns false if the box cannot take the focus, so this assertion also shows
            // that the field is usable.
            Assert.True(box.Focus());
            box.Text = text;
        }

        [Fact]
        public void GetAutorizationData_AsksInTheDialog_SavesTheAnswer_AndOffersItNextTime()
        {
            string folder = Path.Combine(Path.GetTempPath(), "auth-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var unexpected = new List<string>();
                SAutorizationData data = null;
                IResult result = WithDialogs(() => EDKService.GetAutorizationData(folder, out data), form =>
                {
                    Assert.Equal("Dane autoryzacyjne", form.Text);
                    ComboBox type = Find<ComboBox>(form, "cbIdType");
                    Assert.True(type.Focus());
                    // Picks the first entry in the identifier type list; the saved data is
                    // expected to read NIP.
                    type.SelectedIndex = 0;
                    Type(form, "TxtIdentifier", "5260000005");
                    Type(form, "TxtFName", "Jan");
                    Type(form, "TxtLName", "Kowalski");
                    // The amount is typed with a point as the decimal separator and is expected
                    // back as 1234.5.
                    Type(form, "TxtAmount", "1234.5");
                    Find<DateTimePicker>(form, "dateTimeBDate").Focus();
                    Find<DateTimePicker>(form, "dateTimeBDate").Value = new DateTime(1980, 3, 7);
                    // Moving the focus off the date picker lets it validate before OK is clicked.
                    Find<TextBox>(form, "TxtIdentifier").Focus();
                    ClickOK(form);
                }, unexpected, f => f is GetAutorizationDataForm);

                Assert.Empty(unexpected);
                Assert.True(result.Success, result.ToString());
                // One string compares all six fields. The date is formatted as yyyy-MM-dd, so the
                // culture's date format has no effect.
                Assert.Equal("NIP 5260000005 Jan Kowalski 1980-03-07 1234.5", $"{data.IdentifierType} {data.Identifier} {data.FName} {data.LName} {data.DateOfBirth:yyyy-MM-dd} {data.AmountOfIncome}");
                Assert.Equal("Kowalski", SAutorizationData.Load(folder).LName);

                string offered = null;
                result = WithDialogs(() => EDKService.GetAutorizationData(folder, out data), form =>
                {
                    offered = Find<TextBox>(form, "TxtFName").Text + " " + Find<TextBox>(form, "TxtIdentifier").Text;
                    // On the second call the form is prefilled from the saved file. Cancelling
                    // still reports success but gives back null data.
                    All(form).OfType<Button>().Single(b => b.DialogResult == DialogResult.Cancel).PerformClick();
                }, unexpected, f => f is GetAutorizationDataForm);

                Assert.Equal("Jan 5260000005", offered);
                Assert.True(result.Success);
                Assert.Null(data);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CertificateSigningSendingAndConfirmation_StopAtTheLicenceRefusal()
        {
            // The declaration text is shared with the signature tests.
            var declaration = new SDokument(EDKServiceSignatureTests.Declaration);
            var data = new SAutorizationData(IdentifierType.NIP, "5260000005", "Jan", "Kowalski", new DateTime(1980, 3, 7), 0);

            // Nothing here sets up the licence. Each of the four calls reports an error and leaves
            // its out value null.
            Assert.True(EDKService.GetCertificate(out ICert cert).Error);
            Assert.True(EDKService.SignDokument(declaration, data, out ISigDok signed).Error);
            // The declaration's UTF-8 bytes are wrapped in an SSigDok without being signed.
            Assert.True(EDKService.SendDeclaration(new SSigDok(Encoding.UTF8.GetBytes(declaration.Dokument)), out IRefId refId).Error);
            Assert.True(EDKService.GetDeclarationConfirmation(new SRefId("0123"), out IConfirmation confirmation).Error);
            Assert.Null(cert);
            Assert.Null(signed);
            Assert.Null(refId);
            Assert.Null(confirmation);
        }
    }
}
