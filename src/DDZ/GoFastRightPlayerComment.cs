/*
 * Drives the right-hand opponent's seat on the card table: the area for the cards they played, the
 * pass marker, the turn clock, the card-count badge, the low-card warning light and several
 * overlay images. Awake finds each child by path, hides it, and subscribes to the decoration event
 * that OnDestroy later removes. UpdateByTableSeat and UpdateState store the seat state in curStat.
 * NaozhongShow, JiabeiEnd and OutCardsHandler read curStat and do nothing unless it is CHUPAI, so
 * the state must be set before those calls. OutCardsHandler builds one card object per played
 * card, animates it, then plays effects and voices chosen by card type.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using DDZ.Table;

namespace DDZ
{
    /// <summary>
    /// Holds no game logic of its own; it only shows what callers and the table managers tell it,
    /// looking up shared state through MonoSingleton instances.
    /// </summary>
    public class GoFastRightPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Parent of the played-card objects; its anchored position is moved at settlement and
        /// restored by ResetOutCardsTrans.
        /// </summary>
        private Transform outcardsTran;
        
        /// <summary>
        /// Anchor for the bomb, straight and pair-sequence effects; Awake overwrites any inspector
        /// value with a path found from the grandparent.
        /// </summary>
        public Transform fxUiPosTran;

        private GameObject buchuObj;
        private GameObject naozhongObj;
        public GameObject paishuObj;
        private GameObject heisanObj;
        private Image heisanImg;
        
        private GameObject renshuObj;
        
        private GameObject jingshidengObj;

        public Text cardNumTxt;

        //闹钟
        public TableClock _tableClock;

        /// <summary>
        /// Avatar and name panel; each table-state branch toggles its GameObject and
        /// UpdateByTableSeat refreshes it at the end.
        /// </summary>
        public TableGoFastPlayerInfo playerinfo;

        /// <summary>
        /// Last known seat state, compared against TableState constants; it starts at 0 and gates
        /// the clock, the end of doubling and card display.
        /// </summary>
        private int curStat;

        //记录一下上次本地剩余手牌的数量，为了播放报牌伦流
        private int localCardNumSave = 0;

        /// <summary>
        /// Set by SetPlayerInfo; UpdateCardsNum checks it for null before reading eliminated, so
        /// counts can arrive before it is set.
        /// </summary>
        private GoFastPlayerInfo _playerInfo;

        /// <summary>
        /// Captured once in Awake so ResetOutCardsTrans can undo the settlement offset.
        /// </summary>
        private Vector2 outcardsTranStartPos;

        /// <summary>
        /// Last count passed to UpdateCardsNum; it is not changed when the player is eliminated.
        /// </summary>
        public int cardnum = 16;

        private void Awake()
        {
            // Every lookup below assumes these child paths exist in the prefab; a missing one
            // makes .gameObject throw here.
            outcardsTran = transform.Find("outCardList");
            outcardsTranStartPos = outcardsTran.GetComponent<RectTransform>().anchoredPosition;
            // Found through the grandparent, so this component must sit two levels below the
            // object that owns BottomParent.
            this.fxUiPosTran = transform.parent.parent.Find("BottomParent/FxUiPos_Right");

            buchuObj = transform.Find("buchu").gameObject;
            renshuObj = transform.Find("renshu").gameObject;
            naozhongObj = transform.Find("DisplayTrans/Clock").gameObject;
            // The clock component is added and initialised before the clock object is hidden, so
            // it is ready when NaozhongShow or UpdateByTableSeat starts a countdown.
            _tableClock = naozhongObj.AddComponent<TableClock>();
            _tableClock.Init();
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            heisanObj = transform.Find("DisplayTrans/ImgOperate").gameObject;
            heisanImg = heisanObj.GetComponent<Image>();
            jingshidengObj = transform.Find("jingshideng").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            buchuObj.SetActive(false);
            naozhongObj.SetActive(false);
            paishuObj.SetActive(false);
            heisanObj.SetActive(false);
            renshuObj.SetActive(false);
            // With no argument the warning light is turned off, because only state 1 turns it on.
            SetJingDengState();
            UpdateCardBack();
            // Paired with OnRemoveListener in OnDestroy, so the event centre does not keep calling
            // UpdateCardBack on a destroyed object.
            OnAddListener();
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }

        #region 添加监听
        private void OnAddListener() {
            EventCenter.Instance.Register(EventEnum.UpdateDDZDecoration, UpdateMyDecoration);
        }
        #endregion

        #region 移除监听
        private void OnRemoveListener() {
            EventCenter.Instance.Unregister(EventEnum.UpdateDDZDecoration, UpdateMyDecoration);
        }
        #endregion




        private void UpdateMyDecoration()
        {
            // Runs whenever UpdateDDZDecoration fires, so the card-count badge follows a theme
            // change made elsewhere.
            UpdateCardBack();
        }

        /// <summary>
        /// 更新牌背为最新主题
        /// </summary>
        public void UpdateCardBack()
        {
            // The badge is looked up again on each call, and its Image is handed to TableManager,
            // which applies the current card back.
            var paishuCardBack = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (paishuCardBack != null) MonoSingleton<TableManager>.Instance.ChangeCardBg(paishuCardBack);
        }

        /// <summary>
        /// 设置牌桌和其他玩家相关信息
        /// </summary>
        /// <param name="info"></param>
        public void SetPlayerInfo(GoFastPlayerInfo info)
        {
            // The reference is kept as given, so later reads of eliminated see whatever the
            // caller's object holds at that time.
            _playerInfo = info; 
        }

        // 加倍
        public void JiabeiHandler(int mul)
        {
            // Clears the overlay image and the clock when a doubling choice arrives.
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

        // 抢地主
        public void ChongzhiHandler() 
        {
            // Only hides the renshu overlay; no other element changes.
            renshuObj.SetActive(false);
        }

        public void HideBuchu() 
        {
            buchuObj.SetActive(false);
        }

        public void ChongzhiEndHandler() 
        {
            
        }

        public void HeiSanShow()
        {
            // Starts the image fully transparent and fades alpha to 1 over 0.2 seconds, so it
            // appears smoothly each time it is shown.
            heisanImg.color = new Color(1F, 1F, 1F, 0F);
            heisanObj.gameObject.SetActive(true);
            heisanImg.DOColor(new Color(1F, 1F, 1F, 1F), 0.2f);
        }

        public void HeiSanHide()
        {
            heisanObj.SetActive(false);
        }

        public void SetPaishuState(int state)
        {
            // Only state 1 shows the badge; any other value, such as 0, hides it.
            if (state == 1) paishuObj.gameObject.SetActive(true);
            else paishuObj.gameObject.SetActive(false);
        }

        public void RenshuHandler() 
        {
            renshuObj.SetActive(true);
        }

        public void SetJingDengState(int state = 0)
        {
            // Only value 1 lights the warning; 0, 2 or any other number turns it off.
            jingshidengObj.SetActive(state == 1); //1是剩余1，2张牌
        }

        public void SetPlayerEliminated()
        {
            // Hides the card count once the player is flagged eliminated; other values leave the
            // badge unchanged.
            if (_playerInfo.eliminated == 1) SetPaishuState(state: 0);
        }
        
        public void UpdateCardsNum(int num)
        {
            // An eliminated player's count stays hidden and cardnum is not updated, even if a new
            // number arrives.
            if (_playerInfo != null && _playerInfo.eliminated == 1)
            {
                SetPaishuState(0);
                return;
            }
            cardnum = num;
            SetPaishuState(1);
            cardNumTxt.text = num.ToString();
            // Counts of 1 or 2 light the warning; 0 and 3 or more turn it off.
            if (num > 0 && num < 3)
            {
                
                SetJingDengState(1);
                //播放他的报牌语音
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    GoFastTableVoiceHelper.BaoPai(MonoSingleton<GoFastManager>.Instance.rightGender, num);
                }
            }
            else
            {
                // Other counts are stored too, so a later drop to 1 or 2 counts as a change.
                localCardNumSave = num;
                SetJingDengState();
            }
        }

        public void JiabeiEnd() {
            // Ignored outside the playing state, so a late doubling-end message cannot hide the
            // clock during another phase.
            if (curStat != TableState.CHUPAI) return;
            heisanObj.SetActive(false);
            renshuObj.SetActive(false);
            NaozhongHide();
        }

        public void NaozhongShow(int time)
        {
            // The clock is started only in the playing state; the countdown begins from the
            // current local time for time units.
            if (curStat != TableState.CHUPAI) return;
            heisanObj.SetActive(false);
            naozhongObj.SetActive(true);
            // Hides the overlay image first so it and the clock are not shown together.
            _tableClock.PlayCountdown(DateTime.Now, time);
        }

        public void NaozhongHide()
        {
            naozhongObj.SetActive(false);
        }

        //恢复出牌位置为初始位置
        public void ResetOutCardsTrans()
        {
            outcardsTran.GetComponent<RectTransform>().anchoredPosition = outcardsTranStartPos;
        }

        //结算时设置出牌位置
        public void OutCardsTransChangePosOnJieSuan()
        {
            paishuObj.SetActive(false);
            // Fixed settlement offset; ResetOutCardsTrans, which ClearOutCards calls, moves the
            // area back.
            outcardsTran.GetComponent<RectTransform>().anchoredPosition = new Vector2(118, -44);
        }

        public void ClearOutCards()
        {
            // Resetting first means a new hand never inherits the settlement position.
            ResetOutCardsTrans();
            buchuObj.SetActive(false);
            // Unity's Destroy is deferred to the end of the frame, so childCount and the indices
            // stay the same during the loop. Each child is also deactivated to hide it at once,
            // since cards added this frame would otherwise show next to cards still waiting to be
            // destroyed.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        // cards = null 表示不出
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, bool islast = false)
        {
            // Outside the playing state only a final-hand display (islast) is allowed through.
            if (curStat != TableState.CHUPAI && !islast) return;
            // An empty or null list is a pass: the pass marker and the can't-beat voice are used
            // only during normal play. A final-hand reveal with no cards shows neither.
            if (outcards == null || outcards.Count == 0)
            {
                buchuObj.SetActive(!islast);
                if (!islast)
                {
                    GoFastTableVoiceHelper.YaoBuQi(MonoSingleton<GoFastManager>.Instance.rightGender);
                }
            }
            List<CardInfo> cardinfolist = CardCommon.GetCardListSorted(outcards);

            int cardtype = 0;
            int bombtype = 0;
            int cardvalue = 0;
            // For a final-hand reveal the type is never classified, so cardtype stays 0 and
            // cardvalue and bombtype are not filled.
            if (!islast) cardtype = GoFastCardHelper.GetCardType(outcards, out cardvalue, out bombtype);
            // The branch picks the order in which cards are laid out: three-with types and
            // straights are reordered by helper queues, and all other types keep the sorted order
            // from GetCardListSorted.
            switch (cardtype) {
                case CardType.SanDai1:
                case CardType.SanDai2:
                case CardType.Sandai1:
                case CardType.Sandai2Duizi:
                case CardType.Sandai1DaHu:
                    //三带
                    if (!islast)
                    {
                        // Server numbers are collected from the sorted list so SortSandai can put
                        // the cards in three-with display order.
                        List<int> IsSanDai = new List<int>();
                        for (int i = 0; i < cardinfolist.Count; i++)
                        {
                            IsSanDai.Add(cardinfolist[i].ServerNum);
                        }
                        Queue<int> SortSanDaiQue = GoFastCardHelper.SortSandai(IsSanDai);
                        int j = 0;
                        // len is captured once because Dequeue shrinks Count. With 5 cards and
                        // Count in the condition, the loop would stop after 3 cards (i=3 against
                        // Count 2).
                        for (int i = 0, len = SortSanDaiQue.Count; i < len; i++)
                        {
                            int tmp_push = SortSanDaiQue.Dequeue();
                            GameObject tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                            tmpcopy.transform.LocalNormalize();
                            tmpcopy.AddComponent<CardEndComponent>().SetCardInfoByServerNum(tmp_push);
                            if (!islast)
                            {
                                // Pop-in animation: the card starts at scale 1.08 and alpha 0,
                                // fades in and shrinks to OutCardNarrowScale over 0.035s, then
                                // settles to scale 1 over 0.1s. DOKill first stops any tween
                                // already on the transform.
                                tmpcopy.transform.DOKill();
                                var cg = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                                cg.alpha = 0;
                                tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                                cg.DOFade(1, 0.035f);
                                tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete +=
                                    () =>
                                    {
                                        tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                                    };
                                var panel = tmpcopy.transform.Find("Panel");
                                // The rest Y is read before the tween starts, so the panel can hop
                                // 4 units up and return to exactly where it began.
                                var initPosY = panel.localPosition.y;
                                var targetPosY = panel.localPosition.y + 4;
                                panel.DOKill();
                                panel.DOLocalMoveY(targetPosY, 0.035f, false).SetEase(Ease.OutSine).onComplete +=
                                    () =>
                                    {
                                        panel.DOLocalMoveY(initPosY, 0.1f, false).SetEase(Ease.OutSine);
                                    };
                            }
                            else
                            {
                                // j is the card's position in display order, so the final-hand
                                // layout places cards in the same order they were dequeued.
                                OneCardShowLastAni(j, tmpcopy.transform.Find("Panel"), IsSanDai.Count);
                            }
                            j++;
                        }
                    }
                    break;
                case CardType.ShunZi:
                    {
                        List<int> IsShunZi = new List<int>();
                        for (int i = 0; i < cardinfolist.Count; i++)
                        {
                            IsShunZi.Add(cardinfolist[i].ServerNum);
                        }
                        // Unlike the three-with branch, this queue is only read with foreach and
                        // not dequeued, so its Count does not change while cards are built.
                        Queue<int> sortShunZiQue = GoFastCardHelper.SortShunzi(IsShunZi);

                        int j = 0;
                        foreach (int card in sortShunZiQue)
                        {
                            GameObject tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                            tmpcopy.transform.LocalNormalize();
                            tmpcopy.AddComponent<CardEndComponent>().SetCardInfoByServerNum(card);
                            if (!islast)
                            {
                                tmpcopy.transform.DOKill();
                                var cg = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                                cg.alpha = 0;
                                tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                                cg.DOFade(1, 0.035f);
                                tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete +=
                                    () =>
                                    {
                                        tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                                    };
                                var panel = tmpcopy.transform.Find("Panel");
                                var initPosY = panel.localPosition.y;
                                var targetPosY = panel.localPosition.y + 4;
                                panel.DOKill();
                                panel.DOLocalMoveY(targetPosY, 0.035f, false).SetEase(Ease.OutSine).onComplete +=
                                    () =>
                                    {
                                        panel.DOLocalMoveY(initPosY, 0.1f, false).SetEase(Ease.OutSine);
                                    };
                            }
                            else
                            {
                                // The layout uses the full card count, passed in allNum.
                                OneCardShowLastAni(j, tmpcopy.transform.Find("Panel"), IsShunZi.Count);
                            }
                            j++;
                        }
                    }
                    break;
                default:
                    {
                        // Default layout: one card per entry of the sorted list, with the same
                        // pop-in animation or the final-hand layout.
                        int j = 0;
                        foreach (CardInfo card in cardinfolist)
                        {
                            GameObject tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                            tmpcopy.transform.LocalNormalize();
                            tmpcopy.AddComponent<CardEndComponent>().SetCardInfoByServerNum(card.ServerNum);
                            if (!islast)
                            {
                                tmpcopy.transform.DOKill();
                                var cg = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                                cg.alpha = 0;
                                tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                                cg.DOFade(1, 0.035f);
                                tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete +=
                                    () =>
                                    {
                                        tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                                    };
                                var panel = tmpcopy.transform.Find("Panel");
                                var initPosY = panel.localPosition.y;
                                var targetPosY = panel.localPosition.y + 4;
                                panel.DOKill();
                                panel.DOLocalMoveY(targetPosY, 0.035f, false).SetEase(Ease.OutSine).onComplete +=
                                    () =>
                                    {
                                        panel.DOLocalMoveY(initPosY, 0.1f, false).SetEase(Ease.OutSine);
                                    };
                            }
                            else
                            {
                                OneCardShowLastAni(j, tmpcopy.transform.Find("Panel"), cardinfolist.Count);
                            }
                            j++;
                        }
                    }
                    break;
            }
            // A final-hand reveal stops here, so no effects, voices or play sounds run for it;
            // only the renshu overlay is cleared.
            if (islast) {
                renshuObj.SetActive(false);
                return;
            }

            // Remains empty for plain bombs and non-bomb plays. The voice check at the end uses
            // this to tell a special bomb with its own effect from the rest.
            string effectPath = "";
            
            if (cardtype == CardType.Boom)
            {
                // The bomb is classified again here; the bombtype filled by GetCardType earlier is
                // not used.
                int BoomType = GoFastCardHelper.GetBombType(outcards, out cardvalue);
                if (BoomType == (int)EBombType.炸弹类型_飞机)
                {
                    //三个A特殊炸弹
                    effectPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab";
                }
                else if (BoomType == (int)EBombType.炸弹类型_七对)
                {
                    //四带二特殊炸弹：
                    effectPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab";
                }
                else if (BoomType == (int)EBombType.炸弹类型_顺子)
                {
                    //四带一特殊炸弹
                    effectPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab";
                }
                else if (BoomType == (int)EBombType.炸弹类型_三顺)
                {
                    //四带两对一特殊炸弹
                    effectPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab";
                }
                else if (BoomType == (int)EBombType.炸弹类型_四带)
                {
                    //王炸
                    effectPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab";
                }
                else if (BoomType == (int)EBombType.炸弹类型_六带)
                {
                    //软王炸
                    effectPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab";
                }
                
                // No special effect path matched: a rocket gets the 2D rocket effect and its own
                // voice, and any other bomb gets the generic bomb effect and sound.
                if (string.IsNullOrEmpty(effectPath))
                {
                    if (BoomType == (int)EBombType.炸弹类型_王炸)
                    {
                        //王炸
                        GoFastTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? this.transform.parent.parent.Find("BottomParent/FxPai") : this.transform.parent.parent.parent.Find("BottomParent/FxPai"), false);
                        SoundMgr.Instance.PlayVoice(DDZ.UI.ThemeMgr.Instance.GetPathByName("voiceWangzha2", true));
                    }
                    else
                    {
                        //普通炸弹
                        GoFastTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1003, fxUiPosTran);
                        SoundMgr.Instance.PlayVoice("bomb");
                    }
                }
                else
                {
                    // Special bombs play a 3D effect from the chosen prefab, voiced by the right
                    // player's gender.
                    GoFastTableFxCtrl.Instance.PlayFx_PlayCardBom3D(BoomType, effectPath, MonoSingleton<GoFastManager>.Instance.rightGender);
                }
            }
            else if (cardtype == CardType.Liandui)
            {
                MonoSingleton<GoFastManager>.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                SoundMgr.Instance.PlayVoice("liandui");
            }
            else if (cardtype == CardType.ShunZi)
            {
                MonoSingleton<GoFastManager>.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                SoundMgr.Instance.PlayVoice("shunzi");
            }
            else if (cardtype == CardType.Sandai2Duizi || cardtype == CardType.Sandai1DaHu)
            {
                // Both of these three-with types play the plane effect under the grandparent
                // transform. Unlike plain Sandai1, they also play a gendered plane voice.
                MonoSingleton<GoFastManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", this.transform.parent.parent, 3);
                SoundMgr.Instance.PlayVoice("plane");
                // rightGender 1 selects the female voice set; any other value selects the male
                // set.
                string sex = MonoSingleton<GoFastManager>.Instance.rightGender == 1 ? "female" : "male";
                SoundMgr.Instance.PlayVoice($"table_voice_{sex}_card_plane-2");
            }
            else if (cardtype == CardType.Sandai1)
            {
                MonoSingleton<GoFastManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", this.transform.parent.parent, 3);
                SoundMgr.Instance.PlayVoice("plane");
            }
            
            // The general play voice is skipped only when a special bomb effect was chosen, so
            // plain bombs, rockets and every other type still announce the cards.
            if (!islast && string.IsNullOrEmpty(effectPath))
            {
                GoFastTableVoiceHelper.ChuPai(MonoSingleton<GoFastManager>.Instance.rightGender, outcards);
            }
        }

        /// <summary>
        /// 根据牌桌玩家状态更新自己显示区域
        /// </summary>
        /// <param name="tseat"></param>
        /// 
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, bool isnewround, GameObject _cardPrefab_M)
        {
            // curStat is overwritten before the switch even if the state is unchanged. Unlike
            // UpdateState, this always rebuilds the whole seat display.
            curStat = tseat.state;
            switch (tseat.state)
            {
                case TableState.WAIT:
                case TableState.READY:
                case TableState.READYOFF:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState();
                    playerinfo.gameObject.SetActive(true);
                    break;
                case TableState.CHUPAI:

                    // Every branch first clears played cards and overlays, so the seat is rebuilt
                    // from table data rather than from earlier UI state.
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState();
                    playerinfo.gameObject.SetActive(true);
                    // If it is this seat's turn, the clock restarts with a fixed 10, whatever the
                    // real time left.
                    if (MonoSingleton<GoFastManager>.Instance.tableInfo.stat.nowop == MonoSingleton<GoFastManager>.Instance.rightSeatId)
                    {
                        naozhongObj.SetActive(true);
                        _tableClock.PlayCountdown(DateTime.Now, 10);
                    }
                    else
                    {
                        naozhongObj.SetActive(false);
                        // If this seat holds the current top play, its cards are rebuilt from
                        // tableInfo without animation or sound.
                        if (MonoSingleton<GoFastManager>.Instance.tableInfo.stat.topseat == MonoSingleton<GoFastManager>.Instance.rightSeatId)
                        {
                            var outlists = MonoSingleton<GoFastManager>.Instance.tableInfo.stat.topcard;
                            List<CardInfo> cardinfolist = CardCommon.GetCardListSorted(outlists);
                            foreach (CardInfo card in cardinfolist)
                            {
                                GameObject tmpcopy = Instantiate(_cardPrefab_M,outcardsTran);
                                tmpcopy.transform.LocalNormalize();
                                tmpcopy.AddComponent<CardEndComponent>().SetCardInfoByServerNum(card.ServerNum);
                            }
                        }
                    }
                    
                    break;
                case TableState.JIESUAN:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState();
                    playerinfo.gameObject.SetActive(true);
                    break;
                case TableState.JIABEI:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    // During doubling the renshu overlay is shown instead of hidden, unlike the
                    // other states.
                    renshuObj.SetActive(true);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState();
                    playerinfo.gameObject.SetActive(true);
                    break;
            }
            // Runs for every state, including states no case above handles; those get only this
            // refresh.
            playerinfo.SetPlayerNormalInfo(tseat, null, Vector3.one, false);
        }

        public void UpdateState(int state)
        {
            
            // Repeated notices of the same state are ignored, so an element shown within a state
            // is not reset by a duplicate message.
            if (curStat == state) return;
            curStat = state;

            switch (state)
            {
                case TableState.WAIT:
                case TableState.READY:
                case TableState.READYOFF:
                    // WAIT keeps any played cards on screen and hides the player panel; READY and
                    // READYOFF clear the cards and show the panel.
                    if (state != TableState.WAIT)
                        ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState();
                    playerinfo.gameObject.SetActive(state != TableState.WAIT);
                    break;

                case TableState.JIABEI:
                case TableState.JIESUAN:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    // renshu is shown for JIABEI and hidden for JIESUAN. Neither state touches the
                    // card count or warning light here, unlike UpdateByTableSeat.
                    renshuObj.SetActive((TableState.JIABEI == state));
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    break;

                case TableState.CHUPAI:
                    // The playing state only updates curStat; the clock and card display are left
                    // to NaozhongShow and OutCardsHandler.
                    break;
            }
        }

        //播放出完牌的报牌特效
        public void GameEndQuanguan()
        {
            // The prefab is delivered through the callback, and a null result is skipped. The
            // instance is parented to the avatar node and given DestroyByTime with destroyTime 3.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("quanguan/quanguan_01.prefab", (GameObject pre)=>{
                if (pre != null)
                {
                    var obj = Instantiate(pre, playerinfo._userAvatarInfo);
                    obj.AddComponent<DestroyByTime>().destroyTime = 3;
                }
            }, true, false, false);
        }
        public void GameEndBaopei()
        {
            // Same pattern as GameEndQuanguan, but the effect is parented to the effect anchor
            // instead of the avatar.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("baopeichongzhi/baopei_01.prefab", (GameObject pre) => {
                if (pre != null)
                {
                    var obj = Instantiate(pre, fxUiPosTran.transform);
                    obj.AddComponent<DestroyByTime>().destroyTime = 3;
                }
            }, true, false, false);
        }

        /// <summary>
        /// Lays out one final-hand card in rows of 9 and slides it in. Index 0 starts 8×43.8 =
        /// 350.4 to the right with a 0.16 + 8×0.016 − 0.016 = 0.272s slide. Index 8 starts at its
        /// rest X with 0.144s.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            var _panelPosX = _panel.localPosition.x;
            var _panelPosY = _panel.localPosition.y;
            int lineMaxCardNum = 9;
            float poxH = (lineMaxCardNum - 1 - index % lineMaxCardNum) * 43.8f;
            // The row comes from integer division, so index 9 is row 1: it is shifted 46.5 up and
            // starts again at 350.4 to the right.
            float posV = (index / lineMaxCardNum) * 46.5f;
            float _closeTime = 0.016f;
            float duration = 0.16f + (lineMaxCardNum - 1 - index % lineMaxCardNum) * _closeTime - _closeTime;
            // The panel is moved to the offset start at once. The tweens below bring it to 10 left
            // of its rest X, then back to the rest X in 0.016s.
            _panel.localPosition = new Vector3(_panelPosX + poxH, _panelPosY + posV, _panel.localPosition.z);
            // Cards after the first row stay hidden until their row delay ends (index/9 × 0.33s,
            // for example 0.33s for indices 9–17). Then a 0.01s move returns Y to rest and the
            // completion callback shows the card.
            if (index >= lineMaxCardNum)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, duration, false).SetDelay(index / lineMaxCardNum * 0.33f).SetEase(Ease.OutSine).onComplete += () =>
                  {
                      _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.OutSine);
                  };
                _panel.DOLocalMoveY(_panelPosY, 0.01f, false).SetDelay(index / lineMaxCardNum * 0.33f).SetEase(Ease.OutSine).onComplete += () =>
                {
                    _panel.gameObject.SetActive(true);
                };

            }
            else
            {
                // First-row cards have no Y offset, so they only get the horizontal slide, with no
                // delay and no hiding.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, duration, false).SetEase(Ease.OutSine).onComplete += () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.OutSine);
                };
            }
        }
    }
}
