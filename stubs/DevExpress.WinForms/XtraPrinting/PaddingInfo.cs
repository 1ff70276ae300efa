// Stand-in for DevExpress.XtraPrinting (commercial DevExpress library): the padding, alignment and border values of
// printed controls.
namespace DevExpress.XtraPrinting
{
    /// <summary>Padding in units of Dpi dots per inch.</summary>
    public struct PaddingInfo
    {
        public PaddingInfo(int left, int right, int top, int bottom, float dpi)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            Dpi = dpi;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public float Dpi { get; set; }
    }

    /// <summary>Vertical (Top, Middle) then horizontal (Left, Center, Right) alignment, as the names say.</summary>
    public enum TextAlignment
    {
        TopLeft,
        TopRight,
        MiddleCenter,
        MiddleRight
    }

    public enum BorderSide
    {
        None,
        All
    }
}
