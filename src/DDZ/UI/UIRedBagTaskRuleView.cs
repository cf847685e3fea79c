/*
 * Rules window for the red-bag weekly contest; its only behaviour is a close button that asks
 * DDZUIMgr to close this window type.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 红包周赛说明界面
    /// </summary>
    public class UIRedBagTaskRuleView : UIAniBaseView
    {
        Button _closeBtn;
        public override void initView()
        {
            base.initView();
            _closeBtn = transform.Find("ContentRoot/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            // The window is closed by its type, not by this instance.
            GameCommon.RegisterButtonClickEvent(_closeBtn, CloseWinBtnFunc);
        }
        void CloseWinBtnFunc(Button btn)
        {
            DDZUIMgr.Instance.CloseWindow<UIRedBagTaskRuleView>();
        }
    }
}
