/*
 * Inverts a pivot grid group's filter by switching it between included and excluded and rewriting
 * its stored filter values into their complement. The top-level method switches the type, then
 * walks the group's unique values. A value absent from the filter is added. A leaf entry, or one
 * with no children, is removed. An entry with children goes to the recursive method, which builds
 * the parent value path to query the next level down. A shared flag stops re-entry while these
 * updates run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.Data;
using DevExpress.XtraCharts;
using System.Drawing.Design;


namespace PrilaDex.Charts.UI
{
    public partial class PivotGridWithChartControl : DevExpress.XtraEditors.XtraUserControl, IkgwHelp
    {
        #region filterTypeInverting

        /// <summary>
        /// - invertiert den FilterType einer übergebenen PivotGridGroup
        /// - invertiert die enthaltene PivotGroupFilterValues Struktur rekursiv
        /// </summary>
        private void invertGroupFilterType(PivotGridGroup group)
        {
            // Rekursion vermeiden und nur einmal ausführen
            if (isFilterTypeInverting)
                return;

            // The flag is set before any filter edits, so that a handler triggered by these
            // changes and calling back here returns at once.
            isFilterTypeInverting = true;

            // All edits are batched between BeginUpdate and EndUpdate.
            group.FilterValues.BeginUpdate();
            // A filter type other than Included or Excluded is kept, but the value list below is
            // still rewritten.
            if (group.FilterValues.FilterType == PivotFilterType.Included)
                group.FilterValues.FilterType = PivotFilterType.Excluded;
            else if (group.FilterValues.FilterType == PivotFilterType.Excluded)
                group.FilterValues.FilterType = PivotFilterType.Included;

            // Passing null requests the top-level unique values of the group.
            foreach (var uniqueValue in (List<object>)group.GetUniqueValues(null))
            {
                if (group.FilterValues.Values.ContainsValue(uniqueValue))
                {
                    PivotGroupFilterValue filterValue = group.FilterValues.Values[uniqueValue];

                    // An entry with children is only partly selected, so only its children get
                    // inverted; for values A, B, C with filter A the result is filter B, C.
                    if (!filterValue.IsLastLevel)
                    {
                        if (filterValue.ChildValues.Count > 0)
                            invertPivotGroupFilterChildValue(group, filterValue);
                        else
                            group.FilterValues.Values.Remove(uniqueValue);
                    }
                    else
                        group.FilterValues.Values.Remove(uniqueValue);
                }
                else
                    group.FilterValues.Values.Add(uniqueValue);
            }

            group.FilterValues.EndUpdate();

            isFilterTypeInverting = false;
        }

        /// <summary>
        /// invertiert die enthaltene PivotGroupFilterValues Struktur eines übergebewn PivotGroupFilterValue rekrusiv
        /// </summary>
        private void invertPivotGroupFilterChildValue(PivotGridGroup group, PivotGroupFilterValue value, object[] fieldParentValue = null)
        {
            object[] rowvalues = null;
            // schachtelt die werte dynamisch
            if (fieldParentValue != null)
            {
                // The parent path is copied and extended, so a path of X with value Y gives X, Y,
                // which selects unique values one level below Y.
                rowvalues = new object[fieldParentValue.Length + 1];
                fieldParentValue.CopyTo(rowvalues, 0);
                rowvalues.SetValue(value.Value, fieldParentValue.Length);
            }
            else
                rowvalues = new object[] { value.Value };


            // The same add, remove or recurse rule as at the top level applies to each child
            // value.
            foreach (var uniqueValue in (List<object>)group.GetUniqueValues(rowvalues))
            {
                if (value.ChildValues.ContainsValue(uniqueValue))
                {
                    PivotGroupFilterValue childValue = value.ChildValues[uniqueValue];

                    if (!childValue.IsLastLevel)
                    {
                        if (childValue.ChildValues.Count > 0)
                            invertPivotGroupFilterChildValue(group, childValue, rowvalues);
                        else
                            value.ChildValues.Remove(uniqueValue);
                    }
                    else
                        value.ChildValues.Remove(uniqueValue);
                }
                else
                    value.ChildValues.Add(uniqueValue);
            }
        }
        #endregion

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are only disposed when called with disposing true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
