/*
 * Drives the match table's bottom bar: it shows the room's ticket fee, max-win limit and base
 * multiplier, the chat button and a scoreboard toggle. Init must run first, because it finds every
 * child widget and adds the helper components that the other methods use. After that, UpdateState
 * switches parts of the bar on or off for a given state code, pulling figures from RoomMgr's
 * current room. SetBrightMultipleAni plays a multiplier highlight effect and then applies the new
 * base multiplier after a short delay.
 */
using DG.Tweening;
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ
{
    public class MatchJDBottomComment : MonoBehaviour
    {
        public GameObject tiaofuObj;
        public UITableMultiCom multiCom;
        public UITableMultiEff multiEff;
        private Button chatBtn;
        private Text menpiaoTxt;
        private Text MaxWinTxt;
        private Button scoreboardBtn;
        private ScoreboardPanel scoreboardPanel;
        private RoomInfo roominfo;
        public UISelfBuiltComAnchorInTable competitionInfo;
        public void Init()
        {
            menpiaoTxt = tiaofuObj.transform.Find("Ticket/Text").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin/Text").GetComponent<Text>();
            chatBtn = transform.Find("ChatBtn").GetComponent<Button>();
            // The scoreboard panel is added as a component at runtime and starts hidden; the
            // button below flips its visibility on each click.
            scoreboardPanel = transform.Find("ScoreboardPanel").gameObject.AddComponent<ScoreboardPanel>();
            scoreboardPanel.ShowScoreboardPanel(false);
            scoreboardBtn = transform.Find("Scoreboard/Button").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(scoreboardBtn, delegate (Button btn)
            {
                scoreboardPanel.ShowScoreboardPanel(!scoreboardPanel.gameObject.activeSelf);
            });
            ShowScoreboardBtn(false);
            // These public fields are overwritten here with components found or added on named
            // children, so any values assigned in the Inspector are replaced.
            multiCom = transform.Find("TableMulti").gameObject.TryAddComponent<UITableMultiCom>();
            multiEff = transform.Find("bombMultipleNode").gameObject.TryAddComponent<UITableMultiEff>();
            competitionInfo = transform.Find("competitionInfoNode").gameObject.TryAddComponent<UISelfBuiltComAnchorInTable>();
        }
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                // Codes 10 and 99 refresh the fee bar from the current room. The chat button is
                // hidden whether or not a room is present.
                case 10:
                case 99:
                    roominfo = RoomMgr.Instance.curRoomInfo;
                    if (roominfo != null)
                    {
                        tiaofuObj.gameObject.SetActive(true);
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
                        MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.winCoinLimit);
                        // The room's base multiplier is also pushed into MatchTableManager's
                        // shared multi value, not only into the on-screen counter.
                        MatchTableManager.Instance.multi = roominfo.basemulti;
                        if (multiCom)
                        {
                            multiCom.ChangeMultiNum(roominfo.basemulti);
                        }
                    }
                    else
                    {
                        tiaofuObj.gameObject.SetActive(false);
                    }
                    chatBtn.gameObject.SetActive(false);
                    break;
                // Codes 18 and 20 hide only the fee bar and leave the chat button alone; any code
                // not listed changes nothing.
                case 18:
                case 20:
                    tiaofuObj.gameObject.SetActive(false);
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
        public void SetBrightMultipleAni(string _mult, long baseMulti)
        {
            if (multiEff)
            {
                // The effect is anchored at the world position of the multiplier number under
                // TableMulti, so it appears over the counter it is about to change.
                multiEff.SetBrightMultipleAni(_mult, transform.Find("TableMulti/Bg/MultiNum").position);
            }
            // The counter is updated 0.65 s after the effect starts. The Unity bool check runs
            // again inside the callback because the component may have been destroyed during the
            // delay.
            GameCommon.DelayExecute(0.65f, (obj) =>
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
