/*
 * Agreement popup on UIAniBaseView. initView binds the close button, and a click plays the close
 * sound and has DDZUIMgr close this window type.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class UIMatchAgreementView : UIAniBaseView
    {
        private Button btn_close;

        public override void initView()
        {
            btn_close = transform.Find("ContentRoot/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            btn_close.onClick.AddListener(CloseBtnFunc);
        }

        private void CloseBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMatchAgreementView>();
        }
    }
}
