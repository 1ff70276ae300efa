// Stand-in for DevExpress.Utils text options (commercial DevExpress library): how an appearance places its text
// (vertical alignment, word wrap); UseTextOptions tells that they are set.
namespace DevExpress.Utils
{
    public enum VertAlignment
    {
        Default,
        Top,
        Center,
        Bottom
    }

    public enum WordWrap
    {
        Default,
        Wrap,
        NoWrap
    }

    public partial class TextOptions
    {
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    public partial class AppearanceObject
    {
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public partial class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
    }
}
