/*
 * Opens a lookup editor's popup when it is editable and closed and holds neither an edit value nor
 * a LookUpEditHelper lazy edit value.
 */
using DevExpress.Xpf.Editors;
using PrilaDex.Common.Styles.Generic.Behaviors;

namespace PrilaDex.Common.Styles.Generic.ControlsNavigation
{
    public static class LookupEditBaseActivator
    {
        public static bool TryActivateLookUpEdit(LookUpEditBase lookUpEdit)
        {
            if (!lookUpEdit.IsReadOnly
                && !lookUpEdit.IsPopupOpen
                && lookUpEdit.EditValue == null
                && (LookUpEditHelper.GetLazyEditValue(lookUpEdit) == null)
                )
            {
                lookUpEdit.IsPopupOpen = true;
                // True only when the popup was opened here.
                return true;
            }
            return false;
        }
    }
}
