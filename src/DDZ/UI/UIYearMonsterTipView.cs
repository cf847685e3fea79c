/*
 * The reward explanation window, opened by the main view's info button. Its only behaviour is a
 * close button that closes this window type through DDZUIMgr.
 */
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// 奖励说明
    /// </summary>
    public class UIYearMonsterTipView : UIBaseView
    {
        UISoundButton btn_close;
        public override void initView()
        {
            btn_close = transform.Find("ContentRoot/btn_close").GetComponent<UISoundButton>();
            btn_close.AddListener(OnClickClose, "btn_click_negative");
        }
        private void OnClickClose()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIYearMonsterTipView>();
        }
    }
}
