/*
 * Drives a panel with three sections: a daily-play reward track, a daily three-question quiz and a
 * task list, each drawn from result objects held by PlayModeChallengeMgr. On Awake it wires every
 * button to OnButtonClick, subscribes to EventCenter events and asks the manager for quiz and task
 * data. The manager's replies come back as events that call the Refresh and Get methods, which
 * read the manager's current results and restyle nodes, tabs, answer cards and scroll items. Quiz
 * tabs, tab arrow positions and pinned-tab selection all depend on fixed positions in ButtonList.
 * CloseView stops the countdown, closes the window and clears the manager's data.
 */
using DDZ.UI;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Panel view whose UI references are filled by position from UIRuntimeComponents and whose
    /// buttons all route to OnButtonClick by eventID.
    /// </summary>
    public class UIPlayModeChallengeView : UIAniBaseView
    {
        /// <summary>
        /// Values are compared with MButton.eventID in OnButtonClick, so they must match the IDs
        /// set on the buttons in the prefab.
        /// </summary>
        private enum MButtonEventID
        {
            _closeBtn = 1,            //关闭对话框	
            _ruleBtn = 2,             //规则按钮
            MainBtn = 3,              //主界面
            QuestionBtn = 4,          //答题界面
            TaskBtn = 5,              //任务界面
            PlayModeJumpBtn = 6,      //跳转对局类型
            QuestionJumpBtn = 7,      //跳转答题
            TaskJumpBtn = 8,          //跳转任务
            FreeGiftBtn = 9,          //免费礼包领取按钮
            questionTabBtn1 = 10,     //答题选项卡1
            questionTabBtn2 = 11,     //答题选项卡2
            questionTabBtn3 = 12,     //答题选项卡3
            taskJumpBtn = 13,         //跳转对局
        }

        /// <summary>
        /// After RegisterButton this is the same list object as UIRuntimeComponents.ButtonList, so
        /// indexing by position (9, 10 and 11 for the quiz tabs) follows that component's order.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        public GameObject m_FreeGiftBtn_GameObject;

        public Text m_PlayNumText_Text;

        public Slider m_QuestionSlider_Slider;

        public Text m_AnswerNumText_Text;

        public Slider m_GameSlider_Slider;

        public RectTransform m_GameRewardZone_RectTransform;

        public RectTransform m_QuestionRewardZone_RectTransform;

        public RectTransform m_arrow_RectTransform;

        public Text m_answerRewardTxt_Text;

        public Text m_questionTxt_Text;

        public GameObject m_refuseAnswer_GameObject;

        public MScrollView m_taskScroll_MScrollView;

        public GameObject m_TaskItem_GameObject;

        public RectTransform m_questionTab_RectTransform;

        public RectTransform m_AnswerBtnParent_RectTransform;

        public RectTransform m_RedPoint_RectTransform;

        public Text m_openTimeTxt_Text;

        public GameObject m_Task_GameObject;

        public RectTransform m_FreeGiftImg_RectTransform;

        public Image m_questionTabBtn1_Image;

        public Image m_questionTabBtn2_Image;

        public Image m_questionTabBtn3_Image;

        public Image m_bgCenter_Image;

        /// <summary>
        /// Arrow positions for the three quiz tabs, computed once in InitView from each tab
        /// button's x minus 5 and the arrow's own y.
        /// </summary>
        private Vector2 questionBtnPos1;
        private Vector2 questionBtnPos2;
        private Vector2 questionBtnPos3;
        /// <summary>
        /// Index (0 to 2) of the quiz tab whose question is shown; the tab cases in OnButtonClick
        /// and RefreshQuizView read and write it.
        /// </summary>
        private int quizTabIndex;
        /// <summary>
        /// Count of quiz entries with status 1, recounted from zero on each RefreshQuizView; it
        /// decides which tabs are clickable and which tab opens first.
        /// </summary>
        private int hasAnsweredCount;

        /// <summary>
        /// Used for a reward node's count text once the player's progress reaches that node's
        /// threshold; white is used otherwise.
        /// </summary>
        private readonly Color highlightColor   = new Color(162.0f / 255.0f, 46.0f / 255.0f, 0.0f / 255.0f);        // 选中时颜色-------- #a22e00 红棕色
        /// <summary>
        /// Laid over a task's reward icon when that task's status is 1, and cleared otherwise.
        /// </summary>
        private readonly Color shadowColor      = new Color(0.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f, 0.80f);     // 阴影颜色-------- #000000  黑色
        /// <summary>
        /// True until the first RefreshQuizView that has data; that call picks the starting tab,
        /// and later calls instead redraw the current tab inside the quiz loop.
        /// </summary>
        private bool isInit = true;

        /// <summary>
        /// Format strings take the number or suit value computed in SetCardInfoByServerNum; suit
        /// values 0 and 2 use the red number images, the rest use the black ones.
        /// </summary>
        private readonly string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private readonly string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
        private readonly string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";

        /// <summary>
        /// Handle to the running countdown so it can be stopped before a new one starts and again
        /// when the view closes.
        /// </summary>
        private Coroutine _tCoroutine;
        /// <summary>
        /// One WaitForSeconds instance is yielded on every countdown tick instead of allocating a
        /// new one each second.
        /// </summary>
        WaitForSeconds forSeconds = new WaitForSeconds(1);
        /// <summary>
        /// Override of the base init hook; it only binds the serialized references through InitUi.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Reset rewinds the component's reader, and each CurrentObject call is read in a fixed
            // order, so these assignments must stay in the same order as the objects stored on the
            // component.
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_FreeGiftBtn_GameObject        =             runtimeComponents.CurrentObject() as UnityEngine.GameObject;
            m_PlayNumText_Text              =             runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_QuestionSlider_Slider         =             runtimeComponents.CurrentObject() as UnityEngine.UI.Slider;
            m_AnswerNumText_Text            =             runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_GameSlider_Slider             =             runtimeComponents.CurrentObject() as UnityEngine.UI.Slider;
            m_GameRewardZone_RectTransform  =             runtimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_QuestionRewardZone_RectTransform =          runtimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_arrow_RectTransform           =             runtimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_answerRewardTxt_Text          =             runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_questionTxt_Text              =             runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_refuseAnswer_GameObject       =             runtimeComponents.CurrentObject() as UnityEngine.GameObject;
            m_taskScroll_MScrollView        =             runtimeComponents.CurrentObject() as MScrollView;
            m_TaskItem_GameObject           =             runtimeComponents.CurrentObject() as UnityEngine.GameObject;
            m_questionTab_RectTransform     =             runtimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_AnswerBtnParent_RectTransform =             runtimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_RedPoint_RectTransform        =             runtimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_openTimeTxt_Text              =             runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_Task_GameObject               =             runtimeComponents.CurrentObject() as UnityEngine.GameObject;
            m_FreeGiftImg_RectTransform     =             runtimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_questionTabBtn1_Image         =             runtimeComponents.CurrentObject() as UnityEngine.UI.Image;
            m_questionTabBtn2_Image         =             runtimeComponents.CurrentObject() as UnityEngine.UI.Image;
            m_questionTabBtn3_Image         =             runtimeComponents.CurrentObject() as UnityEngine.UI.Image;
            m_bgCenter_Image                =             runtimeComponents.CurrentObject() as UnityEngine.UI.Image;
}


/// <summary>
/// Takes the button list from UIRuntimeComponents and hooks each button to OnButtonClick; it must
/// run before InitView, which indexes this list.
/// </summary>
private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // The field now refers to the component's list, so the Contains check in
            // AddButtonListener finds every entry and adds nothing during this loop.
            ButtonList = runtimeComponents.ButtonList;

            // Walking from the end keeps the indices valid if AddButtonListener ever changes the
            // list while the loop runs.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton _mButton = ButtonList[i];
                this.AddButtonListener(_mButton);
            }
        }

        /// <summary>
        /// Iterates backwards because RemoveButtonListener removes each button from the list being
        /// walked; going forward would skip every other entry.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton _mButton = ButtonList[i];
                this.RemoveButtonListener(_mButton);
            }

            // Clear and TrimExcess act on the shared list, so UIRuntimeComponents.ButtonList is
            // emptied as well.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 添加按钮监听
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            // Null buttons are ignored; otherwise the button is added once, and its listeners are
            // replaced so repeated calls never stack duplicate OnButtonClick handlers.
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                // Clearing first means a button registered twice still fires OnButtonClick only
                // once per click.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 移除按钮监听
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            // Clears the button's onClick listeners and drops it from ButtonList; a button not in
            // the list is simply not removed.
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// The order matters: buttons are registered before InitView reads ButtonList[9..11] and
        /// dispatches the pinned tab, and event handlers are in place before the data requests in
        /// InitView are answered.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
            RegisterEventHandler();
            InitView();
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEventHandler()
        {
            // Each subscription here has a matching Unregister in UnRegisterEventHandler; both
            // task events route to RefreshTasksView, which rebuilds the whole list either way.
            EventCenter.Instance.Register(UIEventType.UI_PLAYMODECHALLENGE_MAIN_INFO, RefreshMainView);
            EventCenter.Instance.Register(UIEventType.UI_PLAYMODECHALLENGE_GETFREEGIFT_INFO, GetFreeGift);
            EventCenter.Instance.Register(UIEventType.UI_PLAYMODECHALLENGE_DAILYPLAYGET_INFO, GetDailyPlay);
            EventCenter.Instance.Register(UIEventType.UI_PLAYMODECHALLENGE_QUESTION_CHOICE_INFO, GetQuizChoice);
            EventCenter.Instance.Register(UIEventType.UI_PLAYMODECHALLENGE_QUIZTASKGET_INFO, GetQuizProgress);
            EventCenter.Instance.Register(UIEventType.UI_PLAYMODECHALLENGE_QUESTION_INFO, RefreshQuizView);
            EventCenter.Instance.Register(UIEventType.UI_PLAYMODECHALLENGE_TASK_INFO, RefreshTasksView);
            EventCenter.Instance.Register(UIEventType.UI_PLAYMODECHALLENGE_TASK_GET_INFO, RefreshTasksView);
        }

        /// <summary>
        /// 反注册事件
        /// </summary>
        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_PLAYMODECHALLENGE_MAIN_INFO, RefreshMainView);
            EventCenter.Instance.Unregister(UIEventType.UI_PLAYMODECHALLENGE_GETFREEGIFT_INFO, GetFreeGift);
            EventCenter.Instance.Unregister(UIEventType.UI_PLAYMODECHALLENGE_DAILYPLAYGET_INFO, GetDailyPlay);
            EventCenter.Instance.Unregister(UIEventType.UI_PLAYMODECHALLENGE_QUESTION_CHOICE_INFO, GetQuizChoice);
            EventCenter.Instance.Unregister(UIEventType.UI_PLAYMODECHALLENGE_QUIZTASKGET_INFO, GetQuizProgress);
            EventCenter.Instance.Unregister(UIEventType.UI_PLAYMODECHALLENGE_QUESTION_INFO, RefreshQuizView);
            EventCenter.Instance.Unregister(UIEventType.UI_PLAYMODECHALLENGE_TASK_INFO, RefreshTasksView);
            EventCenter.Instance.Unregister(UIEventType.UI_PLAYMODECHALLENGE_TASK_GET_INFO, RefreshTasksView);
        }

        /// <summary>
        /// Undoes Awake: listeners and the shared button list are cleared, and EventCenter stops
        /// calling into this destroyed view.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitView()
        {
            // 请求玩法挑战主页数据 
            PlayModeChallengeMgr.Instance.SendQuizReq();
            // Replies arrive later as UI_PLAYMODECHALLENGE_QUESTION_INFO and
            // UI_PLAYMODECHALLENGE_TASK_INFO, which call RefreshQuizView and RefreshTasksView.
            PlayModeChallengeMgr.Instance.SendTaskReq();

            // 计算按钮位置
            Vector3 position = m_arrow_RectTransform.localPosition;
            // Entries 9, 10 and 11 of ButtonList are the three quiz tab buttons; the 5-unit offset
            // places the arrow slightly left of each tab while keeping its current height.
            questionBtnPos1 = new Vector2(ButtonList[9].transform.localPosition.x - 5, position.y);
            questionBtnPos2 = new Vector2(ButtonList[10].transform.localPosition.x - 5, position.y);
            questionBtnPos3 = new Vector2(ButtonList[11].transform.localPosition.x - 5, position.y);

            // Opens the pinned tab by simulating a click on ButtonList[2 + pinnedTab], so
            // pinnedTab 0 clicks entry 2 and pinnedTab 2 clicks entry 4; it reads
            // PlayModeChallengeBasePackageResult without a null check.
            OnButtonClick(ButtonList[2 + PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.pinnedTab]);
            // Argument 0 asks for the full refresh, including the free gift button, play count,
            // play nodes and gift animation.
            RefreshMainView(0);
        }

        /// <summary>
        /// 刷新主页面
        /// </summary>
        private void RefreshMainView(int isRedPointRefresh)
        {
            // Does nothing until the base package result exists; isRedPointRefresh 0 redraws
            // everything, any other value updates only red points, time text and the secondary
            // hall top.
            if (PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult != null)
            {
                PlayModeChallengeBasePackageResult playModeChallengeBasePackageResult = PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult;
                // The centre background image is chosen by the period value, which is inserted
                // into the file name.
                GameCommon.LoadImage(m_bgCenter_Image, $"UI/Atlas/PlayModeChallenge/PlayModeChallengeCommon/bg_wftz_{playModeChallengeBasePackageResult.period}.png");

                // 刷新红点状态
                foreach (Transform child in m_RedPoint_RectTransform)
                {
                    // Red point children map to redPoints by sibling index; a child past the
                    // list's end keeps its state, and when redPoints is null the lifted comparison
                    // is false so no child changes.
                    if (child.GetSiblingIndex() < playModeChallengeBasePackageResult.redPoints?.Count)
                    {
                        child.gameObject.SetActiveEx(playModeChallengeBasePackageResult.redPoints[child.GetSiblingIndex()] == 1);
                    }
                }

                //开放时间
                if (playModeChallengeBasePackageResult.leftTime >= 86400)
                {
                    // With a day or more left, a fixed end-time string is shown and no countdown
                    // runs.
                    m_openTimeTxt_Text.text = "活动时间：" + playModeChallengeBasePackageResult.endTimeStr + "结束";
                }
                else
                {
                    // Under a day left, any earlier countdown is stopped first so two coroutines
                    // never write the same text and both decrement leftTime.
                    if (_tCoroutine != null)
                    {
                        StopCoroutine(_tCoroutine);
                    }
                    _tCoroutine = StartCoroutine(CountDownFunction());
                }

                if (isRedPointRefresh == 0)
                {
                    // The free gift button shows only while dailyRewards is 0; GetFreeGift hides
                    // it again after a claim.
                    m_FreeGiftBtn_GameObject.SetActiveEx(playModeChallengeBasePackageResult.dailyRewards == 0);
                    m_PlayNumText_Text.text = playModeChallengeBasePackageResult.dailyPlayCount.ToString();

                    // 刷新局数节点
                    foreach (Transform child in m_GameRewardZone_RectTransform)
                    {
                        int index = child.GetSiblingIndex();
                        if (playModeChallengeBasePackageResult.dailyPlayNode != null && index < playModeChallengeBasePackageResult.dailyPlayNode.Count)
                        {
                            UIRuntimeComponents runtimeComponments = child.GetComponent<UIRuntimeComponents>();
                            DailyPlayMode dailyPlayMode = playModeChallengeBasePackageResult.dailyPlayNode[index];
                            RefreshSliderNode(runtimeComponments, dailyPlayMode.status, dailyPlayMode.playCount, dailyPlayMode.rewards, 0);

                            if (index == playModeChallengeBasePackageResult.dailyPlayNode.Count - 1)
                            {
                                // The slider fills against the last node's threshold, with a float
                                // cast to avoid integer division: a play count of 6 with a last
                                // node at 10 gives 0.6, and counts past the last node give values
                                // above 1.
                                m_GameSlider_Slider.value = (float)playModeChallengeBasePackageResult.dailyPlayCount / dailyPlayMode.playCount;
                            }
                        }
                    }

                    // Starts an endless yoyo rotation of the gift image between its start angle
                    // and 15 degrees, each half taking 0.2 seconds.
                    m_FreeGiftImg_RectTransform.DOLocalRotate(new Vector3(0, 0, 15), 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                }
                else
                {
                    // On a red point refresh, if the secondary hall window is open, it is flagged
                    // to refresh its top bar and asked to reload its info.
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISecondaryHallView>())
                    {
                        MonoSingleton<SecondaryHallMgr>.Instance.refreshTop = true;
                        MonoSingleton<SecondaryHallMgr>.Instance.SendSecondHallInfo();
                    }
                }
            }
        }

        /// <summary>
        /// 刷新节点
        /// </summary>
        private void RefreshSliderNode(UIRuntimeComponents runtimeComponents, int status, int count, List<PlayModeChallengeRewards> rewards, int sliderMode)
        {
            // 获取组件
            runtimeComponents.Reset();
            // Same positional reading as InitUi: these eight objects must be stored on each node
            // in this order.
            Text rewardText_Text                        = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
            Image couponIcon_Image                      = runtimeComponents.CurrentObject() as UnityEngine.UI.Image;
            Text couponCount_Text                       = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
            GameObject reward_GameObject                = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
            GameObject get_GameObject                   = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
            MButton btnNode_MButton                     = runtimeComponents.CurrentObject() as MButton;
            DDZMirrorImage btnNodeMirror_DDZMirrorImage = runtimeComponents.CurrentObject() as DDZMirrorImage;
            GameObject lightmask_GameObject             = runtimeComponents.CurrentObject() as UnityEngine.GameObject;

            rewardText_Text.text = count.ToString();

            // sliderMode 0 measures progress by daily play count and any other value by
            // quizFinished, so one routine serves both reward tracks.
            int curValue = sliderMode == 0 ? PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.dailyPlayCount
                : PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizFinished;
            // Nodes with no rewards keep only the threshold text set above; the icon, states and
            // click handler are left as they were.
            if (rewards != null && rewards.Count > 0)
            {
                GameCommon.LoadImageByItemId(couponIcon_Image, "item", rewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                couponCount_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(rewards[0].count);
                // A node counts as reached when curValue is at least its threshold; with count 5,
                // curValue 3 leaves the text white and the reward hidden, while curValue 5 turns
                // it highlight colour.
                rewardText_Text.color = curValue >= count ? highlightColor : Color.white;
                rewardText_Text.text = count.ToString();

                reward_GameObject.SetActiveEx(curValue >= count);
                get_GameObject.SetActiveEx(status == 1);
                // The node is claimable only when reached and status is 0; status 1 shows the
                // collected mark, and a claimable node also gets the light mask and a visible
                // mirror image.
                btnNode_MButton.interactable = curValue >= count && status == 0;
                btnNodeMirror_DDZMirrorImage.raycastTarget = curValue >= count && status == 0;
                lightmask_GameObject.SetActiveEx(curValue >= count && status == 0);
                btnNodeMirror_DDZMirrorImage.color = btnNode_MButton.interactable ? Color.white : Color.clear;


                // Old listeners are removed every refresh so a node redrawn several times sends
                // one request per click, and a node with status other than 0 ends with no handler.
                btnNode_MButton.RemoveAllListeners();
                if (status == 0)
                {
                    btnNode_MButton.AddListener((_) =>
                    {
                        // 发送领取任务请求
                        if (sliderMode == 0)
                        {
                            // The node's sibling index is sent as the reward index, so node order
                            // under the reward zone must match the server's node order.
                            PlayModeChallengeMgr.Instance.SendReqGetDailyPlay(runtimeComponents.transform.GetSiblingIndex());
                        }
                        else
                        {
                            PlayModeChallengeMgr.Instance.SendReqGetQuizTask(runtimeComponents.transform.GetSiblingIndex());
                        }
                    });
                }
            }
        }

        /// <summary>
        /// 刷新答题页面
        /// </summary>
        private void RefreshQuizView(int hasAni = 1)
        {
            if (PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult != null)
            {
                // Recounts answered questions from zero so tab unlocking reflects the latest quiz
                // list.
                hasAnsweredCount = 0;
                m_AnswerNumText_Text.text    = PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizFinished.ToString();
                m_answerRewardTxt_Text.text        = GameCommon.ConvertLongNum2DisplayStrNew(PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.correctChipCount);
                foreach (Transform child in m_questionTab_RectTransform)
                {
                    int index = child.GetSiblingIndex();
                    if (PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizList != null && index < PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizList.Count)
                    {
                        QuizListInfo quizListInfo = PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizList[index];
                        // Status 1 marks an answered question; its tab child shows the cross when
                        // the player's choice differs from rightChoice and the tick when they
                        // match.
                        if (quizListInfo != null && quizListInfo.status == 1)
                        {
                            hasAnsweredCount++;

                            child.Find("cuo").gameObject.SetActiveEx(quizListInfo.playerChoice != quizListInfo.rightChoice);
                            child.Find("dui").gameObject.SetActiveEx(quizListInfo.playerChoice == quizListInfo.rightChoice);
                        }
                        else
                        {
                            child.Find("cuo").gameObject.SetActiveEx(false);
                            child.Find("dui").gameObject.SetActiveEx(false);
                        }

                        // After the first load, only the tab currently shown is redrawn, animated
                        // when hasAni is 1 (the default when the event passes no value).
                        if (index == quizTabIndex && !isInit)
                        {
                            bool hasAniMBool = hasAni == 1;
                            RefreshQuizList(quizListInfo, hasAniMBool);
                        }
                    }
                }

                // 刷新选项卡
                if (isInit)
                {
                    // The first load opens the first unanswered tab, capped at the third: 0
                    // answered opens tab 0, 1 opens tab 1, 2 or 3 open tab 2.
                    isInit = false;
                    int setQuizIndex = hasAnsweredCount > 2 ? 2 : hasAnsweredCount;
                    quizTabIndex = setQuizIndex;

                    // The arrow moves to the stored position for the chosen tab; the default case
                    // leaves it where it is.
                    m_arrow_RectTransform.localPosition = quizTabIndex switch
                    {
                        0 => questionBtnPos1,
                        1 => questionBtnPos2,
                        2 => questionBtnPos3,
                        _ => m_arrow_RectTransform.localPosition
                    };

                    // The conditional index yields null when quizList is null, and RefreshQuizList
                    // then reads fields from that null entry.
                    QuizListInfo quizInfo = PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizList?[setQuizIndex];
                    RefreshQuizList(quizInfo);
                }

                // Tab 1 is always clickable, tab 2 after one answer and tab 3 after two, both on
                // the button and on its image's raycast target.
                ButtonList[9].interactable = hasAnsweredCount > -1;
                ButtonList[10].interactable = hasAnsweredCount > 0;
                ButtonList[11].interactable = hasAnsweredCount > 1;
                m_questionTabBtn1_Image.raycastTarget = hasAnsweredCount > -1;
                m_questionTabBtn2_Image.raycastTarget = hasAnsweredCount > 0;
                m_questionTabBtn3_Image.raycastTarget = hasAnsweredCount > 1;



                // 刷新节点数据
                foreach (Transform child in m_QuestionRewardZone_RectTransform)
                {
                    int index = child.GetSiblingIndex();
                    // Quiz reward nodes use the same routine as play nodes with sliderMode 1, so
                    // their thresholds are compared with quizFinished.
                    if (PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizNode != null && index < PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizNode.Count)
                    {
                        UIRuntimeComponents runtimeComponments = child.GetComponent<UIRuntimeComponents>();
                        QuizPlayMode quizPlayMode = PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizNode[index];
                        RefreshSliderNode(runtimeComponments, quizPlayMode.status, quizPlayMode.correctCount, quizPlayMode.rewards, 1);

                        if (index == PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizNode.Count - 1)
                        {
                            // As with the play slider, progress is quizFinished divided by the
                            // last node's correctCount: 2 of 3 gives about 0.67.
                            m_QuestionSlider_Slider.value = (float)PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizFinished / quizPlayMode.correctCount;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 刷新问题页面
        /// </summary>
        private void RefreshQuizList(QuizListInfo quizInfo, bool hasAni = false)
        {
            // Shows the question text and turns on the refuse overlay once the question has been
            // answered (status 1).
            m_questionTxt_Text.text = quizInfo.description;
            m_refuseAnswer_GameObject.SetActiveEx(quizInfo.status == 1);

            foreach (Transform child in m_AnswerBtnParent_RectTransform)
            {
                // 刷新单独选项
                if (child.TryGetComponent(out CanvasGroup canvasGroup) && hasAni)
                {
                    // DOKill stops tweens from an earlier redraw, then each option restarts at
                    // alpha 0 and scale 0.8 before easing in over 0.3 seconds.
                    canvasGroup.DOKill();
                    canvasGroup.alpha = 0;
                    canvasGroup.transform.localScale = Vector3.one * 0.8f;
                    // Delays are staggered by sibling index: option 2 starts scaling at 0.1
                    // seconds and fading at 0.2 seconds, so options appear one after another.
                    canvasGroup.transform.DOScale(Vector3.one, 0.3f)
                        .SetDelay(child.GetSiblingIndex() * 0.05f);
                    canvasGroup.DOFade(1f, 0.3f)
                        .SetDelay(child.GetSiblingIndex() * 0.1f);
                }

                if (child.TryGetComponent(out UIRuntimeComponents runtimeComponments))
                {
                    runtimeComponments.Reset();
                    // Positional read from each option's UIRuntimeComponents; the local text
                    // shadows the field of the same name and holds the option's own label.
                    GameObject checkmark_GameObject = runtimeComponments.CurrentObject() as UnityEngine.GameObject;
                    GameObject wrongmark_GameObject = runtimeComponments.CurrentObject() as UnityEngine.GameObject;
                    Text m_questionTxt_Text         = runtimeComponments.CurrentObject() as UnityEngine.UI.Text;
                    MButton btn_MButton             = runtimeComponments.CurrentObject() as MButton;
                    RectTransform cardTrans         = runtimeComponments.CurrentObject() as UnityEngine.RectTransform;
                    GameObject cardItem_GameObject  = runtimeComponments.CurrentObject() as UnityEngine.GameObject;

                    int index = child.GetSiblingIndex();

                    // 刷新勾选叉叉
                    if (quizInfo?.status == 1 && (quizInfo.playerChoice == index || quizInfo.rightChoice == index))
                    {
                        // For an answered question, the right option gets the tick; the player's
                        // option gets the cross only when it differs from the right one, and every
                        // other option has both hidden.
                        checkmark_GameObject.SetActiveEx(index == quizInfo.rightChoice);
                        wrongmark_GameObject.SetActiveEx(quizInfo.playerChoice != quizInfo.rightChoice && index == quizInfo.playerChoice);
                    }
                    else
                    {
                        checkmark_GameObject.gameObject.SetActiveEx(false);
                        wrongmark_GameObject.gameObject.SetActiveEx(false);
                    }

                    // 添加选项按钮点击事件
                    btn_MButton.RemoveAllListeners();
                    // index is declared inside the loop, so each option's handler sends its own
                    // position as the choice together with the question's quizId.
                    btn_MButton.AddListener((_) =>
                    {
                        PlayModeChallengeMgr.Instance.SendReqPlayerChoice(quizInfo.quizId, index);
                    });

                    // The option's position under the answer parent selects its string in choices,
                    // so the number of option children must not exceed choices.Count.
                    string text = quizInfo.choices[index];
                    // 选项内容为牌时
                    if (text.StartsWith("$"))
                    {
                        m_questionTxt_Text.text = "";
                        // A "$" option is a card list: Substring drops the first two characters
                        // and the last one, and the remaining comma-separated values are each
                        // parsed with int.Parse as server card numbers.
                        string[] cardArray = text.Substring(2, text.Length - 3).Split(',');
                        if (cardArray.Length != 0)
                        {
                            // When card slots already exist they are reused: slots past the card
                            // count are hidden, and at most as many cards as existing slots are
                            // shown.
                            int itemCount = cardTrans.childCount;
                            if (itemCount > 0)
                            {
                                for (int i = 0; i < itemCount; i++)
                                {
                                    Transform cardItem_Trans = cardTrans.GetChild(i);
                                    if (i > cardArray.Length - 1)
                                    {
                                        cardItem_Trans.gameObject.SetActiveEx(false);
                                    }
                                    else
                                    {
                                        Transform currentItem = cardTrans.GetChild(i);
                                        SetCardInfoByServerNum(int.Parse(cardArray[i]), currentItem);
                                        currentItem.gameObject.SetActiveEx(true);
                                    }
                                }
                            }
                            else
                            {
                                // With no slots yet, one copy of the card template is instantiated
                                // per card under the card container.
                                int itemCount2 = cardArray.Length;
                                for (int i = 0; i < itemCount2; i++)
                                {
                                    Transform cardItem_Trans = GameObject.Instantiate(cardItem_GameObject, cardTrans).transform;
                                    SetCardInfoByServerNum(int.Parse(cardArray[i]), cardItem_Trans);
                                    cardItem_Trans.gameObject.SetActiveEx(true);
                                }
                            }
                        }

                        cardTrans.gameObject.SetActiveEx(true);
                    }
                    // 选项内容为正常文本时
                    else
                    {
                        m_questionTxt_Text.text = text;

                        // The text stays transparent for 0.05 seconds so the layout can produce a
                        // line count; then multi-line options align middle-left, single lines are
                        // centred, and the text turns black.
                        m_questionTxt_Text.color = Color.clear;
                        GameCommon.DelayExecute(0.05f, delegate (object[] @params) {
                            m_questionTxt_Text.alignment = m_questionTxt_Text.cachedTextGenerator.lineCount > 1 ? TextAnchor.MiddleLeft : TextAnchor.MiddleCenter;
                            m_questionTxt_Text.color = Color.black;
                        });

                        cardTrans.gameObject.SetActiveEx(false);
                    }

                }
            }
        }

        /// <summary>
        /// 刷新任务页面
        /// </summary>
        private void RefreshTasksView()
        {
            // Skips the rebuild while the task panel is hidden; the task tab click calls this
            // again once the panel is visible.
            if (m_Task_GameObject.activeSelf && PlayModeChallengeMgr.Instance.PlayModeChallengeTaskResult != null)
            {
                // Builds one looping scroll item per task group from the template, with
                // RefreshTaskItem filling each item as it is shown.
                m_taskScroll_MScrollView.InitForLoop(m_TaskItem_GameObject, 1, PlayModeChallengeMgr.Instance.PlayModeChallengeTaskResult.taskList.Count, RefreshTaskItem);
                // Scrolls to the first group holding a claimable task, and leaves the scroll alone
                // when there is none (-1).
                int locateIndex = GetLocateIndex();
                if (locateIndex != -1)
                {
                    m_taskScroll_MScrollView.ScrollToForLoop(locateIndex, 0.2f);
                }
            }
        }

        private void RefreshTaskItem(MScrollView.ItemInfo itemInfo)
        {
            // itemIndex is the task group index in taskList; each item shows a title and up to two
            // task rows.
            GameObject taskItem_GameObject = itemInfo.itemGO;
            int index = itemInfo.itemIndex;

            if (taskItem_GameObject.TryGetComponent(out UIRuntimeComponents runtimeComponments))
            {
                // 获取脚本
                runtimeComponments.Reset();
                Image jump_image           = runtimeComponments.CurrentObject() as UnityEngine.UI.Image;
                MButton jumpBtn_MButton    = runtimeComponments.CurrentObject() as MButton;
                Text taskName_Text         = runtimeComponments.CurrentObject() as UnityEngine.UI.Text;
                RectTransform row0_Trans   = runtimeComponments.CurrentObject() as UnityEngine.RectTransform;
                RectTransform row1_Trans   = runtimeComponments.CurrentObject() as UnityEngine.RectTransform;
                DDZMirrorImage middle_Img  = runtimeComponments.CurrentObject() as DDZMirrorImage;
                if (index < PlayModeChallengeMgr.Instance.PlayModeChallengeTaskResult.taskList.Count)
                {
                    // 获取当前任务组数据
                    PlayModeChallengeTaskItem taskListInfo = PlayModeChallengeMgr.Instance.PlayModeChallengeTaskResult.taskList[index];

                    // 刷新当前任务组视图
                    taskName_Text.text = taskListInfo.title;
                    RefreshTaskItemSingle(row0_Trans, index, 0);
                    RefreshTaskItemSingle(row1_Trans, index, 1);
                    // The middle connector is hidden on the last group and visible on all others.
                    middle_Img.color = index == PlayModeChallengeMgr.Instance.PlayModeChallengeTaskResult.taskList.Count - 1 ? Color.clear : Color.white;

                    // 加载跳转对局图标
                    string jumpResPath = "UI/Atlas/PlayModeChallenge/PlayModeChallengeTask/" + taskListInfo.guideRes + ".png";
                    GameCommon.LoadImage(jump_image, jumpResPath);

                    // 设置跳转玩法按钮事件
                    jumpBtn_MButton.RemoveAllListeners();
                    // The group index is stored on the manager before UIPlayModePopWindView opens,
                    // so that window can tell which group was clicked.
                    jumpBtn_MButton.AddListener((_) =>
                    {
                        PlayModeChallengeMgr.Instance.popWindIndex = index;
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPlayModePopWindView>();
                    });
                }
            }
        }

        /// <summary>
        /// 刷新单个任务
        /// </summary>
        private void RefreshTaskItemSingle(RectTransform go, int index, int col)
        {
            // col 0 or 1 picks a task in the group; a group with one task hides its second row in
            // the else branch.
            if (go.TryGetComponent(out UIRuntimeComponents runtimeComponments)
                && col < PlayModeChallengeMgr.Instance.PlayModeChallengeTaskResult.taskList[index].tasks.Count)
            {
                go.gameObject.SetActiveEx(true);
                runtimeComponments.Reset();
                // The nine objects must be stored on each row in this order for the positional
                // reads to match.
                Slider progress_Slider           = runtimeComponments.CurrentObject() as UnityEngine.UI.Slider;
                Image icon_Image                 = runtimeComponments.CurrentObject() as UnityEngine.UI.Image;
                GameObject icon_sign_GameObject  = runtimeComponments.CurrentObject() as UnityEngine.GameObject;
                Text taskName_Text               = runtimeComponments.CurrentObject() as UnityEngine.UI.Text;
                Text progress_Text               = runtimeComponments.CurrentObject() as UnityEngine.UI.Text;
                Text couponCount_Text            = runtimeComponments.CurrentObject() as UnityEngine.UI.Text;
                Image icon_Image_shadow          = runtimeComponments.CurrentObject() as UnityEngine.UI.Image;
                MButton icon_MButton             = runtimeComponments.CurrentObject() as MButton;
                Image icon_qualityImg            = runtimeComponments.CurrentObject() as UnityEngine.UI.Image;


                // 当前单个任务行内的任务数据
                PlayModeChallengeTaskInfoItem taskInfoItem = PlayModeChallengeMgr.Instance.PlayModeChallengeTaskResult.taskList[index].tasks[col];

                // 设置任务进度
                progress_Slider.value = (float)taskInfoItem.current / taskInfoItem.total;

                // 设置任务状态
                icon_sign_GameObject.SetActiveEx(taskInfoItem.status == 0 && taskInfoItem.current >= taskInfoItem.total);

                // 设置任务描述
                taskName_Text.text = taskInfoItem.desc;

                // 设置任务当前进度与总进度
                progress_Text.text = "<color=#f17700>" + taskInfoItem.current + "</color>" + "/" + taskInfoItem.total;

                // 设置任务背景有色/无色
                icon_Image_shadow.color = taskInfoItem.status == 1 ? shadowColor : Color.clear;

                // 设置任务可领取背景
                icon_MButton.interactable = taskInfoItem.status == 0 && taskInfoItem.current >= taskInfoItem.total;
                // A task can be claimed when status is 0 and current has reached total; only then
                // does the icon button respond to clicks and its shadow image catch raycasts.
                icon_Image_shadow.raycastTarget = taskInfoItem.status == 0 && taskInfoItem.current >= taskInfoItem.total;

                // 设置任务奖励
                if (taskInfoItem.rewards != null && taskInfoItem.rewards.Count > 0)
                {
                    // Only the first reward sets the icon, quality background and count; tasks
                    // without rewards keep whatever the recycled row showed before.
                    GameCommon.LoadImageByItemId(icon_Image, "item", taskInfoItem.rewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                    GameCommon.LoadItemQualityBgByItemId(icon_qualityImg, taskInfoItem.rewards[0].itemId, taskInfoItem.rewards[0].count);
                    GameCommon.SetItemCountByItemId(couponCount_Text, taskInfoItem.rewards[0].itemId, taskInfoItem.rewards[0].count);
                }

                // 设置点击事件
                icon_MButton.RemoveAllListeners();
                // The captured taskInfoItem's taskId is sent on click; the button is only
                // interactable while the task is claimable.
                icon_MButton.AddListener((_) =>
                {
                    PlayModeChallengeMgr.Instance.SendReqGetTask(taskInfoItem.taskId);
                });
            }
            else
            {
                go.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Returns the index of the first task group with at least one task where status is 0 and
        /// current is at least total, or -1 if none or no task data exists.
        /// </summary>
        private int GetLocateIndex()
        {
            if (PlayModeChallengeMgr.Instance.PlayModeChallengeTaskResult != null)
            {
                for (int i = 0; i < PlayModeChallengeMgr.Instance.PlayModeChallengeTaskResult.taskList.Count; i++)
                {
                    if (PlayModeChallengeMgr.Instance.PlayModeChallengeTaskResult.taskList[i].tasks.Any(t => t.status == 0 && t.current >= t.total))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 刷新免费礼包
        /// </summary>
        private void GetFreeGift()
        {
            // Hides the free gift button after the manager reports the gift as claimed.
            m_FreeGiftBtn_GameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 刷新每日游戏进度
        /// </summary>
        /// <param name="index"></param>
        private void GetDailyPlay(int index)
        {
            // Redraws only the play node at index after a claim; out-of-range indices are ignored,
            // but dailyPlayNode[index] is read without its own bounds check.
            if (m_GameRewardZone_RectTransform.childCount > 0 && index < m_GameRewardZone_RectTransform.childCount)
            {
                UIRuntimeComponents runtimeComponments = m_GameRewardZone_RectTransform.GetChild(index).GetComponent<UIRuntimeComponents>();
                if (runtimeComponments != null)
                {
                    // Play count progress is not changed here, so only that node's state and
                    // reward display update.
                    DailyPlayMode dailyPlayMode = PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.dailyPlayNode[index];
                    RefreshSliderNode(runtimeComponments, dailyPlayMode.status, dailyPlayMode.playCount, dailyPlayMode.rewards, 0);
                }
            }
        }

        /// <summary>
        /// 刷新每日问答进度
        /// </summary>
        /// <param name="index"></param>
        private void GetQuizProgress(int index)
        {
            // Quiz counterpart of GetDailyPlay: redraws one quiz reward node with sliderMode 1
            // when index is within the child count.
            if (m_QuestionRewardZone_RectTransform.childCount > 0 && index < m_QuestionRewardZone_RectTransform.childCount)
            {
                UIRuntimeComponents runtimeComponments = m_QuestionRewardZone_RectTransform.GetChild(index).GetComponent<UIRuntimeComponents>();
                if (runtimeComponments != null)
                {
                    QuizPlayMode quizPlayMode = PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizNode[index];
                    RefreshSliderNode(runtimeComponments, quizPlayMode.status, quizPlayMode.correctCount, quizPlayMode.rewards, 1);
                }
            }
        }

        /// <summary>
        /// 回答一个问题立刻刷新，首次切换到无需答题的界面
        /// </summary>
        /// <param name="index"></param>
        private void GetQuizChoice(int index)
        {
            // Only answer indices 0 to 2 act; 1.5 seconds later the view moves to the tab for that
            // index by clicking ButtonList[9 + index], unless that tab is already shown.
            if (index < 3)
            {
                // 回答一个问题后等待1.5秒自动刷新
                GameCommon.DelayExecute(1.5f, delegate (object[] _) {
                    // Rechecked after the delay because the view may have been closed and the
                    // button list cleared in the meantime.
                    if (ButtonList != null && ButtonList.Count != 0 && index != quizTabIndex)
                    {
                        OnButtonClick(ButtonList[10 + index - 1]);
                    }
                });
            }
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="mButton"></param>
        public override void OnButtonClick(MButton mButton)
        {
            // Null buttons and clicks that HasBeenClicked reports are dropped before dispatch.
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }

            // Dispatches by the button's eventID, not its position; jump and tab cases re-enter
            // this method through ButtonList entries.
            switch (mButton.eventID)
            {
                //关闭
                case (int)MButtonEventID._closeBtn:
                    CloseView();
                    break;
                //规则选项
                case (int)MButtonEventID._ruleBtn:
                    // The rule window opens only when the "rule" config entry exists; a missing
                    // title or content leaves that field unset on the view data.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out BaseConfigItem m_BaseConfigItem, "wanfatiaozhan"))
                    {
                        CommonRuleViewData viewData = new CommonRuleViewData();
                        if (m_BaseConfigItem.TryGetString(out string title, "title"))
                        {
                            viewData.title = title;
                        }
                        if (m_BaseConfigItem.TryGetString(out string content, "content"))
                        {
                            viewData.content = content;
                        }
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, viewData);
                    }
                    break;
                //主界面
                case (int)MButtonEventID.MainBtn:
                    GAManager.Instance.track(GAManager.EventType.game, "game_challenge_click", new string[] { "card1", "tab_home" });
                    break;
                //答题界面
                case (int)MButtonEventID.QuestionBtn:
                    GAManager.Instance.track(GAManager.EventType.game, "game_challenge_click", new string[] { "card1", "tab_question" });
                    break;
                //任务界面
                case (int)MButtonEventID.TaskBtn:
                    // Rebuilds the task list when its tab is selected, then logs the analytics
                    // event.
                    RefreshTasksView();
                    GAManager.Instance.track(GAManager.EventType.game, "game_challenge_click", new string[] { "card1", "tab_task" });
                    break;
                //跳转对局类型
                case (int)MButtonEventID.PlayModeJumpBtn:
                    // Opens the secondary hall for the current play mode, which may be null if no
                    // base data is loaded, signals the window push as finished and closes this
                    // view.
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult?.currentPlayMode);
                    EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_OVER);
                    CloseView();
                    GAManager.Instance.track(GAManager.EventType.game, "game_challenge_click", new string[] { "card1", "hall_darkcards" });
                    break;
                //跳转答题
                case (int)MButtonEventID.QuestionJumpBtn:
                    // The jump buttons reuse the tab handlers by clicking ButtonList[3] for the
                    // quiz tab and ButtonList[4] for the task tab.
                    OnButtonClick(ButtonList[3]);
                    break;
                //跳转任务
                case (int)MButtonEventID.TaskJumpBtn:
                    OnButtonClick(ButtonList[4]);
                    break;
                //领取免费礼包
                case (int)MButtonEventID.FreeGiftBtn:
                    PlayModeChallengeMgr.Instance.SendGetFreeGift();
                    break;
                //答题选项卡选择
                case (int)MButtonEventID.questionTabBtn1:
                    // Each tab case does nothing when its tab is already shown; otherwise it moves
                    // the arrow and redraws that question with the entry animation.
                    if (quizTabIndex != 0)
                    {
                        quizTabIndex = 0;
                        m_arrow_RectTransform.localPosition = questionBtnPos1;
                        RefreshQuizList(PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizList[quizTabIndex], true);
                    }
                    break;
                case (int)MButtonEventID.questionTabBtn2:
                    if (quizTabIndex != 1)
                    {
                        quizTabIndex = 1;
                        m_arrow_RectTransform.localPosition = questionBtnPos2;
                        RefreshQuizList(PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizList[quizTabIndex], true);
                    }
                    break;
                case (int)MButtonEventID.questionTabBtn3:
                    if (quizTabIndex != 2)
                    {
                        quizTabIndex = 2;
                        m_arrow_RectTransform.localPosition = questionBtnPos3;
                        RefreshQuizList(PlayModeChallengeMgr.Instance.PlayModeChallengeDailyQuizResult.quizList[quizTabIndex], true);
                    }
                    break;
                //任务跳转
                case (int)MButtonEventID.taskJumpBtn:
                    GAManager.Instance.track(GAManager.EventType.game, "game_challenge_click", new string[] { "card1", "tab_task", "card2", "JumpToDarkcards" });
                    // Nothing happens after the analytics call unless base data exists and
                    // currentPlayMode is non-empty.
                    if (PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult != null && !string.IsNullOrEmpty(PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode))
                    {
                        // These modes are matched ignoring case; for them a table guide is checked
                        // first, and all other modes go straight to room selection.
                        if (PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode.Equals("xueliubabao", StringComparison.OrdinalIgnoreCase)
                            || PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode.Equals("xueliubabao_duobao", StringComparison.OrdinalIgnoreCase)
                            || PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode.Equals("xueliubabao_mirror", StringComparison.OrdinalIgnoreCase)
                            || PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode.Equals("xueliubabao_baihua", StringComparison.OrdinalIgnoreCase)
                            || PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode.Equals("bomb_shuangdizhu", StringComparison.OrdinalIgnoreCase)
                            || PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode.Equals("gandengyan", StringComparison.OrdinalIgnoreCase)
                            || PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode.Equals("combo_bomb_joker", StringComparison.OrdinalIgnoreCase)
                            || PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode.Equals("super_guandan", StringComparison.OrdinalIgnoreCase)
                            || PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode.Equals("qiwangwuersan", StringComparison.OrdinalIgnoreCase)
                            || PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode.Equals("zhahongyan", StringComparison.OrdinalIgnoreCase)
                            || PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode.Equals("dark_cards", StringComparison.OrdinalIgnoreCase))
                        {
                           // An unfinished guide starts the guide from a JSON file named after the
                           // mode instead of entering a room.
                           if (!MonoSingleton<GuideMgr>.Instance.TableGuideIsFinish(PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode))
                           {
                               MonoSingleton<GuideManager>.Instance.GuideTable(PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode, "Config/Guide/" + PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode + ".json");
                           }
                           else
                           {
                                MonoSingleton<RoomMgr>.Instance.SendReqChooseRoom(PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode, 0);
                           }
                        }
                        else
                        {
                            MonoSingleton<RoomMgr>.Instance.SendReqChooseRoom(PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.currentPlayMode, 0);
                        }
                        // Both branches then signal the window push as finished and close this
                        // view.
                        EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_OVER);
                        CloseView();
                    }

                    break;
            }
        }

        /// <summary>
        /// 根据服务器发的数字设置卡牌信息
        /// </summary>
        private void SetCardInfoByServerNum(int serverNum, Transform selfTrans)
        {
            //获取相关节点
            Transform num_Trans = selfTrans.Find("num");
            Transform type_Trans = selfTrans.Find("type");
            Transform type2_Trans = selfTrans.Find("type2");
            // Every card template must contain num, type, type2, bigJoker and smallJoker children,
            // because Find results are used without null checks.
            GameObject bigJoker_GameObject = selfTrans.Find("bigJoker").gameObject;
            GameObject smallJoker_GameObject = selfTrans.Find("smallJoker").gameObject;
            UnityEngine.UI.Image typeImage = type_Trans.GetComponent<UnityEngine.UI.Image>();
            UnityEngine.UI.Image type2Image = type2_Trans.GetComponent<UnityEngine.UI.Image>();
            UnityEngine.UI.Image numberImage = num_Trans.GetComponent<UnityEngine.UI.Image>();
            //判断是否是大小王
            bool isJoker = GameCommon.IsJoker(serverNum);
            //如果是大小王隐藏花色节点
            num_Trans.SetTransActive(!isJoker);
            // Jokers hide the number and both suit images and show only one joker image.
            type_Trans.SetTransActive(!isJoker);
            type2_Trans.SetTransActive(!isJoker);
            if (isJoker)
            {
                // Among joker values, 53 shows the big joker and 52 the small one.
                bigJoker_GameObject.SetActive(serverNum == 53);
                smallJoker_GameObject.SetActive(serverNum == 52);
            }
            else
            {
                bigJoker_GameObject.SetActive(false);
                smallJoker_GameObject.SetActive(false);

                // Non-jokers split into a suit value and a number: 27 gives suit 2 and number 1,
                // which uses the red number image for 1 and the suit image for 2.
                int cardColor = serverNum / 13;
                int cardNum = serverNum % 13;
                if (0 == cardColor || 2 == cardColor)
                {
                    string redNumberImagePath = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, cardNum.ToString());
                    GameCommon.LoadImage(numberImage, redNumberImagePath);
                }
                else
                {
                    string blackNumberImagePath = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, cardNum.ToString());
                    GameCommon.LoadImage(numberImage, blackNumberImagePath);
                }

                //设置花色图片
                string typeImagePath = string.Format(PATH_NORMAL_CARD_RES_COLOR, cardColor.ToString());
                // Both suit images load the same sprite.
                GameCommon.LoadImage(typeImage, typeImagePath);
                GameCommon.LoadImage(type2Image, typeImagePath);
            }
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        /// <returns></returns>
        /// 
        IEnumerator CountDownFunction()
        {
            // Counts down from the base package's leftTime, updating the text once per second
            // until the value passes zero.
            int seconds = PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.leftTime;
            while (seconds >= 0)
            {
                if (seconds < 24 * 60 * 60)//小于1天
                {
                    // Splits seconds into hours, minutes and seconds: 3725 gives 1 hour, 2 minutes
                    // and 5 seconds, which TimeSpan prints as 01:02:05.
                    int h = seconds / 3600;
                    int m = (seconds - h * 3600) / 60;
                    int s = (seconds - h * 3600) % 60;
                    TimeSpan timeSpan = new TimeSpan(h, m, s);
                    m_openTimeTxt_Text.text = "距离活动结束：" + timeSpan.ToString();
                }
                seconds = seconds - 1;
                // Writes the decremented value back so a later RefreshMainView restarts the
                // countdown from the current time, not from the value first received.
                PlayModeChallengeMgr.Instance.PlayModeChallengeBasePackageResult.leftTime = seconds;
                // The coroutine ends after showing 0, once seconds drops below zero.
                yield return forSeconds;
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void CloseView()
        {
            // Stops the countdown before closing so it no longer writes to the text or changes
            // leftTime.
            if (_tCoroutine != null)
            {
               StopCoroutine(_tCoroutine);
            }
            // Closes the window, announces the close, clears the manager's challenge data and asks
            // for fresh hall red point states.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPlayModeChallengeView>();
            EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            PlayModeChallengeMgr.Instance.ClearData();
            MonoSingleton<RedPointMgr>.Instance.SendRedPointHallQueryRedPointStateReqMsg();
        }
    }
}
