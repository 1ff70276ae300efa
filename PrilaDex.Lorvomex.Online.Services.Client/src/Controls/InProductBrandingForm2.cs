/*
 * Shows a list of communications one at a time in an embedded WebView2 browser, in a top-most
 * window with Previous/Next buttons and an "n / total" label. The constructor sizes the form to
 * half the primary screen's working area and drops the button panel when there is only one item.
 * Load creates the browser environment, and the initialization-completed handler locks down
 * browser settings before the first navigation. Every navigation updates the window title, and the
 * first load of each communication's page within this form is reported through NetworkHelper.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using PrilaDex.Lorvomex.Online.Services.Client.DTO;
using PrilaDex.Lorvomex.Online.Services.Client.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows.Forms;

namespace PrilaDex.Lorvomex.Online.Services.Client.Controls
{
    public partial class InProductBrandingForm2 : Form
    {
        /// <summary>
        /// Communications already reported from this form, so paging back and forth over the same
        /// item sends its display info only once.
        /// </summary>
        private List<CommunicationToShow> displayedCommunications = new List<CommunicationToShow> { };

        /// <summary>
        /// Position in Communications of the page shown; the click handlers keep it between 0 and
        /// Count - 1.
        /// </summary>
        private int currentCommunicationIndex = 0;

        public List<CommunicationToShow> Communications { get; set; }

        /// <summary>
        /// Communications must be set before SetHeight reads its Count, and it must hold at least
        /// one item because Navigate always reads the element at the current index.
        /// </summary>
        public InProductBrandingForm2(List<CommunicationToShow> communications)
        {
            Communications = communications;
            InitializeComponent();
            // For a 1920x1040 working area the form becomes 960x520.
            Width = (int)(Screen.PrimaryScreen.WorkingArea.Width * 0.5);
            Height = (int)(Screen.PrimaryScreen.WorkingArea.Height * 0.5);
            MinimumSize = MinimumSize = new Size((int)(Screen.PrimaryScreen.WorkingArea.Width * 0.5), (int)(Screen.PrimaryScreen.WorkingArea.Height * 0.5));
            StartPosition = FormStartPosition.CenterScreen;
            SetHeight();
            // Navigation is not started here; it waits until WebView2 reports that initialization
            // has finished.
            Load += InProductBrandingForm2_Load;
            webView21.CoreWebView2InitializationCompleted += WebView21_CoreWebView2InitializationCompleted;
        }

        private void WebView21_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            webView21.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            webView21.CoreWebView2.Settings.AreDevToolsEnabled = false;
            webView21.CoreWebView2.Settings.IsStatusBarEnabled = false;
            webView21.CoreWebView2.Settings.IsBuiltInErrorPageEnabled = false;
            Navigate();

        }

        /// <summary>
        /// All instances share one user data folder under LocalApplicationData, so browser data
        /// persists between runs.
        /// </summary>
        private async void InProductBrandingForm2_Load(object sender, EventArgs e)
        {
            string user_data_folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lorvomex", "WebView2");
            
            CoreWebView2EnvironmentOptions options = new CoreWebView2EnvironmentOptions();
            
            CoreWebView2Environment env = await CoreWebView2Environment.CreateAsync(userDataFolder: user_data_folder, options: options);
            await webView21.EnsureCoreWebView2Async(env);
        }

        /// <summary>
        /// The label and buttons are updated before loading, so they match the new index even while
        /// the page is still loading.
        /// </summary>
        private void Navigate()
        {
            PrepareButons();
            if (webView21 != null && webView21.CoreWebView2 != null)
            {
                webView21.CoreWebView2.Navigate(Communications[currentCommunicationIndex].Hyperlink);
            }
            else
            {
                webView21.Source = new Uri(Communications[currentCommunicationIndex].Hyperlink);
            }
        }

        /// <summary>
        /// With three items at index 2 the label reads "3 / 3", Next is disabled and Prev is
        /// enabled; with a single item the buttons are left as they are, since the panel has been
        /// removed.
        /// </summary>
        private void PrepareButons()
        {
            label1.Text = $"{currentCommunicationIndex + 1} / {Communications.Count}";
            if (Communications.Count != 1)
            {

                if (currentCommunicationIndex == 0)
                {
                    buttonPrev.Enabled = false;
                    buttonNext.Enabled = true;
                }
                else if (Communications.Count - 1 == currentCommunicationIndex)
                {
                    buttonNext.Enabled = false;
                    buttonPrev.Enabled = true;
                }
                else
                {
                    buttonNext.Enabled = true;
                    buttonPrev.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Gives the removed panel's height to the browser so the page fills the space the buttons
        /// used.
        /// </summary>
        private void SetHeight()
        {
            if (Communications.Count == 1 )
            {
                this.Controls.Remove(panel1);
                this.Height -= panel1.Height;
                webView21.Height += panel1.Height;
            }
        }

        private void buttonPrev_Click(object sender, EventArgs e)
        {
            if (0 <= currentCommunicationIndex - 1)
            {
                currentCommunicationIndex--;
                Navigate();
            }
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (Communications.Count - 1 >= currentCommunicationIndex + 1)
            {
                currentCommunicationIndex++;
                Navigate();
            }
        }

        private void button_EnabledChanged(object sender, EventArgs e)
        {
            // Handles both buttons: enabled ones get a blue face with text in the same blue,
            // disabled ones a white face with a border and grey text.
            var button = sender as Button;
            button.ForeColor = !button.Enabled ? Color.Blue : Color.Red;
            button.BackColor = Color.AliceBlue;
            if (button.Enabled)
            {
                button.FlatAppearance.BorderSize = 0;
                button.BackColor = Color.FromArgb(37, 91, 199);
                button.ForeColor = Color.FromArgb(37, 91, 199);
            }
            else
            {
                button.FlatAppearance.BorderSize = 1;
                button.BackColor = Color.White;
                button.ForeColor = Color.FromArgb(203, 203, 201);
            }
        }

        private void webView21_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (webView21 != null && webView21.CoreWebView2 != null)
            {
                this.Text = webView21.CoreWebView2.DocumentTitle;
            }

            // Both URLs are URL-decoded and then unescaped before comparing, so differences in
            // encoding still match; if the page redirects to another address, nothing matches and
            // nothing is reported.
            var communication = Communications
                                .Where(x => Uri.UnescapeDataString(HttpUtility.UrlDecode(x.Hyperlink)) == Uri.UnescapeDataString(HttpUtility.UrlDecode(webView21.Source.AbsoluteUri)))
                                .FirstOrDefault();

            if (communication != null)
            {                
                if (displayedCommunications.Contains(communication) == false)
                {
                    displayedCommunications.Add(communication);
                    NetworkHelper.SendCommunicationDisplayInfo(new CommunicationDisplayInfo(communication.CommunicationId, Helper.GetHash()));
                }
            }
        }


    }
}
