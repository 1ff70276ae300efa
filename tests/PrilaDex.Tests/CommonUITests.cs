using System;
using System.Windows.Forms;
using PrilaDex.Common.UI;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>Tests that show WinForms screens run one at a time: they share the display.</summary>
    [CollectionDefinition("WinForms", DisableParallelization = true)]
    public class WinFormsCollection
    {
    }

    /// <summary>A screen that refuses to let its form close until it is allowed to.</summary>
    internal interface IVetoingScreen
    {
        bool Allow { set; }
        bool Closing { get; }
        CloseReason? Closed { get; }
    }

    [Collection("WinForms")]
    public class CommonUITests
    {
        class Screen : SdcDevExpresControl, IVetoingScreen
        {
            public bool Allow { get; set; }
            public CloseReason? Closed { get; private set; }
            public override bool OnClosing(CloseReason closeReason) { return Allow && base.OnClosing(closeReason); }
            protected override bool OnClosed(CloseReason closeReason) { Closed = closeReason; return true; }
        }

        class PlainScreen : SdcUserControl, IVetoingScreen
        {
            public bool Allow { get; set; }
            public CloseReason? Closed { get; private set; }
            public override bool OnClosing(CloseReason closeReason) { return Allow && base.OnClosing(closeReason); }
            protected override bool OnClosed(CloseReason closeReason) { Closed = closeReason; return true; }
        }

        /// <summary>Shows the screen on a form, as the program hosts a screen, and closes the form while the screen
        /// refuses and then when it allows.</summary>
        internal static void AssertScreenVetoesClosing<T>(T screen) where T : Control, IVetoingScreen
        {
            var form = new Form();
            form.Controls.Add(screen);
            form.Show();

            form.Close();
            Assert.False(form.IsDisposed);
            Assert.False(screen.Closing);
            Assert.Null(screen.Closed);

            screen.Allow = true;
            form.Close();
            Assert.True(form.IsDisposed);
            Assert.True(screen.Closing);
            Assert.NotNull(screen.Closed);
        }

        [Fact]
        public void Screen_VetoesItsFormsClosing_UntilItAllowsIt()
        {
            AssertScreenVetoesClosing(new Screen());
            AssertScreenVetoesClosing(new PlainScreen());
        }
    }
}
