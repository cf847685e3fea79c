/*
 * Shows a puzzle-themed sign-in activity: a board of pieces that are claimed one at a time, plus a
 * small and a big reward tied to claim counts. All state comes from ActivityPuzzleMgr's
 * puzzleInfo. UpdatePuzzleInfo redraws the board, buttons and reward panels from it, and runs on
 * every enable and on each puzzle-update event. Clicks either send a claim or unlock request to
 * the manager or open a shared bubble tip that describes a piece or reward. Components are taken
 * from UIRuntimeComponents in a fixed order. Awake builds the piece wrappers and wires clicks
 * before OnEnable draws the first state.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using QFramework;
using Spine.Unity;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Window for the puzzle sign-in activity; it closes itself through DDZUIMgr and switches the
    /// scene tag between the activity and the hall on Awake and OnDestroy.
    /// </summary>
    public class UIActivityPuzzleView312 : UIBaseView
    {
        /// <summary>
        /// These public references are overwritten by InitUi in the exact order below, so adding or
        /// moving one means changing the prefab's component list to match.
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
        /// Found by hierarchy path in InitView and hidden while a turntable is shown so the window
        /// can't be closed over it.
        /// </summary>
        GameObject btnClose;
        GameObject btnHelp;
        RectTransform rtClaimBtn;
        RectTransform rtUnlockBtn;
        /// <summary>
        /// Replaced in RegisterButton by the list from UIRuntimeComponents; the initial empty list
        /// is only a placeholder.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// One wrapper per child of objPuzzle, in hierarchy order; index i is drawn from
        /// puzzleInfo.pieces[i].
        /// </summary>
        List<PuzzleItem> puzzleItems = new List<PuzzleItem>();
        /// <summary>
        /// Wrapper around objMaskPiece, built with the same child layout as a board piece.
        /// </summary>
        PuzzleItem maskPiece;
        RectTransform maskDesc;
        /// <summary>
        /// Handle of the next-claim countdown; the null check in UpdatePuzzleInfo keeps repeated
        /// updates from starting a second one.
        /// </summary>
        Coroutine corNextClaimTime;
        BubbleTip bubbleTip;
        /// <summary>
        /// Count of claimed pieces from the last UpdatePuzzleInfo, sent as the piece id by both
        /// claim paths; -1 until the first update.
        /// </summary>
        int curPieceId = -1;

        /// <summary>
        /// Binds one board cell GameObject to an AcSignInPieceItem and draws it for state 0
        /// (locked), 1 (claimable) or 2 (claimed).
        /// </summary>
        public class PuzzleItem
        {
            public const string turntable = "Extend/Item/Icon/Common/dualdanturntable.png";
            const string lockBg = "Extend/Minigame/Puzzle/Atlas/pack/puzzle_board_lock.png";
            const string unlockBg = "Extend/Minigame/Puzzle/Atlas/pack/puzzle_board_unlock.png";
            public System.Action onClick;
            public AcSignInPieceItem pieceItem;
            int pieceIndex;
            GameObject obj;
            Image bg;
            Image neighbor;
            Image icon;
            Text num;
            GameObject mask;
            Text index;
            GameObject effGo;

            /// <summary>
            /// The object must have bg, neighbor, icon, num, index and effect children, or Find
            /// returns null and GetComponent throws; only mask may be absent.
            /// </summary>
            public PuzzleItem(GameObject obj)
            {
                this.obj = obj;
                // Clicks reach OnClick, which forwards to the onClick delegate set by the owning
                // view.
                EventTriggerListener.GetListener(obj).onPointerClick += OnClick;
                bg = obj.transform.Find("bg").GetComponent<Image>();
                neighbor = obj.transform.Find("neighbor").GetComponent<Image>();
                icon = obj.transform.Find("icon").GetComponent<Image>();
                num = obj.transform.Find("num").GetComponent<Text>();
                // Null-conditional because mask is optional in the prefab.
                mask = obj.transform.Find("mask")?.gameObject;
                index = obj.transform.Find("index").GetComponent<Text>();
                effGo = obj.transform.Find("DDZ_2024_3yue_qiandao").gameObject;
            }

            /// <summary>
            /// The state field selects the look. A state-1 piece only looks claimable, with the
            /// effect on, while todayCanReceive is true; otherwise it is drawn like a locked piece.
            /// States other than 0–2 change nothing.
            /// </summary>
            public void SetData(AcSignInPieceItem piece, int index)
            {
                pieceItem = piece;
                pieceIndex = index;
                if (piece.state == 0)
                {
                    SetBg(lockBg);
                    ShowInfo("#FFF2EF", "#B60D00");
                    GameObjectEx.SetActiveEx(effGo, false);
                }
                else if (piece.state == 1)
                {
                    if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive == true)
                    {
                        SetBg(unlockBg);
                        ShowInfo("#D74F23", "#D74F23");
                        GameObjectEx.SetActiveEx(effGo, true);
                    }
                    else
                    {
                        SetBg(lockBg);
                        ShowInfo("#FFF2EF", "#B60D00");
                        GameObjectEx.SetActiveEx(effGo, false);
                    }
                }
                else if (piece.state == 2)
                {
                    // A claimed piece gets a transparent background and hidden texts, so the
                    // picture beneath shows through.
                    SetBg(null);
                    HideInfo();
                    GameObjectEx.SetActiveEx(effGo, false);
                }
            }

            /// <summary>
            /// Null or empty clears the sprite and makes the image transparent; any other path
            /// loads asynchronously and sets white only once the sprite arrives.
            /// </summary>
            void SetBg(string img)
            {
                if (string.IsNullOrEmpty(img))
                {
                    bg.sprite = null;
                    bg.color = Color.clear;
                }
                else
                {
                    // The callback runs later, so a quick second SetData can be overtaken by an
                    // earlier load that finishes last.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(img, typeof(Sprite), (obj) =>
                    {
                        Sprite s = obj as Sprite;
                        bg.sprite = s;
                        bg.color = Color.white;
                    }, false, false);
                }
            }

            /// <summary>
            /// The displayed index is one-based: pieceIndex 0 shows as 1. Colors arrive as hex
            /// strings and are wrapped in rich-text color tags.
            /// </summary>
            void ShowInfo(string numColor, string indexColor)
            {
                index.text = string.Format("<color={0}>{1}</color>", indexColor, pieceIndex + 1);
                // Turntable pieces use the fixed turntable icon and label instead of their reward
                // list.
                if (pieceItem.isTurnTable)
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(turntable, typeof(Sprite), (obj) =>
                     {
                         icon.sprite = obj as Sprite;
                         GameObjectEx.SetActiveEx(icon.gameObject, true);
                     }, false, false);
                    num.text = "<color=" + numColor + ">轮盘游戏</color>";
                }
                else
                {
                    string imagePath;
                    // The icon path comes from the item config of the first reward; if the lookup
                    // fails, the icon keeps its previous sprite and visibility.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath, pieceItem.rewards[0].itemId, "imagePath"))
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(imagePath, typeof(Sprite), (obj) =>
                        {
                            icon.sprite = obj as Sprite;
                            GameObjectEx.SetActiveEx(icon.gameObject, true);
                        }, false, false);
                    }
                    // Only rewards[0] is shown, so pieces are expected to carry at least one
                    // reward.
                    num.text = "<color=" + numColor + ">" + GameCommon.ConvertLongNum2DisplayStrStore(pieceItem.rewards[0].count) + "</color>";
                }
                GameObjectEx.SetActiveEx(index.gameObject, true);
                GameObjectEx.SetActiveEx(num.gameObject, true);
            }

            void HideInfo()
            {
                GameObjectEx.SetActiveEx(index.gameObject, false);
                GameObjectEx.SetActiveEx(icon.gameObject, false);
                GameObjectEx.SetActiveEx(num.gameObject, false);
            }

            public Transform GetTransform()
            {
                return obj.transform;
            }

            /// <summary>
            /// The delegate runs for every state; the click sound plays only for locked or
            /// claimable pieces.
            /// </summary>
            void OnClick(GameObject go, PointerEventData eventData)
            {
                onClick?.Invoke();
                if (pieceItem.state < 2)
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                }
            }
        }

        /// <summary>
        /// Floating tip showing an icon, name and description for a piece or reward, moved to the
        /// world position of what was clicked.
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
                // Reset then four CurrentObject calls read the tip's components in list order, so
                // the prefab must list background, icon, name and description in that order.
                var r = obj.GetComponent<UIRuntimeComponents>();
                r.Reset();
                imgBg = r.CurrentObject() as Image;
                imgIcon = r.CurrentObject() as Image;
                txtName = r.CurrentObject() as Text;
                txtDesc = r.CurrentObject() as Text;
            }

            /// <summary>
            /// Texts whose config entries are missing keep whatever they showed for the previous
            /// target, since nothing clears them first.
            /// </summary>
            public void SetData(AcSignInPieceItem piece, Vector3 pos)
            {
                if (piece.isTurnTable)
                {
                    GameCommon.LoadImage(imgIcon, "Extend/Item/Icon/Common/dualdanturntable.png", ImageSizeType.None);
                    txtName.text = "轮盘游戏";
                    txtDesc.text = "旋转轮盘，获取大奖~";
                }
                else
                {
                    GameCommon.LoadImageByItemId(imgIcon, "item", piece.rewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                    BaseConfigItem itemConfig;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out itemConfig, piece.rewards[0].itemId))
                    {
                        string itemName;
                        if (itemConfig.TryGetString(out itemName, "name"))
                        {
                            txtName.text = itemName;
                        }
                        // The collection activity's own item shows its config description; every
                        // other item shows its amount followed by its noUnitName.
                        if (piece.rewards[0].itemId == Singleton<ActivityCollectionMgr>.Instance.activityItemId)
                        {
                            string desc;
                            if (itemConfig.TryGetString(out desc, "desc"))
                            {
                                txtDesc.text = desc;
                            }
                        }
                        else
                        {
                            string unitName;
                            if (itemConfig.TryGetString(out unitName, "noUnitName"))
                            {
                                txtDesc.text = GameCommon.ConvertLongNum2DisplayStr(piece.rewards[0].count) + unitName;
                            }
                        }
                    }
                }
                // World position, so the tip lands over the clicked object whatever its parent is.
                resGo.transform.position = pos;
            }
        }

        /// <summary>
        /// Base setup first, then the component lookup that fills the public fields.
        /// </summary>
        public override void initView()
        {
            base.initView();
            this.InitUi();
        }

        /// <summary>
        /// Reads every public reference from UIRuntimeComponents in sequence; a missing or
        /// reordered entry yields null here or shifts every later field.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents com = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Reset rewinds the component cursor so CurrentObject starts from the first entry.
            com.Reset();
            objBg = com.CurrentObject() as GameObject;
            objPuzzle = com.CurrentObject() as GameObject;
            objClaimBtn = com.CurrentObject() as GameObject;
            objClaim = com.CurrentObject() as GameObject;
            objClaimGray = com.CurrentObject() as GameObject;
            objUnlockBtn = com.CurrentObject() as GameObject;
            objMask = com.CurrentObject() as GameObject;
            objMaskPiece = com.CurrentObject() as GameObject;
            txtTitleInfo = com.CurrentObject() as Text;
            objBgGift = com.CurrentObject() as GameObject;
            effGift = com.CurrentObject() as GameObject;
            objRewards = com.CurrentObject() as GameObject;
            txtRewardNum = com.CurrentObject() as Text;
            imgRewardGift1 = com.CurrentObject() as Image;
            objRewardGift2 = com.CurrentObject() as GameObject;
            objRewardFinger = com.CurrentObject() as GameObject;
            objFinished = com.CurrentObject() as GameObject;
            objVipPanel = com.CurrentObject() as GameObject;
            btnVipDetail = com.CurrentObject() as Button;
            imgVipImg = com.CurrentObject() as Image;
            txtVipInfo = com.CurrentObject() as Text;
            txtLeftTime = com.CurrentObject() as Text;
            txtNextClaimTime = com.CurrentObject() as Text;
            objNextClaimTime = com.CurrentObject() as GameObject;
            txtSmallRewardTarget = com.CurrentObject() as Text;
            txtBigRewardTarget = com.CurrentObject() as Text;
            imgSmallRewardItem1 = com.CurrentObject() as Image;
            txtSmallRewardNum1 = com.CurrentObject() as Text;
            btnSmallRewardPreview = com.CurrentObject() as UISoundButton;
            btnSmallRewardClaim = com.CurrentObject() as UISoundButton;
            objSmallRewardClaim = com.CurrentObject() as GameObject;
            objSmallRewardClaimGray = com.CurrentObject() as GameObject;
            imgBigRewardItem1 = com.CurrentObject() as Image;
            txtBigRewardNum1 = com.CurrentObject() as Text;
            imgBigRewardItem2 = com.CurrentObject() as Image;
            txtBigRewardNum2 = com.CurrentObject() as Text;
            btnBigRewardClaim = com.CurrentObject() as UISoundButton;
            objBigRewardClaim = com.CurrentObject() as GameObject;
            objBigRewardClaimGray = com.CurrentObject() as GameObject;
            objBubbleTip = com.CurrentObject() as GameObject;
            imgSmallRewardBg1 = com.CurrentObject() as Image;
            imgBigRewardBg1 = com.CurrentObject() as Image;
            imgBigRewardBg2 = com.CurrentObject() as Image;
        }

        #region 按钮功能,不要覆盖里面的方法

        /// <summary>
        /// Uses the button list collected on UIRuntimeComponents and routes each button's click to
        /// OnButtonClick.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents com = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Assigned by reference, so later additions and removals act on that same list object.
            ButtonList = com.ButtonList;
            // The buttons are already in the list, so AddButtonListener only rebinds their
            // handlers and adds nothing.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton b = ButtonList[i];
                AddButtonListener(b);
            }
        }

        /// <summary>
        /// Detaches every button and empties the list when the view is destroyed.
        /// </summary>
        private void UnRegisterButton()
        {
            // Iterates from the end because RemoveButtonListener removes the current element,
            // which would skip items in a forward loop.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton b = ButtonList[i];
                RemoveButtonListener(b);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Null buttons are ignored; duplicates are not added twice.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first means registering the same button again still leaves one
                // OnButtonClick handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// Clears the button's onClick listeners and drops it from the tracked list.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        #endregion

        #region 生命周期,不要覆盖里面的方法
        /// <summary>
        /// The scene event is sent before base setup. InitView then needs objPuzzle, objMaskPiece
        /// and the other references, and RegisterButton comes after it.
        /// </summary>
        protected override void Awake()
        {
            // Tags the current scene as the sign-in activity; OnDestroy switches it back to the
            // hall.
            EventCenter.Instance.SendEvent(GlobalEvent.EnterScene, "huodong_qiandao");
            base.Awake();
            this.InitView();
            this.RegisterButton();
        }
        /// <summary>
        /// Redraws from current manager data every time the window becomes active, not only on
        /// first open.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            this.SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            // Restores the hall scene tag before base teardown and button cleanup.
            EventCenter.Instance.SendEvent(GlobalEvent.EnterScene, "hall");
            base.OnDestroy();
            this.UnRegisterButton();
        }
        #endregion

        #region 事件监听,按需要覆盖
        /// <summary>
        /// Each event is paired with the same handler in OnRemoveListener, so renaming one needs
        /// the other changed too.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(APPEvent.APP_EVENT_ACTIVITIES_PUZZLE_UPDATE, UpdatePuzzleInfo);
            EventCenter.Instance.Register(APPEvent.APP_EVENT_ACTIVITIES_PUZZLE_UNLOCK, UnlockAllPieces);
            EventCenter.Instance.Register(APPEvent.APP_EVENT_ACTIVITIES_PUZZLE_GUIDE2, GuideAction2);
            EventCenter.Instance.Register(APPEvent.APP_EVENT_ACTIVITIES_PUZZLE_GUIDE3, GuideAction3);
            EventCenter.Instance.Register(APPEvent.APP_EVENT_ACTIVITIES_PUZZLE_GUIDE_END, GuideEnd);
            EventCenter.Instance.Register(APPEvent.APP_EVENT_ACTIVITIES_TURNTABLE_SHOWN, OnTurntableShow);
            EventCenter.Instance.Register(APPEvent.APP_EVENT_ACTIVITIES_TURNTABLE_HIDDEN, OnTurntableHide);
        }

        /// <summary>
        /// Mirrors OnAddListener exactly so no handler outlives the view.
        /// </summary>
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(APPEvent.APP_EVENT_ACTIVITIES_PUZZLE_UPDATE, UpdatePuzzleInfo);
            EventCenter.Instance.Unregister(APPEvent.APP_EVENT_ACTIVITIES_PUZZLE_UNLOCK, UnlockAllPieces);
            EventCenter.Instance.Unregister(APPEvent.APP_EVENT_ACTIVITIES_PUZZLE_GUIDE2, GuideAction2);
            EventCenter.Instance.Unregister(APPEvent.APP_EVENT_ACTIVITIES_PUZZLE_GUIDE3, GuideAction3);
            EventCenter.Instance.Unregister(APPEvent.APP_EVENT_ACTIVITIES_PUZZLE_GUIDE_END, GuideEnd);
            EventCenter.Instance.Unregister(APPEvent.APP_EVENT_ACTIVITIES_TURNTABLE_SHOWN, OnTurntableShow);
            EventCenter.Instance.Unregister(APPEvent.APP_EVENT_ACTIVITIES_TURNTABLE_HIDDEN, OnTurntableHide);
        }
        #endregion

        #region UI逻辑

        /// <summary>
        /// One-time wiring, run from Awake. It creates piece wrappers, hooks click handlers on
        /// background, gift, VIP and reward images, and builds the bubble tip.
        /// </summary>
        public void InitView()
        {
            // Child order under objPuzzle defines piece order, which must match the order of
            // puzzleInfo.pieces.
            for (int i = 0; i < objPuzzle.transform.childCount; ++i)
            {
                var item = new PuzzleItem(objPuzzle.transform.GetChild(i).gameObject);
                // item is declared inside the loop, so each closure captures its own wrapper
                // rather than the last one.
                item.onClick = () =>
                {
                    OnPieceClick(item);
                };
                puzzleItems.Add(item);
            }
            // maskPiece is built like a board cell, so objMaskPiece needs the same children, and
            // its desc child is looked up separately.
            maskPiece = new PuzzleItem(objMaskPiece);
            maskDesc = objMaskPiece.transform.Find("desc") as RectTransform;
            EventTriggerListener.GetListener(objBg).onPointerClick += OnbgClicked;
            EventTriggerListener.GetListener(objBgGift).onPointerClick += OnbgGiftClicked;
            EventTriggerListener.GetListener(imgRewardGift1.gameObject).onPointerClick += OnRewardGiftClicked;
            btnVipDetail.onClick.AddListener(OnbtnVipDetailClicked);
            // Path lookups throw if the prefab hierarchy under BgRoot/Top changes.
            btnClose = transform.Find("BgRoot/Top/btnClose").gameObject;
            btnHelp = transform.Find("BgRoot/Top/btnHelp").gameObject;
            rtClaimBtn = objClaimBtn.transform as RectTransform;
            rtUnlockBtn = objUnlockBtn.transform as RectTransform;
            btnSmallRewardPreview.AddListener(OnbtnSmallRewardPreviewClicked, true, true);
            btnSmallRewardClaim.AddListener(OnbtnSmallRewardClaimClicked, true, true);
            btnBigRewardClaim.AddListener(OnbtnBigRewardClaimClicked, true, true);
            bubbleTip = new BubbleTip(objBubbleTip);
            EventTriggerListener.GetListener(imgSmallRewardBg1.gameObject).onPointerClick += OnSmallRewardBg1Clicked;
            EventTriggerListener.GetListener(imgBigRewardBg1.gameObject).onPointerClick += OnBigRewardBg1Clicked;
            EventTriggerListener.GetListener(imgBigRewardBg2.gameObject).onPointerClick += OnBigRewardBg2Clicked;
        }

        /// <summary>
        /// Full redraw on enable: board state, VIP bonus text and icon, big-reward icon and the
        /// activity time countdown.
        /// </summary>
        public void SetView()
        {
            UpdatePuzzleInfo();

            // A state-1 big reward means all pieces are in but the reward is unclaimed, so a
            // reminder tip is shown on each open.
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 1)
            {
                GameCommon.ShowTips("别忘记收集右侧奖励~");
            }
            var lastPiece = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.pieces[0].state;
            int privilegeLevel = RedPointMgr.Instance.PrivilegeLevel;
            // vipRewardK is indexed by privilege level, so it needs an entry for every level
            // RedPointMgr can report.
            txtVipInfo.text = string.Format("特权加赠<color=#FAEC5D>{0}%</color>", Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.vipRewardK[privilegeLevel]);
            // Icon path is built from the level, e.g. level 3 loads vip_icon_3.png.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(string.Format("UI/Atlas/privilege/vip_icon_{0}.png", privilegeLevel), typeof(Sprite), (obj) =>
            {
                imgVipImg.sprite = obj as Sprite;
            }, true, false);

            string imagePath;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath, Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigReward[0].itemId, "imagePath"))
            {
                // Kept transparent until the async sprite arrives, so the old sprite never shows
                // at the wrong size.
                imgRewardGift1.color = Color.clear;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(imagePath, typeof(Sprite), (obj) =>
                {
                    imgRewardGift1.sprite = obj as Sprite;
                    imgRewardGift1.color = Color.white;
                }, true, false);
            }

            // Started on every enable; GameCommon's coroutine drives the remaining-time text from
            // leftTime.
            StartCoroutine(GameCommon.IELeftTimeCountdown(txtLeftTime, Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.leftTime, "剩余时间：", ""));
        }

        /// <summary>
        /// Redraws the view from puzzleInfo and may raise the small and big reward states from 0 to
        /// 1 when their targets are met. It then sets claim and unlock buttons, reward texts and
        /// claim button looks. It ends by hiding the bubble tip.
        /// </summary>
        void UpdatePuzzleInfo()
        {
            var info = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;
            var unclimed = true;
            var claimed = 0;
            // Reads info.pieces[i] for each wrapper, so pieces needs at least as many entries as
            // the board has cells.
            for (int i = 0; i < puzzleItems.Count; ++i)
            {
                puzzleItems[i].SetData(info.pieces[i], i);
                // unclimed stays true only if every piece is in state 2; claimed counts those
                // pieces.
                if (info.pieces[i].state < 2)
                    unclimed = false;
                else
                    claimed++;
            }
            // With 5 pieces claimed, curPieceId becomes 5, the zero-based index of the sixth
            // piece.
            curPieceId = claimed;
            // All pieces claimed with the big reward still at 0 makes it claimable (1) on the
            // client side.
            if (unclimed == true && info.bigRewardState == 0)
            {
                info.bigRewardState = 1;
            }
            // Example: target 10 and 10 claimed pieces moves a state-0 small reward to 1.
            if (claimed >= info.smallRewardTarget && info.smallRewardState == 0)
            {
                info.smallRewardState = 1;
            }

            // Once the big reward is claimable or claimed, daily claiming is over and the claim
            // button is hidden.
            if (info.bigRewardState > 0)
            {
                objClaimBtn.SetActiveEx(false);
            }
            else
            {
                objClaimBtn.SetActiveEx(true);
                if (info.todayCanReceive)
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
                    // The countdown starts only in the cannot-claim-today branch and at most once
                    // while the handle is set.
                    if (corNextClaimTime == null)
                    {
                        corNextClaimTime = StartCoroutine(IENextClaimTimeCountdown());
                    }
                }
            }

            // The pay-to-unlock button appears only while pieces remain; the claim button then
            // moves left from x -255 to -410 to make room.
            if (info.canPayToUnlockAll && !unclimed)
            {
                objUnlockBtn.SetActiveEx(true);
                rtClaimBtn.anchoredPosition = new Vector2(-410, -275);
            }
            else
            {
                objUnlockBtn.SetActiveEx(false);
                rtClaimBtn.anchoredPosition = new Vector2(-255, -275);
            }

            // bigReward is indexed at 0 and 1 here and below, so it needs at least two entries.
            txtRewardNum.text = info.bigReward[1].count.ToString();
            // States outside 0–2 leave the title, gift panel and big claim button as they were.
            if (info.bigRewardState == 0)
            {
                txtTitleInfo.text = string.Format("收集 {0}/21 块拼图获得", claimed);
                objBigRewardClaim.SetActiveEx(false);
                objBigRewardClaimGray.SetActiveEx(true);
            }
            else if (info.bigRewardState == 1)
            {
                txtTitleInfo.text = "拼图已集齐!点击领取最终大奖！";
                objRewards.SetActiveEx(true);
                objFinished.SetActiveEx(false);
                effGift.SetActiveEx(true);
                objRewardFinger.SetActiveEx(true);
                objBigRewardClaim.SetActiveEx(true);
                objBigRewardClaimGray.SetActiveEx(false);
            }
            else if (info.bigRewardState == 2)
            {
                txtTitleInfo.text = null;
                objRewards.SetActiveEx(false);
                objFinished.SetActiveEx(true);
                effGift.SetActiveEx(false);
                objRewardFinger.SetActiveEx(false);
                objBigRewardClaim.SetActiveEx(false);
                objBigRewardClaimGray.SetActiveEx(true);
            }
            // Progress is capped at 10: with 14 pieces claimed the text shows 10 as progress next
            // to smallRewardTarget.
            txtSmallRewardTarget.text = string.Format("累计签到{0}次（{1}/{2}）", info.smallRewardTarget, claimed > 10 ? 10 : claimed, info.smallRewardTarget);
            GameCommon.LoadImageByItemId(imgSmallRewardItem1, "item", info.smallReward[0].itemId, "imagePath", null);
            txtSmallRewardNum1.text = GameCommon.ConvertLongNum2DisplayStr(info.smallReward[0].count);

            // Big reward progress uses the board size, e.g. 12 claimed on a 21-cell board shows
            // 12/21.
            txtBigRewardTarget.text = string.Format("累计签到{0}次（{1}/{2}）", puzzleItems.Count, claimed, puzzleItems.Count);
            GameCommon.LoadImageByItemId(imgBigRewardItem1, "item", info.bigReward[0].itemId, "imagePath", null);
            GameCommon.LoadImageByItemId(imgBigRewardItem2, "item", info.bigReward[1].itemId, "imagePath", null);
            txtBigRewardNum1.text = GameCommon.ConvertLongNum2DisplayStrStore(info.bigReward[0].count);
            txtBigRewardNum2.text = GameCommon.ConvertLongNum2DisplayStrStore(info.bigReward[1].count);
            // Only state 1 shows the active small claim button; 0 and 2 both show the gray one.
            if (info.smallRewardState == 0)
            {
                objSmallRewardClaim.SetActiveEx(false);
                objSmallRewardClaimGray.SetActiveEx(true);
            }
            else if (info.smallRewardState == 1)
            {
                objSmallRewardClaim.SetActiveEx(true);
                objSmallRewardClaimGray.SetActiveEx(false);
            }
            else if (info.smallRewardState == 2)
            {
                objSmallRewardClaim.SetActiveEx(false);
                objSmallRewardClaimGray.SetActiveEx(true);
            }

            // Any redraw closes an open tip, since what it describes may have changed.
            objBubbleTip.SetActiveEx(false);
        }

        /// <summary>
        /// Values must match the eventID set on the prefab's MButtons for OnButtonClick to route
        /// them.
        /// </summary>
        enum MButtonEventID
        {
            btnClose = 1,
            btnHelp = 2,
            btnClaim = 3,
            btnUnlock = 4
        }

        /// <summary>
        /// Handles the MButtons from RegisterButton; buttons for which HasBeenClicked returns true
        /// are ignored.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);
            if (mButton == null)
                return;
            // HasBeenClicked gates the click; when it returns true the request below is not sent.
            if (mButton.HasBeenClicked())
                return;
            if (mButton.eventID == (int)MButtonEventID.btnClose)
            {
                // After closing, collection info is requested again so the hall can refresh.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityPuzzleView312>(true, null);
                Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
            }
            else if (mButton.eventID == (int)MButtonEventID.btnHelp)
            {
                Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("qianDao");
                GAManager.Instance.track(GAManager.EventType.game, "puzzle", "card1", "rule");
            }
            else if (mButton.eventID == (int)MButtonEventID.btnClaim)
            {
                if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive)
                {
                    // Sends curPieceId, the next piece by claimed count, not a piece chosen by the
                    // player.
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
                GAManager.Instance.track(GAManager.EventType.game, "puzzle", "card1", "fast");
            }
        }

        /// <summary>
        /// Locked pieces, and claimable ones while today's claim is used up, open the tip at the
        /// piece. A claimable piece otherwise sends a claim, and a claimed piece just closes the
        /// tip.
        /// </summary>
        void OnPieceClick(PuzzleItem item)
        {
            var piece = item.pieceItem;
            if (piece.state == 0)
            {
                bubbleTip.SetData(piece, item.GetTransform().position);
                objBubbleTip.SetActiveEx(true);
            }
            else if (piece.state == 1)
            {
                if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive)
                {
                    // Clicking any state-1 piece claims curPieceId, matching the main claim
                    // button.
                    Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInPieceRewardVo(curPieceId);
                }
                else
                {
                    bubbleTip.SetData(piece, item.GetTransform().position);
                    objBubbleTip.SetActiveEx(true);
                }
            }
            else if (piece.state == 2)
            {
                objBubbleTip.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Shows the small reward in the bubble tip by wrapping it in a one-reward piece.
        /// </summary>
        void OnSmallRewardBg1Clicked(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var info = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;
            // A temporary piece with isTurnTable false makes BubbleTip take its item branch using
            // rewards[0].
            var piece = new AcSignInPieceItem();
            piece.isTurnTable = false;
            piece.rewards = new List<RewardItem>();
            piece.rewards.Add(new RewardItem(info.smallReward[0].itemId, info.smallReward[0].count, "", 0));
            bubbleTip.SetData(piece, imgSmallRewardBg1.transform.position);
            objBubbleTip.SetActiveEx(true);
        }

        /// <summary>
        /// Same as the small reward tip, for the first big reward entry.
        /// </summary>
        void OnBigRewardBg1Clicked(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var info = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;
            var piece = new AcSignInPieceItem();
            piece.isTurnTable = false;
            piece.rewards = new List<RewardItem>();
            piece.rewards.Add(new RewardItem(info.bigReward[0].itemId, info.bigReward[0].count, "", 0));
            bubbleTip.SetData(piece, imgBigRewardBg1.transform.position);
            objBubbleTip.SetActiveEx(true);
        }

        /// <summary>
        /// Same again for the second big reward entry, at bigReward[1].
        /// </summary>
        void OnBigRewardBg2Clicked(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var info = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;
            var piece = new AcSignInPieceItem();
            piece.isTurnTable = false;
            piece.rewards = new List<RewardItem>();
            piece.rewards.Add(new RewardItem(info.bigReward[1].itemId, info.bigReward[1].count, "", 0));
            bubbleTip.SetData(piece, imgBigRewardBg2.transform.position);
            objBubbleTip.SetActiveEx(true);
        }

        /// <summary>
        /// Clicking the background closes any open tip.
        /// </summary>
        void OnbgClicked(GameObject go, PointerEventData eventData)
        {
            objBubbleTip.SetActiveEx(false);
        }

        /// <summary>
        /// result must be an AcSignInUnlock; any other type makes info null and the next line
        /// throws.
        /// </summary>
        void UnlockAllPieces(object result)
        {
            var info = result as AcSignInUnlock;
            StartCoroutine(IEUnlockAllPieces(info.unlockPieces, info.rewards));
            GAManager.Instance.track(GAManager.EventType.game, "puzzle", "card1", "fast");
        }

        /// <summary>
        /// Redraws the board, waits one frame, then opens the reward popup. Its close callback asks
        /// the manager to check turntable pieces.
        /// </summary>
        IEnumerator IEUnlockAllPieces(List<int> pieces, List<RewardItem> rewards)
        {
            foreach (var p in pieces)
            {
            }
            UpdatePuzzleInfo();
            // One frame passes so the redrawn board is on screen before the popup covers it.
            yield return null;
            Singleton<ActivityCollectionMgr>.Instance.OpenRewardPopup(rewards, () =>
            {
                Singleton<ActivityPuzzleMgr>.Instance.CheckTurntablePieces();
            }, 3f);
        }

        /// <summary>
        /// Toggles the second gift panel; each time it is shown, a fresh 3-second auto-hide
        /// replaces any earlier one.
        /// </summary>
        void OnRewardGiftClicked(GameObject go, PointerEventData eventData)
        {
            GameObjectEx.SetActiveEx(objRewardGift2, !objRewardGift2.activeSelf);
            if (objRewardGift2.activeSelf)
            {
                if (giftCor != null)
                {
                    StopCoroutine(giftCor);
                }
                // Stopping the old timer matters: shown at 0 s, hidden at 1 s, shown at 2 s hides
                // at 5 s rather than 3 s.
                giftCor = StartCoroutine(IEHideRewardGift2());
            }
            GAManager.Instance.track(GAManager.EventType.game, "puzzle", "card1", "mysterious");
        }

        /// <summary>
        /// Hides the second gift panel after three seconds.
        /// </summary>
        IEnumerator IEHideRewardGift2()
        {
            yield return new WaitForSeconds(3f);
            objRewardGift2.SetActiveEx(false);
        }

        /// <summary>
        /// The gift background claims the big reward only in state 1; other states ignore the
        /// click.
        /// </summary>
        void OnbgGiftClicked(GameObject go, PointerEventData eventData)
        {
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 1)
            {
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInBigRewardVo();
            }
        }

        /// <summary>
        /// Handle of the running auto-hide for objRewardGift2, kept so a new show can cancel it.
        /// </summary>
        Coroutine giftCor;

        /// <summary>
        /// The guide event acts like a player click on the first piece, with the same state-based
        /// handling.
        /// </summary>
        void GuideAction2()
        {
            puzzleItems[0].onClick?.Invoke();
        }

        void GuideAction3()
        {

        }

        void GuideEnd()
        {
        }

        void OnbtnVipDetailClicked()
        {
            // The list is set before InitContent inside the open callback, since InitContent reads
            // it.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>(view =>
            {
                (view as UITurntableGameDetailView).vipBonusList = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.vipRewardK;
                (view as UITurntableGameDetailView).InitContent();
            }, null);
            GAManager.Instance.track(GAManager.EventType.game, "puzzle", "card1", "vip");
        }

        /// <summary>
        /// Previews the first small reward item through GameCommon.
        /// </summary>
        void OnbtnSmallRewardPreviewClicked()
        {
            GameCommon.PreviewRole(Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallReward[0].itemId);
        }

        /// <summary>
        /// Branches on small reward state: 0 tells the player to keep signing in, 1 sends the
        /// claim, 2 says it was already claimed.
        /// </summary>
        void OnbtnSmallRewardClaimClicked()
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
        /// Same three-state handling for the big reward, sending the same request as the gift
        /// background.
        /// </summary>
        void OnbtnBigRewardClaimClicked()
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
        /// Uses a snapshot of tomorrowCountdown in seconds and redraws once a minute: 150 shows at
        /// 150, 90 and 30, then the loop ends with the last text still up.
        /// </summary>
        IEnumerator IENextClaimTimeCountdown()
        {
            var leftTime = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.tomorrowCountdown;
            while (leftTime > 0)
            {
                txtNextClaimTime.text = GameCommon.FormatTimeByHHMM(leftTime, false) + "后可领取";
                // Only updated every 60 seconds, so the text can lag the real time by up to a
                // minute.
                yield return new WaitForSeconds(60);
                leftTime -= 60;
            }
        }

        /// <summary>
        /// Hides close and help while a turntable is shown; OnTurntableHide restores them.
        /// </summary>
        void OnTurntableShow()
        {
            btnClose.SetActiveEx(false);
            btnHelp.SetActiveEx(false);
        }

        /// <summary>
        /// Restores the close and help buttons when the turntable closes.
        /// </summary>
        void OnTurntableHide()
        {
            btnClose.SetActiveEx(true);
            btnHelp.SetActiveEx(true);
        }
        #endregion
    }
}
