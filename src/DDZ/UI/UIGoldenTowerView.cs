/*
 * Runs a tower-climbing activity screen: a grid of covered tiles the player uncovers by spending
 * tickets, a stack of floor panels that scrolls as floors are cleared, and herb, floor and tower
 * reward panels, all fed from GoldenTowerMgr.towerInfo. Each time the view is enabled, SetView
 * rebuilds the screen from that shared state. A tile click passes the cost and tile position to
 * GoldenTowerMgr.ReqAcGoldenTowerWipe and sets canClick to false. OnWipe, registered for
 * UI_GOLDENTOWER_WIPE, reads GoldenTowerMgr.towerWipe, reveals the tile and chains animations and
 * reward popups into a move to the next floor or a reset to the bottom, after which canClick is
 * set again. Update reopens clicks after 30 seconds if that never happens, and the nested classes
 * wrap prefab children whose parts come from UIRuntimeComponents in a fixed order.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Newtonsoft.Json;
namespace DDZ.UI
{
    public class UIGoldenTowerView : UIBaseView
    {
        UISoundButton btnClose;
        UISoundButton btnHelp;

        RectTransform rtTower;
        /// <summary>
        /// Template floor panel. GenFloor clones it under the same parent, and InitFloor divides
        /// the screen height by its rect height to decide how many panels to lay out.
        /// </summary>
        GameObject objFloor;
        /// <summary>
        /// Base piece under floor 1. It is shown only while floor 1 is the lowest panel, and
        /// MoveToNextFloor hides it once that panel scrolls away.
        /// </summary>
        GameObject objBottom;
        /// <summary>
        /// Panel for the last floor. Awake wraps it once as topFloor, and InitFloor and
        /// MoveToNextFloor reuse that single wrapper rather than cloning it.
        /// </summary>
        GameObject objTop;

        Text txtFloorDesc;
        Text txtFloorNum;

        Text txtRewardName;
        Image imgReward1;
        Text txtRewardNum1;
        Image imgReward2;
        Text txtRewardNum2;
        /// <summary>
        /// Shows the ticket cost of one tile, which is the current floor number: floor 4 reads
        /// "x4".
        /// </summary>
        Text txtTicketNeeded;

        /// <summary>
        /// Parent of the tiles. Awake turns each child into a PuzzleItem in child order, and child
        /// i sits at row i / 3, column i % 3.
        /// </summary>
        GameObject objPuzzle;

        GameObject objProgress;
        Image imgHerb;
        Text txtHerbNum;
        /// <summary>
        /// Filled to herbCount / herbTarget. SetHerbData sets it directly, and OnWipe tweens it to
        /// the new ratio.
        /// </summary>
        Slider herbSlider;
        Image imgHerbReward1;
        Text txtHerbRewardNum1;
        Image imgHerbReward2;
        Text txtHerbRewardNum2;

        RectTransform rtRolePos;
        GameObject objTips;
        Image imgTipIcon;
        Text txtTipContent;
        Text txtLeftTime;

        UISoundButton btnCoin;
        Text txtCoinNum;
        UISoundButton btnDiamond;
        Text txtDiamondNum;
        UISoundButton btnTicket;
        Text txtTicketNum;

        GameObject objFloorReward1;
        Image imgFloorRewardIcon1;
        Text txtFloorRewardNum1;
        GameObject objFloorReward2;
        Image imgFloorRewardIcon2;
        Text txtFloorRewardNum2;

        /// <summary>
        /// Effect objects from here down are switched on and off by the timed coroutines and by
        /// OnWipe. effGuangyun is reparented onto a tile when a key is found.
        /// </summary>
        GameObject effClearance;
        GameObject objGuide;
        GameObject effUnlock;
        GameObject objHeadFrame;
        GameObject effFindKey;
        GameObject effJinbiFly;
        GameObject effTuowei;
        GameObject effGuangyun;

        GameObject effSlider;

        /// <summary>
        /// Shows the "+amount" label for the coin reward while the coin particle flies, and is
        /// hidden when that flight's callback runs.
        /// </summary>
        Text txtGetCoin;

        GameObject objBubbleTips;

        Image imgBg;

        /// <summary>
        /// Indexed as row * 3 + col. OnWipe relies on this layout to turn the row and column in
        /// towerWipe into a tile.
        /// </summary>
        List<PuzzleItem> puzzleItems = new List<PuzzleItem>();

        /// <summary>
        /// Default only. SetView replaces it with towerInfo.totalFloor before any floor is laid
        /// out.
        /// </summary>
        int totalFloor = 9;
        /// <summary>
        /// Floor panels ordered bottom to top, and the last entry may be topFloor. MoveToNextFloor
        /// appends at the end and drops from the front, while MoveToBottom inserts clones at the
        /// front.
        /// </summary>
        List<FloorItem> floorItems = new List<FloorItem>();
        FloorItem topFloor;
        /// <summary>
        /// Kept equal to towerInfo.currentFloor. MoveToNextFloor and MoveToBottom write both at
        /// once, before their animations start.
        /// </summary>
        int curFloor;

        RoleController roleController;

        /// <summary>
        /// Gate for IERandomTips. It is cleared while the role is hidden or while a ShowTips
        /// message is up.
        /// </summary>
        bool canRandomTips = true;
        /// <summary>
        /// True while IEShowTips owns objTips, so that IERandomTips does not hide a message it did
        /// not show.
        /// </summary>
        bool tipsShowing = false;

        /// <summary>
        /// Click lock for the tiles. It is cleared when a tile request is sent and set again by the
        /// ticket-shortfall branch, by the end of each OnWipe path, or by the 30-second timeout in
        /// Update.
        /// </summary>
        bool canClick = true;
        JinbiParticle jinbiParticle;
        /// <summary>
        /// Time.time of the last accepted tile click, which Update uses to measure the 30-second
        /// timeout.
        /// </summary>
        float lastClickTime;

        BubbleTips bubbleTips;

        /// <summary>
        /// Idle clones of effTuowei for FlyHerb. A clone is instantiated only when the queue is
        /// empty, so the pool grows to the largest number of herb flights running at once.
        /// </summary>
        Queue<GameObject> effPool = new Queue<GameObject>();

        /// <summary>
        /// Fetches all UI references through InitUi right after the base view has initialised.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Every field is read in turn from UIRuntimeComponents after Reset, and each CurrentObject
        /// call yields the next registered object. The order of these assignments must therefore
        /// match the prefab's registration order. Inserting or reordering one line shifts every
        /// later field, and the "as" cast then yields null when a type no longer matches.
        /// </summary>
        public void InitUi()
        {
            var tempUIRuntimeCmpt = this.gameObject.GetComponent<UIRuntimeComponents>();
            tempUIRuntimeCmpt.Reset();
            btnClose = tempUIRuntimeCmpt.CurrentObject() as UISoundButton;
            btnHelp = tempUIRuntimeCmpt.CurrentObject() as UISoundButton;

            rtTower = tempUIRuntimeCmpt.CurrentObject() as RectTransform;
            objFloor = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            objBottom = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            objTop = tempUIRuntimeCmpt.CurrentObject() as GameObject;

            txtFloorDesc = tempUIRuntimeCmpt.CurrentObject() as Text;
            txtFloorNum = tempUIRuntimeCmpt.CurrentObject() as Text;

            txtRewardName = tempUIRuntimeCmpt.CurrentObject() as Text;
            imgReward1 = tempUIRuntimeCmpt.CurrentObject() as Image;
            txtRewardNum1 = tempUIRuntimeCmpt.CurrentObject() as Text;
            imgReward2 = tempUIRuntimeCmpt.CurrentObject() as Image;
            txtRewardNum2 = tempUIRuntimeCmpt.CurrentObject() as Text;
            txtTicketNeeded = tempUIRuntimeCmpt.CurrentObject() as Text;

            objPuzzle = tempUIRuntimeCmpt.CurrentObject() as GameObject;

            objProgress = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            imgHerb = tempUIRuntimeCmpt.CurrentObject() as Image;
            txtHerbNum = tempUIRuntimeCmpt.CurrentObject() as Text;
            herbSlider = tempUIRuntimeCmpt.CurrentObject() as Slider;
            imgHerbReward1 = tempUIRuntimeCmpt.CurrentObject() as Image;
            txtHerbRewardNum1 = tempUIRuntimeCmpt.CurrentObject() as Text;
            imgHerbReward2 = tempUIRuntimeCmpt.CurrentObject() as Image;
            txtHerbRewardNum2 = tempUIRuntimeCmpt.CurrentObject() as Text;

            rtRolePos = tempUIRuntimeCmpt.CurrentObject() as RectTransform;
            objTips = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            imgTipIcon = tempUIRuntimeCmpt.CurrentObject() as Image;
            txtTipContent = tempUIRuntimeCmpt.CurrentObject() as Text;
            txtLeftTime = tempUIRuntimeCmpt.CurrentObject() as Text;

            btnCoin = tempUIRuntimeCmpt.CurrentObject() as UISoundButton;
            txtCoinNum = tempUIRuntimeCmpt.CurrentObject() as Text;
            btnDiamond = tempUIRuntimeCmpt.CurrentObject() as UISoundButton;
            txtDiamondNum = tempUIRuntimeCmpt.CurrentObject() as Text;
            btnTicket = tempUIRuntimeCmpt.CurrentObject() as UISoundButton;
            txtTicketNum = tempUIRuntimeCmpt.CurrentObject() as Text;

            objFloorReward1 = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            imgFloorRewardIcon1 = tempUIRuntimeCmpt.CurrentObject() as Image;
            txtFloorRewardNum1 = tempUIRuntimeCmpt.CurrentObject() as Text;
            objFloorReward2 = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            imgFloorRewardIcon2 = tempUIRuntimeCmpt.CurrentObject() as Image;
            txtFloorRewardNum2 = tempUIRuntimeCmpt.CurrentObject() as Text;

            effClearance = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            objGuide = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            effUnlock = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            objHeadFrame = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            effFindKey = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            effJinbiFly = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            effTuowei = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            effGuangyun = tempUIRuntimeCmpt.CurrentObject() as GameObject;

            effSlider = tempUIRuntimeCmpt.CurrentObject() as GameObject;

            txtGetCoin = tempUIRuntimeCmpt.CurrentObject() as Text;

            objBubbleTips = tempUIRuntimeCmpt.CurrentObject() as GameObject;

            imgBg = tempUIRuntimeCmpt.CurrentObject() as Image;
        }

        /// <summary>
        /// Wires the five header buttons, wraps the top panel, builds one PuzzleItem per tile child
        /// with its click handler, and hooks every reward icon so that a tap opens the shared info
        /// bubble.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            this.btnClose.AddListener(OnbtnCloseClicked);
            this.btnHelp.AddListener(OnbtnHelpClicked);
            this.btnCoin.AddListener(OnbtnCoinClicked);
            this.btnDiamond.AddListener(OnbtnDiamondClicked);
            this.btnTicket.AddListener(OnbtnTicketClicked);

            topFloor = new FloorItem(objTop);

            for (int i = 0; i < objPuzzle.transform.childCount; i++)
            {
                var item = new PuzzleItem(objPuzzle.transform.GetChild(i).gameObject);
                // Row and column are computed per iteration and captured by the handler, so each
                // tile knows its own position: child 5 gives row 1, column 2.
                var row = i / 3;
                var col = i - row * 3;
                item.onClick = () =>
                {
                    // The click is ignored while a request is pending (canClick false) or when the
                    // tile is already uncovered. The bubble is hidden in every case.
                    if (canClick && !item.claimed)
                    {
                        canClick = false;
                        lastClickTime = Time.time;
                        // The cost of uncovering one tile equals the current floor number, so a
                        // tile on floor 6 costs 6 tickets.
                        var ticket = Singleton<GoldenTowerMgr>.Instance.towerInfo.currentFloor;
                        // When tickets fall short, the buy window opens preset to the shortfall.
                        // On floor 5 with 2 tickets, initialVal is 3. No request goes out, so
                        // clicks are reopened at once.
                        if (UserData.Instance.raffleCoin < ticket)
                        {
                            UIFestivalZPBuyViewData viewdata = new UIFestivalZPBuyViewData();
                            viewdata.initialVal = ticket - (int)UserData.Instance.raffleCoin;
                            viewdata.product = Singleton<GoldenTowerMgr>.Instance.towerInfo.productInfo;
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFestivalZPBuy>(null, viewdata);
                            canClick = true;
                        }
                        else
                        {
                            // canClick stays false until OnWipe finishes a path or Update times
                            // out. PuzzleItem.claimed is set later by PlayAni, not here.
                            Singleton<GoldenTowerMgr>.Instance.ReqAcGoldenTowerWipe(ticket, row, col);
                            SoundMgr.Instance.PlayVoice("btn_click_positive");
                        }
                    }
                    objBubbleTips.SetActiveEx(false);
                };
                puzzleItems.Add(item);
            }

            jinbiParticle = new JinbiParticle(effJinbiFly);
            bubbleTips = new BubbleTips(objBubbleTips);

            // Tapping the background closes the info bubble.
            EventTriggerListener.GetListener(imgBg.gameObject).onPointerClick += delegate (GameObject go, PointerEventData e)
            {
                objBubbleTips.SetActiveEx(false);
                return;
            };

            // Each reward icon shows the bubble for the item at the matching index of its
            // towerInfo list, positioned at the icon. The second icons read index 1, so their
            // lists need two entries whenever those icons can be tapped.
            EventTriggerListener.GetListener(imgReward1.gameObject).onPointerClick += delegate (GameObject go, PointerEventData e)
            {
                this.bubbleTips.SetData(Singleton<GoldenTowerMgr>.Instance.towerInfo.towerRewards[0].itemId, imgReward1.transform.position);
                this.objBubbleTips.SetActiveEx(true);
                return;
            };
            EventTriggerListener.GetListener(imgReward2.gameObject).onPointerClick += delegate (GameObject go, PointerEventData e)
            {
                this.bubbleTips.SetData(Singleton<GoldenTowerMgr>.Instance.towerInfo.towerRewards[1].itemId, imgReward2.transform.position);
                this.objBubbleTips.SetActiveEx(true);
                return;
            };

            EventTriggerListener.GetListener(objFloorReward1).onPointerClick += delegate (GameObject go, PointerEventData e)
            {
                this.bubbleTips.SetData(Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards[0].itemId, this.objFloorReward1.transform.position);
                this.objBubbleTips.SetActiveEx(true);
                return;
            };
            EventTriggerListener.GetListener(objFloorReward2).onPointerClick += delegate (GameObject go, PointerEventData e)
            {
                this.bubbleTips.SetData(Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards[1].itemId, this.objFloorReward2.transform.position);
                this.objBubbleTips.SetActiveEx(true);
                return;
            };

            EventTriggerListener.GetListener(imgHerbReward1.gameObject).onPointerClick += delegate (GameObject go, PointerEventData e)
            {
                this.bubbleTips.SetData(Singleton<GoldenTowerMgr>.Instance.towerInfo.herbRewards[0].itemId, imgHerbReward1.transform.position);
                this.objBubbleTips.SetActiveEx(true);
                return;
            };
            EventTriggerListener.GetListener(imgHerbReward2.gameObject).onPointerClick += delegate (GameObject go, PointerEventData e)
            {
                this.bubbleTips.SetData(Singleton<GoldenTowerMgr>.Instance.towerInfo.herbRewards[1].itemId, imgHerbReward2.transform.position);
                this.objBubbleTips.SetActiveEx(true);
                return;
            };
        }

        /// <summary>
        /// Reopens tile clicks 30 seconds after the last accepted click if no OnWipe path has done
        /// so already.
        /// </summary>
        void Update()
        {
            if (!canClick && Time.time - lastClickTime > 30f)
            {
                canClick = true;
            }
        }

        /// <summary>
        /// The screen is rebuilt from towerInfo every time the view becomes active.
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

        }
        /// <summary>
        /// Event 1100 refreshes the currency labels, the wipe event drives OnWipe, and the
        /// gift-payment event feeds BuySucceed. Each Register has a matching Unregister in
        /// OnRemoveListener.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
            EventCenter.Instance.Register(UIEventType.UI_GOLDENTOWER_WIPE, OnWipe);
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucceed);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_GOLDENTOWER_WIPE, OnWipe);
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucceed);
        }
        #region 数据
        /// <summary>
        /// Lays the whole screen out from towerInfo. It sets curFloor and totalFloor first, because
        /// InitFloor, GenFloor and the labels all read them.
        /// </summary>
        void SetView()
        {
            var info = Singleton<GoldenTowerMgr>.Instance.towerInfo;
            this.curFloor = info.currentFloor;
            this.totalFloor = info.totalFloor;
            this.topFloor.SetData(this.totalFloor);
            InitFloor(this.curFloor);
            LoadRole();
            // Starts a countdown that writes the time left until info.endTime into txtLeftTime,
            // with a fixed prefix.
            this.StartCoroutine(GameCommon.IELeftTimeCountdown(this.txtLeftTime, info.endTime, "剩余时间：", ""));
            SetHerbData(info.herbCount, info.herbTarget);
            SetHerbReward(info.herbRewards);
            SetFloorData(this.curFloor, this.totalFloor);
            SetFloorReward(info.floorRewards);
            SetTowerRewards(info.towerRewards);
            this.txtTicketNeeded.text = $"x{info.currentFloor}";

            // Maps floor to mask style: floors 1 to 3 give level 1, 4 to 6 give level 2, and 7 and
            // up give level 3. Floor 6 therefore uses level 2. ResetPuzzlePanel repeats the same
            // mapping.
            int level;
            if (this.curFloor < 4)
            {
                level = 1;
            }
            else if (this.curFloor < 7)
            {
                level = 2;
            }
            else
            {
                level = 3;
            }
            // Each tile restores itself from towerInfo.currentMap and rewardDic, so tiles
            // uncovered earlier show their reward again.
            for (int i = 0; i < puzzleItems.Count; i++)
            {
                var row = i / 3;
                var col = i - row * 3;
                puzzleItems[i].SetMask(level);
                puzzleItems[i].SetData(row, col);
            }

            // PlayerPrefs.GetInt returns 0 for a missing key, so the guide appears the first time
            // on a device and is suppressed afterwards by storing 1.
            if (PlayerPrefs.GetInt("goldentower") == 0)
            {
                objGuide.SetActiveEx(true);
                PlayerPrefs.SetInt("goldentower", 1);
            }

            UpdateUserDataInfo();
        }

        /// <summary>
        /// Writes "count/target" in two colours and sets the slider to their ratio: 3 of 10 gives
        /// 0.3. The target must be nonzero for the ratio to be a fraction.
        /// </summary>
        void SetHerbData(int count, int target)
        {
            txtHerbNum.text = $"<color=#ffb80e>{count}</color>/<color=#9c9ff2>{target}</color>";
            herbSlider.value = count * 1.0f / target;
        }

        /// <summary>
        /// The first reward entry is required. The second slot is filled only when the list has two
        /// or more entries; otherwise it keeps whatever it showed before.
        /// </summary>
        void SetHerbReward(List<RewardItem> rewards)
        {
            GameCommon.LoadImageByItemId(imgHerbReward1, "item", rewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
            txtHerbRewardNum1.text = "x" + GameCommon.ConvertLongNum2DisplayStr(rewards[0].count);
            if (rewards.Count > 1)
            {
                GameCommon.LoadImageByItemId(imgHerbReward2, "item", rewards[1].itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                txtHerbRewardNum2.text = "x" + GameCommon.ConvertLongNum2DisplayStr(rewards[1].count);
            }
        }

        /// <summary>
        /// Formats the floor title and the "(current/total)" counter.
        /// </summary>
        void SetFloorData(int cur, int total)
        {
            txtFloorDesc.text = $"第{cur}层奖励";
            txtFloorNum.text = $"（{cur}/{total}）";
        }

        /// <summary>
        /// Same one-or-two-entry rule as SetHerbReward, applied to the floor reward slots.
        /// </summary>
        void SetFloorReward(List<RewardItem> rewards)
        {
            GameCommon.LoadImageByItemId(imgFloorRewardIcon1, "item", rewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
            txtFloorRewardNum1.text = "x" + GameCommon.ConvertLongNum2DisplayStr(rewards[0].count);
            if (rewards.Count > 1)
            {
                GameCommon.LoadImageByItemId(imgFloorRewardIcon2, "item", rewards[1].itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                txtFloorRewardNum2.text = "x" + GameCommon.ConvertLongNum2DisplayStr(rewards[1].count);
            }
        }

        /// <summary>
        /// The first tower reward is drawn through SetHeadAvatar. One specific item id hides the
        /// count and shows objHeadFrame, and any other id shows its count and hides the frame.
        /// </summary>
        void SetTowerRewards(List<RewardItem> rewards)
        {
            GameCommon.SetHeadAvatar(imgReward1, "item", rewards[0].itemId, 1f, ImageSizeType.None, null);
            if (rewards[0].itemId == "item:15040")
            {
                this.txtRewardNum1.text = "";
                this.objHeadFrame.SetActiveEx(true);
            }
            else
            {
                this.txtRewardNum1.text = "x" + GameCommon.ConvertLongNum2DisplayStr(rewards[0].count);
                this.objHeadFrame.SetActiveEx(false);
            }
            if (rewards.Count > 1)
            {
                GameCommon.LoadImageByItemId(imgReward2, "item", rewards[1].itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                txtRewardNum2.text = "x" + GameCommon.ConvertLongNum2DisplayStr(rewards[1].count);
            }
        }

        /// <summary>
        /// Places the floor panels 373 units apart. visibleFloors is Screen.height divided by the
        /// panel height plus one, in integer division: 1920 over a 373-high panel gives 5 + 1 = 6.
        /// Floor 1 starts at the bottom with objBottom. The last floor shows only the floor below
        /// it plus the top panel. Any other floor starts one floor below the current one.
        /// </summary>
        void InitFloor(int floor)
        {
            var visibleFloors = Screen.height / (int)(this.objFloor.transform as RectTransform).rect.height + 1;
            if (floor == 1)
            {
                objBottom.SetActiveEx(true);
                objTop.SetActiveEx(false);
                for (int i = 0; i < visibleFloors; i++)
                {
                    var f = floor + i;
                    // Ordinary floors are cloned until the last floor is reached. The last floor
                    // uses topFloor instead, and floors past it are skipped.
                    if (f < this.totalFloor)
                    {
                        // Slot i sits at y = -30 + i * 373: slot 0 at -30 and slot 2 at 716.
                        var item = GenFloor(f, new Vector3(-358, -30 + i * 373, 0));
                        this.floorItems.Add(item);
                    }
                    else if (f == this.totalFloor)
                    {
                        objTop.SetActiveEx(true);
                        // The top panel sits 270 above the slot it would otherwise take, so it
                        // appears higher than an ordinary floor.
                        topFloor.SetLocalPosition(new Vector3(-358, -30 + i * 373 + 270, 0));
                        topFloor.SetDark(true);
                        topFloor.SetLock(true);
                        this.floorItems.Add(topFloor);
                    }
                }
            }
            else if (floor == this.totalFloor)
            {
                objBottom.SetActiveEx(false);
                objTop.SetActiveEx(true);
                // On the last floor, the floor below is at -403 (one step under the usual -30
                // base) and the top panel is at 240.
                topFloor.SetLocalPosition(new Vector3(-358, 240, 0));
                var item = GenFloor(floor - 1, new Vector3(-358, -403, 0));
                this.floorItems.Add(item);
                this.floorItems.Add(topFloor);
            }
            else
            {
                objBottom.SetActiveEx(false);
                objTop.SetActiveEx(false);
                // One extra slot is taken because slot 0 holds the floor below. That floor lands
                // at -403, and the current floor lands at -30, where floor 1 sits in the first
                // layout.
                for (int i = 0; i < visibleFloors + 1; i++)
                {
                    var f = floor + i - 1;
                    if (f < this.totalFloor)
                    {
                        var item = GenFloor(f, new Vector3(-358, -30 + (i - 1) * 373, 0));
                        this.floorItems.Add(item);
                    }
                    else if (f == this.totalFloor)
                    {
                        objTop.SetActiveEx(true);
                        topFloor.SetLocalPosition(new Vector3(-358, -30 + (i - 1) * 373 + 270, 0));
                        topFloor.SetDark(true);
                        topFloor.SetLock(true);
                        this.floorItems.Add(topFloor);
                    }
                }
            }
        }

        /// <summary>
        /// Clones the template under the same parent and styles it relative to curFloor: floors
        /// above are dark and locked, the current floor is lit and unlocked, and floors below are
        /// dark but unlocked.
        /// </summary>
        FloorItem GenFloor(int floor, Vector3 localPos)
        {
            var go = GameObject.Instantiate<GameObject>(this.objFloor, this.objFloor.transform.parent);
            var item = new FloorItem(go);
            item.SetData(floor);
            item.SetLocalPosition(localPos);
            item.SetActive(true);
            if (floor > this.curFloor)
            {
                item.SetDark(true);
                item.SetLock(true);
            }
            else if (floor == this.curFloor)
            {
                item.SetDark(false);
                item.SetLock(false);
            }
            else
            {
                item.SetDark(true);
                item.SetLock(false);
            }
            return item;
        }

        /// <summary>
        /// curFloor and towerInfo.currentFloor rise immediately, before the tween. OnWipe calls
        /// SetFloorData and sets the cost label right after this call and relies on seeing the new
        /// floor.
        /// </summary>
        void MoveToNextFloor(float duration, System.Action callback = null)
        {
            HideRole();
            this.curFloor += 1;
            Singleton<GoldenTowerMgr>.Instance.towerInfo.currentFloor = this.curFloor;

            // Adds a panel above the highest one. Below floor 8 it adds a clone 373 higher. At
            // floor 8 it adds the top panel 643 higher, which is 373 plus the 270 offset.
            var item = this.floorItems[this.floorItems.Count - 1];
            if (item.Floor < 8)
            {
                var newItem = GenFloor(item.Floor + 1, item.LocalPosition + new Vector3(0, 373, 0));
                this.floorItems.Add(newItem);
            }
            else if (item.Floor == 8)
            {
                objTop.SetActiveEx(true);
                topFloor.SetLocalPosition(item.LocalPosition + new Vector3(0, 643, 0));
                topFloor.SetDark(true);
                topFloor.SetLock(true);
                this.floorItems.Add(topFloor);
            }

            // Once floor 1 is the lowest panel and the stack starts sliding down, the base piece
            // is hidden.
            if (this.floorItems[0].Floor == 1)
            {
                this.objBottom.SetActiveEx(false);
            }

            // Every panel slides down 373 units. Only the tween of the last panel runs the
            // follow-up, and index is a per-iteration copy so that each callback compares its own
            // position.
            for (int i = 0; i < this.floorItems.Count; i++)
            {
                var y = this.floorItems[i].LocalPosition.y;
                var index = i;
                this.floorItems[i].DoLocalMoveY(y - 373, duration, delegate ()
                {
                    if (index == this.floorItems.Count - 1)
                    {
                        // From floor 3 upward the lowest panel is destroyed to keep the list
                        // short. Moving from 2 to 3 drops floor 1, leaving floor 2 at index 0 and
                        // floor 3 at index 1. Moving from 1 to 2 keeps floor 1, which is already
                        // at index 0.
                        if (this.curFloor > 2)
                        {
                            var first = this.floorItems[0];
                            this.floorItems.RemoveAt(0);
                            first.Destroy();
                        }

                        ShowUnlockEff();
                        // After any trim, index 0 is the floor just left and index 1 is the new
                        // current floor, so the first is dimmed and the second lit and unlocked.
                        this.floorItems[0].SetDark(true);
                        this.floorItems[1].SetDark(false);
                        this.floorItems[1].SetLock(false);
                        ShowRole();
                        ShowTips("施主，运气不错，大奖就在前方");
                        callback?.Invoke();
                    }
                });
            }
        }

        /// <summary>
        /// Returns to floor 1 after a clear. It dims and locks every panel, then prepends
        /// totalFloor - 2 clones, each one floor lower and 373 further down, and slides everything
        /// up by (totalFloor - 1) * 373. With 9 floors and floor 8 at -403, floor 1 is created at
        /// -3014 and ends at -30 after the 2984 shift.
        /// </summary>
        void MoveToBottom(float duration, System.Action callback = null)
        {
            HideRole();
            // Set before GenFloor runs below, so the new floor-1 clone comes out lit and unlocked
            // while the higher clones come out locked.
            this.curFloor = 1;
            Singleton<GoldenTowerMgr>.Instance.towerInfo.currentFloor = this.curFloor;

            for (int i = 0; i < this.floorItems.Count; i++)
            {
                this.floorItems[i].SetDark(true);
                this.floorItems[i].SetLock(true);
            }

            for (int i = 0; i < this.totalFloor - 2; i++)
            {
                var newItem = GenFloor(this.floorItems[0].Floor - 1, this.floorItems[0].LocalPosition + new Vector3(0, -373, 0));
                this.floorItems.Insert(0, newItem);
            }

            for (int i = 0; i < this.floorItems.Count; i++)
            {
                var index = i;
                // Only the tween of the first panel, the new floor 1, shows the base, brings back
                // the role and fires the callback.
                this.floorItems[i].DoLocalMoveY(this.floorItems[i].LocalPosition.y + (this.totalFloor - 1) * 373, duration, delegate ()
                {
                    if (index == 0)
                    {
                        this.objBottom.SetActiveEx(true);
                        ShowRole();
                        callback?.Invoke();
                    }
                });
            }
        }

        /// <summary>
        /// Handles one tile result from towerWipe. It first updates the ticket count, then reveals
        /// the tile, then branches on the reward kind: key, coins, herb, or anything else.
        /// </summary>
        void OnWipe()
        {
            this.objGuide.SetActiveEx(false);
            var towerInfo = Singleton<GoldenTowerMgr>.Instance.towerInfo;
            var towerWipe = Singleton<GoldenTowerMgr>.Instance.towerWipe;

            UserData.Instance.raffleCoin = towerWipe.raffle;
            this.txtTicketNum.text = GameCommon.ConvertLongNum2DisplayStrNew(towerWipe.raffle);
            var rewards = new List<RewardItem>();
            // The reward is looked up by towerWipe.reward before rewardDic can be replaced just
            // below, so the lookup has to stay ahead of the Clear.
            rewards.Add(Singleton<GoldenTowerMgr>.Instance.rewardDic[towerWipe.reward]);
            // When the result lists next reward ids, rewardDic is rebuilt with only the first
            // reward of each entry. PuzzleItem.SetData reads it later when tiles are restored.
            if (towerWipe.nextRewardsId != null && towerWipe.nextRewardsId.Count > 0)
            {
                Singleton<GoldenTowerMgr>.Instance.rewardDic.Clear();
                foreach (var item in towerWipe.nextRewardsId)
                {
                    Singleton<GoldenTowerMgr>.Instance.rewardDic.Add(item.id, item.rewards[0]);
                }
            }

            // Converts the result position to a tile index: row 2, column 1 gives 7.
            var index = towerWipe.row * 3 + towerWipe.column;
            puzzleItems[index].SetReward(rewards[0].itemId, rewards[0].count);
            // Everything after the reveal runs in PlayAni's callback, about 0.6 seconds later.
            puzzleItems[index].PlayAni(() =>
            {
                if (rewards[0].itemId == "icon:floorKey")
                {
                    //找到钥匙特效
                    this.effGuangyun.transform.SetParent(this.puzzleItems[index].Transform);
                    this.effGuangyun.transform.localPosition = Vector3.zero;
                    this.effGuangyun.transform.SetSiblingIndex(1);
                    this.effGuangyun.SetActiveEx(true);
                    this.ShowFindKeyEff(() =>
                    {
                        // Only a cleared floor goes on to the floor reward popup and the later
                        // steps.
                        if (towerWipe.isFloorClear == 1)
                        {
                            //展示奖励
                            var items = new List<string>();
                            // Item ids of the floor rewards, used below to find which floor-reward
                            // icon the herb should fly from.
                            foreach (var item in towerWipe.floorRewards)
                            {
                                items.Add(item.itemId);
                            }

                            // After the player closes the floor popup, herbs are counted first,
                            // then the tower clear or the move to the next floor follows.
                            UIRewardPopupsMgr.Instance.OpenWindowNormal(towerWipe.floorRewards, () =>
                            {
                                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                if (towerWipe.herbCount > 0)
                                {
                                    Transform from = null;
                                    // The second entry is checked only when the floor reward
                                    // list holds one. The herb flies
                                    // from whichever floor-reward icon shows it.
                                    if (items[0] == "icon:herb")
                                    {
                                        from = imgFloorRewardIcon1.transform;
                                    }
                                    else if (items.Count > 1 && items[1] == "icon:herb")
                                    {
                                        from = imgFloorRewardIcon2.transform;
                                    }
                                    // When neither floor-reward icon shows a herb, the flight and
                                    // slider update are skipped and the tower or floor step runs
                                    // straight away.
                                    if (from != null)
                                    {
                                        this.FlyHerb(from.position, this.imgHerb.transform.position, delegate ()
                                        {
                                            // Switching the effect off and on again restarts it
                                            // for each new herb.
                                            this.effSlider.SetActiveEx(false);
                                            this.effSlider.SetActiveEx(true);

                                            this.txtHerbNum.text = $"<color=#ffb80e>{towerWipe.herbCount}</color>/<color=#9c9ff2>{towerInfo.herbTarget}</color>";
                                            // Tweens the slider from its current value to the new
                                            // ratio over 0.5 seconds: 6 of 10 gives 0.6.
                                            DOTween.To(() => this.herbSlider.value, (value) => { this.herbSlider.value = value; }, towerWipe.herbCount * 1.0f / towerInfo.herbTarget, 0.5f).OnComplete(delegate ()
                                            {
                                                // A 0.2-second pause after the slider tween, before
                                                // any popup.
                                                Timer.DelayCallBack(0.2f, (args) =>
                                                {
                                                    // A herb milestone opens the herb reward popup.
                                                    // Closing it swaps in the next target and rewards,
                                                    // then continues with the tower or floor step.
                                                    if (towerWipe.isHerbReward == 1)
                                                    {
                                                        UIRewardPopupsMgr.Instance.OpenWindowNormal(towerWipe.herbRewards, () =>
                                            {
                                                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                                // towerInfo.herbTarget is updated before
                                                // SetHerbData, so later slider ratios in OnWipe
                                                // divide by the new target.
                                                towerInfo.herbTarget = towerWipe.nextHerbTarget;
                                                this.SetHerbData(towerWipe.herbCount, towerWipe.nextHerbTarget);
                                                this.SetHerbReward(towerWipe.nextHerbRewards);
                                                Singleton<GoldenTowerMgr>.Instance.towerInfo.herbRewards = towerWipe.nextHerbRewards;

                                                // A tower clear plays the clearance effect, shows
                                                // the tower rewards and then resets to floor 1.
                                                // Otherwise the stack moves up one floor.
                                                if (towerWipe.isTowerClear == 1)
                                                {
                                                    this.ShowClearanceEff(() =>
                                                                {
                                                                    // The confirm action and the other close action run
                                                                    // identical bodies, so the tower resets however the
                                                                    // popup is closed.
                                                                    UIRewardPopupsMgr.Instance.OpenWindowNormal(towerWipe.towerRewards, () =>
                                                                {
                                                                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                                                    // MoveToBottom sets curFloor to 1 at once, so the
                                                                    // labels and cost set below show floor 1 and "x1".
                                                                    // Clicks reopen only when the slide finishes.
                                                                    MoveToBottom(1, () =>
                                                                        {
                                                                            canClick = true;
                                                                        });
                                                                    this.SetTowerRewards(towerWipe.nextTowerRewards);
                                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.towerRewards = towerWipe.nextTowerRewards;
                                                                    this.SetFloorData(this.curFloor, this.totalFloor);
                                                                    this.SetFloorReward(towerWipe.nextFloorRewards);
                                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards = towerWipe.nextFloorRewards;
                                                                    this.ResetPuzzlePanel();
                                                                    this.txtTicketNeeded.text = $"x{this.curFloor}";
                                                                }, "确定", null, "", null, () =>
                                                                {
                                                                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                                                    MoveToBottom(1, () =>
                                                                        {
                                                                            canClick = true;
                                                                        });
                                                                    this.SetTowerRewards(towerWipe.nextTowerRewards);
                                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.towerRewards = towerWipe.nextTowerRewards;
                                                                    this.SetFloorData(this.curFloor, this.totalFloor);
                                                                    this.SetFloorReward(towerWipe.nextFloorRewards);
                                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards = towerWipe.nextFloorRewards;
                                                                    this.ResetPuzzlePanel();
                                                                    this.txtTicketNeeded.text = $"x{this.curFloor}";
                                                                });
                                                                });
                                                }
                                                else
                                                {
                                                    // MoveToNextFloor has already raised curFloor when
                                                    // it returns, so the labels below show the new
                                                    // floor.
                                                    MoveToNextFloor(1, delegate ()
                                                    {
                                                    });
                                                    this.SetFloorData(this.curFloor, this.totalFloor);
                                                    this.SetFloorReward(towerWipe.nextFloorRewards);
                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards = towerWipe.nextFloorRewards;
                                                    // Covers every tile again with the mask for the new
                                                    // floor's level and marks them unclaimed.
                                                    this.ResetPuzzlePanel();
                                                    this.txtTicketNeeded.text = $"x{this.curFloor}";
                                                    canClick = true;
                                                }
                                            });
                                                    }
                                                    else
                                                    {
                                                        if (towerWipe.isTowerClear == 1)
                                                        {
                                                            this.ShowClearanceEff(() =>
                                                            {
                                                                UIRewardPopupsMgr.Instance.OpenWindowNormal(towerWipe.towerRewards, () =>
                                                                {
                                                                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                                                    MoveToBottom(1, () =>
                                                                    {
                                                                        canClick = true;
                                                                    });
                                                                    this.SetTowerRewards(towerWipe.nextTowerRewards);
                                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.towerRewards = towerWipe.nextTowerRewards;
                                                                    this.SetFloorData(this.curFloor, this.totalFloor);
                                                                    this.SetFloorReward(towerWipe.nextFloorRewards);
                                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards = towerWipe.nextFloorRewards;
                                                                    this.ResetPuzzlePanel();
                                                                    this.txtTicketNeeded.text = $"x{this.curFloor}";
                                                                }, "确定", null, "", null, () =>
                                                                {
                                                                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                                                    MoveToBottom(1, () =>
                                                                    {
                                                                        canClick = true;
                                                                    });
                                                                    this.SetTowerRewards(towerWipe.nextTowerRewards);
                                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.towerRewards = towerWipe.nextTowerRewards;
                                                                    this.SetFloorData(this.curFloor, this.totalFloor);
                                                                    this.SetFloorReward(towerWipe.nextFloorRewards);
                                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards = towerWipe.nextFloorRewards;
                                                                    this.ResetPuzzlePanel();
                                                                    this.txtTicketNeeded.text = $"x{this.curFloor}";
                                                                });
                                                            });
                                                        }
                                                        else
                                                        {
                                                            MoveToNextFloor(1, delegate ()
                                                            {
                                                                canClick = true;
                                                            });
                                                            this.SetFloorData(this.curFloor, this.totalFloor);
                                                            this.SetFloorReward(towerWipe.nextFloorRewards);
                                                            Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards = towerWipe.nextFloorRewards;
                                                            this.ResetPuzzlePanel();
                                                            this.txtTicketNeeded.text = $"x{this.curFloor}";
                                                        }
                                                    }
                                                });
                                            });
                                        });
                                    }
                                    else
                                    {
                                        // Same tower-clear or next-floor step as above, reached
                                        // when the floor rewards hold no herb icon.
                                        if (towerWipe.isTowerClear == 1)
                                        {
                                            this.ShowClearanceEff(() =>
                                            {
                                                UIRewardPopupsMgr.Instance.OpenWindowNormal(towerWipe.towerRewards, () =>
                                                {
                                                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                                    MoveToBottom(1, () =>
                                                    {
                                                        canClick = true;
                                                    });
                                                    this.SetTowerRewards(towerWipe.nextTowerRewards);
                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.towerRewards = towerWipe.nextTowerRewards;
                                                    this.SetFloorData(this.curFloor, this.totalFloor);
                                                    this.SetFloorReward(towerWipe.nextFloorRewards);
                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards = towerWipe.nextFloorRewards;
                                                    this.ResetPuzzlePanel();
                                                    this.txtTicketNeeded.text = $"x{this.curFloor}";
                                                }, "确定", null, "", null, () =>
                                                {
                                                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                                    MoveToBottom(1, () =>
                                                    {
                                                        canClick = true;
                                                    });
                                                    this.SetTowerRewards(towerWipe.nextTowerRewards);
                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.towerRewards = towerWipe.nextTowerRewards;
                                                    this.SetFloorData(this.curFloor, this.totalFloor);
                                                    this.SetFloorReward(towerWipe.nextFloorRewards);
                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards = towerWipe.nextFloorRewards;
                                                    this.ResetPuzzlePanel();
                                                    this.txtTicketNeeded.text = $"x{this.curFloor}";
                                                });
                                            });
                                        }
                                        else
                                        {
                                            MoveToNextFloor(1, delegate ()
                                            {
                                                canClick = true;
                                            });
                                            this.SetFloorData(this.curFloor, this.totalFloor);
                                            this.SetFloorReward(towerWipe.nextFloorRewards);
                                            Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards = towerWipe.nextFloorRewards;
                                            this.ResetPuzzlePanel();
                                            this.txtTicketNeeded.text = $"x{this.curFloor}";
                                        }
                                    }
                                }
                                else
                                {
                                    // Same step again, reached when this result carries no herbs.
                                    if (towerWipe.isTowerClear == 1)
                                    {
                                        this.ShowClearanceEff(() =>
                                            {
                                                UIRewardPopupsMgr.Instance.OpenWindowNormal(towerWipe.towerRewards, () =>
                                                {
                                                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                                    MoveToBottom(1, () =>
                                                    {
                                                        canClick = true;
                                                    });
                                                    this.SetTowerRewards(towerWipe.nextTowerRewards);
                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.towerRewards = towerWipe.nextTowerRewards;
                                                    this.SetFloorData(this.curFloor, this.totalFloor);
                                                    this.SetFloorReward(towerWipe.nextFloorRewards);
                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards = towerWipe.nextFloorRewards;
                                                    this.ResetPuzzlePanel();
                                                    this.txtTicketNeeded.text = $"x{this.curFloor}";
                                                }, "确定", null, "", null, () =>
                                                {
                                                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                                    MoveToBottom(1, () =>
                                                    {
                                                        canClick = true;
                                                    });
                                                    this.SetTowerRewards(towerWipe.nextTowerRewards);
                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.towerRewards = towerWipe.nextTowerRewards;
                                                    this.SetFloorData(this.curFloor, this.totalFloor);
                                                    this.SetFloorReward(towerWipe.nextFloorRewards);
                                                    Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards = towerWipe.nextFloorRewards;
                                                    this.ResetPuzzlePanel();
                                                    this.txtTicketNeeded.text = $"x{this.curFloor}";
                                                });
                                            });
                                    }
                                    else
                                    {
                                        MoveToNextFloor(1, delegate ()
                                        {
                                            canClick = true;
                                        });
                                        this.SetFloorData(this.curFloor, this.totalFloor);
                                        this.SetFloorReward(towerWipe.nextFloorRewards);
                                        Singleton<GoldenTowerMgr>.Instance.towerInfo.floorRewards = towerWipe.nextFloorRewards;
                                        this.ResetPuzzlePanel();
                                        this.txtTicketNeeded.text = $"x{this.curFloor}";
                                    }
                                }
                            }, "确定", null, "", null, null);
                        }
                    });
                }
                else if (rewards[0].itemId == "user:chip")
                {
                    this.ShowTips("小钱钱，洒洒水");
                    this.txtGetCoin.text = "+" + GameCommon.ConvertLongNum2DisplayStr(rewards[0].count);
                    this.txtGetCoin.gameObject.SetActiveEx(true);
                    jinbiParticle.Fly(this.puzzleItems[index].Transform.position, this.btnCoin.transform.position, delegate ()
                    {
                        canClick = true;
                        this.txtGetCoin.gameObject.SetActiveEx(false);
                    });
                }
                else if (rewards[0].itemId == "icon:herb")
                {
                    this.ShowTips("灵芝草可是好宝贝啊");
                    FlyHerb(this.puzzleItems[index].Transform.position, this.imgHerb.transform.position, delegate ()
                    {
                        if (towerWipe.herbCount > 0)
                        {
                            this.effSlider.SetActiveEx(false);
                            this.effSlider.SetActiveEx(true);
                            this.txtHerbNum.text = $"<color=#ffb80e>{towerWipe.herbCount}</color>/<color=#9c9ff2>{towerInfo.herbTarget}</color>";
                            DOTween.To(() => this.herbSlider.value, (value) => { this.herbSlider.value = value; }, towerWipe.herbCount * 1.0f / towerInfo.herbTarget, 0.5f).OnComplete(delegate ()
                            {
                                // Without a milestone, clicks reopen as soon as the slider tween
                                // completes.
                                if (towerWipe.isHerbReward == 1)
                                {
                                    Timer.DelayCallBack(0.2f, (args) =>
                                    {
                                        UIRewardPopupsMgr.Instance.OpenWindowNormal(towerWipe.herbRewards, () =>
                                        {
                                            UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                            towerInfo.herbTarget = towerWipe.nextHerbTarget;
                                            this.SetHerbData(towerWipe.herbCount, towerWipe.nextHerbTarget);
                                            this.SetHerbReward(towerWipe.nextHerbRewards);
                                            Singleton<GoldenTowerMgr>.Instance.towerInfo.herbRewards = towerWipe.nextHerbRewards;
                                            canClick = true;
                                        });
                                    });
                                }
                                else
                                {
                                    canClick = true;
                                }
                            });
                        }
                    });
                }
                else
                {
                    canClick = true;
                }
            });
        }

        /// <summary>
        /// Re-covers all tiles for the current floor using the same level mapping as SetView. Tiles
        /// are marked unclaimed so they accept clicks again, and the key glow is hidden.
        /// </summary>
        void ResetPuzzlePanel()
        {
            var level = 1;
            if (this.curFloor < 4)
            {
                level = 1;
            }
            else if (this.curFloor < 7)
            {
                level = 2;
            }
            else
            {
                level = 3;
            }
            foreach (var item in this.puzzleItems)
            {
                item.SetMask(level);
                item.ShowMask();
                item.claimed = false;
            }
            this.effGuangyun.SetActiveEx(false);
        }

        /// <summary>
        /// Loads the role model under rtRolePos. The callback places it, turns it 180 degrees on Y
        /// and scales it by 100, stores its RoleController and only then starts the rotating tips.
        /// </summary>
        void LoadRole()
        {
            var item = "item:17056";
            GameCommon.LoadRole2D(this.rtRolePos, item, delegate (GameObject go)
            {
                this.gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();

                go.transform.localPosition = new Vector3(0, -10, -150);
                go.transform.localEulerAngles = new Vector3(0, 180, 0);
                go.transform.localScale = new Vector3(100, 100, 100);
                roleController = go.GetComponent<RoleController>();
                RandomTips();
            }, false, true, true);
        }

        /// <summary>
        /// roleController is assigned only in LoadRole's callback, so ShowRole and HideRole need
        /// the role to have loaded first.
        /// </summary>
        void ShowRole()
        {
            roleController.gameObject.SetActiveEx(true);
            canRandomTips = true;
        }

        /// <summary>
        /// Hiding the role also hides any tip and stops random tips, so no tip shows while floors
        /// are moving.
        /// </summary>
        void HideRole()
        {
            roleController.gameObject.SetActiveEx(false);
            objTips.SetActiveEx(false);
            canRandomTips = false;
        }

        void RandomTips()
        {
            this.StartCoroutine(IERandomTips());
        }

        /// <summary>
        /// Rotates three fixed tips. Every 5 seconds, if allowed, it shows the next one (with the
        /// icon only on the second), waits 3 seconds and hides it. That makes one tip every 8
        /// seconds, wrapping from the third back to the first.
        /// </summary>
        IEnumerator IERandomTips()
        {
            var tips = new string[] { "层数越高，奖励越好", "找到钥匙即可前往下一层", "起点低，当下净，回头脏，平常道" };
            var index = 0;
            while (true)
            {
                yield return new WaitForSeconds(5);
                if (canRandomTips)
                {
                    this.txtTipContent.text = tips[index];
                    this.imgTipIcon.gameObject.SetActiveEx(index == 1);
                    this.objTips.SetActiveEx(true);
                    index += 1;
                    if (index >= tips.Length)
                    {
                        index = 0;
                    }
                    yield return new WaitForSeconds(3);

                    // If ShowTips took over during the 3-second wait, the tip is left up for
                    // IEShowTips to hide.
                    if (!this.tipsShowing)
                    {
                        this.objTips.SetActiveEx(false);
                    }
                }
            }
        }

        /// <summary>
        /// Handle of the running ShowTips coroutine. A new tip stops the old one so the two never
        /// fight over objTips, and the new coroutine sets the same flags again.
        /// </summary>
        Coroutine corShowTips;
        void ShowTips(string tip)
        {
            if (corShowTips != null)
            {
                this.StopCoroutine(corShowTips);
            }
            corShowTips = this.StartCoroutine(IEShowTips(tip));
        }

        /// <summary>
        /// Shows a fixed message for 3 seconds with the icon off and random tips blocked, then
        /// restores both flags and clears the handle.
        /// </summary>
        IEnumerator IEShowTips(string tip)
        {
            this.txtTipContent.text = tip;
            this.imgTipIcon.gameObject.SetActiveEx(false);
            this.objTips.SetActiveEx(true);
            this.canRandomTips = false;
            this.tipsShowing = true;
            yield return new WaitForSeconds(3);
            this.objTips.SetActiveEx(false);
            this.canRandomTips = true;
            this.tipsShowing = false;
            this.corShowTips = null;
        }

        /// <summary>
        /// The three effect helpers each switch an effect on for a fixed time (1 second to unlock,
        /// 2 seconds for clearance and for finding a key) and then run the callback.
        /// </summary>
        void ShowUnlockEff(System.Action callback = null)
        {
            StartCoroutine(IEShowUnlockEff(callback));
        }

        IEnumerator IEShowUnlockEff(System.Action callback = null)
        {
            this.effUnlock.SetActiveEx(true);
            yield return new WaitForSeconds(1);
            this.effUnlock.SetActiveEx(false);
            callback?.Invoke();
        }

        void ShowClearanceEff(System.Action callback = null)
        {
            StartCoroutine(IEShowClearanceEff(callback));
        }

        IEnumerator IEShowClearanceEff(System.Action callback = null)
        {
            this.effClearance.SetActiveEx(true);
            yield return new WaitForSeconds(2);
            this.effClearance.SetActiveEx(false);
            callback?.Invoke();
        }

        void ShowFindKeyEff(System.Action callback = null)
        {
            StartCoroutine(IEShowFindKeyEff(callback));
        }

        IEnumerator IEShowFindKeyEff(System.Action callback = null)
        {
            this.effFindKey.SetActiveEx(true);
            yield return new WaitForSeconds(2);
            this.effFindKey.SetActiveEx(false);
            callback?.Invoke();
        }
        #endregion

        #region 点击
        /// <summary>
        /// Closes this window and asks ActivityCollectionMgr to request its info again.
        /// </summary>
        void OnbtnCloseClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoldenTowerView>();
            Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
        }

        void OnbtnHelpClicked()
        {
            Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("huangjinbaota");
        }

        void OnbtnCoinClicked()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
        }

        void OnbtnDiamondClicked()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
        }

        /// <summary>
        /// Opens the ticket purchase window preset to one ticket, unlike the shortfall amount set
        /// by a tile click.
        /// </summary>
        void OnbtnTicketClicked()
        {
            UIFestivalZPBuyViewData viewdata = new UIFestivalZPBuyViewData();
            viewdata.initialVal = 1;
            viewdata.product = Singleton<GoldenTowerMgr>.Instance.towerInfo.productInfo;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFestivalZPBuy>(null, viewdata);
        }
        #endregion
        /// <summary>
        /// Refreshes the three currency labels from UserData. Tickets use the New formatter, which
        /// OnWipe also uses.
        /// </summary>
        void UpdateUserDataInfo()
        {
            this.txtDiamondNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            this.txtCoinNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            this.txtTicketNum.text = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.raffleCoin);
        }

        /// <summary>
        /// Flies a trail clone from one world position to another in 0.5 seconds. The clone goes
        /// back to the pool before the callback, so the callback can start another flight and reuse
        /// it.
        /// </summary>
        void FlyHerb(Vector3 from, Vector3 to, System.Action callback = null)
        {
            GameObject eff;
            if (effPool.Count > 0)
            {
                eff = effPool.Dequeue();
            }
            else
            {
                eff = GameObject.Instantiate(effTuowei, effTuowei.transform.parent);
            }
            eff.transform.position = from;
            eff.SetActiveEx(true);
            eff.transform.DOMove(to, 0.5f).OnComplete(delegate ()
            {
                eff.SetActiveEx(false);
                effPool.Enqueue(eff);
                callback?.Invoke();
            });
        }

        /// <summary>
        /// Only a payment for the tower's own product refreshes the tower info, and other products
        /// are ignored.
        /// </summary>
        public void BuySucceed(string productId)
        {
            if (productId == Singleton<GoldenTowerMgr>.Instance.towerInfo.productInfo.productId)
            {
                Singleton<GoldenTowerMgr>.Instance.ReqAcGoldenTowerInfo();
            }
        }

        /// <summary>
        /// Wraps one floor panel. It keeps the floor number for list bookkeeping and offers
        /// styling, placement, tweening and destruction.
        /// </summary>
        public class FloorItem
        {
            private GameObject resGo;
            private Image imgRoot;
            private Image imgDark;
            private Text txtNum;

            private GameObject objLock;

            private int floor;

            /// <summary>
            /// The panel's own Image is the lit look. The dark image, number text and lock come
            /// from UIRuntimeComponents in that order.
            /// </summary>
            public FloorItem(GameObject obj)
            {
                this.resGo = obj;
                this.imgRoot = obj.GetComponent<Image>();
                var tempUIRuntimeCmpt = obj.GetComponent<UIRuntimeComponents>();
                tempUIRuntimeCmpt.Reset();
                this.imgDark = tempUIRuntimeCmpt.CurrentObject() as Image;
                this.txtNum = tempUIRuntimeCmpt.CurrentObject() as Text;
                this.objLock = tempUIRuntimeCmpt.CurrentObject() as GameObject;
            }

            /// <summary>
            /// Read by MoveToNextFloor and MoveToBottom to decide which floor number to add next.
            /// </summary>
            public int Floor
            {
                get { return this.floor; }
            }

            public Vector3 LocalPosition
            {
                get { return this.resGo.transform.localPosition; }
            }

            public void SetData(int floor)
            {
                this.floor = floor;
                this.txtNum.text = $"{floor}层";
            }

            public void SetActive(bool active)
            {
                this.resGo.SetActiveEx(active);
            }

            public void SetLocalPosition(Vector3 pos)
            {
                this.resGo.transform.localPosition = pos;
            }

            public void SetDark(bool dark)
            {
                this.imgRoot.gameObject.SetActiveEx(!dark);
                this.imgDark.gameObject.SetActiveEx(dark);
            }

            /// <summary>
            /// 是否上锁
            /// </summary>
            public void SetLock(bool locked)
            {
                this.objLock.SetActiveEx(locked);
            }

            /// <summary>
            /// Tweens the local Y position and runs the callback when the tween completes.
            /// </summary>
            public void DoLocalMoveY(float y, float duration, System.Action callback = null)
            {
                this.resGo.transform.DOLocalMoveY(y, duration).OnComplete(delegate ()
                {
                    callback?.Invoke();
                });
            }

            /// <summary>
            /// Destroys the panel's GameObject. Callers remove the wrapper from floorItems first.
            /// </summary>
            public void Destroy()
            {
                GameObject.Destroy(this.resGo);
            }
        }

        /// <summary>
        /// Wraps one tile. claimed blocks repeat clicks, and onClick is supplied by the view.
        /// </summary>
        public class PuzzleItem
        {
            public System.Action onClick;

            public bool claimed = false;

            GameObject resGo;
            Image imgIcon;
            Text txtNum;
            Animator aniMask;
            Image imgMask;
            Image imgMask1;
            CanvasGroup maskGroup;

            int row;
            int col;
            /// <summary>
            /// The level fills the digit after "guan0", so level 2 loads the file ending
            /// "guan02.png".
            /// </summary>
            static string maskPath = "Extend/Minigame/GoldenTower/Atlas/pack/pic_hjbt_box_guan0{0}.png";

            /// <summary>
            /// Parts come from UIRuntimeComponents in the order icon, count, animator, mask, second
            /// mask. A click anywhere on the tile forwards to onClick.
            /// </summary>
            public PuzzleItem(GameObject obj)
            {
                this.resGo = obj;
                var tempUIRuntimeCmpt = obj.GetComponent<UIRuntimeComponents>();
                tempUIRuntimeCmpt.Reset();
                this.imgIcon = tempUIRuntimeCmpt.CurrentObject() as Image;
                this.txtNum = tempUIRuntimeCmpt.CurrentObject() as Text;
                this.aniMask = tempUIRuntimeCmpt.CurrentObject() as Animator;
                this.imgMask = tempUIRuntimeCmpt.CurrentObject() as Image;
                this.imgMask1 = tempUIRuntimeCmpt.CurrentObject() as Image;

                this.maskGroup = this.imgMask.GetComponent<CanvasGroup>();
                EventTriggerListener.GetListener(obj).onPointerClick += OnbgClicked;
            }

            public Transform Transform
            {
                get { return this.resGo.transform; }
            }

            /// <summary>
            /// Looks up this tile's entry in towerInfo.currentMap, indexed row first and then
            /// column. If rewardDic knows the entry, the tile shows that reward uncovered and
            /// claimed. Otherwise it is covered and open.
            /// </summary>
            public void SetData(int row, int col)
            {
                this.row = row;
                this.col = col;
                var rewardDic = Singleton<GoldenTowerMgr>.Instance.rewardDic;
                var info = Singleton<GoldenTowerMgr>.Instance.towerInfo;
                if (rewardDic.ContainsKey(info.currentMap[row][col]))
                {
                    var item = rewardDic[info.currentMap[row][col]];
                    SetReward(item.itemId, item.count);
                    HideMask();
                    this.claimed = true;
                }
                else
                {
                    ShowMask();
                    this.claimed = false;
                }
            }

            public void SetReward(string itemId, long count)
            {
                GameCommon.LoadImageByItemId(imgIcon, "item", itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                this.txtNum.text = "x" + GameCommon.ConvertLongNum2DisplayStr(count);
            }

            public void ShowReward()
            {
                this.imgIcon.gameObject.SetActiveEx(true);
                this.txtNum.gameObject.SetActiveEx(true);
            }

            public void HideReward()
            {
                this.imgIcon.gameObject.SetActiveEx(false);
                this.txtNum.gameObject.SetActiveEx(false);
            }

            /// <summary>
            /// Both mask images get the same level sprite.
            /// </summary>
            public void SetMask(int level)
            {
                GameCommon.LoadImage(this.imgMask, string.Format(maskPath, level), ImageSizeType.None, null, false);
                GameCommon.LoadImage(this.imgMask1, string.Format(maskPath, level), ImageSizeType.None, null, false);
            }

            /// <summary>
            /// Alpha is reset to 1 so the mask shows fully, whatever alpha it had before.
            /// </summary>
            public void ShowMask()
            {
                this.imgMask.gameObject.SetActiveEx(true);
                this.maskGroup.alpha = 1;
            }

            public void HideMask()
            {
                this.imgMask.gameObject.SetActiveEx(false);
            }

            /// <summary>
            /// claimed is set at once so a second tap during the animation is ignored. The
            /// animation plays from its start, and after 0.6 seconds the mask is hidden, its
            /// rotation reset for the next reveal, the reward shown and the callback run.
            /// </summary>
            public void PlayAni(System.Action callback = null)
            {
                this.claimed = true;
                this.HideReward();
                this.aniMask.enabled = true;
                this.aniMask.Play("huangjinbata", 0, 0);

                Timer.DelayCallBack(0.6f, (args) =>
                {
                    this.aniMask.enabled = false;
                    this.HideMask();
                    this.imgMask.transform.localEulerAngles = Vector3.zero;
                    this.ShowReward();
                    callback?.Invoke();
                });
            }

            void OnbgClicked(GameObject go, PointerEventData e)
            {
                this.onClick?.Invoke();
            }
        }

        /// <summary>
        /// Plays a coin-flight animation between two marker transforms. The callback runs after a
        /// fixed one second, whatever the animation's length.
        /// </summary>
        public class JinbiParticle
        {
            GameObject resGo;
            Animator aniRoot;
            RectTransform origin;
            RectTransform target;

            public JinbiParticle(GameObject obj)
            {
                this.resGo = obj;
                this.aniRoot = obj.GetComponent<Animator>();
                var cmpt = obj.GetComponent<UIRuntimeComponents>();
                this.origin = cmpt.CurrentObject() as RectTransform;
                this.target = cmpt.CurrentObject() as RectTransform;
            }

            public void Fly(Vector3 from, Vector3 to, System.Action callback = null)
            {
                // Deactivating and reactivating the effect restarts it when flights follow one
                // another.
                resGo.SetActiveEx(false);
                resGo.transform.localScale = Vector3.one;
                origin.position = from;
                target.position = to;
                resGo.SetActiveEx(true);
                aniRoot.Play("DDZ_jinbi_fly_particle_01");
                Timer.DelayCallBack(1f, (_) => callback?.Invoke());
            }
        }

        /// <summary>
        /// Wraps the item info bubble that Awake's icon handlers show and that the background and
        /// tile clicks hide.
        /// </summary>
        public class BubbleTips
        {
            GameObject resGo;
            Image imgBg;
            Image imgIcon;
            Text txtName;
            Text txtDesc;

            public BubbleTips(GameObject obj)
            {
                this.resGo = obj;
                var cmpt = obj.GetComponent<UIRuntimeComponents>();
                cmpt.Reset();
                this.imgBg = cmpt.CurrentObject() as Image;
                this.imgIcon = cmpt.CurrentObject() as Image;
                this.txtName = cmpt.CurrentObject() as Text;
                this.txtDesc = cmpt.CurrentObject() as Text;
            }

            /// <summary>
            /// Loads the item icon and reads its name and description from the item config. If the
            /// config or a key is missing, the previous text stays. The bubble moves to the given x
            /// and y and keeps its own z.
            /// </summary>
            public void SetData(string itemId, Vector3 pos)
            {
                GameCommon.LoadImageByItemId(imgIcon, "item", itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var item, itemId))
                {
                    if (item.TryGetString(out var name, "name"))
                    {
                        txtName.text = name;
                    }

                    if (item.TryGetString(out var desc, "desc"))
                    {
                        txtDesc.text = desc;
                    }
                }

                this.resGo.transform.position = new Vector3(pos.x, pos.y, this.resGo.transform.position.z);
            }
        }
    }
}
