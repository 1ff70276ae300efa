// Stand-in for DevExpress.LookAndFeel (commercial DevExpress library): the name of the skin in use and the choice of
// another. The stand-in draws every skin with the plain WinForms look; "DevExpress Style" is its default skin.
namespace DevExpress.LookAndFeel
{
    public partial class UserLookAndFeel
    {
        public string ActiveSkinName { get; private set; } = "DevExpress Style";

        /// <summary>Whether a control follows UserLookAndFeel.Default rather than its own settings.</summary>
        public bool UseDefaultLookAndFeel { get; set; } = true;

        /// <summary>Chooses the skin of that name; an empty name chooses none and keeps the current one.</summary>
        public void SetSkinStyle(string skinName)
        {
            if (!string.IsNullOrEmpty(skinName)) ActiveSkinName = skinName;
        }
    }
}
