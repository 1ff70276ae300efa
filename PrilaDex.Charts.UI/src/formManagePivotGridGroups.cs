/*
 * Edits the pivot grid's groups in place. The form holds the live group and field collections, and
 * every button changes them at once, so closing needs no apply step. fill rebuilds the group list
 * from the collection after each change. This keeps list positions equal to collection indexes,
 * which selectedGroup depends on. The field list is filled once and holds the field objects
 * themselves.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraPivotGrid;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Zarządzanie grupami pól tabeli: grupy (z polami w kolejności poziomów) i pola tabeli; pole dodane do grupy
    /// staje się jej kolejnym poziomem. Zmiany są od razu w tabeli.
    /// </summary>
    public class formManagePivotGridGroups : XtraForm
    {
        private readonly PivotGridGroupCollection groups;
        private readonly PivotGridFieldCollection fields;
        private readonly ListBox listGroups = new ListBox();
        private readonly ListBox listFields = new ListBox();

        public formManagePivotGridGroups(PivotGridGroupCollection groups, PivotGridFieldCollection fields)
        {
            this.groups = groups;
            this.fields = fields;

            Text = "Zarządzanie grupami pól";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new Size(520, 320);

            listGroups.SetBounds(12, 28, 240, 240);
            listFields.SetBounds(268, 28, 240, 240);
            // Items are the field objects, so SelectedItem casts back to PivotGridField. The list
            // does not follow later changes to fields.
            listFields.Items.AddRange(fields.Cast<object>().ToArray());
            Controls.Add(new LabelControl { Text = "Grupy", Location = new Point(12, 10) });
            Controls.Add(new LabelControl { Text = "Pola", Location = new Point(268, 10) });
            Controls.Add(listGroups);
            Controls.Add(listFields);

            // Captions count from the current size, so a third group is named Grupa 3; the new
            // group is then selected.
            addButton("Nowa grupa", 12, (s, e) => { groups.Add(new PivotGridGroup { Caption = "Grupa " + (groups.Count + 1) }); fill(groups.Count - 1); });
            addButton("Usuń grupę", 93, (s, e) => { if (selectedGroup != null) { groups.Remove(selectedGroup); fill(0); } });
            addButton("Dodaj pole", 268, (s, e) => changeGroup(true));
            addButton("Usuń z grupy", 349, (s, e) => changeGroup(false));
            // This is the only closing button, returning OK on click or Esc. There is nothing to
            // cancel because changes are already applied.
            SimpleButton buttonClose = new SimpleButton { Text = "Zamknij", DialogResult = DialogResult.OK, Location = new Point(433, 284), Size = new Size(75, 24) };
            Controls.Add(buttonClose);
            CancelButton = buttonClose;
            fill(0);
        }

        private PivotGridGroup selectedGroup
        {
            // A list index outside the collection yields null instead of throwing.
            get { return listGroups.SelectedIndex >= 0 && listGroups.SelectedIndex < groups.Count ? groups[listGroups.SelectedIndex] : null; }
        }

        private void addButton(string text, int x, EventHandler click)
        {
            SimpleButton button = new SimpleButton { Text = text, Location = new Point(x, 284), Size = new Size(75, 24) };
            button.Click += click;
            Controls.Add(button);
        }

        /// <summary>
        /// Dodaje wybrane pole do wybranej grupy albo je z niej usuwa
        /// </summary>
        private void changeGroup(bool add)
        {
            PivotGridGroup group = selectedGroup;
            PivotGridField field = listFields.SelectedItem as PivotGridField;
            // Does nothing unless both a group and a field are selected.
            if (group == null || field == null)
                return;
            if (add)
                group.Add(field);
            else
                group.Remove(field);
            fill(listGroups.SelectedIndex);
        }

        private void fill(int selected)
        {
            listGroups.Items.Clear();
            foreach (PivotGridGroup group in groups)
                listGroups.Items.Add(string.Format("{0}: {1}", group.Caption, string.Join(" → ", group.Fields.Select(f => f.ToString()))));
            // Clamps the wanted index into the list: 5 with three groups selects the last one, and
            // a negative value selects the first. An empty list keeps no selection.
            if (listGroups.Items.Count > 0)
                listGroups.SelectedIndex = Math.Max(0, Math.Min(selected, listGroups.Items.Count - 1));
        }
    }
}
