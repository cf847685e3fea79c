/*
 * Drives a sign-in puzzle activity window: it shows a grid of puzzle pieces and the small and big
 * rewards, and sends claim, unlock and reward requests to ActivityPuzzleMgr. All displayed state
 * is read from the shared Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo, and UpdatePuzzleInfo
 * rebuilds the whole view from it whenever the AcSignInPieceInfo event fires or the window is
 * enabled. InitUi must fill the fields before Awake's InitView wraps the pieces in PuzzleItem
 * objects and hooks up click handlers. A piece's state value drives its look: state 2 counts as
 * collected, and state 1 becomes claimable only while todayCanReceive is true. The single
 * BubbleTip is moved next to whatever piece or reward was clicked, and every refresh hides it.
 */
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Window for the puzzle sign-in activity. It pairs generic MButton handling (close, help,
    /// claim, unlock routed by eventID) with direct pointer listeners on pieces, reward icons and
    /// the background.
    /// </summary>
    public class UIActivityPuzzleView316 : UIBaseView
    {
        /// <summary>
        /// ui引用
        /// </summary>
        public GameObject objBg;

        /// <summary>
        /// Each direct child of this object becomes one PuzzleItem, in child order, and child i is
        /// bound to puzzleInfo.pieces[i].
        /// </summary>
        public GameObject objPuzzle;
        public GameObject objClaimBtn;
        public GameObject objClaim;
        public GameObject objClaimGray;
        public GameObject objUnlockBtn;
        public GameObject objMask;
        /// <summary>
        /// Wrapped in its own PuzzleItem (maskPiece) and kept apart from the puzzleItems list, so
        /// refreshes do not update it.
        /// </summary>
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

        /// <summary>
        /// Filled by the GameCommon.IELeftTimeCountdown coroutine that SetView starts.
        /// </summary>
        public Text txtLeftTime;
        /// <summary>
        /// Updated once a minute by IENextClaimTimeCountdown while today's piece has already been
        /// claimed.
        /// </summary>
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
        /// Shared tip popup, driven through the bubbleTip wrapper; clicking the background or any
        /// refresh hides it.
        /// </summary>
        public GameObject objBubbleTip;
        public Image imgSmallRewardBg1;
        public Image imgBigRewardBg1;
        public Image imgBigRewardBg2;

        /// <summary>
        /// 除了模态窗口(如设置)的按钮(暂时只实现点击缩放的功能)，其他的窗口按钮都放这个列表里
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Values must match the eventID set on the MButtons. btnClose is 1, and the rest count up
        /// from it, so btnHelp is 2, btnClaim 3 and btnUnlock 4.
        /// </summary>
        enum MButtonEventID
        {
            btnClose = 1,
            btnHelp,
            btnClaim,
            btnUnlock,
        }

        /// <summary>
        /// Found by path under BgRoot/Top in InitView, and hidden while a turntable is shown.
        /// </summary>
        private GameObject btnClose;
        private GameObject btnHelp;
        /// <summary>
        /// The claim button is moved between two anchored positions depending on whether the unlock
        /// button is shown.
        /// </summary>
        private RectTransform rtClaimBtn;
        private RectTransform rtUnlockBtn;

        private List<PuzzleItem> puzzleItems = new List<PuzzleItem>();

        /// <summary>
        /// Binds one piece GameObject to an AcSignInPieceItem. It looks up child objects by name,
        /// so the prefab must contain bg, neighbor, icon, num, index and the effect child; mask
        /// alone may be missing.
        /// </summary>
        public class PuzzleItem
        {
            /// <summary>
            /// Public so BubbleTip can use the same icon for turntable pieces.
            /// </summary>
            public const string turntable = "Extend/Item/Icon/Common/dualdanturntable.png";
            private const string lockBg = "Extend/Minigame/Puzzle316/Atlas/pack/puzzle_board_lock.png";
            private const string unlockBg = "Extend/Minigame/Puzzle316/Atlas/pack/puzzle_board_unlock.png";

            public Action onClick;
            public AcSignInPieceItem pieceItem;
            private int pieceIndex;
            private GameObject obj;
            private Image bg;
            private Image neighbor;
            private Image icon;
            private Text num;
            private GameObject mask;
            private Text index;
            private GameObject effGo;

            /// <summary>
            /// Registers the click listener first, then caches the children. Find(...).GetComponent
            /// throws if a required child is absent, while mask uses ?. and stays null when
            /// missing.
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
            /// Sets background, texts and effect from piece.state. For state 1 the result also
            /// depends on todayCanReceive: the piece shows the unlocked board and effect only while
            /// today's claim is open, and otherwise looks exactly like state 0. Any other state
            /// value leaves the item's visuals as they were.
            /// </summary>
            public void SetData(AcSignInPieceItem piece, int index)
            {
                pieceItem = piece;
                pieceIndex = index;
                if (piece.state == 0)
                {
                    SetBg(lockBg);
                    ShowInfo("#FFF2EF", "#B60D00");
                    effGo.SetActiveEx(false);
                }
                else if (piece.state == 1)
                {
                    if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive)
                    {
                        SetBg(unlockBg);
                        ShowInfo("#D74F23", "#D74F23");
                        effGo.SetActiveEx(true);
                    }
                    else
                    {
                        SetBg(lockBg);
                        ShowInfo("#FFF2EF", "#B60D00");
                        effGo.SetActiveEx(false);
                    }
                }
                else if (piece.state == 2)
                {
                    // Passing null takes SetBg's synchronous path, which clears the sprite and
                    // makes the board transparent.
                    SetBg(null);
                    HideInfo();
                    effGo.SetActiveEx(false);
                }
            }

            /// <summary>
            /// Empty or null input clears the board right away. Any other path is loaded
            /// asynchronously, and the sprite and white color are applied only when the callback
            /// runs.
            /// </summary>
            private void SetBg(string img)
            {
                if (string.IsNullOrEmpty(img))
                {
                    bg.sprite = null;
                    bg.color = Color.clear;
                    return;
                }

                MonoSingleton<ResourceMgr>.Instance.LoadAsync(img, typeof(Sprite), (obj) =>
                {
                    Sprite spr = obj as Sprite;
                    bg.sprite = spr;
                    bg.color = Color.white;
                }, false);
            }

            /// <summary>
            /// Shows the 1-based piece number (pieceIndex 0 displays "1") and the reward. Turntable
            /// pieces get the fixed turntable icon and label. Other pieces use rewards[0], so the
            /// list must hold at least one entry. If the item config has no imagePath, the icon
            /// keeps its previous sprite, but the count text is still set.
            /// </summary>
            private void ShowInfo(string numColor, string indexColor)
            {
                index.text = $"<color={indexColor}>{pieceIndex + 1}</color>";
                if (pieceItem.isTurnTable)
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(turntable, typeof(Sprite), (obj) =>
                    {
                        icon.sprite = obj as Sprite;
                        icon.gameObject.SetActiveEx(true);
                    }, false);
                    num.text = "<color=" + numColor + ">轮盘游戏</color>";
                }
                else
                {
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string path, pieceItem.rewards[0].itemId, "imagePath"))
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                        {
                            icon.sprite = obj as Sprite;
                            icon.gameObject.SetActiveEx(true);
                        }, false);
                    }
                    num.text = "<color=" + numColor + ">" + GameCommon.ConvertLongNum2DisplayStrStore(pieceItem.rewards[0].count) + "</color>";
                }
                index.gameObject.SetActiveEx(true);
                num.gameObject.SetActiveEx(true);
            }

            private void HideInfo()
            {
                index.gameObject.SetActiveEx(false);
                icon.gameObject.SetActiveEx(false);
                num.gameObject.SetActiveEx(false);
            }

            /// <summary>
            /// Used to place the bubble tip at this piece's world position.
            /// </summary>
            public Transform GetTransform()
            {
                return obj.transform;
            }

            /// <summary>
            /// Forwards the click to the owner first. The click sound plays only for pieces not yet
            /// collected (state below 2).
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
        /// Set only in InitView. maskDesc is the desc child of objMaskPiece.
        /// </summary>
        private PuzzleItem maskPiece;
        private RectTransform maskDesc;

        /// <summary>
        /// Holds the next-claim countdown. Nothing resets it to null, so UpdatePuzzleInfo starts
        /// that countdown at most once per window instance.
        /// </summary>
        private Coroutine corNextClaimTime;

        /// <summary>
        /// Count of collected pieces from the last UpdatePuzzleInfo, and the value sent with every
        /// piece claim request. It stays -1 until the first refresh.
        /// </summary>
        private int curPieceId = -1;

        /// <summary>
        /// Wraps the shared tip popup. It fills icon, name and description for one piece or reward
        /// and moves the popup to a given world position.
        /// </summary>
        public class BubbleTip
        {
            private GameObject resGo;
            private Image imgBg;
            private Image imgIcon;
            private Text txtName;
            private Text txtDesc;

            /// <summary>
            /// Reads components in sequence after Reset. imgBg is read first so that icon, name and
            /// description line up with the stored order.
            /// </summary>
            public BubbleTip(GameObject obj)
            {
                resGo = obj;
                UIRuntimeComponents runtimeCom = obj.GetComponent<UIRuntimeComponents>();
                runtimeCom.Reset();
                imgBg = runtimeCom.CurrentObject() as Image;
                imgIcon = runtimeCom.CurrentObject() as Image;
                txtName = runtimeCom.CurrentObject() as Text;
                txtDesc = runtimeCom.CurrentObject() as Text;
            }

            /// <summary>
            /// Turntable pieces get fixed text. For items, the name comes from the item config. The
            /// description is the config desc for the activity's own item or for a role item, and
            /// otherwise the formatted reward count followed by the config's noUnitName.
            /// </summary>
            public void SetData(AcSignInPieceItem piece, Vector3 pos)
            {
                if (piece.isTurnTable)
                {
                    GameCommon.LoadImage(imgIcon, PuzzleItem.turntable);
                    txtName.text = "轮盘游戏";
                    txtDesc.text = "旋转轮盘，获取大奖~";
                }
                else
                {
                    GameCommon.LoadImageByItemId(imgIcon, "item", piece.rewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var configItem, piece.rewards[0].itemId))
                    {
                        if (configItem.TryGetString(out var name, "name"))
                        {
                            txtName.text = name;
                        }
                        if (piece.rewards[0].itemId == Singleton<ActivityCollectionMgr>.Instance.activityItemId)
                        {
                            if (configItem.TryGetString(out var desc, "desc"))
                            {
                                txtDesc.text = desc;
                            }
                        }
                        else if (Singleton<DecorationMgr>.Instance.IsRoleItem(piece.rewards[0].itemId))
                        {
                            if (configItem.TryGetString(out var desc, "desc"))
                            {
                                txtDesc.text = desc;
                            }
                        }
                        else
                        {
                            if (configItem.TryGetString(out var unitName, "noUnitName"))
                            {
                                txtDesc.text = GameCommon.ConvertLongNum2DisplayStr(piece.rewards[0].count) + unitName;
                            }
                        }
                    }
                }
                // World position, so the popup appears over the clicked element whatever its
                // parent.
                resGo.transform.position = pos;
            }
        }

        private BubbleTip bubbleTip;
        private Coroutine giftCor;

        /// <summary>
        /// Overrides the base hook to cache UI references through InitUi.
        /// </summary>
        public override void initView()
        {
            base.initView();

            InitUi();
        }

        /// <summary>
        /// Assigns every UI field from successive CurrentObject calls after Reset. The order of
        /// these lines must match the object order stored on UIRuntimeComponents; moving or
        /// removing one shifts every field after it.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents runtimeCom = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeCom.Reset();

            objBg = runtimeCom.CurrentObject() as GameObject;
            objPuzzle = runtimeCom.CurrentObject() as GameObject;
            objClaimBtn = runtimeCom.CurrentObject() as GameObject;
            objClaim = runtimeCom.CurrentObject() as GameObject;
            objClaimGray = runtimeCom.CurrentObject() as GameObject;
            objUnlockBtn = runtimeCom.CurrentObject() as GameObject;
            objMask = runtimeCom.CurrentObject() as GameObject;
            objMaskPiece = runtimeCom.CurrentObject() as GameObject;
            txtTitleInfo = runtimeCom.CurrentObject() as Text;
            objBgGift = runtimeCom.CurrentObject() as GameObject;
            effGift = runtimeCom.CurrentObject() as GameObject;
            objRewards = runtimeCom.CurrentObject() as GameObject;
            txtRewardNum = runtimeCom.CurrentObject() as Text;
            imgRewardGift1 = runtimeCom.CurrentObject() as Image;
            objRewardGift2 = runtimeCom.CurrentObject() as GameObject;
            objRewardFinger = runtimeCom.CurrentObject() as GameObject;
            objFinished = runtimeCom.CurrentObject() as GameObject;

            objVipPanel = runtimeCom.CurrentObject() as GameObject;
            btnVipDetail = runtimeCom.CurrentObject() as Button;
            imgVipImg = runtimeCom.CurrentObject() as Image;
            txtVipInfo = runtimeCom.CurrentObject() as Text;

            txtLeftTime = runtimeCom.CurrentObject() as Text;
            txtNextClaimTime = runtimeCom.CurrentObject() as Text;
            objNextClaimTime = runtimeCom.CurrentObject() as GameObject;

            txtSmallRewardTarget = runtimeCom.CurrentObject() as Text;
            txtBigRewardTarget = runtimeCom.CurrentObject() as Text;
            imgSmallRewardItem1 = runtimeCom.CurrentObject() as Image;
            txtSmallRewardNum1 = runtimeCom.CurrentObject() as Text;
            btnSmallRewardPreview = runtimeCom.CurrentObject() as UISoundButton;
            btnSmallRewardClaim = runtimeCom.CurrentObject() as UISoundButton;
            objSmallRewardClaim = runtimeCom.CurrentObject() as GameObject;
            objSmallRewardClaimGray = runtimeCom.CurrentObject() as GameObject;
            imgBigRewardItem1 = runtimeCom.CurrentObject() as Image;
            txtBigRewardNum1 = runtimeCom.CurrentObject() as Text;
            imgBigRewardItem2 = runtimeCom.CurrentObject() as Image;
            txtBigRewardNum2 = runtimeCom.CurrentObject() as Text;
            btnBigRewardClaim = runtimeCom.CurrentObject() as UISoundButton;
            objBigRewardClaim = runtimeCom.CurrentObject() as GameObject;
            objBigRewardClaimGray = runtimeCom.CurrentObject() as GameObject;
            objBubbleTip = runtimeCom.CurrentObject() as GameObject;
            imgSmallRewardBg1 = runtimeCom.CurrentObject() as Image;
            imgBigRewardBg1 = runtimeCom.CurrentObject() as Image;
            imgBigRewardBg2 = runtimeCom.CurrentObject() as Image;
        }

        /// <summary>
        /// 为需要进行缩放按钮注册监听后续还可以添加其他的功能
        /// </summary>
        private void RegisterButton()
        {
            // ButtonList is replaced by the component's own list, not copied, so clearing it in
            // UnRegisterButton also empties the component's list.
            UIRuntimeComponents runtimeCom = gameObject.GetComponent<UIRuntimeComponents>();

            ButtonList = runtimeCom.ButtonList;
            // Backwards iteration lets a handler remove entries from this same list without
            // skipping any.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Removing from the end keeps the indices still to be visited valid while
        /// RemoveButtonListener shrinks the list.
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

        /// <summary>
        /// Clearing existing listeners before adding OnButtonClick means repeated registration
        /// still leaves exactly one handler. The Contains check keeps the list free of duplicates.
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

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        #region unity生命周期

        /// <summary>
        /// The report event is sent before base.Awake. InitView needs the fields set by InitUi, and
        /// RegisterButton runs after it.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(EventID.UTV2DayReport, "huodong_qiandao");
            base.Awake();

            InitView();

            RegisterButton();
        }

        /// <summary>
        /// Every enable rebuilds the view from the current puzzleInfo.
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
        /// Sends the matching report value for leaving the window and detaches button listeners
        /// after the base teardown.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(EventID.UTV2DayReport, "hall");
            base.OnDestroy();

            UnRegisterButton();
        }

        #endregion

        #region 界面事件监听

        /// <summary>
        /// 放到当前view的OnAddListener里面需要做监听的view会自动添加注销
        /// </summary>
        public override void OnAddListener()
        {
            // UpdatePuzzleInfo is the refresh entry point for piece data. AcSignInUnlockInfo
            // passes an object payload, which UnlockAllPieces expects to be an AcSignInUnlock.
            EventCenter.Instance.Register(EventID.AcSignInPieceInfo, new EventCenter.EventNoneHandler(UpdatePuzzleInfo));
            EventCenter.Instance.Register(EventID.AcSignInUnlockInfo, new EventCenter.EventObjectHandler(UnlockAllPieces));
            EventCenter.Instance.Register(EventID.GuideAction2, new EventCenter.EventNoneHandler(GuideAction2));
            EventCenter.Instance.Register(EventID.GuideAction3, new EventCenter.EventNoneHandler(GuideAction3));
            EventCenter.Instance.Register(EventID.GuideEnd, new EventCenter.EventNoneHandler(GuideEnd));
            EventCenter.Instance.Register(EventID.OnTurntableShow, new EventCenter.EventNoneHandler(OnTurntableShow));
            EventCenter.Instance.Register(EventID.OnTurntableHide, new EventCenter.EventNoneHandler(OnTurntableHide));
        }

        /// <summary>
        /// 已经在OnAddListener里面添加了监听当前view的所有监听都会在OnRemoveListener里面被注销
        /// </summary>
        public override void OnRemoveListener()
        {
            // Fresh delegate instances still unregister correctly, because C# delegates compare
            // equal when they have the same target and method.
            EventCenter.Instance.Unregister(EventID.AcSignInPieceInfo, new EventCenter.EventNoneHandler(UpdatePuzzleInfo));
            EventCenter.Instance.Unregister(EventID.AcSignInUnlockInfo, new EventCenter.EventObjectHandler(UnlockAllPieces));
            EventCenter.Instance.Unregister(EventID.GuideAction2, new EventCenter.EventNoneHandler(GuideAction2));
            EventCenter.Instance.Unregister(EventID.GuideAction3, new EventCenter.EventNoneHandler(GuideAction3));
            EventCenter.Instance.Unregister(EventID.GuideEnd, new EventCenter.EventNoneHandler(GuideEnd));
            EventCenter.Instance.Unregister(EventID.OnTurntableShow, new EventCenter.EventNoneHandler(OnTurntableShow));
            EventCenter.Instance.Unregister(EventID.OnTurntableHide, new EventCenter.EventNoneHandler(OnTurntableHide));
        }

        #endregion

        #region 界面事件处理

        /// <summary>
        /// Builds PuzzleItems for every child of objPuzzle. The lambda captures the item declared
        /// inside the loop, so each one reports itself to OnPieceClick. The rest of the method
        /// attaches the click handlers for the background, gift, VIP and reward elements.
        /// </summary>
        public void InitView()
        {
            for (int i = 0; i < objPuzzle.transform.childCount; i++)
            {
                var item = new PuzzleItem(objPuzzle.transform.GetChild(i).gameObject);
                item.onClick = () => OnPieceClick(item);
                puzzleItems.Add(item);
            }
            maskPiece = new PuzzleItem(objMaskPiece);
            maskDesc = objMaskPiece.transform.Find("desc") as RectTransform;

            EventTriggerListener.GetListener(objBg).onPointerClick += OnbgClicked;
            EventTriggerListener.GetListener(objBgGift).onPointerClick += OnbgGiftClicked;
            EventTriggerListener.GetListener(imgRewardGift1.gameObject).onPointerClick += OnRewardGiftClicked;

            btnVipDetail.onClick.AddListener(OnbtnVipDetailClicked);

            // Path lookup: these throw at startup if the Top hierarchy is renamed.
            btnClose = transform.Find("BgRoot/Top/btnClose").gameObject;
            btnHelp = transform.Find("BgRoot/Top/btnHelp").gameObject;
            rtClaimBtn = objClaimBtn.transform as RectTransform;
            rtUnlockBtn = objUnlockBtn.transform as RectTransform;

            // The two trailing true arguments are passed through to UISoundButton.AddListener
            // unchanged.
            btnSmallRewardPreview.AddListener(OnbtnSmallRewardPreviewClicked, true, true);
            btnSmallRewardClaim.AddListener(OnbtnSmallRewardClaimClicked, true, true);
            btnBigRewardClaim.AddListener(OnbtnBigRewardClaimClicked, true, true);

            // The tip wrapper must exist before any piece or reward click can reach bubbleTip.
            bubbleTip = new BubbleTip(objBubbleTip);
            EventTriggerListener.GetListener(imgSmallRewardBg1.gameObject).onPointerClick += OnSmallRewardBg1Clicked;
            EventTriggerListener.GetListener(imgBigRewardBg1.gameObject).onPointerClick += OnBigRewardBg1Clicked;
            EventTriggerListener.GetListener(imgBigRewardBg2.gameObject).onPointerClick += OnBigRewardBg2Clicked;
        }

        /// <summary>
        /// Refreshes pieces and reward panels, then sets the VIP bonus text, VIP icon, big-reward
        /// gift icon and the remaining-time countdown. It runs on every enable.
        /// </summary>
        public void SetView()
        {
            UpdatePuzzleInfo();

            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 1)
            {
                GameCommon.ShowTips("别忘记收集右侧奖励~");
            }

            int pride = MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel;
            // vipRewardK is indexed by privilege level, so it needs an entry for every level
            // RedPointMgr can report. Level 3 shows vipRewardK[3] and loads vip_icon_3.png.
            txtVipInfo.text = string.Format("特权加赠<color=#FAEC5D>{0}%</color>", Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.vipRewardK[pride]);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync($"UI/Atlas/privilege/vip_icon_{pride}.png", typeof(Sprite), (obj) =>
            {
                this.imgVipImg.sprite = obj as Sprite;
            }, true);
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string path, Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigReward[0].itemId, "imagePath"))
            {
                // The gift image is transparent until its sprite arrives, so the old sprite never
                // shows.
                imgRewardGift1.color = Color.clear;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                {
                    imgRewardGift1.sprite = obj as Sprite;
                    imgRewardGift1.color = Color.white;
                }, true);
            }

            // A new countdown coroutine starts on each call.
            StartCoroutine(GameCommon.IELeftTimeCountdown(txtLeftTime, Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.leftTime, "剩余时间：", ""));
        }

        /// <summary>
        /// Rebuilds the whole view from puzzleInfo. It counts collected pieces (state 2), locally
        /// promotes the reward states to claimable when their targets are met, then sets the claim,
        /// unlock, title and reward widgets. info.pieces must have at least as many entries as
        /// puzzleItems, and bigReward needs two entries and smallReward one.
        /// </summary>
        private void UpdatePuzzleInfo()
        {
            var info = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;

            bool isCollected = true;
            int curPieceCountNum = 0;
            for (int i = 0; i < puzzleItems.Count; i++)
            {
                puzzleItems[i].SetData(info.pieces[i], i);
                if (info.pieces[i].state < 2)
                {
                    isCollected = false;
                }
                else
                {
                    ++curPieceCountNum;
                }
            }
            // Five collected pieces make curPieceId 5, the value the next claim request sends.
            curPieceId = curPieceCountNum;

            // These lines write back to the shared info object. Claim buttons and handlers
            // elsewhere read the raised states before the server reports them.
            if (isCollected && info.bigRewardState == 0)
            {
                info.bigRewardState = 1;
            }
            if (curPieceCountNum >= info.smallRewardTarget && info.smallRewardState == 0)
            {
                info.smallRewardState = 1;
            }

            // Once the big reward is claimable or claimed, the daily claim button is hidden for
            // good.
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
                    // Started only once, because corNextClaimTime is never cleared.
                    if (corNextClaimTime == null)
                    {
                        corNextClaimTime = StartCoroutine(IENextClaimTimeCountdown());
                    }
                }
            }

            // The claim button moves left to make room when the paid unlock-all option is shown.
            if (info.canPayToUnlockAll && !isCollected)
            {
                objUnlockBtn.SetActiveEx(true);
                rtClaimBtn.anchoredPosition = new Vector2(-410, -275);
            }
            else
            {
                objUnlockBtn.SetActiveEx(false);
                rtClaimBtn.anchoredPosition = new Vector2(-255, -275);
            }

            txtRewardNum.text = info.bigReward[1].count.ToString();
            if (info.bigRewardState == 0)
            {
                // Progress is shown against a fixed total of 21, while the big-reward target text
                // below uses puzzleItems.Count.
                txtTitleInfo.text = $"收集 {curPieceCountNum}/{21} 块拼图获得";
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

            // The displayed progress is capped at 10 regardless of smallRewardTarget: with 14
            // collected and a target of 10, it reads (10/10).
            txtSmallRewardTarget.text = $"累计签到{info.smallRewardTarget}次（{(curPieceCountNum > 10 ? 10 : curPieceCountNum)}/{info.smallRewardTarget}）";
            GameCommon.LoadItemQualityBgByItemId(imgSmallRewardBg1, info.smallReward[0].itemId, info.smallReward[0].count);
            GameCommon.LoadImageByItemId(imgSmallRewardItem1, "item", info.smallReward[0].itemId, "imagePath");
            txtBigRewardTarget.text = $"累计签到{puzzleItems.Count}次（{curPieceCountNum}/{puzzleItems.Count}）";
            GameCommon.LoadItemQualityBgByItemId(imgBigRewardBg1, info.bigReward[0].itemId, info.bigReward[0].count);
            GameCommon.LoadItemQualityBgByItemId(imgBigRewardBg2, info.bigReward[1].itemId, info.bigReward[1].count);
            GameCommon.LoadImageByItemId(imgBigRewardItem1, "item", info.bigReward[0].itemId, "imagePath");
            GameCommon.LoadImageByItemId(imgBigRewardItem2, "item", info.bigReward[1].itemId, "imagePath");
            txtBigRewardNum1.text = GameCommon.ConvertLongNum2DisplayStrStore(info.bigReward[0].count);
            txtBigRewardNum2.text = GameCommon.ConvertLongNum2DisplayStrStore(info.bigReward[1].count);
            // States 0 and 2 both show the gray button. Only 1 enables claiming.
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

            // Any refresh closes an open tip, since it may describe data that just changed.
            objBubbleTip.SetActiveEx(false);
        }

        /// <summary>
        /// Runs the base handling first, then ignores null buttons and buttons whose HasBeenClicked
        /// check returns true, before dispatching on eventID.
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
                // Closing also asks AmusementParkMgr to refresh its entrance info.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityPuzzleView316>(true);
                Singleton<AmusementParkMgr>.Instance.ReqAmusementParkEntranceInfo();
            }
            else if (mButton.eventID == (int)MButtonEventID.btnHelp)
            {
                Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("qianDaohaoli");
                string[] param = new string[] { "card1", "rule" };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", param);
            }
            else if (mButton.eventID == (int)MButtonEventID.btnClaim)
            {
                if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive)
                {
                    // Sends the collected count, not a chosen piece, as the piece id.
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
                string[] param = new string[] { "card1", "fast" };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", param);
            }
        }

        /// <summary>
        /// A piece in state 0 shows its tip. A piece in state 1 is claimed when today's claim is
        /// open and otherwise shows its tip. A collected piece only closes the tip. Like the claim
        /// button, a state-1 claim sends curPieceId rather than the clicked piece's index.
        /// </summary>
        private void OnPieceClick(PuzzleItem item)
        {
            var mInfo = item.pieceItem;
            if (mInfo.state == 0)
            {
                bubbleTip.SetData(mInfo, item.GetTransform().position);
                objBubbleTip.SetActiveEx(true);
            }
            else if (mInfo.state == 1)
            {
                if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive)
                {
                    Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInPieceRewardVo(curPieceId);
                }
                else
                {
                    bubbleTip.SetData(mInfo, item.GetTransform().position);
                    objBubbleTip.SetActiveEx(true);
                }
            }
            else if (mInfo.state == 2)
            {
                objBubbleTip.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Builds a throwaway piece with one reward so BubbleTip can describe the small reward,
        /// then shows the tip at that icon.
        /// </summary>
        private void OnSmallRewardBg1Clicked(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            AcSignInInfo tVo = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;

            AcSignInPieceItem signInPieceItem = new AcSignInPieceItem();
            signInPieceItem.isTurnTable = false;
            signInPieceItem.rewards = new List<RewardItem>();
            signInPieceItem.rewards.Add(new RewardItem(tVo.smallReward[0].itemId, tVo.smallReward[0].count));
            bubbleTip.SetData(signInPieceItem, imgSmallRewardBg1.transform.position);
            objBubbleTip.SetActiveEx(true);
        }

        /// <summary>
        /// Same as the small-reward handler, using bigReward[0].
        /// </summary>
        private void OnBigRewardBg1Clicked(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            AcSignInInfo tVo = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;

            AcSignInPieceItem signInPieceItem = new AcSignInPieceItem();
            signInPieceItem.isTurnTable = false;
            signInPieceItem.rewards = new List<RewardItem>();
            signInPieceItem.rewards.Add(new RewardItem(tVo.bigReward[0].itemId, tVo.bigReward[0].count));
            bubbleTip.SetData(signInPieceItem, imgBigRewardBg1.transform.position);
            objBubbleTip.SetActiveEx(true);
        }

        /// <summary>
        /// Same as above, using bigReward[1].
        /// </summary>
        private void OnBigRewardBg2Clicked(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            AcSignInInfo tVo = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;

            AcSignInPieceItem signInPieceItem = new AcSignInPieceItem();
            signInPieceItem.isTurnTable = false;
            signInPieceItem.rewards = new List<RewardItem>();
            signInPieceItem.rewards.Add(new RewardItem(tVo.bigReward[1].itemId, tVo.bigReward[1].count));
            bubbleTip.SetData(signInPieceItem, imgBigRewardBg2.transform.position);
            objBubbleTip.SetActiveEx(true);
        }

        /// <summary>
        /// Tapping the background dismisses the tip.
        /// </summary>
        private void OnbgClicked(GameObject go, PointerEventData eventData)
        {
            objBubbleTip.SetActiveEx(false);
        }

        /// <summary>
        /// Handler for the unlock-all result: it casts the payload to AcSignInUnlock and passes its
        /// pieces and rewards to the unlock coroutine.
        /// </summary>
        private void UnlockAllPieces(object result)
        {
            var tVo = result as AcSignInUnlock;
            StartCoroutine(IEUnlockAllPieces(tVo.unlockPieces, tVo.rewards));
            string[] param = new string[] { "card1", "fast" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", param);
        }

        /// <summary>
        /// Refreshes the view, waits one frame, then opens the reward popup with the given rewards
        /// and a callback that calls CheckTurntablePieces.
        /// </summary>
        private System.Collections.IEnumerator IEUnlockAllPieces(List<int> pieces, List<RewardItem> rewards)
        {
            foreach (var p in pieces)
            {
            }
            UpdatePuzzleInfo();
            yield return null;
            Singleton<ActivityCollectionMgr>.Instance.OpenRewardPopup(rewards, () =>
            {
                Singleton<ActivityPuzzleMgr>.Instance.CheckTurntablePieces();
            }, 3f);
        }

        /// <summary>
        /// Toggles the second gift panel. Each time it opens, any running hide timer is stopped and
        /// a new one starts, so an older timer cannot close it early.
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
            string[] param = new string[] { "card1", "mysterious" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", param);
        }

        /// <summary>
        /// Hides the panel three seconds after it was last opened.
        /// </summary>
        private System.Collections.IEnumerator IEHideRewardGift2()
        {
            yield return new WaitForSeconds(3);
            objRewardGift2.SetActiveEx(false);
        }

        /// <summary>
        /// Tapping the gift claims the big reward only when it is claimable (state 1); otherwise
        /// nothing happens.
        /// </summary>
        private void OnbgGiftClicked(GameObject go, PointerEventData eventData)
        {
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 1)
            {
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInBigRewardVo();
            }
        }

        /// <summary>
        /// Simulates a click on the first piece, so puzzleItems must not be empty.
        /// </summary>
        private void GuideAction2()
        {
            puzzleItems[0].onClick?.Invoke();
        }

        private void GuideAction3()
        {
        }

        private void GuideEnd()
        {
        }

        /// <summary>
        /// The bonus list is assigned inside the open callback before InitContent, which needs it.
        /// </summary>
        private void OnbtnVipDetailClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>((view) => {
                UITurntableGameDetailView tView = view as UITurntableGameDetailView;
                tView.vipBonusList = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.vipRewardK;
                tView.InitContent();
            });

            string[] param = new string[] { "card1", "vip" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", param);
        }

        private void OnbtnSmallRewardPreviewClicked()
        {
            GameCommon.PreviewRole(Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallReward[0].itemId);
        }

        /// <summary>
        /// Only state 1 sends the request. States 0 and 2 show a tip.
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
        /// Mirrors the small-reward handler for bigRewardState.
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
        /// Reads tomorrowCountdown once, treated as seconds, and counts down in 60-second steps.
        /// From 150 it shows 150, then 90, then 30; the next value, -30, ends the loop and the last
        /// text stays. Later changes to puzzleInfo do not reach this copy.
        /// </summary>
        private System.Collections.IEnumerator IENextClaimTimeCountdown()
        {
            var leftTime = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.tomorrowCountdown;
            while (leftTime > 0)
            {
                txtNextClaimTime.text = GameCommon.FormatTimeByHHMM(leftTime, false) + "后可领取";
                yield return new WaitForSeconds(60);
                leftTime -= 60;
            }
        }

        /// <summary>
        /// Hides close and help while the turntable is shown.
        /// </summary>
        private void OnTurntableShow()
        {
            btnClose.SetActiveEx(false);
            btnHelp.SetActiveEx(false);
        }

        /// <summary>
        /// Restores close and help when the turntable is hidden.
        /// </summary>
        private void OnTurntableHide()
        {
            btnClose.SetActiveEx(true);
            btnHelp.SetActiveEx(true);
        }

        #endregion
    }
}
