/*
 * Empty view class; all of its behaviour is inherited from UIBaseView.
 */
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
    public class DualDanRewardFireworkView : UIBaseView
    {
    }
}
