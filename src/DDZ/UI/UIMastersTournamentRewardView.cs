/*
 * Window that lists tournament reward records in an EnhancedScroller, with a collect-all button
 * and a red dot. initView caches nodes, wires the buttons and starts a loading spinner. OnEnable
 * works out whether any reward can be collected, which sets the button state, the red dot and a
 * broadcast event. When the opening animation finishes, AniFinsh subscribes to reward events and
 * loads the cell prefab once, then reloads the scroller and hides the spinner. A full update
 * clears and rebuilds the list, while a single update marks one issue as collected and refreshes
 * only the visible cells. OnDisable unsubscribes and scrolls back to the top.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIMastersTournamentRewardView : UIAniBaseView, IEnhancedScrollerDelegate
    {
        private const string BUTTON_PATH = "ContentRoot/Buttons/{0}";  //button节点
        private const string STR_REWARD_LIST_PATH = "ContentRoot/rewardList";  // 奖励列表
        private const string STR_RED_POINT_PATH = "ContentRoot/ButtonRedPoint";  // 红点

        /// <summary>
        /// Loaded once and cached in itemObj; later list rebuilds reuse the cached prefab.
        /// </summary>
        private string itemPrefabPath = "UI/Prefabs/View/mastersTournament/itemReward.prefab";

        private const string STR_LOADING_TIP_PATH = "ContentRoot/loadingwintips";
        private int ellipsisWidth;  // 省略号宽度
        private const int INT_FIXED_PANEL_COUNT = 3;
        private const int INT_ITEM_SPACING = 3;

        private float deleteAniTime;
        private EnhancedScroller rewardScroller;  // 奖励列表
        /// <summary>
        /// Cached prefab object; it is null until the first load completes.
        /// </summary>
        private object itemObj;

        private GameObject loadingwintips;  // 加载提示
        public EnhancedScrollerCellView cellViewPrefab;  // rewardScroller里cell对应的prefab

        private Button btn_close;
        private Button btn_handle_all;
        private Text btn_txt;
        private Transform img_gray;
        private GameObject buttonRedPoint;
        private Coroutine openWinIeCoroutine;  // 打开该界面协程

        private ScoreboardActivityRewardInfo scoreboardActivityRewardInfo;
        /// <summary>
        /// Starts at 10 but is overwritten with the list count by UpdateHandleAllBtn and
        /// OnUpdateSingleRewardInfo, and it is what the scroller is told to create.
        /// </summary>
        public int rewardCount = 10;

        private bool hasReward;

        public override void initView()
        {
            base.initView();
            rewardScroller = this.transform.Find(STR_REWARD_LIST_PATH).GetComponent<EnhancedScroller>();
            rewardScroller.Delegate = this;

            loadingwintips = this.transform.Find(STR_LOADING_TIP_PATH).gameObject;
            loadingwintips.SetActive(true);
            Transform contentRoot = this.transform.Find("ContentRoot");
            btn_close = contentRoot.Find("UIWindowBigBg/bg/btn_close").GetComponent<Button>();
            btn_handle_all = contentRoot.Find("Buttons/btn_handle_all").GetComponent<Button>();
            img_gray = contentRoot.Find("Buttons/btn_handle_all/img_gray");
            btn_txt = contentRoot.Find("Buttons/btn_handle_all/text").GetComponent<Text>();
            buttonRedPoint = contentRoot.Find("ButtonRedPoint").gameObject;

            RegisterBtnClickEvent();  // 按键监听回调
            // Stopping any earlier run keeps a previous 60-second timer from hiding the spinner of
            // this opening.
            if (openWinIeCoroutine != null)
            {
                StopCoroutine(openWinIeCoroutine);
            }

            openWinIeCoroutine = StartCoroutine(OpemWinIE());
        }


        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateHandleAllBtn();
        }

        /// <summary>
        /// Waits one frame, then gives each spinner dot a smaller starting scale (child 0 gets 0.9,
        /// child 2 gets 0.7) and restarts its tweens. After 60 seconds it hides the spinner even if
        /// no data has arrived.
        /// </summary>
        public IEnumerator OpemWinIE()
        {
            yield return 0;

            for (int i = 0; i < loadingwintips.transform.childCount; i++)
            {
                loadingwintips.transform.GetChild(i).transform.localScale = new Vector3(1 - (i + 1) * 0.1f,
                    1 - (i + 1) * 0.1f, 1 - (i + 1) * 0.1f);
                loadingwintips.transform.GetChild(i).DOKill();
                CircleAni(loadingwintips.transform.GetChild(i), i);
            }
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(60f);
            loadingwintips.SetActive(false);
        }

        /// <summary>
        /// The first tween lasts i*0.06 seconds, which staggers the dots (dot 0 starts at once, dot
        /// 3 after 0.18 s). Each dot then pulses between scale 0.55 and 1 and between alpha 0.3 and
        /// 1 in 0.42 s steps, and the scale and colour chains run independently.
        /// </summary>
        private void CircleAni(Transform trans, int i)
        {
            trans.DOScale(Vector3.one, i * 0.06f).onComplete = () => {
                trans.DOScale(new Vector3(0.55f, 0.55f, 0.55f), 0.42f).onComplete = () =>
                {
                    AgainScale(trans);
                };
            };

            trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), i * 0.06f).onComplete = () =>
            {
                trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.3f), 0.42f).onComplete = () =>
                {
                    AgainColor(trans);
                };
            };
        }

        /// <summary>
        /// The loop continues through onComplete callbacks rather than direct recursion, so each
        /// step starts only after the previous tween ends and the stack does not grow.
        /// </summary>
        private void AgainScale(Transform trans)
        {
            trans.DOScale(Vector3.one, 0.42f).onComplete = () =>
            {
                trans.DOScale(new Vector3(0.55f, 0.55f, 0.55f), 0.42f).onComplete = () =>
                {
                    AgainScale(trans);
                };
            };
        }

        private void AgainColor(Transform trans)
        {
            trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 0.42f).onComplete = () =>
            {
                trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.3f), 0.42f).onComplete = () =>
                {
                    AgainColor(trans);
                };
            };
        }

        private void ShowRewardView()
        {
            StartCoroutine(UpdateRewardListView());
        }

        /// <summary>
        /// Any single NEED_GET entry enables the button, shows the red dot and hides the gray
        /// overlay. The text turns orange (172, 74, 22) when something can be collected and gray
        /// (128) when nothing can, and 1 or 0 is broadcast to other listeners.
        /// </summary>
        private void UpdateHandleAllBtn()
        {
            scoreboardActivityRewardInfo = MonoSingleton<MastersTournamentMgr>.Instance.GetScoreboardActivityRewardInfo();
            rewardCount = scoreboardActivityRewardInfo.rewardInfo.Count;
            hasReward = false;
            for (int i = 0; i < rewardCount; i++)
            {
                if (scoreboardActivityRewardInfo.rewardInfo[i].state == StateType.NEED_GET)
                {
                    hasReward = true;
                    break;
                }
            }
            buttonRedPoint.SetActive(hasReward);
            btn_handle_all.interactable = hasReward;
            img_gray.gameObject.SetActive(!hasReward);
            btn_txt.color = hasReward ? new Color(172f / 255f, 74f / 255f, 22f / 255f, 255f / 255f) : new Color(128f / 255f, 128f / 255f, 128f / 255f, 255f / 255f);
            EventCenter.Instance.SendEvent(UIEventType.UI_SCOREBOARD_ACTIVITY_REWARD_REDPOINT, hasReward ? 1 : 0);
        }

        /// <summary>
        /// cellViewPrefab must be set before ReloadData, because GetNumberOfCells reports 0 cells
        /// until it is. The first call waits for the prefab load and finishes inside the callback,
        /// and later calls reuse itemObj.
        /// </summary>
        private IEnumerator UpdateRewardListView()
        {
            // 创建重复利用的物体
            if (itemObj == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(itemPrefabPath, typeof(GameObject),
                    (pref) =>
                    {
                        itemObj = pref;
                        cellViewPrefab = (itemObj as GameObject).GetComponent<EnhancedScrollerCellView>();
                        rewardScroller.ReloadData(0f);
                        UpdateData();
                    });
            }
            else
            {
                cellViewPrefab = (itemObj as GameObject).GetComponent<EnhancedScrollerCellView>();
                rewardScroller.ReloadData(0f);
                UpdateData();
            }
            yield break;
        }

        /// <summary>
        /// Event subscription and list building wait until the opening animation finishes.
        /// </summary>
        protected override void AniFinsh()
        {
            RegisterEventHandler();
            ShowRewardView();
        }

        /// <summary>
        /// Unregistering here matches the registration in AniFinsh, so reopening the window does
        /// not subscribe the handlers twice.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            SetOriCotentTextPosition();
        }

        /// <summary>
        /// 注册消息
        /// </summary>
        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_SCOREBOARD_ACTIVITY_UPDATE_REWARD_INFO, OnUpdateRewardInfo);
            EventCenter.Instance.Register(UIEventType.UI_SCOREBOARD_ACTIVITY_UPDATE_SINGLE_REWARD_INFO, OnUpdateSingleRewardInfo);
        }

        /// <summary>
        /// 注销消息
        /// </summary>
        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_SCOREBOARD_ACTIVITY_UPDATE_REWARD_INFO, OnUpdateRewardInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_SCOREBOARD_ACTIVITY_UPDATE_SINGLE_REWARD_INFO, OnUpdateSingleRewardInfo);
        }

        /// <summary>
        /// 滚动条复原
        /// </summary>
        private void SetOriCotentTextPosition()
        {
            QDebug.Log("SetOriPosition");
            // A vertical normalized position of 1 is the top, so the list starts from the
            // beginning the next time it opens.
            this.transform.Find(STR_REWARD_LIST_PATH).GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
        }

        /// <summary>
        /// 各个按钮的监听
        /// </summary>
        private void RegisterBtnClickEvent()
        {
            // The window closes only after the close sound's callback runs.
            btn_close.onClick.AddListener(delegate ()  // 返回
            {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMastersTournamentRewardView>(true, null);
                });
            });

            btn_handle_all.onClick.AddListener(delegate ()  // 全部领取
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                handleAll();
            });
        }

        public void UpdateData()
        {
            loadingwintips.SetActive(false);
        }

        private void handleAll()
        {
            // Calls the request without an issue number; GetRewardBtn in the row passes one.
            MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityGainReward();
        }


        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // Returning 0 before the prefab loads keeps the scroller from asking for cells it
            // cannot build yet.
            if (!cellViewPrefab)
            {
                return 0;
            }
            QDebug.Log("rewardCount=" + rewardCount);
            return rewardCount;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 120f;
        }

        /// <summary>
        /// Cells come from the scroller's pool. If dataIndex is outside the reward list, the
        /// exception is logged and the cell is returned without new data.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            UIMastersTournamentRewardItem itemScroller = scroller.GetCellView(cellViewPrefab) as UIMastersTournamentRewardItem;
            itemScroller.name = "Cell " + dataIndex.ToString();
            try
            {
                itemScroller.SetData(dataIndex, scoreboardActivityRewardInfo.rewardInfo[dataIndex]);
            }
            catch (System.Exception)
            {
                QDebug.LogError("rewardListCount=" + rewardCount + ", cellIndex=" + cellIndex.ToString());
            }
            return itemScroller;
        }

        /// <summary>
        /// A full refresh throws away all cells, recomputes the button state and rebuilds the list.
        /// </summary>
        private void OnUpdateRewardInfo()
        {
            rewardScroller.ClearAll();
            UpdateHandleAllBtn();
            ShowRewardView();
        }

        /// <summary>
        /// Sets the matching entry to GETED and recomputes whether anything is still collectable
        /// over the whole list. Each visible cell's RefreshCellView then reads its entry again from
        /// the manager.
        /// </summary>
        private void OnUpdateSingleRewardInfo(string issueNum)
        {
            scoreboardActivityRewardInfo = MonoSingleton<MastersTournamentMgr>.Instance.GetScoreboardActivityRewardInfo();
            rewardCount = scoreboardActivityRewardInfo.rewardInfo.Count;
            hasReward = false;
            for (int i = 0; i < rewardCount; i++)
            {
                var data = scoreboardActivityRewardInfo.rewardInfo[i];
                if (data.issueNum == issueNum)
                {
                    data.state = StateType.GETED;
                }

                if (data.state == StateType.NEED_GET)
                {
                    hasReward = true;
                }
            }
            buttonRedPoint.SetActive(hasReward);
            btn_handle_all.interactable = hasReward;
            img_gray.gameObject.SetActive(!hasReward);
            btn_txt.color = hasReward ? new Color(172f / 255f, 74f / 255f, 22f / 255f, 255f / 255f) : new Color(128f / 255f, 128f / 255f, 128f / 255f, 255f / 255f);

            rewardScroller.RefreshActiveCellViews();
            EventCenter.Instance.SendEvent(UIEventType.UI_SCOREBOARD_ACTIVITY_REWARD_REDPOINT, hasReward ? 1 : 0);
        }
    }
}
