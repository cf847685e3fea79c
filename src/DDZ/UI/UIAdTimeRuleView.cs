/*
 * Declares a view type with only an empty constructor, so all its behaviour comes from
 * UIAniBaseView.
 */
using DDZ;
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIAdTimeRuleView : UIAniBaseView
    {
        public UIAdTimeRuleView()
        {

        }
    }
}
