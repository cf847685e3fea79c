/*
 * Drives the puzzle sign-in activity window: a board of pieces, each claimed once per day, plus a
 * small reward at a target count and a big reward once every piece is claimed. Awake binds the
 * scene objects, wraps each board child in a PuzzleItem, creates the BubbleTip and hooks up the
 * buttons. OnEnable then calls SetView, and later refreshes go through UpdatePuzzleInfo, which
 * redraws everything from the shared ActivityPuzzleMgr puzzleInfo. Clicks send claim or unlock
 * requests through ActivityPuzzleMgr; reward states may advance on their own before the next
 * refresh. EventCenter events trigger refreshes, the unlock-all reward flow, guide steps and
 * showing or hiding the close and help buttons.
 */
using QFramework;
using Spine;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Scene references are read from UIRuntimeComponents rather than relying only on inspector
    /// assignment, and per-piece visuals are delegated to the nested PuzzleItem and BubbleTip
    /// helpers.
    /// </summary>
    public class UIActivityPuzzleView311 : UIBaseView
    {
        public GameObject objBg; //背景
        public GameObject objPuzzle; //拼图
        public GameObject objClaimBtn; //直接领取
        public GameObject objClaim; //直接领取（可领）
        public GameObject objClaimGray; //直接领取（不可领）
        public GameObject objUnlockBtn; //解锁全部（显示时直接领取按钮向左偏移）

        public GameObject objMask; //底部拼图遮罩
        public GameObject objMaskPiece; //底部拼图遮罩pieceitem
        public Text txtTitleInfo; //标题提示文本

        public GameObject objBgGift; //中间底盘，点击可以领取大奖
        public GameObject effGift; //中间底盘特效
        public GameObject objRewards; //中间底盘
        public Text txtRewardNum; //底盘大奖数量
        public Image imgRewardGift1; //盒子图片
        public GameObject objRewardGift2; //闪烁高光
        public GameObject objRewardFinger; //盒子手指
        public GameObject objFinished; //已领取最终大奖

        public GameObject objVipPanel; //左上vip特权区域
        public Button btnVipDetail; //vip图片按钮，打开激励详情界面
        public Image imgVipImg; //vip头像
        public Text txtVipInfo; //vip加成信息
        public Text txtLeftTime; //左上剩余时间

        public Text txtNextClaimTime; //可领取时间
        public GameObject objNextClaimTime; //谜题可领取tag
        public Text txtSmallRewardTarget; //小奖目标文本
        public Text txtBigRewardTarget; //大奖目标文本
        public Image imgSmallRewardItem1; //小奖奖励图片
        public Text txtSmallRewardNum1; //小奖奖励数量
        public UISoundButton btnSmallRewardPreview; //小奖预览按钮
        public UISoundButton btnSmallRewardClaim; //小奖领取按钮
        public GameObject objSmallRewardClaim; //小奖可领取
        public GameObject objSmallRewardClaimGray; //小奖可领取(灰色)
        public Image imgBigRewardItem1; //大奖1图片
        public Text txtBigRewardNum1; //大奖1数量
        public Image imgBigRewardItem2; //大奖2图片
        public Text txtBigRewardNum2; //大奖2数量
        public UISoundButton btnBigRewardClaim; //大奖领取按钮
        public GameObject objBigRewardClaim; //大奖可领取
        public GameObject objBigRewardClaimGray; //大奖可领取(灰色)

        public GameObject objBubbleTip; //底部的气泡tip

        /// <summary>
        /// Close and help buttons are found by path in InitView so they can be hidden while the
        /// turntable is shown.
        /// </summary>
        GameObject btnClose;
        GameObject btnHelp;
        /// <summary>
        /// Held so the claim button can be moved left when the unlock-all button is visible.
        /// </summary>
        RectTransform rtClaimBtn;
        RectTransform rtUnlockBtn;
        PuzzleItem maskPiece;
        RectTransform maskDesc;
        /// <summary>
        /// Kept so the next-claim countdown starts at most once; it is never cleared here, so later
        /// refreshes do not start a second one.
        /// </summary>
        Coroutine corNextClaimTime;
        BubbleTip bubbleTip;
        /// <summary>
        /// Last hide timer for the highlight, stopped before a new one starts so an older timer
        /// cannot hide a freshly shown highlight.
        /// </summary>
        Coroutine giftCor;

        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Number of pieces with state 2 or above, counted on the last refresh and sent as the id
        /// in piece-claim requests; stays -1 until UpdatePuzzleInfo first runs.
        /// </summary>
        private int curPieceId = -1;

        /// <summary>
        /// Values are compared against MButton.eventID in OnButtonClick, so they must match the ids
        /// configured on the buttons.
        /// </summary>
        private enum MButtonEventID
        {
            btnClose = 1,
            btnHelp = 2,
            btnClaim = 3,
            btnUnlock = 4
        }

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Objects come from the UIRuntimeComponents list in a fixed order after Reset, so adding,
        /// removing or reordering a line here hands objects to the wrong fields. Each as cast gives
        /// null on a type mismatch, not an exception.
        /// </summary>
        public void InitUi()
        {
            var go = this.gameObject;
            UIRuntimeComponents UIRuntimeComponents = go.GetComponent<UIRuntimeComponents>();
            UIRuntimeComponents.Reset();

            objBg = UIRuntimeComponents.CurrentObject() as GameObject;
            objPuzzle = UIRuntimeComponents.CurrentObject() as GameObject;
            objClaimBtn = UIRuntimeComponents.CurrentObject() as GameObject;
            objClaim = UIRuntimeComponents.CurrentObject() as GameObject;
            objClaimGray = UIRuntimeComponents.CurrentObject() as GameObject;
            objUnlockBtn = UIRuntimeComponents.CurrentObject() as GameObject;
            objMask = UIRuntimeComponents.CurrentObject() as GameObject;
            objMaskPiece = UIRuntimeComponents.CurrentObject() as GameObject;
            txtTitleInfo = UIRuntimeComponents.CurrentObject() as Text;
            objBgGift = UIRuntimeComponents.CurrentObject() as GameObject;
            effGift = UIRuntimeComponents.CurrentObject() as GameObject;
            objRewards = UIRuntimeComponents.CurrentObject() as GameObject;
            txtRewardNum = UIRuntimeComponents.CurrentObject() as Text;
            imgRewardGift1 = UIRuntimeComponents.CurrentObject() as Image;
            objRewardGift2 = UIRuntimeComponents.CurrentObject() as GameObject;
            objRewardFinger = UIRuntimeComponents.CurrentObject() as GameObject;
            objFinished = UIRuntimeComponents.CurrentObject() as GameObject;
            objVipPanel = UIRuntimeComponents.CurrentObject() as GameObject;
            btnVipDetail = UIRuntimeComponents.CurrentObject() as Button;
            imgVipImg = UIRuntimeComponents.CurrentObject() as Image;
            txtVipInfo = UIRuntimeComponents.CurrentObject() as Text;
            txtLeftTime = UIRuntimeComponents.CurrentObject() as Text;
            txtNextClaimTime = UIRuntimeComponents.CurrentObject() as Text;
            objNextClaimTime = UIRuntimeComponents.CurrentObject() as GameObject;
            txtSmallRewardTarget = UIRuntimeComponents.CurrentObject() as Text;
            txtBigRewardTarget = UIRuntimeComponents.CurrentObject() as Text;
            imgSmallRewardItem1 = UIRuntimeComponents.CurrentObject() as Image;
            txtSmallRewardNum1 = UIRuntimeComponents.CurrentObject() as Text;
            btnSmallRewardPreview = UIRuntimeComponents.CurrentObject() as UISoundButton;
            btnSmallRewardClaim = UIRuntimeComponents.CurrentObject() as UISoundButton;
            objSmallRewardClaim = UIRuntimeComponents.CurrentObject() as GameObject;
            objSmallRewardClaimGray = UIRuntimeComponents.CurrentObject() as GameObject;
            imgBigRewardItem1 = UIRuntimeComponents.CurrentObject() as Image;
            txtBigRewardNum1 = UIRuntimeComponents.CurrentObject() as Text;
            imgBigRewardItem2 = UIRuntimeComponents.CurrentObject() as Image;
            txtBigRewardNum2 = UIRuntimeComponents.CurrentObject() as Text;
            btnBigRewardClaim = UIRuntimeComponents.CurrentObject() as UISoundButton;
            objBigRewardClaim = UIRuntimeComponents.CurrentObject() as GameObject;
            objBigRewardClaimGray = UIRuntimeComponents.CurrentObject() as GameObject;
            objBubbleTip = UIRuntimeComponents.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Takes the component's button list and routes every button to OnButtonClick. The list is
        /// walked from the end, so removals during the loop would not skip entries.
        /// </summary>
        void RegisterButton()
        {
            GameObject go = this.gameObject;
            UIRuntimeComponents UIRuntimeComponents = go.GetComponent<UIRuntimeComponents>();
            ButtonList = UIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Walks backwards because RemoveButtonListener removes each button from this same list
        /// while the loop runs.
        /// </summary>
        void UnRegisterButton()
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
        /// Clearing all listeners before adding OnButtonClick keeps repeated registration from
        /// stacking duplicate handlers. A null button is ignored.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                    ButtonList.Add(mButton);
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// The listeners are cleared on onClick directly, and the button is taken out of the
        /// tracked list.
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
        /// Before base.Awake, the scene name is reported as the activity scene; OnDestroy reports
        /// "hall" again. InitView must follow the InitUi binding, because it reads objPuzzle and
        /// the other bound fields.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_qiandao");
            base.Awake();
            InitView();
            RegisterButton();
        }

        /// <summary>
        /// Every enable redraws the view and starts a new left-time countdown through SetView.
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
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            base.OnDestroy();
            UnRegisterButton();
        }

        /// <summary>
        /// Each registration here has a matching Unregister in OnRemoveListener with the same
        /// handler; adding one without the other leaves a handler attached to the view.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_UPDATEINFO, UpdatePuzzleInfo);
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_UNLOCKALL, UnlockAllPieces);
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_GUIDEACTION2, GuideAction2);
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_GUIDEACTION3, GuideAction3);
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_GUIDEEND, GuideEnd);
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_TURNTABLESHOW, OnTurntableShow);
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_TURNTABLEHIDE, OnTurntableHide);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_UPDATEINFO, UpdatePuzzleInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_UNLOCKALL, UnlockAllPieces);
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_GUIDEACTION2, GuideAction2);
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_GUIDEACTION3, GuideAction3);
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_GUIDEEND, GuideEnd);
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_TURNTABLESHOW, OnTurntableShow);
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_TURNTABLEHIDE, OnTurntableHide);
        }

        /// <summary>
        /// Wraps each child of objPuzzle in a PuzzleItem in child order, so child i is drawn from
        /// puzzleInfo.pieces[i] later. The lambda captures that item, so a click passes the piece
        /// it was created for.
        /// </summary>
        public void InitView()
        {
            for (int i = 0; i < objPuzzle.transform.childCount; i++)
            {
                PuzzleItem item = new PuzzleItem(objPuzzle.transform.GetChild(i).gameObject);
                item.onClick = () => { OnPieceClick(item); };
                puzzleItems.Add(item);
            }

            // The mask piece gets a PuzzleItem of its own, and its "desc" child is cached.
            maskPiece = new PuzzleItem(objMaskPiece);
            maskDesc = objMaskPiece.transform.Find("desc") as RectTransform;
            // Clicks on the background close the bubble tip, clicks on the base plate claim the
            // big reward, and clicks on the gift image toggle its highlight.
            EventTriggerListener.GetListener(objBg).onPointerClick += OnbgClicked;
            EventTriggerListener.GetListener(objBgGift).onPointerClick += OnbgGiftClicked;
            EventTriggerListener.GetListener(imgRewardGift1.gameObject).onPointerClick += OnRewardGiftClicked;
            btnVipDetail.onClick.AddListener(OnbtnVipDetailClicked);

            btnClose = transform.Find("BgRoot/Top/btnClose").gameObject;
            btnHelp = transform.Find("BgRoot/Top/btnHelp").gameObject;
            rtClaimBtn = objClaimBtn.transform as RectTransform;
            rtUnlockBtn = objUnlockBtn.transform as RectTransform;
            // The two boolean arguments of UISoundButton.AddListener are passed as true for all
            // three reward buttons.
            btnSmallRewardPreview.AddListener(OnbtnSmallRewardPreviewClicked, true, true);
            btnSmallRewardClaim.AddListener(OnbtnSmallRewardClaimClicked, true, true);
            btnBigRewardClaim.AddListener(OnbtnBigRewardClaimClicked, true, true);
            bubbleTip = new BubbleTip(objBubbleTip);
        }

        /// <summary>
        /// Refreshes the board first, so the reward states checked just after it are already
        /// promoted.
        /// </summary>
        public void SetView()
        {
            UpdatePuzzleInfo();
            // A state of 1 means every piece is claimed but the big reward is not taken, so a
            // reminder tip is shown.
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 1)
                GameCommon.ShowTips("别忘记收集右侧奖励~");

            int isPiece0Lock = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.pieces[0].state;
            int vipLevel = MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel;
            // vipRewardK is indexed directly by the privilege level, so it needs an entry for
            // every possible level. The same level picks the vip icon path.
            txtVipInfo.text = string.Format("特权加赠<color=#FAEC5D>{0}%</color>", Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.vipRewardK[vipLevel]);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(string.Format("UI/Atlas/privilege/vip_icon_{0}.png", vipLevel), typeof(Sprite), (UnityEngine.Object obj) =>
            {
                imgVipImg.sprite = obj as Sprite;
            }, true, false);

            // The gift image is made transparent until the item sprite finishes loading. If the
            // item has no imagePath entry, the image is left as it was.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigReward[0].itemId, "imagePath"))
            {
                imgRewardGift1.color = Color.clear;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(imagePath, typeof(Sprite), (UnityEngine.Object obj) =>
                {
                    imgRewardGift1.sprite = obj as Sprite;
                    imgRewardGift1.color = Color.white;
                }, true, false);
            }

            // The coroutine handle is not stored, so each SetView call starts another countdown on
            // txtLeftTime.
            StartCoroutine(GameCommon.IELeftTimeCountdown(txtLeftTime, Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.leftTime, "剩余时间：", ""));
        }

        /// <summary>
        /// Rebuilds all widgets from puzzleInfo. It expects pieces to hold at least as many entries
        /// as there are board children.
        /// </summary>
        void UpdatePuzzleInfo()
        {
            var info = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo;
            // Despite the name, this stays true only when every piece has state 2 or above.
            // curPiece counts those pieces. Example: 21 children with 12 at state 2 gives false
            // and 12.
            bool isAllLock = true;
            int curPiece = 0;
            for (int i = 0; i < puzzleItems.Count; i++)
            {
                puzzleItems[i].SetData(info.pieces[i], i);
                if (info.pieces[i].state < 2)
                    isAllLock = false;
                else
                    ++curPiece;
            }
            // Reward states are advanced here in the shared puzzleInfo without a server reply.
            // With every piece at state 2, bigRewardState goes from 0 to 1. With smallRewardTarget
            // 10 and curPiece 10, smallRewardState goes from 0 to 1. Neither is ever moved back.
            curPieceId = curPiece;
            if (isAllLock && info.bigRewardState == 0)
                info.bigRewardState = 1;
            if (curPiece >= info.smallRewardTarget && info.smallRewardState == 0)
                info.smallRewardState = 1;
            // Once the big reward is claimable or claimed, the daily claim button is hidden.
            if (info.bigRewardState > 0)
            {
                GameObjectEx.SetActiveEx(objClaimBtn, false);
            }
            else
            {
                GameObjectEx.SetActiveEx(objClaimBtn, true);
                // When today's piece is already taken, the grey button, the tag and the countdown
                // text are shown instead.
                if (info.todayCanReceive)
                {
                    GameObjectEx.SetActiveEx(objClaim, true);
                    GameObjectEx.SetActiveEx(objClaimGray, false);
                    GameObjectEx.SetActiveEx(objNextClaimTime, false);
                    GameObjectEx.SetActiveEx(txtNextClaimTime.gameObject, false);
                }
                else
                {
                    GameObjectEx.SetActiveEx(objClaim, false);
                    GameObjectEx.SetActiveEx(objClaimGray, true);
                    GameObjectEx.SetActiveEx(objNextClaimTime, true);
                    GameObjectEx.SetActiveEx(txtNextClaimTime.gameObject, true);
                    if (corNextClaimTime == null)
                        corNextClaimTime = StartCoroutine(IENextClaimTimeCountdown());
                }
            }
            // When the unlock-all button is shown, the claim button moves from x -255 to x -410 so
            // the two sit side by side.
            if (info.canPayToUnlockAll && !isAllLock)
            {
                GameObjectEx.SetActiveEx(objUnlockBtn, true);
                rtClaimBtn.anchoredPosition = new Vector2(-410, -275);
            }
            else
            {
                GameObjectEx.SetActiveEx(objUnlockBtn, false);
                rtClaimBtn.anchoredPosition = new Vector2(-255, -275);
            }

            //中间底盘
            txtRewardNum.text = info.bigReward[1].count.ToString();
            // The base plate shows three stages: collecting (0), ready to claim (1) and claimed
            // (2). The title text uses a fixed total of 21 in the collecting stage.
            if (info.bigRewardState == 0) //攒齐拼图之前
            {
                txtTitleInfo.text = string.Format("收集 {0}/21 块拼图获得", curPiece);
                GameObjectEx.SetActiveEx(objBigRewardClaim, false);
                GameObjectEx.SetActiveEx(objBigRewardClaimGray, true);
            }
            else if (info.bigRewardState == 1) //攒齐拼图之后，未领取大奖
            {
                txtTitleInfo.text = "拼图已集齐!点击领取最终大奖！";
                GameObjectEx.SetActiveEx(objRewards, true);
                GameObjectEx.SetActiveEx(objFinished, false);
                GameObjectEx.SetActiveEx(effGift, true);
                GameObjectEx.SetActiveEx(objRewardFinger, true);
                GameObjectEx.SetActiveEx(objBigRewardClaim, true);
                GameObjectEx.SetActiveEx(objBigRewardClaimGray, false);
            }
            else if (info.bigRewardState == 2) //领取大奖之后
            {
                txtTitleInfo.text = null;
                GameObjectEx.SetActiveEx(objRewards, false);
                GameObjectEx.SetActiveEx(objFinished, true);
                GameObjectEx.SetActiveEx(effGift, false);
                GameObjectEx.SetActiveEx(objRewardFinger, false);
                GameObjectEx.SetActiveEx(objBigRewardClaim, false);
                GameObjectEx.SetActiveEx(objBigRewardClaimGray, true);
            }

            //持续签到奖励
            txtSmallRewardTarget.text = string.Format("累计签到{0}次（{1}/{2}）", info.smallRewardTarget, curPiece > 10 ? 10 : curPiece, info.smallRewardTarget);
            GameCommon.LoadImageByItemId(imgSmallRewardItem1, "item", info.smallReward[0].itemId, "imagePath", null, ImageSizeType.None, false);
            txtSmallRewardNum1.text = GameCommon.ConvertLongNum2DisplayStr(info.smallReward[0].count);
            // The big-reward target uses the number of board pieces as both the target and the
            // total.
            txtBigRewardTarget.text = string.Format("累计签到{0}次（{1}/{2}）", puzzleItems.Count, curPiece, puzzleItems.Count);
            GameCommon.LoadImageByItemId(imgBigRewardItem1, "item", info.bigReward[0].itemId, "imagePath", null, ImageSizeType.None, false);
            GameCommon.LoadImageByItemId(imgBigRewardItem2, "item", info.bigReward[1].itemId, "imagePath", null, ImageSizeType.None, false);
            // The reward counts are turned into display strings by GameCommon.
            txtBigRewardNum1.text = GameCommon.ConvertLongNum2DisplayStrStore(info.bigReward[0].count);
            txtBigRewardNum2.text = GameCommon.ConvertLongNum2DisplayStrStore(info.bigReward[1].count);
            //小奖
            if (info.smallRewardState == 0) //未达到小奖目标
            {
                GameObjectEx.SetActiveEx(objSmallRewardClaim, false);
                GameObjectEx.SetActiveEx(objSmallRewardClaimGray, true);
            }
            else if (info.smallRewardState == 1) //达到目标，未领取小奖
            {
                GameObjectEx.SetActiveEx(objSmallRewardClaim, true);
                GameObjectEx.SetActiveEx(objSmallRewardClaimGray, false);
            }
            else if (info.smallRewardState == 2) //领取小奖之后
            {
                GameObjectEx.SetActiveEx(objSmallRewardClaim, false);
                GameObjectEx.SetActiveEx(objSmallRewardClaimGray, true);
            }

            //气泡tip
            GameObjectEx.SetActiveEx(objBubbleTip, false);

        }

        /// <summary>
        /// Ignores null buttons and buttons that HasBeenClicked reports as already handled. It then
        /// branches on eventID through the MButtonEventID values.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);
            if (mButton == null)
                return;
            if (mButton.HasBeenClicked())
                return;
            if (mButton.eventID == (int)MButtonEventID.btnClose)
            {
                // After the window closes, the activity collection info is requested again.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityPuzzleView311>(true, null);
                Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
            }
            else if (mButton.eventID == (int)MButtonEventID.btnHelp)
            {
                Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("puzzleGame");
                string[] gameParams = { "card1", "rule" };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", gameParams);
            }
            else if (mButton.eventID == (int)MButtonEventID.btnClaim)
            {
                // Sends curPieceId, the claimed count, not the index of a clicked piece. Example:
                // with 5 pieces claimed, the request carries 5.
                if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive)
                    Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInPieceRewardVo(curPieceId);
                else
                    GameCommon.ShowTips("明日才能免费领取拼图块~");
            }
            else if (mButton.eventID == (int)MButtonEventID.btnUnlock)
            {
                // Requests unlocking all pieces with false as the argument. The result returns
                // through the UI_DUALDANPUZZLE_UNLOCKALL event to UnlockAllPieces.
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInUnlockInfoVo(false);
                string[] gameParams = { "card1", "fast" };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", gameParams);
            }
        }

        /// <summary>
        /// State 0 shows the piece's bubble tip. State 1 claims when today allows it and otherwise
        /// shows the tip. State 2 closes any open tip.
        /// </summary>
        void OnPieceClick(PuzzleItem item)
        {
            var info = item.pieceItem;
            if (info.state == 0) //未解锁
            {
                bubbleTip.SetData(info, item.GetTransform().position);
                GameObjectEx.SetActiveEx(objBubbleTip, true);
            }

            else if (info.state == 1)
            {
                if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive)
                    Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInPieceRewardVo(curPieceId);
                else
                {
                    bubbleTip.SetData(info, item.GetTransform().position);
                    GameObjectEx.SetActiveEx(objBubbleTip, true);
                }
            }
            else if (info.state == 2)
                GameObjectEx.SetActiveEx(objBubbleTip, false);
        }

        void OnbgClicked(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            GameObjectEx.SetActiveEx(objBubbleTip, false);
        }

        /// <summary>
        /// Expects an AcSignInUnlock payload; any other object makes the cast return null and then
        /// fails when its fields are read.
        /// </summary>
        void UnlockAllPieces(object result)
        {
            var unlockResult = result as AcSignInUnlock;
            StartCoroutine(IEUnlockAllPieces(unlockResult.unlockPieces, unlockResult.rewards));
            string[] gameParams = { "card1", "fast" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", gameParams);
        }

        /// <summary>
        /// Redraws the board, then waits one frame before opening the reward popup with a 3.0
        /// second argument. The popup's callback runs the turntable check.
        /// </summary>
        IEnumerator IEUnlockAllPieces(List<int> pieces, List<RewardItem> rewards)
        {
            foreach (var piece in pieces)
            {
            }
            UpdatePuzzleInfo();
            yield return null;
            Singleton<ActivityCollectionMgr>.Instance.OpenRewardPopup(rewards, () =>
            {
                Singleton<ActivityPuzzleMgr>.Instance.CheckTurntablePieces(); //全部解锁后，轮盘片可能解锁了，检查显示并领取
            }, 3.0f);
        }

        /// <summary>
        /// Each click toggles the highlight. Showing it restarts a 3 second timer that hides it
        /// again.
        /// </summary>
        void OnRewardGiftClicked(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            GameObjectEx.SetActiveEx(objRewardGift2, !objRewardGift2.activeSelf);
            if (objRewardGift2.activeSelf)
            {
                if (giftCor != null)
                    StopCoroutine(giftCor);
                giftCor = StartCoroutine(IEHideRewardGift2());
            }
            string[] gameParams = { "card1", "mysterious" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", gameParams);
        }

        IEnumerator IEHideRewardGift2()
        {
            yield return new WaitForSeconds(3.0f);
            GameObjectEx.SetActiveEx(objRewardGift2, false);
        }

        /// <summary>
        /// Only state 1 sends the big-reward request. Clicks in states 0 and 2 do nothing.
        /// </summary>
        void OnbgGiftClicked(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 1)
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInBigRewardVo();
        }

        /// <summary>
        /// Simulates a click on the first board piece, so it takes the same path as a player's tap
        /// in OnPieceClick.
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
            // The vip bonus list is handed over before InitContent, because InitContent is called
            // right after the assignment.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>((UIBaseView view) =>
            {
                (view as UITurntableGameDetailView).vipBonusList = Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.vipRewardK;
                (view as UITurntableGameDetailView).InitContent();
            }, null);
            string[] gameParams = { "card1", "vip" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", gameParams);
        }

        /// <summary>
        /// Previews the first small-reward item by its id.
        /// </summary>
        void OnbtnSmallRewardPreviewClicked()
        {
            GameCommon.PreviewRole(Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallReward[0].itemId);
        }

        /// <summary>
        /// Uses the same three states as UpdatePuzzleInfo. Only state 1 sends a request; the others
        /// show a tip.
        /// </summary>
        void OnbtnSmallRewardClaimClicked()
        {
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallRewardState == 0)
                GameCommon.ShowTips("暂时不能领取，需要继续签到~");
            else if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallRewardState == 1)
            {
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInSmallReward();
            }
            else if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallRewardState == 2)
                GameCommon.ShowTips("奖励已领取～");
        }

        /// <summary>
        /// Mirrors the small-reward handler. Only state 1 sends the big-reward request.
        /// </summary>
        void OnbtnBigRewardClaimClicked()
        {
            if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 0)
                GameCommon.ShowTips("暂时不能领取，需要继续签到~");
            else if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 1)
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInBigRewardVo();
            else if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigRewardState == 2)
                GameCommon.ShowTips("奖励已领取～");
        }

        /// <summary>
        /// Works on a local copy of tomorrowCountdown in seconds, updating the text once a minute.
        /// Example: 3600 gives 60 updates before the loop ends, and the last text stays in place.
        /// </summary>
        IEnumerator IENextClaimTimeCountdown()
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
        /// While the turntable is shown, close and help are hidden; OnTurntableHide shows them
        /// again.
        /// </summary>
        void OnTurntableShow()
        {
            GameObjectEx.SetActiveEx(btnClose, false);
            GameObjectEx.SetActiveEx(btnHelp, false);
        }

        void OnTurntableHide()
        {
            GameObjectEx.SetActiveEx(btnClose, true);
            GameObjectEx.SetActiveEx(btnHelp, true);
        }

        /// <summary>
        /// One entry per board child, in child order; entry i is matched with puzzleInfo.pieces[i]
        /// on each refresh.
        /// </summary>
        List<PuzzleItem> puzzleItems = new List<PuzzleItem>();
        /// <summary>
        /// Wraps one board child and draws it from an AcSignInPieceItem. Clicks are passed out
        /// through onClick.
        /// </summary>
        public class PuzzleItem
        {
            public const string turntable = "Extend/Item/Icon/Common/dualdanturntable.png"; //轮盘icon
            private const string lockBg = "Extend/Minigame/Puzzle/Atlas/pack/puzzle_board_lock.png"; //拼图未解锁
            private const string unlockBg = "Extend/Minigame/Puzzle/Atlas/pack/puzzle_board_unlock.png"; //拼图已解锁

            public Action onClick;
            public AcSignInPieceItem pieceItem;
            int pieceIndex;
            GameObject obj;
            Image bg;
            Image neighbor; //区分相邻拼图用的遮罩
            Image icon;
            Text num;
            GameObject mask;
            Text index;
            GameObject effGo;

            /// <summary>
            /// Children are found by name, and each is required except "mask", which may be absent
            /// and leaves the field null. The click listener is attached here, once per object.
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
            /// State 0 and state 1 without today's claim both look locked. State 1 with today's
            /// claim gets the unlocked board and the effect. State 2 clears the background and
            /// hides the info.
            /// </summary>
            public void SetData(AcSignInPieceItem piece, int index) //index为拼图下标，从0开始
            {
                this.pieceItem = piece;
                pieceIndex = index;
                if (piece.state == 0) //未解锁
                {
                    SetBg(lockBg);
                    ShowInfo("#FFF2EF", "#B60D00");
                    GameObjectEx.SetActiveEx(effGo, false);
                }
                else if (piece.state == 1)
                {
                    // This reads the shared puzzleInfo, so the same piece may look different
                    // before and after the daily claim.
                    if (Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.todayCanReceive) //可领取
                    {
                        SetBg(unlockBg);
                        ShowInfo("#D74F23", "#D74F23");
                        GameObjectEx.SetActiveEx(effGo, true);
                    }
                    else //不可领取
                    {
                        SetBg(lockBg);
                        ShowInfo("#FFF2EF", "#B60D00");
                        GameObjectEx.SetActiveEx(effGo, false);
                    }
                }
                else if (piece.state == 2) //已领取
                {
                    SetBg(null);
                    HideInfo();
                    GameObjectEx.SetActiveEx(effGo, false);
                }
            }

            /// <summary>
            /// A null or empty path clears the sprite and makes the image transparent instead of
            /// loading anything.
            /// </summary>
            void SetBg(string img)
            {
                if (string.IsNullOrEmpty(img))
                {
                    bg.sprite = null;
                    bg.color = Color.clear;
                    return;
                }
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(img, typeof(Sprite), (UnityEngine.Object obj) =>
                {
                    var sprite = obj as Sprite;
                    bg.sprite = sprite;
                    bg.color = Color.white;
                }, false, false);
            }

            /// <summary>
            /// Index text is 1-based: piece index 0 shows "1". A turntable piece shows the
            /// turntable icon with fixed text; other pieces show the first reward's icon and count.
            /// </summary>
            void ShowInfo(string numColor, string indexColor)
            {
                index.text = string.Format("<color={0}>{1}</color>", indexColor, pieceIndex + 1);
                if (pieceItem.isTurnTable)
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(turntable, typeof(Sprite), (UnityEngine.Object obj) =>
                    {
                        icon.sprite = obj as Sprite;
                        GameObjectEx.SetActiveEx(icon.gameObject, true);
                    }, false, false);
                    num.text = "<color=" + numColor + ">轮盘游戏</color>";
                }
                else
                {
                    // If the item has no imagePath entry, the icon keeps whatever it showed
                    // before, and only the count text is updated.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, pieceItem.rewards[0].itemId, "imagePath"))
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(imagePath, typeof(Sprite), (UnityEngine.Object obj) =>
                        {
                            icon.sprite = obj as Sprite;
                            GameObjectEx.SetActiveEx(icon.gameObject, true);
                        }, false, false);
                    }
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
            /// Runs the callback before checking state, so the sound depends on the state at the
            /// time of the tap. Pieces at state 2 stay silent.
            /// </summary>
            void OnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
            {
                onClick?.Invoke();
                if (pieceItem.state < 2)
                    SoundMgr.Instance.PlayVoice("btn_click_positive", null);
            }
        }

        /// <summary>
        /// Tooltip for a single piece, placed at the clicked piece's position.
        /// </summary>
        public class BubbleTip
        {
            GameObject resGo;
            Image imgBg;
            Image imgIcon;
            Text txtName;
            Text txtDesc;

            /// <summary>
            /// Reads four components in a fixed order after Reset, in the same way as InitUi.
            /// </summary>
            public BubbleTip(GameObject obj)
            {
                resGo = obj;
                var rtc = obj.GetComponent<UIRuntimeComponents>();
                rtc.Reset();
                imgBg = rtc.CurrentObject() as Image;
                imgIcon = rtc.CurrentObject() as Image;
                txtName = rtc.CurrentObject() as Text;
                txtDesc = rtc.CurrentObject() as Text;
            }

            /// <summary>
            /// Turntable pieces get fixed icon and text. Other pieces read name and description
            /// from the item config. If the config entry is missing, the old text stays.
            /// </summary>
            public void SetData(AcSignInPieceItem piece, Vector3 pos)
            {
                if (piece.isTurnTable)
                {
                    GameCommon.LoadImage(imgIcon, PuzzleItem.turntable, ImageSizeType.None, null, false);
                    txtName.text = "轮盘游戏";
                    txtDesc.text = "旋转轮盘，获取大奖~";
                }
                else
                {
                    GameCommon.LoadImageByItemId(imgIcon, "item", piece.rewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var cfgItem, piece.rewards[0].itemId))
                    {
                        if (cfgItem.TryGetString(out var name, "name"))
                            txtName.text = name;

                        // The activity's own item shows its config description. Any other item
                        // shows its count followed by its noUnitName text.
                        if (piece.rewards[0].itemId == Singleton<ActivityCollectionMgr>.Instance.activityItemId)
                        {
                            if (cfgItem.TryGetString(out var desc, "desc"))
                                txtDesc.text = desc;
                        }
                        else if (cfgItem.TryGetString(out var noUnitName, "noUnitName"))
                            txtDesc.text = GameCommon.ConvertLongNum2DisplayStr(piece.rewards[0].count) + noUnitName;
                    }
                }
                // Moves the tip to the piece's world position. Activating it is left to the
                // caller.
                resGo.transform.position = pos;
            }
        }
    }
}
