/*
 * Edits a field's integer ranges on a private copy and writes them back only when OK passes
 * validation, so Cancel leaves the field untouched. The grid is bound to the copy through a
 * BindingSource. Add, Remove and every finished cell edit call ResetBindings so the grid re-reads
 * the list. OK commits any open edit, runs validate, then replaces the field's ranges with fresh
 * copies and switches its grouping to custom.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraPivotGrid;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Definiowanie przedziałów wartości całkowitych pola: pierwszy przedział to liczby do jego górnej granicy,
    /// ostatni od jego dolnej granicy, pośrednie od dolnej do górnej. OK sprawdza, czy przedziały idą po kolei,
    /// i ustawia je w polu (grupowanie według przedziałów).
    /// </summary>
    public class formCustomGroupIntervals : XtraForm
    {
        private readonly eldelorPivotGridField field;
        /// <summary>
        /// The working copy the grid edits; its items are never the field's own objects.
        /// </summary>
        private readonly eldelorIntegerValuesRangeCollection ranges = new eldelorIntegerValuesRangeCollection();
        private readonly BindingSource bindingSource = new BindingSource();
        private readonly DataGridView gridRanges = new DataGridView();

        public formCustomGroupIntervals(eldelorPivotGridField field)
        {
            this.field = field;
            // Copies each range as a new object, passing null as the first argument as everywhere
            // in this form. Grid edits therefore cannot reach field.IntegerValuesRanges before OK.
            foreach (eldelorIntegerValuesRange range in field.IntegerValuesRanges)
                ranges.Add(new eldelorIntegerValuesRange(null, range.ValueFrom, range.ValueTo));

            Text = "Definiowanie przedziałów - " + field.ToString();
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new Size(420, 300);

            bindingSource.DataSource = ranges;
            gridRanges.AutoGenerateColumns = false;
            gridRanges.AllowUserToAddRows = false;
            gridRanges.AllowUserToDeleteRows = false;
            gridRanges.RowHeadersVisible = false;
            gridRanges.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Name is shown but not editable; only the bounds are changed by hand.
            gridRanges.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Przedział", ReadOnly = true, Width = 160 });
            gridRanges.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ValueFrom", HeaderText = "Od", Width = 100 });
            gridRanges.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ValueTo", HeaderText = "Do", Width = 100 });
            gridRanges.DataSource = bindingSource;
            // Rebinding after each edit makes the grid read every row from the list again.
            gridRanges.CellEndEdit += (s, e) => bindingSource.ResetBindings(false);
            gridRanges.SetBounds(12, 12, 396, 236);
            gridRanges.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            SimpleButton buttonAdd = new SimpleButton { Text = "Dodaj", Location = new Point(12, 264), Size = new Size(75, 24), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            SimpleButton buttonRemove = new SimpleButton { Text = "Usuń", Location = new Point(93, 264), Size = new Size(75, 24), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            SimpleButton buttonOK = new SimpleButton { Text = "OK", Location = new Point(252, 264), Size = new Size(75, 24), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            SimpleButton buttonCancel = new SimpleButton { Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(333, 264), Size = new Size(75, 24), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            buttonAdd.Click += buttonAdd_Click;
            buttonRemove.Click += buttonRemove_Click;
            buttonOK.Click += buttonOK_Click;

            Controls.AddRange(new Control[] { gridRanges, buttonAdd, buttonRemove, buttonOK, buttonCancel });
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Nowy przedział za ostatnim: od jego górnej granicy, o 10 dalej
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Chains onto the last range: a last range of 20–30 gives a new 30–40, and an empty
            // list starts at 0–10.
            int from = ranges.Count == 0 ? 0 : ranges[ranges.Count - 1].ValueTo;
            ranges.Add(new eldelorIntegerValuesRange(null, from, from + 10));
            bindingSource.ResetBindings(false);
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            eldelorIntegerValuesRange range = bindingSource.Current as eldelorIntegerValuesRange;
            if (range == null)
                return;
            // At least one range must remain, so removing the only one is refused with a warning.
            if (ranges.Count == 1)
            {
                MessageBox.Show(plain(Properties.Resources.OnDeleteIntRangeError), Properties.Resources.OnDeleteIntRangeCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The name is prefixed with a space before it goes into the question's format
            // placeholder.
            if (MessageBox.Show(plain(string.Format(Properties.Resources.OnDeleteIntRangeQuestion, " " + range.Name)), Properties.Resources.OnDeleteIntRangeCaption,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ranges.Remove(range);
                bindingSource.ResetBindings(false);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Commits a cell still in edit mode, so validate sees the value being typed.
            gridRanges.EndEdit();
            string error = validate();
            // The OK button has no DialogResult of its own, so returning here keeps the form open
            // for corrections.
            if (error != null)
            {
                MessageBox.Show(plain(error), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Clears and refills the field's collection with copies rather than adding the working
            // objects themselves.
            field.IntegerValuesRanges.Clear();
            foreach (eldelorIntegerValuesRange range in ranges)
                field.IntegerValuesRanges.Add(new eldelorIntegerValuesRange(null, range.ValueFrom, range.ValueTo));
            // An empty list sets None; this happens only when the field started with no ranges and
            // none were added.
            field.GroupIntervalCustom = ranges.Count > 0 ? eldelorPivotCustomGroupInterval.IntegerValues : eldelorPivotCustomGroupInterval.None;
            // Ponowne ustawienie grupowania odświeża tabelę.
            field.GroupInterval = PivotGroupInterval.Custom;
            // Setting DialogResult closes the modal form with OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Pierwszy przedział nie może sięgać ponad dolne granice pozostałych, ostatni poniżej ich górnych granic,
        /// pośredni musi leżeć między sąsiadami.
        /// </summary>
        private string validate()
        {
            // Example: 0–10, 10–20, 20–30 passes. The first range's upper bound 10 is not above
            // any later lower bound, the last range's lower bound 20 is not below any earlier
            // upper bound, and the middle 10–20 fits between 10 and 20. With 0–15, 10–20 the first
            // check fails at j=1 because 15 > 10. A single range, or an empty list, returns null
            // without any check.
            for (int i = 0; i < ranges.Count; i++)
            {
                eldelorIntegerValuesRange range = ranges[i];
                for (int j = 0; j < ranges.Count; j++)
                {
                    if (i == 0 && j > 0 && range.ValueTo > ranges[j].ValueFrom)
                        return string.Format(Properties.Resources.IntRangesValidateMoreOrEqual, range.Name);
                    if (i == ranges.Count - 1 && i > 0 && j < i && range.ValueFrom < ranges[j].ValueTo)
                        return string.Format(Properties.Resources.IntRangesValidateLessOrEqual, range.Name);
                }
                // Only middle ranges get the from-not-above-to check and the check against their
                // neighbours' bounds.
                if (i > 0 && i < ranges.Count - 1)
                {
                    int low = ranges[i - 1].ValueTo, high = ranges[i + 1].ValueFrom;
                    if (range.ValueFrom > range.ValueTo || range.ValueFrom < low || range.ValueTo > high)
                        return range.Name + ": " + string.Format(Properties.Resources.IntRangeValidateFromTo, low, high);
                }
            }
            return null;
        }

        /// <summary>
        /// Komunikat bez znaczników pogrubienia
        /// </summary>
        private static string plain(string text)
        {
            // Removes <b> and </b> tags, since MessageBox shows its text as plain characters.
            return Regex.Replace(text, "</?b>", string.Empty);
        }
    }
}
