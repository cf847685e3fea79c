/*
 * Drives the table's tip panel. Awake finds child widgets by fixed paths, wires the start and
 * settlement-info buttons, and fills in the room line. UpdateState sets button and waiting-message
 * visibility by state code and sets canShowIdentity, which ShowIdentityMsg reads to decide whether
 * the identity panel may show. While enabled, the panel listens for two events: one swaps the
 * waiting message for the start button, the other refreshes the ticket tip.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZBigBangTipComment : MonoBehaviour
    {
        public Button startBtn;
        Button jiesuanInfoBtn;
        PromptMessage waitingMessage; //期配提示
        Text roomDesc;

        Transform brightMsg; //身份信息
        Transform playerIdentity; //身份

        Transform playerIdentityImage; //身份图片

        /// <summary>
        /// Written by UpdateState and read by ShowIdentityMsg; it stays false until a state that
        /// allows identity arrives.
        /// </summary>
        bool canShowIdentity;

        // 保存出过邀请码炸弹的玩家的编号
        public int leftSeatCard;
        public int rightSeatCard;
        public int oppositeSeatCard;


        void Awake()
        {
            // The child paths are fixed, so a missing child makes Find return null and Awake
            // throw, leaving the later fields unset.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<PromptMessage>();
            waitingMessage.gameObject.SetActive(false);
            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();

            brightMsg = transform.Find("BrightIDMessage").transform;
            playerIdentity = brightMsg.Find("brightTip/playerIdentity").transform;
            playerIdentityImage = brightMsg.Find("brightTip/playerIdentityImage").transform;

            //平台logo
            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);
            // The ticket tip is attached to the start button here and again on each
            // UI_UPDATE_RU_CHANG_KA_TIP event.
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform);
            startBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZBigBangManager>.Instance.StartGame(false);
            });

            jiesuanInfoBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanBigbang>();
            });

            ShowRoomDesc();
        }

        public void UpdateState(int stat)
        {
            // Codes not listed here leave every widget and canShowIdentity unchanged.
            switch (stat)
            {
                case 10:
                    // In state 10 the start button shows only outside quick start, guide and
                    // replay modes.
                    startBtn.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<GuideManager>.Instance.isGuide && !MonoSingleton<ReplayManager>.Instance.isReplay);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    canShowIdentity = true;
                    break;

                case 99:
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(true);
                    waitingMessage.SupeiTipShow(true);//期配进入用户的本机提示
                    canShowIdentity = true;
                    break;

                case 11:
                case 12:
                case 13:
                case 20:
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    // Of the four hiding states, only 11 still allows the identity panel.
                    if (stat == 11)
                    {
                        canShowIdentity = true;
                    }
                    else
                    {
                        canShowIdentity = false;
                    }
                    break;
                case 199:
                    startBtn.gameObject.SetActive(true);
                    jiesuanInfoBtn.gameObject.SetActive(true);
                    waitingMessage.gameObject.SetActive(false);
                    canShowIdentity = true;//身份信息应该保留
                    break;
            }
        }

        public void ShowRoomDesc()
        {
            roomDesc.gameObject.SetActive(true);
            var roomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            // The room name, two spaces, the label and the formatted multiplier; curRoomInfo must
            // already be set when Awake calls this.
            roomDesc.text = string.Format("{0}  底分{1}", roomInfo.name, GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.roomMutil));
        }

        #region 身份信息显示

        //展示身份信息
        public void ShowIdentityMsg(bool show, int idState)
        {
            // The lookup runs first, so an idState outside identityList fails even when show is
            // false. The text and tag are updated even when the panel stays hidden.
            string idName = MonoSingleton<DDZBigBangManager>.Instance.identityList[idState];

            brightMsg.gameObject.SetActive(show && canShowIdentity);
            playerIdentity.GetComponent<Text>().text = idName;
            MonoSingleton<DDZBigBangGlobleFunc>.Instance.ShowDiZhuTag(playerIdentityImage.gameObject, idState);
        }


        #endregion
        

        private void OnEnable()
        {
            // Registration is paired with OnDisable using the same handlers, so a disabled panel
            // receives neither event.
            EventCenter.Instance.Register(UIEventType.UI_CLOSE_ACTIVITY_UPDATE_SUIPEI, UpdateSupeiAndBtn);
            EventCenter.Instance.Register(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, UpdateRuchangka);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CLOSE_ACTIVITY_UPDATE_SUIPEI, UpdateSupeiAndBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, UpdateRuchangka);

        }

        private void UpdateRuchangka()
        {
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform);
        }

        public void UpdateSupeiAndBtn()
        {
            // Acts only while the waiting message is visible, replacing it with the start button;
            // otherwise the event changes nothing.
            if (waitingMessage.gameObject.activeSelf)
            {
                startBtn.gameObject.SetActive(true);
                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(false);
            }
        }
    }
}
