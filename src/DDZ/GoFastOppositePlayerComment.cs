/*
 * Drives the opposite seat's widgets at the table: it shows and hides child objects (buchuObj,
 * renshuObj, heisanObj, the clock, the card count and jingshidengObj) and builds that seat's
 * played cards under outCardList. Awake caches the children, hides them and registers for
 * decoration events. State then arrives either as a full snapshot through UpdateByTableSeat or as
 * a change through UpdateState, and both store it in curStat. NaozhongShow, JiabeiHandler and
 * OutCardsHandler act only while curStat equals 30, though OutCardsHandler also runs for the last
 * hand when islast is set. UpdateCardsNum keeps localCardNumSave so the count voice is not
 * repeated for the same number.
 */
using System;
using System.Linq;
using DDZ.Table;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

namespace DDZ
{
    /// <summary>
    /// Awake finds every child by path, so the object needs children named outCardList, buchu,
    /// renshu, jingshideng and DisplayTrans/Clock, CardCount and ImgOperate. Its grandparent must
    /// also hold BottomParent/FxUiPos_Opposite.
    /// </summary>
    public class GoFastOppositePlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Parent of the instantiated played cards; ClearOutCards destroys all of its children.
        /// </summary>
        Transform outcardsTran;
        /// <summary>
        /// Public, but Awake replaces any value set earlier with the grandparent's
        /// BottomParent/FxUiPos_Opposite; most effects for this seat spawn under it.
        /// </summary>
        public Transform fxUiPosTran;
        GameObject buchuObj;
        GameObject renshuObj;
        GameObject naozhongObj;
        public GameObject paishuObj;
        GameObject heisanObj;
        Image heisanImg;
        GameObject jingshidengObj;
        public Text cardNumTxt;
        /// <summary>
        /// Added to the clock object and initialised in Awake rather than taken from the Inspector.
        /// </summary>
        public TableClock _tableClock;
        public TableGoFastPlayerInfo playerinfo;
        /// <summary>
        /// Last seat state stored by UpdateByTableSeat or UpdateState; several handlers return
        /// early unless it equals 30.
        /// </summary>
        int curStat;
        /// <summary>
        /// Last count seen by UpdateCardsNum, compared so that BaoPai does not repeat for an
        /// unchanged low count.
        /// </summary>
        int localCardNumSave;
        /// <summary>
        /// Set only through SetPlayerInfo. UpdateCardsNum checks it for null, but
        /// SetPlayerEliminated reads it directly.
        /// </summary>
        private GoFastPlayerInfo _playerInfo;


        void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Opposite");

            // Each lookup is chained to .gameObject, so a renamed or missing child makes Awake
            // throw before the listener is registered.
            buchuObj = transform.Find("buchu").gameObject;
            renshuObj = transform.Find("renshu").gameObject;
            naozhongObj = transform.Find("DisplayTrans/Clock").gameObject;
            // Init runs here, before any PlayCountdown call can reach the clock.
            _tableClock = naozhongObj.AddComponent<TableClock>();
            _tableClock.Init();
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            heisanObj = transform.Find("DisplayTrans/ImgOperate").gameObject;
            heisanImg = heisanObj.GetComponent<Image>();
            jingshidengObj = transform.Find("jingshideng").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();

            // Every marker starts hidden; later state calls decide what becomes visible.
            buchuObj.SetActive(false);
            naozhongObj.SetActive(false);
            paishuObj.SetActive(false);
            heisanObj.SetActive(false);
            renshuObj.SetActive(false);
            SetJingDengState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
            // Sets the card back once at start; later changes come through the UpdateMyDecoration
            // event.
            UpdateCardBack();
            // Paired with OnRemoveListener in OnDestroy so EventCenter stops calling
            // UpdateMyDecoration on a destroyed component.
            OnAddListener();
        }

        void OnDestroy()
        {
            OnRemoveListener();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(EventType.UpdateMyDecoration, UpdateMyDecoration);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventType.UpdateMyDecoration, UpdateMyDecoration);
        }

        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        public void UpdateCardBack()
        {
            // The image is looked up again on each call rather than cached. The change is skipped
            // when CardCount has no Image.
            var paishuImage = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (paishuImage != null)
            {
                TableManager.Instance.ChangeCardBg(paishuImage);
            }
        }

        /// <summary>
        /// Only C_1 turns the light on; any other value, including the default C_0, turns it off.
        /// </summary>
        public void SetJingDengState(int state = (int)TableGoFastPlayerInfo.CARDSTYLE.C_0)
        {
            jingshidengObj.SetActive(state == (int)TableGoFastPlayerInfo.CARDSTYLE.C_1);
        }

        public void SetPlayerInfo(GoFastPlayerInfo info)
        {
            _playerInfo = info;
        }

        public void HeiSanShow()
        {
            // Alpha is zeroed before activation so the object does not flash at full opacity, then
            // DOColor fades it in over 0.2 seconds.
            heisanImg.color = new Color(1, 1, 1, 0);
            heisanObj.gameObject.SetActive(true);
            heisanImg.DOColor(new Color(1, 1, 1, 1), 0.20f);
        }

        public void HeiSanHide()
        {
            heisanObj.SetActive(false);
        }

        public void JiabeiHandler(int mul)
        {
            // Ignored unless curStat is 30. Otherwise it hides heisanObj and renshuObj and stops
            // showing the clock.
            if (curStat != 30)
            {
                return;
            }
            heisanObj.SetActive(false);
            if (mul >= 2)
            {
                renshuObj.SetActive(false);
            }
            else
            {
                renshuObj.SetActive(false);
            }

            NaozhongHide();
        }

        public void JiabeiEnd()
        {
            // Unlike JiabeiHandler, this runs whatever curStat holds.
            heisanObj.SetActive(false);
            renshuObj.SetActive(false);
            heisanObj.SetActive(false);
            NaozhongHide();
        }

        public void ChongzhiHandler()
        {
            renshuObj.SetActive(false);
        }

        public void ChongzhiEndHandler()
        {
        }

        public void HideBuchu()
        {
            buchuObj.SetActive(false);
        }

        public void RenshuHandler()
        {
            renshuObj.SetActive(true);
        }

        public void SetPlayerEliminated()
        {
            // Needs SetPlayerInfo to have run first. An eliminated player's count is hidden;
            // otherwise the count is left as it is.
            if (_playerInfo.eliminated == (int)TABLE_PLAYER_ELIMINATED.YES)
            {
                SetPaishuState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
            }
        }

        public void SetPaishuState(int state)
        {
            paishuObj.gameObject.SetActive(state == (int)TableGoFastPlayerInfo.CARDSTYLE.C_1);
        }

        public void UpdateCardsNum(int num)
        {
            // With no player info the elimination check is skipped and the count is shown.
            if (_playerInfo != null)
            {
                if (_playerInfo.eliminated == (int)TABLE_PLAYER_ELIMINATED.YES)
                {
                    SetPaishuState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
                    return;
                }
            }
            SetPaishuState((int)TableGoFastPlayerInfo.CARDSTYLE.C_1);
            cardNumTxt.text = num.ToString();
            // Counts 1 and 2 light the warning. BaoPai speaks only when the count differs from the
            // last one seen: 3 then 2 speaks for 2, a second 2 stays silent, and 1 speaks again.
            // Any other count, 0 included, turns the light off and is recorded, so a later 2
            // speaks again.
            if (num > 0 && num < 3)
            {
                SetJingDengState((int)TableGoFastPlayerInfo.CARDSTYLE.C_1);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    GoFastTableVoiceHelper.BaoPai(GoFastManager.Instance.oppositeGender, num);
                }
            }
            else
            {
                localCardNumSave = num;
                SetJingDengState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
            }
        }

        public void ClearOutCards()
        {
            buchuObj.SetActive(false);
            // Destroy is deferred to the end of the frame, so childCount and the child indexes
            // stay stable through the loop. The SetActive(false) call hides each card at once.
            for (int i = 0; i < outcardsTran.childCount; i++) {
                //单个被隐藏的牌会影响其他牌的delay位置
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        public void NaozhongShow(int time)
        {
            // Only in state 30 does the clock appear; it replaces heisanObj, which is hidden.
            if (curStat != 30)
            {
                return;
            }
            heisanObj.SetActive(false);
            naozhongObj.SetActive(true);
            // Counts down from the current local time for the given time.
            _tableClock.PlayCountdown(DateTime.Now, time);
        }

        public void NaozhongHide()
        {
            naozhongObj.SetActive(false);
        }

        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M,bool islast=false)
        {
            // Outside state 30 only a last-hand call gets through.
            if (curStat != 30 && !islast)
            {
                return;
            }

            if (outcards == null||outcards.Count==0)
            {
                // An empty or null play shows buchuObj and speaks YaoBuQi. On the last hand
                // buchuObj is hidden instead and nothing is spoken.
                buchuObj.SetActive(!islast);
                if (!islast)
                {
                    GoFastTableVoiceHelper.YaoBuQi(GoFastManager.Instance.oppositeGender);
                }
            }

            //牌类型 点数 数量 
            int point = 0, num = 0;
            int type = 0;
            // On the last hand the type stays 0, so the cards use the plain sorted layout and no
            // effect plays.
            if (!islast)
            {
                type = GoFastCardHelper.GetCardType(outcards , out point, out num);
            }

            // All three layouts start from this sorted list; only some types reorder it further.
            var orderCardModules = CardCommon.GetCardListSorted(outcards);

            // These types are reordered by SortSandai and type 6 by SortShunzi; all others keep
            // the sorted order.
            if (type == 5 || type == 8 || type == 4 || type == 9 || type == 10)
            {
                List<int> cardlists = new List<int>();
                for (int i = 0; i < orderCardModules.Count; i++)
                {
                    cardlists.Add(orderCardModules[i].ServerNum);
                }
                var ccc = GoFastCardHelper.SortSandai(cardlists);
                int aaa = 0;
                // The count is cached because each Dequeue shrinks the queue. Testing ccc.Count in
                // the loop instead would stop early, for example after 3 of 6 cards.
                var ccccount = ccc.Count;
                for (int c = 0; c < ccccount; c++)
                {
                    var zz = ccc.Dequeue();
                    var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    // Each card is rebuilt from its server number on a fresh copy of the prefab
                    // placed under outcardsTran.
                    tmpcopy.AddComponent<CardEndComponent>().SetCardInfoByServerNum(zz);
                    if (!islast)
                    {
                        //用于替换动画
                        tmpcopy.transform.DOKill();
                        // The card fades from alpha 0 to 1 in 0.035 seconds while the scale tweens
                        // run.
                        CanvasGroup cg = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
                        cg.alpha = 0;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        DOTweenModuleUI.DOFade(cg, 1, 0.035f);
                        // The scale goes from 1.08 to OutCardNarrowScale in 0.035 seconds, then
                        // eases to 1 over 0.1 seconds in the completion callback.
                        tmpcopy.transform.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad)
                            .onComplete = () =>
                            {
                                tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                            };

                        Transform panel = tmpcopy.transform.Find("Panel");
                        // The starting y is captured before the tween so the return leg lands back
                        // on it, 4 units below the peak.
                        float initPosY = panel.localPosition.y;
                        float targetPosY = panel.localPosition.y + 4f;
                        // Stops earlier tweens on the panel so their end values cannot override
                        // this bounce.
                        panel.DOKill();
                        panel.DOLocalMoveY(targetPosY, 0.035f).SetEase(Ease.Linear).onComplete = () =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };
                    }
                    else
                    {
                        // Last-hand cards get the staggered row layout instead; index aaa sets the
                        // column, row and timing.
                        OneCardShowLastAni(aaa, tmpcopy.transform.Find("Panel"), cardlists.Count);
                    }

                    aaa++;
                }
            }
            else
            {
                if (type == 6)
                {
                    List<int> cardlists = new List<int>();
                    for (int i = 0; i < orderCardModules.Count; i++)
                    {
                        cardlists.Add(orderCardModules[i].ServerNum);
                    }
                    // SortShunzi's result is iterated directly, so its own order decides the
                    // left-to-right placement.
                    var ccc = GoFastCardHelper.SortShunzi(cardlists);
                    int aaa = 0;
                    foreach (var card in ccc)
                    {
                        var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                        tmpcopy.transform.LocalNormalize();
                        tmpcopy.AddComponent<CardEndComponent>().SetCardInfoByServerNum(card);
                        if (!islast)
                        {
                            tmpcopy.transform.DOKill();
                            CanvasGroup cg = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
                            cg.alpha = 0;
                            tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                            DOTweenModuleUI.DOFade(cg, 1, 0.035f);

                            tmpcopy.transform.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad)
                                .onComplete = () =>
                                {
                                    tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                                };

                            Transform panel = tmpcopy.transform.Find("Panel");
                            float initPosY = panel.localPosition.y;
                            float targetPosY = panel.localPosition.y + 4f;
                            panel.DOKill();
                            panel.DOLocalMoveY(targetPosY, 0.035f).SetEase(Ease.Linear).onComplete = () =>
                                {
                                    panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                                };
                        }
                        else
                        {
                            OneCardShowLastAni(aaa, tmpcopy.transform.Find("Panel"), cardlists.Count);
                        }
                        aaa++;
                    }
                }
                else
                {
                    // Any type without its own sorter, including the type 0 used on the last hand,
                    // uses the plain sorted order.
                    int aaa = 0;
                    foreach (var one in orderCardModules)
                    {
                        var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                        tmpcopy.transform.LocalNormalize();
                        tmpcopy.AddComponent<CardEndComponent>().SetCardInfoByServerNum(one.ServerNum);
                        if (!islast)
                        {
                            tmpcopy.transform.DOKill();
                            CanvasGroup cg = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
                            cg.alpha = 0;
                            tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                            DOTweenModuleUI.DOFade(cg, 1, 0.035f);

                            tmpcopy.transform.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad)
                                .onComplete = () =>
                                {
                                    tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                                };

                            Transform panel = tmpcopy.transform.Find("Panel");
                            float initPosY = panel.localPosition.y;
                            float targetPosY = panel.localPosition.y + 4f;
                            panel.DOKill();
                            panel.DOLocalMoveY(targetPosY, 0.035f).SetEase(Ease.Linear).onComplete = () =>
                            {
                                panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                            };
                        }
                        else
                        {
                            OneCardShowLastAni(aaa, tmpcopy.transform.Find("Panel"), orderCardModules.Count);
                        }
                        aaa++;
                    }
                }
            }


            if (islast)
            {
                // The last hand hides renshuObj and stops here, so it plays no effect and no card
                // voice.
                renshuObj.SetActive(false);
                return;
            }

            // Stays empty unless a bomb type below has its own prefab; the empty value is what
            // later lets ChuPai speak.
            string fxPath = "";
            if (type == 13)
            {
                // Bomb types 3, 5, 6, 10, 7 and 11 map to their own prefabs. Any other bomb type
                // leaves fxPath empty and takes a 2D effect below.
                int bombType=GoFastCardHelper.GetBombType(outcards, out point);
                if (bombType == 3)
                {
                    fxPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab";
                }
                else if (bombType == 5)
                {
                    fxPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab";
                }
                else if (bombType == 6)
                {
                    fxPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab";
                }
                else if (bombType == 10)
                {
                    fxPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab";
                }
                else if (bombType == 7)
                {
                    fxPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab";
                }
                else if (bombType == 11)
                {
                    fxPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab";
                }

                //炸弹
                if (fxPath == "")
                {
                    // Among bombs without a prefab, type 2 gets the rocket effect and the wangzha
                    // voice; every other type gets the generic bomb effect and sound.
                    if (bombType == 2)
                    {
                        // The FxPai parent is found one level higher up the hierarchy when
                        // IsWideScreen is false.
                        GoFastTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"));
                        SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha2"));
                    }
                    else
                    {
                        GoFastTableFxCtrl.Instance.PlayFx_PlayCardBomb2D((int)CardCommon.COMBOTYPE.COMBO_BOMB,
                            fxUiPosTran);
                        SoundMgr.Instance.PlayVoice("bomb");
                    }
                }
                else
                {
                    // Prefab-backed bombs pass the seat's gender along with the type and path.
                    GoFastTableFxCtrl.Instance.PlayFx_PlayCardBom3D(bombType, fxPath, GoFastManager.Instance.oppositeGender);
                }
            }
            else if (type == 7)
            {
                GoFastManager.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                SoundMgr.Instance.PlayVoice("liandui");
            }
            else if(type == 6)
            {
                GoFastManager.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                SoundMgr.Instance.PlayVoice("shunzi");
            }
            else if(type == 9 || type == 10)
            {
                // These two types play the plane effect on the grandparent, then the plane sound
                // and a gendered voice. oppositeGender 1 selects female; any other value selects
                // male.
                GoFastManager.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", transform.parent.parent, 3);
                SoundMgr.Instance.PlayVoice("plane");
                var gender = GoFastManager.Instance.oppositeGender == 1 ? "female" : "male";
                SoundMgr.Instance.PlayVoice($"table_voice_{gender}_card_plane-2");
            }
            else if(type == 8)
            {
                // Type 8 shares the plane effect and sound but plays no gendered voice.
                GoFastManager.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", transform.parent.parent, 3);
                SoundMgr.Instance.PlayVoice("plane");
            }

            // ChuPai speaks the cards only when no bomb prefab was chosen, so those bombs skip it,
            // while every other type, effect or not, still gets it.
            if (islast == false && string.IsNullOrEmpty(fxPath))
            {
                GoFastTableVoiceHelper.ChuPai(GoFastManager.Instance.oppositeGender, outcards);
            }

        }

        /// <summary>
        /// Rebuilds the seat from a full snapshot. curStat is set without the equality check
        /// UpdateState uses, so every call redraws the widgets.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, bool isnewround, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case (int)OPTYPE.OP_NULL:
                case (int)OPTYPE.OP_JOIN:
                case (int)OPTYPE.OP_READY:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
                    SetJingDengState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
                    playerinfo.gameObject.SetActive(true);
                    break;
                case (int)OPTYPE.OP_NORMAL:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    SetPaishuState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
                    SetJingDengState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
                    playerinfo.gameObject.SetActive(true);
                    // When it is this seat's turn, a clock runs with a fixed 10. Otherwise, if
                    // this seat played the current top card, that card is redrawn without
                    // animation.
                    if (GoFastManager.Instance.tableInfo.stat.nowop == GoFastManager.Instance.oppositeSeatId)
                    {
                        naozhongObj.SetActive(true);
                        _tableClock.PlayCountdown(DateTime.Now, 10);
                    }
                    else
                    {
                        naozhongObj.SetActive(false);
                        if (GoFastManager.Instance.tableInfo.stat.topseat == GoFastManager.Instance.oppositeSeatId)
                        {
                            // The top card is rebuilt only in sorted order, without the SortSandai
                            // or SortShunzi reordering that OutCardsHandler applies.
                            var orderCardModules = CardCommon.GetCardListSorted(GoFastManager.Instance.tableInfo.stat.topcard);
                            foreach (var one in orderCardModules)
                            {
                                var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                                tmpcopy.transform.LocalNormalize();
                                tmpcopy.AddComponent<CardEndComponent>().SetCardInfoByServerNum(one.ServerNum);
                            }
                        }
                    }
                    break;
                case (int)OPTYPE.OP_JIABEI:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
                    SetJingDengState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
                    playerinfo.gameObject.SetActive(true);
                    break;
                case (int)OPTYPE.OP_CHONGZHI:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(true);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
                    SetJingDengState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
                    playerinfo.gameObject.SetActive(true);
                    break;
            }
            // Runs after the switch for every state, including ones that no case matches.
            playerinfo.SetPlayerNormalInfo(tseat, null, Vector3.one, false);
        }

        public void UpdateState(int state)
        {
            // A repeated state does nothing, so re-sending it does not clear cards that are
            // already shown.
            if (curStat == state)
            {
                return;
            }
            curStat = state;
            switch (state)
            {
                case (int)OPTYPE.OP_NULL:
                case (int)OPTYPE.OP_JOIN:
                case (int)OPTYPE.OP_READY:
                {
                    
                        // OP_NULL keeps the played cards but hides playerinfo; OP_JOIN and
                        // OP_READY clear the cards and keep playerinfo visible.
                        if (state != (int)OPTYPE.OP_NULL)
                        {
                            ClearOutCards();
                        }
                        buchuObj.SetActive(false);
                        renshuObj.SetActive(false);
                        heisanObj.SetActive(false);
                        naozhongObj.SetActive(false);
                        SetPaishuState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
                        SetJingDengState((int)TableGoFastPlayerInfo.CARDSTYLE.C_0);
                        playerinfo.gameObject.SetActive(state!= (int)OPTYPE.OP_NULL);
                    }
                     break;
                // OP_NORMAL only records curStat; widgets then change through the per-action
                // handlers.
                case (int)OPTYPE.OP_NORMAL:
                    break;
                case (int)OPTYPE.OP_JIABEI:
                case (int)OPTYPE.OP_CHONGZHI:
                {
                    // These two states clear the table, and renshuObj stays visible only for
                    // OP_CHONGZHI. The card count and the warning light are left as they were.
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(state == (int)OPTYPE.OP_CHONGZHI);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                }
                    break;
            }
        }

        public void GameEndQuanguan()
        {
            // Loading is asynchronous, and a null result is skipped. The effect is placed under
            // the avatar and removed by DestroyByTime after 3.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("quanguan/quanguan_01.prefab", pre =>
            {
                if (pre != null)
                {
                    var obj =Instantiate(pre, playerinfo._userAvatarInfo);
                    var dt = obj.AddComponent<DestroyByTime>();
                    dt.destroyTime = 3;
                }
            });
        }

        public void GameEndBaopei()
        {
            // Works like GameEndQuanguan, but the effect goes under fxUiPosTran instead of the
            // avatar.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("baopeichongzhi/baopei_01.prefab", pre =>
            {
                if (pre != null)
                {
                    var obj =Instantiate(pre, fxUiPosTran.transform);
                    var dt = obj.AddComponent<DestroyByTime>();
                    dt.destroyTime = 3;
                }
            });
        }

        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            // Lays out last-hand cards in rows of 9, each row shifted up, with each card sliding
            // in from its column offset. Example for index 10: column 1 gives X -43.8, row 1 gives
            // Y 46.5, the slide lasts 0.16 seconds and the delay is 0.33 seconds.
            float _panelPosX = _panel.localPosition.x;
            float panelPosY = _panel.localPosition.y;
            int nums = 9;
            // The column offset is a starting point, not a final place. The x tween moves the
            // panel to its original x plus 10, then back to the original x in 0.016 seconds.
            float X = index % nums * -43.8f;
            float Y = (index / nums) * 46.5f;
            float _closeTime = 0.016f;
            // Later columns slide longer: index 0 takes 0.144 seconds and index 8 takes 0.272.
            float _inTime = 0.16f + index % nums * _closeTime - _closeTime;
            
            // The row's y offset set here is kept, because no tween moves the panel back down.
            _panel.localPosition = new Vector3(_panelPosX + X, panelPosY + Y, _panel.localPosition.z);
            // From the second row on, cards stay hidden until their row delay passes (0.33 seconds
            // per row), so rows appear one after another.
            if (index >= nums)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10, _inTime).SetEase(Ease.Linear).SetDelay((index / nums) * 0.33f)
                        .onComplete = () =>
                        {
                            _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                        };
                // This near-instant move to the row's y is only a timer: its delay matches the
                // x tween's delay, and its completion is what reveals the hidden card.
                _panel.DOLocalMoveY(panelPosY + Y, 0.01f).SetEase(Ease.Linear).SetDelay((index / nums) * 0.33f)
                    .onComplete = () =>
                    {
                        _panel.gameObject.SetActive(true);
                    };
            }
            else
            {
                // First-row cards start sliding at once, with no delay.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10, _inTime).SetEase(Ease.Linear)
                        .onComplete = () =>
                        {
                            _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                        };
            }
            
        }
    }
}
