// Stand-in for Vuplex.WebView.ProgressChangeType.
namespace Vuplex.WebView
{
    public enum ProgressChangeType { Started, Updated, Finished, Failed }
}
