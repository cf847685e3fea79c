/*
 * Runs a twelve-cell prize wheel screen: it binds its widgets, wires buttons and event handlers,
 * and redraws prizes, currency, VIP bonus, collect slots and the supreme reward state from the
 * manager's base result. A button sends a "single" or "continuous" request, and the success event
 * reaches HuntSuccess, which starts the lighting coroutine TraverseUIAndSetOpacityTo.
 * MethodAfterGachaAnimation and TrailAnimation then decide whether to fly a collect token, fire a
 * collect event, request the next continuous draw or call StopGacha. The flags _isAnimationPlaying
 * and _shouldContinue, the shared lastIndex, eventRound and tempList fields, and the timeout
 * coroutine link these steps across coroutines, tweens and timers.
 */
using QFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    /// <summary>
    /// 八戒转盘界面
    /// </summary>
    public partial class UIBajieTurnTableView : UIBaseView
    {
        # region 组件
        /// <summary>
        /// InitUi assigns every field in this region, in the same order as they are declared here.
        /// </summary>
        public UnityEngine.UI.Text m_openTimeTxt_Text;
        public UnityEngine.CanvasGroup m_BgRoot_CanvasGroup;
        public UnityEngine.CanvasGroup m_ContentRoot_CanvasGroup;
        public UnityEngine.RectTransform m_gacha_rewards_panel_RectTransform;
        public UnityEngine.RectTransform m_rewardPanelGain_RectTransform;
        public UnityEngine.UI.Text m_coinNum_Text;
        public UnityEngine.UI.Text m_vipTxt_Text;
        public UnityEngine.UI.Image m_vipImg_Image;
        public UnityEngine.GameObject m_no_get_GameObject;
        public UnityEngine.GameObject m_has_get_GameObject;
        public UnityEngine.RectTransform m_ui_node_role_RectTransform;
        public UnityEngine.GameObject m_RoleArea_GameObject;
        public UnityEngine.UI.Text m_huntContinueText_Text;
        public UnityEngine.GameObject m_zhongjiang_GameObject;
        public UnityEngine.RectTransform m_fly_trail_RectTransform;
        public UnityEngine.RectTransform m_dianliang_RectTransform;
        public UnityEngine.GameObject m_zengli_GameObject;
        public UnityEngine.GameObject m_shijian_GameObject;
        public UnityEngine.GameObject m_hasGetTip_GameObject;
        public UnityEngine.UI.Text m_txtDiamond_Text;
        public UnityEngine.UI.Image m_tips_img_reward_Image;
        public UnityEngine.UI.Text m_bubbleTips_text_name_Text;
        public UnityEngine.UI.Text m_bubbleTips_text_des_Text;
        public UnityEngine.GameObject m_BubbleTips_GameObject;
        public UnityEngine.UI.Button m_cszl_Button;
        public UnityEngine.UI.Button m_sjsj_Button;
        public UnityEngine.UI.Button m_bajie_Button;
        public UnityEngine.UI.Image m_bajie_Image;
        public UnityEngine.UI.Text m_event_num_Text;

        #endregion
        /// <summary>
        /// Buttons routed to OnButtonClick; RegisterButton replaces this initial empty list with
        /// the list held by UIRuntimeComponents.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// True while a continuous run may request its next draw. Pressing the continuous button
        /// mid-spin, or starting a bonus spin in CollectEvent, sets it false; StopGacha,
        /// ResetButton and the finishing trail set it back to true.
        /// </summary>
        private bool _shouldContinue = true;
        /// <summary>
        /// Set at the start of every spin and cleared by the finishing paths; while it is true,
        /// OnButtonClick rejects every button except event ID 3, the continuous button.
        /// </summary>
        private bool _isAnimationPlaying = false;
        /// <summary>
        /// Together with gachaRewardsblinkTurn this gives the pause after a hit that still has
        /// bonus cells queued: 5 × 0.1 = 0.5 seconds.
        /// </summary>
        private float gachaRewardsblinkTime = 0.1f;
        /// <summary>
        /// Cells in the ring; cell indexes are taken modulo this value, and half of it, 6, bounds
        /// the slow-down windows of the spin.
        /// </summary>
        private int gachaRewardsCount = 12;
        private int gachaRewardsblinkTurn = 5;
        /// <summary>
        /// Position within newCollects and bonusIndexes of the current bonus hit; advanced once per
        /// bonus hit and reset to 0 when the bonus run ends.
        /// </summary>
        private int eventRound = 0;
        /// <summary>
        /// Cell of the last hit, kept across draws so each lap starts on the cell after it; the
        /// initial -1 makes the first lap start at cell 0.
        /// </summary>
        private int lastIndex = -1;
        /// <summary>
        /// Countdown coroutine for the remaining-time text, replaced on every RefreshView that has
        /// base data.
        /// </summary>
        private Coroutine _tCoroutine;
        /// <summary>
        /// Handle of the latest wheel-spin coroutine, used to stop a running spin before a new one
        /// starts or when a stop reply arrives.
        /// </summary>
        private Coroutine coroutine;
        /// <summary>
        /// Handle of the TimeOut watchdog started with each continuous request.
        /// </summary>
        private Coroutine timeOutCoroutine;
        /// <summary>
        /// Bonus cells still to be hit, handed from TraverseUIAndSetOpacityTo to the case 4 branch
        /// of TrailAnimation, which resumes the spin with them; the spin's own local list of the
        /// same name shadows this field.
        /// </summary>
        private List<int> tempList;

        /// <summary>
        /// Binds the widget fields right after the base initialisation, before anything reads them.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            // Reset runs once, then each CurrentObject result is cast with as, so an object of
            // another type leaves the field null instead of throwing.
            var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiComponents.Reset();
            m_openTimeTxt_Text = uiComponents.CurrentObject() as UnityEngine.UI.Text;
            m_BgRoot_CanvasGroup = uiComponents.CurrentObject() as UnityEngine.CanvasGroup;
            m_ContentRoot_CanvasGroup = uiComponents.CurrentObject() as UnityEngine.CanvasGroup;
            m_gacha_rewards_panel_RectTransform = uiComponents.CurrentObject() as UnityEngine.RectTransform;
            m_rewardPanelGain_RectTransform = uiComponents.CurrentObject() as UnityEngine.RectTransform;
            m_coinNum_Text = uiComponents.CurrentObject() as UnityEngine.UI.Text;
            m_vipTxt_Text = uiComponents.CurrentObject() as UnityEngine.UI.Text;
            m_vipImg_Image = uiComponents.CurrentObject() as UnityEngine.UI.Image;
            m_no_get_GameObject = uiComponents.CurrentObject() as UnityEngine.GameObject;
            m_has_get_GameObject = uiComponents.CurrentObject() as UnityEngine.GameObject;
            m_ui_node_role_RectTransform = uiComponents.CurrentObject() as UnityEngine.RectTransform;
            m_RoleArea_GameObject = uiComponents.CurrentObject() as UnityEngine.GameObject;
            m_huntContinueText_Text = uiComponents.CurrentObject() as UnityEngine.UI.Text;
            m_zhongjiang_GameObject = uiComponents.CurrentObject() as UnityEngine.GameObject;
            m_fly_trail_RectTransform = uiComponents.CurrentObject() as UnityEngine.RectTransform;
            m_dianliang_RectTransform = uiComponents.CurrentObject() as UnityEngine.RectTransform;
            m_zengli_GameObject = uiComponents.CurrentObject() as UnityEngine.GameObject;
            m_shijian_GameObject = uiComponents.CurrentObject() as UnityEngine.GameObject;
            m_hasGetTip_GameObject = uiComponents.CurrentObject() as UnityEngine.GameObject;
            m_txtDiamond_Text = uiComponents.CurrentObject() as UnityEngine.UI.Text;
            m_tips_img_reward_Image = uiComponents.CurrentObject() as UnityEngine.UI.Image;
            m_bubbleTips_text_name_Text = uiComponents.CurrentObject() as UnityEngine.UI.Text;
            m_bubbleTips_text_des_Text = uiComponents.CurrentObject() as UnityEngine.UI.Text;
            m_BubbleTips_GameObject = uiComponents.CurrentObject() as UnityEngine.GameObject;
            m_cszl_Button = uiComponents.CurrentObject() as UnityEngine.UI.Button;
            m_sjsj_Button = uiComponents.CurrentObject() as UnityEngine.UI.Button;
            m_bajie_Button = uiComponents.CurrentObject() as UnityEngine.UI.Button;
            m_bajie_Image = uiComponents.CurrentObject() as UnityEngine.UI.Image;
            m_event_num_Text = uiComponents.CurrentObject() as UnityEngine.UI.Text;
        }

        /// <summary>
        /// 按钮注册
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// BG is 1 and each later member counts up by one, so _hunt1_btn is 2 and
            /// _huntContinue_btn is 3; OnButtonClick compares MButton.eventID with these values,
            /// including a bare 3.
            /// </summary>
            BG = 1,
            _hunt1_btn, // 单抽按钮
            _huntContinue_btn, // 连续抽按钮
            coin_info, // 货币信息按钮
            _closeBtn, // 关闭按钮
            _ruleBtn, // 规则按钮
            _detailBtn, // 详情按钮
            btn_diamond //钻石
        }

        /// <summary>
        /// Adopts the button list held by UIRuntimeComponents and wires each entry to
        /// OnButtonClick; because the buttons are already in that list, AddButtonListener only
        /// swaps their listeners and adds no duplicates.
        /// </summary>
        private void RegisterButton()
        {
            var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();

            // 保存界面上绑定的全部按钮
            ButtonList = uiComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }
        /// <summary>
        /// 按钮解绑
        /// </summary>
        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes the current entry from
            // ButtonList; a forward loop would skip the element that slides into the freed slot.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            // Clear and TrimExcess leave an empty list with its spare capacity released.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Adds the button only when absent, then removes all its listeners before adding
        /// OnButtonClick, so repeated calls still leave a single handler; null is ignored.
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
        /// Clears listeners through onClick and drops the button from ButtonList; null is ignored.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Announces the activity scene name before the base Awake runs, then fades in and fills
        /// the view, wires the buttons and stops any voice clips still playing.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_bajiezhuanpan");
            base.Awake();
            InitView();
            RegisterButton();
            SoundMgr.Instance.StopAllVoice();
        }

        protected override void OnDestroy()
        {
            // Restores the hall scene name, unwires the buttons, stops the countdown, spin and
            // timeout coroutines and asks the manager to clear its data.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            base.OnDestroy();
            UnRegisterButton();
            StopCoroutine(_tCoroutine);
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            StopTimeOut();
            MonoSingleton<BajieTurnTableMgr>.Instance.ClearData();
        }

        /// <summary>
        /// Each Register here has a matching Unregister in OnRemoveListener: base info goes to
        /// RefreshView, draw success to HuntSuccess, draw failure to GachaFail.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_BAJIETURNTABLE_INFO, RefreshView);
            EventCenter.Instance.Register(UIEventType.UI_VIPSTATE_REFRESH, RefreshVipState);
            EventCenter.Instance.Register(UIEventType.UI_BAJIE_GACHA_SUCCESS_INFO, HuntSuccess);
            // Event 1100 is registered by its raw number and only redraws the currency texts.
            EventCenter.Instance.Register(1100, RefreshCoin);
            EventCenter.Instance.Register(UIEventType.UI_FIREPASS_CLICKITEM, ResetBubble);
            EventCenter.Instance.Register(UIEventType.UI_CAISHEN_OPEN, ResetButton);
            EventCenter.Instance.Register(UIEventType.UI_BAJIE_GACHA_FAIL_INFO, GachaFail);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_BAJIETURNTABLE_INFO, RefreshView);
            EventCenter.Instance.Unregister(UIEventType.UI_VIPSTATE_REFRESH, RefreshVipState);
            EventCenter.Instance.Unregister(UIEventType.UI_BAJIE_GACHA_SUCCESS_INFO, HuntSuccess);
            EventCenter.Instance.Unregister(1100, RefreshCoin);
            EventCenter.Instance.Unregister(UIEventType.UI_FIREPASS_CLICKITEM, ResetBubble);
            EventCenter.Instance.Unregister(UIEventType.UI_CAISHEN_OPEN, ResetButton);
            EventCenter.Instance.Unregister(UIEventType.UI_BAJIE_GACHA_FAIL_INFO, GachaFail);
        }

        /// <summary>
        /// DOFade(0, 0.3f).From() tweens each canvas group from alpha 0 up to its current alpha,
        /// fading background and content in over 0.3 seconds; RefreshView then fills the content
        /// and the background music starts.
        /// </summary>
        private void InitView()
        {
            m_ContentRoot_CanvasGroup.DOFade(0, 0.3f).From();
            m_BgRoot_CanvasGroup.DOFade(0, 0.3f).From();
            RefreshView();
            SoundMgr.Instance.PlayBGAudio(ActivityConfig.BgmDic["20240315"], true, true);
        }

        /// <summary>
        /// Redraws the raffle coin and diamond totals from UserData; the two use different
        /// number-formatting helpers.
        /// </summary>
        private void RefreshCoin()
        {
            m_coinNum_Text.text = UserData.Instance.raffleCoin.ConvertLongNum2DisplayStrNew();
            m_txtDiamond_Text.text = UserData.Instance.diamond.ConvertLongNum2DisplayStr();

        }

        /// <summary>
        /// Leaves the data widgets untouched until the manager holds a base result; the
        /// bubble-button listeners below are bound either way and read the base result only when
        /// clicked.
        /// </summary>
        private void RefreshView()
        {

            if (MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult != null)
            {
                // The previous countdown stops first so repeated refreshes do not leave several
                // coroutines writing the same text.
                if (_tCoroutine != null)
                {
                    StopCoroutine(_tCoroutine);
                }

                RefreshVipState();
                RefreshItemState();

                RefreshCoin();
                RefreshCollectState();


                // Counts down to endTime in m_openTimeTxt_Text, prefixed with a remaining-time
                // label.
                _tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_openTimeTxt_Text, MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.endTime, "剩余时间：", ""));

                m_coinNum_Text.text = UserData.Instance.raffleCoin.ConvertLongNum2DisplayStrNew();

                // supremeHasGot picks the visible block: 0 shows m_no_get, 1 shows m_has_get, any
                // other value hides both.
                m_no_get_GameObject.SetActiveEx(MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.supremeHasGot == 0);
                m_has_get_GameObject.SetActiveEx(MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.supremeHasGot == 1);
                var textComponent = m_has_get_GameObject.GetComponentInChildren<Text>();
                textComponent.text = MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.supremeChips.count.ConvertLongNum2DisplayStrNew();
                // The text is rebuilt before its parent so the parent's layout is recomputed after
                // the text has its new size.
                LayoutRebuilder.ForceRebuildLayoutImmediate(textComponent.GetComponent<RectTransform>());
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_has_get_GameObject.GetComponent<RectTransform>());


                // The role is loaded only while the role node is empty, so later refreshes keep
                // the first one; the callback reorders the canvas and adds a ParentEventDispatcher
                // to the role area.
                if (m_ui_node_role_RectTransform.childCount == 0)
                {
                    var supremeName = MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.supreme;
                    GameCommon.LoadRole2D(m_ui_node_role_RectTransform, supremeName, (go) =>
                    {
                        gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                        m_RoleArea_GameObject.AddComponent<ParentEventDispatcher>();
                    });

                }
                // Once the supreme reward is obtained, the tip shows and the bajie icon is
                // replaced by the icon of item "user:chip".
                if (MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.supremeHasGot == 1)
                {
                    m_hasGetTip_GameObject.SetActiveEx(true);
                    GameCommon.LoadImageByItemId(m_bajie_Image, "item", "user:chip", "imagePath");
                }
            }

            // Listeners are cleared before adding so each RefreshView leaves one handler per
            // button; each handler stores its button position in tipsPos, which ResetBubbleByText
            // then reads.
            m_cszl_Button.onClick.RemoveAllListeners();
            m_cszl_Button.onClick.AddListener(() =>
            {
                MonoSingleton<BajieTurnTableMgr>.Instance.tipsPos = m_cszl_Button.transform.position;
                ResetBubbleByText("财神赠礼", "【财神赠礼】小游戏", "Extend/Minigame/BajieTurnTable/Atlas/Main/icon_bjzp_cszl.png");
            });
            m_sjsj_Button.onClick.RemoveAllListeners();
            m_sjsj_Button.onClick.AddListener(() =>
            {
                MonoSingleton<BajieTurnTableMgr>.Instance.tipsPos = m_sjsj_Button.transform.position;
                ResetBubbleByText("随机事件", "随机获得2-5次免费抽取机会", "Extend/Minigame/BajieTurnTable/Atlas/Main/icon_bjzp_sjsj.png");
            });
            m_bajie_Button.onClick.RemoveAllListeners();
            m_bajie_Button.onClick.AddListener(() =>
            {
                MonoSingleton<BajieTurnTableMgr>.Instance.tipsPos = m_bajie_Button.transform.position;
                // Not yet obtained shows the fixed text bubble; obtained shows the item bubble for
                // supremeChips through TipsItemIdInfo.
                if (MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.supremeHasGot == 0)
                {
                    ResetBubbleByText("八戒", "永久【八戒】角色", "Extend/Minigame/BajieTurnTable/Atlas/Main/icon_bjzp_bajie_small_03.png");
                }
                else
                {
                    MonoSingleton<BajieTurnTableMgr>.Instance.TipsItemIdInfo = MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.supremeChips;
                    ResetBubble(1);
                }
            });
        }
        /// <summary>
        /// Loads the VIP icon for the current privilege level and shows vipK at that level as a
        /// percentage; the null-conditionals leave the number blank when the base result or vipK is
        /// missing.
        /// </summary>
        private void RefreshVipState()
        {
            GameCommon.LoadImage(m_vipImg_Image, string.Format("UI/Atlas/privilege/vip_icon_{0}.png", MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel));
            m_vipTxt_Text.text = string.Format("特权加赠<color=#faec5d>{0}%</color>", MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult?.vipK?[MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel]);
        }
        /// <summary>
        /// Fills one cell per grid entry with the item icon, a "×count" label and a click handler
        /// that opens the item bubble at that cell; entries beyond the panel's child count are
        /// skipped.
        /// </summary>
        private void RefreshItemState()
        {
            for (int i = 0; i < MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.grids.Count; i++)
            {
                if (i < m_gacha_rewards_panel_RectTransform.childCount)
                {
                    // itemData is declared inside the loop, so each click closure keeps its own
                    // grid entry.
                    var itemData = MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.grids[i];
                    Transform itemGo = m_gacha_rewards_panel_RectTransform.GetChild(i);
                    var itemIconImg = itemGo.Find("content_img").GetComponent<Image>();
                    GameCommon.LoadImageByItemId(itemIconImg, "item", itemData.itemId, "imagePath");
                    itemGo.Find("Text").GetComponent<Text>().text = "×" + itemData.count.ConvertLongNum2DisplayStr();
                    var m_click_Button = itemGo.GetComponentInChildren<Button>();
                    m_click_Button.onClick.RemoveAllListeners();
                    m_click_Button.onClick.AddListener(() =>
                    {
                        MonoSingleton<BajieTurnTableMgr>.Instance.TipsItemIdInfo = itemData;
                        MonoSingleton<BajieTurnTableMgr>.Instance.tipsPos = m_click_Button.transform.position;
                        ResetBubble(1);
                    });
                }
            }
        }

        /// <summary>
        /// Each collectState entry is the number of lit slots in the matching row: slot j shows
        /// when j &lt; value. With 3 slots and a value of 2, slots 0 and 1 show and slot 2 hides; a
        /// value of 0 hides the row.
        /// </summary>
        private void RefreshCollectState()
        {
            for (int i = 0; i < MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.collectState.Count; i++)
            {
                if (i < m_rewardPanelGain_RectTransform.childCount)
                {
                    Transform child = m_rewardPanelGain_RectTransform.GetChild(i);
                    int eventType = MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.collectState[i];

                    for (int j = 0; j < child.childCount; j++)
                    {
                        child.GetChild(j).gameObject.SetActiveEx(j < eventType);
                    }
                }
            }
        }

        /// <summary>
        /// Hides each cell's selected frame and fades its shadow to endValue over time; with no
        /// children the parent's own Image is faded instead. HuntSuccess passes 0 and 0.01 seconds
        /// to clear every highlight before a spin.
        /// </summary>
        private void ResetRewardsState(float endValue, float time, RectTransform parent)
        {
            if(parent.childCount > 0)
            {
                foreach (RectTransform child in parent)
                {
                    child.Find("selected_frame").gameObject.SetActiveEx(false);
                    child.Find("shadow").GetComponent<Image>().DOFade(endValue, time);
                }
            }
            else
            {
                parent.GetComponent<Image>().DOFade(endValue, time);
            }
        }

        /// <summary>
        /// Handles a successful draw reply stored in the manager. "single" and "continuous" start a
        /// spin toward rewardIndex; "stop" cancels the spin, shows the reply's reward and requests
        /// base data again. Any other method is ignored.
        /// </summary>
        private void HuntSuccess()
        {
            BajieTurnTableGachaGetPackageResult result = MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableGachaGetPackageResult;
            ResetRewardsState(0, 0.01f, m_gacha_rewards_panel_RectTransform);

            switch (result.method)
            {
                case "single":
                case "continuous":
                    // Lap count: continuous draws spin 2 laps and single draws 3, so a single draw
                    // runs one lap longer.
                    int roundCount = 2;
                    if (String.Equals(result.method, "continuous"))
                    {
                        // During a continuous run the button text switches to the stop label, and
                        // the success reply cancels the 5 second watchdog started with the
                        // request.
                        m_huntContinueText_Text.text = "停止";
                        StopTimeOut();
                    }
                    else
                    {
                        roundCount = 3;
                    }

                    // A normal draw lands on one cell, so the target list holds only rewardIndex.
                    List<int> tips = new List<int>();
                    tips.Add(result.rewardIndex);
                    List<int> rewardList = tips;
                    if (coroutine != null)
                    {
                        StopCoroutine(coroutine);
                    }
                    // The coin text takes the reply's raffleCoinCount before the spin starts.
                    m_coinNum_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableGachaGetPackageResult.raffleCoinCount);
                    coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_gacha_rewards_panel_RectTransform, roundCount, rewardList, result));
                    break;
                // A stop reply ends the run: the spin and the gacha_result voice stop, the reward
                // window opens, base data is requested and the button returns to its
                // continuous-draw label.
                case "stop":
                    if (coroutine != null)
                    {
                        StopCoroutine(coroutine);
                    }
                    SoundMgr.Instance.StopVoice("gacha_result");
                    MonoSingleton<BajieTurnTableMgr>.Instance.ShowRewardBajieTurnTable(result.reward);
                    MonoSingleton<BajieTurnTableMgr>.Instance.SendBaseReq();
                    m_huntContinueText_Text.text = "连续抽";
                    break;
            }
        }

        /// <summary>
        /// Lights cells around the ring one at a time for the given laps and lands on each entry of
        /// rewardIndexList in turn. Each lap visits 12 cells starting right after lastIndex, and
        /// only the final lap may land. Cells 1 to 5 ahead of the target slow the step delay toward
        /// 0.2 s; cells farther away speed it back toward 0.04 s. On a hit the remaining targets
        /// move to tempList; afterwards comes the normal finish, the bonus finish, or a trail and a
        /// restarted spin. isCollectEvent marks bonus spins, which leave already lit shadows alone.
        /// </summary>
        private IEnumerator TraverseUIAndSetOpacityTo(RectTransform parent, int rounds, List<int> rewardIndexList, BajieTurnTableGachaGetPackageResult result, bool isCollectEvent = false)
        {
            int j = 0;
            // Seconds between cell steps; each Lerp halves the gap to its target, so from 0.04
            // toward 0.2 it goes 0.12, 0.16, 0.18.
            float speed = 0.04f;
            bool isSlowDown = false;
            // Local list of targets left after a hit; it shadows the field and is copied into it
            // only when a bonus spin continues.
            List<int> tempList = new List<int>();
            _isAnimationPlaying = true;

            QDebug.Log("开始抽奖动画");

            for (int i = 0; i < rounds; i++)
            {
                // k runs over 12 consecutive values after lastIndex, so k % 12 visits every cell
                // once; with lastIndex 7 the lap is 8, 9, 10, 11, 0, …, 7.
                for (int k = lastIndex + 1; k < lastIndex + gachaRewardsCount + 1; k++) 
                {
                    Transform child = parent.GetChild(k % gachaRewardsCount);
                    Image img = child.Find("shadow").GetComponent<Image>();
                    if (img != null)
                    {
                        // Landing is only possible on the final lap.
                        if (i == rounds - 1)
                        {
                            if (j < rewardIndexList.Count)
                            {
                                // Hit: the marker is moved 0.14 units below the cell and re-shown,
                                // the shadow fades in and stays lit, and lastIndex records the
                                // cell so the next lap or draw starts after it.
                                if (k % gachaRewardsCount == rewardIndexList[j])
                                {
                                    j++;
                                    isSlowDown = false;
                                    lastIndex = child.GetSiblingIndex();

                                    speed = Mathf.Lerp(speed, 0.2f, 0.5f);
                                    SoundMgr.Instance.PlayVoice("bajie_hit");
                                    m_zhongjiang_GameObject.SetActiveEx(false);
                                    Vector3 childPos = child.position;
                                    Vector3 newPos = new Vector3(childPos.x, childPos.y - 0.14f, childPos.z);
                                    m_zhongjiang_GameObject.transform.position = newPos;
                                    m_zhongjiang_GameObject.SetActiveEx(true);
                                    img.DOFade(1, 0.2f);
                                   
                                    // All later targets move into tempList and j is pushed to the
                                    // end, so the rest of this lap cannot land again; a new spin
                                    // plays them.
                                    while (j  < rewardIndexList.Count)
                                    {
                                        tempList.Add(rewardIndexList[j]);
                                        j++;
                                    }

                                    // With targets left the pause is 5 × 0.1 = 0.5 s, otherwise
                                    // 0.2 s.
                                    float waitTime = tempList.Count > 0 ? gachaRewardsblinkTurn * gachaRewardsblinkTime : 0.2f;
                                    yield return new WaitForSecondsRealtime(waitTime);
                                }
                                else if ((rewardIndexList[j] - child.GetSiblingIndex() >= 0 || rewardIndexList[j] - child.GetSiblingIndex() < -gachaRewardsCount / 2) && rewardIndexList[j] - child.GetSiblingIndex() < gachaRewardsCount / 2)
                                {
                                    // Reached when the target is 1 to 5 cells ahead around the
                                    // ring: target 3 from cell 0 gives a difference of 3, and
                                    // target 1 from cell 10 gives -9, which is below -6 and so
                                    // also means 3 cells ahead. The step slows toward 0.2 s here.
                                    if(!isCollectEvent || img.color.a == 0)
                                    {
                                        SoundMgr.Instance.PlayVoice("bajie_single");
                                        img.DOFade(1, 0.2f).OnComplete(() => img.DOFade(0, 0.2f));
                                    }
                                    speed = Mathf.Lerp(speed, 0.2f, 0.5f);
                                    if (!isSlowDown) { isSlowDown = true; }
                                    yield return new WaitForSecondsRealtime(speed);
                                    continue;
                                }
                                else
                                {
                                    // Farther from the target, cells without an active selected
                                    // frame blink and pull the delay back toward 0.04 s.
                                    if (!child.Find("selected_frame").gameObject.activeSelf)
                                    {
                                        speed = Mathf.Lerp(speed, 0.04f, 0.5f);
                                        if (!isCollectEvent || img.color.a == 0)
                                        {
                                            SoundMgr.Instance.PlayVoice("bajie_single");
                                            img.DOFade(1, 0.2f).OnComplete(() => img.DOFade(0, 0.2f));
                                        }
                                    }
                                    yield return new WaitForSecondsRealtime(speed);
                                    continue;
                                }
                            }
                            else
                            {
                                // After the hit, with nothing queued the lap ends at once; with
                                // targets queued a normal spin keeps blinking the rest of the lap,
                                // while a bonus spin skips the remaining cells without waiting.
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
                                            speed = Mathf.Lerp(speed, 0.04f, 0.5f);
                                            img.DOFade(1, 0.2f).OnComplete(() => img.DOFade(0, 0.2f));
                                            SoundMgr.Instance.PlayVoice("bajie_single");
                                         }
                                        yield return new WaitForSecondsRealtime(speed);
                                    }
                                    continue;
                                }
                            }
                        }
                        else if (i == rounds - 2 && k - lastIndex > gachaRewardsCount / 2 && IsInRange(rewardIndexList[j], lastIndex) && IsInRange(rewardIndexList[j], child.GetSiblingIndex()))
                        {
                            // On the second-to-last lap, past its midpoint (more than 6 steps
                            // after lastIndex), the spin already slows when the target lies within
                            // the 6 cells after both lastIndex and the current cell, so the
                            // slow-down carries into the final lap.
                            if (!isCollectEvent || img.color.a == 0)
                            {
                                img.DOFade(1, 0.2f).OnComplete(() => img.DOFade(0, 0.2f));
                                SoundMgr.Instance.PlayVoice("bajie_single");
                            }
                            speed = Mathf.Lerp(speed, 0.2f, 0.5f);
                            if (!isSlowDown) { isSlowDown = true; }
                            yield return new WaitForSecondsRealtime(speed);
                        }
                        else
                        {
                            // Any other cell blinks at the current speed; in a bonus spin a cell
                            // whose shadow is already lit is left as it is, so earlier hits stay
                            // marked.
                            if (!isCollectEvent || img.color.a == 0)
                            {
                                img.DOFade(1, 0.2f).OnComplete(() => img.DOFade(0, 0.2f));
                                SoundMgr.Instance.PlayVoice("bajie_single");
                            }
                            yield return new WaitForSecondsRealtime(speed);
                            continue;
                        }
                    }
                }
            }

            // No targets left: a bonus spin ends with a last trail when newCollects names a
            // collect row (0 to 2), using finalCollectState, and that trail's code 5 calls
            // StopGacha; otherwise StopGacha runs at once. A normal spin hands over to
            // MethodAfterGachaAnimation.
            if (tempList.Count == 0)
            {
                yield return new WaitForSecondsRealtime(0.2f);
                if (isCollectEvent)
                {
                    QDebug.Log("收集事件动画结束");
                    this.tempList.Clear();
                    if (result.collectEvent != null && result.collectEvent.eventParam != null)
                    {
                        // newCollects and bonusIndexes are read at eventRound, the position of
                        // this hit within the bonus run; eventRound returns to 0 once the run is
                        // done.
                        int collectType = result.collectEvent.eventParam.newCollects[eventRound];
                        if (collectType == 0 || collectType == 1 || collectType == 2)
                        {
                            result.collectState = result.collectEvent.eventParam.finalCollectState;
                            // The slot index is the row's count minus one, the last lit slot,
                            // where the trail lands: a count of 2 gives slot 1.
                            int index = result.collectState[collectType] - 1;
                            StartCoroutine(TrailAnimation(result.collectEvent.eventParam.bonusIndexes[eventRound], collectType, index, false, 5));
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
                    StartCoroutine(MethodAfterGachaAnimation(result));
                }
            }
            else
            {
                // Targets remain: the field takes the list so TrailAnimation case 4 can resume. A
                // newCollects value of 0 to 2 first adds one to that row's count and flies a trail
                // that restarts the spin; any other value restarts the spin directly for two laps.
                // eventRound then moves on to the next hit.
                if(result.collectEvent != null && result.collectEvent.eventParam != null)
                {
                    int collectType = result.collectEvent.eventParam.newCollects[eventRound];
                    this.tempList = tempList;
                
                    if (collectType == 0 || collectType == 1 || collectType == 2)
                    {
                        result.collectState[collectType]++;
                        int index = result.collectState[collectType] - 1;
                        StartCoroutine(TrailAnimation(result.collectEvent.eventParam.bonusIndexes[eventRound], collectType, index, false, 4));
                        if(coroutine != null)
                        {
                            StopCoroutine(coroutine);
                        }
                    }
                    else
                    {
                        coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_gacha_rewards_panel_RectTransform, 2, tempList, result, true));
                    }
                    eventRound++;
                }
                else
                {
                    StopGacha();
                }     
            }
        }

        /// <summary>
        /// True when rewardIndex is one of the 6 cells following itemIndex around the ring. With
        /// itemIndex 9 the cells checked are 10, 11, 0, 1, 2, 3; itemIndex itself is not included.
        /// </summary>
        private bool IsInRange(int rewardIndex, int itemIndex)
        {
            for(int i = 0; i < gachaRewardsCount / 2; i++ )
            {
                if((itemIndex + 1 + i) % gachaRewardsCount == rewardIndex) return true;
            }
            return false;
        }

        /// <summary>
        /// Waits 0.3 s, flies the trail from grid cell startIndex to slot endIndex of collect row
        /// gainIndex over 0.5 s, then lights that slot, redraws the rows and branches on
        /// collectEvent. In a continuous run: 0 to 2 fire CollectEvent after 0.5 s, 3 stops and
        /// opens the shop with 10, -1 requests the next draw unless _shouldContinue was cleared.
        /// Otherwise: 0 to 2 fire CollectEvent, 4 resumes the bonus spin with tempList, 5 stops, -1
        /// finishes the draw, and other codes, 3 included, do nothing further.
        /// </summary>
        private IEnumerator TrailAnimation(int startIndex, int gainIndex, int endIndex, bool isContinue, int collectEvent)
        {
            yield return new WaitForSecondsRealtime(0.3f);

            //轨迹特效播放完成顺便播放电量特效
            m_fly_trail_RectTransform.gameObject.SetActiveEx(false);
            m_fly_trail_RectTransform.gameObject.SetActiveEx(true);
            m_fly_trail_RectTransform.position = m_gacha_rewards_panel_RectTransform.GetChild(startIndex).position;

            var pos = m_rewardPanelGain_RectTransform.GetChild(gainIndex).GetChild(endIndex).position;
            m_fly_trail_RectTransform.DOMove(new Vector3(pos.x, pos.y, pos.z), 0.5f).OnComplete(() =>
            {
                // The light-up effect is moved onto the slot and re-enabled the same way.
                m_dianliang_RectTransform.gameObject.SetActiveEx(false);
                m_dianliang_RectTransform.position = pos;
                m_dianliang_RectTransform.gameObject.SetActiveEx(true);
                SoundMgr.Instance.PlayVoice("bajie_click");

                // Collect rows are redrawn only after the trail lands, so the new slot lights when
                // the effect arrives.
                RefreshCollectState();
                if (isContinue)
                {
                    switch (collectEvent)
                    {
                        case 0:
                        case 1:
                        case 2:
                            Timer.DelayCallBack(0.5f, (_) =>
                            {
                                CollectEvent(collectEvent);
                            });
                            break;
                        case 3:
                            StopGacha();
                            OpenShopView(10);
                            break;
                        case -1:
                            // _shouldContinue false means the run was asked to stop, so it ends
                            // instead of sending another request; each automatic request restarts
                            // the 5 second watchdog.
                            if (_shouldContinue)
                            {
                                Timer.DelayCallBack(0.5f, (_) =>
                                {
                                    MonoSingleton<BajieTurnTableMgr>.Instance.SendReqGacha("continuous");
                                    StopTimeOut();
                                    timeOutCoroutine = StartCoroutine(TimeOut());
                                });
                            }
                            else
                            {
                                StopGacha();
                            }
                            break;
                    }

                }
                else
                {
                    switch (collectEvent)
                    {
                        case 0:
                        case 1:
                        case 2:
                            Timer.DelayCallBack(0.5f, (_) =>
                            {
                                CollectEvent(collectEvent);
                            });
                            break;
                        case 3:
                            break;
                        case 4:
                            if (coroutine != null)
                            {
                                StopCoroutine(coroutine);
                            }
                            coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_gacha_rewards_panel_RectTransform, 2, tempList, MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableGachaGetPackageResult, true));
                            break;
                        case 5:
                            StopGacha();
                            break;
                        // Plain finish of a draw with a collect but no event: the flags are
                        // cleared, the reward is shown and base data is requested.
                        case -1:
                            QDebug.Log("动画结束");
                            _isAnimationPlaying = false;
                            _shouldContinue = true;
                            MonoSingleton<BajieTurnTableMgr>.Instance.ShowRewardBajieTurnTable(MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableGachaGetPackageResult.reward);
                            MonoSingleton<BajieTurnTableMgr>.Instance.SendBaseReq();
                            break;
                    }
                }
                
            });
        }

        /// <summary>
        /// Runs one frame after the spin and decides what follows from method and newCollect. A
        /// single draw with a collect (0 to 2) flies a trail that ends the draw; with -1 it shows
        /// the reward and clears the flags. A continuous draw with a collect flies a trail in
        /// continuous mode; with -1 it either stops, opening the shop first when stopReason is 2,
        /// or requests the next draw after 0.5 s.
        /// </summary>
        private IEnumerator MethodAfterGachaAnimation(BajieTurnTableGachaGetPackageResult result)
        {
            yield return null;

            switch (result.method)
            {
                case "single":
                    switch (result.newCollect)
                    {
                        case 0:
                        case 1:
                        case 2:
                            // The row's count minus one is the slot the trail lands on: a count of
                            // 3 targets slot 2.
                            int index = result.collectState[result.newCollect] - 1;
                            // Without a collect event the trail gets -1, its plain finish.
                            int eventType = result.collectEvent != null ? result.collectEvent.eventType : -1;
                            StartCoroutine(TrailAnimation(result.rewardIndex, result.newCollect, index, false, eventType));
                            break;
                        case -1:
                            MonoSingleton<BajieTurnTableMgr>.Instance.ShowRewardBajieTurnTable(result.reward);
                            _isAnimationPlaying = false;
                            _shouldContinue = true;
                            break;
                    }
                    break;
                    
                case "continuous":
                    switch (result.newCollect)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int index = result.collectState[result.newCollect] - 1;
                            int eventType = result.collectEvent != null ? result.collectEvent.eventType : -1;

                            // needStop 1 with stopReason 2 turns the trail code into 3, so the
                            // trail ends the run and opens the shop.
                            if (result.needStop == 1 && result.stopReason == 2)
                            {
                                eventType = 3;
                            }

                            StartCoroutine(TrailAnimation(result.rewardIndex, result.newCollect, index, true, eventType));
                            break;
                        case -1:
                            if (_shouldContinue)
                            {
                                if (result.needStop == 1)
                                {
                                    if(result.stopReason == 2)
                                    {
                                        OpenShopView(10);
                                    }

                                    StopGacha();
                                }
                                else
                                {
                                    Timer.DelayCallBack(0.5f, (_) =>
                                    {
                                        MonoSingleton<BajieTurnTableMgr>.Instance.SendReqGacha("continuous");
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
                    }

                    break;
            }
        }
        /// <summary>
        /// Ends a draw: both flags are reset first so the buttons work again. A single draw shows
        /// its reward and requests base data here; any other method sends a "stop" request, and the
        /// "stop" case of HuntSuccess is where such a run's reward is shown.
        /// </summary>
        private void StopGacha()
        {
            _shouldContinue = true;
            _isAnimationPlaying = false;

            if (String.Equals(MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableGachaGetPackageResult.method, "single"))
            {
                MonoSingleton<BajieTurnTableMgr>.Instance.ShowRewardBajieTurnTable(MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableGachaGetPackageResult.reward);
                MonoSingleton<BajieTurnTableMgr>.Instance.SendBaseReq();
            }
            else
            {
                MonoSingleton<BajieTurnTableMgr>.Instance.SendReqGacha("stop");
            }
        }
        /// <summary>
        /// Plays the event of a full collect row. 0 shows the bonus banner with the number of bonus
        /// cells, then after 1.5 s empties row 0 and spins over the bonus cells, or stops when
        /// there are none. 1 shows the gift banner and after 1.5 s opens UICaiShenGiftView with the
        /// reply's two sequences. 2 only stops.
        /// </summary>
        private void CollectEvent(int type)
        {
            switch (type)
            {
                case 0:
                    var rewardIndexes = MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableGachaGetPackageResult?.collectEvent?.eventParam?.bonusIndexes;
                    // Count goes through a null-conditional, so a missing list leaves the text
                    // null and later ends the run through StopGacha.
                    m_event_num_Text.text = rewardIndexes?.Count.ToString();

                    m_shijian_GameObject.SetActiveEx(true);
                    SoundMgr.Instance.PlayVoice("bajie_caishen");

                    Timer.DelayCallBack(1.5f, (_) =>
                    {
                        m_shijian_GameObject.SetActiveEx(false);

                        var gain = m_rewardPanelGain_RectTransform.GetChild(0);
                        // Row 0 is emptied both in the base data and on screen before the bonus
                        // spin.
                        MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.collectState[0] = 0;
                        for (int i = 0; i < gain.childCount; i++)
                        {
                            gain.GetChild(i).gameObject.SetActiveEx(false);
                        }

                        if (rewardIndexes != null)
                        {
                            var result = MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableGachaGetPackageResult;
                           
                            m_huntContinueText_Text.text = "连续抽";
                            // Clearing _shouldContinue keeps the continuous button from sending a
                            // new request while the bonus spin runs; it shows the wait tip
                            // instead.
                            _shouldContinue = false;
                            ResetRewardsState(0, 0.01f, m_gacha_rewards_panel_RectTransform);

                            coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_gacha_rewards_panel_RectTransform, 2, rewardIndexes, result, true));
                        }
                        else
                        {
                            StopGacha();
                            m_huntContinueText_Text.text = "连续抽";
                        }
                    });
                    break;
                case 1:
                    m_zengli_GameObject.SetActiveEx(true);
                    SoundMgr.Instance.PlayVoice("bajie_caishen");
                    Timer.DelayCallBack(1.5f, (_) =>
                    {
                        QDebug.Log("财神赠礼");
                        m_zengli_GameObject.SetActiveEx(false);
                        // The flags stay set here; ResetButton, registered for UI_CAISHEN_OPEN, is
                        // the handler that clears them.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICaiShenGiftView>((view) =>
                        {
                            if (view is UICaiShenGiftView caishenView)
                            {
                                caishenView.rewardSequence = MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableGachaGetPackageResult?.collectEvent?.eventParam?.rewardSequence;
                                caishenView.otherSequence = MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableGachaGetPackageResult?.collectEvent?.eventParam?.otherSequence;
                            }
                        });
                    });
                    break;
                case 2:
                    StopGacha();
                    break;
            }
        }

        /// <summary>
        /// initialVal is passed to the buy window as given: 1 from the coin button, 10 when a run
        /// stops with stopReason 2.
        /// </summary>
        private void OpenShopView(int initialVal)
        {
            var data = new UIFestivalZPBuyViewData()
            {
                initialVal = initialVal,
                product = MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult?.productInfo
            };
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFestivalZPBuy>(null, data);
        }

        /// <summary>
        /// Ignores null or already clicked buttons and closes any open bubble first. While a spin
        /// plays only ID 3, the continuous button, gets through, and then acts as stop by clearing
        /// _shouldContinue so the run ends after the current draw. When idle it sends a continuous
        /// request and starts the 5 second watchdog; when a stop is already pending it shows a wait
        /// tip.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null || mButton.HasBeenClicked()) { return; }

            ResetBubble(0);

            if (_isAnimationPlaying && mButton.eventID != 3)
            {
                GameCommon.ShowTips("请稍候~");
                return;
            }

            switch (mButton.eventID)
            {
                // A single draw only sends the request; the animation starts when the success
                // event reaches HuntSuccess.
                case (int)MButtonEventID._hunt1_btn:
                    MonoSingleton<BajieTurnTableMgr>.Instance.SendReqGacha("single");
                    break;
                case (int)MButtonEventID._huntContinue_btn:
                    if (_isAnimationPlaying && _shouldContinue)
                    {
                        _shouldContinue = false;
                        m_huntContinueText_Text.text = "连续抽";
                    }
                    else if (!_isAnimationPlaying && _shouldContinue)
                    {
                        MonoSingleton<BajieTurnTableMgr>.Instance.SendReqGacha("continuous");
                        StopTimeOut();
                        timeOutCoroutine = StartCoroutine(TimeOut());
                    }
                    else
                    {
                        GameCommon.ShowTips("请稍候~");
                    }
                    break;

                case (int)MButtonEventID.coin_info:
                    OpenShopView(1);
                    break;
                case (int)MButtonEventID._closeBtn:
                    CloseView();
                    break;
                case (int)MButtonEventID._ruleBtn:
                    // The rule window opens only when the BajieRule config item exists; a missing
                    // title or content leaves that field unset.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out BaseConfigItem item, "BajieRule"))
                    {
                        var viewData = new CommonRuleViewData();
                        if (item.TryGetString(out string title, "title"))
                        {
                            viewData.title = title;
                        }
                        if (item.TryGetString(out string content, "content"))
                        {
                            viewData.content = content;
                        }
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, viewData);
                    }
                    break;
                case (int)MButtonEventID._detailBtn:
                    // vipBonusList is set before InitContent so the content is built with it.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>(
                        view => {
                            ((UITurntableGameDetailView)view).vipBonusList = MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult?.vipK;
                            ((UITurntableGameDetailView)view).InitContent();
                        });
                    break;
                case (int)MButtonEventID.btn_diamond:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
            }
        }

        /// <summary>
        /// Watchdog for continuous requests: unless a success or failure stops it within 5
        /// real-time seconds, the run is stopped.
        /// </summary>
        private IEnumerator TimeOut()
        {
            yield return new WaitForSecondsRealtime(5f);

            StopGacha();
        }

        /// <summary>
        /// isOpen 1 shows the bubble at tipsPos and fills icon, name and desc from the item config
        /// of TipsItemIdInfo; any other value hides it. A null TipsItemIdInfo or a missing config
        /// keeps the previous texts.
        /// </summary>
        private void ResetBubble(int isOpen)
        {
            if(isOpen == 1)
            {
                m_BubbleTips_GameObject.SetActiveEx(true);
                m_BubbleTips_GameObject.GetComponent<RectTransform>().position = MonoSingleton<BajieTurnTableMgr>.Instance.tipsPos;
                var itemInfo = MonoSingleton<BajieTurnTableMgr>.Instance.TipsItemIdInfo;
                if(itemInfo != null)
                {
                    GameCommon.LoadImageByItemId(m_tips_img_reward_Image, "item", itemInfo.itemId, "imagePath");
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem item, itemInfo.itemId))
                    {
                        if (item.TryGetString(out string name, "name"))
                        {
                            m_bubbleTips_text_name_Text.text = name;
                        }
                        if (item.TryGetString(out string content, "desc"))
                        {
                            m_bubbleTips_text_des_Text.text = content;
                        }
                    }
                }
            }
            else
            {
                m_BubbleTips_GameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Shows the bubble at tipsPos with z lowered by 20; texts and icon are replaced only when
        /// text is non-empty.
        /// </summary>
        private void ResetBubbleByText(string nameStr, string text, string path)
        {
            m_BubbleTips_GameObject.SetActiveEx(true);
            var rect = m_BubbleTips_GameObject.GetComponent<RectTransform>();
            Vector3 adjustPos = new Vector3(MonoSingleton<BajieTurnTableMgr>.Instance.tipsPos.x, MonoSingleton<BajieTurnTableMgr>.Instance.tipsPos.y, MonoSingleton<BajieTurnTableMgr>.Instance.tipsPos.z - 20f);
            rect.position = adjustPos;
            if (!string.IsNullOrEmpty(text))
            {
                m_bubbleTips_text_name_Text.text = nameStr;
                m_bubbleTips_text_des_Text.text = text;
                GameCommon.LoadImage(m_tips_img_reward_Image, path);
            }
        }

        /// <summary>
        /// Clears both flags so the buttons accept input again; used on draw failure and when the
        /// gift window event arrives.
        /// </summary>
        private void ResetButton()
        {
            _isAnimationPlaying = false;
            _shouldContinue = true;
        }
        /// <summary>
        /// Stops the latest watchdog if one was ever started.
        /// </summary>
        private void StopTimeOut()
        {
            if(timeOutCoroutine != null)
            {
                StopCoroutine(timeOutCoroutine);
            }
        }

        /// <summary>
        /// A failed draw cancels the watchdog and unlocks the buttons without touching any running
        /// spin.
        /// </summary>
        private void GachaFail()
        {
            StopTimeOut();
            ResetButton();
        }
        /// <summary>
        /// Closes this window and requests the activity collection info again.
        /// </summary>
        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBajieTurnTableView>();
            Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
        }
    }
}
