// Stand-in for DevExpress.Utils enums (commercial DevExpress library) that the WinForms parts set. DefaultBoolean
// keeps its numbers (True=0, False=1, Default=2): code indexes combo items with them.
namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True = 0,
        False = 1,
        Default = 2
    }

    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }
}
