/*
 * Controls the table's start button, waiting prompt, room description and a short floating tip.
 * Awake caches the named children and wires the start button to PaodekuaiManager.StartGame, a
 * HideMatchSettlePanel event and a click sound. OnEnable adds four EventCenter listeners and
 * OnDisable removes them, as a matched pair. UpdateStat turns table state codes into button and
 * prompt visibility. ShowNormalTip runs a fade-in and rise, then a delayed fade-out and hide, and
 * tracks the pending step in _tipTween so that a new tip can cancel the old one.
 */
using DG.Tweening;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class PDKTipComment : MonoBehaviour
    {
        public Button startBtn;                     //开始游戏
        private PromptMessage waitingMessage;       //苏佩提示
        private Text roomDesc;                      //房间说明
        GameObject normalTip;                       //普通提示
        Text normalTipTxt;
        /// <summary>
        /// The resting local position of normalTip, captured in Awake before any tween moves it;
        /// every hide path restores it.
        /// </summary>
        Vector3 normalPos;

        public int leftSeatCard = 0;            //左家剩余几张手牌
        public int rightSeatCard = 0;           //右家剩余几张手牌
        private Tween _tipTween;

        /// <summary>
        /// Unity runs Awake before OnEnable, so startBtn is set before UpdateRuchangka can be
        /// called by its listener. The children BtnStartGame, PromptMessage, RoomDesc and
        /// normalTip, the last one with a Text, must exist or these lookups throw.
        /// </summary>
        private void Awake()
        {
            startBtn = transform.Find("BtnStartGame").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<PromptMessage>();
            waitingMessage.gameObject.SetActive(false);
            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();
            normalTip = transform.Find("normalTip").gameObject;
            normalTipTxt = normalTip.GetComponent<Text>();
            normalTip.SetActive(false);
            normalPos = normalTip.transform.localPosition;
            RuChangKaMgr.Instance.TryAddTicketTip(startBtn.transform, 0);
            startBtn.onClick.AddListener(() =>
            {
                MonoSingleton<PaodekuaiManager>.Instance.StartGame();
                EventCenter.Instance.SendEvent(EventID.HideMatchSettlePanel);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });
            UpdateRoomDesc();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(EventID.FHDBStartGame, FHDBStartGame);
            EventCenter.Instance.Register(EventID.ReturnFakeTable, ReturnFakeTable);
            EventCenter.Instance.Register(EventID.UpdateSupei, UpdateSupeiAndBtn);

            EventCenter.Instance.Register(EventID.GoldBox2Info, UpdateRuchangka);

        }
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventID.FHDBStartGame, FHDBStartGame);
            EventCenter.Instance.Unregister(EventID.ReturnFakeTable, ReturnFakeTable);
            EventCenter.Instance.Unregister(EventID.UpdateSupei, UpdateSupeiAndBtn);

            EventCenter.Instance.Unregister(EventID.GoldBox2Info, UpdateRuchangka);
        }
        private void UpdateRuchangka()
        {
            RuChangKaMgr.Instance.TryAddTicketTip(startBtn.transform, 0);
        }
        //外部调用 开关
        public void UpdateBtnStartGameState(bool isActive = false)
        {
            startBtn.gameObject.SetActive(isActive);
        }
        //外部调用 开关
        public void UpdatePromptMsgState(bool isActive = true)
        {
            // Unlike StartSupeiTip, this does not activate the prompt's GameObject; it only passes
            // the flag on to SupeiTipShow.
            waitingMessage.SupeiTipShow(isActive);
        }
        private void OnEnable()
        {
            OnAddListener();
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }
        /// <summary>
        /// 返回假桌子
        /// </summary>
        private void ReturnFakeTable()
        {
            // Resets the view to state 10, then rebuilds the description with multi 0, so the
            // score comes from the room info or from tableInfo.
            UpdateStat(10);
            UpdateRoomDesc();
        }

        /// <summary>
        /// 刷新房间信息
        /// </summary>
        public void UpdateRoomDesc(long multi = 0)
        {
            // Sources are checked in order. curRoomInfo comes first, using multi when it is
            // non-zero and roomMutil when it is 0. Otherwise tableInfo supplies the name and
            // currBaseScore. If neither exists, the text stays as it was.
            if (roomDesc == null) return;
            var cinfo = DDZ.UI.RoomMgr.Instance.curRoomInfo;
            if (cinfo != null)
            {
                if (multi == 0)
                    this.roomDesc.text = string.Format("{0}  底分{1}\n只能出3带2，2连对就能打出，炸弹不能带牌", cinfo.name, GameCommon.ConvertLongNum2DisplayStrStore(cinfo.roomMutil));
                else
                    this.roomDesc.text = string.Format("{0}  底分{1}\n只能出3带2，2连对就能打出，炸弹不能带牌", cinfo.name, GameCommon.ConvertLongNum2DisplayStrStore(multi));
            }
            else
            {
                if (MonoSingleton<PaodekuaiManager>.Instance.tableInfo != null)
                {
                    this.roomDesc.text = string.Format("{0}  底分{1}\n只能出3带2，2连对就能打出，炸弹不能带牌", MonoSingleton<PaodekuaiManager>.Instance.tableInfo.roomName, GameCommon.ConvertLongNum2DisplayStrStore(MonoSingleton<PaodekuaiManager>.Instance.tableInfo.currBaseScore));
                }
            }
        }

        /// <summary>
        /// 显示房间信息
        /// </summary>
        public void ShowRoomDesc()
        {
            roomDesc.gameObject.SetActive(true);
        }

        /// <summary>
        /// Codes other than 10, 40, 18 and 20 change nothing. For 10, the button is shown only when
        /// quick start, guide and replay are all off; during a replay it stays hidden while the
        /// prompt is still cleared.
        /// </summary>
        public void UpdateStat(int stat)
        {
            switch (stat)
            {
                case 10:
                    {
                        startBtn.gameObject.SetActive(!DDZ.UI.LobbyMgr.Instance.isQuickStart
                                                      && !MonoSingleton<GuideManager>.Instance.isGuide
                                                      && !MonoSingleton<ReplayManager>.Instance.isReplay);
                        waitingMessage.gameObject.SetActive(false);
                        break;
                    }
                case 40:
                    {
                        startBtn.gameObject.SetActive(false);
                        waitingMessage.gameObject.SetActive(true);
                        waitingMessage.SupeiTipShow(true);
                        break;
                    }
                //牌局开始了，开始的按钮，苏佩提示都不用显示
                case 18:
                case 20:
                    {
                        startBtn.gameObject.SetActive(false);
                        waitingMessage.gameObject.SetActive(false);
                        break;
                    }
            }
        }

        //开启苏佩提示
        public void StartSupeiTip()
        {
            waitingMessage.gameObject.SetActive(true);
            waitingMessage.SupeiTipShow(true);
        }

        public void ShowNormalTip(string txt)
        {
            // Killing the pending tween also drops its onComplete, so an earlier tip's fade-out
            // cannot hide this one. The position reset makes the new tip rise from normalPos
            // rather than from partway up.
            if( _tipTween != null)
            {
                _tipTween.Kill();
                normalTip.SetActive(false);
                normalTip.transform.localPosition = normalPos;
            }

            // Example with normalPos.y = 100: the text fades in and rises to 110 over 0.3 s, waits
            // 1 s, fades out over 0.1 s, and at about 1.4 s is hidden and moved back to 100.
            normalTipTxt.color = new Color(1, 1, 1, 0);
            normalTipTxt.text = txt;
            normalTip.SetActive(true);
            normalTipTxt.DOColor(new Color(1, 1, 1, 1), 0.3f);
            _tipTween = normalTip.transform.DOLocalMoveY(normalPos.y + 10, 0.3f);
            _tipTween.onComplete += () =>
            {
                _tipTween = normalTipTxt.DOColor(new Color(1, 1, 1, 0), 0.1f).SetDelay(1f);
                _tipTween.onComplete += () => {
                    HideNormalTip();
                };
            };
        }

        /// <summary>
        /// This is also the last step of ShowNormalTip. It restores the position but not the alpha,
        /// which ShowNormalTip resets on its next call.
        /// </summary>
        public void HideNormalTip()
        {
            normalTip.SetActive(false);
            normalTip.transform.localPosition = normalPos;
        }

        /// <summary>
        /// Leaves the button and prompt in the same state as UpdateStat(40).
        /// </summary>
        public void FHDBStartGame()
        {
            startBtn.gameObject.SetActive(false);
            StartSupeiTip();
        }

        /// <summary>
        /// Acts only while the waiting prompt is visible and swaps it for the start button; if the
        /// prompt is already hidden, the button is left unchanged.
        /// </summary>
        public void UpdateSupeiAndBtn()
        {
            if (waitingMessage.gameObject.activeSelf)
            {
                startBtn.gameObject.SetActive(true);
                waitingMessage.gameObject.SetActive(false);
            }
        }
    }
}
