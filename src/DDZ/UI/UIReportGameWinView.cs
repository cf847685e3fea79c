/*
 * Runs the end-of-game report dialog. When it is enabled, it reads ReportMgr.tableType (1 to 13)
 * to choose which game manager supplies the table info, the seat ids and the seat dictionary, and
 * then Init fills in the reason buttons and the player toggles. Reason clicks set selectIndex and
 * toggle changes update selectedUserNum. The submit button (buttonTwo) becomes usable once a
 * reason and at least one player are both chosen. On submit, ButtonTwoOnClick gathers the checked
 * players and calls ReportMgr.SendTableOverReport. The server reply comes back through the
 * UI_REPORT_TABLEROVEREPORTINFO event, which Refresh handles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;

namespace DDZ.UI
{
    public class UIReportGameWinView : UIAniBaseView
    {
        /// <summary>
        /// Cancel button. Like btn_x, it plays the negative click sound and closes this window from
        /// the sound callback.
        /// </summary>
        private Button buttonOne;
        /// <summary>
        /// Submit button. It starts grey and non-interactable, and only BtnTwoColorChange switches
        /// it on or off after that.
        /// </summary>
        private Button buttonTwo;
        private Button btn_x;
		
		/// <summary>
		/// Parent of the player toggles. Child 0 is always the left seat. Child 1 is the right seat
		/// at three-seat tables and the opposite seat at four-seat tables. Child 2 is used only at
		/// four-seat tables, for the right seat.
		/// </summary>
		private Transform UserNameRoot;
        private List<ReportData> reportDatas;//可供选择的举报理由
        /// <summary>
        /// Rebuilt from the toggle states on every submit, so it holds only the players checked at
        /// the moment of sending.
        /// </summary>
        private List<int> reportedUserIds;
        /// <summary>
        /// Keyed by seat id. Its Count (3 or 4) chooses the layout in Init and the mapping in
        /// AddReportedUsers; any other count leaves the toggles unset and reports nobody.
        /// </summary>
        private Dictionary<int, TableSeat> tableSeatDict;//座位信息
        /// <summary>
        /// The four reason buttons. Button i stands for reportDatas[i], and ButtonTwoOnClick sends
        /// reportDatas[selectIndex].id.
        /// </summary>
        private Button[] selectBtns;
        private InputField inputField;
        private int selectIndex = -1;//选择的那个标签所对应的索引

        /// <summary>
        /// Stays -1 until SetSeatId runs in OnEnable. For two-id modes oppositeSeatId stays -1, so
        /// no dictionary key matches it.
        /// </summary>
        private int leftSeatId = -1;
        private int rightSeatId = -1;
        private int oppositeSeatId = -1;
        /// <summary>
        /// Filled in Init from tableSeatDict[seatId].uid. These are the ids that AddReportedUsers
        /// adds for checked toggles.
        /// </summary>
        private int leftSeatUserId = -1;
        private int rightSeatUserId = -1;
        private int oppositeSeatUserId = -1;

        /// <summary>
        /// Applied to inputField.characterLimit in Init, so the free-text note can hold at most 90
        /// characters.
        /// </summary>
        private readonly int maxCharacterLimit = 90;

        /// <summary>
        /// True while selectedUserNum is above zero. UserSelectedChange keeps it in step and only
        /// acts when the two disagree.
        /// </summary>
        private bool isUserSelected = false;
        /// <summary>
        /// Counter of checked player toggles, moved by +1 or -1 in each toggle's value-changed
        /// listener.
        /// </summary>
        private int selectedUserNum = 0;

        /// <summary>
        /// Text colour for a chosen reason button or a checked player. TxtColorChange picks between
        /// the two colours.
        /// </summary>
        private Color selectedColor = new Color(65f / 255f, 123f / 255f, 218f / 255f);
        private Color unSelectedColor = new Color(73f / 255f, 80f / 255f, 108f / 255f);

        /// <summary>
        /// Finds the child controls under ContentRoot, shows the submit button as disabled, and
        /// wires every click and toggle listener. Init later uses inputField, selectBtns and
        /// UserNameRoot, so these lookups must already have run before OnEnable calls Init.
        /// </summary>
        public override void initView()
        {
            Transform root = transform.Find("ContentRoot");
            buttonOne = root.Find("ButtonOne/Button").GetComponent<Button>();
            buttonTwo = root.Find("ButtonTwo/Button").GetComponent<Button>();
            btn_x = root.Find("UIWindowSmall/ContentRoot/btn_x").GetComponent<Button>();

            // Fixed at four slots. Init indexes this array by reason index, so
            // settlementReportOption may hold at most four entries; a fifth would throw
            // IndexOutOfRangeException.
            selectBtns = new Button[4];
            selectBtns[0] = transform.Find("ContentRoot/SelectBtn1").GetComponent<Button>();
            selectBtns[1] = transform.Find("ContentRoot/SelectBtn2").GetComponent<Button>();
            selectBtns[2] = transform.Find("ContentRoot/SelectBtn3").GetComponent<Button>();
            selectBtns[3] = transform.Find("ContentRoot/SelectBtn4").GetComponent<Button>();

            UserNameRoot = transform.Find("ContentRoot/UserNamePanel/UserNameRoot").GetComponent<Transform>();
            // Three changes make the disabled look: the grey overlay is shown, the button's own
            // Image is hidden, and clicks are turned off. BtnTwoColorChange reverses all three
            // together.
            buttonTwo.transform.Find("GrayButton").gameObject.SetActive(true);
            buttonTwo.GetComponent<Image>().enabled = false;
            buttonTwo.interactable = false;

            inputField = root.Find("InputField").GetComponent<InputField>();

            RegisterBtnClickEvent();
        }

        /// <summary>
        /// Registers Refresh first, then copies table info, seat ids and the seat dictionary from
        /// the manager for the current tableType, and finally calls Init. If tableType matches no
        /// branch, tableSeatDict keeps its earlier value and ReportMgr.tableInfo is left as it was.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            EventCenter.Instance.Register(UIEventType.UI_REPORT_TABLEROVEREPORTINFO, Refresh);

            if (Singleton<ReportMgr>.Instance.tableType == 1)
            {
                // Uses Normal4Manager's table info unless it is null, in which case
                // DDZBigBangManager's is used. Seats and the dictionary always come from
                // UIJiesuanFourMgr.
                Singleton<ReportMgr>.Instance.tableInfo = MonoSingleton<Normal4Manager>.Instance.tableInfo == null ?
                    MonoSingleton<DDZBigBangManager>.Instance.tableInfo : MonoSingleton<Normal4Manager>.Instance.tableInfo;
                SetSeatId(MonoSingleton<UIJiesuanFourMgr>.Instance.leftSeatId,
                    MonoSingleton<UIJiesuanFourMgr>.Instance.rightSeatId, MonoSingleton<UIJiesuanFourMgr>.Instance.oppositeSeatId);
                tableSeatDict = MonoSingleton<UIJiesuanFourMgr>.Instance.tableseatDict;
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 2)
            {
                // Same null fallback as type 1: JingdianManager first, then PaodekuaiManager. Only
                // left and right seats are passed, so the three-seat layout is expected.
                Singleton<ReportMgr>.Instance.tableInfo = MonoSingleton<JingdianManager>.Instance.tableInfo == null ?
                     MonoSingleton<PaodekuaiManager>.Instance.tableInfo : MonoSingleton<JingdianManager>.Instance.tableInfo;
                SetSeatId(MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId,
                    MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId);
                tableSeatDict = MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict;
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 3)
            {
                // Type 3 has no ready seat dictionary, so one is built from the play-over player
                // list. upSeatId fills the opposite slot.
                Singleton<ReportMgr>.Instance.tableInfo = MonoSingleton<XLManager>.Instance.tableInfo;
                SetSeatId(MonoSingleton<XLManager>.Instance.leftSeatId,
                    MonoSingleton<XLManager>.Instance.rightSeatId, MonoSingleton<XLManager>.Instance.upSeatId);

                List<XLPlayOverPlayerInfo> tableSeatInfo = MonoSingleton<XLManager>.Instance.playOverInfo.players;

                //赋值给tableSeatDict
                tableSeatDict = new Dictionary<int, TableSeat>();

                // Each entry stores only name and uid, the two fields Init and SetSeatInfo read.
                // Dictionary.Add throws if two players share a seatId.
                for (int i = 0; i < tableSeatInfo.Count; i++)
                {
                    TableSeat table = new TableSeat();
                     table.name = tableSeatInfo[i].name;
                    table.uid = tableSeatInfo[i].userId;
                    tableSeatDict.Add(tableSeatInfo[i].seatId, table);
                }
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 4)
            {
               
                // Picks the regular or super settlement manager by whether DDZGuanEggJiesuanMgr
                // has table info. ButtonTwoOnClick repeats the same test, so both use the same
                // source.
                if (DDZGuanEggJiesuanMgr.Instance.tableInfo != null)
                {
                    // In this branch the test is made on DDZGuanEggJiesuanMgr, while the table
                    // info copied comes from MonoSingleton<DDZGuanEggManager>.
                    Singleton<ReportMgr>.Instance.tableInfo = MonoSingleton<DDZGuanEggManager>.Instance.tableInfo;
                    SetSeatId(DDZGuanEggJiesuanMgr.Instance.leftSeatId,
                          DDZGuanEggJiesuanMgr.Instance.rightSeatId, DDZGuanEggJiesuanMgr.Instance.oppositeSeatId);
                    tableSeatDict = DDZGuanEggJiesuanMgr.Instance.tableseatDict;
                }
                else
                {
                    Singleton<ReportMgr>.Instance.tableInfo = DDZSuperGuanEggJiesuanMgr.Instance.tableInfo;
                    SetSeatId(DDZSuperGuanEggJiesuanMgr.Instance.leftSeatId,
                      DDZSuperGuanEggJiesuanMgr.Instance.rightSeatId, DDZSuperGuanEggJiesuanMgr.Instance.oppositeSeatId);
                    tableSeatDict = DDZSuperGuanEggJiesuanMgr.Instance.tableseatDict;
                }   
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 5)
            {
                Singleton<ReportMgr>.Instance.tableInfo = MonoSingleton<GDYManager>.Instance.tableInfo;
                SetSeatId(MonoSingleton<GDYManager>.Instance.leftSeatId,
                    MonoSingleton<GDYManager>.Instance.rightSeatId, MonoSingleton<GDYManager>.Instance.oppositeSeatId);
                tableSeatDict = MonoSingleton<GDYManager>.Instance.tableseatDict;
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 6)
            {
                Singleton<ReportMgr>.Instance.tableInfo = MonoSingleton<DLJingdianManager>.Instance.tableInfo;
                SetSeatId(MonoSingleton<DLJingdianManager>.Instance.leftSeatId,
                     MonoSingleton<DLJingdianManager>.Instance.rightSeatId);
                tableSeatDict = MonoSingleton<DLJingdianManager>.Instance.tableseatDict;
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 7)
            {
                Singleton<ReportMgr>.Instance.tableInfo = MonoSingleton<WuWangZhaManager>.Instance.tableInfo;
                SetSeatId(MonoSingleton<WuWangZhaManager>.Instance.leftSeatId,
                      MonoSingleton<WuWangZhaManager>.Instance.rightSeatId);
                tableSeatDict = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict;
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 8)
            {
                Singleton<ReportMgr>.Instance.tableInfo = MonoSingleton<GDYManager_XL>.Instance.tableInfo;
                SetSeatId(MonoSingleton<GDYManager_XL>.Instance.leftSeatId,
                    MonoSingleton<GDYManager_XL>.Instance.rightSeatId, MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId);
                tableSeatDict = MonoSingleton<GDYManager_XL>.Instance.tableseatDict;
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 9)
            {
                Singleton<ReportMgr>.Instance.tableInfo = MonoSingleton<TALVARIOManager>.Instance.tableInfo;
                SetSeatId(MonoSingleton<TALVARIOManager>.Instance.leftSeatId,
                    MonoSingleton<TALVARIOManager>.Instance.rightSeatId, MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId);
                tableSeatDict = MonoSingleton<TALVARIOManager>.Instance.tableseatDict;
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 10)
            {
                Singleton<ReportMgr>.Instance.tableInfo = MonoSingleton<GoFastChipManager>.Instance.tableInfo;
                SetSeatId(MonoSingleton<GoFastChipManager>.Instance.leftSeatId,
                    MonoSingleton<GoFastChipManager>.Instance.rightSeatId, MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId);
                tableSeatDict = MonoSingleton<GoFastChipManager>.Instance.tableseatDict;
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 11)
            {
                Singleton<ReportMgr>.Instance.tableInfo = MonoSingleton<GoFastManager>.Instance.tableInfo;
                SetSeatId(MonoSingleton<GoFastManager>.Instance.leftSeatId,
                    MonoSingleton<GoFastManager>.Instance.rightSeatId, MonoSingleton<GoFastManager>.Instance.oppositeSeatId);
                tableSeatDict = MonoSingleton<GoFastManager>.Instance.tableseatDict;
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 12)
            {
                Singleton<ReportMgr>.Instance.tableInfo = MonoSingleton<DarkCardManager>.Instance.tableInfo;
                SetSeatId(MonoSingleton<DarkCardManager>.Instance.leftSeatId,
                    MonoSingleton<DarkCardManager>.Instance.rightSeatId, MonoSingleton<DarkCardManager>.Instance.oppositeSeatId);
                tableSeatDict = MonoSingleton<DarkCardManager>.Instance.tableseatDict;
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 13)
            {
                Singleton<ReportMgr>.Instance.tableInfo = MonoSingleton<LWDManager>.Instance.tableInfo;
                SetSeatId(MonoSingleton<LWDManager>.Instance.leftSeatId,
                    MonoSingleton<LWDManager>.Instance.rightSeatId);
                tableSeatDict = MonoSingleton<LWDManager>.Instance.tableseatDict;
            }
            // Init reads tableInfo.settlementReportOption, so the branch above must have left a
            // non-null tableInfo in ReportMgr.
            Init();
        }

        /// <summary>
        /// Pairs with the Register in OnEnable, so each time the view is enabled the handler is
        /// added once and removed again when it is hidden.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.Unregister(UIEventType.UI_REPORT_TABLEROVEREPORTINFO, Refresh);
        }

        /// <summary>
        /// Resets the player-selected flag and the reported list, loads the reason labels, and lays
        /// out the player toggles for three or four seats. It also resolves the seat user ids that
        /// AddReportedUsers will send.
        /// </summary>
        private void Init()
        {
            isUserSelected = false;
            reportDatas = Singleton<ReportMgr>.Instance.tableInfo.settlementReportOption;
            reportedUserIds = new List<int>();
            inputField.characterLimit = maxCharacterLimit;

            // Only the first reportDatas.Count buttons are switched on and labelled. Buttons from
            // that index up keep whatever active state they already had.
            if (reportDatas.Count > 0)
            {
                for (int i = 0; i < reportDatas.Count; i++)
                {
                    selectBtns[i].gameObject.SetActive(true);
                    selectBtns[i].transform.Find("txt").GetComponent<Text>().text = reportDatas[i].name;
                }
            }

            // Example: with four seats, left maps to child 0, opposite to child 1 and right to
            // child 2, and the padding is -35/35. With three seats, child 2 is hidden, left goes
            // to child 0, right to child 1, and the padding is 28/100.
            switch (tableSeatDict.Count)
            {
                case 3:
                    UserNameRoot.GetChild(2).gameObject.SetActive(false);
                    UserNameRoot.GetComponent<HorizontalLayoutGroup>().padding.left = 28;
                    UserNameRoot.GetComponent<HorizontalLayoutGroup>().padding.right = 100;
                    // Keys that match neither leftSeatId nor rightSeatId are skipped. So at a
                    // three-seat table exactly one dictionary entry gets no toggle.
                    foreach (var item in tableSeatDict)
                    {
                        if (item.Key == leftSeatId)
                        {
                            SetSeatInfo(0, item.Key, "UI/Atlas/report/left_seat_icon.png");
                            leftSeatUserId = tableSeatDict[item.Key].uid;
                        }
                        else if (item.Key == rightSeatId)
                        {
                            SetSeatInfo(1, item.Key, "UI/Atlas/report/right_seat_icon.png");
                            rightSeatUserId = tableSeatDict[item.Key].uid;
                        }
                    }

                    break;
                case 4:
                    this.UserNameRoot.GetChild(2).gameObject.SetActive(true);
                    UserNameRoot.GetComponent<HorizontalLayoutGroup>().padding.left = -35;
                    UserNameRoot.GetComponent<HorizontalLayoutGroup>().padding.right = 35;
                    foreach (var item in tableSeatDict)
                    {
                        if (item.Key == leftSeatId)
                        {
                            SetSeatInfo(0, item.Key, "UI/Atlas/report/left_seat_icon.png");
                            leftSeatUserId = tableSeatDict[item.Key].uid;
                        }
                        else if (item.Key == rightSeatId)
                        {
                            SetSeatInfo(2, item.Key, "UI/Atlas/report/right_seat_icon.png");
                            rightSeatUserId = tableSeatDict[item.Key].uid;
                        }
                        else if (item.Key == oppositeSeatId)
                        {
                            SetSeatInfo(1, item.Key, "UI/Atlas/report/opposite_seat_icon.png");
                            oppositeSeatUserId = tableSeatDict[item.Key].uid;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills toggle number uiIndex under UserNameRoot. It loads the seat icon from the given
        /// path and writes the shortened player name for the given seat key.
        /// </summary>
        private void SetSeatInfo(int uiIndex, int key, string titleNamePath)
        {
            GameCommon.LoadImage(UserNameRoot.GetChild(uiIndex).Find("Image").GetComponent<Image>(), titleNamePath);
            this.UserNameRoot.GetChild(uiIndex).Find("txt").GetComponent<Text>().text = GetUserName(tableSeatDict[key].name);
        }

        /// <summary>
        /// The opposite seat defaults to -1 so that two-seat modes can call this with only the left
        /// and right ids.
        /// </summary>
        private void SetSeatId(int leftSeatId, int rightSeatId, int oppositeSeatId = -1)
        {
            this.leftSeatId = leftSeatId;
            this.rightSeatId = rightSeatId;
            this.oppositeSeatId = oppositeSeatId;
        }

        /// <summary>
        /// Handles the report reply stored in ReportMgr.tableOverReportInfo. Code 0 shows a success
        /// tip and closes the window; code -1 shows the server's message and keeps the window open
        /// so the user can retry; any other code does nothing.
        /// </summary>
        private void Refresh()
        {
            if (Singleton<ReportMgr>.Instance.tableOverReportInfo.code == 0)
            {
                GameCommon.ShowTips("投诉成功");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIReportGameWinView>(true);
            }
            else if (Singleton<ReportMgr>.Instance.tableOverReportInfo.code == -1)
            {
                GameCommon.ShowTips(Singleton<ReportMgr>.Instance.tableOverReportInfo.msg);
            }
        }

        /// <summary>
        /// Rebuilds reportedUserIds from scratch using the toggle states and the seat user ids
        /// found in Init. The list order follows the children: left, then right for three seats;
        /// left, opposite, right for four.
        /// </summary>
        private void AddReportedUsers(List<int> playUserIds = null)
        {
            switch (tableSeatDict.Count)
            {
                case 3:
                    this.reportedUserIds.Clear();
                    if (UserNameRoot.GetChild(0).GetComponent<Toggle>().isOn)
                    {
                        this.reportedUserIds.Add(leftSeatUserId);
                    }
                    if (UserNameRoot.GetChild(1).GetComponent<Toggle>().isOn)
                    {
                        this.reportedUserIds.Add(rightSeatUserId);
                    }
                    break;
                // The child-to-seat mapping here must match Init's four-seat layout, where child 1
                // is the opposite seat and child 2 is the right seat.
                case 4:
                    this.reportedUserIds.Clear();
                    if (UserNameRoot.GetChild(0).GetComponent<Toggle>().isOn)
                    {
                        this.reportedUserIds.Add(leftSeatUserId);
                    }
                    if (UserNameRoot.GetChild(1).GetComponent<Toggle>().isOn)
                    {
                        this.reportedUserIds.Add(oppositeSeatUserId);
                    }
                    if (UserNameRoot.GetChild(2).GetComponent<Toggle>().isOn)
                    {
                        this.reportedUserIds.Add(rightSeatUserId);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Wires the close buttons, the submit button, the four reason buttons and the player
        /// toggles. Clearing listeners before adding them means that running this again does not
        /// stack handlers on the reason buttons or toggles.
        /// </summary>
        private void RegisterBtnClickEvent()
        {
            btn_x.onClick.AddListener(() => { SoundMgr.Instance.PlayVoiceWithCallback("btn_click_negative", () => { MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIReportGameWinView>(true); }); });
            buttonOne.onClick.AddListener(() => { SoundMgr.Instance.PlayVoiceWithCallback("btn_click_negative", () => { MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIReportGameWinView>(true); }); });
            buttonTwo.onClick.AddListener(ButtonTwoOnClick);
            // Each loop pass has its own btn variable, so every lambda passes its own button to
            // ChangeBtnFun rather than the last one.
            foreach (var btn in selectBtns)
            {
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() => ChangeBtnFun(btn));
            }
            // Only children active at this moment get a listener. A toggle that Init activates
            // later, such as child 2 at a four-seat table, does not move the counter unless it was
            // already active here.
            for (int i = 0; i < this.UserNameRoot.childCount; i++)
            {
                if (UserNameRoot.GetChild(i).gameObject.activeSelf)
                {
                    Toggle toggle = UserNameRoot.GetChild(i).GetComponent<Toggle>();
                    toggle.onValueChanged.RemoveAllListeners();
                    toggle.onValueChanged.AddListener((bool vaule) =>
                    {
                        // Example: checking left and right gives 2; unchecking right gives 1, and
                        // isUserSelected stays true.
                        this.selectedUserNum += vaule ? 1 : -1;
                        UserSelectedChange(buttonTwo);
                        // Passes !vaule, so a checked toggle gets selectedColor and an unchecked
                        // one gets unSelectedColor.
                        TxtColorChange(toggle.transform, !vaule);
                    });
                }
            }
        }

        /// <summary>
        /// Stops with a tip if no reason is chosen. Otherwise, for the current tableType, it builds
        /// the reported list and sends tableId, roomId, gameNum, the reason id, every playing user
        /// id, the reported ids and the note. The analytics event is tracked after any branch.
        /// </summary>
        private void ButtonTwoOnClick()
        {
            //选取的是第几种举报
            if (selectIndex == -1)
            {
                GameCommon.ShowTips("请勾选投诉理由");
                return;
            }

            // Each branch reads its ids from the same manager OnEnable used for that type, so the
            // seats shown match the game being reported.
            if (Singleton<ReportMgr>.Instance.tableType == 1)
            {
                AddReportedUsers(MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData.playUserIds);
                Singleton<ReportMgr>.Instance.SendTableOverReport(MonoSingleton<UIJiesuanFourMgr>.Instance.tableInfo.tableId,
                    MonoSingleton<UIJiesuanFourMgr>.Instance.tableInfo.roomId,
                    MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData.gameNum,
                    reportDatas[selectIndex].id, MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData.playUserIds,
                    reportedUserIds, inputField.text);
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 2)
            {
                AddReportedUsers(MonoSingleton<UIJiesuanMgr>.Instance.gameWinData.playUserIds);
                Singleton<ReportMgr>.Instance.SendTableOverReport(MonoSingleton<UIJiesuanMgr>.Instance.tableInfo.tableId,
                    MonoSingleton<UIJiesuanMgr>.Instance.tableInfo.roomId,
                    MonoSingleton<UIJiesuanMgr>.Instance.gameWinData.gameNum,
                    reportDatas[selectIndex].id, MonoSingleton<UIJiesuanMgr>.Instance.gameWinData.playUserIds,
                    reportedUserIds, inputField.text);
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 3)
            {
                // Type 3 builds the player list from the first four play-over entries; fewer than
                // four players would throw ArgumentOutOfRangeException.
                List<int> playUserIds = new List<int>(){MonoSingleton<XLManager>.Instance.playOverInfo.players[0].userId,
                    MonoSingleton<XLManager>.Instance.playOverInfo.players[1].userId, MonoSingleton<XLManager>.Instance.playOverInfo.players[2].userId,
                    MonoSingleton<XLManager>.Instance.playOverInfo.players[3].userId };

                AddReportedUsers(playUserIds);

                Singleton<ReportMgr>.Instance.SendTableOverReport(MonoSingleton<XLManager>.Instance.tableInfo.tableId,
                    MonoSingleton<XLManager>.Instance.tableInfo.roomId,
                   MonoSingleton<XLManager>.Instance.playOverInfo.gameNum, 
                    reportDatas[selectIndex].id,
                    playUserIds,
                    reportedUserIds, inputField.text);
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 4)
            {
              
                // Repeats OnEnable's test, so the sent ids come from the same settlement manager
                // that filled the seats.
                if (DDZGuanEggJiesuanMgr.Instance.tableInfo != null)
                {
                    AddReportedUsers(DDZGuanEggJiesuanMgr.Instance.gameWinData.playUserIds);
                    Singleton<ReportMgr>.Instance.SendTableOverReport(DDZGuanEggJiesuanMgr.Instance.tableInfo.tableId,
                            DDZGuanEggJiesuanMgr.Instance.tableInfo.roomId,
                            DDZGuanEggJiesuanMgr.Instance.gameWinData.gameNum,
                            reportDatas[selectIndex].id, DDZGuanEggJiesuanMgr.Instance.gameWinData.playUserIds,
                            reportedUserIds, inputField.text);
                }
                else
                {
                    AddReportedUsers(DDZSuperGuanEggJiesuanMgr.Instance.gameWinData.playUserIds);
                    Singleton<ReportMgr>.Instance.SendTableOverReport(DDZSuperGuanEggJiesuanMgr.Instance.tableInfo.tableId,
                      DDZSuperGuanEggJiesuanMgr.Instance.tableInfo.roomId,
                      DDZSuperGuanEggJiesuanMgr.Instance.gameWinData.gameNum,
                      reportDatas[selectIndex].id, DDZSuperGuanEggJiesuanMgr.Instance.gameWinData.playUserIds,
                      reportedUserIds, inputField.text);
                }

            }
            else if (Singleton<ReportMgr>.Instance.tableType == 5)
            {
                // Type 5 logs the values it is about to send and plays the positive click sound
                // before sending. No other branch plays a sound here.
                QDebug.LogError("gameWinData");
                QDebug.LogError(LitJson.JsonMapper.ToJson(MonoSingleton<GDYManager>.Instance.gameWinData.playUserIds));
                QDebug.LogError(MonoSingleton<GDYManager>.Instance.gameWinData.gameNum);
                QDebug.LogError("tableInfo");
                QDebug.LogError($"tableId  {MonoSingleton<GDYManager>.Instance.tableInfo.tableId}");
                QDebug.LogError($"roomId  {MonoSingleton<GDYManager>.Instance.tableInfo.roomId}");
                QDebug.LogError($"tableId  {MonoSingleton<GDYManager>.Instance.tableInfo.tableId}");
                QDebug.LogError(LitJson.JsonMapper.ToJson(reportedUserIds));
                QDebug.LogError(inputField.text);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                AddReportedUsers(MonoSingleton<GDYManager>.Instance.gameWinData.playUserIds);
                Singleton<ReportMgr>.Instance.SendTableOverReport(MonoSingleton<GDYManager>.Instance.tableInfo.tableId,
                    MonoSingleton<GDYManager>.Instance.tableInfo.roomId,
                    MonoSingleton<GDYManager>.Instance.gameWinData.gameNum,
                    reportDatas[selectIndex].id, MonoSingleton<GDYManager>.Instance.gameWinData.playUserIds,
                    reportedUserIds, inputField.text);
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 6)
            {
                AddReportedUsers(MonoSingleton<DLJingdianManager>.Instance.gameWinData.playUserIds);
                Singleton<ReportMgr>.Instance.SendTableOverReport(MonoSingleton<DLJingdianManager>.Instance.tableInfo.tableId,
                    MonoSingleton<DLJingdianManager>.Instance.tableInfo.roomId,
                    MonoSingleton<DLJingdianManager>.Instance.gameWinData.gameNum,
                    reportDatas[selectIndex].id, MonoSingleton<DLJingdianManager>.Instance.gameWinData.playUserIds,
                    reportedUserIds, inputField.text);
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 7)
            {
                AddReportedUsers(MonoSingleton<WuWangZhaManager>.Instance.gameWinData.playUserIds);
                Singleton<ReportMgr>.Instance.SendTableOverReport(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.tableId,
                    MonoSingleton<WuWangZhaManager>.Instance.tableInfo.roomId,
                    MonoSingleton<WuWangZhaManager>.Instance.gameWinData.gameNum,
                    reportDatas[selectIndex].id, MonoSingleton<WuWangZhaManager>.Instance.gameWinData.playUserIds,
                    reportedUserIds, inputField.text);
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 8)
            {
                AddReportedUsers(MonoSingleton<GDYManager_XL>.Instance.gameWinData.playUserIds);
                Singleton<ReportMgr>.Instance.SendTableOverReport(MonoSingleton<GDYManager_XL>.Instance.tableInfo.tableId,
                    MonoSingleton<GDYManager_XL>.Instance.tableInfo.roomId,
                    MonoSingleton<GDYManager_XL>.Instance.gameWinData.gameNum,
                    reportDatas[selectIndex].id, MonoSingleton<GDYManager_XL>.Instance.gameWinData.playUserIds,
                    reportedUserIds, inputField.text);
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 9)
            {
                AddReportedUsers(MonoSingleton<TALVARIOManager>.Instance.gameWinData.playUserIds);
                Singleton<ReportMgr>.Instance.SendTableOverReport(MonoSingleton<TALVARIOManager>.Instance.tableInfo.tableId,
                    MonoSingleton<TALVARIOManager>.Instance.tableInfo.roomId,
                    MonoSingleton<TALVARIOManager>.Instance.gameWinData.gameNum,
                    reportDatas[selectIndex].id, MonoSingleton<TALVARIOManager>.Instance.gameWinData.playUserIds,
                    reportedUserIds, inputField.text);
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 10)
            {
                // Type 10 reads playUserIds and gameNum straight from GoFastChipManager instead of
                // from a game-win object.
                AddReportedUsers(MonoSingleton<GoFastChipManager>.Instance.playUserIds);
                Singleton<ReportMgr>.Instance.SendTableOverReport(MonoSingleton<GoFastChipManager>.Instance.tableInfo.tableId,
                    MonoSingleton<GoFastChipManager>.Instance.tableInfo.roomId,
                    MonoSingleton<GoFastChipManager>.Instance.gameNum,
                    reportDatas[selectIndex].id, MonoSingleton<GoFastChipManager>.Instance.playUserIds,
                    reportedUserIds, inputField.text);
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 11)
            {
                AddReportedUsers(MonoSingleton<GoFastManager>.Instance.GoFastGameWin.playUserIds);
                Singleton<ReportMgr>.Instance.SendTableOverReport(MonoSingleton<GoFastManager>.Instance.tableInfo.tableId,
                    MonoSingleton<GoFastManager>.Instance.tableInfo.roomId,
                    MonoSingleton<GoFastManager>.Instance.GoFastGameWin.gameNum,
                    reportDatas[selectIndex].id, MonoSingleton<GoFastManager>.Instance.GoFastGameWin.playUserIds,
                    reportedUserIds, inputField.text);
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 12)
            {
                // The player list is built from the first four dcPlayersInfo entries, in the same
                // way as type 3.
                List<int> playUserIds = new List<int>()
                {
                    MonoSingleton<DarkCardManager>.Instance.gameOverInfo.dcPlayersInfo[0].userId,
                    MonoSingleton<DarkCardManager>.Instance.gameOverInfo.dcPlayersInfo[1].userId,
                    MonoSingleton<DarkCardManager>.Instance.gameOverInfo.dcPlayersInfo[2].userId,
                    MonoSingleton<DarkCardManager>.Instance.gameOverInfo.dcPlayersInfo[3].userId
                };

                // Called with no argument. The reported list comes only from the toggles, as in
                // every other branch.
                AddReportedUsers();

                Singleton<ReportMgr>.Instance.SendTableOverReport(MonoSingleton<DarkCardManager>.Instance.tableInfo.tableId,
                    MonoSingleton<DarkCardManager>.Instance.tableInfo.roomId,
                    MonoSingleton<DarkCardManager>.Instance.gameOverInfo.gameNum,
                    reportDatas[selectIndex].id, playUserIds,
                    reportedUserIds, inputField.text);
            }
            else if (Singleton<ReportMgr>.Instance.tableType == 13)
            {
                AddReportedUsers(MonoSingleton<LWDManager>.Instance.gameWinData.playUserIds);
                Singleton<ReportMgr>.Instance.SendTableOverReport(MonoSingleton<LWDManager>.Instance.tableInfo.tableId,
                    MonoSingleton<LWDManager>.Instance.tableInfo.roomId,
                    MonoSingleton<LWDManager>.Instance.gameWinData.gameNum,
                    reportDatas[selectIndex].id, MonoSingleton<LWDManager>.Instance.gameWinData.playUserIds,
                    reportedUserIds, inputField.text);
            }

            // Key/value pairs for the tracked event. The event is sent even when tableType matches
            // no branch, but not when the reason check returned early.
            var perfInfo = new string[] {
                "scene", "jubao",
                "action", "click",
                "stats", "active",
            };
            EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "end_jubao_button", perfInfo);
        }

        /// <summary>
        /// Marks the clicked reason as chosen. It sets selectIndex to the button's slot, makes only
        /// that button non-interactable so it cannot be picked twice, and recolours every label.
        /// </summary>
        private void ChangeBtnFun(Button btn)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Only the first reason pick can change the submit state. Later picks swap reasons
            // without changing whether a player is checked.
            if (selectIndex == -1 && isUserSelected)
            {
                BtnTwoColorChange(buttonTwo);
            }
            for (int i = 0; i < selectBtns.Length; i++)
            {
                if (selectBtns[i] == btn)
                {
                    selectIndex = i;
                }
                selectBtns[i].interactable = (btn != selectBtns[i]);
                TxtColorChange(selectBtns[i].transform, selectBtns[i].interactable);
            }
        }

        /// <summary>
        /// Example: isUserSelected is false and the count rises to 1, so false == (0 == 1) is true
        /// and the flag flips to true. If the count falls from 2 to 1, true == false fails and
        /// nothing changes.
        /// </summary>
        private void UserSelectedChange(Button btn)
        {
            if (isUserSelected == (0 == selectedUserNum))
            {
                this.isUserSelected = (0 != selectedUserNum);
                // When no reason is chosen yet, the button is left alone; ChangeBtnFun enables it
                // on the first reason pick.
                if (selectIndex > -1)
                {
                    BtnTwoColorChange(btn);
                }
            }
        }

        /// <summary>
        /// Applies isUserSelected to all three parts of the submit button's look: clicks, grey
        /// overlay and base Image, keeping them in step with initView's starting state.
        /// </summary>
        private void BtnTwoColorChange(Button btn)
        {
            btn.interactable = isUserSelected;
            btn.transform.Find("GrayButton").gameObject.SetActive(!isUserSelected);
            btn.GetComponent<Image>().enabled = isUserSelected;
        }

        /// <summary>
        /// A true type means not chosen and gives unSelectedColor. Callers pass interactable or
        /// !isOn, so the chosen item is highlighted.
        /// </summary>
        private void TxtColorChange(Transform go, bool type)
        {
            go.transform.Find("txt").GetComponent<Text>().color = (type ? unSelectedColor : selectedColor);
        }

        /// <summary>
        /// A null or empty name gets a fixed placeholder. Any other name goes through
        /// ConvertLongStr2Short with a length of 6 before display.
        /// </summary>
        private string GetUserName(string name)
        {
            if (name == null || name == "") return "轶名";

            return GameCommon.ConvertLongStr2Short(name, 6);
        }

        /// <summary>
        /// Sets the ReportMgr fields showSeatInfo, tableReportInfo and tableInfo to null. OnEnable
        /// then refills tableInfo on its next run.
        /// </summary>
        private void Clear()
        {
            Singleton<ReportMgr>.Instance.showSeatInfo = null;
            Singleton<ReportMgr>.Instance.tableReportInfo = null;
            Singleton<ReportMgr>.Instance.tableInfo = null;
        }
    }
}
