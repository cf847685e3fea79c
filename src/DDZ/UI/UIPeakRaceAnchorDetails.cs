/*
 * Anchor detail window for the peak race with two tabs: an anchor profile with three gift buttons,
 * and a paged list of that anchor's fans. InitUi pulls widget references from UIRuntimeComponents,
 * Awake builds the tab toggles, gift items and effect templates from them, and InitViewByData
 * fills the profile and stores the anchor id that later gift sends and fan-list requests use.
 * Sending a gift goes out through PeakRaceMgr; the result arrives as an EventCenter message, which
 * starts a fly animation, a pooled hit effect on the avatar, stat updates and a batched reward
 * popup. Fan-list pages also arrive as messages and are either loaded as the first page or
 * appended to the list.
 */
using DG.Tweening;
using FMODUnity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIPeakRaceAnchorDetails : UIAniBaseView
    {
        /// <summary>
        /// Event ids matched against MButton.eventID in OnButtonClick.
        /// </summary>
        private enum MButtonEventID
        {
            btn_close = 1,
        }

        private List<MButton> ButtonList = new List<MButton>();

        public class ViewData : UIBaseViewData
        {
            public PeakMatchAnchorInfo anchorInfo;

            public override void ClearData()
            {
            }
        };

        private GameObject tabContent;
        private List<GameToggle> toggles = new List<GameToggle>();

        private GameObject objPanel1;

        private Image imgCoinIcon;
        private Text txtCoinNum;

        private URLRawImage head;
        private Text nickname;
        private Text rank;
        private Text popularity;

        private Text platform;
        private Text playmode;
        private Text summary;

        private GameObject objGift1;
        private GameObject objGift2;
        private GameObject objGift3;

        private GameObject objPanel2;
        private PeakRaceRankingListComponent lisAnchor;
        private PeakRaceRankingListItem myNode;
        private GameObject noData;

        private List<GiftItem> gifts = new List<GiftItem>();
        private List<GameObject> giftEffs = new List<GameObject>();
        /// <summary>
        /// One pool per gift slot, indexed by giftId, so giftId must be 0 to 2.
        /// </summary>
        private List<Queue<GameObject>> giftEffPool = new List<Queue<GameObject>>() { new Queue<GameObject>(), new Queue<GameObject>(), new Queue<GameObject>() };
        /// <summary>
        /// Effects currently playing, in start order, each with its gift slot and the Time.time at
        /// which Update retires it.
        /// </summary>
        private Queue<(GameObject eff, int giftId, float endTime)> activeGiftEffs = new Queue<(GameObject eff, int giftId, float endTime)>();

        /// <summary>
        /// -1 means the first fan-list page has not arrived yet; UpdateRankList uses this to decide
        /// between reloading the list and appending to it.
        /// </summary>
        private int totalPage = -1;
        private int curPage = 1;

        private int anchorId;

        /// <summary>
        /// Starts at -1 so the first SwitchTab call always runs, whichever tab it targets.
        /// </summary>
        private int curTabIndex = -1;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Reset rewinds the component list and each CurrentObject call takes the next entry in
        /// sequence, so these assignments depend on their order: inserting or moving one line
        /// shifts every field after it.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();

            tabContent = uiRuntimeComponents.CurrentObject() as GameObject;

            objPanel1 = uiRuntimeComponents.CurrentObject() as GameObject;
            imgCoinIcon = uiRuntimeComponents.CurrentObject() as Image;
            txtCoinNum = uiRuntimeComponents.CurrentObject() as Text;

            head = uiRuntimeComponents.CurrentObject() as URLRawImage;
            nickname = uiRuntimeComponents.CurrentObject() as Text;
            rank = uiRuntimeComponents.CurrentObject() as Text;
            popularity = uiRuntimeComponents.CurrentObject() as Text;

            platform = uiRuntimeComponents.CurrentObject() as Text;
            playmode = uiRuntimeComponents.CurrentObject() as Text;
            summary = uiRuntimeComponents.CurrentObject() as Text;

            objGift1 = uiRuntimeComponents.CurrentObject() as GameObject;
            objGift2 = uiRuntimeComponents.CurrentObject() as GameObject;
            objGift3 = uiRuntimeComponents.CurrentObject() as GameObject;

            objPanel2 = uiRuntimeComponents.CurrentObject() as GameObject;
            lisAnchor = uiRuntimeComponents.CurrentObject() as PeakRaceRankingListComponent;
            myNode = uiRuntimeComponents.CurrentObject() as PeakRaceRankingListItem;
            noData = uiRuntimeComponents.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Takes the button list from UIRuntimeComponents and routes every button to OnButtonClick.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = uiRuntimeComponents.ButtonList;

            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = this.ButtonList[i];
                this.AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = this.ButtonList[i];
                this.RemoveButtonListener(mButton);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        /// <summary>
        /// Clears existing listeners before adding so a button registered twice still fires
        /// OnButtonClick once.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Relies on the fields InitUi sets (tabContent, the gift objects, head, lisAnchor,
        /// myNode), so initView must have run before this point.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            RegisterButton();

            for (int i = 0; i < tabContent.transform.childCount; i++)
            {
                // Copies the loop variable so each toggle's closure keeps its own tab index
                // instead of the final loop value.
                var index = i;
                GameToggle toggle = new GameToggle(tabContent.transform.GetChild(i).gameObject);
                toggle.onValueChanged = isOn =>
                {
                    // Only the toggle being switched on triggers a tab change; the one being
                    // switched off is ignored.
                    if (isOn)
                    {
                        SwitchTab(index);
                    }
                };

                toggles.Add(toggle);
            }

            gifts.Add(new GiftItem(objGift1));
            gifts.Add(new GiftItem(objGift2));
            gifts.Add(new GiftItem(objGift3));

            for (int i = 0; i < gifts.Count; i++)
            {
                int index = i;
                gifts[i].OnClick = () =>
                {
                    // anchorId is read when the button is clicked, so it reflects the anchor last
                    // set by UpdateAnchorInfo. The slot index doubles as the gift id the server
                    // returns in OnSendGift.
                    MonoSingleton<PeakRaceMgr>.Instance.SendPeakMatchSendGift(anchorId, index);
                    string[] vParams = { "card1", "fans", "card2", (index+1).ToString(), "card3", anchorId.ToString() };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "peakMatch", vParams);
                };
            }

            // Each child of the avatar is treated as the hit-effect template for the gift slot
            // with the same index.
            for (int i = 0; i < head.transform.childCount; i++)
            {
                giftEffs.Add(head.transform.GetChild(i).gameObject);
            }

            // The fan list and the player's own row stay hidden until the first page of data
            // arrives in UpdateRankList.
            lisAnchor.GetComponent<Image>().gameObject.SetActiveEx(false);
            myNode.gameObject.SetActiveEx(false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Every time the window is enabled it opens on the profile tab.
            OnShow(0);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.UnRegisterButton();
        }

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);

            UpdateAnchorInfo((viewData as ViewData).anchorInfo);
        }

        /// <summary>
        /// Retires at most one effect per frame. Every effect gets the same 1.5 s lifetime when
        /// queued, so the queue is ordered by end time and checking only its head is enough.
        /// </summary>
        private void Update()
        {
            if (activeGiftEffs.Count > 0)
            {
                var info = activeGiftEffs.Peek();
                if (Time.time >= info.endTime)
                {
                    info.eff.SetActiveEx(false);
                    giftEffPool[info.giftId].Enqueue(info.eff);
                    activeGiftEffs.Dequeue();
                }
            }
        }

        /// <summary>
        /// Subscribes to fan-list page results, next-page requests from the list, and gift-send
        /// results; OnRemoveListener must unregister the same three handlers.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(LocalMessageId.LocalMessageRankList, UpdateRankList);
            EventCenter.Instance.Register(LocalMessageId.LocalMessageRankListNextPage, RankListNextPage);
            EventCenter.Instance.Register(LocalMessageId.LocalMessagePeakMatchSendGift, OnSendGift);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(LocalMessageId.LocalMessageRankList, UpdateRankList);
            EventCenter.Instance.Unregister(LocalMessageId.LocalMessageRankListNextPage, RankListNextPage);
            EventCenter.Instance.Unregister(LocalMessageId.LocalMessagePeakMatchSendGift, OnSendGift);
        }

        /// <summary>
        /// Setting IsOn fires onValueChanged, which calls SwitchTab, so the method returns right
        /// away to avoid a second call. When the toggle is already on, no event fires and SwitchTab
        /// is called directly.
        /// </summary>
        private void OnShow(int index)
        {
            if (!toggles[index].IsOn)
            {
                toggles[index].IsOn = true;
                return;
            }

            SwitchTab(index);
        }

        private void SwitchTab(int index)
        {
            if (curTabIndex == index)
            {
                return;
            }

            curTabIndex = index;

            if (index == 0)
            {
                objPanel1.SetActiveEx(true);
                objPanel2.SetActiveEx(false);
            }
            else if (index == 1)
            {
                objPanel1.SetActiveEx(false);
                objPanel2.SetActiveEx(true);
                UpdateFanList();
            }
        }

        private void UpdateAnchorInfo(PeakMatchAnchorInfo anchorInfo)
        {
            // Gift clicks and fan-list requests both use this id.
            anchorId = anchorInfo.anchorUserId;
            txtCoinNum.text = GameCommon.ConvertLongNum2DisplayStrStore(MonoSingleton<PeakRaceMgr>.Instance.peakMatchInfo.giftCoin);

            head.ImgUrl = anchorInfo.avatar;
            nickname.text = anchorInfo.name;
            // A rank of 0 or below means the anchor is unranked and shows placeholder text.
            if (anchorInfo.rank > 0)
            {
                rank.text = anchorInfo.rank.ToString();
            }
            else
            {
                rank.text = "暂无";
            }
            popularity.text = GameCommon.ConvertLongNum2DisplayStrStore(anchorInfo.score);

            platform.text = anchorInfo.platform;
            playmode.text = anchorInfo.preferredGameplay;
            summary.text = anchorInfo.introduction;

            // Assumes the anchor has no more gifts than the three slots. When gifts can't be sent,
            // only the button and coin images are greyed; the button itself stays enabled.
            for (int i = 0; i < anchorInfo.gifts.Count; i++)
            {
                gifts[i].SetData(anchorInfo.gifts[i]);
                gifts[i].SetGray(!anchorInfo.canSendGift);
            }
        }

        /// <summary>
        /// Flies the sent gift's icon to the avatar and applies the rest of the result once the
        /// flight ends.
        /// </summary>
        private void OnSendGift(object obj)
        {
            var info = obj as PeakMatchSendGift;
            gifts[info.giftId].Fly(head.transform.position, () =>
            {
                OnGiftFlyEnd(info);
            });
        }

        private void OnGiftFlyEnd(PeakMatchSendGift info)
        {
            // Builds a new copy of the slot's template under the avatar only when that slot's pool
            // is empty, so repeated gifts reuse effects that have finished.
            if (giftEffPool[info.giftId].Count == 0)
            {
                giftEffPool[info.giftId].Enqueue(Instantiate(giftEffs[info.giftId], head.transform));
            }

            var eff = giftEffPool[info.giftId].Dequeue();
            eff.SetActiveEx(true);
            activeGiftEffs.Enqueue((eff, info.giftId, Time.time + 1.5f));

            txtCoinNum.text = GameCommon.ConvertLongNum2DisplayStrStore(info.newGiftCoinCount);
            if (info.rank > 0)
            {
                rank.text = info.rank.ToString();
            }
            else
            {
                rank.text = "暂无";
            }
            popularity.text = GameCommon.ConvertLongNum2DisplayStrStore(info.score);

            if (info.backRewards == null || info.backRewards.Count == 0)
            {
                GameCommon.ShowTips("很遗憾，这次没有抽到金币");
            }
            else
            {
                GameCommon.ShowTips("恭喜你，这次送礼物抽奖获得金币x" + GameCommon.ConvertLongNum2DisplayStrStore(info.backRewards[0].count));
            }

            // Each gift pushes the popup deadline to 1 s from now. Only one coroutine runs at a
            // time, and the list is cleared only when a new batch starts. For example, gifts at
            // t=0, 0.5 and 0.8 give one popup at about t=1.8 holding all three rewards.
            tarTime = Time.time + 1f;
            if (corShowRewards == null)
            {
                lisRewards.Clear();
                // The coroutine yields inside its wait loop before reading lisRewards, so the
                // reward added just below is still included in this batch.
                corShowRewards=StartCoroutine(IEShowRewards());
            }

            // Keeps at most 10 rewards per popup; gifts that won nothing add no entry.
            if (lisRewards.Count < 10 && info.backRewards!=null && info.backRewards.Count>0)
            {
                lisRewards.Add(info.backRewards[0]);
            }
        }

        Coroutine corShowRewards;
        List<RewardItem> lisRewards = new List<RewardItem>();
        float tarTime = -1;
        /// <summary>
        /// Waits until no gift has arrived for the last second, then shows the collected rewards if
        /// there are any, and clears the handle so the next gift starts a new batch.
        /// </summary>
        System.Collections.IEnumerator IEShowRewards()
        {
            while (Time.time < tarTime)
            {
                yield return null;
            }

            if(lisRewards.Count > 0)
            {
                UIRewardPopupsMgr.Instance.OpenWindowNormal(lisRewards, null, "确定");
            }

            corShowRewards = null;
        }

        /// <summary>
        /// One gift slot: the display icon, popularity gain, cost button, and a pool of flying
        /// icon/particle copies.
        /// </summary>
        public class GiftItem
        {
            public System.Action OnClick;

            private GameObject obj;
            private Image icon;
            private Image flyIcon;
            private GameObject flyEff;
            private Text num;
            private UISoundButton btnSend;
            private Image imgSend;
            private Image coinIcon;
            private Text coinNum;

            private Text tip;

            private const float duration = 0.5f;

            private Queue<(GameObject iconEff, GameObject par)> effPool = new Queue<(GameObject iconEff, GameObject par)>();

            /// <summary>
            /// Looks up fixed child paths under the slot object and forwards send-button clicks to
            /// OnClick.
            /// </summary>
            public GiftItem(GameObject go)
            {
                obj = go;
                icon = go.transform.Find("icon").GetComponent<Image>();
                flyIcon = go.transform.Find("icon/fly").GetComponent<Image>();
                flyEff = go.transform.Find("icon/flyEff").gameObject;

                num = go.transform.Find("num").GetComponent<Text>();

                btnSend = go.transform.Find("cost").GetComponent<UISoundButton>();
                imgSend = btnSend.GetComponent<Image>();
                btnSend.AddListener(OnbtnSendClicked);

                coinIcon = go.transform.Find("cost/icon").GetComponent<Image>();
                coinNum = go.transform.Find("cost/num").GetComponent<Text>();

                tip = go.transform.Find("tip/txt").GetComponent<Text>();
            }

            public bool Enabled
            {
                // Toggles only the button component's enabled flag; the greyed look is set
                // separately by SetGray.
                set { btnSend.enabled = value; }
            }

            public void SetData(PeakMatchAnchorGift info)
            {
                num.text = "+" + GameCommon.ConvertLongNum2DisplayStrStore(info.score) + "人气值";
                // Shows only the first price entry. The layout is rebuilt right away so the cost
                // container resizes to fit the new number text.
                coinNum.text = GameCommon.ConvertLongNum2DisplayStrStore(info.price[0].count);
                LayoutRebuilder.ForceRebuildLayoutImmediate(coinNum.transform.parent as RectTransform);
            }

            /// <summary>
            /// Moves a pooled copy of the icon and its particle effect from the slot to the target
            /// position, then returns both to the pool.
            /// </summary>
            public void Fly(Vector3 target, System.Action onFinish)
            {
                if (effPool.Count == 0)
                {
                    effPool.Enqueue((Instantiate<Image>(flyIcon, icon.transform).gameObject, Instantiate(flyEff, icon.transform)));
                }

                var info = effPool.Dequeue();
                var eff = info.iconEff;
                var par = info.par;
                eff.SetActiveEx(true);
                par.SetActiveEx(true);
                // Easing X with OutQuart and Y with InQuart over the same duration makes the path
                // curve instead of running in a straight line.
                eff.transform.DOMoveX(target.x, duration).SetEase(Ease.OutQuart);
                eff.transform.DOMoveY(target.y, duration).SetEase(Ease.InQuart);
                par.transform.DOMoveX(target.x, duration).SetEase(Ease.OutQuart);
                par.transform.DOMoveY(target.y, duration).SetEase(Ease.InQuart);
                // The scale tween lasts as long as the move tweens, so its completion marks the
                // end of the whole flight. It resets local position and scale under the icon so
                // the pooled copy starts from the slot next time, then calls onFinish.
                eff.transform.DOScale(0.6f, duration).OnComplete(() =>
                {
                    eff.SetActiveEx(false);
                    par.SetActiveEx(false);
                    eff.transform.localPosition = Vector3.zero;
                    eff.transform.localScale = Vector3.one;
                    par.transform.localPosition = Vector3.zero;
                    effPool.Enqueue((eff, par));
                    onFinish?.Invoke();
                });


                SoundMgr.Instance.PlayVoice("peakrace_gift", null);
            }
            

            public void SetGray(bool gray)
            {
                imgSend.SetGray(gray);
                coinIcon.SetGray(gray);
            }

            private void OnbtnSendClicked()
            {
                OnClick?.Invoke();
            }
        }

        /// <summary>
        /// Resets paging so the next UpdateRankList response is treated as a first page, clears the
        /// list, and asks for page 1.
        /// </summary>
        private void UpdateFanList()
        {
            totalPage = -1;
            curPage = 1;
            lisAnchor.ClearData();
            MonoSingleton<PeakRaceMgr>.Instance.SendPeakMatchFanOfAnchorRankList(curPage, anchorId);
        }

        private void UpdateRankList(object obj)
        {
            // Results are ignored while the fan tab isn't showing.
            if (curTabIndex != 1)
            {
                return;
            }

            var data = obj as PeakRaceRankListData;
            if (totalPage < 0)
            {
                // An empty first page shows the no-data state. totalPage stays -1, so the next
                // response is also handled as a first page.
                if (data.rankList == null || data.rankList.Count == 0)
                {
                    lisAnchor.GetComponent<Image>().gameObject.SetActiveEx(false);
                    myNode.gameObject.SetActiveEx(false);
                    noData.SetActiveEx(true);
                    
                    return;
                }

                totalPage = data.totalPage;
                lisAnchor.ReloadData(data.rankList, data.perPageCount, PeakRaceRankListType.FanOfAnchorRankList);
                lisAnchor.GetComponent<Image>().gameObject.SetActiveEx(true);
                myNode.gameObject.SetActiveEx(true);
                // The player's own row is filled from the local user's avatar and name plus the
                // rank and score in this response.
                myNode.SetData(data.rank, UserData.Instance.purl, UserData.Instance.userName, data.score, PeakRaceRankListType.FanOfAnchorRankList);
                noData.SetActiveEx(false);
            }
            else
            {
                // Later pages are appended at the page number the server reports.
                lisAnchor.AddData(data.rankList, data.page);
            }
        }

        /// <summary>
        /// Asks for the next page only while pages remain; for example with totalPage 3 it requests
        /// pages 2 and 3 and then stops. With totalPage still -1 it requests nothing.
        /// </summary>
        private void RankListNextPage()
        {
            if (curPage < totalPage)
            {
                curPage += 1;
                MonoSingleton<PeakRaceMgr>.Instance.SendPeakMatchFanOfAnchorRankList(curPage, anchorId);
            }
        }

        private void SetGiftbtnState(bool enable)
        {
            foreach (var item in gifts)
            {
                item.Enabled = enable;
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);

            // Returns early when HasBeenClicked reports the button as already handled, so a
            // repeated click does no more work.
            if (mButton == null || mButton.HasBeenClicked()) return;

            switch ((MButtonEventID)mButton.eventID)
            {
                case MButtonEventID.btn_close:
                    DDZUIMgr.Instance.CloseWindow<UIPeakRaceAnchorDetails>();
                    // Frees assets no longer referenced after the window closes.
                    Resources.UnloadUnusedAssets();
                    break;
                default:
                    break;
            }
        }
    }

}
