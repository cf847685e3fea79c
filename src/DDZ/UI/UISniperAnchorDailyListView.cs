/*
 * Shows a three-tab leaderboard window for the sniper-anchor feature, reading every list and
 * header value from the SniperAnchorMgr singleton. initView caches the child objects once. Each
 * enable rebinds the buttons, resets to the daily tab, refreshes the header and the player's own
 * rank bar, and reloads the scroller. currentSelectTab is the shared state: ChangeSelect sets it,
 * and Init, GetNumberOfCells and GetCellView all branch on it, so it must be set before the
 * scroller reloads. Disabling scrolls back to the top, and destroying detaches the scroller
 * delegate.
 */
using DDZ;
using DDZ.EnhancedUI.EnhancedScroller;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Acts as its own scroller delegate, so on every ReloadData the scroller asks this view for
    /// the row count, the row height and each row view.
    /// </summary>
    public class UISniperAnchorDailyListView : UIAniBaseView, IEnhancedScrollerDelegate
    {
        private const string scrollerPath = "ContentRoot/scroller";
        private EnhancedScroller scroller;
        private object rankInfoObj;
        /// <summary>
        /// Row template shared by the daily and weekly tabs; the record tab uses
        /// recordCellViewPrefab instead.
        /// </summary>
        private EnhancedScrollerCellView rankCellViewPrefab;
        private EnhancedScrollerCellView recordCellViewPrefab;
        private Button rankBtn;
        private GameObject rank_selected;
        private Button weekBtn;
        private GameObject week_selected;
        private Button recordBtn;
        private GameObject record_selected;
        private GameObject rankPanel;
        private GameObject recordPanel;
        /// <summary>
        /// Selected tab: 0 is the daily list, 1 the weekly list and 2 the record list. Only
        /// ChangeSelect sets it.
        /// </summary>
        private int currentSelectTab = 0;

        private Button btn_close;

        private GameObject rankNoData;
        private GameObject recordNoData;

        /// <summary>
        /// The player's own rank bar at the bottom. It is shown only on the two ranking tabs, and
        /// only when the player's data exists with a nonzero rank.
        /// </summary>
        private GameObject myRank;
        private Text userName;
        private URLRawImage userPic;
        private Text jujiTimes;
        private Text success;
        private Text fail;

        private Text myUserName;
        private URLRawImage myUserPic;
        private Text myRankText;
        private Text myTimes;
        private Text myCoin;
        private Image myRankIcon;

        public override void initView()
        {
            base.initView();

            Transform trans_contentRoot = transform.Find("ContentRoot");

            scroller = trans_contentRoot.Find("scroller").GetComponent<EnhancedScroller>();
            // The delegate is set here, before any ReloadData, so the scroller can pull counts and
            // cells from this view from its first reload on.
            scroller.Delegate = this;

            rankBtn = trans_contentRoot.Find("buttons/btn_rank").GetComponent<Button>();
            rank_selected = rankBtn.transform.Find("selected").gameObject;

            weekBtn = trans_contentRoot.Find("buttons/btn_week").GetComponent<Button>();
            week_selected = weekBtn.transform.Find("selected").gameObject;

            recordBtn = trans_contentRoot.Find("buttons/btn_record").GetComponent<Button>();
            record_selected = recordBtn.transform.Find("selected").gameObject;

            rankPanel = trans_contentRoot.Find("rankPanel").gameObject;
            recordPanel = trans_contentRoot.Find("recordPanel").gameObject;

            // The row prefabs live inside this window's hierarchy and are handed to the scroller,
            // which creates or reuses copies of them as rows.
            rankCellViewPrefab = trans_contentRoot.Find("prefabs/SniperAnchorDailyListItem").GetComponent<EnhancedScrollerCellView>();
            recordCellViewPrefab = trans_contentRoot.Find("prefabs/SniperAnchorRecordListItem").GetComponent<EnhancedScrollerCellView>();

            btn_close = trans_contentRoot.Find("btn_close").GetComponent<Button>();

            rankNoData = trans_contentRoot.Find("rankNoData").gameObject;
            recordNoData = trans_contentRoot.Find("recordNoData").gameObject;

            myRank = trans_contentRoot.Find("bottom/myRank").gameObject;
            userName = trans_contentRoot.Find("top/name").GetComponent<Text>();
            userPic = trans_contentRoot.Find("top/userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>();
            jujiTimes = trans_contentRoot.Find("top/jujiTimes").GetComponent<Text>();
            success = trans_contentRoot.Find("top/success").GetComponent<Text>();
            fail = trans_contentRoot.Find("top/fail").GetComponent<Text>();

            myUserName = trans_contentRoot.Find("bottom/myRank/name").GetComponent<Text>();
            myUserPic = trans_contentRoot.Find("bottom/myRank/userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>();
            myRankText = trans_contentRoot.Find("bottom/myRank/rank").GetComponent<Text>();
            myTimes = trans_contentRoot.Find("bottom/myRank/times").GetComponent<Text>();
            myCoin = trans_contentRoot.Find("bottom/myRank/coin").GetComponent<Text>();
            myRankIcon = trans_contentRoot.Find("bottom/myRank/rankIcon").GetComponent<Image>();
        }

        /// <summary>
        /// Listeners are registered on every enable after the previous ones are cleared, so each
        /// reopen of a pooled window keeps one handler per button.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            RegisterBtnClickEvent();
            // Forcing the daily tab on each enable means a reopened window starts on the daily
            // list whatever tab was left selected. The tab is set before ReloadScrollerData so the
            // scroller reads the daily list's count.
            ChangeSelect("rank");
            Init();
            ReloadScrollerData();
        }

        /// <summary>
        /// Refreshes the header and then the parts that depend on the tab: the empty-list
        /// placeholder, the scroller height and the player's rank bar. It only reads
        /// currentSelectTab, so callers must set the tab first.
        /// </summary>
        private void Init()
        {
            // Both placeholders are cleared first, so that only the one belonging to the current
            // tab can end up visible.
            rankNoData.SetActive(false);
            recordNoData.SetActive(false);
            // 刷新头部
            DailyListData headerData = Singleton<SniperAnchorMgr>.Instance.dailyInfo;
            // The header always comes from dailyInfo, whichever tab is selected.
            userPic.GetComponent<URLRawImage>().ImgUrl = headerData.avatar;
            userName.text = headerData.name;
            jujiTimes.text = headerData.total.ToString();
            fail.text = headerData.failed.ToString();
            // Wins are derived as total minus failed. For example, a total of 10 with 3 failed
            // shows 7.
            success.text = (headerData.total - headerData.failed).ToString();

            if (currentSelectTab == 0)
            {
                // This only toggles the placeholder; the rows themselves come from the scroller
                // reload.
                if (Singleton<SniperAnchorMgr>.Instance.dailyList.Count == 0)
                {
                    rankNoData.SetActive(true);
                }
                else
                {
                    rankNoData.SetActive(false);
                }

                PlayerData mData = Singleton<SniperAnchorMgr>.Instance.myDailyData;
                // A null record or a rank of 0 means no own-rank bar, and the scroller grows to
                // 322 high to fill that space. Any other rank, including -1, shrinks the scroller
                // to 242 and shows the bar beneath it.
                if (mData == null || mData.rank == 0)
                {
                    scroller.GetComponent<RectTransform>().sizeDelta = new Vector2(840, 322);
                    myRank.SetActive(false);
                }
                else
                {
                    scroller.GetComponent<RectTransform>().sizeDelta = new Vector2(840, 242);
                    myRank.SetActive(true);

                    myUserName.text = mData.name;
                    myUserPic.GetComponent<URLRawImage>().ImgUrl = mData.avatar;
                    myTimes.text = mData.snipingCount.ToString();
                    myRankText.text = mData.rank.ToString();
                    // Rank -1 replaces the number with a fixed not-ranked label. It then reaches
                    // the final else, which shows that text rather than an icon.
                    if (mData.rank == -1)
                    {
                        myRankText.text = "未上榜";
                    }
                    // winChip goes through GameCommon's display formatting rather than being shown
                    // raw.
                    myCoin.text = GameCommon.ConvertLongNum2DisplayStr(mData.winChip);
                    // Ranks 1 to 3 hide the number and load a trophy sprite asynchronously; for
                    // example, rank 2 loads list_02.png. The sprite is assigned only when the load
                    // callback runs.
                    if (mData.rank == 1)
                    {
                        // 第一名 显示奖杯
                        myRankText.gameObject.SetActive(false);
                        myRankIcon.gameObject.SetActive(true);
                        string path = "UI/Atlas/sniperAnchor/list_01.png";
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (resObj) =>
                        {
                            this.myRankIcon.sprite = resObj as Sprite;
                        }, true);
                    }
                    else if (mData.rank == 2)
                    {
                        // 第二名 显示奖杯
                        myRankText.gameObject.SetActive(false);
                        myRankIcon.gameObject.SetActive(true);
                        string path = "UI/Atlas/sniperAnchor/list_02.png";
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (resObj) =>
                        {
                            this.myRankIcon.sprite = resObj as Sprite;
                        }, true);
                    }
                    else if (mData.rank == 3)
                    {
                        // 第三名 显示奖杯
                        myRankText.gameObject.SetActive(false);
                        myRankIcon.gameObject.SetActive(true);
                        string path = "UI/Atlas/sniperAnchor/list_03.png";
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (resObj) =>
                        {
                            this.myRankIcon.sprite = resObj as Sprite;
                        }, true);
                    }
                    else
                    {
                        // 3名以下 显示名次数字
                        myRankText.gameObject.SetActive(true);
                        myRankIcon.gameObject.SetActive(false);
                    }
                }
            }
            else if (currentSelectTab == 1)
            {
                // A null or empty weekly list shows the shared rank placeholder.
                if (Singleton<SniperAnchorMgr>.Instance.weekRankList == null || Singleton<SniperAnchorMgr>.Instance.weekRankList.Count == 0)
                {
                    rankNoData.SetActive(true);
                }
                else
                {
                    rankNoData.SetActive(false);
                }
                // Same own-rank bar rules as the daily tab, fed from myWeekRankData instead.
                PlayerData mData = Singleton<SniperAnchorMgr>.Instance.myWeekRankData;
                if (mData == null || mData.rank == 0)
                {
                    scroller.GetComponent<RectTransform>().sizeDelta = new Vector2(840, 322);
                    myRank.SetActive(false);
                }
                else
                {
                    scroller.GetComponent<RectTransform>().sizeDelta = new Vector2(840, 242);
                    myRank.SetActive(true);

                    myUserName.text = mData.name;
                    myUserPic.GetComponent<URLRawImage>().ImgUrl = mData.avatar;
                    myTimes.text = mData.snipingCount.ToString();
                    myRankText.text = mData.rank.ToString();
                    if (mData.rank == -1)
                    {
                        myRankText.text = "未上榜";
                    }
                    myCoin.text = GameCommon.ConvertLongNum2DisplayStr(mData.winChip);
                    if (mData.rank == 1)
                    {
                        // 第一名 显示奖杯
                        myRankText.gameObject.SetActive(false);
                        myRankIcon.gameObject.SetActive(true);
                        string path = "UI/Atlas/sniperAnchor/list_01.png";
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (resObj) =>
                        {
                            this.myRankIcon.sprite = resObj as Sprite;
                        }, true);
                    }
                    else if (mData.rank == 2)
                    {
                        // 第二名 显示奖杯
                        myRankText.gameObject.SetActive(false);
                        myRankIcon.gameObject.SetActive(true);
                        string path = "UI/Atlas/sniperAnchor/list_02.png";
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (resObj) =>
                        {
                            this.myRankIcon.sprite = resObj as Sprite;
                        }, true);
                    }
                    else if (mData.rank == 3)
                    {
                        // 第三名 显示奖杯
                        myRankText.gameObject.SetActive(false);
                        myRankIcon.gameObject.SetActive(true);
                        string path = "UI/Atlas/sniperAnchor/list_03.png";
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (resObj) =>
                        {
                            this.myRankIcon.sprite = resObj as Sprite;
                        }, true);
                    }
                    else
                    {
                        // 3名以下 显示名次数字
                        myRankText.gameObject.SetActive(true);
                        myRankIcon.gameObject.SetActive(false);
                    }
                }
            }
            else if (currentSelectTab == 2)
            {
                // The record tab never shows the own-rank bar, so the scroller always takes the
                // full 322 height here.
                scroller.GetComponent<RectTransform>().sizeDelta = new Vector2(840, 322);
                myRank.SetActive(false);

                if (Singleton<SniperAnchorMgr>.Instance.recordList == null || Singleton<SniperAnchorMgr>.Instance.recordList.Count == 0)
                {
                    recordNoData.SetActive(true);
                }
                else
                {
                    recordNoData.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Maps a tab key to currentSelectTab, highlights the matching button, swaps rankPanel and
        /// recordPanel, then runs Init for the new tab. An unrecognised key changes nothing. It
        /// does not reload the scroller, so callers follow it with ReloadScrollerData.
        /// </summary>
        private void ChangeSelect(string selected)
        {
            if (selected == "rank")
            {
                currentSelectTab = 0;
                rank_selected.SetActive(true);
                week_selected.SetActive(false);
                record_selected.SetActive(false);
                rankPanel.SetActive(true);
                recordPanel.SetActive(false);
                Init();
            }
            else if (selected == "week")
            {
                currentSelectTab = 1;
                rank_selected.SetActive(false);
                week_selected.SetActive(true);
                record_selected.SetActive(false);
                // The daily and weekly tabs share rankPanel and the same row prefab; only their
                // data source differs.
                rankPanel.SetActive(true);
                recordPanel.SetActive(false);
                Init();
            }
            else if (selected == "record")
            {
                currentSelectTab = 2;
                record_selected.SetActive(true);
                rank_selected.SetActive(false);
                week_selected.SetActive(false);
                rankPanel.SetActive(false);
                recordPanel.SetActive(true);
                Init();
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Resetting on disable means the next time the window opens, the list starts at its
            // top.
            SetScrollerPosition();
        }

        /// <summary>
        /// A normalizedPosition of (1,1) is the top-left of a ScrollRect's content, which is the
        /// start of a list laid out top-down.
        /// </summary>
        private void SetScrollerPosition()
        {
            // 滚动条回到初始位置
            scroller.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
        }

        private void RegisterBtnClickEvent()
        {
            btn_close.onClick.RemoveAllListeners();
            rankBtn.onClick.RemoveAllListeners();
            weekBtn.onClick.RemoveAllListeners();
            recordBtn.onClick.RemoveAllListeners();
            // The window is closed inside the callback passed to PlayVoiceWithCallback, not
            // directly in the click handler.
            btn_close.onClick.AddListener(delegate()
            {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", delegate ()
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorDailyListView>();
                });
            });

            rankBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // The tab must change before ReloadScrollerData, because the scroller's delegate
                // calls read currentSelectTab to pick the list and the prefab.
                ChangeSelect("rank");
                ReloadScrollerData();
            });

            weekBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                ChangeSelect("week");
                ReloadScrollerData();
            });

            recordBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                ChangeSelect("record");
                ReloadScrollerData();
            });
        }

        /// <summary>
        /// ReloadData makes the scroller call GetNumberOfCells, GetCellViewSize and GetCellView
        /// again, all resolved against the current tab.
        /// </summary>
        private void ReloadScrollerData()
        {
            scroller.ReloadData();
        }

        #region Implementation of IEnhancedScrollerDelegate

        /// <summary>
        /// Returns the length of the current tab's list, or 0 when that list is null. A tab value
        /// outside 0 to 2 counts the daily list.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (currentSelectTab == 0)
            {
                if (Singleton<SniperAnchorMgr>.Instance.dailyList == null)
                {
                    return 0;
                }
                return Singleton<SniperAnchorMgr>.Instance.dailyList.Count;
            }
            else if (currentSelectTab == 1)
            {
                if (Singleton<SniperAnchorMgr>.Instance.weekRankList == null)
                {
                    return 0;
                }
                return Singleton<SniperAnchorMgr>.Instance.weekRankList.Count;
            }
            else if (currentSelectTab == 2)
            {
                if (Singleton<SniperAnchorMgr>.Instance.recordList == null)
                {
                    return 0;
                }
                return Singleton<SniperAnchorMgr>.Instance.recordList.Count;
            }
            else
            {
                if (Singleton<SniperAnchorMgr>.Instance.dailyList == null)
                {
                    return 0;
                }
                return Singleton<SniperAnchorMgr>.Instance.dailyList.Count;
            }
        }

        /// <summary>
        /// Every row is a fixed 80 units tall, whether it is a rank row or a record row.
        /// </summary>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 80;
        }

        /// <summary>
        /// Asks the scroller for a row made from the tab's prefab, casts it to that prefab's item
        /// type and fills it from the tab's list. Tabs 0 and 1 both use the rank prefab; any other
        /// tab uses the record prefab.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            if (currentSelectTab == 0)
            {
                SniperAnchorDailyListItem cellView = scroller.GetCellView(rankCellViewPrefab) as SniperAnchorDailyListItem;
                // The row's name carries dataIndex, so rows can be told apart in the hierarchy.
                cellView.name = "Cell " + dataIndex.ToString();
                cellView.SetData(cellIndex, Singleton<SniperAnchorMgr>.Instance.dailyList[cellIndex]);
                return cellView;
            }
            else if (currentSelectTab == 1)
            {
                // The weekly tab reuses the rank row type and differs only in reading
                // weekRankList.
                SniperAnchorDailyListItem cellView = scroller.GetCellView(rankCellViewPrefab) as SniperAnchorDailyListItem;
                cellView.name = "Cell " + dataIndex.ToString();
                cellView.SetData(cellIndex, Singleton<SniperAnchorMgr>.Instance.weekRankList[cellIndex]);
                return cellView;
            }
            else
            {
                // The record tab uses its own row type, filled from recordList.
                SniperAnchorRecordListItem cellView = scroller.GetCellView(recordCellViewPrefab) as SniperAnchorRecordListItem;
                cellView.name = "Cell " + dataIndex.ToString();
                cellView.SetData(cellIndex, Singleton<SniperAnchorMgr>.Instance.recordList[cellIndex]);
                return cellView;
            }
        }

        /// <summary>
        /// Shows a reward picture, preferring a local sprite looked up from kindId and falling back
        /// to the URL image from picUrl. A null rewardData does nothing. The fallback is used both
        /// when GetLocalPicPath returns an empty path and when the async load yields no sprite.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForPersonalInfo(GameObject rewardGO, DecorationRewardData rewardData)
        {
            if (rewardData == null)
            {
                return;
            }

            // 从本地找图片资源
            string localPicPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1);
            Image imgReward = rewardGO.transform.Find("local_reward_pic").GetComponent<Image>();
            GameObject rewardPicGO = rewardGO.transform.Find("pic").gameObject;
            // With a path, the choice between the local sprite and the URL image is made only once
            // the load completes.
            if (localPicPath != "")
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(localPicPath, typeof(Sprite), delegate (UnityEngine.Object imgSp)
                {
                    // The load finishes later, so rewardGO is checked again. Unity's overloaded
                    // null check also catches an object destroyed in the meantime.
                    if (rewardGO != null)
                    {
                        if (imgSp != null)
                        {
                            // The local and URL images are mutually exclusive: whichever one is
                            // used is shown and the other is hidden.
                            imgReward.sprite = imgSp as Sprite;
                            imgReward.gameObject.SetActive(true);
                            rewardPicGO.SetActive(false);
                        }
                        else
                        {
                            Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + localPicPath);
                            rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                            rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                            imgReward.gameObject.SetActive(false);
                            rewardPicGO.SetActive(true);
                        }
                    }
                }, true);
            }
            else
            {
                // An empty path goes straight to the URL image without attempting a load.
                Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + localPicPath);
                rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                imgReward.gameObject.SetActive(false);
                rewardPicGO.SetActive(true);
            }
        }

        #endregion Implementation of IEnhancedScrollerDelegate

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (scroller != null)
            {
                // Detaching the delegate and clearing the scroller stop it from calling back into,
                // or keeping rows for, a view that is being destroyed.
                scroller.Delegate = null;
                scroller.ClearAll();        // 防止回收 or 销毁
                scroller = null;
            }
        }
    }
}
