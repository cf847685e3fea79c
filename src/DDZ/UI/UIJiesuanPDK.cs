/*
 * Drives the end-of-round result screen for the PaodekuaiManager game by filling in the hooks of
 * UIJiesuanBase. Seat ids and the seat table come from PaodekuaiManager, while the win data, table
 * info and worn-item lookups come from UIJiesuanMgr. Leaving through return, bankrupt or continue
 * always closes this window, and only return and continue also send a table event. SetPlayersInfo
 * lets the base class build each player row first, then adds the spring flag, the bankrupt flag
 * and the bomb tip from the same gameWin data.
 */
namespace DDZ.UI
{
    using DDZ.Table;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIJiesuanPDK : UIJiesuanBase
    {
        private Transform bombTip;
        private Text bompTipText;

        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }

        private void returnFunc()
        {
            // The window is closed before the return event goes out, so whatever handles that
            // event sees the screen already gone.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanPDK>(true, null);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_RUN_JIESUAN_RETURN_TABLE);
        }

        protected override void BankruptToLobby()
        {
            // Unlike return, this closes the window without sending a table event.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanPDK>(true, null);
        }

        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }

        protected void ContinueFunc()
        {
            // A new game is started before the window closes and before the restart event is sent,
            // so listeners see the new game already begun.
            MonoSingleton<PaodekuaiManager>.Instance.StartGame();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanPDK>(true, null);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_RUN_RESTART_GAME);
        }

        /// <summary>
        /// The next four overrides leave these base hooks empty, so they do nothing for this game.
        /// </summary>
        protected override void OnClickBtnSniperAgain(Button btn)
        {
        }

        protected override void OnClickBtnMingPaiStart(Button btn)
        {
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }

        protected override void GaFinishGame() { }

        protected override void PaySuccessForKeepWinStreak()
        {
        }

        protected override bool IsSelfWin()
        {
            // The local player counts as the winner only when their seat id equals firstWinSeatId.
            return MonoSingleton<PaodekuaiManager>.Instance.mySeatId == this.gameWin.firstWinSeatId;
        }

        protected override void SetJiesuanMgrData() => MonoSingleton<UIJiesuanMgr>.Instance.SetData();
        protected override TableCallGameWin GetGameWinData() => MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;
        protected override void ShowTargetTaskRewards()
        {
            // Clearing smallTarget means no target-task reward data is kept for this round.
            MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.smallTarget = null;
        }

        protected override int GetMySeatId() => MonoSingleton<PaodekuaiManager>.Instance.mySeatId;
        protected override int GetLeftSeatId() => MonoSingleton<PaodekuaiManager>.Instance.leftSeatId;
        protected override int GetRightSeatId() => MonoSingleton<PaodekuaiManager>.Instance.rightSeatId;
        /// <summary>
        /// Returns -1 rather than a seat id, and SetPlayersInfo also hides every landLord node.
        /// </summary>
        protected override int GetDizhuSeatId() => -1;
        protected override Dictionary<int, TableSeat> GetTableSeatDic() => MonoSingleton<PaodekuaiManager>.Instance.tableseatDict;
        protected override WoreItemData GetWoreItemData(int seatId) => MonoSingleton<UIJiesuanMgr>.Instance.GetWoreItemData(seatId);
        protected override WoreItemData GetGuajianItemData(int seatId) => MonoSingleton<UIJiesuanMgr>.Instance.GetGuajianItemData(seatId);
        protected override TableInfo GetTableInfo() => MonoSingleton<UIJiesuanMgr>.Instance.tableInfo;
        protected override VideoRankData GetVideoRankData() => MonoSingleton<JingdianManager>.Instance.videoRankData;

        protected override void SetPlayersInfo(bool isGuide = false)
        {
            // The base row setup always runs with false, whatever isGuide was passed.
            base.SetPlayersInfo(false);
            GameObject gameObject;
            for (int i = 0; i < sitForRankList.Count; i++)
            {
                int playerInfoIdx = sitForRankList[i].showInfoIndex;
                int eachSeatId = sitForRankList[i].showInfoSeatId;
                // When a row's first listSeat entry is null, its coin delta stays 0.
                long eachWinIndex = 0;
                if (listSeat[playerInfoIdx][0] != null)
                {
                    eachWinIndex = System.Convert.ToInt64(listSeat[playerInfoIdx][0]);
                }

                if (eachSeatId == MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
                {
                    // deltaCoinSelf takes the delta of the row whose seat is the local player's.
                    this.deltaCoinSelf = eachWinIndex;
                }

                Text txtCoinNum = playerInfos[i].Find("Root/txt_chip").GetComponent<Text>();
                gameObject = playerInfos[i].Find("Root/flagGroup/btn_quanguan").gameObject;
                GameObject tips = playerInfos[i].Find("Root/tips").gameObject;
                GameObjectEx.SetActiveEx(playerInfos[i].Find("Root/nodeRoot/landLord").gameObject, false);
                // The btn_quanguan flag shows only when pdkChuntian is 1, and its listeners are
                // removed so it only displays.
                if (gameWin.seatInfo[playerInfoIdx].pdkChuntian == 1)
                {
                    gameObject.SetActive(true);
                    gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                }
                else
                {
                    gameObject.SetActive(false);
                }

                // The btn_renshu flag is turned on for a bankrupt seat but is never turned off
                // here.
                if (gameWin.seatInfo[playerInfoIdx].bankrupt == 1)
                {
                    GameObjectEx.SetActiveEx(playerInfos[i].Find("Root/flagGroup/btn_renshu").gameObject, true);
                }

                // Only the first row in sitForRankList is checked for a bomb result, using that
                // row's seat data.
                if (i == 0)
                {
                    long bombDelta = gameWin.bombDelta[playerInfoIdx];
                    if (bombDelta != 0)
                    {
                        // The tip nodes are looked up only when the delta is nonzero.
                        bombTip = transform.Find("ContentRoot/jiesuanShow/bombTip");
                        bompTipText = bombTip.Find("bombTipTxt").GetComponent<Text>();
                        string tipInfo = "炸弹输赢:";
                        string contentText = GameCommon.ConvertLongNum2DisplayStrStore(bombDelta);
                        // A positive delta puts "+" before the label, so 500 shows as "+" plus the
                        // label plus the converted 500. A negative delta gets no added sign.
                        if (bombDelta > 0)
                        {
                            bompTipText.text = string.Format("+{0}{1}", tipInfo, contentText);
                        }
                        else
                        {
                            bompTipText.text = string.Format("{0}{1}", tipInfo, contentText);
                        }
                        GameObjectEx.SetActiveEx(bombTip.gameObject, true);
                    }
                }
            }
        }

    }
}
