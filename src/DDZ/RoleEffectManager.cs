/*
 * Queues role-effect requests and makes sure the UIRoleEffectShowCommon window is open. After each
 * request is added to ShowDataList, it raises ROLE_EFFECT_AGAIN_OPEN.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class RoleEffectManager : MonoSingleton<RoleEffectManager>
    {
        public Queue<ShowRoleEffectData> ShowDataList = new Queue<ShowRoleEffectData>();
        public void ShowRoleEffect(string roleID, string paramStr, int idx, int pos = 1, string configName = "role")
        {
            if (!DDZUIMgr.Instance.GetWindowActive<UIRoleEffectShowCommon>())
            {
                DDZUIMgr.Instance.OpenWindow<UIRoleEffectShowCommon>();
            }
            int curPos = pos;
            // When paramStr is "killAct", position 5 is used no matter what pos says. A null
            // paramStr throws here.
            if (paramStr.Equals("killAct"))
            {
                curPos = 5;
            }
            ShowRoleEffectData reData = new ShowRoleEffectData(roleID, paramStr, idx, curPos, configName);
            ShowDataList.Enqueue(reData);
            EventCenter.Instance.SendEvent(EventID.ROLE_EFFECT_AGAIN_OPEN);
        }
    }
}
