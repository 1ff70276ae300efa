/*
 * Gives a standard WinForms user control a close lifecycle tied to its hosting form, and lets it
 * hold child components in a private Container. After loading at run time inside a form, it
 * listens for the form's closing and closed events. It calls the virtual OnClosing, which may
 * cancel the close by returning false, and later OnClosed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace PrilaDex.Common.UI
{
     [System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.UserControl))]
     [ToolboxItem(true)]
     public class SdcUserControl : System.Windows.Forms.UserControl, System.ComponentModel.INestedContainer
     {
          #region Designer Generated Code

          private System.ComponentModel.IContainer components = new System.ComponentModel.Container();

          /// <summary>
          /// Hidden from the property grid and from designer-serialized code. This class only
          /// stores the reference and never assigns it itself.
          /// </summary>
          [Browsable(false),DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
          public SdcUserControl ParentUI
		{
			get { return m_ParentUI;}
			set { m_ParentUI = value;}
		}
		#endregion Designer Generated Code
		
		private SdcUserControl m_ParentUI;
		/// <summary>
		/// Set to true by the base OnClosing. Nothing in this class resets it.
		/// </summary>
		private bool closing = false;
		
          public System.ComponentModel.IContainer Container
          {
               get {return components; }
          }

          public  SdcUserControl() : base()
          {
          }

          ~SdcUserControl() 
          {
               this.Dispose(false);
          }

          public bool Closing
          {
               get {return closing;}
               private set {closing = value;}
          }
		
          public virtual bool OnClosing(CloseReason closeReason)
          {
               this.Closing = true;
               return true;
          }
		
          protected virtual bool OnClosed(CloseReason closeReason)
          {
               return true;
          }
		
          /// <summary>
          /// Returns the parent control, which every Control already is as an IComponent, or null
          /// while the control has no parent.
          /// </summary>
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
                    if (!e.Cancel && !OnClosing(e.CloseReason))
                    {
                         e.Cancel = true;
                    }
               }
               catch {}
          }
		
          private void ParentForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
          {
               // OnClosed's return value is not used here. The hook is only told that the form has
               // closed and why.
               this.OnClosed(e.CloseReason);
          }
     }
}
