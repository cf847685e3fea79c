namespace DDZ.UI
{
    /// <summary>
    /// The main window of the anniversary monopoly activity that ZhouNianDaFuWengMgr opens; its
    /// board and art come with its prefab.
    /// </summary>
    public class UIZNDFWMainView : UIBaseView
    {
    }
}
