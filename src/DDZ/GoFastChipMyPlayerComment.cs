/*
 * Drives the local player's own seat on the card table. Awake finds the child objects, wires the
 * robot-cancel and pass buttons to TableMsgSender, and hides everything transient. At most one of
 * three button groups is shown at a time, and the countdown clock is moved under that group. A
 * played hand can arrive twice: OutCardsHandlerFront draws it at once from the selected hand cards
 * and sets preOutResponse, and the later server-driven OutCardsHandler reads that flag to skip a
 * second pop-in tween. Passing uses the same kind of handshake through prePassResponse. Both
 * handlers only draw while curStat, set by UpdateByTableSeat or UpdateState, is 30, unless islast
 * is true. Rank animations and pictures finish through a coroutine and an async sprite load.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.Table;
using DDZ.UI;
using DDZ;
using Spine;
using Spine.Unity;

namespace DDZ
{
    /*玩家自己的牌桌展示*/
    public class GoFastChipMyPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Seat state last set by UpdateByTableSeat or UpdateState; OutCardsHandler and
        /// OutCardsHandlerFront do nothing unless it is 30 or the call is for the last cards.
        /// </summary>
        private int curStat = 0;        //牌桌状态
        /// <summary>
        /// The "Clock" child, which also hosts the TableClock added in Awake; SetClockParent moves
        /// it under whichever button group is shown.
        /// </summary>
        private GameObject naozhongObj; //回合倒计时
        /// <summary>
        /// Parent of the button groups; ShowOp activates the one child it is given and deactivates
        /// every other child.
        /// </summary>
        private Transform ops;          //按钮集

        private GameObject renshuObj;   //报牌
        private Button tuoguanBtn;      //取消托管
        private GameObject buchuObj;    //不出

        /// <summary>
        /// Container for the played card objects; ClearOutCards hides or destroys its children, and
        /// both out-card handlers tween its alpha, scale and height.
        /// </summary>
        private Transform myOutCardsTran;
        /// <summary>
        /// Resolved in Awake from the grandparent's BottomParent/FxUiPos_My, so it depends on this
        /// object sitting two levels under that root.
        /// </summary>
        public Transform fxUiPosTran;

        /*出牌按钮集*/
        private Transform activeOp; //得燃烧的出牌按钮
        private Button activeHintBtn;
        public Button activeOutCardBtn;
        private Transform activeOpClockTrans;//【出牌按钮】倒计时锚点

        /*出牌按钮集*/
        private Transform cantAffordOp;//不出按钮
        private Button cantAffordBtn;
        private Transform cantAffordOpClockTrans;//【不出按钮】倒计时锚点

        /// <summary>
        /// Button group used when following another player's cards: pass, hint and play; only the
        /// pass button gets a listener here.
        /// </summary>
        private Transform unactiveOp;//普通出牌按钮
        private Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        private Transform unactiveOpClockTrans;//【普通出牌按钮】倒计时锚点

        /*自己牌桌显示*/
        public TableClock _tableClock;    //倒计时
        /// <summary>
        /// First TableGoFastChipPlayerInfo found among this object's children.
        /// </summary>
        public TableGoFastChipPlayerInfo playerinfo;//个人信息展示

        public Transform fxHeadUiPosTran;

        //报牌提示:播报过的本地张数(不包含服务器第一次发来的)
        private int localCardNumSave = 0;

        private GoFastPlayerInfo _playerInfo;
        /// <summary>
        /// Set when a pass is shown locally (fromFront); the next PassCardResponse with fromFront
        /// false clears it and returns, so one pass is announced only once.
        /// </summary>
        private bool prePassResponse = false;
        /// <summary>
        /// Set at the end of OutCardsHandlerFront; OutCardsHandler reads it and resets it, and
        /// skips its entry tween when it was set.
        /// </summary>
        private bool preOutResponse = false;

        /// <summary>
        /// Used for per-hand score flights through FlyScore; initialised with Init().
        /// </summary>
        private GoFastFlyScore flyScore;
        /// <summary>
        /// Used by ShowFinalWinLose; initialised with Init(true), unlike flyScore.
        /// </summary>
        private GoFastFlyScore finalWinLoseFly;

        /// <summary>
        /// Image that shows the rank picture chosen by DisplayYouPic; ResetOrderPic hides it.
        /// </summary>
        private Transform _orderPic;

        /// <summary>
        /// Lookups must come before UpdateOperateBtn and the listeners, which use the cached
        /// transforms; a missing child makes Find return null, and the GetComponent call chained on
        /// it then throws.
        /// </summary>
        private void Awake()
        {
            ops = transform.Find("OpParent");//操作按钮集
            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();//取消托管

            // The three groups are all children of ops, so ShowOp can switch between them by
            // identity.
            activeOp = ops.Find("PlayCardCanNotPassOp");
            activeHintBtn = activeOp.Find("BtnHint").GetComponent<Button>();
            activeOutCardBtn = activeOp.Find("BtnPlayCard").GetComponent<Button>();
            activeOpClockTrans = activeOp.Find("clock");

            cantAffordOp = ops.Find("CantAffordOp");
            cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
            cantAffordOpClockTrans = cantAffordOp.Find("Clock");

            unactiveOp = ops.Find("PlayCardCanPassOp");
            unactivePassBtn = unactiveOp.Find("BtnPass").GetComponent<Button>();
            unactiveHintBtn = unactiveOp.Find("BtnHint").GetComponent<Button>();
            unactiveOutCardBtn = unactiveOp.Find("BtnPlayCard").GetComponent<Button>();
            unactiveOpClockTrans = unactiveOp.Find("Clock");

            xuzhanAnim = transform.Find("DDZ_biaodekuai_fuhuo_xuzhan").gameObject;
            zaizhanAnim = transform.Find("DDZ_biaodekuai_fuhuo_Tips").gameObject;

            // The revive animations start hidden and are only toggled by ShowXuzhan, HideXuzhan
            // and ShowZaizhan.
            xuzhanAnim.SetActiveEx(false);
            zaizhanAnim.SetActiveEx(false);

            liuleAnim = transform.Find("DDZ_2024_UI_biaodeikuai_liulliul").gameObject;
            liuleAnim.SetActiveEx(false);
            // Assigns naozhongObj and adds TableClock in one expression; Init runs before any
            // PlayCountdown call.
            _tableClock = (naozhongObj = transform.Find("Clock").gameObject).AddComponent<TableClock>();
            _tableClock.Init();

            renshuObj = transform.Find("renshu").gameObject;
            buchuObj = transform.Find("buchu").gameObject;//不出

            playerinfo = GetComponentInChildren<TableGoFastChipPlayerInfo>();//个人信息展示

            /*自己出牌的牌集*/
            myOutCardsTran = transform.Find("outCardList");

            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");
            _orderPic = transform.Find("orderPic");
            // The two fly objects share a component type but are set up differently by their Init
            // arguments.
            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<GoFastFlyScore>();
            flyScore.Init();
            finalWinLoseFly = transform.Find("FlyFinalChip").gameObject.TryAddComponent<GoFastFlyScore>();
            finalWinLoseFly.Init(true);

            // The clock, card-count and pass markers start hidden until a turn or a pass turns
            // them on.
            naozhongObj.gameObject.SetActive(false);
            renshuObj.gameObject.SetActive(false);
            buchuObj.gameObject.SetActive(false);


            //取消托管
            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CancelRobot(
                    MonoSingleton<GoFastChipManager>.Instance.tableInfo.roomId,
                    MonoSingleton<GoFastChipManager>.Instance.tableInfo.tableId,
                    MonoSingleton<GoFastChipManager>.Instance.mySeatId
                );
            });
            // Stays hidden until TuoguanHandler(true) or UpdateByTableSeat sees robot == 1.
            tuoguanBtn.gameObject.SetActive(false);
            // A pass is sent as SendMsg_PlayCard with an empty card list plus ccrc;
            // PassCardResponse(true) then shows the pass locally and sets prePassResponse so the
            // server's echo is not shown again.
            unactivePassBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(),
                    MonoSingleton<GoFastChipManager>.Instance.tableInfo.roomId,
                    MonoSingleton<GoFastChipManager>.Instance.tableInfo.tableId,
                    MonoSingleton<GoFastChipManager>.Instance.mySeatId,
                    MonoSingleton<GoFastChipManager>.Instance.ccrc);
                //出牌则停止炸弹收听
                GoFastChipTableFxCtrl.Instance.PlayGoFastBombStandbyFx(false, 0);
                // fromFront is true here, so the op buttons are hidden and the pass voice plays
                // before the server answers.
                PassCardResponse(true);

            });
            // Same message and local pass as the pass button of the follow group, for the case
            // where no cards can beat the table.
            cantAffordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(),
                    MonoSingleton<GoFastChipManager>.Instance.tableInfo.roomId,
                    MonoSingleton<GoFastChipManager>.Instance.tableInfo.tableId,
                    MonoSingleton<GoFastChipManager>.Instance.mySeatId,
                    MonoSingleton<GoFastChipManager>.Instance.ccrc);
                //出牌则停止炸弹收听
                GoFastChipTableFxCtrl.Instance.PlayGoFastBombStandbyFx(false, 0);
                PassCardResponse(true);
            });
            // Restyles the button images, then registers for event 4206; OnDestroy undoes the
            // registration.
            UpdateOperateBtn();
            OnAddListener();

        }

        /// <summary>
        /// Applies a named style ("blue", "yellow", "gray", "blueBig") to each button image through
        /// TableManager.ChangeOperateBtn; BtnHintGray exists only under the lead group and has no
        /// cached field.
        /// </summary>
        private void UpdateOperateBtn()
        {
            var hintBtn = activeOp.Find("BtnHint").GetComponent<Image>();
            var prompt = activeOp.Find("BtnHintGray").GetComponent<Image>();
            var outCard = activeOp.Find("BtnPlayCard").GetComponent<Image>();
            MonoSingleton<TableManager>.Instance.
                ChangeOperateBtn(hintBtn, "blue");
            MonoSingleton<TableManager>.Instance.
                ChangeOperateBtn(outCard, "yellow");
            MonoSingleton<TableManager>.Instance.
                ChangeOperateBtn(prompt, "gray");

            var selectBtn = unactiveOp.Find("BtnPass").GetComponent<Image>();
            var hintfulBtn = unactiveOp.Find("BtnHint").GetComponent<Image>();
            var playCdBtn = unactiveOp.Find("BtnPlayCard").GetComponent<Image>();
            MonoSingleton<TableManager>.Instance.
                ChangeOperateBtn(selectBtn, "blue");
            MonoSingleton<TableManager>.Instance.
                ChangeOperateBtn(hintfulBtn, "blue");
            MonoSingleton<TableManager>.Instance.
                ChangeOperateBtn(playCdBtn, "yellow");

            var afterdBtn = cantAffordOp.Find("BtnPass").GetComponent<Image>();
            MonoSingleton<TableManager>.Instance.
                ChangeOperateBtn(afterdBtn, "blue");

            var noBtn = transform.Find("BtnCancelRobot").GetComponent<Image>();
            MonoSingleton<TableManager>.Instance.
                ChangeOperateBtn(noBtn, "blueBig");
        }

        private GameObject xuzhanAnim;
        private GameObject zaizhanAnim;
        private GameObject liuleAnim;

        /// <summary>
        /// Event 4206 refreshes the card back; it is paired with OnRemoveListener in OnDestroy so
        /// the handler is removed along with the component.
        /// </summary>
        private void OnAddListener()
        {
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }
        private void OnDestroy()
        {
            OnRemoveListener();
        }

        /// <summary>
        /// Called through event 4206 only.
        /// </summary>
        private void UpdateMyDecoration()
        {
            playerinfo.UpdateCardBack();
        }

        public void SetPlayerInfo(GoFastPlayerInfo info)
        {
            _playerInfo = info;
        }

        //显示续战
        public void ShowXuzhan(bool show)
        {
            xuzhanAnim.SetActiveEx(show);
            liuleAnim.SetActiveEx(!show);
        }

        //隐藏续战
        public void HideXuzhan()
        {
            xuzhanAnim.SetActiveEx(false);
        }

        //显示再战
        public void ShowZaizhan(bool show)
        {
            zaizhanAnim.SetActiveEx(show);
        }

        /// <summary>
        /// mode becomes a bool by mode == 1, so any other value passes false. The coroutine runs on
        /// this component, so ResetOrderPic's StopAllCoroutines also stops a score flight that is
        /// still running.
        /// </summary>
        public void FlyScore(long num, int mode, int burstCount = 0, bool win = false)
        {
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount, win));
        }

        /// <summary>
        /// Starts the flight as a separate coroutine and then yields a single frame, so a caller
        /// yielding on this does not wait for the flight to finish.
        /// </summary>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            StartCoroutine(this.finalWinLoseFly.IEFlyScore(finalWinLoseChip, false));
            yield return null;
        }

        //------------------------------------------------------------
        //停顿提牌倒计时
        public void TiChuPaiHide()
        {
            // Hides only the clock; the shown button group stays as it is.
            naozhongObj.gameObject.SetActive(false);
        }

        /*清空出牌操作*/
        public void ClearOutCards(bool isDestroy = true)
        {
            buchuObj.SetActive(false);
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                if (isDestroy)
                {
                    // Destroy takes effect at the end of the frame, so childCount stays the same
                    // during the loop and GetChild(i) stays valid.
                    GameObject.Destroy(myOutCardsTran.GetChild(i).gameObject);
                }
            }
        }

        /*玩家自己的显示*/
        public void OutCardsHandler(List<int> outcards, List<GoFastCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, bool islast = false, bool istuoguan = false)
        {
            // Server-driven display of my played cards; ignored outside state 30 unless these are
            // the last cards.
            if (curStat != 30 && islast == false)
            {
                return;
            }

            // Hides every button group, because my turn is over once cards or a pass come back.
            ShowOp(null);

            // A null or empty list means a pass and goes through PassCardResponse(false), which
            // returns early when the local pass path already handled it.
            if (outcards == null || outcards.Count == 0)
            {
                ClearOutCards(false);
                PassCardResponse(false, islast);
                return;
            }

            // Copies the flag and clears it at once, so it affects only this one server echo.
            bool hasOutCardResponse = preOutResponse;
            preOutResponse = false;
            int num, point;
            int cardType = 0;
            // Card type is worked out only for a normal manual play; for robot or last plays it
            // stays 0 until later. Example: istuoguan true and islast false gives 0, the default
            // branch lays the cards out in sorted order, no card-type effect plays, and the ChuPai
            // voice still plays further down.
            if (!istuoguan && !islast)
            {
                cardType = GoFastCardHelper.GetCardType(outcards, out num, out point);
            }
            ClearOutCards(false);
            // Sorted by CardCommon; the cases below may reorder these server numbers again for
            // display.
            List<CardInfo> list = CardCommon.GetCardListSorted(outcards);

            switch (cardType)
            {
                // These types are reordered by SortSandai before being drawn.
                case 4:
                case 5:
                case 8:
                case 9:
                case 10:
                    {
                        if (!islast)
                        {
                            List<int> sortedCards = new List<int>();
                            for (int j = 0; j < list.Count; j++)
                            {
                                sortedCards.Add(list[j].ServerNum);
                            }

                            // The foreach reads the queue without dequeuing it.
                            Queue<int> sortedQueue = GoFastCardHelper.SortSandai(sortedCards);

                            foreach (int cardNum in sortedQueue)
                            {
                                // Each card is a new instance under the container, normalised
                                // locally, given its face from the server number and activated.
                                GameObject card = Instantiate(_cardPrefab_M, myOutCardsTran);
                                card.transform.LocalNormalize();
                                card.AddComponent<CardEndComponent>().SetCardInfoByServerNum(cardNum);
                                card.SetActiveEx(true);
                            }
                        }
                        else
                        {
                            foreach (CardInfo info in list)
                            {
                                GameObject card = Instantiate(_cardPrefab_M, myOutCardsTran);
                                card.transform.LocalNormalize();
                                card.AddComponent<CardEndComponent>().SetCardInfoByServerNum(info.ServerNum);
                                card.SetActiveEx(true);
                            }
                        }

                        break;
                    }
                // This type is drawn in SortShunzi order.
                case 6:
                    {
                        List<int> sortedCards = new List<int>();
                        for (int j = 0; j < list.Count; j++)
                        {
                            sortedCards.Add(list[j].ServerNum);
                        }

                        Queue<int> sortedShunzi = GoFastCardHelper.SortShunzi(sortedCards);
                        foreach (int serverNum in sortedShunzi)
                        {
                            GameObject card = Instantiate(_cardPrefab_M, myOutCardsTran);
                            card.transform.LocalNormalize();
                            card.AddComponent<CardEndComponent>().SetCardInfoByServerNum(serverNum);
                            card.SetActiveEx(true);
                        }
                        break;
                    }
                // Any other type, including 0, is drawn in CardCommon's sorted order.
                default:
                    {
                        foreach (CardInfo info in list)
                        {
                            GameObject card = Instantiate(_cardPrefab_M, myOutCardsTran);
                            card.transform.LocalNormalize();
                            card.AddComponent<CardEndComponent>().SetCardInfoByServerNum(info.ServerNum);
                            card.SetActiveEx(true);
                        }
                        break;
                    }
            }

            // Runs only when OutCardsHandlerFront has not already animated this play. The
            // container fades from 0 to 1 over 0.035 s, goes from 1.08 scale to OutCardNarrowScale
            // in 0.035 s and then back to 1 in 0.1 s, and rises 4 units in 0.035 s before
            // returning in 0.1 s.
            if (!hasOutCardResponse)
            {
                // Stops tweens still running on the container so they do not compete with the new
                // ones.
                myOutCardsTran.DOKill();
                CanvasGroup canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(myOutCardsTran.gameObject);
                canvasGroup.alpha = 0;
                myOutCardsTran.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                canvasGroup.DOFade(1, 0.035f);

                myOutCardsTran.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f)
                    .SetEase(Ease.OutQuad)
                    .OnComplete(() =>
                    {
                        myOutCardsTran.DOScale(Vector3.one, 0.1f)
                            .SetEase(Ease.OutQuad);
                    });
                // The start height is captured before the rise, so the return tween can land on
                // it.
                float initPosY = myOutCardsTran.transform.localPosition.y;
                float tarPos = myOutCardsTran.transform.localPosition.y + 4;
                myOutCardsTran.DOLocalMoveY(tarPos, 0.035f, false)
                    .SetEase(Ease.Linear)
                    .onComplete = () =>
                    {
                        myOutCardsTran.DOLocalMoveY(initPosY, 0.1f, false)
                            .SetEase(Ease.Linear);
                    };
                // Forces a layout pass so the new cards are positioned this frame.
                LayoutRebuilder.ForceRebuildLayoutImmediate(canvasGroup.GetComponent<RectTransform>());
            }

            // The last cards replace the card-count marker.
            if (islast)
            {
                renshuObj.SetActive(false);
            }

            // For the last cards the type is worked out only now, after layout, so they are drawn
            // in plain sorted order but still get card-type effects below.
            if (islast)
                cardType = GoFastCardHelper.GetCardType(outcards, out num, out point);


            /*牌型特效*/
            string bombPrefabPath = "";
            // Type 13 is passed to GetBombType, and bomb types 3, 5, 6, 10, 7 and 11 each pick a
            // 3D effect prefab; any other bomb type leaves the path empty.
            if (cardType == 13)
            {
                int bombType = GoFastCardHelper.GetBombType(outcards, out num);
                switch (bombType)
                {
                    case 3:
                        {
                            bombPrefabPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab";
                            break;
                        }
                    case 5:
                        {
                            bombPrefabPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab";
                            break;
                        }
                    case 6:
                        {
                            bombPrefabPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab";
                            break;
                        }
                    case 10:
                        {
                            bombPrefabPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab";
                            break;
                        }
                    case 7:
                        {
                            bombPrefabPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab";
                            break;
                        }
                    case 11:
                        {
                            bombPrefabPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab";
                            break;
                        }
                }

                // With no prefab path, bomb type 2 plays the voiceWangzha2 voice and the rocket
                // effect at BottomParent/FxPai; every other bomb type plays effect 1001 and the
                // "bomb" sound.
                if (string.IsNullOrEmpty(bombPrefabPath))
                {
                    if (bombType == 2)
                    {
                        SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha2", true));
                        GoFastChipTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, transform.parent.parent.Find("BottomParent/FxPai"), true);
                    }
                    else
                    {
                        GoFastChipTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, fxUiPosTran);//搞个火箭和炸弹
                        SoundMgr.Instance.PlayVoice("bomb");
                    }
                }
                else
                {
                    Transform bombParent = transform.parent.parent.Find("EffectPool/BombParentLeft");
                    // Plays the prefab-based bomb effect with the bomb type and my gender.
                    GoFastChipTableFxCtrl.Instance.PlayFx_PlayCardBom3D(bombType, bombPrefabPath, MonoSingleton<GoFastChipManager>.Instance.myGender);
                }
            }
            else if (cardType == 7)
            {
                // Types 7 and 6 play their effect at fxUiPosTran with their own sound.
                MonoSingleton<GoFastChipManager>.Instance.PlayFx("LianduiEff/Liandui.prefab",
                    fxUiPosTran, 3);
                SoundMgr.Instance.PlayVoice("liandui");
            }
            else if (cardType == 6)
            {
                MonoSingleton<GoFastChipManager>.Instance.PlayFx("ShunziEff/ShunZi.prefab",
                    fxUiPosTran, 3);
                SoundMgr.Instance.PlayVoice("shunzi");
            }
            else if (cardType == 9 ||
                cardType == 10)
            {
                // Types 9 and 10 play the effect on the grandparent, plus a gendered voice:
                // myGender 1 picks "female" and any other value picks "male".
                MonoSingleton<GoFastChipManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab",
                    transform.parent.parent, 3);

                SoundMgr.Instance.PlayVoice("plane");
                string gender = MonoSingleton<GoFastChipManager>.Instance.myGender == 1 ? "female" : "male";
                SoundMgr.Instance.PlayVoice(string.Format("table_voice_{0}_card_plane-2", gender));
            }
            else if (cardType == 8)
            {
                // Type 8 gets the same effect and sound as 9 and 10 but no gendered voice.
                MonoSingleton<GoFastChipManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab",
                    transform.parent.parent, 3);

                SoundMgr.Instance.PlayVoice("plane");
            }

            // The spoken card call is skipped for last cards and for bombs that found a prefab
            // path; bomb type 2 and unmatched bomb types still get it.
            if (!islast && string.IsNullOrEmpty(bombPrefabPath))
                GoFastTableVoiceHelper.ChuPai(MonoSingleton<GoFastChipManager>.Instance.myGender, outcards);

        }

        /*玩家自己的显示*/
        public void OutCardsHandlerFront(List<int> outcards, List<GoFastCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, bool islast = false, bool istuoguan = false)
        {
            if (curStat != 30 && islast == false)
            {
                return;
            }

            ShowOp(null);

            // Old out-cards are destroyed here, while the server path only hides them.
            ClearOutCards(true);

            int num, point;
            int cardType = 0;
            if (!istuoguan && !islast)
            {
                cardType = GoFastCardHelper.GetCardType(outcards, out num, out point);
            }
            List<CardInfo> list = CardCommon.GetCardListSorted(outcards);

            switch (cardType)
            {
                case 4:
                case 5:
                case 8:
                case 9:
                case 10:
                    {
                        if (!islast)
                        {
                            List<int> sortedCards = new List<int>();
                            for (int j = 0; j < list.Count; j++)
                            {
                                sortedCards.Add(list[j].ServerNum);
                            }

                            Queue<int> sortedQueue = GoFastCardHelper.SortSandai(sortedCards);
                            // Count is read once because each Dequeue shrinks the queue.
                            int count = sortedQueue.Count;

                            for (int j = 0; j < count; j++)
                            {
                                int serverNum = sortedQueue.Dequeue();
                                foreach (GoFastCardEndgameClickable current3 in mycardslist)
                                {
                                    // A hand card must be active and selected to match here; it is
                                    // deselected and hidden as it is moved to the table.
                                    if (serverNum == current3.cardnum && current3.gameObject.activeSelf && current3.IsSelected())
                                    {
                                        GameObject card = Instantiate(_cardPrefab_M, myOutCardsTran);
                                        card.transform.LocalNormalize();
                                        card.AddComponent<CardEndComponent>().SetCardInfoByServerNum(serverNum);
                                        current3.SetSelected(false);
                                        current3.gameObject.SetActive(false);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (CardInfo each in list)
                            {
                                foreach (GoFastCardEndgameClickable current3 in mycardslist)
                                {
                                    if (each.ServerNum == current3.cardnum && current3.gameObject.activeSelf)
                                    {
                                        if (islast || istuoguan || current3.IsSelected())
                                        {
                                            GameObject card = Instantiate(_cardPrefab_M, myOutCardsTran);
                                            card.transform.LocalNormalize();
                                            card.AddComponent<CardEndComponent>().SetCardInfoByServerNum(each.ServerNum);
                                            current3.gameObject.SetActive(false);
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    }
                case 6:
                    {
                        List<int> sortedCards = new List<int>();
                        for (int j = 0; j < list.Count; j++)
                        {
                            sortedCards.Add(list[j].ServerNum);
                        }

                        Queue<int> sortedShunzi = GoFastCardHelper.SortShunzi(sortedCards);
                        foreach (int current in sortedShunzi)
                        {
                            foreach (GoFastCardEndgameClickable current3 in mycardslist)
                            {
                                // Here too a hand card must be active and selected; it is hidden
                                // but not deselected.
                                if (current == current3.cardnum && current3.gameObject.activeSelf && current3.IsSelected())
                                {
                                    GameObject card = Instantiate(_cardPrefab_M, myOutCardsTran);
                                    card.transform.LocalNormalize();
                                    card.AddComponent<CardEndComponent>().SetCardInfoByServerNum(current);
                                    current3.gameObject.SetActive(false);
                                    break;
                                }
                            }
                        }

                        break;
                    }
                default:
                    {
                        foreach (CardInfo each in list)
                        {
                            foreach (GoFastCardEndgameClickable current3 in mycardslist)
                            {
                                if (each.ServerNum == current3.cardnum && current3.gameObject.activeSelf)
                                {
                                    // Robot and last plays take matching hand cards whether they
                                    // are selected or not; a manual play needs the selection.
                                    if (islast || istuoguan || current3.IsSelected())
                                    {
                                        GameObject card = Instantiate(_cardPrefab_M, myOutCardsTran);
                                        card.transform.LocalNormalize();
                                        card.AddComponent<CardEndComponent>().SetCardInfoByServerNum(each.ServerNum);
                                        current3.gameObject.SetActive(false);
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    }
            }

            // Always runs the same pop-in tween as OutCardsHandler, without the forced layout
            // rebuild.
            myOutCardsTran.DOKill();
            CanvasGroup canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(myOutCardsTran.gameObject);
            canvasGroup.alpha = 0;
            myOutCardsTran.localScale = new Vector3(1.08f, 1.08f, 1.08f);
            canvasGroup.DOFade(1, 0.035f);

            myOutCardsTran.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f)
                .SetEase(Ease.OutQuad)
                .OnComplete(() =>
                {
                    myOutCardsTran.DOScale(Vector3.one, 0.1f)
                        .SetEase(Ease.OutQuad);
                });
            float initPosY = myOutCardsTran.transform.localPosition.y;
            float tarPos = myOutCardsTran.transform.localPosition.y + 4;
            myOutCardsTran.DOLocalMoveY(tarPos, 0.035f, false)
                .SetEase(Ease.Linear)
                .onComplete = () =>
                {
                    myOutCardsTran.DOLocalMoveY(initPosY, 0.1f, false)
                        .SetEase(Ease.Linear);
                };

            if (islast)
            {
                renshuObj.SetActive(false);
            }

            if (islast)
                cardType = GoFastCardHelper.GetCardType(outcards, out num, out point);

            if (cardType == 13)
            {
                GoFastCardHelper.GetBombType(outcards, out num);
            }

            // Tells the coming OutCardsHandler call that this play is already drawn and animated.
            preOutResponse = true;
        }

        /*过牌显示*/
        public void PassCardResponse(bool fromFront, bool isLast = false)
        {
            if ((fromFront == false) && prePassResponse)
            {
                prePassResponse = false;
                return;
            }

            /*取消出牌操作*/

            if (fromFront)
                ShowOp(null);

            // The pass marker and voice are used only for normal passes; when isLast is true the
            // marker is hidden and no voice plays.
            buchuObj.SetActive(!isLast);

            if (!isLast)
            {
                GoFastTableVoiceHelper.YaoBuQi(MonoSingleton<GoFastChipManager>.Instance.myGender);
            }

            if (fromFront)
            {
                prePassResponse = true;
            }
        }

        //------------------------------------------------------------
        /*托管显示*/
        public void TuoguanHandler(bool tuoguan)
        {
            if (tuoguan)
            {
                tuoguanBtn.gameObject.SetActive(true);
            }
            else
            {
                tuoguanBtn.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Loads the effect asynchronously and puts it under the avatar for 3 seconds through
        /// DestroyByTime; nothing is shown if the load returns null.
        /// </summary>
        public void GameEndQuanguan()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("quanguan/quanguan_01.prefab", (pre) =>
            {
                if (pre != null)
                {
                    var prefab = GameObject.Instantiate(pre, playerinfo._userAvatarInfo);
                    var destory = prefab.AddComponent<DestroyByTime>();
                    destory.destroyTime = 3f;
                }
            });
        }
        /*设置信息*/
        public void UpdateByTableSeat(DDZ.Table.TableSeat tseat, TableStat tablestat, bool isnewround, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case 0:
                case 10:
                case 20:
                case 30:
                    {
                        liuleAnim.SetActiveEx(false);
                        // On my turn the old out-cards are cleared and the buttons and clock start
                        // with a fixed selfOpTime of 5.
                        if (tablestat.nowop == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
                        {
                            ClearOutCards();
                            OpreateNextCard(isnewround, 5, tablestat.canCatchCards);
                        }
                        else
                        {
                            tuoguanBtn.gameObject.SetActive(tseat.robot == 1);
                            naozhongObj.gameObject.SetActive(false);
                            ClearOutCards();
                            if (!isnewround && MonoSingleton<GoFastChipManager>.Instance.tableInfo.stat.topseat == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
                            {
                                List<CardInfo> list = CardCommon.GetCardListSorted(MonoSingleton<GoFastChipManager>.Instance.tableInfo.stat.topcard);
                                for (int i = 0; i < list.Count; i++)
                                {
                                    GameObject card = Instantiate(_cardPrefab_M, myOutCardsTran);
                                    card.transform.LocalNormalize();
                                    card.AddComponent<CardEndComponent>().SetCardInfoByServerNum(list[i].ServerNum);
                                }
                            }
                            playerinfo.SetMyPlayerNormalInfo(true);
                            renshuObj.gameObject.SetActive(false);
                            buchuObj.gameObject.SetActive(false);
                        }
                        break;
                    }
                // Both end states remove the robot button, clock, out-cards and pass marker.
                case 40:
                case 50:
                    {
                        tuoguanBtn.gameObject.SetActive(false);
                        naozhongObj.gameObject.SetActive(false);
                        ClearOutCards();
                        playerinfo.SetMyPlayerNormalInfo(true);
                        buchuObj.gameObject.SetActive(false);
                        break;
                    }
            }
            // Runs for every state, including ones the switch does not handle.
            playerinfo.SetPlayerNormalInfo(tseat, null, Vector3.one, false, false);
        }

        /*更新状态*/
        public void UpdateState(int state)
        {
            if (curStat == state)
            {
                return;
            }
            curStat = state;
            switch (state)
            {
                case 0:
                case 10:
                case 20:
                    {
                        ShowOp(null);
                        ClearOutCards();
                        renshuObj.gameObject.SetActive(false);
                        buchuObj.gameObject.SetActive(false);
                        liuleAnim.SetActiveEx(false);
                        break;
                    }
                case 40:
                case 50:
                    {
                        //每次牌型结束时清除我的操作
                        ShowOp(null);
                        tuoguanBtn.gameObject.SetActive(false);
                        naozhongObj.gameObject.SetActive(false);
                        ClearOutCards();
                        buchuObj.gameObject.SetActive(false);
                        break;
                    }
            }
        }

        /*报牌嘻嘻*/
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                //防止切后台后报牌
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string path = TableVoiceHelper.BaoPai(MonoSingleton<GoFastChipManager>.Instance.myGender, num);
                    if (path != null)
                    {
                        SoundMgr.Instance.PlayVoice(path);
                    }
                }
            }
            else
            {
                // Counts outside 1..2 are saved too, which re-arms the next 1 or 2.
                localCardNumSave = num;
            }
        }

        /*开始操作*/
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
        {
            if (newRound)
            {//新的一轮出牌,只能点击出牌、提示和不要
                ShowOp(activeOp);
                SetClockParent(activeOpClockTrans);
            }
            else
            {
                // When canCatchCards is 0 only the pass group is offered, and UI_TABLE_CANT_AFFORD
                // is sent to the UI.
                if (canCatchCards == 0)
                {//无法接牌,只能点击不要
                    ShowOp(cantAffordOp);
                    SetClockParent(cantAffordOpClockTrans);

                    //在客户端弹出提示 + 通知前端禁用牌
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
                }
                else
                {
                    ShowOp(unactiveOp);
                    SetClockParent(unactiveOpClockTrans);
                }
            }


            _tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /*操作按钮显示*/
        public void ShowOp(Transform curOp)
        {
            for (int i = 0; i < ops.childCount; i++)
            {
                if (curOp == ops.GetChild(i))
                {
                    ops.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    ops.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /*修改倒计时的锚点*/
        private void SetClockParent(Transform parent)
        {
            parent.gameObject.SetActiveEx(true);
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);
            float posY = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, posY, 0);
        }

        /// <summary>
        /// Remembered by ShowTouYouAni so ResetOrderPic can destroy whatever was spawned under it.
        /// </summary>
        public Transform touyouParent;
        /// <summary>
        /// Rank 0 shows nothing. For other ranks the flag is set before the coroutine runs.
        /// </summary>
        public void ShowTouYouAni(GameObject go, GameObject dabaichui, Transform goParent, int rank)
        {
            if (rank == 0)
            {//大白釉
                return;
            }
            _hadSetOrderPic = true;
            touyouParent = goParent;
            StartCoroutine(BeginShowTouYouAni(go, goParent, rank));
        }

        /// <summary>
        /// Spawns the rank animation, plays clip 1, 2 or (for any other rank) 3 with a gendered
        /// voice, waits 2 seconds, then shrinks it and moves it onto _orderPic over 0.3 s. When the
        /// move ends it is destroyed and the rank picture is shown. Example: rank 4 plays the
        /// sanyou clip and then DisplayYouPic(4) loads mo_you.
        /// </summary>
        IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent, int rank)
        {
            if (go == null || goParent == null)
            {
                yield break;
            }
            GameObject t = null;
            t = GameObject.Instantiate(go, goParent);
            t.SetActiveEx(true);
            var skeleton = t.GetComponent<SkeletonGraphic>();
            if (skeleton != null)
            {
                string animationName = "";
                if (rank == 1)
                    animationName = "GD_paizhuo_touyou_Animation";
                else if (rank == 2)
                {
                    animationName = "GD_paizhuo_eryou_Animation";
                }
                else
                {
                    animationName = "GD_paizhuo_sanyou_Animation";
                }
                skeleton.AnimationState.SetAnimation(0, animationName, false);
            }
            SoundMgr.Instance.PlayVoice(MonoSingleton<GoFastChipManager>.Instance.GetYouVoiceName(MonoSingleton<GoFastChipManager>.Instance.myGender, rank));
            yield return new WaitForSeconds(2);
            t.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.3f);
            t.transform.DOMove(_orderPic.position, 0.3f).onComplete = () =>
            {
                Destroy(t);
                if (_orderPic != null)
                {
                    DisplayYouPic(rank);
                }
            };
        }

        public void DisplayYouPic(int order)
        {
            // Only ranks 1 to 4 show a picture; 4 keeps the default mo_you path.
            if (order < 1 || order > 4)
            {
                return;
            }

            string path = "guan_egg_head_mo_you.png";
            if (order == 1)
            {
                path = "guan_egg_head_tou_you.png";
            }
            else if (order == 2)
            {
                path = "guan_egg_head_er_you.png";
            }
            else if (order == 3)
            {
                path = "guan_egg_head_san_you.png";
            }

            path = "UI/Atlas/guanegg/" + path;
            // The sprite arrives asynchronously; the callback does nothing if _orderPic or the
            // loaded object is null, and reassigns the sprite only when it differs.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
            {
                if (_orderPic == null || obj == null)
                {
                    return;
                }

                Sprite tempSprite = obj as Sprite;
                if (_orderPic.GetComponent<Image>().sprite != tempSprite)
                {
                    _orderPic.GetComponent<Image>().sprite = tempSprite;
                }

                _orderPic.gameObject.SetActiveEx(true);
            });

            // The flag is set at once, before the sprite has loaded.
            _hadSetOrderPic = true;
        }

        //只要调用了此方法，结算之后就不显示所有人头游图标，除非游戏结束
        public void ResetOrderPic()
        {
            // Stops pending rank coroutines so they cannot place a picture after the reset. It
            // also stops every other coroutine on this component, such as score flights.
            StopAllCoroutines();
            if (touyouParent != null)
            {
                // Walks backwards so destroying children does not disturb the indices still to be
                // visited.
                for (int i = touyouParent.childCount - 1; i >= 0; --i)
                {
                    Destroy(touyouParent.GetChild(i).gameObject);
                }
            }
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }

        //头游标记(已标记就不进行头游二游三游特效播放了)
        private bool _hadSetOrderPic = false;

    }
}
