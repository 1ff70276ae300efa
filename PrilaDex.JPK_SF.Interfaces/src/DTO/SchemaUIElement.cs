/*
 * Describes one schema element as shown in the user interface: its order and label, whether it is
 * optional and checked, and how many times it may repeat. A static constructor reads an
 * application-wide repetition cap once from configuration. Each instance then narrows that cap by
 * the element's own maxOccurs. Changes to Checked raise PropertyChanged, so a bound view can show
 * or hide the repetition count and have it reset to 1.
 */
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class SchemaUIElement : INotifyPropertyChanged
    {
        private static readonly int _UnboundedOccurenceMaxValue;
        private bool _checked = false;
        private int _UnboundedOccurence;

        static SchemaUIElement()
        {
            int _UnboundedOccurenceMaxValueTemp;
            // Falls back to 50 when the UnboundedOccurenceMaxValue app setting is missing, not a
            // number, or below 1.
            if (!int.TryParse(ConfigurationManager.AppSettings["UnboundedOccurenceMaxValue"], out _UnboundedOccurenceMaxValueTemp)
                || _UnboundedOccurenceMaxValueTemp < 1)
            {
                _UnboundedOccurenceMaxValueTemp = 50;
            }

            SchemaUIElement._UnboundedOccurenceMaxValue = _UnboundedOccurenceMaxValueTemp;
        }
        public int UnboundedOccurenceMaxValue { get; set; }

        public string Name { get; set; }

        public string EnumeratedName
        {
            get
            {
                // Order 3 and UIName Total give "3. Total".
                return string.Format("{0}. {1}", this.Order, this.UIName);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string UIName { get; set; }

        public int Order { get; set; }

        public bool Optional { get; set; }

        public bool Checked
        {
            get
            {
                return this._checked;
            }

            set
            {
                this._checked = value;
                // Only optional repeatable elements change visibility when checked, so only they
                // announce IsUnboundedVisible.
                if (PropertyChanged != null && this.Optional && this.IsUnbounded)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsUnboundedVisible"));
                }

                // When the count input is hidden, the repetition count falls back to 1. Nothing
                // happens without a subscriber, as during construction.
                if (PropertyChanged != null && !IsUnboundedVisible)
                {
                    UnboundedOccurence = 1;
                    PropertyChanged(this, new PropertyChangedEventArgs("UnboundedOccurence"));
                }
            }
        }

        public bool Enabled { get; set; }

        public bool Required
        {
            // A non-optional element is always required; an optional one is required only once
            // checked.
            get { return !this.Optional || this.Checked; }
        }

        public List<SchemaUIElementChoice> Choices { get; set; }

        public string OriginalParentElement { get; private set; }


        public bool IsUnbounded { get; set; }

        public bool IsUnboundedVisible
        {
            get
            {
                // Non-optional elements show the count whenever they repeat; optional ones only
                // while checked.
                return Optional ? IsUnbounded && Checked : IsUnbounded;
            }
        }

        public int UnboundedOccurence
        {
            get
            {
                return this._UnboundedOccurence;
            }

            set
            {
                // Values above this instance's cap throw ArgumentOutOfRangeException and leave the
                // current value unchanged.
                if (value > UnboundedOccurenceMaxValue)
                {
                    throw new ArgumentOutOfRangeException(string.Format("Wartość UnboundedOccurence nie może przekroczyć {0}", UnboundedOccurenceMaxValue));
                }

                this._UnboundedOccurence = value;
            }
        }
        public SchemaUIElement(string originalParentElement, int order, string name, bool optional, bool check, bool enabled
            , bool isUnbounded, decimal maxOccurs)
        {
            this.OriginalParentElement = originalParentElement;
            this.Order = order;
            this.UIName = this.Name = name;
            this.Optional = optional;
            this.Checked = check;
            this.Enabled = enabled;
            // Example: with the configured cap of 50, maxOccurs 3 gives a cap of 3 and IsUnbounded
            // true, maxOccurs 1 gives a cap of 1 and IsUnbounded false, and an unbounded element
            // keeps 50.
            this.UnboundedOccurenceMaxValue = isUnbounded ? SchemaUIElement._UnboundedOccurenceMaxValue : (int)Math.Min(SchemaUIElement._UnboundedOccurenceMaxValue, maxOccurs);
            this.IsUnbounded = isUnbounded || maxOccurs > 1;
            // This is set after the cap above, because the setter checks against
            // UnboundedOccurenceMaxValue.
            this.UnboundedOccurence = 1;
            this.Choices = new List<SchemaUIElementChoice>();
        }
    }
}
