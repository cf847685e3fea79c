/*
 * Drives the match tip panel. Awake looks up child widgets by path, hides the prompt message and
 * wires the button clicks. UpdateState then shows or hides the start button, the jiesuanInfo
 * button and the waiting message according to an integer state. While the object is enabled, a
 * SupeiFinish event replaces a visible waiting message with the start button. The other methods
 * set the room text, the tip text and which logo is shown.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class MatchJDTipComment : MonoBehaviour
    {
        public Button startBtn; //开始游戏
        private Button jiesuanInfoBtn; //结算信息
        private PromptMessage waitingMessage; //等待补位
        private Text roomDesc;
        public int leftSeatCard; //牌张数
        public int rightSeatCard; //牌张数
        private Transform tipNode;
        private Transform logo;
        private Transform obLogo;
        private Text tipDesc;

        void Awake()
        {
            // Every public method uses fields assigned here, so Awake must run first; if a child
            // path is missing, Find returns null and the following member access throws.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<PromptMessage>();
            waitingMessage.gameObject.SetActive(false);
            MonoSingleton <DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject); //添加游戏logo
            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();

            tipNode = transform.Find("TipNode");
            tipDesc = transform.Find("TipNode/TipDesc").GetComponent<Text>();

            logo = transform.Find("logo");
            obLogo = transform.Find("obLogo");

            startBtn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("btn_click_positive"); });
            jiesuanInfoBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton <DDZUIMgr>.Instance.OpenWindow <UIJiesuanArena>();
            });
        }

        public void ShowRoomTipDesc(string desc)
        {
            tipNode.gameObject.SetActive(true);
            tipDesc.text = desc;
        }
        public void HideRoomTipDesc()
        {
            tipNode.gameObject.SetActive(false);
        }
        public void ShowRoomDesc(string roomName, long baseScore = 0, int chipScore = 0)
        {
            roomDesc.gameObject.SetActive(true);
            // A zero chipScore selects the shorter text, so ShowRoomDesc("A", 1000) shows only the
            // base score part, while baseScore is formatted even when it is 0.
            if (chipScore != 0)
            {
                roomDesc.text = string.Format("{0} 积分底分 {1} 金币底分 {2}\n", roomName, GameCommon.ConvertLongNum2DisplayStrNew(baseScore), GameCommon.ConvertLongNum2DisplayStrNew(chipScore));
            }
            else
            {
                roomDesc.text = string.Format("{0} 积分底分 {1}\n", roomName, GameCommon.ConvertLongNum2DisplayStrNew(baseScore));
            }
        }

        //新跑马机制使用的显示Logo的方法
        public void ShowLogo(bool isArenaOB, string logoPic)
        {
            // Exactly one of logo and obLogo is active afterwards; logoPic is applied to obLogo
            // even when it is hidden, and an empty logoPic keeps its previous ImgUrl.
            GameObjectEx.SetActiveEx(logo.gameObject, !isArenaOB);
            GameObjectEx.SetActiveEx(obLogo.gameObject, isArenaOB);
            if (!string.IsNullOrEmpty(logoPic))
            {
                obLogo.GetComponent<URLRawImage>().ImgUrl = logoPic;
            }
        }

        public void UpdateState(int stat)
        {
            // Each handled state sets all three widgets, so the result does not depend on the
            // previous state; any other value leaves them unchanged.
            switch (stat)
            {
                case 10: //倒计时
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                case 99: //等待补位
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(true);
                    waitingMessage.SupeiTipShow(true);
                    break;
                case 15: //游戏进行中
                case 18: //等待开始下一轮
                case 20: //游戏结束中
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                case 199: //本轮比赛已经结束
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(true);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                default:

                    break;
            }
        }

        private void OnEnable()
        {
            // Pairing this with OnDisable keeps the handler attached only while the panel is
            // active, so a disabled panel ignores SupeiFinish.
            EventCenter.Instance.Register(EventEnum.SupeiFinish, UpdateSupeiAndBtn);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(EventEnum.SupeiFinish, UpdateSupeiAndBtn);
        }

        public void UpdateSupeiAndBtn()
        {
            // In this code only UpdateState(99) activates the waiting message, so the start button
            // appears only if that state was reached and not left.
            if (waitingMessage.gameObject.activeSelf)
            {
                startBtn.gameObject.SetActive(true);
                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(false);
            }
        }
    }
}
