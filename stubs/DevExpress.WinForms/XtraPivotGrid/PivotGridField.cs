// Stand-in for DevExpress.XtraPivotGrid fields and groups (commercial DevExpress library): a field binds a column of the
// data source to an area of the grid (rows, columns, data, filter) at a place in it; it keeps its filter, its group
// interval and its place in a group. A group joins fields into a hierarchy with a filter over it; what is filtered out
// is not shown. Changes tell the grid, which lays itself out again (not while it is being updated).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Utils.Serializing;
using DevExpress.XtraPivotGrid.Data;

namespace DevExpress.XtraPivotGrid
{
    public enum PivotArea
    {
        RowArea,
        ColumnArea,
        FilterArea,
        DataArea
    }

    public enum PivotGroupInterval
    {
        Default,
        Date,
        DateYear,
        DateMonth,
        Numeric,
        Alphabetical,
        Custom
    }

    public enum PivotFilterType
    {
        Excluded,
        Included
    }

    public enum PivotGridValueType
    {
        Value,
        Total,
        GrandTotal,
        CustomTotal
    }

    public class PivotGridFieldBase
    {
        PivotArea area = PivotArea.FilterArea;
        bool visible = true;
        PivotGroupInterval groupInterval;
        int topValueCount;

        public PivotGridFieldBase()
        {
            FilterValues = new PivotGridFieldFilterValues(this);
        }

        [XtraSerializableProperty]
        public string Name { get; set; } = "";

        [XtraSerializableProperty]
        public string FieldName { get; set; } = "";

        [XtraSerializableProperty]
        public string Caption { get; set; } = "";

        /// <summary>Moving a field to another area puts it last there.</summary>
        [XtraSerializableProperty]
        public PivotArea Area
        {
            get { return area; }
            set
            {
                if (area == value) return;
                area = value;
                if (Data != null) AreaIndex = Data.Fields.Count(f => f != this && f.Area == value);
                Data?.OnFieldChanged(this, 1);
            }
        }

        [XtraSerializableProperty]
        public int AreaIndex { get; set; }

        [XtraSerializableProperty]
        public bool Visible
        {
            get { return visible; }
            set { if (visible == value) return; visible = value; Data?.OnFieldChanged(this, 1); }
        }

        [XtraSerializableProperty]
        public int Width { get; set; } = 100;

        /// <summary>Only the first N values of the field are shown; 0 shows all.</summary>
        [XtraSerializableProperty]
        public int TopValueCount
        {
            get { return topValueCount; }
            set { topValueCount = value; Data?.OnFieldChanged(this, 0); }
        }

        [XtraSerializableProperty]
        public PivotGroupInterval GroupInterval
        {
            get { return groupInterval; }
            set { groupInterval = value; Data?.OnFieldChanged(this, 0); }
        }

        [XtraSerializableProperty]
        public string UnboundFieldName { get; set; } = "";

        /// <summary>The index of the field's group in the grid's groups; -1 when in none.</summary>
        [XtraSerializableProperty]
        public int GroupIndex { get; set; } = -1;

        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public PivotGridFieldOptions Options { get; } = new PivotGridFieldOptions();

        public PivotGridFieldFilterValues FilterValues { get; }
        public PivotSummaryFilter SummaryFilter { get; } = new PivotSummaryFilter();
        public PivotGridFieldSortBySummaryInfo SortBySummaryInfo { get; } = new PivotGridFieldSortBySummaryInfo();

        internal PivotGridViewInfoData Data { get; set; }

        public PivotGridGroup Group
        {
            get { return Data == null || GroupIndex < 0 || GroupIndex >= Data.Groups.Count ? null : Data.Groups[GroupIndex]; }
        }

        /// <summary>Puts the field at a place in an area; the fields there from that place on move one further.</summary>
        public void SetAreaPosition(PivotArea area, int areaIndex)
        {
            var others = Data == null ? new List<PivotGridFieldBase>() : Data.Fields.Where(f => f != this && f.Area == area).OrderBy(f => f.AreaIndex).Cast<PivotGridFieldBase>().ToList();
            others.Insert(Math.Max(0, Math.Min(areaIndex, others.Count)), this);
            bool moved = this.area != area;
            this.area = area;
            for (int i = 0; i < others.Count; i++) others[i].AreaIndex = i;
            Data?.OnFieldChanged(this, moved ? 1 : 2);
        }

        /// <summary>The distinct values of the field's column in the data source, in order.</summary>
        public object[] GetAvailableValues()
        {
            var table = Data?.Control.Table;
            if (table == null || !table.Columns.Contains(FieldName)) return new object[0];
            return table.Rows.Cast<System.Data.DataRow>().Select(r => r[FieldName]).Distinct().OrderBy(v => v, PivotGridControl.ValueComparer).ToArray();
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Caption) ? FieldName : Caption;
        }
    }

    public class PivotGridField : PivotGridFieldBase
    {
        public PivotGridField()
        {
        }

        public PivotGridField(string fieldName, PivotArea area)
        {
            FieldName = fieldName;
            Area = area;
        }
    }

    public class PivotGridFieldOptions
    {
        public bool ReadOnly { get; set; }
    }

    /// <summary>Which values of a field are shown: Included, only these; Excluded, all but these. No values: no filter.</summary>
    public class PivotGridFieldFilterValues
    {
        readonly PivotGridFieldBase field;

        internal PivotGridFieldFilterValues(PivotGridFieldBase field)
        {
            this.field = field;
        }

        public PivotFilterType FilterType { get; private set; } = PivotFilterType.Excluded;
        public List<object> Values { get; } = new List<object>();
        public bool HasFilter { get { return Values.Count > 0 || FilterType == PivotFilterType.Included; } }

        public void Clear()
        {
            Values.Clear();
            FilterType = PivotFilterType.Excluded;
            field.Data?.OnFieldChanged(field, 0);
        }

        /// <summary>Sets the filter.</summary>
        public void SetValues(object[] values, PivotFilterType filterType)
        {
            Values.Clear();
            Values.AddRange(values);
            FilterType = filterType;
            field.Data?.OnFieldChanged(field, 0);
        }

        internal bool Shows(object value)
        {
            return Values.Contains(value) == (FilterType == PivotFilterType.Included);
        }
    }

    /// <summary>A filter on summaries; the code only clears it, so it holds nothing.</summary>
    public class PivotSummaryFilter
    {
        public void Clear()
        {
        }
    }

    public class PivotGridFieldSortBySummaryInfo
    {
        public string FieldName { get; set; } = "";

        public void Assign(PivotGridFieldSortBySummaryInfo info)
        {
            FieldName = info?.FieldName ?? "";
        }
    }

    public class PivotGridFieldCollection : Collection<PivotGridField>
    {
        public PivotGridFieldCollection(PivotGridViewInfoData data)
        {
            Data = data;
        }

        internal PivotGridViewInfoData Data { get; }

        public void AddRange(PivotGridField[] fields)
        {
            foreach (var field in fields) Add(field);
        }

        protected override void InsertItem(int index, PivotGridField item)
        {
            item.Data = Data;
            base.InsertItem(index, item);
            Data?.OnFieldChanged(item, 0);
        }

        protected override void RemoveItem(int index)
        {
            var field = this[index];
            field.Group?.Remove(field);
            base.RemoveItem(index);
            field.Data = null;
            Data?.OnFieldChanged(field, 0);
        }
    }

    public class PivotGridGroup
    {
        readonly List<PivotGridFieldBase> fields = new List<PivotGridFieldBase>();

        public PivotGridGroup()
        {
            FilterValues = new PivotGroupFilterValues(this);
        }

        [XtraSerializableProperty]
        public string Caption { get; set; } = "";

        [XtraSerializableProperty]
        public string Hierarchy { get; set; }

        [XtraSerializableProperty]
        public bool ShowNewValues { get; set; } = true;

        public PivotGroupFilterValues FilterValues { get; }
        public IList<PivotGridFieldBase> Fields { get { return fields.AsReadOnly(); } }
        public int Count { get { return fields.Count; } }
        internal PivotGridViewInfoData Data { get; set; }

        public void Add(PivotGridFieldBase field)
        {
            if (fields.Contains(field)) return;
            field.Group?.Remove(field);
            fields.Add(field);
            field.GroupIndex = Data?.Groups.IndexOf(this) ?? -1;
            Data?.OnGroupChanged(this, false);
        }

        public void Remove(PivotGridFieldBase field)
        {
            if (!fields.Remove(field)) return;
            field.GroupIndex = -1;
            Data?.OnGroupChanged(this, false);
        }

        /// <summary>Drops the fields from the group; with release, they no longer name it either.</summary>
        internal void Clear(bool release)
        {
            if (release) foreach (var field in fields) field.GroupIndex = -1;
            fields.Clear();
        }

        internal void Join(PivotGridFieldBase field)
        {
            if (!fields.Contains(field)) fields.Add(field);
        }

        /// <summary>The distinct values of the group's field at the level below the given values (the first level for null).</summary>
        public List<object> GetUniqueValues(object[] parentValues)
        {
            int level = parentValues?.Length ?? 0;
            var table = Data?.Control.Table;
            if (table == null || level >= fields.Count) return new List<object>();
            return table.Rows.Cast<System.Data.DataRow>()
                .Where(r => Enumerable.Range(0, level).All(i => Equals(Value(r, i), parentValues[i])))
                .Select(r => Value(r, level)).Distinct().OrderBy(v => v, PivotGridControl.ValueComparer).ToList();
        }

        object Value(System.Data.DataRow row, int level)
        {
            var name = fields[level].FieldName;
            return row.Table.Columns.Contains(name) ? row[name] : null;
        }

        /// <summary>Whether the group's filter shows a data row.</summary>
        internal bool Shows(System.Data.DataRow row)
        {
            if (!FilterValues.HasFilter || fields.Count == 0) return true;
            return FilterValues.Values.Shows(row, 0, this);
        }

        internal object LevelValue(System.Data.DataRow row, int level)
        {
            return level < fields.Count ? Value(row, level) : null;
        }

        internal int Levels { get { return fields.Count; } }
    }

    public class PivotGridGroupCollection : Collection<PivotGridGroup>
    {
        readonly PivotGridViewInfoData data;

        public PivotGridGroupCollection(PivotGridViewInfoData data)
        {
            this.data = data;
        }

        public void AddRange(PivotGridGroup[] groups)
        {
            foreach (var group in groups) Add(group);
        }

        protected override void InsertItem(int index, PivotGridGroup item)
        {
            item.Data = data;
            base.InsertItem(index, item);
            Renumber();
            data?.OnGroupChanged(item, true);
        }

        protected override void RemoveItem(int index)
        {
            var group = this[index];
            base.RemoveItem(index);
            group.Clear(true);
            group.Data = null;
            Renumber();
            data?.OnGroupChanged(null, true);
        }

        /// <summary>Emptied as a layout is read: the fields keep the group index that the layout gives them.</summary>
        protected override void ClearItems()
        {
            foreach (var group in this) group.Clear(false);
            base.ClearItems();
        }

        void Renumber()
        {
            for (int i = 0; i < Count; i++) foreach (var field in this[i].Fields) field.GroupIndex = i;
        }

        /// <summary>Puts each field into the group its GroupIndex names (after a layout is read).</summary>
        internal void Join(IEnumerable<PivotGridFieldBase> fields)
        {
            foreach (var group in this) group.Clear(false);
            foreach (var field in fields.Where(f => f.GroupIndex >= 0 && f.GroupIndex < Count)) this[field.GroupIndex].Join(field);
        }
    }

    /// <summary>A group's filter: per value of its first field (and below it, per value of the next) whether it is
    /// shown (Included) or hidden (Excluded); a value with child values is shown or hidden only in part. No values: no
    /// filter. Each change raises the grid's GroupFilterChanged (once, at EndUpdate, while updating).</summary>
    public class PivotGroupFilterValues
    {
        readonly PivotGridGroup group;
        PivotFilterType filterType = PivotFilterType.Included;
        int updates;
        bool changed;

        internal PivotGroupFilterValues(PivotGridGroup group)
        {
            this.group = group;
            Values = new PivotGroupFilterValuesCollection(this, 0);
        }

        public PivotGroupFilterValuesCollection Values { get; }
        public int Count { get { return Values.Count; } }
        public bool HasFilter { get { return Values.Count > 0; } }

        public PivotFilterType FilterType
        {
            get { return filterType; }
            set
            {
                if (filterType == value) return;
                filterType = value;
                Changed();
            }
        }

        internal int Levels { get { return group.Levels; } }

        public void Reset()
        {
            Values.ClearAll();
            Changed();
        }

        public void BeginUpdate()
        {
            updates++;
        }

        public void EndUpdate()
        {
            if (--updates == 0 && changed) Changed();
        }

        internal void Changed()
        {
            changed = true;
            if (updates > 0) return;
            changed = false;
            group.Data?.OnGroupChanged(group, false, true);
        }

        internal bool Included { get { return filterType == PivotFilterType.Included; } }
        internal PivotGridGroup Group { get { return group; } }
    }

    public class PivotGroupFilterValue
    {
        internal PivotGroupFilterValue(object value, PivotGroupFilterValues owner, int level)
        {
            Value = value;
            IsLastLevel = level >= owner.Levels - 1;
            ChildValues = new PivotGroupFilterValuesCollection(owner, level + 1);
        }

        public object Value { get; }
        public bool IsLastLevel { get; }
        public PivotGroupFilterValuesCollection ChildValues { get; }
    }

    public class PivotGroupFilterValuesCollection : IEnumerable<PivotGroupFilterValue>
    {
        readonly List<PivotGroupFilterValue> values = new List<PivotGroupFilterValue>();
        readonly PivotGroupFilterValues owner;
        readonly int level;

        internal PivotGroupFilterValuesCollection(PivotGroupFilterValues owner, int level)
        {
            this.owner = owner;
            this.level = level;
        }

        public int Count { get { return values.Count; } }

        public PivotGroupFilterValue this[object value] { get { return values.FirstOrDefault(v => Equals(v.Value, value)); } }

        public bool ContainsValue(object value)
        {
            return this[value] != null;
        }

        public PivotGroupFilterValue Add(object value)
        {
            var item = new PivotGroupFilterValue(value, owner, level);
            values.Add(item);
            owner.Changed();
            return item;
        }

        public void Remove(object value)
        {
            if (values.RemoveAll(v => Equals(v.Value, value)) > 0) owner.Changed();
        }

        internal void ClearAll()
        {
            values.Clear();
        }

        /// <summary>Whether a row is shown by this level of the filter: a listed value with no child values is wholly
        /// included (or excluded); with child values the next level decides.</summary>
        internal bool Shows(System.Data.DataRow row, int at, PivotGridGroup group)
        {
            var item = this[group.LevelValue(row, at)];
            if (item == null) return !owner.Included;
            if (item.ChildValues.Count == 0) return owner.Included;
            return item.ChildValues.Shows(row, at + 1, group);
        }

        public IEnumerator<PivotGroupFilterValue> GetEnumerator()
        {
            return values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
