/*
 * Drives a 12-cell reward wheel screen: it binds its UI components, shows the activity data held
 * by XianHeTurnTableMgr, and animates each draw result the manager publishes through EventCenter.
 * A button click sends a single or continuous draw request. The reply arrives in HuntSuccess,
 * which starts the TraverseUIAndSetOpacityTo coroutine; that coroutine steps a highlight around
 * the cells and stops on the server's reward index. After it, MethodAfterGachaAnimation and
 * TrailAnimation fly a marker to the collection panel and, by event code, chain bonus passes, open
 * other windows, request the next continuous draw or call StopGacha. The flags _isAnimationPlaying
 * and _shouldContinue, the coroutine handles, lastIndex, tempList and eventRound are shared across
 * these steps, and ResetButton and StopGacha return the view to idle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIJinLongTurnTableView : UIBaseView
    {
        /// <summary>
        /// Every public component field from here to m_ui_special_3_reward2_GameObject is
        /// reassigned in InitUi, so values set in the inspector are replaced once initView runs.
        /// </summary>
        public Text m_ui_leftTime_Text;
        public RectTransform m_ui_LItemList_RectTransform;
        public RectTransform m_rewardPanelGain_RectTransform;
        public Text m_ui_balance_Text;
        public Text m_vipTxt_Text;
        public Image m_vipImg_Image;
        public GameObject m_ui_reward_1_GameObject;
        public GameObject m_ui_reward_2_GameObject;
        public Text m_huntContinueText_Text;
        public GameObject m_ui_jiangli_GameObject;
        public GameObject m_ui_jiangli_2_GameObject;
        public GameObject m_shijian_GameObject;
        public GameObject m_zengli_GameObject;
        public RectTransform m_fly_trail_RectTransform;
        public Text m_event_num_Text;
        public Button m_bajie_Button;
        public Button m_cszl_Button;
        public Button m_sjsj_Button;
        public Text m_txtDiamond_Text;
        public Text m_txtCoin_Text;
        public GameObject m_ui_hecheng_eff1_GameObject;
        public GameObject m_ui_hecheng_eff2_GameObject;
        public GameObject m_ui_hecheng_eff3_GameObject;
        public RectTransform m_jinbi_fly_big_RectTransform;
        public GameObject m_coinRefresh_GameObject;
        public RectTransform m_targetpointBig_RectTransform;
        public RectTransform m_BubbleTips_RectTransform;
        public GameObject m_zhongjiang_GameObject;
        public RectTransform m_dianliang_RectTransform;
        public GameObject m_ui_special_3_reward_GameObject;
        public GameObject m_ui_special_3_reward2_GameObject;
        /// <summary>
        /// True from the start of TraverseUIAndSetOpacityTo until ResetButton or an end branch
        /// clears it. While it is set, OnButtonClick rejects every button except continuous draw,
        /// and RefreshChip leaves the coin text alone. The _shouldContinue flag below is cleared
        /// when continuous draw is pressed mid-animation or when a bonus pass begins in
        /// CollectEvent, and ResetButton sets it back to true.
        /// </summary>
        bool _isAnimationPlaying = false;
        // 是否应该继续连抽
        bool _shouldContinue = true;
        /// <summary>
        /// Position in collectEvent.eventParam.newCollects and bonusIndexes for chained bonus
        /// passes; TraverseUIAndSetOpacityTo increments it each time it hands leftover indices to
        /// another step and resets it to 0 when the final bonus pass ends.
        /// </summary>
        int eventRound = 0;
        /// <summary>
        /// Chip total written to the coin text when the coin flight lands. It is taken from
        /// UserData before a request, read again from UserData on a normal hit, and instead
        /// increased by each chip reward during bonus passes.
        /// </summary>
        long chipBefoGacha;
        /// <summary>
        /// Countdown coroutine for the time-left text.
        /// </summary>
        Coroutine _tCoroutine;
        /// <summary>
        /// Handle of the running wheel animation; HuntSuccess and the chaining code stop it before
        /// starting a new pass.
        /// </summary>
        Coroutine coroutine;
        /// <summary>
        /// Five-second watchdog started after each continuous request; unless HuntSuccess or
        /// GachaFail cancels it first, TimeOut calls StopGacha.
        /// </summary>
        Coroutine timeOutCoroutine;
        /// <summary>
        /// Leftover reward indices kept between a bonus pass and the TrailAnimation code 4 branch
        /// that starts the next pass. The local list of the same name inside
        /// TraverseUIAndSetOpacityTo hides this field except where this.tempList is written.
        /// </summary>
        List<int> tempList;

        /// <summary>
        /// Replaced in RegisterButton by the list from UIRuntimeComponents; RefreshView and the
        /// coin-flight step use entries 1 and 9 by position, so that list's order matters.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// 页面按钮类型
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary> 背景按钮（全屏）</summary>
            BG = 1,
            /// <summary> 预览按钮 </summary>
            ui_yulan = 2,
            /// <summary> 拉杆 </summary>
            ui_btn_once = 3,
            /// <summary> 连抽 </summary>
            ui_btn_continue = 4,
            /// <summary> 余额转换 </summary>
            ui_btn_balance = 5,
            /// <summary> 规则 </summary>
            ui_rule = 6,
            /// <summary> 奖池详情 </summary>
            _detailBtn = 7,
            /// <summary> 关闭 </summary>
            ui_back = 8,
            /// <summary> 钻石充值 </summary>
            btn_diamond = 9,
            /// <summary> 金币充值 </summary>
            _btn_coin = 10,
        }



        /// <summary>
        /// Binds the component fields once the base view has initialised.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Each field takes the next object from UIRuntimeComponents after Reset, so the assignment
        /// order must match the stored order; an object of a different type becomes null through
        /// the as cast.
        /// </summary>
        public void InitUi()
        {
            var m_uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            m_uiRuntimeComponents.Reset();
            m_ui_leftTime_Text = m_uiRuntimeComponents.CurrentObject() as Text;
            m_ui_LItemList_RectTransform = m_uiRuntimeComponents.CurrentObject() as RectTransform;
            m_rewardPanelGain_RectTransform = m_uiRuntimeComponents.CurrentObject() as RectTransform;
            m_ui_balance_Text = m_uiRuntimeComponents.CurrentObject() as Text;
            m_vipTxt_Text = m_uiRuntimeComponents.CurrentObject() as Text;
            m_vipImg_Image = m_uiRuntimeComponents.CurrentObject() as Image;
            m_ui_reward_1_GameObject = m_uiRuntimeComponents.CurrentObject() as GameObject;
            m_ui_reward_2_GameObject = m_uiRuntimeComponents.CurrentObject() as GameObject;
            m_huntContinueText_Text = m_uiRuntimeComponents.CurrentObject() as Text;
            m_ui_jiangli_GameObject = m_uiRuntimeComponents.CurrentObject() as GameObject;
            m_ui_jiangli_2_GameObject = m_uiRuntimeComponents.CurrentObject() as GameObject;
            m_shijian_GameObject = m_uiRuntimeComponents.CurrentObject() as GameObject;
            m_zengli_GameObject = m_uiRuntimeComponents.CurrentObject() as GameObject;
            m_fly_trail_RectTransform = m_uiRuntimeComponents.CurrentObject() as RectTransform;
            m_event_num_Text = m_uiRuntimeComponents.CurrentObject() as Text;
            m_bajie_Button = m_uiRuntimeComponents.CurrentObject() as Button;
            m_cszl_Button = m_uiRuntimeComponents.CurrentObject() as Button;
            m_sjsj_Button = m_uiRuntimeComponents.CurrentObject() as Button;
            m_txtDiamond_Text = m_uiRuntimeComponents.CurrentObject() as Text;
            m_txtCoin_Text = m_uiRuntimeComponents.CurrentObject() as Text;
            m_ui_hecheng_eff1_GameObject = m_uiRuntimeComponents.CurrentObject() as GameObject;
            m_ui_hecheng_eff2_GameObject = m_uiRuntimeComponents.CurrentObject() as GameObject;
            m_ui_hecheng_eff3_GameObject = m_uiRuntimeComponents.CurrentObject() as GameObject;
            m_jinbi_fly_big_RectTransform = m_uiRuntimeComponents.CurrentObject() as RectTransform;
            m_coinRefresh_GameObject = m_uiRuntimeComponents.CurrentObject() as GameObject;
            m_targetpointBig_RectTransform = m_uiRuntimeComponents.CurrentObject() as RectTransform;
            m_BubbleTips_RectTransform = m_uiRuntimeComponents.CurrentObject() as RectTransform;
            m_zhongjiang_GameObject = m_uiRuntimeComponents.CurrentObject() as GameObject;
            m_dianliang_RectTransform = m_uiRuntimeComponents.CurrentObject() as RectTransform;
            m_ui_special_3_reward_GameObject = m_uiRuntimeComponents.CurrentObject() as GameObject;
            m_ui_special_3_reward2_GameObject = m_uiRuntimeComponents.CurrentObject() as GameObject;
        }

        //注册界面上的按钮
        private void RegisterButton()
        {
            // AddButtonListener skips adding an entry it already holds, so registering the list's
            // own entries leaves its size unchanged.
            var m_uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = m_uiRuntimeComponents.ButtonList;
            for (int i = (ButtonList.Count - 1); i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        //解除注册
        private void UnRegisterButton()
        {
            // Iterates backwards because RemoveButtonListener removes each button from ButtonList;
            // counting up would skip an entry after every removal.
            for (int i = (ButtonList.Count - 1); i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Keeps ButtonList free of duplicates and routes the button to OnButtonClick; existing
        /// listeners are removed first so repeated registration does not make one click fire twice.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// Clears the button's onClick listeners and drops it from ButtonList; a null button is
        /// ignored.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            // Reports the activity key before base.Awake runs; OnDestroy sends the hall key in the
            // same way.
            EventCenter.Instance.SendEvent(Define.Event.AddHuoYue, "huodong_bajiezhuanpan");
            base.Awake();
            // Buttons are registered before InitView because RefreshView reads ButtonList[1]
            // whenever base data exists.
            RegisterButton();
            InitView();
            SoundMgr.Instance.StopAllVoice();
        }

        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(Define.Event.AddHuoYue, "hall");
            base.OnDestroy();
            UnRegisterButton();
            // Stops the countdown and animation coroutines and the watchdog, then has the manager
            // clear its activity data.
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

        /// <summary>
        /// Maps manager and account events to handlers; OnRemoveListener must unregister the same
        /// nine pairs so none stays registered on EventCenter.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(Define.Event.ReceiveCautiDraw, RefreshView);
            EventCenter.Instance.Register(Define.Event.RefreshVipState, RefreshVipState);
            // Draw replies are handled by HuntSuccess, including the reply to a stop request.
            EventCenter.Instance.Register(Define.Event.XianHeTurnTableHunt, HuntSuccess);
            EventCenter.Instance.Register(Define.Event.RefreshCoin, RefreshCoin);
            // ResetBubble receives the event's int: 1 shows the item bubble, and any other value
            // hides it.
            EventCenter.Instance.Register(Define.Event.ShowCustomTips, ResetBubble);
            EventCenter.Instance.Register(Define.Event.XianHeTurnTableResetButton, ResetButton);
            EventCenter.Instance.Register(Define.Event.XianHeTurnTableGachaFail, GachaFail);
            EventCenter.Instance.Register(Define.Event.XianHeTurnTableRefresh, RefreshChip);
            EventCenter.Instance.Register(Define.Event.RemainResChange, RefreshBaseInfo);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(Define.Event.ReceiveCautiDraw, RefreshView);
            EventCenter.Instance.Unregister(Define.Event.RefreshVipState, RefreshVipState);
            EventCenter.Instance.Unregister(Define.Event.XianHeTurnTableHunt, HuntSuccess);
            EventCenter.Instance.Unregister(Define.Event.RefreshCoin, RefreshCoin);
            EventCenter.Instance.Unregister(Define.Event.ShowCustomTips, ResetBubble);
            EventCenter.Instance.Unregister(Define.Event.XianHeTurnTableResetButton, ResetButton);
            EventCenter.Instance.Unregister(Define.Event.XianHeTurnTableGachaFail, GachaFail);
            EventCenter.Instance.Unregister(Define.Event.XianHeTurnTableRefresh, RefreshChip);
            EventCenter.Instance.Unregister(Define.Event.RemainResChange, RefreshBaseInfo);
        }

        void InitView()
        {
            RefreshView();
        }

        /// <summary>
        /// Writes the raffle balance and diamonds, then the chip text through RefreshChip, which is
        /// skipped during an animation.
        /// </summary>
        void RefreshCoin()
        {
            m_ui_balance_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.raffleCoin);
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            RefreshChip();
        }
        void RefreshView()
        {
            // The data panels refresh only when base data exists; the info-button handlers below
            // are attached in either case.
            if (MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult != null)
            {
                // Stopping the previous countdown first means only one coroutine writes the
                // time-left text when RefreshView runs again.
                if (_tCoroutine != null)
                {
                    StopCoroutine(_tCoroutine);
                }
                RefreshVipState();
                RefreshItemState();
                RefreshCoin();
                RefreshCollectState();
                // The countdown runs to endTime and writes into the time-left text with a fixed
                // prefix.
                _tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_ui_leftTime_Text, MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.endTime, "剩余时间：", ""));
                m_ui_balance_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.raffleCoin);
                // supremeHasGot picks between paired objects. With 0, the first of each pair, the
                // jiangli object and ButtonList[1] show; with 1, the second of each pair shows;
                // any other value hides both members of every pair.
                m_ui_reward_1_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 0);
                m_ui_reward_2_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 1);
                m_ui_special_3_reward_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 0);
                m_ui_special_3_reward2_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 1);
                var text = m_ui_reward_2_GameObject.GetComponentInChildren<Text>();
                // reward_2 shows the supreme chip count in its first Text child.
                text.text = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeChips.count.ConvertLongNum2DisplayStrNew();
                // The text's layout is rebuilt before its parent's so the parent sizes itself
                // around the new count.
                LayoutRebuilder.ForceRebuildLayoutImmediate(text.GetComponent<RectTransform>());
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_ui_reward_2_GameObject.GetComponent<RectTransform>());
                m_ui_jiangli_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 0);
                ButtonList[1].gameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 0);
                m_ui_jiangli_2_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 1);
            }

            // Each info button's listeners are cleared before one is added, so repeated
            // RefreshView calls leave a single handler; each handler stores its button position in
            // tipsPos for the bubble.
            m_cszl_Button.onClick.RemoveAllListeners();
            m_cszl_Button.onClick.AddListener(() => 
            {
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
                // Before the supreme reward is owned, the bubble shows fixed text; afterwards it
                // shows supremeChips as an item through ResetBubble(1).
                if (MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 0)
                {
                    ResetBubbleByText("飞龙在天", "飞龙在天入场特效", "Extend/Item/Icon/Common/icon_jinlong.png");
                    return;
                }
                MonoSingleton<XianHeTurnTableMgr>.Instance.TipsItemIdInfo = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeChips;
                ResetBubble(1);
            });
        }

        void RefreshVipState()
        {
            // The icon path and the bonus percentage both use PrivilegeLevel, with vipK indexed by
            // that level; a null base result or vipK leaves the percentage empty in the formatted
            // text.
            GameCommon.LoadImage(m_vipImg_Image, string.Format("UI/Atlas/privilege/vip_icon_{0}.png", MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel));
            m_vipTxt_Text.text = string.Format("特权加赠<color=#faec5d>{0}%</color>", MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult?.vipK?[MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel]);
        }

        void RefreshItemState()
        {
            // Fills one wheel cell per grid entry; entries beyond the cell count are ignored, and
            // cells beyond the grid count keep their old content.
            int count = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids.Count;
            for (int i = 0; i < count; i++)
            {
                if (i < m_ui_LItemList_RectTransform.childCount)
                {
                    BajieTurnTableRewards itemData = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids[i];
                    Transform child = m_ui_LItemList_RectTransform.GetChild(i);
                    GameCommon.LoadImageByItemId(child.Find("content_img").GetComponent<Image>(), "item", itemData.itemId);
                    GameCommon.LoadItemQualityBgByItemId(child.Find("itemBg").GetComponent<Image>(), itemData.itemId, itemData.count);
                    GameCommon.SetItemCountByItemId(child.Find("Text").GetComponent<Text>(), itemData.itemId, itemData.count);
                    // itemData and click are declared inside the loop, so each listener captures
                    // its own cell's values.
                    var click = child.GetComponentInChildren<Button>();
                    click.onClick.RemoveAllListeners();
                    click.onClick.AddListener(() =>
                    {
                        MonoSingleton<XianHeTurnTableMgr>.Instance.TipsItemIdInfo = itemData;
                        MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos = click.transform.position;
                        ResetBubble(1);
                    });
                }
            }
        }

        void RefreshCollectState()
        {
            // Row i of the collection panel lights collectState[i] slots: with a count of 2 and
            // four slots, slots 0 and 1 show and 2 and 3 hide; zero or a negative count hides them
            // all.
            int count = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.collectState.Count;
            for (int i = 0; i < count; i++)
            {
                if (i < m_rewardPanelGain_RectTransform.childCount)
                {
                    Transform child = m_rewardPanelGain_RectTransform.GetChild(i);
                    int collect = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.collectState[i];
                    for (int j = 0; j < child.childCount; j++)
                    {
                        child.GetChild(j).gameObject.SetActiveEx(j < collect);
                    }
                }
            }
        }

        /// <summary>
        /// 重置界面
        /// </summary>
        /// <param name="endValue"></param>
        /// <param name="time"></param>
        /// <param name="parent"></param>
        void ResetRewardsState(float endValue, float time, RectTransform parent)
        {
            // Each wheel cell loses its selected frame and shan highlight and its shadow fades to
            // endValue over the given time; a parent without children fades its own Image.
            if (parent.childCount > 0)
            {
                foreach (RectTransform child in parent)
                {
                    child.Find("selected_frame").gameObject.SetActiveEx(false);
                    child.Find("shadow").GetComponent<Image>().DOFade(endValue, time);
                    child.Find("shan").gameObject.SetActiveEx(false);
                }
            }
            else
            {
                parent.GetComponent<Image>().DOFade(endValue, time);
            }
        }

        void HuntSuccess()
        {
            // Handles the latest draw reply held by the manager; every cell is first cleared by
            // fading its shadow to 0 in 0.01 s.
            var result = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult;
            ResetRewardsState(0.0f, 0.01f, m_ui_LItemList_RectTransform);
            switch (result.method)
            {
                case "single":
                case "continuous":
                    // Continuous replies spin 2 rounds and single replies 3. A continuous reply
                    // also switches the label to the stop text and cancels the watchdog, because
                    // the awaited reply has arrived.
                    int rounds = 2;
                    if (string.Equals(result.method, "continuous"))
                    {
                        m_huntContinueText_Text.text = "停止";
                        StopTimeOut();
                    }
                    else
                    {
                        rounds = 3;
                    }
                    // A normal reply animates one target index.
                    List<int> rewardIndexList = new List<int> { result.rewardIndex };
                    if (coroutine != null)
                    {
                        StopCoroutine(coroutine);
                    }
                    // The balance text takes raffleCoinCount directly from the reply.
                    m_ui_balance_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult.raffleCoinCount);
                    coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_ui_LItemList_RectTransform, rounds, rewardIndexList, result));
                    break;
                // A stop reply ends the animation and sound, shows the reward, reloads base data
                // and restores the continuous-draw label; methods other than these three are
                // ignored.
                case "stop":
                    if (coroutine != null)
                    {
                        StopCoroutine(coroutine);
                    }
                    SoundMgr.Instance.StopVoice("gacha_result");
                    MonoSingleton<XianHeTurnTableMgr>.Instance.ShowRewardXianHeTurnTable(result.reward);
                    MonoSingleton<XianHeTurnTableMgr>.Instance.SendBaseReq();
                    m_huntContinueText_Text.text = "连续抽";
                    break;
            }
        }
        /// <summary>
        /// Sibling index of the cell the last pass stopped on. The next pass starts from the cell
        /// after it, so the highlight carries on from where it stopped; the initial -1 makes the
        /// first pass begin at cell 0.
        /// </summary>
        int lastIndex = -1;
        /// <summary>
        /// With 5 turns of 0.1 s, the pause after a hit is 0.5 s when more targets remain,
        /// otherwise 0.2 s.
        /// </summary>
        readonly float gachaRewardsblinkTime = 0.1f;
        /// <summary>
        /// Every cell index is taken modulo 12, so the wheel parent needs at least 12 children.
        /// </summary>
        readonly int gachaRewardsCount = 12;
        readonly int gachaRewardsblinkTurn = 5;

        /// <summary>
        /// Steps a highlight one cell at a time from the cell after lastIndex for the given number
        /// of rounds. The final round stops on rewardIndexList[0], and any further indices are
        /// handed on to a chained step. With isCollectEvent set, cells whose shadow is already
        /// visible are not flashed again, and the end of the pass leads into collection trail steps
        /// instead of MethodAfterGachaAnimation.
        /// </summary>
        IEnumerator TraverseUIAndSetOpacityTo(RectTransform parent, int rounds, List<int> rewardIndexList, XianHeTurnTableGachaGetPackageResult result, bool isCollectEvent = false)
        {

            int rewardIndex = 0;
            // Seconds waited per cell. It starts at 0.04, and each Lerp moves it halfway toward
            // 0.2 when slowing or toward 0.04 when speeding up, so slowing gives 0.04, 0.12, 0.16,
            // 0.18.
            float speed = 0.04f;
            bool isSlowDown = false;
            // Receives every target after the first once the first is hit; whether it is empty
            // decides if the pass ends or chains another step.
            List<int> tempList = new List<int>();
            _isAnimationPlaying = true;
            QDebug.Log("开始抽奖动画");
            for (int i = 0; i < rounds; i++)
            {
                // j covers 12 consecutive positions from lastIndex + 1, and j % 12 wraps them:
                // with lastIndex 10, the round visits cells 11, 0, 1 and on through 10.
                for (int j = lastIndex + 1; j < lastIndex + 1 + gachaRewardsCount; j++)
                {
                    Transform child = parent.GetChild(j % gachaRewardsCount);
                    Image shadow = child.Find("shadow").GetComponent<Image>();
                    GameObject shan = child.Find("shan").gameObject;
                    if (shadow != null)
                    {
                        // Only the final round can stop; earlier rounds just flash cells, apart
                        // from the early slowdown below.
                        if (i == rounds - 1)
                        {
                            if (rewardIndex < rewardIndexList.Count)
                            {
                                // Hit: the highlight stops here. The zhongjiang effect is moved
                                // 0.14 below the cell and restarted, and the shadow fades to 1 and
                                // stays lit.
                                if (j % gachaRewardsCount == rewardIndexList[rewardIndex])
                                {
                                    rewardIndex++;
                                    isSlowDown = false;
                                    // Saved so the next pass starts right after this cell.
                                    lastIndex = child.GetSiblingIndex();
                                    speed = Mathf.Lerp(speed, 0.2f, 0.5f);
                                    SoundMgr.Instance.PlayVoice("bajie_hit");
                                    m_zhongjiang_GameObject.SetActiveEx(false);
                                    var v = child.position;
                                    Vector3 targetPosition = new Vector3(v.x, v.y - 0.14f, v.z);
                                    m_zhongjiang_GameObject.transform.position = targetPosition;
                                    m_zhongjiang_GameObject.SetActiveEx(true);
                                    shan.SetActiveEx(true);
                                    shadow.DOFade(1f, 0.2f);
                                    // Remaining targets move to tempList, so rewardIndex reaches
                                    // the end of the list and this pass stops looking for them.
                                    while (rewardIndex < rewardIndexList.Count)
                                    {
                                        tempList.Add(rewardIndexList[rewardIndex]);
                                        rewardIndex++;
                                    }
                                    float waitTime = tempList.Count > 0 ? gachaRewardsblinkTurn * gachaRewardsblinkTime : 0.2f;
                                    // A chip reward that fills no collection slot (newCollect -1)
                                    // flies a coin from the cell to the position of ButtonList[9],
                                    // then shows the chip total 0.6 s later with the refresh
                                    // effect.
                                    if (result.reward.Count > 0 && string.Equals(result.reward[0].itemId, "user:chip") && result.newCollect == -1)
                                    {
                                        m_coinRefresh_GameObject.SetActiveEx(false);
                                        m_jinbi_fly_big_RectTransform.gameObject.SetActiveEx(false);
                                        m_jinbi_fly_big_RectTransform.position = targetPosition;
                                        m_targetpointBig_RectTransform.position = ButtonList[9].transform.position;
                                        m_jinbi_fly_big_RectTransform.gameObject.SetActiveEx(true);
                                        // Bonus passes add each chip reward to the running total,
                                        // so several hits count up step by step; a normal pass
                                        // reads the current UserData value.
                                        if (isCollectEvent)
                                        {
                                            chipBefoGacha += result.reward[0].count;
                                        }
                                        else
                                        {
                                            chipBefoGacha = UserData.Instance.chip;
                                        }
                                        yield return new WaitForSecondsRealtime(0.6f);
                                        m_coinRefresh_GameObject.SetActiveEx(true);
                                        m_txtCoin_Text.text = chipBefoGacha.ConvertLongNum2DisplayStr();
                                    }

                                    yield return new WaitForSecondsRealtime(waitTime);
                                }
                                else
                                {
                                    //=================================================
                                    //节奏加速停止抽奖控制
                                    //=================================================
                                    int a1 = rewardIndexList[rewardIndex] - child.GetSiblingIndex();
                                    // a1 is the target index minus this cell's index. Values from
                                    // 0 to 5, or below -6, mean the target is 1 to 5 cells ahead,
                                    // counting the wrap past cell 11. For example, target 2 at
                                    // cell 10 gives a1 = -8, which is four cells ahead, so the
                                    // wheel slows toward 0.2 s per cell.
                                    if (a1 >= 0 || a1 < -gachaRewardsCount / 2)
                                    {
                                        //以下兼容倒退情况
                                        if (a1 < gachaRewardsCount / 2)
                                        {
                                            // In bonus passes, a cell whose shadow is already
                                            // visible, such as an earlier hit, is not flashed
                                            // again.
                                            if (!isCollectEvent || shadow.color.a == 0)
                                            {
                                                shan.SetActiveEx(false);
                                                SoundMgr.Instance.PlayVoice("bajie_single");
                                                shadow.DOFade(1f, 0.2f).OnComplete(() => { shadow.DOFade(0f, 0.2f); });
                                            }
                                            speed = Mathf.Lerp(speed, 0.2f, 0.5f);
                                            if (!isSlowDown)
                                            {
                                                isSlowDown = true;
                                            }
                                            yield return new WaitForSecondsRealtime(speed);
                                            continue;
                                        }
                                    }//以上兼容倒退情况
                                     //=================================================

                                    if (!child.Find("selected_frame").gameObject.activeSelf)
                                    {
                                        // A farther target speeds the wheel back toward 0.04 s per
                                        // cell; a cell with its selected frame showing is not
                                        // flashed.
                                        speed = Mathf.Lerp(speed, 0.04f, 0.5f);

                                        if (!isCollectEvent || shadow.color.a == 0)
                                        {
                                            shan.SetActiveEx(false);
                                            SoundMgr.Instance.PlayVoice("bajie_single");
                                            shadow.DOFade(1f, 0.2f).OnComplete(() => { shadow.DOFade(0f, 0.2f); });
                                        }
                                    }
                                    yield return new WaitForSecondsRealtime(speed);
                                }
                            }
                            else
                            {
                                // After the hit with no leftover targets, the round ends at once.
                                // With leftovers, a normal pass keeps flashing to the end of the
                                // round, while a bonus pass skips the remaining cells without
                                // waiting.
                                if (tempList.Count == 0)
                                {
                                    break;
                                }
                                else
                                {
                                    if (!isCollectEvent)
                                    {
                                        if (!child.Find("selected_frame").gameObject.activeSelf)
                                        {
                                            shan.SetActiveEx(false);
                                            speed = Mathf.Lerp(speed, 0.04f, 0.5f);
                                            shadow.DOFade(1f, 0.2f).OnComplete(() => { shadow.DOFade(0f, 0.2f); });
                                            SoundMgr.Instance.PlayVoice("bajie_single");
                                        }
                                        yield return new WaitForSecondsRealtime(speed);
                                    }
                                }
                            }
                        }
                        else if (i == rounds - 2 && j - lastIndex > gachaRewardsCount / 2 && IsInRange(rewardIndexList[rewardIndex], lastIndex) && IsInRange(rewardIndexList[rewardIndex], child.GetSiblingIndex()))
                        {
                            // This branch runs in the round before the last. Once the highlight is
                            // more than 6 steps past lastIndex, and the target is 1 to 6 cells
                            // ahead of both lastIndex and this cell, the wheel starts slowing
                            // early.
                            if (!isCollectEvent || shadow.color.a == 0)
                            {
                                shan.SetActiveEx(false);
                                shadow.DOFade(1f, 0.2f).OnComplete(() => { shadow.DOFade(0f, 0.2f); });
                                SoundMgr.Instance.PlayVoice("bajie_single");
                            }
                            speed = Mathf.Lerp(speed, 0.2f, 0.5f);
                            if (!isSlowDown)
                            {
                                isSlowDown = true;
                            }
                            yield return new WaitForSecondsRealtime(speed);
                        }
                        else
                        {
                            // All other steps flash the cell and wait at the current speed.
                            if (!isCollectEvent || shadow.color.a == 0)
                            {
                                shan.SetActiveEx(false);
                                shadow.DOFade(1f, 0.2f).OnComplete(() => { shadow.DOFade(0f, 0.2f); });
                                SoundMgr.Instance.PlayVoice("bajie_single");
                            }
                            yield return new WaitForSecondsRealtime(speed);
                        }
                    }
                }
            }
            // No leftovers means this step ends the chain; leftovers mean another step follows.
            if (tempList.Count == 0)
            {
                yield return new WaitForSecondsRealtime(0.2f);
                // End of a bonus pass: the field tempList is cleared. If event data exists,
                // finalCollectState is adopted and a trail flies to the last lit slot of row
                // newCollects[eventRound]; its code 5 makes TrailAnimation call StopGacha. Other
                // types stop at once.
                if (isCollectEvent)
                {
                    QDebug.Log("收集事件动画结束");
                    this.tempList.Clear();
                    //进度满了
                    if (result.collectEvent != null && result.collectEvent.eventParam != null)
                    {
                        int type = result.collectEvent.eventParam.newCollects[eventRound];
                        if (type == 0 || type == 1 || type == 2)
                        {
                            result.collectState = result.collectEvent.eventParam.finalCollectState;
                            int index = result.collectState[type] - 1;
                            StartCoroutine(TrailAnimation(result.collectEvent.eventParam.bonusIndexes[eventRound], type, index, false, 5));
                        }
                        else
                        {
                            StopGacha();
                        }
                        // eventRound returns to 0 for the next draw.
                        eventRound = 0;
                    }
                    else
                    {
                        StopGacha();
                    }
                }
                else
                {
                    // A normal pass hands the reply to MethodAfterGachaAnimation.
                    StartCoroutine(MethodAfterGachaAnimation(result));
                }
            }
            else
            {
                // Leftovers: newCollects[eventRound] picks the next step, and the list is stored
                // in this.tempList for TrailAnimation.
                if (result.collectEvent != null && result.collectEvent.eventParam != null)
                {
                    int type = result.collectEvent.eventParam.newCollects[eventRound];
                    this.tempList = tempList;
                    if (type == 0 || type == 1 || type == 2)
                    {
                        // The pre-increment counts the new slot, and the index names it: a count
                        // of 1 becomes 2, lighting slot 1. Code 4 tells TrailAnimation to start
                        // the next bonus pass from this.tempList.
                        int index = ++result.collectState[type] - 1;
                        StartCoroutine(TrailAnimation(result.collectEvent.eventParam.bonusIndexes[eventRound], type, index, false, 4));
                        if (coroutine != null)
                        {
                            StopCoroutine(coroutine);
                        }
                    }
                    else
                    {
                        // Otherwise the next pass starts at once over the leftovers, with the grid
                        // item at the first leftover index as the reward; a chip item sets
                        // newCollect to -1 so its hit plays the coin flight.
                        result.reward = new List<BajieTurnTableRewards> { MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids[tempList[0]] };
                        if (string.Equals("user:chip", result.reward[0].itemId))
                        {
                            result.newCollect = -1;
                        }
                        coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_ui_LItemList_RectTransform, 2, tempList, result, true));
                    }
                    // Moves on to the next newCollects and bonusIndexes entries.
                    eventRound++;
                }
                else
                {
                    StopGacha();
                }
            }
        }

        /// <summary>
        /// True when rewardIndex lies 1 to 6 cells after itemIndex, wrapping at 12. For itemIndex
        /// 10 and rewardIndex 2, the match comes at i = 3, since (10 + 3 + 1) % 12 = 2. The same
        /// index, or one 7 or more cells ahead, returns false.
        /// </summary>
        bool IsInRange(int rewardIndex, int itemIndex)
        {
            for (int i = 0; i < gachaRewardsCount / 2; i++)
            {
                if ((itemIndex + i + 1) % gachaRewardsCount == rewardIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// After 0.3 s, restarts the fly_trail object at wheel cell startIndex and tweens it over
        /// 0.5 s to slot endIndex of collection row gainIndex. On arrival it lights that slot,
        /// redraws the collection panel from base data and acts on collectEvent: -1 none, 0 to 2
        /// event effects followed by CollectEvent, 3 not enough diamonds, 4 next bonus pass, 5
        /// stop.
        /// </summary>
        IEnumerator TrailAnimation(int startIndex, int gainIndex, int endIndex, bool isContinue, int collectEvent)
        {
            yield return new WaitForSecondsRealtime(0.3f);
            // Toggling the object off and then on restarts it each time.
            m_fly_trail_RectTransform.gameObject.SetActiveEx(false);
            m_fly_trail_RectTransform.gameObject.SetActiveEx(true);
            m_fly_trail_RectTransform.position = m_ui_LItemList_RectTransform.GetChild(startIndex).position;
            var pos = m_rewardPanelGain_RectTransform.GetChild(gainIndex).GetChild(endIndex).position;
            m_fly_trail_RectTransform.DOMove(new Vector3(pos.x, pos.y, pos.z), 0.5f).OnComplete(() =>
            {
                m_dianliang_RectTransform.gameObject.SetActiveEx(false);
                m_dianliang_RectTransform.position = pos;
                m_dianliang_RectTransform.gameObject.SetActiveEx(true);
                SoundMgr.Instance.PlayVoice("bajie_click");
                RefreshCollectState();
                // isContinue is true only for continuous draws. Both branches play the effect for
                // codes 0 to 2 and call CollectEvent 0.5 s later; codes not listed in a branch do
                // nothing.
                if (isContinue)
                {
                    switch (collectEvent)
                    {
                        // In continuous mode, -1 requests the next draw after 0.5 s and restarts
                        // the watchdog, unless the player has stopped the run.
                        case -1://重置收狗粮
                            if (_shouldContinue)
                            {
                                Timer.DelayCallBack(0.5f, (_) => 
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
                        case 0://加注
                            m_ui_hecheng_eff1_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff1_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, (_) => { CollectEvent(collectEvent); });
                            break;
                        case 1://减注
                            m_ui_hecheng_eff2_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff2_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, (_) => { CollectEvent(collectEvent); });
                            break;
                        case 2://事件
                            m_ui_hecheng_eff3_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff3_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, (_) => { CollectEvent(collectEvent); });
                            break;
                        // Code 3 ends the run and opens the purchase view with initialVal 10;
                        // MethodAfterGachaAnimation substitutes this code when needStop is 1 with
                        // stopReason 2.
                        case 3://钻石不足
                            StopGacha();
                            OpenShopView(10);
                            break;
                        case 5://免费结束
                            StopGacha();
                            break;
                    }
                }
                else
                {
                    switch (collectEvent)
                    {
                        // Outside continuous mode, -1 just returns the view to idle.
                        case -1://重置收狗粮
                            QDebug.Log("动画结束");
                            _isAnimationPlaying = false;
                            _shouldContinue = true;
                            break;
                        case 0://加注
                            m_ui_hecheng_eff1_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff1_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, (_) => { CollectEvent(collectEvent); });
                            break;
                        case 1://减注
                            m_ui_hecheng_eff2_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff2_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, (_) => { CollectEvent(collectEvent); });
                            break;
                        case 2://事件
                            m_ui_hecheng_eff3_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff3_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, (_) => { CollectEvent(collectEvent); });
                            break;
                        // Code 4 comes from a bonus pass with leftovers. It replaces the running
                        // pass with a new 2-round pass over this.tempList, whose first entry sets
                        // the reward shown.
                        case 4:
                            if (coroutine != null)
                            {
                                StopCoroutine(coroutine);
                            }
                            var result = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult;
                            result.reward = new List<BajieTurnTableRewards> { MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids[tempList[0]] };
                            if (string.Equals("user:chip", result.reward[0].itemId))
                            {
                                result.newCollect = -1;
                            }
                            coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_ui_LItemList_RectTransform, 2, tempList, result, true));
                            break;
                        case 5://免费结束
                            StopGacha();
                            break;
                        // Outside continuous mode, code 3 does nothing.
                        case 3://钻石不足
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// Waits one frame, then branches on method and newCollect: -1 means no collection slot was
        /// filled, and 0 to 2 name the collection row to fly to.
        /// </summary>
        IEnumerator MethodAfterGachaAnimation(XianHeTurnTableGachaGetPackageResult result)
        {
            yield return null;
            switch (result.method)
            {
                case "single":
                    switch (result.newCollect)
                    {
                        // A single draw that fills no slot shows the reward and returns to idle.
                        case -1:
                            MonoSingleton<XianHeTurnTableMgr>.Instance.ShowRewardXianHeTurnTable(result.reward);
                            _isAnimationPlaying = false;
                            _shouldContinue = true;
                            break;
                        case 0:
                        case 1:
                        case 2:
                            {
                                // collectState already counts the new slot, so a count of 3
                                // targets slot 2; without a collectEvent, the code is -1.
                                int index = result.collectState[result.newCollect] - 1;
                                int collectEvent = result.collectEvent?.eventType ?? -1;
                                StartCoroutine(TrailAnimation(result.rewardIndex, result.newCollect, index, false, collectEvent));
                            }
                            break;
                    }
                    break;
                case "continuous":
                    switch (result.newCollect)
                    {
                        case -1:
                            if (_shouldContinue)
                            {
                                // needStop 1 ends the run, and stopReason 2 also opens the
                                // purchase view with 10.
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
                                    // Otherwise the next continuous request goes out after 0.5 s
                                    // with a fresh 5 s watchdog.
                                    Timer.DelayCallBack(0.5f, (_) => 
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
                            {
                                int index = result.collectState[result.newCollect] - 1;
                                int collectEvent = result.collectEvent?.eventType ?? -1;
                                // needStop 1 with stopReason 2 replaces the event code with 3, so
                                // TrailAnimation stops the run and opens the purchase view.
                                if (result.needStop == 1 && result.stopReason == 2)
                                {
                                    collectEvent = 3;
                                }
                                StartCoroutine(TrailAnimation(result.rewardIndex, result.newCollect, index, true, collectEvent));
                            }
                            break;
                    }
                    break;
            }
        }

        void StopGacha()
        {
            // Flags and label are reset first, so the view is idle whichever branch follows.
            ResetButton();
            m_huntContinueText_Text.text = "连续抽";
            // A single draw is finished here by showing the reward and reloading base data; a
            // continuous draw sends a stop request, and HuntSuccess shows the reward when that
            // reply arrives.
            if (string.Equals(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult.method, "single"))
            {
                //特殊情况，本来应该是狗粮+别的东西，但是由于上限问题只给到狗粮
                if (MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList != null
                    && MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList.Count > 0)
                {
                    // CollectEvent stores the reply's original rewards in this list before a bonus
                    // pass replaces them, so this assignment brings them back for display.
                    MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult.reward = MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList;
                }
                MonoSingleton<XianHeTurnTableMgr>.Instance.ShowRewardXianHeTurnTable(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult.reward);
                MonoSingleton<XianHeTurnTableMgr>.Instance.SendBaseReq();
            }
            else
            {
                MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqGacha("stop");
            }
            // The stored list is cleared and dropped so it cannot replace the rewards of a later
            // draw.
            MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList?.Clear();
            MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList = null;
        }

        /// <summary>
        /// Handles the three collection events after TrailAnimation: 0 runs a bonus pass over
        /// bonusIndexes, 1 opens the gift window, 2 ends the draw, and any other value does
        /// nothing.
        /// </summary>
        void CollectEvent(int type)
        {
            switch (type)
            {
                case 0://加注
                    List<int> rewardIndexes = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult?.collectEvent?.eventParam?.bonusIndexes;
                    // The number shown is the count of bonus indices; a null list shows empty
                    // text.
                    m_event_num_Text.text = rewardIndexes?.Count.ToString();
                    m_shijian_GameObject.SetActiveEx(true);
                    SoundMgr.Instance.PlayVoice("bajie_caishen");
                    // After 1.5 s, the event art hides and row 0 of the collection panel is
                    // emptied, both in base data and on screen.
                    Timer.DelayCallBack(1.5f, (_) =>
                    {
                        m_shijian_GameObject.SetActiveEx(false);
                        var child = m_rewardPanelGain_RectTransform.GetChild(0);
                        MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.collectState[0] = 0;
                        int count = child.childCount;
                        for (int i = 0; i < count; i++)
                        {
                            child.GetChild(i).gameObject.SetActiveEx(false);
                        }
                        // Bonus pass: _shouldContinue is cleared so no further continuous request
                        // is sent, and the reply's rewards are saved for StopGacha. The reward
                        // then becomes the grid item at the first bonus index before a 2-round
                        // pass in collect mode starts.
                        if (rewardIndexes != null)
                        {
                            var result = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult;
                            m_huntContinueText_Text.text = "连续抽";
                            _shouldContinue = false;
                            ResetRewardsState(0.0f, 0.01f, m_ui_LItemList_RectTransform);
                            MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList = result.reward;
                            result.reward = new List<BajieTurnTableRewards> { MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids[rewardIndexes[0]] };
                            if (string.Equals("user:chip", result.reward[0].itemId))
                            {
                                result.newCollect = -1;
                            }
                            coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_ui_LItemList_RectTransform, 2, rewardIndexes, result, true));
                        }
                        else
                        {
                            StopGacha();
                            m_huntContinueText_Text.text = "连续抽";
                        }

                    });
                    break;
                case 1://减注
                    m_zengli_GameObject.SetActiveEx(true);
                    SoundMgr.Instance.PlayVoice("bajie_caishen");
                    // After 1.5 s, the gift window opens and receives the reply's rewardSequence
                    // and otherSequence, which are null when the event data is missing.
                    Timer.DelayCallBack(1.5f, (_) =>
                    {
                        QDebug.Log("财神赠礼");
                        m_zengli_GameObject.SetActiveEx(false);
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICaiShenGiftView>(view =>
                        {
                            var v = view as UICaiShenGiftView;
                            if (v != null)
                            {
                                v.rewardSequence = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult?.collectEvent?.eventParam?.rewardSequence;
                                v.otherSequence = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult?.collectEvent?.eventParam?.otherSequence;
                            }
                        });
                    });
                    break;
                case 2://事件
                    // Event 2 ends the draw straight away.
                    StopGacha();
                    break;
            }
        }

        /// <summary>
        /// initialVal is 1 from the balance button and 10 when diamonds run short; productInfo is
        /// null when base data is missing.
        /// </summary>
        void OpenShopView(int initialVal)
        {
            var data = new UIFestivalZPBuyViewData{ initialVal = initialVal, product = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult?.productInfo };
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFestivalZPBuy>(null, data);
        }

        /// <summary>
        /// Buttons that are null or for which HasBeenClicked returns true are dropped, the bubble
        /// is closed, and during an animation only continuous draw gets through.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }
            ResetBubble(0);
            if (_isAnimationPlaying && mButton.eventID != (int)MButtonEventID.ui_btn_continue)
            {
                GameCommon.ShowTips("请稍候~");
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.ui_btn_once:
                    // The chip total is captured before the request so the coin text has a
                    // starting value.
                    chipBefoGacha = UserData.Instance.chip;
                    MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqGacha("single");
                    break;
                case (int)MButtonEventID.ui_btn_continue:
                    // Pressed mid-run, this stops the run after the current draw. Pressed while
                    // idle, it starts a continuous run with a 5 s watchdog. Pressed mid-run after
                    // a stop was already asked for, it shows a wait tip.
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
                        timeOutCoroutine = StartCoroutine(TimeOut());
                    }
                    else
                    {
                        GameCommon.ShowTips("请稍候~");
                    }
                    break;
                case (int)MButtonEventID.ui_btn_balance:
                    OpenShopView(1);
                    break;
                case (int)MButtonEventID.ui_back:
                    CloseView();
                    break;
                case (int)MButtonEventID.ui_rule:
                    // Title and content come from the JinLongRule entry of the rule config; a
                    // missing field keeps the CommonRuleViewData default, and a missing entry
                    // opens nothing.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out var item, "JinLongRule"))
                    {
                        var data = new CommonRuleViewData();
                        if (item.TryGetString(out var title, "title"))
                        {
                            data.title = title;
                        }
                        if (item.TryGetString(out var content, "content"))
                        {
                            data.content = content;
                        }
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, data);
                    }
                    break;
                case (int)MButtonEventID._detailBtn:
                    // The VIP bonus list is set before InitContent builds the detail view.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>(view =>
                    {
                        (view as UITurntableGameDetailView).vipBonusList = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult?.vipK;
                        (view as UITurntableGameDetailView).InitContent();
                    }, null);
                    break;
                case (int)MButtonEventID.btn_diamond:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
                case (int)MButtonEventID._btn_coin:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    break;
                case (int)MButtonEventID.ui_yulan:
                    // Role items are previewed through GameCommon.PreviewRole; other supreme items
                    // open a preview view that places the reward at z -2000 and closes itself
                    // after 3.7 s.
                    if (Singleton<DecorationMgr>.Instance.IsRoleItem(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supreme))
                    {
                        GameCommon.PreviewRole(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supreme);
                        return;
                    }
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPreviewTableShowView>(_ =>
                    {
                        var view = _ as UIPreviewTableShowView;
                        if (view != null)
                        {
                            view.m_rewardShow_RectTransform.localPosition = new Vector3(0, 0, -2000);
                            view.SetView(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supreme, "", true);
                            view.SetDelayClose(3.7f);
                        }
                    }, null);
                    break;
            }
        }

        /// <summary>
        /// Realtime waits ignore Time.timeScale, so the 5 s limit holds even when game time is
        /// paused or scaled; reaching it ends the run through StopGacha.
        /// </summary>
        IEnumerator TimeOut()
        {
            yield return new WaitForSecondsRealtime(5f);
            StopGacha();
        }

        /// <summary>
        /// isOpen 1 shows the bubble for TipsItemIdInfo at tipsPos, or does nothing if no item is
        /// set; any other value hides the bubble.
        /// </summary>
        void ResetBubble(int isOpen)
        {
            if (isOpen == 1)
            {
                var bubbleItemData = MonoSingleton<XianHeTurnTableMgr>.Instance.TipsItemIdInfo;
                if (bubbleItemData != null)
                {
                    GameCommon.ResetBubble(m_BubbleTips_RectTransform, MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos, bubbleItemData.itemId, bubbleItemData.count);
                }
            }
            else
            {
                m_BubbleTips_RectTransform.gameObject.SetActiveEx(false);
            }
        }

        void ResetBubbleByText(string nameStr, string text, string path)
        {
            // The bubble is placed 20 units lower on z than the stored tips position.
            var pos = new Vector3(MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos.x, MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos.y, MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos.z - 20);
            GameCommon.ResetBubble(m_BubbleTips_RectTransform, pos, text, nameStr, path);
        }

        void ResetButton()
        {
            // Returns both flags to their idle values; the XianHeTurnTableResetButton event also
            // runs this.
            _isAnimationPlaying = false;
            _shouldContinue = true;
            m_huntContinueText_Text.text = "连续抽";
        }

        void StopTimeOut()
        {
            // Stops the watchdog if one has been started.
            if (timeOutCoroutine != null)
            {
                StopCoroutine(timeOutCoroutine);
            }
        }

        void GachaFail()
        {            
            // A failed request cancels the watchdog and returns the view to idle.
            StopTimeOut();
            ResetButton();
        }

        void RefreshChip()
        {
            // Skipped during an animation so a chip update cannot overwrite the total that the
            // coin-flight step writes.
            if (!_isAnimationPlaying)
            {
                m_txtCoin_Text.text = UserData.Instance.chip.ConvertLongNum2DisplayStr();
            }
        }

        void RefreshBaseInfo(string proId)
        {
            // Base data is reloaded only when the changed product is this activity's product.
            if (string.Equals(proId, MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.productInfo.productId))
            {
                MonoSingleton<XianHeTurnTableMgr>.Instance.SendBaseReq();
            }
        }

        void CloseView()
        {
            // After closing, the amusement park entrance info is requested.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJinLongTurnTableView>(true);
            Singleton<AmusementParkMgr>.Instance.ReqAmusementParkEntranceInfo();
        }
    }
}
