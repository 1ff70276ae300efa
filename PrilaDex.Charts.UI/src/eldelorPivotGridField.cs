using System;
using System.ComponentModel;
using DevExpress.Utils.Serializing;
using DevExpress.XtraPivotGrid;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Pole tabeli przestawnej z ustawieniami programu: sortowanie według innej kolumny, wyrażenia Marża/Narzut,
    /// udział w liście "Podsumowanie według", przedziały wartości całkowitych i kolumna zaokrągleń. Ustawienia są
    /// zapisywane w układzie tabeli.
    /// </summary>
    public class eldelorPivotGridField : PivotGridField
    {
        private bool showInSummaryDrop;

        public eldelorPivotGridField()
            : base()
        {
        }

        public eldelorPivotGridField(string fieldName, PivotArea area)
            : base(fieldName, area)
        {
        }

        /// <summary>
        /// Kolumna źródła danych (liczby całkowite), według której sortowane są wartości pola
        /// </summary>
        [XtraSerializableProperty, Category("eldelor")]
        public string SortOrderFieldName { get; set; }

        /// <summary>
        /// Wartość pola danych liczona wyrażeniem programu (UnboundFieldName: Marza, Narzut lub Marza(przychód, koszt, zysk))
        /// </summary>
        [XtraSerializableProperty, Category("eldelor")]
        public bool UnboundExpressionSage { get; set; }

        /// <summary>
        /// Pole pojawia się na liście "Podsumowanie według"; zmiana powiadamia tabelę
        /// </summary>
        [XtraSerializableProperty, Category("eldelor")]
        public bool ShowInSummaryDrop
        {
            get { return showInSummaryDrop; }
            set
            {
                showInSummaryDrop = value;
                if (Grid != null)
                    Grid.OnFieldShowInSymmaryDropChange(new PivotFieldEventArgs(this));
            }
        }

        /// <summary>
        /// Rodzaj przedziałów programu, gdy GroupInterval jest Custom
        /// </summary>
        [XtraSerializableProperty, Category("eldelor")]
        public eldelorPivotCustomGroupInterval GroupIntervalCustom { get; set; }

        /// <summary>
        /// Kolumna źródła danych; komórka, pod którą ma ona wartość dodatnią, jest oznaczana jako przybliżona
        /// </summary>
        [XtraSerializableProperty, Category("eldelor")]
        public string RoundColumnName { get; set; }

        /// <summary>
        /// Przedziały wartości całkowitych (dla GroupIntervalCustom = IntegerValues)
        /// </summary>
        [XtraSerializableProperty(XtraSerializationVisibility.Collection, false, false, true, 0, XtraSerializationFlags.None), Browsable(false)]
        public eldelorIntegerValuesRangeCollection IntegerValuesRanges { get; } = new eldelorIntegerValuesRangeCollection();

        /// <summary>
        /// Tabela, do której należy pole
        /// </summary>
        internal eldelorPivotGridControl Grid { get; set; }

        /// <summary>
        /// Zwraca wartość grupy: numer przedziału, do którego należy liczba (pierwszy przedział to liczby do jego
        /// górnej granicy, ostatni od jego dolnej granicy); liczba spoza przedziałów daje swój tekst, inna wartość
        /// zostaje bez zmian.
        /// </summary>
        public object OnCustomGroupInterval(object value)
        {
            if (GroupIntervalCustom != eldelorPivotCustomGroupInterval.IntegerValues || value == null || value is DBNull)
                return value;

            int number;
            try { number = Convert.ToInt32(value); }
            catch (Exception) { return value; }

            for (int i = 0; i < IntegerValuesRanges.Count; i++)
            {
                eldelorIntegerValuesRange range = IntegerValuesRanges[i];
                if ((i == 0 || number >= range.ValueFrom) && (i == IntegerValuesRanges.Count - 1 || number <= range.ValueTo))
                    return i;
            }
            return value.ToString();
        }

        /// <summary>
        /// Czy pole pokazuje własne teksty wartości (nazwy przedziałów)
        /// </summary>
        public bool HasValueDisplayText()
        {
            return GroupInterval == PivotGroupInterval.Custom && GroupIntervalCustom == eldelorPivotCustomGroupInterval.IntegerValues
                && IntegerValuesRanges.Count > 0;
        }

        /// <summary>
        /// Tekst wartości grupy: nazwa przedziału o tym numerze
        /// </summary>
        public string OnFieldValueDisplayText(object value)
        {
            if (value is int && (int)value >= 0 && (int)value < IntegerValuesRanges.Count)
                return IntegerValuesRanges[(int)value].Name;
            return value == null ? string.Empty : value.ToString();
        }
    }
}
