/*
 * A plain WinForms UserControl that acts as a nested container for components and forwards its
 * host form's closing to overridable methods. Add and Remove work on a private container, and
 * Container and Components expose that same container. After OnLoad subscribes at runtime to the
 * parent form's FormClosing and FormClosed, a derived control can veto the close by returning
 * false from OnClosing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrilaDex.Sys.Forms.UI
{
    [ToolboxBitmap(typeof(UserControl))]
    [ToolboxItem(true)]
    public class SysUserControl : UserControl, INestedContainer
    {
        /// <summary>
        /// Holds every component passed to Add. It exists from construction, so Container is never
        /// null.
        /// </summary>
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private SysUserControl m_ParentUI;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public SysUserControl ParentUI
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

        public SysUserControl()
        {
        }

        ~SysUserControl()
        {
            this.Dispose(false);
        }

        private bool closing;
        public bool Closing
        {
            get { return closing; }
            private set { closing = value; }
        }
        /// <summary>
        /// The base version marks Closing and allows the close. An override that returns false
        /// makes FormClosing set e.Cancel, so the form stays open.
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
            // Subscribes only at runtime and only when a parent form exists, so on a control with
            // no form the closing methods never fire.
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
                // The short-circuit skips OnClosing when the close is already cancelled. Any
                // exception is caught, which leaves e.Cancel unchanged.
                if (!e.Cancel && !this.OnClosing(e.CloseReason))
                {
                    e.Cancel = true;
                }
            }
            catch { }


        }
        private void ParentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This fires after the form has closed, and the bool that OnClosed returns is
            // discarded.
            this.OnClosed(e.CloseReason);
        }
    }

}
