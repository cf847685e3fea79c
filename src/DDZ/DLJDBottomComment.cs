/*
 * Bottom bar of a table view, holding the ticket and max-win panel, the chat button, a scoreboard
 * toggle, the multiplier display and the bomb-multiplier effect. Init must run first, because it
 * looks up the child objects and adds the UITableMultiCom, UITableMultiEff, ScoreboardPanel and
 * competition anchor components that the other methods use. UpdateState then switches which parts
 * are visible as the table state changes, and SetBrightMultipleAni plays the flying multiplier
 * effect before updating the displayed number.
 */
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DLJDBottomComment : MonoBehaviour
    {
        public GameObject tiaofuObj;

        public UITableMultiCom multiCom;
        public DDZ.UI.UITableMultiEff multiEff;
        private Button chatBtn;

        private Text menpiaoTxt;

        private Text MaxWinTxt;
        private Button scoreboardBtn;
        private ScoreboardPanel scoreboardPanel;
        private RoomInfo roominfo;
        public UISelfBuiltComAnchorInTable competitionInfo;
        /// <summary>
        /// Finds children by fixed path names, so renaming ChatBtn, ScoreboardPanel,
        /// Scoreboard/Button, TableMulti, bombMultipleNode or competitionInfoNode makes Find return
        /// null and Init throw. It uses AddComponent, so calling it twice adds duplicate
        /// components. The scoreboard panel and its button start hidden.
        /// </summary>
        public void Init()
        {
            menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();
            chatBtn = transform.Find("ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn, btn =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ChatPanelView>(null);
            });
            scoreboardPanel = transform.Find("ScoreboardPanel").gameObject.AddComponent<ScoreboardPanel>();
            scoreboardPanel.ShowScoreboardPanel(false);
            scoreboardBtn = transform.Find("Scoreboard/Button").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(scoreboardBtn, btn =>
            {
                scoreboardPanel.ShowScoreboardPanel(!scoreboardPanel.gameObject.activeSelf);
            });
            ShowScoreboardBtn(false);

            multiCom = transform.Find("TableMulti").gameObject.AddComponent<UITableMultiCom>();
            multiEff = transform.Find("bombMultipleNode").gameObject.AddComponent<UITableMultiEff>();
            competitionInfo = transform.Find("competitionInfoNode").gameObject.AddComponent<UISelfBuiltComAnchorInTable>();
        }

        void Update()
        {

        }

        /// <summary>
        /// stat is compared against DLJingdianManager table-state constants; any other value leaves
        /// the bar unchanged.
        /// </summary>
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                case DLJingdianManager.TABLE_STATE_IDLE:
                case DLJingdianManager.TABLE_STATE_WAITING_START:
                    // In the idle and waiting states, the room fee and win limit come from the
                    // current room, and the base multiplier is written to DLJingdianManager as
                    // well as the display so both start from the room's value; with no room the
                    // panel is hidden instead.
                    roominfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
                    if (roominfo != null)
                    {
                        tiaofuObj.gameObject.SetActive(true);
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
                        MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.winCoinLimit);
                        MonoSingleton<DLJingdianManager>.Instance.multi = roominfo.basemulti;
                        if (multiCom)
                        {
                            multiCom.ChangeMultiNum(roominfo.basemulti);
                        }
                    }
                    else
                    {
                        tiaofuObj.gameObject.SetActive(false);
                    }

                    // Chat stays hidden until the doubling or playing state.
                    chatBtn.gameObject.SetActive(false);
                    break;
                case DLJingdianManager.TABLE_STATE_USER_JIABEI:
                case DLJingdianManager.TABLE_STATE_PLAYING:
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(true);
                    EventCenter.Instance.SendEvent(EventID.EventID_CHANGE_TALK_STATE);
                    // When the anonymity check for expressions is on, the chat button stays active
                    // but is made invisible and non-clickable through a CanvasGroup rather than
                    // deactivated.
                    if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Expression))
                    {
                        var canvasGroup = chatBtn.gameObject.TryAddComponent<CanvasGroup>();
                        canvasGroup.alpha = 0;
                        canvasGroup.interactable = false;
                        canvasGroup.blocksRaycasts = false;
                    }

                    break;
                case DLJingdianManager.TABLE_STATE_FINAL:
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Needs Init to have run, since scoreboardBtn is assigned there.
        /// </summary>
        public void ShowScoreboardBtn(bool show)
        {
            scoreboardBtn.gameObject.SetActive(show);
        }

        /// <summary>
        ///     炸弹倍数飞动画
        /// </summary>
        public void SetBrightMultipleAni(string _mult, long baseMulti)
        {
            // The effect flies toward the TableMulti/Bg/MultiNum position, and the displayed
            // number changes to baseMulti with its animation 0.65 seconds later. Unity's
            // overloaded bool test skips either step when its component is missing or destroyed,
            // which also covers destruction during the delay.
            if(multiEff)
            {
                multiEff.SetBrightMultipleAni(_mult, transform.Find("TableMulti/Bg/MultiNum").position, false, true);
            }
            GameCommon.DelayExecute(0.65f,(obj) =>
            {
                if (multiCom)
                {
                    multiCom.ChangeMultiNum(baseMulti);
                    multiCom.ChangeMultiNumAni();
                }
            });
        }
    }
}
