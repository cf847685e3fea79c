/*
 * Shows a notice popup that closes when either its button or its background mask is tapped, each
 * playing a different click sound.
 */
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIFriendInvisibleView : UIBaseView
    {
        private const string Btn_path = "ContentRoot/Button";

        private const string Btn_mask_path = "BgRoot/mask";

        private Button btn;//按钮
        private Button btn_mask;//蒙板


        public override void initView()
        {
            base.initView();

            btn = transform.Find(Btn_path).GetComponent<Button>();
            btn_mask = transform.Find(Btn_mask_path).GetComponent<Button>();
            BtnClickListener();
        }

        private void BtnClickListener()
        {
            // Listeners are removed before adding, so calling initView again does not stack
            // duplicate close handlers on either button.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFriendInvisibleView>();
            });

            btn_mask.onClick.RemoveAllListeners();
            btn_mask.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFriendInvisibleView>();
            });
        }

    }
}
