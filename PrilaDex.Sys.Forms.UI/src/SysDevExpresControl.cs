/*
 * A WinForms UserControl built on DevExpress XtraUserControl that also serves as a nested
 * container for components, and lets derived controls take part in closing their host form.
 * Components passed to Add go into a private container that Container and Components expose. At
 * load time, outside the designer, it hooks the parent form's closing events and routes them to
 * the virtual OnClosing and OnClosed methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress;
using DevExpress.XtraEditors;

namespace PrilaDex.Sys.Forms.UI
{
    [ToolboxBitmap(typeof(UserControl))]
    [ToolboxItem(true)]
    public class SysDevExpresControl : XtraUserControl, INestedContainer
    {
        /// <summary>
        /// Created with the control, so Container and Components never return null.
        /// </summary>
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private SysDevExpresControl m_ParentUI;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public SysDevExpresControl ParentUI
        {
            get
            {
                return m_ParentUI;
            }
            set
            {
                m_ParentUI = value;
            }
        }

        #region INestedContainer Members

        public IContainer Container
        {
            get { return components; }
        }

        #endregion

        public SysDevExpresControl()
            : base()
        {
        }

        ~SysDevExpresControl()
        {
            Dispose(false);
        }

        private bool closing;
        public bool Closing
        {
            get { return closing; }
            private set { closing = value; }
        }
        /// <summary>
        /// Runs from the parent form's FormClosing, and returning false cancels the close. Closing
        /// then stays true, because nothing here sets it back.
        /// </summary>
        public virtual bool OnClosing(CloseReason closeReason)
        {
            Closing = true;
            return true;
        }

        protected virtual bool OnClosed(CloseReason closeReason)
        {
            return true;
        }

        public IComponent Owner
        {
            get
            {
                return this.Parent;
            }
        }

        public new void Add(IComponent component, String name)
        {
            components.Add(component, name);
        }
        public new void Add(IComponent component)
        {
            components.Add(component);
        }
        public new ComponentCollection Components
        {
            get { return components.Components; }
        }
        public new void Remove(IComponent component)
        {
            components.Remove(component);
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer, or when the control sits on no form, no handlers are attached, so
            // OnClosing and OnClosed never run.
            if (!(this.DesignMode) && this.ParentForm != null)
            {
                this.ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
                this.ParentForm.FormClosed += new FormClosedEventHandler(ParentForm_FormClosed);
            }
        }

        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // If an earlier handler already cancelled, OnClosing is not called and Closing
                // stays false. An exception from an override is swallowed and the close goes on.
                if (!e.Cancel && !this.OnClosing(e.CloseReason))
                {
                    e.Cancel = true;
                }
            }
            catch { }


        }
        private void ParentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The result of OnClosed is ignored, so it cannot stop a form that has already closed.
            this.OnClosed(e.CloseReason);
        }
    }

}
