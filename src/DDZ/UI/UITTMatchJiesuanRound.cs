/*
 * Shows the round-settlement panel for a match in which each row says only whether its player
 * advanced or was eliminated. Enabling the view reads the round result from MatchTableManager,
 * gathers the non-null seats, and hides everything. It then shows the rank line, the rows and the
 * win or loss panel again. MatchJiesuanManager supplies the outcome and the rank text, and an
 * UPDATE_MINE_INFO event rewrites that text in place. The lookups in initView must be done before
 * any refresh runs.
 */
using System;
using System.Collections.Generic;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITTMatchJiesuanRound : UIBaseView
    {

        /// <summary>
        /// Round result taken from MatchTableManager on each enable. It is also read by the two
        /// multiplier helpers.
        /// </summary>
        TableCallGameWin gameWin;

        private Transform contentRoot = null;
        private GameObject jiesuanShowGO;
        private GameObject victoryGObj;
        private GameObject failGObj;

        private GameObject titleInfo;
        private Text matchRankWinTxt;
        private Text matchRankLoseTip;

        private const string MULTI_DETAILS_PREFAB = "UI/Prefabs/Common/MultiDetails.prefab";
        private Transform playerInfosParent;
        private List<Transform> playerInfos;
        /// <summary>
        /// Non-null seat arrays of the current round in seat order. Only element 0, the score, is
        /// read for the rows.
        /// </summary>
        private List<List<object>> listSeat = new List<List<object>>();

        private GameObject xiangqingWindow;
        private GameObject xiangqingMask;

        private Text desc;
        Transform buttonReturnGobj = null;
        public override void OnAddListener()
        {
            base.OnAddListener();
            // Keeps the rank text current while the panel is open. It is paired with the
            // Unregister in OnRemoveListener.
            EventCenter.Instance.Register(SM.EventIds.EventId.UPDATE_MINE_INFO, RefreshPlayerRank);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(SM.EventIds.EventId.UPDATE_MINE_INFO, RefreshPlayerRank);
        }
        public override void initView()
        {
            contentRoot = transform.Find("ContentRoot");
            victoryGObj = contentRoot.Find("VictoryComponent").gameObject;
            failGObj = contentRoot.Find("FailComponent").gameObject;
            jiesuanShowGO = contentRoot.Find("jiesuanShow").gameObject;
            titleInfo = jiesuanShowGO.transform.Find("titleInfo").gameObject;
            matchRankWinTxt = jiesuanShowGO.transform.Find("gameTip/winRankNum").GetComponent<Text>();
            matchRankLoseTip = jiesuanShowGO.transform.Find("gameTip/loseRankNum").GetComponent<Text>();
            playerInfosParent = jiesuanShowGO.transform.Find("playInfos");
            playerInfos = new List<Transform>();
            // Row order follows the children of playInfos, and row n is later filled for seat n+1.
            for (int i = 0; i < playerInfosParent.childCount; i++)
            {
                playerInfos.Add(playerInfosParent.GetChild(i));
            }
            buttonReturnGobj = contentRoot.Find("return");
            GameCommon.RegisterButtonClickEvent(buttonReturnGobj, OnClickBtnReturn, true);

            xiangqingWindow = contentRoot.Find("xiangqing").gameObject;
            desc = xiangqingWindow.transform.Find("desc").GetComponent<Text>();
            xiangqingMask = contentRoot.Find("xiangqing_mask").gameObject;
            // Closing the details window also hides its mask, matching the pair that ClearView
            // resets.
            contentRoot.Find("xiangqing/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>().onClick.AddListener(() => {
                xiangqingWindow.SetActive(false);
                xiangqingMask.SetActive(false);
            });
        }
        private void OnClickBtnReturn(Button btn)
        {
            // 点击返回大厅时，等待与ws断开，再切换场景
            EventCenter.Instance.SendEvent(SM.EventIds.EventId.START_BACK_HALL);
            // The window is closed by type right after START_BACK_HALL is sent.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITTMatchJiesuanRound>();

        }

        protected override void OnEnable()
        {
            base.OnEnable();
            gameWin = MonoSingleton<MatchTableManager>.Instance.gameWinData;
            // Cleared so that the seats of an earlier showing are not kept alongside the new ones.
            listSeat.Clear();
            if (gameWin.seat1 != null)
            {
                listSeat.Add(gameWin.seat1);
            }
            if (gameWin.seat2 != null)
            {
                listSeat.Add(gameWin.seat2);
            }
            if (gameWin.seat3 != null)
            {
                listSeat.Add(gameWin.seat3);
            }
            if (gameWin.seat4 != null)
            {
                listSeat.Add(gameWin.seat4);
            }
            // The all-hidden reset runs first, and UpdateUIJiesuanView then shows only the panels
            // that fit this result.
            ClearView();
            UpdateUIJiesuanView();

        }

        /// <summary>
        /// Changes only the label text. Visibility of the two labels was already set by
        /// SetMatchInfo.
        /// </summary>
        private void RefreshPlayerRank()
        {
            if (MonoSingleton<MatchJiesuanManager>.Instance.isWin)
            {
                matchRankWinTxt.text = MonoSingleton<MatchJiesuanManager>.Instance.myRankInfo;
            }
            else
            {
                matchRankLoseTip.text = MonoSingleton<MatchJiesuanManager>.Instance.myRankInfo;
            }
        }
        public void ClearView()
        {
            jiesuanShowGO.SetActive(false);
            victoryGObj.SetActive(false);
            failGObj.SetActive(false);
            xiangqingWindow.SetActive(false);
            xiangqingMask.SetActive(false);
            desc.text = "";

        }

        /// <summary>
        /// The rank and rows are filled first, and jiesuanShowGO only becomes visible in the last
        /// step.
        /// </summary>
        public void UpdateUIJiesuanView()
        {
            titleInfo.SetActive(true);
            SetMatchInfo();
            SetPlayersInfo();
            ShowJiesuanAnimationNew();
        }

        private void SetMatchInfo()
        {
            // One rank label is shown and the other hidden, both carrying myRankInfo.
            if (MonoSingleton<MatchJiesuanManager>.Instance.isWin)
            {
                matchRankWinTxt.text = MonoSingleton<MatchJiesuanManager>.Instance.myRankInfo;
                matchRankWinTxt.gameObject.SetActive(true);
                matchRankLoseTip.gameObject.SetActive(false);
            }
            else
            {
                matchRankLoseTip.text = MonoSingleton<MatchJiesuanManager>.Instance.myRankInfo;
                matchRankLoseTip.gameObject.SetActive(true);
                matchRankWinTxt.gameObject.SetActive(false);
            }
        }

        private void ShowJiesuanAnimationNew()
        {
            if (MonoSingleton<MatchJiesuanManager>.Instance.isWin)
            {
                // The Animator runs only after a win. After a loss it is switched off, although
                // "win" is still set false.
                contentRoot.GetComponent<Animator>().enabled = true;
                contentRoot.GetComponent<Animator>().SetBool("win", true);
                victoryGObj.SetActive(true);
                jiesuanShowGO.SetActive(true);

            }
            else
            {
                contentRoot.GetComponent<Animator>().enabled = false;
                contentRoot.GetComponent<Animator>().SetBool("win", false);
                failGObj.SetActive(true);
                jiesuanShowGO.SetActive(true);
            }
        }

        private Color32 colorPlayer;
        private Color32 colorOtherPlayer;
        private void SetPlayersInfo()
        {
            if (MonoSingleton<MatchJiesuanManager>.Instance.isWin)
            {
                colorPlayer = new Color32(241, 101, 9, 255);
                colorOtherPlayer = new Color32(73, 80, 108, 255);
            }
            else
            {
                colorPlayer = new Color32(53, 131, 234, 255);
                colorOtherPlayer = new Color32(73, 80, 108, 255);
            }
            // listSeat index n is shown in row n as seat n+1. Rows beyond listSeat.Count keep
            // their old text.
            for (int n = 0; n < listSeat.Count; n++)
            {
                int index = n;
                int seatId = n + 1;
                Text txtName = playerInfos[n].Find("txt_name").GetComponent<Text>();
                Text txtInfo = playerInfos[n].Find("txt_info").GetComponent<Text>();
                GameObject imgDizhuLabel = playerInfos[n].Find("dizhu_label").gameObject;
                // The local player's row is highlighted, with the colour set by win or loss, and
                // the other rows use a neutral colour.
                Color32 color = seatId == MonoSingleton<MatchTableManager>.Instance.mySeatId ? colorPlayer : colorOtherPlayer;
                txtName.color = color;
                txtInfo.color = color;

                long score = 0;
                // A null score counts as 0 and so is shown as eliminated.
                if (listSeat[index][0] != null)
                {
                    score = Convert.ToInt64(listSeat[index][0]);
                }


                // Any score above 0 shows "晋级", while 0 or a negative score shows "淘汰". For
                // example, a score of 120 shows "晋级" and a score of 0 shows "淘汰".
                txtInfo.text = (score > 0) ?  "晋级": "淘汰";
                // tableseatDict must hold each drawn seat number. The name is shortened by
                // ConvertLongStr2Short with a limit of 4.
                txtName.text = GameCommon.ConvertLongStr2Short(MonoSingleton<MatchTableManager>.Instance.tableseatDict[seatId].name, 4);
                // The landlord badge is shown only on the row for dizhuSeatId.
                if (seatId == MonoSingleton<MatchTableManager>.Instance.dizhuSeatId)
                {
                    imgDizhuLabel.SetActive(true);
                }
                else
                {
                    imgDizhuLabel.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Builds the landlord's multiplier text as base × call × 2^bomb × bcmulti × doubling ×
        /// chuntian. The doubling factor is the landlord's seatmulti times the sum of the other two
        /// seats' seatmulti. With base 1, call 2, bomb 1, bcmulti 1, chuntian 2 and seatmulti 2 for
        /// the landlord and 2 and 1 for the others, doubling is 2 × 3 = 6 and the text is "48".
        /// </summary>
        private string SetDizhuMulti()
        {
            //炸弹倍数
            int bombmulti = (int)Math.Pow(2, gameWin.stat.bomb);
            //基础倍数
            int basebetmulti = MonoSingleton<MatchTableManager>.Instance.tableInfo.config.basemulti;
            //叫地主倍数
            int callmulti = gameWin.stat.call <= 0 ? 1 : gameWin.stat.call;
            //加倍倍数
            int springmulti = 0;


            if (MonoSingleton<MatchTableManager>.Instance.mySeatId == MonoSingleton<MatchTableManager>.Instance.dizhuSeatId)
            {
                // seatmulti uses seat number minus one as its index.
                springmulti = gameWin.seatmulti[MonoSingleton<MatchTableManager>.Instance.dizhuSeatId - 1] * (gameWin.seatmulti[MonoSingleton<MatchTableManager>.Instance.leftSeatId - 1] + gameWin.seatmulti[MonoSingleton<MatchTableManager>.Instance.rightSeatId - 1]);
            }
            else if (MonoSingleton<MatchTableManager>.Instance.leftSeatId == MonoSingleton<MatchTableManager>.Instance.dizhuSeatId)
            {
                springmulti = gameWin.seatmulti[MonoSingleton<MatchTableManager>.Instance.dizhuSeatId - 1] * (gameWin.seatmulti[MonoSingleton<MatchTableManager>.Instance.mySeatId - 1] + gameWin.seatmulti[MonoSingleton<MatchTableManager>.Instance.rightSeatId - 1]);
            }
            else if (MonoSingleton<MatchTableManager>.Instance.rightSeatId == MonoSingleton<MatchTableManager>.Instance.dizhuSeatId)
            {
                springmulti = gameWin.seatmulti[MonoSingleton<MatchTableManager>.Instance.dizhuSeatId - 1] * (gameWin.seatmulti[MonoSingleton<MatchTableManager>.Instance.leftSeatId - 1] + gameWin.seatmulti[MonoSingleton<MatchTableManager>.Instance.mySeatId - 1]);
            }

            return (basebetmulti *
                    callmulti *
                    bombmulti *
                    gameWin.stat.bcmulti *
                    springmulti *
                    gameWin.stat.chuntian).ToString();
        }

        /// <summary>
        /// Builds a farmer's multiplier text from that farmer's seatMulti and the landlord's
        /// seatmulti. With base 1, call 2, bomb 1, bcmulti 1, chuntian 2, seatMulti 2 and a
        /// landlord seatmulti of 2, the text is 1 × 2 × 2 × 1 × 2 × 2 × 2 = "32".
        /// </summary>
        private string SetNongMinMulti(int seatMulti)
        {
            //炸弹倍数
            int bombmulti = (int)Math.Pow(2, gameWin.stat.bomb);
            //基础倍数
            int basebetmulti = MonoSingleton<MatchTableManager>.Instance.tableInfo.config.basemulti;
            //春天倍数
            int springmulti = gameWin.stat.chuntian;
            //地主加倍倍数
            int dizhuadd = gameWin.seatmulti[MonoSingleton<MatchTableManager>.Instance.dizhuSeatId - 1];
            //叫地主倍数
            int callmulti = gameWin.stat.call <= 0 ? 1 : gameWin.stat.call;
            return (basebetmulti * callmulti * bombmulti * gameWin.stat.bcmulti * seatMulti * springmulti * dizhuadd).ToString();
        }

    }

}
