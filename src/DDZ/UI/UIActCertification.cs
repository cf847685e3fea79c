/*
 * Shows a certification prompt. initView finds the btn_close and btn_go children by name and wires
 * them. Close plays a sound, closes this window and sends GetRightsInfo. Go plays a sound and
 * opens the system settings.
 */
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIActCertification : UIBaseView
    {
        private Button btnClose;
        private Button btnGo;
        public override void initView()
        {
            btnClose = UITools.GetChild("btn_close",transform).GetComponent<Button>();
            btnGo = UITools.GetChild("btn_go",transform).GetComponent<Button>();
            // Listeners are attached after both Button fields are found, because the handlers
            // below use those references.
            RegisterButtonsEvent();
        }

        private void RegisterButtonsEvent()
        {
            btnClose.onClick.AddListener(()=>{
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActCertification>();
                EventCenter.Instance.SendEvent(EventType.GetRightsInfo);
            });
            btnGo.onClick.AddListener(GotoCertification);
        }

        private void GotoCertification()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            EvmeTia.NativeInterface.GotoSystemSetting();
        }
    }
}
