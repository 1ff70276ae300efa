using System;
using System.Windows.Forms;
using PrilaDex.EDK.Definition;

namespace PrilaDex.eDeklaracje {
    // The entry points that show 032's forms (UI.DeclarationForm, UI.DeclarationsListForm).
    public static partial class eDeklaracjeUI {
        /// <summary>
        /// Errors are shown to the user instead of being returned. The status then stays Unknown.
        /// </summary>
        public static DeclarationStatus ShowDeclaration(IWin32Window owner, string declarationName, string repository, string module)
        {
            DeclarationStatus status = DeclarationStatus.Unknown;
            if (!Initialize(repository, module).Success)
                return status;

            try {
                DeclarationInFiles declaration = new DeclarationInFiles();
                Result.Verify(declaration.GetInfo(declarationName, repository, module));
                UI.DeclarationForm frm = new UI.DeclarationForm(declaration);
                frm.ShowDialog(owner);
                // The status is taken from the form's declaration after the dialog closes, so it
                // reflects changes made there. Deleted is added on top.
                status = GetStatus(frm.Declaration);
                if (frm.IsDeclarationDeleted)
                    status |= DeclarationStatus.Deleted;
            }
            catch (Exception e) {
                MessageBox.Show(owner, e.Message, eDeklaracjeUIRes.ErrorMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return status;
        }

        public static void ShowDeclarationList(IWin32Window owner, string repository, string module)
        {
            if (!Initialize(repository, module).Success)
                return;

            try {
                UI.DeclarationsListForm frm = new UI.DeclarationsListForm();
                DeclarationFilter filter = null;
                // An empty register or module becomes null and leaves that filter open for the
                // user. A given value is fixed.
                filter = new DeclarationFilter() {
                    Repository = String.IsNullOrEmpty(repository) ? null : repository,
                    Module = String.IsNullOrEmpty(module) ? null : module,
                    FixedRepository = !String.IsNullOrEmpty(repository),
                    FixedModule = !String.IsNullOrEmpty(module)
                };

                frm.DeclarationFilter = filter;
                frm.ShowDialog(owner);
            }
            catch (Exception e) {
                MessageBox.Show(owner, e.Message, eDeklaracjeUIRes.ErrorMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
