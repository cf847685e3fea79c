/*
 * Drives the ErDou tip panel on the table. Init looks up child widgets under this object and under
 * a separately passed tip object, wires the two buttons, and shows the room line. UpdateState then
 * toggles the buttons, the waiting message and the tip from a numeric state code.
 * SwitchErdouTipShow shows either the grab view or the in-play view and fills its numbers from
 * ErDouManager's rangpaiNum. Init must run before the other two methods, since they use the fields
 * it assigns.
 */
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class ErDouTipComment : MonoBehaviour
    {
        GameObject erdouTip; //二斗提醒UI
        public Button startBtn; //开始按钮
        Button jiesuanInfoBtn; //结算详情按钮
        PromptMessage waitingMessage; //提示用户匹配最小倍数的消息
        Text roomDesc; //房间描述
        GameObject inPlayErdouTip;
        GameObject inPlayErdouTip_nm; //二斗游戏中提示-农民
        Text inPlayRangpaiNumTxt_nm; //二斗游戏中提示-农民-让牌数text
        Text inPlayWinNumTxt_nm; //二斗游戏中提示-农民-赢牌数text
        GameObject inPlayErdouTip_dz; //二斗游戏中提示-地主
        Text inPlayRangpaiNumTxt_dz; //二斗游戏中提示-地主-让牌数text
        Text inPlayWinNumTxt_dz; //二斗游戏中提示-地主-赢牌数text
        GameObject grabErdouTip; //抢地主时提示
        Text grabDizhuWinNumTxt; //抢地主时显示地主赢牌数
        public int leftSeatCard; //发牌阶段结束前或发牌阶段中，左家剩余牌数


        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="erdouTipGo"></param>
        public void Init(GameObject erdouTipGo)
        {
            // The first four lookups are relative to this component's own transform. A missing
            // child path makes Find return null, and the chained call then throws.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<PromptMessage>();
            // The waiting message starts hidden and only becomes visible in UpdateState state 99.
            waitingMessage.gameObject.SetActive(false);
            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();

            // Every lookup from here on is relative to the passed-in tip object. Both in-play
            // panels sit under "inPlay", and each has its own "rangpaiNum" and "winNum" texts.
            erdouTip = erdouTipGo;
            inPlayErdouTip = erdouTip.transform.Find("inPlay").gameObject;
            inPlayErdouTip_nm = erdouTip.transform.Find("inPlay/content").gameObject;
            inPlayRangpaiNumTxt_nm = inPlayErdouTip_nm.transform.Find("rangpaiNum").GetComponent<Text>();
            inPlayWinNumTxt_nm = inPlayErdouTip_nm.transform.Find("winNum").GetComponent<Text>();
            inPlayErdouTip_dz = erdouTip.transform.Find("inPlay/content2").gameObject;
            inPlayRangpaiNumTxt_dz = inPlayErdouTip_dz.transform.Find("rangpaiNum").GetComponent<Text>();
            inPlayWinNumTxt_dz = inPlayErdouTip_dz.transform.Find("winNum").GetComponent<Text>();
            grabErdouTip = erdouTip.transform.Find("grabDizhu").gameObject;
            grabDizhuWinNumTxt = grabErdouTip.transform.Find("rangpaiNum").GetComponent<Text>();

            // Each Init call adds another listener rather than replacing one. A click plays the
            // positive click sound and then calls ErDouManager.StartGame(false).
            startBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                MonoSingleton<ErDouManager>.Instance.StartGame(false);
            });

            jiesuanInfoBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanErDou>(null, null);
            });

            // This reads RoomMgr's curRoomInfo, so the current room must already be set when Init
            // runs.
            ShowRoomDesc();
        }

        /// <summary>
        /// Only codes 10, 99, 15, 18, 20 and 199 change anything; any other value leaves the UI
        /// untouched. Codes 15, 18 and 20 hide the buttons and message but leave the tip's
        /// visibility as it was.
        /// </summary>
        public void UpdateState(int stat)
        {

            switch (stat)
            {
                case 10:
                    // The start button shows only when quick start, guide mode and replay are all
                    // off.
                    startBtn.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<GuideManager>.Instance.isGuide && !MonoSingleton<ReplayManager>.Instance.isReplay);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    SwitchErdouTipShow(false);
                    break;
                case 99:
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(true);
                    waitingMessage.SupeiTipShow(true);
                    SwitchErdouTipShow(false);
                    break;
                case 15:
                case 18:
                case 20:
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                case 199:
                    startBtn.gameObject.SetActive(true);
                    jiesuanInfoBtn.gameObject.SetActive(true);
                    waitingMessage.gameObject.SetActive(false);
                    SwitchErdouTipShow(false);
                    break;
            }
        }

        public void SwitchErdouTipShow(bool show, bool inPlay = false, bool isDizhu = false, int NMLastCard = 0)
        {
            // When show is false, the inner panels and texts are not touched, so they keep their
            // last state until the tip is shown again.
            erdouTip.SetActive(show);
            if (show)
            {
                // Exactly one of the in-play and grab sub-panels is active while the tip is shown.
                inPlayErdouTip.gameObject.SetActive(inPlay);
                grabErdouTip.gameObject.SetActive(!inPlay);
                if (inPlay)
                {
                    // Exactly one of the two in-play panels is active, chosen by isDizhu. Both get
                    // the same two numbers.
                    inPlayErdouTip_nm.gameObject.SetActive(!isDizhu);
                    inPlayErdouTip_dz.gameObject.SetActive(isDizhu);
                    if (isDizhu)
                    {
                        inPlayRangpaiNumTxt_dz.text = MonoSingleton<ErDouManager>.Instance.rangpaiNum.ToString();
                        // The win count is NMLastCard minus rangpaiNum. For example, NMLastCard 10
                        // and rangpaiNum 3 show "3" and "7".
                        inPlayWinNumTxt_dz.text = (NMLastCard - MonoSingleton<ErDouManager>.Instance.rangpaiNum).ToString();
                    }
                    else
                    {
                        inPlayRangpaiNumTxt_nm.text = MonoSingleton<ErDouManager>.Instance.rangpaiNum.ToString();
                        inPlayWinNumTxt_nm.text = (NMLastCard - MonoSingleton<ErDouManager>.Instance.rangpaiNum).ToString();
                    }
                }
                else
                {
                    // The grab view shows only rangpaiNum, written to its own "rangpaiNum" text.
                    grabDizhuWinNumTxt.text = MonoSingleton<ErDouManager>.Instance.rangpaiNum.ToString();
                }
            }
        }

        public void ShowRoomDesc()
        {
            roomDesc.gameObject.SetActive(true);
            RoomInfo roomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            // This produces the room name, two spaces, then "底分" and the room's roomMutil
            // converted by GameCommon for display.
            this.roomDesc.text = string.Format("{0}  底分{1}", roomInfo.name, GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.roomMutil));
        }
    }
}
