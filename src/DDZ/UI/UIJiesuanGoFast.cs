/*
 * Builds and drives the result screen shown after a GoFast table ends, filling it from the
 * end-of-game result held by GoFastContrlMgr and from the player's own data, or from the replayed
 * player's entry during a replay. Awake runs InitView, which binds the hero, texts and chip
 * figures and picks win or lose visuals, then opens extra windows from DealDiffMode and requests
 * either the gift info or the small-target info. The RequestTargetInfoFinish event later calls
 * ShowSmallTarget to add progress items and slide the glory road panel. Each time the object is
 * enabled, a coroutine animates the glory road progress, using a flag on GloryRoadMgr so the
 * animation plays once per result. A long press on one area hides the main panels until the
 * pointer is released.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// Result view for a GoFast game; the interface methods it implements are the gift hooks
    /// further down (DoRequestDFGift, AfterPopDFGiftView, ShowDFGiftIcon, GetDFGiftIconPos).
    /// </summary>
    public class UIJiesuanGoFast : UIBaseView, IUIJiesuanPopDfGift
    {
        #region UI组件
        public MButton m_ReportBtn_MButton;
        public MButton m_btn_jiesuan_continueGame_MButton;
        public MButton m_return_btn_MButton;
        public RectTransform m_BgRoot_RectTransform;
        public RectTransform m_ContentRoot_RectTransform;
        public GameObject m_long_press_GameObject;
        public Text m_txt_name_Text;
        public URLRawImage m_head_URLRawImage;
        public URLRawImage m_pic_URLRawImage;
        public Image m_local_reward_pic_Image;
        public Text m_txt_chip_win_Text;
        public Text m_txt_chip_lose_Text;
        public GameObject m_desc_win_GameObject;
        public GameObject m_desc_lose_GameObject;
        public Text m_desc_win1_Text;
        public Text m_desc_win2_Text;
        public Text m_desc_loseText_Text;
        public RectTransform m_role_RectTransform;
        public GameObject m_pochan_GameObject;
        public URLRawImage m_guajian_URLRawImage;
        public RectTransform m_gloryroadParent_RectTransform;
        public MButton m_rewardBtn_MButton;
        public RectTransform m_reward_detail_RectTransform;
        public GameObject m_tips_GameObject;
        public Slider m_Slider;
        public GameObject m_jiesuan_glory_road_slider_GameObject;
        public Text m_gloryroadLevel_Text;
        public RectTransform m_BubbleTips_RectTransform;
        public RectTransform m_bubble_tip_bg_RectTransform;
        public Text m_bubble_content_Text;
        public RectTransform m_dfwSmallTarget_RectTransform;
        public RectTransform m_monsterSmallTarget_RectTransform;
        public RectTransform m_smallTargetContent_RectTransform;
        public GameObject m_smallTargetItem_GameObject;
        public MButton m_hideBtn_MButton;
        public MButton m_showBtn_MButton;
        public Text m_reward_Text;
        public GameObject m_RuChangKaRoot_blood_GameObject;
        public Text m_blood_count_txt_Text;
        public MImage m_specialBG_MImage;
        public GameObject m_task_GameObject;
        #endregion

        /// <summary>
        /// Guard for the continue button: 1 while an enter-room request was sent less than 0.5
        /// seconds ago, 0 otherwise.
        /// </summary>
        private int state = 0;
        /// <summary>
        /// Cached GameObject of m_gloryroadParent_RectTransform, set in InitView; the long-press
        /// code, the coroutine and the show/hide slides all use it, so they need InitView to have
        /// run first.
        /// </summary>
        private GameObject _gloryRoadParent;
        private GameObject _gloryRoadRewardBtn;
        /// <summary>
        /// Buttons whose clicks are routed to OnButtonClick; RegisterButton replaces it with the
        /// list from UIRuntimeComponents.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Values compared against MButton.eventID in OnButtonClick. hideBtn and showBtn have no
        /// branch there; those two buttons get direct listeners in ShowSmallTarget.
        /// </summary>
        private enum MButtonEventID
        {
            btn_dfw_small_target = 1,
            rewardBtn = 2,
            hideBtn = 3,
            showBtn = 4,
            return_btn = 5,
            bubble_tip_bg = 6,
            ReportBtn = 7,
            btn_jiesuan_continueGame = 8
        }
        /// <summary>
        /// Override hook that binds the serialized component references through InitUi.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Binds every UI field from the UIRuntimeComponents on this object. After Reset, each
        /// CurrentObject call is assigned to the next field in turn, so the line order has to match
        /// the order of the objects stored in that component; swapping two lines or two stored
        /// entries binds the wrong object, and the 'as' cast then leaves the field null instead of
        /// failing.
        /// </summary>
        public void InitUi()
        {
            var uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uIRuntimeComponents.Reset();

            m_ReportBtn_MButton = uIRuntimeComponents.CurrentObject() as MButton;
            m_btn_jiesuan_continueGame_MButton = uIRuntimeComponents.CurrentObject() as MButton;
            m_return_btn_MButton = uIRuntimeComponents.CurrentObject() as MButton;
            m_BgRoot_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_ContentRoot_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_long_press_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_txt_name_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_head_URLRawImage = uIRuntimeComponents.CurrentObject() as URLRawImage;
            m_pic_URLRawImage = uIRuntimeComponents.CurrentObject() as URLRawImage;
            m_local_reward_pic_Image = uIRuntimeComponents.CurrentObject() as Image;
            m_txt_chip_win_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_txt_chip_lose_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_desc_win_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_desc_lose_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_desc_win1_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_desc_win2_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_desc_loseText_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_role_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_pochan_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_guajian_URLRawImage = uIRuntimeComponents.CurrentObject() as URLRawImage;
            m_gloryroadParent_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_rewardBtn_MButton = uIRuntimeComponents.CurrentObject() as MButton;
            m_reward_detail_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_tips_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_Slider = uIRuntimeComponents.CurrentObject() as Slider;
            m_jiesuan_glory_road_slider_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_gloryroadLevel_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_BubbleTips_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_bubble_tip_bg_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_bubble_content_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_dfwSmallTarget_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_monsterSmallTarget_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_smallTargetContent_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_smallTargetItem_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_hideBtn_MButton = uIRuntimeComponents.CurrentObject() as MButton;
            m_showBtn_MButton = uIRuntimeComponents.CurrentObject() as MButton;
            m_reward_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_RuChangKaRoot_blood_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_blood_count_txt_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_specialBG_MImage = uIRuntimeComponents.CurrentObject() as MImage;
            m_task_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;

        }

        void RegisterButton()
        {
            var uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Takes over the component's button list, then hooks each entry to OnButtonClick.
            ButtonList = uIRuntimeComponents.ButtonList;
            // Walks from the end; AddButtonListener does not add duplicates because of its
            // Contains check, so the list keeps its size during the loop.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];

                AddButtonListener(btn);
            }
        }
        /// <summary>
        /// Detaches every registered button; run from OnDestroy.
        /// </summary>
        void UnRegisterButton()
        {
            // Backwards iteration is required because RemoveButtonListener removes the current
            // entry from ButtonList; walking forwards would skip every other button.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            // TrimExcess releases the list's spare capacity once it is empty.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        /// <summary>
        /// Adds the button to ButtonList if it is not already there, then makes OnButtonClick its
        /// only listener. Listeners added earlier by other code are dropped by RemoveAllListeners;
        /// a null button is ignored.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (ButtonList.Contains(mButton) == false)
                {
                    ButtonList.Add(mButton);
                }

                // Clearing first means calling this twice for the same button still fires
                // OnButtonClick once per click.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }
        /// <summary>
        /// Clears the button's onClick listeners and drops it from ButtonList; null is ignored.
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
        /// Order matters here: InitView fills the screen from the end result and caches
        /// _gloryRoadParent, then buttons and the RequestTargetInfoFinish handler are registered.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        /// <summary>
        /// Drives the long-press hide. OnPointerDown_Handler starts the timer, and this accumulates
        /// unscaled time so a paused or slowed timeScale does not stretch the press. Once more than
        /// longPressDurationTime (0.2 s) has passed, the panels are scaled to zero once and
        /// isHideContentRoot stops further counting until the next press.
        /// </summary>
        private void Update()
        {
            if (isLongPress && !isHideContentRoot)
            {
                curLongPressTime += Time.unscaledDeltaTime;
                if (curLongPressTime > longPressDurationTime)
                {
                    // Scaling to zero hides the panels while keeping them active, so their scripts
                    // and layout state stay intact; OnPointerUp_Handler scales them back to one.
                    m_BgRoot_RectTransform.localScale = Vector3.zero;
                    m_ContentRoot_RectTransform.localScale = Vector3.zero;
                    m_ReportBtn_MButton.transform.localScale = Vector3.zero;
                    m_btn_jiesuan_continueGame_MButton.transform.localScale = Vector3.zero;
                    _gloryRoadParent.transform.localScale = Vector3.zero;
                    isHideContentRoot = true;
                }
            }
        }

        //---------------------------------------------------------------------------------------
        public void RegisterEventHandler()
        {
            // ShowSmallTarget runs when TargetTaskMgr reports that the small-target request sent
            // from RequestSmallTargetInfo has finished.
            EventCenter.Instance.Register(EventCenterEnum.RequestTargetInfoFinish, ShowSmallTarget);
        }

        /// <summary>
        /// Counterpart of RegisterEventHandler, called from OnDestroy so the event center no longer
        /// calls into a destroyed view.
        /// </summary>
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventCenterEnum.RequestTargetInfoFinish, ShowSmallTarget);
        }
        /// <summary>
        /// Each enable restarts the glory road coroutine; the hadShowJiesuanWinAni flag on
        /// GloryRoadMgr decides whether it animates or jumps straight to the final state.
        /// </summary>
        private void OnEnable()
        {
            base.OnEnable();
            StartCoroutine(StartShowGloryRoadInfo());
        }

        private void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// Detaches buttons and the event handler when the view is destroyed.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }
        //------------------------------------------------------------------
        public override void OnButtonClick(MButton mButton)
        {
            // Null clicks and clicks the button reports as already handled by HasBeenClicked are
            // ignored before any branch runs.
            base.OnButtonClick(mButton);
            if (mButton == null) { return; }
            if (mButton.HasBeenClicked()) { return; }
            // Return: during an ongoing GoFast session only this window is closed; otherwise a
            // room-leave message is sent to the table.
            if (mButton.eventID == (int)MButtonEventID.return_btn)
            {
                if (MonoSingleton<GoFastManager>.Instance.inGame)
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGoFast>(true);
                }
                else
                {
                    TableMsgSender.Instance.SendMsg_RoomLeave();
                }
            }
            else if (mButton.eventID == (int)MButtonEventID.ReportBtn)
            {
                // Sets the report manager's table type to 11 before opening the report window,
                // which reads it.
                Singleton<ReportMgr>.Instance.tableType = 11;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
            }
            else if (mButton.eventID == (int)MButtonEventID.btn_jiesuan_continueGame)
            {
                // Continue: inside a session it only closes this window; otherwise it asks to
                // enter the same room again.
                if (MonoSingleton<GoFastManager>.Instance.inGame)
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGoFast>(true);
                }
                else
                {
                    // Debounce: a second tap within 0.5 s is dropped. state is set to 1 and
                    // ResetState, scheduled through Invoke by name, sets it back to 0, so a
                    // renamed ResetState would leave the button locked.
                    if (state == 1)
                        return;
                    Invoke("ResetState", 0.5f);
                    state = 1;
                    // The real room id is derived by RoomMgr from the roomId of the finished
                    // table, and 1 is passed as the second argument of the enter request.
                    Singleton<GoFastContrlMgr>.Instance.SendEnterRoomReq(MonoSingleton<RoomMgr>.Instance.GetRealRoomId(MonoSingleton<GoFastManager>.Instance.tableInfo.roomId), 1);
                }
            }
            else if (mButton.eventID == (int)MButtonEventID.rewardBtn)
            {
                OnClickGloryRoadRewardDetailBtn();
            }
            else if (mButton.eventID == (int)MButtonEventID.bubble_tip_bg)
            {
                m_BubbleTips_RectTransform.gameObject.SetActiveEx(false);
            }
            else if (mButton.eventID == (int)MButtonEventID.btn_dfw_small_target)
            {
                OnClickDFWSmallTarget();
            }
        }

        /// <summary>
        /// Invoked 0.5 s after a continue tap to accept taps again.
        /// </summary>
        private void ResetState()
        {
            state = 0;
        }

        //---------------------------------------------------------------------------------------
        public void InitView()
        {
            // Special background: for each effect equal to effects_gameWin, the role's endAct
            // config is read and its first entry is used as the sprite path. Every check along the
            // chain must pass, including a non-empty endAct array; otherwise the default
            // background stays.
            if (Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult != null && Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.roleEffects != null && Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.roleEffects.effects != null)
            {
                int effectCount = Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.roleEffects.effects.Count;
                for (int i = 0; i < effectCount; i++)
                {
                    if (Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.roleEffects.effects[i] == SkillEffectType.effects_gameWin && Singleton<ConfigFormMgr>.Instance.TryGetObject("role", out string[] endAct, Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.roleEffects.roleId, "endAct") && endAct.Length != 0)
                    {
                        var picPath = endAct[0];
                        m_specialBG_MImage?.SetSprite(picPath, ImageSizeType.None);
                    }
                }
            }

            // Shows the current jackpot held by GoFastContrlMgr, formatted by
            // ConvertLongNum2DisplayStr.
            m_reward_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.curJackpot);

            
            // Caches the glory road parent and reward button objects that later methods use.
            _gloryRoadParent = m_gloryroadParent_RectTransform.gameObject;
            _gloryRoadRewardBtn = m_rewardBtn_MButton.gameObject;

            //从UserData（用户信息）中获取信息
            var roleId = UserData.Instance.roleId;
            // By default the screen shows the logged-in user's role, avatar URL, name and role
            // level.
            var headUrl = UserData.Instance.purl;
            var userName = UserData.Instance.userName;
            var roleLv = UserData.Instance.roleLevel;

            // In a replay, if the replayed player's entry is found in the result, its role,
            // avatar, name and level replace the local user's. Outside a replay the lookup result
            // is ignored.
            var map = GetMyPlayerInfo();
            if (map != null && MonoSingleton<ReplayManager>.Instance.isReplay) //如果是回放则从GoFastGameEndResult（无界斗地主结算的数据）中的PlayerInfos获取玩家信息
            {
                roleId = map.roleId;
                headUrl = map.purl;
                userName = map.name;
                roleLv = map.roleLevel;
            }

            // The role name row under ContentRoot/roleNameRoot only appears when the level is
            // positive. The text is the item name from config followed by the level, e.g. a name
            // and level 5 give the name, then 5, then the level character; if the config lookup
            // fails the row is still shown with its existing text.
            if (roleLv > 0)
            {
                var roleNameTr = transform.Find("ContentRoot/roleNameRoot");
                if (roleNameTr != null)
                {
                    var nameTxtTf = roleNameTr.Find("roleNameTxt");
                    if (nameTxtTf != null && Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string roleName, roleId, "name"))
                    {
                        nameTxtTf.GetComponent<Text>().text = string.Format("{0}{1}级", roleName, roleLv);
                    }
                    roleNameTr.gameObject.SetActiveEx(true);
                }
            }

            //加载英雄
            GameCommon.LoadRole2D(m_role_RectTransform, roleId,
            (go) =>
            {
                // Runs once the 2D hero is loaded: plays the win or lose action and one random
                // voice from the role's winVoi or loseVoi list, following IsSelfWin.
                go.SetActiveEx(true);
                if (IsSelfWin())
                {
                    //我赢了
                    var roleController = go.GetComponent<RoleController>();
                    roleController?.PlayWin();
                    if (Singleton<ConfigFormMgr>.Instance.TryGetObject("role", out string[] voices, roleId, "winVoi"))
                    {
                        // Random.Range with ints excludes the upper bound, so any index from 0 to
                        // Length - 1 can be picked.
                        var randomIndex = Random.Range(0, voices.Length);
                        var voiceId = voices[randomIndex];
                        SoundMgr.Instance.PlayRoleVoice(voiceId);
                    }
                }
                else
                {
                    var roleController = go.GetComponent<RoleController>();
                    roleController?.PlayLose(0);
                    if (Singleton<ConfigFormMgr>.Instance.TryGetObject("role", out string[] voices, roleId, "loseVoi"))
                    {
                        var randomIndex = Random.Range(0, voices.Length);
                        var voiceId = voices[randomIndex];
                        SoundMgr.Instance.PlayRoleVoice(voiceId);
                    }
                }

                // After the win or lose action starts, the role controller's current action data
                // is stored as its base, and the canvas sort order is rebuilt because the loaded
                // hero adds new renderers.
                var roleController2 = go.GetComponent<RoleController>();
                roleController2?.SetCurrentActionDataToBase();
                this.gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
            }, false);
            // Pointer down and up on the long-press area feed Update and OnPointerUp_Handler; the
            // handlers are added, not replaced, so each InitView run adds one more pair.
            EventTriggerListener.GetListener(m_long_press_GameObject).onPointerDown += OnPointerDown_Handler;
            EventTriggerListener.GetListener(m_long_press_GameObject).onPointerUp += OnPointerUp_Handler;

            //加载玩家头像
            var headCode = $"item:{UserData.Instance.headKindId}";
            // The avatar uses the URL chosen above, but the head frame code always comes from the
            // local user's headKindId, even in a replay.
            GameCommon.SetHeadAvatar(m_head_URLRawImage, headUrl, headCode);

            // The bankrupt marker shows only when the chip count left after the game is exactly
            // zero.
            m_pochan_GameObject.SetActiveEx(Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.currentChip == 0);
            SetFrame();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(m_guajian_URLRawImage);

            {
                // Win and lose layouts are exclusive: each branch shows its own chip text and
                // description and hides the other pair, then plays a matching Animator state by
                // name.
                if (IsSelfWin())
                {
                    m_txt_chip_win_Text.gameObject.SetActiveEx(true);
                    m_desc_win_GameObject.SetActiveEx(true);
                    m_txt_chip_lose_Text.gameObject.SetActiveEx(false);
                    m_desc_lose_GameObject.SetActiveEx(false);

                    m_txt_name_Text.text = userName;
                    // On a win winlose is zero or more and is prefixed with '+'; e.g. 12000 is
                    // formatted by ConvertLongNum2DisplayStr and then shown with the '+' in front.
                    m_txt_chip_win_Text.text = $"+{GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.winlose)}";

                    // Rich-text line showing the chips brought in and the jackpot share, both
                    // enlarged and in red.
                    m_desc_win1_Text.text =
                        $"本次带入<size=36><color=#C21700>{GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.signInChip)}</color></size>，分得奖金<size=36><color=#C21700>{GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.jackpotChip)}</color></size>";
                    // Second line: the remaining-life share from this player's entry in
                    // playerInfos.
                    m_desc_win2_Text.text =
                        $"剩余生命值占比<size=36><color=#C21700>{GetMyPlayerInfo().rewardPercentage}</color></size>";

                    transform.GetComponent<Animator>().Play("biaodekuai_UIJiesuanGoFast_win");
                }
                else
                {
                    m_txt_chip_win_Text.gameObject.SetActiveEx(false);
                    m_desc_win_GameObject.SetActiveEx(false);
                    m_txt_chip_lose_Text.gameObject.SetActiveEx(true);
                    m_desc_lose_GameObject.SetActiveEx(true);

                    // On a loss the name is tinted pale blue with a rich-text color tag; the
                    // negative winlose is shown as formatted, already carrying its sign.
                    m_txt_name_Text.text = $"<color=#D0E7F7>{userName}</color>";
                    m_txt_chip_lose_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.winlose);

                    // The loss line names the jackpot share only when jackpotChip is non-zero;
                    // otherwise it names the chips brought in and says that no reward was earned.
                    if (!Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.jackpotChip.Equals(0))
                    {
                        m_desc_loseText_Text.text =
                        $"本次带入<size=36><color=#4D76F6>{GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.signInChip)}</color></size>，分得奖金<size=36><color=#4D76F6>{GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.jackpotChip)}</color></size>";
                    }
                    else
                    {
                        m_desc_loseText_Text.text =
                        $"本次带入<size=36><color=#4D76F6>{GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.signInChip)}</color></size>，很遗憾，未获得奖励";
                    }


                    transform.GetComponent<Animator>().Play("biaodekuai_UIJiesuanGoFast_lose");
                }
            }

            //处理结算打开的界面
            DealDiffMode();

            // Entry-ticket badge, only for the 'xueliu' match type: it shows when the user's chips
            // are below bloodModeMinChip and at least one 'paiyou' ticket is owned. Counts above
            // 99 read '99+', e.g. 150 shows '99+' and 7 shows '7'.
            if (Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.matchType == "xueliu")
            {
                if(Singleton<GoFastContrlMgr>.Instance.bloodModeMinChip > UserData.Instance.chip && MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("paiyou") > 0)
                {
                    int entryTicketsNumByType = MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("paiyou");
                    m_RuChangKaRoot_blood_GameObject.SetActiveEx(entryTicketsNumByType > 0);
                    if (entryTicketsNumByType > 99)
                    {
                        m_blood_count_txt_Text.text = "99+";
                    }
                    else
                    {

                        m_blood_count_txt_Text.text = entryTicketsNumByType.ToString();
                    }
                }
                else
                {
                    m_RuChangKaRoot_blood_GameObject.SetActiveEx(false);
                }
            }
            else
            {
                m_RuChangKaRoot_blood_GameObject.SetActiveEx(false);
            }

            // With baihuaBundle of 1 or more the gift info is requested first and the small-target
            // request waits for AfterPopDFGiftView; otherwise it is sent right away.
            if (MonoSingleton<GoFastManager>.Instance.GoFastGameWin.baihuaBundle >= 1)
            {
                DoRequestDFGift();
            }
            else
            {
                RequestSmallTargetInfo();
            }

            // Outside fans-match mode the task entry is shown. Its first UIRuntimeComponents
            // object is taken as the button, and a click sends the in-table task base info
            // request.
            if(!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
            {
                m_task_GameObject.SetActiveEx(true);
                var ui = m_task_GameObject.GetComponent<UIRuntimeComponents>();
                ui.Reset();
                (ui.CurrentObject() as MButton).AddListener((mButton) =>
                {
                    MonoSingleton<UITaskInTableMgr>.Instance.SendBaseInfo(false);
                });
            }

        }
        /// <summary>
        /// Asks TargetTaskMgr for small-target info for the current room and mix id; the reply
        /// arrives through RequestTargetInfoFinish, which calls ShowSmallTarget. It is virtual so
        /// subclasses can change the request.
        /// </summary>
        public virtual void RequestSmallTargetInfo()
        {
            Singleton<TargetTaskMgr>.Instance.ReqSmallTargetInfo(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<RoomMgr>.Instance.curMixId);
        }

        /// <summary>
        /// Sends the game-end info for the current room to UIBhdfGiftMgr, starting the gift flow
        /// used when baihuaBundle is 1 or more.
        /// </summary>
        public void DoRequestDFGift()
        {
            MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgGameEndInfo(MonoSingleton<RoomMgr>.Instance.curRoomId);
        }

        /// <summary>
        /// Called after the gift view closes. It sends the small-target request held back in
        /// InitView and, when showEffect is true, activates the collect effect under
        /// upRightNode/bdkdfGift if that child exists.
        /// </summary>
        public void AfterPopDFGiftView(bool showEffect = true)
        {
            RequestSmallTargetInfo();
            if (showEffect)
            {
                var prefabGO = m_ContentRoot_RectTransform.Find("upRightNode/bdkdfGift/eff_bhdf_gift_collect");
                if (prefabGO != null)
                {
                    prefabGO.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Shows or hides the gift icon under upRightNode/bdkdfGift. When shown, its sound button
        /// gets one listener that requests the 'bdk' gift info and sends a game tracking event with
        /// fixed tags.
        /// </summary>
        public void ShowDFGiftIcon(bool showIcon)
        {
            var prefabGO = m_ContentRoot_RectTransform.Find("upRightNode/bdkdfGift");
            prefabGO.gameObject.SetActive(showIcon);

            if (showIcon)
            {
                var btn = prefabGO.GetComponent<UISoundButton>();
                if (btn != null)
                {
                    // Clearing first keeps one listener even if ShowDFGiftIcon(true) is called
                    // repeatedly.
                    btn.RemoveAllListeners();
                    btn.AddListener(() =>
                    {
                        MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgBhdfGiftInfo("bdk");
                        string[] strArray = new string[]
                        {
                            "card1",
                            "end",
                            "card3",
                            "bdk"
                        };
                        EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "baihua11_btn", strArray);
                    }, true, true);
                }
            }
        }

        /// <summary>
        /// World position of the gift icon, e.g. as a target for effects; Vector3.zero when the
        /// node is missing.
        /// </summary>
        public Vector3 GetDFGiftIconPos()
        {
            var prefabGO = m_ContentRoot_RectTransform.Find("upRightNode/bdkdfGift");
            if (prefabGO != null)
            {
                return prefabGO.transform.position;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// 在 playerInfos 根据自己的UserID进行查找结果，找不到返回 null
        /// </summary>
        private GoFastPlayerInfo GetMyPlayerInfo()
        {
            // Without playerInfos the method returns null, as it does when no entry's userId
            // matches.
            if (Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.playerInfos != null)
            {
                for (int i = 0; i < Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.playerInfos.Count; i++)
                {
                    var userId = UserData.Instance.userId;
                    // In a replay the match uses replayUserId instead of the local user id, so the
                    // replayed player's own row is found.
                    if(MonoSingleton<ReplayManager>.Instance.isReplay)
                    {
                        userId = MonoSingleton<ReplayManager>.Instance.replayUserId;
                    }
                    if (Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.playerInfos[i].userId == userId)
                    {
                        return Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.playerInfos[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the self decoration for slot 3 from DecorationMgr and shows it on
        /// m_pic_URLRawImage.
        /// </summary>
        private void SetFrame()
        {
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out var showDer);
            LoadItemPicFromLocalOrWebForLobby(m_pic_URLRawImage.gameObject, showDer);
        }

        /// <summary>
        /// Loads one decoration picture onto rewardGO, with this precedence: an item prefab effect,
        /// then a configured imagePath, then a local picture path, then the web URL in picUrl.
        /// Existing effects and URL are cleared first so an earlier picture never stays on top.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForLobby(GameObject rewardGO, DecorationRewardData rewardData)
        {
            GameObject rewardItemForm = rewardGO;
            Transform rewardItemForm_Transform = rewardItemForm.transform;

            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(rewardItemForm_Transform);

            string code = "item:" + rewardData.kindId;
            rewardItemForm.GetComponent<URLRawImage>().ClearImgUrl();

            // Prefab effects are drawn at half scale and sorted with the sortingOrder of the
            // parent UICanvasLayer's Canvas, so they render in the same layer as this window.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string prefabPath, code, "prefabPath"))
            {
                rewardItemForm_Transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                int sortOrder;
                sortOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortOrder, rewardItemForm_Transform, System.Convert.ToInt32(rewardData.kindId), prefabPath);
            }
            else
            {
                // Image paths use full scale, undoing any earlier half scale from a prefab effect.
                rewardItemForm_Transform.localScale = Vector3.one;

                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string picPath, code, "imagePath"))
                {
                    GameCommon.LoadRawImage(rewardItemForm.GetComponent<RawImage>(), picPath);
                    return;
                }

                // An empty string from GetLocalPicPath means no local picture, so the method falls
                // back to the web URL.
                var localPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1);
                if (localPath != "")
                {
                    GameCommon.LoadRawImage(rewardItemForm.GetComponent<RawImage>(), localPath);
                    return;
                }

                rewardItemForm.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
            }
        }

        /// <summary>
        /// Zero counts as a win: any winlose of 0 or more takes the win branch in InitView and in
        /// the hero callback.
        /// </summary>
        private bool IsSelfWin()
        {
            return Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.winlose >= 0;
        }

        public void SetView()
        {
        }

        /// <summary>
        /// Seconds the pointer must stay down before the panels hide.
        /// </summary>
        private const float longPressDurationTime = 0.2f;
        /// <summary>
        /// True between pointer down and pointer up on the long-press area.
        /// </summary>
        private bool isLongPress;
        /// <summary>
        /// Unscaled seconds since the current press began; reset on both down and up.
        /// </summary>
        private float curLongPressTime;
        /// <summary>
        /// True once the panels are hidden for the current press, which stops Update from scaling
        /// them again.
        /// </summary>
        private bool isHideContentRoot;
        /// <summary>
        /// Starts a press: clears the timer and hidden flag, and stops any hero voice still
        /// playing.
        /// </summary>
        private void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            curLongPressTime = 0;
            isLongPress = true;
            isHideContentRoot = false;
            SoundMgr.Instance.StopRoleVoice();
        }
        /// <summary>
        /// Ends a press. The panels are restored only if they were held past the threshold; a short
        /// tap leaves the scales unchanged. The report button comes back only when showReportIcon
        /// is set, matching DealDiffMode.
        /// </summary>
        private void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            isLongPress = false;
            if (curLongPressTime > longPressDurationTime)
            {
                m_BgRoot_RectTransform.transform.localScale = Vector3.one;
                m_ContentRoot_RectTransform.transform.localScale = Vector3.one;
                _gloryRoadParent.transform.localScale = Vector3.one;
                if (Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.showReportIcon)
                {
                    m_ReportBtn_MButton.transform.localScale = Vector3.one;
                }
                m_btn_jiesuan_continueGame_MButton.transform.localScale = Vector3.one;
                isHideContentRoot = false;
                // The hero root is set active again alongside the restored panels.
                m_role_RectTransform.gameObject.SetActiveEx(true);
            }
            // Cleared so the next press starts from zero.
            curLongPressTime = 0;
        }
        /// <summary>
        /// Opens follow-up windows from the end result. When bundleInfo and its appInfo are
        /// present, bundleType 0 opens the free-loss window and 1 the revive gift window, and the
        /// report button is scaled up if showReportIcon is set. A coin reminder may then open, and
        /// the five-star prompt call always runs last.
        /// </summary>
        private void DealDiffMode()
        {
            var result = Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult;
            if (result != null && result.bundleInfo != null && result.bundleInfo.appInfo != null)
            {
                if (result.bundleInfo.bundleType == 0)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuGoFastView>();
                }
                else if (result.bundleInfo.bundleType == 1)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIResurgenceGiftCViewGoFast>();
                }
                if (result.showReportIcon)
                {
                    m_ReportBtn_MButton.transform.localScale = Vector3.one;
                }
            }

            //结算界面显示两种类型的微信极速J币功能提醒tip
            if (result.userInfiniteCoinParams != null && result.userInfiniteCoinParams.todoTask != null &&
                result.userInfiniteCoinParams.todoTask.action == "pop_order" && result.userInfiniteCoinParams.todoTask.@params != null && result.userInfiniteCoinParams.todoTask.@params.userInfiniteCoinInfo != null &&
                (result.userInfiniteCoinParams.todoTask.@params.userInfiniteCoinInfo.userState != 0 && result.userInfiniteCoinParams.todoTask.@params.userInfiniteCoinInfo.userState != 2)) //过滤白名单且用过一次的用户（在极速游戏中弹窗）
            {
                //弹出充值极速J币时长的弹窗
                Singleton<UIWXJBGiftMgr>.Instance.wxjbTipType = 1;
                // The chosen tip type, coin info and restart flag are stored on UIWXJBGiftMgr
                // before any tip window opens, so the window can read them.
                Singleton<UIWXJBGiftMgr>.Instance.wxjbUse = result.userInfiniteCoinParams.todoTask.@params.userInfiniteCoinInfo;
                Singleton<UIWXJBGiftMgr>.Instance.isRestartGame = false;

                // userState 1 with isFirstAddCoin 1 outside a replay opens the first-grant tip;
                // every other passing state goes to the 24-hour path.
                if (Singleton<UIWXJBGiftMgr>.Instance.wxjbUse.userState == 1 && Singleton<UIWXJBGiftMgr>.Instance.wxjbUse.isFirstAddCoin == 1 && !MonoSingleton<ReplayManager>.Instance.isReplay) //第一次赠送积分tip
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWXJBFreeTipsView>();
                }
                else //每24h赠送积分tip
                {
                    // Saved time when the tip was closed, in whole seconds; -1 (the default) means
                    // never closed.
                    float closeTime = PlayerPrefs.GetFloat("wxjb_close_24h", -1); //保存时间单位秒
                    System.DateTime now = System.DateTime.Now.ToUniversalTime();
                    // Current UTC time as whole seconds: ticks after a fixed offset, divided by
                    // 10,000,000 ticks per second, to compare with closeTime.
                    float ticks = (now.Ticks - 621355968000000000) / 10000000; //单位秒
                    // 24 h = 86,400 seconds.
                    float topTime = 24 * 60 * 60;

                    // All three branches open UIWXJBUseTipView; only the tip type and the saved
                    // time differ. E.g. closed 3,600 s ago gives 3,600 < 86,400, so tip type 4 is
                    // used; closed 90,000 s ago resets the saved time to -1 and keeps type 1.
                    if (closeTime == -1) //打开
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWXJBUseTipView>();
                    }
                    else if (ticks - closeTime < topTime) //关闭
                    {
                        Singleton<UIWXJBGiftMgr>.Instance.wxjbTipType = 4;
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWXJBUseTipView>(); //结算界面保持再次打开
                    }
                    else
                    {
                        PlayerPrefs.SetFloat("wxjb_close_24h", -1);
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWXJBUseTipView>();
                    }
                }
            }

            // Runs whether or not any earlier window opened.
            Singleton<DDZFiveStarMgr>.Instance.GoToAppStoreFiveStar();
        }

        /// <summary>
        /// Coroutine that fills the glory road bar. Percentages are score divided by the grade's
        /// total, e.g. 30 of 120 gives 0.25. On the first showing for a result, it animates from
        /// the previous value and may grant the upgrade reward. Once
        /// GloryRoadMgr.hadShowJiesuanWinAni is set, later showings jump to the final state.
        /// </summary>
        private IEnumerator StartShowGloryRoadInfo()
        {
            //未开启功能
            if (!MonoSingleton<GloryRoadMgr>.Instance.IsEnable())
            {
                // When the feature is off, the panel is hidden and nothing else runs.
                _gloryRoadParent.SetActiveEx(false);
                yield break;
            }

            _gloryRoadParent.SetActiveEx(true);

            // Grades and scores before and after this game come from GloryRoadMgr.
            var preGrade = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanPreGrade();
            var finalGrade = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanFinalGrade();
            var bundleBaseUrl = MonoSingleton<GloryRoadMgr>.Instance.GetBundleBaseUrl();
            var preScore = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanPreScore();
            var minTotalScore = MonoSingleton<GloryRoadMgr>.Instance.GetGradeTotalScore(preGrade);
            var preScorePercent = preScore * 1f / minTotalScore;
            var finalScore = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanFinalScore();
            var finalTotalScore = MonoSingleton<GloryRoadMgr>.Instance.GetGradeTotalScore(finalGrade);
            var finalPercent = finalScore * 1f / finalTotalScore;

            //首次进入结算之后的处理
            if (MonoSingleton<GloryRoadMgr>.Instance.hadShowJiesuanWinAni)
            {
                //设置名称
                m_gloryroadLevel_Text.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(finalGrade);

                //满级
                if (MonoSingleton<GloryRoadMgr>.Instance.IsJiesuanGradeHighest())
                {
                    // At the highest grade the bar is full, the reward button is hidden and the
                    // top-grade tip is shown.
                    m_Slider.value = 1;

                    //隐藏领取按钮
                    _gloryRoadRewardBtn.gameObject.SetActiveEx(false);
                    //展示已达满级
                    m_tips_GameObject.SetActiveEx(true);
                }
                else
                {
                    m_Slider.value = finalPercent;
                }
            }
            //首次进入结算
            else
            {
                //设置上一等级名称
                m_gloryroadLevel_Text.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(preGrade);

                //启动瞬间满级
                if (MonoSingleton<GloryRoadMgr>.Instance.IsJiesuanGradeHighest())
                {
                    //设置满级等级名称
                    m_gloryroadLevel_Text.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(finalGrade);
                    // Reaching the top grade this game skips the animation and shows the final
                    // grade at once.
                    m_Slider.value = 1;

                    //隐藏领取按钮
                    _gloryRoadRewardBtn.gameObject.SetActiveEx(false);
                    //展示已达满级
                    m_tips_GameObject.SetActiveEx(true);

                    // The upgrade reward is granted only for a grade change with no _attackResult
                    // set on DefendingAnchorMgr, the same rule as in the animated path.
                    if (MonoSingleton<GloryRoadMgr>.Instance.IsJiesuanUpGrade() && Singleton<DefendingAnchorMgr>.Instance._attackResult == null)
                    {
                        GetReward();
                    }
                    // Set immediately, so re-enabling the view will not grant the reward again.
                    MonoSingleton<GloryRoadMgr>.Instance.hadShowJiesuanWinAni = true;
                }
                else
                {
                    //设置初始值
                    m_Slider.value = preScorePercent;

                    //升级动画
                    if (MonoSingleton<GloryRoadMgr>.Instance.IsJiesuanUpGrade())
                    {
                        //上一等级 -> 100%
                        var duration = 0.5f;
                        // Upgrade step one: fill to 100% over 0.5 s before switching the grade
                        // name.
                        m_Slider.DOValue(1, duration);
                        m_jiesuan_glory_road_slider_GameObject.gameObject.SetActiveEx(true);
                        // Unity stops this coroutine if the object is deactivated;
                        // hadShowJiesuanWinAni is set only at the end, so an interrupted run
                        // replays from the start on the next enable.
                        yield return new WaitForSeconds(duration);

                        //文本变更
                        if (m_gloryroadLevel_Text != null)
                        {
                            m_gloryroadLevel_Text.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(finalGrade);
                        }

                        //2等级 0% 时可能为空白，这里重置下，否则无动效表现
                        if (m_Slider != null)
                        {
                            // Reset to 0 so the second fill starts from empty for the new grade
                            // instead of from the full bar.
                            m_Slider.value = 0;
                        }

                        //2等级 0% -> finalPercent
                        if (finalPercent > 0)
                        {
                            // Step two runs only for a positive final share; at 0% the bar stays
                            // empty.
                            duration = 0.5f;
                            m_Slider.DOValue(finalPercent, duration);
                            m_jiesuan_glory_road_slider_GameObject.gameObject.SetActiveEx(true);
                            yield return new WaitForSeconds(duration);
                        }

                        //锦标赛没有升级奖励
                        if (Singleton<DefendingAnchorMgr>.Instance._attackResult == null)
                        {
                            // No upgrade reward when DefendingAnchorMgr has an attack result; the
                            // existing comment ties this to the tournament.
                            GetReward();
                        }

                        MonoSingleton<GloryRoadMgr>.Instance.hadShowJiesuanWinAni = true;
                    }
                    else
                    {
                        //上一等级 -> finalPercent
                        var duration = 0.5f;
                        // No upgrade: a single 0.5 s move from the previous share to the final
                        // share.
                        m_Slider.DOValue(finalPercent, duration);
                        m_jiesuan_glory_road_slider_GameObject.gameObject.SetActiveEx(true);
                        // The flag is set before the wait, so even an interrupted run will not
                        // animate again.
                        MonoSingleton<GloryRoadMgr>.Instance.hadShowJiesuanWinAni = true;
                        yield return new WaitForSeconds(duration);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the reward detail popup. The first tap fills one or two slots with the rewards
        /// of the next grade and shows them; a tap while it is open only hides it. DoClickGa is
        /// called on each opening tap, even when no grade info exists.
        /// </summary>
        private void OnClickGloryRoadRewardDetailBtn()
        {
            if (m_reward_detail_RectTransform.gameObject.activeSelf)
            {
                m_reward_detail_RectTransform.gameObject.SetActiveEx(false);
                return;
            }

            // E.g. the current grade 4 shows the rewards of grade 5.
            var grade = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanFinalGrade() + 1; //奖励是下一等级的，所以+1
            var gradeInfo = MonoSingleton<GloryRoadMgr>.Instance.GetGradeInfoByIndex(grade);
            if (gradeInfo != null)
            {
                var rewards = gradeInfo.rewards;
                if (rewards != null && rewards.Count > 0)
                {
                    m_reward_detail_RectTransform.gameObject.SetActiveEx(true);

                    var rewardItemTfList = new List<Transform>();
                    // Only the reward1 and reward2 slots exist, filled in list order.
                    if (rewards.Count == 1)
                    {
                        rewardItemTfList.Add(m_reward_detail_RectTransform.Find("BoxContent/reward1"));
                    }
                    else if (rewards.Count == 2)
                    {
                        rewardItemTfList.Add(m_reward_detail_RectTransform.Find("BoxContent/reward1"));
                        rewardItemTfList.Add(m_reward_detail_RectTransform.Find("BoxContent/reward2"));
                    }

                    // Each slot gets the reward picture URL, the count formatted as 'x' plus the
                    // store display string, and the description.
                    for (int i = 0; i < rewards.Count; i++)
                    {
                        var reward = rewards[i];
                        var rewardItemTf = rewardItemTfList[i];

                        rewardItemTf.gameObject.SetActiveEx(true);
                        rewardItemTf.Find("RawImage").GetComponent<URLRawImage>().ImgUrl = reward.pic;
                        rewardItemTf.Find("txt_count").GetComponent<Text>().text = string.Format("x{0}", GameCommon.ConvertLongNum2DisplayStrStore(reward.count));
                        rewardItemTf.Find("des").GetComponent<Text>().text = reward.desc;
                    }
                }
            }

            MonoSingleton<GloryRoadMgr>.Instance.DoClickGa("gift_btn");
        }

        /// <summary>
        /// Shows the rewards of the grade change just reached. It copies GloryRoadMgr's upgrade
        /// rewards into RewardItem entries, then shows an unlock view when a play mode or icon was
        /// unlocked, or the normal reward popup otherwise.
        /// </summary>
        private static void GetReward()
        {
            var result = MonoSingleton<GloryRoadMgr>.Instance.GetGloryRoadJiesuanResult(); //升级信息或者解锁信息，从这里获取


            List<GloryRoadRewardInfo> rewards = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanUpdateGradeRewards();
            List<RewardItem> rewardList = new List<RewardItem>();
            foreach (GloryRoadRewardInfo reward in rewards)
            {
                var itemId = reward.itemId;
                var pic = reward.pic;
                var count = reward.count;
                var desc = reward.desc;

                rewardList.Add(new RewardItem(itemId, pic, desc, count));
            }

            // With an unlocked play mode or icon, the unlock view receives the final grade and the
            // reward list; finalUpgrade == 1 also opens the all-unlocked view.
            if (result.upgradeUnlockPlayMode != null || result.upgradeUnlockIcon != null)
            {
                GameCommon.ShowUnlockShowView(result.finalGrade, rewardList, result.upgradeUnlockPlayMode, result.upgradeUnlockIcon);

                if (result.finalUpgrade == 1)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIUnlockAllView>();
                }
            }
            else
            {
                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList);
            }
        }

        private void ShowDFWSmallTarget()
        {

        }

        /// <summary>
        /// Handler for RequestTargetInfoFinish. It adds one progress item per target present in
        /// TargetTaskMgr.smallTargetInfo, then slides the glory road panel. It returns early when
        /// no info exists. It is virtual for subclasses.
        /// </summary>
        protected virtual void ShowSmallTarget()
        {
            var info = Singleton<TargetTaskMgr>.Instance.smallTargetInfo;
            if (info == null)
            {
                return;
            }

            // small and big need a positive total and an item id; the other targets only need to
            // be present with an item id.
            if (info.small.total > 0 && info.small.picItemId != null)
            {
                SmallTargetInfo(info.small);
            }

            if (info.big.total > 0 && info.big.picItemId != null)
            {
                SmallTargetInfo(info.big);
            }

            if (info.monopoly != null && info.monopoly.picItemId != null)
            {
                SmallTargetInfo(info.monopoly);
            }

            // These four target kinds use the percentage style of SpecialSmallTargetInfo instead
            // of the count style.
            if (info.monopolyZhounian != null && info.monopolyZhounian.picItemId != null)
            {
                SpecialSmallTargetInfo(info.monopolyZhounian);
            }

            if (info.stl != null && info.stl.picItemId != null)
            {
                SpecialSmallTargetInfo(info.stl);
            }

            if (info.westRoad != null && info.westRoad.picItemId != null)
            {
                SpecialSmallTargetInfo(info.westRoad);
            }

            if(info.fishChallenge != null && info.fishChallenge.picItemId != null)
            {
                SpecialSmallTargetInfo(info.fishChallenge);
            }

            // On one channel name the panel is hidden at once; elsewhere it slides in and then
            // slides out 3.5 s later.
            if (EvmeTia.AppInfoManager.Instance.GetChannelName().Equals("TUYOOZB"))
            {
                hideGloryRoad(m_hideBtn_MButton);
            }
            else
            {
                showGloryRoad(m_showBtn_MButton);
                GameCommon.DelayCallBack(3.5f, () =>
                {
                    hideGloryRoad(m_hideBtn_MButton);
                });
            }
            // The show and hide buttons are bound here with direct listeners, which calls of
            // OnButtonClick do not cover.
            m_showBtn_MButton.AddListener(showGloryRoad);
            m_hideBtn_MButton.AddListener(hideGloryRoad);


        }

        /// <summary>
        /// Creates one count-style target item from the template under the content root. Its parts
        /// are read from UIRuntimeComponents in fixed order, the same way InitUi binds its fields.
        /// </summary>
        private void SmallTargetInfo(SmallTargetItem info)
        {
            var item = UnityEngine.Object.Instantiate(m_smallTargetItem_GameObject, m_smallTargetContent_RectTransform);
            var ui = item.GetComponent<UIRuntimeComponents>();
            ui.Reset();

            var icon_MImage = ui.CurrentObject() as MImage;

            var process_Text = ui.CurrentObject() as Text;

            var slider_Slider = ui.CurrentObject() as Slider;

            var forever_GameObject = ui.CurrentObject() as GameObject;

            var forever_Text = ui.CurrentObject() as Text;
            var tips_Text = ui.CurrentObject() as Text;

            var slider_lizi_GameObject = ui.CurrentObject() as GameObject;
            // The eighth object is the quality background image, loaded for the item id with a
            // count of 1.
            GameCommon.LoadItemQualityBgByItemId(ui.CurrentObject() as Image, info.picItemId, 1);
            tips_Text.text = info.targetTips;
            GameCommon.LoadImageByItemId(icon_MImage, "item", info.picItemId, "imagePath");

            // With a finish text the bar is shown full with that text and the forever text hidden;
            // no animation runs.
            if (!string.IsNullOrEmpty(info.finishTips))
            {
                process_Text.text = info.finishTips;
                slider_Slider.value = 1;
                forever_Text.gameObject.SetActiveEx(false);
            }
            else
            {
                // Otherwise the bar animates the last round: e.g. now 3 of total 5 shows '3/5'
                // followed by the rounds character and moves from 0.4 to 0.6 over one second.
                process_Text.text = $"{info.now}/{info.total}局";
                slider_Slider.value = (info.now - 1) * 1f / info.total;
                var endValue = info.now * 1f / info.total;


                slider_lizi_GameObject.SetActiveEx(true);
                // The particle object is shown during the fill and hidden when it completes.
                slider_Slider.DOValue(endValue, 1).OnComplete(() =>
                {
                    slider_lizi_GameObject.SetActiveEx(false);
                });
                forever_Text.text = info.tips;
            }

            item.SetActiveEx(true);
        }
        /// <summary>
        /// Creates one percentage-style target item. The bar starts at oldPercent and grows by
        /// increasePercent; passing 100% means one more item was earned, so the bar fills, resets
        /// and continues with the remainder, updating the total item count.
        /// </summary>
        private void SpecialSmallTargetInfo(SpecialSmallTargetItem info)
        {

            var item = UnityEngine.Object.Instantiate(m_smallTargetItem_GameObject, m_smallTargetContent_RectTransform);
            var ui = item.GetComponent<UIRuntimeComponents>();
            ui.Reset();

            var icon_MImage = ui.CurrentObject() as MImage;

            var process_Text = ui.CurrentObject() as Text;

            var slider_Slider = ui.CurrentObject() as Slider;

            var total_Text = ui.CurrentObject() as Text;

            var forever_Text = ui.CurrentObject() as Text;
            var tips_Text = ui.CurrentObject() as Text;

            var slider_lizi_GameObject = ui.CurrentObject() as GameObject;
            // The quality background uses the item count after this game, old plus increase.
            GameCommon.LoadItemQualityBgByItemId(ui.CurrentObject() as Image, info.picItemId, info.oldItemCount + info.increaseItemCount);
            tips_Text.text = info.targetTips;
            GameCommon.LoadImageByItemId(icon_MImage, "item", info.picItemId, "imagePath");

            forever_Text.text = info.tips;

            // Initial text and bar position, e.g. 80 shows '80%' and 0.8.
            process_Text.text = string.Format($"{info.oldPercent}%");
            slider_Slider.value = info.oldPercent / 100f;

            item.SetActiveEx(true);



            // Combined percentage after this game; e.g. 20 + 30 = 50 stays below 100, while 80 +
            // 50 = 130 rolls over.
            int totolePercent = info.oldPercent + info.increasePercent;
            if (totolePercent < 100)
            {
                slider_lizi_GameObject.SetActiveEx(true);
                // Below 100: one 1-second animation to the new share, with the text following the
                // bar as floored percent.
                slider_Slider.DOValue(totolePercent / 100f, 1).OnUpdate(() =>
                {
                    slider_lizi_GameObject.SetActiveEx(false);
                    process_Text.text = string.Format($"{Mathf.FloorToInt(slider_Slider.value * 100)}%");
                });

                return;
            }
            slider_lizi_GameObject.SetActiveEx(true);
            // 100 or more: first fill to 100%, updating the text as it goes.
            slider_Slider.DOValue(1, 1).OnUpdate(() =>
            {
                process_Text.text = string.Format($"{Mathf.FloorToInt(slider_Slider.value * 100)}%");
            }).OnComplete(() =>
            {
                // After filling, the bar restarts at 0 and the total text shows the new item count
                // followed by the count character.
                slider_Slider.value = 0;
                total_Text.text = string.Format($"{info.oldItemCount + info.increaseItemCount}个");
                // Then it animates the remainder, e.g. 130 - 100 = 30 to 0.3, and ends with the
                // text set to exactly '30%'.
                slider_Slider.DOValue((totolePercent - 100) / 100f, 1).OnUpdate(() =>
                {
                    process_Text.text = string.Format($"{Mathf.FloorToInt(slider_Slider.value * 100)}%");
                }).OnComplete(() =>
                {
                    slider_lizi_GameObject.SetActiveEx(false);
                    process_Text.text = string.Format($"{totolePercent - 100}%");
                });
            });
        }
        /// <summary>
        /// Slides the glory road panel to anchored x 0 over 0.5 s. The show button hides at once
        /// and the hide button appears only when the slide completes, so only one of them is
        /// visible at a time.
        /// </summary>
        protected void showGloryRoad(MButton mButton)
        {
            m_showBtn_MButton.gameObject.SetActiveEx(false);
            _gloryRoadParent.GetComponent<RectTransform>().DOAnchorPosX(0, 0.5f).OnComplete(() =>
            {
                m_hideBtn_MButton.gameObject.SetActiveEx(true);
            });
        }

        /// <summary>
        /// Slides the panel out to anchored x 320 over 0.5 s, mirroring showGloryRoad with the
        /// buttons swapped.
        /// </summary>
        protected void hideGloryRoad(MButton mButton)
        {
            m_hideBtn_MButton.gameObject.SetActiveEx(false);

            _gloryRoadParent.GetComponent<RectTransform>().DOAnchorPosX(320, 0.5f).OnComplete(() =>
            {
                m_showBtn_MButton.gameObject.SetActiveEx(true);
            });
        }

        /// <summary>
        /// Toggles the tip bubble over the monopoly target.
        /// </summary>
        private void OnClickDFWSmallTarget()
        {
            // No bubble when there is no monopoly target.
            var info = Singleton<TargetTaskMgr>.Instance.smallTargetInfo.monopoly;

            if (info == null)
            {
                return;
            }

            // The bubble hides when it is already open at this target's position, which makes a
            // second tap close it, or when there is no tip text.
            if ((m_BubbleTips_RectTransform.gameObject.activeSelf && m_BubbleTips_RectTransform.transform.position == m_dfwSmallTarget_RectTransform.transform.position) ||
                string.IsNullOrEmpty(info.targetTips))
            {
                m_BubbleTips_RectTransform.gameObject.SetActiveEx(false);
            }
            else
            {
                // Otherwise the bubble moves onto the target and takes the target's tip text.
                m_BubbleTips_RectTransform.gameObject.SetActiveEx(true);
                m_BubbleTips_RectTransform.transform.position = m_dfwSmallTarget_RectTransform.transform.position;
                m_bubble_content_Text.text = info.targetTips;
                // Rebuilds the layout at once so the background fits the new text in the same
                // frame.
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_bubble_tip_bg_RectTransform.GetComponent<RectTransform>());
            }
        }

    }
}
