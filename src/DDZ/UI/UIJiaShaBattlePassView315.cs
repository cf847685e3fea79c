/*
 * Hosts a two-tab activity window: one tab holds a battle-pass panel and the other a challenge
 * panel, each attached as a component to its own child object when the window wakes. InitUi binds
 * the serialized widgets. Awake wires the buttons, plays the current period's music, stores that
 * period's item id as expId and picks the starting tab from the server's red-point flags. Button
 * clicks all go through OnButtonClick, while event-center messages refresh the currency labels,
 * the countdown and the tab red dots. OnDestroy undoes the button wiring, stops the countdown and
 * sets the scene name back to the hall.
 */
using System.Collections.Generic;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIJiaShaBattlePassView315 : UIBaseView
    {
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
        /// Holds the countdown coroutine started by OpenTaskPanel or OpenBattlePass; each call
        /// replaces the stored handle, and OnDestroy stops the one held here.
        /// </summary>
        private Coroutine tCoroutine;

        /// <summary>
        /// Values are compared against MButton.eventID in OnButtonClick; Bg has no case there, so a
        /// click on it only sends the generic click event.
        /// </summary>
        private enum MButtonEventID
        {
            Bg = 1,
            btnClose = 2,
            btnHelp = 3,
            btn_coin = 4,
            btn_diamond = 5,
            btn_peach = 6,
            tab1 = 7,
            tab2 = 8,
        }

        /// <summary>
        /// Replaced by the runtime component's list in RegisterButton; AddButtonListener and
        /// RemoveButtonListener then keep it in step with which buttons carry the click handler.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// colorTab1 goes on the selected tab's label and colorTab2 on the other one; the two tab
        /// handlers swap them.
        /// </summary>
        private Color colorTab1 = new Color(0.61960787f, 0.28627452f, 0.043137256f);
        private Color colorTab2 = new Color(1, 0.88235295f, 0.76862746f);
        
        /// <summary>
        /// Battle-pass panel component that Awake attaches to its child object.
        /// </summary>
        private UIJiaShaBattlePassView xiandanBattlePassView;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Each field takes the next object from the runtime component after Reset, so these
        /// assignments must stay in the order the component stores its objects. A type mismatch
        /// leaves the field null through the as cast rather than throwing.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_txtDate_Text = runtimeComponents.CurrentObject() as Text;
            m_UIFireBattlePassView_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_DualDanNewYearChallenge_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_tab1_txt_Text = runtimeComponents.CurrentObject() as Text;
            m_tab2_txt_Text = runtimeComponents.CurrentObject() as Text;
            m_txtCoin_Text = runtimeComponents.CurrentObject() as Text;
            m_txtDiamond_Text = runtimeComponents.CurrentObject() as Text;
            m_txtPeach_Text = runtimeComponents.CurrentObject() as Text;
            m_ContentRoot_CanvasGroup = runtimeComponents.CurrentObject() as CanvasGroup;
            m_BgRoot_CanvasGroup = runtimeComponents.CurrentObject() as CanvasGroup;
            m_tab1RedPoint_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_tab2RedPoint_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_tab2_MButton = runtimeComponents.CurrentObject() as MButton;

        }

        /// <summary>
        /// Walks the list from the end; the Contains check in AddButtonListener stops a button that
        /// is already in the list from being added twice.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
        
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        
        /// <summary>
        /// Iterates backwards because RemoveButtonListener removes each button from ButtonList, and
        /// walking from the end keeps the remaining indexes valid.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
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
                // Clearing first means registering the same button again leaves it with one
                // OnButtonClick handler instead of stacking duplicates.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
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

        protected override void Awake()
        {
            // Tells listeners the view is entering the activity scene; OnDestroy sends the
            // matching change back to the hall name.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_tongxingzhen");
            base.Awake();
            RegisterButton();
            UpdateUserDataInfo();
            
            // Both child panels get their view components attached at runtime, so they are created
            // together with this window and live on its children.
            xiandanBattlePassView = m_UIFireBattlePassView_GameObject.AddComponent<UIJiaShaBattlePassView>();
            m_DualDanNewYearChallenge_GameObject.AddComponent<DualDanNewYearChallengeView>();
            Singleton<DualDanTaskMgr>.Instance.SendDualDanTaskInfoVo();
            
            // From() makes each group fade in from fully transparent to its current alpha over 0.3
            // seconds.
            m_ContentRoot_CanvasGroup.DOFade(0, 0.3f).From();
            m_BgRoot_CanvasGroup.DOFade(0, 0.3f).From();
            
            SoundMgr.Instance.StopAllVoice();
            // The music and expId both come from tables keyed by the current periodId, so they
            // follow whichever period the manager's last reward-package result reported.
            SoundMgr.Instance.PlayBGAudio(ActivityConfig.BgmDic[MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.periodId],
                true, true); //播放活动背景音乐
           
            MonoSingleton<FireBattlePassMgr>.Instance.expId =
                ActivityConfig.ActivityItemIdDic[MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult
                    .periodId];
            // Starting tab: when the tasks red-dot flag is 1, tab2 opens through OnButtonClick,
            // which also runs its null and repeat-click checks and sends the click event;
            // otherwise tab1 opens directly.
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult
                .tabRedPointState.tasks == 1)
            {
                OnButtonClick(m_tab2_MButton);
            }
            else
            {
                OnbtnTab1Clicked();
            }
            
            // Runs last, so the tab is already set up if the window is then hidden for the
            // forced-guide popup.
            CheckPopMode();
        }

        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            base.OnDestroy();
            // Button wiring and the countdown are released here, and effect audio is stopped.
            UnRegisterButton();
            StopCoroutine(tCoroutine);
            SoundMgr.Instance.StopEffAudio();
        }

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_OPENTASK, OpenTaskPanel);
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS, OpenBattlePass);
            // Event 1100 refreshes the coin and diamond labels; each registration here has a
            // matching Unregister in OnRemoveListener.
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
            m_txtPeach_Text.text =
                GameCommon.ConvertLongNum2DisplayStr(Singleton<DualDanTaskMgr>.Instance.fireworkCount);
        }

        /// <summary>
        /// Refreshes all three currency labels. Only when the payload is a
        /// FireBattlePassBuyExpResult does it show a reward popup with one item: the period's
        /// activity item id with the bought amount data.buyExp. Any other payload, including null,
        /// skips the popup.
        /// </summary>
        private void UpdateInfoAfterBuyExp(object ob)
        {
            UpdateInfo();
            UpdateUserDataInfo();
            FireBattlePassBuyExpResult data = ob as FireBattlePassBuyExpResult;
            if (data != null)
            {
                var rewardItems = new List<RewardItem>()
                {
                    new RewardItem(ActivityConfig.ActivityItemIdDic[MonoSingleton<FireBattlePassMgr>.Instance
                        .fireBattlePassRewardPackageResult
                        .periodId], data.buyExp, "",0)
                };
                Singleton<DualDanMainMgr>.Instance.OpenRewardPopup(rewardItems, null, 3f);
            }
        }
        public override void OnButtonClick(MButton mButton)
        {
            // Null buttons and buttons reporting HasBeenClicked are ignored before any event is
            // sent.
            if (mButton is null || mButton.HasBeenClicked())
            {
                return;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_FIREPASS_CLICKITEM, 0);

            // Ids outside the enum, and Bg, match no case and do nothing beyond the click event
            // above.
            var enumBtn = ((MButtonEventID)mButton.eventID);
            switch (enumBtn)
            {
                case MButtonEventID.btnClose:
                {
                    // Closing also asks the collection manager to refresh its info.
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiaShaBattlePassView315>();
                    Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
                    break;
                }
                case MButtonEventID.btnHelp:
                {
                    Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("battlePass_jiasha");
                    break;
                }
                case MButtonEventID.tab1:
                {
                    OnbtnTab1Clicked();
                    break;
                }
                case MButtonEventID.tab2:
                {
                    OnbtnTab2Clicked();
                    break;
                }
                case MButtonEventID.btn_coin:
                {
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    break;
                }
                case MButtonEventID.btn_diamond:
                {
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
                }
                case MButtonEventID.btn_peach:
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPeachBuyProducts>();
                    break;
                }
            }
        }

        private void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
        }

        private void OnbtnTab1Clicked()
        {
            m_UIFireBattlePassView_GameObject.SetActiveEx(true);
            m_DualDanNewYearChallenge_GameObject.SetActiveEx(false);
            m_tab1_txt_Text.color = colorTab1;
            m_tab2_txt_Text.color = colorTab2;
            // Tab1 broadcasts the open-battle-pass event. This view handles that event itself in
            // OpenBattlePass, refreshing the peach label, the countdown and the red dots while its
            // listeners are registered. Tab2 sends no such event.
            EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS);
            string[] pathParam = {"card1", "battle_pass", "card2", "prize"};
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "activity_collection",
                pathParam);
        }

        private void OnbtnTab2Clicked()
        {
            m_UIFireBattlePassView_GameObject.SetActiveEx(false);
            m_DualDanNewYearChallenge_GameObject.SetActiveEx(true);
            m_tab1_txt_Text.color = colorTab2;
            m_tab2_txt_Text.color = colorTab1;

            // Same analytics path as tab1 except for the last element, tasks instead of prize.
            string[] pathParam = {"card1", "battle_pass", "card2", "tasks"};
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "activity_collection",
                pathParam);
        }
        
        private void OpenTaskPanel()
        {
            // Differs from OpenBattlePass only in first asking the task panel to update. Both then
            // show the experience from GetExp in the peach label, which UpdateInfo instead fills
            // with fireworkCount.
            EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANTASK_UPDATEINFO);
            m_txtPeach_Text.text =
                GameCommon.ConvertLongNum2DisplayStr(
                    MonoSingleton<FireBattlePassMgr>.Instance.GetExp());
            // Each call starts a fresh countdown from leftTime into the date label, prefixed with
            // the Chinese for remaining time.
            tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_txtDate_Text,
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.leftTime,
                "剩余时间：", ""));
            // A tab's red dot shows only when its flag equals 1; any other value hides it.
            m_tab1RedPoint_GameObject.SetActiveEx(MonoSingleton<FireBattlePassMgr>.Instance
                .fireBattlePassRewardPackageResult.tabRedPointState.battlePass == 1);
            m_tab2RedPoint_GameObject.SetActiveEx(MonoSingleton<FireBattlePassMgr>.Instance
                .fireBattlePassRewardPackageResult.tabRedPointState.tasks == 1);
        }
        
        private void OpenBattlePass()
        {
            m_txtPeach_Text.text =
                GameCommon.ConvertLongNum2DisplayStr(
                    MonoSingleton<FireBattlePassMgr>.Instance.GetExp());
            tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_txtDate_Text,
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.leftTime,
                "剩余时间：", ""));
            // Same red-dot rule as in OpenTaskPanel: a flag of 1 shows the dot and any other value
            // hides it.
            m_tab1RedPoint_GameObject.SetActiveEx(MonoSingleton<FireBattlePassMgr>.Instance
                .fireBattlePassRewardPackageResult.tabRedPointState.battlePass == 1);
            m_tab2RedPoint_GameObject.SetActiveEx(MonoSingleton<FireBattlePassMgr>.Instance
                .fireBattlePassRewardPackageResult.tabRedPointState.tasks == 1);
        }
        
        #region 强制引导殖入
        /// <summary>
        /// 判断跳转强制引导弹窗
        /// </summary>
        private void CheckPopMode()
        {
            if (MonoSingleton<FireBattlePassMgr>.Instance.IsPopMode())
            {
                // Scaling to zero hides the window without closing it, so its listeners and state
                // survive while the buy window is shown.
                this.transform.localScale = Vector3.zero;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiaShaBattlePassBuy>();
            }
        }
        #endregion
    }
}
