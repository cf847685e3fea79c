/*
 * Drives the super guan egg table's tip layer: the start and settlement buttons, the waiting
 * prompt, the room description and the jipai tip. Awake finds every child by fixed path and wires
 * the buttons. UpdateState then shows or hides them for each table state, and an event raised
 * while waiting for a team can swap the prompt back for the start button. The jipai tip caches its
 * start and top positions in Awake. It either plays an animated move to the top or, for
 * reconnects, jumps straight to the final state.
 */
using System.Collections;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TableState = DDZ.Table.TableState;

namespace DDZ
{
    public class DDZSuperGuanEggTipComment : MonoBehaviour
    {

        public Button startBtn;
        Button jiesuanInfoBtn;
        PromptMessage waitingMessage;
        Text roomDesc;
        public int leftSeatCard;
        public int rightSeatCard;
        public int oppositeSeatCard;

        //级牌提示
        GameObject _jiPaiTipText;
        GameObject _jiPaiTipCard;
        Vector3 _jipaiCardOriginalPos;
        Vector3 _topJipaiPos;
        Vector3 _topJipaiLocalPos;
        void Awake()
        {
            // Every child is found by a fixed path, so renaming one makes Awake fail with a null
            // reference.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<PromptMessage>();
            waitingMessage.gameObject.SetActive(false);
            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();
            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform);

            // While the guide table window is active, the button requests the super_guandan room
            // instead of starting a game through the manager.
            startBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableSuperGuanEgg>())
                {
                    MonoSingleton<RoomMgr>.Instance.SendReqChooseRoom("super_guandan", 0, 0);
                }
                else
                {
                    MonoSingleton<DDZSuperGuanEggManager>.Instance.StartGame();
                }
            });

            jiesuanInfoBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanSuperGuanEgg>();
            });

            // The description is filled here only if RoomDesc starts active; otherwise it waits
            // for an explicit ShowRoomDesc call.
            if(roomDesc.gameObject.activeSelf){ ShowRoomDesc(); }

            //级牌提示
            _jiPaiTipText = transform.Find("jipaiTip").gameObject;
            _jiPaiTipCard = transform.Find("jipaiTipCard").gameObject;
            // The card's world position is cached before any tween moves it, so each replay starts
            // from the layout's original spot. The top marker is cached in both world and local
            // space: world for the tween, local for the reconnect path.
            _jipaiCardOriginalPos = _jiPaiTipCard.transform.position;
            _topJipaiPos = transform.Find("_topJipaiPos").position;
            _topJipaiLocalPos = transform.Find("_topJipaiPos").localPosition;
        }

        /// <summary>
        /// States not listed leave every element as it was. During play, the start button shows
        /// only when quick start, guide and replay are all off.
        /// </summary>
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                //游戏中 
                case TableState.gameing:
                    startBtn.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<GuideManager>.Instance.isGuide && !MonoSingleton<ReplayManager>.Instance.isReplay);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                //等待组队 
                case TableState.waitingTeam:
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(true);
                    waitingMessage.SupeiTipShow(true);
                    _jiPaiTipCard.SetActiveEx(false);
                    break;
                //等待玩家进入
                case TableState.waitingPlayer:
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                //游戏结束
                case TableState.gameEnd:
                    startBtn.gameObject.SetActive(true);
                    jiesuanInfoBtn.gameObject.SetActive(true);
                    waitingMessage.gameObject.SetActive(false);
                    break;
            }
        }

        public void ShowRoomDesc()
        {
            roomDesc.gameObject.SetActive(true);
            RoomInfo roomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            roomDesc.text = string.Format("{0}  底分{1}", roomInfo.name, roomInfo.roomMutil.ConvertLongNum2DisplayStrStore());
        }

        #region ------级牌提示-----

        public void StartShowJiPaiAni()
        {
            StartCoroutine(SetJiPaiTipShow());
        }

        /// <summary>
        /// The card number goes in modulo 13 as the first argument and unchanged as the second; for
        /// example, 27 gives 1 and 27. TryAddComponent reuses an existing component, so repeated
        /// runs do not stack them. After 0.5 s the text hides, and the card scales to 0.45 and
        /// moves to the top marker in parallel over 0.2 s. Show state 1 is applied only when the
        /// move completes and the card still exists.
        /// </summary>
        IEnumerator SetJiPaiTipShow()
        {
            _jiPaiTipText.SetActiveEx(true);
            _jiPaiTipCard.transform.localScale = Vector3.one;
            var cardInfo= _jiPaiTipCard.TryAddComponent<UI.SuperGuanEggCardEndgameClickable>();
            cardInfo.SetCardInfoByNum(MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum % 13,MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum,false);
            cardInfo.SetJiPaiShow(2);
            _jiPaiTipCard.transform.position = _jipaiCardOriginalPos;
            _jiPaiTipCard.SetActiveEx(true);
            yield return new WaitForSeconds(0.5f);
            _jiPaiTipText.SetActiveEx(false);
            _jiPaiTipCard.transform.DOScale(new Vector3(0.45f, 0.45f, 0.45f), 0.2f);
            _jiPaiTipCard.transform.DOMove(_topJipaiPos, 0.2f).onComplete += () =>
            {
                if (_jiPaiTipCard != null)
                {
                    cardInfo.SetJiPaiShow(1);
                }

            };
        }

        //重连盖的牌
        public void SetJiPaiTipShowReconnect()
        {
            // Reaches the tween's end state at once, with no delay: same card values, 0.45 scale,
            // the cached local top position and show state 1.
            var cardInfo = _jiPaiTipCard.AddComponent<UI.SuperGuanEggCardEndgameClickable>();
            cardInfo.SetCardInfoByNum(MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum % 13,MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum,false);
            _jiPaiTipCard.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
            _jiPaiTipCard.transform.localPosition = _topJipaiLocalPos;
            cardInfo.SetJiPaiShow(1);
           
            _jiPaiTipCard.SetActiveEx(true);
        }
        #endregion

        /// <summary>
        /// Handlers are registered on enable and removed on disable, so a hidden tip layer ignores
        /// these events.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, UpdateRuchangka);
            EventCenter.Instance.Register(TableEvent.OnRefreshWaitingTeamState, UpdateSupeiAndBtn);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, UpdateRuchangka);
            EventCenter.Instance.Unregister(TableEvent.OnRefreshWaitingTeamState, UpdateSupeiAndBtn);
        }

        private void UpdateRuchangka()
        {
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform);
        }

        /// <summary>
        /// Acts only while the waiting prompt is visible, replacing it with the start button; in
        /// any other state the event changes nothing.
        /// </summary>
        public void UpdateSupeiAndBtn()
        {
            if (waitingMessage.gameObject.activeSelf)
            {
                startBtn.gameObject.SetActive(true);
                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(false);
            }
        }


 


    }
}
