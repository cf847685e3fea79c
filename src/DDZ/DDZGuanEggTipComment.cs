/*
 * Drives the table overlay for the Guan Egg mode. Awake finds child buttons, texts and marker
 * positions by fixed paths and wires the start and settlement buttons. UpdateState then shows or
 * hides those buttons and the waiting message for each room status code. StartShowJiPaiAni runs a
 * coroutine that shows a card for the current rank, shrinks it, tweens it to a top marker and then
 * reveals a rank and multiplier label; SetJiPaiTipShowReconnect sets that label directly without
 * the animation. Handlers registered in OnEnable refresh the ticket tip and button visibility, and
 * SetBrightMultipleAni plays a multiplier effect and updates the multiplier text after a delay.
 */
using DG.Tweening;
using Protocol_Common;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZGuanEggTipComment : MonoBehaviour
    {
        public Button startBtn;
        Button jiesuanInfoBtn;
        DDZ.UI.PromptMessage waitingMessage;
        Text roomDesc;
        public int leftSeatCard;
        public int rightSeatCard;
        public int oppositeSeatCard;
        private GameObject _jiPaiTipText;
        private GameObject _jiPaiTipCard;
        /// <summary>
        /// World position of the card as placed in the scene, captured once in Awake so each run of
        /// the reveal coroutine can put the card back before animating it again.
        /// </summary>
        private Vector3 _jipaiCardOriginalPos;
        /// <summary>
        /// World-space target that the card tweens to; it is also passed to the multiplier effect
        /// as its target point.
        /// </summary>
        private Vector3 _topJipaiPos;
        private Vector3 _topJipaiLocalPos;
        private GameObject jipaiBg;
        private Text jipaiText;
        private Text beishuText;
        /// <summary>
        /// Created in Awake on a sibling node found through the parent, so this object must sit
        /// next to a child named bombMultipleNode.
        /// </summary>
        public DDZ.UI.UITableMultiEff multiEff;

        void Awake()
        {
            // Every lookup here uses a fixed child path; a missing child throws at that point and
            // leaves the rest of Awake undone, including the listener wiring.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<DDZ.UI.PromptMessage>();
            // Starts hidden. UpdateSupeiAndBtn only acts while this message is visible, so it does
            // nothing until a room status shows the message.
            waitingMessage.gameObject.SetActive(false);
            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();
            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);

            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform);
            // 开始按钮
            startBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZGuanEggManager>.Instance.StartGame();
            });

            // 本局结算按钮
            jiesuanInfoBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<UI.DDZUIMgr>.Instance.OpenWindow<UI.UIJiesuanGuanEgg>();
            });

            multiEff = transform.parent.Find("bombMultipleNode").gameObject.AddComponent<UI.UITableMultiEff>();
            ShowRoomDesc();

            // 计牌提示
            _jiPaiTipText = transform.Find("jipaiTip").gameObject;
            _jiPaiTipCard = transform.Find("jipaiTipCard").gameObject;
            _jipaiCardOriginalPos = _jiPaiTipCard.transform.position;
            _topJipaiPos = transform.Find("_topJipaiPos").position;
            _topJipaiLocalPos = transform.Find("_topJipaiPos").localPosition;
            jipaiBg = transform.Find("jipaiBg").gameObject;
            jipaiText = jipaiBg.transform.Find("jipaitxt").GetComponent<Text>();
            beishuText = jipaiBg.transform.Find("beishutxt").GetComponent<Text>();
        }

        /// <summary>
        /// Maps a room status code to button and message visibility; a code matching none of the
        /// four cases leaves everything unchanged. In team mode the start button stays hidden in
        /// both the ready and game-over states.
        /// </summary>
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                case (int)Protocol_Common.DDZcomm.RoomStatus.people_ready:
                    if (MonoSingleton<DDZGuanEggManager>.Instance.IsTeamMode())
                    {
                        startBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        // Outside team mode the button appears only when the quick start, guide
                        // and replay flags are all unset.
                        startBtn.gameObject.SetActive(!MonoSingleton<UI.LobbyMgr>.Instance.isQuickStart && !MonoSingleton<GuideManager>.Instance.isGuide && !MonoSingleton<ReplayManager>.Instance.isReplay);
                    }
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    jipaiBg.gameObject.SetActiveEx(false);
                    break;
                case (int)Protocol_Common.DDZcomm.RoomStatus.didringjiabing:
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(true);
                    waitingMessage.SupeiTipShow(true);
                    _jiPaiTipCard.SetActiveEx(false);
                    jipaiBg.gameObject.SetActiveEx(false);
                    break;
                case (int)Protocol_Common.DDZcomm.RoomStatus.diandizhu:
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                case (int)Protocol_Common.DDZcomm.RoomStatus.gameover:
                    if (MonoSingleton<DDZGuanEggManager>.Instance.IsTeamMode())
                    {
                        startBtn.gameObject.SetActive(false);
                        jiesuanInfoBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        startBtn.gameObject.SetActive(true);
                        jiesuanInfoBtn.gameObject.SetActive(true);
                    }
                    waitingMessage.gameObject.SetActive(false);
                    break;
                default: break;
            }
        }

        public void ShowRoomDesc()
        {
            roomDesc.gameObject.SetActive(true);
            DDZ.UI.RoomInfo roomInfo = MonoSingleton<UI.RoomMgr>.Instance.curRoomInfo;
            roomDesc.text = string.Format("{0}  底分{1}", roomInfo.name, roomInfo.roomMutil.ConvertLongNum2DisplayStrStore());
        }

        public void StartShowJiPaiAni()
        {
            StartCoroutine(SetJiPaiTipShow());
        }

        /// <summary>
        /// Sequence: for 1.5 s the hint text and the full-size card are shown, then a 0.2 s scale
        /// to 0.45 runs alongside a move to the top marker. The label is filled in only when the
        /// move finishes, so its values are read at that moment.
        /// </summary>
        IEnumerator SetJiPaiTipShow()
        {
            _jiPaiTipText.SetActiveEx(true);
            // Reset the scale and position first, so a second run does not start from the shrunk,
            // moved state left by the previous tween.
            _jiPaiTipCard.transform.localScale = Vector3.one;
            // The rank index is fengRenPeiNum modulo 13; for example, 27 gives 1, which GetPaiNum
            // shows as 2.
            _jiPaiTipCard.TryAddComponent<DDZ.UI.GuanEggCardEndgameClickable>().SetCardNumForJipai(MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum % 13);
            _jiPaiTipCard.transform.position = _jipaiCardOriginalPos;
            _jiPaiTipCard.SetActiveEx(true);
            SoundMgr.Instance.PlayVoice("guanegg_jipaichuxian");
            yield return new WaitForSeconds(1.5f);
            _jiPaiTipText.SetActiveEx(false);
            _jiPaiTipCard.transform.DOScale(new Vector3(0.45f, 0.45f, 0.45f), 0.2f);
            _jiPaiTipCard.transform.DOMove(_topJipaiPos, 0.2f).onComplete += ()=> {
                _jiPaiTipCard.SetActiveEx(false);
                jipaiText.text = $"本局打<size=30><color=#F9FF55>{GetPaiNum(MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum % 13)}</color></size>";
                beishuText.text = $"{MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.config.basemulti}倍";
                jipaiBg.SetActiveEx(true);
            };
        }

        /// <summary>
        /// Shows the final label without the animation. The multiplier comes from the manager's
        /// multi field, where the animated path uses the table config's basemulti.
        /// </summary>
        public void SetJiPaiTipShowReconnect()
        {
            jipaiText.text = $"本局打<size=30><color=#F9FF55>{GetPaiNum(MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum % 13)}</color></size>";
            beishuText.text = $"{MonoSingleton<DDZGuanEggManager>.Instance.multi}倍";
            jipaiBg.SetActiveEx(true);
        }

        /// <summary>
        /// Maps a rank index from 0 to 12 to a face: 0 is A, 1–9 become 2–10, and 10–12 are J, Q
        /// and K. Any other value, including a negative remainder from a negative input, gives an
        /// empty string.
        /// </summary>
        private string GetPaiNum(int num)
        {
            if (num == 0) return "A";
            else if (num > 0 && num < 10) return (num + 1).ToString();
            else if (num == 10) return "J";
            else if (num == 11) return "Q";
            else if (num == 12) return "K";
            else return "";
        }

        /// <summary>
        /// Registering here and unregistering in OnDisable keeps the handlers from firing while the
        /// object is inactive and avoids duplicate registration when it is enabled again.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Instance.Register(EventCommon.SUPEI_LIST_CHANGE, UpdateSupeiAndBtn);
            EventCenter.Instance.Register(EventCommon.DDZ_UPDATE_GUAN_EGG_RUCHANGKA, UpdateRuchangka);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(EventCommon.SUPEI_LIST_CHANGE, UpdateSupeiAndBtn);
            EventCenter.Instance.Unregister(EventCommon.DDZ_UPDATE_GUAN_EGG_RUCHANGKA, UpdateRuchangka);
        }

        void UpdateRuchangka()
        {
            // Re-applies the ticket tip to the start button when the ticket event fires, using the
            // same call as Awake.
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform);
        }

        /// <summary>
        /// Runs on the list-change event. It ends the waiting state by hiding the message and the
        /// settlement button, and it brings the start button back outside team mode.
        /// </summary>
        public void UpdateSupeiAndBtn()
        {
            if (waitingMessage.gameObject.activeSelf)
            {
                if (MonoSingleton<DDZGuanEggManager>.Instance.IsTeamMode())
                {
                    startBtn.gameObject.SetActive(false);
                }
                else
                {
                    startBtn.gameObject.SetActive(true);
                }
                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(false);
            }
        }

        public void HideJiPaiTipCard()
        {
            _jiPaiTipCard.SetActiveEx(false);
        }

        public void SetBrightMultipleAni(string _mult, long baseMulti)
        {
            // Unity's null check skips the effect if the component is missing or destroyed;
            // otherwise the effect is aimed at the top marker.
            if (multiEff) { multiEff.SetBrightMultipleAni(_mult, _topJipaiPos); }

            // The text update is delayed by 0.65 s and happens whether or not the effect played.
            GameCommon.DelayExecute(0.65f, (obj) => {
                beishuText.text = $"{baseMulti}倍";
            });
        }
    }
}
