// Stand-in for DevExpress.Xpf.Editors.DateNavigator (commercial DevExpress library): the calendar that selects dates.
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors.DateNavigator
{
    /// <summary>
    /// Raises SelectedDatesChanged on each change to SelectedDates; the other properties are only
    /// stored.
    /// </summary>
    public class DateNavigator : Control
    {
        public DateNavigator() => SelectedDates.CollectionChanged += (s, e) => SelectedDatesChanged?.Invoke(this, EventArgs.Empty);

        public int ColumnCount { get; set; }
        public int RowCount { get; set; }
        public bool HighlightSpecialDates { get; set; }
        public bool ShowTodayButton { get; set; }
        public bool IsMultiSelect { get; set; }
        public ObservableCollection<DateTime> SelectedDates { get; } = new ObservableCollection<DateTime>();

        public event EventHandler SelectedDatesChanged;
    }
}
