/*
 * Shows a ranked hot list in a window with five period tabs and a bottom panel that holds either
 * the viewer's own rank row or a reward preview. On each enable it attaches button listeners,
 * subscribes to three EventCenter events and asks SniperAnchorMgr for hot info. The hot-info event
 * runs Init, which fills reward slots, tab labels and red points, and then selects the tab for the
 * current period. Selecting a tab asks SniperAnchorMgr for that period's list. The list event runs
 * InitList, which reloads the EnhancedScroller and fills the own-rank row; this class is the
 * scroller's delegate and reads rows from SniperAnchorMgr.Instance.hotListInfo. Disabling
 * unsubscribes the events and resets the scroll position.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISniperAnchorHotListView : UIAniBaseView, IEnhancedScrollerDelegate
    {
        private const string scrollerPath = "ContentRoot/scroller";
        private EnhancedScroller scroller;

        private object rankInfoObj;
        private Button btnHelp;
        private Button luckDrawBtn;
        private Text luckDrawNum;

        private Button rewardBtn;
        private GameObject rewardBox;

        private GameObject redPoint;

        /// <summary>
        /// Template cell passed to scroller.GetCellView, which either reuses a pooled row view or
        /// creates one from it; the template itself is never filled with data here.
        /// </summary>
        private EnhancedScrollerCellView hotCellViewPrefab;
        /// <summary>
        /// Each tab button has a selected and an unselected child object, and ChangeSelect turns on
        /// exactly one of each pair.
        /// </summary>
        private Button tabBtn1;
        private GameObject selected1;
        private GameObject unSelected1;
        private Button tabBtn2;
        private GameObject selected2;
        private GameObject unSelected2;
        private Button tabBtn3;
        private GameObject selected3;
        private GameObject unSelected3;
        private Button tabBtn4;
        private GameObject selected4;
        private GameObject unSelected4;
        private Button tabBtn5;
        private GameObject selected5;
        private GameObject unSelected5;
        /// <summary>
        /// Written by ChangeSelect whenever a tab is chosen, whether by a click or by Init.
        /// </summary>
        private int currentSelectTab;

        private Button btn_close;
        private GameObject rankNoData;
        private GameObject myRank;
        private GameObject luckDraw;
        private Text rewardContent;
        private Image myRankIcon;
        private Text myRankText;
        private GameObject myRewardKuang;
        private Text myAwardNum;
        private URLRawImage myUserGuajian;
        private Text myName;
        private Text myHot;
        private Text myPeople;

        private Transform contentRoot;

        /// <summary>
        /// Resolves every child by a fixed path under ContentRoot. If a child is renamed or moved
        /// in the prefab, its Find returns null and the GetComponent or .gameObject call that
        /// follows throws a NullReferenceException during initialization.
        /// </summary>
        public override void initView()
        {
            base.initView();
            contentRoot = this.transform.Find("ContentRoot");
            scroller = contentRoot.Find("scroller").GetComponent<EnhancedScroller>();
            // The scroller must have its delegate before any ReloadData, because it pulls row
            // counts, sizes and views from this class.
            scroller.Delegate = this;
            tabBtn1 = this.contentRoot.Find("buttons/tabBtn1").GetComponent<Button>();
            selected1 = tabBtn1.transform.Find("selected").gameObject;
            unSelected1 = tabBtn1.transform.Find("unselected").gameObject;
            tabBtn2 = this.contentRoot.Find("buttons/tabBtn2").GetComponent<Button>();
            selected2 = tabBtn2.transform.Find("selected").gameObject;
            unSelected2 = tabBtn2.transform.Find("unselected").gameObject;
            tabBtn3 = this.contentRoot.Find("buttons/tabBtn3").GetComponent<Button>();
            selected3 = tabBtn3.transform.Find("selected").gameObject;
            unSelected3 = tabBtn3.transform.Find("unselected").gameObject;

            tabBtn4 = this.contentRoot.Find("buttons/tabBtn4").GetComponent<Button>();
            selected4 = tabBtn4.transform.Find("selected").gameObject;
            unSelected4 = tabBtn4.transform.Find("unselected").gameObject;

            tabBtn5 = this.contentRoot.Find("buttons/tabBtn5").GetComponent<Button>();
            selected5 = tabBtn5.transform.Find("selected").gameObject;
            unSelected5 = tabBtn5.transform.Find("unselected").gameObject;

            // The row template sits under prefabs in the same hierarchy and is only used as a
            // source for scroller cell views.
            hotCellViewPrefab = contentRoot.Find("prefabs/SniperAnchorHotListItem").GetComponent<EnhancedScrollerCellView>();

            btn_close = contentRoot.Find("btn_close").GetComponent<Button>();

            rankNoData = contentRoot.Find("rankNoData").gameObject;
            myRank = contentRoot.Find("bottom/myRank").gameObject;
            luckDraw = contentRoot.Find("bottom/luckDraw").gameObject;

            btnHelp = contentRoot.Find("btn_help").GetComponent<Button>();
            luckDrawBtn = contentRoot.Find("bottom/luckDrawBtn").GetComponent<Button>();
            luckDrawNum = luckDrawBtn.transform.Find("luckDrawNum").GetComponent<Text>();
            redPoint = luckDrawBtn.transform.Find("redPoint").gameObject;

            rewardContent = contentRoot.Find("bottom/luckDraw/rewardContent").GetComponent<Text>();
            myRankIcon = contentRoot.Find("bottom/myRank/rankIcon").GetComponent<Image>();
            myRankText = contentRoot.Find("bottom/myRank/rank").GetComponent<Text>();
            myAwardNum = contentRoot.Find("bottom/myRank/awardNum").GetComponent<Text>();
            myRewardKuang = contentRoot.Find("bottom/myRank/userAvatar/reward_kuang").gameObject;
            myUserGuajian = contentRoot.Find("bottom/myRank/userAvatar/guajian").GetComponent<URLRawImage>();
            myName = contentRoot.Find("bottom/myRank/name").GetComponent<Text>();
            myHot = contentRoot.Find("bottom/myRank/hot").GetComponent<Text>();
            myPeople = contentRoot.Find("bottom/myRank/people").GetComponent<Text>();

            rewardBtn = contentRoot.Find("bottom/luckDraw/rewardBtn").GetComponent<Button>();
            rewardBox = contentRoot.Find("bottom/luckDraw/rewardBox").gameObject;
        }

        /// <summary>
        /// Handlers are added on every enable and removed in OnDisable, so reopening the window
        /// does not stack them.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterBtnClickEvent();
            RegisterEvent();
            // The request is sent after RegisterEvent, so Init is already subscribed whenever the
            // hot-info update event is raised.
            SniperAnchorMgr.Instance.SendReqHotInfo();
        }

        /// <summary>
        /// Hot-info updates run Init, list updates run InitList and draw-result updates run
        /// Refresh. UnregisterEvent must pass the same method groups for the removal to match.
        /// </summary>
        private void RegisterEvent()
        {
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_HOTINFO_UPDATE, Init);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_HOTLIST_UPDATE, InitList);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_LUCKDRAWRESULT_UPDATE, Refresh);
        }

        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_HOTINFO_UPDATE, Init);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_HOTLIST_UPDATE, InitList);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_LUCKDRAWRESULT_UPDATE, Refresh);
        }

        /// <summary>
        /// Rebuilds the window from hotInfo in this order: the reward slots and their joined
        /// description, the tab for the current period (which also sends the list request), which
        /// bottom panel is visible, how many tabs appear and their labels, and the per-tab red
        /// points.
        /// </summary>
        private void Init()
        {
            // These are declared outside the loop and reassigned on each pass, which is why the
            // async branch below copies them first.
            Image reward = null;
            Text num = null;
            URLRawImage urlReward = null;
            GameObject box = null;
            var content = "";
            var info = SniperAnchorMgr.Instance.hotInfo;
            var awardList = info.bundleInfo;
            // Only four award slots (award1 to award4) are looked up, so bundleInfo entries past
            // index 3 are skipped entirely.
            for(var i = 0;i < awardList.Count; i ++)
            {
                if (i < 4)
                {
                    reward = transform.Find("ContentRoot/bottom/luckDraw/rewardBox/award" + (i + 1) + "/img_reward").GetComponent<Image>();
                    num = transform.Find("ContentRoot/bottom/luckDraw/rewardBox/award" + (i + 1) + "/img_num").GetComponent<Text>();
                    Text name = transform.Find("ContentRoot/bottom/luckDraw/rewardBox/award" + (i + 1) + "/name").GetComponent<Text>();
                    urlReward = transform.Find("ContentRoot/bottom/luckDraw/rewardBox/award" + (i + 1) + "/url_reward").GetComponent<URLRawImage>();
                    box = transform.Find("ContentRoot/bottom/luckDraw/rewardBox/award" + (i + 1)).gameObject;
                    var item = awardList[i];
                    if(item != null)
                    {
                        box.SetActive(true);
                        // Local sprite path from config, chosen by item id and count. It is used
                        // only when the item has neither a pic nor a pic_yuan URL.
                        var path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(item.itemId, item.count);
                        // A remote picture takes priority over the local sprite, and pic_yuan is
                        // preferred over pic. For example, if both are set the slot loads
                        // pic_yuan; if only pic is set it loads pic.
                        if (!string.IsNullOrEmpty(item.pic) || !string.IsNullOrEmpty(item.pic_yuan))
                        {
                            var download = string.IsNullOrEmpty(item.pic_yuan) ? item.pic : item.pic_yuan;
                            urlReward.ImgUrl = download;
                            reward.gameObject.SetActive(false);
                            urlReward.gameObject.SetActive(true);
                        }
                        else if(!string.IsNullOrEmpty(path))
                        {
                            // Copying into locals ties the callback to this slot's components. The
                            // shared reward and urlReward variables are reassigned on the next
                            // pass, possibly before the load finishes.
                            var targetReward = reward;
                            var targetUrlReward = urlReward;
                            // The sprite and the image swap only happen when the load callback
                            // runs. Until then the slot shows whatever it showed before.
                            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate (UnityEngine.Object obj)
                            {
                                var sp = (obj as Sprite);
                                targetReward.sprite = sp;
                                targetReward.gameObject.SetActive(true);
                                targetUrlReward.gameObject.SetActive(false);
                            }, true);
                        }

                    }
                    else
                    {
                        box.SetActive(false);
                    }
                    // The last bundle entry gets no trailing plus, so three items with
                    // descriptions A, B and C produce the text A+B+C.
                    var express = "";
                    if (i == awardList.Count - 1)
                    {
                        express = "";
                    }
                    else
                    {
                        express = "+";
                    }
                    // item is read only when present; a null entry leaves its slot hidden.
                    if (item != null)
                    {
                        num.text = "x" + GameCommon.ConvertLongNum2DisplayStr(item.count);
                        name.text = item.name;
                        content = content + item.desc + express;
                    }
                    // This is assigned on every pass, so the text ends up as everything collected
                    // so far. If bundleInfo is empty the loop never runs and rewardContent keeps
                    // its previous text.
                    rewardContent.text = content;
                }
            }
            // currentPeriod values 0 to 4 select tab1 to tab5. Any other value leaves the tab
            // visuals unchanged and sends no list request.
            var period = info.currentPeriod;


            if (period == 0)
            {
                ChangeSelect("tab1");
            }
            else if (period == 1)
            {
                ChangeSelect("tab2");
            }
            else if (period == 2)
            {
                ChangeSelect("tab3");
            }
            else if (period == 3)
            {
                ChangeSelect("tab4");
            }
            else if (period == 4)
            {
                ChangeSelect("tab5");
            }
            // A streamer sees their own rank row and the draw button; any other viewer sees the
            // reward preview instead.
            if(info.isStreamer)
            {
                myRank.SetActive(true);
                luckDraw.SetActive(false);
                luckDrawBtn.gameObject.SetActive(true);
            }
            else
            {
                myRank.SetActive(false);
                luckDraw.SetActive(true);
                luckDrawBtn.gameObject.SetActive(false);
            }
            // Shows one tab per period, starting from tab1; for example, three periods show tab1
            // to tab3. A count of 0 or more than 5 matches no branch and leaves tab visibility as
            // it was.
            var periodLs = info.periodList;
            var periodCount = periodLs.Count;
            if (periodCount == 1)
            {
                tabBtn1.gameObject.SetActive(true);
                tabBtn2.gameObject.SetActive(false);
                tabBtn3.gameObject.SetActive(false);
                tabBtn4.gameObject.SetActive(false);
                tabBtn5.gameObject.SetActive(false);
            }
            else if (periodCount == 2)
            {
                tabBtn1.gameObject.SetActive(true);
                tabBtn2.gameObject.SetActive(true);
                tabBtn3.gameObject.SetActive(false);
                tabBtn4.gameObject.SetActive(false);
                tabBtn5.gameObject.SetActive(false);
            }
            else if (periodCount == 3)
            {
                tabBtn1.gameObject.SetActive(true);
                tabBtn2.gameObject.SetActive(true);
                tabBtn3.gameObject.SetActive(true);
                tabBtn4.gameObject.SetActive(false);
                tabBtn5.gameObject.SetActive(false);
            }
            else if (periodCount == 4)
            {
                tabBtn1.gameObject.SetActive(true);
                tabBtn2.gameObject.SetActive(true);
                tabBtn3.gameObject.SetActive(true);
                tabBtn4.gameObject.SetActive(true);
                tabBtn5.gameObject.SetActive(false);
            }
            else if (periodCount == 5)
            {
                tabBtn1.gameObject.SetActive(true);
                tabBtn2.gameObject.SetActive(true);
                tabBtn3.gameObject.SetActive(true);
                tabBtn4.gameObject.SetActive(true);
                tabBtn5.gameObject.SetActive(true);
            }
            // Both the selected and the unselected label of a tab get the same periodList entry,
            // so the label text does not change when the tab is selected.
            for (var i = 0; i < periodCount; i++)
            {
                var text = contentRoot.Find("buttons/tabBtn" + (i + 1) + "/unselected/Text").GetComponent<Text>();

                var selectedText = contentRoot.Find("buttons/tabBtn" + (i + 1) + "/selected/Text").GetComponent<Text>();

                text.text = info.periodList[i];
                selectedText.text = info.periodList[i];

            }
            // A null redPointPeriod is treated as empty. A positive value at index i lights the
            // red point on tab i+1, and zero or below hides it.
            for (var i = 0;i < (info.redPointPeriod == null ? 0 : info.redPointPeriod.Count); i ++)
            {
                var point = contentRoot.Find("buttons/tabBtn" + (i + 1) + "/redPoint").gameObject;
                if(info.redPointPeriod[i] > 0)
                {
                    point.SetActive(true);
                }
                else
                {
                    point.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Runs on a draw result. It lowers the cached remainTicket by one locally instead of
        /// requesting the list again, then redraws the counter; for example, 1 becomes 0 and the
        /// counter shows 0/1.
        /// </summary>
        private void Refresh()
        {
            SniperAnchorMgr.Instance.hotListInfo.remainTicket = SniperAnchorMgr.Instance.hotListInfo.remainTicket - 1;
            luckDrawNum.text = SniperAnchorMgr.Instance.hotListInfo.remainTicket + "/1";
        }

        /// <summary>
        /// Runs when a period's list arrives. It reloads the scroller from hotListInfo, toggles the
        /// empty-state placeholder, updates the ticket counter and the draw button's red point, and
        /// then fills the own-rank row.
        /// </summary>
        private void InitList()
        {
            ReloadScrollerData();
            // Only a null rankList shows the placeholder. An empty but non-null list hides it, and
            // the scroller simply shows zero rows.
            if(SniperAnchorMgr.Instance.hotListInfo.rankList != null)
            {
                rankNoData.SetActive(false);
            }
            else
            {
                rankNoData.SetActive(true);
            }
            luckDrawNum.text = SniperAnchorMgr.Instance.hotListInfo.remainTicket + "/1";
            // The red point on the draw button appears only while at least one ticket remains.
            if (SniperAnchorMgr.Instance.hotListInfo.remainTicket > 0)
            {
                redPoint.SetActive(true);
            }
            else
            {
                redPoint.SetActive(false);
            }
            var info = SniperAnchorMgr.Instance.hotListInfo;
            if(info != null)
            {
                if(info.currentRank != null)
                {
                    // Ranks 1 to 3 hide the number and show the list_01 to list_03 sprite loaded
                    // asynchronously; any other rank shows the number text instead.
                    if (info.currentRank.rank == 1)
                    {
                        myRankText.gameObject.SetActive(false);
                        myRankIcon.gameObject.SetActive(true);
                        var iconPath = "UI/Atlas/sniperAnchor/list_01.png";
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(iconPath, typeof(Sprite), delegate (UnityEngine.Object resObj)
                        {
                            myRankIcon.sprite = resObj as Sprite;
                        }, true);
                    }
                    else if (info.currentRank.rank == 2)
                    {
                        myRankText.gameObject.SetActive(false);
                        myRankIcon.gameObject.SetActive(true);
                        var iconPath = "UI/Atlas/sniperAnchor/list_02.png";
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(iconPath, typeof(Sprite), delegate (UnityEngine.Object resObj)
                        {
                            myRankIcon.sprite = resObj as Sprite;
                        }, true);
                    }
                    else if (info.currentRank.rank == 3)
                    {
                        myRankText.gameObject.SetActive(false);
                        myRankIcon.gameObject.SetActive(true);
                        var iconPath = "UI/Atlas/sniperAnchor/list_03.png";
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(iconPath, typeof(Sprite), delegate (UnityEngine.Object resObj)
                        {
                            myRankIcon.sprite = resObj as Sprite;
                        }, true);
                    }
                    else
                    {
                        myRankText.gameObject.SetActive(true);
                        myRankIcon.gameObject.SetActive(false);
                    }
                    // The number is written in every case, even when the icon hides it, so the
                    // text is already correct when a later update shows it.
                    myRankText.text = info.currentRank.rank.ToString();
                    myName.text = info.currentRank.name;
                    // A heat value of -1 is displayed as -- rather than as a number.
                    if (info.currentRank.heat == -1)
                    {
                        myHot.text = "--";
                    }
                    else
                    {
                        myHot.text = info.currentRank.heat.ToString();
                    }

                    myPeople.text = info.currentRank.sniperCount.ToString();
                    myAwardNum.text = info.currentRank.reward.ToString();
                }
                else
                {
                    // Without a currentRank every text field shows -- and the icon is hidden. The
                    // rank text's active state is left as the previous update set it.
                    myRankIcon.gameObject.SetActive(false);
                    myRankText.text = "--";
                    myName.text = "--";
                    myHot.text = "--";
                    myPeople.text = "--";
                    myAwardNum.text = "--";
                }
            }
        }

        /// <summary>
        /// Takes a key from tab1 to tab5 and shows that tab's selected child and every other tab's
        /// unselected child. It then requests the list for the period index one below the tab
        /// number and stores that index in SniperAnchorMgr.tabIndex. Choosing the tab that is
        /// already selected still sends a new request, and an unknown key does nothing.
        /// </summary>
        private void ChangeSelect(string selected)
        {
            if (selected == "tab1")
            {
                this.currentSelectTab = 0;
                selected1.SetActive(true);
                unSelected1.SetActive(false);
                selected2.SetActive(false);
                unSelected2.SetActive(true);
                selected3.SetActive(false);
                unSelected3.SetActive(true);
                selected4.SetActive(false);
                unSelected4.SetActive(true);
                selected5.SetActive(false);
                unSelected5.SetActive(true);
                SniperAnchorMgr.Instance.SendReqHotList(0);
                SniperAnchorMgr.Instance.tabIndex = 0;
                return;
            }
            else if (selected == "tab2")
            {
                this.currentSelectTab = 1;
                selected1.SetActive(false);
                unSelected1.SetActive(true);
                selected2.SetActive(true);
                unSelected2.SetActive(false);
                selected3.SetActive(false);
                unSelected3.SetActive(true);
                selected4.SetActive(false);
                unSelected4.SetActive(true);
                selected5.SetActive(false);
                unSelected5.SetActive(true);
                SniperAnchorMgr.Instance.SendReqHotList(1);
                SniperAnchorMgr.Instance.tabIndex = 1;
                return;
            }
            else if (selected == "tab3")
            {
                this.currentSelectTab = 2;
                selected1.SetActive(false);
                unSelected1.SetActive(true);
                selected2.SetActive(false);
                unSelected2.SetActive(true);
                selected3.SetActive(true);
                unSelected3.SetActive(false);
                selected4.SetActive(false);
                unSelected4.SetActive(true);
                selected5.SetActive(false);
                unSelected5.SetActive(true);
                SniperAnchorMgr.Instance.SendReqHotList(2);
                SniperAnchorMgr.Instance.tabIndex = 2;
                return;
            }
            else if (selected == "tab4")
            {
                this.currentSelectTab = 3;
                selected1.SetActive(false);
                unSelected1.SetActive(true);
                selected2.SetActive(false);
                unSelected2.SetActive(true);
                selected3.SetActive(false);
                unSelected3.SetActive(true);
                selected4.SetActive(true);
                unSelected4.SetActive(false);
                selected5.SetActive(false);
                unSelected5.SetActive(true);
                SniperAnchorMgr.Instance.SendReqHotList(3);
                SniperAnchorMgr.Instance.tabIndex = 3;
                return;
            }
            else if(selected == "tab5")
            {
                this.currentSelectTab = 3;
                selected1.SetActive(false);
                unSelected1.SetActive(true);
                selected2.SetActive(false);
                unSelected2.SetActive(true);
                selected3.SetActive(false);
                unSelected3.SetActive(true);
                selected4.SetActive(false);
                unSelected4.SetActive(true);
                selected5.SetActive(true);
                unSelected5.SetActive(false);
                SniperAnchorMgr.Instance.SendReqHotList(4);
                SniperAnchorMgr.Instance.tabIndex = 4;
                return;
            }

        }

        /// <summary>
        /// Unsubscribing here pairs with RegisterEvent in OnEnable, so a hidden window receives no
        /// updates. The scroll reset means the next opening starts from the same place.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
            SetScrollerPosition();
        }

        /// <summary>
        /// A normalized position of (1, 1) is the top edge for vertical scrolling and the right
        /// edge for horizontal scrolling.
        /// </summary>
        private void SetScrollerPosition()
        {
            scroller.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
        }

        /// <summary>
        /// Each button's listeners are cleared before one is added, so calling this on every
        /// OnEnable keeps exactly one handler per button.
        /// </summary>
        private void RegisterBtnClickEvent()
        {
            this.btn_close.onClick.RemoveAllListeners();
            this.btn_close.onClick.AddListener(delegate ()
            {
                // Closing is passed as the sound's callback, so the window closes when SoundMgr
                // invokes that callback, not at the moment of the click.
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", delegate ()
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorHotListView>(true, null);
                });
            });

            tabBtn1.onClick.RemoveAllListeners();
            tabBtn1.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                ChangeSelect("tab1");
            });
            tabBtn2.onClick.RemoveAllListeners();
            tabBtn2.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                ChangeSelect("tab2");
            });
            tabBtn3.onClick.RemoveAllListeners();
            tabBtn3.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                ChangeSelect("tab3");
            });
            tabBtn4.onClick.RemoveAllListeners();
            tabBtn4.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                ChangeSelect("tab4");
            });
            tabBtn5.onClick.RemoveAllListeners();
            tabBtn5.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                ChangeSelect("tab5");
            });
            btnHelp.onClick.RemoveAllListeners();
            btnHelp.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorHotRuleView>(null, null);
            });

            luckDrawBtn.onClick.RemoveAllListeners();
            luckDrawBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorLuckDrawView>(null, null);
            });

            rewardBtn.onClick.RemoveAllListeners();
            rewardBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Toggles the reward preview box between shown and hidden on each click.
                if(rewardBox.activeSelf)
                {
                    rewardBox.SetActive(false);
                }
                else
                {
                    rewardBox.SetActive(true);
                }
            });
        }


        /// <summary>
        /// Passes 0 as the reload position, so each newly arrived list starts at the beginning
        /// instead of keeping the old scroll offset.
        /// </summary>
        private void ReloadScrollerData()
        {
            scroller.ReloadData(0);
        }


        /// <summary>
        /// Row count for the scroller. A null hotListInfo or rankList gives zero rows, so
        /// GetCellView is never asked for a row.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (SniperAnchorMgr.Instance.hotListInfo != null && SniperAnchorMgr.Instance.hotListInfo.rankList != null)
            {
                return SniperAnchorMgr.Instance.hotListInfo.rankList.Count;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Every row has the same fixed size of 80 units, whatever its data.
        /// </summary>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 80;
        }

        /// <summary>
        /// Fills a pooled or new row view with rankList[cellIndex] and the list's shared highlight
        /// value. The view's name uses dataIndex, while the data and the index passed to SetData
        /// use cellIndex.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The as cast yields null if the template's cell view is not a
            // SniperAnchorHotListItem.
            SniperAnchorHotListItem cellView = scroller.GetCellView(hotCellViewPrefab) as SniperAnchorHotListItem;
            cellView.name = "Cell " + dataIndex;
            cellView.SetData(cellIndex, SniperAnchorMgr.Instance.hotListInfo.rankList[cellIndex], SniperAnchorMgr.Instance.hotListInfo.highlight);
            return cellView;
        }

        /// <summary>
        /// Removing the delegate and clearing the cells stops the scroller from calling back into
        /// this destroyed view. The null check skips the step when initView never assigned the
        /// scroller.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (scroller != null)
            {
                scroller.Delegate = null;
                scroller.ClearAll();
                scroller = null;
            }
        }
    }
}
