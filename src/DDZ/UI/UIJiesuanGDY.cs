/*
 * Drives the end-of-round result window for this four-player mode on top of UIJiesuanBase. The
 * data hooks read results and seats from UIJiesuanFourMgr and the win flags from GDYJiesuanMgr,
 * and the button hooks decide what follows. Continue and the MingPai start button close the window
 * and call GDYManager.StartGame, with false and true. Return and sniper-again close it without
 * starting a game. SetPlayersInfo adds each player's result tag and remaining cards plus a button
 * to the score record window, and SetFengding can show the cap badge only on the local player's
 * row.
 */
using System;
using UnityEngine;
using DDZ.Table;
using UnityEngine.UI;
using System.Collections.Generic;


namespace DDZ.UI
{
    public class UIJiesuanGDY : UIJiesuanBase
    {
        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }

        /// <summary>
        /// Sends the continue event before closing, then asks for all messages to close, but starts
        /// no new game.
        /// </summary>
        void returnFunc()
        {
            EventCenter.Instance.SendEvent(GDYEvent.ON_CLICK_JIESUAN_CONTINUEBTN);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY>();
            EventCenter.Instance.SendEvent(Events.UICloseAllMessage, 1);
        }

        override protected void BankruptToLobby()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY>();
        }

        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }
        
        /// <summary>
        /// The sniper result is cleared and the window closed before the events go out, and
        /// StartGame(false) runs last.
        /// </summary>
        protected void ContinueFunc()
        {           
            MonoSingleton<GDYManager>.Instance.ClearSniperResult();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY>();
            EventCenter.Instance.SendEvent(GDYEvent.ON_CLICK_JIESUAN_CONTINUEBTN);
            EventCenter.Instance.SendEvent(Events.UICloseAllMessage, 1);
            MonoSingleton<GDYManager>.Instance.StartGame(false);
        }

        protected override void OnClickBtnSniperAgain(Button btn)
        {
            // Marks a table-to-table switch only when already in a table game; otherwise
            // isTableToTable keeps its previous value.
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            }
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY>();
            EventCenter.Instance.SendEvent(GDYEvent.ON_CLICK_JIESUAN_CONTINUEBTN);
            EventCenter.Instance.SendEvent(Events.UICloseAllMessage, 1);
            MatchResult matchResult = Singleton<SniperAnchorMgr>.Instance.matchResult;
            // Without a match result, neither the tracking nor the quick-start request happens.
            // GDYManager's sniper result is cleared afterwards in either case.
            if (matchResult != null)
            {
                string[] trackParams1 = { "card1", matchResult.streamerId.ToString() };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "ClickQujujiButoon", trackParams1);

                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(matchResult.streamerId, "");
            }
            MonoSingleton<GDYManager>.Instance.ClearSniperResult();
        }

        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            // Unlike the other buttons, this one sends no continue or close-all events before
            // StartGame(true).
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGDY>();
            MonoSingleton<GDYManager>.Instance.StartGame(true);          
        }
        
        public override void OnAddListener()
        {
            base.OnAddListener();

            // Paired with the Unregister in OnRemoveListener, so this handler is added and removed
            // together with the base listeners.
            EventCenter.Instance.Register(GDYEvent.TRUST_ALLCARDSENDTIME, ShowJiesuanBtn);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();

            EventCenter.Instance.Unregister(GDYEvent.TRUST_ALLCARDSENDTIME, ShowJiesuanBtn);
        }

        protected override void OnClickReportBtn(Button btn)
        {
            Singleton<ReportMgr>.Instance.tableType = 5;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }

        protected override void GaFinishGame()
        {
            int round = 0;
            if (gameWin.playModeCountList != null)
            {
                // When playModeCountList exists, the user id must be in playUserIds; otherwise
                // IndexOf returns -1 and the list lookup throws.
                int index = gameWin.playUserIds.IndexOf(UserData.Instance.userId);
                round = gameWin.playModeCountList[index];
            }            

            // Laid out as alternating keys and values. The result comes from GDYJiesuanMgr.isWin,
            // and card9 comes from GDYManager's own result data rather than gameWin.
            string[] trackParams =
            {
                "product",
                "battling",
                "coreplay",
                "gandengyan",
                "session",MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString(),
                "session_round",round.ToString(),
                "result",GDYJiesuanMgr.Instance.isWin ? "win" : "fail",
                "coin", deltaCoinSelf.ToString(),
                "bankruptcy", isPochanSelf ? "0" : "1",
                "card9",MonoSingleton<GDYManager>.Instance.gameWinData.publicmulti.ToString()
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "finishGame", trackParams);

            // After tracking, the finish hook also opens the two sniper windows.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

       

        protected override void KeepWinStreakSuccess()
        {
            // Both flags are set before the base call; IsSelfWin reads isWin, so a kept streak
            // counts as a win from here on.
            GDYJiesuanMgr.Instance.isKeepWin = true;
            GDYJiesuanMgr.Instance.isWin = true;

            base.KeepWinStreakSuccess();
        }
        

        protected override void PaySuccessForKeepWinStreak()
        {
            // The base handler runs first, then the pending-payment flag is cleared and the
            // keep-streak request is sent.
            base.PaySuccessForKeepWinStreak();
            GDYJiesuanMgr.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }

        protected override bool IsSelfWin()
        {
            return GDYJiesuanMgr.Instance.isWin;
        }

        protected override void SetJiesuanMgrData()
        {
            MonoSingleton<UIJiesuanFourMgr>.Instance.SetData();
        }

        protected override TableCallGameWin GetGameWinData()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData;
        }

        protected override void ShowTargetTaskRewards()
        {           
            // Clears the target reward data on the shared result instead of showing it.
            gameWin.smallTarget = null;             
        }

        protected override int GetMySeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.mySeatId;
        }

        protected override int GetLeftSeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.leftSeatId;
        }

        protected override int GetRightSeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.rightSeatId;
        }

        int GetOppositeSeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.oppositeSeatId;
        }

        protected override int GetDizhuSeatId()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.dizhuSeatId;
        }

        protected override Dictionary<int, TableSeat> GetTableSeatDic()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.tableseatDict;
        }

        protected override WoreItemData GetWoreItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.GetWoreItemData(seatId);
        }

        protected override WoreItemData GetGuajianItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.GetGuajianItemData(seatId);
        }

        protected override TableInfo GetTableInfo()
        {
            return MonoSingleton<UIJiesuanFourMgr>.Instance.tableInfo;
        }

        /// <summary>
        /// This mode supplies no video rank data.
        /// </summary>
        protected override VideoRankData GetVideoRankData()
        {
            return null;
        }

        protected override string GetSlogonText()
        {               
            return gameWin.settleText;
        }

        string GetWinDescText()
        {
            int myIndex = GetMySeatId() - 1;            
            return Convert.ToString(listSeat[myIndex][4]);
        }
        
        /// <summary>
        /// Each sitForRank entry maps UI slot i to a zero-based data index. The tag and card count
        /// use that data index, and the landlord mark is hidden for every slot.
        /// </summary>
        protected override void SetPlayersInfo(bool isGuide = false)
        {
            base.SetPlayersInfo(false);
 
            for (int i = 0; i < sitForRankList.Count; i++)
            {
                SitForRank pair = sitForRankList[i];
                int infoIndex = pair.showInfoIndex;

                Transform playInfo = playerInfos[i];
                playInfo.Find("Root/nodeRoot/landLord").gameObject.SetActive(false);

                GameObject resultTagObj = playInfo.Find("Root/nodeRoot/btn_tag").gameObject;
                ShowResultTag(resultTagObj, infoIndex);
                GameObject cardCountObj = playInfo.Find("Root/nodeRoot/CardCount").gameObject;
                cardCountObj.SetActiveEx(true);
                Text countText = playInfo.Find("Root/nodeRoot/CardCount/Count").GetComponent<Text>();
                ShowCardCount(countText, infoIndex);
            }

            Button scoreRecordButton = transform.Find("ContentRoot/xiangqingBtn").GetComponent<Button>();
            scoreRecordButton.gameObject.SetActiveEx(true);
            // Listeners are cleared first so repeated calls leave a single click handler.
            scoreRecordButton.onClick.RemoveAllListeners();
            scoreRecordButton.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGDYScoreRecordView>();
            });
        }
        /// <summary>
        /// seatIndex is zero-based, so cards[0] belongs to seat id 1.
        /// </summary>
        void ShowCardCount(Text countText, int seatIndex)
        {
            int cardCount = gameWin.cards[seatIndex].Count;
            countText.text = cardCount.ToString();
        }
        void ShowResultTag(GameObject resultTagObj, int seatIndex)
        {
            // An empty tag hides the badge; otherwise the tag names a sprite under
            // UI/Atlas/table_base/GDY/table. Because the load is asynchronous, the callback
            // returns if the badge was destroyed in the meantime.
            if (gameWin.resultTag[seatIndex].Length != 0)
            {
                string resultTagPath = string.Format("UI/Atlas/table_base/GDY/table/{0}.png", gameWin.resultTag[seatIndex]);
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resultTagPath, typeof(Sprite), (spr) =>
                {
                    if (resultTagObj == null)
                        return;
                    Image img = resultTagObj.GetComponent<Image>();
                    img.sprite = spr as Sprite;
                    img.SetNativeSize();
                    resultTagObj.SetActive(true);
                });
            }
            else
            {
                resultTagObj.SetActive(false);
            }
        }


        protected override void SetFengding(int showInfoIndex, long deltaChipCount, GameObject sifangBgGO, GameObject sifangLabelGO, GameObject sifangTxtGO, GameObject baopeiGO, GameObject fanbeiGO, GameObject fengdingGO, GameObject tipsTxtGO, GameObject tipsGO)
        {           
            // isseesy is true when element 1 of that seat's list is 0; effect is the second value
            // of the seat's limit info.
            bool isseesy = Convert.ToInt64(listSeat[showInfoIndex][1]) == 0;
            long operate = gameWin.limitInfo[showInfoIndex][0];
            long effect = gameWin.limitInfo[showInfoIndex][1];            


            // Seat ids start at 1 and showInfoIndex at 0, so seat 2 matches index 1. Only the
            // local player's row with effect 1 and a non-zero element 1 shows the cap badge; every
            // other case hides it.
            if (GetMySeatId() - 1 == showInfoIndex)
            {
                if (effect == 1 && !isseesy)
                {
                    sifangBgGO.SetActive(false);
                    sifangLabelGO.SetActive(false);
                    sifangTxtGO.SetActive(false);
                    baopeiGO.SetActive(false);
                    fanbeiGO.SetActive(false);
                    fengdingGO.SetActive(true);

                    Text txt = tipsTxtGO.GetComponent<Text>();
                    txt.text = "对局结束结算，输家封顶为场次封顶与赢家持有金币的最小值。";
                    var tipsRect = tipsGO.GetComponent<RectTransform>();
                    // The tip box height follows the text: a preferred height of 60 gives 80.
                    tipsRect.sizeDelta = new Vector2(tipsRect.sizeDelta.x, txt.preferredHeight + 20);
                    // The tip joins the other bubbles collected in bubbleList.
                    bubbleList.Add(tipsGO);
                }
                else
                {
                    fengdingGO.SetActive(false);
                }
            }
            else
            {
                fengdingGO.SetActive(false);
            }           
        }


    }
}
