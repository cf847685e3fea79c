/*
 * Shows a horizontally scrolling list of fan matches taken from
 * FansMatchManager310.anchorLsitResult, together with the player's coin and diamond balances. Each
 * time the view is enabled it requests the list and starts a loop that requests it again every 6
 * seconds. The FansMatchAnchorListChanged event then drives UpdateMatchList, which either shows
 * the empty state, sets up the scroller for the first time, or refreshes it in place. The view is
 * its own scroller delegate and reads the cell count straight from the manager's cached result.
 * Forward and back buttons move the scroll position by a fixed step, and CheckScrollPosition shows
 * or hides them after each scroll change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class UIFansMatchListView310: UIAniBaseView, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// The Delegate of this scroller stays null until the first non-empty list arrives, and
        /// UpdateMatchList uses that to choose between first-time setup and an in-place refresh.
        /// </summary>
        private EnhancedScroller lisAnchor;

        /// <summary>
        /// Template cell. Awake hides it, and GetCellView gets cells from the scroller using it as
        /// the prefab.
        /// </summary>
        private FansMatchItem310 itemPre;

        private UISoundButton btnInfo;

        private UISoundButton btnClose;

        private UISoundButton btnCreate;

        private UISoundButton btnForward;

        private UISoundButton btnBack;

        private UISoundButton btnRank;

        private UISoundButton btnCoin;

        private UISoundButton btnDiamond;

        private Text txtCoin;

        private Text txtDiamond;

        private UISoundButton btnUncreate;

        private GameObject objNoData;

        private Text txtSecret;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// The fields take successive CurrentObject results after Reset, so the order of these
        /// lines must match the order in which the component supplies its objects. Moving one line
        /// shifts every later assignment.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();

            lisAnchor = uiRuntimeComponents.CurrentObject() as EnhancedScroller;
            itemPre = uiRuntimeComponents.CurrentObject() as FansMatchItem310;
            btnInfo = uiRuntimeComponents.CurrentObject() as UISoundButton;
            btnClose = uiRuntimeComponents.CurrentObject() as UISoundButton;
            btnCreate = uiRuntimeComponents.CurrentObject() as UISoundButton;
            btnForward = uiRuntimeComponents.CurrentObject() as UISoundButton;
            btnBack = uiRuntimeComponents.CurrentObject() as UISoundButton;
            btnRank = uiRuntimeComponents.CurrentObject() as UISoundButton;
            btnCoin = uiRuntimeComponents.CurrentObject() as UISoundButton;
            btnDiamond = uiRuntimeComponents.CurrentObject() as UISoundButton;
            txtCoin = uiRuntimeComponents.CurrentObject() as Text;
            txtDiamond = uiRuntimeComponents.CurrentObject() as Text;
            btnUncreate = uiRuntimeComponents.CurrentObject() as UISoundButton;
            objNoData = uiRuntimeComponents.CurrentObject() as GameObject;
            txtSecret = uiRuntimeComponents.CurrentObject() as Text;

        }

        /// <summary>
        /// The create, forward and back buttons start hidden. UpdateMatchList and
        /// CheckScrollPosition show them once list data decides they apply.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            this.btnClose.AddListener(this.OnbtnCloseClicked);
            this.btnCreate.AddListener(this.OnbtnCreateClicked);
            this.btnUncreate.AddListener(this.OnbtnUncreateClicked);
            this.btnRank.AddListener(this.OnbtnRankClicked);
            this.itemPre.gameObject.SetActiveEx(false);
            this.btnCoin.AddListener(this.OnbtnCoinClicked);
            this.btnDiamond.AddListener(this.OnbtnDiamondClicked);
            this.btnInfo.AddListener(this.OnbtnInfoClicked);
            this.btnForward.AddListener(this.OnbtnForwardClicked);
            this.btnBack.AddListener(this.OnbtnBackClicked);
            this.lisAnchor.ScrollRect.onValueChanged.AddListener(this.OnlisAnchorValueChanged);
            this.btnCreate.gameObject.SetActiveEx(false);
            this.btnForward.gameObject.SetActiveEx(false);
            this.btnBack.gameObject.SetActiveEx(false);
        }
        private void Start()
        {
            this.rectTransform.anchoredPosition3D = new Vector3(0, 0, -500);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Running SetView on every enable means each reopening of the window re-requests the
            // list and starts a new polling coroutine.
            this.SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventID.FansMatchAnchorListChanged, this.UpdateMatchList);
            EventCenter.Instance.Register(EventID.UPDATE_USER_ASSETS, this.UpdateUserTopAssets);
        }
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventID.FansMatchAnchorListChanged, this.UpdateMatchList);
            EventCenter.Instance.Unregister(EventID.UPDATE_USER_ASSETS, this.UpdateUserTopAssets);
        }

        private void UpdateMatchList()
        {
            FansMatchList310 result = DDZ.MonoSingleton<FansMatchManager310>.Instance.anchorLsitResult;
            // Only an anchor result shows the create button. A null result hides it.
            btnCreate.gameObject.SetActiveEx(result != null && result.isAnchor);

            // Null, a missing list and an empty list are all treated as no data: the scroller is
            // cleared, the arrows are hidden and the passphrase text is blanked.
            if (result == null || result.matchList == null || result.matchList.Count == 0)
            {
                this.lisAnchor.ClearAll();
                this.objNoData.SetActiveEx(true);
                this.btnForward.gameObject.SetActiveEx(false);
                this.btnBack.gameObject.SetActiveEx(false);
                this.txtSecret.text = null;
                return;
            }

            // A non-null Delegate means the scroller was set up by an earlier call, so it is
            // refreshed in place and the arrows are rechecked. Otherwise the coroutine assigns the
            // delegate.
            if (this.lisAnchor.Delegate != null)
            {
                this.lisAnchor.AddData();
                this.lisAnchor.RefreshActiveCellViews();
                this.CheckScrollPosition();
            }
            else
                this.StartCoroutine(this.IEInitScroller());

            this.objNoData.SetActiveEx(false);
            // The passphrase comes from the first match owned by the current player whose state is
            // still below STATE_RANKING. For example, if the player's only match has reached
            // ranking, secret stays null and the label is emptied.
            string secret = null;
            foreach (FansMatchInfo310 item in result.matchList)
            {
                if (item.anchorId == UserData.Instance.userId && item.state < GlobalDefine.FansMatchState.STATE_RANKING)
                {
                    secret = "报名口令：<color=#FFE952>" + item.secret + "</color>";
                    break;
                }
            }
            txtSecret.text = secret;
        }

        /// <summary>
        /// The delegate is assigned first, and the check waits two frames so that ScrollSize is
        /// read after the scroller has processed the new delegate. Checking at once could show the
        /// arrows for an unfilled list.
        /// </summary>
        private IEnumerator IEInitScroller()
        {
            this.lisAnchor.Delegate = this;

            yield return null;
            yield return null;

            this.CheckScrollPosition();
        }

        /// <summary>
        /// Handles UPDATE_USER_ASSETS using the same number formatting as SetView.
        /// </summary>
        private void UpdateUserTopAssets()
        {
            txtCoin.text = DDZ.GameCommon.ConvertLongNum2DisplayStr(DDZ.UserData.Instance.chip);
            txtDiamond.text = DDZ.GameCommon.ConvertLongNum2DisplayStr(DDZ.UserData.Instance.diamond);
        }

        private void SetView()
        {
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchList();
            txtCoin.text = DDZ.GameCommon.ConvertLongNum2DisplayStr(DDZ.UserData.Instance.chip);
            txtDiamond.text = DDZ.GameCommon.ConvertLongNum2DisplayStr(DDZ.UserData.Instance.diamond);
            this.StartCoroutine(this.IEUpdate());
        }

        private void OnbtnCloseClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchListView310>();
            DDZ.MonoSingleton<DDZ.UI.LobbyMgr>.Instance.OpenLobbyView(DDZ.UI.AfterLobbyOpenAction.Null);
        }

        private void OnbtnCreateClicked()
        {
            // With no cached result yet, the click does nothing.
            if (MonoSingleton<FansMatchManager310>.Instance.anchorLsitResult == null) return;

            // UpdateMatchList allows matchList to be null; a null list means the player has no
            // match.
            List<FansMatchInfo310> matchList = MonoSingleton<FansMatchManager310>.Instance.anchorLsitResult.matchList;
            FansMatchInfo310 match = matchList == null ? null : matchList.Find((FansMatchInfo310 i) =>
            {
                return i.anchorId == UserData.Instance.userId;
            });
            // A new match is allowed when the player owns none, or when their match's state is
            // past STATE_BEGIN. Otherwise a tip says only one match can run at a time.
            if (match == null || match.state > GlobalDefine.FansMatchState.STATE_BEGIN)
            {
                MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchSettings();
            }
            else
            {
                GameCommon.ShowTips("只能同时开一场比赛，请在上场比赛结束再开启下一场比赛");
            }
        }

        private void OnbtnUncreateClicked()
        {
        }

        private void OnbtnRankClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFansMatchRankListView310>();
        }

        private void OnbtnCoinClicked()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
        }

        private void OnbtnDiamondClicked()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
        }

        private void OnbtnInfoClicked()
        {
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchRules("");
        }

        private void OnbtnForwardClicked()
        {
            // The step is 273 units forward, capped at content width minus 1098. For example,
            // position 900 with content width 2000 gives max 902, so the result is 902 rather than
            // 1173.
            float to = this.lisAnchor.ScrollPosition + 273f;
            float max = this.lisAnchor.ScrollRect.content.sizeDelta.x - 1098;
            if (to > max) to = max;
            this.lisAnchor.ScrollPosition = to;
        }

        private void OnbtnBackClicked()
        {
            // Stepping back is floored at the start. For example, 200 - 273 = -73 becomes 0.
            float to = this.lisAnchor.ScrollPosition - 273f;
            if (to < 0) to = 0;
            this.lisAnchor.ScrollPosition = to;
        }

        private void OnlisAnchorValueChanged(Vector2 val)
        {
            this.CheckScrollPosition();
        }

        /// <summary>
        /// A 10-unit margin applies at both ends. With ScrollSize 900, position 895 hides forward,
        /// and position 5 hides back.
        /// </summary>
        private void CheckScrollPosition()
        {
            this.btnForward.gameObject.SetActiveEx(this.lisAnchor.ScrollPosition < this.lisAnchor.ScrollSize - 10);
            this.btnBack.gameObject.SetActiveEx(this.lisAnchor.ScrollPosition > 10);
        }

        /// <summary>
        /// Polls every 6 seconds without end. A tick is skipped while UIFansMatchReadyView310 is
        /// active, so the list is not refreshed behind that window.
        /// </summary>
        private IEnumerator IEUpdate()
        {
            while (true)
            {
                yield return new WaitForSeconds(6f);
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFansMatchReadyView310>())
                {
                    MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchList();
                }
            }
        }

        /// <summary>
        /// The count is read live from the manager, so it follows whatever result is cached at that
        /// moment. It is 0 when there is none.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            FansMatchList310 result = DDZ.MonoSingleton<FansMatchManager310>.Instance.anchorLsitResult;
            if (result != null && result.matchList != null)
            {
                return result.matchList.Count;
            }
            return 0;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 295;
        }

        /// <summary>
        /// The cell is given only its data index, so FansMatchItem310 must look up its own match
        /// data. It is activated because the template it comes from is hidden.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            FansMatchItem310 itemView = scroller.GetCellView(this.itemPre) as FansMatchItem310;
            itemView.gameObject.SetActiveEx(true);
            itemView.SetData(dataIndex);
            return itemView;
        }

    }

}
