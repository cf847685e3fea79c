/*
 * Drives one opponent seat's table UI: it shows or hides its markers, turn clock, card count and
 * played cards, and plays card effects, voices, score flights and rank badges. The seat is the one
 * identified by GoFastChipManager's rightSeatId and rightGender. Awake caches every child object
 * by path and hides it, and registers for a card-back refresh event that OnDestroy removes again.
 * Seat state arrives either as a full snapshot through UpdateByTableSeat or as a transition
 * through UpdateState, and is stored in curStat. While curStat is not GAMING, NaozhongShow and
 * JiabeiEnd do nothing, and OutCardsHandler ignores non-final plays. Rank display runs from
 * ShowTouYouAni through a coroutine into DisplayYouPic, and ResetOrderPic clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GoFastChipRightPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Parent for the played-card objects; ClearOutCards destroys all of its children, and it
        /// is moved for settlement and restored later.
        /// </summary>
        private Transform outcardsTran;
        /// <summary>
        /// Public, but Awake overwrites any Inspector value with the node found under the
        /// grandparent, so this is the anchor for most played-card effects.
        /// </summary>
        public Transform fxUiPosTran;
        private GameObject buchuObj;
        private GameObject naozhongObj;
        public GameObject paishuObj;
        private GameObject heisanObj;
        private Image heisanImg;
        private GameObject renshuObj;
        private GameObject jingshidengObj;
        /// <summary>
        /// Last card count accepted by UpdateCardsNum while the player was not eliminated.
        /// </summary>
        public int cardnum = 16;
        public Text cardNumTxt;
        public UI.TableClock _tableClock;
        public UI.TableGoFastChipPlayerInfo playerinfo;
        /// <summary>
        /// Last seat state from UpdateByTableSeat or UpdateState; it decides whether turn and play
        /// updates are honoured.
        /// </summary>
        private int curStat;
        /// <summary>
        /// Last count seen by UpdateCardsNum, so the low-card voice plays once per new count rather
        /// than on every repeated update.
        /// </summary>
        private int localCardNumSave;
        /// <summary>
        /// Set through SetPlayerInfo and may stay null; FlyScore and UpdateCardsNum check it, but
        /// SetPlayerEliminated reads it without a null check.
        /// </summary>
        private GoFastPlayerInfo _playerInfo;
        private UI.GoFastFlyScore flyScore;
        private UI.GoFastFlyScore finalWinLoseFly;
        /// <summary>
        /// Rank badge image; while it is active, FlyScore skips the score flight.
        /// </summary>
        private Transform _orderPic;
        private bool _hadSetOrderPic;
        private GameObject xuzhanAnim;
        private GameObject zaizhanAnim;
        private GameObject liuleAnim;
        /// <summary>
        /// Anchored position of outCardList as laid out in the scene, read once in Awake so
        /// ResetOutCardsTrans can undo the settlement move.
        /// </summary>
        private Vector2 outcardsTranStartPos;
        /// <summary>
        /// Parent of the last rank animation, kept so ResetOrderPic can destroy what was spawned
        /// under it.
        /// </summary>
        public Transform touyouParent;
        
        void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            // Recorded before any code moves the list, so this is the layout position.
            outcardsTranStartPos = outcardsTran.GetComponent<RectTransform>().anchoredPosition;
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Right");
            buchuObj = transform.Find("buchu").gameObject;
            renshuObj = transform.Find("renshu").gameObject;
            // 倒计时
            naozhongObj = transform.Find("DisplayTrans/Clock").gameObject;
            // The clock is added at runtime rather than expected on the prefab, and Init must run
            // before PlayCountdown is used.
            _tableClock = naozhongObj.AddComponent<UI.TableClock>();
            _tableClock.Init();
            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            heisanObj = transform.Find("DisplayTrans/ImgOperate").gameObject;
            heisanImg = heisanObj.GetComponent<Image>();
            jingshidengObj = transform.Find("jingshideng").gameObject;

            xuzhanAnim = transform.Find("DDZ_biaodekuai_fuhuo_xuzhan").gameObject;
            zaizhanAnim = transform.Find("DDZ_biaodekuai_fuhuo_Tips").gameObject;
            // SetActiveEx is used on the animation objects, while plain SetActive is used on the
            // other markers.
            xuzhanAnim.SetActiveEx(false);
            zaizhanAnim.SetActiveEx(false);
            liuleAnim = transform.Find("DDZ_2024_UI_biaodeikuai_liulliul").gameObject;
            liuleAnim.SetActiveEx(false);

            _orderPic = transform.Find("orderPic");

            // TryAddComponent reuses an existing GoFastFlyScore if one is present; the flag passed
            // to Init differs between the per-round and final flights.
            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<UI.GoFastFlyScore>();
            flyScore.Init(false);
            finalWinLoseFly = transform.Find("FlyFinalChip").gameObject.TryAddComponent<UI.GoFastFlyScore>();
            finalWinLoseFly.Init(true);
            
            //这里修复一下现在头像下面的余额显示跟你的余额没有变化
            finalWinLoseFly = flyScore;
            
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            // Every status marker starts hidden; the state handlers turn them on later.
            buchuObj.SetActive(false);
            naozhongObj.SetActive(false);
            paishuObj.SetActive(false);
            heisanObj.SetActive(false);
            renshuObj.SetActive(false);
            
            SetJingDengState(0);

            // 牌背处理
            UpdateCardBack();
            // The listener is registered last, so the event cannot arrive before the fields it
            // touches are cached.
            OnAddListener();
        }
        
        private void OnDestroy()
        {
            // Pairs with OnAddListener, so the event centre does not keep calling a destroyed
            // component.
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            // Event id 4206 triggers a card-back refresh.
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        public void ShowXuzhan(bool show)
        {
            xuzhanAnim.SetActiveEx(show);
            // The two animations are shown as alternatives: showing one always hides the other.
            liuleAnim.SetActiveEx(!show);
        }

        public void HideXuzhan()
        {
            xuzhanAnim.SetActiveEx(false);
        }

        public void ShowZaizhan(bool show)
        {
            zaizhanAnim.SetActiveEx(show);
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        public void UpdateCardBack()
        {
            // The CardCount node is looked up again on each call instead of reusing paishuObj,
            // then restyled through TableManager.ChangeCardBg.
            Image img = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (img != null)
            {
                TableManager.Instance.ChangeCardBg(img,false);
            }
        }


        /// <summary>
        /// Starts a score flight unless a rank badge is showing or the player is eliminated; mode 1
        /// is passed on as true, and every other value as false.
        /// </summary>
        public void FlyScore(long num, int mode, int burstCount = 0, bool win = false)
        {
            if (_orderPic.gameObject.activeSelf)
            {
                return;
            }
            if (_playerInfo != null && _playerInfo.eliminated == 1)
            {
                return;
            }
            // The coroutine runs on this component, not on flyScore, so StopAllCoroutines here (as
            // in ResetOrderPic) also stops flights in progress.
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount, win));
        }

        /// <summary>
        /// Returns after one frame, not when the flight ends, because the flight runs as a separate
        /// coroutine.
        /// </summary>
        public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
        {
            StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false, 0));
            yield return null;
        }

        public void SetPlayerInfo(GoFastPlayerInfo info)
        {
            _playerInfo = info;
        }

        public void CheckContinue()
        {
            if (_playerInfo == null)
            {
                return;
            }
        }
        
        public void ResetOutCardsTrans()
        {
            // Restores the position recorded in Awake; ClearOutCards calls this first, so clearing
            // also undoes the settlement layout.
            outcardsTran.GetComponent<RectTransform>().anchoredPosition = outcardsTranStartPos;
        }
        
        public void OutCardsTransChangePosOnJieSuan()
        {
            paishuObj.SetActive(false);
            // Settlement layout: the card count is hidden and the played cards move to a fixed
            // anchored position until ResetOutCardsTrans runs.
            outcardsTran.GetComponent<RectTransform>().anchoredPosition = new Vector2(118f, -44f);
        }

        public void ChongzhiHandler()
        {
            renshuObj.SetActive(false);
        }

        public void HideBuchu()
        {
            buchuObj.SetActive(false);
        }

        public void ChongzhiEndHandler()
        {
        }

        public void SetPaishuState(int state)
        {
            // Only state 1 shows the card count; every other value hides it.
            paishuObj.gameObject.SetActive(state == 1);
        }

        public void RenshuHandler()
        {
            renshuObj.SetActive(true);
        }

        public void SetJingDengState(int state = 0)
        {
            // Only state 1 lights the warning; the default 0 and any other value turn it off.
            jingshidengObj.SetActive(state == 1);
        }

        public void SetPlayerEliminated()
        {
            // Throws if SetPlayerInfo has not been called yet, since _playerInfo is read without a
            // null check.
            if (_playerInfo.eliminated == 1)
            {
                SetPaishuState(0);
            }
        }

        /// <summary>
        /// Updates the card count and the low-card warning. Example: num=2 turns the warning on and
        /// plays BaoPai if the last count was not 2, so a second update with 2 stays silent. num=5
        /// or num=0 stores the count and turns the warning off.
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            // An eliminated player keeps the count hidden, and cardnum and localCardNumSave are
            // left unchanged.
            if (_playerInfo != null && _playerInfo.eliminated == 1)
            {
                SetPaishuState(0);
                return;
            }
            cardnum = num;
            SetPaishuState(1);
            cardNumTxt.text = num.ToString();
            if (num > 0 && num < 3)
            {
                SetJingDengState(1);
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    GoFastTableVoiceHelper.BaoPai(MonoSingleton<GoFastChipManager>.Instance.rightGender, num);
                }
            }
            else
            {
                // The count is saved in this branch too, so dropping from 3 to 2 always counts as
                // a new value and triggers the voice.
                localCardNumSave = num;
                SetJingDengState(0);
            }
        }

        public void JiabeiEnd()
        {
            // Outside GAMING the markers are left as the last state handler set them.
            if (curStat != TableWorkStats.GAMING)
            {
                return;
            }
            heisanObj.SetActive(false);
            renshuObj.SetActive(false);
            NaozhongHide();
        }

        public void NaozhongShow(int time)
        {
            if (curStat != TableWorkStats.GAMING)
            {
                return;
            }
            heisanObj.SetActive(false);
            naozhongObj.SetActive(true);
            // The countdown starts from the current local time for the given number of seconds.
            _tableClock.PlayCountdown(DateTime.Now, time);
        }

        public void NaozhongHide()
        {
            naozhongObj.SetActive(false);
        }

        public void ClearOutCards()
        {
            ResetOutCardsTrans();
            
            buchuObj.SetActive(false);
            // Destroy is deferred to the end of the frame, so childCount and the child indexes
            // stay stable during this loop; SetActive(false) hides each card at once meanwhile.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Lays out played cards under outCardList and, for normal plays, animates them and
        /// triggers effects and voices by card type. islast marks a final reveal, which is accepted
        /// outside GAMING, uses a staggered slide-in and plays no effects.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, bool islast = false)
        {
            // Non-final plays are dropped unless the seat is in GAMING, so UpdateState or
            // UpdateByTableSeat must set GAMING first.
            if (curStat != TableWorkStats.GAMING && !islast)
            {
                return;
            }
            if (outcards == null || outcards.Count == 0)
            {
                // An empty play shows buchu with the YaoBuQi voice, but only for a normal play; a
                // final reveal with nothing to show leaves buchu hidden.
                buchuObj.SetActive(!islast);
                if (!islast)
                {
                    GoFastTableVoiceHelper.YaoBuQi(MonoSingleton<GoFastChipManager>.Instance.rightGender);
                }
            }

            List<CardInfo> cards = CardCommon.GetCardListSorted(outcards, false);
            int presevertype = 0;
            int typemax = 0;
            int ctype = 0;
            // When islast is true, ctype stays 0, so a final reveal takes the generic branch below
            // and skips every effect.
            if (!islast)
            {
                ctype = GoFastCardHelper.GetCardType(outcards, out presevertype, out typemax);
            }
            // For these card types the display order comes from GoFastCardHelper.SortSandai
            // instead of the plain sorted list.
            if (ctype == 4 || ctype == 5 || ctype == 8 || ctype == 9 || ctype == 10)
            {
                if (!islast)
                {
                    List<int> servernumlist = new List<int>();
                    for (int i = 0; i < cards.Count; i++)
                    {
                        servernumlist.Add(cards[i].ServerNum);
                    }
                    Queue<int> cardqueue = GoFastCardHelper.SortSandai(servernumlist);
                    int j = 0;
                    // The count is captured before the loop because each Dequeue shrinks the
                    // queue, and reading cardqueue.Count in the condition would stop halfway.
                    int count = cardqueue.Count;
                    for (int i = 0; i < count; i++)
                    {
                        int tmpcardnum = cardqueue.Dequeue();
                        GameObject cardobj = Instantiate(_cardPrefab_M, outcardsTran);
                        cardobj.transform.LocalNormalize();
                        UI.CardEndComponent carde = cardobj.AddComponent<UI.CardEndComponent>();
                        carde.SetCardInfoByServerNum(tmpcardnum);
                        if (!islast)
                        {
                            // Old tweens are killed first so they cannot fight the new ones. The
                            // card fades in over 0.035s from alpha 0 and starts at 1.08 scale,
                            // shrinks to OutCardNarrowScale in 0.035s, then settles at 1 over
                            // 0.1s.
                            cardobj.transform.DOKill();
                            var group = CommonTools.GetOrAddComponent<CanvasGroup>(cardobj.gameObject);
                            group.alpha = 0f;
                            cardobj.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                            group.DOFade(1f, 0.035f);
                            cardobj.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f)
                                .SetEase(Ease.OutQuad).onComplete = () =>
                                {
                                    cardobj.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                                };

                            var panel = cardobj.transform.Find("Panel");
                            float initPosY = panel.localPosition.y;
                            // The inner Panel nudges up 4 units in 0.035s and returns over 0.1s,
                            // giving a small bounce without moving the card's layout slot.
                            float targetPosY = panel.localPosition.y + 4;
                            panel.DOKill();
                            panel.DOLocalMoveY(targetPosY, 0.035f).SetEase(Ease.Linear).onComplete = () =>
                            {
                                panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                            };
                        }
                        else
                        {
                            OneCardShowLastAni(j, cardobj.transform.Find("Panel"), servernumlist.Count);
                        }

                        j++;
                    }
                }
            }
            else if (ctype == 6)
            {
                List<int> servernumlist = new List<int>();
                for (int i = 0; i < cards.Count; i++)
                {
                    servernumlist.Add(cards[i].ServerNum);
                }

                // For type 6 the order comes from SortShunzi; foreach reads the queue without
                // removing items, so no count snapshot is needed here.
                Queue<int> cardqueue = GoFastCardHelper.SortShunzi(servernumlist);
                int j = 0;
                foreach (int tmpcardnum in cardqueue)
                {
                    GameObject cardobj = Instantiate(_cardPrefab_M, outcardsTran);
                    cardobj.transform.LocalNormalize();
                    UI.CardEndComponent carde = cardobj.AddComponent<UI.CardEndComponent>();
                    carde.SetCardInfoByServerNum(tmpcardnum);
                    if (!islast)
                    {
                        cardobj.transform.DOKill();
                        var group = CommonTools.GetOrAddComponent<CanvasGroup>(cardobj.gameObject);
                        group.alpha = 0f;
                        cardobj.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        group.DOFade(1f, 0.035f);
                        cardobj.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f)
                            .SetEase(Ease.OutQuad).onComplete = () =>
                            {
                                cardobj.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                            };

                        var panel = cardobj.transform.Find("Panel");
                        float initPosY = panel.localPosition.y;
                        float targetPosY = panel.localPosition.y + 4;
                        panel.DOKill();
                        panel.DOLocalMoveY(targetPosY, 0.035f).SetEase(Ease.Linear).onComplete = () =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };
                    }
                    else
                    {
                        OneCardShowLastAni(j, cardobj.transform.Find("Panel"), servernumlist.Count);
                    }

                    j++;
                }
            }
            else
            {
                int j = 0;
                // All other types use the order from CardCommon.GetCardListSorted.
                foreach (CardInfo card in cards)
                {
                    GameObject cardobj = Instantiate(_cardPrefab_M, outcardsTran);
                    cardobj.transform.LocalNormalize();
                    UI.CardEndComponent carde = cardobj.AddComponent<UI.CardEndComponent>();
                    carde.SetCardInfoByServerNum(card.ServerNum);
                    if (!islast)
                    {
                        cardobj.transform.DOKill();
                        var group = CommonTools.GetOrAddComponent<CanvasGroup>(cardobj.gameObject);
                        group.alpha = 0f;
                        cardobj.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        group.DOFade(1f, 0.035f);
                        cardobj.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f)
                            .SetEase(Ease.OutQuad).onComplete = () =>
                            {
                                cardobj.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                            };

                        var panel = cardobj.transform.Find("Panel");
                        float initPosY = panel.localPosition.y;
                        float targetPosY = panel.localPosition.y + 4;
                        panel.DOKill();
                        panel.DOLocalMoveY(targetPosY, 0.035f).SetEase(Ease.Linear).onComplete = () =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };
                    }
                    else
                    {
                        // The total passed here is the number of cards, which sets the staggered
                        // reveal in OneCardShowLastAni.
                        OneCardShowLastAni(j, cardobj.transform.Find("Panel"), cards.Count);
                    }

                    j++;
                }
            }

            if (islast)
            {
                // A final reveal ends here: renshu is hidden and no effect or voice plays.
                renshuObj.SetActive(false);
                return;
            }

            string otherFxPrefabPath = "";
            // Type 13 uses GetBombType. The values listed below each pick a 3D effect prefab;
            // value 2 plays the rocket effect; any other value plays the generic 2D bomb.
            if (ctype == 13)
            {
                int hasJokerType = GoFastCardHelper.GetBombType(outcards,out presevertype);
                if (hasJokerType == 3)
                {
                    otherFxPrefabPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab";
                }
                else if (hasJokerType == 5)
                {
                    otherFxPrefabPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab";
                }
                else if (hasJokerType == 6)
                {
                    otherFxPrefabPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab";
                }
                else if (hasJokerType == 10)
                {
                    otherFxPrefabPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab";
                }
                else if (hasJokerType == 7)
                {
                    otherFxPrefabPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab";
                }
                else if (hasJokerType == 11)
                {
                    otherFxPrefabPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab";
                }
                if (string.IsNullOrEmpty(otherFxPrefabPath))
                {
                    if (hasJokerType == 2)
                    {
                        // The FxPai target is found under a different ancestor on wide screens
                        // than on other screens.
                        GoFastChipTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? 
                            this.transform.parent.parent.Find("BottomParent/FxPai"):this.transform.parent.parent.parent.transform.Find("BottomParent/FxPai"));
                        SoundMgr.Instance.PlayVoice(UI.ThemeMgr.Instance.GetPathByName("voiceWangzha2", true));
                    }
                    else
                    {
                        GoFastChipTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1003, fxUiPosTran);
                        SoundMgr.Instance.PlayVoice("bomb");
                    }
                }
                else
                {
                    // The chosen prefab path goes to the 3D bomb effect together with this seat's
                    // gender.
                    GoFastChipTableFxCtrl.Instance.PlayFx_PlayCardBom3D(hasJokerType, otherFxPrefabPath, MonoSingleton<GoFastChipManager>.Instance.rightGender);
                }
            }
            else if (ctype == 7)
            {
                MonoSingleton<GoFastChipManager>.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
                SoundMgr.Instance.PlayVoice("liandui");
            }
            else if (ctype == 6)
            {
                MonoSingleton<GoFastChipManager>.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                SoundMgr.Instance.PlayVoice("shunzi");
            }
            else if (ctype == 9 || ctype == 10)
            {
                // Types 8, 9 and 10 play the same plane effect under the grandparent; only 9 and
                // 10 add the gendered voice line.
                MonoSingleton<GoFastChipManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", transform.parent.parent, 3f);
                        
                SoundMgr.Instance.PlayVoice("plane");
                // rightGender 1 selects the female voice; any other value selects the male voice.
                string gender = MonoSingleton<GoFastChipManager>.Instance.rightGender == 1 ? "female" : "male";
                SoundMgr.Instance.PlayVoice($"table_voice_{gender}_card_plane-2");
            }
            else if (ctype == 8)
            {
                MonoSingleton<GoFastChipManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", transform.parent.parent, 3f);
                        
                SoundMgr.Instance.PlayVoice("plane");
            }
            // The generic ChuPai voice is skipped only when a 3D bomb prefab was chosen above.
            if (!islast && string.IsNullOrEmpty(otherFxPrefabPath))
            {
                GoFastTableVoiceHelper.ChuPai(MonoSingleton<GoFastChipManager>.Instance.rightGender, outcards);
            }
        }
        /// <summary>
        /// 修改此处逻辑，通过游戏返回的状态去修改其他玩家的显示状态
        /// 如 0 准备 10 发牌 20 亮牌  40排名 50中途离开  但30状态很多流转 修改游戏流程状态30 不代表游戏内所有位置的流程都是30
        /// </summary>
        public void UpdateByTableSeat(Table.TableSeat tseat, int tablestat, bool isnewround, GameObject _cardPrefab_M)
        {
            // Unlike UpdateState, this always overwrites curStat and rebuilds the whole seat, even
            // when the state has not changed.
            curStat = tseat.state;
            switch (tseat.state)
            {
                // Pre-game states reset every marker and animation, but keep the player info panel
                // visible.
                case TableWorkStats.START: //0 准备 10 发牌 20 亮牌  40排名 50中途离开
                case TableWorkStats.PAIXU:
                case TableWorkStats.LIANGPAI:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    liuleAnim.SetActiveEx(false);
                    SetPaishuState(0);
                    SetJingDengState(0);
                    playerinfo.gameObject.SetActive(true);
                    break;
                case TableWorkStats.GAMING:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState(0);
                    playerinfo.gameObject.SetActive(true);
                    // If it is this seat's turn, a fresh 10-second countdown starts; the time
                    // already used by the server is not read here.
                    if (MonoSingleton<GoFastChipManager>.Instance.tableInfo.stat.nowop ==
                        MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
                    {
                        naozhongObj.SetActive(true);
                        _tableClock.PlayCountdown(DateTime.Now, 10);
                    }
                    else
                    {
                        naozhongObj.SetActive(false);
                        // Otherwise, if this seat holds the current top play, its cards are
                        // rebuilt from tableInfo.stat.topcard without animation, so a rejoining
                        // client sees the play to beat.
                        if (MonoSingleton<GoFastChipManager>.Instance.tableInfo.stat.topseat ==
                            MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
                        {
                            List<CardInfo> cards = CardCommon.GetCardListSorted(
                                MonoSingleton<GoFastChipManager>.Instance.tableInfo.stat.topcard, false);
                            foreach (CardInfo card in cards)
                            {
                                GameObject cardobj = Instantiate(_cardPrefab_M, outcardsTran);
                                cardobj.transform.LocalNormalize();
                                UI.CardEndComponent carde = cardobj.AddComponent<UI.CardEndComponent>();
                                carde.SetCardInfoByServerNum(card.ServerNum);
                            }
                        }
                    }

                    break;
                case TableWorkStats.JIESUAN:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState(0);
                    playerinfo.gameObject.SetActive(true);
                    break;
                case TableWorkStats.END:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState(0);
                    playerinfo.gameObject.SetActive(true);
                    break;
            }
            // Player info is refreshed for every state, including states no case above handles.
            playerinfo.SetPlayerNormalInfo(tseat, null, Vector3.one, false, false);
        }

        public void UpdateState(int state)
        {
            // Repeated calls with the same state are ignored, so the reset below runs only on a
            // real transition.
            if (curStat == state)
            {
                return;
            }

            curStat = state;
            switch (state)
            {
                case TableWorkStats.START: //0 准备 10 发牌 20 亮牌  40排名 50中途离开
                case TableWorkStats.PAIXU:
                case TableWorkStats.LIANGPAI:
                    // Entering START keeps the played cards and hides player info; PAIXU and
                    // LIANGPAI clear the cards and show player info.
                    if (state != TableWorkStats.START)
                    {
                        ClearOutCards();
                    }
                    buchuObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    SetPaishuState(0);
                    SetJingDengState(0);
                    playerinfo.gameObject.SetActive(state != TableWorkStats.START);
                    break;
                case TableWorkStats.JIESUAN: //0 准备 10 发牌 20 亮牌  40排名 50中途离开 30 
                case TableWorkStats.END:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    // Of the two end states, only END shows renshu.
                    renshuObj.SetActive(state == TableWorkStats.END);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    break;
                case TableWorkStats.GAMING:
                    // GAMING only records curStat here; turn and play updates then fill in the UI.
                    break;
            }
        }
        public void GameEndQuanguan()
        {
            // The effect loads asynchronously and is placed under the avatar; if loading returns
            // null, nothing appears.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("quanguan/quanguan_01.prefab", pre =>
            {
                if (pre != null)
                {
                    GameObject obj = Instantiate(pre,playerinfo._userAvatarInfo);
                    // DestroyByTime is given a destroyTime of 3 for the spawned effect.
                    var destroybytime = obj.AddComponent<DestroyByTime>();
                    destroybytime.destroyTime = 3f;
                }
            });
        }
        
        public void GameEndBaopei()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("baopeichongzhi/baopei_01.prefab", pre =>
            {
                if (pre != null)
                {
                    GameObject obj = Instantiate(pre,fxUiPosTran.transform);
                    var destroybytime = obj.AddComponent<DestroyByTime>();
                    destroybytime.destroyTime = 3f;
                }
            });
        }

        /// <summary>
        /// Places a Panel at its start offset and slides it left into place. Cards fill rows of 9
        /// from the right. Example: index 0 starts 8*43.8=350.4 units right and moves for
        /// 0.016*8+0.144=0.272s; index 8 starts in place for 0.144s. Index 10 is in row 1: it
        /// starts 306.6 units right and 46.5 up, stays hidden for 0.33s, then snaps down and
        /// appears.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            const int _cardNumForOneLine = 9;
            const float _panelOfssetX = 43.8f;
            const float _panelOfssetY = 46.5f;
            // Cards further right in the row travel further and take longer, so the whole row
            // lands almost together.
            float cardMoveTime = 0.016f * (_cardNumForOneLine - 1 - index % _cardNumForOneLine) +
                                 (0.16f - 0.016f); // 动画总时间
            _panel.localPosition = new Vector3(
                _panelPosX + (_cardNumForOneLine - 1 - index % _cardNumForOneLine) * _panelOfssetX,
                _panelPosY + index / _cardNumForOneLine * _panelOfssetY, _panel.localPosition.z);
            if (index >= _cardNumForOneLine)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                // Each tween overshoots 10 units left, then settles at the original x over 0.016s.
                _panel.DOLocalMoveX(_panelPosX - 10, cardMoveTime).SetEase(Ease.Linear).SetDelay(
                    index / _cardNumForOneLine * 0.33f).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, 0.016f).SetEase(Ease.Linear);
                };
                // A near-instant Y tween, delayed by 0.33s per row, returns later rows to the
                // original y and makes them visible on completion.
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay(
                    index / _cardNumForOneLine * 0.33f).onComplete = () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, cardMoveTime).SetEase(Ease.Linear).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, 0.016f).SetEase(Ease.Linear);
                };
            }
        }

        /// <summary>
        /// 显示头游效果
        /// </summary>
        /// <param name="rank">名次，1~3</param>
        public void ShowTouYouAni(GameObject go , GameObject dabaichui, Transform goParent, int rank)
        {
            // Rank 0 means no rank, so nothing is spawned and the badge state is not touched.
            if (rank == 0) return;
            _hadSetOrderPic = true;
            // Remembered so ResetOrderPic can destroy whatever this spawns.
            touyouParent = goParent;
            StartCoroutine(BeginShowTouYouAni(go , goParent, rank));
        }
        /// <summary>
        /// 开始头游、二游
        /// </summary>
        /// <param name="go"></param>
        /// <param name="goParent"></param>
        /// <param name="rank"></param>
        /// <returns></returns>
        private IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent, int rank)
        {
            // Missing template or parent ends quietly with no badge.
            if (go == null || goParent == null)
                yield break;
            GameObject obj = null;
            obj = Instantiate(go, goParent);
            obj.SetActiveEx(true);
            SkeletonGraphic touyouAni = obj.GetComponent<SkeletonGraphic>();
            if (touyouAni != null)
            {
                string aniName = "";
                // Ranks 1 and 2 have their own animations; any other rank, 3 included, uses the
                // third.
                if (rank == 1)
                {
                    aniName = "GD_paizhuo_touyou_Animation";
                }
                else if(rank == 2)
                {
                    aniName = "GD_paizhuo_eryou_Animation";
                }
                else
                {
                    aniName = "GD_paizhuo_sanyou_Animation";
                }
                touyouAni.AnimationState.SetAnimation(0, aniName, false);
            }

            SoundMgr.Instance.PlayVoice(MonoSingleton<GoFastChipManager>.Instance.GetYouVoiceName(MonoSingleton<GoFastChipManager>.Instance.rightGender, rank));
            // After the 2-second animation, the object shrinks and flies to the badge position in
            // parallel, both over 0.3s.
            yield return new WaitForSeconds(2f);
            obj.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.3f);

            obj.transform.DOMove(_orderPic.position, 0.3f).onComplete = () =>
            {
                Destroy(obj);
                // Unity's null check also catches a destroyed badge object, so DisplayYouPic runs
                // only while the badge still exists.
                if (_orderPic != null)
                {
                    DisplayYouPic(rank);
                }
            };
        }

        /// <summary>
        /// 根据头游、二游、三游设置对应图片
        /// </summary>
        /// <param name="order"></param>
        public void DisplayYouPic(int order)
        {
            // Only orders 1 to 4 are accepted; 4 keeps the default image, and 1 to 3 each pick
            // their own.
            if (order < 1 || order > 4) 
                return;
            string imgName = "guan_egg_head_mo_you.png";
            if (order == 1) 
                imgName = "guan_egg_head_tou_you.png";
            else if(order == 2)
                imgName = "guan_egg_head_er_you.png";
            else if(order == 3)
                imgName = "guan_egg_head_san_you.png";
            string path = "UI/Atlas/guanegg/" + imgName;
            // The sprite loads asynchronously, so the badge appears later, and the callback checks
            // again in case the badge or the load result is gone.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), obj =>
            {
                if (_orderPic == null || obj == null)
                    return;
                // The sprite is reassigned only when it differs.
                if (_orderPic.GetComponent<Image>().sprite != ((obj) as Sprite))
                    _orderPic.GetComponent<Image>().sprite = (obj) as Sprite;
                _orderPic.gameObject.SetActiveEx(true);
            });
            _hadSetOrderPic = true;
        }

        /// <summary>
        /// 重置上次名次图片状态
        /// </summary>
        public void ResetOrderPic()
        {
            // Stopping all coroutines on this component cancels a pending rank coroutine, and also
            // any score flights started through FlyScore or ShowFinalWinLose.
            StopAllCoroutines();
            if (touyouParent != null)
            {
                // Destroy is deferred, so the children stay reachable while this loop walks them.
                for (int i = touyouParent.childCount - 1; i >= 0; i--)
                {
                    Destroy(touyouParent.GetChild(i).gameObject);
                }
            }
            // Hiding the badge lets FlyScore start flights again.
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }
    }
}
