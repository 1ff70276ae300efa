// Temporary, until 032's screens are in the build (issue 8): the details and filter forms of
// PrilaDex.eDeklaracje.UI that the view model opens, with only the members it uses. The csproj leaves this
// file out as soon as 032 holds src/UI/DeclarationForm.cs; it is then deleted.
using System.Windows.Forms;

namespace PrilaDex.eDeklaracje.UI
{
    public class DeclarationForm : Form
    {
        public IDeclaration Declaration { get; set; }

        public bool IsDeclarationDeleted { get; private set; }
    }

    public class DeclarationFilterForm : Form
    {
        public DeclarationFilterForm(IDeclarationFilter filter, string[] repositories, string[] modules, string[] declarationTypes, string[] nips)
        {
            Filter = filter;
        }

        public IDeclarationFilter Filter { get; private set; }
    }
}
