/*
 * Runs an activity window with two tabs: a battle-pass panel and a challenge panel, each driven by
 * a component that Awake adds to its child object. InitUi takes the widgets from
 * UIRuntimeComponents in a fixed order, and the component's button list sends every click to
 * OnButtonClick, which chooses the action by eventID. Awake wires the buttons, requests task info,
 * fades the window in, starts the period's music, sets expId from the period and opens the tab
 * that has a task red point. The OPENTASK and OPENBATTLEPASS events refresh the exp label, the
 * countdown coroutine and the tab red points. OnDestroy switches the scene name back, releases the
 * buttons and stops the countdown.
 */
namespace DDZ.UI
{
    using System;
    using System.Collections.Generic;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIXiandanBattlePassView312 : UIBaseView
    {
        /// <summary>
        /// These values are compared with mButton.eventID: Bg is 1 and the rest count up, so
        /// btnClose is 2 and tab2 is 8. Bg has no case in OnButtonClick.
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
            tab2
        }

        public Text m_txtDate_Text;

        public GameObject m_UIFireBattlePassView_GameObject;

        public GameObject m_DualDanNewYearChallenge_GameObject;

        public Text m_tab1_txt_Text;

        public Text m_tab2_txt_Text;

        public Text m_txtCoin_Text;

        public Text m_txtDiamond_Text;

        public Text m_txtPeach_Text;

        public CanvasGroup m_ContentRoot_CanvasGroup;

        public CanvasGroup m_BgRoot_CanvasGroup;

        public GameObject m_tab1RedPoint_GameObject;

        public GameObject m_tab2RedPoint_GameObject;

        public MButton m_tab2_MButton;

        /// <summary>
        /// This holds the running countdown that writes m_txtDate_Text, so it can be stopped before
        /// a new one starts and when the window is destroyed.
        /// </summary>
        Coroutine tCoroutine;
        List<MButton> ButtonList = new List<MButton>();

        UIXiandanBattlePassView xiandanBattlePassView;

        /// <summary>
        /// The tab label colors trade places on each tab switch: the active tab's label gets
        /// colorTab1 and the other gets colorTab2.
        /// </summary>
        private Color colorTab1 = new Color(0.61960787f, 0.28627452f, 0.043137256f);

        private Color colorTab2 = new Color(1f, 0.88235295f, 0.76862746f);

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // The order of these assignments must follow the order of entries in the component; a
            // type mismatch under "as" leaves the field null, and the failure only shows later
            // where the field is used.
            var components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            m_txtDate_Text = components.CurrentObject() as Text;
            m_UIFireBattlePassView_GameObject = components.CurrentObject() as GameObject;
            m_DualDanNewYearChallenge_GameObject = components.CurrentObject() as GameObject;
            m_tab1_txt_Text = components.CurrentObject() as Text;
            m_tab2_txt_Text = components.CurrentObject() as Text;
            m_txtCoin_Text = components.CurrentObject() as Text;
            m_txtDiamond_Text = components.CurrentObject() as Text;
            m_txtPeach_Text = components.CurrentObject() as Text;
            m_ContentRoot_CanvasGroup = components.CurrentObject() as CanvasGroup;
            m_BgRoot_CanvasGroup = components.CurrentObject() as CanvasGroup;
            m_tab1RedPoint_GameObject = components.CurrentObject() as GameObject;
            m_tab2RedPoint_GameObject = components.CurrentObject() as GameObject;
            m_tab2_MButton = components.CurrentObject() as MButton;
        }

        //绑定摁钮事件
        private void RegisterButton()
        {
            UIRuntimeComponents btnList = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the component's own list, so the AddButtonListener calls
            // find each button already present and only rebind its handler. The later Remove and
            // Clear calls also empty that shared list.
            ButtonList = btnList.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                this.AddButtonListener(btn);
            }
        }


        //解绑摁钮事件
        private void UnRegisterButton()
        {
            // The loop runs backward because RemoveButtonListener removes items from ButtonList as
            // it goes; a forward loop would skip every other button.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing the listeners before adding means repeated registration still leaves
                // exactly one OnButtonClick handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        protected override void Awake()
        {
            //1.基础组件获取
            base.Awake();
            // Awake reads widgets that InitUi fills, so those fields must be set by this point.
            RegisterButton();
            UpdateUserDataInfo();
            xiandanBattlePassView = m_UIFireBattlePassView_GameObject.AddComponent<UIXiandanBattlePassView>();
            m_DualDanNewYearChallenge_GameObject.AddComponent<DualDanNewYearChallengeView>();
            Singleton<DualDanTaskMgr>.Instance.SendDualDanTaskInfoVo();
            // DOTween's From() runs the fade from alpha 0 up to the current alpha over 0.3
            // seconds.
            m_ContentRoot_CanvasGroup.DOFade(0, 0.3f).From();
            m_BgRoot_CanvasGroup.DOFade(0, 0.3f).From();
            SoundMgr.Instance.StopAllVoice();
            // The periodId must be a key in both BgmDic and ActivityItemIdDic, or the lookup
            // throws KeyNotFoundException and Awake stops here.
            SoundMgr.Instance.PlayBGAudio(ActivityConfig.BgmDic[MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.periodId], true, true);
            MonoSingleton<FireBattlePassMgr>.Instance.expId = ActivityConfig.ActivityItemIdDic[MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.periodId];
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState.tasks == 1)
            {
                // The task tab is opened through OnButtonClick, so the HasBeenClicked guard and
                // the UI_FIREPASS_CLICKITEM event apply to it as well; tab 1 is opened directly.
                OnButtonClick(m_tab2_MButton);
            }
            else
            {
                OnbtnTab1Clicked();
            }
            CheckPopMode();
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE,"huodong_tongxingzhen");
        }

        /// <summary>
        /// OnDestroy is called when the MonoBehaviour will be destroyed.
        /// </summary>
        protected override void OnDestroy()
        {
            // This sends the hall scene name, which replaces the scene name sent at the end of
            // Awake.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE,"hall");
            base.OnDestroy();
            this.UnRegisterButton();
            if (tCoroutine != null)
            {
                StopCoroutine(tCoroutine);
            }
            SoundMgr.Instance.StopEffAudio();
        }

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_OPENTASK, OpenTaskPanel);
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS, OpenBattlePass);
            // The raw ID 1100 is used here and in OnRemoveListener; both must keep the same value
            // and handler, or UpdateUserDataInfo stays registered.
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_BUYEXP, UpdateInfoAfterBuyExp);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPEACH_OPENTASK, OpenTaskPanel);
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS, OpenBattlePass);
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPEACH_BUYEXP, UpdateInfoAfterBuyExp);
        }

        private void UpdateInfo()
        {
            // This label takes fireworkCount from DualDanTaskMgr, while OpenTaskPanel and
            // OpenBattlePass fill the same label from FireBattlePassMgr.GetExp().
            m_txtPeach_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DualDanTaskMgr>.Instance.fireworkCount);
        }

        /// <summary>
        /// 购买通行证回调函数
        /// </summary>
        /// <param name="ob">Ob.</param>
        private void UpdateInfoAfterBuyExp(object ob)
        {
            UpdateInfo();
            UpdateUserDataInfo();
            // If ob is null or of another type, no popup opens, but the labels above have already
            // been refreshed.
            FireBattlePassBuyExpResult fireBattlePassBuyExpResult = ob as FireBattlePassBuyExpResult;
            if (fireBattlePassBuyExpResult != null)
            {
                // The reward is the current period's activity item with the amount from buyExp,
                // and it is passed with 3f to the popup.
                List<RewardItem> rewardItemList = new List<RewardItem>
                {
                    new RewardItem(ActivityConfig.ActivityItemIdDic[MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.periodId], fireBattlePassBuyExpResult.buyExp, "", 0)
                };
                Singleton<DualDanMainMgr>.Instance.OpenRewardPopup(rewardItemList, null, 3f);
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            // Every click that passes this guard sends UI_FIREPASS_CLICKITEM before the switch,
            // including Bg, which matches no case.
            if (mButton == null || mButton.HasBeenClicked()) return;
            EventCenter.Instance.SendEvent(UIEventType.UI_FIREPASS_CLICKITEM, 0);
            switch ((MButtonEventID)mButton.eventID)
            {
                case MButtonEventID.btnClose:
                    // The window is closed first, and then the activity collection info is
                    // requested.
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIXiandanBattlePassView312>();
                    Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
                    break;
                case MButtonEventID.btnHelp:
                    Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("battlePass_xiandan");
                    break;
                case MButtonEventID.tab1:
                    OnbtnTab1Clicked();
                    break;
                case MButtonEventID.tab2:
                    OnbtnTab2Clicked();
                    break;
                case MButtonEventID.btn_coin:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    break;
                case MButtonEventID.btn_diamond:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
                case MButtonEventID.btn_peach:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPeachBuyProducts>();
                    break;
            }
        }

        private void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
        }
        
        private void OnbtnTab1Clicked()
        {
            GameObjectEx.SetActiveEx(m_UIFireBattlePassView_GameObject, true);
            GameObjectEx.SetActiveEx(m_DualDanNewYearChallenge_GameObject, false);
            m_tab1_txt_Text.color = colorTab1;
            m_tab2_txt_Text.color = colorTab2;
            // The battle-pass event sent here also reaches OpenBattlePass when this view's
            // listeners are registered, which restarts the countdown and refreshes the red points.
            // Tab 2 sends no such event.
            EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS);
            string[] tabStrs = new string[] { "card1", "battle_pass", "card2", "prize" };
            // The analytics path for this tab ends in "prize"; the tab 2 path ends in "tasks".
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "activity_collection", tabStrs);
        }
        
        private void OnbtnTab2Clicked()
        {
            GameObjectEx.SetActiveEx(m_UIFireBattlePassView_GameObject, false);
            GameObjectEx.SetActiveEx(m_DualDanNewYearChallenge_GameObject, true);
            m_tab1_txt_Text.color = colorTab2;
            m_tab2_txt_Text.color = colorTab1;
            string[] tabStrs = new string[] { "card1", "battle_pass", "card2", "tasks" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "activity_collection", tabStrs);
        }

        private void OpenTaskPanel()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANTASK_UPDATEINFO);
            m_txtPeach_Text.text = GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<FireBattlePassMgr>.Instance.GetExp());
            // A countdown is started from the period's leftTime and shown with the given label
            // prefix. Each tab's red point follows its tabRedPointState flag being 1.
            tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_txtDate_Text, MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.leftTime, "剩余时间：", ""));
            GameObjectEx.SetActiveEx(m_tab1RedPoint_GameObject, MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState.battlePass == 1);
            GameObjectEx.SetActiveEx(m_tab2RedPoint_GameObject, MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState.tasks == 1);
        }

        private void OpenBattlePass()
        {
            m_txtPeach_Text.text = GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<FireBattlePassMgr>.Instance.GetExp());
            // Any running countdown is stopped before the next one starts, so only one coroutine
            // writes the date label.
            if (tCoroutine != null)
            {
                StopCoroutine(tCoroutine);
            }
            tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_txtDate_Text, MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.leftTime, "剩余时间：", ""));
            GameObjectEx.SetActiveEx(m_tab1RedPoint_GameObject, MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState.battlePass == 1);
            GameObjectEx.SetActiveEx(m_tab2RedPoint_GameObject, MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.tabRedPointState.tasks == 1);
        }

        /// <summary>
        /// 直接购买弹窗
        /// </summary>
        private void CheckPopMode()
        {
            if (MonoSingleton<FireBattlePassMgr>.Instance.IsPopMode())
            {
                // A zero scale hides this window while it stays alive, and the buy window opens
                // over it.
                transform.localScale = Vector3.zero;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXianDanBattlePassBuy>();
            }
        }
    }
}
