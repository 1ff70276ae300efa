using System;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Drawing;
using System.Windows;

namespace PrilaDex.Sys.Forms.UI
{
	/// <summary>
	/// Control that hosts a WPF element through an ElementHost filling the whole control.
	/// </summary>
	public class WpfHostingControl : SysDevExpresControl
	{
		public ElementHost elementHost;

		public WpfHostingControl()
		{
			InitializeComponent();

			// The host must exist before the GotFocus handler is attached on the next line.
			InitializeHostElement();
			elementHost.GotFocus += new EventHandler(elementHost_GotFocus);
		}

		private void InitializeHostElement()
		{
			elementHost = new ElementHost();
			elementHost.AccessibleName = "HostElement";
			elementHost.Size = new System.Drawing.Size(400, 400);
			elementHost.Location = new System.Drawing.Point(0, 0);
			elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
			elementHost.Name = "elementHost";
			elementHost.TabIndex = 0;
			elementHost.Text = "elementHost";
			// Child is left empty until AttatchWpfControl is called, so nothing shows before then.
			elementHost.Child = null;//inicjujemy jako null, gdyż WPF wyświetla swój tekst i rozmiar (400 x 400)
			base.Controls.Add(elementHost);
		}

		/// <summary>
		/// Osadza element WPF w kontrolce
		/// </summary>
		/// <param name="uiElement"></param>
		public void AttatchWpfControl(System.Windows.UIElement uiElement)
		{
			// Replaces any previously attached element; Refresh redraws the host at once.
			elementHost.Child = uiElement;
			elementHost.Refresh();
		}

		/// <summary>
		/// Focus is passed on to the WPF child only when it has a public SetFocus method. The
		/// method is called through dynamic, so it must take no arguments.
		/// </summary>
		private void elementHost_GotFocus(object sender, EventArgs e)
		{
			if (elementHost.Child != null)
			{
				//sprawdzamy czy control wpf ma metodę SetFocus, jeżeli ma to będziemy wywoływać :)
				if (HasMethod(elementHost.Child, "SetFocus"))
					((dynamic)elementHost.Child).SetFocus();
			}
		}

		private bool HasMethod(object objectToCheck, string methodName)
		{
			// GetMethod with only a name throws AmbiguousMatchException when the type has more
			// than one public overload with that name.
			return objectToCheck.GetType().GetMethod(methodName) != null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
