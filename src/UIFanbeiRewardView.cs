/*
 * Declares a window type that adds nothing to UIAniBaseView.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

public class UIFanbeiRewardView : UIAniBaseView
{
}
