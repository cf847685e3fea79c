/*
 * A singleton that subscribes to update_notify replies through NetManager during async
 * initialization. Its handler casts each reply to UpdateNotifyResult and reads the game id.
 */
using System.Collections;
using Core;
using QFramework;
using UnityEngine;

namespace Hall
{
    public class CommonModel : Singleton<CommonModel>
    {
        private CommonModel()
        {
        }

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
        }

        public override IEnumerator InitAsync()
        {
            yield return base.InitAsync();

            // Registration waits until base.InitAsync has finished.
            NetManager.Instance.RegisterMsg<UpdateNotifyResult>(OnUpdateNotify);
        }

        private void OnUpdateNotify(MsgResultBase baseMsg)
        {
            var updateNotifyResultData = baseMsg as UpdateNotifyResult;
            var gameId = updateNotifyResultData.gameId;
        }
    }
}
