using DDZ.UI;
using QFramework;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Empty view placeholder; the rating flow itself runs through UIFiveStarView.
    /// </summary>
    public class UIFeedback : UIBaseView
    {
        public UIFeedback()
        {
        }
    }
}
