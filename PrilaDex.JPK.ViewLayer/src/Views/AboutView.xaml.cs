/*
 * Fills the about screen's labels in code once the XAML is loaded: a product title carrying the
 * running assembly's version, and a fixed rights notice.
 */
using System.Reflection;
using System.Windows.Controls;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// Logika interakcji dla klasy AboutView.xaml
    /// </summary>
    public partial class AboutView : UserControl
    {
        public AboutView()
        {
            // The labels exist only after InitializeComponent, so it must run before they are set.
            this.InitializeComponent();
            lblApplicationName.Content = "Wysyłka JPK " + Assembly.GetExecutingAssembly().GetName().Version;
            lblRights.Content = "Copyright © Lorvomex sp. z o.o. Wszystkie prawa zastrzeżone.\r\n\r\n" +
                                "Microsoft\r\n" + "Portions of this program Copyright © Microsoft Corporation. All rights reserved.";
        }
    }
}
