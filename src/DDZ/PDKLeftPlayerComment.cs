/*
 * Drives the left opponent's seat panel on the card table. It shows or hides the status badges, a
 * countdown clock, a card-count badge with a warning light, and the cards this player has played.
 * Seat snapshots arrive through UpdateByTableSeat and state changes through UpdateState, and both
 * store curStat. JiabeiHandler, NaozhongShow and OutCardsHandler only act while curStat is 30, so
 * those two methods must be called first. Played cards are cloned from a prefab the caller passes
 * in, placed under outCardList, animated with DOTween, and removed by ClearOutCards before the
 * next set is drawn.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DDZ;
using DDZ.Table;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// Needs children named outCardList, buchu, jiabei, bujiabei, chongzhi, renshu, jingshideng and
    /// DisplayTrans/{Clock,CardCount,ImgOperate}, plus BottomParent/FxUiPos_Left two levels up;
    /// Awake throws if any of them is missing.
    /// </summary>
    public class PDKLeftPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Holds only cloned card objects, because ClearOutCards destroys every child it has.
        /// </summary>
        private Transform outcardsTran;
        /// <summary>
        /// Found two parents up, so it depends on where this panel sits in the table hierarchy; the
        /// card-type effects and the baopei effect are spawned under it.
        /// </summary>
        private Transform fxUiPosTran;

        private GameObject buchuObj;
        private GameObject jiabeiObj;
        private GameObject bujiabeiObj;
        private GameObject chongzhiObj;
        private GameObject renshuObj;
        private GameObject naozhongObj;
        private GameObject paishuObj;
        private GameObject heisanObj;
        private Image heisanImg;
        private GameObject jingshidengObj;
        private Text cardNumTxt;

        public TableClock _tableClock;

        public TableRunPlayerInfo playerinfo;

        /// <summary>
        /// Last seat state taken from UpdateByTableSeat or UpdateState; compared against 30 by the
        /// guarded handlers.
        /// </summary>
        private int curStat;

        /// <summary>
        /// Last card count passed to updateCardsNum, kept so the warning voice plays once per
        /// change and not on every refresh.
        /// </summary>
        private int localCardNumSave;
        void Awake()
        {
            outcardsTran = this.transform.Find("outCardList");
            fxUiPosTran = this.transform.parent.parent.transform.Find("BottomParent/FxUiPos_Left");
            
            buchuObj = this.transform.Find("buchu").gameObject;
            jiabeiObj = this.transform.Find("jiabei").gameObject;
            bujiabeiObj = this.transform.Find("bujiabei").gameObject;
            chongzhiObj = this.transform.Find("chongzhi").gameObject;
            renshuObj = this.transform.Find("renshu").gameObject;
            naozhongObj = this.transform.Find("DisplayTrans/Clock").gameObject;
            // TableClock is added at runtime and initialised here, so every later PlayCountdown
            // call relies on Awake having run first.
            _tableClock = naozhongObj.AddComponent<TableClock>();
            _tableClock.Init();
            paishuObj = this.transform.Find("DisplayTrans/CardCount").gameObject;
            heisanObj = this.transform.Find("DisplayTrans/ImgOperate").gameObject;
            heisanImg = heisanObj.GetComponent<Image>();
            jingshidengObj = this.transform.Find("jingshideng").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            
            // Every indicator starts hidden; state updates and handlers turn on only the ones they
            // need.
            buchuObj.SetActive(false);
            jiabeiObj.SetActive(false);
            bujiabeiObj.SetActive(false);
            chongzhiObj.SetActive(false);
            naozhongObj.SetActive(false);
            paishuObj.SetActive(false);
            heisanObj.SetActive(false);
            renshuObj.SetActive(false);
            jingshidengObj.SetActive(false);
            
            // Applies the current card-back look at once; later changes arrive through the event
            // registered below.
            UpdateCardBack();

            OnAddListener();
        }
        void OnDestroy()
        {
            // Matches the Register in Awake so the event center does not keep a delegate for a
            // destroyed panel.
            OnRemoveListener();
        }
        

        private void OnAddListener()
        {
            // Event 4206 re-runs UpdateCardBack whenever it is raised.
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        public void UpdateCardBack()
        {
            // The card-count badge doubles as the card back, so the background is applied to its
            // Image.
            var cardCountTf = transform.Find("DisplayTrans/CardCount");
            var cardBack = cardCountTf.GetComponent<Image>();
            // If the node has no Image component, GetComponent returns null and the background is
            // left unchanged.
            if (cardBack != null)
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(cardBack, false);
            }
        }

        public void HeiSanShow()
        {
            // Starts fully transparent and fades to opaque over 0.2 s, so the icon appears
            // gradually instead of popping in.
            heisanImg.color = new Color(1f, 1f, 1f, 0f);
            heisanObj.gameObject.SetActive(true);
            heisanImg.DOColor(new Color(1f, 1f, 1f, 1f), 0.2f);
        }

        public void HeiSanHide()
        {
            heisanObj.SetActive(false);
        }
        /// <summary>
        /// Only the ordering of mul against 2 matters: 2 or more shows jiabei, and anything lower
        /// (for example 1 or 0) shows bujiabei. Either way the other badges and the clock are
        /// hidden.
        /// </summary>
        public void JiabeiHandler(int mul)
        {
            //这里直接屏蔽接受消息，防止网络延迟，导致UI显示错乱
            if (curStat != 30) return;

            heisanObj.SetActive(false);
            if (mul >= 2)
            {
                jiabeiObj.SetActive(true);
                bujiabeiObj.SetActive(false);
                chongzhiObj.SetActive(false);
                renshuObj.SetActive(false);
            }
            else
            {
                jiabeiObj.SetActive(false);
                bujiabeiObj.SetActive(true);
                chongzhiObj.SetActive(false);
                renshuObj.SetActive(false);
            }
            NaozhongHide();
        }

        /// <summary>
        /// Clears every doubling-phase indicator and the clock without touching played cards or the
        /// card count.
        /// </summary>
        public void JiabeiEnd()
        {
            heisanObj.SetActive(false);
            jiabeiObj.SetActive(false);
            bujiabeiObj.SetActive(false);
            chongzhiObj.SetActive(false);
            renshuObj.SetActive(false);
            heisanObj.SetActive(false);
            NaozhongHide();
        }
        public void ChongzhiHandler()
        {
            jiabeiObj.SetActive(false);
            bujiabeiObj.SetActive(false);
            chongzhiObj.SetActive(true);
            renshuObj.SetActive(false);
        }
        public void ChongzhiEndHandler()
        {
            chongzhiObj.SetActive(false);
        }

        public void RenshuHandler()
        {
            jiabeiObj.SetActive(false);
            bujiabeiObj.SetActive(false);
            chongzhiObj.SetActive(false);
            renshuObj.SetActive(true);
        }

        /// <summary>
        /// Always shows the count badge. For a count of 1 or 2 it also lights the warning lamp and
        /// plays the card-count voice, but only when the count differs from the last one seen.
        /// </summary>
        public void updateCardsNum(int num)
        {
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            if (num > 0 && num <= 2)
            {
                jingshidengObj.SetActive(true);

                // Example: 3, then 2, then 2, then 1 plays the voice on 2 and on 1 only. Any count
                // outside 1..2 resets the saved value, so a later drop to 2 plays again.
                if (num != this.localCardNumSave)
                {
                    this.localCardNumSave = num;
                    PDKTableVoiceHelper.BaoPai(MonoSingleton<PaodekuaiManager>.Instance.leftGender, num);
                }
            }
            else
            {
                this.localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }

        public void ClearOutCards()
        {
            buchuObj.SetActive(false);
            // Destroy is deferred to the end of the frame, so childCount stays the same during the
            // loop and every child is visited. SetActive(false) hides each one at once, in the
            // same frame.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                GameObject.Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }
        
        /// <summary>
        /// Restarts the countdown from now for time seconds and hides the operation icon; it is
        /// ignored outside state 30.
        /// </summary>
        public void NaozhongShow(int time)
        {
            if(curStat != 30)
                return;
            heisanObj.SetActive(false);
            naozhongObj.SetActive(true);
            _tableClock.PlayCountdown(System.DateTime.Now, time);
        }
        public void NaozhongHide()
        {
            naozhongObj.SetActive(false);
        }

        /// <summary>
        /// Draws one played hand. When islast is false it plays the pop-in animation, the effect
        /// for the card type, and the voices. When islast is true it lays the cards out with
        /// OneCardShowLastAni and stays silent; replays are also accepted outside state 30.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, bool islast = false)
        {
            //这里直接屏蔽接受消息，防止网络延迟，导致UI显示错乱
            if(curStat != 30 && !islast)
                return;

            // An empty hand shows the pass badge (not for replays) and plays the pass voice. The
            // code then continues with an empty list, so no cards are added.
            if (outcards == null || outcards.Count == 0)
            {
                buchuObj.SetActive(!islast);
                if (!islast)
                {
                    PDKTableVoiceHelper.YaoBuQi(MonoSingleton<PaodekuaiManager>.Instance.leftGender);
                }
            }

            int firstNum = 0;
            int feijiCount = 0;
            int ctype = 0;
            // The type is only computed for live plays; with islast it stays 0, so replays always
            // take the final branch.
            if (!islast)
            {
                ctype = PDKCardHelper.GetCardType(outcards, out firstNum, out feijiCount);
            }
            // Plays of type 3 or 6 are redrawn in SortSandai order and type 4 in SortShunzi order,
            // both from the sorted server numbers; every other type keeps the GetCardListSorted
            // order.
            var localSortCardList = CardCommon.GetCardListSorted(outcards);
            
            if (ctype == 3 || ctype == 6)
            {
                if (!islast)
                {
                    var serverNumList = new List<int>();
                    for (var i = 0; i < localSortCardList.Count; i++)
                    {
                        serverNumList.Add(localSortCardList[i].ServerNum);
                    }
                    var sortedCardNum = PDKCardHelper.SortSandai(serverNumList);
                    var insertNum = 0;
                    foreach (var servernum in sortedCardNum)
                    {
                        var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                        tmpcopy.transform.LocalNormalize();
                        var cardcomp = tmpcopy.AddComponent<CardEndComponent>();
                        cardcomp.SetCardInfoByServerNum(servernum);

                        // Stops any tween still running on a reused transform before new ones
                        // start on it.
                        tmpcopy.transform.DOKill();
                        var tmpCanvasGroup = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
                        tmpCanvasGroup.alpha = 0;
                        // Pop-in: the card starts at scale 1.08 and alpha 0, fades in over 0.035 s
                        // while shrinking to OutCardNarrowScale, then settles to scale 1 over 0.1
                        // s.
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        tmpCanvasGroup.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = delegate
                        {
                            tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                        };

                        // The inner Panel rises 4 units in 0.035 s and drops back to its recorded
                        // start Y in 0.1 s, giving a small bounce.
                        var panel = tmpcopy.transform.Find("Panel");
                        var initPosY = panel.localPosition.y;
                        var endPosY = panel.localPosition.y + 4;
                        panel.DOKill();
                        panel.DOLocalMoveY(endPosY, 0.035f).SetEase(Ease.Linear).onComplete = delegate
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };

                        insertNum++;
                    }
                }
            }
            else if(ctype == 4)
            {
                var serverNumList = new List<int>();
                for (var i = 0; i < localSortCardList.Count; i++)
                {
                    serverNumList.Add(localSortCardList[i].ServerNum);
                }
                var sortedCardNum = PDKCardHelper.SortShunzi(serverNumList);
                var insertNum = 0;
                foreach (var servernum in sortedCardNum)
                {
                    var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    var cardcomp = tmpcopy.AddComponent<CardEndComponent>();
                    cardcomp.SetCardInfoByServerNum(servernum);
                    if (!islast)
                    {
                        tmpcopy.transform.DOKill();
                        var tmpCanvasGroup = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
                        tmpCanvasGroup.alpha = 0;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        tmpCanvasGroup.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = delegate
                        {
                            tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                        };

                        var panel = tmpcopy.transform.Find("Panel");
                        var initPosY = panel.localPosition.y;
                        var endPosY = panel.localPosition.y + 4;
                        panel.DOKill();
                        panel.DOLocalMoveY(endPosY, 0.035f).SetEase(Ease.Linear).onComplete = delegate
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };
                    }
                    else
                    {
                        // In replay mode each card is staggered by its index instead of popping
                        // in.
                        OneCardShowLastAni(insertNum, tmpcopy.transform.Find("Panel"), serverNumList.Count);
                    }
                    insertNum++;
                }
            }
            else
            {
                // The default path for all other types, including empty or type-0 hands, draws
                // cards in sorted order.
                var overIndex = 0;
                foreach (CardInfo card in localSortCardList)
                {
                    var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    var cardcomp = tmpcopy.AddComponent<CardEndComponent>();
                    cardcomp.SetCardInfoByServerNum(card.ServerNum);
                    if (!islast)
                    {
                        tmpcopy.transform.DOKill();
                        var tmpCanvasGroup = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
                        tmpCanvasGroup.alpha = 0;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        tmpCanvasGroup.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = delegate
                        {
                            tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                        };

                        var panel = tmpcopy.transform.Find("Panel");
                        var initPosY = panel.localPosition.y;
                        var endPosY = panel.localPosition.y + 4;
                        panel.DOKill();
                        panel.DOLocalMoveY(endPosY, 0.035f).SetEase(Ease.Linear).onComplete = delegate
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };
                    }
                    else
                    {
                        OneCardShowLastAni(overIndex, tmpcopy.transform.Find("Panel"), localSortCardList.Count);
                    }
                    overIndex++;
                }
            }

            // Replays only clear the renshu badge. Live plays pick an effect and a voice by type:
            // 7 bomb, 5 liandui, 4 shunzi, 6 plane.
            if (islast)
            {
                renshuObj.SetActive(false);
            }
            else if (ctype == 7)
            {
                PDKTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1002, fxUiPosTran);
                SoundMgr.Instance.PlayVoice("bomb");
            }
            else if (ctype == 5)
            {
                MonoSingleton<PaodekuaiManager>.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3, false);
                SoundMgr.Instance.PlayVoice("liandui");
            }
            else if (ctype == 4)
            {
                MonoSingleton<PaodekuaiManager>.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
               SoundMgr.Instance.PlayVoice("shunzi");
            }
            else if (ctype == 6)
            {
                // The plane effect is parented two levels up, not under fxUiPosTran like the other
                // types.
                MonoSingleton<PaodekuaiManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab",transform.parent.parent, 3, false);
                SoundMgr.Instance.PlayVoice("plane");
            }

            //播放出牌声音
            if (!islast)
            {
                // The play voice gets the actual card list, so an empty hand also reaches it after
                // YaoBuQi.
                PDKTableVoiceHelper.ChuPai(MonoSingleton<PaodekuaiManager>.Instance.leftGender, outcards);
            }
        }

        /// <summary>
        /// Rebuilds the whole panel from a seat snapshot. It sets curStat first so the guarded
        /// handlers follow the new state, and it finishes by refreshing the player info for every
        /// state, including values not listed in the switch.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, bool isnewround, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case 0:
                case 10:
                case 20:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    chongzhiObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    playerinfo.gameObject.SetActive(true);
                    playerinfo.JudgeJiabeiFunc(0);
                    break;

                case 30:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    chongzhiObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    playerinfo.gameObject.SetActive(true);
                    // The seat's doubling value is passed to the player info here; other states
                    // pass 0.
                    playerinfo.JudgeJiabeiFunc(tseat.@double);

                    // With table stat 18, a doubling value of 0 starts a 3-second clock. Otherwise
                    // the value picks a badge: 2 shows jiabei and 1 shows bujiabei.
                    if (tablestat == 18)
                    {
                        if (tseat.@double == 0)
                        {
                            naozhongObj.SetActive(true);
                            _tableClock.PlayCountdown(System.DateTime.Now, 3);
                        }
                        else
                        {
                            jiabeiObj.SetActive(tseat.@double == 2);
                            bujiabeiObj.SetActive(tseat.@double == 1);
                        }
                    }
                    else
                    {
                        // Otherwise a 10-second clock runs if the table's current operator is the
                        // left seat. Failing that, if this seat owns the top card set, those cards
                        // are redrawn without animation.
                        if (MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.nowop == MonoSingleton<PaodekuaiManager>.Instance.leftSeatId)
                        {
                            //当前正在倒计时中
                            naozhongObj.SetActive(true);
                            _tableClock.PlayCountdown(System.DateTime.Now, 10);
                        }
                        else
                        {
                            naozhongObj.SetActive(false);
                            if (MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.topseat == MonoSingleton<PaodekuaiManager>.Instance.leftSeatId)
                            {
                                //桌子当前有牌
                                var tempCardList = CardCommon.GetCardListSorted(MonoSingleton<PaodekuaiManager>.Instance.tableInfo.stat.topcard);
                                foreach (var card in tempCardList)
                                {
                                    var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                                    tmpcopy.transform.LocalNormalize();
                                    var cardcomp = tmpcopy.AddComponent<CardEndComponent>();
                                    cardcomp.SetCardInfoByServerNum(card.ServerNum);
                                }
                            }
                        }
                    }

                    break;

                case 40:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    // States 40 and 50 differ only in whether the chongzhi or the renshu badge is
                    // shown.
                    chongzhiObj.SetActive(true);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    playerinfo.gameObject.SetActive(true);
                    playerinfo.JudgeJiabeiFunc(0);  //防止顺序错乱
                    break;

                case 50:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    chongzhiObj.SetActive(false);
                    renshuObj.SetActive(true);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    playerinfo.gameObject.SetActive(true);
                    playerinfo.JudgeJiabeiFunc(0);//防止顺序错乱
                    break;
            }
            // Called after the switch so the player info is refreshed even when the state matches
            // no case.
            playerinfo.SetPlayerNormalInfo(tseat, null, Vector3.one, false);

        }

        /// <summary>
        /// Handles a plain state change. A repeated state returns early, so the same notification
        /// does not clear cards twice. Values outside the listed cases only update curStat.
        /// </summary>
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
                    // State 0 keeps the played cards and hides the player info; states 10 and 20
                    // clear the cards and show the player info.
                    if (state != 0)
                    {
                        ClearOutCards();
                    }

                    buchuObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    chongzhiObj.SetActive(false);
                    renshuObj.SetActive(false);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    playerinfo.gameObject.SetActive((state != 0));
                    playerinfo.JudgeJiabeiFunc(0);
                    break;
                // Unlike UpdateByTableSeat, this branch leaves the card count, the warning light
                // and the player info as they are.
                case 40:
                case 50:
                    ClearOutCards();
                    buchuObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    chongzhiObj.SetActive(40 == state);
                    renshuObj.SetActive(50 == state);
                    heisanObj.SetActive(false);
                    naozhongObj.SetActive(false);
                    break;
            }
        }

        public void GameEndQuanguan()
        {
            // The effect loads through a callback; if loading yields null nothing is shown. The
            // clone goes under the player's avatar and gets DestroyByTime with a time of 3.
            MonoSingleton<ResourceMgr>.Instance.LoadEff("quanguan/quanguan_01.prefab", delegate (GameObject pre)
            {
                if (pre != null)
                {
                    GameObject obj = Object.Instantiate(pre, playerinfo._userAvatarInfo);
                    obj.AddComponent<DestroyByTime>().destroyTime = 3f;
                }
            });
        }

        public void GameEndBaopei()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff("baopeichongzhi/baopei_01.prefab", delegate (GameObject pre)
            {
                if (pre != null)
                {
                    // Same loading pattern as GameEndQuanguan, but the clone is placed at the side
                    // effect anchor.
                    var parent = this.fxUiPosTran.transform;
                    GameObject obj = Object.Instantiate(pre, parent);
                    obj.AddComponent<DestroyByTime>().destroyTime = 3f;
                }
            });
        }

        /// <summary>
        /// Lays out one card in a grid of 9 per row and slides it into place. The panel is shifted
        /// left by 43.8 per column and up by 46.5 per row, then tweened to home X+10 and back to
        /// home X. Example: index 10 is column 1, row 1, so it gets offset (-43.8, 46.5), a 0.16 s
        /// slide and a 0.33 s delay.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel,int allNum)
        {
            var _panelPosX = _panel.localPosition.x;
            var _panelPosY = _panel.localPosition.y;
            var row = 9;
            var offsetX = (index % row) * -43.8f;
            var offsetY = (index / row) * 46.5f;
            var _closeTime = 0.016f;
            // Slide time grows by 0.016 s per column from 0.144 s at column 0, so cards further
            // right finish later.
            var moveX = 0.16f + (index % row) * _closeTime - _closeTime;
            _panel.localPosition = new Vector3(_panelPosX + offsetX, _panelPosY + offsetY, _panel.localPosition.z);
            // Rows after the first start hidden. After a 0.33 s delay per row they drop back to
            // home Y in 0.01 s and are shown when that move finishes.
            if (index >= row)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX+ 10, moveX).SetEase(Ease.Linear).SetDelay((index / row) * 0.33f).onComplete = delegate
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay((index / row) * 0.33f).onComplete = delegate
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                // First-row cards have no Y offset, so only the horizontal slide and its 0.016 s
                // settle are needed.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10, moveX).SetEase(Ease.Linear).onComplete = delegate
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
            }
        }
    }
}
