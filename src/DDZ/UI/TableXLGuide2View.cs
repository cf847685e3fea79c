/*
 * A guide window for a game mode. On init it wires the close button and the daily-limit check
 * button, and stores a PlayerPrefs flag. While the window is enabled it listens for server data
 * and for "dizhu" messages. The server data decides whether the check row shows. For the mode
 * returned by GetListIndex("bdk"), it also rewrites the button and title texts and trims pages
 * past picArr. Clicking the check sends a "choose_game_teaching" request and blocks further clicks
 * until the reply arrives, after which the check mark shows the new state.
 */
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Payload delivered through the OnRecvServerData event. fromWhere becomes a tracking label in
    /// GetFromWhereStr, modeId selects page trimming and tracking behaviour, isShowCheck toggles
    /// the check row, and picArr's count sets how many pages are kept.
    /// </summary>
    public class TableXLGuideViewSeverData
    {
        public int fromWhere;
        public int modeId;
        public bool isShowCheck;
        public List<string> picArr;
    }
    public class UITableXLGuide2View : UIBaseGuide
    {
        public Text endText;
        public Text nameText;
        private GameObject dayLimitGo;
        private UISoundButton dayLimitBtn;
        private GameObject dayLimitCheck;
        private TableXLGuideViewSeverData serverData;
        /// <summary>
        /// Desired check state. It is flipped as soon as the button is clicked, but dayLimitCheck
        /// only shows it once HandleDizhuMsg receives a reply with a result.
        /// </summary>
        private bool isCheckVisible;
        /// <summary>
        /// Blocks a second request while one is pending. OnClickDayLimit clears it and
        /// HandleDizhuMsg sets it again only when the reply carries a non-null result.
        /// </summary>
        private bool isCanClickCheck;
        public override void initView()
        {
            base.initView();
            dayLimitGo = this.contentRoot.Find("down/dayLimit").gameObject;
            dayLimitBtn = dayLimitGo.transform.Find("dayLimitBtn").GetComponent<UISoundButton>();
            // Listeners are cleared before adding, so calling initView again does not stack
            // duplicate handlers.
            dayLimitBtn.RemoveAllListeners();
            dayLimitBtn.AddListener(OnClickDayLimit, true, true);
            dayLimitCheck = dayLimitGo.transform.Find("check").gameObject;
            isCheckVisible = false;
            isCanClickCheck = true;
            btn_x = contentRoot.Find("buttons/btn_x").GetComponent<UISoundButton>();
            btn_x.RemoveAllListeners();
            btn_x.AddListener(CloseClickEvent, true, false);
            endText = this.contentRoot.Find("down/Button/end").GetComponent<Text>();
            nameText = this.contentRoot.Find("down/Text").GetComponent<Text>();
            // 新手引导完成记录
            PlayerPrefs.SetInt("babao_guide", 1);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Registration follows enable and disable, so these handlers only run while the window
            // is shown. Each Register here must have a matching Unregister in OnDisable.
            EventCenter.Instance.Register(EventIDETP.OnRecvServerData, OnRecvServerData);
            QMsgService.Instance.RegisterMsg("dizhu", HandleDizhuMsg);
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.Unregister(EventIDETP.OnRecvServerData, OnRecvServerData);
            QMsgService.Instance.UnregisterMsg("dizhu", HandleDizhuMsg);
        }

        private UISoundButton btn_x;
        protected void CloseClickEvent()
        {
            SendGaTrackInfo("close");
            DDZUIMgr.Instance.CloseWindow<UITableXLGuide2View>();
        }

        /// <summary>
        /// The payload is cast with as, so an object of another type yields null. A null payload
        /// hides the check row and makes RefrashData do nothing.
        /// </summary>
        private void OnRecvServerData(object obj)
        {
            serverData = obj as TableXLGuideViewSeverData;
            // 通用规则进来不显示checkbox，飚得快只显示1张
            dayLimitGo.SetActiveEx(serverData != null && serverData.isShowCheck);
            RefrashData();
        }
        private void RefrashData()
        {
            if (this.serverData != null && this.serverData.modeId == RoomMgr.Instance.GetListIndex("bdk"))
            {
                this.endText.text = "我知道了";
                this.nameText.text = "教你玩转飚得快";
                // Walks every content child and, for each index at or past picArr.Count, destroys
                // that page and its indicator under pagesParent and drops the last entry of pages.
                // Object.Destroy takes effect after the frame, so childCount and the indices stay
                // stable during the loop. Example: 3 children and 1 picture means indices 1 and 2
                // are destroyed and pages loses 2 entries.
                for (int i = 0; i < content.childCount; i++)
                {
                    if (i >= serverData.picArr.Count)
                    {
                        UnityEngine.Object.Destroy(content.GetChild(i).gameObject);
                        UnityEngine.Object.Destroy(pagesParent.GetChild(i).gameObject);
                        pages.RemoveAt(pages.Count - 1);
                    }
                }
            }

        }

        protected override void DownBtnFunc()
        {
            // ToNext comes from the base guide. When it is true the button advances one page;
            // otherwise it acts as the final button and closes the window.
            if (ToNext)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                SetCurrSelectItemPos(NowPage + 1);
            }
            else
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Mode 22 closes without tracking, while every other mode logs "goGame" before
                // closing.
                if (this.serverData != null && this.serverData.modeId == 22)
                {
                    DDZUIMgr.Instance.CloseWindow<UITableXLGuide2View>();
                }
                else
                {
                    SendGaTrackInfo("goGame");
                    DDZUIMgr.Instance.CloseWindow<UITableXLGuide2View>();
                }
            }
        }
        /// <summary>
        /// Maps 1, 2 and 3 to tracking labels; any other value gives an empty string.
        /// </summary>
        private string GetFromWhereStr(int where)
        {
            string str = "";
            switch (where)
            {
                case 1:
                    str = "common_game_rule";
                    break;
                case 2:
                    str = "xl_rule";
                    break;
                case 3:
                    str = "room_select";
                    break;
                default:
                    break;
            }
            return str;
        }

        private void OnClickDayLimit()
        {
            if (!isCanClickCheck)
            {
                return;
            }
            isCanClickCheck = false;
            isCheckVisible = !isCheckVisible;
            // The request carries the already-flipped value. serverData is non-null here only if
            // the row was shown, because OnRecvServerData activates the row only for non-null
            // data.
            SendGameTeachingChoseRequest(serverData.modeId, isCheckVisible);
        }
        public void SendGameTeachingChoseRequest(int modeId, bool isCheck)
        {
            BaseNetSendPackage bnsPack = QMessageTools.GetBaseSendPackage<GameTeachingChoseVo>("dizhu", "choose_game_teaching");
            GameTeachingChoseVo vo = bnsPack.@params as GameTeachingChoseVo;
            if (vo != null)
            {
                vo.modeId = modeId;
                // actionType is 1 for checked and 0 for unchecked. If params is not a
                // GameTeachingChoseVo, the package is sent without these fields being set.
                vo.actionType = isCheck ? 1 : 0;
            }
            QMsgService.Instance.SendMsg(bnsPack);
        }
        private void HandleDizhuMsg(TMsgBody netpackage)
        {
            // Only replies to the request sent by SendGameTeachingChoseRequest update the check
            // state.
            string str = netpackage.ActionName;
            if (str == "choose_game_teaching")
            {
                if (netpackage.registerObj as GameTeachingChoseDataPackage != null)
                {
                    GameTeachingChoseDataInfo ret = (netpackage.registerObj as GameTeachingChoseDataPackage).result;
                    if (ret != null)
                    {
                        dayLimitCheck.SetActiveEx(isCheckVisible);
                        isCanClickCheck = true;
                    }
                }
            }
        }

        /// <summary>
        /// Skipped for the "bdk" mode and when no server data arrived. card4 is "no" only when the
        /// window was opened from room_select (fromWhere 3) with the check off. Example: fromWhere
        /// 3, NowPage 1, unchecked gives card1 "room_select", card3 "2", card4 "no".
        /// </summary>
        private void SendGaTrackInfo(string btn)
        {
            if (serverData != null && serverData.modeId == RoomMgr.Instance.GetListIndex("bdk"))
            {
                return;
            }
            string str = "yes";
            if (serverData != null && serverData.fromWhere == 3 && !isCheckVisible)
            {
                str = "no";
            }
            if (serverData != null)
            {
                string[] value = { "card1", GetFromWhereStr(serverData.fromWhere), "card2", btn, "card3", (NowPage + 1).ToString(), "card4", str };
                GAManager.Instance.track(GAManager.EventType.game, "xlGuide", value);
            }
        }
    }
}
