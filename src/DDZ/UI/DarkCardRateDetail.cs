/*
 * Dark-card rate help window. initView finds the close button by its child path and binds it. A
 * click plays the close sound and closes the window in the sound's callback, and it sends the
 * guide-continue event right away without waiting for the sound. The event-handler hooks are
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DarkCardRateDetail : UIAniBaseView
    {
        private Button btn_close;

        public override void initView()
        {
            base.initView();
            // Transform.Find returns null for a missing path, and GetComponent on that then
            // throws, so this path must match the prefab hierarchy.
            btn_close = transform.Find("ContentRoot/UIWindowMiddleBgNew/bg/btn_close").GetComponent<Button>();
            RegisterBtnClickEvent();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        protected override void AniFinsh()
        {
            RegisterEventHandler();
        }

        void RegisterEventHandler()
        {
        }

        void UnRegisterEventHandler()
        {
        }

        void RegisterBtnClickEvent()
        {
            btn_close.onClick.AddListener(() => { SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                //音效后在做的操作dd
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardRateDetail>(true);
            }); EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);});
        }
    }
}
