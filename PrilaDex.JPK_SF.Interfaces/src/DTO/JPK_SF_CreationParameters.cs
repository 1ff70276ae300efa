/*
 * Serializable creation settings, stored under the CreationParameters XML root and layered on the
 * loading file paths. The Inject methods read user interface schema elements and either append
 * element choices and thresholds or replace the skip list. ClearChoices starts a new, empty choice
 * list. CopyFrom and Clone duplicate the settings with fresh lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    [Serializable]
    [XmlRoot("CreationParameters")]
    public class JPK_SF_CreationParameters : JPK_SF_LoadingParameters
    {
        public string CompanyKind { get; set; }
        public AccountingPeriod AccountingPeriod { get; set; }
        public bool UseCompanyData { get; set; }
        public string BilansSchema { get; set; }
        public string RZiSSchema { get; set; }
        public bool WithBuffer { get; set; }
        public AmountPresentationStatus AmountStatus { get; set; }
        public bool OptionalKwotaB1Remove { get; set; }
        public List<ElementChoice> Choices { get; set; }
        public List<MultipleElement> ElementsThresholds { get; set; }
        public List<string> DoNotProcessElements { get; set; }
        public bool Signed { get; set; }
        public bool UseStandardFormulas { get; set; }

        /// <summary>
        /// Runtime-only flag, left out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public bool Restored { get; set; }

        /// <summary>
        /// Lists start empty rather than null, and CopyFrom relies on this because it copies them
        /// with list constructors; standard formulas default to on.
        /// </summary>
        public JPK_SF_CreationParameters()
        {
            this.Choices = new List<ElementChoice>();
            this.ElementsThresholds = new List<MultipleElement>();
            this.DoNotProcessElements = new List<string>();

            this.UseStandardFormulas = true;
        }

        public JPK_SF_CreationParameters Clone()
        {
            JPK_SF_CreationParameters cp = new JPK_SF_CreationParameters();
            cp.CopyFrom(this);
            return cp;
        }

        /// <summary>
        /// Calls the loading-parameters CopyFrom for the two file paths first; src and its three
        /// lists must not be null. AccountingPeriod is shared by reference, but the lists are
        /// rebuilt, so adding to or removing from a copy's list leaves the source untouched.
        /// Restored is copied even though XML does not store it.
        /// </summary>
        public virtual void CopyFrom(JPK_SF_CreationParameters src)
        {
            base.CopyFrom(src);

            this.CompanyKind = src.CompanyKind;
            this.AccountingPeriod = src.AccountingPeriod;
            this.UseCompanyData = src.UseCompanyData;
            this.BilansSchema = src.BilansSchema;
            this.RZiSSchema = src.RZiSSchema;
            this.WithBuffer = src.WithBuffer;
            this.AmountStatus = src.AmountStatus;
            this.OptionalKwotaB1Remove = src.OptionalKwotaB1Remove;
            this.Choices = new List<ElementChoice>(src.Choices);
            this.DoNotProcessElements = new List<string>(src.DoNotProcessElements);
            this.ElementsThresholds = new List<MultipleElement>(src.ElementsThresholds);
            this.UseStandardFormulas = src.UseStandardFormulas;
            this.Signed = src.Signed;

            this.Restored = src.Restored;

        }

        /// <summary>
        /// Works in two passes. First, required non-repeating elements append their selected
        /// choices to Choices. Then DoNotProcessElements is replaced outright with the original
        /// parents of elements that are neither required nor checked. A null argument changes
        /// nothing.
        /// </summary>
        public void InjectChoices(IEnumerable<SchemaUIElement> suElements)
        {
            if (suElements == null)
                return;

            foreach (SchemaUIElement re in
                // wybory w obrębie pojedynczego elementu w schemacie
                   from re in suElements
                   where re.Required && !re.IsUnbounded
                   select re)
            {
                // tylko wystąpienia na interfejsie, z dokonanym wyborem,
                // zgrupowane w grupy wyborów i wybrane pozycje
                var choices =
                    (from c in re.Choices
                     where c.SelectedItem != null
                     select new { c.Group, c.SelectedItem.Name }).ToArray();

                // With a single selected choice, the element's own original parent is recorded as
                // the parent.
                if (choices.Length == 1)
                {
                    this.Choices.AddRange(from r in choices
                                          select new ElementChoice(re.Name, r.Group, r.Name, re.OriginalParentElement));
                }

                // gdy występuje kilka grup wyborów
                if (choices.Length > 1)
                {
                    // With several groups, a choice that has a ParentChoice records the selected
                    // item name of ParentChoice.Item1 as its parent, while top-level choices fall
                    // back to the element's original parent.
                    foreach (SchemaUIElementChoice choice in re.Choices.Where(c => c.SelectedItem != null))
                    {
                        if (choice.ParentChoice != null)
                            this.Choices.Add(new ElementChoice(
                                                re.Name,
                                                choice.Group,
                                                choice.SelectedItem.Name,
                                                choice.ParentChoice.Item1.SelectedItem.Name));
                        else
                            this.Choices.Add(new ElementChoice(
                                                re.Name,
                                                choice.Group,
                                                choice.SelectedItem.Name,
                                                re.OriginalParentElement));
                    }
                }
            }

            this.DoNotProcessElements = (from re in suElements
                                         where !re.Required && !re.Checked
                                         select re.OriginalParentElement).ToList();
        }

        public void ClearChoices()
        {
            // Assigns a new list rather than clearing, so a list already handed out keeps its
            // items.
            this.Choices = new List<ElementChoice>();
        }

        /// <summary>
        /// For each element in Item2 with at least one selection, adds one choice per selected
        /// group, named by Item1, with the fixed value KRS instead of the selected item's name and
        /// the element's original parent; elements with no selection are skipped.
        /// </summary>
        public void InjectChoiceByType(Tuple<string, IEnumerable<SchemaUIElement>> elements)
        {
            if (elements == null)
                return;

            foreach (SchemaUIElement ch in elements.Item2)
            {
                var cho = from c in ch.Choices
                          where c.SelectedItem != null
                          select new { c.Group, c.SelectedItem.Name };

                var arrayOfChoices = cho.ToArray();
                if (arrayOfChoices.Length == 0)
                    continue;
                this.Choices.AddRange(from r in arrayOfChoices
                                      select new ElementChoice(
                                                                  elements.Item1,
                                                                  r.Group,
                                                                  "KRS",
                                                                  ch.OriginalParentElement));
            }
        }

        /// <summary>
        /// Appends without clearing a name and occurrence count for each repeating element that is
        /// mandatory or, if optional, checked; an optional unchecked repeating element is left out.
        /// </summary>
        public void InjectElementThresholds(IEnumerable<SchemaUIElement> suElements)
        {
            if (suElements == null)
                return;

            this.ElementsThresholds.AddRange(
                            from su in suElements
                            where su.IsUnbounded && (!su.Optional || su.Checked)
                            select new MultipleElement(
                                                        su.Name,
                                                        su.UnboundedOccurence));
        }
    }
}
