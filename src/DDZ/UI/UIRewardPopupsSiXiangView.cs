/*
 * Shows reward popups of the SIXIANGCONTINUOUS type, using UIRewardPopupsView's setup. When the
 * current draw's method equals sendTypeStop, both title images are swapped, and the manager's
 * shouldOpenRoleWindow flag is turned off. When disabled, it raises RefreshSixiangRedPoint before
 * the base cleanup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIRewardPopupsSiXiangView : UIRewardPopupsView
    {
        public override void initView()
        {
            base.initView();
            // DrawData is checked for null first, so method is read only when a draw exists.
            if (Singleton<SiXiangZhuanPanMgr>.Instance.DrawData !=null && Singleton<SiXiangZhuanPanMgr>.Instance.DrawData.method.Equals(SiXiangZhuanPanMgr.sendTypeStop))
            {
                GameCommon.LoadImage(this.img_bgtitle1, "Extend/Minigame/Sixiang/Atlas/sxzp_gxhd_tittle_2.png", ImageSizeType.NativeSize);
                GameCommon.LoadImage(this.img_bgtitle2, "Extend/Minigame/Sixiang/Atlas/sxzp_gxhd_tittle_2.png", ImageSizeType.NativeSize);
            }
            UIRewardPopupsMgr.Instance.shouldOpenRoleWindow = false;  
        }
        protected void OnEnable()
        {
            base.OnEnable();
        }

        protected void OnDisable() 
        {
            EventCenter.Instance.SendEvent(MarketActiveEvenType.RefreshSixiangRedPoint);
            base.OnDisable();
        }
    }
}
