/*
 * Shows a player's fans-match result screen in one of four states chosen by ViewData.openType:
 * waiting on other tables, final rank with a podium ceremony, ranked list, or elimination. It
 * switches between the objWaiting, objRank and objRankList panels and reads its numbers from
 * FansMatchManager310. Events then drive the later steps: table refreshes update the waiting text,
 * match end switches to the rank panel, and reward events play the chest animation and turn the
 * claim button into a return button. OnClose reopens the lobby and clears the manager's match
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using System;
using UnityEngine.Events;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class UIFansMatchSettlementView310 : UIBaseView, IEnhancedScrollerDelegate
    {
        GameObject objRank;
        GameObject objRankList;
        GameObject objWaiting;
        UISoundButton btnClaim;
        GameObject rolePos;
        Text leftTable;
        Text curRank;
        Text myRank;
        UISoundButton btnRank;
        GameObject objCenter;
        UISoundButton btnBack;
        Text txtClaim;

        EnhancedScroller lisRank;
        FansMatchSettlementRankItem310 itemNode;
        FansMatchSettlementRankItem310 myNode;
        GameObject objCrown;
        Text txtComment;
        Animator aniBox;
        GameObject objCeremony;
        GameObject rolePos1;
        GameObject rolePos2;
        GameObject rolePos3;
        GameObject objBox;

        int totalPage = -1;
        int perPageCount = 5;
        int claimState = 0;//0领取，1返回
        /// <summary>
        /// Stays 0 until the rank list is first shown; ChangeToRankList uses it to set up the
        /// scroller only once.
        /// </summary>
        int curPage;

        /// <summary>
        /// Controller of the player's own model, loaded in SetView. ShowRewardAni's delayed
        /// callback uses it to pose the model, so that load must finish before the callback fires.
        /// </summary>
        RoleController roleController;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Each CurrentObject call after Reset yields the next registered object, so these
            // assignments must keep the component's object order.
            var uiRComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRComponents.Reset();
            objRank = uiRComponents.CurrentObject() as GameObject;
            objRankList = uiRComponents.CurrentObject() as GameObject;
            objWaiting = uiRComponents.CurrentObject() as GameObject;
            btnClaim = uiRComponents.CurrentObject() as UISoundButton;
            rolePos = uiRComponents.CurrentObject() as GameObject;
            leftTable = uiRComponents.CurrentObject() as Text;
            curRank = uiRComponents.CurrentObject() as Text;
            myRank = uiRComponents.CurrentObject() as Text;
            btnRank = uiRComponents.CurrentObject() as UISoundButton;
            objCenter = uiRComponents.CurrentObject() as GameObject;
            btnBack = uiRComponents.CurrentObject() as UISoundButton;
            txtClaim = uiRComponents.CurrentObject() as Text;
            lisRank = uiRComponents.CurrentObject() as EnhancedScroller;
            itemNode = uiRComponents.CurrentObject() as FansMatchSettlementRankItem310;
            myNode = uiRComponents.CurrentObject() as FansMatchSettlementRankItem310;
            objCrown = uiRComponents.CurrentObject() as GameObject;
            txtComment = uiRComponents.CurrentObject() as Text;
            aniBox = uiRComponents.CurrentObject() as Animator;
            objCeremony = uiRComponents.CurrentObject() as GameObject;
            rolePos1 = uiRComponents.CurrentObject() as GameObject;
            rolePos2 = uiRComponents.CurrentObject() as GameObject;
            rolePos3 = uiRComponents.CurrentObject() as GameObject;
            objBox = uiRComponents.CurrentObject() as GameObject;
        }

        protected override void Awake()
        {
            base.Awake();
            btnRank.AddListener(OnbtnRankClicked, true);
            btnBack.AddListener(OnbtnBackClicked, true);
            btnClaim.AddListener(OnbtnClaimClicked, true);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            DDZUIMgr.Instance.CloseWindow<UIFansMatchReviveView310>();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            // openType selects the state in SetView; the cast assumes the window was opened with
            // this class's ViewData.
            var data = viewData as ViewData;
            var openType = data.openType;
            SetView(openType);
        }
        #region event
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_MATCHEND, OnMatchEnd);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_RECEIVEREWARD, OnReceiveReward);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_REWARDHASRECEIVED, OnRewardHasReceived);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH_TABLESHOW_REFRESH, RefreshWaitingData);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_MATCHEND, OnMatchEnd);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_RECEIVEREWARD, OnReceiveReward);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_REWARDHASRECEIVED, OnRewardHasReceived);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH_TABLESHOW_REFRESH, RefreshWaitingData);
        }
        #endregion
        /// <summary>
        /// Values 0 to 3 pick a state; any other value leaves the panels as they were. In every
        /// case the player's model is loaded and the match's other result windows are closed if
        /// still active.
        /// </summary>
        private void SetView(int type)
        {
            switch (type)
            {
                case 0://等待桌数减少
                    ChangeToWaiting();
                    break;
                case 1://比赛结束
                    OnMatchEnd();
                    break;
                case 2://等待排行
                    ChangeToRankList();
                    break;
                case 3://淘汰
                    ChangeToEliminate();
                    break;
            }
            // Loads the player's own role under rolePos. Once it is loaded, the canvas sort order
            // is recomputed, the model is scaled by 300 and turned 180 degrees about Y, and its
            // RoleController is kept for later poses.
            GameCommon.LoadRole2D(rolePos.transform, UserData.Instance.roleId, (_go) =>
            {
                gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                _go.transform.localScale = new Vector3(300, 300, 300);
                _go.transform.localEulerAngles = new Vector3(0, 180, 0);
                roleController = _go.GetComponent<RoleController>();
            }, false, true, true);
            if (DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD_FansMatch310>())
                DDZUIMgr.Instance.CloseWindow<UIJiesuanJD_FansMatch310>();
            if (DDZUIMgr.Instance.GetWindowActive<UIJiesuanDarkCard>())
                DDZUIMgr.Instance.CloseWindow<UIJiesuanDarkCard>();
        }

        private void ChangeToWaiting()
        {
            objWaiting.SetActiveEx(true);
            objRank.SetActiveEx(false);
            objRankList.SetActiveEx(false);
            btnClaim.gameObject.SetActiveEx(false);
            RefreshWaitingData();
        }

        /// <summary>
        /// Also called by the table-refresh event. When fansMatchTableShow is null, the texts keep
        /// their last values.
        /// </summary>
        private void RefreshWaitingData()
        {
            var result = MonoSingleton<FansMatchManager310>.Instance.fansMatchTableShow;
            if (result != null)
            {
                leftTable.text = string.Format("还剩<color=yellow>{0}</color>桌正在对局中，请稍候…", result.leftTable);
                curRank.text = string.Format("当前排名 <color=yellow>{0}</color>/{1}", result.rank, result.totalCount);
            }           
        }

        private void ChangeToRank()
        {
            objWaiting.SetActiveEx(false);
            objRank.SetActiveEx(true);
            objRankList.SetActiveEx(false);
            btnClaim.gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// Shows the final rank from endResult, with the crown only for rank 1. A rank beyond the
        /// number of topPlayers switches the claim button to returning: with 10 top players, rank
        /// 11 gets no claim while rank 10 keeps it.
        /// </summary>
        private void SetRankData()
        {
            var result = MonoSingleton<FansMatchManager310>.Instance.endResult;
            SetMyRank(result.rank);
            objCrown.SetActiveEx(result.rank == 1);
            if (result.rank > result.topPlayers.Count)
            {
                txtClaim.text = "返回大厅";
                claimState = 1;
            }
        }

        /// <summary>
        /// Sets up the list only on the first visit, while curPage is still 0. Later visits only
        /// switch panels, so the list keeps its earlier contents.
        /// </summary>
        private void ChangeToRankList()
        {
            objWaiting.SetActiveEx(false);
            objRank.SetActiveEx(false);
            objRankList.SetActiveEx(true);
            btnClaim.gameObject.SetActiveEx(true);
            if (curPage < 1)
            {
                curPage = 1;
                SetRankList();
            }
        }

        /// <summary>
        /// Eliminated players get no rank-list button and no reward claim; the button always
        /// returns to the lobby.
        /// </summary>
        private void ChangeToEliminate()
        {
            objWaiting.SetActiveEx(false);
            objRank.SetActiveEx(true);
            objRankList.SetActiveEx(false);
            btnClaim.gameObject.SetActiveEx(true);
            btnRank.gameObject.SetActiveEx(false);
            txtClaim.text = "返回大厅";
            claimState = 1;
            var result = MonoSingleton<FansMatchManager310>.Instance.endResult;
            SetMyRank(result.rank);
            objCrown.SetActiveEx(result.rank == 1);
        }

        /// <summary>
        /// The font size drops from 32 to 22 once the rank reaches 100, so rank 99 uses 32 and rank
        /// 100 uses 22.
        /// </summary>
        private void SetMyRank(int rank)
        {
            myRank.text = string.Format("第{0}名", rank);
            if (rank < 100)
                myRank.fontSize = 32;
            else
                myRank.fontSize = 22;
        }

        /// <summary>
        /// Opens the ceremony window and sets LobbyMgr.needChangeLayerOrder while it runs. It loads
        /// up to three top players into rolePos1 to rolePos3, each playing its win animation, and
        /// skips podium slots beyond topPlayers.Count.
        /// </summary>
        private void ShowRewardAni(FansMatchEndResult310 result)
        {
            LobbyMgr.Instance.needChangeLayerOrder = true;
            DDZUIMgr.Instance.OpenWindow<UIFansMatchCeremonyView310>();
            objCeremony.SetActiveEx(true);
            if (result.topPlayers.Count > 0)
            {
                GameCommon.LoadRole2D(rolePos1.transform, result.topPlayers[0].roleId, (go) =>
                {
                    go.GetComponent<RoleController>().PlayWin(0);
                }, false, true, true);
            }
            if (result.topPlayers.Count > 1)
            {
                GameCommon.LoadRole2D(rolePos2.transform, result.topPlayers[1].roleId, (go) =>
                {
                    go.GetComponent<RoleController>().PlayWin(0);
                }, false, true, true);
            }
            if (result.topPlayers.Count > 2)
            {
                GameCommon.LoadRole2D(rolePos3.transform, result.topPlayers[2].roleId, (go) =>
                {
                    go.GetComponent<RoleController>().PlayWin(0);
                }, false, true, true);
            }
            // After 8 seconds the ceremony is torn down, and the player's own pose and comment are
            // chosen by rank: 1 to 3 win, up to topPlayers.Count idle, anything beyond that loses.
            // With 8 top players, rank 5 idles and rank 9 loses. The top-three test comes first,
            // so rank 3 wins even when fewer players are listed.
            Timer.DelayCallBack(8f, _ =>
            {
                LobbyMgr.Instance.needChangeLayerOrder = false;
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchCeremonyView310>(true);
                objCeremony.SetActiveEx(false);
                var endResult = result;
                if (endResult.rank <= 3)
                {
                    roleController.PlayWin(0);
                    txtComment.text = "你的牌技已超神入化、无懈可击，你才是真正的牌场高手！";
                }
                else if(endResult.rank <= endResult.topPlayers.Count)
                {
                    roleController.PlayIdle();
                    txtComment.text = "神机妙算，牌风独特，你的牌打的也太好了！";
                }
                else
                {
                    roleController.PlayLose(0);
                    txtComment.text = "别灰心，胜败乃兵家常事，下次再接再厉。";
                }
            });
        }

        /// <summary>
        /// The order matters: the rank panel and claim state are set first, then the ceremony
        /// starts, then the auto-close countdown begins.
        /// </summary>
        private void OnMatchEnd()
        {
            ChangeToRank();
            SetRankData();
            ShowRewardAni(MonoSingleton<FansMatchManager310>.Instance.endResult);
            StartCoroutine(IEAutoClose());
        }

        IEnumerator IEAutoClose()
        {
            // After 570 seconds, which is nine and a half minutes, the view returns to the lobby
            // even if the player never pressed a button.
            yield return new WaitForSeconds(570);
            OnClose();
        }

        /// <summary>
        /// The event payload must be a FansMatchReceiveRewardResult310; its chip amount is shown
        /// once the chest animation ends.
        /// </summary>
        private void OnReceiveReward(object obj)
        {
            var data = obj as FansMatchReceiveRewardResult310;
            StartCoroutine(OpenBoxAni(data.chip));
        }

        /// <summary>
        /// Plays the chest's idle state for 0.5 seconds and its open state for 1.67 seconds, then
        /// hides the chest. It then opens the reward popup for the chips under the user:chip key
        /// and switches the claim button to returning.
        /// </summary>
        IEnumerator OpenBoxAni(long chip)
        {
            objBox.SetActiveEx(true);
            aniBox.gameObject.SetActiveEx(true);
            aniBox.Play("DDZ_7_QKDS_Baoxiang_idea");
            yield return new WaitForSeconds(0.5f);
            aniBox.Play("DDZ_7_QKDS_Baoxiang_open");
            yield return new WaitForSeconds(1.67f);
            aniBox.gameObject.SetActiveEx(false);
            objBox.SetActiveEx(false);
            UIRewardPopupsMgr.Instance.OpenWindowNormal(new List<RewardItem>() { new RewardItem("user:chip", chip) });
            txtClaim.text = "返回大厅";
            claimState = 1;
        }

        /// <summary>
        /// The reward for this match was already taken, so only the return option is left.
        /// </summary>
        private void OnRewardHasReceived()
        {
            txtClaim.text = "返回大厅";
            claimState = 1;
        }

        /// <summary>
        /// The scroller gets this view as its delegate only when topPlayers exists, so the cell
        /// callbacks below can safely index topPlayers. myNode shows the player's own row with
        /// rank, nickname, score, wt and pt.
        /// </summary>
        private void SetRankList()
        {
            var result = MonoSingleton<FansMatchManager310>.Instance.endResult;
            if (result.topPlayers != null)
            {
                lisRank.Delegate = this;
                myNode.SetData(result.rank, result.nickname, result.score, result.wt, result.pt);
            }
        }

        private void OnbtnRankClicked()
        {
            ChangeToRankList();
        }

        private void OnbtnBackClicked()
        {
            ChangeToRank();
        }

        /// <summary>
        /// With claimState 0, the button asks the server for this match's reward, and the result
        /// arrives through the reward events. Any other value returns to the lobby.
        /// </summary>
        private void OnbtnClaimClicked()
        {
            if (claimState == 0)
            {
                MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchReceiveReward(MonoSingleton<FansMatchManager310>.Instance.endResult.matchId);
            }
            else
            {
                OnClose();
            }
        }

        /// <summary>
        /// Opens the lobby and nulls the table info, waiting, end and revive results held by the
        /// manager singletons, and clears isFansMatchMode.
        /// </summary>
        private void OnClose()
        {
            LobbyMgr.Instance.OpenLobbyView();
            MonoSingleton<FansMatchJDManager310>.Instance.tableInfo = null;
            MonoSingleton<FansMatchManager310>.Instance.waitingResult = null;
            MonoSingleton<FansMatchManager310>.Instance.endResult = null;
            MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode = false;
            MonoSingleton<FansMatchManager310>.Instance.reviveStartResult = null;
        }

        #region rank
        /// <summary>
        /// The cell count equals topPlayers.Count. This is reached only after SetRankList has set
        /// the delegate, which it does only when topPlayers is not null.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return MonoSingleton<FansMatchManager310>.Instance.endResult.topPlayers.Count;
        }

        /// <summary>
        /// Every rank row has the same fixed height of 76.
        /// </summary>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 76.0f;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Cells come from the scroller with itemNode as the template. Each is filled with the
            // topPlayers entry at dataIndex, which is the data position rather than the on-screen
            // cell position.
            FansMatchSettlementRankItem310 cellView = scroller.GetCellView(itemNode) as FansMatchSettlementRankItem310;
            cellView.gameObject.SetActiveEx(true);
            cellView.SetData(MonoSingleton<FansMatchManager310>.Instance.endResult.topPlayers[dataIndex]);
            return cellView;
        }
        #endregion

        void Update()
        {
        }

        /// <summary>
        /// openType takes the values handled by SetView's switch, 0 to 3.
        /// </summary>
        public class ViewData : UIBaseViewData
        {
            public int openType;
            public override void ClearData()
            {
            }
        }
    }
}
