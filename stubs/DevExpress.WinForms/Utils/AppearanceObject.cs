// Stand-in for DevExpress.Utils appearances (commercial DevExpress library): the look (font, colours, image) of a
// control or of a region that a painter draws; the Use* options tell which of the values are set.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        Font font;

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public Font Font { get { return font ?? Control.DefaultFont; } set { font = value; } }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Image Image { get; set; }

        /// <summary>The font to draw with: the set one when UseFont, else the default.</summary>
        public Font GetFont()
        {
            return Options.UseFont ? Font : Control.DefaultFont;
        }

        internal Color GetForeColor(Color defaultColor)
        {
            return Options.UseForeColor ? ForeColor : defaultColor;
        }

        /// <summary>Fills the bounds with the back colour, when one is set.</summary>
        public void DrawBackground(GraphicsCache cache, Rectangle bounds)
        {
            if (!Options.UseBackColor) return;
            using (var brush = new SolidBrush(BackColor))
                cache.Graphics.FillRectangle(brush, bounds);
        }
    }

    public partial class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseImage { get; set; }
    }
}
