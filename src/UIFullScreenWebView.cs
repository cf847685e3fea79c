/*
 * Opens a UniWebView on a given URL, sliding it in from the bottom over 0.35 seconds, and destroys
 * its own GameObject when the web view asks to close. OpenUrl also logs incoming messages and sets
 * up the back button, spinner and toolbar labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFullScreenWebView : MonoBehaviour
{
    public Button btn_close;
    public UniWebView uniWebView;
    public void Awake()
    {

    }

    public void OpenUrl(string url)
    {
        Debug.Log("UniWebViewLoad Url:"+url);
        uniWebView.Load(url);
        uniWebView.Show(true, UniWebViewTransitionEdge.Bottom, 0.35f, null);
        uniWebView.OnShouldClose += (view) =>
        {
            OnClose();
            Debug.Log("[UniWebView]OnShouldClose");
            // Returning true lets the web view go ahead and close.
            return true;
        };
        uniWebView.OnMessageReceived += (view, message) =>
        {
            Debug.Log("[UniWebView]OnMessageReceived Scheme:" + message.Scheme);
            Debug.Log("[UniWebView]OnMessageReceived Path:" + message.Path);
            Debug.Log("[UniWebView]OnMessageReceived param1:" + message.Args["param1"]);
            Debug.Log("[UniWebView]OnMessageReceived param2:" + message.Args["param2"]);
        };

        //新UI
        uniWebView.SetBackButtonEnabled(true);
        uniWebView.SetShowSpinnerWhileLoading(true);
        // The embedded toolbar is shown before its back, forward and done labels are set below.
        uniWebView.EmbeddedToolbar.Show();
        uniWebView.EmbeddedToolbar.SetGoBackButtonText("后退");
        uniWebView.EmbeddedToolbar.SetGoForwardButtonText("前进");
        uniWebView.EmbeddedToolbar.SetDoneButtonText("完成");
        uniWebView.SetToolbarDoneButtonText("确定");
    }

    public void OnClose()
    {
        Debug.Log("Close UIFullScreenWebView");
        Destroy(gameObject);
    }
    
}
