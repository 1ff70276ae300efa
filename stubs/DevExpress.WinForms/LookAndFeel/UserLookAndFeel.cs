// Stand-in for DevExpress.LookAndFeel (commercial DevExpress library): the skin settings that forms are shown
// with. The stand-in draws with the plain WinForms look, so it holds no settings yet.
namespace DevExpress.LookAndFeel
{
    public partial class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
    }
}
