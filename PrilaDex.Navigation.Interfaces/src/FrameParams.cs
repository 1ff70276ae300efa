/*
 * Holds a window frame's maximized flag, position and size as WPF values; the parameterless
 * constructor leaves position and size at zero.
 */
using System.Windows;

namespace PrilaDex.Navigation.Interfaces
{
    public class FrameParams
    {
        public FrameParams()
        {
            this.Size = new Size();
            this.Position = new Point();
        }
        /// <summary>
        /// Size's constructor throws ArgumentException if cx or cy is negative.
        /// </summary>
        public FrameParams(double x, double y, double cx, double cy)
        {
            this.Position = new Point(x, y);
            this.Size = new Size(cx, cy);
        }

        public bool Maximized { get; set; }
        public Size Size { get; set; }
        public Point Position { get; set; }
    }
}
