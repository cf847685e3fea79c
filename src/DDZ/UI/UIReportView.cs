/*
 * Drives a report window in which the player ticks up to six reasons against one seat, then
 * submits them through the ReportMgr singleton. initView looks up the buttons, option images and
 * labels under "ContentRoot" and wires every click handler. OnEnable subscribes Refresh to the
 * report-result event, sends a show analytics event and runs Init, which reads the reported seat
 * and option list from ReportMgr and writes the option names onto the labels. The option handlers
 * flip the on/off images and the isSelected flags. The submit handler turns those flags into entry
 * ids and sends them; Refresh then closes the window or shows the returned message, depending on
 * the result code.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using EvmeTia;
using DDZ.Table;

namespace DDZ.UI
{
    /// <summary>
    /// Every handler closes over this instance's fields, so each one reads the selection flags and
    /// the captured option list as they are at click time, not as they were at registration.
    /// </summary>
    public class UIReportView : UIAniBaseView
    {
        
        // 确认取消按钮
        private Button buttonOne;    
        /// <summary>
        /// buttonOne closes the window without sending, and buttonTwo submits; btn_x is the close
        /// cross of the inner window frame.
        /// </summary>
        private Button buttonTwo;
        private Button btn_x;

        // 选项
        private Button selectBtn1;
        /// <summary>
        /// Each option N has an on image and an off image, and exactly one of them is kept active
        /// by its toggle handler; the off image's activeSelf is what the handler tests.
        /// </summary>
        private Image selectBtn1On;
        private Image selectBtn1Off;
        private Text  offText1;
        private Text  onText1;

        private Button selectBtn2;
        private Image selectBtn2On;
        private Image selectBtn2Off;
        private Text  offText2;
        private Text  onText2;

        private Button selectBtn3;
        private Image selectBtn3On;
        private Image selectBtn3Off;
        private Text  offText3;
        private Text  onText3;

        private Button selectBtn4;
        private Image selectBtn4On;
        private Image selectBtn4Off;
        private Text  offText4;
        private Text  onText4;

        private Button selectBtn5;
        private Image selectBtn5On;
        private Image selectBtn5Off;
        private Text  offText5;
        private Text  onText5;

        private Button selectBtn6;
        private Image selectBtn6On;
        private Image selectBtn6Off;
        private Text  offText6;
        private Text  onText6;

        /// <summary>
        /// isSelectedN records whether option N shows its on image. It is changed only by option
        /// N's toggle handler, and Init does not reset it, so a choice stays set if the same
        /// instance is shown again.
        /// </summary>
        private bool  isSelected1;
        private bool  isSelected2;
        private bool  isSelected3;
        private bool  isSelected4;
        private bool  isSelected5;
        private bool  isSelected6;

        /// <summary>
        /// Both are copied out of ReportMgr in Init. The submit reads these copies, so a change in
        /// ReportMgr after the window opens is not seen until the next Init.
        /// </summary>
        private TableSeat tableSeatInfo;
        private List< ReportData > reportDatas;

        /// <summary>
        /// All later lookups are relative to root. A missing child makes Find return null and
        /// GetComponent throw, so the prefab must hold every path below.
        /// </summary>
        public override void initView()
        {
            Transform root  = transform.Find("ContentRoot");

            buttonOne = root.Find("ButtonOne/Button").GetComponent<Button>();
            buttonTwo = root.Find("ButtonTwo/Button").GetComponent<Button>();
            // The close button sits two levels deeper, under a nested "UIWindowSmall/ContentRoot",
            // not directly under root.
            btn_x     = root.Find("UIWindowSmall/ContentRoot/btn_x").GetComponent<Button>();

            selectBtn1     = root.Find("SelectBtn1").                GetComponent<Button>();
            selectBtn1On   = root.Find("SelectBtn1/btn_on").         GetComponent<Image>();
            selectBtn1Off  = root.Find("SelectBtn1/btn_off").        GetComponent<Image>();
            offText1       = root.Find("SelectBtn1/btn_off/txt").    GetComponent<Text>();
            // The label on the on image is named "selectTxt" and the one on the off image "txt";
            // Init writes the same name to both, so the text does not change when the option is
            // toggled.
            onText1        = root.Find("SelectBtn1/btn_on/selectTxt").GetComponent<Text>();

            selectBtn2     = root.Find("SelectBtn2").                GetComponent<Button>();
            selectBtn2On   = root.Find("SelectBtn2/btn_on").         GetComponent<Image>();
            selectBtn2Off  = root.Find("SelectBtn2/btn_off").        GetComponent<Image>();
            offText2       = root.Find("SelectBtn2/btn_off/txt").    GetComponent<Text>();
            onText2        = root.Find("SelectBtn2/btn_on/selectTxt").GetComponent<Text>();

            selectBtn3     = root.Find("SelectBtn3").                GetComponent<Button>();
            selectBtn3On   = root.Find("SelectBtn3/btn_on").         GetComponent<Image>();
            selectBtn3Off  = root.Find("SelectBtn3/btn_off").        GetComponent<Image>();
            offText3       = root.Find("SelectBtn3/btn_off/txt").    GetComponent<Text>();
            onText3        = root.Find("SelectBtn3/btn_on/selectTxt").GetComponent<Text>();

            selectBtn4     = root.Find("SelectBtn4").                GetComponent<Button>();
            selectBtn4On   = root.Find("SelectBtn4/btn_on").         GetComponent<Image>();
            selectBtn4Off  = root.Find("SelectBtn4/btn_off").        GetComponent<Image>();
            offText4       = root.Find("SelectBtn4/btn_off/txt").    GetComponent<Text>();
            onText4        = root.Find("SelectBtn4/btn_on/selectTxt").GetComponent<Text>();

            selectBtn5     = root.Find("SelectBtn5").GetComponent<Button>();
            selectBtn5On   = root.Find("SelectBtn5/btn_on").GetComponent<Image>();
            selectBtn5Off  = root.Find("SelectBtn5/btn_off").GetComponent<Image>();
            offText5       = root.Find("SelectBtn5/btn_off/txt").GetComponent<Text>();
            onText5        = root.Find("SelectBtn5/btn_on/selectTxt").GetComponent<Text>();

            selectBtn6     = root.Find("SelectBtn6").GetComponent<Button>();
            selectBtn6On   = root.Find("SelectBtn6/btn_on").GetComponent<Image>();
            selectBtn6Off  = root.Find("SelectBtn6/btn_off").GetComponent<Image>();
            offText6       = root.Find("SelectBtn6/btn_off/txt").GetComponent<Text>();
            onText6        = root.Find("SelectBtn6/btn_on/selectTxt").GetComponent<Text>();

            // Handlers are attached here and not in OnEnable, so they are added once for each
            // initView call and not each time the window is shown.
            RegisterBtnClickEvent();
        }

        protected override void OnEnable()
        {
            base.OnEnable();            
            // This is paired with the Unregister in OnDisable, so Refresh only reacts to results
            // while the window is shown, including results for a submit made in this showing.
            EventCenter.Instance.Register(UIEventType.UI_REPORT_TABLEREPORTINFO, Refresh);
            // 上报举报界面展示事件
            string[] events =
            {
                "scene"  , "ongoing",
                "action" , "show",
                "stats"  , "active"
            };
            
            // track takes a flat array of alternating keys and values: here "scene"→"ongoing",
            // "action"→"show", "stats"→"active".
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "enter_jubao", events);   
            // Init runs after the event subscription, and it writes to the label fields that
            // initView caches, so those must already be set when the window is enabled.
            Init();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.Unregister(UIEventType.UI_REPORT_TABLEREPORTINFO, Refresh);
        }

        private void Init()
        {
            // Init needs ReportMgr to hold a non-null tableInfo with a non-null reportData list
            // before the window is shown, since both are dereferenced here with no check.
            tableSeatInfo   = Singleton<ReportMgr>.Instance.showSeatInfo;
            reportDatas     = Singleton<ReportMgr>.Instance.tableInfo.reportData;

            // Each of the six labels is filled from its entry when the list holds it; a label
            // past the list's end is left as set in the prefab, as the submit skips it.
            if (reportDatas.Count > 0)
            {
                offText1.text = reportDatas[0].name;
                onText1.text  = reportDatas[0].name;
            }
            if (reportDatas.Count > 1)
            {
                offText2.text = reportDatas[1].name;
                onText2.text  = reportDatas[1].name;
            }
            if (reportDatas.Count > 2)
            {
                offText3.text = reportDatas[2].name;
                onText3.text  = reportDatas[2].name;
            }
            if (reportDatas.Count > 3)
            {
                offText4.text = reportDatas[3].name;
                onText4.text  = reportDatas[3].name;
            }
            if (reportDatas.Count > 4)
            {
                offText5.text = reportDatas[4].name;
                onText5.text  = reportDatas[4].name;
            }
            if (reportDatas.Count > 5)
            {
                offText6.text = reportDatas[5].name;
                onText6.text  = reportDatas[5].name;
            }
        }

        /// <summary>
        /// Result code 0 counts as success: a tip is shown and the window is closed, which disables
        /// it and so unregisters this handler. Code -1 shows the message text from the result. Any
        /// other code does nothing, and the window stays open.
        /// </summary>
        private void Refresh()
        {
            if(Singleton<ReportMgr>.Instance.tableReportInfo.code == 0)
            {
                GameCommon.ShowTips("举报已提交，处理后邮件通知结果");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIReportView>(true);
                return;
            }

            if (Singleton<ReportMgr>.Instance.tableReportInfo.code == -1)
            {
                GameCommon.ShowTips(Singleton<ReportMgr>.Instance.tableReportInfo.msg);
            }
        }

        private void RegisterBtnClickEvent()
        {
            // Closing is put off until the click sound's callback fires, so the window stays up
            // while the sound is played.
            btn_x.onClick.AddListener( () =>
            {
                SoundMgr.Instance.PlayVoiceWithCallback("btn_click_negative", () =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIReportView>(true);
                });
            });
            
            // The close waits on the sound callback, but the tracking below runs at once on click.
            // It records all args as "0" and has no args6 or args7, unlike the submit event, which
            // sets args7 to "1".
            buttonOne.onClick.AddListener( () =>
            {
                SoundMgr.Instance.PlayVoiceWithCallback("btn_click_negative", () =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIReportView>(true);
                });

                // 上报举报按钮点击事件
                string[] events =
                {
                    "scene"  , "jubao",
                    "action" , "click", 
                    "stats"  , "active",
                    "args1"  , "0",
                    "args2"  , "0",
                    "args3"  , "0",
                    "args4"  , "0",
                    "args5"  , "0"
                };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "jubao_button", events);
            });

            // The whole submit runs inside the sound callback, so selections are read when the
            // callback fires, not at the moment of the click.
            buttonTwo.onClick.AddListener( () =>
            {
                SoundMgr.Instance.PlayVoiceWithCallback("btn_click_positive", () =>
                {
                    // Ids are collected in option order, and an option is used only if it is
                    // ticked and the list reaches its index. Example: with a six-entry list and
                    // options 2 and 5 ticked, contentIds is [reportDatas[1].id,
                    // reportDatas[4].id]. With a three-entry list and only option 5 ticked, it
                    // stays empty.
                    List<int> contentIds = new List<int>();
                    if (reportDatas != null)
                    {
                        if(isSelected1 && reportDatas.Count > 0 && reportDatas[0] != null)
                        {
                            contentIds.Add(reportDatas[0].id);
                        }

                        if(isSelected2 && reportDatas.Count > 1 && reportDatas[1] != null)
                        {
                            contentIds.Add(reportDatas[1].id);
                        }

                        if(isSelected3 && reportDatas.Count > 2 && reportDatas[2] != null)
                        {
                            contentIds.Add(reportDatas[2].id);
                        }

                        if(isSelected4 && reportDatas.Count > 3 && reportDatas[3] != null)
                        {
                            contentIds.Add(reportDatas[3].id);
                        }

                        if(isSelected5 && reportDatas.Count > 4 && reportDatas[4] != null)
                        {
                            contentIds.Add(reportDatas[4].id);
                        }

                        if(isSelected6 && reportDatas.Count > 5 && reportDatas[5] != null)
                        {
                            contentIds.Add(reportDatas[5].id);
                        }
                    }

                    // With nothing collected, a tip is shown and the handler returns before any
                    // send or tracking, and the window stays open.
                    if(contentIds.Count == 0)
                    {
                        GameCommon.ShowTips("请勾选投诉内容");
                        return;
                    }

                    // If the seat or tableInfo is null the send is skipped, yet the tracking below
                    // still runs. The window is not closed here; that is left to Refresh when the
                    // result arrives.
                    if(tableSeatInfo != null && Singleton<ReportMgr>.Instance.tableInfo != null)
                    {                        
                        Singleton<ReportMgr>.Instance.SendTableReport(tableSeatInfo.uid, tableSeatInfo.name, Singleton<ReportMgr>.Instance.tableInfo.tableId, Singleton<ReportMgr>.Instance.tableInfo.roomId, contentIds);
                    }
                    // 上报举报按钮点击事件
                    string[] events =
                    {
                        "scene"  , "jubao",
                        "action" , "click", 
                        "stats"  , "active",
                        "args1"  , isSelected1 ? "1" : "0",
                        "args2"  , isSelected2 ? "1" : "0",
                        "args3"  , isSelected3 ? "1" : "0",
                        "args4"  , isSelected4 ? "1" : "0",
                        "args5"  , isSelected5 ? "1" : "0",
                        "args6"  , isSelected6 ? "1" : "0",
                        "args7"  , "1"
                    };
                    // args1 to args6 mirror the six flags as "1" or "0", sent whether or not the
                    // send above ran. Example: options 1 and 3 ticked give args1="1", args3="1"
                    // and the rest "0", with args7 always "1".
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "jubao_button", events);
                });
            });

            // The click sound plays before the null check, so it is heard even if an image is
            // missing and the option cannot toggle.
            selectBtn1.onClick.AddListener( () =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                if(selectBtn1Off == null || selectBtn1On == null)
                {
                    return;
                }

                // The branch is chosen from the off image's activeSelf, not from isSelected1, and
                // the flag is then set to match. Off active turns the option on and sets the flag
                // to true; otherwise it turns off and the flag goes to false.
                if(selectBtn1Off.gameObject.activeSelf)
                {
                    GameObjectEx.SetActiveEx(selectBtn1Off.gameObject, false);
                    GameObjectEx.SetActiveEx(selectBtn1On.gameObject,  true);
                    isSelected1 = true;
                }
                else
                {
                    GameObjectEx.SetActiveEx(selectBtn1Off.gameObject, true);
                    GameObjectEx.SetActiveEx(selectBtn1On.gameObject,  false);
                    isSelected1 = false;
                }
            });

            selectBtn2.onClick.AddListener( () =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                if(selectBtn2Off == null || selectBtn2On == null)
                {
                    return;
                }

                if(selectBtn2Off.gameObject.activeSelf)
                {
                    GameObjectEx.SetActiveEx(selectBtn2Off.gameObject, false);
                    GameObjectEx.SetActiveEx(selectBtn2On.gameObject,  true);
                    isSelected2 = true;
                }
                else
                {
                    GameObjectEx.SetActiveEx(selectBtn2Off.gameObject, true);
                    GameObjectEx.SetActiveEx(selectBtn2On.gameObject,  false);
                    isSelected2 = false;
                }
            });

            selectBtn3.onClick.AddListener( () =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                if(selectBtn3Off == null || selectBtn3On == null)
                {
                    return;
                }

                // Options 3 to 6 follow the same toggle rule as options 1 and 2, but set activity
                // through GameObject.SetActive directly.
                if(selectBtn3Off.gameObject.activeSelf)
                {
                    selectBtn3Off.gameObject.SetActive(false);
                    selectBtn3On.gameObject.SetActive(true);
                    isSelected3 = true;
                }
                else
                {
                    selectBtn3Off.gameObject.SetActive(true);
                    selectBtn3On.gameObject.SetActive(false);
                    isSelected3 = false;
                }
            });

            selectBtn4.onClick.AddListener( () =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                if(selectBtn4Off == null || selectBtn4On == null)
                {
                    return;
                }

                if(selectBtn4Off.gameObject.activeSelf)
                {
                    selectBtn4Off.gameObject.SetActive(false);
                    selectBtn4On.gameObject.SetActive(true);
                    isSelected4 = true;
                }
                else
                {
                    selectBtn4Off.gameObject.SetActive(true);
                    selectBtn4On.gameObject.SetActive(false);
                    isSelected4 = false;
                }
            });

            selectBtn5.onClick.AddListener( () =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                if(selectBtn5Off == null || selectBtn5On == null)
                {
                    return;
                }

                if(selectBtn5Off.gameObject.activeSelf)
                {
                    selectBtn5Off.gameObject.SetActive(false);
                    selectBtn5On.gameObject.SetActive(true);
                    isSelected5 = true;
                }
                else
                {
                    selectBtn5Off.gameObject.SetActive(true);
                    selectBtn5On.gameObject.SetActive(false);
                    isSelected5 = false;
                }
            });

            selectBtn6.onClick.AddListener( () =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                if(selectBtn6Off == null || selectBtn6On == null)
                {
                    return;
                }

                if(selectBtn6Off.gameObject.activeSelf)
                {
                    selectBtn6Off.gameObject.SetActive(false);
                    selectBtn6On.gameObject.SetActive(true);
                    isSelected6 = true;
                }
                else
                {
                    selectBtn6Off.gameObject.SetActive(true);
                    selectBtn6On.gameObject.SetActive(false);
                    isSelected6 = false;
                }
            });
        }

        /// <summary>
        /// It nulls the three ReportMgr fields that Init and the submit handler read, so a later
        /// Init needs ReportMgr to be filled again before the window is shown.
        /// </summary>
        private void Clear()
        {
            Singleton<ReportMgr>.Instance.showSeatInfo = null;
            Singleton<ReportMgr>.Instance.tableReportInfo = null;
            Singleton<ReportMgr>.Instance.tableInfo = null;
        }
    }

}
