/*
 * Drives the bottom strip of a match table. Init looks up fixed child paths, adds the scoreboard
 * panel, multiplier display, bomb effect and competition info components at runtime, and wires the
 * chat and scoreboard buttons. It then hides the ticket group and the scoreboard button.
 * UpdateState shows or hides the ticket group and chat button by state code, and for codes 10 and
 * 99 copies the room's base multiplier into FansMatchJDManager310.Instance.multi and the
 * multiplier display. SetBrightMultipleAni plays the bomb effect and applies the new multiplier
 * 0.65 seconds later. Init must run before the other public methods, since they use the fields it
 * fills.
 */
using DDZ.UI;
using FMODUnity;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class FansMatchJDBottomComment310 : MonoBehaviour
    {

        /// <summary>
        /// Must be set before Init, which finds its Ticket and MaxWin children here; UpdateState
        /// shows or hides this whole group.
        /// </summary>
        public GameObject tiaofuObj;//跳幅
        /// <summary>
        /// Init replaces whatever was assigned with a component it adds to the TableMulti child.
        /// </summary>
        public UITableMultiCom multiCom;//倍数

        public UITableMultiEff multiEff;//炸弹倍数
        private Button chatBtn;
        Text menpiaoTxt;//门票
        Text MaxWinTxt;//最高封顶
        Button scoreboardBtn;//记分牌
        ScoreboardPanel scoreboardPanel;

        /// <summary>
        /// 房间信息
        /// </summary>
        private RoomInfo roominfo;
        public UISelfBuiltComAnchorInTable competitionInfo;
        public void Init()
        {
            menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();
            chatBtn = transform.Find("ChatBtn").GetComponent<Button>();
            chatBtn.RegisterButtonClickEvent((UnityEngine.UI.Button btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ChatPanelView>();//打开聊天界面
            });

            // The panel component is added at runtime and starts hidden. The button below flips it
            // by reading the panel's own activeSelf, so each click toggles it.
            scoreboardPanel = transform.Find("ScoreboardPanel").gameObject.AddComponent<ScoreboardPanel>();
            scoreboardPanel.ShowScoreboardPanel(false);
            scoreboardBtn = transform.Find("Scoreboard/Button").GetComponent<Button>();
            scoreboardBtn.RegisterButtonClickEvent((UnityEngine.UI.Button btn) =>
            {
                scoreboardPanel.ShowScoreboardPanel(!scoreboardPanel.gameObject.activeSelf);
            });
            ShowScoreboardBtn(false);
            //当前倍数
            multiCom = transform.Find("TableMulti").gameObject.AddComponent<UITableMultiCom>();
            //炸弹倍数特效
            multiEff = transform.Find("bombMultipleNode").gameObject.AddComponent<UITableMultiEff>();

            competitionInfo = transform.Find("competitionInfoNode").gameObject.AddComponent<UISelfBuiltComAnchorInTable>();

            // Runs after scoreboardBtn is assigned above, because it hides that button;
            // UpdateState can later show the ticket group again.
            HideUIForMatch();
        }

        void HideUIForMatch()
        {
            //跳幅
            tiaofuObj.gameObject.SetActiveEx(false);
            //记分牌
            scoreboardBtn.gameObject.SetActiveEx(false);

        }

        void Update()
        {

        }


        /// <summary>
        /// Codes other than 10, 99, 18, 20 and 199 match no case and leave the UI as it is.
        /// </summary>
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                case 10:
                case 99:
                    roominfo = RoomMgr.Instance.curRoomInfo;
                    if (roominfo != null)
                    {
                        // In a score match the ticket and max-win texts stay hidden, but the
                        // multiplier below is still updated.
                        if(FansMatchJDManager310.Instance.isMatch_Score)
                        {
                            tiaofuObj.gameObject.SetActive(false);
                        }
                        else
                        {
                            tiaofuObj.gameObject.SetActive(true);
                            menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
                            MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.winCoinLimit);
                        }
                        // The shared multiplier is written even when multiCom is missing, so the
                        // manager holds the room's base value either way.
                        FansMatchJDManager310.Instance.multi = roominfo.basemulti;
                        if (multiCom)
                        {
                            multiCom.ChangeMultiNum(roominfo.basemulti);
                        }

                    }
                    else
                    {
                        tiaofuObj.gameObject.SetActive(false);
                    }

                    //暂时先拿掉聊天正常玩牌时用到吧，不知道以后会不会还用
                    chatBtn.gameObject.SetActive(false);

                    break;
                case 18:
                case 20:
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(true);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CHAT_BTN_SHOW);
                    // With expression anonymity on, the chat button stays active, but the
                    // CanvasGroup makes it invisible and lets clicks pass through it.
                    if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Expression))
                    {
                        ///发送快捷聊天文字的按钮
                        CanvasGroup cg = chatBtn.gameObject.TryAddComponent<CanvasGroup>();
                        cg.alpha = 0f;
                        cg.interactable = false;
                        cg.blocksRaycasts = false;
                    }
                    break;
                case 199:
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    break;
            }
        }
        /// <summary>
        /// 显示 记分牌 按钮
        /// </summary>
        /// <param name="show"></param>
        public void ShowScoreboardBtn(bool show)
        {
            scoreboardBtn.gameObject.SetActiveEx(show);
        }


        /// <summary>
        /// _mult only feeds the effect, while baseMulti is what the display ends up showing. The
        /// effect is placed at the world position of the multiplier number.
        /// </summary>
        public void SetBrightMultipleAni(string _mult, long baseMulti)
        {
            if (multiEff)
            {
                //播放一个全屏的炸弹特效
                multiEff.SetBrightMultipleAni(_mult, transform.Find("TableMulti/Bg/MultiNum").position);
            }

            // The null check runs when the delay ends, so a multiCom destroyed in the meantime is
            // skipped. The value is set before the animation starts.
            GameCommon.DelayExecute(0.65f, (object[] obj) => {
                //倍数值要在抖动的过程中去修改
                if (multiCom)
                {
                    multiCom.ChangeMultiNum(baseMulti);

                    multiCom.ChangeMultiNumAni();
                }
            });
        }


    }
}
