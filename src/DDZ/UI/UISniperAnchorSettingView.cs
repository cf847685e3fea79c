/*
 * Lets a streamer pick the start time for a sniper session from a drop-down of time slots and
 * submit it. On each enable it reads the saved time and the period from the manager, builds a list
 * of candidate timestamps and keeps a live clock running. The candidate list feeds an
 * EnhancedScroller through the delegate methods. A cell choice arrives as the TIMESETTING event
 * carrying an index into that list. The update button sends the chosen timestamp, and the
 * SETTIMERESULT event shows the server's answer in the tips text.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class UISniperAnchorSettingView : UIAniBaseView, IEnhancedScrollerDelegate
    {
        private const string scrollerPath = "ContentRoot/scroller";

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
        /// Holds the candidate start times in seconds: index 0 is about five minutes ahead, and
        /// indices 1 to 48 are half-hour slots. Cell indices map straight onto this list.
        /// </summary>
        private List<long> list;

        private long selectedTimeStamp;

        /// <summary>
        /// Holds the position of selectedTimeStamp in the list, or -1 when the stored time matches
        /// no slot.
        /// </summary>
        private int selectedIndex = -1;

        private Text tips;

        private Text duration;

        private Coroutine timeCountDownC;

        /// <summary>
        /// The last timestamp sent by the update button. It is not reset on enable, so after the
        /// window reopens it still blocks sending the same time again.
        /// </summary>
        private long lastSelectedTimeStamp;

        

        public override void initView()
        {
            base.initView();
            Transform contentRoot = transform.Find("ContentRoot");

            scroller = contentRoot.Find("scroller").GetComponent<EnhancedScroller>();
            scroller.Delegate = this;
            cellViewPrefab = contentRoot.Find("prefabs/SniperAnchorSettingItem").GetComponent<EnhancedScrollerCellView>();

            btn_close = contentRoot.Find("bg/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            timeBtn = contentRoot.Find("timeBtn").GetComponent<Button>();
            selectedBtn = contentRoot.Find("selectedBtn").GetComponent<Button>();
            updateBtn = contentRoot.Find("updateBtn").GetComponent<Button>();
            time = timeBtn.transform.Find("time").GetComponent<Text>();
            dropDownClose = contentRoot.Find("dropDownClose").GetComponent<Button>();
            flag = contentRoot.transform.Find("flag").gameObject;
            currentTime = contentRoot.Find("currentTime").GetComponent<Text>();
            tips = contentRoot.Find("tips").GetComponent<Text>();
            duration = contentRoot.Find("duration").GetComponent<Text>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEvent();
            RegisterBtnClickEvent();
            // Read before Init so that the time button and selectedIndex reflect the saved
            // setting.
            selectedTimeStamp = Singleton<SniperAnchorMgr>.Instance.entranceInfo.streamerTime;
            Init();
        }

        private void RegisterEvent()
        {
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_TIMESETTING, OnHandler);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_SETTIMERESULT_UPDATE, Refresh);
        }

        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_TIMESETTING, OnHandler);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_SETTIMERESULT_UPDATE, Refresh);
        }

        private void Init()
        {
            //狙击时长
            int pd = Singleton<SniperAnchorMgr>.Instance.entranceInfo.setPeriod;
            // Maps setPeriod seconds to a label in half-hour steps from 1800 to 10800. Any other
            // value keeps the one-hour default.
            string pds = "1小时(单次)";
            if (pd == 1800) {
                pds = "半小时(单次)";
            } else if (pd == 3600) {
                pds = "1小时(单次)";
            } else if (pd == 5400) {
                pds = "1.5小时(单次)";
            } else if (pd == 7200) {
                pds = "2小时(单次)";
            } else if (pd == 9000) {
                pds = "2.5小时(单次)";
            } else if (pd == 10800) {
                pds = "3小时(单次)";
            }
            duration.text = pds;
            tips.gameObject.SetActive(false);
            
            // A positive timestamp shows the time button with the formatted date; zero or less
            // shows the unselected button instead.
            if (selectedTimeStamp > 0)
            {
                timeBtn.gameObject.SetActive(true);
                selectedBtn.gameObject.SetActive(false);
                this.time.text = GameUtils.ConvertIntDatetime(selectedTimeStamp).ToString("yyyy/MM/dd HH:mm:ss");
            }
            else
            {
                timeBtn.gameObject.SetActive(false);
                selectedBtn.gameObject.SetActive(true);
            }
            int Now_minute = GameUtils.ConvertIntDatetime(GameUtils.GetUniversalTimeSec()).Minute;
            int Now_second = GameUtils.ConvertIntDatetime(GameUtils.GetUniversalTimeSec()).Second;
            long now = GameUtils.GetUniversalTimeSec();
            long time = 0L;
            // Rounds up to the next half-hour boundary. At 14:12:40 the minute is 12, so time =
            // now + 18*60 - 40 = 14:30:00. At 14:45:10 the result is now + 15*60 - 10 = 15:00:00.
            // At minute 30 exactly, the result is the start of that minute.
            if (30 - Now_minute >= 0)
            {
                time = now + (30 - Now_minute) * 60 - Now_second;
            }
            else
            {
                time = now + (60 - Now_minute) * 60 - Now_second;
            }
            list = new List<long>();
            // The first option is five minutes ahead with the seconds dropped, for example
            // 14:17:00 at 14:12:40.
            list.Add(now + 5 * 60 - Now_second);
            // The 48 half-hour slots span the next 24 hours. In the example above they run from
            // 14:30 to 14:00 the next day.
            for (int i = 0; i < 48; i++)
            {
                long now1 = time + i * 1800;
                list.Add(now1);
            }

            // GetIndex needs an exact match. A stored time that no longer lines up with the fresh
            // slots gives -1, and -1 is what the cells receive as the selection.
            selectedIndex = GetIndex(selectedTimeStamp);

            ReloadScrollerData();
            scroller.gameObject.SetActive(false);

            // OnHandler also calls Init, so the clock coroutine is stopped before a new one
            // starts, leaving only one running.
            if (timeCountDownC != null)
            {
                StopCoroutine(timeCountDownC);
            }
            timeCountDownC = StartCoroutine(StartTimeCountDown());
        }

        IEnumerator StartTimeCountDown()
        {
            while (true)
            {
                currentTime.text = GameUtils.ConvertIntDatetime(GameUtils.GetUniversalTimeSec()).ToString("yyyy/MM/dd HH:mm:ss");
                yield return new WaitForSeconds(1);
            }
        }
        
        private void Refresh()
        {
            // The label is shown for any result, so codes other than 0, 1 and 3 leave visible
            // whatever text it held before.
            tips.gameObject.SetActive(true);
            int result = Singleton<SniperAnchorMgr>.Instance.setTimeResult.result;
            if (result == 0)
            {
                tips.text = "修改时间成功！届时请做好准备！";
            }
            else if (result == 1)
            {
                tips.text = "时间格式错误！";
            }
            else if (result == 3)
            {
                tips.text = "已开启主播保卫战，暂时无法开启狙击主播！";
            }
        }

        private int GetIndex(long timeStamp)
        {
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
        /// Init rebuilds the list and recomputes selectedIndex from the timestamp. The index from
        /// the event then overwrites it, and the drop-down closes.
        /// </summary>
        private void OnHandler(int index) 
        {
            selectedTimeStamp = list[index];
            Init();
            selectedIndex = index;
            scroller.gameObject.SetActive(false);
            dropDownClose.gameObject.SetActive(false);
            flag.gameObject.SetActive(true);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
            // Resets the scroll rect to normalized (1, 1), the top of a vertical list, so the list
            // starts there when it next opens.
            SetScrollerPosition();
        }

        private void SetScrollerPosition()
        {
            scroller.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
        }
        

        private void RegisterBtnClickEvent()
        {
            btn_close.onClick.RemoveAllListeners();
            btn_close.onClick.AddListener(delegate() {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () => {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorSettingView>();
                });
            });

            timeBtn.onClick.RemoveAllListeners();
            timeBtn.onClick.AddListener(delegate()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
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
            selectedBtn.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                scroller.gameObject.SetActive(true);
                dropDownClose.gameObject.SetActive(true);
                flag.gameObject.SetActive(false);
            });

            updateBtn.onClick.RemoveAllListeners();
            updateBtn.onClick.AddListener(delegate () {
                // This check runs before the zero test. So when nothing has been sent and nothing
                // chosen, both values are 0 and the unchanged tip shows.
                if (selectedTimeStamp == lastSelectedTimeStamp) {
                    GameCommon.ShowTips("和上次修改时间一致，未做更改");
                    return;
                }
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (selectedTimeStamp == 0)
                {
                    return;
                }
                // Recorded before the request goes out, so the value counts as the last sent time
                // whatever the server's reply.
                lastSelectedTimeStamp = selectedTimeStamp;
                Singleton<SniperAnchorMgr>.Instance.SendReqSetTime(selectedTimeStamp);
            });
        }
        

        private void ReloadScrollerData()
        {
            scroller.ReloadData();
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return this.list.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has a fixed height of 50 units.
            return 50f;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Cells come from the scroller's recycled pool. Data is bound by cellIndex, and
            // selectedIndex is passed on to each cell.
            var cellView = scroller.GetCellView(cellViewPrefab) as SniperAnchorSettingItem;
            cellView.name = "Cell " + (dataIndex).ToString();
            cellView.SetData(cellIndex, list[cellIndex], selectedIndex);
            return cellView;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (scroller != null)
            {
                // Detaches the delegate and clears the scroller's cells before dropping the
                // reference.
                scroller.Delegate = null;
                scroller.ClearAll();
                scroller = null;
            }
        }
    }
}
