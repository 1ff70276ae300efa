// Stand-in for DevExpress.Utils text options (commercial DevExpress library): how an appearance places its text
// (horizontal and vertical alignment, word wrap); UseTextOptions tells that they are set. BackColor2 is the second
// colour of a gradient background.
namespace DevExpress.Utils
{
    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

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
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    public partial class AppearanceObject
    {
        public TextOptions TextOptions { get; } = new TextOptions();
        public System.Drawing.Color BackColor2 { get; set; }
    }

    public partial class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
    }
}
