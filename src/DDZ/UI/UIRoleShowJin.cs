/*
 * Role reveal variant that changes only closing: its own window closes, then
 * EE_PlayRoleChangeEffect is sent.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class UIRoleShowJin : UIRoleShow
    {
        public override void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRoleShowJin>(true, () =>{EventCenter.Instance.SendEvent(EventEnum.EE_PlayRoleChangeEffect);});
        }
    }
}
