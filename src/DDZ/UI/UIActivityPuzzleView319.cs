/*
 * Runs a sign-in jigsaw activity window with a grid of pieces, a daily claim button, an unlock-all
 * button, a small reward, a two-item big reward, a VIP bonus line and two countdowns. All data
 * comes from ActivityPuzzleMgr's puzzleInfo. UpdatePuzzleInfo reads it, promotes reward states
 * once their targets are met, pushes each piece into a PuzzleItem and switches every claim marker.
 * It runs on each enable and on the manager's update event. Taps either send a request through the
 * manager or place the shared BubbleTip beside the tapped element. InitView must run before any
 * refresh, because it builds the puzzleItems list that refreshes walk.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    /// <summary>
    /// Opened and closed through DDZUIMgr. While it exists it reports the scene name
    /// "huodong_qiandao", and it switches back to "hall" when destroyed.
    /// </summary>
    public class UIActivityPuzzleView319 : UIBaseView
    {
        #region 组件
        [Header("拼图区")]
        // 拼图界面背景
        public GameObject objBg;
        // 拼图区
        public GameObject objPuzzle;
        // 领取区
        public GameObject objClaimBtn;
        // 可领取标记
        public GameObject objClaim;
        // 不可领取标记
        public GameObject objClaimGray;
        // 解锁全部按钮
        public GameObject objUnlockBtn;
        // 解锁拼图遮罩
        public GameObject objMask;
        // 解锁的拼图块
        public GameObject objMaskPiece;
        // 标题title
        public Text txtTitleInfo;
        [Header("大奖预览")]
        // 大奖预览背景
        public GameObject objBgGift;
        // 粒子
        public GameObject effGift;
        // 大奖奖品
        public GameObject objRewards;
        // 好友互动数量
        public Text txtRewardNum;
        // 大奖奖品图片
        public Image imgRewardGift1;
        // 大奖奖品图片2
        public GameObject objRewardGift2;
        // 大奖预览手指图片
        public GameObject objRewardFinger;
        // 领取完成
        public GameObject objFinished;
        [Header("vip区域")]
        public GameObject objVipPanel;
        /// <summary>
        /// Opens the VIP detail window with the activity's per-level bonus table.
        /// </summary>
        public Button btnVipDetail;
        public Image imgVipImg;
        public Text txtVipInfo;
        [Header("倒计时区域")]
        // 活动剩余时间
        public Text txtLeftTime;
        // 明日可领取time
        public Text txtNextClaimTime;
        // 明日可领取
        public GameObject objNextClaimTime;
        [Header("奖励区域")]
        public Text txtSmallRewardTarget;
        /// <summary>
        /// Caption for the big reward's progress, counted against the number of puzzle pieces.
        /// </summary>
        public Text txtBigRewardTarget;
        // 小奖图1
        public Image imgSmallRewardItem1;
        // 小奖数量1
        public Text txtSmallRewardNum1;
        // 小奖预览
        public UISoundButton btnSmallRewardPreview;
        // 小奖领取
        public UISoundButton btnSmallRewardClaim;
        // 小奖可领取
        public GameObject objSmallRewardClaim;
        // 小奖不可领取
        public GameObject objSmallRewardClaimGray;
        // 大奖图1
        public Image imgBigRewardItem1;
        // 大奖数量1
        public Text txtBigRewardNum1;
        // 大奖图2
        public Image imgBigRewardItem2;
        // 大奖数量2
        public Text txtBigRewardNum2;
        // 大奖领取
        public UISoundButton btnBigRewardClaim;
        // 大奖可领取
        public GameObject objBigRewardClaim;
        // 大奖不可领取
        public GameObject objBigRewardClaimGray;
        [Header("气泡")]
        // 奖励说明tip
        public GameObject objBubbleTip;
        // 奖励1背景框
        public Image imgSmallRewardBg1;
        // 大奖1背景框
        public Image imgBigRewardBg1;
        // 大奖2背景框
        public Image imgBigRewardBg2;
        // 奖励1名字
        public Text txtItem1Name;
        #endregion

        #region 内部参数
        /// <summary>
        /// Looked up by path under BgRoot/Top in InitView and hidden while a turntable is on
        /// screen.
        /// </summary>
        private GameObject btnClose;
        private GameObject btnHelp;
        /// <summary>
        /// Moved sideways in UpdatePuzzleInfo depending on whether the unlock-all button is shown.
        /// </summary>
        private RectTransform rtClaimBtn;
        private RectTransform rtUnlockBtn;
        /// <summary>
        /// Wraps objMaskPiece in the same PuzzleItem logic that the grid pieces use.
        /// </summary>
        private PuzzleItem maskPiece;
        private RectTransform maskDesc;
        /// <summary>
        /// Handle of the running next-claim countdown. A non-null value blocks UpdatePuzzleInfo
        /// from starting a second one.
        /// </summary>
        private Coroutine corNextClaimTime;
        private BubbleTip bubbleTip;
        /// <summary>
        /// Handle of the timer that hides objRewardGift2, kept so that a new tap can cancel the old
        /// timer.
        /// </summary>
        private Coroutine giftCor;
        /// <summary>
        /// Buttons routed to OnButtonClick. It is replaced by the UIRuntimeComponents list in
        /// RegisterButton and emptied in UnRegisterButton.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// One wrapper per child of objPuzzle, in child order. Entry i is paired with
        /// puzzleInfo.pieces[i].
        /// </summary>
        private List<PuzzleItem> puzzleItems = new List<PuzzleItem>();
        #endregion
        /// <summary>
        /// Number of pieces whose state is Collected or higher, recounted by UpdatePuzzleInfo. It
        /// is sent as the piece id in daily claim requests, so with 5 collected pieces a claim
        /// sends 5. It stays -1 until the first refresh.
        /// </summary>
        private int curPieceId = -1;
        #region 注册按钮点击事件
        /// <summary>
        /// Compared with MButton.eventID in OnButtonClick. Values are btnClose = 1, btnHelp = 2,
        /// btnClaim = 3 and btnUnlock = 4, so the ids set on the buttons must use these numbers.
        /// </summary>
        private enum MButtonEventID
        {
            btnClose = 1,
            btnHelp,
            btnClaim,
            btnUnlock
        }
        #endregion
        #region 界面初始化
        /// <summary>
        /// Calls the base initialisation first, then rebinds the serialized fields through InitUi.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Calls Reset and then a run of CurrentObject calls, which fills the fields in one fixed
        /// sequence. Adding, removing or reordering a line here must match the objects held by
        /// UIRuntimeComponents. An entry of the wrong type becomes null through the as cast, and
        /// InitView or UpdatePuzzleInfo will fail on it later.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            objBg = uiRuntimeComponents.CurrentObject() as GameObject;
            objPuzzle = uiRuntimeComponents.CurrentObject() as GameObject;
            objClaimBtn = uiRuntimeComponents.CurrentObject() as GameObject;
            objClaim = uiRuntimeComponents.CurrentObject() as GameObject;
            objClaimGray = uiRuntimeComponents.CurrentObject() as GameObject;
            objUnlockBtn = uiRuntimeComponents.CurrentObject() as GameObject;
            objMask = uiRuntimeComponents.CurrentObject() as GameObject;
            objMaskPiece = uiRuntimeComponents.CurrentObject() as GameObject;
            txtTitleInfo = uiRuntimeComponents.CurrentObject() as Text;
            objBgGift = uiRuntimeComponents.CurrentObject() as GameObject;
            effGift = uiRuntimeComponents.CurrentObject() as GameObject;
            objRewards = uiRuntimeComponents.CurrentObject() as GameObject;
            txtRewardNum = uiRuntimeComponents.CurrentObject() as Text;
            imgRewardGift1 = uiRuntimeComponents.CurrentObject() as Image;
            objRewardGift2 = uiRuntimeComponents.CurrentObject() as GameObject;
            objRewardFinger = uiRuntimeComponents.CurrentObject() as GameObject;
            objFinished = uiRuntimeComponents.CurrentObject() as GameObject;
            objVipPanel = uiRuntimeComponents.CurrentObject() as GameObject;
            btnVipDetail = uiRuntimeComponents.CurrentObject() as Button;
            imgVipImg = uiRuntimeComponents.CurrentObject() as Image;
            txtVipInfo = uiRuntimeComponents.CurrentObject() as Text;
            txtLeftTime = uiRuntimeComponents.CurrentObject() as Text;
            txtNextClaimTime = uiRuntimeComponents.CurrentObject() as Text;
            objNextClaimTime = uiRuntimeComponents.CurrentObject() as GameObject;
            txtSmallRewardTarget = uiRuntimeComponents.CurrentObject() as Text;
            txtBigRewardTarget = uiRuntimeComponents.CurrentObject() as Text;
            imgSmallRewardItem1 = uiRuntimeComponents.CurrentObject() as Image;
            txtSmallRewardNum1 = uiRuntimeComponents.CurrentObject() as Text;
            btnSmallRewardPreview = uiRuntimeComponents.CurrentObject() as UISoundButton;
            btnSmallRewardClaim = uiRuntimeComponents.CurrentObject() as UISoundButton;
            objSmallRewardClaim = uiRuntimeComponents.CurrentObject() as GameObject;
            objSmallRewardClaimGray = uiRuntimeComponents.CurrentObject() as GameObject;
            imgBigRewardItem1 = uiRuntimeComponents.CurrentObject() as Image;
            txtBigRewardNum1 = uiRuntimeComponents.CurrentObject() as Text;
            imgBigRewardItem2 = uiRuntimeComponents.CurrentObject() as Image;
            txtBigRewardNum2 = uiRuntimeComponents.CurrentObject() as Text;
            btnBigRewardClaim = uiRuntimeComponents.CurrentObject() as UISoundButton;
            objBigRewardClaim = uiRuntimeComponents.CurrentObject() as GameObject;
            objBigRewardClaimGray = uiRuntimeComponents.CurrentObject() as GameObject;
            objBubbleTip = uiRuntimeComponents.CurrentObject() as GameObject;
            imgSmallRewardBg1 = uiRuntimeComponents.CurrentObject() as Image;
            imgBigRewardBg1 = uiRuntimeComponents.CurrentObject() as Image;
            imgBigRewardBg2 = uiRuntimeComponents.CurrentObject() as Image;
            txtItem1Name = uiRuntimeComponents.CurrentObject() as Text;
        }
        #endregion

        #region 常规入口
        /// <summary>
        /// Takes the button list from UIRuntimeComponents and attaches OnButtonClick to each
        /// button. The loop runs from the end, and AddButtonListener skips buttons that are already
        /// in the list, so no duplicates are added.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents uiRC = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiRC.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Walks backwards because RemoveButtonListener removes each button from ButtonList during
        /// the loop. A forward loop would skip every second entry.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 给按钮添加监听
        /// </summary>
        /// <param name="mButton">对应的MButton。</param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // Keeps one entry per button, so repeated registration cannot make UnRegisterButton
            // miss a button.
            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }

            // Removing all listeners first means each registration leaves exactly one
            // OnButtonClick handler, however often it is called.
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        /// <summary>
        /// 移除按钮监听
        /// </summary>
        /// <param name="mButton">对应的MButton。</param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }

        /// <summary>
        /// Reports the scene name before base.Awake. InitView must come before RegisterButton and
        /// before any refresh, because the puzzle wrappers and click hooks are created there.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_qiandao");
            base.Awake();
            InitView();
            RegisterButton();
        }

        /// <summary>
        /// Each enable redraws everything from puzzleInfo and starts a fresh activity countdown.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Disabling stops this view's coroutines, so the next enable must start the countdown again.
            corNextClaimTime = null;
        }

        /// <summary>
        /// Restores the hall scene name and detaches the registered buttons from OnButtonClick.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            base.OnDestroy();
            UnRegisterButton();
        }

        /// <summary>
        /// Subscribes to the manager's puzzle events. Unlock-all is the only one that carries a
        /// payload, an AcSignInUnlock.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_UPDATEINFO, new EventCenter.EventNoneHandler(UpdatePuzzleInfo));
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_UNLOCKALL, new EventCenter.EventObjectHandler(UnlockAllPieces));
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_GUIDEACTION2, new EventCenter.EventNoneHandler(GuideAction2));
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_GUIDEACTION3, new EventCenter.EventNoneHandler(GuideAction3));
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_GUIDEEND, new EventCenter.EventNoneHandler(GuideEnd));
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_TURNTABLESHOW, new EventCenter.EventNoneHandler(OnTurntableShow));
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_TURNTABLEHIDE, new EventCenter.EventNoneHandler(OnTurntableHide));
        }

        /// <summary>
        /// Unsubscribes with new delegates built from the same methods. Delegates with the same
        /// target and method compare equal, so each handler registered above is removed.
        /// </summary>
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_UPDATEINFO, new EventCenter.EventNoneHandler(UpdatePuzzleInfo));
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_UNLOCKALL, new EventCenter.EventObjectHandler(UnlockAllPieces));
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_GUIDEACTION2, new EventCenter.EventNoneHandler(GuideAction2));
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_GUIDEACTION3, new EventCenter.EventNoneHandler(GuideAction3));
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_GUIDEEND, new EventCenter.EventNoneHandler(GuideEnd));
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_TURNTABLESHOW, new EventCenter.EventNoneHandler(OnTurntableShow));
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_TURNTABLEHIDE, new EventCenter.EventNoneHandler(OnTurntableHide));
        }
        #endregion
        #region 初始化
        /// <summary>
        /// Wraps every child of objPuzzle in a PuzzleItem, in child order, and hooks the
        /// background, gift, VIP, reward and bubble handlers. The number of children fixes how many
        /// entries of puzzleInfo.pieces are read. Each hook is added with +=, so a second call
        /// would attach every handler twice.
        /// </summary>
        public void InitView()
        {
            // 拼图
            for (int i = 0; i < objPuzzle.transform.childCount; i++)
            {
                PuzzleItem item = new PuzzleItem(objPuzzle.transform.GetChild(i).gameObject);
                // Each lambda captures its own item, declared inside the loop, so every piece
                // reports itself to OnPieceClick.
                item.onClick = () => OnPieceClick(item);
                puzzleItems.Add(item);
            }

            // 遮罩解锁拼图块
            maskPiece = new PuzzleItem(objMaskPiece);
            // Looked up by name, so it is null when objMaskPiece has no child called "desc".
            maskDesc = objMaskPiece.transform.Find("desc") as RectTransform;
            // bind click event
            EventTriggerListener.GetListener(objBg).onPointerClick += OnbgClicked;
            EventTriggerListener.GetListener(objBgGift).onPointerClick += OnbgGiftClicked;
            EventTriggerListener.GetListener(imgRewardGift1.gameObject).onPointerClick += OnRewardGiftClicked;

            btnVipDetail.onClick.AddListener(OnbtnVipDetailClicked);
            // These paths are fixed and throw if the hierarchy under BgRoot/Top changes.
            btnClose = transform.Find("BgRoot/Top/btnClose").gameObject;
            btnHelp = transform.Find("BgRoot/Top/btnHelp").gameObject;
            rtClaimBtn = objClaimBtn.transform as RectTransform;
            rtUnlockBtn = objUnlockBtn.transform as RectTransform;
            btnSmallRewardPreview.AddListener(OnbtnSmallRewardPreviewClicked);
            btnSmallRewardClaim.AddListener(OnbtnSmallRewardClaimClicked);
            btnBigRewardClaim.AddListener(OnbtnBigRewardClaimClicked);
            bubbleTip = new BubbleTip(objBubbleTip);
            EventTriggerListener.GetListener(imgSmallRewardBg1.gameObject).onPointerClick += OnSmallRewardBg1Clicked;
            EventTriggerListener.GetListener(imgBigRewardBg1.gameObject).onPointerClick += OnBigRewardBg1Clicked;
            EventTriggerListener.GetListener(imgBigRewardBg2.gameObject).onPointerClick += OnBigRewardBg2Clicked;
        }
        /// <summary>
        /// Refreshes the grid and markers first, then reminds the player about an unclaimed big
        /// reward. It also fills the VIP line, loads the VIP icon and big-reward picture
        /// asynchronously, and starts the activity countdown.
        /// </summary>
        public void SetView()
        {
            UpdatePuzzleInfo();
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == (int)CollectState.CanCollect)
            {
                GameCommon.ShowTips(string.Format("别忘记收集右侧奖励~"));
            }

            int vipLevel = MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel;
            // vipRewardK is indexed by the player's privilege level, so it needs an entry for
            // every possible level. For example, level 2 with vipRewardK[2] = 15 shows "特权加赠15%"
            // with the number coloured.
            txtVipInfo.text = string.Format("特权加赠<color=#FAEC5D>{0}%</color>", Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.vipRewardK[vipLevel]);

            // The icon file name is built from the level, so level 3 loads vip_icon_3.png.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(string.Format("UI/Atlas/privilege/vip_icon_{0}.png", vipLevel), typeof(Sprite),
           delegate (Object obj)
           {
               imgVipImg.sprite = obj as Sprite;
           });
            string imagePath;
            // The picture is shown only when the item config has an imagePath for the first
            // big-reward item. Otherwise imgRewardGift1 keeps its current sprite and colour.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath, Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigReward[0].itemId, "imagePath"))
            {
                // Made transparent until the async load returns, so no stale sprite shows while it
                // loads. The callback restores full white.
                imgRewardGift1.color = Color.clear;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(imagePath, typeof(Sprite),
                delegate (Object obj)
                {
                    imgRewardGift1.sprite = obj as Sprite;
                    imgRewardGift1.color = Color.white;
                });
            }

            // Started on every enable. Deactivation stops it, so only one copy runs.
            StartCoroutine(GameCommon.IELeftTimeCountdown(txtLeftTime, Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.leftTime, "剩余时间：", ""));
        }

        /// <summary>
        /// Rebuilds the whole view from puzzleInfo, which must have at least as many pieces as
        /// there are puzzle items, at least one smallReward entry and at least two bigReward
        /// entries. It also writes CanCollect back into the shared info when a reward target has
        /// been reached but the server state still says NotArrived. Both the refresh event and the
        /// unlock-all routine run it.
        /// </summary>
        private void UpdatePuzzleInfo()
        {
            var info = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;
            bool allPieceDone = true;
            int curPiecesState = 0;
            for (int i = 0; i < puzzleItems.Count; i++)
            {
                // The piece's index is passed so that the PuzzleItem can print a 1-based label.
                puzzleItems[i].SetData(info.pieces[i], i);
                // Any state below Collected counts as unfinished. For example, 21 pieces with 20
                // collected leaves allPieceDone false and curPiecesState 20.
                if (info.pieces[i].state < (int)PieceState.Collected)
                {
                    allPieceDone = false;
                }
                else
                {
                    curPiecesState++;
                }
            }
            curPieceId = curPiecesState;
            // Marks the big reward claimable locally once every piece is collected. It only
            // upgrades from NotArrived and never overrides Collected.
            if (allPieceDone && info.bigRewardState == (int)CollectState.NotArrived)
            {
                info.bigRewardState = (int)CollectState.CanCollect;
            }
            // For example, with smallRewardTarget 10, collecting the tenth piece moves the small
            // reward from NotArrived to CanCollect here.
            if (curPiecesState >= info.smallRewardTarget && info.smallRewardState == (int)CollectState.NotArrived)
            {
                info.smallRewardState = (int)CollectState.CanCollect;
            }


            // A bigRewardState above zero hides the daily claim area completely. Otherwise
            // todayCanReceive chooses between the active claim marker and the greyed marker with
            // its next-claim countdown.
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

                    // Only one countdown runs at a time. corNextClaimTime is cleared when the
                    // countdown ends or the view is disabled, so a later refresh restarts it.
                    if (corNextClaimTime == null)
                    {
                        corNextClaimTime = StartCoroutine(IENextClaimTimeCountdown());
                    }
                }
            }

            // The unlock-all button appears only while the offer is open and pieces remain. The
            // claim button shifts left to -389 to make room for it, and otherwise sits at -255.
            if (info.canPayToUnlockAll && !allPieceDone)
            {
                objUnlockBtn.SetActiveEx(true);
                rtClaimBtn.anchoredPosition = new Vector2(-389f, -292f);
            }
            else
            {
                objUnlockBtn.SetActiveEx(false);
                rtClaimBtn.anchoredPosition = new Vector2(-255f, -292f);
            }

            // The second big-reward item's count is shown as the interaction number on the gift
            // preview.
            txtRewardNum.text = info.bigReward[1].count.ToString();

            // The title, the preview and the big-reward markers follow bigRewardState. For
            // example, with 7 pieces collected in the NotArrived state the title reads "收集 7/21
            // 块拼图获得".
            if (info.bigRewardState == (int)CollectState.NotArrived)
            {
                txtTitleInfo.text = string.Format("收集 {0}/21 块拼图获得", curPiecesState);
                objBigRewardClaim.SetActiveEx(false);
                objBigRewardClaimGray.SetActiveEx(true);
            }
            else if (info.bigRewardState == (int)CollectState.CanCollect)
            {
                txtTitleInfo.text = "拼图已集齐!点击领取最终大奖！";
                objRewards.SetActiveEx(true);
                objFinished.SetActiveEx(false);
                effGift.SetActiveEx(true);
                objRewardFinger.SetActiveEx(true);
                objBigRewardClaim.SetActiveEx(true);
                objBigRewardClaimGray.SetActiveEx(false);
            }
            else if (info.bigRewardState == (int)CollectState.Collected)
            {
                // Once the big reward is collected, the title is blanked and the finished badge
                // replaces the reward preview, effect and pointing finger.
                txtTitleInfo.text = null;
                objRewards.SetActiveEx(false);
                objFinished.SetActiveEx(true);
                effGift.SetActiveEx(false);
                objRewardFinger.SetActiveEx(false);
                objBigRewardClaim.SetActiveEx(false);
                objBigRewardClaimGray.SetActiveEx(true);
            }

            // The collected count shown is capped at 10. For example, 12 pieces with a target of
            // 10 read "累计签到10次（10/10）".
            txtSmallRewardTarget.text = string.Format("累计签到{0}次（{1}/{2}）", info.smallRewardTarget, curPiecesState > 10 ? 10 : curPiecesState, info.smallRewardTarget);

            GameCommon.LoadItemQualityBgByItemId(imgSmallRewardBg1, info.smallReward[0].itemId, info.smallReward[0].count);
            GameCommon.LoadImageByItemId(imgSmallRewardItem1, "item", info.smallReward[0].itemId, "imagePath");
            string item1Name;
            // Any failure of the name lookup is ignored, and txtItem1Name receives whatever the
            // out parameter holds.
            Singleton<ConfigFormMgr>.Instance.TryGetString("item", out item1Name, info.smallReward[0].itemId, "name");
            txtItem1Name.text = item1Name;
            txtSmallRewardNum1.text = GameCommon.ConvertLongNum2DisplayStr(info.smallReward[0].count);

            // The big reward target is the number of puzzle items. For example, 8 of 21 reads
            // "累计签到21次（8/21）".
            txtBigRewardTarget.text = string.Format("累计签到{0}次（{1}/{2}）", puzzleItems.Count, curPiecesState, puzzleItems.Count);

            GameCommon.LoadItemQualityBgByItemId(imgBigRewardBg1, info.bigReward[0].itemId, info.bigReward[0].count);
            GameCommon.LoadItemQualityBgByItemId(imgBigRewardBg2, info.bigReward[1].itemId, info.bigReward[1].count);
            GameCommon.LoadImageByItemId(imgBigRewardItem1, "item", info.bigReward[0].itemId, "imagePath");
            GameCommon.LoadImageByItemId(imgBigRewardItem2, "item", info.bigReward[1].itemId, "imagePath");
            txtBigRewardNum1.text = GameCommon.ConvertLongNum2DisplayStrStore(info.bigReward[0].count);
            txtBigRewardNum2.text = GameCommon.ConvertLongNum2DisplayStrStore(info.bigReward[1].count);

            // The small-reward marker is active only in CanCollect. NotArrived and Collected both
            // show the greyed marker.
            if (info.smallRewardState == (int)CollectState.NotArrived)
            {
                objSmallRewardClaim.SetActiveEx(false);
                objSmallRewardClaimGray.SetActiveEx(true);
            }
            else if (info.smallRewardState == (int)CollectState.CanCollect)
            {
                objSmallRewardClaim.SetActiveEx(true);
                objSmallRewardClaimGray.SetActiveEx(false);
            }
            else if (info.smallRewardState == (int)CollectState.Collected)
            {
                objSmallRewardClaim.SetActiveEx(false);
                objSmallRewardClaimGray.SetActiveEx(true);
            }

            // Every refresh closes any open bubble, because the piece or reward it described may
            // have changed.
            objBubbleTip.SetActiveEx(false);
        }

        /// <summary>
        /// The base handler runs before the null check. HasBeenClicked filters repeated taps before
        /// any action is dispatched on eventID.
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
                // After the window closes, a fresh request for activity collection info is sent.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityPuzzleView319>();
                Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
            }
            else if (mButton.eventID == (int)MButtonEventID.btnHelp)
            {
                Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("jinPaiQianDao");
                string[] settlement1 = { "card1", "rule" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,
                "puzzle", settlement1);
            }
            else if (mButton.eventID == (int)MButtonEventID.btnClaim)
            {
                // The daily claim sends curPieceId, the collected count. When no claim is
                // available today, only a tip is shown.
                if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive)
                {
                    Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInPieceRewardVo(curPieceId);
                }
                else
                {
                    GameCommon.ShowTips(string.Format("明日才能免费领取拼图块~"));
                }
            }
            else if (mButton.eventID == (int)MButtonEventID.btnUnlock)
            {
                // Sends the unlock-all request with false. The result arrives through the
                // UI_DUALDANPUZZLE_UNLOCKALL event, which is handled by UnlockAllPieces.
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInUnlockInfoVo(false);

                string[] settlement2 = { "card1", "fast" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,
                "puzzle", settlement2);
            }
        }

        /// <summary>
        /// Uses the piece's last data from SetData. A locked piece, or a claimable one on a day
        /// when claiming is not allowed, opens the bubble at the piece's position. A claimable
        /// piece on an allowed day sends curPieceId rather than the tapped piece's own index. A
        /// collected piece only closes the bubble.
        /// </summary>
        private void OnPieceClick(PuzzleItem item)
        {
            var info = item.pieceItem;
            if (info.state == (int)PieceState.NotArrived)
            {
                bubbleTip.SetData(info, item.GetTransform().position);
                objBubbleTip.SetActiveEx(true);
            }
            else if (info.state == (int)PieceState.CanCollect)
            {
                if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive)
                {
                    Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInPieceRewardVo(curPieceId);
                }
                else
                {
                    bubbleTip.SetData(info, item.GetTransform().position);
                    objBubbleTip.SetActiveEx(true);
                }
            }
            else if (info.state == (int)PieceState.Collected)
            {
                objBubbleTip.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Builds a throwaway non-turntable piece holding the small reward's first item, so
        /// BubbleTip can describe it like a piece reward.
        /// </summary>
        private void OnSmallRewardBg1Clicked(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var puzzle = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;
            var data = new AcSignInPieceItem();
            data.isTurnTable = false;
            data.rewards = new List<RewardItem>();
            data.rewards.Add(new RewardItem(puzzle.smallReward[0].itemId, puzzle.smallReward[0].count, "", 0));
            bubbleTip.SetData(data, imgSmallRewardBg1.transform.position);
            objBubbleTip.SetActiveEx(true);
        }

        /// <summary>
        /// Same as the small reward handler, but with the first big-reward item, anchored on its
        /// frame.
        /// </summary>
        private void OnBigRewardBg1Clicked(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var puzzle = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;
            var data = new AcSignInPieceItem();
            data.isTurnTable = false;
            data.rewards = new List<RewardItem>();
            data.rewards.Add(new RewardItem(puzzle.bigReward[0].itemId, puzzle.bigReward[0].count, "", 0));
            bubbleTip.SetData(data, imgBigRewardBg1.transform.position);
            objBubbleTip.SetActiveEx(true);
        }

        /// <summary>
        /// Same again, with the second big-reward item, so bigReward must hold at least two
        /// entries.
        /// </summary>
        private void OnBigRewardBg2Clicked(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var puzzle = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;
            var data = new AcSignInPieceItem();
            data.isTurnTable = false;
            data.rewards = new List<RewardItem>();
            data.rewards.Add(new RewardItem(puzzle.bigReward[1].itemId, puzzle.bigReward[1].count, "", 0));
            bubbleTip.SetData(data, imgBigRewardBg2.transform.position);
            objBubbleTip.SetActiveEx(true);
        }

        /// <summary>
        /// Tapping the background closes any open bubble.
        /// </summary>
        private void OnbgClicked(GameObject go, PointerEventData eventData)
        {
            objBubbleTip.SetActiveEx(false);
        }

        /// <summary>
        /// Expects an AcSignInUnlock payload. Any other type makes the cast null, and the next line
        /// throws.
        /// </summary>
        private void UnlockAllPieces(object result)
        {
            AcSignInUnlock info = result as AcSignInUnlock;
            StartCoroutine(IEUnlockAllPieces(info.unlockPieces, info.rewards));
            string[] settlement = { "card1", "fast" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,
            "puzzle", settlement);
        }

        /// <summary>
        /// Refreshes first, then waits one frame before opening the reward popup. When the popup's
        /// callback runs, the manager checks the pieces for turntables.
        /// </summary>
        private IEnumerator IEUnlockAllPieces(List<int> pieces, List<RewardItem> rewards)
        {
            UpdatePuzzleInfo();
            yield return null;
            Singleton<ActivityCollectionMgr>.Instance.OpenRewardPopup(rewards, () =>
            {
                Singleton<ActivityPuzzleMgr>.Instance.CheckTurntablePieces();
            }, 3f);
        }

        /// <summary>
        /// Toggles the second gift picture. Each time it becomes visible, any earlier hide timer is
        /// stopped and a new 3-second timer starts, so the picture always stays up a full 3 seconds
        /// after the latest tap.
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
            string[] settlement = { "card1", "mysterious" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,
            "puzzle", settlement);
        }
        /// <summary>
        /// Hides the second gift picture after 3 seconds. It ends early if the view is disabled.
        /// </summary>
        private IEnumerator IEHideRewardGift2()
        {
            yield return new WaitForSeconds(3f);
            objRewardGift2.SetActiveEx(false);
        }
        /// <summary>
        /// Tapping the gift area claims the big reward only while it is in CanCollect. In other
        /// states the tap does nothing.
        /// </summary>
        private void OnbgGiftClicked(GameObject go, PointerEventData eventData)
        {
            var info = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;
            if (info.bigRewardState == (int)CollectState.CanCollect)
            {
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInBigRewardVo();
            }
        }

        #endregion

        #region 引导
        /// <summary>
        /// Simulates a tap on the first puzzle piece for the tutorial. This requires objPuzzle to
        /// have at least one child.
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
        #endregion

        #region 请求数据
        /// <summary>
        /// The callback sets vipBonusList before calling InitContent, so the detail view builds its
        /// content from the activity's VIP table.
        /// </summary>
        private void OnbtnVipDetailClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>(delegate (UIBaseView view)
            {
                (view as UITurntableGameDetailView).vipBonusList = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.vipRewardK;
                (view as UITurntableGameDetailView).InitContent();
            });
            string[] settlement = { "card1", "vip" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,
            "puzzle", settlement);
        }

        /// <summary>
        /// Previews the first small-reward item through GameCommon.PreviewRole.
        /// </summary>
        private void OnbtnSmallRewardPreviewClicked()
        {
            GameCommon.PreviewRole(Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallReward[0].itemId);
        }

        /// <summary>
        /// Only CanCollect sends the claim request. NotArrived and Collected each show a tip.
        /// </summary>
        private void OnbtnSmallRewardClaimClicked()
        {
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallRewardState == (int)CollectState.NotArrived)
            {
                GameCommon.ShowTips(string.Format("暂时不能领取，需要继续签到~"));
            }
            else if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallRewardState == (int)CollectState.CanCollect)
            {
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInSmallReward();
            }
            else if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallRewardState == (int)CollectState.Collected)
            {
                GameCommon.ShowTips(string.Format("奖励已领取～"));
            }
        }

        /// <summary>
        /// Mirrors the small reward handler but sends the big reward request, the same one the gift
        /// area sends.
        /// </summary>
        private void OnbtnBigRewardClaimClicked()
        {
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == (int)CollectState.NotArrived)
            {
                GameCommon.ShowTips(string.Format("暂时不能领取，需要继续签到~"));
            }
            else if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == (int)CollectState.CanCollect)
            {
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInBigRewardVo();
            }
            else if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == (int)CollectState.Collected)
            {
                GameCommon.ShowTips(string.Format("奖励已领取～"));
            }
        }

        // 明日可领取倒计时
        private IEnumerator IENextClaimTimeCountdown()
        {
            // Reads tomorrowCountdown once at the start. The value drops by 60 after each
            // 60-second wait, so it is counted in seconds. For example, 3700 is shown, then 3640 a
            // minute later, and the loop stops after the value reaches zero or below. A start of
            // 30 is shown once, then ends a minute later.
            var info = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;

            int leftTime = info.tomorrowCountdown;

            while (leftTime > 0)
            {
                txtNextClaimTime.text = GameCommon.FormatTimeByHHMM(leftTime) + "后可领取";

                yield return new WaitForSeconds(60);
                
                leftTime -= 60;
            }
            // Clearing the handle lets a later UpdatePuzzleInfo start a new countdown if claiming
            // is still unavailable.
            corNextClaimTime = null;
        }
        #endregion

        /// <summary>
        /// The turntable events hide the close and help buttons while a turntable is shown and
        /// bring them back when it hides.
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
        /// Wraps one puzzle piece object and draws it from an AcSignInPieceItem. The background,
        /// number, index label, icon and glow effect depend on the piece state and today's claim
        /// flag. Taps go to the onClick callback that the owning view assigns.
        /// </summary>
        public class PuzzleItem
        {
            public const string turntable = "Extend/Item/Icon/Common/dualdanturntable.png";
            private const string lockBg = "Extend/Minigame/Puzzle319/Atlas/pack/puzzle_board_lock.png";
            private const string unlockBg = "Extend/Minigame/Puzzle319/Atlas/pack/puzzle_board_unlock.png";
            public System.Action onClick;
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
            /// Needs children named bg, neighbor, icon, num, index and the effect object, and
            /// throws if any is missing. Only mask is optional.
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
            /// A CanCollect piece looks like a NotArrived one, with the locked board and
            /// white/brown text, unless a claim is allowed today. In that case it gets the unlocked
            /// board, red text and the glow effect. A collected piece clears its board and hides
            /// its info.
            /// </summary>
            public void SetData(AcSignInPieceItem piece, int index)
            {
                pieceItem = piece;
                this.pieceIndex = index;
                if (piece.state == (int)PieceState.NotArrived)
                {
                    SetBg(lockBg);
                    ShowInfo("#FFFFFF", "#A53900");
                    effGo.SetActiveEx(false);
                }
                else if (piece.state == (int)PieceState.CanCollect)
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
                        ShowInfo("#FFFFFF", "#A53900");
                        effGo.SetActiveEx(false);
                    }
                }
                else if (piece.state == (int)PieceState.Collected)
                {
                    SetBg(null);
                    HideInfo();
                    effGo.SetActiveEx(false);
                }
            }

            /// <summary>
            /// A null or empty path clears the sprite and makes the image transparent. Any other
            /// path loads asynchronously and turns the image white only when the sprite arrives.
            /// </summary>
            private void SetBg(string img)
            {
                if (string.IsNullOrEmpty(img))
                {
                    bg.sprite = null;
                    bg.color = Color.clear;
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(img, typeof(Sprite),
                       delegate (Object obj)
                       {
                           var spr = obj as Sprite;
                           bg.sprite = spr;
                           bg.color = Color.white;
                       });
                }
            }

            /// <summary>
            /// Prints the 1-based index, so piece 0 shows "1". Turntable pieces use a shared
            /// turntable icon and a fixed label. Other pieces use the first reward's item icon and
            /// formatted count, so rewards needs at least one entry. The icon is switched on only
            /// when its sprite has loaded.
            /// </summary>
            private void ShowInfo(string numColor, string indexColor)
            {
                index.text = string.Format("<color={0}>{1}</color>", indexColor, pieceIndex + 1);
                if (pieceItem.isTurnTable)
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(turntable, typeof(Sprite),
                    delegate (Object obj)
                    {
                        var spr = obj as Sprite;
                        icon.sprite = spr;
                        icon.gameObject.SetActiveEx(true);
                    });
                    num.text = "<color=" + numColor + ">轮盘游戏</color>";
                }
                else
                {
                    string imagePath;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath, pieceItem.rewards[0].itemId, "imagePath"))
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(imagePath, typeof(Sprite),
                       delegate (Object obj) {
                           var spr = obj as Sprite;
                           icon.sprite = spr;
                           icon.gameObject.SetActiveEx(true);
                       });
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

            public Transform GetTransform()
            {
                return obj.transform;
            }

            /// <summary>
            /// The callback runs before the sound, and the click sound plays only for pieces that
            /// are not yet collected.
            /// </summary>
            private void OnClick(GameObject go, PointerEventData eventData)
            {
                onClick?.Invoke();
                if (pieceItem.state < (int)PieceState.Collected)
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                }
            }
        }

        /// <summary>
        /// One floating tip, moved to whatever was tapped. For a turntable it shows fixed text. For
        /// an item it shows the item's icon and name, with a description chosen by item kind.
        /// </summary>
        public class BubbleTip
        {
            private GameObject resGo;
            private Image imgBg;
            private Image imgIcon;
            private Text txtName;
            private Text txtDesc;
            /// <summary>
            /// Reads four components from UIRuntimeComponents in a fixed sequence: background,
            /// icon, name, description. This order must match the objects stored on the bubble.
            /// </summary>
            public BubbleTip(GameObject obj)
            {
                resGo = obj;
                UIRuntimeComponents uiRuntimeComponents = obj.GetComponent<UIRuntimeComponents>();
                uiRuntimeComponents.Reset();
                imgBg = uiRuntimeComponents.CurrentObject() as Image;
                imgIcon = uiRuntimeComponents.CurrentObject() as Image;
                txtName = uiRuntimeComponents.CurrentObject() as Text;
                txtDesc = uiRuntimeComponents.CurrentObject() as Text;
            }

            /// <summary>
            /// The activity item and role items use the config "desc" text. Every other item shows
            /// its formatted count followed by the config "noUnitName" text. When a config lookup
            /// fails, the name or description keeps the text from the previous call.
            /// </summary>
            public void SetData(AcSignInPieceItem piece, Vector3 pos)
            {
                if (piece.isTurnTable)
                {
                    GameCommon.LoadImage(imgIcon, "Extend/Item/Icon/Common/dualdanturntable.png");
                    txtName.text = "轮盘游戏";
                    txtDesc.text = "旋转轮盘，获取大奖~";
                }
                else
                {
                    GameCommon.LoadImageByItemId(imgIcon, "item", piece.rewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);

                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var data, piece.rewards[0].itemId))
                    {
                        if (data.TryGetString(out var nameValue, "name"))
                        {
                            txtName.text = nameValue;
                        }
                        if (piece.rewards[0].itemId == Singleton<ActivityCollectionMgr>.Instance.activityItemId)
                        {
                            if (data.TryGetString(out var descValue, "desc"))
                            {
                                txtDesc.text = descValue;
                            }
                        }
                        else if (Singleton<DecorationMgr>.Instance.IsRoleItem(piece.rewards[0].itemId))
                        {
                            if (data.TryGetString(out var descValue, "desc"))
                            {
                                txtDesc.text = descValue;
                            }
                        }
                        else
                        {
                            if (data.TryGetString(out var descValue, "noUnitName"))
                            {
                                txtDesc.text = GameCommon.ConvertLongNum2DisplayStr(piece.rewards[0].count) + descValue;
                            }
                        }
                    }
                }
                // The bubble is placed at the world position of the tapped element after its
                // contents are set.
                resGo.transform.position = pos;
            }
        }
    }
}
