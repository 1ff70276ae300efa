// Stand-in for DevExpress.Utils (commercial DevExpress library): display formats, the layout options base, the
// Boolean converter of property grids, the border colour of an appearance, and ImageHelper, which cuts an image strip
// embedded in an assembly into an image collection.
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace DevExpress.Utils
{
    public enum FormatType
    {
        None,
        Numeric,
        DateTime,
        Custom
    }

    public class FormatInfo
    {
        public string FormatString { get; set; } = "";
        public FormatType FormatType { get; set; }
    }

    /// <summary>What a layout holds; the stand-in's layouts always hold the whole state.</summary>
    public class OptionsLayoutBase
    {
        public static OptionsLayoutBase FullLayout { get; } = new OptionsLayoutBase();

        public string LayoutVersion { get; set; } = "";
    }

    public partial class AppearanceObject
    {
        public Color BorderColor { get; set; }

        /// <summary>Takes the other appearance's values and options.</summary>
        public void Assign(AppearanceObject source)
        {
            font = source.font;
            ForeColor = source.ForeColor;
            BackColor = source.BackColor;
            BackColor2 = source.BackColor2;
            BorderColor = source.BorderColor;
            Image = source.Image;
            Options.Assign(source.Options);
            TextOptions.HAlignment = source.TextOptions.HAlignment;
            TextOptions.VAlignment = source.TextOptions.VAlignment;
            TextOptions.WordWrap = source.TextOptions.WordWrap;
        }
    }

    public partial class AppearanceOptions
    {
        public bool UseBorderColor { get; set; }

        internal void Assign(AppearanceOptions source)
        {
            foreach (var property in typeof(AppearanceOptions).GetProperties()) property.SetValue(this, property.GetValue(source, null), null);
        }
    }

    public static class ImageHelper
    {
        /// <summary>The images of an embedded image strip (a resource of the assembly), each of the given size, from the left.</summary>
        public static ImageCollection CreateImageCollectionFromResources(string resourceName, Assembly assembly, Size imageSize)
        {
            var images = new ImageCollection { ImageSize = imageSize };
            using (var stream = assembly.GetManifestResourceStream(resourceName))
                images.ImageStream = new ImageCollectionStreamer(new Bitmap(stream));
            return images;
        }
    }
}

namespace DevExpress.Utils.Design
{
    public class BooleanTypeConverter : BooleanConverter
    {
    }
}
