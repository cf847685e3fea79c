/*
 * Shows the end-of-match result screen for the defend-anchor mode from the shared info held by
 * DefendingAnchorMgr. It switches the win and lose nodes, fills the coin, name and pool texts, and
 * builds defender and challenger member lists. initView finds the nodes, wires the buttons and
 * calls InitData once. OnEnable registers the handlers and requests the current sponsorship rank,
 * whose reply comes back through RankRefresh; OnDisable unregisters them. A slide-in rank page,
 * opened and closed by the rank button, requests round or rank data and redraws when the matching
 * refresh event arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    public class UIDefendingAnchorResultView : UIAniBaseView
    {
        /// <summary>
        /// Player's own chip count, written by both InitData and UpdateCoin.
        /// </summary>
        private Text textAllCoin;
        private Text textWinCoin;
        private Text textDefended;
        private Text textName;
        private Text textDes;
        private Text textShowAllCoin;
        private Text textDes1;

        private Transform contentRoot;
        private Transform anchorFail;
        private Transform anchorSuccess;
        private Transform winDefend;
        private Transform winChallenge;
        private Transform selectDefendNode;
        private Transform selectChallengeNode;
        private Transform scrollNodeContentDefend;
        private Transform scrollNodeContentChallenge;
        private Transform scrollNodeDefend;
        private Transform scrollNodeChallenge;

        private UISoundButton btn_help;
        private UISoundButton btn_coin;
        private UISoundButton btn_defend;
        private UISoundButton btn_challenge;
        private UISoundButton sponsorRank;
        private UISoundButton _rankBtn;
        protected Transform _rankBtnArrow;

        private Button btn_x;
        private GameObject itemPrefab;
        private URLRawImage anchorIcon;//主播头像

        /// <summary>
        /// Slide-in rank panel; TryAddComponent in initView attaches it to the rankroot node.
        /// </summary>
        protected DefendingAnchorRankPage _rankPage;

        private Transform sponsorRankBox;//赞助榜

        public override void initView()
        {
            contentRoot = transform.Find("ContentRoot");
            anchorIcon = contentRoot.Find("centerNode/anchorNode/userIcon").GetComponent<URLRawImage>();//主播头像
            itemPrefab = contentRoot.Find("userNode/userInfoItem").gameObject;//成员Item预制体
            anchorFail = contentRoot.Find("centerNode/anchorNode/headBgFail");
            anchorSuccess = contentRoot.Find("centerNode/anchorNode/headBgSuccess");
            winDefend = contentRoot.Find("centerNode/resultSuccessDe");
            winChallenge = contentRoot.Find("centerNode/resultSuccessCh");
            selectDefendNode = contentRoot.Find("userNode/defendNode/defendSelect");
            selectChallengeNode = contentRoot.Find("userNode/challengeNode/challengeSelect");
            scrollNodeContentDefend = contentRoot.Find("userNode/userScrollDefend/Viewport/Content");
            scrollNodeContentChallenge = contentRoot.Find("userNode/userScrollChallenge/Viewport/Content");
            scrollNodeDefend = contentRoot.Find("userNode/userScrollDefend");
            scrollNodeChallenge = contentRoot.Find("userNode/userScrollChallenge");
            textAllCoin = transform.Find("BgRootTT/btn_coin/txtCoin").GetComponent<Text>();
            textWinCoin = anchorSuccess.Find("reward").GetComponent<Text>();
            textDefended = contentRoot.Find("centerNode/anchorNode/defendText").GetComponent<Text>();
            textName = contentRoot.Find("centerNode/anchorNode/userName").GetComponent<Text>();
            textDes = contentRoot.Find("centerNode/textNode/desText").GetComponent<Text>();
            textDes1 = contentRoot.Find("centerNode/textNode/desText1").GetComponent<Text>();//结果胜负文字
            textShowAllCoin = contentRoot.Find("centerNode/textNode/allCoinText").GetComponent<Text>();
            btn_help = transform.Find("BgRootTT/roomTitle/btn_info").GetComponent<UISoundButton>();
            btn_help.AddListener(OnClickHelp);
            btn_coin = transform.Find("BgRootTT/btn_coin").GetComponent<UISoundButton>();
            btn_coin.AddListener(OnClickCoin);
            btn_defend = contentRoot.Find("userNode/defendNode/defendBtn").GetComponent<UISoundButton>();
            btn_defend.AddListener(OnClickDefend);
            btn_challenge = contentRoot.Find("userNode/challengeNode/challengeBtn").GetComponent<UISoundButton>();
            btn_challenge.AddListener(OnClickChallenge);
            btn_x = transform.Find("BgRootTT/btn_back").GetComponent<Button>();
            // Clearing first means a repeated initView leaves exactly one back handler.
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorResultView>();
                // The lobby's copy of the anchor info is cleared before the lobby window is
                // reopened.
                MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo = null;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILobbyView>();
            });
            sponsorRankBox = contentRoot.Find("top");
            sponsorRank = contentRoot.Find("top/rankBtn").GetComponent<UISoundButton>();//赞助榜
            sponsorRank.onClick.RemoveAllListeners();
            sponsorRank.onClick.AddListener(() =>
            {
                UIDefendingAnchorSponsorRanViewData data = new UIDefendingAnchorSponsorRanViewData();
                data.anchorId = Singleton<DefendingAnchorMgr>.Instance.anchorId;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorSponsorRankView>(null,data);
            }); 
            _rankBtn = transform.Find("ContentRoot/rankroot/rankBtn").GetComponent<UISoundButton>();//排行榜按钮
            _rankBtn.RemoveAllListeners();
            _rankBtn.AddListener(ShowRankPage);
            // Resting positions are stored here so that closing the rank page in ShowRankPage can
            // tween the button and page back to them.
            _rankBtnDefualtPos = _rankBtn.transform.localPosition;
            _rankPage = GameObjectEx.TryAddComponent<DefendingAnchorRankPage>(transform.Find("ContentRoot/rankroot/defendinganchorrankpage").gameObject);
            _rankPageDefualtLocPos = _rankPage.transform.localPosition;
            _rankBtnArrow = contentRoot.Find("rankroot/rankBtn/arrow");
            // Fills the screen from already cached info; InitData returns without changes if the
            // manager holds none yet.
            InitData();
        }

         protected override void OnEnable()
         {
             base.OnEnable();
             RegisterEventHandler();
         }

         private void RegisterEventHandler()
         {
             EventCenter.Instance.Register(EVENT_TYPE.DEF_ANCHOR_RANK_REFRESH, RankRefresh);
             EventCenter.Instance.Register(EVENT_TYPE.DEF_ANCHOR_INFO_REFRESH, InitData);
             //刷新筹码数
             EventCenter.Instance.Register(EVENT_TYPE.ON_USER_PROPERTY_CHANGED_INT, UpdateCoin);
             // Handlers are registered before this request, so a DEF_ANCHOR_RANK_REFRESH reply
             // with the CurSponsorship id reaches RankRefresh and then RefreshMainSponsor.
             Singleton<DefendingAnchorMgr>.Instance.SendRank(Singleton<DefendingAnchorMgr>.Instance.roomId,Singleton<DefendingAnchorMgr>.Instance.anchorId,DefendingAnchorRankType.CurSponsorship);
         }

         protected override void OnDisable()
         {
             // Closes the sponsor rank window that the sponsor button may have opened over this
             // view.
             MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>();
             base.OnDisable();
             UnRegisterEventHandler();
         }

         private void UnRegisterEventHandler()
         {
             EventCenter.Instance.Unregister(EVENT_TYPE.DEF_ANCHOR_RANK_REFRESH, RankRefresh);
             EventCenter.Instance.Unregister(EVENT_TYPE.DEF_ANCHOR_INFO_REFRESH, InitData);
             EventCenter.Instance.Unregister(EVENT_TYPE.ON_USER_PROPERTY_CHANGED_INT, UpdateCoin);
         }

        /// <summary>
        /// Runs at init and on every DEF_ANCHOR_INFO_REFRESH. matchResult 1 means defenders won and
        /// 2 means challengers won. Any other value hides both banners, shows the failed head
        /// frame, and selects no tab.
        /// </summary>
        void InitData()
        {
            var data = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo;//获取主播挑战信息
            if (data == null)
            {
                return;
            }

            GameObjectEx.SetActiveEx(winDefend.gameObject, data.matchState.matchResult == 1);//防守胜利结果
            var animation = transform.GetComponent<Animator>();//第一次播放弹窗动画
            // Because flag becomes true after the first pass, later info refreshes update the
            // texts without replaying the popup animation.
            if (data.matchState.matchResult == 1 && flag == false)
            {
                animation.Play("UIDefendingAnchorResult_baoweichenggong",0,0);

            }
            GameObjectEx.SetActiveEx(winChallenge.gameObject, data.matchState.matchResult == 2);//挑战者胜利结果
            if (data.matchState.matchResult == 2 && flag == false)
            {
                animation.Play("UIDefendingAnchorResult_tiaozhanchenggong",0,0);

            }

            flag = true;
            // The failed head frame shows for every result except 1, including results that are
            // neither 1 nor 2.
            GameObjectEx.SetActiveEx(anchorFail.gameObject, !(data.matchState.matchResult == 1));//主播头像是否脱帽
            GameObjectEx.SetActiveEx(anchorSuccess.gameObject, data.matchState.matchResult == 1);

            textAllCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);//自己筹码
            // Integer division gives a tenth of the pool: a poolChip of 12345 shows as the display
            // form of 1234.
            textWinCoin.text = GameCommon.ConvertLongNum2DisplayStr(data.poolChip / 10);//胜利奖金
            textDefended.text = $"防守{data.anchorInfo.maxRound.ToString()}轮";
            textName.text = data.anchorInfo.name;
            anchorIcon.ImgUrl = data.anchorInfo.avatar;//主播头像
            // The whole pool shows with grouped digits and no decimals.
            textShowAllCoin.text = data.poolChip.ToString("N0");

            textDes.color = data.matchState.matchResult == 1 ? defendColor : challengeColor;
            textDes1.color = data.matchState.matchResult == 1 ? defendColor : challengeColor;
            
            if (data.matchState.matchResult == 1)//如果是防守成功
            {
                SetSelectState(1);//成员Item初始状态
                InitDefender();//防守者Item
            }
            else if (data.matchState.matchResult == 2)//如果是挑战者
            {
                SetSelectState(2);//成员Item初始状态
                // The challenger list is built in a coroutine so that large lists spread over
                // several frames.
                StartCoroutine(InitAttacker());
            }
        }

        private bool isFirstClick = true;//防止初始化点击再重复初始化ui
        private bool isFirstClickDefender = true;//再次优化
        private Color32 defendColor = new Color32(0x9A, 0xF9, 0xFC, 0xFF);//蓝色
        private Color32 challengeColor = new Color32(0xE8, 0x97, 0x77, 0xFF);//橙色

        private bool flag = false;//防止重复播放弹窗动画

        /// <summary>
        /// True while InitAttacker is adding items; OnClickDefend ignores clicks during that time.
        /// </summary>
        private bool isWaiting = false;//等待加载数据

        #region 排行榜相关
        /// <summary>
        /// Where the rank button slides when the page opens; the Vector2 converts to a Vector3 with
        /// z = 0.
        /// </summary>
        protected Vector3 _rankBtnTargetPos = new Vector2(501,0);
        protected Vector3 _rankPageDefualtLocPos;
        protected Vector3 _rankBtnDefualtPos;
        protected Vector3 _rankBtnArrowTargetRotate = new Vector3(0,0,180);
        /// <summary>
        /// The page opens on the Round tab until RankTabClick changes it.
        /// </summary>
        protected DefendingAnchorRankType _curShowRankType = DefendingAnchorRankType.Round;
        /// <summary>
        /// Round shown in the Round tab. It is set to matchState.round when the page opens and
        /// stepped by RankPageTabClick within 1 and that round.
        /// </summary>
        protected int _curRankRound;
        
        //刷新相关排行榜
        void RankRefresh(int tabId)
        {
            // CurSponsorship always refreshes the sponsor box, whether or not the page is open.
            // Other types redraw only when the page is open and that same tab is showing.
            DefendingAnchorRankType type = (DefendingAnchorRankType)tabId;
            if (type == DefendingAnchorRankType.CurSponsorship)
            {
                RefreshMainSponsor();
                return;
            }
            if (isRankShow && _curShowRankType == type)
            {
                RefeshRankPageData(_curShowRankType);
            }
        }
        #endregion

        /// <summary>
        /// Flipped by each press of the rank button; it tells RankRefresh whether the page is
        /// visible.
        /// </summary>
        private bool isRankShow;
        //点击帮助规则
        void OnClickHelp()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainRuleView>();
        }
        //点击加号获取筹码
        void OnClickCoin()
        {
            // The callback runs once the store window opens and raises the not-enough-coin and
            // charge-tip events.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) =>
            {
                EventCenter.Instance.SendEvent(EVENT_TYPE.USER_COIN_NOT_ENOUGH);
                EventCenter.Instance.SendEvent(EVENT_TYPE.CHARGE_TIPS, "coin");
            });
        }
        //补位防守
        void OnClickDefend()
        {
            // Switching to the defender tab is ignored while challenger items are still being
            // added.
            if (isWaiting)
            {
                return;
            }
            SetSelectState(1);
            // The flag skips the call after the first build; InitDefender also checks whether the
            // list already has children.
            if (isFirstClickDefender)
            { 
                InitDefender();
            }
        }
        //补位挑战
        void OnClickChallenge()
        {
            SetSelectState(2);
            if (isFirstClick)
            {
                StartCoroutine(InitAttacker());
            }
        }

        /// <summary>
        /// 1 selects the defender tab and 2 the challenger tab; any other value hides all four
        /// nodes.
        /// </summary>
        void SetSelectState(int type)
        {
            GameObjectEx.SetActiveEx(selectDefendNode.gameObject, type == 1);
            GameObjectEx.SetActiveEx(selectChallengeNode.gameObject, type == 2);
            GameObjectEx.SetActiveEx(scrollNodeDefend.gameObject, type == 1);
            GameObjectEx.SetActiveEx(scrollNodeChallenge.gameObject, type == 2);
        }

        void InitDefender()
        {
            // Items are added only while the content is empty, so returning to a tab reuses the
            // items already built.
            if (scrollNodeContentDefend.childCount < 1)
            {
                isFirstClickDefender = false;
                foreach (var item in Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.defenderList)
                {
                    // A null entry stops the loop, so entries after it are not added.
                    if (item == null)
                    {
                        return;
                    }
                    UIDefendingAnchorResultItemView itemView = Instantiate(itemPrefab, scrollNodeContentDefend).AddComponent<UIDefendingAnchorResultItemView>();
                    itemView.InitView();
                    itemView.InitData(item, 1, Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.matchResult);//初始化防守者Item
                }
            }
        }

        IEnumerator InitAttacker()
        {
            // isFirstClick is cleared before the first yield. Otherwise a second click in the same
            // frame would pass this check, since no child exists yet, and start a second build.
            if (scrollNodeContentChallenge.childCount < 1)
            {
                isFirstClick = false;
                yield return null;
                int index = 0;
                isWaiting = true;
                foreach (var item in Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.attackerList)
                {
                    UIDefendingAnchorResultItemView itemView = Instantiate(itemPrefab, scrollNodeContentChallenge).AddComponent<UIDefendingAnchorResultItemView>();
                    itemView.InitView();
                    itemView.InitData(item, 2, Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.matchResult);//初始化挑战者Item
                    
                    // The coroutine yields after every tenth item. With 25 attackers it yields
                    // after items 10 and 20, and the last five are added in the final frame.
                    if (++index % 10 == 0)
                    {
                        yield return null;
                    }
                }
                isWaiting = false;
            }
        }

        void ShowRankPage()
        {
            isRankShow = !isRankShow;
            if (isRankShow)
            {
                _rankPage.InitUI();
                // Over 0.2 s the page slides to its local origin, the button slides to its target
                // and the arrow turns 180 degrees.
                _rankPage.transform.DOLocalMove(Vector3.zero,0.2f);
                _rankBtn.transform.DOLocalMove(_rankBtnTargetPos,0.2f);
                _rankBtnArrow.DOLocalRotate(_rankBtnArrowTargetRotate,0.2f);
                // The Round tab is reset to the current round and requests round results; the
                // other tabs request their rank list.
                if (_curShowRankType == DefendingAnchorRankType.Round)
                {
                    _curRankRound = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.round;
                    Singleton<DefendingAnchorMgr>.Instance.SendRoundResult(Singleton<DefendingAnchorMgr>.Instance.roomId,Singleton<DefendingAnchorMgr>.Instance.anchorId);
                }
                else
                {
                    Singleton<DefendingAnchorMgr>.Instance.SendRank(Singleton<DefendingAnchorMgr>.Instance.roomId,Singleton<DefendingAnchorMgr>.Instance.anchorId,_curShowRankType);
                }
                // Tab and page callbacks are set only while the page is open and are cleared on
                // close.
                _rankPage.SetClickAction(RankTabClick);
                _rankPage.SetClickPageCal(RankPageTabClick);
                // Draws the cached data at once; RankRefresh redraws when the requested data
                // arrives.
                RefeshRankPageData(_curShowRankType);
            }
            else
            {
                _rankPage.transform.DOLocalMove(_rankPageDefualtLocPos,0.2f);
                _rankBtn.transform.DOLocalMove(_rankBtnDefualtPos,0.2f);
                _rankBtnArrow.DOLocalRotate(new Vector3(0,0,0),0.2f);
                _rankPage.SetClickAction(null);
                _rankPage.SetClickPageCal(null);
            }
        }
        
        /// <summary>
        /// The list is chosen by _curShowRankType: round data for the Round tab, otherwise rank
        /// data for that type.
        /// </summary>
        void RefeshRankPageData(DefendingAnchorRankType clickType)
        {
            List<DefendingAnchorRankIemViewData> viewList;
            if (_curShowRankType == DefendingAnchorRankType.Round)
            {
                viewList = Singleton<DefendingAnchorMgr>.Instance.GetRoundData(Singleton<DefendingAnchorMgr>.Instance.anchorId,_curRankRound);//获取本轮Item界面数据
            }
            else
            {
                viewList = Singleton<DefendingAnchorMgr>.Instance.GetRankData(Singleton<DefendingAnchorMgr>.Instance.anchorId,_curShowRankType);//获取排行Item界面数据
            }
            _rankPage.SelectTab(_curShowRankType,viewList,_curRankRound);
        }

        void RankTabClick(DefendingAnchorRankType clickType)
        {
            // Clicking the tab already shown sends no request and does not redraw.
            if (_curShowRankType == clickType)
            {
                return;
            }
        
            _curShowRankType = clickType;
            if (_curShowRankType == DefendingAnchorRankType.Round)
            {
                Singleton<DefendingAnchorMgr>.Instance.SendRoundResult(Singleton<DefendingAnchorMgr>.Instance.roomId,Singleton<DefendingAnchorMgr>.Instance.anchorId);
            }
            else
            {
                Singleton<DefendingAnchorMgr>.Instance.SendRank(Singleton<DefendingAnchorMgr>.Instance.roomId,Singleton<DefendingAnchorMgr>.Instance.anchorId,_curShowRankType);
            }
            RefeshRankPageData(_curShowRankType);
        }

        void RankPageTabClick(int clickType)
        {
            // 1 steps back a round and any other value steps forward. The result stays within 1
            // and matchState.round: at round 1, stepping back keeps 1.
            if (clickType == 1)
            {
                if (_curRankRound > 1)
                {
                    _curRankRound -= 1;
                }
            }
            else
            {
                if (_curRankRound < Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.round)
                {
                    _curRankRound += 1;
                }
            }
            // Reads the cached round data only; no new request is sent for the new round.
            List<DefendingAnchorRankIemViewData> viewList = Singleton<DefendingAnchorMgr>.Instance.GetRoundData(Singleton<DefendingAnchorMgr>.Instance.anchorId,_curRankRound);
            _rankPage.SelectTab(_curShowRankType,viewList,_curRankRound);
        }

        //计算主播赞助信息(改成从界面消息刷新)
        private void RefreshMainSponsor()
        {
            // The dictionary is indexed directly, so the CurSponsorship entry must already exist.
            // A null list hides the sponsor box.
            List<DefendingAnchorRankInfo> viewList = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorRankDict[DefendingAnchorRankType.CurSponsorship];
            sponsorRankBox.gameObject.SetActive(viewList != null && viewList.Count > 0);//根据是否有数据判断是否显示赞助榜
            if(viewList == null)
                return;
            List<DefendingAnchorRankInfo> sponsorList = new List<DefendingAnchorRankInfo>();
            // Takes up to the first three entries in list order.
            if (viewList.Count >= 1)
            {
                sponsorList.Add(viewList[0]);
            }
            if (viewList.Count >= 2)
            {
                sponsorList.Add(viewList[1]);
            }
            if (viewList.Count >= 3)
            {
                sponsorList.Add(viewList[2]);
            }

            // Cells userIconCell1 to userIconCell3 map to the first three sponsors. With two
            // sponsors, cells 1 and 2 show avatars and cell 3 is hidden.
            for (int i = 0; i < 3; i++)//设置头像显示
            {
                var sponsorHeadCell = contentRoot.Find("top/layout/userIconCell" + (i + 1).ToString());
                if (sponsorList.Count > i)
                {
                    sponsorHeadCell.gameObject.SetActive(true);
                    sponsorHeadCell.Find("userIcon").GetComponent<URLRawImage>().ImgUrl = sponsorList[i].avatar;;
                }
                else
                {
                    sponsorHeadCell.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Handler for user property changes; it only rewrites the chip text.
        /// </summary>
        private void UpdateCoin()
        {
            textAllCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);//自己筹码

        }

        #region TEST

        void TESTDATA()
        {
        }
        #endregion
    }
}
