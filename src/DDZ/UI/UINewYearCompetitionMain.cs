/*
 * Builds and maintains the competition list window from the list held by
 * Singleton<NewYearCompetitionMgr>, newYearCompInfoList. Enabling the window asks the manager for
 * the list. The ComListView event then runs RefrashData, which fills the title and reward text and
 * spawns one cell per cupMatchInfos entry, one per frame. A repeating timer set up in initView
 * counts ticks in updateTimes and compares them with each entry's countdown fields to set the
 * cell's state text or remove the entry. The timer and DestoryFirstCup use a single index for
 * cupMatchInfos, systemCupList and the children of cupScrollView, so the three are treated as
 * aligned by position.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UINewYearCompetitionMain : UIAniBaseView
    {
        Color32 colorSelect = new Color32(172, 74, 22, 255);

        bool IsTEST = true;

        Text textName; //比赛名称
        Text textCoin; //金豆数量
        Text textDiamond; //钻石数量
        Text textStar; //幸运星
        Text textdes;  // 比赛奖励文字描述

        //赛事列表
        Transform cupScrollView;    //父节点
        /// <summary>
        /// Template cell cloned under cupScrollView for each entry. It is never added to
        /// systemCupList itself.
        /// </summary>
        GameObject cupCell;         //各个独立的预制体（飞到父节点里面显示的）
        /// <summary>
        /// Cell scripts in creation order. Index i pairs with cupMatchInfos[i] and with child i of
        /// cupScrollView.
        /// </summary>
        List<UINewYearCompetitionMainCell> systemCupList = new List<UINewYearCompetitionMainCell>();

        //赛事头部处
        URLRawImage icon;               //比赛icon
        Transform codeNode;             //比赛代码节点
        Transform moneyNode;            //比赛报名钱显示
        /// <summary>
        /// Timer ticks counted since this view registered the timer. It starts at 0 and is not
        /// reset in this class, so the countdown fields are read as tick counts from that moment.
        /// </summary>
        int updateTimes;

        /// <summary>
        /// InitCup and InitOther must run before any RefrashData, because that path writes into
        /// cupScrollView, cupCell, textName and textdes. InitRefrash starts the timer before any
        /// cell exists, and the timer's count check allows for that.
        /// </summary>
        public override void initView()
        {
            InitBtn();
            InitCup();
            InitOther();
            InitRefrash();
        }

        /// <summary>
        /// Runs on each ComListView event. The header text updates at once, while the cells are
        /// spawned by a coroutine over several frames.
        /// </summary>
        private void RefrashData()
        {
            StartCoroutine(RefrashAllCup());
            RefrashOther();
        }

        #region 按钮
        //关闭按钮
        //问号按钮：赛事规则
        //4个获取货币按钮
        void InitBtn()
        {
            transform.Find("ContentRoot/topLeftNode/backbg/btn_back").GetComponent<Button>().onClick.AddListener(BackBtnFunc);
            //帮助说明
            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/topLeftNode/tittleNode/btn_help").GetComponent<Button>(), HelpBtnFunc, true, true);
            Transform nodetopRight = transform.Find("ContentRoot/topRightNode");
            //获取福卡按钮
            GameCommon.RegisterButtonClickEvent(nodetopRight.Find("btn_fuka").GetComponent<Button>(), fukaBtnFunc, true, true);
            //获取金豆按钮
            GameCommon.RegisterButtonClickEvent(nodetopRight.Find("btn_coin").GetComponent<Button>(), coinBtnFunc, true, true);
            //获取钻石锻炼
            GameCommon.RegisterButtonClickEvent(nodetopRight.Find("btn_diamond").GetComponent<Button>(), diamondBtnFunc, true, true);
            //福卡兑换
            GameCommon.RegisterButtonClickEvent(nodetopRight.Find("btn_fuka/dui").GetComponent<Button>(), fukaHelpBtnFunc, true, true);
        }
        //返回按钮
        void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UINewYearCompetitionMain>();
        }
        //比赛规则
        void HelpBtnFunc(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UINewYearCompetitionHelp>();
        }
        //福卡兑换
        void fukaBtnFunc(Button btn)
        {
            Singleton<DecorationMgr>.Instance.OpenStoreDecorationView();
        }
        //获取金豆
        void coinBtnFunc(Button btn)
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.Lobby);
        }
        //获取钻石
        void diamondBtnFunc(Button btn)
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
        }
        //福卡规则
        void fukaHelpBtnFunc(Button btn)
        {
            MonoSingleton<StoreMgr>.Instance.SendToolsRuleMsg();
        }
        #endregion

        #region 头部处
        void InitOther()
        {
            textName = transform.Find("ContentRoot/topLeftNode/tittleNode/TextTitle").GetComponent<Text>();
            //拥有的金豆、钻石、福卡数量显示
            textCoin = transform.Find("ContentRoot/topRightNode/btn_coin/txtCoin").GetComponent<Text>();
            textDiamond = transform.Find("ContentRoot/topRightNode/btn_diamond/txtDiamond").GetComponent<Text>();
            textStar = transform.Find("ContentRoot/topRightNode/btn_fuka/txtFuka").GetComponent<Text>();
            textdes = transform.Find("ContentRoot/topLeftNode/aniNode/des").GetComponent<Text>();

            // Balances are formatted once here, and nothing in this class updates them afterwards.
            textCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            textDiamond.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            textStar.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
        }
        void RefrashOther()
        {
            textName.text = Singleton<NewYearCompetitionMgr>.Instance.newYearCompInfoList.title;

            textdes.text = Singleton<NewYearCompetitionMgr>.Instance.newYearCompInfoList.rewardName;
            //刷新文字排版 因为一个字段一行的情况下没有加上行间距
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform.Find("ContentRoot/topLeftNode/tittleNode").gameObject.GetComponent<RectTransform>());
        }
        #endregion

        #region 初始化赛事CUP
        void InitCup()
        {
            cupScrollView = transform.Find("ContentRoot/nodeAllCup/ScrollView/Viewport/Content");
            cupCell = transform.Find("ContentRoot/nodeAllCup/cupCell").gameObject;
        }

        //批量复制赛事cup
        IEnumerator RefrashAllCup()
        {
            // With an empty cupMatchInfos no cell is created and the coroutine ends at once.
            for (int i = 0; i < Singleton<NewYearCompetitionMgr>.Instance.newYearCompInfoList.cupMatchInfos.Count; i++)
            {
                GameObject cell = Instantiate(cupCell, cupScrollView);
                // The cell script is added at runtime rather than taken from the template, so
                // initView is called on it before InitData fills it from the entry.
                UINewYearCompetitionMainCell scp = cell.AddComponent<UINewYearCompetitionMainCell>();
                scp.initView();
                systemCupList.Add(scp);
                scp.InitData(Singleton<NewYearCompetitionMgr>.Instance.newYearCompInfoList.cupMatchInfos[i]);
                yield return null;//让它多用几帧生成
            }
        }

        //消灭到达条件的CUP赛事
        void DestoryFirstCup(int i)
        {
            // Removes index i from all three collections together, because dropping only one would
            // shift the pairing for every later entry. Destroy is deferred to the end of the
            // frame, so the child stays at index i until then.
            Transform cup = cupScrollView.GetChild(i);
            systemCupList.RemoveAt(i);
            Destroy(cup.gameObject);
            // This also removes the entry from the manager's shared list, so any other reader of
            // cupMatchInfos no longer sees it.
            Singleton<NewYearCompetitionMgr>.Instance.newYearCompInfoList.cupMatchInfos.RemoveAt(i);
        }
        #endregion

        #region 倒计时
        //只有在刚打开赛事的时候才会统一更新进行倒计时
        void InitRefrash()
        {
            // Removing the timer id first keeps a second initView from stacking another copy of
            // this callback on id 1000000000.
            EventCenter.Instance.RemoveTimerEvent(1000000000);
            EventCenter.Instance.SendTimerHandlerEvent(1000000000, () =>
            {
                updateTimes++;

                // Walks backwards so that removing index i leaves every lower index unchanged for
                // the rest of this tick. That includes children of cupScrollView whose destruction
                // is still pending.
                for (int i = Singleton<NewYearCompetitionMgr>.Instance.newYearCompInfoList.cupMatchInfos.Count - 1; i >= 0; i--)
                {
                    // Entries whose cell has not been created yet are handled on a later tick.
                    if (i >= systemCupList.Count) continue;
                    PreSystemCompetitionInfo preCompetitionInfo = Singleton<NewYearCompetitionMgr>.Instance.newYearCompInfoList.cupMatchInfos[i];
                    // Joined entries follow the match window, and other entries follow the sign-up
                    // window. Example for a joined entry with matchStartCountdown 3 and
                    // matchEndCountdown 10: ticks 1–2 show 报名中, ticks 3–9 show 比赛中, and at tick 10
                    // the entry is removed.
                    if (preCompetitionInfo.joined)
                    {
                        if (updateTimes >= preCompetitionInfo.matchEndCountdown)
                        {
                            DestoryFirstCup(i);
                        }
                        else if (updateTimes >= preCompetitionInfo.matchStartCountdown)
                        {
                            systemCupList[i].RefrashState("比赛中");
                        }
                        else { systemCupList[i].RefrashState("报名中"); }

                    }
                    else
                    {
                        if (updateTimes >= preCompetitionInfo.signUpEndCountdown)
                        {
                            DestoryFirstCup(i);
                        }
                        else if (updateTimes >= preCompetitionInfo.signUpStartCountdown)
                        {
                            systemCupList[i].RefrashState("报名中");
                        }
                        else { systemCupList[i].RefrashState(preCompetitionInfo.signUpStartTime); }

                    }
                }
            }, 1, 1000000000);
        }
        #endregion
        #region 生命周期

        protected override void OnEnable()
        {
            base.OnEnable();
            // Requests the list on every enable. RefrashData runs when ComListView is raised,
            // through the listener added in OnAddListener.
            Singleton<NewYearCompetitionMgr>.Instance.SendReqGetComList(); //发送打开赛事列表协议
        }


        protected override void OnDestroy()
        {
            // Removes the shared timer id so its callback no longer touches the cells of this
            // destroyed view.
            EventCenter.Instance.RemoveTimerEvent(1000000000);
            base.OnDestroy();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
        #endregion
        #region 监听

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(NewEventType.fubenEventType.ComListView, RefrashData);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(NewEventType.fubenEventType.ComListView, RefrashData);
        }
        #endregion
    }
}
