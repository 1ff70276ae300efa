// Stand-in for the browser engine behind Mono's System.Windows.Forms.WebBrowser: Mono.WebBrowser creates
// Mono.WebKit.WebBrowser from the assembly "mono-webkit" when MONO_BROWSER_ENGINE=webkit, and Debian ships no engine
// that it can load. This one renders nothing: it loads the page over HTTP, off the UI thread, and then raises on the
// UI thread what a browser raises (LoadStarted: Navigating, which may cancel; LoadCommited: Navigated, at the address
// that answered, about:blank when none did; LoadFinished: DocumentCompleted). Of the document it knows the title
// and the address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        IDocument document;
        /// <summary>The browser control (Load's handle): pages are handed to its thread. Not SynchronizationContext.Current:
        /// under Mono that posts to the thread of the process's first control, which need not be the browser's.</summary>
        System.Windows.Forms.Control window;
        /// <summary>Counts the loads started or stopped: a page that arrives after another load began is dropped.</summary>
        int load;

        public bool Load(IntPtr handle, int width, int height) { window = System.Windows.Forms.Control.FromHandle(handle); return true; }
        public void Shutdown() { load++; }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] data) { throw new NotSupportedException(); }
        public void Render(string html) { throw new NotSupportedException(); }
        public void Render(string html, string uri, string contentType) { throw new NotSupportedException(); }
        public void ExecuteScript(string script) { throw new NotSupportedException(); }
        public bool Initialized { get { return true; } }
        public IWindow Window { get { return null; } }
        public IDocument Document { get { return document; } }
        public bool Offline { get; set; }
        public INavigation Navigation { get { return this; } }

        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;

        // No history is kept.
        public bool CanGoBack { get { return false; } }
        public bool CanGoForward { get { return false; } }
        public int HistoryCount { get { return 0; } }
        public bool Back() { return false; }
        public bool Forward() { return false; }
        public void Home() { }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public void Reload() { }
        public void Reload(ReloadOption option) { }
        public void Stop() { load++; }
        public void Go(string url, LoadFlags flags) { Go(url); }

        public void Go(string url)
        {
            var started = new LoadStartedEventArgs(url, "");
            LoadStarted?.Invoke(this, started);
            if (started.Cancel) return;
            int mine = ++load;
            Task.Run(() =>
            {
                string html = "", address = url;
                try
                {
                    using (var response = WebRequest.Create(url).GetResponse())
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        address = response.ResponseUri.AbsoluteUri;
                        html = reader.ReadToEnd();
                    }
                }
                catch (System.Exception e) when (e is WebException || e is NotSupportedException || e is UriFormatException)
                {
                    // An error page of its own, as a browser shows one.
                    html = $"<title>{WebUtility.HtmlEncode(e.Message)}</title>";
                    address = "about:blank";
                }
                window.BeginInvoke((Action)(() =>
                {
                    if (mine != load) return;
                    var title = Regex.Match(html, "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value;
                    document = (IDocument)new Page(WebUtility.HtmlDecode(title.Trim()), address).GetTransparentProxy();
                    LoadCommited?.Invoke(this, new LoadCommitedEventArgs(address));
                    LoadFinished?.Invoke(this, new LoadFinishedEventArgs(address));
                }));
            });
        }

        /// <summary>The loaded document: its Title and Url; the rest of the DOM is not there.</summary>
        class Page : RealProxy
        {
            readonly Dictionary<string, object> values;

            public Page(string title, string url) : base(typeof(IDocument))
            {
                values = new Dictionary<string, object> { { "get_Title", title }, { "get_Url", url } };
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object value;
                if (values.TryGetValue(call.MethodName, out value)) return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
                return new ReturnMessage(new NotSupportedException(call.MethodName), call);
            }
        }
    }
}
