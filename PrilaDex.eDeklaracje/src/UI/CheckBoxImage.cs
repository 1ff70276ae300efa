/*
 * A flat, borderless button that shows a checked state as an image from its embedded image list,
 * and toggles that state on click when it is not read-only.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrilaDex.eDeklaracje.UI
{
	public class CheckBoxImage : Button
	{
        private bool isChecked = false;
        private bool noneUncheckedImage = false;
        private ImageList imageList;
        private System.ComponentModel.IContainer components;
        private bool readOnly = true;
        public virtual bool Checked
        {
            get
            {
                return isChecked;
            }
            set
            {
                isChecked = value;
                this._SetImage();
            }
        }

        public virtual bool NoneUncheckedImage
        {
            get
            {
                return noneUncheckedImage;
            }
            set
            {
                noneUncheckedImage = value;
                this._SetImage();
            }
        }

        public virtual bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                readOnly = value;
            }
        }

        /// <summary>
        /// Picks index 4 (Validate.png) when checked. When unchecked it picks index 3
        /// (ERROR_16.png), unless NoneUncheckedImage is set, in which case the reset to 0
        /// (NONE_16.png) stands. Without an image list nothing changes.
        /// </summary>
        private void _SetImage()
        {
            if (this.ImageList == null)
            {
                return;
            }
            this.ImageIndex = 0;

            if (isChecked)
            {
                this.ImageIndex = 4;
            }
            else if (!noneUncheckedImage)
            {
                this.ImageIndex = 3;
            }
            this.Refresh();
        }

        public CheckBoxImage()
        {
            // This must run first because it creates imageList, which is assigned to ImageList
            // below.
            this.InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.ImageList = imageList;
            this.ImageIndex = 0;
            // The fields are set directly, so _SetImage is not called. The defaults (unchecked,
            // NoneUncheckedImage true, read-only) match the index 0 set above.
            isChecked = false;
            noneUncheckedImage = true;
            readOnly = true;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckBoxImage));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "NONE_16.png");
            this.imageList.Images.SetKeyName(1, "OK_16.png");
            this.imageList.Images.SetKeyName(2, "OK1.png");
            this.imageList.Images.SetKeyName(3, "ERROR_16.png");
            this.imageList.Images.SetKeyName(4, "Validate.png");
            this.ResumeLayout(false);

        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Click handlers raised by the base call see the old Checked value; the toggle then
            // goes through the setter so the image updates.
            if (!readOnly)
            {
                this.Checked = !this.Checked;
            }
        }
    }
}
