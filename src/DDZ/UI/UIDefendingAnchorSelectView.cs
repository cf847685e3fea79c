/*
 * Runs the screen where defenders are picked: ten fixed selected slots, a search list rebuilt from
 * server results, a top-three sponsor strip, a match countdown and a random-pick animation. Button
 * handlers and a three-second polling coroutine send requests through DefendingAnchorMgr. Replies
 * are stored in that manager's fields and announced by EventCenter events, and the handlers
 * registered in OnEnable redraw from those fields. curSelectType and curSelectName are shared by
 * clicks, polling and refreshes, so every repeated search reuses the last chosen mode. Mode 5 is
 * sent as type 0 with a name.
 */
namespace DDZ.UI
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIDefendingAnchorSelectView : UIAniBaseView
    {
        #region 组件绑定
        //守擂选派主界面
        protected Transform contentRoot;
        //prefabs
        private GameObject itemPrefab;
        // 被选中玩家的根节点
        private Transform selectedTrans;
        // 搜索玩家的根节点
        private Transform searchScrollTrans;
        //下拉筛选列表
        private Transform selectNode;
        // 搜索列表为空提示
        private Text emptyList;
        /// <summary>
        /// Dropdown arrow; ShowSelectOrNot turns it to 0 degrees when the list is open and 180 when
        /// closed.
        /// </summary>
        private Transform btnDoenImg;
        //展示节点
        private Transform showNode;
        // 时间文本
        private Text timeText;
        // 搜索列表文本
        private Text searchTypeText;
        // 搜索名称文本框
        private Text searchNameText;
        // 当前金币数量
        private Text textAllCoin;
        //确认选派按钮
        private UISoundButton confirrm;
        // 随机选派按钮
        private UISoundButton randomBtn;
        //搜索按钮
        private UISoundButton nameSearch;
        /// <summary>
        /// The four filter entries select1 to select4; their handlers send search types 1 to 4 in
        /// that order.
        /// </summary>
        private UISoundButton typeSearchVip;
        private UISoundButton typeSearchCoin;
        private UISoundButton typeSearchSocial;
        private UISoundButton typeSearchDonate;
        //下拉按钮
        private UISoundButton btnDown;
        //金币商城
        private UISoundButton btn_coin;
        /// <summary>
        /// Opens the sponsor rank window; OnDisable closes it again.
        /// </summary>
        private UISoundButton rankBtn;
        /// <summary>
        /// Holds the top-three sponsor avatars; RefreshMainSponsor hides it when the rank list is
        /// null or empty.
        /// </summary>
        private Transform sponsorRankBox;

        #endregion
        //prize pool
        private bool selectNodeState = false;
        /// <summary>
        /// Values 1 to 4 are filter types and 5 marks a name or random-id search, which goes out as
        /// type 0 with curSelectName. It starts at 2, the same value the coin filter sends, so the
        /// first searches use that filter.
        /// </summary>
        private int curSelectType = 2;
        /// <summary>
        /// Name text or random user id string, used only while curSelectType is 5.
        /// </summary>
        private string curSelectName;
        /// <summary>
        /// Prize pool text, set from the match info on enable and from each search result.
        /// </summary>
        private Text poolChip;
        /// <summary>
        /// Binds every component before the calls at the end, since ShowSelectOrNot,
        /// InitSelectDefender and InitTime all use these fields.
        /// </summary>
        public override void initView()
        {
            contentRoot = transform.Find("ContentRoot");
            //prefabs
            itemPrefab = contentRoot.Find("userItem").gameObject;
            
            selectedTrans = contentRoot.Find("userBox");
            searchScrollTrans = contentRoot.Find("searchNode/scrollRect/Viewport/node_content");
            scrollRectNode = contentRoot.Find("searchNode/scrollRect");
            selectNode = contentRoot.Find("searchNode/search/searchType/downNode");
            emptyList = contentRoot.Find("searchNode/emptyList").GetComponent<Text>();
            timeText = contentRoot.Find("timeText").GetComponent<Text>();

            showNode = contentRoot.Find("searchNode/search/searchType/showNode");
            searchTypeText = showNode.Find("showText").GetComponent<Text>();

            searchNameText = contentRoot.Find("searchNode/search/searchName/InputField/Text").GetComponent<Text>();

            textAllCoin = contentRoot.Find("btn_coin/txtCoin").GetComponent<Text>();
            randomSelectEffect = contentRoot.Find("randomSelectEffect");
            randomSelectItemNode = contentRoot.Find("randomItemNode");
            // Template that Over2 clones for the flying avatar of a random pick.
            randomSelectItem = contentRoot.Find("prefabs/DefendingAnchorSelectRandomItem").gameObject;

            confirrm = contentRoot.Find("confirmBtn").GetComponent<UISoundButton>();

            sponsorRankBox = contentRoot.Find("top");
            rankBtn = contentRoot.Find("top/rankBtn").GetComponent<UISoundButton>();
            #region 组件挂载点击事件
            //按钮绑定
            btnDoenImg = contentRoot.Find("searchNode/search/searchType/selectBtn/Image");
            poolChip = contentRoot.Find("topTitle/poolChipBox/awardPool").GetComponent<Text>();
            confirrm.AddListener(OnClickConfirm);
            rankBtn.AddListener(OnRankClick);
            randomBtn = contentRoot.Find("searchNode/search/searchName/randomBtn").GetComponent<UISoundButton>();
            randomBtn.AddListener(OnRandomSearchClick);
            nameSearch = contentRoot.Find("searchNode/search/searchName/UISoundButton").GetComponent<UISoundButton>();
            nameSearch.AddListener(OnClickSearchName);

            typeSearchVip = contentRoot.Find("searchNode/search/searchType/downNode/select1").GetComponent<UISoundButton>();
            typeSearchVip.AddListener(OnClickSearchVip);
            typeSearchCoin = contentRoot.Find("searchNode/search/searchType/downNode/select2").GetComponent<UISoundButton>();
            typeSearchCoin.AddListener(OnClickSearchCoin);
            typeSearchSocial = contentRoot.Find("searchNode/search/searchType/downNode/select3").GetComponent<UISoundButton>();
            typeSearchSocial.AddListener(OnClickSearchSocial);
            typeSearchDonate = contentRoot.Find("searchNode/search/searchType/downNode/select4").GetComponent<UISoundButton>();
            typeSearchDonate.AddListener(OnClickSearchDonate);

            btnDown = contentRoot.Find("searchNode/search/searchType/selectBtn").GetComponent<UISoundButton>();
            btnDown.AddListener(OnClickBtnDown);

            btn_coin = contentRoot.Find("btn_coin").GetComponent<UISoundButton>();
            btn_coin.AddListener(OnClickCoin);
            #endregion

            // Coin text is refreshed later only through UpdateCoin on event 1100.
            textAllCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            // selectNodeState starts false, so the dropdown starts closed with the arrow at 180
            // degrees.
            ShowSelectOrNot();
            InitSelectDefender();

            InitTime();

            // The polling coroutine is not stored; the StopCoroutine calls below affect only
            // random-pick timers kept in coroutime and coroutime2.
            StartUpdateDate();
            if (coroutime != null)
            {
                StopCoroutine(coroutime);
            }
                
            if (coroutime2 != null)
            {
                StopCoroutine(coroutime2);
            }
        }

        /// <summary>
        /// Handlers live only while the view is enabled, matching UnRegisterEventHandler in
        /// OnDisable. poolChip must already be bound by initView when this runs.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorBarrageView>();
            poolChip.text = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.poolChip.ToString();
        }

        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_UPDATE_SEARCH_DEFENDER, UpdateSearchDefender);
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_UPDATE_SELECT_DEFENDER, UpdateSelectDefender);
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_RANKUPDATE, RankRefresh);
            EventCenter.Instance.Register(1100, UpdateCoin);
            //接收新增的随机选择协议
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_RANDOM_SELECT, UpdateRandomSelect);

            // Requests a search at once with curSelectType and an empty name; the reply arrives
            // through UpdateSearchDefender.
            Singleton<DefendingAnchorMgr>.Instance.SendSearch(curSelectType, "");
        }

        protected override void OnDisable()
        {
            // Closes the rank window opened by OnRankClick and the barrage window opened in
            // OnEnable.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>();
            base.OnDisable();
            UnRegisterEventHandler();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorBarrageView>();
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_UPDATE_SEARCH_DEFENDER, UpdateSearchDefender);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_UPDATE_SELECT_DEFENDER, UpdateSelectDefender);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_RANKUPDATE, RankRefresh);
            EventCenter.Instance.Unregister(1100, UpdateCoin);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_RANDOM_SELECT, UpdateRandomSelect);
        }

        #region 更新数据

        private void StartUpdateDate()
        {
            StartCoroutine(UpdateDefenderData());
        }

        /// <summary>
        /// Each cycle repeats the current search, where mode 5 goes out as type 0 with the stored
        /// name, then requests donate data and the current sponsorship rank. It waits three seconds
        /// on one reused WaitForSeconds. The loop has no exit of its own and runs until Unity stops
        /// the coroutine.
        /// </summary>
        private IEnumerator UpdateDefenderData()
        {
            var tempSearchTimeCount = new WaitForSeconds(3);
            while (true)
            {
                if (curSelectType == 5)
                {
                    Singleton<DefendingAnchorMgr>.Instance.SendSearch(0, curSelectName);
                }
                else
                {
                    Singleton<DefendingAnchorMgr>.Instance.SendSearch(curSelectType, "");
                }

                Singleton<DefendingAnchorMgr>.Instance.SendDnateShow(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                Singleton<DefendingAnchorMgr>.Instance.SendRank(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId, DefendingAnchorRankType.CurSponsorship);
                yield return tempSearchTimeCount;
            }
        }

        /// <summary>
        /// 初始化倒计时 
        /// </summary>
        private void InitTime()
        {
            StartCoroutine(UpdateTime());
        }

        /// <summary>
        /// forTimes is the seconds left at the start. For example, 100 seconds gives up to 101
        /// passes, each recomputing the gap from the clock so frame delays do not add up. If the
        /// deadline has already passed, forTimes is negative, the loop never runs and the text
        /// stays empty.
        /// </summary>
        private IEnumerator UpdateTime()
        {
            var forTimes = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.countDown - GlobalFunc.GetTimeStamp();
            var WaitTime = new WaitForSeconds(1);
            timeText.text = "";
            for (int i = 0; i <= forTimes; i++)
            {
                long sub = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.countDown - GlobalFunc.GetTimeStamp();
                timeText.text = Singleton<AnchorCompetitionMgr>.Instance.CountDownTime((int)sub,CountDownType.typeNone);
                // Once under one second is left, the window closes itself and shows a timeout tip.
                if(sub < 1)
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSelectView>();
                    GameCommon.ShowDefendingAnchorTips("操作超时，活动自动关闭！");
                    break;
                }
                yield return WaitTime;
            }
        }
        #endregion

        #region 接收并更新数据

        /// <summary>
        /// Builds exactly ten slots, once. Slots past the current defender list keep headBox hidden
        /// until UpdateSelectDefender fills them; that method relies on this fixed child count.
        /// </summary>
        private void InitSelectDefender()
        {
            for (int i = 0; i < 10; ++i)
            {
                var obj = UnityEngine.Object.Instantiate(itemPrefab, selectedTrans).transform;
                var item = obj.gameObject.AddComponent<UIDefendingAnchorSelectItemView>();
                item.initView();
                item.SetUserDeletVisible(true);
                item.SetUserSelectVisible(false);
                item.SetUserNodeVisible(false);

                if (i < Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.defenderList.Count)
                {
                    item.InitReconnectData(Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.defenderList[i]);
                    item.SetUserDeletVisible(true);
                    item.SetUserSelectVisible(false);
                    item.SetUserNodeVisible(true);
                }
            }
        }

        /// <summary>
        /// Ids come from the last select or unselect reply, not from the reconnect list; before any
        /// such reply an empty list is sent.
        /// </summary>
        private void OnClickConfirm()
        {
            var arrayIds = new List<int>();

            if (Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSelectOrNotResult != null)
            {
                foreach (var item in Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSelectOrNotResult.defenderList)
                {
                    arrayIds.Add(item.userId);
                }
            }
            Singleton<DefendingAnchorMgr>.Instance.SendPick(arrayIds);
        }

        private void OnRankClick()
        {
            Singleton<DefendingAnchorMgr>.Instance.SendInfo(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
            UIDefendingAnchorSponsorRanViewData viewData = new UIDefendingAnchorSponsorRanViewData();
            viewData.anchorId = Singleton<DefendingAnchorMgr>.Instance.anchorId;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorSponsorRankView>(null,viewData);
            
        }

        /// <summary>
        /// Switching to mode 5 makes polling and UpdateSelectDefender repeat this name search.
        /// </summary>
        private void OnClickSearchName()
        {
            curSelectName = searchNameText.text;
            curSelectType = 5;
            Singleton<DefendingAnchorMgr>.Instance.SendSearch(0, searchNameText.text);
        }

        /// <summary>
        /// Each filter handler sets the label, stores the type and closes the dropdown through
        /// SelectShowFunc, then searches at once.
        /// </summary>
        private void OnClickSearchVip()
        {
            searchTypeText.text = "特  权";
            SelectShowFunc(1);
            Singleton<DefendingAnchorMgr>.Instance.SendSearch(1,"");
        }

        private void OnClickSearchCoin()
        {
            searchTypeText.text = "金  币";
            SelectShowFunc(2);
            Singleton<DefendingAnchorMgr>.Instance.SendSearch(2, "");
        }

        private void OnClickSearchSocial()
        {
            searchTypeText.text = "社牛值";
            SelectShowFunc(3);
            Singleton<DefendingAnchorMgr>.Instance.SendSearch(3, "");
        }

        private void OnClickSearchDonate()
        {
            searchTypeText.text = "本场助力";
            SelectShowFunc(4);
            Singleton<DefendingAnchorMgr>.Instance.SendSearch(4, "");
        }

        /// <summary>
        /// Flips the dropdown between open and closed.
        /// </summary>
        private void OnClickBtnDown()
        {
            selectNodeState = !selectNodeState;
            ShowSelectOrNot();
        }

        /// <summary>
        /// The callback given to OpenWindow raises event 1100, which this view handles with
        /// UpdateCoin, and asks the store to show its "coin" tab.
        /// </summary>
        private void OnClickCoin()
        {
            //打开商城界面
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((UIBaseView view) =>
            {
                EventCenter.Instance.SendEvent(1100);
                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "coin");
            }, null);
        }

        /// <summary>
        /// Does nothing without search results. Otherwise the list is hidden through CanvasGroup
        /// alpha so its layout stays intact, and the effect is shown. Over2 runs after four seconds
        /// and Over after five, and the random request is sent, with the reply coming back through
        /// UpdateRandomSelect.
        /// </summary>
        private void OnRandomSearchClick()
        {
            if(Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSearchResult == null || Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSearchResult.resultList == null || Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSearchResult.resultList.Count == 0)
            {
                return;
            }

            SoundMgr.Instance.PlayVoice("defendingAnchor_select", null);
            scrollRectNode.GetComponent<CanvasGroup>().alpha =0;
            randomSelectEffect.gameObject.SetActive(true);
            coroutime = StartCoroutine(TimeCountDown(5));
            coroutime2 = StartCoroutine(TimeCountDown2(4));
            Singleton<DefendingAnchorMgr>.Instance.SendRamdomDefender(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);

        }

        /// <summary>
        /// Stores the filter type and forces the dropdown closed.
        /// </summary>
        private void SelectShowFunc(int type = 1)
        {
            curSelectType = type;

            selectNodeState = false;
            ShowSelectOrNot();
        }

        void ShowSelectOrNot()
        {
            int rotate = selectNodeState ? 0 : 180;
            btnDoenImg.localRotation = Quaternion.Euler(0, 0, rotate);
            selectNode.gameObject.SetActiveEx(selectNodeState);
        }

        /// <summary>
        /// Chooses between shrinking and growing the list. With 12 rows and 7 results,
        /// UpdateSearchDefenderCellMore fills 7 rows and hides 5; with 7 rows and 12 results,
        /// UpdateSearchDefenderDataMore reuses 7 rows and creates 5.
        /// </summary>
        private void UpdateSearchDefender()
        {
            var parResult = Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSearchResult;
            emptyList.gameObject.SetActive(parResult.resultList.Count == 0);

            if (searchScrollTrans.childCount > parResult.resultList.Count)
            {
                StartCoroutine(UpdateSearchDefenderCellMore());
            }
            else
            {
                StartCoroutine(UpdateSearchDefenderDataMore());
            }
            //更新奖池数字
            poolChip.text = parResult.poolChip.ToString();
        }

        /// <summary>
        /// Waits two frames and then clears breakLoadingItem; if it becomes true during the loop,
        /// filling stops part-way.
        /// </summary>
        private IEnumerator UpdateSearchDefenderCellMore()
        {
            yield return null;
            yield return null;
            Singleton<DefendingAnchorMgr>.Instance.breakLoadingItem = false;
            for (int i = 0; i < searchScrollTrans.childCount; i++)
            {
                if (Singleton<DefendingAnchorMgr>.Instance.breakLoadingItem)
                    break;

                var item = searchScrollTrans.GetChild(i).GetComponent<UIDefendingAnchorSelectItemView>();
                if (i < Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSearchResult.resultList.Count)
                {
                    item.SetUserSelfVisible(true);
                    item.InitData(Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSearchResult.resultList[i]);
                    // Yields when i is 0, 5, 10 and so on, so a frame passes after the first row
                    // and then after every fifth.
                    if (i % 5 == 0)
                        yield return null;
                }
                else
                {
                    item.SetUserSelfVisible(false);
                }
            }
        }

        /// <summary>
        /// Rows are created only past the existing child count, so rows are reused and never
        /// removed here.
        /// </summary>
        private IEnumerator UpdateSearchDefenderDataMore()
        {
            yield return null;
            yield return null;
            var index = 0;
            Singleton<DefendingAnchorMgr>.Instance.breakLoadingItem = false;
            foreach (var item in Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSearchResult.resultList)
            {
                if (Singleton<DefendingAnchorMgr>.Instance.breakLoadingItem)
                    break;

                UIDefendingAnchorSelectItemView cell;
                if (index >= searchScrollTrans.childCount)
                {
                    cell = UnityEngine.Object.Instantiate(itemPrefab, searchScrollTrans).AddComponent<UIDefendingAnchorSelectItemView>();
                    cell.initView();
                }
                else
                {
                    cell = searchScrollTrans.GetChild(index).GetComponent<UIDefendingAnchorSelectItemView>();
                }
                cell.SetUserSelfVisible(true);
                cell.InitData(item);
                // The pre-increment yields after the 5th, 10th and later rows.
                if (++index % 5 == 0)
                    yield return null;
            }
        }

        /// <summary>
        /// Fills the ten slots from the select or unselect reply and hides the rest. It then
        /// repeats the current search so the search list reflects the change.
        /// </summary>
        private void UpdateSelectDefender()
        {
            for (int i = 0; i < selectedTrans.childCount; i++)
            {
                var item = selectedTrans.GetChild(i).GetComponent<UIDefendingAnchorSelectItemView>();
                if (i < Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSelectOrNotResult.defenderList.Count)
                {             
                    item.SetUserNodeVisible(true);
                    item.InitData(Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSelectOrNotResult.defenderList[i]);
                }
                else
                {
                    item.SetUserNodeVisible(false);
                }
            }
            if(curSelectType == 5)
            {
                Singleton<DefendingAnchorMgr>.Instance.SendSearch(0, curSelectName);
            }
            else
            {
                Singleton<DefendingAnchorMgr>.Instance.SendSearch(curSelectType, "");
            }
        }

        void UpdateCoin()
        {
            textAllCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
        }
        #endregion

        /// <summary>
        /// Only tab 3 is handled; other tab ids are ignored.
        /// </summary>
        void RankRefresh(int tabId)
        {

            if(tabId == 3)
            {
                RefreshMainSponsor();
                return;
            }
        }


        /// <summary>
        /// Takes up to the first three entries. For example, two entries show userIconCell1 and
        /// userIconCell2 and hide userIconCell3.
        /// </summary>
        private void RefreshMainSponsor()
        {
            var dict = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorRankDict;
            var rankInfoList = dict[DefendingAnchorRankType.CurSponsorship];
            sponsorRankBox.gameObject.SetActive(rankInfoList != null && rankInfoList.Count > 0);
            if (rankInfoList == null)
            {
                return;
            }

            var rankList = new List<DefendingAnchorRankInfo>();
            if (rankInfoList.Count >= 1)rankList.Add(rankInfoList[0]);
            if (rankInfoList.Count >= 2)rankList.Add(rankInfoList[1]);
            if (rankInfoList.Count >= 3)rankList.Add(rankInfoList[2]);

            for (int i = 0; i < 3; i++)
            {
                var iconTrans = contentRoot.Find("top/layout/userIconCell" + (i + 1));
                if (rankList.Count > i)
                {
                    iconTrans.gameObject.SetActive(true);
                    iconTrans.Find("userIcon").GetComponent<URLRawImage>().ImgUrl = rankList[i].avatar;
                }
                else
                {
                    iconTrans.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Stores the random user id as a mode 5 search so polling keeps showing that user. On isOk
        /// 1 it searches for the id; otherwise it shows the reply's tip.
        /// </summary>
        private void UpdateRandomSelect()
        {
            var result = Singleton<DefendingAnchorMgr>.Instance._randomSelectResult;
            curSelectName = result.randomUserId.ToString();
            curSelectType = 5;
            
            if(result != null && result.isOk == 1)
            {
                Singleton<DefendingAnchorMgr>.Instance.SendSearch(0, result.randomUserId.ToString());
            }
            else
            {
                GameCommon.ShowTips(result.tip);
            }
        }

        #region 随机选派
        // 协程
        private Coroutine coroutime;
        // 协程
        private Coroutine coroutime2;

        /// <summary>
        /// Effect shown while a random pick runs; Over hides it.
        /// </summary>
        private Transform randomSelectEffect;

        private GameObject randomSelectItem;

        private Transform randomSelectItemNode;

        /// <summary>
        /// Its CanvasGroup alpha hides and restores the search list during a random pick without
        /// deactivating it.
        /// </summary>
        private Transform scrollRectNode;

        // 倒计时
        private IEnumerator TimeCountDown(int time)
        {
            // Counts whole seconds, for example 5 gives five one-second waits and then Over; zero
            // or less calls Over without waiting.
            while (time > 0)
            {
                yield return new WaitForSeconds(1f);
                time--;
            }

            Over();
        }

        private void Over()
        {

            randomSelectEffect.gameObject.SetActive(false);

        }

        // 倒计时
        private IEnumerator TimeCountDown2(int time)
        {
            // Same timing as TimeCountDown, ending in Over2.
            while (time > 0)
            {
                yield return new WaitForSeconds(1f);
                time--;
            }

            Over2();
        }

        /// <summary>
        /// Clones the template and adds the item component if it is missing. It takes the avatar of
        /// the first search result, which may already reflect the random search. An empty list
        /// shows a tip, destroys the clone and restores the list.
        /// </summary>
        private void Over2()
        {
            Transform item = null;
            item = Object.Instantiate(randomSelectItem, randomSelectItemNode).transform;
            var selectItem = item.GetComponent<DefendingAnchorSelectRandomItem>();
            if (selectItem == null)
                selectItem = item.gameObject.AddComponent<DefendingAnchorSelectRandomItem>();

            var parResult = Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSearchResult;
            if (parResult.resultList.Count == 0)
            {
                GameCommon.ShowTips("玩家已退出报名");
                Object.Destroy(item.gameObject);
                item = null;
                scrollRectNode.GetComponent<CanvasGroup>().alpha = 1;
                return;
            }

            selectItem.InitItemInfo(parResult.resultList[0].avatar);
            // Moves the clone to the world position of randomItemFlyToNode in 0.5 seconds at
            // linear speed, then restores the list and destroys the clone.
            item.DOMove(transform.Find("ContentRoot/randomItemFlyToNode").position, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                scrollRectNode.GetComponent<CanvasGroup>().alpha = 1;
                Object.Destroy(item.gameObject);
                item = null;
            });
        }

        #endregion
    }
}
