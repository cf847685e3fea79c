/*
 * Role reveal window closed through DDZUIMgr with EE_PlayRoleChangeEffect sent afterwards; like
 * the other variants it reruns InitUi and InitView and stops the role voice on destroy.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class UIRoleShowZi : UIRoleShow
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
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRoleShowZi>(true, () =>{EventCenter.Instance.SendEvent(EventEnum.EE_PlayRoleChangeEffect);});
        }
    }
}
