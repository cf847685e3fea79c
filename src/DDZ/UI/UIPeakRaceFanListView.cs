/*
 * Shows the peak race fan ranking as a paged list plus a row for the current user. Enabling the
 * view resets paging and asks PeakRaceMgr for page 1. Each HTTPPeakMatchFanRankList event hands a
 * page to UpdateRankList, which reloads the list on the first non-empty response after enabling
 * and appends pages after that. The HTTPPeakMatchFanRankListNextPage event drives
 * RankListNextPage, which requests further pages until totalPage is reached; totalPage's -1 value
 * marks that no page has been loaded yet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class UIPeakRaceFanListView : UIAniBaseView
    {

        /// <summary>
        /// RegisterButton replaces this with the UIRuntimeComponents list itself, so both names
        /// refer to one list and UnRegisterButton's Clear empties the component's list as well.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        private enum MButtonEventID
        {
            btn_close = 1
        }

        private int totalPage = -1;
        private int curPage = 1;

        private GameObject tabContent;
        private PeakRaceRankingListComponent lisAnchor;
        private PeakRaceRankingListItem myNode;
        private GameObject noData;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Fields are bound from successive CurrentObject calls after Reset, so this line order
            // decides which entry each field gets; an entry of another type yields null through
            // the as cast.
            var components = this.gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            tabContent = components.CurrentObject() as GameObject;
            lisAnchor = components.CurrentObject() as PeakRaceRankingListComponent;
            myNode = components.CurrentObject() as PeakRaceRankingListItem;
            noData = components.CurrentObject() as GameObject;
        }

        private void RegisterButton()
        {
            var components = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = components.ButtonList;
            // Since ButtonList is now the component's own list, AddButtonListener finds each
            // button already present and only replaces its listeners.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backward because RemoveButtonListener removes each button from this same list;
            // a forward loop would skip the item after each removal.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                RemoveButtonListener(btn);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first keeps repeated registration from stacking several OnButtonClick
                // handlers on one button.
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        #region Mono

        protected override void Awake()
        {
            base.Awake();
            RegisterButton();

            // The list background and the user's own row stay hidden until a non-empty first page
            // arrives.
            lisAnchor.GetComponent<Image>().SetActiveEx(false);
            myNode.gameObject.SetActiveEx(false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Requests curPage; both paging fields are reset here, so reopening a pooled view
            // reloads the board from the first page.
            curPage = 1;
            totalPage = -1;
            PeakRaceMgr.Instance.SendPeakMatchFanRankList(curPage);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        #endregion

        #region Event

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventType.HTTPPeakMatchFanRankList, UpdateRankList);
            EventCenter.Instance.Register(EventType.HTTPPeakMatchFanRankListNextPage, RankListNextPage);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventType.HTTPPeakMatchFanRankList, UpdateRankList);
            EventCenter.Instance.Unregister(EventType.HTTPPeakMatchFanRankListNextPage, RankListNextPage);
        }

        private void UpdateRankList(System.Object obj)
        {
            var data = obj as PeakRaceRankListData;

            // An empty first page returns before totalPage is set, so the next response is again
            // handled as a first page. RankListNextPage then sends nothing, because curPage 1 is
            // not below -1.
            if (totalPage < 0)
            {
                //无上榜数据
                if (data.rankList == null || data.rankList.Count == 0)
                {
                    lisAnchor.GetComponent<Image>().SetActiveEx(false);
                    myNode.gameObject.SetActiveEx(false);
                    noData.SetActiveEx(true);
                    return;
                }

                totalPage = data.totalPage;
                lisAnchor.ReloadData(data.rankList, data.perPageCount, PeakRaceRankListType.FanRankList);
                lisAnchor.GetComponent<Image>().SetActiveEx(true);
                myNode.gameObject.SetActiveEx(true);
                // Rank and score come from the response; the avatar and name come from UserData.
                myNode.SetData(data.rank, UserData.Instance.purl, UserData.Instance.userName, data.score, PeakRaceRankListType.FanRankList);
                noData.SetActiveEx(false);
            }
            else
            {
                lisAnchor.AddData(data.rankList, data.page);
            }
        }

        private void RankListNextPage()
        {
            // Example with totalPage 3: successive calls request page 2, then page 3, and any
            // later call sends nothing.
            if (curPage < totalPage)
            {
                curPage++;
                PeakRaceMgr.Instance.SendPeakMatchFanRankList(curPage);
            }
        }

        #endregion

        #region OnButtonClick

        public override void OnButtonClick(MButton mButton)
        {
            // The base handler runs before the repeat-click guard, so it also sees clicks that are
            // ignored below.
            base.OnButtonClick(mButton);
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    DDZUIMgr.Instance.CloseWindow<UIPeakRaceFanListView>(true);
                    Resources.UnloadUnusedAssets();
                    break;
            }
        }

        #endregion
    }
}
