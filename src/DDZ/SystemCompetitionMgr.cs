/*
 * Caches system cup match data and opens windows from replies on the "dizhu" channel. The list
 * reply fills SystemCompetitionInfo and opens the new-season window when coverInfo has entries,
 * otherwise the main window. SendReqGetPreComDetails clears preCompetitionDetails, and its reply
 * refills it, then either sends a refresh event or opens the sign-up window. RefrashComData
 * updates the cached list after an anchor-side sign-up or withdrawal reply.
 */
using UnityEngine;
using DDZ.UI;

namespace DDZ 
{
    public class SystemCompetitionMgr : Singleton<SystemCompetitionMgr>
    {
        public SystemCompetitionListReadVo SystemCompetitionInfo;
        public PreSystemCompetitionDetailsReadVo preCompetitionDetails;
        /// <summary>
        /// Decides, when details arrive, between refreshing an already shown single-match view and
        /// opening the sign-up window; this class only reads it.
        /// </summary>
        public bool singleComIsShow = false;
        protected override void Init()
        {
            RegisterMsg();
        }
        public void Destroy()
        {
            UnRegisterMsg();
        }

        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_DiZhu_Handler);

        }

        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }
        private void RecvMsg_DiZhu_Handler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "getSystemCupMatchInfos":
                    {
                        SystemCompetitionInfo = (netpackage.registerObj as SystemCompetitionListReadVoPKG).result;
                        // A null or empty coverInfo sends the user straight to the main list
                        // window.
                        if(SystemCompetitionInfo.coverInfo != null && SystemCompetitionInfo.coverInfo.Count > 0)
                        {
                            DDZUIMgr.Instance.OpenWindow<UISelfBuiltComSystemNewSeason>();
                        }
                        else
                        {
                            DDZUIMgr.Instance.OpenWindow<UISelfBuiltComSystemMain>();
                        }
                        
                        break;
                    }
                case "getSystemCupMatchDetails":
                    {
                        preCompetitionDetails = (netpackage.registerObj as PreSystemCompetitionDetailsReadVoPKG).result;
                        // A reply with null matchDetails is still cached but opens nothing and
                        // sends no event.
                        if(preCompetitionDetails.matchDetails != null)
                        {
                            if(singleComIsShow)
                            {
                                EventCenter.Instance.SendEvent(UIEventType.UI_ANCHOR_REFRASH_SINGLE_SYSTEMCOM);
                            }
                            else
                            {
                                DDZUIMgr.Instance.OpenWindow<UISelfBuiltComSyetemSignUp>();
                            }
                          
                        }
                     
                        break;
                    }
                case "systemCupMatchRecommend":
                    {
                       var result = (netpackage.registerObj as CheckSystemCompetitionCanSignUpReadVoPKG).result;
                        bool inTable = MonoSingleton<TableManager>.Instance.IsInGameTable();

                        break;
                    }
            }
        }

        public void SendReqGetComList()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "getSystemCupMatchInfos");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqGetPreComDetails(string id)
        {
            // Cleared first, so the field stays null until the details reply arrives.
            preCompetitionDetails = null;
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<SystemGetPreComDetailsSendVo>("dizhu", "getSystemCupMatchDetails");
            SystemGetPreComDetailsSendVo sendDataParams = (SystemGetPreComDetailsSendVo)sendPackage.@params;
            sendDataParams.matchId = id;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendReqRefrashSystemSignUp()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "systemCupMatchRecommend");
            QMsgService.Instance.SendMsg(sendPackage);
        }


        /// <summary>
        /// Keeps the cached list's joined flags in step after a sign-up or withdrawal; with no list
        /// reply yet (a sign-up from a table) there is nothing to keep.
        /// </summary>
        public void RefrashComData(AhchorCompetitionSignUoOrWithdrawalReadVo AhchorInfo)
        {
            if (SystemCompetitionInfo == null)
                return;
            // Every entry whose id matches is updated; actionType 1 sets joined and any other
            // value clears it.
            foreach(var data in SystemCompetitionInfo.cupMatchInfos)
            {
                if(data.id == AhchorInfo.matchId)
                {
                    data.joined = AhchorInfo.actionType == 1;
                }
            }
        }
    }
}
