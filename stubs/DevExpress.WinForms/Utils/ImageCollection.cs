// Stand-in for DevExpress.Utils.ImageCollection (commercial DevExpress library): a list of images of one size, filled
// from a form's resources. The stand-in's ImageStream format is a PNG strip of the images side by side, each
// ImageSize wide; in a .resx it is a byte array (type DevExpress.Utils.ImageCollectionStreamer) read by its converter.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace DevExpress.Utils
{
    public partial class ImageCollection : Component, ISupportInitialize
    {
        ImageCollectionStreamer imageStream;

        public ImageCollection()
        {
        }

        public ImageCollection(IContainer container) : this()
        {
            container?.Add(this);
        }

        public Size ImageSize { get; set; } = new Size(16, 16);
        public ImageCollectionImages Images { get; } = new ImageCollectionImages();

        /// <summary>Setting it replaces the images with the strip's tiles, from the left.</summary>
        public ImageCollectionStreamer ImageStream
        {
            get { return imageStream; }
            set
            {
                imageStream = value;
                Images.Clear();
                if (value == null) return;
                for (int x = 0; x + ImageSize.Width <= value.Strip.Width; x += ImageSize.Width)
                    Images.Add(value.Strip.Clone(new Rectangle(new Point(x, 0), ImageSize), value.Strip.PixelFormat));
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public partial class ImageCollectionImages : Collection<Image>
    {
        readonly Dictionary<int, string> keys = new Dictionary<int, string>();

        public void SetKeyName(int index, string name)
        {
            keys[index] = name;
        }
    }

    [TypeConverter(typeof(ImageCollectionStreamerConverter))]
    public partial class ImageCollectionStreamer
    {
        internal ImageCollectionStreamer(Bitmap strip)
        {
            Strip = strip;
        }

        internal Bitmap Strip { get; }
    }

    /// <summary>Reads an image strip (PNG bytes) from a resource.</summary>
    public class ImageCollectionStreamerConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(byte[]) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var bytes = value as byte[];
            if (bytes == null) return base.ConvertFrom(context, culture, value);
            using (var stream = new MemoryStream(bytes))
            using (var image = Image.FromStream(stream))
                return new ImageCollectionStreamer(new Bitmap(image));
        }
    }
}
