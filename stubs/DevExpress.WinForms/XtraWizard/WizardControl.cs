// Stand-in for DevExpress.XtraWizard.WizardControl (commercial DevExpress library): a wizard of pages with Back,
// Next (Finish on the last page) and Cancel buttons. Next and Back raise SelectedPageChanging, whose handler may send
// the wizard to another page, or keep it where it is, by setting e.Page; Finish and Cancel raise FinishClick and
// CancelClick for the form that hosts the wizard. The selected page's region is drawn by the client painter that
// CreatePainter's painter picks for it, which a subclass may replace.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraWizard
{
    public partial class WizardAppearance
    {
        public AppearanceObject ExteriorPage { get; } = new AppearanceObject();
        public AppearanceObject ExteriorPageTitle { get; } = new AppearanceObject();
        public AppearanceObject Page { get; } = new AppearanceObject();
        public AppearanceObject PageTitle { get; } = new AppearanceObject();
    }

    public partial class WizardControl : ContainerControl, ISupportInitialize
    {
        const int ButtonBarHeight = 46, PagePadding = 12;
        readonly Button back = new Button(), next = new Button(), cancel = new Button();
        BaseWizardPage selectedPage;
        WizardPainter painter;
        string previousText = "< &Back", nextText = "&Next >", finishText = "&Finish";

        public WizardControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Pages = new WizardPageCollection(this);
            cancel.Text = "Cancel";
            back.Click += (s, e) => MovePage(-1, Direction.Backward);
            next.Click += (s, e) =>
            {
                if (Pages.IndexOf(selectedPage) == Pages.Count - 1) FinishClick?.Invoke(this, new CancelEventArgs());
                else MovePage(1, Direction.Forward);
            };
            cancel.Click += (s, e) => CancelClick?.Invoke(this, new CancelEventArgs());
            Controls.AddRange(new Control[] { back, next, cancel });
            UpdateButtons();
        }

        public WizardPageCollection Pages { get; }
        public WizardAppearance Appearance { get; } = new WizardAppearance();
        public bool AllowPagePadding { get; set; } = true;
        public bool ShowHeaderImage { get; set; }
        public int ImageWidth { get; set; }

        public string PreviousText { get { return previousText; } set { previousText = value; UpdateButtons(); } }
        public string NextText { get { return nextText; } set { nextText = value; UpdateButtons(); } }
        public string FinishText { get { return finishText; } set { finishText = value; UpdateButtons(); } }
        public string CancelText { get { return cancel.Text; } set { cancel.Text = value; } }

        public event WizardPageChangingEventHandler SelectedPageChanging;
        /// <summary>Finish was pressed on the last page.</summary>
        public event CancelEventHandler FinishClick;
        public event CancelEventHandler CancelClick;

        public BaseWizardPage SelectedPage
        {
            get { return selectedPage; }
            set
            {
                selectedPage = value;
                foreach (var page in Pages) page.Visible = page == value;
                AppearanceObject look = value != null && value.IsExterior && Appearance.ExteriorPage.Options.UseBackColor ? Appearance.ExteriorPage : Appearance.Page;
                if (value != null && look.Options.UseBackColor) value.BackColor = look.BackColor;
                UpdateButtons();
                PerformLayout();
                Invalidate();
            }
        }

        protected virtual WizardPainter CreatePainter()
        {
            return new WizardPainter();
        }

        /// <summary>
        /// Both initialization calls are empty in this stub, so nothing is held back between
        /// BeginInit and EndInit; DevExpress controls use this pair to suspend layout and updates
        /// while the designer sets properties, and apply them at EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void OnPageAdded(BaseWizardPage page)
        {
            if (!Controls.Contains(page)) Controls.Add(page);
            if (selectedPage == null) SelectedPage = page;
            else page.Visible = false;
        }

        void MovePage(int step, Direction direction)
        {
            int index = Pages.IndexOf(selectedPage) + step;
            if (index < 0 || index >= Pages.Count) return;
            var e = new WizardPageChangingEventArgs(selectedPage, Pages[index], direction);
            SelectedPageChanging?.Invoke(this, e);
            if (e.Page != null && e.Page != selectedPage) SelectedPage = e.Page;
        }

        void UpdateButtons()
        {
            int index = Pages.IndexOf(selectedPage);
            back.Text = previousText;
            back.Enabled = index > 0;
            next.Text = index == Pages.Count - 1 ? finishText : nextText;
        }

        int ContentHeight { get { return Math.Max(0, ClientSize.Height - ButtonBarHeight); } }

        /// <summary>The height of the title above an exterior page, or of the header above an interior one.</summary>
        int TitleHeight(BaseWizardPage page)
        {
            AppearanceObject title = page.IsExterior ? Appearance.ExteriorPageTitle : Appearance.PageTitle;
            bool image = title.Options.UseImage && title.Image != null && (page.IsExterior || ShowHeaderImage);
            if (page.IsExterior) return image ? title.Image.Height : title.GetFont().Height + 32;
            return Math.Max(title.GetFont().Height + Font.Height + 24, image ? title.Image.Height + 8 : 0);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int y = ClientSize.Height - ButtonBarHeight + (ButtonBarHeight - 23) / 2;
            cancel.SetBounds(ClientSize.Width - 85, y, 75, 23);
            next.SetBounds(cancel.Left - 85, y, 75, 23);
            back.SetBounds(next.Left - 75, y, 75, 23);
            if (selectedPage == null) return;
            int top = TitleHeight(selectedPage);
            var bounds = new Rectangle(0, top, ClientSize.Width, Math.Max(0, ContentHeight - top));
            if (AllowPagePadding && !selectedPage.IsExterior) bounds.Inflate(-PagePadding, -PagePadding);
            selectedPage.Bounds = bounds;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, ContentHeight, ClientSize.Width, ContentHeight);
            if (selectedPage == null) return;
            if (painter == null) painter = CreatePainter();
            int height = selectedPage.IsExterior ? ContentHeight : TitleHeight(selectedPage);
            var args = new GraphicsInfoArgs(new GraphicsCache(e.Graphics), new Rectangle(0, 0, ClientSize.Width, height));
            painter.CreateClientPainter(new WizardViewInfo(this)).Draw(args);
        }
    }
}
