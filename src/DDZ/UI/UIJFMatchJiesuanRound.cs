/*
 * Shows the settlement panel for one round of a match table. Each time the view is enabled it
 * reads the latest round result from MatchTableManager and collects the non-null seat arrays. It
 * then hides every panel and rebuilds the rank line, the player rows and the win or loss state.
 * Whether the round was won, and the rank text, come from MatchJiesuanManager. The rank text is
 * rewritten whenever UPDATE_MINE_INFO fires while the listener is registered. initView must have
 * run before any refresh, because every step writes through the transforms and texts it looks up.
 */
using System;
using System.Collections.Generic;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIJFMatchJiesuanRound : UIBaseView
    {

        /// <summary>
        /// Round result, fetched again on every enable. The two multiplier helpers read its stat
        /// and seatmulti values.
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
        /// One entry per non-null seat of the round result, in seat1..seat4 order. Element 0 is
        /// read as the score and element 1 as the chip change.
        /// </summary>
        private List<List<object>> listSeat = new List<List<object>>();

        private GameObject xiangqingWindow;
        private GameObject xiangqingMask;

        private Text desc;
        Transform buttonReturnGobj = null;
        public override void OnAddListener()
        {
            base.OnAddListener();
            // Lets a later rank update reach the panel while it stays open. OnRemoveListener drops
            // the same handler, so the two must stay paired.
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
            // Rows are kept in child order, so child n becomes the row for seat n+1 in
            // SetPlayersInfo. The number of children caps how many seats can be drawn.
            for (int i = 0; i < playerInfosParent.childCount; i++)
            {
                playerInfos.Add(playerInfosParent.GetChild(i));
            }
            buttonReturnGobj = contentRoot.Find("return");
            GameCommon.RegisterButtonClickEvent(buttonReturnGobj, OnClickBtnReturn, true);

            xiangqingWindow = contentRoot.Find("xiangqing").gameObject;
            desc = xiangqingWindow.transform.Find("desc").GetComponent<Text>();
            xiangqingMask = contentRoot.Find("xiangqing_mask").gameObject;
            // The close button hides the details window and its mask together, the same pair that
            // ClearView resets.
            contentRoot.Find("xiangqing/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>().onClick.AddListener(() => {
                xiangqingWindow.SetActive(false);
                xiangqingMask.SetActive(false);
            });
        }
        private void OnClickBtnReturn(Button btn)
        {
            // 点击返回大厅时，等待与ws断开，再切换场景
            EventCenter.Instance.SendEvent(SM.EventIds.EventId.START_BACK_HALL);
            // Closes this window by its type through DDZUIMgr, right after the hall event is
            // raised.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJFMatchJiesuanRound>();

        }

        protected override void OnEnable()
        {
            base.OnEnable();
            gameWin = MonoSingleton<MatchTableManager>.Instance.gameWinData;
            // Emptied first so that enabling the panel again does not append the new round's seats
            // after the previous round's seats.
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
            // Every panel is hidden before UpdateUIJiesuanView turns the matching ones back on.
            // Without this, a victory panel from a previous showing could stay visible after a
            // loss.
            ClearView();
            UpdateUIJiesuanView();

        }
        /// <summary>
        /// Only the text is written here. Which of the two labels is visible stays as SetMatchInfo
        /// left it.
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
        /// <summary>
        /// Puts the view into its all-hidden state and empties the details text. It does not touch
        /// the player rows.
        /// </summary>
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
        /// Fills the rank text and the player rows before ShowJiesuanAnimationNew makes
        /// jiesuanShowGO visible, so the content is ready when it appears.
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
            // Exactly one of the two rank labels is shown, chosen by isWin, and it receives the
            // same myRankInfo text either way.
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
                // On a win the Animator is enabled with "win" set true. On a loss it is disabled,
                // so "win" is still written false but nothing plays from it.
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
            if(MonoSingleton<MatchJiesuanManager>.Instance.isWin)
            {
                 colorPlayer = new Color32(241, 101, 9, 255);
                 colorOtherPlayer = new Color32(73, 80, 108, 255);
            }
            else
            {
                colorPlayer = new Color32(53, 131, 234, 255);
                colorOtherPlayer = new Color32(73, 80, 108, 255);
            }
            // Entry n of listSeat is drawn in row n and treated as seat n+1, so positions in
            // listSeat are taken as seat numbers. Rows past listSeat.Count are not rewritten.
            for (int n = 0; n < listSeat.Count; n++)
            {
                Text txtName = playerInfos[n].Find("txt_name").GetComponent<Text>();
                Text txtPoint = playerInfos[n].Find("txt_point").GetComponent<Text>();
                Text txtChip = playerInfos[n].Find("txt_chip").GetComponent<Text>();
                GameObject imgDizhuLabel = playerInfos[n].Find("dizhu_label").gameObject;
                // The local player's row gets the highlight colour and the other rows a neutral colour. The win and
                // loss palettes differ only in the highlight.
                Color32 color = n + 1 == MonoSingleton<MatchTableManager>.Instance.mySeatId ? colorPlayer : colorOtherPlayer;
                txtName.color = color;
                txtPoint.color = color;
                txtChip.color = color;
                int seatId = n + 1;
                int index = n;
                long score = 0;
                // A null score or chip entry is shown as 0. Otherwise the boxed value goes through
                // Convert.ToInt64 before GameCommon formats it.
                if (listSeat[index][0] != null)
                {
                    score = Convert.ToInt64(listSeat[index][0]);
                }
                long pay = 0;
                if (listSeat[index][1] != null)
                {
                    pay = Convert.ToInt64(listSeat[index][1]);
                }
                txtPoint.text = GameCommon.ConvertLongNum2DisplayStrNew(score);
                txtChip.text = GameCommon.ConvertLongNum2DisplayStrNew(pay);
                // The name is looked up in tableseatDict by seat number, so every drawn seat needs
                // an entry there.
                txtName.text = GameCommon.ConvertLongStr2Short(MonoSingleton<MatchTableManager>.Instance.tableseatDict[seatId].name, 4);
                // The landlord badge appears only on the row whose seat number equals dizhuSeatId
                // and is hidden on all the others.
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
        /// Returns the landlord's total multiplier as text: base × call × 2^bomb × bcmulti ×
        /// doubling term × chuntian. The doubling term is the landlord's seatmulti times the sum of
        /// the two other seats' seatmulti. For example, with base 2, call 3, bomb 2, bcmulti 1,
        /// chuntian 1 and seatmulti [2,1,1] with the landlord in seat 1, the term is 2 × (1+1) = 4
        /// and the result is "96".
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
                // seatmulti is indexed by seat number minus one, so seat ids are expected to run
                // from 1.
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
        /// Returns a farmer's multiplier as text. The caller passes that farmer's own seatmulti,
        /// and the landlord's seatmulti is a separate factor. With base 2, call 3, bomb 2, bcmulti
        /// 1, chuntian 1, seatMulti 1 and a landlord seatmulti of 2, the result is 2 × 3 × 4 × 1 ×
        /// 1 × 1 × 2 = "48".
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
