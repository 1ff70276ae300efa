/*
 * Hosts a WPF Application inside a WinForms or MFC process, in one mode at a time, with every
 * change serialized by a single lock. A Start method creates or adopts the Application with
 * explicit shutdown, merges a resource dictionary and applies the theme. The host then registers
 * its main window handle, which DialogProvider uses as the default dialog owner. The matching Stop
 * method shuts the Application down and clears the mode flag and handle. Register and Stop throw
 * unless their mode was started first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Markup;

namespace PrilaDex.Common.Styles.Generic.Commons {
    public static class WpfInterop {
        /// <summary>
        /// Zero until RegisterWinFormsMainForm runs, and reset to zero by StopWinFormsInterop.
        /// </summary>
        public static nint WinFormsMainFormHandle { get; private set; }
        public static nint MfcMainForm { get; private set; }
        /// <summary>
        /// WinForms and Mfc are never true together, because each Start method throws when the
        /// other flag is set.
        /// </summary>
        public static bool WinForms { get; private set; }
        public static bool Mfc { get; private set; }

		static readonly TraceSource TraceSource = new(typeof(WpfInterop).FullName);

		static readonly object _lock = new();

		/// <summary>
		/// True only when neither mode is active and no Application exists. StartMfcInterop would
		/// accept an existing Application, but this still returns false in that case.
		/// </summary>
		public static bool CanStart()
			=> WinForms is false && Mfc is false && Application.Current is null;

        public static void StartWinFormsInterop()
            => StartWinFormsInterop("pack://application:,,,/All.xaml");

        public static void StartWinFormsInterop(string resourceUri)
        {
            lock (_lock)
            {
                if (WinForms)
                {
                    throw new Exception("WinForms already initialized.");
                }
                if (Mfc)
                {
                    throw new Exception("Mfc already initialized.");
                }
                // Unlike the MFC path, WinForms startup refuses to run alongside an Application
                // that already exists.
                if (Application.Current is not null)
                {
                    throw new Exception("Application already created.");
                }

				TraceSource.TraceInformation("Starting Wpf WinForms Interop");
				WinForms = true;
                _ = new Application();
                // OnExplicitShutdown keeps the Application alive when its last WPF window closes,
                // so only StopWinFormsInterop ends it.
                Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

                // The dictionary loads as soon as Source is set, and it is merged before the theme
                // is applied.
                var allResourceDictionary = new ResourceDictionary()
                {
                    Source = new Uri(resourceUri)
                };
                Application.Current.Resources.MergedDictionaries.Add(allResourceDictionary);

                Behaviors.Styles.SetApplicationSageTheme();

                TraceSource.TraceInformation("Started Wpf WinForms Interop");
            }
        }

        #region Native
        /// <summary>
        /// kernel32 imports used to read a resource embedded in the host executable.
        /// </summary>
        static class Native {
            [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
            public static extern nint GetModuleHandle(string lpModuleName);

            [DllImport("kernel32.dll")]
            public static extern nint FindResource(nint hModule, int lpName, string lpType);

            [DllImport("kernel32.dll", SetLastError = true)]
            public static extern int SizeofResource(nint hModule, nint hResInfo);

            [DllImport("kernel32.dll", SetLastError = true)]
            public static extern nint LoadResource(nint hModule, nint hResInfo);

            [DllImport("kernel32.dll")]
            public static extern nint LockResource(nint hResData);
        }
        #endregion

        /// <summary>
        /// Finds the resource of type "XAML" with this id in the process's main module, copies its
        /// bytes, decodes them as UTF-8 and parses them with XamlReader. The nested StartMfcInterop
        /// call takes the same lock again, which works because C# lock is reentrant on one thread.
        /// </summary>
        public static void StartMfcInterop(int resourceId)
        {
            lock (_lock)
            {
                var hInstance = Native.GetModuleHandle(null);
                var resinfo = Native.FindResource(hInstance, resourceId, "XAML");

                var nSize = Native.SizeofResource(hInstance, resinfo);
                var hResource = Native.LoadResource(hInstance, resinfo);
                var pData = Native.LockResource(hResource);

                var ResourceDictionaryBuffer = new byte[nSize];
                Marshal.Copy(pData, ResourceDictionaryBuffer, 0, nSize);
                var ResourceDictionaryString = Encoding.UTF8.GetString(ResourceDictionaryBuffer);

                using MemoryStream stream = new(Encoding.UTF8.GetBytes(ResourceDictionaryString));
                // Throws InvalidCastException if the XAML root is not a ResourceDictionary.
                ResourceDictionary allResourceDictionary = (ResourceDictionary)XamlReader.Load(stream);

                StartMfcInterop(allResourceDictionary);
            }
        }

        public static void StartMfcInterop(ResourceDictionary allResourceDictionary)
        {
            // Startup runs first so that Application.Current exists before resources are merged
            // into it.
            StartMfcInterop();
            InitialGUIResources(allResourceDictionary, true);
			TraceSource.TraceInformation("Started Mfc WinForms Interop");
		}

		public static void StartMfcInterop()
        {
            lock (_lock)
            {
                if (Mfc)
                {
                    throw new Exception("Mfc already initialized.");
                }
                if (WinForms)
                {
                    throw new Exception("WinForms already initialized.");
                }
                // An existing Application is only traced here, then reused with its ShutdownMode
                // switched to explicit.
                if (Application.Current is not null)
                {
					TraceSource.TraceInformation("Application already created.");
				}

				TraceSource.TraceInformation("Starting Wpf Mfc Interop");

				Mfc = true;
                if (Application.Current is null)
                {
                    _ = new Application();
                }
                Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            }
        }

        /// <summary>
        /// Merges the dictionary only when the Application has no merged dictionaries yet, so a
        /// second call, or an app that already has dictionaries, leaves resources unchanged. The
        /// theme is still applied when requested. Requires Application.Current to be non-null.
        /// </summary>
        public static void InitialGUIResources(ResourceDictionary allResourceDictionary, bool setApplicationSageTheme)
        {
            lock (_lock)
            {
                if (Application.Current.Resources.MergedDictionaries.Count == 0)
                {
                    Application.Current.Resources.MergedDictionaries.Add(allResourceDictionary);
                }
                if (setApplicationSageTheme)
                {
                    Behaviors.Styles.SetApplicationSageTheme();
                }
            }
        }

        /// <summary>
        /// Requires WinForms mode and a non-zero handle, and accepts the handle only once per
        /// start. StopWinFormsInterop clears it.
        /// </summary>
        public static void RegisterWinFormsMainForm(nint mainFormHandle)
        {
            lock (_lock)
            {
                if (WinForms is false)
                {
                    throw new Exception("WinForms not initialized.");
                }

                if (mainFormHandle == IntPtr.Zero)
                {
                    throw new ArgumentException("mainFormHandle not set");
                }
                if (WinFormsMainFormHandle != IntPtr.Zero)
                {
                    throw new Exception("WinFormsMainForm already set.");
                }

                WinFormsMainFormHandle = mainFormHandle;

				TraceSource.TraceInformation("Registered WinForms MainForm");
			}
		}

        /// <summary>
        /// Same rules as RegisterWinFormsMainForm, for MFC mode.
        /// </summary>
        public static void RegisterMfcMainForm(nint mainFormHandle)
        {
            lock (_lock)
            {
                if (Mfc is false)
                {
                    throw new Exception("Mfc not initialized.");
                }

                if (mainFormHandle == IntPtr.Zero)
                {
                    throw new ArgumentException("mainFormHandle is null");
                }
                if (MfcMainForm != IntPtr.Zero)
                {
                    throw new Exception("MfcMainForm already set.");
                }

                MfcMainForm = mainFormHandle;

				TraceSource.TraceInformation("Registered Mfc MainForm");
			}
		}

        /// <summary>
        /// Requires WinForms mode and a live Application. It shuts the Application down, then
        /// clears the flag and the registered handle.
        /// </summary>
        public static void StopWinFormsInterop()
        {
            lock (_lock)
            {
                if (WinForms is false)
                {
                    throw new Exception("WinForms not initialized.");
                }

                if (Application.Current is null)
                {
                    throw new Exception("Application already shutdown.");
                }
                TraceSource.TraceInformation("Stopping Wpf WinForms Interop");
                Application.Current.Shutdown();
                WinForms = false;
                WinFormsMainFormHandle = IntPtr.Zero;

				TraceSource.TraceInformation("Stopped Wpf WinForms Interop");
			}
		}

        /// <summary>
        /// The MFC counterpart of StopWinFormsInterop. It clears the MFC handle and flag after
        /// shutdown.
        /// </summary>
        public static void StopMfcInterop()
        {
            lock (_lock)
            {
                if (Mfc is false)
                {
                    throw new Exception("Mfc not initialized.");
                }

                if (Application.Current is null)
                {
                    throw new Exception("Application already shutdown.");
                }
				TraceSource.TraceInformation("Stopping Wpf WinForms Interop");

				Application.Current.Shutdown();
                MfcMainForm = IntPtr.Zero;
                Mfc = false;
				TraceSource.TraceInformation("Stopped Wpf WinForms Interop");
			}
		}

        /// <summary>
        /// If the "pack" URI scheme is not registered yet, a FrameworkElement is created first so
        /// that WPF registers it. Without that, parsing a pack URI can fail.
        /// </summary>
        public static ResourceDictionary GetResourceDictionary(string uri, UriKind uriKind)
        {
            if (UriParser.IsKnownScheme("pack") is false)
            {
                _ = new FrameworkElement();
            }

            return new ResourceDictionary()
            {
                Source = new Uri(uri, uriKind)
            };
        }
    }
}
