/*
 * Drives one side seat's part of a card-table UI. Awake looks up the child widgets once; table
 * code then pushes seat state, remaining card count, played cards and end-of-game effects into the
 * public methods. The last seat state is cached in curStat, and the clock, doubling and card-play
 * handlers act only while it is 30, so UpdateByTableSeat or UpdateState must run first.
 * OutCardsHandler builds card objects from a prefab under outCardList, orders and animates them by
 * the card type from GoFastCardHelper, then picks effects and voices. ClearOutCards destroys those
 * objects and restores the list's saved position.
 */
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GoFastLeftPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Parent of the played-card objects that OutCardsHandler and UpdateByTableSeat instantiate
        /// and ClearOutCards destroys.
        /// </summary>
        private Transform outcardsTran;
        // 特效位置
        public Transform fxUiPosTran;
        private GameObject buchuObj;
        private GameObject renshuObj;
        private GameObject naozhongObj;
        public GameObject paishuObj;
        private GameObject heisanObj;
        private Image heisanImg;
        private GameObject jingshidengObj;
        public Text cardNumTxt;
        // 时钟
        public TableClock _tableClock;
        public TableGoFastPlayerInfo playerinfo;
        /// <summary>
        /// Last seat state received; starts at 0, and the gated handlers compare it with 30.
        /// </summary>
        private int curStat;
        // 剩余牌数
        private int localCardNumSave;
        private GoFastPlayerInfo _playerInfo;
        /// <summary>
        /// Anchored position of outCardList captured in Awake; ResetOutCardsTrans returns to it
        /// after OutCardsTransChangePosOnJieSuan moves the list.
        /// </summary>
        private Vector2 outcardsTranStartPos;
        
        private void Awake()
        {
            // Every Find here expects the child path to exist; a missing child gives null, and the
            // following .gameObject or GetComponent access throws.
            outcardsTran = transform.Find("outCardList");
            outcardsTranStartPos = outcardsTran.GetComponent<RectTransform>().anchoredPosition;
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Left");
            buchuObj = transform.Find("buchu").gameObject;
            renshuObj = transform.Find("renshu").gameObject;
            naozhongObj = transform.Find("DisplayTrans/Clock").gameObject;
            // The clock component is added at runtime rather than found, so each instance gets
            // exactly one created and initialised here.
            _tableClock = naozhongObj.AddComponent<TableClock>();
            _tableClock.Init();
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            heisanObj = transform.Find("DisplayTrans/ImgOperate").gameObject;
            heisanImg = heisanObj.GetComponent<Image>();
            jingshidengObj = transform.Find("jingshideng").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            // All status widgets start hidden; later state updates turn on only the ones they
            // need.
            buchuObj.SetActive(false);
            naozhongObj.SetActive(false);
            paishuObj.SetActive(false);
            heisanObj.SetActive(false);
            renshuObj.SetActive(false);
            // Must come after jingshidengObj is assigned, because it toggles that object.
            SetJingDengState();
            UpdateCardBack();
            OnAddListener();
        }

        private void OnDestroy()
        {
            // Pairs with the registration in OnAddListener so the handler is removed when this
            // object is destroyed.
            OnRemoveListener();
        }
        
        /// <summary>
        /// 添加移除监听
        /// </summary>
        private void OnAddListener()
        {
            EventCenter.Instance.Register(EventType.UpdateMyDecoration, UpdateMyDecoration);
        }
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventType.UpdateMyDecoration, UpdateMyDecoration);
        }

        /// <summary>
        /// Event callback for a decoration change; it re-applies the card back through
        /// UpdateCardBack.
        /// </summary>
        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// 更新牌背
        /// </summary>
        public void UpdateCardBack()
        {
            // Looks the CardCount image up again instead of reusing paishuObj, then lets
            // TableManager apply the current card back to it.
            var cardBg = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (cardBg != null)
            {
                TableManager.Instance.ChangeCardBg(cardBg);
            }
        }
        
        #region HeiSan

        public void HeiSanShow()
        {
            // Starts fully transparent and fades to opaque over 0.2 s, so the image appears
            // gradually instead of popping in.
            heisanImg.color = new Color(1,1,1, 0);
            heisanObj.gameObject.SetActive(true);
            heisanImg.DOColor(new Color(1, 1, 1, 1), 0.2f);
        }

        public void HeiSanHide()
        {
            heisanObj.SetActive(false);
        }
        #endregion

        public void HideBuchu()
        {
            buchuObj.SetActive(false);
        }

        /// <summary>
        /// Stores the info that SetPlayerEliminated and UpdateCardsNum read for the eliminated
        /// flag.
        /// </summary>
        public void SetPlayerInfo(GoFastPlayerInfo info)
        {
            _playerInfo = info;
        }

        // state: 0,1 表示 关，开
        public void SetPaishuState(int state)
        {
            // Only 1 shows the count; 0 or any other value hides it.
            paishuObj.gameObject.SetActive(state == 1);
        }

        /// <summary>
        /// 处理加倍
        /// mul >= 2 加倍！
        /// </summary>
        /// <param name="mul"></param>
        public void JiabeiHandler(int mul)
        {
            // Ignored unless the cached state is 30, so a late call in another state does not
            // change the widgets.
            if (curStat != 30) return;
            heisanObj.SetActive(false);
            if (mul >= 2)
                renshuObj.SetActive(false);
            else
            {
                renshuObj.SetActive(false);
            }

            NaozhongHide();
        }

        /// <summary>
        /// Unlike JiabeiHandler, this has no state check and always hides the widgets and the
        /// clock.
        /// </summary>
        public void JiabeiEnd()
        {
            heisanObj.SetActive(false);
            renshuObj.SetActive(false);
            heisanObj.SetActive(false);
            NaozhongHide();
        }

        /// <summary>
        /// 处理重置
        /// </summary>
        public void ChongzhiHandler()
        {
            renshuObj.SetActive(false);
        }

        public void ChongzhiEndHandler()
        {
        }

        public void RenshuHandler()
        {
            renshuObj.SetActive(true);
        }
        
        /// <summary>
        /// 显示玩家的状态 1:淘汰 出局
        /// </summary>
        public void SetPlayerEliminated()
        {
            // Reads _playerInfo directly, so SetPlayerInfo must have been called first.
            if(_playerInfo.eliminated == 1)
                SetPaishuState(0);
        }

        /// <summary>
        /// 更新剩余牌数
        /// </summary>
        /// <param name="num"></param>
        public void UpdateCardsNum(int num)
        {
            // An eliminated player never shows a count; the check tolerates SetPlayerInfo not
            // having been called yet.
            if (_playerInfo != null && _playerInfo.eliminated == 1)
            {
                SetPaishuState(0);
                return;
            }
            SetPaishuState(1);
            cardNumTxt.text = num.ToString();
            // Counts 1 and 2 turn on the warning light. Example: 2 arriving while the saved count
            // is 5 saves 2 and plays the report voice; a second 2 plays nothing; then 5 or 0 saves
            // the value and turns the light off.
            if (num > 0 && num < 3)
            {
                SetJingDengState(1);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    GoFastTableVoiceHelper.BaoPai(GoFastManager.Instance.leftGender, num);
                }
            }
            else
            {
                localCardNumSave = num;
                SetJingDengState(0);
            }
        }

        /// <summary>
        /// Defaults to 0, so the parameterless call in Awake hides the light.
        /// </summary>
        public void SetJingDengState(int state = 0)
        {
            jingshidengObj.SetActive(state == 1);
        }

        public void ResetOutCardsTrans()
        {
            outcardsTran.GetComponent<RectTransform>().anchoredPosition = outcardsTranStartPos;
        }

        /// <summary>
        /// Hides the card count and moves the played cards to a fixed spot; the move stays until
        /// ResetOutCardsTrans or ClearOutCards runs.
        /// </summary>
        public void OutCardsTransChangePosOnJieSuan()
        {
            paishuObj.SetActive(false);
            outcardsTran.GetComponent<RectTransform>().anchoredPosition = new Vector2(-118f, -44f);
        }
        
        
        public void ClearOutCards()
        {
            ResetOutCardsTrans();
            buchuObj.SetActive(false);
            // Unity's Destroy takes effect at the end of the frame, so childCount and the indices
            // stay stable while looping; deactivating first hides each card at once.
            for (var i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 闹钟提示；显示倒计时
        /// </summary>
        public void NaozhongShow(int time)
        {
            // The countdown starts from the current time for the given duration, and only while
            // the cached state is 30.
            if (curStat != 30) return;
            heisanObj.SetActive(false);
            naozhongObj.SetActive(true);
            _tableClock.PlayCountdown(System.DateTime.Now, time);
        }


        public void NaozhongHide()
        {
            naozhongObj.SetActive(false);
        }


        /// <summary>
        /// 出牌、不出牌显示以及牌类型特效
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, bool islast = false)
        {
            // A replayed last hand (islast) bypasses the state check; a normal play needs state
            // 30.
            if (curStat != 30 && !islast) return;
            // An empty or null play shows the pass marker and its voice, but only for a live play;
            // with islast the marker is hidden.
            if ((outcards == null || outcards.Count == 0))
            {
                buchuObj.SetActive(!islast);//显示不出
                if (!islast)
                {
                    GoFastTableVoiceHelper.YaoBuQi(GoFastManager.Instance.leftGender);
                }
            }
            int kingtype = 0;
            int cardtype = 0;
            // With islast the type is never computed, so cardtype stays 0 and the cards go through
            // the final generic branch in sorted order.
            if (!islast)
            {
                cardtype = GoFastCardHelper.GetCardType(outcards, out kingtype, out _);
            }
            List<CardInfo> cardlistsorted = CardCommon.GetCardListSorted(outcards);
            // These types are reordered by SortSandai before display, and type 6 by SortShunzi;
            // all others keep CardCommon's sorted order.
            if (cardtype == 4 
                || cardtype == 5
                || cardtype == 8
                || cardtype == 9
                || cardtype == 10)
            {
                List<int> tmpsc = new List<int>();
                for (var i = 0; i < cardlistsorted.Count; i++)
                {
                    tmpsc.Add(cardlistsorted[i].ServerNum);
                }

                var tmpsdtype = GoFastCardHelper.SortSandai(tmpsc);

                int index = 0;
                // The count is read once before the loop because each Dequeue shrinks the queue;
                // using its Count in the condition would stop early.
                int inum = tmpsdtype.Count;
                for (int k = 0; k < inum; k++)
                {
                    int o = tmpsdtype.Dequeue();
                    var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    var ce = tmpcopy.AddComponent<CardEndComponent>();
                    ce.SetCardInfoByServerNum(o);
                    // Live-play animation: the card starts transparent at scale 1.08, fades in
                    // over 0.035 s, shrinks to OutCardNarrowScale, then settles to scale 1 over
                    // 0.1 s.
                    if (!islast)
                    {
                        tmpcopy.transform.DOKill();
                        var cg = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                        cg.alpha = 0;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        cg.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.InQuad).onComplete = () =>
                        {
                            tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.InQuad);
                        };
        
                        // The inner Panel is raised 4 units in 0.035 s and returned to its
                        // starting Y in 0.1 s, giving a small bounce; DOKill first stops any
                        // earlier tween on it.
                        var _panel = tmpcopy.transform.Find("Panel");
                        var initPosY = _panel.localPosition.y;
                        float showPosY = _panel.localPosition.y + 4f;
                        _panel.DOKill();
                        _panel.DOLocalMoveY(showPosY,
                            0.035f).SetEase(Ease.Linear).onComplete = () =>
                        {
                            _panel.DOLocalMoveY(initPosY,
                                    0.1f)
                                .SetEase(Ease.Linear);
                        };
                    }else
                    {
                        OneCardShowLastAni(index, tmpcopy.transform.Find("Panel"), tmpsc.Count);
                    }
                    index++;
                }
            }
            else if (cardtype == 6)
            {
                List<int> tmpsc = new List<int>();
                for (var i = 0; i < cardlistsorted.Count; i++)
                {
                    tmpsc.Add(cardlistsorted[i].ServerNum);
                }
                var tmpsdtype = GoFastCardHelper.SortShunzi(tmpsc);
        
                int index = 0;
                foreach (var o in tmpsdtype)
                {
                    var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    var ce = tmpcopy.AddComponent<CardEndComponent>();
                    ce.SetCardInfoByServerNum(o);
                    
                    if (!islast)
                    {
                        tmpcopy.transform.DOKill();
                        var cg = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                        cg.alpha = 0;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        cg.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.InQuad).onComplete = () =>
                        {
                            tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.InQuad);
                        };
        
                        var _panel = tmpcopy.transform.Find("Panel");
                        var initPosY = _panel.localPosition.y;
                        float showPosY = _panel.localPosition.y + 4f;
            
                        _panel.DOKill();
                        _panel.DOLocalMoveY(showPosY,
                            0.035f).SetEase(Ease.Linear).onComplete = () =>
                        {
                            _panel.DOLocalMoveY(initPosY,
                                    0.1f)
                                .SetEase(Ease.Linear);
                        };
                    }else
                    {
                        OneCardShowLastAni(index, tmpcopy.transform.Find("Panel"), tmpsc.Count);
                    }
                    index++;
                }
            }
            else
            {
                int index = 0;
                foreach (var tmp in cardlistsorted)
                {
                    var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    var ce = tmpcopy.AddComponent<CardEndComponent>();
                    ce.SetCardInfoByServerNum(tmp.ServerNum);
                    if (!islast)
                    {
                        tmpcopy.transform.DOKill();
                        var cg = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                        cg.alpha = 0;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        cg.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.InQuad).onComplete = () =>
                        {
                            tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.InQuad);
                        };
        
                        var _panel = tmpcopy.transform.Find("Panel");
                        var initPosY = _panel.localPosition.y;
                        float showPosY = _panel.localPosition.y + 4f;
            
                        _panel.DOKill();
                        _panel.DOLocalMoveY(showPosY,
                            0.035f).SetEase(Ease.Linear).onComplete = () =>
                        {
                            _panel.DOLocalMoveY(initPosY,
                                    0.1f)
                                .SetEase(Ease.Linear);
                        };
                    }else
                    {
                        OneCardShowLastAni(index, tmpcopy.transform.Find("Panel"), cardlistsorted.Count);
                    }
                    index++;
                }
            }
            // A replayed hand only redraws the cards; it skips all effects and voices below.
            if (islast)
            {
                renshuObj.SetActive(false);
                return;
            }
            
            // Stays empty unless a bomb prefab is chosen below; an empty value means the generic
            // card voice at the end still plays.
            var _bomb = "";
            if (cardtype == 13)//炸弹4带0,4带2,4带2对
            {
                // Only bomb types 3, 5, 6, 7, 10 and 11 get a prefab path; any other value falls
                // through to the branch with no prefab.
                int bombtype = GoFastCardHelper.GetBombType(outcards, out kingtype);
                if (bombtype == 3)
                {
                    _bomb= "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab";
                }else if (bombtype == 5)
                {
                    _bomb= "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab";
                }else if (bombtype == 6)
                {
                    _bomb= "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab";
                }else if (bombtype == 10)
                {
                    _bomb = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab";
                }else if (bombtype == 7)
                {
                    _bomb = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab";
                }else if (bombtype == 11)
                {
                    _bomb = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab";
                }
                if(string.IsNullOrEmpty(_bomb))
                {
                    // Type 2 plays the rocket effect and voice; its target parent is searched two
                    // levels up on wide screens and three levels up otherwise.
                    if (bombtype == 2)
                    {
                        GoFastTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, 
                            GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai"): transform.parent.parent.parent.transform.Find("BottomParent/FxPai"));
                        SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha2"));
                    }
                    else
                    {
                        GoFastTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1002, fxUiPosTran);
                        SoundMgr.Instance.PlayVoice("bomb");
                    }
                }
                else
                {
                    // The chosen prefab path, bomb type and seat gender go to the 3D effect player
                    // together.
                    GoFastTableFxCtrl.Instance.PlayFx_PlayCardBom3D(bombtype,_bomb,GoFastManager.Instance.leftGender);
                }
            }else if (cardtype == 7)
            {
                GoFastManager.Instance.PlayFx("LianduiEff/Liandui.prefab",fxUiPosTran,3f);
                SoundMgr.Instance.PlayVoice("liandui");
            }
            else if (cardtype == 6)
            {
                GoFastManager.Instance.PlayFx("ShunziEff/ShunZi.prefab",fxUiPosTran, 3f);
                SoundMgr.Instance.PlayVoice("shunzi");
            }else if (cardtype == 9 || cardtype == 10 )
            {
                // Types 9 and 10 play the plane effect plus a gender-specific voice (female when
                // leftGender is 1); type 8 plays the same effect without that extra voice.
                GoFastManager.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab",
                                            transform.parent.parent,
                                            3f);
                SoundMgr.Instance.PlayVoice("plane");
                var sname = (GoFastManager.Instance.leftGender == 1 ? "female" : "male");
                SoundMgr.Instance.PlayVoice("table_voice_" + sname + "_card_plane-2");
            }else if (cardtype == 8)
            {
                GoFastManager.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab",
                    transform.parent.parent,3f);
                SoundMgr.Instance.PlayVoice("plane");
            }
            // The generic play voice runs for every live play with no bomb prefab, including plain
            // bombs and the effect types above.
            if (!islast && string.IsNullOrEmpty(_bomb))
            {
                GoFastTableVoiceHelper.ChuPai(GoFastManager.Instance.leftGender, outcards);
            }
        }
        
        /// <summary>
        /// Full rebuild from a seat snapshot. Every listed state first clears played cards and
        /// hides the widgets; a state not listed changes only curStat and the player info at the
        /// end.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, bool isnewround, GameObject _cardPrefab_M)
        {
            this.curStat = tseat.state;
            switch (tseat.state)
            {
                case 0:
                case 10:
                case 20:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState(0);
                    playerinfo.gameObject.SetActive(true);
                    break;
                case 30:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState(0);
                    playerinfo.gameObject.SetActive(true);
                    // If it is this seat's turn, a fixed 10-second countdown starts. Otherwise, if
                    // this seat holds the top play, those cards are redrawn from the table info
                    // with no animation.
                    if (GoFastManager.Instance.tableInfo.stat.nowop == GoFastManager.Instance.leftSeatId)
                    {
                        naozhongObj.SetActive(true);
                        _tableClock.PlayCountdown(System.DateTime.Now, 10);
                    }
                    else
                    {
                        naozhongObj.SetActive(false);
                        if (GoFastManager.Instance.tableInfo.stat.topseat == GoFastManager.Instance.leftSeatId)
                        {
                            var kbidinfolistsorted = CardCommon.GetCardListSorted(GoFastManager.Instance.tableInfo.stat.topcard);
                            foreach (var tmp in kbidinfolistsorted)
                            {
                                var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                                tmpcopy.transform.LocalNormalize();
                                var ce = tmpcopy.AddComponent<CardEndComponent>();
                                ce.SetCardInfoByServerNum(tmp.ServerNum);
                            }
                        }
                    }
                    break;
                case 40:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState(0);
                    playerinfo.gameObject.SetActive(true);
                    break;
                case 50:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    // State 50 differs from the reset states only by showing the renshu marker.
                    renshuObj.SetActive(true);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState(0);
                    playerinfo.gameObject.SetActive(true);
                    break;
            }
            
            // Runs for every state, including ones the switch does not handle.
            playerinfo.SetPlayerNormalInfo(tseat, null, Vector3.one, false);
        }
        
        public void UpdateState(int state){
            // A repeated state returns at once, so the widget changes below run only on a
            // transition.
            if (curStat == state) return;
            curStat = state;
            switch (state){
                case 0:
                case 10:
                case 20:
            
                    // State 0 keeps the played cards and hides the player info; states 10 and 20
                    // clear the cards and show the info.
                    if (state != 0) ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState(0);
            
                    playerinfo.gameObject.SetActive(state != 0);
                    break;
            
                // Leaves the card count and warning light as they were, unlike the reset states
                // above.
                case 40: case 50:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(50 == state);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    break;
                case 30:
                    // State 30 only records curStat here; the clock and cards are driven by their
                    // own handlers.
                    break;
            }
        }


        public void GameEndQuanguan()
        {
           // The effect is parented under the avatar transform from playerinfo and removes itself
           // after 3 s; nothing is created if the load yields null.
           ResourceMgr.Instance.LoadEff<GameObject>("quanguan/quanguan_01.prefab", delegate(GameObject pre)
            {
                if(pre != null)
                {
                    Instantiate(pre, playerinfo._userAvatarInfo).AddComponent<DestroyByTime>().destroyTime = 3f;
                }
            },true);
        }

        public void GameEndBaopei()
        {
            ResourceMgr.Instance.LoadEff<GameObject>("baopeichongzhi/baopei_01.prefab", delegate(GameObject pre)
            {
                if(pre != null)
                {
                    // Same pattern as GameEndQuanguan, but parented under the effect position
                    // transform.
                    Instantiate(pre, fxUiPosTran.transform).AddComponent<DestroyByTime>().destroyTime = 3f;
                }
            },true);
        }

        /// <summary>
        /// Layout for a replayed hand, in rows of 9. The panel starts shifted left 43.8 per column
        /// and up 46.5 per row. X then tweens to its original value plus 10 and snaps back in 0.016
        /// s, so the card slides into place. Example: index 10 is row 1, column 1, starts at x-43.8
        /// and y+46.5, opens in 0.16 s, delayed 0.33 s.
        /// </summary>
        private void OneCardShowLastAni(int index,Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            var initPosY = _panel.localPosition.y;
            int MaxindexInLine = 9;
            var addx = (index % MaxindexInLine) * (-43.8f);
            var addy = ((index / MaxindexInLine)) * 46.5f;
            float _closeTime = 0.016f;
            // Later columns open slower, by 0.016 s each; index 0 gets 0.144 s.
            float _openTime = 0.16f + (index % MaxindexInLine) * _closeTime - _closeTime;
            _panel.localPosition = new Vector3(_panelPosX + addx, initPosY + addy, _panel.localPosition.z);
            // Cards past the first row stay hidden until their row delay ends; the short Y tween
            // then returns them to the original height and shows them.
            if (index >= MaxindexInLine)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX+10, _openTime).SetEase(Ease.Linear).SetDelay(index / MaxindexInLine * 0.33f).onComplete += () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
                
                
                _panel.DOLocalMoveY(initPosY, 0.01f).SetEase(Ease.Linear).SetDelay(index / MaxindexInLine * 0.33f).onComplete += () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX+10, _openTime).SetEase(Ease.Linear).onComplete += () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
            }
           
        } 
    }
}
