/*
 * Builds the pop-up shown when a player at a card table is tapped. It fills in that player's
 * avatar, name, chips, role model, decorations and honor badge, lists the prop emotes, and offers
 * info, report and voice-mute controls. initView caches the child widgets and wires the controls,
 * and every OnEnable then rebuilds the content in a fixed order. DefaultDataUser runs first
 * because it finds the seat from whichever table window is active, stores the seat and the watched
 * player id, and sets ReportMgr's table data. The honor badge, mute toggle and report button read
 * those values next, while the content position and chip source are chosen per table window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using DDZ.Table;
using DDZ.PersonalInfo;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// Opened and closed through DDZUIMgr; on each enable the per-player content is recomputed
    /// rather than reset, so values from an earlier open are replaced where new data is found.
    /// </summary>
    public class DDZSendMagicView: UIAniBaseView
    {
        #region 成员变量
        private Button _btnInfo;              //查看信息
        private Button _btnReport;            //举报玩家
        private Button _btnMask;              //遮罩层关闭界面

        /// <summary>
        /// Mirrors whether currentOtherId is in PersonalInfoMgr's chatBlockPlayers; changing it
        /// edits that shared collection directly.
        /// </summary>
        private Toggle tog_closeVoice;
        /// <summary>
        /// A child of the view used only as the template that ShowMagicCells clones; it sits
        /// outside _magicPanel, so the clearing loop there never destroys it.
        /// </summary>
        private DDZMagicSmilesCell _prefab;                  //CELL预设
        private Transform _contentRoot;      //魔法表情内容根节点
        private Transform _magicPanel;       //魔法表情显示面板

        /// <summary>
        /// Filled from the resolved seat's uid in DefaultDataUser and read afterwards by the honor
        /// badge, the mute toggle and the info button, so those steps must run after
        /// DefaultDataUser.
        /// </summary>
        private int currentOtherId;              //当前观看玩家信息的玩家ID
        /// <summary>
        /// Last seat resolved by DefaultDataUser; RefreshCoin reads its chip fields for fan-match
        /// and dark-card tables instead of the manager's gameReady data.
        /// </summary>
        private TableSeat showSeatInfo;

        private PersonalInfo.Designation designation;

        private Transform role;//角色
        /// <summary>
        /// Hidden in initView and shown by DefaultDataUser only when the grade feature is enabled.
        /// </summary>
        private GameObject dangqianduanweiGo;//当前段位Go

        private Transform ziliao;// 玩家基础资料
        private RawImage userPic;  //玩家头像
        private GameObject rewardKuang;//头像框
        private URLRawImage userGuajian;//挂件
        private RectTransform userInfo;//玩家昵称
        private Text userName;
        private Image vipIcon;
        
        /// <summary>
        /// Turned on at the start of every RefreshCoin and hidden again for fast tables and in
        /// fan-match mode.
        /// </summary>
        private GameObject objCoin;//金币容器
        private Text coinNum;//货币显示
        
        #endregion

        #region 荣誉称号
        
        /// <summary>
        /// Moved sideways by SetContentPos so the honor panel sits on a fixed side of the content
        /// for each seat position.
        /// </summary>
        public Transform honorTrans;
        public Transform honorType_Juji;
        public Transform honorType_Cishan;
        public Text honorRank;
        public Text honorCoin;
        
        /// <summary>
        /// True only while the last ShowHonorView call left the honor panel visible.
        /// </summary>
        public bool isShowHonorView;
        #endregion

        /// <summary>
        /// 魔法表情CELL缓存
        /// </summary>
        private Dictionary<int, DDZMagicSmilesCell> _magicCellDic = new Dictionary<int, DDZMagicSmilesCell>();

        #region 界面加载
        /// <summary>
        /// Every widget is found by a fixed hierarchy path, so renaming or moving a child in the
        /// prefab makes the matching Find or GetComponent call here fail with a null reference.
        /// </summary>
        public override void initView()
        {
            _btnMask = transform.Find("BgRoot/mask").GetComponent<Button>();
            _btnInfo = transform.Find("ContentRoot/ziliao/btn_info").GetComponent<Button>();
            _btnReport = transform.Find("ContentRoot/ziliao/btn_report").GetComponent<Button>();
            tog_closeVoice = transform.Find("ContentRoot/ziliao/tog_closeVoice").GetComponent<Toggle>();

            // The template is taken from directly under the view root, not from inside the scroll
            // content it is cloned into.
            _prefab = transform.Find("cell").GetComponent<DDZMagicSmilesCell>();
            _contentRoot = transform.Find("ContentRoot");
            _magicPanel = transform.Find("ContentRoot/magics/Viewport/buttons");

            role = transform.Find("ContentRoot/partner/maskParent/role");
            
            ziliao = transform.Find("ContentRoot/ziliao");
            userPic = ziliao.Find("userAvatar/maskBg/img_userAvatar").GetComponent<RawImage>();
            rewardKuang = ziliao.Find("userAvatar/reward_kuang").gameObject;
            userGuajian = ziliao.Find("userAvatar/guajian").GetComponent<URLRawImage>();
            userInfo = ziliao.Find("userInfo").GetComponent<RectTransform>();
            userName = ziliao.Find("userInfo/name").GetComponent<Text>();
            vipIcon = ziliao.Find("userInfo/vip/icon").GetComponent<Image>();
            objCoin = ziliao.Find("coin").gameObject;
            coinNum = ziliao.Find("coin/coin_num").GetComponent<Text>();
            dangqianduanweiGo = ziliao.Find("userAvatar/dangqianduanwei").gameObject;
            dangqianduanweiGo.SetActiveEx(false);
            
            // These three anchors are only used for their world positions, which SetContentPos
            // copies onto the content root.
            _topTrans = transform.Find("top");
            _leftTrans = transform.Find("left");
            _rightTrans = transform.Find("right");
            
            honorTrans = transform.Find("ContentRoot/honor");
            honorType_Juji = transform.Find("ContentRoot/honor/honorType_Juji");
            honorType_Cishan = transform.Find("ContentRoot/honor/honorType_Cishan");
            honorRank = transform.Find("ContentRoot/honor/honorRank").GetComponent<Text>();
            honorCoin = transform.Find("ContentRoot/honor/honorCoin").GetComponent<Text>();
            
            // Listeners are added once per initView call; registering them in OnEnable would stack
            // another handler on the buttons every time the view reopens.
            AddButtonsEventListener();
        }

        /// <summary>
        /// 添加按钮监听
        /// </summary>
        private void AddButtonsEventListener()
        {
            //基础资料
            _btnInfo.onClick.AddListener(OnClickInfoBtn);
            _btnReport.onClick.AddListener(OnClickReportBtn);
            _btnMask.onClick.AddListener(OnClickCloseBtn);
            // Setting isOn from code also raises this event when the value changes, so
            // DefaultDataUser's sync of the toggle runs ChangeCloseVoice too.
            tog_closeVoice.onValueChanged.AddListener(ChangeCloseVoice);
        }

        /// <summary>
        /// The order matters. DefaultDataUser sets currentOtherId and ReportMgr.tableInfo, which
        /// ShowHonorView and the report-button check then read. The fan-match coin hide must come
        /// last because RefreshCoin, called inside DefaultDataUser, switches the coin container
        /// back on.
        /// </summary>
        protected override void OnEnable() 
        {
            base.OnEnable(); 
            DefaultDataUser();
            ShowMagicCells();
            ShowHonorView();
            SetContentPos();
                // 举报按钮，有举报数据且不在赛事界面显示
            _btnReport.gameObject.SetActive(ReportMgr.Instance.tableInfo.reportData != null && 
                ReportMgr.Instance.tableInfo.reportData.Count > 0 && 
                !DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>());
            // Runs after RefreshCoin has enabled objCoin, so in fan-match mode the hide here is
            // what remains visible.
            if (FansMatchManager310.Instance.isFansMatchMode)
                {
                    //粉丝赛中右下角不能看到用户金钱钱
                    objCoin.SetActiveEx(false);//道具展示界面隐藏金币
                }
        }

        /// <summary>
        /// Nothing is released on disable; the emote cells stay in the panel until the next enable
        /// destroys and rebuilds them.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
        }
        #endregion


        /// <summary>
        /// 显示魔法表情CELL
        /// </summary>
        private void ShowMagicCells() 
        {
            // Cells created on earlier opens are destroyed before the lookup is cleared and a new
            // set is built.
            foreach (Transform child in _magicPanel)
            {
                // Only cloned cells carry DDZMagicSmilesCell, so any other children of the panel
                // survive. Unity defers Destroy to the end of the frame, so the old cells still
                // exist while the new ones are added beside them.
                if (child.GetComponent<DDZMagicSmilesCell>() != null)
                    Destroy(child.gameObject);
            }
            // Cleared after the destroy loop so the lookup holds no references to cells that are
            // about to disappear.
            _magicCellDic.Clear();
                // Without a prop category in decorationList the panel stays empty after the clear
                // above.
                if(Singleton<DecorationMgr>.Instance.decorationList.ContainsKey((int)DecorationType.Prop))
                {
                    List<DecorationItem> items = Singleton<DecorationMgr>.Instance.decorationList[(int)DecorationType.Prop].items;
                    List<DecorationItem> privilegeItems = new List<DecorationItem>();
                    List<DecorationItem> freeItems = new List<DecorationItem>();
                    // Splitting into two lists fixes the display order: all free items first, then
                    // privilege items, then purchasable products, because cells are placed in
                    // creation order.
                    for (int i = 0; i < items.Count; i++)
                    {
                        DecorationItem decorationItem = items[i];
                        if (decorationItem.isSystemDefault == (int)DecorationSystemDefault.Privilege)
                            privilegeItems.Add(decorationItem);
                        else
                            freeItems.Add(decorationItem);
                    }
                    
                    foreach (DecorationItem decorationItem in freeItems)
                    {
                        // A kindId missing from kindIdIsTenDic counts as false instead of throwing
                        // on the indexer.
                        bool isTenIconKindId = Singleton<PersonalInfoMgr>.Instance.kindIdIsTenDic.ContainsKey(decorationItem.kindId) && Singleton<PersonalInfoMgr>.Instance.kindIdIsTenDic[decorationItem.kindId];
                        // The label is the owned count with a 个 suffix, for example count 5 gives
                        // "5个"; free items are never shown locked.
                        DDZMagicSmilesCell cell = Instantiate(_prefab, _magicPanel);
                        //免费并且全局
                        cell.SetShow(decorationItem.kindId, string.Format("{0}个",decorationItem.count.ToString()), false, MagicSmilesType.Free,isTenIconKindId,decorationItem.displayName);
                        // Keyed by kindId, so if one kindId appears twice the dictionary keeps the
                        // later cell while both cells stay in the panel.
                        _magicCellDic[decorationItem.kindId] = cell;
                    }

                    foreach (DecorationItem decorationItem in privilegeItems)
                    {
                        bool isTenIconKindId = Singleton<PersonalInfoMgr>.Instance.kindIdIsTenDic.ContainsKey(decorationItem.kindId) && Singleton<PersonalInfoMgr>.Instance.kindIdIsTenDic[decorationItem.kindId];
                        DDZMagicSmilesCell cell = Instantiate(_prefab, _magicPanel);
                        //显示带锁特权道具
                        if (decorationItem.level > 0)
                        {
                             // Items with a level read "特权" plus the level, for example level 3
                             // gives "特权3", and are locked while unlock is false. A positive level
                             // takes precedence over lockName when both are set.
                             cell.SetShow(decorationItem.kindId,"特权"+ decorationItem.level,!decorationItem.unlock, MagicSmilesType.Free, isTenIconKindId, decorationItem.displayName);
                        }
                        //显示带锁活动道具
                        else if (!string.IsNullOrEmpty(decorationItem.lockName))
                        { 
                            // Items without a level but with a lockName show that name as the
                            // label and lock the same way.
                            cell.SetShow(decorationItem.kindId,decorationItem.lockName,!decorationItem.unlock, MagicSmilesType.Free, isTenIconKindId, decorationItem.displayName);
                        }
                        //显示免费
                        else
                        {
                            // Any other privilege item is shown unlocked with the 免费 label.
                            cell.SetShow(decorationItem.kindId, "免费", false, MagicSmilesType.Free, isTenIconKindId, decorationItem.displayName);
                        }

                        // Privilege cells are stored after the free ones, so a kindId present in
                        // both lists ends up mapped to the privilege cell.
                        _magicCellDic[decorationItem.kindId] = cell;
                    }

                    // Products are marked as diamond cells; the label is the cost amount, for
                    // example a cost count of 20 shows "20", and they are never shown locked.
                    foreach (var productItem in Singleton<DecorationMgr>.Instance.decorationList[(int)DecorationType.Prop].products)
                    {
                        DDZMagicSmilesCell cell = Instantiate(_prefab, _magicPanel);
                        bool isTenIconKindId = Singleton<PersonalInfoMgr>.Instance.kindIdIsTenDic.ContainsKey(productItem.kindId) && Singleton<PersonalInfoMgr>.Instance.kindIdIsTenDic[productItem.kindId];
                        cell.SetShow(productItem.kindId, productItem.cost.count.ToString(), false, MagicSmilesType.Diamond,isTenIconKindId,productItem.displayName);
                        // Written last, so a product that shares a kindId with an item replaces
                        // that item's entry in the lookup.
                        _magicCellDic[productItem.kindId] = cell;
                    }
                }
        }

       //更新荣誉称号
        private void ShowHonorView()
        {
            // The badge needs all three conditions at once: the local user is a poker-union
            // anchor, the honor window currently allows applications, and the watched player has a
            // non-zero honor type.
            bool isPokerUnionAnchor = HallInfo.Instance.isPokerUnionAnchor;
            bool isShow = false;  //荣誉称号名次之间隔的时间内 不能申请 也不能修改
            isShow = VillageOfAnchorMgr.Instance.CanApplyHonorDesignation();
            // Uses currentOtherId, which must already have been set by DefaultDataUser earlier in
            // OnEnable.
            int type = VillageOfAnchorMgr.Instance.GetUserHonorType(currentOtherId);
            if(isPokerUnionAnchor && isShow && type !=0)
            {
                isShowHonorView = true;
                honorTrans.gameObject.SetActiveEx(true);
                honorType_Juji.gameObject.SetActiveEx(type==1);
                honorType_Cishan.gameObject.SetActiveEx(type==2);
                // Type 1 reads the Juji ranking; every other non-zero type reads the Cishan
                // ranking.
                if(type == 1)
                {
                    // Finds the watched player's row by user id; the rank is printed as a plain
                    // number and the score goes through ConvertLongNum2DisplayStr.
                    VillageOfAnchorHonorInfo rankInfo = VillageOfAnchorMgr.Instance.honorData_Juji.rankList.Find(x => x.userId == currentOtherId);
                    honorRank.text = rankInfo.rank.ToString();
                    honorCoin.text = GameCommon.ConvertLongNum2DisplayStr(rankInfo.score);
                }
                else
                {
                    VillageOfAnchorHonorInfo rankInfo = VillageOfAnchorMgr.Instance.honorData_Cishan.rankList.Find(x => x.userId == currentOtherId);
                    honorRank.text = rankInfo.rank.ToString();
                    honorCoin.text = GameCommon.ConvertLongNum2DisplayStr(rankInfo.score);
                }
                
            }
            else
            {
                // The flag is cleared together with hiding the panel, which keeps the two in step.
                isShowHonorView = false;
                honorTrans.gameObject.SetActiveEx(false);
            }
        }
        
        
        


        #region 按钮点击事件
        /// <summary>
        /// 点击IP资料关闭按钮事件
        /// </summary>
        private void OnClickCloseBtn()
        {
            // The full-screen mask behind the panel closes the window through DDZUIMgr.
            DDZUIMgr.Instance.CloseWindow<DDZSendMagicView>();
        }

        private void ChangeCloseVoice(bool isOn)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            if (isOn)
            {
                // The Contains check keeps the id from being added twice when the toggle is
                // switched on repeatedly or synced from DefaultDataUser.
                if (Singleton<PersonalInfoMgr>.Instance.chatBlockPlayers.Contains(currentOtherId) == false)
                {
                    Singleton<PersonalInfoMgr>.Instance.chatBlockPlayers.Add(currentOtherId);
                }
            }
            else
            {
                Singleton<PersonalInfoMgr>.Instance.chatBlockPlayers.Remove(currentOtherId);
            }

        }

        //点击查看详细信息
        private void OnClickInfoBtn() 
        {
            // Set before the info window opens so that window can read which player to show; this
            // view then closes itself.
            PersonalInfoMgr.Instance.CheckPersonalId = currentOtherId;
            DDZUIMgr.Instance.OpenWindow<UIPersonalInfoInGameView>();
            DDZUIMgr.Instance.CloseWindow<DDZSendMagicView>();
        }

       
        //举报玩家
        private void OnClickReportBtn() 
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // The report window opens while this view stays open; its data comes from the
            // ReportMgr fields set in DefaultDataUser.
            DDZUIMgr.Instance.OpenWindow<UIReportView>();
        }
        #endregion
        /// <summary>
        /// Anchors found in initView.
        /// </summary>
        private Transform _leftTrans;
        private Transform _rightTrans;
        private Transform _topTrans;
        /// <summary>
        /// 设置道具面板位置
        /// </summary>
        private void SetContentPos()
        {
            // The tapped player's on-screen side as stored by PersonalInfoMgr.
            int seatPosition = PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition;
            
            // 乾坤夺冠、极速炸金花、10倍比赛场，所有人在右侧
            if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>() ||
                DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>() ||
                DDZUIMgr.Instance.GetWindowActive<UITableGDY>() )
            {
                // For these three tables both the content root and the honor panel keep their
                // prefab positions.
                return;
            }
            
            // Left and top seats move the content to their anchor and put the honor panel 530
            // units to its right. A right seat puts the honor panel 530 units to the left. Any
            // other value leaves both unchanged.
            switch (seatPosition)
            {
                case (int)SeatPositionType.Left:
                    _contentRoot.position = _leftTrans.position;
                    honorTrans.localPosition = new Vector3(530f, 0,0);
                    break;
                case (int)SeatPositionType.Right:
                    _contentRoot.position = _rightTrans.position;
                    honorTrans.localPosition = new Vector3(-530f, 0,0);
                    break;
                case (int)SeatPositionType.Top:
                    _contentRoot.position = _topTrans.position;
                    honorTrans.localPosition = new Vector3(530f, 0,0);
                    break;
                default: break;
            }
        }
        
        /// <summary>
        /// Passes the frame's web-picture child and local-picture child, with the reward's kindId
        /// and picUrl, to GameCommon.ShowPlayerHeadFrame. Both children must exist under rewardGO,
        /// or the gameObject access throws.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForPersonalInfo(GameObject rewardGO,DecorationRewardData rewardData)
        {
            GameObject picURLGO = rewardGO.transform.Find("pic").gameObject;
            GameObject localPicGO = rewardGO.transform.Find("local_reward_pic").gameObject;
            GameCommon.ShowPlayerHeadFrame(picURLGO, localPicGO, rewardData.kindId, rewardData.picUrl, ImageSizeType.NativeSize);
        }

        /// <summary>
        /// Checks table windows in a fixed order and takes the first active one. It returns that
        /// game manager's displayed seat and, as a side effect, points ReportMgr.tableInfo at the
        /// same manager's table data. It returns null when no listed window is active, and
        /// ReportMgr.tableInfo is then left as it was.
        /// </summary>
        private TableSeat GetUserSeatInfo()
        {
            TableSeat TableSeat = null;

            // Because the first match wins, the order of these checks decides which manager is
            // used if more than one table window is active.
            if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
            {
                
                TableSeat = PaodekuaiManager.Instance.pdkShowSeatInfo;
                ReportMgr.Instance.tableInfo =PaodekuaiManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD>())
            {

                TableSeat = JingdianManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =JingdianManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
            {
                TableSeat = WuWangZhaManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =WuWangZhaManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive < UITableJD_DoubleLandlord>())
            {
                TableSeat = DLJingdianManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =DLJingdianManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>())
            {
                TableSeat = FriendJingdianManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =FriendJingdianManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
            {
                TableSeat = TiandilaiziManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =TiandilaiziManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableErdou>())
            {
                TableSeat = ErDouManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =ErDouManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>())
            {
                TableSeat = Normal4Manager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =Normal4Manager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
            {
                TableSeat = MatchTableManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =MatchTableManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableXL>())
            {
                TableSeat = XLManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =XLManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
            {
                TableSeat = DDZBigBangManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =DDZBigBangManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>())
            {
                TableSeat = GDYManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =GDYManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())
            {
                TableSeat = TALVARIOManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =TALVARIOManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>())
            {
                TableSeat = GDYManager_XL.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =GDYManager_XL.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
            {
                TableSeat = DDZGuanEggManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =DDZGuanEggManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                TableSeat = DDZSuperGuanEggManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =DDZSuperGuanEggManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                TableSeat = FansMatchJDManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =FansMatchJDManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFast>())
            {
                // The GoFast managers expose the seat as pdkShowSeatInfo rather than showSeatInfo.
                TableSeat = MonoSingleton<GoFastManager>.Instance.pdkShowSeatInfo;
                ReportMgr.Instance.tableInfo = MonoSingleton<GoFastManager>.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                TableSeat = FansMatchJDManager310.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =GoFastManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
            {
                TableSeat = GoFastChipManager.Instance.pdkShowSeatInfo;
                ReportMgr.Instance.tableInfo =GoFastChipManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
            {
                TableSeat = DarkCardManager.Instance.showSeatInfo;
                ReportMgr.Instance.tableInfo =DarkCardManager.Instance.tableInfo;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
            {
                TableSeat = LWDManager.Instance. showSeatInfo;
                ReportMgr.Instance.tableInfo =LWDManager.Instance.tableInfo;
            }

            return TableSeat;
        }

        /// <summary>
        /// Replaces the chip text set in DefaultDataUser with the in-hand chips from the manager's
        /// gameReady data, except while TableLogicCtrl reports a reconnect, when the earlier text
        /// stays. The tchip array is indexed by seat id minus one, so a left seat id of 3 reads
        /// tchip[2].
        /// </summary>
        private void RefreshCoin()
        {
            // Re-enabled on every call because the fast-table branches below and fan-match mode in
            // OnEnable hide it during earlier opens.
            objCoin.SetActiveEx(true);

            if (DDZUIMgr.Instance.GetWindowActive<UITableRun>() )
            {
                if (!TableLogicCtrl.Instance.IsReconnect())
                {
                    // These tables only map the left and right positions; a top position leaves
                    // the text from DefaultDataUser unchanged.
                    switch (PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition)
                    {
                        case (int)SeatPositionType.Left:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(PaodekuaiManager.Instance.gameReady.tchip[PaodekuaiManager.Instance.leftSeatId - 1]);
                            break;
                        case (int)SeatPositionType.Right:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(PaodekuaiManager.Instance.gameReady.tchip[PaodekuaiManager.Instance.rightSeatId - 1]);
                            break;
                        default: break;
                    }
                }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD>())
            {
                if (!TableLogicCtrl.Instance.IsReconnect())
                {
                    switch (PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition)
                    {
                        case (int)SeatPositionType.Left:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(JingdianManager.Instance.gameReady.tchip[JingdianManager.Instance.leftSeatId - 1]);
                            break;
                        case (int)SeatPositionType.Right:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(JingdianManager.Instance.gameReady.tchip[JingdianManager.Instance.rightSeatId - 1]);
                            break;
                        default: break;
                    }
                }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
            {
                if (!TableLogicCtrl.Instance.IsReconnect())
                {
                    switch (PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition)
                    {
                        case (int)SeatPositionType.Left:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(LWDManager.Instance.gameReady.tchip[LWDManager.Instance.leftSeatId - 1]);
                            break;
                        case (int)SeatPositionType.Right:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(LWDManager.Instance.gameReady.tchip[LWDManager.Instance.rightSeatId - 1]);
                            break;
                        default: break;
                    }
                }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
            {
                if (!TableLogicCtrl.Instance.IsReconnect())
                {
                    switch (PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition)
                    {
                        case (int)SeatPositionType.Left:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(WuWangZhaManager.Instance.gameReady.tchip[WuWangZhaManager.Instance.leftSeatId - 1]);
                            break;
                        case (int)SeatPositionType.Right:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(WuWangZhaManager.Instance.gameReady.tchip[WuWangZhaManager.Instance.rightSeatId - 1]);
                            break;
                        default: break;
                    }
                }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
            {
                if (!TableLogicCtrl.Instance.IsReconnect())
                {
                    switch (PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition)
                    {
                        case (int)SeatPositionType.Left:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(DLJingdianManager.Instance.gameReady.tchip[DLJingdianManager.Instance.leftSeatId - 1]);
                            break;
                        case (int)SeatPositionType.Right:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(DLJingdianManager.Instance.gameReady.tchip[DLJingdianManager.Instance.rightSeatId - 1]);
                            break;
                        default: break;
                    }
                }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
            {
                // Four-seat tables also map the top position, to the opposite seat id; the switch
                // is the if's only statement.
                if (!TableLogicCtrl.Instance.IsReconnect())
                    switch (PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition)
                    {
                        case (int)SeatPositionType.Left:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(DDZBigBangManager.Instance.gameReady.tchip[DDZBigBangManager.Instance.leftSeatId - 1]);
                            break;
                        case (int)SeatPositionType.Right:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(DDZBigBangManager.Instance.gameReady.tchip[DDZBigBangManager.Instance.rightSeatId - 1]);
                            break;
                        case (int)SeatPositionType.Top:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(DDZBigBangManager.Instance.gameReady.tchip[DDZBigBangManager.Instance.oppositeSeatId - 1]);
                            break;
                        default: break;
                    }
            }
            
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>())
            {
                if (!TableLogicCtrl.Instance.IsReconnect())
                    switch (PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition)
                    {
                        case (int)SeatPositionType.Left:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(GDYManager.Instance.gameReady.tchip[GDYManager.Instance.leftSeatId - 1]);
                            break;
                        case (int)SeatPositionType.Right:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(GDYManager.Instance.gameReady.tchip[GDYManager.Instance.rightSeatId - 1]);
                            break;
                        case (int)SeatPositionType.Top:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(GDYManager.Instance.gameReady.tchip[GDYManager.Instance.oppositeSeatId - 1]);
                            break;
                        default: break;
                    }
            }

            else if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())
            {
                if (!TableLogicCtrl.Instance.IsReconnect())
                    switch (PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition)
                    {
                        case (int)SeatPositionType.Left:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(TALVARIOManager.Instance.gameReady.tchip[TALVARIOManager.Instance.leftSeatId - 1]);
                            break;
                        case (int)SeatPositionType.Right:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(TALVARIOManager.Instance.gameReady.tchip[TALVARIOManager.Instance.rightSeatId - 1]);
                            break;
                        case (int)SeatPositionType.Top:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(TALVARIOManager.Instance.gameReady.tchip[TALVARIOManager.Instance.oppositeSeatId - 1]);
                            break;
                        default: break;
                    }
            }

            else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>())
            {
                if (!TableLogicCtrl.Instance.IsReconnect())
                    switch (PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition)
                    {
                        case (int)SeatPositionType.Left:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(GDYManager_XL.Instance.gameReady.tchip[GDYManager_XL.Instance.leftSeatId - 1]);
                            break;
                        case (int)SeatPositionType.Right:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(GDYManager_XL.Instance.gameReady.tchip[GDYManager_XL.Instance.rightSeatId - 1]);
                            break;
                        case (int)SeatPositionType.Top:
                            coinNum.text = GameCommon.ConvertLongNum2DisplayStr(GDYManager_XL.Instance.gameReady.tchip[GDYManager_XL.Instance.oppositeSeatId - 1]);
                            break;
                        default: break;
                    }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                // Fan-match and dark-card tables read the seat stored by DefaultDataUser instead
                // of a manager's gameReady array.
                if (!TableLogicCtrl.Instance.IsReconnect())
                {
                    coinNum.text = GameCommon.ConvertLongNum2DisplayStr(showSeatInfo.userRealChip);
                }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                if (!TableLogicCtrl.Instance.IsReconnect())
                {
                    coinNum.text = GameCommon.ConvertLongNum2DisplayStr(showSeatInfo.userRealChip);
                }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
            {
                if (!TableLogicCtrl.Instance.IsReconnect())
                {
                    coinNum.text = GameCommon.ConvertLongNum2DisplayStr(showSeatInfo.chip);
                }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFast>())
            {
                // Fast modes never show a chip count, so the coin container is hidden; it is
                // turned back on at the start of RefreshCoin for other tables.
                ziliao.Find("coin").gameObject.SetActiveEx(false);
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
            {
                // Same handling as the GoFast branch above.
                ziliao.Find("coin").gameObject.SetActiveEx(false);
            }


        }

        /// <summary>
        /// 确认显示的默认数据玩家
        /// </summary>
        private void DefaultDataUser()
        {
            // Stays 0 when no seat is found, and the grade badge below is then built for floor 0.
            int floor = 0;
            
            // When the checked id belongs to the local user, no seat data is loaded and only the
            // mute toggle is synced, using whatever currentOtherId already holds.
            if (!GameCommon.IsSelf(PersonalInfoMgr.Instance.CheckPersonalId))
            {
                TableSeat TableSeat = GetUserSeatInfo();
                if (TableSeat != null)
                {
                    floor = TableSeat.user_info.richRoadGrade;

                    // Buy-in chips are the default; both fan-match tables show userRealChip
                    // instead. RefreshCoin below may replace this text.
                    long chip = TableSeat.buyinChip;
                    if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>()
                        || DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>())
                    {
                        chip = TableSeat.userRealChip;
                    }

                    coinNum.text = GameCommon.ConvertLongNum2DisplayStr(chip);

                    userPic.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
                    // The avatar key is "item:" plus the head kind id, for example headKindId 1001
                    // becomes "item:1001".
                    string headKindId_headFrameNoneOrNull = "item:" + TableSeat.headKindId;
                    GameCommon.SetHeadAvatar(userPic.GetComponent<URLRawImage>(), TableSeat.purl, headKindId_headFrameNoneOrNull);

                    // The display name is shortened by ConvertLongStr2Short with a length argument
                    // of 5.
                    userName.text = GameCommon.ConvertLongStr2Short(TableSeat.name, 5);
                    showSeatInfo = TableSeat;

                    // The name is laid out before its container so the container's fitter measures
                    // the new name width.
                    userName.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
                    userInfo.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();

                    if (role != null)
                    {
                        // A role model is loaded only when the node has no child, so once one is
                        // loaded it stays for later opens of this view.
                        if (role.childCount == 0)
                        {
                            var roleId = TableSeat.roleId;
                            GameCommon.LoadRole2D(role.transform, roleId, (GameObject go) =>
                            {
                                // The loaded model is moved to local z -200 and given the role
                                // canvas's sorting order, so it draws within that canvas.
                                var v = go.transform.localPosition;
                                v = new Vector3(v.x, v.y, -200);
                                go.transform.localPosition = v;

                                Canvas c = role.GetComponent<Canvas>();
                                if (c)
                                {
                                    GameCommon.SetGameObjectLayer(go, "default", c.sortingOrder);
                                }
                            }, false, true, true);
                        }
                    }

                    
                }

                // The chip text, head frame and pendant are refreshed from the stored seat
                // position rather than from the uid.
                RefreshCoin();
                SetDecorationInTable_HeadFrame(PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition);
                SetDecorationInTable_HeadPendant(PersonalInfoMgr.Instance.tableCheckPlayerSeatPosition);

                // The grade badge appears only when GloryRoad is enabled; its icon and name come
                // from the floor value read from richRoadGrade.
                if (GloryRoadMgr.Instance.IsEnable())
                {
                    if (dangqianduanweiGo != null)
                    {
                        dangqianduanweiGo.transform.Find("flagIcon").GetComponent<URLRawImage>().ImgUrl = GloryRoadMgr.Instance.GetGradeFloorPic(floor);
                        dangqianduanweiGo.transform.Find("flagIcon/name").GetComponent<Text>().text = GloryRoadMgr.Instance.GetGradeName(floor);
                        dangqianduanweiGo.SetActive(true);
                    }
                }

                // Copies the watched player's id and designation from showSeatInfo and shares the
                // seat with ReportMgr for the report window.
                currentOtherId = showSeatInfo.uid;
                designation = showSeatInfo.user_info.designation;
                ReportMgr.Instance.showSeatInfo = showSeatInfo;
            }
            // When this changes the toggle, ChangeCloseVoice runs, re-applies the same membership
            // and plays the click sound.
            tog_closeVoice.isOn = Singleton<PersonalInfoMgr>.Instance.chatBlockPlayers.Contains(currentOtherId);
        }

        /// <summary>
        /// Sets the decoration in table head frame.
        /// </summary>
        /// <param name="seatPosition">Seat position.</param>
        private void SetDecorationInTable_HeadFrame(int seatPosition)
        {

            // Looked up by seat position; if nothing is worn, an error is logged and the frame
            // from an earlier open is left as it was.
            WoreItemData woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(seatPosition, DecorationType.HeadFrame);
            if (woreItemData == null)
            {
                QDebug.Log(CATEGORY.ERROR, " SetDecorationInTable_HeadFrame ERROR, woreItemData is null");

                return;
            }

            DecorationRewardData rewardData = new DecorationRewardData();
            // Converts the worn item into reward data carrying the kindId and picUrl that the
            // frame loader needs.
            Singleton<DecorationMgr>.Instance.WoreItemDataToDecorationRewardData(woreItemData, out var v);
            rewardData = v;
            LoadItemPicFromLocalOrWebForPersonalInfo(rewardKuang,rewardData);
        }

        /// <summary>
        /// Sets the decoration in table head pendant.
        /// </summary>
        /// <param name="seatPosition">Seat position.</param>
        void SetDecorationInTable_HeadPendant(int seatPosition)
        {
            // Also looked up by seat position, in the same way as the head frame.
            WoreItemData woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(seatPosition, DecorationType.Pendant);

            if (woreItemData == null)
            {
                // With no pendant, the image is made fully transparent rather than deactivated.
                userGuajian.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                return;
            }
            
            Transform parent = userGuajian.transform;


            // Effects spawned on earlier opens are cleared first so they do not stack on the same
            // parent.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(parent);

            // The pendant gets its own canvas with override sorting at the parent layer's order
            // plus 4. For example, a layer order of 100 gives 104, so the pendant draws above
            // elements sorted at 100 to 103.
            int sortingOrder = this.gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
            Canvas canvas = parent.gameObject.TryAddComponent<Canvas>();
            parent.gameObject.SetActiveEx(true);
            canvas.pixelPerfect = false;
            canvas.overrideSorting = true;
            canvas.sortingOrder = sortingOrder + 4;

            string key = string.Format("item:{0}", woreItemData?.kindId);
            // Config lookups use "item:" plus the kindId, for example "item:2005". A prefabPath
            // entry means an effect object is shown instead, so the raw image is made transparent.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var value, key, "prefabPath"))
            {
                userGuajian.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortingOrder, parent, System.Convert.ToInt32(woreItemData.kindId), value);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var value2, key, "imagePath"))
            {
                // Without a prefab path, an imagePath entry loads a local image at native size.
                GameCommon.LoadRawImage(userGuajian.GetComponent<RawImage>(), value2, ImageSizeType.NativeSize);
            }
            else
            {
                // When neither config entry exists, the pendant uses the worn item's web picture
                // at native size.
                userGuajian.gameObject.SetActive(true);
                userGuajian.ImgUrl = woreItemData.webPic;
                userGuajian.imgSizeType = ImageSizeType.NativeSize;
            }
        }


    }
}
