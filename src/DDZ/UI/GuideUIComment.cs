/*
 * Runs a scripted tutorial overlay on a card table: it highlights controls with masks, frames,
 * arrows, a pointing finger and text bubbles, one step at a time. Awake caches the overlay's child
 * nodes and subscribes to guide events, and Start calls Init, which fills guideActions with the
 * step sequence for the mode string held in GuideManager.curModeStr. Each UI_TABLEXL_GUIDE_NEXT
 * event runs GuideProgress, which calls the step at curIndex after a short delay and then advances
 * curIndex. Most steps begin with CloseAllGuide, which resets every overlay element, tween, timer
 * and selection counter. OnDestroy unsubscribes the same handlers and clears the shared
 * GuideManager state.
 */
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using static DDZ.UI.DDZUIMgr;

namespace DDZ.UI
{
    public partial class GuideUIComment : MonoBehaviour
    {
        private Button quickStartBtn;                   //快速开始引导按钮
        private Button guideEventBtn;                   //引导点击按钮
        private Dropdown speedDropdown;                 //播放速度
        /// <summary>
        /// Index into the dropdown options and playSpeeds; Init reads it to set the caption, so it
        /// starts at option 0 until DropdownItemChanged changes it.
        /// </summary>
        private int speedIndex;                         //速度索引    
        private Transform uiRoot;                       //UI根节点
        private Transform tableRoot;                    //Table根节点
        private Transform guideWindowRoot;              //UI引导界面根节点
        private Transform tipNode;                      //提示根节点
        private RectTransform tipContentUI;             //提示内容UI
        private Text tipText;                           //提示内容
        private Transform circleNode;                   //圆根节点
        private RectTransform circleUI;                 //圆UI
        private RectTransform circleUI2;                //圆UI2
        private RectTransform rectUI;                   //方框UI
        private RectTransform rectUI2;                  //方框UI2
        private RectTransform rectUI3;                  //方框UI3
        private RectTransform arrowUI;                  //箭头UI
        private RectTransform continueUI;               //继续图标
        private RectTransform finishUI;                 //加号图标
        private RectTransform closeUI;                  //关闭图标
        private RectTransform partnerUI;                //同伴图标
        private Transform fingerNode;                   //小手引导根节点
        private Transform lockNode;                     //锁定框根节点
        private GuideEvent guideEvent;                  //引导按钮
        private Transform bubbleTip;                    //聊天气泡
        private RectTransform bubbleBg;                 //聊天气泡背景板
        private Text bubbleText;                        //聊天气泡文字
        private Text bubbleContinueText;                //聊天气泡继续文字

        /// <summary>
        /// Index of the next step to run; after a step runs it is one past that step, which is why
        /// ViewResizeAdapter replays curIndex - 1.
        /// </summary>
        private int curIndex = 0;                       //当前引导步骤
        /// <summary>
        /// Killed and nulled by CloseAllGuide so no text animation outlives its step.
        /// </summary>
        private Tweener tipTween;                       //文字显示动画
        /// <summary>
        /// Gate for the self-restarting finger tween in ShowFingerLoopAni; CloseAllGuide sets it to
        /// false, which ends the loop after the current pass.
        /// </summary>
        private bool isLoopFingerAni = false;           //是否循环播放小手移动动画    
        /// <summary>
        /// Holds the current pass of the finger loop so CloseAllGuide can kill it mid-move.
        /// </summary>
        private Tweener fingerTween;                    //小手移动动画   
        private Vector3 lastCardLocalPos = Vector3.zero;//前一个选中的牌UI位置
        /// <summary>
        /// Number of selected cards that SelectCardEnd waits for before it advances; CloseAllGuide
        /// resets it to 0.
        /// </summary>
        private int selectCardCount = 0;                //当前选中的牌数量
        /// <summary>
        /// The stepTwo entry matching the current mode, or null if none matches; QuickStartFunc
        /// picks its exit path on whether this is null.
        /// </summary>
        private GuideStep _curGuideStep;                //当前引导步骤问题
        /// <summary>
        /// Handle to the latest delayed callback; CloseAllGuide and ClearView destroy it so a
        /// pending step callback does not fire after the overlay has been reset or hidden.
        /// </summary>
        private TimeEvent _timeEvent;                   //定时器

        #region MONOBEHAVIOUR
        private void Awake()
        {
            // Every lookup below uses a fixed child path, so renaming a node in the prefab makes
            // the matching GetComponent call throw here.
            quickStartBtn = transform.Find("quickStartBtn").GetComponent<Button>();
            speedDropdown = transform.Find("speedOperation").GetComponent<Dropdown>();

            // Found by scene object name rather than through the hierarchy, so a scene object with
            // that exact name must exist when this wakes.
            uiRoot = GameObject.Find("DDZUIManager").transform;
            // The overlay sits under the table, and the step actions look up table widgets such as
            // CardTypePanel relative to this parent.
            tableRoot = transform.parent;

            tipNode = transform.Find("TipNode");
            tipContentUI = transform.Find("TipNode/Content").GetComponent<RectTransform>();
            tipText = transform.Find("TipNode/Content/Text").GetComponent<Text>();


            circleNode = transform.Find("CircleNode");

            circleUI = transform.Find("CircleUI").GetComponent<RectTransform>();
            circleUI2 = transform.Find("CircleUI2").GetComponent<RectTransform>();
            rectUI = transform.Find("RectUI").GetComponent<RectTransform>();
            rectUI2 = transform.Find("RectUI2").GetComponent<RectTransform>();
            rectUI3 = transform.Find("RectUI3").GetComponent<RectTransform>();
            arrowUI = transform.Find("ArrowUI").GetComponent<RectTransform>();
            continueUI = transform.Find("ContinueUI").GetComponent<RectTransform>();
            finishUI = transform.Find("FinishUI").GetComponent<RectTransform>();
            closeUI = transform.Find("CloseUI").GetComponent<RectTransform>();
            partnerUI = transform.Find("PartnerUI").GetComponent<RectTransform>();

            fingerNode = transform.Find("FingerAvatar");
            lockNode = transform.Find("Lock");
            guideEvent = transform.Find("CircleNode/CircleMask").GetComponent<GuideEvent>();
            guideEventBtn = guideEvent.GetComponent<Button>();

            bubbleTip = transform.Find("BubbleTip");
            // Cast with as rather than GetComponent, which works because UI children carry a
            // RectTransform as their transform.
            bubbleBg = transform.Find("BubbleTip/tip") as RectTransform;
            bubbleText = transform.Find("BubbleTip/tip/content").GetComponent<Text>();
            bubbleContinueText = transform.Find("BubbleTip/tip/continue").GetComponent<Text>();

            gameObject.GetComponent<Canvas>().sortingLayerName = "Default";

            GameCommon.RegisterButtonClickEvent(quickStartBtn, QuickStartFunc);
            // Listeners are cleared first so the speed handler is attached once even if the
            // dropdown already had listeners.
            speedDropdown.onValueChanged.RemoveAllListeners();
            speedDropdown.onValueChanged.AddListener(index => DropdownItemChanged(index));

            // Each handler registered here is unregistered in OnDestroy with the same event type.
            EventCenter.Instance.Register(UIEventType.UI_TABLEXL_GUIDE_NEXT, GuideProgress);
            EventCenter.Instance.Register(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE, MsgContinue);
            EventCenter.Instance.Register(UIEventType.UI_TABLEXL_GUIDE_DISTRIBUTEMSG, MsgDistribute);
            EventCenter.Instance.Register(UIEventType.UI_TABLEXL_GUIDE_FINISH, GuideFinish);
            // SelectCardEnd receives an int payload, so it is wrapped in the int-handler delegate
            // type.
            EventCenter.Instance.Register(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD_END, new EventCenter.EventIntHandler(SelectCardEnd));
            EventCenter.Instance.Register(UIEventType.UI_VIEWRESIZE_UPDATE, ViewResizeAdapter);
        }

        private void Start()
        {
            // Init runs in Start rather than Awake so it runs after the node fields above have
            // been filled.
            Init();
        }

        private void Update()
        {
        }

        private void OnDestroy()
        {
            // Flags are reset before ClearView so other systems stop treating the game as in
            // tutorial mode even if later teardown steps fail.
            MonoSingleton<GuideManager>.Instance.isGuide = false;

            ClearView();
            // The mode and step data are nulled so a later guide window does not inherit this
            // session's mode.
            MonoSingleton<GuideManager>.Instance.curModeStr = null;
            MonoSingleton<GuideManager>.Instance.curGuideStep = null;

            EventCenter.Instance.Unregister(UIEventType.UI_TABLEXL_GUIDE_NEXT, GuideProgress);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE, MsgContinue);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLEXL_GUIDE_DISTRIBUTEMSG, MsgDistribute);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLEXL_GUIDE_FINISH, GuideFinish);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD_END, new EventCenter.EventIntHandler(SelectCardEnd));
            EventCenter.Instance.Unregister(UIEventType.UI_VIEWRESIZE_UPDATE, ViewResizeAdapter);
        }
        #endregion

        #region 用户操作部分
        public void Init()
        {
            // Shows the caption for the stored speedIndex; an index outside the options list would
            // throw here.
            speedDropdown.captionText.text = speedDropdown.options[speedIndex].text;
            // Finds the step record whose playMode equals the current mode string; if none
            // matches, the result is null.
            _curGuideStep = MonoSingleton<GuideMgr>.Instance.guideResult.stepTwo.Find(data => data.playMode == MonoSingleton<GuideManager>.Instance.curModeStr);
            // Starts from a clean overlay: every highlight is hidden, the mask container is shown
            // and the quick-start button is visible.
            CloseAllGuide();
            // Each known mode appends its ordered step methods to guideActions; for any other mode
            // string the list gets nothing here, and GuideProgress then has no step to run. For
            // example, "combo_bomb_joker" adds nine steps, so GuideProgress runs at most nine
            // times.
            switch (MonoSingleton<GuideManager>.Instance.curModeStr)
            {
                case "xueliubabao":
                    guideActions.Add(BaBaoAction_1);
                    guideActions.Add(BaBaoAction_4);
                    guideActions.Add(BaBaoAction_4_1);
                    guideActions.Add(BaBaoAction_5);
                    guideActions.Add(BaBaoAction_6);
                    guideActions.Add(BaBaoAction_6_2);
                    guideActions.Add(BaBaoAction_7);
                    guideActions.Add(BaBaoAction_8);
                    guideActions.Add(BaBaoAction_9);
                    guideActions.Add(BaBaoAction_10);
                    guideActions.Add(BaBaoAction_10_2);
                    guideActions.Add(BaBaoAction_11);
                    guideActions.Add(BaBaoAction_12);
                    break;

                case "xueliubabao_duobao":
                    guideActions.Add(DuoBaoAction_0);
                    guideActions.Add(DuoBaoAction_1);
                    guideActions.Add(DuoBaoAction_2);
                    guideActions.Add(DuoBaoAction_3);
                    guideActions.Add(DuoBaoAction_4);
                    guideActions.Add(DuoBaoAction_5);
                    guideActions.Add(DuoBaoAction_6);
                    guideActions.Add(DuoBaoAction_6_2);
                    guideActions.Add(DuoBaoAction_7);
                    guideActions.Add(DuoBaoAction_8);
                    guideActions.Add(DuoBaoAction_9);
                    guideActions.Add(DuoBaoAction_10);
                    guideActions.Add(DuoBaoAction_10_2);
                    guideActions.Add(DuoBaoAction_11);
                    guideActions.Add(DuoBaoAction_12);
                    break;

                case "xueliubabao_mirror":
                    guideActions.Add(JingXiangAction_0);
                    guideActions.Add(JingXiangAction_1);
                    guideActions.Add(JingXiangAction_4);
                    guideActions.Add(JingXiangAction_5);
                    guideActions.Add(JingXiangAction_6);
                    guideActions.Add(JingXiangAction_6_2);
                    guideActions.Add(JingXiangAction_7);
                    guideActions.Add(JingXiangAction_8);
                    guideActions.Add(JingXiangAction_9);
                    guideActions.Add(JingXiangAction_10);
                    guideActions.Add(JingXiangAction_11);
                    guideActions.Add(JingXiangAction_11_2);
                    guideActions.Add(JingXiangAction_12);
                    break;

                case "xueliubabao_baihua":
                    guideActions.Add(BaiHuaAction_1);
                    guideActions.Add(BaiHuaAction_2);
                    guideActions.Add(BaiHuaAction_3);
                    guideActions.Add(BaiHuaAction_4);
                    guideActions.Add(BaiHuaAction_5);
                    guideActions.Add(BaiHuaAction_6);
                    guideActions.Add(BaiHuaAction_7);
                    guideActions.Add(BaiHuaAction_8);
                    guideActions.Add(BaiHuaAction_9);
                    guideActions.Add(BaiHuaAction_10);
                    guideActions.Add(BaiHuaAction_11);
                    break;

                case "bomb_shuangdizhu":
                    guideActions.Add(DLJDAction_0);
                    guideActions.Add(DLJDAction_1);
                    guideActions.Add(DLJDAction_2);
                    guideActions.Add(DLJDAction_3);
                    guideActions.Add(DLJDAction_4);
                    guideActions.Add(DLJDAction_5);
                    guideActions.Add(DLJDAction_6);
                    guideActions.Add(DLJDAction_7);
                    guideActions.Add(DLJDAction_8);
                    guideActions.Add(DLJDAction_9);
                    guideActions.Add(DLJDAction_10);
                    guideActions.Add(DLJDAction_11);
                    break;

                case "gandengyan":
                    guideActions.Add(GDYAction_0);
                    guideActions.Add(GDYAction_1);
                    guideActions.Add(GDYAction_2);
                    guideActions.Add(GDYAction_3);
                    guideActions.Add(GDYAction_4);
                    guideActions.Add(GDYAction_5);
                    guideActions.Add(GDYAction_6);
                    guideActions.Add(GDYAction_7);
                    guideActions.Add(GDYAction_8);
                    guideActions.Add(GDYAction_9);
                    guideActions.Add(GDYAction_10);
                    guideActions.Add(GDYAction_11);
                    guideActions.Add(GDYAction_12);
                    guideActions.Add(GDYAction_13);
                    guideActions.Add(GDYAction_14);
                    break;

                case "combo_bomb_joker":
                    guideActions.Add(WuWangZhaAction_0);
                    guideActions.Add(WuWangZhaAction_1);
                    guideActions.Add(WuWangZhaAction_2);
                    guideActions.Add(WuWangZhaAction_3);
                    guideActions.Add(WuWangZhaAction_4);
                    guideActions.Add(WuWangZhaAction_5);
                    guideActions.Add(WuWangZhaAction_6);
                    guideActions.Add(WuWangZhaAction_7);
                    guideActions.Add(WuWangZhaAction_8);
                    break;

                case "super_guandan":
                    guideActions.Add(SuperGuanEggAction_0);
                    guideActions.Add(SuperGuanEggAction_1);
                    guideActions.Add(SuperGuanEggAction_2);
                    guideActions.Add(SuperGuanEggAction_3);
                    guideActions.Add(SuperGuanEggAction_4);
                    guideActions.Add(SuperGuanEggAction_5);
                    guideActions.Add(SuperGuanEggAction_6);
                    guideActions.Add(SuperGuanEggAction_7);
                    guideActions.Add(SuperGuanEggAction_8);
                    guideActions.Add(SuperGuanEggAction_9);
                    guideActions.Add(SuperGuanEggAction_10);
                    break;

                case "qiwangwuersan":
                    guideActions.Add(TALVARIOAction_0);
                    guideActions.Add(TALVARIOAction_1);
                    guideActions.Add(TALVARIOAction_2);
                    guideActions.Add(TALVARIOAction_3);
                    guideActions.Add(TALVARIOAction_4);
                    guideActions.Add(TALVARIOAction_5);
                    guideActions.Add(TALVARIOAction_5_2);
                    guideActions.Add(TALVARIOAction_6);
                    guideActions.Add(TALVARIOAction_7);
                    guideActions.Add(TALVARIOAction_8);
                    guideActions.Add(TALVARIOAction_9);
                    guideActions.Add(TALVARIOAction_10);
                    guideActions.Add(TALVARIOAction_11);
                    guideActions.Add(TALVARIOAction_12);
                    break;

                case "zhahongyan":
                    guideActions.Add(GDY_XLAction_1);
                    guideActions.Add(GDY_XLAction_2);
                    guideActions.Add(GDY_XLAction_3);
                    guideActions.Add(GDY_XLAction_4);
                    guideActions.Add(GDY_XLAction_5);
                    guideActions.Add(GDY_XLAction_6);
                    guideActions.Add(GDY_XLAction_7);
                    guideActions.Add(GDY_XLAction_7_1);
                    guideActions.Add(GDY_XLAction_8);
                    guideActions.Add(GDY_XLAction_9);
                    guideActions.Add(GDY_XLAction_10);
                    guideActions.Add(GDY_XLAction_11);
                    guideActions.Add(GDY_XLAction_12);
                    guideActions.Add(GDY_XLAction_13);
                    guideActions.Add(GDY_XLAction_14);
                    break;

                case "dark_cards":
                    guideActions.Add(DarkCardAction_1_1);
                    guideActions.Add(DarkCardAction_1_2);
                    guideActions.Add(DarkCardAction_1_3);
                    guideActions.Add(DarkCardAction_1_4);
                    guideActions.Add(DarkCardAction_1_5);
                    guideActions.Add(DarkCardAction_1_6);
                    guideActions.Add(DarkCardAction_1_7);
                    guideActions.Add(DarkCardAction_1_8);
                    guideActions.Add(DarkCardAction_2_0);
                    guideActions.Add(DarkCardAction_2_1);
                    guideActions.Add(DarkCardAction_2_2);
                    guideActions.Add(DarkCardAction_2_3);
                    guideActions.Add(DarkCardAction_2_4);
                    guideActions.Add(DarkCardAction_2_5);
                    break;
            }
        }

        /// <summary>
        /// 快速开始
        /// </summary>
        public void QuickStartFunc()
        {
            // Leaving through quick start ends tutorial mode and restores the player's own
            // decoration before the window is closed.
            MonoSingleton<GuideManager>.Instance.isGuide = false;
            Singleton<DecorationMgr>.Instance.ResetMyDecorationAfterGuide();
            // Closes only the first guide table window found active, checked in this order.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableXL>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUITableXL>();
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableJD_DL>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUITableJD_DL>();
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUITableGDY>();
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableWuWangZha>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUITableWuWangZha>();
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableSuperGuanEgg>())
            {
                //显示主页返回按钮
                GameObjectEx.SetActiveEx(tableRoot.Find("TopParent/TopLeft/BtnReturn").gameObject, true);
                // The super guandan window is the only branch that also reactivates the table's
                // top-left return button before closing.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUITableSuperGuanEgg>();
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableTALVARIO>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUITableTALVARIO>();
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY_XL>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUITableGDY_XL>();
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableDarkCard>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUITableDarkCard>();

            // With step data for this mode, the exit is reported as a finished guide for that
            // playMode and the lobby is flagged for quick start; without it, the mode's secondary
            // hall opens and the table and its local background are hidden instead.
            if (_curGuideStep != null)
            {
                MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                MonoSingleton<GuideMgr>.Instance.SendFinishGuide(_curGuideStep.playMode, 1);
            }
            else
            {
                MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(MonoSingleton<GuideManager>.Instance.curModeStr);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, false);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, false);
            }

            // The analytics parameters are built from curModeStr before the next line nulls it;
            // swapping these two lines would send a null mode.
            string[] gaParams = new string[] {"card1",
                 MonoSingleton<GuideManager>.Instance.curModeStr , "card2", "pass" };
            MonoSingleton<GuideManager>.Instance.curModeStr = null;
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "enter_teach", gaParams);
        }

        /// <summary>
        /// 播放速度
        /// </summary>
        public void DropdownItemChanged(int index)
        {
            // The index maps straight into playSpeeds, so the dropdown must have no more options
            // than that array has entries.
            speedIndex = index;
            speedDropdown.captionText.text = speedDropdown.options[index].text;
            MonoSingleton<GuideManager>.Instance.playSpeed = playSpeeds[index];
        }

        /// <summary>
        /// 小手引导
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowFingerNoe(bool isShow)
        {
            // Only toggles visibility; each step places the finger before showing it.
            GameObjectEx.SetActiveEx(fingerNode.gameObject, isShow);
        }

        /// <summary>
        /// 小手引导循环滑动动画
        /// </summary>
        public void ShowFingerLoopAni(Vector2 startPos, Vector2 endPos)
        {
            // Each pass snaps the finger to the start point and tweens to the end over 1.5 s; its
            // OnComplete calls this method again, so the loop repeats until isLoopFingerAni is
            // false.
            if (!isLoopFingerAni) return;
            // Both ends are shifted 30 units left, e.g. start (100, 200) and end (300, 200) move
            // the finger from (70, 200) to (270, 200).
            fingerNode.localPosition = new Vector3(startPos.x - 30, startPos.y, 0);
            fingerTween = fingerNode.DOLocalMove(new Vector3(endPos.x - 30, endPos.y, 0), 1.5f).OnComplete(() => ShowFingerLoopAni(startPos, endPos));
        }

        /// <summary>
        /// 提示节点
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowTipNoe(bool isShow)
        {
            GameObjectEx.SetActiveEx(tipNode.gameObject, isShow);
        }

        /// <summary>
        /// 圆引导
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowCircleNode(bool isShow)
        {
            GameObjectEx.SetActiveEx(circleNode.gameObject, isShow);
        }

        /// <summary>
        /// 圆引导
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowCircleUINode(bool isShow)
        {
            GameObjectEx.SetActiveEx(circleUI.gameObject, isShow);
        }

        /// <summary>
        /// 圆引导
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowCircleUI2Node(bool isShow)
        {
            GameObjectEx.SetActiveEx(circleUI2.gameObject, isShow);
        }

        /// <summary>
        /// 方框引导
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowRectUINode(bool isShow)
        {
            GameObjectEx.SetActiveEx(rectUI.gameObject, isShow);
        }

        /// <summary>
        /// 方框引导
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowRectUI2Node(bool isShow)
        {
            GameObjectEx.SetActiveEx(rectUI2.gameObject, isShow);
        }

        /// <summary>
        /// 方框引导
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowRectUI3Node(bool isShow)
        {
            GameObjectEx.SetActiveEx(rectUI3.gameObject, isShow);
        }

        /// <summary>
        /// 箭头引导
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowArrowUINode(bool isShow)
        {
            GameObjectEx.SetActiveEx(arrowUI.gameObject, isShow);
        }

        /// <summary>
        /// 继续引导
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowContinueUINode(bool isShow)
        {
            GameObjectEx.SetActiveEx(continueUI.gameObject, isShow);
        }

        /// <summary>
        /// 加号引导
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowFinishUINode(bool isShow)
        {
            GameObjectEx.SetActiveEx(finishUI.gameObject, isShow);
        }

        /// <summary>
        /// 关闭引导
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowCloseUINode(bool isShow)
        {
            GameObjectEx.SetActiveEx(closeUI.gameObject, isShow);
        }

        /// <summary>
        /// 同伴引导
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowPartnerUINode(bool isShow)
        {
            GameObjectEx.SetActiveEx(partnerUI.gameObject, isShow);
        }

        /// <summary>
        /// 锁定框
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowLockNoe(bool isShow)
        {
            GameObjectEx.SetActiveEx(lockNode.gameObject, isShow);
        }

        /// <summary>
        /// 快速开始节点
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowQuickStartNoe(bool isShow)
        {
            GameObjectEx.SetActiveEx(quickStartBtn.gameObject, isShow);
        }

        /// <summary>
        /// 气泡引导根节点
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowBubbleTip(bool isShow)
        {
            GameObjectEx.SetActiveEx(bubbleTip.gameObject, isShow);
        }

        /// <summary>
        /// 设置气泡内容
        /// </summary>
        /// <param name="content"></param>
        public void SetBubbleTip(Vector3 pos, string content, string continueText)
        {
            // The bubble is first collapsed to zero size so it grows from nothing each time its
            // text changes.
            bubbleTip.localPosition = pos;
            bubbleBg.sizeDelta = Vector2.zero;
            bubbleText.text = content;
            //\"为中文双引号
            bubbleContinueText.text = continueText.Replace("“", "<color=#f0521b>“").Replace("”", "”</color>");
            // Forces layout now so the text's sizeDelta already reflects the new content on the
            // next line instead of on the next frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(bubbleText.transform as RectTransform);
            // Height is the laid-out text height plus 85 units of padding, e.g. 60 units of text
            // gives a 145 unit background.
            float height = (bubbleText.transform as RectTransform).sizeDelta.y + 85f;
            // Width starts at 0 and is tweened to 480 over 0.5 s, so the bubble unrolls sideways
            // at its final height.
            bubbleBg.sizeDelta = new Vector2(0f, height);
            bubbleBg.DOSizeDelta(new Vector2(480f, height), 0.5f);
        }

        /// <summary>
        /// Resets the overlay to its base state: every highlight, the finger, the lock and the
        /// bubble are hidden, the mask container stays visible, and the quick-start button is
        /// shown.
        /// </summary>
        public void CloseAllGuide()
        {
            GameObjectEx.SetActiveEx(tipNode.gameObject, false);
            GameObjectEx.SetActiveEx(circleNode.gameObject, true);
            GameObjectEx.SetActiveEx(circleUI.gameObject, false);
            GameObjectEx.SetActiveEx(circleUI2.gameObject, false);

            GameObjectEx.SetActiveEx(rectUI.gameObject, false);
            GameObjectEx.SetActiveEx(rectUI2.gameObject, false);
            GameObjectEx.SetActiveEx(rectUI3.gameObject, false);
            GameObjectEx.SetActiveEx(arrowUI.gameObject, false);

            GameObjectEx.SetActiveEx(continueUI.gameObject, false);
            GameObjectEx.SetActiveEx(finishUI.gameObject, false);
            GameObjectEx.SetActiveEx(closeUI.gameObject, false);
            GameObjectEx.SetActiveEx(partnerUI.gameObject, false);

            GameObjectEx.SetActiveEx(fingerNode.gameObject, false);
            GameObjectEx.SetActiveEx(lockNode.gameObject, false);
            GameObjectEx.SetActiveEx(bubbleTip.gameObject, false);
            ShowQuickStartNoe(true);
            // The click mask is hidden and its stored target data cleared, so the next step's mask
            // starts from nothing.
            guideEvent.SetMaskShow(false);
            guideEvent.ClearMaskData();
            // Steps may rotate the finger, so its rotation is reset here for the next step.
            fingerNode.localRotation = Quaternion.identity;
            tipText.alignment = TextAnchor.MiddleCenter;
            isLoopFingerAni = false;
            // Both the selected-card list and the target count are cleared, so no selection
            // carries over into the next step.
            selectCards.Clear();
            selectCardCount = 0;

            if (tipTween != null)
            {
                tipTween.Kill();
                tipTween = null;
            }

            if (fingerTween != null)
            {
                fingerTween.Kill();
                fingerTween = null;
            }

            // Cancels any pending step callback so a step that was scheduled earlier cannot run
            // after this reset.
            if (_timeEvent != null)
            {
                Timer.DestroyTimer(_timeEvent, false);
            }
        }

        /// <summary>
        /// 引导进度
        /// </summary>
        public void GuideProgress()
        {
            // Once curIndex reaches the list length, further NEXT events do nothing, so the guide
            // stops at its last step.
            if (curIndex < guideActions.Count)
            {
                // The step runs 0.1 s later, and curIndex is read when the callback fires rather
                // than when it is scheduled.
                _timeEvent = Timer.DelayCallBack(0.1f, (obj) =>
                 {
                     guideActions[curIndex]();
                     // curIndex advances only after the step returns, so inside a step it still
                     // equals that step's own index.
                     curIndex++;
                     // Sends the one-based count of steps run, e.g. "1" after the first step.
                     MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "new_user_guide", new string[] {"card1",
                         MonoSingleton<GuideManager>.Instance.curModeStr ,"card2", curIndex.ToString()});
                 });
            }
        }

        /// <summary>
        /// 消息通知(继续游戏)
        /// </summary>
        public void MsgContinue()
        {
            // A continue message ends the current highlight and lets the paused guide playback run
            // again.
            CloseAllGuide();
            MonoSingleton<GuideManager>.Instance.isPause = false;
        }

        /// <summary>
        /// 消息通知(发牌)
        /// </summary>
        public void MsgDistribute()
        {
            // While cards are dealt, the lock frame is shown.
            ShowLockNoe(true);
        }

        /// <summary>
        /// 引导结束
        /// </summary>
        public void GuideFinish()
        {
            // Ends tutorial mode and hides the overlay; the object stays alive, so its event
            // subscriptions remain until OnDestroy.
            MonoSingleton<GuideManager>.Instance.isGuide = false;
            Singleton<DecorationMgr>.Instance.ResetMyDecorationAfterGuide();
            ClearView();
        }
        #endregion


        #region 界面处理

        public void ClearView()
        {
            // The guide coroutine reference is shared through GuideManager; it is stopped here and
            // nulled so it is not stopped a second time.
            if (MonoSingleton<GuideManager>.Instance._guideCoroutine != null)
            {
                StopCoroutine(MonoSingleton<GuideManager>.Instance._guideCoroutine);
                MonoSingleton<GuideManager>.Instance._guideCoroutine = null;
            }

            if (_timeEvent != null)
            {
                Timer.DestroyTimer(_timeEvent, false);
            }
            // Deactivates the whole overlay rather than destroying it.
            GameObjectEx.SetActiveEx(gameObject, false);
        }

        public void ViewResizeAdapter()
        {
            // Replays the last step after a resize only when a circle highlight or the finger is
            // visible, so their positions are recomputed for the new layout.
            if (circleUI.gameObject.activeSelf || circleUI2.gameObject.activeSelf || fingerNode.gameObject.activeSelf)
            {
                // Reruns the step at curIndex - 1 without advancing curIndex; this needs at least
                // one step to have run so that the index is valid.
                guideActions[curIndex - 1]();
            }
        }

        public void SelectCardEnd(int selectedCount)
        {
            // Advances only when the reported selection equals the target count, e.g. with a
            // target of 2 a report of 1 is ignored and a report of 2 moves on.
            if (selectCardCount == selectedCount)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_NEXT);
                // Sends an empty list so the table clears the guided selection, then clears the
                // mask's state for the next step.
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, new List<GameObject>());
                guideEvent.ClearState();
            }
        }

        #endregion


        #region 八宝显示区域

        /// <summary>
        /// 界面显示(点击查看更多牌型按钮)
        /// </summary>
        public void BaBaoAction_1()
        {
            CloseAllGuide();
            // The hint content is requested first, and the table widgets are measured only after
            // the 0.3 s delay below.
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_HINTCONTENT);
            _timeEvent = Timer.DelayCallBack(0.3f, (obj) =>
            {
                //获取点击的目标按钮RectTransform组件对象
                Transform nextBtn = tableRoot.Find("CardTypePanel/Button");
                Transform tempTipNode = tableRoot.Find("Guide/babao/cardType");
                //计算遮罩偏移
                Vector2 sizeOffset = tempTipNode.GetComponent<RectTransform>().sizeDelta;
                // Offsets are half the tip node's size, with 10 taken off the vertical one, e.g. a
                // 400 by 200 node gives 200 and 90.
                float offsetX = sizeOffset.x / 2;
                float offsetY = sizeOffset.y / 2 - 10;
                //开启遮罩
                Vector3 mv = this.guideEvent.SetRectMaskAndClick(nextBtn, offsetX, offsetY);
                //设置遮罩状态
                this.guideEvent.SetMaskShow(true);
                // The mask frame is then fitted to the tip node with the same offsets, so the
                // highlight covers the tip area.
                this.guideEvent.ReSetRectMask(tempTipNode, offsetX, offsetY);
                //显示气泡文本
                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(115, 50, 0), "可查看更多牌型", "点击“查看更多牌型”继续");
                //显示手指引导动画绑定位置
                fingerNode.localPosition = new Vector3(mv.x, mv.y + 50, 0);
                ShowFingerNoe(true);
            });
        }

        /// <summary>
        /// 显示牌型展示区域
        /// </summary>
        public void BaBaoAction_4()
        {
            CloseAllGuide();
            // A leftover temporary tip child is destroyed if one exists, so it does not stay on
            // screen during the rules display.
            Transform temp = this.transform.Find("TempTipNode");
            if (temp != null)
            {
                Destroy(temp.gameObject);
            }
            // The quick-start button is hidden while the rules coroutine runs, and the coroutine
            // is started on this component.
            ShowQuickStartNoe(false);
            StartCoroutine(GuideRule());
        }

        /// <summary>
        /// 显示牌型展示区域
        /// </summary>
        private void BaBaoAction_4_1()
        {
            CloseAllGuide();
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-230, 50, 0), "手牌很棒，只差一步就可以凑成“五湖四海”！", "点击任意位置继续");
            // The lock is lifted so the tap reaches the mask button, and it is shown again as soon
            // as the player taps.
            ShowLockNoe(false);
            // Old listeners are removed so an earlier step's click handler cannot also fire on
            // this tap.
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() =>
            {
                ShowLockNoe(true);
                // Continuing goes through the event center, which reaches MsgContinue, so the
                // overlay resets and guide playback resumes.
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
            });
        }
        #endregion
    }
}
