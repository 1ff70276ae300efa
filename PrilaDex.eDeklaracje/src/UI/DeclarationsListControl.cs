/*
 * Shows declarations in a details list view, one row per declaration with thirteen columns, and
 * keeps a private copy of the declaration list as the source for rebuilds. RefreshList clears all
 * rows and rebuilds them from that copy. SoftRefreshList instead updates existing rows in place,
 * adds missing ones and drops those the filter rejects. UpdateItem is where a declaration is
 * mapped to a row's icon, tooltip and column texts, and GetStatusCodeString turns the status code
 * into readable text. Each row carries its declaration in Tag, which the selection properties, the
 * double-click event and removal use to get it back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrilaDex.eDeklaracje.UI
{
    public partial class DeclarationsListControl : UserControl
    {
        /// <summary>
        /// Private copy made by the Declarations setter; null means no list has been set or
        /// ClearList has run. It can differ from what is shown, because the filter hides rows and
        /// SoftRefreshList can show declarations that are not held here.
        /// </summary>
        private List<IDeclaration> declarations;
        /// <summary>
        /// Optional filter; while it is null every declaration is shown.
        /// </summary>
        private IDeclarationFilter filer;

        public event DeclarationDoubleClickDelegate DeclarationDoubleClick;
        public event EventHandler SelectedIndexChanged;

        public IDeclaration[] Declarations
        {
            // Returns a fresh array on each call, so changing the result does not touch the stored
            // list.
            get { return declarations == null ? null : declarations.ToArray(); }
            // Copies the incoming array; the view stays as it is until RefreshList or
            // SoftRefreshList runs.
            set
            {
                if (value == null)
                    declarations = null;
                else
                    declarations = new List<IDeclaration>(value);
            }
        }

        public IDeclarationFilter DeclarationFilter
        {
            get { return filer; }
            set { filer = value; }
        }

        /// <summary>
        /// Returns null rather than an empty array when nothing is selected; rows whose Tag is not
        /// a declaration are skipped.
        /// </summary>
        public IDeclaration[] SelectedDeclarations
        {
            get
            {
                if (listView.SelectedItems.Count > 0)
                {
                    List<IDeclaration> selectedDeclarations = new List<IDeclaration>();
                    foreach (ListViewItem item in listView.SelectedItems)
                        if (item.Tag is IDeclaration)
                            selectedDeclarations.Add(item.Tag as IDeclaration);
                    return selectedDeclarations.ToArray();
                }
                return null;
            }
        }

        /// <summary>
        /// Uses the focused row, which may be unselected, or only one of several selected rows.
        /// </summary>
        public IDeclaration CurrentDeclaration
        {
            get
            {
                if (listView.FocusedItem != null)
                    return listView.FocusedItem.Tag as IDeclaration;

                return null;
            }
        }

        /// <summary>
        /// Counts visible rows only, so declarations hidden by the filter are not included.
        /// </summary>
        public int DeclarationCount
        {
            get
            {
                if (listView.Items != null)
                    return listView.Items.Count;
                return 0;
            }
        }

        public int SortColumn
        {
            get { return listView.SortColumn; }
            set { listView.SortColumn = value; }
        }

        public SortOrder SortColumnOrder
        {
            get { return listView.SortColumnOrder; }
            set { listView.SortColumnOrder = value; }
        }

        /// <summary>
        /// Linear search that compares Tag references, so a row is found only for the same
        /// declaration object, not for an equal copy. It returns null whenever the stored list is
        /// null, even if rows are present.
        /// </summary>
        private ListViewItem GetItem(IDeclaration declaration)
        {
            if (declarations == null)
                return null;

            foreach (ListViewItem item in listView.Items)
                if (item.Tag == declaration)
                    return item;

            return null;
        }

        private void AddItem(IDeclaration declaration)
        {
            UpdateItem(null, declaration);
        }

        /// <summary>
        /// With a null item it builds a new row, appends sub-items 1 to 12 in column order and adds
        /// the row at the end of the view. Otherwise it overwrites sub-items by index, which
        /// assumes the row was built here earlier.
        /// </summary>
        private void UpdateItem(ListViewItem item, IDeclaration declaration)
        {
            if (declaration == null)
                return;

            bool insertMode = false;

            if (item == null)
            {
                item = new ListViewItem();
                insertMode = true;
            }

            // The icon checks run in order and later ones override earlier ones: validity, then
            // signed, sent, confirmed, then status codes. Example: a valid, signed and sent
            // declaration ends at 2; the same with StatusCode 450 ends at 5; with no validity
            // result and no flags it stays -1, which shows no icon.
            item.ImageIndex = -1;
            if (declaration.Valid == true)
                item.ImageIndex = 0;

            if (declaration.Valid == false)
                item.ImageIndex = 4;

            if (declaration.Signed)
                item.ImageIndex = 1;

            if (declaration.Sent)
                item.ImageIndex = 2;

            if (declaration.Confirmed)
                item.ImageIndex = 3;

            if (declaration.StatusCode == 300)
                item.ImageIndex = 6;

            if (declaration.StatusCode >= 400)
                item.ImageIndex = 5;

            item.Tag = declaration;
            item.Text = declaration.Name;
            // Codes of 100 and above are shown as "code - description", for example "200 - "
            // followed by the description; lower codes show the description alone.
            if (declaration.StatusCode >= 100)
                item.ToolTipText = string.Format("{0} - {1}", declaration.StatusCode, declaration.StatusDescription);
            else
                item.ToolTipText = declaration.StatusDescription;

            ListViewItem.ListViewSubItem subItem;
            subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[1];
            subItem.Text = declaration.Repository;

            subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[2];
            subItem.Text = declaration.Module;

            subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[3];
            subItem.Text = declaration.Code;

            subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[4];
            subItem.Text = declaration.ForPeriodString;

            // A purpose other than 0, 1 or 2 leaves s null, so the purpose column is empty.
            string s = null;
            switch (declaration.SubmittingPurpose)
            {
                case 0:
                    s = string.Empty;
                    break;
                case 1:
                    s = PrilaDex.eDeklaracje.Properties.Resources.SubmittingInformation;
                    break;
                case 2:
                    s = PrilaDex.eDeklaracje.Properties.Resources.CorrectionOfInformation;
                    break;
            }

            subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[5];
            subItem.Text = s;

            // When both parties are set, the name and NIP columns show "remitter / payer". The
            // final else is reached only when exactly one of them is set, so only one of its two
            // blocks runs and columns 6 and 7 are written once in every case.
            if (declaration.TaxPayer != null && declaration.TaxRemitter != null)
            {
                s = string.Format("{0} / {1}", declaration.TaxRemitter.Name, declaration.TaxPayer.Name);
                subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[6];
                subItem.Text = s;

                s = string.Format("{0} / {1}", declaration.TaxRemitter.NIP, declaration.TaxPayer.NIP);
                subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[7];
                subItem.Text = s;
            }
            else
                if (declaration.TaxPayer == null && declaration.TaxRemitter == null)
                {
                    subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[6];
                    subItem.Text = null;

                    subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[7];
                    subItem.Text = null;
                }
                else
                {
                    if (declaration.TaxPayer != null)
                    {
                        subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[6];
                        subItem.Text = declaration.TaxPayer.Name;

                        subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[7];
                        subItem.Text = declaration.TaxPayer.NIP;
                    }

                    if (declaration.TaxRemitter != null)
                    {
                        subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[6];
                        subItem.Text = declaration.TaxRemitter.Name;

                        subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[7];
                        subItem.Text = declaration.TaxRemitter.NIP;
                    }
                }

            // A gate value of 1 adds the test-gate text to the sent and confirmed columns; the
            // signed column never gets it.
            string okString = declaration.StatusGate == 1 ? string.Format("{0} - {1}", PrilaDex.eDeklaracje.Properties.Resources.OperationOK, PrilaDex.eDeklaracje.Properties.Resources.TestGateString) : PrilaDex.eDeklaracje.Properties.Resources.OperationOK;

            subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[8];
            subItem.Text = declaration.Signed ? PrilaDex.eDeklaracje.Properties.Resources.OperationOK : string.Empty;

            subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[9];
            subItem.Text = declaration.Sent ? okString : string.Empty;

            subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[10];
            subItem.Text = declaration.Sent ? declaration.SentTime.ToString() : string.Empty;

            subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[11];
            subItem.Text = declaration.Confirmed ? okString : string.Empty;
            
            subItem = insertMode ? item.SubItems.Add(new ListViewItem.ListViewSubItem()) : item.SubItems[12];
            subItem.Text = GetStatusCodeString(declaration);
            
            // The row is added to the view only after all thirteen columns have been filled.
            if (insertMode)
                listView.Items.Add(item);
        }

        /// <summary>
        /// Codes map by range. Code 0 takes its text from the flags, and the latest stage wins.
        /// Codes 1 to 99 go through InternalDeclarationStatus. Code 200 means confirmed. Codes 300
        /// through 398 and 400 through 498 each get one generic text. Anything else, including 100
        /// to 199, other 2xx codes and 500 up, gives null, which leaves the status column empty.
        /// </summary>
        private string GetStatusCodeString(IDeclaration declaration)
        {
            if (declaration == null)
                return null;

            int code = declaration.StatusCode;
            string statusString = null;

            if (code == 0)
            {
                if (declaration.Signed)
                    statusString = PrilaDex.eDeklaracje.Properties.Resources.StatusSigned;

                if (declaration.Sent)
                    statusString = PrilaDex.eDeklaracje.Properties.Resources.StatusSent;

                if (declaration.Confirmed)
                    statusString = PrilaDex.eDeklaracje.Properties.Resources.StatusConfirmed;

                return statusString;
            }

            if (code > 0 && code < 100)
            {
                switch ((InternalDeclarationStatus)code)
                {
                    case InternalDeclarationStatus.Valid:
                        statusString = PrilaDex.eDeklaracje.Properties.Resources.StatusValid;
                        break;
                    case InternalDeclarationStatus.Invalid:
                        statusString = PrilaDex.eDeklaracje.Properties.Resources.StatusInvalid;
                        break;
                    case InternalDeclarationStatus.Signed:
                        statusString = PrilaDex.eDeklaracje.Properties.Resources.StatusSigned;
                        break;
                    case InternalDeclarationStatus.Sent:
                        statusString = PrilaDex.eDeklaracje.Properties.Resources.StatusSent;
                        break;
                }

                return statusString;
            }

            if (code >= 200 && code <= 299)
            {
                switch (code)
                {
                    case 200:
                        statusString = PrilaDex.eDeklaracje.Properties.Resources.StatusConfirmed;
                        break;
                }

                return statusString;
            }

            if(code >= 300 && code < 399)
            {
                statusString = PrilaDex.eDeklaracje.Properties.Resources.Status300;

                return statusString;
            }

            if (code >= 400 && code < 499)
            {
                statusString = PrilaDex.eDeklaracje.Properties.Resources.Status400;

                return statusString;
            }

            return null;
        }

        /// <summary>
        /// The filter is reset before the designer code runs; the list view events can be hooked
        /// only afterwards, because InitializeComponent creates listView.
        /// </summary>
        public DeclarationsListControl()
        {
            filer = null;
            InitializeComponent();

            listView.DoubleClick += new EventHandler(listView_DoubleClick);
            listView.SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);
        }

        private void listView_DoubleClick(object sender, EventArgs e)
        {
            ListView view = sender as ListView;

            // Raised for the focused row, which is normally the one double-clicked, and only when
            // that row carries a declaration.
            if (view != null && view.FocusedItem != null &&  view.FocusedItem.Tag is IDeclaration && DeclarationDoubleClick != null)
                DeclarationDoubleClick(sender, view.FocusedItem.Tag as IDeclaration);
        }

        public bool RemoveDeclaration(IDeclaration declaration)
        {
            if (declaration == null)
                return false;

            return RemoveDeclarations(new IDeclaration[] { declaration });
        }

        /// <summary>
        /// Removes each declaration's row, matched by reference, and its entry in the stored list;
        /// declarations that are not found are skipped. Any exception stops the loop and returns
        /// false, and removals already made stay in place.
        /// </summary>
        public bool RemoveDeclarations(IDeclaration[] declarations)
        {
            bool res = true;

            if (declarations == null)
                return false;

            try
            {
                foreach (IDeclaration declaration in declarations)
                {
                    ListViewItem removeItem = null;
                    foreach (ListViewItem item in listView.Items)
                        if (item.Tag == declaration)
                        {
                            removeItem = item;
                            break;
                        }

                    if (removeItem != null)
                        listView.Items.Remove(removeItem);

                    this.declarations.Remove(declaration);
                }
            }
            catch
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Drops the stored list as well as the rows, so a later RefreshList shows nothing until
        /// Declarations is set again.
        /// </summary>
        public void ClearList()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                declarations = null;

                listView.BeginUpdate();
                listView.Items.Clear();
            }
            finally
            {
                listView.EndUpdate();
                this.Cursor = Cursors.Default;
            }
        }

        public void SoftRefreshList()
        {
            SoftRefreshList(Declarations);
        }

        /// <summary>
        /// Rows that already exist are rewritten, missing ones are added at the end, and rows
        /// failing the filter are removed. Declarations passed here are not added to the stored
        /// list, and rows for declarations missing from the argument are left as they are.
        /// </summary>
        public void SoftRefreshList(IDeclaration[] declarations)
        {
            try
            {
                // A null or empty argument changes nothing; existing rows are not cleared.
                if (declarations == null || declarations.Length == 0)
                    return;

                this.Cursor = Cursors.WaitCursor;

                listView.BeginUpdate();

                int count = 0;

                foreach (IDeclaration declaration in declarations)
                {
                    count++;

                    ListViewItem listItem = GetItem(declaration);

                    if (filer != null)
                    {
                        if (filer.Match(declaration))
                            UpdateItem(listItem, declaration);
                        else
                            if (listItem != null)
                                listView.Items.Remove(listItem);
                    }
                    else
                        UpdateItem(listItem, declaration);

                    //przerywamy zeby nie zamrazac gui-ka
                    if (count % 100 == 0)
                        Application.DoEvents();
                }
            }
            catch
            {
                // Errors are swallowed. The finally block still ends the update and restores the
                // cursor, and rows processed before the error keep their new state.
                return;
            }
            finally
            {
                listView.EndUpdate();

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds from scratch: clears all rows, then adds one row, in stored order, for each
        /// stored declaration that passes the filter.
        /// </summary>
        public void RefreshList()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                listView.Items.Clear();
                listView.BeginUpdate();

                // With no stored list the view stays empty; returning here still runs the finally
                // block, which pairs EndUpdate with the BeginUpdate above.
                if (declarations == null)
                    return;

                int count = 0;
                foreach (IDeclaration declaration in declarations)
                {
                    count++;

                    if (filer != null)
                    {
                        if (filer.Match(declaration))
                            AddItem(declaration);
                    }
                    else
                        AddItem(declaration);

                    //przerywamy zeby nie zamrazac gui-ka
                    if (count % 100 == 0)
                        Application.DoEvents();
                }
            }
            catch
            {
                return;
            }
            finally
            {
                listView.EndUpdate();

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Forwards the list view's notification, with the list view as sender.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Ctrl+A selects every row and then still passes the key on to base processing. Setting
        /// Selected on each row can raise SelectedIndexChanged once per row, and the forwarded
        /// event with it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.A))
            {
                foreach (ListViewItem item in listView.Items)
                    item.Selected = true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
