// Stand-in for DevExpress.Utils appearances (commercial DevExpress library): the second back colour and the text
// options (alignment) of an appearance; UseTextOptions tells whether the text options are set.
namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        public System.Drawing.Color BackColor2 { get; set; }
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public partial class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
    }

    public partial class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }
}
