// Stand-in for DevExpress.Utils.DefaultBoolean (commercial DevExpress library): a three-state option. The values keep
// their numbers (True=0, False=1, Default=2).
namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }
}
