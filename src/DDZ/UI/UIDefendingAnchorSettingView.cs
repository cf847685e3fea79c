/*
 * Shows a settings window where the user picks a start time and a play mode, then sends both to
 * DefendingAnchorMgr. OnEnable registers event handlers and button listeners, reads the stored
 * anchor time, and Init builds the time slots, restores any saved choices and starts a clock
 * coroutine. Two EnhancedScrollers act as drop-downs; this view is the delegate for both and tells
 * them apart by reference. Cell choices come back as events carrying an index, handled by
 * OnHandler and OnHandler2, and the server reply arrives as an event handled by Refresh. OnDisable
 * unregisters the events and scrolls both lists back to their start.
 */
using DDZ;
using DDZ.EnhancedUI.EnhancedScroller;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDefendingAnchorSettingView : UIAniBaseView, IEnhancedScrollerDelegate
    {
        #region 时间选择器
        private const string scrollerPath = "ContentRoot/setTimeBox/scroller";
        private EnhancedScroller scroller;
        private EnhancedScrollerCellView cellViewPrefab;
        private Button btn_close;
        private Text time;
        private Button timeBtn;
        private Button selectedBtn;
        private Button updateBtn;
        private Button dropDownClose;

        private GameObject flag;

        private Text currentTime;

        /// <summary>
        /// Time slots in seconds. Index 0 is the moment Init ran, followed by 48 half-hour slots.
        /// The time scroller's cells and the index passed to OnHandler both refer into this list.
        /// </summary>
        private List<long> list;

        /// <summary>
        /// Index into list of the chosen slot, or -1 when the stored time matches no slot. It is
        /// passed to each time cell so the cell can mark the choice.
        /// </summary>
        private int selectedIndex = -1;
        /// <summary>
        /// Index into the manager's anchorSetting list, or -1 until a mode is chosen or restored.
        /// The update button sends nothing while it is negative.
        /// </summary>
        private int playModeSelectedIndex = -1;

        /// <summary>
        /// Chosen time in seconds. A value of 0 means no time is chosen: Init then shows the empty
        /// selector, and the update button does not send.
        /// </summary>
        private long selectedTimeStamp;
        private Text tips;

        private Coroutine timeCountDownC;
        #endregion

        #region 玩法选择器
        /// <summary>
        /// Time of the last request the server accepted; it is set only in Refresh and starts at 0.
        /// The update button refuses to resend a time equal to it.
        /// </summary>
        private long lastSelectedTimeStamp;

        private const string playModeScrollerPath = "ContentRoot/playModeBox/scroller";
        private EnhancedScroller playModeScroller;
        private EnhancedScrollerCellView playModeCellViewPrefab;
        private Button playModeBtn;
        private Button playModeSelectedBtn;
        private Text playModeName;
        private Text playModeLimite;
        private Button playModeDropDownClose;
        private GameObject playModeFlag;
        #endregion

        private Text baseChip;
        /// <summary>
        /// Resolves every child control by path under ContentRoot. It also makes this view the
        /// delegate of both scrollers, which then call back into GetNumberOfCells, GetCellViewSize
        /// and GetCellView.
        /// </summary>
        public override void initView()
        {
            base.initView();

            var temp = transform.Find("ContentRoot");

            scroller = temp.Find("setTimeBox/scroller").GetComponent<EnhancedScroller>();
            scroller.Delegate = this;
            cellViewPrefab = temp.Find("prefabs/DefendingAnchorSettingItem").GetComponent<EnhancedScrollerCellView>();

            btn_close = temp.Find("bg/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            timeBtn = temp.Find("setTimeBox/timeBtn").GetComponent<Button>();
            selectedBtn = temp.Find("setTimeBox/selectedBtn").GetComponent<Button>();
            flag = temp.transform.Find("setTimeBox/flag").gameObject;
            time = timeBtn.transform.Find("time").GetComponent<Text>();
            dropDownClose = temp.Find("setTimeBox/dropDownClose").GetComponent<Button>();

            playModeScroller = temp.Find("playModeBox/playModeScroller").GetComponent<EnhancedScroller>();
            playModeScroller.Delegate = this;
            playModeCellViewPrefab = temp.Find("prefabs/DefendingAnchorSettingItem2").GetComponent<EnhancedScrollerCellView>();
            playModeBtn = temp.Find("playModeBox/playModeBtn").GetComponent<Button>();
            playModeSelectedBtn = temp.Find("playModeBox/playModeSelectedBtn").GetComponent<Button>();
            playModeFlag = temp.transform.Find("playModeBox/playModeFlag").gameObject;
            playModeName = playModeBtn.transform.Find("playModeName").GetComponent<Text>();
            playModeLimite = playModeBtn.transform.Find("playModeLimite").GetComponent<Text>();
            playModeDropDownClose = temp.Find("playModeBox/playModeDropDownClose").GetComponent<Button>();

            updateBtn = temp.Find("updateBtn").GetComponent<Button>();

            tips = temp.Find("tips").GetComponent<Text>();


            currentTime = temp.Find("currentTime").GetComponent<Text>();


            baseChip = temp.Find("baseChip").GetComponent<Text>();
        }

        /// <summary>
        /// Runs every time the window is shown. That is why listeners are cleared before being
        /// added, and why the slot list is rebuilt from the current clock.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEvent();
            RegisterBtnClickEvent();
            // Read before Init, because Init uses it to decide between showing the saved time and
            // showing the empty selector.
            selectedTimeStamp = Singleton<DefendingAnchorMgr>.Instance._defendAnchorListData2.anchorTime;
            Init();
        }

        private void RegisterEvent()
        {
            // The three events carry, in order, the index picked in the time list, the index
            // picked in the play mode list, and notice of the server's answer to a set-time
            // request.
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_TIMESETTING, new EventCenter.EventIntHandler(OnHandler));
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_PLAYMODESELECT, new EventCenter.EventIntHandler(OnHandler2));
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_SETTIMERESULT_UPDATE, new EventCenter.EventNoneHandler(Refresh));
        }

        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_TIMESETTING, new EventCenter.EventIntHandler(OnHandler));
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_PLAYMODESELECT, new EventCenter.EventIntHandler(OnHandler2));
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_SETTIMERESULT_UPDATE, new EventCenter.EventNoneHandler(Refresh));
        }

        /// <summary>
        /// Rebuilds the display in a fixed order: the saved time or the empty selector, the slot
        /// list, the clock, then the saved play mode. Finally it reloads both scrollers and hides
        /// them as closed drop-downs.
        /// </summary>
        private void Init()
        {
            tips.gameObject.SetActive(false);
            if (selectedTimeStamp > 0)
            {
                UpdateSelectTime();
            }
            else
            {
                timeBtn.gameObject.SetActive(false);
                selectedBtn.gameObject.SetActive(true);
            }


            int minute = GameUtils.ConvertIntDatetime(GameUtils.GetUniversalTimeSec()).Minute;
            int second = GameUtils.ConvertIntDatetime(GameUtils.GetUniversalTimeSec()).Second;
            long currentTimeStamp = GameUtils.GetUniversalTimeSec();
            long timeStamp = 0;
            // Rounds up to the next half or full hour. Example: at 10:10:20, minute is 10 and
            // second is 20, giving now + 20*60 - 20, which is 10:30:00. At 10:45:00 the else
            // branch gives now + 15*60, which is 11:00:00.
            if ((30 - minute) >= 0)
            {
                timeStamp = currentTimeStamp + (30 - minute) * 60 - second;
            }
            else
            {
                timeStamp = currentTimeStamp + (60 - minute) * 60 - second;
            }

            // Index 0 holds the current moment. It is followed by 48 slots spaced 1800 seconds
            // apart, covering 24 hours from the first rounded slot.
            list = new List<long>();
            list.Add(currentTimeStamp);
            for (int i = 0; i < 48; i++)
            {
                long time = timeStamp + i * 1800;
                list.Add(time);
            }



            // Only an exact match counts. A saved time that is not one of the freshly built slots
            // leaves selectedIndex at -1, and no cell is marked.
            selectedIndex = GetIndex(selectedTimeStamp);
            ReloadScrollerData();
            scroller.gameObject.SetActive(false);

            // Unity stops coroutines when the GameObject is deactivated, so each OnEnable starts a
            // fresh clock.
            timeCountDownC = StartCoroutine(StartTimeCountDown());

            var data = Singleton<DefendingAnchorMgr>.Instance._defendAnchorListData2;
            // Only a positive saved playmode is looked up. GetPlayModeIndex returns -1 when that
            // id is not in anchorSetting.
            if (data.anchorPlaymode > 0)
            {
                playModeSelectedIndex = GetPlayModeIndex(data.anchorPlaymode);
            }
            if (playModeSelectedIndex > -1)
            {
                UpdateSelectMode();
            }
            else
            {
                playModeBtn.gameObject.SetActive(false);
                playModeSelectedBtn.gameObject.SetActive(true);
            }
            // Reloads both scrollers a second time, so the play mode list is built with the
            // restored playModeSelectedIndex.
            ReloadScrollerData();
            playModeScroller.gameObject.SetActive(false);
        }

        /// <summary>
        /// Replaces the empty selector button with the time button and shows the chosen time as
        /// year/month/day hours:minutes:seconds.
        /// </summary>
        private void UpdateSelectTime()
        {
            timeBtn.gameObject.SetActive(true);
            selectedBtn.gameObject.SetActive(false);
            time.text = GameUtils.ConvertIntDatetime(selectedTimeStamp).ToString("yyyy/MM/dd HH:mm:ss");
        }

        /// <summary>
        /// playModeSelectedIndex must be a valid index into anchorSetting. The name gets the
        /// converted baseChip in brackets when baseChip is positive. The limit line stays empty
        /// when buyinChip is 0 or less. GetCellView builds the same two texts for each cell.
        /// </summary>
        private void UpdateSelectMode()
        {
            var anchorSetting = Singleton<DefendingAnchorMgr>.Instance._defendAnchorListData2.anchorSetting[playModeSelectedIndex];
            playModeBtn.gameObject.SetActive(true);
            playModeSelectedBtn.gameObject.SetActive(false);

            string name = $"{anchorSetting.name}";
            if (anchorSetting.baseChip > 0)
            {
                name = $"{anchorSetting.name}({GameCommon.ConvertLongNum2DisplayStr(anchorSetting.baseChip)}以上)";
            }
            string limite = "";
            if (anchorSetting.buyinChip > 0)
            {
                limite = $"单局带入上限：{GameCommon.ConvertLongNum2DisplayStr(anchorSetting.buyinChip)}";
            }
            playModeName.text = name;
            playModeLimite.text = limite;

            baseChip.text = GameCommon.ConvertLongNum2DisplayStr(anchorSetting.basePoolChip);
            
        }

        /// <summary>
        /// Rewrites the on-screen clock once a second for as long as the coroutine runs.
        /// </summary>
        private IEnumerator StartTimeCountDown()
        {
            while (true)
            {
                currentTime.text = GameUtils.ConvertIntDatetime(GameUtils.GetUniversalTimeSec()).ToString("yyyy/MM/dd HH:mm:ss"); ;
                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// Handles the reply stored in _setTimeResult. On success it records the accepted time,
        /// asks the manager for a new list, and closes both the list window and this one. On
        /// failure it shows the server's tip; for code -998 it also opens the in-game store on its
        /// coin tab.
        /// </summary>
        private void Refresh()
        {
            if (Singleton<DefendingAnchorMgr>.Instance._setTimeResult.isOk == 1)
            {
                GameCommon.ShowTips("修改时间成功！届时请做好准备！");
                lastSelectedTimeStamp = selectedTimeStamp;
                Singleton<DefendingAnchorMgr>.Instance.SendAnchorList2();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorListView2>(true);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSettingView>(true);
            }
            else
            {
                GameCommon.ShowTips(Singleton<DefendingAnchorMgr>.Instance._setTimeResult.tip);

                if (Singleton<DefendingAnchorMgr>.Instance._setTimeResult.code == -998)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                    {
                        EventCenter.Instance.SendEvent(1100);
                        EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "coin");
                    });
                }
            }
        }

        /// <summary>
        /// scroll view 选中的时间段
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        private int GetIndex(long timeStamp)
        {
            // Linear search that returns the first slot equal to timeStamp, or -1 when none
            // matches.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == timeStamp)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 玩法对应的listIndex
        /// </summary>
        /// <param name="playModeId"></param>
        /// <returns></returns>
        private int GetPlayModeIndex(int playModeId)
        {
            var anchorSettings = Singleton<DefendingAnchorMgr>.Instance._defendAnchorListData2.anchorSetting;
            // Matches by playmodeId and returns the position in anchorSetting, which is the index
            // the cells and UpdateSelectMode use. Returns -1 when the id is absent.
            for (int i = 0; i < anchorSettings.Count; i++)
            {
                if (playModeId == anchorSettings[i].playmodeId)
                {
                    return i;
                }
            }
            return -1;
        }

        private void OnHandler(int index)
        {
            // The index arrives from the time cell's event and is used directly on list, so it
            // must fall within the list built by the latest Init.
            selectedTimeStamp = list[index];
            selectedIndex = index;
            // Closing the drop-down here does the same as the dropDownClose listener: it hides the
            // scroller and the close layer and shows the flag again.
            scroller.gameObject.SetActive(false);
            dropDownClose.gameObject.SetActive(false);
            flag.gameObject.SetActive(true);
            UpdateSelectTime();
        }

        private void OnHandler2(int index)
        {
            // Stores the chosen position in anchorSetting. It then closes the drop-down and shows
            // the mode button before UpdateSelectMode fills in its texts.
            playModeSelectedIndex = index;
            playModeScroller.gameObject.SetActive(false);
            playModeDropDownClose.gameObject.SetActive(false);
            playModeFlag.gameObject.SetActive(true);
            playModeBtn.gameObject.SetActive(true);
            playModeSelectedBtn.gameObject.SetActive(false);
            UpdateSelectMode();
        }



        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
            SetScrollerPosition();
        }

        private void SetScrollerPosition()
        {
            // A normalizedPosition of Vector2.one is the top-right end of a ScrollRect, so each
            // list opens at its first cell next time.
            scroller.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
            playModeScroller.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
        }

        private void RegisterBtnClickEvent()
        {
            // Every listener set is cleared before adding because this runs on every OnEnable.
            // Without the clear, a click would fire once for each earlier opening.
            btn_close.onClick.RemoveAllListeners();
            btn_close.onClick.AddListener(() =>
            {
                // The window closes only after the close sound's callback runs.
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSettingView>(true);
                });
            });


            timeBtn.onClick.RemoveAllListeners();
            // The time button and the empty selector both open the same drop-down: the scroller
            // and the dropDownClose layer appear and the flag hides. dropDownClose reverses all
            // three.
            timeBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                scroller.gameObject.SetActive(true);
                dropDownClose.gameObject.SetActive(true);
                flag.gameObject.SetActive(false);
            });
            dropDownClose.onClick.RemoveAllListeners();
            dropDownClose.onClick.AddListener(() =>
            {
                scroller.gameObject.SetActive(false);
                dropDownClose.gameObject.SetActive(false);
                flag.gameObject.SetActive(true);
            });
            selectedBtn.onClick.RemoveAllListeners();
            selectedBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                scroller.gameObject.SetActive(true);
                dropDownClose.gameObject.SetActive(true);
                flag.gameObject.SetActive(false);
            });

            playModeBtn.onClick.RemoveAllListeners();
            playModeBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                playModeScroller.gameObject.SetActive(true);
                playModeDropDownClose.gameObject.SetActive(true);
                playModeFlag.gameObject.SetActive(false);
            });
            playModeDropDownClose.onClick.RemoveAllListeners();
            playModeDropDownClose.onClick.AddListener(() =>
            {
                playModeScroller.gameObject.SetActive(false);
                playModeDropDownClose.gameObject.SetActive(false);
                playModeFlag.gameObject.SetActive(true);
            });
            playModeSelectedBtn.onClick.RemoveAllListeners();
            playModeSelectedBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                playModeScroller.gameObject.SetActive(true);
                playModeDropDownClose.gameObject.SetActive(true);
                playModeFlag.gameObject.SetActive(false);
            });

            updateBtn.onClick.RemoveAllListeners();
            updateBtn.onClick.AddListener(() =>
            {
                // lastSelectedTimeStamp starts at 0, so when no time is chosen this check fires
                // first and shows the unchanged message.
                if (selectedTimeStamp == lastSelectedTimeStamp)
                {
                    GameCommon.ShowTips("和上次修改时间一致，未做更改");
                    return;
                }
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                if (selectedTimeStamp == 0)
                {
                    return;
                }

                // Uses playModeSelectedIndex directly. If no mode has been chosen it is -1, and
                // nothing is sent.
                if (playModeSelectedIndex < 0)
                {
                    return;
                }
                // Sends the chosen time together with the mode's playmodeId and uniqueId. The
                // result arrives later through the SETTIMERESULT_UPDATE event, which Refresh
                // handles.
                var anchorSetting = Singleton<DefendingAnchorMgr>.Instance._defendAnchorListData2.anchorSetting[playModeSelectedIndex];
                Singleton<DefendingAnchorMgr>.Instance.SendReqSetTime(selectedTimeStamp, anchorSetting.playmodeId, anchorSetting.uniqueId);
            });
        }

        /// <summary>
        /// Rebuilds both scrollers from index 0. Each then queries the delegate methods below for
        /// counts, sizes and cells.
        /// </summary>
        private void ReloadScrollerData()
        {
            scroller.ReloadData(0);
            playModeScroller.ReloadData(0);
        }


        /// <summary>
        /// Both scrollers share this delegate, so the scroller reference picks the data source: the
        /// slot list or anchorSetting. Any other scroller gets 0 cells.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller es)
        {
            if (es == scroller)
            {
                return list.Count;
            }
            if (es == playModeScroller)
            {
                return Singleton<DefendingAnchorMgr>.Instance._defendAnchorListData2.anchorSetting.Count;
            }
            return 0;
        }

        /// <summary>
        /// Every cell in both lists is 50 units tall.
        /// </summary>
        public float GetCellViewSize(EnhancedScroller es, int dataIndex)
        {
            if (es == scroller)
            {
                return 50f;
            }

            if (es == playModeScroller)
            {
                return 50f;
            }
            return 0;
        }

        /// <summary>
        /// Fills a recycled cell for whichever scroller is asking, reading its data by cellIndex.
        /// Time cells get their index, timestamp and the selected index. Mode cells get label texts
        /// plus playModeSelectedIndex, so the chosen mode can be marked.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller es, int dataIndex, int cellIndex)
        {
            if (es == scroller)
            {
                var cellView = scroller.GetCellView(cellViewPrefab) as DefendingAnchorSettingItem;
                cellView.name = "Cell " + dataIndex.ToString();
                cellView.SetData(cellIndex, list[cellIndex], selectedIndex);
                return cellView;
            }

            if (es == playModeScroller)
            {
                var anchorSetting = Singleton<DefendingAnchorMgr>.Instance._defendAnchorListData2.anchorSetting[cellIndex];

                string name = $"{anchorSetting.name}";
                if (anchorSetting.baseChip > 0)
                {
                    name = $"{anchorSetting.name}({GameCommon.ConvertLongNum2DisplayStr(anchorSetting.baseChip)}以上)";
                }
                string limite = "";
                if (anchorSetting.buyinChip > 0)
                {
                    limite = $"单局带入上限：{GameCommon.ConvertLongNum2DisplayStr(anchorSetting.buyinChip)}";
                }
                var cellView = playModeScroller.GetCellView(playModeCellViewPrefab) as DefendingAnchorSettingItem2;
                cellView.name = "Cell " + dataIndex.ToString();
                cellView.SetData(cellIndex, name, playModeSelectedIndex, limite);
                return cellView;
            }

            return null;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Detaches this view from the time scroller and clears its cells before dropping the
            // reference.
            if (scroller != null)
            {
                scroller.Delegate = null;
                scroller.ClearAll();
                scroller = null;
            }
        }
    }
}
