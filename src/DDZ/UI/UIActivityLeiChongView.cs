/*
 * Shows a paged view of cumulative-payment reward tiers, where page i pairs with
 * accumulatePayInfo.rewardsInfo[i]. InitUi fills the widget fields from the layout component, and
 * Awake collects the pages, wires the buttons and records the scroll origin and the page width.
 * InitViewByData picks a starting page through the CurPage setter, which jumps the scroll and
 * refreshes the texts and the claim-state buttons. Claiming sends a request, and the
 * LeiChongRewarded event then marks the tier as state 2, shows a reward popup and runs MoveToNext
 * to slide to the next unclaimed tier. curPage and accumulatePayInfo are the state that all of
 * these share.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace DDZ.UI
{
    public class UIActivityLeiChongView : UIAniBaseView
    {
        /// <summary>
        /// Open data for the view: a non-empty itemId selects the first tier whose rewards contain
        /// that item, and a null or empty one selects the first unfinished tier.
        /// </summary>
        public class ViewData : UIBaseViewData
        {
            public string itemId;

            /// <summary>
            /// Holds nothing to reset, so itemId keeps its value.
            /// </summary>
            public override void ClearData()
            {
            }
        }

        //页面组件
        public ScrollRect scrollPageview;
        public RectTransform pageContent;
        public UISoundButton btnLeft;
        public UISoundButton btnRight;
        public UISoundButton btnClose;
        public Text txtDesc;
        public GameObject objChongZhi;
        public UISoundButton btnChongZhi;
        public Text txtChongZhi;
        public GameObject objGoto;
        public UISoundButton btnGoto;
        public GameObject objClaim;
        public UISoundButton btnClaim;
        public GameObject objRewarded;
        public UISoundButton btnRewarded;
        public Text txtTotalValue;
        public Text txtRewardDesc1;
        public Text txtRewardDesc2;

        /// <summary>
        /// Anchored position of pageContent taken in Awake, before any scrolling; page i sits at
        /// originPos.x - pageWidth * i.
        /// </summary>
        private Vector2 originPos;
        /// <summary>
        /// Width of the first page, used as the step for every page, both in ScrollTo and in the
        /// MoveToNext tween.
        /// </summary>
        private float pageWidth;
        /// <summary>
        /// Children of pageContent in sibling order; its Count is the bound that CurPage and
        /// MoveToNext check.
        /// </summary>
        private List<Transform> pageLis = new List<Transform>();
        /// <summary>
        /// -1 means no page has been chosen yet; InitViewByData tests for it to detect that no tier
        /// matched. MoveToNext writes this field directly and skips the setter's checks.
        /// </summary>
        private int curPage = -1;
        /// <summary>
        /// rewardsInfo states map 0 to the pay button group, 1 to the claim group and 2 to the
        /// rewarded group.
        /// </summary>
        private AccumulatePayInfo accumulatePayInfo;

        private RectTransform rtChongZhi;
        private RectTransform rtClaim;
        private RectTransform rtRewarded;

        public override void initView()
        {
            base.initView();

            //UI 初始化
            InitUi();
        }

        /// <summary>
        /// Reset rewinds the layout and each CurrentObject call reads the next entry in turn, so
        /// the order of these assignments must match the order of the layout's object list.
        /// </summary>
        public void InitUi()
        {
            // UI布局
            var layout = gameObject.GetComponent<UIRuntimeComponents>();
            layout.Reset();

            scrollPageview = layout.CurrentObject() as ScrollRect;
            pageContent = layout.CurrentObject() as RectTransform;
            btnLeft = layout.CurrentObject() as UISoundButton;
            btnRight = layout.CurrentObject() as UISoundButton;
            btnClose = layout.CurrentObject() as UISoundButton;
            txtDesc = layout.CurrentObject() as Text;
            objChongZhi = layout.CurrentObject() as GameObject;
            btnChongZhi = layout.CurrentObject() as UISoundButton;
            txtChongZhi = layout.CurrentObject() as Text;
            objGoto = layout.CurrentObject() as GameObject;
            btnGoto = layout.CurrentObject() as UISoundButton;
            objClaim = layout.CurrentObject() as GameObject;
            btnClaim = layout.CurrentObject() as UISoundButton;
            objRewarded = layout.CurrentObject() as GameObject;
            btnRewarded = layout.CurrentObject() as UISoundButton;
            txtTotalValue = layout.CurrentObject() as Text;
            txtRewardDesc1 = layout.CurrentObject() as Text;
            txtRewardDesc2 = layout.CurrentObject() as Text;
        }

        /// <summary>
        /// The setter ignores a value equal to the current page or outside 0..pageLis.Count-1. With
        /// 3 pages, CurPage++ on page 2 asks for 3 and nothing changes.
        /// </summary>
        private int CurPage
        {
            get
            {
                return curPage;
            }
            set
            {
                if (curPage != value)
                {
                    if (value >= 0 && value < pageLis.Count)
                    {
                        curPage = value;
                        ScrollTo(curPage);

                        btnLeft.gameObject.SetActiveEx(value > 0);
                        btnRight.gameObject.SetActiveEx(value < pageLis.Count - 1);

                        txtDesc.text = string.Format("活动期间累充<color=#fdff00> {0}元 </color>奖励", accumulatePayInfo.rewardsInfo[value].needPay);
                        // The shortfall is needPay minus nowPay truncated to int: needPay 100 and
                        // nowPay 30.5 give 70.
                        txtChongZhi.text = string.Format("还差<color=#fdff00> {0}元 </color>即可领取", accumulatePayInfo.rewardsInfo[value].needPay - (int)accumulatePayInfo.nowPay);

                        // Page index 2 centres the button groups at (0,-265); every other page
                        // puts them at (326,-240).
                        SetBtnsPos(value == 2);

                        // Exactly one group shows for states 0, 1 and 2; any other state hides all
                        // three.
                        objChongZhi.SetActiveEx(accumulatePayInfo.rewardsInfo[value].state == 0);
                        objClaim.SetActiveEx(accumulatePayInfo.rewardsInfo[value].state == 1);
                        objRewarded.SetActiveEx(accumulatePayInfo.rewardsInfo[value].state == 2);
                    }
                }
            }
        }

        /// <summary>
        /// The onSwitchScene event sent here is paired with the "hall" one in OnDestroy. Pages are
        /// collected before pageWidth reads pageLis[0], so pageContent needs at least one child.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(EventDefine.onSwitchScene, "hall_leichonglingjiang");
            base.Awake();
            for (int i = 0; i < pageContent.childCount; i++)
            {
                pageLis.Add(pageContent.GetChild(i));
            }

            //添加按钮事件
            btnClose.AddListener(OnbtnCloseClicked, true, true);
            btnLeft.AddListener(OnbtnLeftClicked, true, true);
            btnRight.AddListener(OnbtnRightClicked, true, true);
            btnChongZhi.AddListener(OnbtnChongZhiClicked, true, true);
            btnClaim.AddListener(OnbtnClaimClicked, true, true);

            originPos = pageContent.anchoredPosition;
            pageWidth = (pageLis[0] as RectTransform).sizeDelta.x;

            // Cached for SetBtnsPos, which moves all three groups together.
            rtChongZhi = objChongZhi.transform as RectTransform;
            rtClaim = objClaim.transform as RectTransform;
            rtRewarded = objRewarded.transform as RectTransform;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

        }


        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(EventDefine.onSwitchScene, "hall");
            base.OnDestroy();
        }

        /// <summary>
        /// Example without itemId: states [2,1,0] stop at page 1, and [2,2,2] match nothing, so the
        /// last page is shown. The first assignment only takes effect because curPage differs from
        /// the target, which holds while it is still -1.
        /// </summary>
        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);

            var data = viewData as ViewData;
            accumulatePayInfo = Singleton<ActivityLeiChongMgr>.Instance.accumulatePayInfo;

            if (string.IsNullOrEmpty(data.itemId))
            {
                for (int i = 0; i < accumulatePayInfo.rewardsInfo.Count; i++)
                {
                    if (accumulatePayInfo.rewardsInfo[i].state < 2)
                    {
                        CurPage = i;
                        break;
                    }
                }
                if (curPage == -1)
                {
                    CurPage = accumulatePayInfo.rewardsInfo.Count - 1;
                }
            }
            else
            {
                for (int i = 0; i < accumulatePayInfo.rewardsInfo.Count; i++)
                {
                    if (accumulatePayInfo.rewardsInfo[i].rewards.Find(m => m.itemId == data.itemId) != null)
                    {
                        CurPage = i;
                        break;
                    }
                }
                // No tier lists the item, so the first page is shown.
                if (curPage == -1)
                {
                    CurPage = 0;
                }
            }

            // Re-reads the manager's info and fills the totals and the two reward descriptions,
            // which stay the same on every page.
            SetView();
        }

        public override void OnAddListener()
        {
            // OnRewarded is registered here and removed in OnRemoveListener, so a claim result is
            // handled only while the listener is attached.
            EventCenter.Instance.Register(EventDefine.LeiChongRewarded, OnRewarded);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventDefine.LeiChongRewarded, OnRewarded);
        }

        private void SetView()
        {
            accumulatePayInfo= Singleton<ActivityLeiChongMgr>.Instance.accumulatePayInfo;
            // 显示组件
            pageContent.gameObject.SetActiveEx(true);

            txtTotalValue.text = accumulatePayInfo.totalValue.ToString();
            txtRewardDesc1.text = accumulatePayInfo.rewardDesc1;
            txtRewardDesc2.text = accumulatePayInfo.rewardDesc2;
        }

        /// <summary>
        /// Instant jump: with originPos.x 0 and pageWidth 800, page 2 puts x at -1600. MoveToNext
        /// tweens to the same formula.
        /// </summary>
        private void ScrollTo(int page)
        {
            pageContent.anchoredPosition = originPos - new Vector2(pageWidth * page, 0);
        }

        /// <summary>
        /// Steps curPage forward until it reaches a tier with state below 2, or the last page if
        /// there is none: states [2,2,0] from page 0 pass 1 and stop at 2. After half a second the
        /// rewarded mark is hidden and the content slides for 0.5 s, and only then do the texts and
        /// groups refresh. The refresh repeats the CurPage setter's, so a change to one must be
        /// copied to the other. On the last page nothing happens and the rewarded mark stays
        /// visible.
        /// </summary>
        private IEnumerator MoveToNext()
        {
            if (curPage < pageLis.Count - 1)
            {
                while (curPage < pageLis.Count - 1)
                {
                    curPage++;
                    if (accumulatePayInfo.rewardsInfo[curPage].state < 2)
                    {
                        break;
                    }
                }
                yield return new WaitForSeconds(.5f);

                objRewarded.SetActiveEx(false);
                btnLeft.gameObject.SetActiveEx(curPage > 0);
                btnRight.gameObject.SetActiveEx(curPage < pageLis.Count - 1);

                pageContent.DOAnchorPosX(originPos.x - (pageWidth * curPage), 0.5f).OnComplete(() =>
                {
                    txtDesc.text = string.Format("活动期间累充<color=#fdff00> {0}元 </color>奖励", accumulatePayInfo.rewardsInfo[curPage].needPay);
                    txtChongZhi.text = string.Format("还差<color=#fdff00> {0}元 </color>即可领取", accumulatePayInfo.rewardsInfo[curPage].needPay - (int)accumulatePayInfo.nowPay);
                    SetBtnsPos(curPage == 2);

                    objChongZhi.SetActiveEx(accumulatePayInfo.rewardsInfo[curPage].state == 0);
                    objClaim.SetActiveEx(accumulatePayInfo.rewardsInfo[curPage].state == 1);
                    objRewarded.SetActiveEx(accumulatePayInfo.rewardsInfo[curPage].state == 2);
                });
            }
        }

        /// <summary>
        /// Treats the result as belonging to the page on screen: it sets that tier's state to 2
        /// locally and swaps the claim group for the rewarded group before the popup opens.
        /// </summary>
        private void OnRewarded(object obj)
        {
            AccumulatePayRewards rewards = obj as AccumulatePayRewards;
            accumulatePayInfo.rewardsInfo[curPage].state = 2;
            objClaim.SetActiveEx(false);
            objRewarded.SetActiveEx(true);

            // Both callbacks start MoveToNext; the first also closes the popup first.
            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards.rewards,
               () =>
               {
                   UIRewardPopupsMgr.Instance.CloseWindowNormal();
                   StartCoroutine(MoveToNext());
               },
                          "确定", null,
              "", null,
               () =>
               {
                   StartCoroutine(MoveToNext());
               });
        }

        private void SetBtnsPos(bool center)
        {
            if (center)
            {
                rtChongZhi.anchoredPosition = new Vector2(0, -265);
                rtClaim.anchoredPosition = new Vector2(0, -265);
                rtRewarded.anchoredPosition = new Vector2(0, -265);
            }
            else
            {
                rtChongZhi.anchoredPosition = new Vector2(326, -240);
                rtClaim.anchoredPosition = new Vector2(326, -240);
                rtRewarded.anchoredPosition = new Vector2(326, -240);
            }
        }

        /// <summary>
        /// Closes this view and asks for the hall red-point state again, since claims here may
        /// change it.
        /// </summary>
        private void OnbtnCloseClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityLeiChongView>(true, null);
            MonoSingleton<RedPointMgr>.Instance.SendRedPointHallQueryRedPointStateReqMsg();
        }

        private void OnbtnLeftClicked()
        {
            // Relies on the setter's range check; on page 0 the value -1 is rejected.
            CurPage--;
        }

        private void OnbtnRightClicked()
        {
            CurPage++;
        }

        /// <summary>
        /// Opens the store on its "diamond" tab with the lobby as the return view, then logs a
        /// "sum_pay" analytics event tagged goto_pay.
        /// </summary>
        private void OnbtnChongZhiClicked()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
            string[] attributes = {"card1", "goto_pay"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "sum_pay", attributes);
        }

        private void OnbtnClaimClicked()
        {
            // Tier numbers sent are one-based: page 0 requests tier 1. The result comes back
            // through LeiChongRewarded to OnRewarded.
            Singleton<ActivityLeiChongMgr>.Instance.ReqAccumulatePayRewards(curPage + 1);
            string[] attributes = {"card1", "receive"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "sum_pay", attributes);
        }
    }
}
