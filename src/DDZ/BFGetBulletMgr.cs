/*
 * Listens on the "dizhu" channel for bf_get_bullet replies, keeps their rewards, and flags that a
 * reward effect is due. isRegisterMsg guards registration, so repeated RegisterMsg or
 * UnregisterMsg calls do not add or remove the handler twice.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class BFGetBulletMgr : Singleton<BFGetBulletMgr>
    {
        private bool isRegisterMsg;

        public List<CommonReward> bulletRewards = new List<CommonReward>();
        public bool showBulletRewardGetEff = false;

        public const float DelayForBombEff = 1.2f;
        public const float DelayForRocketEff = 1.5f;
        public const float ShowBFEffTime = 1.5f;
        
        protected override void Init()
        {
            RegisterMsg();
        }

        public void RegisterMsg()
        {
            if (isRegisterMsg) return;
            
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_BFGetReward_Handler);

            isRegisterMsg = true;
        }

        public void UnregisterMsg()
        {
            if (!isRegisterMsg)
                return;

            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_BFGetReward_Handler);

            isRegisterMsg = false;
        }

        private void RecvMsg_BFGetReward_Handler(TMsgBody netpackage)
        {
            if (netpackage.ActionName == "bf_get_bullet")
            {
                TableBFGetBulletResult result = (netpackage.registerObj as TableBFGetBulletPackage).result;
                // Each reply replaces the list. The flag is only ever set to true here, so an
                // empty reply leaves an earlier true in place.
                bulletRewards = result.rewards;
                if (bulletRewards.Count > 0)
                    showBulletRewardGetEff = true;
            }
        }
    }
}
