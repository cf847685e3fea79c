// Stand-in for Vuplex's CanvasWebViewPrefab: a web view on a canvas. There is no browser engine here: the web
// view keeps the URL it is told to load and reports it loaded, and nothing is shown.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Vuplex.WebView
{
    public class CanvasWebViewPrefab : MonoBehaviour
    {
        public event EventHandler<ClickedEventArgs> Clicked;
        public event EventHandler Initialized;
        public IWebView WebView { get; private set; }
        public string InitialUrl;

        void Start() => Init();

        void Init()
        {
            if (WebView != null) return;
            WebView = new PlainWebView();
            Initialized?.Invoke(this, EventArgs.Empty);
            if (!string.IsNullOrEmpty(InitialUrl)) WebView.LoadUrl(InitialUrl);
        }

        public Task WaitUntilInitialized()
        {
            Init();
            return Task.CompletedTask;
        }
        public void Destroy() => UnityEngine.Object.Destroy(gameObject);
    }
}
