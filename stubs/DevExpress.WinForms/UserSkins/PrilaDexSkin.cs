// Stand-in for the program's own skin assembly (DevExpress.UserSkins.PrilaDex, shipped with the program, not here):
// the class whose assembly the chart list registers with the SkinManager. It brings no skins.
namespace DevExpress.UserSkins.PrilaDex
{
    public class PrilaDexSkin
    {
    }
}
