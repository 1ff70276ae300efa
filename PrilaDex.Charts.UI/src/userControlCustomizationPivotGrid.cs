/*
 * Builds an editor for pivot grid print options. A sample grid is filled from embedded XML and
 * given a copy of the caller's options, and each combo box or check box writes one setting back
 * into that grid's OptionsPrint. After every change the grid is exported to an image and shown in
 * the preview picture, so the user sees the effect at once. The edited options are read back
 * through PrintOptions. Combo captions become DefaultBoolean values through
 * getValueAsDefaultBoolean, while the reverse direction uses the enum's numeric value as the item
 * index.
 */
#region Using

using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraPivotGrid;

using PrilaDex.Charts.UI.PrintPreviewCustomization;
using PrilaDex.Charts.UI.Properties;

#endregion

namespace PrilaDex.Charts.UI
{
    public partial class userControlCustomizationPivotGrid : UserControl
    {
        #region Construction & destruction

        /// <summary>
        /// The caller's optionsPrint is only read: its values are copied into the preview grid, and
        /// later edits change only the grid's own options.
        /// </summary>
        public userControlCustomizationPivotGrid(PivotGridOptionsPrint optionsPrint)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it replaces the image collection field and
            // sets images on picture edits that InitializeComponent creates.
            initializeOptionsPrintIcons();

            // The sample rows are loaded before initializeOptionsPrint, because that method ends
            // with refreshPreview, which exports the grid to an image.
            DataSet sampleDataSet = new DataSet();
            StringReader stringReader = new StringReader(CustomizationData.CustomizationDataPivotGrid);

            sampleDataSet.ReadXml(stringReader);
            eldelorPreviewPivotGridControl.DataSource = sampleDataSet;
            // Binds to the first table read from the XML, whatever its name.
            eldelorPreviewPivotGridControl.DataMember = sampleDataSet.Tables[0].TableName;
            eldelorPreviewPivotGridControl.BestFit();

            initializeOptionsPrint(optionsPrint);
        }

        #endregion

        #region Page name for localized GUI.

        /// <summary>
        /// Returns a localized resource string, not a fixed caption.
        /// </summary>
        public string PageName
        {
            get { return Resources.TableString; }
        }

        #endregion
        #region Print options

        /// <summary>
        /// Returns the preview grid's OptionsPrint, which every handler below edits, so it reflects
        /// the user's current choices.
        /// </summary>
        public PivotGridOptionsPrint PrintOptions
        {
            get { return eldelorPreviewPivotGridControl.OptionsPrint; }
        }
        #endregion


        #region Actions

        private void initializeOptionsPrint(PivotGridOptionsPrint optionsPrint)
        {
            // Wrapping Assign in BeginUpdate/EndUpdate applies the copied values as one update
            // instead of one per property.
            eldelorPreviewPivotGridControl.OptionsPrint.BeginUpdate();
            eldelorPreviewPivotGridControl.OptionsPrint.Assign(optionsPrint);
            eldelorPreviewPivotGridControl.OptionsPrint.EndUpdate();

            // The item index comes from the option's numeric enum value, so the enum's underlying
            // values must match the item order Prawda, Fałsz, Domyślny. If either order changes,
            // the combos will show the wrong choice.
            comboBoxHorizontalLines.SelectedIndex = (int)Convert.ToByte(optionsPrint.PrintHorzLines);
            comboBoxVerticalLine.SelectedIndex = (int)Convert.ToByte(optionsPrint.PrintVertLines);
            comboBoxFiltersHeaders.SelectedIndex = (int)Convert.ToByte(optionsPrint.PrintFilterHeaders);
            comboBoxDataHeaders.SelectedIndex = (int)Convert.ToByte(optionsPrint.PrintDataHeaders);
            comboBoxColumnsHeaders.SelectedIndex = (int)Convert.ToByte(optionsPrint.PrintColumnHeaders);
            comboBoxRowsHeaders.SelectedIndex = (int)Convert.ToByte(optionsPrint.PrintRowHeaders);
            // The check boxes take the boolean options directly, with no conversion.
            checkEditEveryPageHeaders.Checked = optionsPrint.PrintHeadersOnEveryPage;
            checkEditUnusedFilterFields.Checked = optionsPrint.PrintUnusedFilterFields;
            checkEditUsePrintAppearance.Checked = optionsPrint.UsePrintAppearance;
            checkEditMergeColumnFieldValues.Checked = optionsPrint.MergeColumnFieldValues;
            checkEditMergeRowFieldValues.Checked = optionsPrint.MergeRowFieldValues;
            // Produces the first preview once all controls show the starting options.
            refreshPreview();
        }

        private void initializeOptionsPrintIcons()
        {
            // Loads the 16×16 icon strip from the DevExpress pivot grid assembly, replacing the
            // collection built in InitializeComponent.
            imageCollectionPGCustomization = ImageHelper.CreateImageCollectionFromResources(
                "DevExpress.XtraPivotGrid.Images.PivotGridPrintOptions.png",
                typeof(DevExpress.XtraPivotGrid.Frames.PivotGridPrinting).Assembly,
                new Size(16, 16));

            // Icons are assigned by position, from 0 to 10, one per option row. The strip must
            // hold at least eleven images, in this order.
            pictureEditHorizontalLines.Image = this.imageCollectionPGCustomization.Images[0];
            pictureEditVerticalLines.Image = this.imageCollectionPGCustomization.Images[1];
            pictureEditFiltersHeaders.Image = this.imageCollectionPGCustomization.Images[2];
            pictureEditDataHeaders.Image = this.imageCollectionPGCustomization.Images[3];
            pictureEditColumnsHeaders.Image = this.imageCollectionPGCustomization.Images[4];
            pictureEditRowsHeaders.Image = this.imageCollectionPGCustomization.Images[5];
            pictureEditEveryPageHeaders.Image = this.imageCollectionPGCustomization.Images[6];
            pictureEditUnusedFilterFields.Image = this.imageCollectionPGCustomization.Images[7];
            pictureEditUsePrintAppearance.Image = this.imageCollectionPGCustomization.Images[8];
            pictureEditMergeColumnFieldValues.Image = this.imageCollectionPGCustomization.Images[9];
            pictureEditMergeRowFieldValues.Image = this.imageCollectionPGCustomization.Images[10];
        }

        #endregion

        #region Settings - Event handlers

        private void comboBoxHorizontalLines_SelectedValueChanged(object sender, EventArgs e)
        {
            // The selected item's caption is converted back to a DefaultBoolean. Every combo
            // handler in this region follows this pattern: set one option, then refresh the
            // preview.
            eldelorPreviewPivotGridControl.OptionsPrint.PrintHorzLines = getValueAsDefaultBoolean((((ComboBoxEdit)sender).SelectedItem).ToString());
            refreshPreview();
        }

        private void comboBoxVerticalLine_SelectedValueChanged(object sender, EventArgs e)
        {
            eldelorPreviewPivotGridControl.OptionsPrint.PrintVertLines = getValueAsDefaultBoolean((((ComboBoxEdit)sender).SelectedItem).ToString());
            refreshPreview();
        }

        private void comboBoxFiltersHeaders_SelectedValueChanged(object sender, EventArgs e)
        {
            eldelorPreviewPivotGridControl.OptionsPrint.PrintFilterHeaders = getValueAsDefaultBoolean((((ComboBoxEdit)sender).SelectedItem).ToString());
            refreshPreview();
        }

        private void comboBoxDataHeaders_SelectedValueChanged(object sender, EventArgs e)
        {
            eldelorPreviewPivotGridControl.OptionsPrint.PrintDataHeaders = getValueAsDefaultBoolean((((ComboBoxEdit)sender).SelectedItem).ToString());
            refreshPreview();
        }

        private void comboBoxColumnsHeaders_SelectedValueChanged(object sender, EventArgs e)
        {
            eldelorPreviewPivotGridControl.OptionsPrint.PrintColumnHeaders = getValueAsDefaultBoolean((((ComboBoxEdit)sender).SelectedItem).ToString());
            refreshPreview();
        }

        private void comboBoxRowsHeaders_SelectedValueChanged(object sender, EventArgs e)
        {
            eldelorPreviewPivotGridControl.OptionsPrint.PrintRowHeaders = getValueAsDefaultBoolean((((ComboBoxEdit)sender).SelectedItem).ToString());
            refreshPreview();
        }

        /// <summary>
        /// Every check box handler copies Checked straight into the matching boolean option, then
        /// refreshes the preview.
        /// </summary>
        private void checkEditEveryPageHeaders_CheckedChanged(object sender, EventArgs e)
        {
            eldelorPreviewPivotGridControl.OptionsPrint.PrintHeadersOnEveryPage = ((CheckEdit)sender).Checked;
            refreshPreview();
        }

        private void checkEditUnusedFilterFields_CheckedChanged(object sender, EventArgs e)
        {
            eldelorPreviewPivotGridControl.OptionsPrint.PrintUnusedFilterFields = ((CheckEdit)sender).Checked;
            refreshPreview();
        }
        #endregion

        #region Behaviour - Event handlers

        private void checkEditUsePrintAppearance_CheckedChanged(object sender, EventArgs e)
        {
            eldelorPreviewPivotGridControl.OptionsPrint.UsePrintAppearance = ((CheckEdit)sender).Checked;
            refreshPreview();
        }

        private void checkEditMergeColumnFieldValues_CheckedChanged(object sender, EventArgs e)
        {
            eldelorPreviewPivotGridControl.OptionsPrint.MergeColumnFieldValues = ((CheckEdit)sender).Checked;
            refreshPreview();
        }

        private void checkEditMergeRowFieldValues_CheckedChanged(object sender, EventArgs e)
        {
            eldelorPreviewPivotGridControl.OptionsPrint.MergeRowFieldValues = ((CheckEdit)sender).Checked;
            refreshPreview();
        }

        #endregion

        #region Base

        private void refreshPreview()
        {
            // The stream is not closed, because an Image created with Image.FromStream needs its
            // stream to stay open for the image's lifetime.
            MemoryStream image = new MemoryStream();
            eldelorPreviewPivotGridControl.ExportToImage(image);
            // ExportToImage leaves the position at the end of the written data. Rewinding to 0
            // lets FromStream read the image from its start.
            image.Position = 0;
            pictureEditPrintPreview.Image = Image.FromStream(image);
        }

        /// <summary>
        /// Maps the Polish combo captions to DefaultBoolean: "Prawda" gives True and "Fałsz" gives
        /// False.
        /// </summary>
        private DefaultBoolean getValueAsDefaultBoolean(string value)
        {
            switch (value)
            {
                case "Prawda": return DefaultBoolean.True;
                case "Fałsz": return DefaultBoolean.False;
                // Any other text, including "Domyślny", gives Default.
                default: return DefaultBoolean.Default;
            }
        }
        #endregion
    }
}
