/*
 * Window display settings: title, modality, owner, size, minimum size and resize mode, built
 * through a chain of constructors that fill omitted values with defaults.
 */
using System.Windows;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public class ShowWindowParams
    {
        /// <summary>
        /// The shorter constructors chain into the five-argument one, so unless a value is given
        /// the window is modal, has no owner, uses Size.Empty and gets CanResizeWithGrip.
        /// </summary>
        public ShowWindowParams(string title) :
                this(title, true)
        {
        }

        public ShowWindowParams(string title, bool modal) :
            this(title, modal, null)
        {
        }

        public ShowWindowParams(string title, bool modal, Window owner):
            this(title, modal, owner, System.Windows.Size.Empty, ResizeMode.CanResizeWithGrip)
        {
        }

        /// <summary>
        /// Passes a null owner.
        /// </summary>
        public ShowWindowParams(string title, bool modal, Size size) :
            this(title, modal, null, size, ResizeMode.CanResizeWithGrip)
        {
        }

        public ShowWindowParams(string title, bool modal, Window owner, Size size, ResizeMode resizeMode)
        {
            this.Title = title;
            this.Modal = modal;
            this.Owner = owner;
            this.WindowSize = size;
            this.ResizeMode = resizeMode;
        }

        /// <summary>
        /// This is the only constructor that sets MinWindowSize; every other one leaves it at
        /// default(Size), zero by zero.
        /// </summary>
        public ShowWindowParams(string title, bool modal, Window owner, Size size, ResizeMode resizeMode, System.Windows.Size minsize)
        {
            this.Title = title;
            this.Modal = modal;
            this.Owner = owner;
            this.WindowSize = size;
            this.ResizeMode = resizeMode;
            this.MinWindowSize = minsize;
        }

        public string Title { get; set; }
        public Window Owner { get; set; }
        public bool Modal { get; set; }
        public Size WindowSize { get; set; }
        public Size MinWindowSize { get; set; }
        public ResizeMode ResizeMode { get; set; }
    }
}
