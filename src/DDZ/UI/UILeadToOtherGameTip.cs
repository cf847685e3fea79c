/*
 * Tip window pointing the player to another game. initView hooks the close button, which plays a
 * close sound and asks DDZUIMgr to close this window.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace DDZ.UI
{
    /// <summary>
    /// 引导前往其他游戏的提示界面
    /// </summary>
    public class UILeadToOtherGameTip : UIBaseView
    {
        Button BtnClose;

        public override void initView()
        {
            BtnClose = transform.Find("ContentRoot/UIWindowMiddleBg/bg/btn_close")
                            .GetComponent<Button>();
            BtnClose.onClick.AddListener(onClickClose);
        }

        private void onClickClose()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILeadToOtherGameTip>();
        }
    }
}
