/*
 * Extends the pivot grid format condition with a GUID identity, a display name, a read-only marker
 * and two switches, Included and Enabled, that decide whether the rule formats anything. The
 * FormatCondition getter builds a new plain PivotGridStyleFormatCondition from the current
 * settings, and the collection's SynchronizeFormatConditions adds those new objects to the grid
 * control. Later edits to this object therefore reach the grid only after another sync. Equality
 * goes by GUID, and the collection's Contains and lookups rely on GUID in the same way.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils.Design;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid;
using DevExpress.XtraPivotGrid;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Rozszerzenie PivotGridStyleFormatCondition
    /// </summary>
    [Serializable]
    [DataObject] 
    [DefaultBindingProperty("PivotGridStyleFormatCondition")]
    public class eldelorPivotGridStyleFormatCondition : PivotGridStyleFormatCondition
    {
        /// <summary>
        /// This flag is per instance, so Included applies only to this
        /// condition.
        /// </summary>
        private bool included = true;
        /// <summary>
        /// Set to a new GUID in the constructor. The collection's built-in rules overwrite it in
        /// their object initializers with fixed GUIDs, so those rules can be found again after they
        /// are rebuilt.
        /// </summary>
        private Guid guid;

        /// <summary>
        /// False by default, so a newly created condition formats no cells until it is switched on.
        /// For the same reason the collection reports EnabledNegativeValues as false for a fresh
        /// built-in rule.
        /// </summary>
        private bool enabled = false;

        /// <summary>
        /// All four area flags start as true, matching the DefaultValue(true) attributes on their
        /// properties.
        /// </summary>
        private bool applyToCell = true;
        private bool applyToCustomTotalCell = true;
        private bool applyToGrandTotalCell = true;
        private bool applyToTotalCell = true;

        /// <summary>
        /// Pole określające, że jest to pole read only
        /// </summary>
        [XtraSerializableProperty, Browsable(false)]
        public string ReadOnly { get; set; }

        /// <summary>
        /// Pole określające identyfikator
        /// </summary>
        [XtraSerializableProperty, Browsable(false)]
        public Guid GUID
        {
            get
            {
                return guid;
            }
            set { guid = value; }
        }

        //Akcesory
        /// <summary>
        /// Właściwość tylko do odczytu, zwraca PivotGridStyleFormatCondition
        /// </summary>
        [Browsable(false)]
        public PivotGridStyleFormatCondition FormatCondition
        {
            get
            {
                // Each ApplyTo flag is copied only when both Included and Enabled are true, and is
                // false otherwise. For example, Included true, Enabled false and ApplyToCell true
                // gives ApplyToCell false, so the copy matches no cell. The right-hand sides read
                // this object's own properties.
                PivotGridStyleFormatCondition formatCondtion = new PivotGridStyleFormatCondition
                    {
                        ApplyToCell = Included && Enabled ? ApplyToCell : false ,
                        ApplyToCustomTotalCell = Included && Enabled ? ApplyToCustomTotalCell : false,
                        ApplyToGrandTotalCell = Included && Enabled ? ApplyToGrandTotalCell : false,
                        ApplyToTotalCell = Included && Enabled ? ApplyToTotalCell : false,
                        Condition = Condition,
                        Expression = Expression,
                        Field = Field,
                        Tag = Tag,
                        Value1 = Value1,
                        Value2 = Value2,
                    };
                // Copies this condition's appearance settings into the new object, such as the red
                // fore colour and UseForeColor set on the collection's negative-values rule.
                formatCondtion.Appearance.Assign(Appearance);
                return formatCondtion;
            }
        }
        
        /// <summary>
        /// Włączone
        /// </summary>
        [TypeConverter(typeof(BooleanTypeConverter)), XtraSerializableProperty, Browsable(true), DefaultValue(true)]
        public bool ApplyToCell
        {
            get { return applyToCell; }
            set { applyToCell = value; }
        }

        /// <summary>
        /// Włączone
        /// </summary>
        [TypeConverter(typeof(BooleanTypeConverter)), XtraSerializableProperty, Browsable(true), DefaultValue(true)]
        public bool ApplyToCustomTotalCell
        {
            get { return applyToCustomTotalCell; }
            set { applyToCustomTotalCell = value; }
        }

        /// <summary>
        /// Włączone
        /// </summary>
        [TypeConverter(typeof(BooleanTypeConverter)), XtraSerializableProperty, Browsable(true), DefaultValue(true)]
        public bool ApplyToGrandTotalCell
        {
            get { return applyToGrandTotalCell; }
            set { applyToGrandTotalCell = value; }
        }

        /// <summary>
        /// Włączone
        /// </summary>
        [TypeConverter(typeof(BooleanTypeConverter)), XtraSerializableProperty, Browsable(true), DefaultValue(true)]
        public bool ApplyToTotalCell
        {
            get { return applyToTotalCell; }
            set { applyToTotalCell = value; }
        }

        /// <summary>
        /// Nazwa
        /// </summary>
        [XtraSerializableProperty]
        public string Name { get; set; }

        /// <summary>
        /// Włączony
        /// </summary>
        [XtraSerializableProperty, Browsable(false), DefaultValue(true)]
        public bool Included
        {
            // The collection's Enabled setter writes this flag on every item, which makes it the
            // master switch. Enabled is the per-rule switch, and FormatCondition needs both to be
            // true.
            get { return included; }
            set { included = value; }
        }

        /// <summary>
        /// Włączone
        /// </summary>
        [XtraSerializableProperty, DefaultValue(false)]
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        
        /// <summary>
        /// Field
        /// </summary>
        [Browsable(false)]
        [TypeConverter(typeof(DevExpress.Charts.Native.ObjectTypeConverter))]
        [XtraSerializableProperty]
        public PivotGridFieldBase Field { get; set; }

        /// <summary>
        /// Ustaw / pobierz tag
        /// </summary>
        [Browsable(false)]
        [TypeConverter(typeof(DevExpress.Charts.Native.ObjectTypeConverter))]
        [XtraSerializableProperty]
        public new object Tag { get; set; }

        /// <summary>
        /// Konstruktor, nadaje nowy identyfikator
        /// </summary>
        public eldelorPivotGridStyleFormatCondition()
        {
            // Every instance gets its own GUID here, so two conditions built separately are not
            // equal unless GUID is set afterwards, as the built-in rules do.
            GUID = Guid.NewGuid();
        }

        /// <summary>
        /// Porównuj
        /// </summary>
        /// <param name="obj">obj</param>
        /// <returns>Porównanie wg GUID</returns>
        public override bool Equals(object obj)
        {
            // Only the GUID is compared. The collection's property getters build a new built-in
            // rule on each call, yet such a rule still equals the stored one with the same GUID,
            // whatever its other fields hold.
            if (obj != null && obj is eldelorPivotGridStyleFormatCondition)
            {
                return GUID.Equals((obj as eldelorPivotGridStyleFormatCondition).GUID);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
