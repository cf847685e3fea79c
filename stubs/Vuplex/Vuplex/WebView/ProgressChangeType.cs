// Stand-in for Vuplex.WebView.ProgressChangeType.
namespace Vuplex.WebView
{
    public enum ProgressChangeType { Started, Finished = 2 }
}
