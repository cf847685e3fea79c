/*
 * Declares an empty view type with no behaviour beyond UIBaseView.
 */
namespace DDZ.UI
{
    public class UIFanjiangView : UIBaseView
    {
    }
}
