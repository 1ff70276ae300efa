/*
 * Builds a fixed, ordered set of declaration operations (validate, delete, sign, send, confirm,
 * details, filter) with separators between groups, and turns them into WinForms tool strip or menu
 * items. Each button's click handler is a private method that raises one shared
 * DeclarationOperationItemClicked event with the matching operation type, so subscribers handle a
 * single event instead of seven. AttachTo creates the ToolStripItems and stores each operation
 * type in the item's Tag. EnableDeclarationOperationButtons later reads that Tag to enable or
 * disable items for the current selection. AttachTo therefore has to run before
 * EnableDeclarationOperationButtons has anything to act on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PrilaDex.eDeklaracje.UI
{
    /// <summary>
    /// Common base so that separators and buttons can share one ordered list; it carries no data,
    /// and AttachTo tells the two kinds apart by a type test.
    /// </summary>
    public abstract class DeclarationOperationItem
    {
        protected DeclarationOperationItem()
        {
        }
    }

    public class DeclarationOperationSeparator : DeclarationOperationItem
    {
        public DeclarationOperationSeparator()
        {
        }
    }

    /// <summary>
    /// Holds the description of one operation and creates no controls itself. AttachTo copies these
    /// values into a new ToolStripItem on each call, so changing a property afterwards does not
    /// affect items already attached.
    /// </summary>
    public class DeclarationOperationButton : DeclarationOperationItem
    {
        private string text;
        private string toolTipText;
        private string shortcutKeyDisplayString;
        private Keys shortcutKeys;
        /// <summary>
        /// Passed as the click handler of every ToolStripItem built from this button; the list in
        /// DeclarationOperationItems sets it to one of that class's private forwarding methods.
        /// </summary>
        private EventHandler onClik;
        /// <summary>
        /// Copied into the created item's Tag; EnableDeclarationOperationButtons uses it to
        /// recognise the items it manages.
        /// </summary>
        private DeclarationOperationType operationType;
        private Image icon;

        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        public Image Icon
        {
            get
            {
                return this.icon;
            }
            set
            {
                this.icon = value;
            }
        }

        public string ToolTipText
        {
            get
            {
                return this.toolTipText;
            }
            set
            {
                this.toolTipText = value;
            }
        }

        public string ShortcutKeyDisplayString
        {
            get
            {
                return this.shortcutKeyDisplayString;
            }
            set
            {
                this.shortcutKeyDisplayString = value;
            }
        }

        public Keys ShortcutKeys
        {
            get
            {
                return this.shortcutKeys;
            }
            set
            {
                this.shortcutKeys = value;
            }
        }

        public DeclarationOperationType OperationType
        {
            get
            {
                return this.operationType;
            }
            set
            {
                this.operationType = value;
            }
        }

        public EventHandler OnClik
        {
            get
            {
                return this.onClik;
            }
            set
            {
                this.onClik = value;
            }
        }

        public DeclarationOperationButton(string text, Image icon, string toolTipText, string shortcutKeyDisplayString, Keys shortcutKeys, DeclarationOperationType operationType, EventHandler onClik)
        {
            this.text = text;
            this.icon = icon;
            this.toolTipText = toolTipText;
            this.shortcutKeyDisplayString = shortcutKeyDisplayString;
            this.shortcutKeys = shortcutKeys;
            this.operationType = operationType;
            this.onClik = onClik;
        }
    }

    public class DeclarationOperationItems
    {
        /// <summary>
        /// Raised by the forwarding handlers, with sender being the clicked ToolStripItem and the
        /// operation type fixed by which handler ran; nothing is raised while there are no
        /// subscribers.
        /// </summary>
        public event DeclarationOperationItemClick DeclarationOperationItemClicked;

        /// <summary>
        /// The order here is the display order: AttachTo walks the list from front to back, and the
        /// position of each entry also decides the howManyItems cut-off.
        /// </summary>
        private List<DeclarationOperationItem> items = new List<DeclarationOperationItem>();

        public DeclarationOperationItems()
        {
            // Built once per instance, with handlers bound to this instance, so clicks on items
            // attached from it raise this instance's event. The separators split the list into
            // validate/delete, sign/send/confirm, details and filter groups.
            items.AddRange(new DeclarationOperationItem[] { 
				new DeclarationOperationButton(DeclarationOperationsRes.Validate, DeclarationOperationsRes.Validate16, DeclarationOperationsRes.ValidateDescription, DeclarationOperationsRes.ValidateShortcut, Keys.Control | Keys.K, DeclarationOperationType.Validate, OnValidate), 
				new DeclarationOperationButton(DeclarationOperationsRes.Delete, DeclarationOperationsRes.Delete16, DeclarationOperationsRes.DeleteDescription, DeclarationOperationsRes.DeleteShortcut, Keys.Control | Keys.D, DeclarationOperationType.Delete, OnDelete), 
				new DeclarationOperationSeparator(), 
				new DeclarationOperationButton(DeclarationOperationsRes.Sign, DeclarationOperationsRes.Sign16, DeclarationOperationsRes.SignDescription, DeclarationOperationsRes.SignShortcut, Keys.Control | Keys.S, DeclarationOperationType.Sign, OnSign), 
				new DeclarationOperationButton(DeclarationOperationsRes.Send, DeclarationOperationsRes.Send16, DeclarationOperationsRes.SendDescription, DeclarationOperationsRes.SendShortcut, Keys.Control | Keys.W, DeclarationOperationType.Send, OnSend), 
				new DeclarationOperationButton(DeclarationOperationsRes.Confirm, DeclarationOperationsRes.Confirm16, DeclarationOperationsRes.ConfirmDescription, DeclarationOperationsRes.ConfirmShortcut, Keys.Control | Keys.N, DeclarationOperationType.Confirm, OnConfirm), 
				new DeclarationOperationSeparator(), 
				new DeclarationOperationButton(DeclarationOperationsRes.Details, DeclarationOperationsRes.Details16, DeclarationOperationsRes.DetailsDescription, DeclarationOperationsRes.DetailsShortcut, Keys.Control | Keys.Back | Keys.MButton|Keys.LButton|Keys.MButton | Keys.LButton, DeclarationOperationType.Details, OnDetails), 
				new DeclarationOperationSeparator(), 
				new DeclarationOperationButton(DeclarationOperationsRes.Filter, DeclarationOperationsRes.Filter16, DeclarationOperationsRes.FilterDescription, DeclarationOperationsRes.FilterShortcut, Keys.Control | Keys.F, DeclarationOperationType.Filter, OnFilter) });
        }

        /// <summary>
        /// Each On* method ignores the EventArgs and only converts the click into an operation
        /// type; the seven methods differ only in the constant they pass.
        /// </summary>
        private void OnValidate(object sender, EventArgs args)
        {
            if (DeclarationOperationItemClicked != null)
                DeclarationOperationItemClicked(sender, DeclarationOperationType.Validate);
        }

        private void OnSign(object sender, EventArgs args)
        {
            if (DeclarationOperationItemClicked != null)
                DeclarationOperationItemClicked(sender, DeclarationOperationType.Sign);
        }

        private void OnSend(object sender, EventArgs args)
        {
            if (DeclarationOperationItemClicked != null)
                DeclarationOperationItemClicked(sender, DeclarationOperationType.Send);
        }

        private void OnConfirm(object sender, EventArgs args)
        {
            if (DeclarationOperationItemClicked != null)
                DeclarationOperationItemClicked(sender, DeclarationOperationType.Confirm);
        }

        private void OnDelete(object sender, EventArgs args)
        {

            if (DeclarationOperationItemClicked != null)
                DeclarationOperationItemClicked(sender, DeclarationOperationType.Delete);
        }

        private void OnDetails(object sender, EventArgs args)
        {

            if (DeclarationOperationItemClicked != null)
                DeclarationOperationItemClicked(sender, DeclarationOperationType.Details);
        }

        private void OnFilter(object sender, EventArgs args)
        {

            if (DeclarationOperationItemClicked != null)
                DeclarationOperationItemClicked(sender, DeclarationOperationType.Filter);
        }

        /// <summary>
        /// Sets the Enabled state of items that AttachTo added to a ToolStrip (context menus derive
        /// from ToolStrip and so are included); drop-down items under a ToolStripMenuItem are not
        /// visited. A null declaration array is handled as an empty selection.
        /// </summary>
        public void EnableDeclarationOperationButtons(object obj, IDeclaration[] daclarations)
        {
            if (obj == null)
                return;

            if (obj is ToolStrip)
            {
                List<IDeclaration> listDecl = new List<IDeclaration>();

                if (daclarations != null)
                    listDecl.AddRange(daclarations);

                foreach (ToolStripItem item in (obj as ToolStrip).Items)
                {
                    // Items without an operation-type Tag, such as separators or items added by
                    // other code, keep their current state.
                    if (item.Tag is DeclarationOperationType)
                    {
                        // With exactly one declaration, its state flags decide each item; Details
                        // and Filter fall to the default case and are enabled.
                        if (listDecl.Count == 1)
                        {
                            DeclarationOperationType operationType = (DeclarationOperationType)item.Tag;

                            switch (operationType)
                            {
                                case DeclarationOperationType.Validate:
                                    // Once the declaration is signed, validation is no longer
                                    // offered.
                                    item.Enabled = !listDecl[0].Signed;
                                    break;
                                case DeclarationOperationType.Sign:
                                    // Sign stays available unless Valid is explicitly false, so a
                                    // declaration that has not been validated yet can still be
                                    // signed, but not a second time.
                                    item.Enabled = listDecl[0].Valid != false && !listDecl[0].Signed;
                                    break;
                                case DeclarationOperationType.Send:
                                    // Each stage opens only after the previous one and closes once
                                    // it is done: sign, then send, then confirm.
                                    item.Enabled = listDecl[0].Signed && !listDecl[0].Sent;
                                    break;
                                case DeclarationOperationType.Confirm:
                                    item.Enabled = listDecl[0].Sent && !listDecl[0].Confirmed;
                                    break;
                                case DeclarationOperationType.Delete:
                                    // Deletable unless confirmed; a sent declaration is deletable
                                    // only while its status code is not strictly between 300 and
                                    // 400. Example: sent with code 200 or 400 stays deletable,
                                    // sent with code 350 does not, and an unsent one is deletable
                                    // with any code.
                                    item.Enabled = (!listDecl[0].Sent || listDecl[0].StatusCode <= 300 || listDecl[0].StatusCode >= 400) && !listDecl[0].Confirmed;
                                    break;
                                default:
                                    item.Enabled = true;
                                    break;
                            }
                        }
                        else
                        {
                            DeclarationOperationType operationType = (DeclarationOperationType)item.Tag;

                            // With none or several declarations the per-declaration rules are
                            // skipped: Filter is always on, and every other operation is on for
                            // two or more and off for none.
                            if (operationType == DeclarationOperationType.Filter)
                            {
                                item.Enabled = true;
                            }
                            else
                                if (listDecl.Count == 0)
                                {
                                    item.Enabled = false;
                                }
                                else
                                {
                                    item.Enabled = true;
                                }
                        }
                    }
                }
            }
        }

        public void AttachTo(object obj)
        {
            // An index of -1 means the entries are appended at the end of the collection.
            AttachTo(obj, -1);
        }

        public void AttachTo(object obj, int index)
        {
            // A howManyItems of -1 means no limit.
            AttachTo(obj, index, -1);
        }

        public void AttachTo(object obj, int index, int howManyItems)
        {
            // Creates new ToolStripItems on every call, so attaching twice to the same target
            // duplicates the items. A ToolStrip (and thus a ContextMenuStrip) receives them in
            // Items, a ToolStripMenuItem in its DropDownItems, and any other object is ignored.
            if (obj == null)
                return;

            System.Windows.Forms.ToolStripItemCollection collection = null;

            if (obj is ToolStrip)
                collection = (obj as ToolStrip).Items;

            if (obj is ToolStripMenuItem)
                collection = (obj as ToolStripMenuItem).DropDownItems;

            if (collection == null)
                return;

            // Counts every entry inserted so far, buttons as well as separators, so that with a
            // non-negative index the entries land consecutively in list order. Example: index 3
            // puts Validate at 3, Delete at 4 and the first separator at 5.
            int sepCount = 0;

            foreach (DeclarationOperationItem item in items)
            {
                // The limit counts list positions, separators included: howManyItems 2 attaches
                // Validate and Delete, and 3 adds the separator after them. Zero or a negative
                // value attaches everything.
                if (howManyItems > 0 && items.IndexOf(item) >= howManyItems)
                    break;

                if (item is DeclarationOperationSeparator)
                {
                    if (index < 0)
                        collection.Add(new ToolStripSeparator());
                    else
                        collection.Insert(index + sepCount++, new ToolStripSeparator());
                }

                if (item is DeclarationOperationButton)
                {
                    DeclarationOperationButton button = item as DeclarationOperationButton;

                    ToolStripItem toolItem;

                    // Menus get ToolStripMenuItems showing both text and icon. ShortcutKeys are
                    // assigned in both menu cases, but the shortcut text is shown only in
                    // drop-down menus, not in a ContextMenuStrip.
                    if (obj is ContextMenuStrip || obj is ToolStripMenuItem)
                    {
                        toolItem = new ToolStripMenuItem(button.Text, button.Icon, button.OnClik)
                        {
                            ShortcutKeyDisplayString = button.ShortcutKeyDisplayString,
                            ShortcutKeys = button.ShortcutKeys,
                            ShowShortcutKeys = !(obj is ContextMenuStrip),
                            DisplayStyle = ToolStripItemDisplayStyle.ImageAndText,
                            ToolTipText = button.ToolTipText
                        };
                    }
                    else
                    {
                        // Toolbar buttons show only the icon, so the shortcut text is appended to
                        // the tooltip: a description D with display string S gives "D (S)".
                        toolItem = new ToolStripButton(button.Text, button.Icon, button.OnClik);
                        toolItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        toolItem.ToolTipText = button.ToolTipText + string.Format(" ({0})", button.ShortcutKeyDisplayString);
                    }
                    // This Tag is what EnableDeclarationOperationButtons reads back to decide each
                    // item's Enabled state.
                    toolItem.Tag = button.OperationType;
                    if (index < 0)
                        collection.Add(toolItem);
                    else
                        collection.Insert(index + sepCount++, toolItem);
                }
            }
        }
    }
}
