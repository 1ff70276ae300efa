using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraPivotGrid;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Kolekcja formatojących warunków dla zawartości obszaru danych
    /// </summary>
    [ListBindable(false)] 
    public class eldelorPivotGridFormatConditionCollection : FormatConditionCollectionBase
    {
        /// <summary>
        /// delegat
        /// </summary>
        public delegate void RefreshFormatConditionsEventHandler();
        /// <summary>
        /// Repaint
        /// </summary>
        public event RefreshFormatConditionsEventHandler RefreshFormatConditions;  
        
        /// <summary>
        /// Zwraca formatojący warunek o danym indeksie. Zmiana wartości jego właściwości spowoduje przerysowanie obszaru danych.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public new eldelorPivotGridStyleFormatCondition this[int index] { get { return base[index] as eldelorPivotGridStyleFormatCondition; } }

        /// <summary>
        /// Zwraca formatojący warunek o danym indeksie. Zmiana wartości jego właściwości spowoduje przerysowanie obszaru danych.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public new eldelorPivotGridStyleFormatCondition this[object tag] { get { return base[tag] as eldelorPivotGridStyleFormatCondition; } }

        /// <summary>
        /// Czy ładujemy
        /// </summary>
        public override bool IsLoading
        {
            get { return false; }
        }

        private bool enabled = true;
        /// <summary>
        /// Włączenie/Wyłączenie wszystkich warunków formatujących
        /// </summary>
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                
                if (this.Count > 0)
                {
                    // Included is written on every item, and the cast throws InvalidCastException
                    // if the collection holds an item of any other type.
                    foreach (eldelorPivotGridStyleFormatCondition template in this)
                    {
                        template.Included= enabled;
                    }
                }
            }
        }

        /// <summary>
        /// Włączenie/Wyłączenie kolorowania wartości ujemnych (wartości ujemne pisane są w obszarze danych nie kolorem czarnym a czerwonym)
        /// </summary>
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        public bool EnabledNegativeValues
        {
            // Until checkPredefinedFormatCondition has added the built-in rules the lookup
            // returns null, and false (the rule's default state) is reported.
            get { eldelorPivotGridStyleFormatCondition fc = getFormatStyleCondition(negativeValuesGuid); return fc != null && fc.Enabled; }
            set
            {
                checkPredefinedFormatCondition();
                // One switch turns on both the negative values rule and the null values rule.
                getFormatStyleCondition(negativeValuesGuid).Enabled = value;
                getFormatStyleCondition(nullValuesGuid).Enabled = value;
                // The change is not drawn until a RefreshFormatConditions subscriber reacts to
                // Refresh.
                Refresh();
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public eldelorPivotGridFormatConditionCollection()
        {
           
        }

        /// <summary>
        /// Dodaje warunek formatujący.
        /// <param name="condition">Dodany warunek</param>
        /// </summary>
        public override void Add(StyleFormatConditionBase condition)
        {
            // Only eldelorPivotGridStyleFormatCondition is accepted, because the lookups and the
            // indexers cast every item to that type.
            if (condition is eldelorPivotGridStyleFormatCondition)
            {
                base.Add(condition);
            }
            else
            {
                throw new ArgumentException(Properties.Resources.FormatStyleCondtionsObjectWrongType );
            }
        }

        /// <summary>
        /// Dodaje warunki formatujące.
        /// </summary>
        /// <param name="conditions">Dodawane warunki</param>
        protected override void AddRange(StyleFormatConditionBase[] conditions)
        {
            foreach (StyleFormatConditionBase template in conditions)
            {
                Add(template);
            }
        }

        /// <summary>
        /// Usuwa warunek formatujący.
        /// </summary>
        /// <param name="condition">Usuwany warunek</param>
        public override void Remove(StyleFormatConditionBase condition)
        {
            base.Remove(condition);
        }

        /// <summary>
        /// Porównuje wartości
        /// </summary>
        /// <param name="val1">Wartość 1</param>
        /// <param name="val2">Wartość 2</param>
        /// <returns>0 gdy wartości są tym samym obiektem, w przeciwnym razie -1</returns>
        public override int CompareValues(object val1, object val2)
        {
            // Values are compared by reference only, so two boxed zeros count as different.
            return val1 == val2 ? 0 : -1;
        }

        /// <summary>
        /// Synchronizacja formatujących warunków z kolekcją warunków kontrolki PivotGrid
        /// </summary>
        /// <param name="fConditions">Kolekcja PivotGridFormatConditionCollection</param>
        public void SynchronizeFormatConditions(PivotGridFormatConditionCollection fConditions)
        {
            // The built-in rules are ensured first, so the pivot grid always receives them at
            // positions 0 and 1.
            checkPredefinedFormatCondition();
            fConditions.Clear();
            if (this.Count>0)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    // FormatCondition builds a new copy each time, so later edits to this
                    // collection reach the grid only after another synchronization.
                    fConditions.Add((this[i] as eldelorPivotGridStyleFormatCondition).FormatCondition);
                }
            }
        }

        /// <summary>
        /// Dodaje obsługę wartości null i wartości ujemnych
        /// </summary>
        private void checkPredefinedFormatCondition()
        {
            // The null values rule is inserted at index 0 and the negative values rule at index 1,
            // so the built-in rules come first and in this order. Each is added only when missing,
            // which keeps them from being duplicated.
            if (!Contains(nullValuesGuid)) InnerList.Insert(0, nullValuesFormatCondtion);
            if (!Contains(negativeValuesGuid)) InnerList.Insert(1, negativeValuesFormatCondtion);
        }

        /// <summary>
        /// The fixed GUID identifies the built-in negative values rule, so it is found again after
        /// the collection is saved and loaded.
        /// </summary>
        private static Guid negativeValuesGuid = new Guid("63023a01-8b0d-4bef-acb2-160df0682c32");
        
        /// <summary>
        /// Sprawdzenie czy kolekcja zawiera odpowiedni GUID
        /// </summary>
        /// <param name="condition">Warunek styl</param>
        /// <returns>Znaleziony - Boolean</returns>
        public override bool Contains(StyleFormatConditionBase condition)
        {
            
            // A condition is found by GUID, not by reference, and any object of another type is
            // reported as not found.
            if (condition is eldelorPivotGridStyleFormatCondition)
            {
                foreach (eldelorPivotGridStyleFormatCondition template in this)
                {
                    if (template.GUID.Equals((condition as eldelorPivotGridStyleFormatCondition).GUID)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sprawdzenie czy kolekcja zawiera odpowiedni GUID
        /// </summary>
        /// <param name="guid">guid</param>
        /// <returns>Znaleziony - Boolean</returns>
        public bool Contains(Guid guid)
        {
            // Guid.Empty is never reported as found.
            if (guid != Guid.Empty)
            {
                foreach (eldelorPivotGridStyleFormatCondition template in this)
                {
                    if (template.GUID.Equals(guid)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Zwraca warunek formatujący na podstawie identyfikatora
        /// </summary>
        /// <param name="guid">Guid stylu</param>
        /// <returns>Styl - eldelorPivotGridStyleFormatCondition</returns>
        private eldelorPivotGridStyleFormatCondition getFormatStyleCondition(Guid guid)
        {
            if (guid != Guid.Empty)
            {
                foreach (eldelorPivotGridStyleFormatCondition template in this)
                {
                    if (template.GUID.Equals(guid)) return template;
                }
            }
            return null;
        }

        /// <summary>
        /// Formatujący warunek dla wartości ujemnych
        /// </summary>
        private eldelorPivotGridStyleFormatCondition negativeValuesFormatCondtion
        {
            get
            {
                // Cells below 0 get a red font; this rule is created disabled, because Enabled
                // defaults to false.
                eldelorPivotGridStyleFormatCondition fc = new eldelorPivotGridStyleFormatCondition{
                    GUID = negativeValuesGuid,
                    Appearance = { ForeColor = Color.Red, Options = { UseForeColor = true } },
                    Condition = FormatConditionEnum.Less,
                    Value1 = 0,
                    Name = Properties.Resources.NegativeValues
                };
                return fc;
            }
        }

        private static Guid nullValuesGuid = new Guid("1625090E-1E1C-41D9-9C91-AE6A835B9BF9");
        /// <summary>
        /// Formatujący warunek dla null
        /// </summary>
        private eldelorPivotGridStyleFormatCondition nullValuesFormatCondtion
        {
            get
            {
                // This rule sets no appearance, so until one is set it changes nothing visible.
                eldelorPivotGridStyleFormatCondition fc = new eldelorPivotGridStyleFormatCondition
                {
                    GUID = nullValuesGuid,
                    Condition = FormatConditionEnum.Equal,
                    Value1 = null,
                    Name = Properties.Resources.NullValues
                };
                return fc;
            }
        }

        /// <summary>
        /// Aktywuj / dezaktywuj warunek
        /// </summary>
        /// <param name="guid">identyfikator</param>
        /// <param name="enabled">włączony - boolean</param>
        public void ChangeFormatConditionState(Guid guid, bool enabled)
        {
            eldelorPivotGridStyleFormatCondition fc = getFormatStyleCondition(guid) ;
            if (fc != null)
            {
                // The setter is called only when the state actually changes; a GUID that is not in
                // the collection is ignored.
                if (!fc.Enabled.Equals(enabled)) fc.Enabled = enabled;
            }
        }

        /// <summary>
        /// Zgłasza potrzebę odświeżenia warunków formatujących
        /// </summary>
        public void Refresh()
        {
            if (RefreshFormatConditions != null) RefreshFormatConditions();
        }
    }
}
