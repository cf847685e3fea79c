/*
 * Drives a daily puzzle-gift panel: a grid of pieces built from the children of objPuzzle, each
 * wrapped in a nested PuzzleItem that chooses its sprite, reward icon and effects from a
 * DualDanPuzzlePieceItem. All state is read from the shared
 * Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo, and UpdatePuzzleInfo redraws every piece and
 * button from it on enable, on the DualDanUpdatePuzzleInfo event and after an unlock-all. Piece
 * clicks go through OnPieceClick, which keeps at most one selected piece in pieceSelected; the
 * claim button then sends that index to the manager. Awake runs InitView before the first OnEnable
 * refresh, so puzzleItems and the cached transforms exist when UpdatePuzzleInfo first indexes
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DualDanDailyGiftsView : UIBaseView
    {
        /// <summary>
        /// Values compared against MButton.eventID in OnButtonClick; each MButton in the runtime
        /// component's button list carries one of these ids.
        /// </summary>
        private enum MButtonEventID
        { 
            btnClose = 1,
            btnHelp = 2,
            btnClaim = 3,
            btnUnlock = 4,
        }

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

        public DualDanDailyGiftsGuideComment guideComment;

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

        /// <summary>
        /// Buttons routed to OnButtonClick; filled in RegisterButton and emptied in
        /// UnRegisterButton on destroy.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        private GameObject btnClose;
        private GameObject btnHelp;
        private RectTransform rtClaimBtn;
        private RectTransform rtUnlockBtn;
        /// <summary>
        /// One entry per child of objPuzzle, in child order; index i here is also the index into
        /// puzzleInfo.pieces and the value carried by neighbor lists.
        /// </summary>
        private List<PuzzleItem> puzzleItems = new List<PuzzleItem>();
        /// <summary>
        /// A detached copy of a piece shown over a locked piece inside the mask overlay; its click
        /// callback is never set, so clicking it only plays the sound and tracking in
        /// PuzzleItem.OnClick.
        /// </summary>
        private PuzzleItem maskPiece;
        private RectTransform maskDesc;
        /// <summary>
        /// Index of the currently selected state-1 piece, or -1 when nothing is selected; the claim
        /// button refuses to send while it is negative.
        /// </summary>
        private int pieceSelected = -1;
        /// <summary>
        /// Set once the next-claim countdown starts, so repeated refreshes while today's claim is
        /// used up do not start a second countdown.
        /// </summary>
        private Coroutine corNextClaimTime;
        /// <summary>
        /// Holds the auto-hide timer for objRewardGift2 so a new click can stop the old timer
        /// before starting another.
        /// </summary>
        private Coroutine giftCor;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// CurrentObject takes no key, so which object lands in which field depends only on the
        /// call order after Reset; reordering, adding or removing a line here shifts every later
        /// field onto the wrong object, and a type mismatch leaves the field null through the as
        /// cast.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents rc = gameObject.GetComponent<UIRuntimeComponents>();
            rc.Reset();

            objBg = rc.CurrentObject() as GameObject;
            objPuzzle = rc.CurrentObject() as GameObject;

            objClaimBtn = rc.CurrentObject() as GameObject;
            objClaim = rc.CurrentObject() as GameObject;
            objClaimGray = rc.CurrentObject() as GameObject;
            objUnlockBtn = rc.CurrentObject() as GameObject;

            objMask = rc.CurrentObject() as GameObject;
            objMaskPiece = rc.CurrentObject() as GameObject;

            txtTitleInfo = rc.CurrentObject() as Text;
            objBgGift = rc.CurrentObject() as GameObject;
            effGift = rc.CurrentObject() as GameObject;
            objRewards = rc.CurrentObject() as GameObject;
            txtRewardNum = rc.CurrentObject() as Text;
            imgRewardGift1 = rc.CurrentObject() as Image;
            objRewardGift2 = rc.CurrentObject() as GameObject;
            objRewardFinger = rc.CurrentObject() as GameObject;
            
            objFinished = rc.CurrentObject() as GameObject;

            guideComment = rc.CurrentObject() as DualDanDailyGiftsGuideComment;

            objVipPanel = rc.CurrentObject() as GameObject;
            btnVipDetail = rc.CurrentObject() as Button;
            imgVipImg = rc.CurrentObject() as Image;
            txtVipInfo = rc.CurrentObject() as Text;
            txtLeftTime = rc.CurrentObject() as Text;
            txtNextClaimTime = rc.CurrentObject() as Text;
            objNextClaimTime = rc.CurrentObject() as GameObject;

            txtSmallRewardTarget = rc.CurrentObject() as Text;
            txtBigRewardTarget = rc.CurrentObject() as Text;
            imgSmallRewardItem1 = rc.CurrentObject() as Image;
            txtSmallRewardNum1 = rc.CurrentObject() as Text;
            btnSmallRewardPreview = rc.CurrentObject() as UISoundButton;
            btnSmallRewardClaim = rc.CurrentObject() as UISoundButton;
            objSmallRewardClaim = rc.CurrentObject() as GameObject;
            objSmallRewardClaimGray = rc.CurrentObject() as GameObject;
            imgBigRewardItem1 = rc.CurrentObject() as Image;
            txtBigRewardNum1 = rc.CurrentObject() as Text;
            imgBigRewardItem2 = rc.CurrentObject() as Image;
            txtBigRewardNum2 = rc.CurrentObject() as Text;
            btnBigRewardClaim = rc.CurrentObject() as UISoundButton;
            objBigRewardClaim = rc.CurrentObject() as GameObject;
            objBigRewardClaimGray = rc.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Each button gets its old listeners removed and OnButtonClick attached, so calling this
        /// twice still leaves a single handler per button.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents rc = gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = rc.ButtonList;
            // Iterating from the end keeps the indices valid even if the list changes size during
            // the loop.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = this.ButtonList[i];
                this.AddButtonListener(btn);
            }
        }

        private void UnRegisterButton()
        {
            // RemoveButtonListener removes the button from ButtonList, so walking backwards keeps
            // the loop from skipping entries as the list shrinks.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = this.ButtonList[i];
                this.RemoveButtonListener(btn);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // The Contains check keeps the list free of duplicates when a button already
                // registered is passed in again.
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// InitView must follow base.Awake and precede RegisterButton so the piece wrappers and
        /// cached references are ready before any click or refresh can reach them.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }

        /// <summary>
        /// Every time the panel becomes active it rebuilds from the manager's current puzzle data.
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

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.UnRegisterButton();
        }

        /// <summary>
        /// Each Register here has a matching Unregister in OnRemoveListener with the same handler;
        /// adding an event to one list without the other leaves a handler attached after the view
        /// is gone.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventCenter.EventID.DualDanUpdatePuzzleInfo, UpdatePuzzleInfo);
            EventCenter.Instance.Register(EventCenter.EventID.DualDanUnlockAllPieces, UnlockAllPieces);
            EventCenter.Instance.Register(EventCenter.EventID.DualDanStartGuideAction2, GuideAction2);
            EventCenter.Instance.Register(EventCenter.EventID.DualDanStartGuideAction3, GuideAction3);
            EventCenter.Instance.Register(EventCenter.EventID.DualDanEndGuide, GuideEnd);
            EventCenter.Instance.Register(EventCenter.EventID.DualDanOnTurntableShow, OnTurntableShow);
            EventCenter.Instance.Register(EventCenter.EventID.DualDanOnTurntableHide, OnTurntableHide);
            EventCenter.Instance.Register(EventCenter.EventID.DualDanOnEnd, OnDualDanEnd);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventCenter.EventID.DualDanUpdatePuzzleInfo, UpdatePuzzleInfo);
            EventCenter.Instance.Unregister(EventCenter.EventID.DualDanUnlockAllPieces, UnlockAllPieces);
            EventCenter.Instance.Unregister(EventCenter.EventID.DualDanStartGuideAction2, GuideAction2);
            EventCenter.Instance.Unregister(EventCenter.EventID.DualDanStartGuideAction3, GuideAction3);
            EventCenter.Instance.Unregister(EventCenter.EventID.DualDanEndGuide, GuideEnd);
            EventCenter.Instance.Unregister(EventCenter.EventID.DualDanOnTurntableShow, OnTurntableShow);
            EventCenter.Instance.Unregister(EventCenter.EventID.DualDanOnTurntableHide, OnTurntableHide);
            EventCenter.Instance.Unregister(EventCenter.EventID.DualDanOnEnd, OnDualDanEnd);
        }

        public void InitView()
        {
            // The capture into index is needed because the lambda would otherwise see the loop
            // variable's final value, making every piece report the last index.
            for (int i = 0; i < objPuzzle.transform.childCount; i++)
            {
                int index = i;
                PuzzleItem puzzleItem = new PuzzleItem(objPuzzle.transform.GetChild(i).gameObject);
                puzzleItem.onClick = () => { this.OnPieceClick(index); };
                puzzleItems.Add(puzzleItem);
            }

            maskPiece = new PuzzleItem(objMaskPiece);
            // The "desc" child is repositioned per piece in ShowPieceMask so the text does not
            // cover the highlighted piece.
            maskDesc = objMaskPiece.transform.Find("desc") as RectTransform;

            EventTriggerListener.GetListener(objBg).onPointerClick += OnbgClicked;
            EventTriggerListener.GetListener(objMask).onPointerClick += ClosePieceMask;
            EventTriggerListener.GetListener(objBgGift).onPointerClick += OnbgGiftClicked;
            EventTriggerListener.GetListener(imgRewardGift1.gameObject).onPointerClick += OnRewardGiftClicked;
            btnVipDetail.onClick.AddListener(OnbtnVipDetailClicked);

            // These paths are looked up by name so the turntable events can hide and restore the
            // close and help buttons.
            btnClose = transform.Find("BgRoot/Top/btnClose").gameObject;
            btnHelp = transform.Find("BgRoot/Top/btnHelp").gameObject;

            rtClaimBtn = objClaimBtn.transform as RectTransform;
            rtUnlockBtn = objUnlockBtn.transform as RectTransform;

            btnSmallRewardPreview.AddListener(OnbtnSmallRewardPreviewClicked);
            btnSmallRewardClaim.AddListener(OnbtnSmallRewardClaimClicked);

            btnBigRewardClaim.AddListener(OnbtnBigRewardClaimClicked);
        }

        /// <summary>
        /// Refreshes pieces and buttons, shows a reminder tip while the big reward is waiting to be
        /// claimed, may start the guide, then fills the VIP line, the gift image and the event
        /// countdown.
        /// </summary>
        public void SetView()
        {
            UpdatePuzzleInfo();

            if (Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 1)
            {
                GameCommon.ShowTips("别忘记收集右侧奖励~");
            }

            // The guide only starts while piece 0 is claimable, because GuideAction2 and
            // GuideAction3 select and claim piece 0.
            if (Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.pieces[0].state == 1)
            {
                // PlayerPrefs.GetInt returns 0 when the key is missing, so a player with no stored
                // step starts the guide at step 0; storing a negative value suppresses it.
                int step = PlayerPrefs.GetInt("puzzleguide");
                if (step >= 0)
                {
                    GameObjectEx.SetActiveEx(guideComment.gameObject, true);
                    guideComment.StartGuide(step);
                }
            }

            int privilegeLevel = MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel;
            // vipRewardK is indexed by the privilege level, so it needs an entry for every level
            // the red-point manager can report.
            txtVipInfo.text = string.Format("特权加赠<color=#FAEC5D>{0}%</color>", Singleton<DualDanMainMgr>.Instance.vipRewardK[privilegeLevel]);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(string.Format("UI/Atlas/privilege/vip_icon_{0}.png", privilegeLevel), typeof(Sprite), (UnityEngine.Object obj) => {
                imgVipImg.sprite = obj as Sprite;
            }, true, false);

            string imagePath;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath, Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.bigReward[0].itemId, "imagePath"))
            {
                // The image is made transparent until the async load arrives, so nothing stale or
                // blank-white shows in the meantime; if the config lookup fails the image keeps
                // its current look.
                imgRewardGift1.color = Color.clear;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(imagePath, typeof(Sprite), (UnityEngine.Object obj) =>
                {
                    imgRewardGift1.sprite = obj as Sprite;
                    imgRewardGift1.color = Color.white;
                }, true, false);
            }

            // A new countdown coroutine is started on each enable, fed with the main manager's
            // remaining time.
            StartCoroutine(Singleton<DualDanMainMgr>.Instance.IELeftTimeCountdown(txtLeftTime, Singleton<DualDanMainMgr>.Instance.leftTime));
        }

        /// <summary>
        /// Derives the collected count and completion from the pieces, promotes reward states from
        /// locked to claimable, then sets every button, label and effect from those states. For
        /// example, with 21 pieces of which 20 are at state 2 and one at state 1, num is 20,
        /// isFinished is false and the big reward stays at 0.
        /// </summary>
        private void UpdatePuzzleInfo()
        {
            DualDanPuzzleInfo info = Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo;

            bool isFinished = true;
            int num = 0;//收集总数
            // SetData below clears every piece's selection and neighbor highlight, so the stored
            // selection is dropped to match.
            pieceSelected = -1;
            // info.pieces must hold at least as many entries as puzzleItems, since each wrapper is
            // bound to the piece with the same index.
            for (int i = 0; i < puzzleItems.Count; i++)
            {
                puzzleItems[i].SetData(info.pieces[i]);
                // State 2 counts as collected; states 0 and 1 mean the grid is not yet complete.
                if (info.pieces[i].state < 2)
                {
                    isFinished = false;
                }
                else
                {
                    num++;
                }
            }

            // These writes change the shared puzzleInfo object itself, so other readers of the
            // manager see the promoted state too; a state already at 1 or 2 is left alone.
            if (isFinished && info.bigRewardState == 0)
            {
                info.bigRewardState = 1;
            }
            if (num >= info.smallRewardTarget && info.smallRewardState == 0)
            {
                info.smallRewardState = 1;
            }

            // Once the big reward is claimable or claimed no more daily pieces are claimed, so the
            // whole claim button goes away.
            if (info.bigRewardState > 0)
            {
                GameObjectEx.SetActiveEx(objClaimBtn, false);
            }
            else
            {
                GameObjectEx.SetActiveEx(objClaimBtn, true);
                if (info.todayCanReceive)
                {
                    GameObjectEx.SetActiveEx(objClaim, true);
                    GameObjectEx.SetActiveEx(objClaimGray, false);
                    GameObjectEx.SetActiveEx(txtNextClaimTime.gameObject, false);
                }
                else
                {
                    GameObjectEx.SetActiveEx(objClaim, false);
                    GameObjectEx.SetActiveEx(objClaimGray, true);
                    GameObjectEx.SetActiveEx(txtNextClaimTime.gameObject, true);
                    // The guard means the countdown starts only the first time the day's claim is
                    // found used up during this view's life.
                    if (corNextClaimTime == null)
                    {
                        corNextClaimTime = StartCoroutine(IENextClaimTimeCountdown());
                    }
                }
            }

            // When the paid unlock-all button is visible the claim button shifts left from x=-255
            // to x=-400 so the two sit side by side.
            if (info.canPayToUnlockAll && !isFinished)
            {
                GameObjectEx.SetActiveEx(objUnlockBtn, true);
                rtClaimBtn.anchoredPosition = new Vector2(-400f, -285f);
            }
            else
            {
                GameObjectEx.SetActiveEx(objUnlockBtn, false);
                rtClaimBtn.anchoredPosition = new Vector2(-255f, -285f);
            }

            // bigReward must hold at least two entries; entry 1 feeds this count and the second
            // big-reward line, entry 0 the gift image and the first line.
            txtRewardNum.text = info.bigReward[1].count.ToString();

            // State 0 shows progress, 1 shows the claim prompt with the gift effect and pointer, 2
            // shows the finished panel; other values leave the previous visuals in place.
            if (info.bigRewardState == 0)
            {
                txtTitleInfo.text = string.Format("收集 {0}/21 块拼图获得", num);
                GameObjectEx.SetActiveEx(objBigRewardClaim, false);
                GameObjectEx.SetActiveEx(objBigRewardClaimGray, true);
            }
            else if (info.bigRewardState == 1)
            {
                txtTitleInfo.text = string.Format("拼图已集齐!点击领取最终大奖！");
                GameObjectEx.SetActiveEx(objRewards, true);
                GameObjectEx.SetActiveEx(objFinished, false);
                GameObjectEx.SetActiveEx(effGift, true);
                GameObjectEx.SetActiveEx(objRewardFinger, true);
                GameObjectEx.SetActiveEx(objBigRewardClaim, true);
                GameObjectEx.SetActiveEx(objBigRewardClaimGray, false);
            }
            else if (info.bigRewardState == 2)
            {
                txtTitleInfo.text = null;
                GameObjectEx.SetActiveEx(objRewards, false);
                GameObjectEx.SetActiveEx(objFinished, true);
                GameObjectEx.SetActiveEx(effGift, false);
                GameObjectEx.SetActiveEx(objRewardFinger, false);
                GameObjectEx.SetActiveEx(objBigRewardClaim, false);
                GameObjectEx.SetActiveEx(objBigRewardClaimGray, true);
            }

            txtSmallRewardTarget.text = string.Format("累计领取{0}块拼图（{1}/{2}）", info.smallRewardTarget, num > 10 ? 10 : num, info.smallRewardTarget);
            txtBigRewardTarget.text = string.Format("累计领取{0}块拼图（{1}/{2}）", puzzleItems.Count, num, puzzleItems.Count);
            txtBigRewardNum1.text = GameCommon.ConvertLongNum2DisplayStrStore(info.bigReward[0].count);
            txtBigRewardNum2.text = GameCommon.ConvertLongNum2DisplayStrStore(info.bigReward[1].count);

            // State 1 lights the small-reward claim button; states 0 and 2 both show the gray one,
            // and OnbtnSmallRewardClaimClicked tells them apart with different tips.
            if (info.smallRewardState == 0)
            {
                GameObjectEx.SetActiveEx(objSmallRewardClaim, false);
                GameObjectEx.SetActiveEx(objSmallRewardClaimGray, true);
            }
            else if (info.smallRewardState == 1)
            {
                GameObjectEx.SetActiveEx(objSmallRewardClaim, true);
                GameObjectEx.SetActiveEx(objSmallRewardClaimGray, false);
            }
            else if (info.smallRewardState == 2)
            {
                GameObjectEx.SetActiveEx(objSmallRewardClaim, false);
                GameObjectEx.SetActiveEx(objSmallRewardClaimGray, true);
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);

            if (mButton == null) return;
            // Returning early on an already handled click stops one tap from sending the same
            // request twice.
            if (mButton.HasBeenClicked()) return;

            if ((MButtonEventID)mButton.eventID == MButtonEventID.btnClose)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DualDanDailyGiftsView>();
                // After closing, the main manager is asked to send its info request.
                Singleton<DualDanMainMgr>.Instance.SendDualDanInfoVo();
            }
            else if ((MButtonEventID)mButton.eventID == MButtonEventID.btnHelp)
            {
                Singleton<DualDanMainMgr>.Instance.OpenRuleView("puzzleGame");

                string[] s6 = { "card1", "rule" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "puzzle", s6);
            }
            else if ((MButtonEventID)mButton.eventID == MButtonEventID.btnClaim)
            {
                // Claiming needs both today's free claim and a selected piece; pieceSelected is
                // only set by clicking a state-1 piece, so the index sent always points at a
                // claimable piece.
                if (Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.todayCanReceive)
                {
                    if (pieceSelected < 0)
                    {
                        GameCommon.ShowTips("您需要先选中一块含有奖励的拼图~");
                    }
                    else
                    {
                        Singleton<DualDanPuzzleMgr>.Instance.SendDualDanPuzzlePieceRewardVo(pieceSelected);
                    }
                }
                else
                {
                    GameCommon.ShowTips("明日才能免费领取拼图块~");
                }
            }
            else if ((MButtonEventID)mButton.eventID == MButtonEventID.btnUnlock)
            {
                // The result is handled by UnlockAllPieces when the DualDanUnlockAllPieces event
                // fires.
                Singleton<DualDanPuzzleMgr>.Instance.SendDualDanPuzzleUnlockInfoVo(false);

                string[] s15 = { "card1", "fast" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "puzzle", s15);
            }
        }

        /// <summary>
        /// State 0 opens the locked-piece overlay, state 1 selects the piece and highlights its
        /// state-0 neighbors, state 2 only clears the selection. Clicking an already selected piece
        /// again keeps it selected rather than toggling it off.
        /// </summary>
        private void OnPieceClick(int index)
        {
            DualDanPuzzlePieceItem item = Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.pieces[index];

            if (item.state == 0)
            {
                // The old selection is cleared first so its highlight and neighbor marks do not
                // stay visible under the overlay.
                ClearPieceNeighborState();

                this.ShowPieceMask(index);
                maskPiece.SetData(item);
                // The mask copy is moved to the clicked piece's world position so it covers that
                // piece exactly.
                objMaskPiece.transform.position = puzzleItems[index].GetTransform().position;
            }
            else if (item.state == 1)
            {
                if (pieceSelected != index)
                {
                    ClearPieceNeighborState();

                    puzzleItems[index].Select(true);
                    pieceSelected = index;

                    // Only locked neighbors are marked; neighbors already claimable or collected
                    // keep their own look.
                    foreach (int neighborIndex in item.neighbors)
                    {
                        if (Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.pieces[neighborIndex].state == 0)
                        {
                            puzzleItems[neighborIndex].ShowNeighbor();
                        }
                    }
                }
            }
            else if (item.state == 2)
            {
                ClearPieceNeighborState();
            }
        }

        private void OnbgClicked(GameObject go, PointerEventData eventData)
        {
            ClearPieceNeighborState();
        }

        /// <summary>
        /// Turns off the selection effect and the neighbor marks of the selected piece, using its
        /// neighbor list from the current puzzle data, and resets pieceSelected to -1; it does
        /// nothing when no piece is selected.
        /// </summary>
        private void ClearPieceNeighborState()
        {
            if (pieceSelected >= 0)
            {
                puzzleItems[pieceSelected].Select(false);
                foreach (int neighborIndex in Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.pieces[pieceSelected].neighbors)
                {
                    puzzleItems[neighborIndex].HideNeighbor();
                }
                pieceSelected = -1;
            }
        }

        private void ShowPieceMask(int index)
        {
            GameObjectEx.SetActiveEx(objMask, true);

            // Pieces 18 and 19 place the description at (10, -150), piece 20 at (10, 135), and
            // every other piece to the side at (225, 10).
            if (index == 18 || index == 19)
            {
                maskDesc.anchoredPosition = new Vector2(10, -150);
            }
            else if (index == 20)
            {
                maskDesc.anchoredPosition = new Vector2(10, 135);
            }
            else
            {
                maskDesc.anchoredPosition = new Vector2(225, 10);
            }
        }

        private void ClosePieceMask(GameObject go, PointerEventData eventData)
        {
            GameObjectEx.SetActiveEx(objMask, false);
        }

        /// <summary>
        /// result must be a DualDanPuzzleUnlock; any other object makes the cast yield null and the
        /// next line fails on info.
        /// </summary>
        private void UnlockAllPieces(object result)
        {
            DualDanPuzzleUnlock info = result as DualDanPuzzleUnlock;
            StartCoroutine(IEUnlockAllPieces(info.unlockPieces, info.rewards));

            string[] s15 = { "card1", "fast" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "puzzle", s15);
        }

        /// <summary>
        /// Starts the unlock effect on every unlocked piece, redraws from the updated data at once,
        /// waits one second, then shows the rewards in the popup. When the popup's callback runs,
        /// the manager checks the turntable pieces.
        /// </summary>
        private IEnumerator IEUnlockAllPieces(List<int> pieces, List<DualDanPuzzleRewardItem> rewards)
        {
            foreach (int pieceIndex in pieces)
            {
                puzzleItems[pieceIndex].ShowUnlockEff();
            }

            UpdatePuzzleInfo();

            yield return new WaitForSeconds(1f);

            // The manager's reward items are converted to RewardItem, with an empty string and 0
            // for the last two arguments, because the popup takes that type.
            List<RewardItem> list = new List<RewardItem>();
            foreach (DualDanPuzzleRewardItem item in rewards)
            {
                list.Add(new RewardItem(item.itemId, item.count, "", 0));
            }
            Singleton<DualDanMainMgr>.Instance.OpenRewardPopup(list, () => {
                Singleton<DualDanPuzzleMgr>.Instance.CheckTurntablePieces();
            }, 3.0f);
        }

        private void OnRewardGiftClicked(GameObject go, PointerEventData eventData)
        {
            // Each click toggles the extra gift display; clicking while it is shown hides it at
            // once.
            GameObjectEx.SetActiveEx(objRewardGift2, !objRewardGift2.activeSelf);

            if (objRewardGift2.activeSelf)
            {
                // Stopping the previous timer keeps an earlier three-second countdown from hiding
                // the display too early after a re-show.
                if (giftCor != null)
                {
                    StopCoroutine(giftCor);
                }
                giftCor = StartCoroutine(IEHideRewardGift2());
            }

            string[] s15 = { "card1", "mysterious" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "puzzle", s15);
        }

        private IEnumerator IEHideRewardGift2()
        {
            yield return new WaitForSeconds(3);
            GameObjectEx.SetActiveEx(objRewardGift2, false);
        }

        private void OnbgGiftClicked(GameObject go, PointerEventData eventData)
        {
            // Only a claimable big reward (state 1) sends the claim; in any other state the click
            // is ignored.
            if (Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 1)
            {
                Singleton<DualDanPuzzleMgr>.Instance.SendDualDanPuzzleBigRewardVo();
            }
        }

        /// <summary>
        /// Runs OnPieceClick(0) through the piece's callback, which selects piece 0 because SetView
        /// starts the guide only when that piece is in state 1; the sound and tracking in
        /// PuzzleItem.OnClick are skipped.
        /// </summary>
        private void GuideAction2()
        {
            puzzleItems[0].onClick?.Invoke();
        }

        private void GuideAction3()
        {
            // Sends whatever is in pieceSelected, which after GuideAction2 is piece 0.
            Singleton<DualDanPuzzleMgr>.Instance.SendDualDanPuzzlePieceRewardVo(pieceSelected);
        }

        private void GuideEnd()
        {
            GameObjectEx.SetActiveEx(guideComment.gameObject, false);
        }

        private void OnbtnVipDetailClicked()
        {
            // vipBonusList must be set before InitContent so the window builds its content from
            // these values.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>((view) =>
            {
                (view as UITurntableGameDetailView).vipBonusList = Singleton<DualDanMainMgr>.Instance.vipRewardK;
                (view as UITurntableGameDetailView).InitContent();
            });

            string[] s15 = { "card1", "vip" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "puzzle", s15);
        }

        private void OnbtnSmallRewardPreviewClicked()
        {
            GameCommon.PreviewRole("item:17031");
        }

        /// <summary>
        /// State 1 sends the claim; 0 and 2 only show tips, since the gray button looks the same in
        /// both.
        /// </summary>
        private void OnbtnSmallRewardClaimClicked()
        {
            if (Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.smallRewardState == 0)
            {
                GameCommon.ShowTips("暂时不能领取，需要继续收集配图块～");
            }
            else if (Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.smallRewardState == 1)
            {
                Singleton<DualDanPuzzleMgr>.Instance.SendDualDanPuzzleSmallReward();
            }
            else if (Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.smallRewardState == 2)
            {
                GameCommon.ShowTips("奖励已领取～");
            }
        }

        /// <summary>
        /// Same 0/1/2 handling as the small reward, applied to the big reward state.
        /// </summary>
        private void OnbtnBigRewardClaimClicked()
        {
            if (Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 0)
            {
                GameCommon.ShowTips("暂时不能领取，需要继续收集配图块～");
            }
            else if (Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 1)
            {
                Singleton<DualDanPuzzleMgr>.Instance.SendDualDanPuzzleBigRewardVo();
            }
            else if (Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 2)
            {
                GameCommon.ShowTips("奖励已领取～");
            }
        }

        /// <summary>
        /// Reads tomorrowCountdown once as a number of seconds and redraws once a minute, taking 60
        /// off each pass. For example, 90 shows the time for 90, then for 30 a minute later, then
        /// stops at -30 with the last text still shown.
        /// </summary>
        private IEnumerator IENextClaimTimeCountdown()
        {
            int leftTime = Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.tomorrowCountdown;
            while (leftTime > 0)
            {
                txtNextClaimTime.text = GameCommon.FormatTimeByHHMM(leftTime) + "后可领取";
                yield return new WaitForSeconds(60f);
                leftTime -= 60;
            }
        }

        /// <summary>
        /// NONE has no sprite path and is the default value of PuzzleItem.state, so the first real
        /// state assigned always differs from it and triggers a sprite load.
        /// </summary>
        public enum PuzzleItemState
        { 
            NONE = 0,
            NORMAL = 1,
            SELECTABLE = 2,
            NEIGHBOR = 3,
            REWARDED = 4,
            ADVANCED = 5, 
            ADVANCEDSELECTABLE = 6,
            ADVANCEDNEIGHBOR = 7,
        }

        public class PuzzleItem
        {
            /// <summary>
            /// Maps each visual state to its background sprite; NONE has no entry, so it cannot be
            /// passed to SetIcon.
            /// </summary>
            private static readonly Dictionary<PuzzleItemState, string> spritePathDic = new Dictionary<PuzzleItemState, string>
            {
                { PuzzleItemState.NORMAL, "UI/Atlas/DualDan/DailyGifts/entry.png" },
                { PuzzleItemState.SELECTABLE, "UI/Atlas/DualDan/DailyGifts/selectable.png" },
                { PuzzleItemState.NEIGHBOR, "UI/Atlas/DualDan/DailyGifts/neighbor.png" },
                { PuzzleItemState.REWARDED, "UI/Atlas/DualDan/DailyGifts/rewarded.png" },
                { PuzzleItemState.ADVANCED, "UI/Atlas/DualDan/DailyGifts/advanced.png" },
                { PuzzleItemState.ADVANCEDSELECTABLE, "UI/Atlas/DualDan/DailyGifts/advanced3.png" },
                { PuzzleItemState.ADVANCEDNEIGHBOR, "UI/Atlas/DualDan/DailyGifts/advanced2.png" },
            };

            /// <summary>
            /// Set by the view to its OnPieceClick(index) closure; it stays null for the mask copy.
            /// </summary>
            public Action onClick;

            private DualDanPuzzlePieceItem pieceItem;

            private GameObject obj;
            private Image bg;
            private Image neighbor;
            private Image icon;
            private Text num;
            private GameObject mask;
            private GameObject effSelected;
            private GameObject effRewarded;
            private PuzzleItemState state;

            /// <summary>
            /// bg, neighbor, icon and num must exist under the piece or construction fails; mask
            /// and the two effect children are optional and stay null when absent, which the
            /// methods using them check.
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
                effSelected = obj.transform.Find("shuangdanhuodong_xuanzhong")?.gameObject;
                effRewarded = obj.transform.Find("shuangdanhuodong_xiaosan")?.gameObject;
            }

            /// <summary>
            /// The setter reloads the background only when the value changes, so refreshing a piece
            /// in the same state does not start another async load.
            /// </summary>
            public PuzzleItemState State
            {
                set
                {
                    if (state != value)
                    {
                        state = value;
                        SetIcon(state);
                    }
                }
                get
                {
                    return state;
                }
            }

            /// <summary>
            /// The background is transparent until the sprite arrives, so a piece never briefly
            /// shows the previous state's image in white.
            /// </summary>
            private void SetIcon(PuzzleItemState state)
            {
                string path = spritePathDic[state];
                if (string.IsNullOrEmpty(path))
                {
                    bg.sprite = null;
                    bg.color = Color.clear;
                    return;
                }

                bg.color = Color.clear;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (UnityEngine.Object obj) => {
                    Sprite sprite = obj as Sprite;
                    bg.sprite = sprite;
                    bg.color = Color.white;
                }, false, false);
            }

            /// <summary>
            /// Rebinds the wrapper to a new piece: picks the state visual, clears selection and
            /// neighbor marks, loads the neighbor sprite for its type, and toggles the mask.
            /// </summary>
            public void SetData(DualDanPuzzlePieceItem item)
            {
                this.pieceItem = item;
                SetState();

                Select(false);
                HideNeighbor();

                string path;
                // Turntable pieces use the advanced neighbor sprite so their highlight matches
                // their own art.
                if (item.isTurnTable)
                {
                    path = spritePathDic[PuzzleItemState.ADVANCEDNEIGHBOR];
                }
                else
                {
                    path = spritePathDic[PuzzleItemState.NEIGHBOR];
                }
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (UnityEngine.Object obj) => {
                    neighbor.sprite = obj as Sprite;
                }, false, false);

                // A claimable piece is masked when today's free claim is already used, showing it
                // cannot be taken until the next day.
                if (!Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.todayCanReceive && item.state == 1)
                {
                    if (mask != null)
                    {
                        GameObjectEx.SetActiveEx(mask, true);
                    }
                }
                else
                {
                    if (mask != null)
                    {
                        GameObjectEx.SetActiveEx(mask, false);
                    }
                }
            }

            /// <summary>
            /// Maps the pair (isTurnTable, state) to a visual state: turntable pieces go
            /// 0→ADVANCED, 1→ADVANCEDSELECTABLE, 2→REWARDED, others go 0→NORMAL, 1→SELECTABLE,
            /// 2→REWARDED. A state outside 0–2 leaves the previous visual.
            /// </summary>
            private void SetState()
            {
                // The reward icon and count are hidden first so a piece that moves out of state 1
                // does not keep the old reward showing.
                HideRewardInfo();

                if (pieceItem.isTurnTable)
                {
                    if (pieceItem.state == 0)
                    {
                        State = PuzzleItemState.ADVANCED;
                    }
                    else if (pieceItem.state == 1)
                    {
                        State = PuzzleItemState.ADVANCEDSELECTABLE;
                    }
                    else if (pieceItem.state == 2)
                    {
                        State = PuzzleItemState.REWARDED;
                    }
                }
                else
                {
                    if (pieceItem.state == 0)
                    {
                        State = PuzzleItemState.NORMAL;
                    }
                    else if (pieceItem.state == 1)
                    {
                        State = PuzzleItemState.SELECTABLE;
                        // Only ordinary claimable pieces show their reward, and they need at least
                        // one entry in rewards.
                        ShowRewardInfo(pieceItem.rewards[0].itemId, pieceItem.rewards[0].count);
                    }
                    else if (pieceItem.state == 2)
                    {
                        State = PuzzleItemState.REWARDED;
                    }
                }
            }

            public void ShowNeighbor()
            {
                GameObjectEx.SetActiveEx(neighbor.gameObject, true);
            }

            public void HideNeighbor()
            {
                GameObjectEx.SetActiveEx(neighbor.gameObject, false);
            }

            /// <summary>
            /// Pieces without the selection effect child ignore this call.
            /// </summary>
            public void Select(bool select)
            {
                if (effSelected != null)
                {
                    GameObjectEx.SetActiveEx(effSelected, select);
                }
            }

            public void ShowUnlockEff()
            {
                if (effRewarded != null)
                {
                    GameObjectEx.SetActiveEx(effRewarded, true);
                }
            }

            public Transform GetTransform()
            {
                return obj.transform;
            }

            /// <summary>
            /// The count text is set and shown even when the item config has no image path; in that
            /// case the icon keeps its previous sprite.
            /// </summary>
            private void ShowRewardInfo(string itemId, long count)
            {
                string imagePath;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath, itemId, "imagePath"))
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(imagePath, typeof(Sprite), (UnityEngine.Object obj) => {
                        icon.sprite = obj as Sprite;
                    }, false, false);
                }
                
                num.text = "x" + GameCommon.ConvertLongNum2DisplayStrStore(count);

                GameObjectEx.SetActiveEx(icon.gameObject, true);
                GameObjectEx.SetActiveEx(num.gameObject, true);
            }

            private void HideRewardInfo()
            {
                GameObjectEx.SetActiveEx(icon.gameObject, false);
                GameObjectEx.SetActiveEx(num.gameObject, false);
            }

            /// <summary>
            /// The view's callback runs first, then the click sound for pieces in states 0 and 1,
            /// then tracking by piece type and state. A claimable turntable piece records two
            /// tracking events, "adjacent" and then "wheel".
            /// </summary>
            private void OnClick(GameObject go, PointerEventData eventData)
            {
                onClick?.Invoke();

                if (pieceItem.state < 2)
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                }

                if (pieceItem.state == 0)
                {
                    if (pieceItem.isTurnTable)
                    {
                        string[] s6 = { "card1", "wheel" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "puzzle", s6);
                    }
                    else
                    {
                        string[] s6 = { "card1", "not_adjacent" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "puzzle", s6);
                    }
                }
                else if (pieceItem.state == 1)
                {
                    string[] s6 = { "card1", "adjacent" };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "puzzle", s6);

                    if (pieceItem.isTurnTable)
                    {
                        s6 = new string[] { "card1", "wheel" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "puzzle", s6);
                    }
                }
            }
        }

        /// <summary>
        /// While the turntable is shown the close and help buttons are hidden; OnTurntableHide
        /// brings both back.
        /// </summary>
        private void OnTurntableShow()
        {
            GameObjectEx.SetActiveEx(btnClose, false);
            GameObjectEx.SetActiveEx(btnHelp, false);
        }

        private void OnTurntableHide()
        {
            GameObjectEx.SetActiveEx(btnClose, true);
            GameObjectEx.SetActiveEx(btnHelp, true);
        }

        private void OnDualDanEnd()
        {
        }
    }
}
