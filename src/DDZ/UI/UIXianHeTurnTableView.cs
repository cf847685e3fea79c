/*
 * Drives a twelve-cell prize wheel screen: it fills the cells, balances, VIP bonus text and the
 * three collection-progress rows from the manager's base result, then animates draws when gacha
 * results arrive. A draw starts from a button click that sends a request through the manager, and
 * the reply event reaches HuntSuccess. HuntSuccess starts a coroutine that steps a highlight
 * around the cells and stops on each reward index. When that coroutine finishes, the code either
 * shows the rewards, flies a marker into a collection slot and runs a collection event, or sends
 * the next continuous request. Two flags shared across these callbacks, _isAnimationPlaying and
 * _shouldContinue, gate the buttons and decide whether a continuous run goes on, while ResetButton
 * and StopGacha end a run and restore both flags.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Screen component for the turntable activity, built on UIBaseView; its widget fields are
    /// filled by position from a UIRuntimeComponents list, and its buttons route through
    /// OnButtonClick by event ID.
    /// </summary>
    public class UIXianHeTurnTableView : UIBaseView
    {
        #region 变量 BEGIN

        /// <summary>
        /// The public widget fields below are reassigned in InitUi in the same order the runtime
        /// component list stores them, so inserting or reordering a field here requires the same
        /// change there and in the prefab's list.
        /// </summary>
        public Text m_ui_leftTime_Text; // 剩余时间的Text
        /// <summary>
        /// 转盘中的元素集合
        /// </summary>
        public RectTransform m_ui_LItemList_RectTransform;
        public RectTransform m_rewardPanelGain_RectTransform; // 寄语之礼进度
        public Text m_ui_balance_Text; // 余额的Text
        public Text m_vipTxt_Text; // VIP特权描述
        public Image m_vipImg_Image; // VIP图片
        public GameObject m_ui_reward_1_GameObject; // 至尊宝物的Object1
        public GameObject m_ui_reward_2_GameObject; // 至尊宝物的Object2
        public Text m_huntContinueText_Text; // 寻宝的Text
        public GameObject m_ui_jiangli_GameObject; // 奖励的Object1
        public GameObject m_ui_jiangli_2_GameObject; // 奖励的Object2
        public GameObject m_shijian_GameObject; // 事件的Object
        public GameObject m_zengli_GameObject; // 赠礼的Object
        public RectTransform m_fly_trail_RectTransform; // 飞行轨迹的RectTransform
        public Text m_event_num_Text; // 事件次数
        public Button m_bajie_Button;
        public Button m_cszl_Button;
        public Button m_sjsj_Button;
        public Text m_txtDiamond_Text;//钻石数量
        public GameObject m_zhongjiang_GameObject;
        public RectTransform m_dianliang_RectTransform;
        public Text m_txtCoin_Text; // 玩具弹头
        public GameObject m_ui_hecheng_eff1_GameObject;
        public GameObject m_ui_hecheng_eff2_GameObject;
        public GameObject m_ui_hecheng_eff3_GameObject;
        public RectTransform m_jinbi_fly_big_RectTransform;
        public GameObject m_coinRefresh_GameObject;
        public RectTransform m_targetpointBig_RectTransform;

        public RectTransform m_BubbleTips_RectTransform;

        #endregion 变量 END
        /// <summary>
        /// After RegisterButton this holds the very list owned by UIRuntimeComponents, not a copy;
        /// RefreshView and the chip fly animation index into it by position (1 and 9), so the
        /// prefab's button order matters.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// True from the start of a wheel animation until ResetButton; while set, every button
        /// except the continuous one is refused and RefreshChip leaves the chip text alone.
        /// </summary>
        private bool _isAnimationPlaying = false;
        /// <summary>
        /// Cleared when the player asks a running continuous draw to stop or when a bonus event
        /// starts; the code that would send the next continuous request checks it and calls
        /// StopGacha instead.
        /// </summary>
        private bool _shouldContinue = true;
        /// <summary>
        /// Position inside a collection event's parallel arrays (newCollects, bonusIndexes); it
        /// advances once per extra stop in a chained bonus animation and returns to 0 when the
        /// chain ends.
        /// </summary>
        private int eventRound = 0;
        /// <summary>
        /// Used only to size the pause after a hit when more targets remain: 5 turns × 0.1 s gives
        /// a 0.5 s wait.
        /// </summary>
        private readonly float gachaRewardsblinkTime = 0.1f; // 奖励闪烁时间
        /// <summary>
        /// Number of wheel cells; the traversal wraps child indexes modulo this value, so the item
        /// list must have at least this many children.
        /// </summary>
        private readonly int gachaRewardsCount = 12; // 奖励数量
        /// <summary>
        /// Multiplied by the blink time above to give the pause used when more reward indexes are
        /// still pending.
        /// </summary>
        private readonly int gachaRewardsblinkTurn = 5; //奖励闪烁轮数
        /// <summary>
        /// Sibling index of the cell where the last animation stopped; the next lap starts one past
        /// it, so -1 makes the very first spin begin at cell 0.
        /// </summary>
        private int lastIndex = -1; //奖励上次索引
        /// <summary>
        /// Chip count shown during the animation; it is set from UserData before a request and
        /// summed with each chip reward during a bonus chain, because RefreshChip does not write
        /// while an animation plays.
        /// </summary>
        private long chipBefoGacha; // 玩具弹头
        /// <summary>
        /// Countdown coroutine for the remaining-time text; it is stopped before a new one is
        /// started so that refreshes do not stack timers.
        /// </summary>
        private Coroutine _tCoroutine;
        /// <summary>
        /// The running wheel-traversal coroutine; each new draw or chained step replaces it after
        /// stopping the old one.
        /// </summary>
        private Coroutine coroutine;
        /// <summary>
        /// Five-second guard started after each continuous request; HuntSuccess and GachaFail stop
        /// it, and if it fires it ends the run.
        /// </summary>
        private Coroutine timeOutCoroutine;
        /// <summary>
        /// Reward indexes still waiting to be highlighted after the first hit of a multi-target
        /// traversal; TrailAnimation's case 4 reads this field to continue the chain.
        /// </summary>
        private List<int> tempList;


        #region Init

        /// <summary>
        /// Runs the base view setup first, then binds the widget fields so later code can use them.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            //在UI窗体根节点使用脚本自动生成代码(Alt+g)自动生成以下代码，包括变量赋值，事件绑定和事件处理函数
            UIRuntimeComponents runTimeObjCmp = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Reset rewinds the component's cursor, and each CurrentObject call then returns the
            // next stored object; the cast order below must match the stored order, or a field
            // gets null from the failed 'as' cast.
            runTimeObjCmp.Reset();
            m_ui_leftTime_Text = runTimeObjCmp.CurrentObject() as Text;
            m_ui_LItemList_RectTransform = runTimeObjCmp.CurrentObject() as RectTransform;
            m_rewardPanelGain_RectTransform = runTimeObjCmp.CurrentObject() as RectTransform;
            m_ui_balance_Text = runTimeObjCmp.CurrentObject() as Text;
            m_vipTxt_Text = runTimeObjCmp.CurrentObject() as Text;
            m_vipImg_Image = runTimeObjCmp.CurrentObject() as Image;
            m_ui_reward_1_GameObject = runTimeObjCmp.CurrentObject() as GameObject;
            m_ui_reward_2_GameObject = runTimeObjCmp.CurrentObject() as GameObject;
            m_huntContinueText_Text = runTimeObjCmp.CurrentObject() as Text;
            m_ui_jiangli_GameObject = runTimeObjCmp.CurrentObject() as GameObject;
            m_ui_jiangli_2_GameObject = runTimeObjCmp.CurrentObject() as GameObject;
            m_shijian_GameObject = runTimeObjCmp.CurrentObject() as GameObject;
            m_zengli_GameObject = runTimeObjCmp.CurrentObject() as GameObject;
            m_fly_trail_RectTransform = runTimeObjCmp.CurrentObject() as RectTransform;
            m_event_num_Text = runTimeObjCmp.CurrentObject() as Text;
            m_bajie_Button = runTimeObjCmp.CurrentObject() as Button;
            m_cszl_Button = runTimeObjCmp.CurrentObject() as Button;
            m_sjsj_Button = runTimeObjCmp.CurrentObject() as Button;
            m_txtDiamond_Text = runTimeObjCmp.CurrentObject() as Text;
            m_zhongjiang_GameObject = runTimeObjCmp.CurrentObject() as GameObject;
            m_dianliang_RectTransform = runTimeObjCmp.CurrentObject() as RectTransform;
            m_txtCoin_Text = runTimeObjCmp.CurrentObject() as Text;
            m_ui_hecheng_eff1_GameObject = runTimeObjCmp.CurrentObject() as GameObject;
            m_ui_hecheng_eff2_GameObject = runTimeObjCmp.CurrentObject() as GameObject;
            m_ui_hecheng_eff3_GameObject = runTimeObjCmp.CurrentObject() as GameObject;
            m_jinbi_fly_big_RectTransform = runTimeObjCmp.CurrentObject() as RectTransform;
            m_coinRefresh_GameObject = runTimeObjCmp.CurrentObject() as GameObject;
            m_targetpointBig_RectTransform = runTimeObjCmp.CurrentObject() as RectTransform;
            m_BubbleTips_RectTransform = runTimeObjCmp.CurrentObject() as RectTransform;
        }

        #endregion
        #region Button BEGIN
        /// <summary>
        /// 按钮事件ID
        /// </summary>
        private enum MButtonEventID
        {
            BG = 1,
            ui_yulang = 2, // 娱乐
            ui_btn_once = 3, // 立即寻宝
            ui_btn_continue = 4, // 持续寻宝
            ui_btn_balance = 5, // 增加余额
            ui_rule = 6, // 规则
            _detailBtn = 7, // 明细
            ui_back = 8, // 返回按钮
            btn_diamond = 9, // 充值钻石
            _btn_coin = 10, // 充值玩具弹头
        }
        /// <summary>
        /// 注册按钮组件点击事件
        /// </summary>
        private void RegisterButton()
        {
            // Takes the button list that the runtime component already collected and hooks every
            // entry to OnButtonClick.
            UIRuntimeComponents btnCmp = this.gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = btnCmp.ButtonList;
            // AddButtonListener checks Contains against the list itself, so existing entries are
            // not duplicated; only the click hook is rebound.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        /// <summary>
        /// 注销按钮组件点击事件
        /// </summary>
        void UnRegisterButton()
        {
            // Walks backward because RemoveButtonListener deletes each entry from the same list
            // during the loop; going forward would skip every other button.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            // ButtonList is the component's own list, so clearing it also empties the list held by
            // UIRuntimeComponents.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// mButton绑定事件
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            // Null buttons are ignored, and a button not yet known is added to the list so a later
            // UnRegisterButton also detaches it.
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))//将有用的组件加入到ButtonList
                {
                    this.ButtonList.Add(mButton);//List里面加入MButton
                }
                // Clearing first prevents a second OnButtonClick subscription when the same button
                // is registered again.
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
            }
        }

        /// <summary>
        /// mButton取消绑定事件
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            // Detaches through onClick rather than the wrapper's own remove method, then drops the
            // button from the list.
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }
        #endregion Button END

        #region lifecycle

        protected override void Awake()
        {
            // Broadcasts this activity's identifier before base setup; OnDestroy sends the hall
            // identifier through the same event to undo it.
            EventCenter.Instance.SendEvent<string>(EventDefine.JumpThirdPartyGame, "huodong_bajiezhuanpan");
            base.Awake();
            // Buttons are bound before InitView so the view is fully wired when RefreshView reads
            // the button list by index.
            RegisterButton();
            InitView();
            // Silences any voice clips still playing when the screen opens; the activity's
            // background music is started separately in InitView.
            SoundMgr.Instance.StopAllVoice();
        }

        /// <summary>
        /// Restores the hall identifier, detaches buttons, stops the countdown, traversal and
        /// timeout coroutines, and clears manager data so a reopened screen starts without old
        /// results.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent<string>(EventDefine.JumpThirdPartyGame, "hall");
            base.OnDestroy();
            UnRegisterButton();
            if (_tCoroutine != null)
            {
                StopCoroutine(_tCoroutine);
            }
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            StopTimeOut();
            MonoSingleton<XianHeTurnTableMgr>.Instance.ClearData();
        }
        #endregion lifecycle
        /// <summary>
        /// Maps manager and global events to this view: the base-data reply redraws the whole
        /// screen, the gacha reply starts an animation, and a gacha failure unlocks the buttons.
        /// </summary>
        public override void OnAddListener()
        {
            //新增金币弹头交互
            EventCenter.Instance.Register(EventDefine.XianHeTurnTableReqBaseReasult, RefreshView);
            EventCenter.Instance.Register(EventDefine.REFRESH_PRIVILEGE, RefreshVipState);
            EventCenter.Instance.Register(EventDefine.XianHeTurnTableReqGetReasult, HuntSuccess);
            EventCenter.Instance.Register(EventDefine.ON_COIN_CHG, RefreshCoin);
            EventCenter.Instance.Register(EventDefine.ON_BAJIE_TIPS_CHG, ResetBubble);
            EventCenter.Instance.Register(EventDefine.XianHeResetButton, ResetButton);
            EventCenter.Instance.Register(EventDefine.XianHeGachaFail, GachaFail);
            EventCenter.Instance.Register(EventDefine.OnChangeXianHeChip, RefreshChip);
            EventCenter.Instance.Register(EventDefine.RefreshActivityBaseInfo, RefreshBaseInfo);
        }

        /// <summary>
        /// Must unregister exactly the handlers added in OnAddListener, or the event center keeps
        /// calling into a destroyed view.
        /// </summary>
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventDefine.XianHeTurnTableReqBaseReasult, RefreshView);
            EventCenter.Instance.Unregister(EventDefine.REFRESH_PRIVILEGE, RefreshVipState);
            EventCenter.Instance.Unregister(EventDefine.XianHeTurnTableReqGetReasult, HuntSuccess);
            EventCenter.Instance.Unregister(EventDefine.ON_COIN_CHG, RefreshCoin);
            EventCenter.Instance.Unregister(EventDefine.ON_BAJIE_TIPS_CHG, ResetBubble);
            EventCenter.Instance.Unregister(EventDefine.XianHeResetButton, ResetButton);
            EventCenter.Instance.Unregister(EventDefine.XianHeGachaFail, GachaFail);
            EventCenter.Instance.Unregister(EventDefine.OnChangeXianHeChip, RefreshChip);
            EventCenter.Instance.Unregister(EventDefine.RefreshActivityBaseInfo, RefreshBaseInfo);
        }

        /// <summary>
        /// Draws whatever base data is already cached, then starts the activity's looping
        /// background music looked up by key from the activity config.
        /// </summary>
        void InitView()
        {
            RefreshView();
            string bgmName = ActivityConfig.BgmDic["20240515"];
            SoundMgr.Instance.PlayBGAudio(bgmName, true, true);
        }

        /// <summary>
        /// Raffle coin uses the newer number formatter and diamonds the older one; chips go through
        /// RefreshChip so the in-animation guard applies.
        /// </summary>
        void RefreshCoin()
        {
            m_ui_balance_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.raffleCoin);
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            RefreshChip();
        }

        /// <summary>
        /// Everything inside the null check depends on the base result; the info-button bindings
        /// after it run even without data, though the third button's click reads the base result
        /// again.
        /// </summary>
        void RefreshView()
        {
            if (MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult != null)
            {
                // Stops the previous countdown before starting a new one, so repeated base replies
                // do not run several timers on the same text.
                if (_tCoroutine != null)
                {
                    StopCoroutine(_tCoroutine);
                }
                RefreshVipState();
                RefreshItemState();
                RefreshCoin();
                RefreshCollectState();
                _tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_ui_leftTime_Text, MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.endTime, "剩余时间：", ""));
                // 寻宝币余额
                m_ui_balance_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.raffleCoin);
                // 至尊宝物
                m_ui_reward_1_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 0);
                m_ui_reward_2_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 1);
                // Takes the first Text found under the alternate reward group and writes the
                // supremeChips count into it.
                Text needGetNum = m_ui_reward_2_GameObject.GetComponentInChildren<Text>();
                needGetNum.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeChips.count);
                // Rebuilds the text's own layout before its parent's, so the parent sizes itself
                // from the new width within the same frame.
                LayoutRebuilder.ForceRebuildLayoutImmediate(needGetNum.GetComponent<RectTransform>());
                var otherReward = m_ui_reward_2_GameObject.GetComponent<RectTransform>();
                LayoutRebuilder.ForceRebuildLayoutImmediate(otherReward);
                m_ui_jiangli_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 0);
                ButtonList[1].gameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 0);
                m_ui_jiangli_2_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 1);
            }

            // Listeners are cleared before each add because RefreshView runs on every base-data
            // reply; without this, one click would open the bubble several times.
            m_cszl_Button.onClick.RemoveAllListeners();
            m_cszl_Button.onClick.AddListener(() =>
            {
                // The bubble helpers read tipsPos from the manager, so the position must be stored
                // before ResetBubbleByText or ResetBubble is called.
                MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos = m_cszl_Button.transform.position;
                ResetBubbleByText("财神赠礼", "【财神赠礼】小游戏", "Extend/Minigame/XianHeTurnTable/Atlas/bajie_act_1.png");
            });
            m_sjsj_Button.onClick.RemoveAllListeners();
            m_sjsj_Button.onClick.AddListener(() =>
            {
                MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos = m_sjsj_Button.transform.position;
                ResetBubbleByText("随机事件", "随机获得2-5次免费抽取机会", "Extend/Minigame/XianHeTurnTable/Atlas/bajie_act_2.png");
            });
            m_bajie_Button.onClick.RemoveAllListeners();
            m_bajie_Button.onClick.AddListener(() =>
            {
                MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos = m_bajie_Button.transform.position;
                // Before the supreme prize is got, this button shows a fixed text bubble; after
                // that, it shows the item bubble for supremeChips through the shared tips slot.
                if (MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 0)
                {
                    ResetBubbleByText("鹤舞泽畔", "鹤舞泽畔入场特效", "Extend/Minigame/XianHeTurnTable/Atlas/bajie_icon.png");
                }
                else
                {
                    MonoSingleton<XianHeTurnTableMgr>.Instance.TipsItemIdInfo = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeChips;
                    ResetBubble(1);
                }
            });
        }

        /// <summary>
        /// Loads the icon for the current privilege level and shows that level's bonus percent from
        /// vipK, using the level as a list index; with no base result or no vipK the percent part
        /// is empty.
        /// </summary>
        void RefreshVipState()
        {
            GameCommon.LoadImage(m_vipImg_Image, $"UI/Atlas/privilege/vip_icon_{MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel}.png");
            m_vipTxt_Text.text = $"特权加赠<color=#faec5d>{MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult?.vipK?[MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel]}%</color>";
        }

        /// <summary>
        /// Fills each wheel cell from the grid at the same position; grids beyond the number of
        /// child cells are skipped, and cells beyond the grid count keep their old content.
        /// </summary>
        void RefreshItemState()
        {
            int length = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids.Count;
            for (int i = 0; i < length; i++)
            {
                if (i < m_ui_LItemList_RectTransform.childCount)
                {
                    var itemData = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids[i];
                    var selectItem = m_ui_LItemList_RectTransform.GetChild(i);

                    GameCommon.LoadImageByItemId(selectItem.Find("content_img").GetComponent<Image>(), "item", itemData.itemId, "imagePath");
                    GameCommon.LoadItemQualityBgByItemId(selectItem.Find("itemBg").GetComponent<Image>(), itemData.itemId, itemData.count);
                    GameCommon.SetItemCountByItemId(selectItem.Find("Text").GetComponent<Text>(), itemData.itemId, itemData.count);

                    // Takes the first Button under the cell; its listener is cleared and rebound
                    // so each refresh leaves exactly one handler.
                    var m_click_Button = selectItem.GetComponentInChildren<Button>();

                    m_click_Button.onClick.RemoveAllListeners();

                    // itemData and m_click_Button are declared inside the loop body, so each
                    // lambda captures its own cell's item and button.
                    m_click_Button.onClick.AddListener(() =>
                    {
                        MonoSingleton<XianHeTurnTableMgr>.Instance.TipsItemIdInfo = itemData;
                        MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos = m_click_Button.transform.position;
                        ResetBubble(1);
                    });
                }
            }
        }

        /// <summary>
        /// Each collectState entry is a count of filled slots for one progress row, and the first
        /// count children are shown. For example, a row with 3 children and a state of 2 shows
        /// children 0 and 1 and hides child 2.
        /// </summary>
        void RefreshCollectState()
        {
            int length = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.collectState.Count;
            for (int i = 0; i < length; i++)
            {
                if (i < m_rewardPanelGain_RectTransform.childCount)
                {
                    var gain = m_rewardPanelGain_RectTransform.GetChild(i);
                    int collectState = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.collectState[i];
                    for (int j = 0; j < gain.childCount; j++)
                    {
                        gain.GetChild(j).gameObject.SetActiveEx(j < collectState);
                    }
                }
            }
        }
        /// <summary>
        /// Resets a cell container before a draw: each child hides its frame and flash and fades
        /// its shadow to endValue over time. A parent with no children fades its own Image instead,
        /// which requires that component.
        /// </summary>
        void ResetRewardsState(float endValue, float time, RectTransform parent)
        {
            if (parent.childCount > 0)
            {
                foreach (RectTransform node in parent)
                {
                    node.Find("selected_frame").gameObject.SetActiveEx(false);
                    node.Find("shadow").GetComponent<Image>().DOFade(endValue, time);
                    node.Find("shan").gameObject.SetActiveEx(false);
                }
            }
            else
            {
                parent.GetComponent<Image>().DOFade(endValue, time);
            }
        }
        /// <summary>
        /// Handles the server's gacha reply: single and continuous replies start the wheel
        /// animation, and a stop reply ends a continuous run and shows its rewards.
        /// </summary>
        void HuntSuccess()
        {
            XianHeTurnTableGachaGetPackageResult result = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult;
            // Clears every cell's shadow almost at once so highlights left by the previous draw do
            // not remain.
            ResetRewardsState(0, 0.01f, m_ui_LItemList_RectTransform);
            // 开始动画
            switch (result.method)
            {
                case "single":
                case "continuous":
                    // Lap count for the traversal: continuous draws spin 2 laps and single draws
                    // 3.
                    int _rounds = 2;
                    if (string.Equals(result.method, "continuous"))
                    {
                        m_huntContinueText_Text.text = "停止";
                        // A continuous reply has arrived, so the five-second no-reply guard is no
                        // longer needed.
                        StopTimeOut();
                    }

                    else
                    {
                        _rounds = 3;
                    }
                    List<int> _rewardIndex = new List<int> { result.rewardIndex };
                    if (coroutine != null)
                        StopCoroutine(coroutine);

                    // Shows the raffle coin count carried in the gacha reply instead of the
                    // UserData value.
                    m_ui_balance_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult.raffleCoinCount);

                    coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_ui_LItemList_RectTransform, _rounds, _rewardIndex, result, false));
                    break;
                case "stop":
                    if (coroutine != null)
                        StopCoroutine(coroutine);
                    // Stops the result voice, shows the rewards collected over the whole
                    // continuous run, and asks for fresh base data so the screen redraws.
                    SoundMgr.Instance.StopVoice("gacha_result");
                    MonoSingleton<XianHeTurnTableMgr>.Instance.ShowRewardXianHeTurnTable(result.reward);
                    MonoSingleton<XianHeTurnTableMgr>.Instance.SendBaseReq();
                    m_huntContinueText_Text.text = "连续抽";
                    break;
            }
        }

        /// <summary>
        /// Steps a highlight through the cells for the given number of laps, each lap starting one
        /// past lastIndex, and on the last lap stops at the first index in rewardIndexList. Any
        /// indexes after the first are moved to tempList. When the laps end, the next step is
        /// chosen: the post-draw handler for an ordinary draw, a trail animation that then
        /// continues the chain, or a final trail and StopGacha. isCollectEvent marks bonus-chain
        /// traversals, which skip cells whose shadow is still lit.
        /// </summary>
        private IEnumerator TraverseUIAndSetOpacityTo(RectTransform parent, int rounds, List<int> rewardIndexList, XianHeTurnTableGachaGetPackageResult result, bool isCollectEvent = false)
        {
            // Position in rewardIndexList of the next target; it stays 0 until a hit on the last
            // lap, so the penultimate-lap test below always reads the first target.
            int hasIndex = 0;
            // Seconds per step; the Lerp calls move it halfway toward 0.2 when slowing near the
            // target and halfway toward 0.04 otherwise. For example, 0.04 goes to 0.12, 0.16, then
            // 0.18.
            float speed = 0.04f;
            bool isSlowDown = false;
            List<int> tempList = new List<int>();
            _isAnimationPlaying = true;
            QDebug.Log("开始抽奖动画");
            for (int i = 0; i < rounds; i++)
            {
                // j runs over one full lap starting after the last stop: with lastIndex 4 it
                // covers 5 to 16, and j % 12 maps that to cells 5 through 11, then 0 through 4.
                for (int j = lastIndex + 1; j < lastIndex + gachaRewardsCount + 1; j++)
                {
                    RectTransform childTransform = parent.GetChild(j % gachaRewardsCount) as RectTransform;
                    Image shadow = childTransform.Find("shadow").GetComponent<Image>();
                    GameObject shan = childTransform.Find("shan").gameObject;
                    if (shadow != null)
                    {
                        if (i == rounds - 1)
                        {
                            if (hasIndex < rewardIndexList.Count)
                            {
                                // The hit: the highlight stays lit, lastIndex records this cell so
                                // the next draw starts after it, and the win marker is placed
                                // slightly below the cell.
                                if (j % gachaRewardsCount == rewardIndexList[hasIndex])
                                {
                                    hasIndex++;
                                    isSlowDown = false;
                                    lastIndex = childTransform.GetSiblingIndex();
                                    speed = Mathf.Lerp(speed, 0.2f, 0.5f);
                                    SoundMgr.Instance.PlayVoice("bajie_hit");
                                    m_zhongjiang_GameObject.SetActiveEx(false);
                                    var Post = childTransform.position;
                                    // Offsets the win marker 0.14 units down from the cell centre
                                    // in world space.
                                    Vector3 newPos = new Vector3(Post.x, Post.y - 0.14f, Post.z);
                                    m_zhongjiang_GameObject.transform.position = newPos;
                                    m_zhongjiang_GameObject.SetActiveEx(true);
                                    shan.SetActiveEx(true);
                                    shadow.DOFade(1, 0.2f);
                                    // 现在选中了
                                    while (hasIndex < rewardIndexList.Count)
                                    {
                                        tempList.Add(rewardIndexList[hasIndex]);
                                        hasIndex++;
                                    }
                                    // A longer pause (0.5 s) is used when more targets are queued,
                                    // otherwise 0.2 s.
                                    float waitTime = tempList.Count > 0 ? gachaRewardsblinkTurn * gachaRewardsblinkTime : 0.2f;
                                    // A chip reward that adds nothing to a collection row gets a
                                    // flying-coin effect from the cell to the button at list
                                    // position 9, and the chip text changes after 0.6 s.
                                    if (result.reward.Count > 0 && string.Equals(result.reward[0].itemId, "user:chip") && result.newCollect == -1)
                                    {
                                        m_coinRefresh_GameObject.SetActiveEx(false);
                                        m_jinbi_fly_big_RectTransform.gameObject.SetActiveEx(false);
                                        m_jinbi_fly_big_RectTransform.position = newPos;
                                        m_targetpointBig_RectTransform.position = ButtonList[9].transform.position;
                                        m_jinbi_fly_big_RectTransform.gameObject.SetActiveEx(true);
                                        // During a bonus chain each chip hit adds its count to the
                                        // running value; a fresh draw takes the current chip value
                                        // from UserData.
                                        chipBefoGacha = isCollectEvent ? chipBefoGacha + result.reward[0].count : UserData.Instance.chip;
                                        yield return new WaitForSecondsRealtime(0.6f);
                                        m_coinRefresh_GameObject.SetActiveEx(true);
                                        m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(chipBefoGacha);
                                    }
                                    yield return new WaitForSecondsRealtime(waitTime);
                                }
                                else if (rewardIndexList[hasIndex] > childTransform.GetSiblingIndex() && rewardIndexList[hasIndex] - childTransform.GetSiblingIndex() < gachaRewardsCount / 2 || rewardIndexList[hasIndex] < childTransform.GetSiblingIndex() && childTransform.GetSiblingIndex() - rewardIndexList[hasIndex] > gachaRewardsCount / 2)
                                {
                                    // In bonus chains, cells whose shadow is still lit from an
                                    // earlier hit are not flashed again, so earlier wins stay
                                    // visible.
                                    if (!isCollectEvent || shadow.color.a == 0)
                                    {
                                        shan.SetActiveEx(false);

                                        SoundMgr.Instance.PlayVoice("bajie_single");
                                        shadow.DOFade(1, 0.2f).OnComplete(() => shadow.DOFade(0, 0.2f));
                                    }
                                    // 下一个是目标
                                    speed = Mathf.Lerp(speed, 0.2f, 0.5f);
                                    if (!isSlowDown)
                                    {
                                        isSlowDown = true;
                                    }
                                    yield return new WaitForSecondsRealtime(speed);
                                }
                                else
                                {
                                    // Cells with an active selected frame are passed without a
                                    // flash and without speeding up, but the step delay still
                                    // applies.
                                    if (!childTransform.Find("selected_frame").gameObject.activeSelf)
                                    {
                                        speed = Mathf.Lerp(speed, 0.04f, 0.5f);
                                        if (!isCollectEvent || shadow.color.a == 0)
                                        {
                                            shan.SetActiveEx(false);
                                            SoundMgr.Instance.PlayVoice("bajie_single");
                                            shadow.DOFade(1, 0.2f).OnComplete(() => shadow.DOFade(0, 0.2f));
                                        }
                                    }
                                    yield return new WaitForSecondsRealtime(speed);
                                }
                            }
                            else
                            {
                                // No target remains and nothing is queued, so the rest of the lap
                                // is skipped and the animation ends at the hit cell.
                                if (tempList.Count == 0)
                                {
                                    break;
                                }
                                else if (!isCollectEvent)
                                {
                                    if (!childTransform.Find("selected_frame").gameObject.activeSelf)
                                    {
                                        shan.SetActiveEx(false);
                                        speed = Mathf.Lerp(speed, 0.04f, 0.5f);
                                        shadow.DOFade(1, 0.2f).OnComplete(() => shadow.DOFade(0, 0.2f));
                                        SoundMgr.Instance.PlayVoice("bajie_single");
                                    }
                                    yield return new WaitForSecondsRealtime(speed);
                                }
                            }
                        }
                        else if (i == rounds - 2 && j - lastIndex > gachaRewardsCount / 2 && IsInRange(rewardIndexList[hasIndex], lastIndex) && IsInRange(rewardIndexList[hasIndex], childTransform.GetSiblingIndex()))
                        {
                            if (!isCollectEvent || shadow.color.a == 0)
                            {
                                shan.SetActiveEx(false);
                                shadow.DOFade(1, 0.2f).OnComplete(() => shadow.DOFade(0, 0.2f));
                                SoundMgr.Instance.PlayVoice("bajie_single");
                            }
                            // 下一个至少是目标
                            speed = Mathf.Lerp(speed, 0.2f, 0.5f);
                            if (!isSlowDown)
                            {
                                isSlowDown = true;
                            }
                            yield return new WaitForSecondsRealtime(speed);
                        }
                        else
                        {
                            if (!isCollectEvent || shadow.color.a == 0)
                            {
                                shan.SetActiveEx(false);
                                shadow.DOFade(1, 0.2f).OnComplete(() => shadow.DOFade(0, 0.2f));
                                SoundMgr.Instance.PlayVoice("bajie_single");
                            }
                            yield return new WaitForSecondsRealtime(speed);
                        }
                    }
                }
            }
            // An empty queue means this traversal made the last stop of its chain; a non-empty
            // queue means more hits must follow.
            if (tempList.Count == 0)
            {
                yield return new WaitForSecondsRealtime(0.2f);
                if (isCollectEvent)
                {
                    QDebug.Log("收集事件动画结束");
                    // Clears the queue shared with TrailAnimation so a finished chain leaves
                    // nothing for a later case-4 continuation.
                    this.tempList?.Clear();
                    if (result.collectEvent != null && result.collectEvent.eventParam != null)
                    {
                        // Reads the collection row assigned to this stop; rows 0–2 get a trail
                        // into a progress slot, and any other value ends the draw at once.
                        int newCollects = result.collectEvent.eventParam.newCollects[eventRound];
                        if (newCollects == 0 || newCollects == 1 || newCollects == 2)
                        {
                            // Adopts the server's final collection counts, so the slot index is
                            // the last filled slot of that row. For example, a final count of 3
                            // targets child 2.
                            result.collectState = result.collectEvent.eventParam.finalCollectState;
                            int endIdex = result.collectState[newCollects] - 1;
                            // 飞行动画
                            StartCoroutine(TrailAnimation(result.collectEvent.eventParam.bonusIndexes[eventRound], newCollects, endIdex, false, 5));
                        }
                        else
                        {
                            StopGacha();
                        }
                        eventRound = 0;
                    }
                    else
                    {
                        StopGacha();
                    }
                }
                else
                {
                    // Ordinary draw with a single target: hand the reply to the post-draw handler
                    // for rewards, collection trails or the next continuous request.
                    StartCoroutine(MethodAfterGachaAnimation(result));
                }
            }
            else
            {
                if (result.collectEvent != null && result.collectEvent.eventParam != null)
                {
                    int newCollects = result.collectEvent.eventParam.newCollects[eventRound];
                    // Publishes the queued indexes to the field, where TrailAnimation's case 4
                    // picks them up to start the next traversal.
                    this.tempList = tempList;
                    if (newCollects == 0 || newCollects == 1 || newCollects == 2)
                    {
                        // Pre-increments this row's count in the reply so each chained hit fills
                        // the next slot. For example, a count of 1 becomes 2 and the marker flies
                        // to child 1.
                        int endIdex = ++result.collectState[newCollects] - 1;
                        // 飞行动画
                        StartCoroutine(TrailAnimation(result.collectEvent.eventParam.bonusIndexes[eventRound], newCollects, endIdex, false, 4));
                        if (coroutine != null)
                            StopCoroutine(coroutine);
                    }
                    else
                    {
                        // With no collection row for this stop, the next traversal starts at once,
                        // showing the grid item at the first queued index as its reward.
                        result.reward = new List<BajieTurnTableRewards> { MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids[tempList[0]] };
                        if (string.Equals("user:chip", result.reward[0].itemId))
                        {
                            // Marks a chip reward as not collected, so the coin fly effect runs
                            // when that cell is hit.
                            result.newCollect = -1;
                        }
                        coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_ui_LItemList_RectTransform, 2, tempList, result, true));
                    }
                    // Moves to the next entry of the event's per-stop arrays for the following hit
                    // in the chain.
                    eventRound++;
                }
                else
                {
                    StopGacha();
                }
            }
        }
        /// <summary>
        /// 指定获奖的情况下，判断itemIndex是否在rewardIndex范围内
        /// </summary>
        /// <param name="rewardIndex"></param>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        bool IsInRange(int rewardIndex, int itemIndex)
        {
            int result;
            for (int i = 0; i < gachaRewardsCount / 2; i++)
            {
                result = itemIndex + i + 1;
                if (result % gachaRewardsCount == rewardIndex)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// After a 0.3 s pause, flies the trail marker from a wheel cell to slot endIndex of
        /// progress row gainIndex over 0.5 s, lights that slot and redraws the rows from the base
        /// result. It then continues according to collectEvent: -1 plain result, 0–2 collection
        /// event types, 3 stop and open the shop, 4 continue the queued chain, 5 finish the chain.
        /// </summary>
        IEnumerator TrailAnimation(int startIndex, int gainIndex, int endIndex, bool isContinue, int collectEvent)
        {
            yield return new WaitForSecondsRealtime(0.3f);
            // Turning the marker off and on restarts it, so any effect on it replays from the
            // beginning for each flight.
            m_fly_trail_RectTransform.gameObject.SetActiveEx(false);
            m_fly_trail_RectTransform.gameObject.SetActiveEx(true);
            m_fly_trail_RectTransform.position = m_ui_LItemList_RectTransform.GetChild(startIndex).position;
            Vector3 newPos = m_rewardPanelGain_RectTransform.GetChild(gainIndex).GetChild(endIndex).position;

            m_fly_trail_RectTransform.DOMove(new Vector3(newPos.x, newPos.y, newPos.z), 0.5f).OnComplete(() =>
            {
                m_dianliang_RectTransform.gameObject.SetActiveEx(false);
                m_dianliang_RectTransform.position = newPos;
                m_dianliang_RectTransform.gameObject.SetActiveEx(true);
                SoundMgr.Instance.PlayVoice("bajie_click");
                RefreshCollectState();
                // Continuous runs go on (-1 with _shouldContinue sends the next request after 0.5
                // s and restarts the guard) unless a stop is needed; single draws end with
                // StopGacha.
                if (isContinue)
                {
                    switch (collectEvent)
                    {
                        case -1:
                            if (_shouldContinue)
                            {
                                Timer.DelayCallBack(0.5f, _ =>
                                {
                                    MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqGacha("continuous");
                                    StopTimeOut();
                                    timeOutCoroutine = StartCoroutine(TimeOut());
                                });
                            }
                            else
                            {
                                StopGacha();
                            }
                            break;
                        case 0:
                            // Off-then-on replays that row's combine effect, and the collection
                            // event runs 0.5 s later so the effect is seen first.
                            m_ui_hecheng_eff1_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff1_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, _ => { CollectEvent(collectEvent); });
                            break;
                        case 1:
                            m_ui_hecheng_eff2_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff2_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, _ => { CollectEvent(collectEvent); });
                            break;
                        case 2:
                            m_ui_hecheng_eff3_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff3_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, _ => { CollectEvent(collectEvent); });
                            break;
                        case 3:
                            // Code 3 comes from MethodAfterGachaAnimation when the server asks to
                            // stop with reason 2; the run ends and the shop opens with initial
                            // value 10.
                            StopGacha();
                            OpenShopView(10);
                            break;
                        case 5:
                            StopGacha();
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    switch (collectEvent)
                    {
                        case -1:
                            QDebug.Log("动画结束");
                            StopGacha();
                            break;
                        case 0:
                            m_ui_hecheng_eff1_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff1_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, _ => { CollectEvent(collectEvent); });
                            break;
                        case 1:
                            m_ui_hecheng_eff2_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff2_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, _ => { CollectEvent(collectEvent); });
                            break;
                        case 2:
                            m_ui_hecheng_eff3_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff3_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, _ => { CollectEvent(collectEvent); });
                            break;
                        // Continues a bonus chain: the reward becomes the grid item at the first
                        // queued index, and a new 2-lap traversal runs over the queue taken from
                        // the tempList field.
                        case 4:
                            if (coroutine != null)
                                StopCoroutine(coroutine);
                            var result = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult;
                            result.reward = new List<BajieTurnTableRewards>
                            {
                                MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids[tempList[0]]
                            };
                            if (string.Equals("user:chip", result.reward[0].itemId))
                            {
                                result.newCollect = -1;
                            }
                            coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_ui_LItemList_RectTransform, 2, tempList, result, true));
                            break;
                        case 5:
                            StopGacha();
                            break;
                        default:
                            break;
                    }
                }
            });
        }
        /// <summary>
        /// Runs one frame after the traversal ends and decides the follow-up from the draw method
        /// and newCollect: -1 means no collection slot was filled, and 0–2 name the progress row
        /// that gained one.
        /// </summary>
        IEnumerator MethodAfterGachaAnimation(XianHeTurnTableGachaGetPackageResult result)
        {
            yield return null;
            switch (result.method)
            {
                case "single":
                    switch (result.newCollect)
                    {
                        case -1:
                            // A single draw with nothing collected finishes here by showing the
                            // rewards and unlocking the buttons; this path does not request fresh
                            // base data.
                            MonoSingleton<XianHeTurnTableMgr>.Instance.ShowRewardXianHeTurnTable(result.reward);
                            _isAnimationPlaying = false;
                            _shouldContinue = true;
                            break;
                        case 0:
                        case 1:
                        case 2:
                            // The new item is the last filled slot of its row. For example, a
                            // count of 3 flies the marker to child 2.
                            int endIdex = result.collectState[result.newCollect] - 1;
                            // Uses the collection event's type as the follow-up code, or -1 when
                            // the reply has no event.
                            int eventId = result.collectEvent?.eventType ?? -1;
                            StartCoroutine(TrailAnimation(result.rewardIndex, result.newCollect, endIdex, false, eventId));
                            break;
                    }
                    break;
                case "continuous":
                    switch (result.newCollect)
                    {
                        case -1:
                            if (_shouldContinue)
                            {
                                // A server stop ends the run, and stop reason 2 also opens the
                                // shop first; otherwise the next continuous request goes out after
                                // 0.5 s with a fresh timeout guard.
                                if (result.needStop == 1)
                                {
                                    if (result.stopReason == 2)
                                    {
                                        OpenShopView(10);
                                    }
                                    StopGacha();
                                }
                                else
                                {
                                    Timer.DelayCallBack(0.5f, _ =>
                                    {
                                        MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqGacha("continuous");
                                        StopTimeOut();
                                        timeOutCoroutine = StartCoroutine(TimeOut());
                                    });
                                }
                            }
                            else
                            {
                                StopGacha();
                            }
                            break;
                        case 0:
                        case 1:
                        case 2:
                            int endIdex = result.collectState[result.newCollect] - 1;
                            int eventId = result.collectEvent?.eventType ?? -1;
                            // A stop with reason 2 replaces the event code with 3, so after the
                            // flight TrailAnimation ends the run and opens the shop.
                            if (result.needStop == 1 && result.stopReason == 2)
                            {
                                eventId = 3;
                            }
                            StartCoroutine(TrailAnimation(result.rewardIndex, result.newCollect, endIdex, true, eventId));
                            break;
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Ends any draw: it unlocks the buttons and, for single draws, shows the rewards and
        /// requests base data. Continuous runs ask the server to stop, and the stop reply shows the
        /// rewards through HuntSuccess.
        /// </summary>
        void StopGacha()
        {
            ResetButton();
            m_huntContinueText_Text.text = "连续抽";
            if (string.Equals(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult.method, "single"))
            {
                // A bonus event triggered by a single draw stashes the draw's original rewards
                // here, and they replace the reward list that the chain traversals overwrote.
                if (MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList != null && MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList.Count > 0)
                {
                    MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult.reward = MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList;
                }
                MonoSingleton<XianHeTurnTableMgr>.Instance.ShowRewardXianHeTurnTable(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult.reward);
                MonoSingleton<XianHeTurnTableMgr>.Instance.SendBaseReq();
            }
            else
            {
                MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqGacha("stop");
            }
            // The stash is emptied and released after use, so a later draw cannot show these
            // rewards again.
            MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList?.Clear();
            MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList = null;
        }
        /// <summary>
        /// Runs a collection event by type: 0 resets the first progress row and animates bonus
        /// stops, 1 opens the gift window after an intro, and 2 ends the draw.
        /// </summary>
        void CollectEvent(int type)
        {
            switch (type)
            {
                // Action A:玩具弹头XN，停转、刷新收集进度、重启收集
                case 0:
                    var rewardIndexes = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult?.collectEvent?.eventParam?.bonusIndexes;
                    // Shows how many bonus stops the event grants, or blank text when the reply
                    // has none.
                    m_event_num_Text.text = rewardIndexes?.Count.ToString();
                    m_shijian_GameObject.SetActiveEx(true);
                    SoundMgr.Instance.PlayVoice("bajie_caishen");
                    Timer.DelayCallBack(1.5f, _ =>
                    {
                        m_shijian_GameObject.SetActiveEx(false);
                        var childTransform = m_rewardPanelGain_RectTransform.GetChild(0);
                        // Zeroes row 0 in the base result and hides its slots, because the event
                        // consumes that row's progress.
                        MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.collectState[0] = 0;
                        int length = childTransform.childCount;
                        for (int j = 0; j < length; j++)
                        {
                            childTransform.GetChild(j).gameObject.SetActiveEx(false);
                        }
                        if (rewardIndexes != null)
                        {
                            var result = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult;
                            m_huntContinueText_Text.text = "连续抽";
                            // Stops any continuous run and stashes the draw's real rewards before
                            // the chain overwrites result.reward with each bonus cell's item.
                            _shouldContinue = false;
                            ResetRewardsState(0, 0.01f, m_ui_LItemList_RectTransform);
                            MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList = result.reward;
                            result.reward = new List<BajieTurnTableRewards>
                            {
                                MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids[rewardIndexes[0]]
                            };
                            if (string.Equals("user:chip", result.reward[0].itemId))
                            {
                                result.newCollect = -1;
                            }
                            // Starts the bonus chain at its first index; each later index is
                            // handled through tempList and TrailAnimation code 4 until the last
                            // hit ends with code 5.
                            coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_ui_LItemList_RectTransform, 2, rewardIndexes, result, true));
                        }
                        else
                        {
                            StopGacha();
                            m_huntContinueText_Text.text = "连续抽";
                        }
                    });
                    break;
                // gift:财神赠礼,创建财神赠礼界面
                case 1:
                    m_zengli_GameObject.SetActiveEx(true);
                    SoundMgr.Instance.PlayVoice("bajie_caishen");
                    // After a 1.5 s intro, the gift window opens and receives both reward
                    // sequences from the event parameters; this branch does not call StopGacha.
                    Timer.DelayCallBack(1.5f, _ =>
                    {
                        QDebug.Log("财神赠礼");
                        m_zengli_GameObject.SetActiveEx(false);
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICaiShenGiftView>((_view) =>
                        {
                            if (_view is UICaiShenGiftView view)
                            {
                                view.rewardSequence = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult?.collectEvent?.eventParam?.rewardSequence;
                                view.otherSequence = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult?.collectEvent?.eventParam?.otherSequence;
                            }
                        });
                    });
                    break;
                // refresh:抽取一次免费抽取机会，取消连抽
                case 2:
                    StopGacha();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens the purchase window with the given initial value and the activity's product info,
        /// or null product info when no base result exists.
        /// </summary>
        void OpenShopView(int initialVal)
        {
            UIFestivalZPBuyViewData viewData = new UIFestivalZPBuyViewData
            {
                initialVal = initialVal,
                product = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult?.productInfo
            };
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFestivalZPBuy>(null, viewData);
        }
        /// <summary>
        /// MButton点击回调
        /// </summary>
        /// <param name="mButton"></param>
        public override void OnButtonClick(MButton mButton)
        {
            // Every accepted click first hides the info bubble; during an animation, only event ID
            // 4 (continuous draw) is let through, so a running run can be asked to stop.
            if (mButton != null && mButton.HasBeenClicked() == false)
            {
                ResetBubble(0);
                if (_isAnimationPlaying && mButton.eventID != 4)
                {
                    GameCommon.ShowTips("请稍候~");
                    return;
                }

                switch ((MButtonEventID)mButton.eventID)
                {
                    case MButtonEventID.ui_btn_once:
                        // Records the chip count before the request so the in-animation chip text
                        // has a starting value.
                        chipBefoGacha = UserData.Instance.chip;
                        MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqGacha("single");
                        break;
                    case MButtonEventID.ui_btn_continue:
                        // 连续按钮
                        if (_isAnimationPlaying && _shouldContinue)
                        {
                            _shouldContinue = false;
                            m_huntContinueText_Text.text = "连续抽";
                        }
                        else if (!_isAnimationPlaying && _shouldContinue)
                        {
                            chipBefoGacha = UserData.Instance.chip;
                            MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqGacha("continuous");
                            StopTimeOut();
                            // If no reply arrives within 5 s, TimeOut calls StopGacha; the reply
                            // handler or GachaFail stops this guard first.
                            timeOutCoroutine = StartCoroutine(TimeOut());
                        }
                        else
                        {
                            GameCommon.ShowTips("请稍候~");
                        }
                        break;
                    case MButtonEventID.ui_btn_balance:
                        OpenShopView(1);
                        break;
                    case MButtonEventID.ui_back:
                        CloseView();
                        break;
                    case MButtonEventID.ui_rule:
                        // Opens the rule window only when the rule config entry exists; a missing
                        // title or content leaves that field of the view data unset.
                        if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out BaseConfigItem config, "XianHeRule"))
                        {
                            var viewData = new CommonRuleViewData();
                            if (config.TryGetString(out var title, "title"))
                            {
                                viewData.title = title;
                            }
                            if (config.TryGetString(out var content, "content"))
                            {
                                viewData.content = content;
                            }
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, viewData);
                        }
                        break;
                    case MButtonEventID._detailBtn:
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>(
                            (_view) =>
                            {
                                if (_view is UITurntableGameDetailView _detailView)
                                {
                                    _detailView.vipBonusList = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult?.vipK;
                                    _detailView.InitContent();
                                }
                            });
                        break;
                    case MButtonEventID.btn_diamond:
                        // 购买钻石
                        MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                        break;
                    case MButtonEventID._btn_coin:
                        // 购买金币
                        MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                        break;
                    case MButtonEventID.ui_yulang:
                        // A role item is previewed as a role; any other supreme item is shown in
                        // the table preview window, which closes itself after 2.5 s.
                        if (Singleton<DecorationMgr>.Instance.IsRoleItem(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supreme))
                        {
                            GameCommon.PreviewRole(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supreme);
                        }
                        else
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPreviewTableShowView>(
                            (_view) =>
                            {
                                if (_view is UIPreviewTableShowView _previewTable)
                                {
                                    _previewTable.SetView(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supreme, "", true);
                                    _previewTable.SetDelayClose(2.5f);
                                }
                            });
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Guard for continuous requests: after 5 unscaled seconds without being stopped, it ends
        /// the run.
        /// </summary>
        IEnumerator TimeOut()
        {
            yield return new WaitForSecondsRealtime(5f);
            StopGacha();
        }

        /// <summary>
        /// isOpen 1 shows the item bubble for the manager's stored item at tipsPos, or nothing if
        /// no item is stored; any other value hides the bubble.
        /// </summary>
        void ResetBubble(int isOpen)
        {
            if (isOpen == 1)
            {
                var item = MonoSingleton<XianHeTurnTableMgr>.Instance.TipsItemIdInfo;
                if (item != null)
                {
                    GameCommon.ResetBubble(m_BubbleTips_RectTransform, MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos, item.itemId, item.count);
                }
            }
            else
            {
                m_BubbleTips_RectTransform.gameObject.SetActive(false);
            }
        }
        void ResetBubbleByText(string nameStr, string text, string path)
        {
            // Same stored position, but 20 units lower on z for the text bubble variant.
            Vector3 pos = new Vector3(MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos.x, MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos.y, MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos.z - 20f);
            GameCommon.ResetBubble(m_BubbleTips_RectTransform, pos, text, nameStr, path);
        }
        /// <summary>
        /// Unlocks buttons and re-arms continuous drawing; the label reset here repeats what
        /// StopGacha also sets.
        /// </summary>
        void ResetButton()
        {
            _isAnimationPlaying = false;
            _shouldContinue = true;
            m_huntContinueText_Text.text = "连续抽";
        }
        void StopTimeOut()
        {
            if (timeOutCoroutine != null)
            {
                StopCoroutine(timeOutCoroutine);
            }
        }
        /// <summary>
        /// A failed request ends the waiting state without showing rewards or requesting base data.
        /// </summary>
        void GachaFail()
        {
            StopTimeOut();
            ResetButton();
        }
        /// <summary>
        /// Skipped while animating so a chip change event does not overwrite the count that the fly
        /// animation shows.
        /// </summary>
        void RefreshChip()
        {
            if (!_isAnimationPlaying)
            {
                m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            }
        }

        /// <summary>
        /// Requests fresh base data only when the purchased product ID matches this activity's
        /// product.
        /// </summary>
        void RefreshBaseInfo(string proId)
        {
            if (string.Equals(proId, MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.productInfo.productId))
            {
                MonoSingleton<XianHeTurnTableMgr>.Instance.SendBaseReq();
            }
        }
        /// <summary>
        /// Closes this window and asks the activity collection manager for fresh info so the screen
        /// below can update.
        /// </summary>
        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIXianHeTurnTableView>();
            Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
        }
    }
}
