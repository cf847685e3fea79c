/*
 * Role reveal window that closes itself through DDZUIMgr and sends EE_PlayRoleChangeEffect in the
 * close callback; it also reruns InitUi and InitView after the base setup and stops the role voice
 * on destroy.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class UIRoleShowHong : UIRoleShow
    {
        string roleId = "";
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        protected override void Awake()
        {
            base.Awake();
            InitView();
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            SoundMgr.Instance.StopRoleVoice();
        }

        public override void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRoleShowHong>(true, () =>{EventCenter.Instance.SendEvent(EventEnum.EE_PlayRoleChangeEffect);});
        }
    }
}
