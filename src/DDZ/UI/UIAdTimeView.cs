/*
 * Declares a view type whose only member is an empty constructor; everything else is inherited
 * from UIAniBaseView.
 */
using DDZ;
using DDZ.UI;
using QFramework;
using UnityEngine;

namespace DDZ.UI
{
    public class UIAdTimeView : UIAniBaseView
    {
        public UIAdTimeView()
        {

        }
    }
}
