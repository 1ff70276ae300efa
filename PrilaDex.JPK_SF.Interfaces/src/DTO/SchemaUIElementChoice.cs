/*
 * Models one choice group in the interface: a set of items with a current selection, optionally
 * tied to a parent choice whose selection decides whether this one is usable. Setting Items
 * selects the first item and derives Group and UIGroup from the shared name prefix of the items.
 * Setting ParentChoice subscribes to the parent's PropertyChanged. Each change of the parent's
 * SelectedItem then re-evaluates this choice, clears or defaults its selection, and raises
 * CanBeUIEnabled. Changing SelectedItem raises its own event, so such changes cascade down a chain
 * of dependent choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class SchemaUIElementChoice : INotifyPropertyChanged
    {
        private IEnumerable<UIItem> items = new UIItem[] { };

        public SchemaUIElementChoice()
        {
            // Goes through the Items setter, which sets SelectedItem to null and leaves Group
            // unset for the empty array.
            this.Items = new UIItem[] { };
        }

        private UIItem _SelectedItem;
        public string Group { get; set; }
        public string UIGroup { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public UIItem SelectedItem
        {
            get
            {
                return this._SelectedItem;
            }

            set
            {
                this._SelectedItem = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedItem"));
                }
            }
        }

        private void InvokeCanBeUIEnabled(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItem")
            {
                if (!this.ParentsAllowMeUIEnable)
                {
                    this.SelectedItem = null;
                }
                else if (this.SelectedItem == null)
                {
                    // A re-enabled choice with nothing selected defaults to its first item, or
                    // stays null when it has no items.
                    this.SelectedItem = this.Items == null ? null : this.Items.FirstOrDefault();
                }

                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("CanBeUIEnabled"));
                }
            }
        }

        /// <summary>
        /// Item1 is the parent choice, and Item2 lists the parent item names under which this
        /// choice is enabled.
        /// </summary>
        Tuple<SchemaUIElementChoice, List<string>> _ParentChoice;
        public Tuple<SchemaUIElementChoice, List<string>> ParentChoice
        {
            get
            {
                return this._ParentChoice;
            }

            set
            {
                if (this._ParentChoice != null)
                {
                    _ParentChoice.Item1.PropertyChanged -= InvokeCanBeUIEnabled;
                }

                this._ParentChoice = value;

                if (this._ParentChoice != null)
                {
                    this._ParentChoice.Item1.PropertyChanged += InvokeCanBeUIEnabled;
                }

                // The new parent's current selection is checked at once, without waiting for its
                // next change.
                if(!this.ParentsAllowMeUIEnable)
                {
                    this.SelectedItem = null;
                }
            }
        }

        public IEnumerable<UIItem> Items
        {
            get
            {
                return this.items;
            }

            set
            {
                this.items = value;
                // Replacing the items always resets the selection to the first item, or to null
                // for a null or empty sequence.
                this.SelectedItem = this.items == null || !this.items.Any() ? null : this.items.FirstOrDefault();
                this.ComputaName();
            }
        }


        public bool Enabled { get; set; }

        public bool CanBeUIEnabled
        {
            get
            {
                return this.Enabled && this.ParentsAllowMeUIEnable;
            }
        }

        public bool ParentsAllowMeUIEnable
        {
            get
            {
                // Example: with Item2 ["A","B"], a parent selection named "B" allows this choice,
                // while "C" or no selection does not.
                return this.ParentChoice == null || (this.ParentChoice.Item1.SelectedItem != null && this.ParentChoice.Item2.Any(s => s == this.ParentChoice.Item1.SelectedItem.Name));
            }
        }

        private void ComputaName()
        {
            if (this.Items == null || !this.Items.Any())
            {
                return;
            }

            // Sorts the item names, takes the common prefix of each adjacent pair, and keeps the
            // shortest non-empty prefix as the group name. For "P_1", "P_2" and "Q" the pairs give
            // "P_" and "", so Group becomes "P_".
            List<string> commonsOfSubsequenceStrings = new List<string>();
            string prevItem = string.Empty;
            foreach (string currentItem in this.Items.Select(i => i.Name).OrderBy(s => s))
            {
                if (string.IsNullOrEmpty(prevItem))
                {
                    prevItem = currentItem;
                    continue;
                }

                var common = GetCommon(prevItem, currentItem);
                if (common.Length > 0)
                {
                    commonsOfSubsequenceStrings.Add(common);
                }

                prevItem = currentItem;
            }

            string shortest = commonsOfSubsequenceStrings.OrderBy(s => s.Length).FirstOrDefault();
            // With a single item or no shared prefix, Group and UIGroup keep their previous
            // values.
            if (!string.IsNullOrEmpty(shortest))
            {
                this.UIGroup = this.Group = shortest;
            }


        }

        private string GetCommon(string a, string b)
        {
            string shorter = string.Empty;
            string longer = string.Empty;
            StringBuilder tmp = new StringBuilder();
            if (!string.IsNullOrEmpty(a) && !string.IsNullOrEmpty(b))
            {
                // Compares character by character up to the shorter length and stops at the first
                // mismatch. "ABC" and "ABD" give "AB", and a null or empty input gives "".
                shorter = a.Length < b.Length ? a : b;
                longer = a.Length < b.Length ? b : a;
                for (int i = 0; i < shorter.Length; i++)
                {
                    if (shorter[i] != longer[i])
                    {
                        break;
                    }

                    tmp.Append(shorter[i]);
                }
            }

            return tmp.ToString();
        }

        public static string GetSignature(IEnumerable<string> sEnumerable)
        {
            if (sEnumerable == null)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            foreach (string item in sEnumerable)
            {
                // Each entry is wrapped in brackets, with null or empty ones as "[]", so ["a",
                // null] becomes "[a][]". A null sequence gives an empty string.
                builder.Append("[" + (string.IsNullOrEmpty(item) ? string.Empty : item) + "]");
            }

            return builder.ToString();
        }

        public string ItemsSignature
        {
            get
            {
                // Built from the item names in their current order, so choices with the same names
                // in the same order share a signature.
                return SchemaUIElementChoice.GetSignature(this.Items.Select(i => i.Name));
            }
        }
    }
}
