/*
 * Runs a screen where the user picks defenders for an anchor match. It finds its child widgets by
 * path once, sends requests to DefendingAnchorMgr from clicks and from a three-second polling
 * coroutine, and redraws when EventCenter events report new search, selection, rank, coin or
 * random-pick data that the manager has stored. curSelectType and curSelectName hold the last
 * search. The dropdown, name search and random pick write them, and the poll and the selection
 * refresh read them to repeat that search, with 5 meaning a by-name search. Search results go into
 * a reused pool of child rows, filled a few per frame.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Handlers and coroutines all rely on the fields that initView fills by path. Requests go out
    /// through DefendingAnchorMgr, and replies come back only as EventCenter events registered in
    /// OnEnable.
    /// </summary>
    public class UIDefendingAnchorSelectView2 : UIAniBaseView
    {
        protected Transform            contentRoot;
        private   GameObject           itemPrefab;
        private   Transform            searchScrollTrans; //滑动item的父节点
        private   Transform            selectNode; //搜索方式里的下拉框
        private   Text                 emptyList; //搜索为空时显示的文本
        private   Transform            btnDoenImg; //搜索方式按钮右边的上下的图片
        private   Transform            showNode; //搜索方式显示的node
        private   Text                 timeText; //倒计时文本
        private   Text                 searchTypeText; //搜索方式
        private   Text                 searchNameText; //搜索输入框
        private   Text                 textAllCoin; //金币数量
        private   UISoundButton        confirrm; //底部确认按钮
        private   UISoundButton        randomBtn; //随机查找按钮
        private   UISoundButton        nameSearch; //名字查找按钮
        private   UISoundButton        typeSearchVip; //VIP查找方式
        private   UISoundButton        typeSearchCoin; //金币查找方式
        private   UISoundButton        typeSearchSocial; //社牛值查找方式
        private   UISoundButton        typeSearchDonate; //赠送查找方式
        private   UISoundButton        btnDown; //控制下拉
        private   UISoundButton        btn_coin; //打开商城
        private   UISoundButton        rankBtn; //排行榜按钮
        private   Transform            sponsorRankBox; //助力排行榜节点
        /// <summary>
        /// True while the search-type dropdown is open. ShowSelectOrNot turns it into the arrow
        /// rotation and the dropdown's visibility.
        /// </summary>
        private   bool                 selectNodeState = false; //下拉框控制
        /// <summary>
        /// 1 to 4 are the dropdown search types. 5 marks a by-name search using curSelectName. The
        /// default of 2 matches the type-2 search sent on enable.
        /// </summary>
        private   int                  curSelectType   = 2; //选择哪种方式搜搜
        /// <summary>
        /// Name or user id that is searched again each poll while curSelectType is 5.
        /// </summary>
        private   string               curSelectName; //选中名字
        private   Text                 poolChip; //球池金币
        /// <summary>
        /// Handles of the random-pick timers started in OnRandomSearchClick.
        /// </summary>
        private   Coroutine            coroutime; //动画控制
        private   Coroutine            coroutime2; //动画控制
        private   Transform            randomSelectEffect;
        private   GameObject           randomSelectItem;
        private   Transform            randomSelectItemNode;
        private   Transform            scrollRectNode;
        private   Transform            defenderBox;
        private   Text                 playMode;

        //初始化UI组件
        public override void initView()
        {
            // Every path below must match the prefab hierarchy. A renamed node makes Find return
            // null, and the chained GetComponent or field use then throws.
            contentRoot             = transform.Find("ContentRoot");
            itemPrefab              = contentRoot.Find("userItem").gameObject;
            searchScrollTrans       = contentRoot.Find("searchNode/scrollRect/Viewport/node_content");
            scrollRectNode          = contentRoot.Find("searchNode/scrollRect");
            selectNode              = contentRoot.Find("searchNode/search/searchType/downNode");
            emptyList               = contentRoot.Find("searchNode/emptyList").GetComponent<Text>();
            timeText                = contentRoot.Find("timeText").GetComponent<Text>();
            showNode                = contentRoot.Find("searchNode/search/searchType/showNode");
            searchTypeText          = showNode.Find("showText").GetComponent<Text>();
            searchNameText          = contentRoot.Find("searchNode/search/searchName/InputField/Text").GetComponent<Text>();
            textAllCoin             = contentRoot.Find("btn_coin/txtCoin").GetComponent<Text>();
            // Shows the current chip count at once. Later changes arrive through UpdateCoin.
            textAllCoin.text        = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            randomSelectEffect      = contentRoot.Find("randomSelectEffect");
            randomSelectItemNode    = contentRoot.Find("randomItemNode");

            //随机选择的预制体
            randomSelectItem = contentRoot.Find("prefabs/DefendingAnchorSelectRandomItem").gameObject;


            confirrm        = contentRoot.Find("confirmBtn").GetComponent<UISoundButton>();
            sponsorRankBox  = contentRoot.Find("top");
            defenderBox     = contentRoot.Find("defenderBox");
            rankBtn         = contentRoot.Find("top/rankBtn").GetComponent<UISoundButton>();
            btnDoenImg      = contentRoot.Find("searchNode/search/searchType/selectBtn/Image");
            poolChip        = contentRoot.Find("topTitle/poolChipBox/awardPool").GetComponent<Text>();
            randomBtn       = contentRoot.Find("searchNode/search/searchName/randomBtn").GetComponent<UISoundButton>();
            confirrm.AddListener(OnClickConfirm);
            rankBtn.AddListener(OnRankClick);
            randomBtn.AddListener(OnRandomSearchClick);
            nameSearch      = contentRoot.Find("searchNode/search/searchName/UISoundButton").GetComponent<UISoundButton>();
            nameSearch.AddListener(OnClickSearchName);
            typeSearchVip   = contentRoot.Find("searchNode/search/searchType/downNode/select1").GetComponent<UISoundButton>();
            typeSearchVip.AddListener(OnClickSearchVip);
            typeSearchCoin = contentRoot.Find("searchNode/search/searchType/downNode/select2").GetComponent<UISoundButton>();

            typeSearchCoin.AddListener(OnClickSearchCoin);
            typeSearchSocial = contentRoot.Find("searchNode/search/searchType/downNode/select3").GetComponent<UISoundButton>();
            typeSearchSocial.AddListener(OnClickSearchSocial);
            typeSearchDonate = contentRoot.Find("searchNode/search/searchType/downNode/select4").GetComponent<UISoundButton>();
            typeSearchDonate.AddListener(OnClickSearchDonate);
            playMode         = contentRoot.Find("topTitle/playMode").GetComponent<Text>();
            btnDown          = contentRoot.Find("searchNode/search/searchType/selectBtn").GetComponent<UISoundButton>();
            btnDown.AddListener(OnClickBtnDown);
            btn_coin = contentRoot.Find("btn_coin").GetComponent<UISoundButton>();
            btn_coin.AddListener(OnClickCoin);

            // Applies the starting closed state: the arrow is turned 180 degrees and the dropdown
            // is hidden.
            ShowSelectOrNot();
            InitAnchor();
            InitSelectDefender();
            InitTime();

            // The polling coroutine's handle is not kept. Unity halts it when this GameObject is
            // deactivated.
            StartUpdateDate();

            // Stops any random-pick timers still held so that their callbacks do not fire later.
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
        /// On each enable, opens the barrage window alongside this view and fills the pool and
        /// play-mode labels from the cached match info.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorBarrageView>(null);
            poolChip.text = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.poolChip.ToString();
            playMode.text = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchSetting.playmode;
        }


        //注册事件
        private void RegisterEventHandler()
        {
            // Each Register here has a matching Unregister in UnRegisterEventHandler, so no
            // handler keeps running on a hidden view.
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_UPDATE_SEARCH_DEFENDER, UpdateSearchDefender);

            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_UPDATE_SELECT_DEFENDER, UpdateSelectDefender);

            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_RANKUPDATE, RankRefresh);

            // Event 1100 is also raised by OnClickCoin's store callback, which refreshes the coin
            // label here.
            EventCenter.Instance.Register(1100, UpdateCoin);

            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_RANDOM_SELECT, UpdateRandomSelect);

            // Initial search by type 2, the same as the default curSelectType, so the list fills
            // before the first poll.
            Singleton<DefendingAnchorMgr>.Instance.SendSearch(2);
        }

        protected override void OnDisable()
        {
            // Closes the rank window that OnRankClick may have opened, along with the barrage
            // window, so neither outlives this view.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>(true);
            base.OnDisable();
            UnRegisterEventHandler();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorBarrageView>(true);
        }

        //注销事件
        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_UPDATE_SEARCH_DEFENDER, UpdateSearchDefender);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_UPDATE_SELECT_DEFENDER, UpdateSelectDefender);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_RANKUPDATE, RankRefresh);
            EventCenter.Instance.Unregister(1100, UpdateCoin);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_RANDOM_SELECT, UpdateRandomSelect);
        }

        private void StartUpdateDate()
        {
            StartCoroutine(UpdateDefenderData());
        }

        /// <summary>
        /// Every three seconds, repeats the current search (type 5 goes out as type 0 with
        /// curSelectName), then requests the donation display and the current sponsorship rank. The
        /// replies come back as events handled below.
        /// </summary>
        IEnumerator UpdateDefenderData()
        {
            // One WaitForSeconds is reused for every cycle instead of being allocated in each
            // loop.
            WaitForSeconds half = new WaitForSeconds(3);

            while (true)
            {
                if (curSelectType == 5)
                {
                    Singleton<DefendingAnchorMgr>.Instance.SendSearch(0, curSelectName);
                }
                else
                {
                    Singleton<DefendingAnchorMgr>.Instance.SendSearch(curSelectType);
                }

                Singleton<DefendingAnchorMgr>.Instance.SendDnateShow(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                Singleton<DefendingAnchorMgr>.Instance.SendRank(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId,
                    DefendingAnchorRankType.CurSponsorship);

                yield return half;
            }
        }

        private void InitTime()
        {
            StartCoroutine(UpdateTime());
        }

        IEnumerator UpdateTime()
        {
            // Remaining time at start sets the maximum number of ticks. For example, countDown
            // 1000 at timestamp 940 gives 60, so the loop runs at most 61 times. If the result is
            // negative, the loop never runs and the label stays empty.
            long forTimes = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.countDown - GlobalFunc.GetTimeStamp(true);
            WaitForSeconds waitTime = new WaitForSeconds(1);
            timeText.text = "";
            for (int i = 0; i <= forTimes; i++)
            {
                // Remaining time is recomputed from the clock on each tick, so late frames do not
                // add up to drift. Missing match info gives 0, which closes the window below.
                long tmpTime = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo != null &&
                               Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState != null
                ? Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.countDown - GlobalFunc.GetTimeStamp(true)
                : 0;
                // The remaining value is narrowed to int for the countdown formatter.
                timeText.text = Singleton<AnchorCompetitionMgr>.Instance.CountDownTime((int)tmpTime, CountDownType.typeNone);

                // When under one unit is left, the view closes itself and shows a timeout tip. The
                // break ends the coroutine.
                if (tmpTime < 1)
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSelectView2>(true);
                    GameCommon.ShowDefendingAnchorTips("操作超时，活动自动关闭！");
                    break;
                }

                yield return waitTime;
            }
        }
        
        //初始化主播左边信息
        private void InitAnchor()
        {
            // Fills the anchor card's avatar URL and name from the cached match info.
            Transform anchorCell = contentRoot.Find("defenderBox/anchorItem");
            anchorCell.Find("headBox/userIcon").GetComponent<URLRawImage>().ImgUrl        = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.anchorInfo.avatar;
            anchorCell.Find("headBox/userName").GetComponent<Text>().text                 = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.anchorInfo.name;
        }

        //初始化已选中防守者的UI
        private void InitSelectDefender()
        {
            // The defender box has 13 fixed slots, userItem0 to userItem12. Slots past the end of
            // the list, or holding null, show the default placeholder and hide the delete button.
            for (int i = 0; i < 13; i++)
            {
                Transform       item   = defenderBox.Find("userItem" + i);
                Transform       icon   = item.Find("headBox");
                Transform       empty  = item.Find("default");
                URLRawImage icons  = icon.Find("userIcon").GetComponent<URLRawImage>();
                Text                name   = icon.Find("userName").GetComponent<Text>();
                UISoundButton deleteBtn = item.Find("deletBtn").GetComponent<UISoundButton>();

                // This first fill reads the defender list from the match info. Later refreshes
                // read the select/unselect result in UpdateSelectDefender.
                List<DefendingAnchor> selectList = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.defenderList;

                DefendingAnchor itemData = selectList.Count > i ? selectList[i] : null;
                // Per-iteration copy, because the for variable i is shared across iterations and
                // the lambda would otherwise see its final value of 13.
                int slotIndex = i;

                if (selectList.Count > i && selectList[i] != null)
                {
                    icon.gameObject.SetActive(true);
                    empty.gameObject.SetActive(false);
                    deleteBtn.gameObject.SetActive(true);

                    icons.ImgUrl = selectList[i].avatar;
                    name.text    = selectList[i].name;

                    // Clears older handlers before adding one, so repeated refreshes do not make a
                    // single click send several unselect requests.
                    deleteBtn.RemoveAllListeners();
                    deleteBtn.AddListener(() =>
                    {
                        Singleton<DefendingAnchorMgr>.Instance.SendUnselectDefender(itemData.userId, slotIndex);
                    });
                }
                else
                {
                    icon.gameObject.SetActive(false);
                    empty.gameObject.SetActive(true);
                    deleteBtn.gameObject.SetActive(false);
                }
            }
        }

        //点击确认按钮的事件
        private void OnClickConfirm()
        {
            // Collects the user ids from the latest select/unselect result and skips null entries.
            // If no such result has arrived yet, an empty list is sent.
            List<int> selelctDefender = new List<int>();
            if (Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSelectOrNotResult != null)
            {
                foreach (DefendingDefenderInfo item in Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSelectOrNotResult.defenderList)
                {
                    if (item != null)
                    {
                        selelctDefender.Add(item.userId);
                    }
                }
            }
            // The analytics parameters alternate key and value: card1 is start, card2 is the
            // play-mode description, card3 is the current universal time formatted as month/day
            // hour:minute.
            string[] Params  = new string[] {"card1", "start", "card2", Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchSetting.playModeDesc, "card3", GameUtils.ConvertIntDatetime(GameUtils.GetUniversalTimeSec()).ToString("MM/dd HH:mm")};
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "Battle", Params);
            Singleton<DefendingAnchorMgr>.Instance.SendPick(selelctDefender);
        }

        //点击排行榜
        private void OnRankClick()
        {
            // Asks the manager for info and then opens the sponsor rank window for the current
            // anchor. OnDisable closes that window again.
            Singleton<DefendingAnchorMgr>.Instance.SendInfo(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
            UIDefendingAnchorSponsorRanViewData uIEndViewData = new UIDefendingAnchorSponsorRanViewData();
            uIEndViewData.anchorId = Singleton<DefendingAnchorMgr>.Instance.anchorId;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorSponsorRankView>(null, uIEndViewData);
        }

        //点击按名字搜索
        private void OnClickSearchName()
        {
            // Stores the name for the poll to reuse. The request goes out as type 0, while 5 stays
            // a local marker. The dropdown label and state are left unchanged.
            curSelectName = searchNameText.text;
            curSelectType = 5;
            Singleton<DefendingAnchorMgr>.Instance.SendSearch(0, searchNameText.text);
        }

        //点击按VIP搜索
        private void OnClickSearchVip()
        {
            // Each dropdown option follows the same steps: set the label, store the type and close
            // the dropdown through SelectShowFunc, then search at once without waiting for the
            // poll.
            searchTypeText.text = "特  权";
            SelectShowFunc(1);
            Singleton<DefendingAnchorMgr>.Instance.SendSearch(1);
        }

        //点击按金币搜索
        private void OnClickSearchCoin()
        {
            searchTypeText.text = "金  币";
            SelectShowFunc(2);
            Singleton<DefendingAnchorMgr>.Instance.SendSearch(2);
        }

        //点击按社牛搜索
        private void OnClickSearchSocial()
        {
            searchTypeText.text = "社牛值";
            SelectShowFunc(3);
            Singleton<DefendingAnchorMgr>.Instance.SendSearch(3);
        }

        //点击按赠送搜索
        private void OnClickSearchDonate()
        {
            searchTypeText.text = "本场助力";
            SelectShowFunc(4);
            Singleton<DefendingAnchorMgr>.Instance.SendSearch(4);
        }

        //点击事件 --- 点击下拉框搜索方式
        private void OnClickBtnDown()
        {
            // Toggles the dropdown. Picking an option in SelectShowFunc also forces it closed.
            selectNodeState = !selectNodeState;
            ShowSelectOrNot();
        }

        //点击前往提升财富
        private void OnClickCoin()
        {
            // Once the store window is open, the callback raises event 1100, which this view
            // handles by refreshing the coin label. It also asks the store to show its coin tab
            // first.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>(view =>
            {
                EventCenter.Instance.SendEvent(1100);
                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "coin");
            }, null);
        }

        /// <summary>
        /// Starts the random-pick animation. The result list is hidden through its CanvasGroup
        /// alpha, and the effect plays. Over2 spawns the flying avatar after 4 seconds and Over
        /// hides the effect after 5. The random request is sent at the same time, and its reply
        /// triggers a search that Over2 later reads.
        /// </summary>
        private void OnRandomSearchClick()
        {
            SoundMgr.Instance.PlayVoice("defendingAnchor_select", null);
            // The list is made invisible by alpha instead of being deactivated. Both branches of
            // Over2 set the alpha back to 1.
            scrollRectNode.GetComponent<CanvasGroup>().alpha = 0f;
            randomSelectEffect.gameObject.SetActive(true);
            coroutime = StartCoroutine(TimeCountDown(5));
            coroutime2 = StartCoroutine(TimeCountDown2(4));


            Singleton<DefendingAnchorMgr>.Instance.SendRamdomDefender(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
        }

        //赋值已选择的搜索方式 并控制下拉框状态
        private void SelectShowFunc(int type = 1)
        {
            // Stores the type for the poll and closes the dropdown. The default of 1 is never
            // used, since every caller passes a type.
            curSelectType     = type;
            selectNodeState   = false;
            ShowSelectOrNot();
        }

        //控制上下箭头方向和下拉框隐藏和现实
        private void ShowSelectOrNot()
        {
            // Open dropdown gives an arrow rotation of 0, closed gives 180 degrees about Z.
            int rot = selectNodeState ? 0 : 180;
            btnDoenImg.localRotation = Quaternion.Euler(0, 0, rot);
            selectNode.gameObject.SetActiveEx(selectNodeState);
        }

        //搜索结果刷新
        private void UpdateSearchDefender()
        {
            DefendingAnchorSearchResult serachList = Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSearchResult;
            // The empty-list text shows only when the search returned nothing.
            emptyList.gameObject.SetActive(serachList.resultList.Count == 0);

            //更换多的显示部分
            if (searchScrollTrans.childCount > serachList.resultList.Count)
            {
                StartCoroutine(UpdateSearchDefenderCellMore());
            }
            else
            {
                StartCoroutine(UpdateSearchDefenderDataMore());
            }

            poolChip.text = serachList.poolChip.ToString();
        }

        /// <summary>
        /// Reuses existing rows for a shorter result list. It waits two frames, clears
        /// breakLoadingItem, and stops early once that flag is set true elsewhere.
        /// </summary>
        IEnumerator UpdateSearchDefenderCellMore()
        {
            yield return null;
            yield return null;

            Singleton<DefendingAnchorMgr>.Instance.breakLoadingItem = false;

            for (int i = 0; i < searchScrollTrans.childCount; i++)
            {
                if (Singleton<DefendingAnchorMgr>.Instance.breakLoadingItem)
                {
                    break;
                }

                UIDefendingAnchorSelectItemView item = searchScrollTrans.GetChild(i).GetComponent<UIDefendingAnchorSelectItemView>();

                // Rows up to the result count get data, and the rest are hidden. Because i % 5 is
                // 0 at i = 0, the first pause comes right after the first row, then after rows 6,
                // 11 and so on.
                if (i < Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSearchResult.resultList.Count)
                {
                    item.SetUserSelfVisible(true);
                    item.InitData(Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSearchResult.resultList[i]);

                    if (i % 5 == 0)
                    {
                        yield return null;
                    }
                }
                else
                {
                    item.SetUserSelfVisible(false);
                }
            }
        }

        //创建新的item进行显示
        IEnumerator UpdateSearchDefenderDataMore()
        {
            yield return null;
            yield return null;

            int index = 0;
            Singleton<DefendingAnchorMgr>.Instance.breakLoadingItem = false;

            foreach (DefendingDefenderInfo resultItem in Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSearchResult.resultList)
            {
                if (Singleton<DefendingAnchorMgr>.Instance.breakLoadingItem)
                {
                    break;
                }

                UIDefendingAnchorSelectItemView item;
                if (index >= searchScrollTrans.childCount)
                {
                    // A new row is cloned from the template and gets its item component and a
                    // single initView call. Reused rows already have both.
                    item = Object.Instantiate(itemPrefab, searchScrollTrans).AddComponent<UIDefendingAnchorSelectItemView>();
                    item.initView();
                }
                else
                {
                    item = searchScrollTrans.GetChild(index).GetComponent<UIDefendingAnchorSelectItemView>();
                }

                item.SetUserSelfVisible(true);
                item.InitData(resultItem);
                index++;

                // index is incremented before this check, so the coroutine yields after every
                // fifth row (the 5th, 10th and so on), spreading the work across frames.
                if (index % 5 == 0)
                {
                    yield return null;
                }
            }
        }

        //更新已选择界面
        private void UpdateSelectDefender()
        {
            for (int i = 0; i < 13; i++)
            {
                Transform item   = defenderBox.Find("userItem" + i);
                Transform icon   = item.Find("headBox");
                Transform empty  = item.Find("default");
                URLRawImage   icons  = icon.Find("userIcon").GetComponent<URLRawImage>();
                Text   name   = icon.Find("userName").GetComponent<Text>();
                UISoundButton deleteBtn = item.Find("deletBtn").GetComponent<UISoundButton>();

                List<DefendingDefenderInfo> selectList = Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSelectOrNotResult.defenderList;

                DefendingDefenderInfo itemData = selectList.Count > i ? selectList[i] : null;
                int slotIndex = i;

                if (selectList.Count > i && selectList[i] != null)
                {
                    icon.gameObject.SetActive(true);
                    empty.gameObject.SetActive(false);
                    deleteBtn.gameObject.SetActive(true);

                    icons.ImgUrl = selectList[i].avatar;
                    name.text    = selectList[i].name;

                    deleteBtn.RemoveAllListeners();
                    deleteBtn.AddListener(() =>
                    {
                        Singleton<DefendingAnchorMgr>.Instance.SendUnselectDefender(itemData.userId, slotIndex);
                    });
                }
                else
                {
                    icon.gameObject.SetActive(false);
                    empty.gameObject.SetActive(true);
                    deleteBtn.gameObject.SetActive(false);
                }
            }

            // Same choice as in the poll: type 5 searches by curSelectName as type 0, and any
            // other type is sent as is.
            if (curSelectType == 5)
            {
                Singleton<DefendingAnchorMgr>.Instance.SendSearch(0, curSelectName);
            }
            else
            {
                Singleton<DefendingAnchorMgr>.Instance.SendSearch(curSelectType);
            }
        }

        //更新金币
        private void UpdateCoin()
        {
            textAllCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
        }

        //排行榜刷新
        private void RankRefresh(int tabId)
        {
            // Only rank tab 3 refreshes the sponsor box. Other tab ids are ignored.
            if (tabId == 3) // 助力值排行榜
            {
                RefreshMainSponsor();
            }
        }

        //更新主要助力排行榜消息
        private void RefreshMainSponsor()
        {
            // Shows up to three top sponsors. The box is visible only for a non-empty list. For
            // example, 2 entries show cells 1 and 2 and hide cell 3, and an empty list hides the
            // box and all three cells.
            List<DefendingAnchorRankInfo> info = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorRankDict[DefendingAnchorRankType.CurSponsorship];

            sponsorRankBox.gameObject.SetActive(info != null && info.Count > 0);

            if (info == null)
                return;

            List<DefendingAnchorRankInfo> tempList = new List<DefendingAnchorRankInfo>();

            if (info.Count >= 1)
            {
                tempList.Add(info[0]);
            }
            if (info.Count >= 2)
            {
                tempList.Add(info[1]);
            }
            if (info.Count >= 3)
            {
                tempList.Add(info[2]);
            }

            // Cells are named userIconCell1 to userIconCell3, so the index is offset by one.
            for (int i = 0; i < 3; i++)
            {
                Transform item = contentRoot.Find("top/layout/userIconCell" + (i + 1));

                if (tempList.Count > i)
                {
                    item.gameObject.SetActive(true);
                    item.Find("userIcon").GetComponent<URLRawImage>().ImgUrl = tempList[i].avatar;
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        private void UpdateRandomSelect()
        {
            DefendingAnchorRandomSelectResult uInfo = Singleton<DefendingAnchorMgr>.Instance._randomSelectResult;
            // The random user id becomes the by-name search before isOk is checked, so from then
            // on the poll searches that id even when the pick failed.
            curSelectName = uInfo.randomUserId.ToString();
            curSelectType = 5;
            // An isOk of 1 searches the picked id at once. Any other value shows the tip sent with
            // the result.
            if (uInfo != null && uInfo.isOk == 1)
            {
                Singleton<DefendingAnchorMgr>.Instance.SendSearch(0, uInfo.randomUserId.ToString());
            }
            else
            {
                GameCommon.ShowTips(uInfo.tip);
            }
        }

        /// <summary>
        /// Waits the given number of whole seconds, one at a time, then hides the random-pick
        /// effect.
        /// </summary>
        IEnumerator TimeCountDown(int time)
        {
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                time--;
            }

            Over();
        }

        void Over()
        {
            randomSelectEffect.gameObject.SetActive(false);
        }

        /// <summary>
        /// Waits the given number of whole seconds, then starts the flying-avatar step in Over2.
        /// </summary>
        IEnumerator TimeCountDown2(int time)
        {
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                time--;
            }

            Over2();
        }

        /// <summary>
        /// Clones the random-pick template and gives it a DefendingAnchorSelectRandomItem if the
        /// clone lacks one. It then reads the search result that the random pick's follow-up search
        /// should have filled by now.
        /// </summary>
        void Over2()
        {
            Transform item = null;
            item = Object.Instantiate(randomSelectItem, randomSelectItemNode).transform;

            DefendingAnchorSelectRandomItem resultItem = item.GetComponent<DefendingAnchorSelectRandomItem>();
            if (resultItem == null)
            {
                resultItem = item.gameObject.AddComponent<DefendingAnchorSelectRandomItem>();
            }

            DefendingAnchorSearchResult tempSearchResult = Singleton<DefendingAnchorMgr>.Instance._DefendingAnchorSearchResult;

            // With no result, a tip is shown, the clone is destroyed, and the hidden list is
            // restored straight away.
            if (tempSearchResult.resultList.Count == 0)
            {
                GameCommon.ShowTips("玩家已退出报名");
                Object.Destroy(item.gameObject);
                item = null;
                scrollRectNode.GetComponent<CanvasGroup>().alpha = 1f;
                return;
            }

            // The first result's avatar is used, since the follow-up search is by the picked
            // user's id.
            resultItem.InitItemInfo(tempSearchResult.resultList[0].avatar);

            // Moves the clone linearly over 0.5 seconds to randomItemFlyToNode, then restores the
            // list's alpha and destroys the clone.
            item.DOMove(transform.Find("ContentRoot/randomItemFlyToNode").position, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                scrollRectNode.GetComponent<CanvasGroup>().alpha = 1f;
                Object.Destroy(item.gameObject);
                item = null;
            });
        }
    }
}
