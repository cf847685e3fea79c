/*
 * Runs the local player's seat in the run-fast card game. Awake finds the child nodes, wires the
 * cancel-robot and pass buttons to server messages, and OpreateNextCard picks one of three
 * operation bars for each turn. A play is drawn into the out-card list by two paths.
 * OutCardsHandlerFront moves the matching hand cards at once and sets preOutResponse, and
 * OutCardsHandler later redraws the server's result, skipping its pop-in animation when that flag
 * was set. Passes are paired the same way through PassCardResponse and prePassResponse. curStat,
 * set by UpdateByTableSeat and UpdateState, makes both play handlers return early unless the seat
 * is 正常 or the call has islast set.
 */
using DDZ.Table;
using DDZ.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using DDZ;

namespace DDZ
{
    /// <summary>
    /// 跑得快自己的牌桌头像和手牌管理显示
    /// </summary>
    public class GoFastMyPlayerComment : MonoBehaviour
    {
        //tableseat.state，代表当前玩家状态；0：未加入牌局，10：加入牌局，20：已准备，30：玩家牌局中，40：牌局结束，50：全关结束
        private int curStat;

        //闹钟节点
        private GameObject naozhongObj;
        //操作父节点
        private Transform ops;
        //操作-认输节点
        private GameObject renshuObj;
        //托管按钮
        private Button tuoguanBtn;
        //过牌节点
        private GameObject buchuObj;
        //自己出牌节点
        private Transform myOutCardsTran;

        //特效的根节点
        public Transform fxUiPosTran;

        //--------------------------------Op--------------------------------------
        //有event 不能过
        private Transform activeOp;
        /// <summary>
        /// Hint button, play button and clock anchor of the new-round bar (PlayCardCanNotPassOp),
        /// which has no pass button.
        /// </summary>
        private Button activeHintBtn;
        public Button activeOutCardBtn;
        private Transform activeOpClockTrans;
        //有管的 管不起
        private Transform cantAffordOp;
        /// <summary>
        /// The only button on the can't-afford bar is pass, and clicking it sends the same empty
        /// play as the manual pass.
        /// </summary>
        private Button cantAffordBtn;
        private Transform cantAffordOpClockTrans;
        //没有event, 能过
        private Transform unactiveOp;
        /// <summary>
        /// This bar is used when following a play the player can beat, so pass, hint and play are
        /// all offered; hint and play are public so other code can reach them.
        /// </summary>
        private Button unactivePassBtn;                                                     
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        private Transform unactiveOpClockTrans;

        /// <summary>
        /// Awake adds this component to the Clock node. SetClockParent moves that one node under
        /// whichever bar's clock anchor is showing, so all three bars share a single countdown.
        /// </summary>
        public TableClock _tableClock;//倒计时统一
        /// <summary>
        /// Awake does not assign this field, yet UpdateByTableSeat and GameEndQuanguan dereference
        /// it, so it has to be set before they run.
        /// </summary>
        public TableGoFastPlayerInfo playerinfo;
        /// <summary>
        /// Parent for the 保赔 effect in GameEndBaopei; Awake does not assign it either.
        /// </summary>
        public Transform fxHeadUiPosTran;  

        //缓存玩家信息
        private int localCardNumSave;
        private GoFastPlayerInfo _playerInfo;


        /// <summary>
        /// Every lookup is by a fixed child path. If a node is renamed in the prefab, Find returns
        /// null and the next Find or GetComponent call on it throws, so the rest of Awake and the
        /// button wiring never run.
        /// </summary>
        void Awake()
        {
            //-------------------初始化------------------
            ops = transform.Find("OpParent");
            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();//托管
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
            naozhongObj = transform.Find("Clock").gameObject;
            // TableClock is added at runtime rather than expected on the prefab, and Init runs
            // here before any PlayCountdown call from JiabeiShow or OpreateNextCard.
            _tableClock = naozhongObj.AddComponent<TableClock>();
            _tableClock.Init();
            renshuObj = transform.Find("renshu").gameObject;
            buchuObj = transform.Find("buchu").gameObject;
            myOutCardsTran = transform.Find("outCardList");

            // The effect anchor sits two levels up under BottomParent, so this object must stay
            // exactly two levels below the table root for bomb, rocket and plane effects to find
            // their parents.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            // Clock, 认输 and 不出 start hidden until a turn, a concession or a pass shows them.
            naozhongObj.gameObject.SetActive(false);
            renshuObj.gameObject.SetActive(false);
            buchuObj.gameObject.SetActive(false);


            //-----------------点击事件-----------------
            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Asks the server to end auto-play for this seat. The button is not hidden here;
                // TuoguanHandler or a seat update hides it.
                TableMsgSender.Instance.SendMsg_CancelRobot(
                    GoFastManager.Instance.tableInfo.roomId,
                    GoFastManager.Instance.tableInfo.tableId,
                    GoFastManager.Instance.mySeatId);
            });
            // Hidden until a seat snapshot with robot == 1 or TuoguanHandler(true) shows it.
            tuoguanBtn.gameObject.SetActive(false);

            //能过 手动不出
            unactivePassBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // An empty card list is the pass message, and the manager's ccrc goes with it like
                // a real play.
                TableMsgSender.Instance.SendMsg_PlayCard(
                    new List<int>(),
                    GoFastManager.Instance.tableInfo.roomId,
                    GoFastManager.Instance.tableInfo.tableId,
                    GoFastManager.Instance.mySeatId,
                    GoFastManager.Instance.ccrc);
                // Stops the bomb standby effect, with arguments false and 0, before 不出 is shown.
                GoFastTableFxCtrl.Instance.PlayGoFastBombStandbyFx(false, 0);
                // PassCardResponse(true) shows 不出 and the voice at once and arms prePassResponse.
                // The server's later empty play reaches PassCardResponse(false) and is swallowed
                // once instead of replaying the voice.
                PassCardResponse(true);
            });

            //管不起
            cantAffordBtn.onClick.AddListener(() =>
            {
                // Same steps as the manual pass above: click sound, empty play, stop standby
                // effect, local 不出.
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(
                    new List<int>(),
                    GoFastManager.Instance.tableInfo.roomId,
                    GoFastManager.Instance.tableInfo.tableId,
                    GoFastManager.Instance.mySeatId,
                    GoFastManager.Instance.ccrc);
                GoFastTableFxCtrl.Instance.PlayGoFastBombStandbyFx(false, 0);
                PassCardResponse(true);
            });

            // Runs after all lookups because it resolves the same child paths again to reskin
            // them.
            UpdateOperateBtn();


        }

        //刷新所有操作栏状态的时候
        private void UpdateOperateBtn()
        {
            // Each button image gets a colour key through TableManager.ChangeOperateBtn.
            // BtnHintGray is the only gray key and exists only under the new-round bar.
            Image image1 = activeOp.Find("BtnHint").GetComponent<Image>();
            Image image2 = activeOp.Find("BtnPlayCard").GetComponent<Image>();
            Image image3 = activeOp.Find("BtnHintGray").GetComponent<Image>();
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(image1, "blue", "");
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(image2, "yellow", "");
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(image3, "gray", "");

            Image image4 = unactiveOp.Find("BtnPass").GetComponent<Image>();
            Image image5 = unactiveOp.Find("BtnHint").GetComponent<Image>();
            Image image6 = unactiveOp.Find("BtnPlayCard").GetComponent<Image>();
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(image4, "blue", "");
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(image5, "blue", "");
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(image6, "yellow", "");


            Image image7 = cantAffordOp.Find("BtnPass").GetComponent<Image>();
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(image7, "blue", "");

            // The cancel-robot button is the only one given the blueBig key.
            Image image8 = transform.Find("BtnCancelRobot").GetComponent<Image>();
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(image8, "blueBig", "");
        }


        /// <summary>
        /// Only stores the reference; nothing else in this component reads it.
        /// </summary>
        public void SetPlayerInfo(GoFastPlayerInfo info)
        {
            _playerInfo = info;
        }

        //加倍 显示
        public void JiabeiShow(int time)
        {
            // Doubling is shown only for a seat in 正常, so a late call after the seat has left play
            // does nothing.
            if (curStat != (int)E_Player_State.正常)
            {
                return;//多一次检测
            }
            // When doubling is allowed, the clock is pulled back under this object at local
            // origin, which undoes any bar anchor SetClockParent gave it, and counts down time
            // from now.
            if (GoFastManager.Instance.canJiabei)
            {
                naozhongObj.transform.SetParent(transform, false);
                naozhongObj.gameObject.SetActive(true);
                naozhongObj.transform.localPosition = Vector3.zero;
                _tableClock.PlayCountdown(DateTime.Now, time);
            }
            else
            {
                naozhongObj.gameObject.SetActive(false);
                // With no doubling phase, the clock is hidden and the client answers at once with
                // first argument 1 instead of waiting for player input.
                TableMsgSender.Instance.SendMsg_JiaBei(1, GoFastManager.Instance.tableInfo.roomId, GoFastManager.Instance.tableInfo.tableId, GoFastManager.Instance.mySeatId);
                // 这里因为有些牌桌 发牌时没有加倍阶段，此时倒计时隐藏，发送不加倍
            }
        }

        //提示出牌 隐藏
        public void TiChuPaiHide()
        {
            // Hides only the clock; the operation bars keep their current visibility.
            naozhongObj.gameObject.SetActive(false);
        }

        //清空出牌列表节点
        public void ClearOutCards(bool isDestroy = true)
        {
            // Hiding 不出 here means any redraw of the out-card area also clears a pass marker.
            buchuObj.SetActive(false);
            // Children are hidden first and, when isDestroy is set, destroyed. Destroy is deferred
            // to the end of the frame, so childCount and GetChild(i) stay valid through the loop.
            // With isDestroy false the old cards remain as hidden children and new instances are
            // appended after them.
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                if (isDestroy)
                    GameObject.Destroy(myOutCardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Armed by a pass from the local button. The next server-driven pass clears it and
        /// returns, so the 不出 voice is not played twice.
        /// </summary>
        private bool prePassResponse;//正常玩法
        /// <summary>
        /// Set at the end of OutCardsHandlerFront. OutCardsHandler reads and clears it so the
        /// server redraw of that same play does not animate again.
        /// </summary>
        private bool preOutResponse;

        //跑得快
        public void OutCardsHandler(List<int> outcards, List<GoFastCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, bool islast = false, bool istuoguan = false)
        {
            // Plays are ignored unless the seat is 正常, but islast bypasses the state check.
            if (curStat != (int)E_Player_State.正常 && islast == false)
            {
                return;//多一次检测
            }
            // Any play, pass included, closes all operation bars.
            ShowOp(null);
            // A null or empty list is a pass. Old cards are hidden without being destroyed, and
            // PassCardResponse(false) shows 不出 unless a local pass already armed prePassResponse.
            if (outcards == null || outcards.Count == 0)
            {
                ClearOutCards(false);
                PassCardResponse(false, islast);
                return;
            }

            //是否自己主动产生牌型 出牌直接出来 
            bool tpChecked = preOutResponse;
            // Read-and-reset means the flag affects only the first server play after a front play.
            preOutResponse = false;

            int weight = 0;
            int length = 0;
            int type = 0;

            // The type is computed only for manual, non-last plays; for robot or last plays it
            // stays 0 here, and only the islast check further down recomputes it.
            if (istuoguan == false && islast == false)
            {
                type = GoFastCardHelper.GetCardType(outcards, out weight, out length);
            }

            // Hides the cards a front play drew, or the previous play, without destroying them
            // before the server result is drawn.
            ClearOutCards(false);


            // Sorted card infos feed every layout branch below; each entry carries the ServerNum
            // used for display.
            List<CardInfo> cardinfos = CardCommon.GetCardListSorted(outcards);

            // Triples and planes are reordered by GoFastCardHelper.SortSandai. It returns a queue,
            // which foreach reads here without removing items.
            if (type == ECardType.三带1 ||
                type == ECardType.三带2 ||
                type == ECardType.飞机 ||
                type == ECardType.飞机带单 ||
                type == ECardType.飞机带双)
            {
                if (islast == false)
                {
                    var ncardlist = new List<int>();
                    for (int i = 0; i < cardinfos.Count; i++)
                    {
                        ncardlist.Add(cardinfos[i].ServerNum);
                    }
                    var sortcardlist = GoFastCardHelper.SortSandai(ncardlist);

                    foreach (var tcard in sortcardlist)
                    {
                        // Each display card is a fresh copy of _cardPrefab_M under the out-card
                        // list, with a CardEndComponent added and set from the server card number.
                        var cardprefab = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                        cardprefab.transform.LocalNormalize();
                        cardprefab.AddComponent<CardEndComponent>().SetCardInfoByServerNum(tcard);
                        cardprefab.SetActiveEx(true);
                    }
                }
                else
                {
                    foreach (CardInfo cardinfo in cardinfos)
                    {
                        GameObject cardprefab = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                        cardprefab.transform.LocalNormalize();
                        cardprefab.AddComponent<CardEndComponent>().SetCardInfoByServerNum(cardinfo.ServerNum);
                        cardprefab.SetActiveEx(true);
                    }
                }
            }
            else if (type == ECardType.顺子)
            {
                // Straights are reordered by SortShunzi before display instead of using
                // GetCardListSorted's order.
                var ncardlist = new List<int>();
                for (int i = 0; i < cardinfos.Count; i++)
                {
                    ncardlist.Add(cardinfos[i].ServerNum);
                }
                var sortcardlist = GoFastCardHelper.SortShunzi(ncardlist);

                foreach (var tcard in sortcardlist)
                {
                    var cardprefab = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                    cardprefab.transform.LocalNormalize();
                    cardprefab.AddComponent<CardEndComponent>().SetCardInfoByServerNum(tcard);
                    cardprefab.SetActiveEx(true);
                }
            }
            else
            {
                // All other types, and every play whose type stayed 0, use the order
                // GetCardListSorted returns.
                foreach (CardInfo cardinfo in cardinfos)
                {
                    GameObject cardprefab = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                    cardprefab.transform.LocalNormalize();
                    cardprefab.AddComponent<CardEndComponent>().SetCardInfoByServerNum(cardinfo.ServerNum);
                    cardprefab.SetActiveEx(true);
                }
            }


            //==============================动态效果==============================
            if (tpChecked == false)
            {
                // Pop-in runs only when no front play already animated these cards. It kills
                // running tweens, starts transparent at scale 1.08, and fades in while shrinking
                // to OutCardNarrowScale over 0.035 s. It then settles to scale 1 over 0.1 s.
                myOutCardsTran.DOKill();
                CanvasGroup group = myOutCardsTran.gameObject.GetOrAddComponent<CanvasGroup>();
                group.alpha = 0f;
                myOutCardsTran.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                group.DOFade(1, 0.035f);
                myOutCardsTran.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete += delegate ()
                {
                    myOutCardsTran.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                };
                // The y is captured before the bump, so with y 0 the list rises to 4 in 0.035 s
                // and returns to 0 in 0.1 s.
                float initPosY = myOutCardsTran.transform.localPosition.y;
                float destPosY = myOutCardsTran.transform.localPosition.y + 4f;
                myOutCardsTran.DOLocalMoveY(destPosY, 0.035f).SetEase(Ease.Linear).onComplete += delegate ()
                {
                    myOutCardsTran.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                };
                // Forces the layout group to place the newly added cards this frame, so the tweens
                // start from final positions.
                LayoutRebuilder.ForceRebuildLayoutImmediate(group.GetComponent<RectTransform>());
            }


            // A last play hides the 认输 marker.
            if (islast == true)
            {
                renshuObj.SetActive(false);
            }

            //关键牌型特效
            if (islast == true)
            {
                // Last plays get their type only now, so they still trigger the effects below
                // while having used the plain layout above.
                type = GoFastCardHelper.GetCardType(outcards, out weight, out length);
            }


            // A non-empty fxPath means a mapped 3D bomb prefab was chosen, and it also blocks the
            // self voice at the end.
            string fxPath = "";

            if (type == ECardType.炸弹)
            {
                // GetBombType classifies the bomb; six EBombType values map to their own 3D prefab
                // path.
                int bombtype = GoFastCardHelper.GetBombType(outcards, out weight);
                if (bombtype == (int)EBombType.炸弹类型_飞机)
                {
                    fxPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab";
                }
                else if (bombtype == (int)EBombType.炸弹类型_七对)
                {
                    fxPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab";
                }
                else if (bombtype == (int)EBombType.炸弹类型_顺子)
                {
                    fxPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab";
                }
                else if (bombtype == (int)EBombType.炸弹类型_三顺)
                {
                    fxPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab";
                }
                else if (bombtype == (int)EBombType.炸弹类型_四带)
                {
                    fxPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab";
                }
                else if (bombtype == (int)EBombType.炸弹类型_六带)
                {
                    fxPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab";
                }

                // For a bomb with no mapped prefab, 王炸 plays the rocket effect into
                // BottomParent/FxPai with the themed voice. Any other bomb plays 2D bomb effect
                // 1001 with the "bomb" sound.
                if (string.IsNullOrEmpty(fxPath) == true)
                {
                    if (bombtype == (int)EBombType.炸弹类型_王炸)
                    {
                        SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha2"));
                        GoFastTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(
                            fxUiPosTran.transform,
                            transform.parent.parent.transform.Find("BottomParent/FxPai"));
                    }
                    else
                    {
                        GoFastTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, fxUiPosTran);
                        SoundMgr.Instance.PlayVoice("bomb");
                    }
                }
                else
                {
                    Transform bombParantLeft = transform.parent.parent.transform.Find("EffectPool/BombParentLeft");
                    // Mapped bombs play the 3D effect with the player's gender, and because fxPath
                    // is set the ChuPai voice below is skipped.
                    GoFastTableFxCtrl.Instance.PlayFx_PlayCardBom3D(bombtype, fxPath, MonoSingleton<GoFastManager>.Instance.myGender);
                }
            }
            else if (type == ECardType.连对)
            {
                //头像上
                MonoSingleton<GoFastManager>.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
                // The 连对 effect sits on the player's effect anchor for 3 seconds with its own
                // sound.
                SoundMgr.Instance.PlayVoice("liandui");
            }
            else if (type == ECardType.顺子)
            {
                // The straight effect uses the same anchor and duration as 连对.
                MonoSingleton<GoFastManager>.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                SoundMgr.Instance.PlayVoice("shunzi");
            }
            else if (type == ECardType.飞机带单 ||
                type == ECardType.飞机带双)
            {
                //屏幕中间
                MonoSingleton<GoFastManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", transform.parent.parent, 3f);
                SoundMgr.Instance.PlayVoice("plane");
                // myGender 1 selects the female clip; any other value uses the male one.
                string genderid = MonoSingleton<GoFastManager>.Instance.myGender == 1 ? "female" : "male";
                SoundMgr.Instance.PlayVoice(string.Format("table_voice_{0}_card_plane-2", genderid));
            }
            else if (type == ECardType.飞机)
            {
                //屏幕中间
                MonoSingleton<GoFastManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", transform.parent.parent, 3f);
                // A plain plane gets the effect and sound but no gendered voice, unlike the
                // plane-with-attachments branch.
                SoundMgr.Instance.PlayVoice("plane");

            }


            //自己音效
            if (islast == false && string.IsNullOrEmpty(fxPath) == true)
            {
                // Self voice for ordinary plays. It runs for robot plays too, but not for last
                // plays or mapped 3D bombs.
                GoFastTableVoiceHelper.ChuPai(MonoSingleton<GoFastManager>.Instance.myGender, outcards);
            }
        }


        //跑得快 前置出牌
        public void OutCardsHandlerFront(List<int> outcards, List<GoFastCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, bool islast = false, bool istuoguan = false)
        {
            // Same state gate as OutCardsHandler.
            if (curStat != (int)E_Player_State.正常 && islast == false)
            {
                return;//多一次检测
            }
            ShowOp(null);

            // Unlike the server path, old out-cards are destroyed because this starts a new play.
            ClearOutCards(true);

            int weight = 0;
            int length = 0;
            int type = 0;

            if (istuoguan == false && islast == false)
            {
                // The type is computed only for manual, non-last plays, as in OutCardsHandler.
                type = GoFastCardHelper.GetCardType(outcards, out weight, out length);
            }


            List<CardInfo> cardinfos = CardCommon.GetCardListSorted(outcards);
            if (type == ECardType.三带1 ||
                type == ECardType.三带2 ||
                type == ECardType.飞机 ||
                type == ECardType.飞机带单 ||
                type == ECardType.飞机带双)
            {
                if (islast == false)
                {
                    var ncardlist = new List<int>();
                    for (int i = 0; i < cardinfos.Count; i++)
                    {
                        ncardlist.Add(cardinfos[i].ServerNum);
                    }
                    // Dequeue consumes sortcardlist, so the count is read first. Each card is
                    // matched to the first active, selected hand card with the same number, and
                    // that hand card is hidden, so duplicate numbers consume separate hand cards.
                    var sortcardlist = GoFastCardHelper.SortSandai(ncardlist);

                    int scount = sortcardlist.Count;
                    for (int i = 0; i < scount; i++)
                    {
                        var tcard = sortcardlist.Dequeue();

                        foreach (var mycard in mycardslist)
                        {
                            if (tcard == mycard.cardnum)
                            {
                                //出牌
                                if (mycard.gameObject.activeSelf == true)
                                {
                                    if (mycard.IsSelected())
                                    {
                                        var cardprefab = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                                        cardprefab.transform.LocalNormalize();
                                        cardprefab.AddComponent<CardEndComponent>().SetCardInfoByServerNum(tcard);

                                        // Only this triple/plane branch clears the selection
                                        // before hiding the hand card.
                                        mycard.SetSelected(false, false);
                                        mycard.gameObject.SetActive(false);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (CardInfo cardinfo in cardinfos)
                    {
                        foreach (var mycard in mycardslist)
                        {
                            if (cardinfo.ServerNum == mycard.cardnum)
                            {
                                //出牌
                                if (mycard.gameObject.activeSelf == true)
                                {
                                    if (islast == true || istuoguan == true)
                                    {
                                        var cardprefab = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                                        cardprefab.transform.LocalNormalize();
                                        cardprefab.AddComponent<CardEndComponent>().SetCardInfoByServerNum(cardinfo.ServerNum);

                                        mycard.gameObject.SetActive(false);
                                        break;
                                    }
                                    else
                                    {
                                        if (mycard.IsSelected() == true)
                                        {
                                            var cardprefab = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                                            cardprefab.transform.LocalNormalize();
                                            cardprefab.AddComponent<CardEndComponent>().SetCardInfoByServerNum(cardinfo.ServerNum);
                                            mycard.gameObject.SetActive(false);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (type == ECardType.顺子)
            {
                var ncardlist = new List<int>();
                for (int i = 0; i < cardinfos.Count; i++)
                {
                    ncardlist.Add(cardinfos[i].ServerNum);
                }
                var sortcardlist = GoFastCardHelper.SortShunzi(ncardlist);

                // For straights, a card whose hand match is not both active and selected produces
                // no display card.
                foreach (var tcard in sortcardlist)
                {
                    foreach (var mycard in mycardslist)
                    {
                        if (tcard == mycard.cardnum)
                        {
                            //出牌
                            if (mycard.gameObject.activeSelf == true)
                            {
                                if (mycard.IsSelected())
                                {
                                    var cardprefab = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                                    cardprefab.transform.LocalNormalize();
                                    cardprefab.AddComponent<CardEndComponent>().SetCardInfoByServerNum(tcard);
                                    mycard.gameObject.SetActive(false);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Robot or last plays take the first active matching hand card regardless of
                // selection, while a manual play requires it to be selected. A number with no
                // match in the hand adds nothing to the display.
                foreach (CardInfo cardinfo in cardinfos)
                {
                    foreach (var mycard in mycardslist)
                    {
                        if (cardinfo.ServerNum == mycard.cardnum)
                        {
                            //出牌
                            if (mycard.gameObject.activeSelf == true)
                            {
                                if (islast == true || istuoguan == true)
                                {
                                    var cardprefab = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                                    cardprefab.transform.LocalNormalize();
                                    cardprefab.AddComponent<CardEndComponent>().SetCardInfoByServerNum(cardinfo.ServerNum);
                                    mycard.gameObject.SetActive(false);
                                    break;
                                }
                                else
                                {
                                    if (mycard.IsSelected() == true)
                                    {
                                        var cardprefab = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                                        cardprefab.transform.LocalNormalize();
                                        cardprefab.AddComponent<CardEndComponent>().SetCardInfoByServerNum(cardinfo.ServerNum);
                                        mycard.gameObject.SetActive(false);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }


            //==============================动态效果==============================
            myOutCardsTran.DOKill();
            // The front path always animates. OutCardsHandler's later redraw of the same play then
            // skips its animation through preOutResponse.
            CanvasGroup group = myOutCardsTran.gameObject.GetOrAddComponent<CanvasGroup>();
            group.alpha = 0;
            myOutCardsTran.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
            group.DOFade(1, 0.035f);
            myOutCardsTran.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete += delegate ()
            {
                myOutCardsTran.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
            };
            float initPosY = myOutCardsTran.transform.localPosition.y;
            float destPosY = myOutCardsTran.transform.localPosition.y + 4f;
            myOutCardsTran.DOLocalMoveY(destPosY, 0.035f).SetEase(Ease.Linear).onComplete += delegate ()
            {
                myOutCardsTran.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
            };

            // A last play hides the 认输 marker, as in OutCardsHandler.
            if (islast == true)
            {
                renshuObj.SetActive(false);
            }

            if (islast == true)
            {
                // For last plays the type is computed only here, as in OutCardsHandler.
                type = GoFastCardHelper.GetCardType(outcards, out weight, out length);
            }

            if (type == ECardType.炸弹)
            {
                GoFastCardHelper.GetBombType(outcards, out weight);
            }


            // Set only after the state gate passed and the cards were drawn; the next
            // OutCardsHandler call consumes it.
            preOutResponse = true;
        }

        /// <summary>
        /// With fromFront true (local button), it hides the bars, shows 不出, plays YaoBuQi and arms
        /// prePassResponse. With fromFront false (server) and the flag armed, it only disarms and
        /// returns. Otherwise 不出 shows unless isLast, and the voice plays unless isLast.
        /// </summary>
        public void PassCardResponse(bool fromFront, bool isLast = false)
        {
            if (fromFront == false && prePassResponse == true)
            {
                prePassResponse = false;
                return;
            }

            if (fromFront == true)
                ShowOp(null);

            // On a last play 不出 is explicitly hidden rather than left in its prior state.
            buchuObj.SetActive(!isLast);

            if (isLast == false)
            {
                GoFastTableVoiceHelper.YaoBuQi(MonoSingleton<GoFastManager>.Instance.myGender);
            }
            if (fromFront == true)
                prePassResponse = true;
        }


        //托管隐藏
        public void TuoguanHandler(bool tuoguan)
        {
            // True shows the cancel-robot button, false hides it.
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }

        //认输触发
        public void RenshuHandler()
        {
            // Conceding hides the clock and shows 认输; the bars are left as they are.
            TiChuPaiHide();
            renshuObj.SetActive(true);
        }

        //一游戏结算 全关
        public void GameEndQuanguan()
        {
            // Loads the 全关 effect asynchronously under the avatar node. A null prefab is skipped,
            // and the instance gets DestroyByTime with destroyTime 3.0.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("quanguan/quanguan_01.prefab", (pre) =>
            {
                if (pre != null)
                {
                    var obj = GameObject.Instantiate(pre, playerinfo._userAvatarInfo);
                    var fxdestroy = obj.AddComponent<DestroyByTime>();
                    fxdestroy.destroyTime = 3.0f;
                }
            });
        }


        //更新整个界面
        public void UpdateByTableSeat(TableSeat tseat, TableStat tablestat, bool isnewround, GameObject _cardPrefab_M)
        {
            // A full redraw from a server seat snapshot. It sets curStat directly, whereas
            // UpdateState returns early when the state is unchanged.
            this.curStat = tseat.state;

            switch (tseat.state)
            {
                case (int)E_Player_State.空位:
                case (int)E_Player_State.坐下:
                case (int)E_Player_State.已准备:
                case (int)E_Player_State.正常:
                    // On my turn it clears the out-cards and opens a bar with the fixed 操作倒计时
                    // value as the countdown, not any remaining server time.
                    if (tablestat.nowop == MonoSingleton<GoFastManager>.Instance.mySeatId)
                    {
                        ClearOutCards();
                        OpreateNextCard(isnewround, (int)E_Operate_Data.操作倒计时, tablestat.canCatchCards);
                    }
                    else
                    {
                        // robot == 1 shows the cancel-robot button; any other value hides it.
                        tuoguanBtn.gameObject.SetActive(tseat.robot == 1);
                        naozhongObj.gameObject.SetActive(false);

                        ClearOutCards();
                        // When the round continues and the top play is mine,
                        // tableInfo.stat.topcard is redrawn so my last play is visible; a new
                        // round leaves the area empty.
                        if (isnewround == false && MonoSingleton<GoFastManager>.Instance.tableInfo.stat.topseat == MonoSingleton<GoFastManager>.Instance.mySeatId)
                        {
                            List<CardInfo> cardinfos = CardCommon.GetCardListSorted(MonoSingleton<GoFastManager>.Instance.tableInfo.stat.topcard);
                            foreach (CardInfo cardinfo in cardinfos)
                            {
                                GameObject cardprefab = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                                cardprefab.transform.LocalNormalize();
                                cardprefab.AddComponent<CardEndComponent>().SetCardInfoByServerNum(cardinfo.ServerNum);
                            }
                        }
                        playerinfo.SetMyPlayerNormalInfo(true);
                        renshuObj.gameObject.SetActive(false);
                        buchuObj.gameObject.SetActive(false);
                    }
                    break;
                // Both end states hide the robot button and clock and show 认输.
                case (int)E_Player_State.游戏结束:
                    tuoguanBtn.gameObject.SetActive(false);
                    naozhongObj.gameObject.SetActive(false);

                    ClearOutCards();
                    playerinfo.SetMyPlayerNormalInfo(true);
                    renshuObj.gameObject.SetActive(true);
                    buchuObj.gameObject.SetActive(false);
                    break;
                case (int)E_Player_State.全关结束:
                    tuoguanBtn.gameObject.SetActive(false);
                    naozhongObj.gameObject.SetActive(false);

                    ClearOutCards();
                    playerinfo.SetMyPlayerNormalInfo(true);
                    renshuObj.gameObject.SetActive(true);
                    buchuObj.gameObject.SetActive(false);
                    break;
                default: break;
            }

            // Runs for every state, including unknown ones, so the shared avatar info always
            // matches the snapshot.
            playerinfo.SetPlayerNormalInfo(tseat, null, Vector3.one);
        }


        //更新状态 注意服务器对象复用的情况
        public void UpdateState(int state)
        {
            // Acts only on transitions. 正常 changes no visuals, only curStat, which lets the play
            // and doubling handlers accept input.
            if (curStat == state)
                return;

            curStat = state;

            switch (state)
            {
                case (int)E_Player_State.空位:
                case (int)E_Player_State.坐下:
                case (int)E_Player_State.已准备:
                    ShowOp(null);
                    ClearOutCards();
                    renshuObj.gameObject.SetActive(false);
                    buchuObj.gameObject.SetActive(false);
                    break;
                case (int)E_Player_State.游戏结束:
                case (int)E_Player_State.全关结束:
                    ShowOp(null);
                    tuoguanBtn.gameObject.SetActive(false);
                    naozhongObj.gameObject.SetActive(false);


                    ClearOutCards();
                    // 认输 is shown only for 全关结束 here, whereas UpdateByTableSeat shows it for both
                    // end states.
                    renshuObj.gameObject.SetActive(state == (int)E_Player_State.全关结束);
                    buchuObj.gameObject.SetActive(false);
                    break;
                case (int)E_Player_State.正常:

                    break;
                default:
                    break;
            }
        }


        //一游戏结算 保赔
        public void GameEndBaopei()
        {
            // Same load pattern as GameEndQuanguan, but parented to fxHeadUiPosTran.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("baopeichongzhi/baopei_01.prefab", (pre) =>
            {
                if (pre != null)
                {
                    var obj = GameObject.Instantiate(pre, fxHeadUiPosTran);
                    var fxdestroy = obj.AddComponent<DestroyByTime>();
                    fxdestroy.destroyTime = 3.0f;
                }
            });
        }


        public void ShowLastCardsVoice(int num)
        {
            // Warns once per count for 1 or 2 cards left. For example, 2 plays and saves 2, a
            // repeated 2 is silent, and then 1 plays. Any other count, such as 3 or 0, is only
            // saved, so a later 2 warns again.
            if (num > 0 && num < 3 && num != localCardNumSave)
            {
                //保存，防止重复播放
                localCardNumSave = num;
                // TableVoiceHelper.BaoPai can return null, and then nothing plays.
                string voiceName = TableVoiceHelper.BaoPai(MonoSingleton<GoFastManager>.Instance.myGender, num);
                if (voiceName != null)
                {
                    SoundMgr.Instance.PlayVoice(voiceName);
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }

        //轮到我出牌
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
        {

            // A new round shows the bar without pass. canCatchCards 0 shows the can't-afford bar
            // and raises UI_TABLE_CANT_AFFORD. Any other value shows the pass/hint/play bar. The
            // clock then moves to that bar's anchor.
            if (newRound)
            {
                ShowOp(activeOp);
                SetClockParent(activeOpClockTrans);
            }
            else if (canCatchCards == 0)
            {
                //管不起
                ShowOp(cantAffordOp);
                SetClockParent(cantAffordOpClockTrans);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
            }
            else
            {
                ShowOp(unactiveOp);
                SetClockParent(unactiveOpClockTrans);
            }
            // The countdown restarts from now for selfOpTime on every turn, whichever bar was
            // chosen.
            _tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        //选择显示动作栏
        public void ShowOp(Transform curOp)
        {
            // Shows only the child equal to curOp, so null hides every bar; the handlers use
            // ShowOp(null) to close the bars.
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

        private void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            // SetParent keeps the world position by default. Afterward x and z are zeroed in the
            // new local space while the converted y is kept.
            naozhongObj.transform.SetParent(parent);
            float y = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, y, 0);
        }

    }
}
