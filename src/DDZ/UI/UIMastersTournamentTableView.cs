/*
 * Runs the tournament leaderboard window, with a daily and a total tab, the player's own standing
 * at the top, and a recycled scrolling list of ranked players. Enabling the window or switching
 * tabs clears the list, sends a rank request through MastersTournamentMgr and starts a spinner.
 * The UI_SCOREBOARD_ACTIVITY_RANK_INFO event then pulls the stored response, fills the player's
 * own row and reloads the scroller. The scroller calls back into this view for its row count, row
 * height and row views. Reward tips arrive by a second event and are parked under an overlay
 * button until it is clicked.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using QFramework;

namespace DDZ.UI
{
    public class UIMastersTournamentTableView : UIBaseView, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Row prefab, loaded at most once into itemObj and then reused for every later reload.
        /// </summary>
        private string itemPrefabPath = "UI/Prefabs/View/mastersTournament/itemRankTable.prefab";

        // UI Elements

        //关闭
        private Button _backBtn;

        //日榜
        private Button _toggle_rb;

        //总榜
        private Button _toggle_zb;

        //日榜按钮
        private GameObject _rb_seleted;
        /// <summary>
        /// Each tab has a selected and an unselected child; UpdateBangButtons keeps exactly one of
        /// each pair visible.
        /// </summary>
        private GameObject _rb_unseleted;

        //总榜按钮
        private GameObject _zb_seleted;
        private GameObject _zb_unseleted;

        //排名文本
        private Text self_txt_rank;
        //排名图片
        private Image self_img_rank;
        //无上榜
        private GameObject self_img_wsb;

        //头像
        private URLRawImage self_userPic;
        //头像框
        private GameObject self_rewardKuang;
        /// <summary>
        /// The reward frame has two children: a RawImage for a URL picture and an Image for a local
        /// sprite or effect. LoadItemPicFromLocalOrWebForLobby shows one and hides the other.
        /// </summary>
        private RawImage self_userPicKuang;
        private Image self_userPicKuangImg;

        //昵称文本
        private Text self_txt_name;

        //分数文本
        private Text self_txt_score;

        //描述文本
        private Text self_txt_desc;

        //当前排行榜 1日榜 2总榜
        public int curBangIndex;

        //排行榜
        private EnhancedScroller rankScroller;

        //预制体对象
        private object itemObj;

        //Item预制体
        public EnhancedScrollerCellView cellViewPrefab;

        /// <summary>
        /// Copy of rankInfo.Count taken in UpdateRankView; GetNumberOfCells reports it to the
        /// scroller.
        /// </summary>
        public int rankCount = 0;
        
        /// <summary>
        /// Latest response from MastersTournamentMgr; rankInfo is its list, which GetCellView
        /// indexes by dataIndex.
        /// </summary>
        private ScoreboardActivityRankInfo scoreboardActivityRankInfo;
        private List<RankInfo> rankInfo;

        //加载旋转提示
        private GameObject loadingwintips;

        //加载旋转协程
        private Coroutine loadingCoroutine;

        /// <summary>
        /// Full-window button that hosts tip objects as children; clicking it hides it and destroys
        /// them.
        /// </summary>
        private Button rewardTipsBtn;

        public override void initView()
        {
            base.initView();

            // Paths are fixed to the window prefab's hierarchy, so renaming a node there makes
            // Find return null and the GetComponent call throws.
            _backBtn = transform.Find("ContentRoot/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(_backBtn, CloseWinBtnFunc);

            _toggle_rb = transform.Find("ContentRoot/Top/toggleBtns/ribang").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(_toggle_rb, ChooseRBBtnFunc);

            _toggle_zb = transform.Find("ContentRoot/Top/toggleBtns/zongbang").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(_toggle_zb, ChooseZBBtnFunc);

            //日榜按钮
            _rb_seleted = transform.Find("ContentRoot/Top/toggleBtns/ribang/selected").gameObject;
            _rb_unseleted = transform.Find("ContentRoot/Top/toggleBtns/ribang/unselected").gameObject;

            //总榜按钮
            _zb_seleted = transform.Find("ContentRoot/Top/toggleBtns/zongbang/selected").gameObject;
            _zb_unseleted = transform.Find("ContentRoot/Top/toggleBtns/zongbang/unselected").gameObject;

            self_txt_rank = transform.Find("ContentRoot/self/txt_rank").GetComponent<Text>();
            self_img_rank = transform.Find("ContentRoot/self/img_rank").GetComponent<Image>();
            self_img_wsb = transform.Find("ContentRoot/self/img_wsb").gameObject;

            self_userPic = transform.Find("ContentRoot/self/userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>();
            self_rewardKuang = transform.Find("ContentRoot/self/userAvatar/reward_kuang").gameObject;
            self_userPicKuang = transform.Find("ContentRoot/self/userAvatar/reward_kuang/pic")
                .GetComponent<RawImage>();
            self_userPicKuangImg = transform.Find("ContentRoot/self/userAvatar/reward_kuang/local_reward_pic")
                .GetComponent<Image>();
            self_txt_name = transform.Find("ContentRoot/self/txt_name").GetComponent<Text>();
            self_txt_score = transform.Find("ContentRoot/self/txt_score").GetComponent<Text>();
            self_txt_desc = transform.Find("ContentRoot/self/txt_desc").GetComponent<Text>();

            // Setting Delegate routes GetNumberOfCells, GetCellViewSize and GetCellView through
            // this class.
            rankScroller = transform.Find("ContentRoot/rankList").GetComponent<EnhancedScroller>();
            rankScroller.Delegate = this;

            loadingwintips = transform.Find("ContentRoot/loadingwintips").gameObject;

            rewardTipsBtn = transform.Find("ContentRoot/rewardTips").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(rewardTipsBtn, HideRankRewardTips);
            // The tips overlay starts hidden and only appears when ShowRankRewardTips receives a
            // tip.
            rewardTipsBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// Each time the window opens, it is reset to the daily tab and requests fresh daily data,
        /// whichever tab was open before it closed.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            // Registration here and removal in OnDisable keep the handlers active only while the
            // window is visible.
            RegisterEvent();
            //部分数据重置
            UpdateBangButtons(1);
            // Clearing first keeps the old rows hidden while the new request is pending.
            rankScroller.ClearAll();
            MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityRankInfo(null, "todayRank");

            ShowLoading();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEvent();
        }

        private void RegisterEvent()
        {
            EventCenter.Instance.Register(UIEventType.UI_SCOREBOARD_ACTIVITY_RANK_INFO, OnScoreboardActivityRankInfo);
            EventCenter.Instance.Register(UIEventType.UI_SCOREBOARD_ACTIVITY_SHOW_RANK_REWARD_TIPS, ShowRankRewardTips);
        }

        public void UnRegisterEvent()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_SCOREBOARD_ACTIVITY_RANK_INFO, OnScoreboardActivityRankInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_SCOREBOARD_ACTIVITY_SHOW_RANK_REWARD_TIPS, ShowRankRewardTips);
        }

        //获取到排行数据时
        private void OnScoreboardActivityRankInfo()
        {
            scoreboardActivityRankInfo = MonoSingleton<MastersTournamentMgr>.Instance.GetScoreboardActivityRankInfo();
            rankInfo = scoreboardActivityRankInfo.rankInfo;
            UpdateRankView();
        }

        //更新视图
        public void UpdateRankView()
        {
            //自己排行数据
            UpdateSelfRank();

            // With zero rows no coroutine starts, so the spinner is hidden here instead of after a
            // reload.
            this.rankCount = this.rankInfo.Count;
            if (this.rankCount > 0)
            {
                //排行榜
                StartCoroutine(UpdateRankListView());
            } else {
                loadingwintips.SetActive(false);
            }
        }

        //更新排行榜
        IEnumerator UpdateRankListView()
        {
            if(itemObj == null)
            {
                yield return ResourceMgr.Instance.CoLoadAsync(itemPrefabPath, typeof(GameObject), pref =>
                {
                    itemObj = pref;
                    cellViewPrefab = (itemObj as GameObject).GetComponent<EnhancedScrollerCellView>();
                    rankScroller.ReloadData();//重新刷新数据
                    loadingwintips.SetActive(false);
                });
            }
            else
            {
                cellViewPrefab = (itemObj as GameObject).GetComponent<EnhancedScrollerCellView>();
                rankScroller.ReloadData();//重新刷新数据
                loadingwintips.SetActive(false);
            }
           
        }

        /// <summary>
        /// Returns 0 until the row prefab is available. A reload before then produces an empty list
        /// instead of asking GetCellView for a prefab that is not there.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (!cellViewPrefab)
                return 0;
            QDebug.Log("rankCount = " + rankCount);
            return rankCount;
        }

        /// <summary>
        /// Every row is 82 units tall, so 10 ranked players give an 820-unit content height.
        /// </summary>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 82f;
        }

        /// <summary>
        /// The scroller reuses recycled views of cellViewPrefab; each is renamed by its data index
        /// and given that index's RankInfo.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            UIMastersTournamentRankTableItem cellView = scroller.GetCellView(cellViewPrefab) as UIMastersTournamentRankTableItem;
            cellView.name = "Cell " + dataIndex;

            // An out-of-range index or a SetData error is caught and logged with rankCount and
            // cellIndex. The view is still returned so the scroller keeps running.
            try
            {
                cellView.SetData(dataIndex, this.rankInfo[dataIndex]);
            }
            catch(System.Exception ex)
            {
                QDebug.LogError("rankCount = " + rankCount + ", cellIndex = " + cellIndex);
            }
            return cellView;
        }

        //自己排行榜数据
        public void UpdateSelfRank()
        {
            self_userPic.imgSizeType = ImageSizeType.NativeSizeScale;
            self_userPic.ImgUrl = UserData.Instance.purl;
            DecorationRewardData reward;
            // The decoration reward returned here drives which frame picture
            // LoadItemPicFromLocalOrWebForLobby shows around the avatar.
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out reward);
            LoadItemPicFromLocalOrWebForLobby(self_rewardKuang, reward);
            self_txt_name.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 7);

            CurentRankUserInfo info = this.scoreboardActivityRankInfo.curentRankUserInfo;

            //名次
            if (info.inRank == 0)
            {
                this.self_txt_rank.gameObject.SetActive(false);
                this.self_img_rank.gameObject.SetActive(false);
                this.self_img_wsb.SetActive(true);
            }
            else
            {
                this.self_img_wsb.SetActive(false);
                // Ranks 1 to 3 use a sprite named by the rank, e.g. rank 2 loads rank_2.png. Rank
                // 4 and above show the number as text. The sprite image is revealed only when the
                // async load finishes.
                if (info.rank < 4)
                {
                    this.self_txt_rank.gameObject.SetActive(false);
                    string path = string.Format("UI/Atlas/comment/other/rank_{0}.png", info.rank);
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), resObj =>
                    {
                        this.self_img_rank.sprite = (Sprite)resObj;
                        this.self_img_rank.gameObject.SetActive(true);
                    });
                }
                else
                {
                    this.self_img_rank.gameObject.SetActive(false);
                    this.self_txt_rank.gameObject.SetActive(true);
                    this.self_txt_rank.text = info.rank.ToString();
                }
            }

            //积分 
            self_txt_score.text = info.score.ToString();

            //描述
            self_txt_desc.text = "还差" + info.scoreDeltaToNextReward + "分";
        }

        /// <summary>
        /// 大厅小图片
        /// </summary>
        /// <param name="rewardGO"></param>
        /// <param name="rewardData"></param>
        private void LoadItemPicFromLocalOrWebForLobby(GameObject rewardGO, DecorationRewardData rewardData)
        {
            GameObject rewardPicGO = rewardGO.transform.Find("pic").gameObject;
            GameObject rewardImagePicGo = rewardGO.transform.Find("local_reward_pic").gameObject;
            Transform rewardImageTrans = rewardImagePicGo.transform;
            // Any effect left from an earlier call is removed first, so reopening the window does
            // not stack effects.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(rewardImageTrans);
            System.String itemKeyName = "item" + ":" + rewardData.kindId;
            string itemEffectPath;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemEffectPath, itemKeyName,
                    "prefabPath"))
            {
                rewardImagePicGo.gameObject.SetActiveEx(true);
                rewardPicGO.gameObject.SetActiveEx(false);
                // The local image is made fully transparent, so only the effect spawned on its
                // transform is seen.
                rewardImagePicGo.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
                // The effect gets the sorting order of the enclosing UICanvasLayer's canvas, so it
                // draws in this window's layer.
                int sortOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>()
                    .sortingOrder;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortOrder, rewardImageTrans,
                    System.Convert.ToInt32(rewardData.kindId), itemEffectPath, false);
            }
            else
            {
                string itemPicPath;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemPicPath, itemKeyName,
                        "imagePath"))
                {
                    GameCommon.LoadImage(rewardImagePicGo.GetComponent<UnityEngine.UI.Image>(), itemPicPath);
                    rewardImagePicGo.SetActive(true);
                    rewardPicGO.SetActive(false);
                }
                else
                {
                    string path =
                        MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1);
                    if (path != "")
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), imgSp =>
                        {
                            // The callback may run after the window is destroyed, so the target
                            // object is checked before use.
                            if (rewardImagePicGo != null)
                            {
                                if (imgSp != null)
                                {
                                    rewardImagePicGo.GetComponent<Image>().sprite = (Sprite)imgSp;
                                    rewardImagePicGo.SetActive(true);
                                    rewardPicGO.SetActive(false);
                                }
                                else
                                {
                                    Debug.LogWarning("There is no local pic for itemId=" +
                                                     rewardData.kindId + ", path=" + path);
                                    rewardImagePicGo.SetActive(false);
                                    rewardPicGO.SetActive(true);
                                    // The URL image is cleared before the new URL is set, so an
                                    // earlier picture is not left showing if this URL fails.
                                    rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                                    rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                                    rewardPicGO.GetComponent<URLRawImage>().imgSizeType =
                                        ImageSizeType.NativeSize;
                                }
                            }
                        });
                    }
                    else
                    {
                        Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId +
                                         ", path=" + path);
                        rewardImagePicGo.SetActive(false);
                        rewardPicGO.SetActive(true);
                        rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                        rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                        rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                    }
                }
            }
        }

        //关闭
        private void CloseWinBtnFunc(UnityEngine.UI.Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMastersTournamentTableView>();
        }

        //选择日榜
        private void ChooseRBBtnFunc(UnityEngine.UI.Button btn)
        {
            // Clicking the active tab does nothing, so no duplicate request is sent.
            if (this.curBangIndex == 1) return;

            UpdateBangButtons(1);
            rankScroller.ClearAll();
            MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityRankInfo(null, "todayRank");
            ShowLoading();
        }

        //选择总榜
        private void ChooseZBBtnFunc(UnityEngine.UI.Button btn)
        {
            if (this.curBangIndex == 2) return;

            UpdateBangButtons(2);
            rankScroller.ClearAll();
            // The total tab requests "totalRank"; the reply comes through the same event and
            // handler as the daily one.
            MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityRankInfo(null, "totalRank");
            ShowLoading();
        }

        //更新榜单选择按钮
        private void UpdateBangButtons(int rankType)
        {
            this.curBangIndex = rankType;
            _rb_seleted.SetActive(rankType == 1);
            _rb_unseleted.SetActive(rankType == 2);

            _zb_seleted.SetActive(rankType == 2);
            _zb_unseleted.SetActive(rankType == 1);
        }

        private void HideRankRewardTips(UnityEngine.UI.Button btn)
        {
            this.rewardTipsBtn.gameObject.SetActive(false);
            Transform tipsRoot = this.rewardTipsBtn.transform;
            // Destroy takes effect at the end of the frame, so childCount stays stable while this
            // loop runs.
            for (int i = 0; i < tipsRoot.childCount; i++)
            {
                Destroy(tipsRoot.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// The event payload must be a ShowRankRewardTips object, or the cast throws. Its tips
        /// transform is moved under the overlay button, so HideRankRewardTips later destroys it.
        /// </summary>
        private void ShowRankRewardTips(object param)
        {
            Transform tipsRoot = this.rewardTipsBtn.transform;
            Transform tips = ((ShowRankRewardTips)param).tips;
            tips.gameObject.SetActive(true);
            tips.SetParent(tipsRoot);
            tipsRoot.gameObject.SetActive(true);
        }

        //Loading提示
        private void ShowLoading()
        {
            if(this.loadingCoroutine != null)
            {
                StopCoroutine(this.loadingCoroutine);
            }
            this.loadingCoroutine = StartCoroutine(InitLoading());
        }

        /// <summary>
        /// Each child starts smaller by its index: child 0 at 0.9, child 2 at 0.7. Tweens left from
        /// an earlier run are killed before new ones start. The spinner hides itself after 30
        /// seconds if no data has hidden it first.
        /// </summary>
        public IEnumerator InitLoading()
        {
            for (int i = 0; i < loadingwintips.transform.childCount; i++)
            {
                loadingwintips.transform.GetChild(i).transform.localScale = new Vector3(1 - (i + 1) * 0.1f, 1 - (i + 1) * 0.1f, 1 - (i + 1) * 0.1f);
                loadingwintips.transform.GetChild(i).DOKill();
                loadingwintips.transform.GetChild(i).GetComponent<Image>().DOKill();
                CircleAni(loadingwintips.transform.GetChild(i), i);
            }
            loadingwintips.SetActive(true);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(30f);
            loadingwintips.gameObject.SetActive(false);
        }

        /// <summary>
        /// Child i first grows to full size and full alpha over i*0.06 s, e.g. child 3 takes 0.18
        /// s, which staggers the dots. Each then fades to 0.55 scale and 0.3 alpha over 0.42 s and
        /// hands off to the endless loops.
        /// </summary>
        void CircleAni(Transform trans, int i)
        {
            trans.DOScale(Vector3.one, i * 0.06f).onComplete += () =>
            {
                 trans.DOScale(new Vector3(0.55f, 0.55f, 0.55f), 0.42f).onComplete += () =>
                {
                    AgainScale(trans);
                };
            };
            trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), i * 0.06f).onComplete += () =>
            {
                trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.3f), 0.42f).onComplete += () =>
                {
                    AgainColor(trans);
                };
            };
        }

        /// <summary>
        /// Keeps restarting itself through onComplete: 0.42 s up to full size, then 0.42 s down to
        /// 0.55. One cycle lasts 0.84 s, and only DOKill on the transform ends it.
        /// </summary>
        void AgainScale(Transform trans)
        {
            trans.DOScale(Vector3.one, .42f).onComplete += () =>
            {
                trans.DOScale(new Vector3(0.55f, 0.55f, 0.55f), 0.42f).onComplete += () =>
                {
                    AgainScale(trans);
                };
            };
        }

        /// <summary>
        /// Matches AgainScale on the Image color, swinging alpha between 1 and 0.3 every 0.42 s. It
        /// is stopped by the DOKill on the Image in InitLoading.
        /// </summary>
        void AgainColor(Transform trans)
        {
            trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), .42f).onComplete += () =>
            {
                trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.3f), 0.42f).onComplete += () =>
                {
                    AgainColor(trans);
                };
            };
        }
    }

}
