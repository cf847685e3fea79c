/*
 * Declares an empty view class deriving from UIBaseView, with no members.
 */
namespace DDZ.UI
{

    public class UIWelcomNewPlayerRule : UIBaseView
    {
     
    }
}
