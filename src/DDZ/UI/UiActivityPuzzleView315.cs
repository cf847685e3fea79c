/*
 * Runs the sign-in puzzle activity screen: a grid of piece widgets built from the children of
 * objPuzzle, a daily claim button, a pay-to-unlock-all button, small and big reward panels, a VIP
 * bonus line and one shared bubble tooltip. All displayed state is read from
 * Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo by UpdatePuzzleInfo, which redraws every piece
 * and button and also moves reward states from 0 to 1 once their targets are met. Awake calls
 * InitView before RegisterButton, and OnEnable then calls SetView, so the piece wrappers exist
 * before the first refresh. Clicks send requests through the manager, and new data arrives through
 * the events registered in OnAddListener. The nested PuzzleItem and BubbleTip classes wrap one
 * piece and the tooltip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIActivityPuzzleView315 : UIBaseView
    {
        #region add listener
        /// <summary>
        /// Each Register call here is paired with an Unregister in OnRemoveListener that uses the
        /// same event and the same method group. Both lists must be kept in step, or a handler
        /// stays attached after the view is removed.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(GameEvent.ACTIVITY_UPDATE_PUZZLE, UpdatePuzzleInfo);
            EventCenter.Instance.Register(GameEvent.UNLOCK_ALL_PIECES, UnlockAllPieces);
            EventCenter.Instance.Register(GameEvent.GUIDE_ACTION_2, GuideAction2);
            EventCenter.Instance.Register(GameEvent.GUIDE_ACTION_3, GuideAction3);
            EventCenter.Instance.Register(GameEvent.GUIDE_END, GuideEnd);

            // The turntable events do not touch the puzzle data. They only hide or show the close
            // and help buttons through OnTurntableShow and OnTurntableHide.
            EventCenter.Instance.Register(GameEvent.UI_ACT_PUZZLE37_TURNTABLE_SHOW, OnTurntableShow);
            EventCenter.Instance.Register(GameEvent.UI_ACT_PUZZLE37_TURNTABLE_HIDE, OnTurntableHide);
        }

        public override void OnRemoveListener()
        {
            // This must mirror OnAddListener exactly. If a handler is renamed or added there,
            // change it here too.
            EventCenter.Instance.Unregister(GameEvent.ACTIVITY_UPDATE_PUZZLE, UpdatePuzzleInfo);
            EventCenter.Instance.Unregister(GameEvent.UNLOCK_ALL_PIECES, UnlockAllPieces);
            EventCenter.Instance.Unregister(GameEvent.GUIDE_ACTION_2, GuideAction2);
            EventCenter.Instance.Unregister(GameEvent.GUIDE_ACTION_3, GuideAction3);
            EventCenter.Instance.Unregister(GameEvent.GUIDE_END, GuideEnd);

            EventCenter.Instance.Unregister(GameEvent.UI_ACT_PUZZLE37_TURNTABLE_SHOW, OnTurntableShow);
            EventCenter.Instance.Unregister(GameEvent.UI_ACT_PUZZLE37_TURNTABLE_HIDE, OnTurntableHide);
        }
        #endregion
        #region PanelInit
        /// <summary>
        /// InitUi reassigns these public fields at runtime, so anything set on them in the
        /// inspector is replaced by what UIRuntimeComponents holds.
        /// </summary>
        public GameObject objBg;
        public GameObject objPuzzle;
        public GameObject objClaimBtn;
        public GameObject objClaim;
        public GameObject objClaimGray;
        public GameObject objUnlockBtn;
        public GameObject objMask;
        public GameObject objMaskPiece;
        public Text txtTitleInfo;

        public GameObject objBgGift;
        public GameObject effGift;
        public GameObject objRewards;
        public Text txtRewardNum;
        public Image imgRewardGift1;
        public GameObject objRewardGift2;
        public GameObject objRewardFinger;
        public GameObject objFinished;

        public GameObject objVipPanel;
        public Button btnVipDetail;
        public Image imgVipImg;
        public Text txtVipInfo;
        public Text txtLeftTime;

        public Text txtNextClaimTime;
        public GameObject objNextClaimTime;

        public Text txtSmallRewardTarget;
        public Text txtBigRewardTarget;
        public Image imgSmallRewardItem1;
        public Text txtSmallRewardNum1;
        public UISoundButton btnSmallRewardPreview;
        public UISoundButton btnSmallRewardClaim;
        public GameObject objSmallRewardClaim;
        public GameObject objSmallRewardClaimGray;

        public Image imgBigRewardItem1;
        public Text txtBigRewardNum1;
        public Image imgBigRewardItem2;
        public Text txtBigRewardNum2;
        public UISoundButton btnBigRewardClaim;
        public GameObject objBigRewardClaim;
        public GameObject objBigRewardClaimGray;

        public GameObject objBubbleTip;

        public Image imgSmallRewardBg1;
        public Image imgBigRewardBg1;
        public Image imgBigRewardBg2;

        /// <summary>
        /// These are found by hierarchy path in InitView rather than bound by InitUi. They are
        /// toggled when the turntable opens and closes.
        /// </summary>
        private GameObject btnClose;
        private GameObject btnHelp;

        private RectTransform rtClaimBtn;
        private RectTransform rtUnlockBtn;

        private PuzzleItem maskPiece;
        private RectTransform maskDesc;
        /// <summary>
        /// Handle of the next-claim countdown. UpdatePuzzleInfo starts a new countdown only while
        /// this is null.
        /// </summary>
        private Coroutine corNextClaimTime;

        private BubbleTip bubbleTip;

        /// <summary>
        /// Runs the base initialisation first and then binds the serialized references through
        /// InitUi.
        /// </summary>
        public override void initView()
        {
            base.initView();

            InitUi();
        }

        public void InitUi()
        {
            // Reset is called first, and CurrentObject is then called once per field, so the
            // fields are bound by position. The order of these lines has to match the order of the
            // objects stored in the component, and inserting or removing one shifts every later
            // field. Each "as" cast yields null when the stored object is not of the expected
            // type.
            var cmpts = gameObject.GetComponent<UIRuntimeComponents>();
            cmpts.Reset();
            objBg = cmpts.CurrentObject() as GameObject;
            objPuzzle = cmpts.CurrentObject() as GameObject;
            objClaimBtn = cmpts.CurrentObject() as GameObject;
            objClaim = cmpts.CurrentObject() as GameObject;
            objClaimGray = cmpts.CurrentObject() as GameObject;
            objUnlockBtn = cmpts.CurrentObject() as GameObject;
            objMask = cmpts.CurrentObject() as GameObject;
            objMaskPiece = cmpts.CurrentObject() as GameObject;
            txtTitleInfo = cmpts.CurrentObject() as Text;
            objBgGift = cmpts.CurrentObject() as GameObject;
            effGift = cmpts.CurrentObject() as GameObject;
            objRewards = cmpts.CurrentObject() as GameObject;
            txtRewardNum = cmpts.CurrentObject() as Text;
            imgRewardGift1 = cmpts.CurrentObject() as Image;
            objRewardGift2 = cmpts.CurrentObject() as GameObject;
            objRewardFinger = cmpts.CurrentObject() as GameObject;
            objFinished = cmpts.CurrentObject() as GameObject;
            objVipPanel = cmpts.CurrentObject() as GameObject;
            btnVipDetail = cmpts.CurrentObject() as Button;
            imgVipImg = cmpts.CurrentObject() as Image;
            txtVipInfo = cmpts.CurrentObject() as Text;
            txtLeftTime = cmpts.CurrentObject() as Text;
            txtNextClaimTime = cmpts.CurrentObject() as Text;
            objNextClaimTime = cmpts.CurrentObject() as GameObject;
            txtSmallRewardTarget = cmpts.CurrentObject() as Text;
            txtBigRewardTarget = cmpts.CurrentObject() as Text;
            imgSmallRewardItem1 = cmpts.CurrentObject() as Image;
            txtSmallRewardNum1 = cmpts.CurrentObject() as Text;
            btnSmallRewardPreview = cmpts.CurrentObject() as UISoundButton;
            btnSmallRewardClaim = cmpts.CurrentObject() as UISoundButton;
            objSmallRewardClaim = cmpts.CurrentObject() as GameObject;
            objSmallRewardClaimGray = cmpts.CurrentObject() as GameObject;
            imgBigRewardItem1 = cmpts.CurrentObject() as Image;
            txtBigRewardNum1 = cmpts.CurrentObject() as Text;
            imgBigRewardItem2 = cmpts.CurrentObject() as Image;
            txtBigRewardNum2 = cmpts.CurrentObject() as Text;
            btnBigRewardClaim = cmpts.CurrentObject() as UISoundButton;
            objBigRewardClaim = cmpts.CurrentObject() as GameObject;
            objBigRewardClaimGray = cmpts.CurrentObject() as GameObject;
            objBubbleTip = cmpts.CurrentObject() as GameObject;
            imgSmallRewardBg1 = cmpts.CurrentObject() as Image;
            imgBigRewardBg1 = cmpts.CurrentObject() as Image;
            imgBigRewardBg2 = cmpts.CurrentObject() as Image;
        }
        #endregion

        #region RegisterButton
        /// <summary>
        /// After this assignment, ButtonList refers to the component's own list. The Contains check
        /// in AddButtonListener therefore finds every button and adds nothing. Each button ends up
        /// with its listeners cleared and a single OnButtonClick listener, which dispatches on
        /// eventID.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents Components = gameObject.GetComponent<UIRuntimeComponents>();

            this.ButtonList = Components.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }
        /// <summary>
        /// 取消按钮时间监听
        /// </summary>
        private void UnRegisterButton()
        {
            // The loop runs backwards because RemoveButtonListener removes the current element
            // from ButtonList. Counting down keeps the indexes still to be visited valid. Clear
            // and TrimExcess then empty the list and release its storage, and that list is the
            // component's list once RegisterButton has run.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                this.RemoveButtonListener(button);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        /// <summary>
        /// A null button is ignored. Calling RemoveAllListeners before AddListener means repeated
        /// registration of the same button leaves exactly one OnButtonClick handler instead of
        /// stacking handlers.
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
        /// 取消MButton点击监听
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            // This clears every onClick listener on the button, not just OnButtonClick, and then
            // drops the button from ButtonList.
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        #endregion

        #region MonoBehaviour
        /// <summary>
        /// The music switch is sent before base.Awake. InitView must run before RegisterButton and
        /// before OnEnable, because SetView indexes puzzleItems and uses the wrappers that InitView
        /// creates.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(GameEvent.CHANGE_UI_BG_MUSIC, "huodong_qiandao");
            base.Awake();
            InitView();
            RegisterButton();
        }

        /// <summary>
        /// SetView runs on every enable, so each reopening refreshes the data, reloads the VIP and
        /// gift sprites and starts another left-time countdown.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// Restores the hall music before tearing down, then detaches and clears the button
        /// listeners.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(GameEvent.CHANGE_UI_BG_MUSIC, "hall");
            base.OnDestroy();
            UnRegisterButton();
        }
        #endregion

        /// <summary>
        /// Starts empty and is replaced by the component's list in RegisterButton.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// OnButtonClick compares these values with MButton.eventID. btnClose is fixed at 1 and the
        /// rest follow implicitly as 2, 3 and 4, so reordering the members changes which button
        /// triggers which action.
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// 关闭
            /// </summary>
            btnClose = 1,
            /// <summary>
            /// 帮助
            /// </summary>
            btnHelp,
            /// <summary>
            /// 领取奖励
            /// </summary>
            btnClaim,
            /// <summary>
            /// 解锁
            /// </summary>
            btnUnlock
        }

        /// <summary>
        /// puzzleItems[i] is paired with puzzleInfo.pieces[i]. curPieceId holds the count of pieces
        /// in state 2, computed by UpdatePuzzleInfo, and is sent as-is by the claim actions. It
        /// stays -1 until the first refresh.
        /// </summary>
        List<PuzzleItem> puzzleItems = new List<PuzzleItem>();
        int curPieceId = -1;
        #region 初始化界面
        /// <summary>
        /// 初始化界面 
        /// </summary>
        public void InitView()
        {
            // One PuzzleItem is created per child, in sibling order, and that order is the index
            // matched against puzzleInfo.pieces. The item variable is declared inside the loop, so
            // each lambda captures its own item.
            for (int i = 0; i < objPuzzle.transform.childCount; i++)
            {
                PuzzleItem item = new PuzzleItem(objPuzzle.transform.GetChild(i).gameObject);
                item.onClick = () =>
                {
                    OnPieceClick(item);
                };
                puzzleItems.Add(item);
            }
            // The PuzzleItem constructor looks up fixed child names, so objMaskPiece must have the
            // same child layout as a grid piece.
            maskPiece = new PuzzleItem(objMaskPiece);
            maskDesc = objMaskPiece.transform.Find("desc") as RectTransform;

            // Tapping the background closes the tooltip. Tapping the gift area tries to claim the
            // big reward. Tapping the reward image toggles the second gift image.
            EventTriggerListener.GetListener(this.objBg).onPointerClick += OnbgClicked;
            EventTriggerListener.GetListener(this.objBgGift).onPointerClick += OnbgGiftClicked;
            EventTriggerListener.GetListener(imgRewardGift1.gameObject).onPointerClick += OnRewardGiftClicked;

            btnVipDetail.onClick.AddListener(OnbtnVipDetailClicked);

            // If either path is missing, Find returns null and reading .gameObject throws, so the
            // hierarchy under BgRoot/Top must keep these names.
            btnClose = transform.Find("BgRoot/Top/btnClose").gameObject;
            btnHelp = transform.Find("BgRoot/Top/btnHelp").gameObject;

            // The claim button's RectTransform is stored so UpdatePuzzleInfo can move it depending
            // on whether the unlock button is shown.
            rtClaimBtn = objClaimBtn.transform as RectTransform;
            rtUnlockBtn = objUnlockBtn.transform as RectTransform;

            btnSmallRewardPreview.AddListener(OnbtnSmallRewardPreviewClicked, true, true);
            btnSmallRewardClaim.AddListener(OnbtnSmallRewardClaimClicked, true, true);
            btnBigRewardClaim.AddListener(OnbtnBigRewardClaimClicked, true, true);

            // A single tooltip instance is shared by every piece and reward background. Each click
            // re-fills it and moves it to the clicked position.
            bubbleTip = new BubbleTip(objBubbleTip);

            EventTriggerListener.GetListener(imgSmallRewardBg1.gameObject).onPointerClick += OnSmallRewardBg1Clicked;
            EventTriggerListener.GetListener(imgBigRewardBg1.gameObject).onPointerClick += OnBigRewardBg1Clicked;
            EventTriggerListener.GetListener(imgBigRewardBg2.gameObject).onPointerClick += OnBigRewardBg2Clicked;
        }
        #endregion

        #region 设置界面
        /// <summary>
        /// 设置界面
        /// </summary>
        public void SetView()
        {
            // The refresh comes first because it may move bigRewardState from 0 to 1. That lets
            // the reminder tip below fire on the same open in which the last piece became
            // unlocked.
            UpdatePuzzleInfo();
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 1)
            {
                GameCommon.ShowTips("别忘记收集右侧奖励~");
            }
            var state = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.pieces[0].state;
            var level = RedPointMgr.Instance.PrivilegeLevel;
            // The VIP bonus percentage is read from vipRewardK using the privilege level as the
            // index. For example, level 3 reads vipRewardK[3], so the list needs an entry for
            // every possible level.
            txtVipInfo.text = string.Format("特权加赠<color=#FAEC5D>{0}%</color>", Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.vipRewardK[level]);
            // imgVipImg
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(string.Format("UI/Atlas/privilege/vip_icon_{0}.png", level), typeof(Sprite), (obj) =>
            {
                imgVipImg.sprite = obj as Sprite;
            }, true);
            // The gift image is made fully transparent until its sprite finishes loading, so
            // nothing visible is drawn before the new sprite arrives. If the config lookup fails,
            // the image keeps its current sprite and colour.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigReward[0].itemId, "imagePath"))
            {
                imgRewardGift1.color = Color.clear;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(imagePath, typeof(Sprite), (obj) =>
                {
                    imgRewardGift1.sprite = obj as Sprite;
                    imgRewardGift1.color = Color.white;
                }, true);
            }

            // The coroutine handle is not stored, so this countdown cannot be stopped individually
            // from this class.
            StartCoroutine(GameCommon.IELeftTimeCountdown(txtLeftTime, Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.leftTime));
        }
        #endregion

        /// <summary>
        /// Rebuilds every widget from puzzleInfo. It is called from SetView, from the update event
        /// and from the unlock-all flow. puzzleInfo.pieces must have at least puzzleItems.Count
        /// entries, because it is indexed by the same i.
        /// </summary>
        void UpdatePuzzleInfo()
        {
            var puzzleInfo = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;

            var allPiecesUnlocked = true;
            var unlockedPieceCount = 0;
            for (int i = 0; i < puzzleItems.Count; i++)
            {
                puzzleItems[i].SetData(puzzleInfo.pieces[i], i);
                // A state of 2 or more counts as unlocked, and states 0 and 1 count as still
                // locked. For example, with 21 items of which 7 are in state 2, the count is 7 and
                // curPieceId becomes 7.
                if (puzzleInfo.pieces[i].state < 2)
                {
                    allPiecesUnlocked = false;
                }
                else
                {
                    unlockedPieceCount++;
                }
            }
            curPieceId = unlockedPieceCount;
            // These two checks write directly into the shared puzzleInfo. The claim handlers in
            // this class then see state 1 without a server round trip. With an empty grid,
            // allPiecesUnlocked stays true. Example: a smallRewardTarget of 10 with 10 unlocked
            // pieces moves smallRewardState from 0 to 1.
            if (allPiecesUnlocked && puzzleInfo.bigRewardState == 0)
            {
                puzzleInfo.bigRewardState = 1;
            }
            if (unlockedPieceCount >= puzzleInfo.smallRewardTarget && puzzleInfo.smallRewardState == 0)
            {
                puzzleInfo.smallRewardState = 1;
            }

            // The daily claim button disappears once the big reward is claimable or claimed.
            // Otherwise it shows the active or grey variant depending on todayCanReceive, and the
            // grey case starts the next-claim countdown if none is running.
            if (puzzleInfo.bigRewardState > 0)
            {
                objClaimBtn.SetActiveEx(false);
            }
            else
            {
                objClaimBtn.SetActiveEx(true);
                if (puzzleInfo.todayCanReceive)
                {
                    objClaim.SetActiveEx(true);
                    objClaimGray.SetActiveEx(false);
                    objNextClaimTime.SetActiveEx(false);
                    txtNextClaimTime.gameObject.SetActiveEx(false);
                }
                else
                {
                    objClaim.SetActiveEx(false);
                    objClaimGray.SetActiveEx(true);
                    objNextClaimTime.SetActiveEx(true);
                    txtNextClaimTime.gameObject.SetActiveEx(true);
                    if (corNextClaimTime == null)
                    {
                        corNextClaimTime = StartCoroutine(IENextClaimTimeCountdown());
                    }
                }
            }

            // The unlock button appears only while paying to unlock is allowed and some piece is
            // still locked. In that case the claim button moves to x -410 to sit beside it;
            // otherwise it returns to x -255.
            if (puzzleInfo.canPayToUnlockAll && !allPiecesUnlocked)
            {
                objUnlockBtn.SetActiveEx(true);
                rtClaimBtn.anchoredPosition = new Vector2(-410, -275);
            }
            else
            {
                objUnlockBtn.SetActiveEx(false);
                rtClaimBtn.anchoredPosition = new Vector2(-255, -275);
            }

            // bigReward is indexed at 1 here and below, so it must contain at least two entries.
            txtRewardNum.text = puzzleInfo.bigReward[1].count.ToString();

            // Only states 0, 1 and 2 are handled. Any other value leaves the title and the
            // big-reward widgets as they were.
            if (puzzleInfo.bigRewardState == 0)
            {
                txtTitleInfo.text = string.Format("收集 {0}/21 块拼图获得", unlockedPieceCount);
                objBigRewardClaim.SetActiveEx(false);
                objBigRewardClaimGray.SetActiveEx(true);
            }
            else if (puzzleInfo.bigRewardState == 1)
            {
                txtTitleInfo.text = "拼图已集齐!点击领取最终大奖！";
                objRewards.SetActiveEx(true);
                objFinished.SetActiveEx(false);
                effGift.SetActiveEx(true);
                objRewardFinger.SetActiveEx(true);
                objBigRewardClaim.SetActiveEx(true);
                objBigRewardClaimGray.SetActiveEx(false);
            }
            else if (puzzleInfo.bigRewardState == 2)
            {
                txtTitleInfo.text = null;
                objRewards.SetActiveEx(false);
                objFinished.SetActiveEx(true);
                effGift.SetActiveEx(false);
                objRewardFinger.SetActiveEx(false);
                objBigRewardClaim.SetActiveEx(false);
                objBigRewardClaimGray.SetActiveEx(true);
            }

            // The shown progress is capped at 10 by the literal in this expression. For example,
            // 14 unlocked pieces with a target of 10 display as (10/10).
            txtSmallRewardTarget.text = string.Format("累计签到{0}次（{1}/{2}）", puzzleInfo.smallRewardTarget, unlockedPieceCount > 10 ? 10 : unlockedPieceCount, puzzleInfo.smallRewardTarget);
            GameCommon.LoadImageByItemId(imgSmallRewardItem1, "item", puzzleInfo.smallReward[0].itemId, "imagePath");
            txtSmallRewardNum1.text = GameCommon.ConvertLongNum2DisplayStr(puzzleInfo.smallReward[0].count);
            // The big-reward target uses the number of grid pieces both as the goal and as the
            // denominator. For example, 21 items with 7 unlocked show 21 and (7/21).
            txtBigRewardTarget.text = string.Format("累计签到{0}次（{1}/{2}）", puzzleItems.Count, unlockedPieceCount, puzzleItems.Count);
            GameCommon.LoadImageByItemId(imgBigRewardItem1, "item", puzzleInfo.bigReward[0].itemId, "imagePath");
            GameCommon.LoadImageByItemId(imgBigRewardItem2, "item", puzzleInfo.bigReward[1].itemId, "imagePath");
            txtBigRewardNum1.text = GameCommon.ConvertLongNum2DisplayStrStore(puzzleInfo.bigReward[0].count);
            txtBigRewardNum2.text = GameCommon.ConvertLongNum2DisplayStrStore(puzzleInfo.bigReward[1].count);

            // Only state 1 shows the active claim art. States 0 and 2 both show the grey art, and
            // other values leave it unchanged.
            if (puzzleInfo.smallRewardState == 0)
            {
                objSmallRewardClaim.SetActiveEx(false);
                objSmallRewardClaimGray.SetActiveEx(true);
            }
            else if (puzzleInfo.smallRewardState == 1)
            {
                objSmallRewardClaim.SetActiveEx(true);
                objSmallRewardClaimGray.SetActiveEx(false);
            }
            else if (puzzleInfo.smallRewardState == 2)
            {
                objSmallRewardClaim.SetActiveEx(false);
                objSmallRewardClaimGray.SetActiveEx(true);
            }

            // Any open tooltip is closed after a refresh, because the piece it described may have
            // changed state.
            objBubbleTip.SetActiveEx(false);
        }

        /// <summary>
        /// The base handler runs before the guards. A null button, or one whose HasBeenClicked
        /// returns true, stops the dispatch. The claim branch repeats the todayCanReceive check and
        /// sends curPieceId, the count of unlocked pieces. Closing the window also asks
        /// ActivityCollectionMgr for fresh collection info.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            if (mButton.eventID == (int)MButtonEventID.btnClose)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityPuzzleView315>();
                Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
            }
            else if (mButton.eventID == (int)MButtonEventID.btnHelp)
            {
                Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("qianDao");
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", new string[] { "card1", "rule" });
            }
            else if (mButton.eventID == (int)MButtonEventID.btnClaim)
            {
                if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive)
                {
                    Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInPieceRewardVo(curPieceId);
                }
                else
                {
                    GameCommon.ShowTips("明日才能免费领取拼图块~");
                }
            }
            else if (mButton.eventID == (int)MButtonEventID.btnUnlock)
            {
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInUnlockInfoVo(false);
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", new string[] { "card1", "fast" });
            }
        }

        /// <summary>
        /// State 0 shows the reward tooltip at the piece. State 1 claims when today's claim is
        /// available and otherwise shows the tooltip. State 2 only closes the tooltip. The claim
        /// request carries curPieceId, not the clicked item's own index.
        /// </summary>
        private void OnPieceClick(PuzzleItem item)
        {
            var pieceItem = item.pieceItem;
            if (pieceItem.state == 0)
            {
                bubbleTip.SetData(pieceItem, item.GetTransform().position);
                objBubbleTip.SetActiveEx(true);
            }
            else if (pieceItem.state == 1)
            {
                if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive)
                {
                    Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInPieceRewardVo(curPieceId);
                }
                else
                {
                    bubbleTip.SetData(pieceItem, item.GetTransform().position);
                    objBubbleTip.SetActiveEx(true);
                }
            }
            else if (pieceItem.state == 2)
            {
                objBubbleTip.SetActiveEx(false);
            }
        }

        /// <summary>
        /// The three reward-background handlers build a throwaway AcSignInPieceItem with
        /// isTurnTable false and a single reward. This lets BubbleTip.SetData reuse its item branch
        /// for rewards that are not pieces.
        /// </summary>
        private void OnSmallRewardBg1Clicked(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var puzzleInfo = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;
            var pieceItem = new AcSignInPieceItem();
            pieceItem.isTurnTable = false;
            pieceItem.rewards = new List<RewardItem>();
            pieceItem.rewards.Add(new RewardItem(puzzleInfo.smallReward[0].itemId, puzzleInfo.smallReward[0].count));
            bubbleTip.SetData(pieceItem, imgSmallRewardBg1.transform.position);
            objBubbleTip.SetActiveEx(true);
        }

        private void OnBigRewardBg1Clicked(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var puzzleInfo = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;
            var pieceItem = new AcSignInPieceItem();
            pieceItem.isTurnTable = false;
            pieceItem.rewards = new List<RewardItem>();
            pieceItem.rewards.Add(new RewardItem(puzzleInfo.bigReward[0].itemId, puzzleInfo.bigReward[0].count));
            bubbleTip.SetData(pieceItem, imgBigRewardBg1.transform.position);
            objBubbleTip.SetActiveEx(true);
        }

        private void OnBigRewardBg2Clicked(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var puzzleInfo = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;
            var pieceItem = new AcSignInPieceItem();
            pieceItem.isTurnTable = false;
            pieceItem.rewards = new List<RewardItem>();
            pieceItem.rewards.Add(new RewardItem(puzzleInfo.bigReward[1].itemId, puzzleInfo.bigReward[1].count));
            bubbleTip.SetData(pieceItem, imgBigRewardBg2.transform.position);
            objBubbleTip.SetActiveEx(true);
        }

        /// <summary>
        /// Tapping the background is the general way to close the tooltip.
        /// </summary>
        private void OnbgClicked(GameObject go, PointerEventData eventData)
        {
            objBubbleTip.SetActiveEx(false);
        }

        /// <summary>
        /// The payload is cast with "as", so a null or differently typed result makes unlock null
        /// and the next line throws. The analytics track is sent once per event.
        /// </summary>
        void UnlockAllPieces(object result)
        {
            AcSignInUnlock unlock = result as AcSignInUnlock;
            StartCoroutine(IEUnlockAllPieces(unlock.unlockPieces, unlock.rewards));
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", new string[] { "card1", "fast" });
        }

        /// <summary>
        /// The view is refreshed first, and the popup opens one frame later. CheckTurntablePieces
        /// runs from the popup's callback, after the reward popup.
        /// </summary>
        IEnumerator IEUnlockAllPieces(List<int> pieces, List<RewardItem> rewards)
        {
            UpdatePuzzleInfo();

            yield return null;
            Singleton<ActivityCollectionMgr>.Instance.OpenRewardPopup(rewards, () =>
            {
                Singleton<ActivityPuzzleMgr>.Instance.CheckTurntablePieces();
            }, 3);
        }

        /// <summary>
        /// Each tap flips the second gift image. When it becomes visible, any running hide timer is
        /// stopped and a new 3-second one starts, so an older timer cannot hide the fresh showing
        /// early.
        /// </summary>
        private void OnRewardGiftClicked(GameObject go, PointerEventData eventData)
        {
            objRewardGift2.SetActiveEx(!objRewardGift2.activeSelf);
            if (objRewardGift2.activeSelf)
            {
                if (giftCor != null)
                {
                    StopCoroutine(giftCor);
                }
                giftCor = StartCoroutine(IEHideRewardGift2());
            }
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", new string[] { "card1", "mysterious" });
        }

        /// <summary>
        /// Handle of the current 3-second hide timer for objRewardGift2, so that it can be
        /// restarted.
        /// </summary>
        Coroutine giftCor;
        IEnumerator IEHideRewardGift2()
        {
            yield return new WaitForSeconds(3);
            objRewardGift2.SetActiveEx(false);
        }
        /// <summary>
        /// The gift area sends the claim only when the big reward is in state 1. In any other
        /// state, tapping it does nothing.
        /// </summary>
        private void OnbgGiftClicked(GameObject go, PointerEventData eventData)
        {
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 1)
            {
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInBigRewardVo();
            }
        }

        /// <summary>
        /// 点拼图回调
        /// </summary>
        void GuideAction2()
        {
            // This invokes the first piece's onClick directly, which reaches OnPieceClick but
            // skips PuzzleItem.OnClick, so no click sound is played.
            puzzleItems[0].onClick?.Invoke();
        }

        /// <summary>
        /// 关闭界面回调
        /// </summary>
        void GuideAction3()
        {

        }

        /// <summary>
        /// 引导完成回调
        /// </summary>
        void GuideEnd()
        {

        }

        /// <summary>
        /// Inside the open callback, vipBonusList is assigned before InitContent so the detail view
        /// builds from the puzzle's bonus list.
        /// </summary>
        private void OnbtnVipDetailClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>((view) =>
            {
                (view as UITurntableGameDetailView).vipBonusList = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.vipRewardK;
                (view as UITurntableGameDetailView).InitContent();
            });
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", new string[] { "card1", "vip" });
        }

        /// <summary>
        /// Previews the first small-reward item by its item id.
        /// </summary>
        private void OnbtnSmallRewardPreviewClicked()
        {
            GameCommon.PreviewRole(Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallReward[0].itemId);
        }

        /// <summary>
        /// The three states map to a wait tip, a claim request and an already-claimed tip. Any
        /// other value does nothing.
        /// </summary>
        private void OnbtnSmallRewardClaimClicked()
        {
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallRewardState == 0)
            {
                GameCommon.ShowTips("暂时不能领取，需要继续签到~");
            }
            else if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallRewardState == 1)
            {
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInSmallReward();
            }

            else if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallRewardState == 2)
            {
                GameCommon.ShowTips("奖励已领取～");
            }
        }

        /// <summary>
        /// This mirrors the small-reward handler. State 1 may have been set locally by
        /// UpdatePuzzleInfo once every piece was unlocked.
        /// </summary>
        private void OnbtnBigRewardClaimClicked()
        {
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 0)
            {
                GameCommon.ShowTips("暂时不能领取，需要继续签到~");
            }
            else if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 1)
            {
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInBigRewardVo();
            }
            else if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 2)
            {
                GameCommon.ShowTips("奖励已领取～");
            }
        }

        /// <summary>
        /// tomorrowCountdown is read once, and the text then updates every 60 seconds by
        /// subtracting 60. For example, 130 shows 130, then 70, then 10, and the loop ends at -50.
        /// The last text stays displayed after the loop ends.
        /// </summary>
        IEnumerator IENextClaimTimeCountdown()
        {
            int leftTime = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.tomorrowCountdown;

            while (leftTime > 0)
            {
                txtNextClaimTime.text = GameCommon.FormatTimeByHHMM(leftTime) + "后可领取";
                yield return new WaitForSeconds(60);
                leftTime -= 60;
            }
        }

        /// <summary>
        /// While the turntable is shown, close and help are hidden. OnTurntableHide shows them
        /// again.
        /// </summary>
        private void OnTurntableShow()
        {
            btnClose.SetActiveEx(false);
            btnHelp.SetActiveEx(false);
        }

        private void OnTurntableHide()
        {
            btnClose.SetActiveEx(true);
            btnHelp.SetActiveEx(true);
        }

        /// <summary>
        /// Wraps one grid piece GameObject. pieceItem is the data last passed to SetData, and
        /// onClick is the callback the view assigns.
        /// </summary>
        public class PuzzleItem
        {
            public Action onClick;
            public AcSignInPieceItem pieceItem;

            /// <summary>
            /// Zero-based position in the grid. ShowInfo displays it plus one.
            /// </summary>
            private int pieceIndex;

            GameObject obj;
            private Image bg = null;
            private Image neighbor = null;
            private Image icon = null;
            private Text num = null;
            private GameObject mask = null;
            private Text index = null;
            /// <summary>
            /// This path is public because BubbleTip also loads it for turntable pieces.
            /// </summary>
            public const string turntable = "Extend/Item/Icon/Common/dualdanturntable.png";
            const string lockBg = "Extend/Minigame/Puzzle/Atlas/pack/puzzle_board_lock.png";  // bg
            const string unlockBg = "Extend/Minigame/Puzzle/Atlas/pack/puzzle_board_unlock.png";  // bg
            GameObject effGo;

            /// <summary>
            /// The bg, neighbor, icon, num and index children and the effect child are required:
            /// when Transform.Find returns null, the GetComponent or gameObject access throws. Only
            /// mask is optional, through the null-conditional operator.
            /// </summary>
            public PuzzleItem(GameObject obj)
            {
                this.obj = obj;
                EventTriggerListener.GetListener(obj).onPointerClick += OnClick;
                bg = obj.transform.Find("bg").GetComponent<Image>();
                neighbor = obj.transform.Find("neighbor").GetComponent<Image>();
                icon = obj.transform.Find("icon").GetComponent<Image>();
                num = obj.transform.Find("num").GetComponent<Text>();
                mask = obj.transform.Find("mask")?.gameObject;
                index = obj.transform.Find("index").GetComponent<Text>();
                effGo = obj.transform.Find("DDZ_2024_3yue_qiandao").gameObject;
            }

            /// <summary>
            /// State 0 shows the locked board. State 1 shows the unlocked board and the effect only
            /// while today's claim is available; otherwise it looks like state 0. State 2 clears
            /// the board and hides the texts. Any other state keeps the previous visuals, although
            /// pieceItem and pieceIndex are still updated.
            /// </summary>
            public void SetData(AcSignInPieceItem piece, int index)
            {
                pieceItem = piece;
                pieceIndex = index;

                if (piece.state == 0)
                {
                    SetBg(lockBg);
                    ShowInfo(numColor: "#FFF2EF", indexColor: "#B60D00");
                    effGo.SetActiveEx(false);
                }
                else if (piece.state == 1)
                {
                    if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive)
                    {
                        SetBg(unlockBg);
                        ShowInfo(numColor: "#D74F23", indexColor: "#D74F23");
                        effGo.SetActiveEx(true);
                    }
                    else
                    {
                        SetBg(lockBg);
                        ShowInfo(numColor: "#FFF2EF", indexColor: "#B60D00");
                        effGo.SetActiveEx(false);
                    }
                }
                else if (piece.state == 2)
                {
                    SetBg(null);
                    HideInfo();
                    effGo.SetActiveEx(false);
                }
            }

            private void SetBg(string img)
            {
                // A null or empty path clears the board immediately. A real path is loaded
                // asynchronously, and the image turns white only when the sprite arrives.
                if (string.IsNullOrEmpty(img))
                {
                    bg.sprite = null;
                    bg.color = Color.clear;
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(img, typeof(Sprite), (obj) =>
                    {
                        var sprite = obj as Sprite;
                        bg.sprite = sprite;
                        bg.color = Color.white;
                    });
                }
            }

            private void ShowInfo(string numColor, string indexColor)
            {
                // The index is shown one-based inside a colour tag. For example, pieceIndex 4 with
                // #B60D00 becomes <color=#B60D00>5</color>.
                index.text = string.Format("<color={0}>{1}</color>", indexColor, pieceIndex + 1);
                // Turntable pieces show the turntable icon and label. Other pieces read
                // rewards[0], so rewards must hold at least one entry. In both branches the icon
                // is activated only when its sprite has loaded.
                if (pieceItem.isTurnTable)
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(turntable, typeof(Sprite), (obj) =>
                    {
                        icon.sprite = obj as Sprite;
                        icon.gameObject.SetActiveEx(true);
                    });
                    num.text = "<color=" + numColor + ">轮盘游戏</color>";
                }
                else
                {
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, pieceItem.rewards[0].itemId, "imagePath"))
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(imagePath, typeof(Sprite), (obj) =>
                        {
                            icon.sprite = obj as Sprite;
                            icon.gameObject.SetActiveEx(true);
                        });
                    }
                    num.text = "<color=" + numColor + ">" + GameCommon.ConvertLongNum2DisplayStrStore(pieceItem.rewards[0].count) + "</color>";
                }
                this.index.gameObject.SetActiveEx(true);
                num.gameObject.SetActiveEx(true);
            }

            /// <summary>
            /// HideInfo hides the icon as well, while ShowInfo re-activates the icon only through
            /// its load callback.
            /// </summary>
            private void HideInfo()
            {
                index.gameObject.SetActiveEx(false);
                icon.gameObject.SetActiveEx(false);
                num.gameObject.SetActiveEx(false);
            }

            public Transform GetTransform()
            {
                return obj.transform;
            }

            /// <summary>
            /// The callback runs before the sound. The sound plays only for pieces below state 2.
            /// SetData must have been called before a click, because pieceItem.state is read here.
            /// </summary>
            private void OnClick(GameObject go, PointerEventData eventData)
            {
                onClick?.Invoke();
                if (pieceItem.state < 2)
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                }
            }
        }

        /// <summary>
        /// Wraps the shared tooltip. Like InitUi, it binds its image and texts by position from
        /// UIRuntimeComponents after Reset, so their order must match the component.
        /// </summary>
        public class BubbleTip
        {
            GameObject resGo;
            Image imgBg;
            Image imgIcon;
            Text txtName;
            Text txtDesc;

            public BubbleTip(GameObject obj)
            {
                resGo = obj;
                var cmpts = obj.GetComponent<UIRuntimeComponents>();
                cmpts.Reset();
                imgBg = cmpts.CurrentObject() as Image;
                imgIcon = cmpts.CurrentObject() as Image;
                txtName = cmpts.CurrentObject() as Text;
                txtDesc = cmpts.CurrentObject() as Text;
            }

            public void SetData(AcSignInPieceItem piece, Vector3 pos)
            {
                // Turntable pieces get fixed text. Other pieces take the name from the item
                // config. For the activity's own item, the description comes from the config's
                // desc field; for any other item, it is the formatted count followed by the
                // noUnitName field.
                if (piece.isTurnTable)
                {
                    GameCommon.LoadImage(imgIcon, PuzzleItem.turntable);
                    txtName.text = "轮盘游戏";
                    txtDesc.text = "旋转轮盘，获取大奖~";
                }
                else
                {
                    GameCommon.LoadImageByItemId(imgIcon, "item", piece.rewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                    // If the config item or a field is missing, the matching text keeps whatever
                    // it showed last.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var item, piece.rewards[0].itemId))
                    {
                        if (item.TryGetString(out var itemName, "name"))
                        {
                            txtName.text = itemName;
                        }
                        if (piece.rewards[0].itemId == Singleton<ActivityCollectionMgr>.Instance.activityItemId)
                        {
                            if (item.TryGetString(out var desc, "desc"))
                            {
                                txtDesc.text = desc;
                            }
                        }
                        else
                        {
                            if (item.TryGetString(out var desc, "noUnitName"))
                            {
                                txtDesc.text = GameCommon.ConvertLongNum2DisplayStr(piece.rewards[0].count) + desc;
                            }
                        }
                    }
                }
                // The tooltip is moved to the given world position, which is the transform
                // position of the piece or reward image that was clicked.
                resGo.transform.position = pos;
            }
        }
    }
}
