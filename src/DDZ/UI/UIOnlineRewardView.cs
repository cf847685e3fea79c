/*
 * Declares UIOnlineRewardView, a UIAniBaseView subclass that adds no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIOnlineRewardView : UIAniBaseView
    {

    }
}
