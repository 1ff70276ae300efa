// Stand-in for DevExpress.XtraWizard pages (commercial DevExpress library): a page is a panel of controls that the
// wizard shows when it is selected. Interior pages (WizardPage) have a header with the title and description;
// exterior pages (CompletionWizardPage) are drawn whole by the wizard's client painter.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    public partial class BaseWizardPage : Panel
    {
        internal virtual bool IsExterior { get { return false; } }
    }

    public partial class WizardPage : BaseWizardPage
    {
        public string DescriptionText { get; set; } = "";
    }

    public partial class CompletionWizardPage : BaseWizardPage
    {
        internal override bool IsExterior { get { return true; } }

        public string FinishText { get; set; } = "";
        public string ProceedText { get; set; } = "";
    }

    /// <summary>The wizard's pages in the order Next walks them.</summary>
    public partial class WizardPageCollection : Collection<BaseWizardPage>
    {
        readonly WizardControl wizard;

        internal WizardPageCollection(WizardControl wizard)
        {
            this.wizard = wizard;
        }

        public void AddRange(BaseWizardPage[] pages)
        {
            foreach (var page in pages) Add(page);
        }

        protected override void InsertItem(int index, BaseWizardPage page)
        {
            base.InsertItem(index, page);
            wizard.OnPageAdded(page);
        }
    }

    public enum Direction
    {
        Forward,
        Backward
    }

    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);

    /// <summary>Next or Back is about to leave PrevPage for Page; a handler may set Page to go elsewhere or stay.</summary>
    public partial class WizardPageChangingEventArgs : EventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
        {
            PrevPage = prevPage;
            Page = page;
            Direction = direction;
        }

        public BaseWizardPage PrevPage { get; }
        public BaseWizardPage Page { get; set; }
        public Direction Direction { get; }
    }
}
