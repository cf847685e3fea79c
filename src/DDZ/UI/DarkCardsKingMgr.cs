/*
 * Keeps the client-side state for the dark cards king match and turns server replies into UI
 * events. The Send methods post requests on the "dizhu" channel. Replies come back through the
 * handler registered in Init, which dispatches by action name to one handler per reply. Each
 * handler stores its result in a public field, then raises ON_OPEN_DARK_CARDS_KING or
 * ON_DARK_CARDS_KING_UPDATE. MatchData is shared by the info and update replies, and ranklist
 * pages after the first are appended onto the result kept from page 1. The rank helpers map a
 * finishing rank to one of five title prefabs and load it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;

namespace DDZ.UI {
    public class DarkCardsKingMgr : MonoSingleton<DarkCardsKingMgr>
    {   
        public DarkCardsKingPop DarkCardsKingPopData;
        public DarkCardKingInfoResult DarkCardKingInfo;
        public DarkCardKingRankListResult DarkCardKingRankInfo;
        public DarkCardKingRuleResult DarkCardKingRuleInfo;

        /// <summary>
        /// Title prefab paths, indexed by the value GetAnDouWangChengHaoIdxByRank returns for a
        /// valid rank (0 to 4).
        /// </summary>
        public List<string> chenghaoPrefabPathList = new List<string>()
        {
            "Extend/Item/Prefab/Designation/DDZ_chenghao_A_AnDouWang/DDZ_chenghao_A_andouwang_01.prefab",
            "Extend/Item/Prefab/Designation/DDZ_chenghao_A_AnDouWang/DDZ_chenghao_A_andouwang_02.prefab",
            "Extend/Item/Prefab/Designation/DDZ_chenghao_A_AnDouWang/DDZ_chenghao_A_andouwang_03.prefab",
            "Extend/Item/Prefab/Designation/DDZ_chenghao_A_AnDouWang/DDZ_chenghao_A_andouwang_04.prefab",
            "Extend/Item/Prefab/Designation/DDZ_chenghao_A_AnDouWang/DDZ_chenghao_A_andouwang_05.prefab"
        };

        public List<string> chenghaoIconPathList = new List<string>()
        {
            "Extend/Item/Icon/Designation/com_icon_title_darkking1.png",
            "Extend/Item/Icon/Designation/com_icon_title_darkking2.png",
            "Extend/Item/Icon/Designation/com_icon_title_darkking3.png",
            "Extend/Item/Icon/Designation/com_icon_title_darkking4.png",
            "Extend/Item/Icon/Designation/com_icon_title_darkking5.png",
        };

        public DarkCardsKingMatchData MatchData;

        /// <summary>
        /// Tab keys; the rule and rank handlers send ruleTab and rankTab as the payload of
        /// ON_OPEN_DARK_CARDS_KING.
        /// </summary>
        public string matchTab = "match";
        public string rankTab = "rank";
        public string ruleTab = "rule";
        
        /// <summary>
        /// Registration happens once when the singleton initialises; Destroy undoes it in reverse
        /// order, messages first.
        /// </summary>
        protected override void Init()
        {
            RegisterEvent();
            RegisterMsg();
        }

        public void Destroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

        protected override void RegisterMsg()
        {
            // The same handler delegate is passed to UnregisterMsg, so the removal matches this
            // registration.
            QMsgService.Instance.RegisterMsg("dizhu", DarkCardsKingMsgRspHandler);
        }

        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", DarkCardsKingMsgRspHandler);
        }
        
        public void RegisterEvent()
        {

        }
        
        public void UnRegisterEvent()
        {

        }

        void DarkCardsKingMsgRspHandler(TMsgBody netpackage)
        {
            // Replies without a decoded body object are dropped before the action name is looked
            // at.
            if (null == netpackage.registerObj) return;

            switch (netpackage.ActionName)
            {
                case "dark_cards_king_match_info":
                    DarkCardsKingInfoHandler(netpackage);
                    break;
                case "dark_cards_king_match_rules":
                    DarkCardsKingRulesHandler(netpackage);
                    break;
                case "dark_cards_king_match_update":
                    DarkCardsKingUpdateHandler(netpackage);
                    break;
                case "dark_cards_king_match_ranklist":
                    DarkCardsKingRankListHandler(netpackage);
                    break;
                // Other actions on the shared channel are ignored here.
                default:
                    break;
            }
        }

        void DarkCardsKingInfoHandler(TMsgBody netpackage)
        {
            // A null result is still stored, replacing the previous info, but no event is raised.
            DarkCardKingInfo = (netpackage.registerObj as DarkCardKingInfoPackage).result;
            if (DarkCardKingInfo == null) return;
            // A non-zero errCode clears both the info and MatchData and still raises the open
            // event, but with an empty tab key.
            if (DarkCardKingInfo.errCode != 0)
            {
                DarkCardKingInfo = null;
                MatchData = null;
                EventCenter.Instance.SendEvent(EventIDCode.ON_OPEN_DARK_CARDS_KING, "");
                return;
            }
            
            MatchData = DarkCardKingInfo.matchData;
            // On success the server's tabLoc chooses which tab the open event asks for.
            string tab = DarkCardKingInfo.tabLoc;
            
            EventCenter.Instance.SendEvent(EventIDCode.ON_OPEN_DARK_CARDS_KING, tab);
        }
        
        void DarkCardsKingRulesHandler(TMsgBody netpackage)
        {
            DarkCardKingRuleInfo = (netpackage.registerObj as DarkCardKingRulePackage).result;
            if (DarkCardKingRuleInfo == null) return;
            
            EventCenter.Instance.SendEvent(EventIDCode.ON_OPEN_DARK_CARDS_KING, ruleTab);
        }
        
        void DarkCardsKingUpdateHandler(TMsgBody netpackage)
        {
            // Unlike the info handler, a failed update only clears MatchData. Both paths raise the
            // same update event with an empty payload, so listeners can only tell them apart by
            // reading MatchData.
            DarkCardKingUpdateResult result = (netpackage.registerObj as DarkCardKingUpdatePackage).result;
            if (result == null) return;
            
            if (result.errCode != 0)
            {
                MatchData = null;
                EventCenter.Instance.SendEvent(EventIDCode.ON_DARK_CARDS_KING_UPDATE, "");
                return;
            }
            MatchData = result.matchData;
            EventCenter.Instance.SendEvent(EventIDCode.ON_DARK_CARDS_KING_UPDATE, "");
        }

        void DarkCardsKingRankListHandler(TMsgBody netpackage)
        {
            DarkCardKingRankListResult result = (netpackage.registerObj as DarkCardKingRankListPackage).result;
            if (result == null) return;
            
            // Page 1 replaces the stored ranklist. Any other page takes over the page number and
            // appends its entries, so it relies on an earlier page 1 having set
            // DarkCardKingRankInfo. Example: page 1 then page 2, with 20 entries each, leave 40
            // entries and page 2.
            if (result.page != 1)
            {
                DarkCardKingRankInfo.page = result.page;
                for (int i = 0; i < result.ranklist.Count; i++)
                {
                    DarkCardKingRankInfo.ranklist.Add(result.ranklist[i]);
                }
            }
            else
            {
                DarkCardKingRankInfo = result;
            }
            EventCenter.Instance.SendEvent(EventIDCode.ON_OPEN_DARK_CARDS_KING, rankTab);
        }
        
        /// <summary>
        /// Fire-and-forget request; the reply arrives later through DarkCardsKingInfoHandler.
        /// </summary>
        public void SendDarkCardsKingInfo()
        {
            BaseNetSendPackage msg = QMessageTools.GetBaseSendPackage("dizhu", "dark_cards_king_match_info");
            QMsgService.Instance.SendMsg(msg);
        }

        public void SendDarkCardsKingRules()
        {
            BaseNetSendPackage msg = QMessageTools.GetBaseSendPackage("dizhu", "dark_cards_king_match_rules");
            QMsgService.Instance.SendMsg(msg);
        }

        public void SendDarkCardsKingUpdate()
        {
            BaseNetSendPackage msg = QMessageTools.GetBaseSendPackage("dizhu", "dark_cards_king_match_update");
            QMsgService.Instance.SendMsg(msg);
        }
        
        /// <summary>
        /// The page number travels in the typed params object that the generic helper creates; the
        /// reply is handled by DarkCardsKingRankListHandler.
        /// </summary>
        public void SendDarkCardsKingRankList(int page)
        {
            BaseNetSendPackage msg = QMessageTools.GetBaseSendPackage<DarkCardKingRankListVo>("dizhu", "dark_cards_king_match_ranklist");
            (msg.@params as DarkCardKingRankListVo).page = page;
            QMsgService.Instance.SendMsg(msg);
        }

        public bool CheckSameDay()
        {
            // Reads a stored timestamp string under a fixed key, falling back to a fixed default,
            // and passes it as a long to GameCommon.IsSameDay; the stored value must be an integer
            // string for long.Parse to succeed.
            return GameCommon.IsSameDay(long.Parse(PlayerPrefs.GetString("CheckAndShowDarkCardsKingRed", "1709782060")));
        }

        /// <summary>
        /// Maps a rank to a tier: 1–3 gives 0, 4–10 gives 1, 11–20 gives 2, 21–100 gives 3 and
        /// 101–500 gives 4. Anything else (0, negatives, above 500) gives -1. Example: rank 15
        /// passes only the third check and returns 2.
        /// </summary>
        public int GetAnDouWangChengHaoIdxByRank(int rank)
        {
            int chenghaoIdx = -1;
            if (rank <= 3 && rank >= 1) 
            {
                chenghaoIdx = 0;
            }
            if (rank > 3 && rank <= 10) 
            { 
                chenghaoIdx = 1;
            }
            if (rank > 10 && rank <= 20) 
            {
                chenghaoIdx = 2;
            }
            if (rank > 20 && rank <= 100) 
            { 
                chenghaoIdx = 3;
            }
            if (rank > 100 && rank <= 500) 
            { 
                chenghaoIdx = 4;
            }
            return chenghaoIdx;
        }

        public void LoadAnDouWangChengHaoByRank(int rank, Transform parent, Action<GameObject> callBack = null)
        {
            // The rank must fall in 1–500 for the index to be valid for chenghaoPrefabPathList.
            int chenghaoIdx = GetAnDouWangChengHaoIdxByRank(rank);
            // The load is asynchronous, so the title appears and callBack runs after this method
            // returns. If the prefab fails to load, nothing is created and callBack is not called.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(chenghaoPrefabPathList[chenghaoIdx], typeof(GameObject), (loadPrefab) =>
            {
                if (loadPrefab == null) return;
                GameObject chenghaoPb = GameObject.Instantiate(loadPrefab, parent) as GameObject;
                UnityExtension.LocalNormalize(chenghaoPb.transform);

                // Both Text children are found by fixed paths inside the prefab and receive the
                // same label.
                Text title_text = chenghaoPb.transform.Find("Image/mingci_Text/di_text").GetComponent<Text>();
                Text rank_text = chenghaoPb.transform.Find("Image/mingci_Text/rank_Text").GetComponent<Text>();
                // Ranks 1 to 3 replace the formatted label with their own fixed wording; other
                // ranks keep the number.
                string rank_str = string.Format("第{0}名",rank);
                if (rank == 1) rank_str = "冠军";
                if (rank == 2) rank_str = "亚军";
                if (rank == 3) rank_str = "季军";
                title_text.text = rank_str;
                rank_text.text = rank_str;
                
                if (callBack != null) callBack.Invoke(chenghaoPb);
            });
        }
    }
}
