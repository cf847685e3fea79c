/*
 * Drives the end-of-hand settlement window for this chip mode, filling in the hooks of
 * UIJiesuanBase. Most getters pass through GoFastChipJiesuanMgr or GoFastChipManager.gameWinData,
 * so those managers must hold the finished hand's data before the window builds. Return and
 * continue branch on GoFastChipManager.inGame: while in a game they only close the window,
 * otherwise they leave the room or request a new one. SetPlayersInfo runs the base layout, then
 * adjusts each seat panel, sets the ticket count and wires the details button.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;
using System.Collections.Generic;
using UnityEngine.Events;
using EvmeTia;

namespace DDZ.UI
{
    public class UIJiesuanGoFastChip : UIJiesuanBase
    {
        /// <summary>
        /// Holds 1 while a continue request is pending and 0 otherwise, so taps within half a
        /// second send at most one enter-room request.
        /// </summary>
        private int state;
        private GameObject goFastRuChangKa;
        private Text goFastRuChangKaTxt;
        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }
       
        private void returnFunc()
        {
            if (MonoSingleton<GoFastChipManager>.Instance.inGame)
            {
                // While in a game, closing the window is enough; outside one, the leave message
                // below goes out before the close.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGoFastChip>(true, null);
            }
            else
            {
                TableMsgSender.Instance.SendMsg_RoomLeave();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGoFastChip>(true, null);
            }
        }
        
        protected override void BankruptToLobby()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGoFastChip>(true, null);
        }
        
        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }
        
        protected void ContinueFunc()
        {
            if (MonoSingleton<GoFastChipManager>.Instance.inGame)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGoFastChip>(true, null);
            }
            else
            {
                if (state == 1)
                {
                    return;
                }
                // Invoke looks ResetState up by its name string, so renaming that method would
                // leave state stuck at 1 and block every later continue.
                Invoke("ResetState", 0.5f);
                state = 1;
                // The table's room id is mapped through GetRealRoomId, and the request is sent
                // with a second argument of 1.
                Singleton<GoFastContrlMgr>.Instance.SendEnterRoomReq(MonoSingleton<RoomMgr>.Instance.GetRealRoomId(MonoSingleton<GoFastChipManager>.Instance.tableInfo.roomId), 1);
            }
        }

        private void ResetState()
        {
            state = 0;
        }
        
        protected override void OnClickBtnSniperAgain(Button btn)
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                // Flags the quick start as coming straight from a table only when a table game is
                // active.
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            }
            SoundMgr.Instance.PlayVoice("effect_btn_click", null);
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true, null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGoFastChip>(true, null);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
            MatchResult matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            // Tracking and the quick-start request need a streamer id, so both are skipped when
            // there is no match result; the sniper result below is cleared either way.
            if (matchResult != null)
            {
                var data = new[]{"card1", matchResult.streamerId.ToString()};

                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ClickQujujiButoon", data);
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(matchResult.streamerId, "");
            }
            MonoSingleton<GoFastChipManager>.Instance.ClearSniperResult();
        }
        
        public override void OnAddListener()
        {
            base.OnAddListener();
            // Registered with the same method group that OnRemoveListener unregisters, so the pair
            // stays balanced.
            EventCenter.Instance.Register(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, this.UpdateRuchangka);
        }
        
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, this.UpdateRuchangka);
        }
        
        protected override void OnClickReportBtn(Button btn)
        {  
            Singleton<ReportMgr>.Instance.tableType = 10;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }

        protected override void GaFinishGame()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

        protected override void KeepWinStreakSuccess()
        {
            // Both flags are set before the base call, so any IsSelfWin check made during it
            // already returns true.
            GoFastChipJiesuanMgr.Instance.isKeepWin = true;
            GoFastChipJiesuanMgr.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }
        
        protected override void PaySuccessForKeepWinStreak()
        {
            // The base handler runs first, then the pending-pay flag is cleared and the
            // keep-streak request is sent.
            base.PaySuccessForKeepWinStreak();
            GoFastChipJiesuanMgr.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }
       
        protected override bool IsSelfWin()
        {
            return GoFastChipJiesuanMgr.Instance.isWin;
        }
        
        protected override void SetJiesuanMgrData()
        {
            GoFastChipJiesuanMgr.Instance.SetData();
        }
        
        protected override TableCallGameWin GetGameWinData()
        {
            return MonoSingleton<GoFastChipManager>.Instance.gameWinData;
        }
        
        /// <summary>
        /// The empty override means the base class's version does not run for this mode.
        /// </summary>
        protected override void ShowTargetTaskRewards()
        {
        }
        
        protected override int GetMySeatId()
        {
            return GoFastChipJiesuanMgr.Instance.mySeatId;
        }
       
        protected override int GetLeftSeatId()
        {
            return GoFastChipJiesuanMgr.Instance.leftSeatId;
        }
       
        protected override int GetRightSeatId()
        {
            return GoFastChipJiesuanMgr.Instance.rightSeatId;
        }
        private int GetOppositeSeatId()
        {
            return GoFastChipJiesuanMgr.Instance.oppositeSeatId;
        }
       
        protected override int GetDizhuSeatId()
        {
            return GoFastChipJiesuanMgr.Instance.dizhuSeatId;
        }
        
        protected override Dictionary<int, TableSeat> GetTableSeatDic()
        {
            return GoFastChipJiesuanMgr.Instance.tableseatDict;
        }
        
        protected override WoreItemData GetWoreItemData(int seatId)
        {
            return GoFastChipJiesuanMgr.Instance.GetWoreItemData(seatId);
        }
        
        protected override WoreItemData GetGuajianItemData(int seatId)
        {
            return GoFastChipJiesuanMgr.Instance.GetGuajianItemData(seatId);
        }
        
        protected override TableInfo GetTableInfo()
        {
            return GoFastChipJiesuanMgr.Instance.tableInfo;
        }
        
        protected override VideoRankData GetVideoRankData()
        {
            // This mode supplies no video rank data.
            return null;
        }
        
        protected override string GetSlogonText()
        {
            // The slogan comes from the settlement text of the inherited gameWin data.
            return gameWin.settleText;
        }
        
        protected override void SetPlayersInfo(bool isGuide = false)
        {
            // The base layout always runs with false, whatever isGuide the caller passed.
            base.SetPlayersInfo(false);

            // sitForRankList and playerInfos are indexed together, so playerInfos needs at least
            // as many entries as sitForRankList.
            for (int index = 0; index < sitForRankList.Count; index++)
            {
                var showInfoIndex = this.sitForRankList[index].showInfoIndex;
                var showInfoSeatId = this.sitForRankList[index].showInfoSeatId;
                this.playerInfos[index].Find("Root/nodeRoot/landLord").gameObject.SetActive(false);
                var resultTagObj = this.playerInfos[index].Find("Root/nodeRoot/btn_tag").gameObject;
                ShowResultTag(resultTagObj, showInfoIndex);
                GameObjectEx.SetActiveEx(this.playerInfos[index].Find("Root/nodeRoot/CardCount").gameObject, false);
      
                var orderPicStr = this.GetOrderPic(showInfoSeatId);
                var orderPic = this.playerInfos[index].Find("Root/nodeRoot/orderPic").GetComponent<Image>();
              
                if (string.IsNullOrEmpty(orderPicStr)) {
                    GameObjectEx.SetActiveEx(orderPic.gameObject, false);
                    
                } else {
                    // winSeqDict is keyed by seat id as a string, so the int id is converted
                    // before lookup.
                    if (MonoSingleton<GoFastChipManager>.Instance.gameWinData.winSeqDict.ContainsKey(showInfoSeatId.ToString())) {
                        GameCommon.LoadImage(orderPic, orderPicStr, ImageSizeType.None);
                        GameObjectEx.SetActiveEx(orderPic.gameObject, true);
                    } else {
                        GameObjectEx.SetActiveEx(orderPic.gameObject, false);
                    }
                }
            }
            goFastRuChangKa = buttonContinueGameGobj.transform.Find("RuChangKaRoot").gameObject;
            goFastRuChangKaTxt = goFastRuChangKa.transform.Find("count_txt").GetComponent<Text>();
            // Ticket count is set only when the user's chips are below the mode minimum and at
            // least one "dashi" ticket exists.
            if (Singleton<GoFastContrlMgr>.Instance.chipModeMinChip > UserData.Instance.chip && MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("dashi") > 0) {
                var entryTicketsNum = MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("dashi");
                goFastRuChangKa.SetActiveEx(false);
                // Counts above 99 are capped for display: 120 shows "99+", while 7 shows "7".
                if (entryTicketsNum > 99) {
                    goFastRuChangKaTxt.text = "99+";
                } else {
                    goFastRuChangKaTxt.text = entryTicketsNum.ToString();
                }
            }

            Button xiangqingBtn = transform.Find("ContentRoot/xiangqingBtn").GetComponent<Button>();
            xiangqingBtn.gameObject.SetActiveEx(true);
            // Clearing before adding keeps one handler when SetPlayersInfo runs more than once on
            // the same window.
            xiangqingBtn.onClick.RemoveAllListeners();
            xiangqingBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoFastScoreRecordView>();
            });
        }
        
        private void UpdateRuchangka() {
        }

        private void ShowResultTag(GameObject resultTagObj, int seatIndex)
        {
        }

        /// <summary>
        /// The empty override means the base's per-seat cap and bonus display does not run for this
        /// mode.
        /// </summary>
        protected override void SetFengding(int showInfoIndex, long deltaChipCount, GameObject sifangBgGO, GameObject sifangLabelGO, GameObject sifangTxtGO, GameObject baopeiGO, GameObject fanbeiGO, GameObject fengdingGO, GameObject tipsTxtGO, GameObject tipsGO)
        {
        }

        private string GetOrderPic(int seatId) {
            int i;
            // A seat missing from winSeqDict leaves i at 0 and gets the empty string. For example,
            // value 2 gives the second image, 1 and 3 give their own images, and any other
            // non-zero value such as 4 falls to the last path.
            MonoSingleton<GoFastChipManager>.Instance.gameWinData.winSeqDict.TryGetValue(seatId.ToString(), out i);
            if (i == 1) {
                return "UI/Atlas/guanegg/guan_egg_jiesuan_tou_you.png";
            } else if (i == 2) {
                return "UI/Atlas/guanegg/guan_egg_jiesuan_er_you.png";
            } else if (i == 3) {
                return "UI/Atlas/guanegg/guan_egg_jiesuan_san_you.png";
            } else if (i == 0) {
                return "";
            } else {
                return "UI/Atlas/guanegg/guan_egg_jiesuan_mo_you.png";
            }
        }
    }
}
