/*
 * Shows a room's sign-in choice panel and starts the room when a choice is picked. Awake resolves
 * the child references by fixed paths. UpdateSelectChipState then reads the enter-room result held
 * by GoFastContrlMgr and decides which type image, limit colour, buttons, tags and entry-card
 * badges to show. Each visible button calls UpdateSelectChipState11 with its eventID, and that
 * handler sends the start request for the chosen sign-in type and hides the panel. The handler
 * acts either at once or after a 2.2-second card window, depending on the badge state that
 * UpdateSelectChipState left behind.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/*************************************************************************
*  文件名:     GoFastSelectChipComment.cs
*  功能:        - 进入速玩房的选芯组件
*************************************************************************/
namespace DDZ
{
    public class GoFastSelectChipComment : MonoBehaviour
    {
        public Transform fightStartTrs;
        public Transform imageFight;
        public Transform imageBlood;
        public Text limiteDes;//上限
        public Text leftBtnDes;
        public Text rightBtnDes;
        public Text bloodDes;
        public Text fightDes;
        public Text rightTipDes;
        public Text leftTipDes;
        public UI.MButton btnLeft;//左按钮
        public UI.MButton btnRight;//右按钮
        public GameObject rightTip;
        public GameObject leftTip;
        /// <summary>
        /// The limit text takes bloodColor in xueliu rooms and fightColor in every other room type.
        /// </summary>
        Color32 bloodColor = new Color32(255, 152, 164, 255);
        Color32 fightColor = new Color32(192, 190, 255, 255);
        public GameObject RuChangKaRoot_blood1;
        public GameObject RuChangKaRoot_blood2;
        public Text blood_count_txt1;
        public Text blood_count_txt2;
        /// <summary>
        /// Awake replaces any inspector values with lookups by hard-coded child paths, so the
        /// prefab hierarchy must keep these names. A missing path makes Find return null, and the
        /// GetComponent or gameObject access that follows then throws.
        /// </summary>
        void Awake()
        {
            imageFight = this.transform.Find("ImageFight");
            imageBlood = this.transform.Find("ImageBlood");
            limiteDes = this.transform.Find("desComp/limiteDes").GetComponent<Text>();
            bloodDes = this.transform.Find("desComp/bloodDes").GetComponent<Text>();
            fightDes = this.transform.Find("desComp/fightDes").GetComponent<Text>();
            leftBtnDes = this.transform.Find("MButton1/Text").GetComponent<Text>();
            leftTipDes = this.transform.Find("MButton1/Image/TextDes").GetComponent<Text>();
            leftTip = this.transform.Find("MButton1/Image").gameObject;
            rightBtnDes = this.transform.Find("MButton2/Text").GetComponent<Text>();
            rightTipDes = this.transform.Find("MButton2/Image/TextDes").GetComponent<Text>();
            rightTip = this.transform.Find("MButton2/Image").gameObject;
            btnLeft = this.transform.Find("MButton1").GetComponent<UI.MButton>();
            btnRight = this.transform.Find("MButton2").GetComponent<UI.MButton>();

            RuChangKaRoot_blood1 = this.transform.Find("MButton1/RuChangKaRoot_blood1").gameObject;
            RuChangKaRoot_blood2 = this.transform.Find("MButton2/RuChangKaRoot_blood2").gameObject;
            blood_count_txt1 = this.transform.Find("MButton1/RuChangKaRoot_blood1/blood_count_txt").GetComponent<Text>();
            blood_count_txt2 = this.transform.Find("MButton2/RuChangKaRoot_blood2/blood_count_txt").GetComponent<Text>();
        }

        void OnAddListener()
        {
        }


        void OnRemoveListener()
        {
        }


        /// <summary>
        /// 更新状态  1 2类型为开始界面显示上限选择  0不显示
        /// </summary>
        public void UpdateSelectChipState(int _state = 1)
        {
            // Zero hides the panel and skips every other update. Any other value, not only 1 or 2,
            // shows the panel and rebuilds its contents.
            if (_state == 0)
            {
                GameObjectEx.SetActiveEx(this.gameObject, false);
                return;
            }
            GameObjectEx.SetActiveEx(this.gameObject, true);
            var roomData = GoFastContrlMgr.Instance.goFastEnterRoomResult;


            // The type image and its description are switched by exact string match on roomType. A
            // room type that is neither juesheng nor xueliu shows neither pair.
            GameObjectEx.SetActiveEx(imageFight.gameObject, GoFastContrlMgr.Instance.goFastEnterRoomResult.roomType == "juesheng");
            GameObjectEx.SetActiveEx(fightDes.gameObject, GoFastContrlMgr.Instance.goFastEnterRoomResult.roomType == "juesheng");
            GameObjectEx.SetActiveEx(imageBlood.gameObject, GoFastContrlMgr.Instance.goFastEnterRoomResult.roomType == "xueliu");
            GameObjectEx.SetActiveEx(bloodDes.gameObject, GoFastContrlMgr.Instance.goFastEnterRoomResult.roomType == "xueliu");

            limiteDes.text = roomData.roomLimit;
            limiteDes.color = GoFastContrlMgr.Instance.goFastEnterRoomResult.roomType == "xueliu" ? bloodColor : fightColor;


            GameObjectEx.SetActiveEx(btnLeft.gameObject, roomData.signInChoices.Count >= 1);
            GameObjectEx.SetActiveEx(btnRight.gameObject, roomData.signInChoices.Count >= 2);
            //按钮回调
            //0是btnLeft，1是btnRight
            if (roomData.signInChoices.Count == 1)
            {
                btnLeft.RemoveAllListeners();
                // eventID is one more than the index of the choice the button stands for. The
                // click handler subtracts one, so eventID 1 reads choice 0 and eventID 2 reads
                // choice 1.
                btnLeft.eventID = 1;
                btnLeft.AddListener(UpdateSelectChipState11);
                // A lone left button is centred at x 0. With two buttons they sit at x -152 and
                // 152, both at y -140.
                btnLeft.transform.localPosition = new Vector3(0, -140, 0);
                leftBtnDes.text = roomData.signInChoices[0].signInTips;
            }
            else if (roomData.signInChoices.Count == 2)
            {
                btnLeft.RemoveAllListeners();
                btnLeft.eventID = 1;
                btnLeft.AddListener(UpdateSelectChipState11);
                btnRight.RemoveAllListeners();
                btnRight.eventID = 2;
                btnRight.AddListener(UpdateSelectChipState11);
                btnLeft.transform.localPosition = new Vector3(-152, -140, 0);
                btnRight.transform.localPosition = new Vector3(152, -140, 0);
                leftBtnDes.text = roomData.signInChoices[0].signInTips;
                rightBtnDes.text = roomData.signInChoices[1].signInTips;
                // The right tag is shown and then hidden again when the second choice has no
                // signInTag. It therefore appears only when there is text to put in it.
                GameObjectEx.SetActiveEx(rightTip, true);
                if (string.IsNullOrEmpty(roomData.signInChoices[1].signInTag))
                {
                    GameObjectEx.SetActiveEx(rightTip, false);
                }
                else
                {
                    rightTipDes.text = roomData.signInChoices[1].signInTag;
                }
            }
            // This runs for any choice count and reads element 0 without a check, so the room data
            // must hold at least one choice by this point.
            GameObjectEx.SetActiveEx(leftTip, true);
            if (string.IsNullOrEmpty(roomData.signInChoices[0].signInTag))
            {
                GameObjectEx.SetActiveEx(leftTip, false);
            }
            else
            {
                leftTipDes.text = roomData.signInChoices[0].signInTag;
            }
            //续航卡
            if (GoFastContrlMgr.Instance.goFastEnterRoomResult.roomType == "xueliu")
            {
                // Badges appear only in xueliu rooms when the player's chip is below
                // bloodModeMinChip and at least one paiyou ticket is held. Both buttons show the
                // same count, and in every other case both badges are hidden.
                if (GoFastContrlMgr.Instance.bloodModeMinChip > UserData.Instance.chip && MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("paiyou") > 0)
                {
                    int blood_count = MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("paiyou");
                    GameObjectEx.SetActiveEx(RuChangKaRoot_blood1, blood_count > 0);
                    GameObjectEx.SetActiveEx(RuChangKaRoot_blood2, blood_count > 0);
                    // Large counts are capped in the label: 150 shows "99+", while 7 shows "7".
                    if (blood_count > 99)
                    {
                        blood_count_txt1.text = "99+";
                        blood_count_txt2.text = "99+";
                    }
                    else
                    {
                        blood_count_txt1.text = blood_count.ToString();
                        blood_count_txt2.text = blood_count.ToString();
                    }
                }
                else
                {
                    GameObjectEx.SetActiveEx(RuChangKaRoot_blood1, false);
                    GameObjectEx.SetActiveEx(RuChangKaRoot_blood2, false);
                }
            }
            else
            {
                GameObjectEx.SetActiveEx(RuChangKaRoot_blood1, false);
                GameObjectEx.SetActiveEx(RuChangKaRoot_blood2, false);

            }
        }
        /// <summary>
        /// The handler branches on whether the first badge is active. UpdateSelectChipState set
        /// that state from the chip and ticket check, so a player who saw the badge gets the card
        /// window before the room starts.
        /// </summary>
        void UpdateSelectChipState11(UI.MButton btn)
        {

            if (RuChangKaRoot_blood1.activeSelf)
            {

                UI.RuChangKaType _t = new UI.RuChangKaType();
                _t.kaType = "paiyou";
                MonoSingleton<UI.DDZUIMgr>.Instance.OpenWindow<UI.UIGiftRuChangKaPOSAni>(null, _t);

                // The 2.2-second interval holds back the request, the hiding and the live-stream
                // call until after the window has opened. The room result is read inside the
                // callback, so it reflects the data when the callback fires, not at the click.
                DG.Tweening.Sequence seq = DOTween.Sequence();
                seq.AppendInterval(2.2f);
                seq.AppendCallback(() =>
               {
                   var _goFastEnterRoomResult1 = GoFastContrlMgr.Instance.goFastEnterRoomResult;
                   GoFastContrlMgr.Instance.SendStartRoomReq(_goFastEnterRoomResult1.roomId, _goFastEnterRoomResult1.signInChoices[btn.eventID - 1].signInType);
                   UpdateSelectChipState(0);
                   // The live stream is started only on this channel name. The first argument is 1
                   // when TalnotiaZBControlMgr's control is on and 2 when it is off.
                   if (EvmeTia.AppInfoManager.Instance.GetChannelName().Equals("TUYOOZB"))
                   {
                       var _isVerticalScreen = MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn ? 1 : 2;
                       MonoSingleton<UI.LiveStreamingMgr>.Instance.SendMsgStartLiveo(_isVerticalScreen, true);
                   }
               });
            }
            else
            {
                // Without the badge, the same request, hide and live-stream steps run at once,
                // with no window and no delay.
                var _goFastEnterRoomResult = GoFastContrlMgr.Instance.goFastEnterRoomResult;
                GoFastContrlMgr.Instance.SendStartRoomReq(_goFastEnterRoomResult.roomId, _goFastEnterRoomResult.signInChoices[btn.eventID - 1].signInType);
                UpdateSelectChipState(0);
                //直播开始
                if (EvmeTia.AppInfoManager.Instance.GetChannelName().Equals("TUYOOZB"))
                {
                    var _isVerticalScreen = MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn ? 1 : 2;
                    MonoSingleton<UI.LiveStreamingMgr>.Instance.SendMsgStartLiveo(_isVerticalScreen, true);
                }
            }



        }


        /// <summary>
        /// The enable and disable hooks call the listener methods, so any registration placed there
        /// follows the panel's active state.
        /// </summary>
        void OnEnable()
        {
            OnAddListener();
        }

        void OnDisable()
        {
            OnRemoveListener();
        }

    }

}
