/*
 * Runs the main competition screen: top-bar buttons, currency totals, the title and reward banner,
 * and a scrolling list of cup cells built from SystemCompetitionMgr data. initView finds the
 * nodes, starts a repeating timer and then calls RefrashData, which rebuilds the cells one per
 * frame in a coroutine. Each timer tick raises updateTimes and compares it with every cup's
 * countdowns to update that cup's status or remove it. systemCupList, the children of the scroll
 * content and cupMatchInfos are kept aligned by index, and EventRefrashSystemMainView rebuilds
 * everything through RefrashData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using YooAsset;

namespace DDZ.UI
{
    public class UISelfBuiltComSystemMain : UIAniBaseView
    {
        #region UI

        private Text textName;
        private Text textCoin;
        private Text textDiamond;
        private Text textStar;
        private Text textdes;

        private Transform cupScrollView;
        private GameObject cupCell;

        private URLRawImage aniBg;

        private URLRawImage icon;

        private Transform codeNode;
        private Transform moneyNode;

        #endregion

        #region data

        /// <summary>
        /// The same ID is used both to remove and to register the timer, so a new registration
        /// replaces an earlier one instead of adding a second.
        /// </summary>
        private const int TIMER_EVENT_ID = 1000000000;

        /// <summary>
        /// Counts timer ticks since InitRefrash; every countdown field is compared against it.
        /// </summary>
        private int updateTimes;

        private Color32 colorSelect = new Color32(0xAC, 0x4A, 0x16, 0xFF);

        private bool IsTEST = true;

        private List<UISelfBuiltComSystemCupCell> systemCupList = new List<UISelfBuiltComSystemCupCell>();

        private Coroutine refrashCupCoroutine;

        #endregion

        /// <summary>
        /// InitCup and InitOther must run before RefrashData, which uses cupCell, cupScrollView and
        /// the banner fields they look up.
        /// </summary>
        public override void initView()
        {
            InitBtn();
            InitCup();
            InitOther();
            InitRefrash();
            RefrashData();
        }


        private void RefrashData()
        {
            // Stopping the old coroutine keeps a half-finished build from adding cells after the
            // list is cleared.
            if (refrashCupCoroutine != null)
            {
                StopCoroutine(refrashCupCoroutine);
            }
            foreach (var oldCup in systemCupList)
            {
                // Destroy takes effect at the end of the frame, so detaching first removes the old
                // cell from the scroll content at once and keeps child indices matching the new
                // systemCupList.
                oldCup.transform.SetParent(null, false);
                UnityEngine.Object.Destroy(oldCup.gameObject);
            }
            systemCupList.Clear();
            refrashCupCoroutine = StartCoroutine(RefrashAllCup());
            RefrashOther();
        }

        private void InitBtn()
        {
            // Only the back button is hooked directly on onClick; the rest go through
            // GameCommon.RegisterButtonClickEvent.
            transform.Find("ContentRoot/topLeftNode/backbg/btn_back").GetComponent<Button>().onClick.AddListener(BackBtnFunc);
            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/topLeftNode/tittleNode/btn_help").GetComponent<Button>(), HelpBtnFunc, true, true);

            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/topRightNode/btn_fuka").GetComponent<Button>(), fukaBtnFunc, true, true);
            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/topRightNode/btn_coin").GetComponent<Button>(), coinBtnFunc, true, true);
            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/topRightNode/btn_diamond").GetComponent<Button>(), diamondBtnFunc, true, true);
            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/topRightNode/btn_history").GetComponent<Button>(), HistoryBtnFunc, true, true);
            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/topLeftNode/btn_anchor").GetComponent<Button>(), AnchorBtnFunc, true, true);
        }

        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative", null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISelfBuiltComSystemMain>(true, null);
        }

        private void HelpBtnFunc(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISelfBuiltComSystemHelp>(null, null);
        }

        private void fukaBtnFunc(Button btn)
        {
            Singleton<DecorationMgr>.Instance.OpenStoreDecorationView();
        }

        private void coinBtnFunc(Button btn)
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.Lobby);
        }

        private void diamondBtnFunc(Button btn)
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
        }

        private void HistoryBtnFunc(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISelfBuiltComSystemHistory>(null, null);
        }

        private void AnchorBtnFunc()
        {
            Singleton<AnchorCompetitionMgr>.Instance.SendReqSendPassWord(0, Singleton<AnchorCompetitionMgr>.Instance.InitInfoType);
        }

        private void InitOther()
        {
            textName = transform.Find("ContentRoot/topLeftNode/tittleNode/TextTitle").GetComponent<Text>();

            textCoin = transform.Find("ContentRoot/topRightNode/btn_coin/txtCoin").GetComponent<Text>();
            textDiamond = transform.Find("ContentRoot/topRightNode/btn_diamond/txtDiamond").GetComponent<Text>();
            textStar = transform.Find("ContentRoot/topRightNode/btn_fuka/txtFuka").GetComponent<Text>();

            textdes = transform.Find("ContentRoot/topRightNode/aniNode/des").GetComponent<Text>();
            aniBg = transform.Find("ContentRoot/topRightNode/aniNode/animBg").GetComponent<URLRawImage>();
            // The currency totals are read once here; nothing in this class updates them later.
            textCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            textDiamond.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            textStar.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
        }

        private void RefrashOther()
        {
            textName.text = Singleton<SystemCompetitionMgr>.Instance.SystemCompetitionInfo.title;
            textdes.text = Singleton<SystemCompetitionMgr>.Instance.SystemCompetitionInfo.rewardName;
            aniBg.ImgUrl = Singleton<SystemCompetitionMgr>.Instance.SystemCompetitionInfo.rewardImage;
        }

        private void InitCup()
        {
            cupScrollView = transform.Find("ContentRoot/nodeAllCup/ScrollView/Viewport/Content");
            cupCell = transform.Find("ContentRoot/nodeAllCup/cupCell").gameObject;
        }

        // 刷新所有的杯赛
        IEnumerator RefrashAllCup()
        {
            // Yielding null creates one cell per frame; Count is re-read on each pass, so removals
            // the timer makes in the meantime shorten the loop.
            for (int i = 0; i < Singleton<SystemCompetitionMgr>.Instance.SystemCompetitionInfo.cupMatchInfos.Count; i++)
            {
                var cup = UnityEngine.Object.Instantiate<GameObject>(cupCell, cupScrollView).AddComponent<UISelfBuiltComSystemCupCell>();
                cup.initView();
                systemCupList.Add(cup);
                cup.InitData(Singleton<SystemCompetitionMgr>.Instance.SystemCompetitionInfo.cupMatchInfos[i]);
                yield return null;
            }
        }

        /// <summary>
        /// Removes the cup at index i, not only the first, from the scroll content, systemCupList
        /// and the manager's cupMatchInfos together, keeping the three aligned.
        /// </summary>
        private void DestoryFirstCup(int i)
        {
            Transform first = cupScrollView.GetChild(i);
            systemCupList.RemoveAt(i);
            UnityEngine.Object.Destroy(first.gameObject);
            Singleton<SystemCompetitionMgr>.Instance.SystemCompetitionInfo.cupMatchInfos.RemoveAt(i);
        }

        private void InitRefrash()
        {
            EventCenter.Instance.RemoveTimerEvent(TIMER_EVENT_ID);
            // Every tick walks cupMatchInfos from last to first, so a removal at i never shifts
            // indices still to be visited. Example for a cup not joined, with signUpStartCountdown
            // 10 and signUpEndCountdown 60: ticks 1 to 9 show signUpStartTime, ticks 10 to 59 show
            // the sign-up state, and tick 60 removes it.
            EventCenter.Instance.SendTimerHandlerEvent(TIMER_EVENT_ID, () =>
            {
                updateTimes++;
                // 从下往上刷新
                for (int i = Singleton<SystemCompetitionMgr>.Instance.SystemCompetitionInfo.cupMatchInfos.Count - 1; i >= 0; i--)
                {
                    PreSystemCompetitionInfo currentInfo = Singleton<SystemCompetitionMgr>.Instance.SystemCompetitionInfo.cupMatchInfos[i];
                    // Joined cups follow matchStartCountdown and matchEndCountdown instead of the
                    // sign-up countdowns, moving from sign-up to in-match and then being removed.
                    if (currentInfo.joined)
                    {
                        if (updateTimes >= currentInfo.matchEndCountdown)
                        {
                            DestoryFirstCup(i);
                        }
                        else if (updateTimes >= currentInfo.matchStartCountdown)
                        {
                            // systemCupList[i] must exist here, so the cell list has to be as long
                            // as cupMatchInfos whenever a tick runs.
                            systemCupList[i].RefrashState("比赛中");
                        }
                        else
                        {
                            systemCupList[i].RefrashState("报名中");
                        }
                    }
                    else if (updateTimes >= currentInfo.signUpEndCountdown)
                    {
                        DestoryFirstCup(i);
                    }
                    else if (updateTimes >= currentInfo.signUpStartCountdown)
                    {
                        systemCupList[i].RefrashState("报名中");
                    }
                    else
                    {
                        systemCupList[i].RefrashState(currentInfo.signUpStartTime);
                    }
                }
            }, 1f, TIMER_EVENT_ID);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDestroy()
        {
            // Removing the timer stops its callback from running against this destroyed view's
            // cells.
            EventCenter.Instance.RemoveTimerEvent(TIMER_EVENT_ID);
            base.OnDestroy();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        public override void OnAddListener()
        {
            // The same method group is passed to Register and Unregister, so the two calls pair
            // up.
            EventCenter.Instance.Register(GameEventId.EventRefrashSystemMainView, RefrashData);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(GameEventId.EventRefrashSystemMainView, RefrashData);
        }
    }
}
