/*
 * Role reveal window that reruns InitUi and InitView after the base setup, stops the role voice on
 * destroy, and sends EE_PlayRoleChangeEffect once DDZUIMgr has closed it.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class UIRoleShowLan : UIRoleShow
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
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRoleShowLan>(true, () =>{EventCenter.Instance.SendEvent(EventEnum.EE_PlayRoleChangeEffect);});
        }
    }
}
