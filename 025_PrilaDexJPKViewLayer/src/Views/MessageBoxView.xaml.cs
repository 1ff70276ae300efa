using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// Interaction logic for MessageBoxView.xaml
    /// </summary>
    public partial class MessageBoxView : UserControl
    {
        public MessageBoxView()
        {
            // The text, the image shown and the check come from the MessageBoxViewModel; the images
            // are the module's resources.
            InitializeComponent();
            imgError.Source = ToImageSource(PrilaDex.JPK.ViewLayer.Resources.error_48);
            imgWarning.Source = ToImageSource(PrilaDex.JPK.ViewLayer.Resources.warning_48);
        }

        private static ImageSource ToImageSource(Bitmap bitmap)
        {
            return Imaging.CreateBitmapSourceFromHBitmap(bitmap.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
