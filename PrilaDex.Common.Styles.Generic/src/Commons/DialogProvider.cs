/*
 * Shows UserControls inside SageDialog windows, either modeless (Show) or modal (ShowDialog), with
 * an owner given as a WPF Window, as a native handle, or chosen by default. For the default case,
 * SetDefaultOwner reads the host main-window handles that WpfInterop has registered, and
 * IsWpfDefaultOwner reports whether any such handle exists. Modeless Show can also reuse a dialog
 * that is already open: ActivateIfExists finds a loaded SageDialog whose content has the same
 * type, brings it forward, and the newly built dialog is closed instead of shown.
 */
using PrilaDex.Common.Styles.Generic.Controls;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace PrilaDex.Common.Styles.Generic.Commons {
    public static class DialogProvider {
		#region Methods

		/// <summary>
		/// An owner that is already set, whether as a WPF Owner or as a native handle, is left
		/// alone. Otherwise the registered WinForms main form handle is used, and after it the MFC
		/// one. WpfInterop never has both modes active at once, so at most one of the two applies.
		/// </summary>
		static void SetDefaultOwner(SageDialog sageDialog)
		{
			if (sageDialog.Owner != null)
			{
				//assigned from app
				return;
			}

			// An owner set through WindowInteropHelper is not visible in Window.Owner, so the
			// native owner handle is checked as well.
			if (new WindowInteropHelper(sageDialog).Owner != IntPtr.Zero)
			{
				//assigned from app
				return;
			}

			if (WpfInterop.WinForms && WpfInterop.WinFormsMainFormHandle != IntPtr.Zero)
			{
				new WindowInteropHelper(sageDialog).Owner = WpfInterop.WinFormsMainFormHandle;
			}

			if (WpfInterop.Mfc && WpfInterop.MfcMainForm != IntPtr.Zero)
			{
				new WindowInteropHelper(sageDialog).Owner = WpfInterop.MfcMainForm;
			}
		}

		/// <summary>
		/// Scans Application.Current.Windows for the first loaded SageDialog that passes the
		/// condition, activates it and returns it. Returns null if none matches. Requires a running
		/// Application.
		/// </summary>
		static SageDialog ActivateIfExists(Func<Window, bool> condition)
		{
			var app = Application.Current.Windows.OfType<SageDialog>().FirstOrDefault(w => w.IsLoaded && condition(w));
			if (app is null)
			{
				return null;
			}

			app.Activate();
			return app;
		}

		/// <summary>
		/// Matching uses the exact runtime type of Content. Two different instances of the same
		/// control class therefore count as the same dialog.
		/// </summary>
		static SageDialog ActivateIfExists(UserControl content)
			=> ActivateIfExists(w => w.Content.GetType() == content.GetType());

		/// <summary>
		/// True only when no WinForms or MFC main form handle is registered. The result becomes the
		/// second SageDialog constructor argument in the overloads that take no owner.
		/// </summary>
		static bool IsWpfDefaultOwner()
		{
			if (WpfInterop.WinForms && WpfInterop.WinFormsMainFormHandle != IntPtr.Zero)
			{
				return false;
			}

			if (WpfInterop.Mfc && WpfInterop.MfcMainForm != IntPtr.Zero)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// The owner is resolved before the reuse check, even if the new dialog is then discarded.
		/// When an existing dialog is found, the new one is closed without ever being shown and the
		/// existing one is returned, so callers must use the returned instance.
		/// </summary>
		static SageDialog Show(SageDialog sageDialog, Func<SageDialog> activateIfExistsFunc, bool activateIfExists)
		{
			SetDefaultOwner(sageDialog);

			if (activateIfExists)
			{
				var app = activateIfExistsFunc();
				if (app is not null)
				{
					sageDialog.Close();
					return app;
				}
			}

			sageDialog.Show();
			return sageDialog;
		}

		public static SageDialog Show(UserControl userControl, bool activateIfExists = false)
		{
			if (userControl is null)
			{
				throw new ArgumentNullException(nameof(userControl));
			}
			// Example: calling Show(new SettingsView(), true) twice while the first dialog is
			// still loaded gives back the first dialog, activated, on the second call.
			return Show(new SageDialog(userControl, IsWpfDefaultOwner()), () => ActivateIfExists(userControl), activateIfExists);
		}

		public static SageDialog Show(UserControl userControl, nint ownerHandle, bool activateIfExists = false)
		{
			if (userControl is null)
			{
				throw new ArgumentNullException(nameof(userControl));
			}
			if (ownerHandle == IntPtr.Zero)
			{
				throw new ArgumentException(nameof(ownerHandle));
			}
			var sageDialog = new SageDialog(userControl, false);
			// The native owner is set before Show, so SetDefaultOwner sees it and leaves it in
			// place.
			new WindowInteropHelper(sageDialog).Owner = ownerHandle;
			return Show(sageDialog, () => ActivateIfExists(userControl), activateIfExists);
		}

		public static SageDialog Show(UserControl userControl, Window owner, bool activateIfExists = false)
		{
			if (userControl is null)
			{
				throw new ArgumentNullException(nameof(userControl));
			}
			if (owner is null)
			{
				throw new ArgumentNullException(nameof(owner));
			}
			// Owner is set in the initializer, before Show runs, so SetDefaultOwner returns early
			// and keeps this owner.
			var sageDialog = new SageDialog(userControl, true)
			{
				Owner = owner
			};
			return Show(sageDialog, () => ActivateIfExists(userControl), activateIfExists);
		}

		/// <summary>
		/// Blocks until the dialog closes and returns its DialogResult. None of the ShowDialog
		/// overloads checks for an existing dialog to reuse.
		/// </summary>
		public static bool? ShowDialog(UserControl userControl)
		{
			if (userControl is null)
			{
				throw new ArgumentNullException(nameof(userControl));
			}

			var sageDialog = new SageDialog(userControl, IsWpfDefaultOwner());
			SetDefaultOwner(sageDialog);

			return sageDialog.ShowDialog();
		}

		public static bool? ShowDialog(UserControl userControl, nint ownerHandle)
		{
			if (userControl is null)
			{
				throw new ArgumentNullException(nameof(userControl));
			}
			if (ownerHandle == IntPtr.Zero)
			{
				throw new ArgumentException(nameof(ownerHandle));
			}
			// The native owner is set before ShowDialog, so the modal dialog is owned by the host
			// window behind ownerHandle.
			var sageDialog = new SageDialog(userControl, true);
			new WindowInteropHelper(sageDialog).Owner = ownerHandle;

			return sageDialog.ShowDialog();
		}

		public static bool? ShowDialog(UserControl userControl, Window owner)
		{
			if (userControl is null)
			{
				throw new ArgumentNullException(nameof(userControl));
			}
			if (owner is null)
			{
				throw new ArgumentNullException(nameof(owner));
			}
			var sageDialog = new SageDialog(userControl, true)
			{
				Owner = owner
			};

			return sageDialog.ShowDialog();
		}
		#endregion Methods
	}
}
