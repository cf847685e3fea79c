/*
 * Runs the bottom strip of the table UI. Init looks up the ticket and max-win texts and the chat
 * and scoreboard buttons under fixed child paths, and attaches the multiplier, bomb-effect and
 * competition components at runtime. UpdateState then shows or hides the fee panel and the chat
 * button for each game state code. SetBrightMultipleAni plays the multiplier effect and refreshes
 * the shown multiplier a moment later. Init must run before the other methods, because they use
 * fields that only Init assigns.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    public class JDBottomComment : MonoBehaviour
    {
        public GameObject tiaofuObj;
        /// <summary>
        /// Although public, Init replaces this with a component newly added to the TableMulti
        /// child, and does the same for multiEff and competitionInfo.
        /// </summary>
        public UITableMultiCom multiCom;
        public UITableMultiEff multiEff;
        private Button chatBtn, scoreboardBtn;
        private ScoreboardPanel scoreboardPanel;
        private Text menpiaoTxt;
        public UISelfBuiltComAnchorInTable competitionInfo;
        private Text MaxWinTxt;
        private RoomInfo roominfo;

        /// <summary>
        /// 初始化界面内容
        /// </summary>
        public void Init()
        {
            menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();
            chatBtn = transform.Find("ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn, (Button btn) =>
            {
                DDZUIMgr.Instance.OpenWindow<ChatPanelView>();
            });

            // The panel is added at runtime and starts hidden; the button below toggles it by
            // reading the panel's own activeSelf flag.
            scoreboardPanel = transform.Find("ScoreboardPanel").gameObject.AddComponent<ScoreboardPanel>();
            scoreboardPanel.ShowScoreboardPanel(false);
            scoreboardBtn = transform.Find("Scoreboard/Button").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(scoreboardBtn, (Button btn) =>
            {
                scoreboardPanel.ShowScoreboardPanel(!scoreboardPanel.gameObject.activeSelf);
            });
            // The scoreboard button stays hidden until a caller passes true to ShowScoreboardBtn.
            ShowScoreboardBtn(false);

            multiCom = transform.Find("TableMulti").gameObject.AddComponent<UITableMultiCom>();
            multiEff = transform.Find("bombMultipleNode").gameObject.AddComponent<UITableMultiEff>();

            competitionInfo = transform.Find("competitionInfoNode").gameObject.AddComponent<UISelfBuiltComAnchorInTable>();
        }

        void Update()
        {
        }

        /// <summary>
        /// 根据游戏状态刷新界面
        /// </summary>
        /// <param name="stat"></param>
        public void UpdateState(int stat)
        {
            // Only codes 10, 99, 18, 20 and 199 change anything; any other value leaves the strip
            // as it is.
            switch (stat)
            {
                case 10:
                case 99://准备等待
                    // Room info is read again on every call; with no current room, the fee panel
                    // is hidden and no multiplier is pushed.
                    roominfo = RoomMgr.Instance.curRoomInfo;
                    if (roominfo != null)
                    {
                        tiaofuObj.gameObject.SetActive(true);
                        menpiaoTxt.text = roominfo.roomFee.ConvertLongNum2DisplayStrStore();
                        MaxWinTxt.text = roominfo.winCoinLimit.ConvertLongNum2DisplayStr();
                        // The base multiplier is kept on JingdianManager as well as shown in
                        // multiCom, which may be missing, hence the null check.
                        JingdianManager.Instance.multi = roominfo.basemulti;
                        if(multiCom)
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
                case 18: //叫分阶段
                case 20: //打牌阶段
                    tiaofuObj.gameObject.SetActive(false);
                    // Chat is hidden only when the current room passes isGoGoGoRoom and
                    // JingdianManager's isAntiCheating is set.
                    if (RoomMgr.Instance.isGoGoGoRoom(RoomMgr.Instance.curRoomId) && JingdianManager.Instance.isAntiCheating)
                    {
                        chatBtn.gameObject.SetActiveEx(false);
                    }
                    else
                    {
                        chatBtn.gameObject.SetActiveEx(true);
                    }
                    EventCenter.Instance.SendEvent(DDZEvent.Event_StrategyOptButtonActiveCheck);
                    //匿名化关闭游戏内输入按钮
                    if (AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.Expression))
                    {
                        // Under expression anonymity the button stays active but turns invisible
                        // and unclickable through a CanvasGroup; nothing in this class sets these
                        // values back.
                        var canvasGroup = chatBtn.gameObject.TryAddComponent<CanvasGroup>();
                        canvasGroup.alpha = 0;
                        canvasGroup.interactable = false;
                        canvasGroup.blocksRaycasts = false;
                    }
                    break;
                case 199: //结算或Combine时
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 记分板按钮展示控制
        /// </summary>
        public void ShowScoreboardBtn(bool show)
        {
            scoreboardBtn.gameObject.SetActive(show);
        }

        /// <summary>
        /// 加倍动画、数值
        /// </summary>
        /// <param name="_mult"></param>
        public void SetBrightMultipleAni(string _mult, long baseMulti)
        {
            if (multiEff)
            {
                // The effect is aimed at the world position of the multiplier number inside
                // TableMulti.
                multiEff.SetBrightMultipleAni(_mult, transform.Find("TableMulti/Bg/MultiNum").position);
            }
            // The 0.65 s delay makes the multiplier update land as the bomb animation ends; the
            // closure captures baseMulti from this call.
            GameCommon.DelayExecute(0.65f, (object[] obj) => //炸弹动画结束时即将刷新积分板动画的倍数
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
