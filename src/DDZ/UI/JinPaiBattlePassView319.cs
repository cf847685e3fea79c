/*
 * Runs a two-tab activity window. One tab shows a leveled reward strip with an experience slider;
 * the other hosts a challenge view that is added at runtime. InitUi binds the widgets from
 * UIRuntimeComponents, and Awake then registers buttons, fades the window in, sets music and
 * icons, picks the starting tab and, in pop mode, shrinks the window behind a purchase window.
 * Button clicks and event-center messages lead into OnBtnTab1Clicked, OpenBattlePass and
 * RefreshDataInfo, which read the reward package held by the FireBattlePassMgr singleton. The
 * scroll position of the strip decides which level the large reward item previews, and OnDestroy
 * stops the countdown and clears the manager's data.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class JinPaiBattlePassView319 : UIBaseView
    {
        /// <summary>
        /// Ids compared against MButton.eventID in OnButtonClick. Numbering starts at Bg = 1, so
        /// btnClose is 2 and so on up to btn_yulan at 12, and inserting a member shifts every id
        /// after it. Bg has no case, so clicking it only sends the click-item event that hides the
        /// bubble tip.
        /// </summary>
        private enum MButtonEventID
        {
            Bg = 1,
            btnClose,
            btnHelp,
            btn_coin,
            btn_diamond,
            btn_peach,
            tab1,
            tab2,
            _getAllBtnReward,
            _buyCommonBtn,
            _detailBtn,
            btn_yulan,
        }

        /// <summary>
        /// The one countdown coroutine that writes the remaining time into m_txtDate_Text. It is
        /// stopped before every restart so that two countdowns never write the same label, and it
        /// is stopped again in OnDestroy.
        /// </summary>
        private Coroutine tCoroutine;
        /// <summary>
        /// Whether the root2 object of the large reward item is currently shown; it keeps
        /// ScrollValueChange from toggling that object on every scroll event.
        /// </summary>
        private bool isShowRewardBig;
        private bool isShowingAnimation;
        /// <summary>
        /// Horizontal scroll position from the previous ScrollValueChange call, used to tell a
        /// rightward scroll from a leftward one.
        /// </summary>
        private float oldDir;
        /// <summary>
        /// Replaced in RegisterButton by the list from UIRuntimeComponents; positions in it, as
        /// used in Awake, follow that list's order, not MButtonEventID.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// The "root2" child of the large reward item, looked up once in InitScrollableView and
        /// shown or hidden as the strip nears its right end.
        /// </summary>
        private GameObject m_ItemRewardBigReward_GameObject;
        /// <summary>
        /// Width of one reward item in the strip. The value 120 holds only until InitScrollableView
        /// reads the template's real width, and every slider, scroll and preview calculation
        /// depends on it.
        /// </summary>
        private float loopItem_width = 120;
        

        public override void initView()
        {
            base.initView();
            
            InitUi();
        }

        /// <summary>
        /// Calls Reset, then casts successive CurrentObject() results with as. Fields are matched
        /// to objects purely by call order, so adding, removing or reordering a line shifts every
        /// later binding. A type mismatch leaves the field null instead of throwing.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uiRC = gameObject.GetComponent<UIRuntimeComponents>();
            uiRC.Reset();
            
            m_txtDate_Text = uiRC.CurrentObject() as Text;
            m_DualDanNewYearChallenge_GameObject = uiRC.CurrentObject() as GameObject;
            m_txtCoin_Text = uiRC.CurrentObject() as Text;
            m_txtDiamond_Text = uiRC.CurrentObject() as Text;
            m_txtPeach_Text = uiRC.CurrentObject() as Text;
            m_ContentRoot_CanvasGroup = uiRC.CurrentObject() as CanvasGroup;
            m_BgRoot_CanvasGroup = uiRC.CurrentObject() as CanvasGroup;
            m_tab1RedPoint_GameObject = uiRC.CurrentObject() as GameObject;
            m_tab2RedPoint_GameObject = uiRC.CurrentObject() as GameObject;
            m_tab1_txt_GameObject = uiRC.CurrentObject() as GameObject;
            m_tab1_txt_unSelect_GameObject = uiRC.CurrentObject() as GameObject;
            m_tab2_txt_GameObject = uiRC.CurrentObject() as GameObject;
            m_tab2_txt_unSelect_GameObject = uiRC.CurrentObject() as GameObject;
            m_getAllBtnReward_GameObject = uiRC.CurrentObject() as GameObject;
            m_buyCommonBtn_GameObject = uiRC.CurrentObject() as GameObject;
            m_expSlider_Slider = uiRC.CurrentObject() as Slider;
            m_expSlider_RectTransform = uiRC.CurrentObject() as RectTransform;
            m_ItemRewardBig_GameObject = uiRC.CurrentObject() as GameObject;
            m_rewardBtnRedPoint_GameObject = uiRC.CurrentObject() as GameObject;
            m_ItemRewardBig_ItemRewardFirePass = uiRC.CurrentObject() as ItemRewardFirePass;
            m_vipImg_Image = uiRC.CurrentObject() as Image;
            m_vipTxt_Text = uiRC.CurrentObject() as Text;
            m_BubbleTips_GameObject = uiRC.CurrentObject() as GameObject;
            m_tips_img_reward_Image = uiRC.CurrentObject() as Image;
            m_bubbleTips_text_name_Text = uiRC.CurrentObject() as Text;
            m_bubbleTips_text_des_Text = uiRC.CurrentObject() as Text;
            m_ItemRewardFirePass_GameObject = uiRC.CurrentObject() as GameObject;
            m_MScrollView = uiRC.CurrentObject() as MScrollView;
            m_Content_RectTransform = uiRC.CurrentObject() as RectTransform;
            m_MScrollView_RectTransform = uiRC.CurrentObject() as RectTransform;
            m_UIFireBattlePassView_GameObject = uiRC.CurrentObject() as GameObject;
            m_icon_fireWork_Image = uiRC.CurrentObject() as Image;
            m_peach_Image = uiRC.CurrentObject() as Image;
            m_selected_GameObject1 = uiRC.CurrentObject() as GameObject;
            m_selected_GameObject2 = uiRC.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Takes the button list gathered by UIRuntimeComponents and gives every button
        /// OnButtonClick as its only listener; Awake later reads this list by position.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents uiRC = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiRC.ButtonList;
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton m = ButtonList[i];
                AddButtonListener(m);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener takes each button out of ButtonList,
            // and a forward loop would skip entries.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton m = ButtonList[i];
                RemoveButtonListener(m);
            }

            // Once all listeners are gone, Clear and TrimExcess leave the list empty with its
            // spare capacity released.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Null buttons are ignored. Otherwise the button is added to ButtonList only if absent, so
        /// repeated calls never duplicate it, and its listeners are cleared before OnButtonClick is
        /// added so that it fires once per click.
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
        /// Null buttons are ignored; otherwise the button's onClick listeners are cleared and it
        /// leaves ButtonList.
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
        /// Order matters here. Buttons must be registered before the tab choice reads ButtonList.
        /// InitScrollableView must set loopItem_width before OnBtnTab1Clicked reaches
        /// RefreshDataInfo, which uses that width for slider size and scroll offsets.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
            UpdateUserDataInfo();
            // Binds the large reward item's own widgets before ShowItemRewardBig and SetData use
            // them.
            m_ItemRewardBig_ItemRewardFirePass.InitUi();
            m_DualDanNewYearChallenge_GameObject.AddComponent<DualDanNewYearChallengeView>();
            Singleton<DualDanTaskMgr>.Instance.SendDualDanTaskInfoVo();
            InitScrollableView();
            // From() makes each fade run from alpha 0 up to the current alpha over 0.3 seconds, so
            // content and background fade in together.
            m_ContentRoot_CanvasGroup.DOFade(0, 0.3f).From();
            m_BgRoot_CanvasGroup.DOFade(0, 0.3f).From();
            SoundMgr.Instance.StopAllVoice();
            // Both the background music and expId below are looked up by the package's periodId.
            // The resulting item id then supplies the icon for both the counter image and the
            // firework image.
            SoundMgr.Instance.PlayBGAudio(
                ActivityConfig.BgmDic[MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.periodId],
                true, true);

            MonoSingleton<FireBattlePassMgr>.Instance.expId =
                ActivityConfig.ActivityItemIdDic[MonoSingleton<FireBattlePassMgr>.Instance
                    .fireBattlePassRewardPackageResult.periodId];
            GameCommon.LoadImageByItemId(m_peach_Image, "item",
                MonoSingleton<FireBattlePassMgr>.Instance.expId,
                "imagePath");
            GameCommon.LoadImageByItemId(m_icon_fireWork_Image, "item",
                MonoSingleton<FireBattlePassMgr>.Instance.expId,
                "imagePath");
            // Only a paid pass whose tasks red-point flag equals 1 opens through ButtonList[7].
            // That is the button at that list position, not an event id, so this branch needs at
            // least eight registered buttons. Every other case opens tab 1.
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.paid)
            {
                if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState
                    .tasks == 1)
                {
                    OnButtonClick(ButtonList[7]);
                }
                else
                {
                    OnBtnTab1Clicked();
                }
            }
            else
            {
                OnBtnTab1Clicked();
            }

            // Runs after the tab is set up, so in pop mode the window is already filled when it is
            // shrunk and the purchase window opens over it.
            CheckPopMode();
            // Reports the activity scene name; OnDestroy sends "hall" to switch it back.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_tongxingzhen");
        }

        /// <summary>
        /// Restores the "hall" scene name first, then drops button listeners, stops the countdown
        /// and effect audio, and clears FireBattlePassMgr's data.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            base.OnDestroy();
            UnRegisterButton();
            if (tCoroutine != null)
            {
                StopCoroutine(tCoroutine);
            }

            SoundMgr.Instance.StopEffAudio();

            MonoSingleton<FireBattlePassMgr>.Instance.ClearData();
        }

        /// <summary>
        /// Each registration has a matching Unregister in OnRemoveListener, and the two lists must
        /// change together. 1100 is a raw event id whose handler refreshes the coin and diamond
        /// text.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_OPENTASK, OpenTaskPanel);
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS, OpenBattlePass);
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_BUYEXP, UpdateInfoAfterBuyExp);
            EventCenter.Instance.Register(UIEventType.UI_FIREPASS_GETSINGLEREWARD, GetSingleReward);
            EventCenter.Instance.Register(UIEventType.UI_FIREPASS_GETALLREWARD, GetAllReward);
            EventCenter.Instance.Register(UIEventType.UI_STORE_PAY_SUCCESS, RechargeSuccess);
            EventCenter.Instance.Register(UIEventType.UI_VIPSTATE_REFRESH, RechargeVipState);
            EventCenter.Instance.Register(UIEventType.UI_FIREPASS_CLICKITEM, ResetBubble);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPEACH_OPENTASK, OpenTaskPanel);
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS, OpenBattlePass);
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPEACH_BUYEXP, UpdateInfoAfterBuyExp);
            EventCenter.Instance.Unregister(UIEventType.UI_FIREPASS_GETSINGLEREWARD, GetSingleReward);
            EventCenter.Instance.Unregister(UIEventType.UI_FIREPASS_GETALLREWARD, GetAllReward);
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_PAY_SUCCESS, RechargeSuccess);
            EventCenter.Instance.Unregister(UIEventType.UI_VIPSTATE_REFRESH, RechargeVipState);
            EventCenter.Instance.Unregister(UIEventType.UI_FIREPASS_CLICKITEM, ResetBubble);
        }


        //运营位刷新完烟火值
        private void UpdateInfo()
        {
            // Reads DualDanTaskMgr.fireworkCount, while OpenTaskPanel and OpenBattlePass show
            // FireBattlePassMgr.GetExp() in the same label.
            m_txtPeach_Text.text =
                GameCommon.ConvertLongNum2DisplayStr(Singleton<DualDanTaskMgr>.Instance.fireworkCount);
        }

        //买完烟火刷新
        private void UpdateInfoAfterBuyExp(object ob)
        {
            UpdateInfo();
            UpdateUserDataInfo();
            // For any other payload type, as yields null, so only the counters refresh and no
            // popup opens.
            FireBattlePassBuyExpResult fireBattlePassBuyExpResult = ob as FireBattlePassBuyExpResult;
            if (fireBattlePassBuyExpResult != null)
            {
                // The popup lists one reward: the period's activity item in the bought amount
                // buyExp.
                List<RewardItem> list = new List<RewardItem>
                {
                    new RewardItem(ActivityConfig.ActivityItemIdDic[
                            MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.periodId],
                        fireBattlePassBuyExpResult.buyExp, "", 0)
                };
                Singleton<DualDanMainMgr>.Instance.OpenRewardPopup(list, null, 3f);
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            // A null button, or one that HasBeenClicked reports as already clicked, is ignored.
            if (mButton == null || mButton.HasBeenClicked())
                return;
            // Sends click-item 0 before any action; ResetBubble handles 0 in its default branch by
            // hiding the bubble tip.
            EventCenter.Instance.SendEvent(UIEventType.UI_FIREPASS_CLICKITEM, 0);
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btnClose:
                    // Closing the window also asks the activity collection manager to request its
                    // info again.
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<JinPaiBattlePassView319>();
                    Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
                    break;
                case (int)MButtonEventID.btnHelp:
                    Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("jinPaiBattlePassRule");
                    break;
                case (int)MButtonEventID.tab1:
                    OnBtnTab1Clicked();
                    break;
                case (int)MButtonEventID.tab2:
                    OnBtnTab2Clicked();
                    break;
                case (int)MButtonEventID.btn_coin:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    break;
                case (int)MButtonEventID.btn_diamond:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
                case (int)MButtonEventID.btn_peach:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJinPaiBattlePassBuyProducts>();
                    break;
                case (int)MButtonEventID._buyCommonBtn:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJinPaiBattlePassBuy>();
                    break;
                case (int)MButtonEventID._getAllBtnReward:
                    MonoSingleton<FireBattlePassMgr>.Instance.SendReqAllReward();
                    break;
                case (int)MButtonEventID._detailBtn:
                    // The callback fills the detail view's vipBonusList from vipRewardK, which
                    // stays null when no package is loaded, before InitContent builds the view.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>(view =>
                    {
                        var vip = view as UITurntableGameDetailView;
                        if (vip != null) vip.vipBonusList = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.vipRewardK;
                        vip?.InitContent();
                    });
                    string [] strings = { "card1", "vip" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,"fireworks",strings);
                    break;
                case (int)MButtonEventID.btn_yulan:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJinPaiBattlePassPreview>();
                    break;
            }
        }

        /// <summary>
        /// Coin text shows UserData.chip and diamond text shows UserData.diamond, each formatted by
        /// ConvertLongNum2DisplayStr.
        /// </summary>
        private void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
        }

        /// <summary>
        /// Shows the battle-pass view and the tab-1 highlight while hiding the challenge view and
        /// the tab-2 highlight. OnBtnTab2Clicked sets the exact opposite eight states, so a new tab
        /// widget needs a line in both. OpenBattlePass then refreshes the tab's data, and a
        /// tracking event is sent.
        /// </summary>
        private void OnBtnTab1Clicked()
        {
            GameObjectEx.SetActiveEx(m_UIFireBattlePassView_GameObject, true);
            GameObjectEx.SetActiveEx(m_DualDanNewYearChallenge_GameObject, false);
            GameObjectEx.SetActiveEx(m_selected_GameObject1, true);
            GameObjectEx.SetActiveEx(m_tab1_txt_GameObject, true);
            GameObjectEx.SetActiveEx(m_tab1_txt_unSelect_GameObject, false);
            GameObjectEx.SetActiveEx(m_selected_GameObject2, false);
            GameObjectEx.SetActiveEx(m_tab2_txt_GameObject, false);
            GameObjectEx.SetActiveEx(m_tab2_txt_unSelect_GameObject, true);
            OpenBattlePass();
            string [] strings = {"card1", "battle_pass", "card2","prize" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,"activity_collection",strings);
        }

        /// <summary>
        /// Mirror of OnBtnTab1Clicked with no data refresh: only visibility flips, and a tracking
        /// event ending in "tasks" is sent.
        /// </summary>
        private void OnBtnTab2Clicked()
        {
            GameObjectEx.SetActiveEx(m_UIFireBattlePassView_GameObject, false);
            GameObjectEx.SetActiveEx(m_DualDanNewYearChallenge_GameObject, true);
            GameObjectEx.SetActiveEx(m_selected_GameObject1, false);
            GameObjectEx.SetActiveEx(m_tab1_txt_GameObject, false);
            GameObjectEx.SetActiveEx(m_tab1_txt_unSelect_GameObject, true);
            GameObjectEx.SetActiveEx(m_selected_GameObject2, true);
            GameObjectEx.SetActiveEx(m_tab2_txt_GameObject, true);
            GameObjectEx.SetActiveEx(m_tab2_txt_unSelect_GameObject, false);
            string [] strings = {"card1", "battle_pass", "card2","tasks" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,"activity_collection",strings);
        }

        //进入烟火任务界面时
        private void OpenTaskPanel()
        {
            // Broadcasts a task-info update, then shows battle-pass experience and restarts the
            // countdown from the package's leftTime, stopping the old coroutine first.
            EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANTASK_UPDATEINFO);
            m_txtPeach_Text.text =
                GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<FireBattlePassMgr>.Instance.GetExp());
            if (tCoroutine != null)
            {
                StopCoroutine(tCoroutine);
            }

            tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_txtDate_Text,
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.leftTime, "剩余时间："));
            // Each tab's red point shows only when its own flag in tabRedPointState equals 1.
            GameObjectEx.SetActiveEx(m_tab1RedPoint_GameObject,
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState
                    .battlePass == 1);
            GameObjectEx.SetActiveEx(m_tab2RedPoint_GameObject,
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState.tasks ==
                1);
        }

        //进入烟火战斗通行证界面时
        private void OpenBattlePass()
        {
            m_txtPeach_Text.text =
                GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<FireBattlePassMgr>.Instance.GetExp());
            GameObjectEx.SetActiveEx(m_tab1RedPoint_GameObject,
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState
                    .battlePass == 1);
            // Tests the tab-2 red point as it was before the update below. If that point was shown
            // but tasks is no longer 1, the layout is forced back to tab 1 with the same eight
            // states OnBtnTab1Clicked sets.
            if (m_tab2RedPoint_GameObject.activeSelf &&
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState.tasks != 1)
            {
                GameObjectEx.SetActiveEx(m_UIFireBattlePassView_GameObject, true);
                GameObjectEx.SetActiveEx(m_DualDanNewYearChallenge_GameObject, false);
                GameObjectEx.SetActiveEx(m_selected_GameObject1, true);
                GameObjectEx.SetActiveEx(m_tab1_txt_GameObject, true);
                GameObjectEx.SetActiveEx(m_tab1_txt_unSelect_GameObject, false);
                GameObjectEx.SetActiveEx(m_selected_GameObject2, false);
                GameObjectEx.SetActiveEx(m_tab2_txt_GameObject, false);
                GameObjectEx.SetActiveEx(m_tab2_txt_unSelect_GameObject, true);
            }

            GameObjectEx.SetActiveEx(m_tab2RedPoint_GameObject,
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState.tasks ==
                1);

            // The countdown and data refresh run only while the battle-pass view is visible. An
            // open-battle-pass event that arrives while tab 2 stays shown therefore updates only
            // the counter and the red points.
            if (m_UIFireBattlePassView_GameObject.activeSelf)
            {
                if (tCoroutine != null)
                {
                    StopCoroutine(tCoroutine);
                }

                tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_txtDate_Text,
                    MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.leftTime,
                    "剩余时间："));

                RefreshDataInfo();
            }
        }

        private void CheckPopMode() //弹出购买界面
        {
            // In pop mode the window is scaled to zero, so it stays loaded but unseen, and the
            // purchase window opens in front.
            if (MonoSingleton<FireBattlePassMgr>.Instance.IsPopMode())
            {
                transform.localScale = Vector3.zero;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJinPaiBattlePassBuy>();
            }
        }

        private void RechargeSuccess()
        {
            // Acts only while the purchase window is open; a payment success with that window
            // closed leaves this view unchanged.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJinPaiBattlePassBuy>())
            {
                GameCommon.ShowTips("充值成功");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJinPaiBattlePassBuy>();
                // In pop mode this window also closes and a push-window-closed event is sent;
                // otherwise the pass info is requested again from the manager.
                if (MonoSingleton<FireBattlePassMgr>.Instance.IsPopMode())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<JinPaiBattlePassView319>();
                    EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
                }
                else
                {
                    MonoSingleton<FireBattlePassMgr>.Instance.SendReqFireBattlePassInfo();
                }
            }
        }

        private void InitScrollableView()
        {
            // Reads the real item width from the template's sizeDelta.x, replacing the default of
            // 120.
            loopItem_width = m_ItemRewardFirePass_GameObject.GetComponent<RectTransform>().sizeDelta.x;
            // root2 is looked up only while the field is null; if the large item has no such
            // child, the field stays null.
            if (m_ItemRewardBigReward_GameObject == null)
            {
                if (m_ItemRewardBig_ItemRewardFirePass.GetComponent<UIRuntimeComponents>()
                    .TryGetComponentByName("root2", out GameObject ob))
                {
                    m_ItemRewardBigReward_GameObject = ob;
                }
            }
        }

        //列表刷新
        private void RefreshRewardItem(MScrollView.ItemInfo itemInfo)
        {
            GameObject item = itemInfo.itemGO;
            var rewardIndex = itemInfo.itemIndex;
            // TryAddComponent adds ItemRewardFirePass only when the item lacks it, and InitUi
            // binds its widgets before SetData.
            ItemRewardFirePass rewardFirePass = GameObjectEx.TryAddComponent<ItemRewardFirePass>(item);
            rewardFirePass.InitUi();
            item.SetActive(true);
            // itemIndex is zero-based and levels start at 1, so item 0 shows level 1.
            rewardFirePass.SetData(rewardIndex + 1); //设置数据
        }

        //刷新界面数据
        private void RefreshDataInfo()
        {
            RechargeVipState();
            int curentLvl = MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel();
            int lastLvl = MonoSingleton<FireBattlePassMgr>.Instance.GetLastLevel();
            // If experience is unchanged since the last value, or the last level was already the
            // maximum, the slider jumps straight to the current value. Otherwise the slider is set
            // to the old value and then animated to the new one.
            if (MonoSingleton<FireBattlePassMgr>.Instance.GetExp() ==
                MonoSingleton<FireBattlePassMgr>.Instance.GetLastExp() ||
                lastLvl == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel()) //买不到直接更新进度条
            {
                if (curentLvl == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel()) //满了
                {
                    m_expSlider_Slider.value = 1f;
                }
                else
                {
                    // Progress is completed levels plus the fraction of the current level, divided
                    // by the maxLevel - 1 gaps between items: (lvl - 1 + (exp -
                    // rewards[lvl-1].exp) / rewards[lvl].deltaExp) / (max - 1). Example: max 10,
                    // level 3, exp 250, rewards[2].exp 200 and rewards[3].deltaExp 100 give (2 +
                    // 0.5) / 9 ≈ 0.278. At level 0 nothing is subtracted.
                    float v = ((curentLvl - 1) * 1f +
                               (MonoSingleton<FireBattlePassMgr>.Instance.GetExp() *
                                1f -
                                (curentLvl == 0
                                    ? 0
                                    : (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[
                                        curentLvl - 1].exp *
                                       1f))) /
                               (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[
                                   curentLvl].deltaExp * 1f)) /
                              (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel() - 1);
                    m_expSlider_Slider.value = v;
                }
            }
            else //动画播放进度条
            {
                // Same formula fed by GetLastLevel and GetLastExp, so the bar starts where the
                // previous data left it.
                float v = ((lastLvl - 1) * 1f +
                           (MonoSingleton<FireBattlePassMgr>.Instance.GetLastExp() *
                            1f -
                            (lastLvl == 0
                                ? 0
                                : (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult
                                    .rewards[
                                        lastLvl - 1].exp *
                                   1f))) /
                           (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[
                               lastLvl].deltaExp * 1f)) /
                          (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel() - 1);
                m_expSlider_Slider.value = v;
                // After 0.5 seconds the bar tweens over 0.5 seconds to the current value, or to 1
                // at the maximum level.
                GameCommon.DelayExecute(0.5f,
                    (object[] _) =>
                    {
                        // At the maximum level the bar fills. Otherwise the code first checks that
                        // the slider still exists, because the window may be destroyed during the
                        // delay, and only then computes the current value.
                        if (curentLvl == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel()) //满了
                        {
                            m_expSlider_Slider.DOValue(1, 0.5f);
                        }

                        else if (m_expSlider_Slider)
                        {
                            float v1 = ((curentLvl - 1) * 1f +
                                        (MonoSingleton<FireBattlePassMgr>.Instance.GetExp() *
                                         1f -
                                         (curentLvl == 0
                                             ? 0
                                             : (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult
                                                 .rewards[curentLvl - 1].exp *
                                                1f))) /
                                        (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult
                                            .rewards[
                                                curentLvl].deltaExp * 1f)) /
                                       (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel() - 1);
                            m_expSlider_Slider.DOValue(v1, 0.5f);
                        }
                    });
            }

            // One loop item per level, so the strip length is the maximum level.
            var totalLength = MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel();
            //刷新scrollview数据
            m_MScrollView.InitForLoop(m_ItemRewardFirePass_GameObject, 1, totalLength,
                RefreshRewardItem, false);
            // Removing the listener before adding it keeps exactly one ScrollValueChange listener,
            // since RefreshDataInfo runs on every battle-pass refresh.
            m_MScrollView.onValueChanged.RemoveListener(ScrollValueChange);
            m_MScrollView.onValueChanged.AddListener(ScrollValueChange);

            //刷新边界值
            m_expSlider_RectTransform.sizeDelta = new Vector2(totalLength * loopItem_width - loopItem_width,
                m_expSlider_RectTransform.sizeDelta.y);
            // Together with the width set above, this makes the slider (totalLength - 1) item
            // widths long and starts it half an item in. With 10 levels and width 120, it is 1080
            // wide at x = 60.
            m_expSlider_RectTransform.localPosition = new Vector2(loopItem_width / 2,
                m_expSlider_RectTransform.localPosition.y);

            //奖励列表有没有奖励可以领取
            var getAllBtnFlag = MonoSingleton<FireBattlePassMgr>.Instance.HasNotGetReward(out var notGetlevelValue);
            // The claim-all button and its red point follow the same flag. notGetlevelValue, the
            // level reported by HasNotGetReward, later chooses the scroll target.
            m_getAllBtnReward_GameObject.SetActive(getAllBtnFlag);
            m_rewardBtnRedPoint_GameObject.SetActive(getAllBtnFlag);

            bool state = MonoSingleton<FireBattlePassMgr>.Instance.GetUnlockState();
            // The buy button shows until GetUnlockState reports the pass as unlocked.
            m_buyCommonBtn_GameObject.SetActive(!state);

            // A nonzero exceededReward count reveals the accumulated-reward block on the large
            // item and writes the count; this method never hides that block.
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult != null &&
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exceededReward.count != 0 &&
                m_ItemRewardBig_ItemRewardFirePass)
            {
                var bigUiRT =
                    m_ItemRewardBig_ItemRewardFirePass.GetComponent<UIRuntimeComponents>();
                if (bigUiRT.TryGetComponentByName("root2", out GameObject root2Go))
                {
                    GameObjectEx.SetActiveEx(root2Go, true);
                }

                if (bigUiRT.TryGetComponentByName("finalRewardGo", out GameObject finalRewardGo))
                {
                    GameObjectEx.SetActiveEx(finalRewardGo, true);
                }

                if (bigUiRT.TryGetComponentByName("finalRewardTipTxt", out Text finalRewardTipTxt))
                {
                    finalRewardTipTxt.text = "目前累计";
                }

                if (bigUiRT.TryGetComponentByName("finalRewardNumTxt", out Text finalRewardNumTxt))
                {
                    finalRewardNumTxt.text =
                        GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<FireBattlePassMgr>.Instance
                            .fireBattlePassRewardPackageResult
                            .exceededReward.count);
                }
            }

            // xx is the normalized scroll position that puts index notGetlevelValue - 2 at the
            // left edge. With notGetlevelValue 6, width 120, content 1200 and viewport 600, it is
            // 4 × 120 / 600 = 0.8. It only picks the large item's preview; the actual scrolling is
            // done by ScrollToForLoop below.
            float xx = 0f;
            //滚动
            xx = (notGetlevelValue - 2 > 0 ? notGetlevelValue - 2 : 0) * loopItem_width /
                 (m_Content_RectTransform.sizeDelta.x - m_MScrollView_RectTransform.sizeDelta.x);
        
            // Capped at 1 so that a target near the end maps to the right edge.
            xx = Mathf.Min(xx, 1);
            m_ItemRewardBig_GameObject.SetActive(true);
            // On first open, the strip jumps near its end, then after 0.5 seconds scrolls back to
            // the start over 1 second. firstOpen is cleared at once so that later refreshes skip
            // this. Otherwise, when notGetlevelValue exceeds 1, the strip scrolls to index
            // notGetlevelValue - 2, the same offset xx uses.
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult != null &&
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.firstOpen)
            {
                m_MScrollView.ScrollToForLoop(totalLength - 2, 0.15f);
                Timer.DelayCallBack(0.5f,
                    delegate(object[] objects)
                    {
                        isShowingAnimation = true;
                        m_MScrollView.ScrollToForLoop(0, 1);
                    });
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.firstOpen = false;
            }
            else if (notGetlevelValue > 1)
            {
                m_MScrollView.ScrollToForLoop(notGetlevelValue - 2, 0.5f);
            }

            ShowItemRewardBig(xx);
        }

        /// <summary>
        /// Every scroll event updates the large item's preview and hides the bubble tip if it is
        /// showing.
        /// </summary>
        private void ScrollValueChange(Vector2 ve2)
        {
            ShowItemRewardBig(ve2.x);
            // Passing 0.98 while moving right reveals root2 on the large item, and dropping below
            // 0.98 while moving left hides it again. isShowRewardBig limits each change to one
            // SetActive call.
            if (ve2.x - oldDir >= 0) //右滑动
            {
                if (ve2.x >= 0.98f && !isShowRewardBig)
                {
                    m_ItemRewardBigReward_GameObject.SetActive(true);
                    isShowRewardBig = true;
                }
            }
            else if (ve2.x - oldDir < 0) //左滑动
            {
                if (ve2.x < 0.98f && isShowRewardBig)
                {
                    m_ItemRewardBigReward_GameObject.SetActive(false);
                    isShowRewardBig = false;
                }
            }

            oldDir = ve2.x;
            if (m_BubbleTips_GameObject.activeSelf)
            {
                GameObjectEx.SetActiveEx(m_BubbleTips_GameObject, false);
            }
        }

        private void ShowItemRewardBig(float x)
        {
            if (m_ItemRewardBig_ItemRewardFirePass != null)
            {
                Vector2 tem_size = m_MScrollView_RectTransform.sizeDelta;
                // count is how many whole items lie left of the viewport's right edge. With x 0.5,
                // content 1200, viewport 600 and width 120, it is floor((300 + 600) / 120) = 7.
                int count =
                    Convert.ToInt32(Math.Floor((x * (m_Content_RectTransform.sizeDelta.x - tem_size.x) + tem_size.x) /
                                               loopItem_width)); //当前位置获得完整滚动的数量
                // The group size is the content's child count less one.
                int oneGroupCount = m_Content_RectTransform.childCount - 1; //一组的数目
                // Moves to the end of the next whole group beyond count, then caps at the maximum
                // level. With a group of 5 and count 7, it is (7 / 5 + 1) × 5 = 10, so the large
                // item previews level 10.
                int nextGroupCount = (count / oneGroupCount + 1) * oneGroupCount;
                nextGroupCount =
                    CommonTools.MathMin(nextGroupCount, MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel());
                m_ItemRewardBig_ItemRewardFirePass.SetData(nextGroupCount); //设置数据
            }
        }

        private void GetSingleReward(object ob)
        {
            FireBattlePassGetSingleRewardPackageResult result = ob as FireBattlePassGetSingleRewardPackageResult;
            var getAllBtnFlag =
                MonoSingleton<FireBattlePassMgr>.Instance.HasNotGetReward(out var notGetLevelValue);
            m_getAllBtnReward_GameObject.SetActive(getAllBtnFlag);
            m_rewardBtnRedPoint_GameObject.SetActive(getAllBtnFlag);
            // The large item refreshes only when the claimed index, which is zero-based, plus one
            // equals the level it shows.
            if (result != null && m_ItemRewardBig_ItemRewardFirePass.GetLevel() == result.index + 1)
            {
                m_ItemRewardBig_ItemRewardFirePass.SetData(m_ItemRewardBig_ItemRewardFirePass.GetLevel());
            }
        }

        //领取所有奖励
        private void GetAllReward()
        {
            // After claiming everything nothing is left, so the button and red point hide without
            // asking the manager, and the large item redraws its current level.
            m_getAllBtnReward_GameObject.SetActive(false);
            m_rewardBtnRedPoint_GameObject.SetActive(false);
            m_ItemRewardBig_ItemRewardFirePass.SetData(m_ItemRewardBig_ItemRewardFirePass.GetLevel());
        }

        //刷新vip状态
        private void RechargeVipState()
        {
            // The VIP icon and the bonus text both index by PrivilegeLevel. If no package or no
            // vipRewardK is loaded, the null-conditional chain leaves the percentage empty.
            GameCommon.LoadImage(m_vipImg_Image,
                $"UI/Atlas/privilege/vip_icon_{MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel}.png");
            m_vipTxt_Text.text =
                $"特权加赠<color=#faec5d>{MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.vipRewardK?[MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel]}%</color>";
        }

        /// <summary>
        /// Value 1 shows the bubble tip at the manager's tipsPos with the item's icon, name and
        /// desc from the item config, and 2 opens the purchase window. Any other value, such as the
        /// 0 sent by OnButtonClick, hides the bubble.
        /// </summary>
        private void ResetBubble(int isOpen)
        {
            switch (isOpen)
            {
                case 1:
                    GameObjectEx.SetActiveEx(m_BubbleTips_GameObject, true);
                    m_BubbleTips_GameObject.GetComponent<RectTransform>().position =
                        MonoSingleton<FireBattlePassMgr>.Instance.tipsPos;
                    var temp = MonoSingleton<FireBattlePassMgr>.Instance.TipsItemIdInfo;
                    if (temp != null)
                    {
                        GameCommon.LoadImageByItemId(m_tips_img_reward_Image, "item", temp.itemId, "imagePath");
                        // The name and description keep their previous text when the config item
                        // or the field is missing.
                        if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem tCi,
                                temp.itemId))
                        {
                            if (tCi.TryGetString(out string nStr, "name"))
                            {
                                m_bubbleTips_text_name_Text.text = nStr;
                            }

                            if (tCi.TryGetString(out string dStr, "desc"))
                            {
                                m_bubbleTips_text_des_Text.text = dStr;
                            }
                        }
                    }

                    break;
                case 2:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJinPaiBattlePassBuy>();
                    break;
                default:
                    GameObjectEx.SetActiveEx(m_BubbleTips_GameObject, false);
                    break;
            }
        }
    }
}
