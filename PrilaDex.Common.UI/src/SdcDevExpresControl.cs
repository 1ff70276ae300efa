/*
 * Gives a DevExpress user control a close lifecycle tied to its hosting form, and lets it hold
 * child components. When the control loads at run time inside a form, it subscribes to that form's
 * FormClosing and FormClosed events and forwards them to the virtual OnClosing and OnClosed hooks.
 * If OnClosing returns false, the form's close is cancelled. Components passed to Add are kept in
 * one private Container, which Container and Components expose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace PrilaDex.Common.UI
{
     [System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.UserControl))]
     [ToolboxItem(true)]
     public class SdcDevExpresControl : DevExpress.XtraEditors.XtraUserControl, System.ComponentModel.INestedContainer
     {
          #region Designer Generated Code

          /// <summary>
          /// Container, Components, Add and Remove all forward to this single instance.
          /// </summary>
          private System.ComponentModel.IContainer components = new System.ComponentModel.Container();

          [Browsable(false),DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
          public SdcDevExpresControl ParentUI
		{
			get { return m_ParentUI;}
			set { m_ParentUI = value;}
		}
		#endregion Designer Generated Code
		
		private SdcDevExpresControl m_ParentUI;
		private bool closing = false;
		
          public System.ComponentModel.IContainer Container
          {
               get {return components; }
          }

          public  SdcDevExpresControl() : base()
          {
          }

          ~SdcDevExpresControl() 
          {
               this.Dispose(false);
          }

          public bool Closing
          {
               get {return closing;}
               private set {closing = value;}
          }
		
          /// <summary>
          /// Overrides return false to stop the parent form from closing. The base accepts the
          /// close, so an override that skips base.OnClosing leaves Closing false.
          /// </summary>
          public virtual bool OnClosing(CloseReason closeReason)
          {
               this.Closing = true;
               return true;
          }
		
          protected virtual bool OnClosed(CloseReason closeReason)
          {
               return true;
          }
		
          public IComponent Owner
		{
			get { return this.Parent;}
          }
          
          public void Add(System.ComponentModel.IComponent component, string name)
          {
               this.components.Add(component, name);
          }
    
          public void Add(System.ComponentModel.IComponent component)
          {
               this.components.Add(component);
          }
    
          public System.ComponentModel.ComponentCollection Components
          {
               get {return this.components.Components; }
          }
          
          public void Remove(System.ComponentModel.IComponent component)
          {
               this.components.Remove(component);
          }
          
          protected override void OnLoad(System.EventArgs e)
          {
			base.OnLoad(e);
			
			// Hooks are added only when a parent form exists at load time. A control loaded in the
			// designer, or without a form, gets no close notifications.
			if (!this.DesignMode && this.ParentForm != null)
               {
				this.ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
				this.ParentForm.FormClosed += new FormClosedEventHandler(ParentForm_FormClosed);
			}
		}
  	    
		
          private void ParentForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
          {
               try
               {
                    // Skipped when an earlier handler already cancelled, so OnClosing runs only
                    // for a close that is still going ahead. For example, UserClosing with an
                    // override returning false sets Cancel and keeps the form open.
                    if (!e.Cancel && !OnClosing(e.CloseReason))
                    {
                         e.Cancel = true;
                    }
               }
               catch {}
          }
		
          private void ParentForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
          {
               this.OnClosed(e.CloseReason);
          }
     }
}
