using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Controls;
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
            var stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }
    }
}
