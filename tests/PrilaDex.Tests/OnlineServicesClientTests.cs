/*
 * Tests the online-services client against a local HTTP server process started once per test
 * class, covering message downloads, the message and history forms, VAT and VIES checks and the
 * tax-ID helpers. OnlineServicesServer writes message and VAT data into a temporary folder,
 * launches the server under mono on a free loopback port and points the static
 * NetworkHelper.SosUrl at it. xUnit hands the same instance to every test through IClassFixture.
 * Restart kills the process and starts it again on the same port and files, so whatever the server
 * wrote to the displays file carries over. A test that changes SosUrl restores it afterwards,
 * because every test shares that static.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PrilaDex.Lorvomex.Online.Services.Client.Controls;
using PrilaDex.Lorvomex.Online.Services.Client.DTO;
using PrilaDex.Lorvomex.Online.Services.Client.Helpers;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>
    /// The online-services stand-in (stubs/OnlineServicesServer) on a free loopback port, started with messages and
    /// VAT registrations made for the tests, and NetworkHelper.SosUrl pointing at it.
    /// </summary>
    public sealed class OnlineServicesServer : IDisposable
    {
        /// <summary>
        /// Unique per fixture instance, so separate runs never share message or VAT files; Dispose
        /// deletes it with its contents.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "sos-" + Guid.NewGuid().ToString("N"));
        readonly string exe;
        readonly int port;
        /// <summary>
        /// Replaced on every Start; Restart and Dispose kill whichever process is current.
        /// </summary>
        Process server;

        public OnlineServicesServer()
        {
            // Each message is a pair of files in this folder: a .json with subject and date
            // window, and an .html page, as Message writes them.
            Directory.CreateDirectory(Path.Combine(folder, "messages"));
            // Only this window contains the present day: 'expired' started in 2000 but ended in
            // 2001, and 'future' starts in 2999. The tests rely on this when counting new and
            // started messages.
            Message("active", "Nowa wersja programu", "2000-01-01", "2999-01-01");
            Message("expired", "Przerwa techniczna", "2000-02-01", "2001-01-01");
            Message("future", "Zapowiedź", "2999-01-01", "2999-12-31");
            // Two registrations for the VAT and VIES tests to look up; any number or country not
            // listed here is expected to come back unregistered or invalid.
            File.WriteAllText(Path.Combine(folder, "vat.json"), @"[
                { ""CountryCode"": ""PL"", ""VatNumber"": ""1234563218"", ""VatStatus"": ""RegisteredActive"", ""Valid"": true, ""Name"": ""Spółka"" },
                { ""CountryCode"": ""DE"", ""VatNumber"": ""123456789"", ""VatStatus"": ""RegisteredActive"", ""Valid"": true, ""Name"": ""Beispiel GmbH"", ""City"": ""Berlin"" } ]");

            // Binding port 0 lets the OS choose a free port; the listener is stopped right away so
            // the server process can bind the same number.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries, one parent at a time, until a folder containing
            // stubs/OnlineServicesServer is found.
            while (!Directory.Exists(Path.Combine(root, "stubs", "OnlineServicesServer")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            // The server must already be built, at this fixed Debug/net48 output path.
            exe = Path.Combine(root, "stubs", "OnlineServicesServer", "bin", "Debug", "net48", "OnlineServicesServer.exe");
            Start();
            // Set only after Start has seen the listening line, so the URL is live as soon as any
            // test reads it.
            NetworkHelper.SosUrl = $"http://127.0.0.1:{port}/";
            // The browser engine that Mono's WebBrowser loads (stubs/mono-webkit), as scripts/setup.sh sets it.
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
        }

        void Start()
        {
            // The arguments are the port, the messages folder, the VAT file and a displays file
            // that does not exist yet. Each path is quoted so that a temp path with spaces stays
            // one argument. Standard output is redirected so that readiness can be read from it.
            server = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {port} \"{Path.Combine(folder, "messages")}\" \"{Path.Combine(folder, "vat.json")}\" \"{Path.Combine(folder, "displays.txt")}\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server prints its first line, so no test sends a request before the
            // socket is open; any other first line fails the fixture.
            Assert.StartsWith("OnlineServicesServer: listening", server.StandardOutput.ReadLine());
            // Drains the rest of the output so the server never stalls on a full pipe; as a
            // background thread it does not keep the test host alive.
            new Thread(() => server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        }

        /// <summary>Stops the server and starts it again on the same port and data, as each run of the host does.</summary>
        public void Restart()
        {
            // WaitForExit makes sure the old process is gone before Start binds the same port
            // again.
            server.Kill();
            server.WaitForExit();
            Start();
        }

        /// <summary>
        /// The JSON is built by interpolation with no escaping, so subjects must not contain quotes
        /// or backslashes; the HTML title carries the same subject.
        /// </summary>
        void Message(string id, string subject, string start, string expires)
        {
            File.WriteAllText(Path.Combine(folder, "messages", id + ".json"), $"{{ \"Subject\": \"{subject}\", \"StartDate\": \"{start}\", \"ExpiredDate\": \"{expires}\" }}");
            File.WriteAllText(Path.Combine(folder, "messages", id + ".html"), $"<html><head><title>{subject}</title></head><body>{subject}</body></html>");
        }

        /// <summary>
        /// Kills the server before deleting the folder, because the process reads and writes files
        /// in it.
        /// </summary>
        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// xUnit runs tests of the WinForms collection one after another, so their forms never pump the
    /// message loop at the same time.
    /// </summary>
    [Collection("WinForms")]
    public class OnlineServicesClientTests : IClassFixture<OnlineServicesServer>
    {
        readonly OnlineServicesServer server;

        public OnlineServicesClientTests(OnlineServicesServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Only the hash differs between tests; the other two UserInfo arguments are fixed.
        /// </summary>
        static UserInfo User(string hash)
        {
            return new UserInfo(hash, "", "1.0");
        }

        /// <summary>Runs the message loop until the condition holds (10 s at most).</summary>
        static void Pump(Func<bool> done)
        {
            // Returns as soon as the condition holds or after 10 s, checking about every 20 ms
            // (roughly 500 rounds at most). It never fails by itself, so callers assert
            // afterwards.
            for (var until = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < until; Thread.Sleep(20))
                Application.DoEvents();
        }

        static IEnumerable<Control> All(Control control)
        {
            // Depth-first, each child before its own descendants, so controls nested at any depth
            // can be found by type.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void NewMessagesAreShownAndTheirDisplayIsReportedUnderTheMachineHash()
        {
            // Of the three messages only 'active' is inside its window, and its Hyperlink points
            // at the server's html page for that id.
            var messages = NetworkHelper.DownloadNewCommunications(User(Helper.GetHash()));
            Assert.Equal("active", Assert.Single(messages).CommunicationId);
            Assert.EndsWith("/messages/active.html", messages[0].Hyperlink);

            using (var form = new InProductBrandingForm(messages))
            {
                form.Show();
                // The caption is filled in after the form is shown, so the message loop has to run
                // before it can equal the subject.
                Pump(() => form.Text == "Nowa wersja programu");
                Assert.Equal("Nowa wersja programu", form.Text);
            }
            // After a restart the server reloads its files. The empty result for the same hash
            // therefore shows the display was written to the displays file, while another hash
            // still gets the message.
            server.Restart();
            Assert.Empty(NetworkHelper.DownloadNewCommunications(User(Helper.GetHash())));
            Assert.Single(NetworkHelper.DownloadNewCommunications(User("another user")));
        }

        [Fact]
        public void HistoryListsTheStartedMessagesAndTheSearchBoxFiltersTheGrid()
        {
            // History holds every message already started, expired or not, and 'future' has not
            // started yet. The expected order puts the later start date (2000-02-01) before the
            // earlier one (2000-01-01).
            var messages = NetworkHelper.DownloadAllCommunications(User(Helper.GetHash()));
            Assert.Equal(new[] { "expired", "active" }, messages.Select(m => m.CommunicationId));

            using (var form = new MessagesHistoryForm(messages))
            {
                form.Show();
                // Single fails the test if the form holds no grid or more than one.
                var grid = All(form).OfType<DataGridView>().Single();
                // Column 1 holds each message's subject, in the same order as the downloaded list.
                Assert.Equal(new[] { "Przerwa techniczna", "Nowa wersja programu" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
                // An upper-case search still matches 'wersja', so the filter is expected to ignore
                // case. The grid updates through the message loop, hence the Pump.
                All(form).OfType<SearchControl>().Single().Text = "WERSJA";
                Pump(() => grid.Rows.Count == 1);
                Assert.Equal("Nowa wersja programu", Assert.Single(grid.Rows.Cast<DataGridViewRow>()).Cells[1].Value);
            }
        }

        [Fact]
        public void VatStatusOfARegisteredAndAnUnknownNip()
        {
            // This number is listed in vat.json; a number absent from that file is expected as
            // NotRegistered rather than as an error.
            Assert.Equal(VatStatus.RegisteredActive, NetworkHelper.CheckNip("1234563218", User(Helper.GetHash())));
            Assert.Equal(VatStatus.NotRegistered, NetworkHelper.CheckNip("9999999999", User(Helper.GetHash())));
        }

        [Fact]
        public void ViesTellsAValidNumberWithItsCompanyAndAnInvalidOne()
        {
            // Both calls look up the DE entry; only the detailed call is checked for the City
            // field.
            ViesInfo valid = NetworkHelper.CheckVies("DE", "123456789", User(Helper.GetHash()));
            Assert.True(valid.Valid);
            Assert.Equal("Beispiel GmbH", valid.Name);
            Assert.Equal("Berlin", NetworkHelper.CheckViesDetail("DE", "123456789", User(Helper.GetHash())).City);
            // There is no FR entry, so the result is invalid and carries no company name.
            ViesInfo invalid = NetworkHelper.CheckVies("FR", "12345678901", User(Helper.GetHash()));
            Assert.False(invalid.Valid);
            Assert.Null(invalid.Name);
        }

        [Fact]
        public void WithoutTheServerDownloadsGiveNullAndChecksThrow()
        {
            // Keeps the shared URL to put back in finally, because the fixture's server and the
            // later tests depend on it.
            string url = NetworkHelper.SosUrl;
            // A port that was free a moment ago and now has no listener, so connections are
            // refused straight away instead of timing out.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            NetworkHelper.SosUrl = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/";
            free.Stop();
            try
            {
                // The two download methods report the failure as null, while CheckNip lets the
                // WebException escape.
                Assert.Null(NetworkHelper.DownloadNewCommunications(User(Helper.GetHash())));
                Assert.Null(NetworkHelper.DownloadAllCommunications(User(Helper.GetHash())));
                Assert.Throws<WebException>(() => NetworkHelper.CheckNip("1234563218", User(Helper.GetHash())));
            }
            finally
            {
                NetworkHelper.SosUrl = url;
            }
        }

        [Fact]
        public void TaxIdsAreSplitIntoCountryPrefixAndNumber()
        {
            // Both the dashes and the spaces are removed.
            Assert.Equal("1234563218", Helper.TrimDash("123-456 32-18"));
            // A lower-case prefix comes back upper-cased; a number with no letters counts as
            // Polish.
            Assert.Equal("DE", Helper.GetCountryPrefix("de123456789"));
            Assert.Equal("123456789", Helper.GetVatNumber("DE123456789"));
            Assert.Equal("PL", Helper.GetCountryPrefix("1234563218"));
            Assert.Equal("1234563218", Helper.GetVatNumber("1234563218"));
            // A PL followed by a single digit is not taken as a prefix, and HasPrefixPL agrees
            // below.
            Assert.Equal("", Helper.GetCountryPrefix("PL1"));
            Assert.True(Helper.HasPrefixPL("pl1234563218"));
            Assert.False(Helper.HasPrefixPL("PL1"));
        }

        [Fact]
        public void TaxIdFormatsAndLengthsAreChecked()
        {
            // IsValidNip accepts only the bare digits. IsValidVies needs an upper-case prefix and
            // the digit count tied to it, so DE with 8 digits fails where 9 pass.
            Assert.True(Helper.IsValidNip("1234563218"));
            Assert.False(Helper.IsValidNip("PL1234563218"));
            Assert.True(Helper.IsValidVies("DE123456789"));
            Assert.True(Helper.IsValidVies("ATU12345678"));
            Assert.False(Helper.IsValidVies("DE12345678"));
            Assert.False(Helper.IsValidVies("de123456789"));
            // The register name is accepted in upper or lower case.
            Assert.True(Helper.IsValidLenght("KRS", "0000012345"));
            Assert.True(Helper.IsValidLenght("regon", "12345678901234"));
            Assert.False(Helper.IsValidLenght("regon", "1234567890"));
            Assert.False(Helper.IsValidLenght("pesel", "12345678901"));
            // The machine hash used throughout these tests is 32 lower-case hex digits.
            Assert.Matches("^[0-9a-f]{32}$", Helper.GetHash());
        }
    }
}
