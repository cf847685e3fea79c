/*
 * Drives the table's bottom bar: the chat button, the scoreboard toggle, the room fee and
 * win-limit texts and the multiplier display. Init must run first. It finds children by fixed
 * paths, wires the chat and scoreboard buttons, and adds the multiplier, effect and competition
 * components at runtime. UpdateState then shows or hides the fee panel and chat button by a
 * numeric state. SetBrightMultipleAni plays the multiplier effect and updates the shown number
 * after a delay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class WuWangZhaBottomComment : MonoBehaviour
    {
        /// <summary>
        /// Set from outside this class; Init reads its Ticket and MaxWin child texts.
        /// </summary>
        public GameObject tiaofuObj;
        public UI.UITableMultiCom multiCom;
        public UI.UITableMultiEff multiEff;

        Button chatBtn;
        Text menpiaoTxt;
        Text MaxWinTxt;
        Button scoreboardBtn;
        UI.ScoreboardPanel scoreboardPanel;
        UI.RoomInfo roominfo = null;
        public UI.UISelfBuiltComAnchorInTable competitionInfo;//比赛相关组件
        /// <summary>
        /// Must run before UpdateState or ShowScoreboardBtn, which use the fields set here; each
        /// call adds new copies of the runtime components.
        /// </summary>
        public void Init()
        {
            menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();
            chatBtn = transform.Find("ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn, (Button btn) =>
            {
                MonoSingleton<UI.DDZUIMgr>.Instance.OpenWindow<ChatPanelView>();
            });
            scoreboardPanel = transform.Find("ScoreboardPanel").gameObject.AddComponent<UI.ScoreboardPanel>();
            // The scoreboard panel and its button both start hidden, and the button appears only
            // after ShowScoreboardBtn(true).
            scoreboardPanel.ShowScoreboardPanel(false);
            scoreboardBtn = transform.Find("Scoreboard/Button").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(scoreboardBtn, (Button btn) =>
            {
                // Toggles by the panel's current active state, so each click flips it.
                scoreboardPanel.ShowScoreboardPanel(!scoreboardPanel.gameObject.activeSelf);
            });
            ShowScoreboardBtn(false);
            multiCom = transform.Find("TableMulti").gameObject.AddComponent<UI.UITableMultiCom>();
            multiEff = transform.Find("bombMultipleNode").gameObject.AddComponent<UI.UITableMultiEff>();
            competitionInfo = transform.Find("competitionInfoNode").gameObject.AddComponent<UI.UISelfBuiltComAnchorInTable>();//比赛相关组件
            return;
        }

        /// <summary>
        /// Codes not listed here leave everything as it is.
        /// </summary>
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                case 10:
                case 99:
                    // The room info is read fresh each time; when it is null the fee panel is
                    // hidden and the multiplier is left untouched.
                    roominfo = MonoSingleton<UI.RoomMgr>.Instance.curRoomInfo;
                    if (roominfo != null)
                    {
                        tiaofuObj.gameObject.SetActive(true);
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
                        MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.winCoinLimit);
                        // The base multiplier goes both to WuWangZhaManager and to the table
                        // display, so the two start in step.
                        MonoSingleton<WuWangZhaManager>.Instance.multi = roominfo.basemulti;
                        if (multiCom)
                        {
                            multiCom.ChangeMultiNum(roominfo.basemulti);
                        }
                    }
                    else
                    {
                        tiaofuObj.gameObject.SetActive(false);
                    }
                    // Chat is hidden in these states whether or not room info exists.
                    chatBtn.gameObject.SetActive(false);
                    break;
                case 18:
                case 20:
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(true);

                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CHAT_BTN_SHOW);
                    if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Expression))
                    {
                        // With expression anonymity on, the chat button stays active but is made
                        // invisible and unclickable through a CanvasGroup.
                        CanvasGroup canvasGroup = chatBtn.gameObject.TryAddComponent<CanvasGroup>();
                        canvasGroup.alpha = 0;
                        canvasGroup.interactable = false;
                        canvasGroup.blocksRaycasts = false;
                    }
                    break;
                case 199:
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    break;
            }
        }

        public void ShowScoreboardBtn(bool show)
        {
            scoreboardBtn.gameObject.SetActive(show);
        }

        /// <summary>
        /// The effect starts from the MultiNum position at once, while the number itself changes
        /// 0.65 s later; multiCom is checked again inside the callback because the delay can
        /// outlast the component.
        /// </summary>
        public void SetBrightMultipleAni(string _mult, long baseMulti)
        {
            if (multiEff)
            {
                multiEff.SetBrightMultipleAni(_mult, transform.Find("TableMulti/Bg/MultiNum").position);
            }
            GameCommon.DelayExecute(0.65f, (_) =>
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
