/*
 * Drives the local player's seat UI at a PaodekuaiManager table. It manages the jiabei and
 * bujiabei buttons, the hint and play buttons, the cancel-robot button, one shared countdown
 * clock, the status badges and the area that shows the player's played cards. Awake finds every
 * child by path, wires the clicks to TableMsgSender messages and hides everything. After that,
 * outside handlers drive the UI: UpdateByTableSeat and UpdateState set curStat and the visibility
 * for each seat state. JiabeiShow, JiabeiHandler, TiChuPaiShow and OutCardsHandler do nothing
 * unless curStat is 30, except when OutCardsHandler is called with islast set. The single clock
 * object is moved between the jiabei clock anchor and the play clock anchor each time it is shown.
 */
using DDZ;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Attach this to the seat root whose children match the paths used in Awake. Its grandparent
    /// must hold BottomParent/FxUiPos_My, and playerinfo and fxHeadUiPosTran must be assigned from
    /// outside before the state and end-of-game methods run.
    /// </summary>
    public class PDKMyPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Holds the last seat state set by UpdateByTableSeat or UpdateState. Several handlers
        /// check it for the value 30 and return early otherwise. It starts at 0, so those handlers
        /// stay inactive until a state update arrives.
        /// </summary>
        private int curStat;
        private Button jiabeiBtn;
        private Button bujiabeiBtn;
        /// <summary>
        /// This one clock object serves both the jiabei prompt and the play prompt. Each show call
        /// reparents it under jiabeiClockTrans or chupaiClockTrans and zeroes its local position.
        /// </summary>
        private GameObject naozhongObj;
        private Transform jiabeiClockTrans;
        private GameObject renshuObj;
        private Button tuoguanBtn;
        private GameObject buchuObj;
        /// <summary>
        /// Parent of the played-card display objects. ClearOutCards empties it, and OutCardsHandler
        /// and UpdateByTableSeat fill it with instances of the passed card prefab.
        /// </summary>
        private Transform myOutCardsTran;
        private Transform fxUiPosTran;
        public Button chupaiBtn;
        public Button tishiBtn;
        public GameObject tishiGrayBtn;
        private Transform chupaiClockTrans;
        private GameObject jiabeiObj;
        private GameObject bujiabeiObj;

        /// <summary>
        /// Added at runtime in Awake to the clock object rather than assigned in the inspector, so
        /// any value set in the inspector is replaced there.
        /// </summary>
        public TableClock _tableClock;
        public TableRunPlayerInfo playerinfo;
        public Transform fxHeadUiPosTran;

        /// <summary>
        /// Lookups use Transform.Find with fixed paths, so a renamed or missing child makes the
        /// GetComponent or gameObject access throw and stops the rest of setup.
        /// </summary>
        void Awake()
        {
            jiabeiBtn = transform.Find("OpParent/CallScoreOp/BtnCall").GetComponent<Button>();
            bujiabeiBtn = transform.Find("OpParent/CallScoreOp/BtnNotCall").GetComponent<Button>();
            tishiBtn = transform.Find("OpParent/PlayCardCanNotPassOp/BtnHint").GetComponent<Button>();
            tishiGrayBtn = transform.Find("OpParent/PlayCardCanNotPassOp/BtnHintGray").gameObject;
            chupaiBtn = transform.Find("OpParent/PlayCardCanNotPassOp/BtnPlayCard").GetComponent<Button>();
            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();
            jiabeiClockTrans = transform.Find("OpParent/CallScoreOp/clock");
            chupaiClockTrans = transform.Find("OpParent/PlayCardCanNotPassOp/clock");
            naozhongObj = transform.Find("Clock").gameObject;
            // Init runs here, before any PlayCountdown call, because every later show path starts
            // a countdown on this component.
            _tableClock = naozhongObj.AddComponent<TableClock>();
            _tableClock.Init();
            renshuObj = transform.Find("renshu").gameObject;
            buchuObj = transform.Find("buchu").gameObject;
            bujiabeiObj = transform.Find("bujiabei").gameObject;
            jiabeiObj = transform.Find("jiabei").gameObject;
            myOutCardsTran = transform.Find("outCardList");
            // This is resolved through the grandparent, outside this object's own hierarchy. The
            // bomb, liandui and shunzi effects in OutCardsHandler are spawned at this anchor.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            // Both jiabei buttons hide themselves and each other before sending, so the player can
            // send only one choice per prompt. The jiabei button sends the value 2 and the
            // bujiabei button sends 1, together with the room, table and seat ids from
            // PaodekuaiManager.
            jiabeiBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                jiabeiBtn.gameObject.SetActive(false);
                bujiabeiBtn.gameObject.SetActive(false);
                TableMsgSender.Instance.SendMsg_JiaBei(2, PaodekuaiManager.Instance.tableInfo.roomId, PaodekuaiManager.Instance.tableInfo.tableId, PaodekuaiManager.Instance.mySeatId);
            });

            bujiabeiBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                jiabeiBtn.gameObject.SetActive(false);
                bujiabeiBtn.gameObject.SetActive(false);
                TableMsgSender.Instance.SendMsg_JiaBei(1, PaodekuaiManager.Instance.tableInfo.roomId, PaodekuaiManager.Instance.tableInfo.tableId, PaodekuaiManager.Instance.mySeatId);
            });

            // Everything starts hidden. The buttons, clock and badges become visible only through
            // the show handlers or a state update.
            jiabeiBtn.gameObject.SetActive(false);
            bujiabeiBtn.gameObject.SetActive(false);
            chupaiBtn.gameObject.SetActive(false);
            tuoguanBtn.gameObject.SetActive(false);
            naozhongObj.gameObject.SetActive(false);
            renshuObj.gameObject.SetActive(false);
            buchuObj.gameObject.SetActive(false);
            bujiabeiObj.SetActive(false);
            jiabeiObj.SetActive(false);

            chupaiBtn.gameObject.SetActive(false);
            tishiBtn.gameObject.SetActive(false);
            tishiGrayBtn.gameObject.SetActive(false);

            // Clicking only sends the cancel-robot request and leaves the button visible. It is
            // hidden later by TuoguanHandler(false) or by a state update that sets it from the
            // seat's robot flag.
            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CancelRobot(PaodekuaiManager.Instance.tableInfo.roomId, PaodekuaiManager.Instance.tableInfo.tableId, PaodekuaiManager.Instance.mySeatId);
            });

            tuoguanBtn.gameObject.SetActive(false);

            // The buttons must already be found here, because the styling reads the Image on each
            // of them.
            UpdateOperateBtn();
        }

        /// <summary>
        /// Applies skins through TableManager.ChangeOperateBtn, using the style keys "yellow",
        /// "blue", "gray" and "blueBig" with an empty second argument. The play button and the
        /// jiabei button get yellow, the hint and bujiabei buttons get blue, the disabled hint gets
        /// gray, and the cancel-robot button gets blueBig.
        /// </summary>
        private void UpdateOperateBtn()
        {
            Image chupaiMaskPic = chupaiBtn.GetComponent<Image>();
            Image tishiMaskPic = tishiBtn.GetComponent<Image>();
            Image tishiGrayMaskPic = tishiGrayBtn.GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(chupaiMaskPic, "yellow", ""); ;
            TableManager.Instance.ChangeOperateBtn(tishiMaskPic, "blue","");
            TableManager.Instance.ChangeOperateBtn(tishiGrayMaskPic, "gray","");

            Image jiaBeiMaskPic = jiabeiBtn.GetComponent<Image>();
            Image bujiaBeiMaskPic = bujiabeiBtn.GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(jiaBeiMaskPic, "yellow", "");
            TableManager.Instance.ChangeOperateBtn(bujiaBeiMaskPic, "blue", "");

            Image tuoGuanMaskPic = tuoguanBtn.GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(tuoGuanMaskPic, "blueBig", "");
        }

        /// <summary>
        /// Runs only in seat state 30. If PaodekuaiManager allows jiabei, it shows both choice
        /// buttons and starts a countdown of the given length from now. Otherwise it shows nothing
        /// and sends the value 1 itself, the same message the bujiabei button sends.
        /// </summary>
        public void JiabeiShow(int time)
        {
            if (curStat != 30)
            {
                return;
            }

            if (PaodekuaiManager.Instance.canJiabei)
            {
                naozhongObj.gameObject.SetActive(true);
                jiabeiBtn.gameObject.SetActive(true);
                bujiabeiBtn.gameObject.SetActive(true);
                // Moves the shared clock under the jiabei anchor and zeroes its local position so
                // it sits on that anchor, wherever the play prompt left it.
                naozhongObj.transform.SetParent(jiabeiClockTrans);
                naozhongObj.transform.localPosition = Vector3.zero;
                _tableClock.PlayCountdown(System.DateTime.Now, time);
                return;
            }
            else
            {
                naozhongObj.gameObject.SetActive(false);
                jiabeiBtn.gameObject.SetActive(false);
                bujiabeiBtn.gameObject.SetActive(false);
                TableMsgSender.Instance.SendMsg_JiaBei(1, PaodekuaiManager.Instance.tableInfo.roomId, PaodekuaiManager.Instance.tableInfo.tableId, PaodekuaiManager.Instance.mySeatId);
            }
        }

        /// <summary>
        /// Shows the result of a jiabei choice as a badge. Any mul of 2 or more shows the jiabei
        /// badge, and anything lower, including 0 and negatives, shows the bujiabei badge. For
        /// example, mul 2 shows jiabei and mul 1 shows bujiabei. The prompt, the play buttons and
        /// the clock are hidden first.
        /// </summary>
        public void JiabeiHandler(int mul)
        {
            if (curStat != 30)
            {
                return;
            }
            TiChuPaiHide();
            jiabeiBtn.gameObject.SetActive(false);
            bujiabeiBtn.gameObject.SetActive(false);
            naozhongObj.gameObject.SetActive(false);

            if (mul >= 2)
            {

                jiabeiObj.SetActive(true);
                bujiabeiObj.SetActive(false);
            }
            else
            {
                jiabeiObj.SetActive(false);
                bujiabeiObj.SetActive(true);
            }
        }

        /// <summary>
        /// Clears the clock and both jiabei badges without checking curStat, so it works in any
        /// state.
        /// </summary>
        public void JiabeiEnd()
        {
            naozhongObj.gameObject.SetActive(false);
            jiabeiObj.SetActive(false);
            bujiabeiObj.SetActive(false);
        }

        /// <summary>
        /// Exactly one hint variant is shown: the active hint button when cantishi is true,
        /// otherwise the gray one. The play button is always shown, and the clock moves to the play
        /// anchor and counts down naozhongtime from now. Nothing happens unless curStat is 30.
        /// </summary>
        public void TiChuPaiShow(bool cantishi, int naozhongtime)
        {
            if (curStat != 30)
            {
                return;
            }

            chupaiBtn.gameObject.SetActive(true);
            naozhongObj.gameObject.SetActive(true);
            tishiBtn.gameObject.SetActive(cantishi);
            tishiGrayBtn.SetActive(!cantishi);
            naozhongObj.transform.SetParent(chupaiClockTrans);
            naozhongObj.transform.localPosition = Vector3.zero;
            _tableClock.PlayCountdown(System.DateTime.Now, naozhongtime);
        }

        /// <summary>
        /// Hides the play prompt together with the clock. The clock is shared, so this also hides
        /// it if it was counting down for jiabei.
        /// </summary>
        public void TiChuPaiHide()
        {
            tishiBtn.gameObject.SetActive(false);
            tishiGrayBtn.SetActive(false);
            chupaiBtn.gameObject.SetActive(false);
            naozhongObj.gameObject.SetActive(false);
        }

        /// <summary>
        /// Each child is deactivated before Destroy so it disappears at once, because Unity runs
        /// Destroy at the end of the frame. For the same reason childCount stays the same during
        /// the loop, so the index walks over every child.
        /// </summary>
        public void ClearOutCards()
        {
            buchuObj.SetActive(false);
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(myOutCardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Hides the played cards from the hand and rebuilds them in the out-card area, then
        /// animates the area and plays the effect for the card type. When islast is true, the
        /// curStat gate, the card-type lookup, the effects and the voice are skipped, so only the
        /// cards and the animation appear.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<CardEndgameClickable> mycardslist, GameObject _cardPrefab_M, bool islast = false)
        {
            if (curStat != 30 && !islast)
            {
                return;
            }

            // An empty or null play shows the buchu badge and the YaoBuQi voice when islast is
            // false. When islast is true it only hides the badge. In both cases it returns before
            // the animation runs.
            if (outcards == null || outcards.Count == 0)
            {
                buchuObj.SetActive(!islast);

                if (!islast)
                {
                    PDKTableVoiceHelper.YaoBuQi(PaodekuaiManager.Instance.myGender);
                }
                return;
            }

            int outcardvalue = 0;
            int outcardnum = 0;
            int outcardstyle = 0;
            // outcardstyle stays 0 when islast is true, so the ordering falls through to the plain
            // sorted branch and none of the type effects match.
            if (!islast)
            {
                outcardstyle = PDKCardHelper.GetCardType(outcards, out outcardvalue, out outcardnum);
            }
            // The display follows the CardInfo order from CardCommon.GetCardListSorted unless a
            // type-specific reorder below replaces it.
            List<CardInfo> outCardsToShow = CardCommon.GetCardListSorted(outcards);//打出的牌查看
            //按照牌类型检索相应卡牌并隐藏
            if ((!islast) && (outcardstyle == 3 || outcardstyle == 6))
            {
                // Styles 3 and 6 are reordered by SortSandai. A display card is instantiated for
                // every hand card whose cardnum equals each value, and that hand card is
                // deselected and hidden. A value with no match in the hand produces no display
                // card.
                List<int> newerState = new List<int>();//找新的牌
                for (int i = 0; i < outCardsToShow.Count; i++)
                {
                    newerState.Add(outCardsToShow[i].ServerNum);
                }
                var newSortedCards = PDKCardHelper.SortSandai(newerState);
                foreach (int val in newSortedCards)
                {
                    foreach (CardEndgameClickable card in mycardslist)
                    {
                        if (val == card.cardnum)
                        {
                            GameObject objCard = Instantiate(_cardPrefab_M, myOutCardsTran);
                            objCard.transform.LocalNormalize();
                            objCard.AddComponent<CardEndComponent>().SetCardInfoByServerNum(val);
                            card.SetSelected(false);
                            card.gameObject.SetActive(false);
                        }
                    }
                }

            }
            else
            {

                // Style 4 uses the SortShunzi order. Matching works the same way as in the branch
                // above, except that the hand card is hidden without SetSelected being called.
                if (!islast && outcardstyle == 4)
                {
                    List<int> newerState = new List<int>();//找新的牌
                    for (int i = 0; i < outCardsToShow.Count; i++)
                    {
                        newerState.Add(outCardsToShow[i].ServerNum);
                    }
                    var newSortedCards = PDKCardHelper.SortShunzi(newerState);
                    foreach (int val in newSortedCards)
                    {
                        foreach (CardEndgameClickable card in mycardslist)
                        {
                            if (val == card.cardnum)
                            {
                                GameObject objCard = Instantiate(_cardPrefab_M, myOutCardsTran);
                                objCard.transform.LocalNormalize();
                                objCard.AddComponent<CardEndComponent>().SetCardInfoByServerNum(val);
                                card.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    // Every other case, including islast and unknown styles, matches the hand in
                    // the order GetCardListSorted returned.
                    foreach (CardInfo val in outCardsToShow)
                    {
                        foreach (CardEndgameClickable card in mycardslist)
                        {
                            if (val.ServerNum == card.cardnum)
                            {
                                GameObject objCard = Instantiate(_cardPrefab_M, myOutCardsTran);
                                objCard.transform.LocalNormalize();
                                objCard.AddComponent<CardEndComponent>().SetCardInfoByServerNum(val.ServerNum);
                                card.gameObject.SetActive(false);
                            }
                        }
                    }
                }

            }
            //播放缩放动画
            myOutCardsTran.DOKill(false);
            // The kill above stops any running tweens on this transform first. The area then
            // starts invisible at scale 1.08, fades in over 0.035 seconds while shrinking to
            // TableManager's OutCardNarrowScale, and then settles to scale 1 over 0.1 seconds.
            var canvasGroup = myOutCardsTran.gameObject.GetOrAddComponent<CanvasGroup>();
            canvasGroup.alpha = 0;
            myOutCardsTran.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
            canvasGroup.DOFade(1, 0.035f);
            myOutCardsTran.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = () =>
            {
                myOutCardsTran.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
            };

            // Small bounce: the area moves up 4 units from its current local y over 0.035 seconds,
            // then back to the captured y over 0.1 seconds. For example, a y of 0 goes to 4 and
            // then back to 0.
            float initPosY = myOutCardsTran.transform.localPosition.y;
            float nextPosY = myOutCardsTran.transform.localPosition.y + 4;
            myOutCardsTran.DOLocalMoveY(nextPosY, 0.035f).SetEase(Ease.Linear).onComplete = () =>
            {
                myOutCardsTran.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
            };

            // When islast is true, only the renshu badge is hidden. Otherwise style 7 plays the
            // bomb effect with id 1001, styles 5 and 4 play their prefabs at fxUiPosTran, and
            // style 6 plays its prefab under the grandparent transform. Each of these effects
            // plays with its own sound.
            if (islast)
            {
                renshuObj.SetActive(false);
            }
            else
            {
                if (outcardstyle == 7)
                {
                    PDKTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, fxUiPosTran);
                    SoundMgr.Instance.PlayVoice("bomb");
                }
                else if (outcardstyle == 5)
                {
                    PaodekuaiManager.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                    SoundMgr.Instance.PlayVoice("liandui");
                }
                else if (outcardstyle == 4)
                {
                    PaodekuaiManager.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                    SoundMgr.Instance.PlayVoice("shunzi");
                }
                else if (outcardstyle == 6)
                {
                    PaodekuaiManager.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", transform.parent.parent, 3);
                    SoundMgr.Instance.PlayVoice("plane");
                }

                // After any type effect, a play that is not the last hand also plays the gendered
                // ChuPai voice for the exact cards played.
                if (!islast)
                {
                    PDKTableVoiceHelper.ChuPai(PaodekuaiManager.Instance.myGender, outcards);
                }
            }
        }

        /// <summary>
        /// Shows the cancel-robot button while the seat is in robot mode and hides it otherwise,
        /// without any state check.
        /// </summary>
        public void TuoguanHandler(bool tuoguan)
        {
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }

        /// <summary>
        /// Replaces every prompt and jiabei badge with the renshu badge. It runs in any state.
        /// </summary>
        public void RenshuHandler()
        {
            TiChuPaiHide();
            jiabeiObj.SetActive(false);
            bujiabeiObj.SetActive(false);
            renshuObj.SetActive(true);
        }

        /// <summary>
        /// The prefab is loaded through ResourceMgr and spawned in the callback under
        /// playerinfo._userAvatarInfo, with DestroyByTime set to 3. A null prefab is ignored.
        /// </summary>
        public void GameEndQuanguan()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff("quanguan/quanguan_01.prefab",
                (GameObject pre) =>
                {
                        if (null != pre)
                        {
                            GameObject objEffect = GameObject.Instantiate(pre, playerinfo._userAvatarInfo);
                            objEffect.AddComponent<DestroyByTime>().destroyTime = 3;
            }
                });
        }

        /// <summary>
        /// Full resync from a seat snapshot. Unlike UpdateState, it always rebuilds the UI, even
        /// when the state has not changed. It reads the jiabei value from PaodekuaiManager's
        /// tableseatDict at mySeatId rather than from tseat. A state outside 0, 10, 20, 30, 40 and
        /// 50 changes only curStat.
        /// </summary>
        public void UpdateByTableSeat(DDZ.Table.TableSeat tseat, int tablestat, bool isnewround, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case 0:
                case 10:
                case 20:
                    //啥按钮也不出
                    jiabeiBtn.gameObject.SetActive(false);
                    bujiabeiBtn.gameObject.SetActive(false);
                    tishiBtn.gameObject.SetActive(false);
                    tishiGrayBtn.SetActive(false);
                    chupaiBtn.gameObject.SetActive(false);
                    tuoguanBtn.gameObject.SetActive(false);
                    naozhongObj.gameObject.SetActive(false);
                    ClearOutCards();
                    playerinfo.SetMyPlayerNormalInfo(true);
                    playerinfo.JudgeJiabeiFunc(0);
                    renshuObj.gameObject.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    buchuObj.gameObject.SetActive(false);
                    break;
                case 30:
                    // Seat state 30 with table state 18 is treated as the jiabei phase. Every
                    // other table state in seat state 30 is treated as the play phase.
                    if (tablestat == 18)
                    {
                        // A @double of 0 means no choice has been recorded yet, so the choice
                        // buttons appear with a fixed 5-second countdown. Any other value hides
                        // the buttons and shows the badge instead.
                        if (tseat.@double == 0)
                        {
                            jiabeiBtn.gameObject.SetActive(true);
                            bujiabeiBtn.gameObject.SetActive(true);
                            tishiBtn.gameObject.SetActive(false);
                            tishiGrayBtn.SetActive(false);
                            chupaiBtn.gameObject.SetActive(false);
                            tuoguanBtn.gameObject.SetActive(false);
                            naozhongObj.gameObject.SetActive(true);
                            naozhongObj.transform.SetParent(jiabeiClockTrans);
                            naozhongObj.transform.localPosition = Vector3.zero;
                            _tableClock.PlayCountdown(System.DateTime.Now, 5);
                            ClearOutCards();
                            playerinfo.SetMyPlayerNormalInfo(true);
                            playerinfo.JudgeJiabeiFunc(PaodekuaiManager.Instance.tableseatDict[PaodekuaiManager.Instance.mySeatId].@double);
                            renshuObj.gameObject.SetActive(false);
                            bujiabeiObj.SetActive(false);
                            jiabeiObj.SetActive(false);
                            buchuObj.gameObject.SetActive(false);
                        }
                        else
                        {
                            jiabeiBtn.gameObject.SetActive(false);
                            bujiabeiBtn.gameObject.SetActive(false);
                            tishiBtn.gameObject.SetActive(false);
                            tishiGrayBtn.SetActive(false);
                            chupaiBtn.gameObject.SetActive(false);
                            tuoguanBtn.gameObject.SetActive(false);
                            naozhongObj.gameObject.SetActive(false);
                            ClearOutCards();
                            playerinfo.SetMyPlayerNormalInfo(true);
                            playerinfo.JudgeJiabeiFunc(PaodekuaiManager.Instance.tableseatDict[PaodekuaiManager.Instance.mySeatId].@double);
                            renshuObj.gameObject.SetActive(false);
                            // A value of 1 shows the bujiabei badge and 2 shows the jiabei badge.
                            // Any other value shows neither.
                            bujiabeiObj.SetActive(
                                PaodekuaiManager.Instance.tableseatDict[PaodekuaiManager.Instance.mySeatId].@double ==
                                1);
                            jiabeiObj.SetActive(
                                PaodekuaiManager.Instance.tableseatDict[PaodekuaiManager.Instance.mySeatId].@double ==
                                2);
                            buchuObj.gameObject.SetActive(false);
                        }

                    }
                    else
                    {
                        // The player's turn is decided by stat.nowop matching mySeatId. In that
                        // case the play button and a fixed 10-second countdown on the play anchor
                        // are shown.
                        if (PaodekuaiManager.Instance.tableInfo.stat.nowop == PaodekuaiManager.Instance.mySeatId)
                        {
                            //当前操作的人
                            jiabeiBtn.gameObject.SetActive(false);
                            bujiabeiBtn.gameObject.SetActive(false);
                            // At the start of a new round the gray hint is shown in place of the
                            // active hint button.
                            tishiBtn.gameObject.SetActive(!isnewround);
                            tishiGrayBtn.SetActive(isnewround);
                            chupaiBtn.gameObject.SetActive(true);
                            // The cancel-robot button follows tseat.robot, and only the value 1
                            // shows it.
                            tuoguanBtn.gameObject.SetActive(tseat.robot == 1);
                            naozhongObj.gameObject.SetActive(true);
                            naozhongObj.transform.SetParent(chupaiClockTrans);
                            naozhongObj.transform.localPosition = Vector3.zero;
                            _tableClock.PlayCountdown(System.DateTime.Now, 10);
                            ClearOutCards();
                            playerinfo.SetMyPlayerNormalInfo(true);
                            playerinfo.JudgeJiabeiFunc(PaodekuaiManager.Instance.tableseatDict[PaodekuaiManager.Instance.mySeatId].@double);
                            renshuObj.gameObject.SetActive(false);
                            bujiabeiObj.SetActive(false);
                            jiabeiObj.SetActive(false);
                            buchuObj.gameObject.SetActive(false);
                        }
                        else
                        {
                            //不是我出牌
                            jiabeiBtn.gameObject.SetActive(false);
                            bujiabeiBtn.gameObject.SetActive(false);
                            tishiBtn.gameObject.SetActive(false);
                            tishiGrayBtn.SetActive(false);
                            chupaiBtn.gameObject.SetActive(false);
                            tuoguanBtn.gameObject.SetActive(tseat.robot == 1);
                            naozhongObj.gameObject.SetActive(false);
                            ClearOutCards();
                            //显示我上一手出的牌
                            if (!isnewround && PaodekuaiManager.Instance.tableInfo.stat.topseat == PaodekuaiManager.Instance.mySeatId)
                            {
                                // When it is not the player's turn and the player holds the top
                                // play of the current round, the top cards are redrawn from
                                // stat.topcard. They go straight into the out-card area with no
                                // hand matching and no animation.
                                List<CardInfo> outCardsToShow =
                                    CardCommon.GetCardListSorted(PaodekuaiManager.Instance.tableInfo.stat.topcard);
                                {
                                    foreach (CardInfo val in outCardsToShow)
                                    {
                                        GameObject objCard = Instantiate(_cardPrefab_M, myOutCardsTran);
                                        objCard.transform.LocalNormalize();
                                        objCard.AddComponent<CardEndComponent>().SetCardInfoByServerNum(val.ServerNum);
                                    }
                                }
                            }
                            playerinfo.SetMyPlayerNormalInfo(true);
                            playerinfo.JudgeJiabeiFunc(PaodekuaiManager.Instance.tableseatDict[PaodekuaiManager.Instance.mySeatId].@double);
                            renshuObj.gameObject.SetActive(false);
                            bujiabeiObj.SetActive(false);
                            jiabeiObj.SetActive(false);
                            buchuObj.gameObject.SetActive(false);
                        }
                    }
                    break;
                // States 40 and 50 are handled the same way here: the prompts are cleared and the
                // renshu badge is shown.
                case 40:
                    jiabeiBtn.gameObject.SetActive(false);
                    bujiabeiBtn.gameObject.SetActive(false);
                    tishiBtn.gameObject.SetActive(false);
                    tishiGrayBtn.SetActive(false);
                    chupaiBtn.gameObject.SetActive(false);
                    tuoguanBtn.gameObject.SetActive(false);
                    naozhongObj.gameObject.SetActive(false);
                    ClearOutCards();
                    playerinfo.SetMyPlayerNormalInfo(true);
                    playerinfo.JudgeJiabeiFunc(PaodekuaiManager.Instance.tableseatDict[PaodekuaiManager.Instance.mySeatId].@double);
                    renshuObj.gameObject.SetActive(true);
                    bujiabeiObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    buchuObj.gameObject.SetActive(false);
                    break;
                case 50:
                    jiabeiBtn.gameObject.SetActive(false);
                    bujiabeiBtn.gameObject.SetActive(false);
                    tishiBtn.gameObject.SetActive(false);
                    tishiGrayBtn.SetActive(false);
                    chupaiBtn.gameObject.SetActive(false);
                    tuoguanBtn.gameObject.SetActive(false);
                    naozhongObj.gameObject.SetActive(false);
                    ClearOutCards();
                    playerinfo.SetMyPlayerNormalInfo(true);
                    playerinfo.JudgeJiabeiFunc(PaodekuaiManager.Instance.tableseatDict[PaodekuaiManager.Instance.mySeatId].@double);
                    renshuObj.gameObject.SetActive(true);
                    bujiabeiObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    buchuObj.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Does nothing when the state is unchanged, so repeated calls keep the current UI. States
        /// 30 and any value not listed only update curStat. State 0 keeps the shown out cards,
        /// while 10 and 20 clear them. States 40 and 50 clear the prompts and cards without calling
        /// playerinfo, and only 50 shows the renshu badge.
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
                    jiabeiBtn.gameObject.SetActive(false);
                    bujiabeiBtn.gameObject.SetActive(false);
                    tishiBtn.gameObject.SetActive(false);
                    tishiGrayBtn.SetActive(false);
                    chupaiBtn.gameObject.SetActive(false);
                    tuoguanBtn.gameObject.SetActive(false);
                    naozhongObj.gameObject.SetActive(false);
                    if (state != 0)
                    {
                        ClearOutCards();
                    }
                    playerinfo.SetMyPlayerNormalInfo(true);
                    playerinfo.JudgeJiabeiFunc(0);
                    renshuObj.gameObject.SetActive(false);
                    bujiabeiObj.SetActive(false);
                    jiabeiObj.SetActive(false);
                    buchuObj.gameObject.SetActive(false);
                    break;
                case 40:
                case 50:
                    {
                        jiabeiBtn.gameObject.SetActive(false);
                        bujiabeiBtn.gameObject.SetActive(false);
                        tishiBtn.gameObject.SetActive(false);
                        tishiGrayBtn.SetActive(false);
                        chupaiBtn.gameObject.SetActive(false);
                        tuoguanBtn.gameObject.SetActive(false);
                        naozhongObj.gameObject.SetActive(false);
                        ClearOutCards();
                        renshuObj.gameObject.SetActive(50 == state);
                        bujiabeiObj.SetActive(false);
                        jiabeiObj.SetActive(false);
                        buchuObj.gameObject.SetActive(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Works like GameEndQuanguan but loads a different prefab and parents the effect under
        /// fxHeadUiPosTran instead of the avatar.
        /// </summary>
        public void GameEndBaopei()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff("baopeichongzhi/baopei_01.prefab",
                (GameObject pre) =>
                    {
                        if (null != pre)
                        {
                            GameObject objEffect = GameObject.Instantiate(pre, fxHeadUiPosTran.transform);
                            objEffect.AddComponent<DestroyByTime>().destroyTime = 3;
                        }
                    });
        }

        /// <summary>
        /// Last card count passed to ShowLastCardsVoice. It starts at 0, so the first call with 1
        /// or 2 always plays.
        /// </summary>
        private int localCardNumSave;

        /// <summary>
        /// Only counts of 1 or 2 are announced, and only when the count changes. For example, the
        /// calls 2, 2, 1 play two voices. Any other count is stored without a voice, so the
        /// sequence 2, 0, 2 plays twice. A null path from TableVoiceHelper.BaoPai plays nothing,
        /// but the count is still stored.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num <= 2)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string path = TableVoiceHelper.BaoPai(PaodekuaiManager.Instance.myGender, num);
                    if (path != null)
                    {
                        SoundMgr.Instance.PlayVoice(path);
                    }
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }
    }
}
