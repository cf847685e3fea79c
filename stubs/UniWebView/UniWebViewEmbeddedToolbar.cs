// Stand-in for UniWebViewEmbeddedToolbar.
public class UniWebViewEmbeddedToolbar
{
    public bool IsShown { get; private set; }
    public string GoBackText { get; private set; } = "<";
    public string GoForwardText { get; private set; } = ">";
    public string DoneText { get; private set; } = "Done";
    public void Show() => IsShown = true;
    public void SetGoBackButtonText(string text) => GoBackText = text;
    public void SetGoForwardButtonText(string text) => GoForwardText = text;
    public void SetDoneButtonText(string text) => DoneText = text;
}
