namespace DDZ.UI
{
    /// <summary>
    /// The main window of the monopoly activity that DaFuWengMgr opens; its board and art come
    /// with its prefab.
    /// </summary>
    public class UIDFWMainView : UIBaseView
    {
    }
}
