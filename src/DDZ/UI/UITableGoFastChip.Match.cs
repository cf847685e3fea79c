/*
 * Runs the four-seat GoFast chip table view. initView finds every child object by path, attaches
 * the per-seat, top, bottom and tip components and wires the buttons, so it must run before any
 * match handler. When a match starts, OnGoFastMatchStart wipes the previous hand, and
 * MatchStartHandler shows the match view with the seated players before calling SetSeatData.
 * SetSeatData writes the seat table, the local seat and the three relative seat ids into the
 * shared GoFastChipManager singleton, and then fills every head, clock and gender from those ids.
 * MatchRoundStartHandler plays a timed round-opening sequence, and the remaining methods reset
 * per-seat state or pass button presses to GoFastContrlMgr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;

namespace DDZ.UI
{
    public partial class UITableGoFastChip : UITableBaseView
    {
        
        /// <summary>
        /// Finds the seat that holds the local user and derives the other three ids by rotating
        /// through seats 1 to 4, wrapping past 4: right is the next seat, opposite is two on and
        /// left is three on. For example, if the user sits in seat 3, right is 4, opposite is 1 and
        /// left is 2. All four seats must be non-null because uid is read from each one. When no
        /// seat matches the user id, the four seat ids keep the values they held before the call.
        /// </summary>
        private void SetSeatData(TableSeat seat1, TableSeat seat2, TableSeat seat3, TableSeat seat4)
        {
            // A new dictionary is created on every call, so Add never meets a key left over from
            // an earlier match.
            MonoSingleton<GoFastChipManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
            MonoSingleton<GoFastChipManager>.Instance.tableseatDict.Add(1, seat1);
            MonoSingleton<GoFastChipManager>.Instance.tableseatDict.Add(2, seat2);
            MonoSingleton<GoFastChipManager>.Instance.tableseatDict.Add(3, seat3);
            MonoSingleton<GoFastChipManager>.Instance.tableseatDict.Add(4, seat4);
            if (seat1.uid == UserData.Instance.userId)
            {
                MonoSingleton<GoFastChipManager>.Instance.mySeatId = 1;
                MonoSingleton<GoFastChipManager>.Instance.rightSeatId = 2;
                MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId = 3;
                MonoSingleton<GoFastChipManager>.Instance.leftSeatId = 4;
            }
            else if (seat2.uid == UserData.Instance.userId)
            {
                MonoSingleton<GoFastChipManager>.Instance.mySeatId = 2;
                MonoSingleton<GoFastChipManager>.Instance.rightSeatId = 3;
                MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId = 4;
                MonoSingleton<GoFastChipManager>.Instance.leftSeatId = 1;
            }
            else if (seat3.uid == UserData.Instance.userId)
            {
                MonoSingleton<GoFastChipManager>.Instance.mySeatId = 3;
                MonoSingleton<GoFastChipManager>.Instance.rightSeatId = 4;
                MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId = 1;
                MonoSingleton<GoFastChipManager>.Instance.leftSeatId = 2;
            }
            else if (seat4.uid == UserData.Instance.userId)
            {
                MonoSingleton<GoFastChipManager>.Instance.mySeatId = 4;
                MonoSingleton<GoFastChipManager>.Instance.rightSeatId = 1;
                MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId = 2;
                MonoSingleton<GoFastChipManager>.Instance.leftSeatId = 3;
            }
            // Each screen slot is paired with a fixed code: 1001 for the local seat, 1002 for
            // left, 1003 for right and 1004 for opposite. The SetDecoration calls below use the
            // same pairing, so the two sets must change together.
            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<GoFastChipManager>
                .Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.mySeatId]);
            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<GoFastChipManager>
                .Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.leftSeatId]);
            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<GoFastChipManager>
                .Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.rightSeatId]);
            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<GoFastChipManager>
                .Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId]);
            myoperaCom._tableClock.SetDecoration(1001);
            leftoperaCom._tableClock.SetDecoration(1002);
            rightoperaCom._tableClock.SetDecoration(1003);
            oppositeoperaCom._tableClock.SetDecoration(1004);
            
            
            // Genders are cached per screen position, each read from the sex field of the seat
            // behind that relative id.
            MonoSingleton<GoFastChipManager>.Instance.myGender = MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.mySeatId].sex;
            MonoSingleton<GoFastChipManager>.Instance.leftGender = MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.leftSeatId].sex;
            MonoSingleton<GoFastChipManager>.Instance.rightGender = MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.rightSeatId].sex;
            MonoSingleton<GoFastChipManager>.Instance.oppositeGender = MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId].sex;
            // The local head is always filled in, without the uid check that the other three heads
            // get.
            myoperaCom.playerinfo.SetMySeatInfo();
            myoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.mySeatId], this.myPlayerHead.transform.parent, this.myPlayerHead.transform.localPosition, true,false);
            // PlayerInfos is zero-based while seat ids start at 1, so seat 1 reads index 0 and
            // seat 4 reads index 3. A seat counts as eliminated only when its flag equals exactly
            // 1.
            myoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastChipManager>.Instance.mySeatId-1].eliminated==1);
            // A remote head is updated only when that seat's uid is above zero. A seat with a zero
            // or negative uid leaves its head, chip display and rank picture as they were. Each
            // head is placed using the parent and local position of the matching head object that
            // initView set up.
            if (MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.rightSeatId].uid > 0)
            {
                rightoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.rightSeatId], this.rightPlayerHead.transform.parent, this.rightPlayerHead.transform.localPosition,false,false);
                rightoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastChipManager>.Instance.rightSeatId - 1].eliminated==1);
                rightoperaCom.playerinfo.NewUpdatePlayerNormalGold(MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.rightSeatId].chip,false);
                rightoperaCom.DisplayYouPic(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastChipManager>.Instance.rightSeatId-1].rank);
            }
            if (MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.leftSeatId].uid > 0)
            {
                leftoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.leftSeatId], this.leftPlayerHead.transform.parent, this.leftPlayerHead.transform.localPosition,false,false);
                leftoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastChipManager>.Instance.leftSeatId - 1].eliminated==1);
                leftoperaCom.playerinfo.NewUpdatePlayerNormalGold(MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.leftSeatId].chip,false);
                leftoperaCom.DisplayYouPic(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastChipManager>.Instance.leftSeatId-1].rank);
            }
            if (MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId].uid > 0)
            {
                oppositeoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId], this.oppositePlayerHead.transform.parent, this.oppositePlayerHead.transform.localPosition,false,false);
                oppositeoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId - 1].eliminated==1);
                oppositeoperaCom.playerinfo.NewUpdatePlayerNormalGold(MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId].chip,false);
                oppositeoperaCom.DisplayYouPic(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId-1].rank);
            }
        }

        /// <summary>
        /// Clearing runs synchronously before the coroutine starts, so the previous hand's cards
        /// and effects are gone before the match view appears.
        /// </summary>
        private void OnGoFastMatchStart()
        {
            ClearTable();
            StartCoroutine(MatchStartHandler());
        }

        /// <summary>
        /// Resets every seat to a blank state. It destroys the local hand card objects, clears each
        /// seat's played cards and order picture, clears the eliminated flag, hides xuzhan and
        /// turns off the fire and bomb standby effects. Only the local seat passes true to
        /// ClearOutCards.
        /// </summary>
        private void ClearTable()
        {
            // Destroy takes effect at the end of the frame, so childCount stays the same during
            // the loop and every child is visited. Because the card list is emptied inside the
            // loop, the list is left untouched when the hand has no children.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                mycardslist.Clear();
                Destroy(myCardsTran.GetChild(i).gameObject);
            }
            rightoperaCom.ClearOutCards();
            leftoperaCom.ClearOutCards();
            myoperaCom.ClearOutCards(true);
            oppositeoperaCom.ClearOutCards();
            myoperaCom.ResetOrderPic();
            oppositeoperaCom.ResetOrderPic();
            leftoperaCom.ResetOrderPic();
            rightoperaCom.ResetOrderPic();
            rightoperaCom.playerinfo.SetPlayerEliminated(false);
            leftoperaCom.playerinfo.SetPlayerEliminated(false);
            oppositeoperaCom.playerinfo.SetPlayerEliminated(false);
            myoperaCom.playerinfo.SetPlayerEliminated(false);
            myoperaCom.playerinfo.xuzhan.SetActiveEx(false);
            leftoperaCom.playerinfo.xuzhan.SetActiveEx(false);
            rightoperaCom.playerinfo.xuzhan.SetActiveEx(false);
            oppositeoperaCom.playerinfo.xuzhan.SetActiveEx(false);
            tipCom.UpdateRoomDesc();
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            // This call goes through the static GoFastChipTableFxCtrl.Instance, not through the
            // field that Start assigns.
            GoFastChipTableFxCtrl.Instance.PlayGoFastBombStandbyFx(false, 0);
        }

        /// <summary>
        /// Hides the return button and the prompt, and collects the non-null seats from the start
        /// result, in seat order, for the match view. A null seat is left out of the list, so if
        /// seats 1, 2 and 4 are present, the view receives three entries.
        /// </summary>
        private IEnumerator MatchStartHandler()
        {
            topCom.SetReturnBtnShow(false);
            tipCom.UpdatePromptMsgState(false);
            GoFastMatchStartResult startInfo = Singleton<GoFastContrlMgr>.Instance.goFastMatchStartResult;
            List<XLSitInfo> list = new List<XLSitInfo>();
            if (startInfo.seat1 != null)
            {
                XLSitInfo info = new XLSitInfo();
                info.playerInfo = startInfo.seat1;
                list.Add(info);
            }
            if (startInfo.seat2 != null)
            {
                XLSitInfo info = new XLSitInfo();
                info.playerInfo = startInfo.seat2;
                list.Add(info);
            }
            if (startInfo.seat3 != null)
            {
                XLSitInfo info = new XLSitInfo();
                info.playerInfo = startInfo.seat3;
                list.Add(info);
            }
            if (startInfo.seat4 != null)
            {
                XLSitInfo info = new XLSitInfo();
                info.playerInfo = startInfo.seat4;
                list.Add(info);
            }
            // The seat setup runs only after the match view coroutine completes, so the heads
            // change after that view's sequence and not during it.
            yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(list.ToArray());
            SetSeatData(startInfo.seat1,startInfo.seat2,startInfo.seat3,startInfo.seat4);
        }

        /// <summary>
        /// Plays the round-opening sequence on fixed timers. It stops the status texts on the three
        /// remote heads, hides xuzhan, and shows the round number and the opening animation. After
        /// the wait it shows the round score, shrinks it, and moves bianchengqiu to the reward
        /// position before refreshing the reward text. Without designation the sequence takes 2.5 +
        /// 1 + 0.2 + 0.2 = 3.9 seconds; with designation, an extra 2 seconds makes 5.9.
        /// </summary>
        private IEnumerator MatchRoundStartHandler()
        {
            leftoperaCom.playerinfo.chongZhiZhongText.Stop();
            leftoperaCom.playerinfo.zhifuZhongText.Stop();
            rightoperaCom.playerinfo.chongZhiZhongText.Stop();
            rightoperaCom.playerinfo.zhifuZhongText.Stop();
            oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
            oppositeoperaCom.playerinfo.zhifuZhongText.Stop();
            myoperaCom.playerinfo.xuzhan.SetActiveEx(false);
            leftoperaCom.playerinfo.xuzhan.SetActiveEx(false);
            rightoperaCom.playerinfo.xuzhan.SetActiveEx(false);
            oppositeoperaCom.playerinfo.xuzhan.SetActiveEx(false);
            
            topCom.HideRefreshEff();
            kaijudonghuaJuText.text = Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundStartResult.currentRound.ToString();
            // The tip is shown only when tips equals doubleConsumeHp exactly. Because Equals is
            // called on tips itself, tips must not be null.
            kaijudonghuaTip.SetActiveEx(Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundStartResult.tips.Equals("doubleConsumeHp"));
            DDZ_Biaodekuai_kaijudonghua.gameObject.SetActiveEx(true);
            SoundMgr.Instance.PlayVoice("gofast_round_start");
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            _GoFastChipTableFxCtrl.PlayGoFastBombStandbyFx(false, 0);
            // The extra two seconds apply once. The flag is cleared after the wait, so later
            // rounds take the shorter path until something sets the flag again.
            if (Singleton<GoFastContrlMgr>.Instance.needShowDesignation)
            {
                yield return new WaitForSeconds(2);
            }
            yield return new WaitForSeconds(2.5f);
            Singleton<GoFastContrlMgr>.Instance.needShowDesignation = false;
            benjudifen.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.curRoundScore);
            // The scale is reset to one because the DOScale call below leaves it at zero after the
            // previous round.
            DDZ_2024_UI_biaodeikuai_benjudifen.transform.localScale = Vector3.one;
            DDZ_2024_UI_biaodeikuai_benjudifen.SetActiveEx(true);
            yield return new WaitForSeconds(1f);
            // The tween lasts 0.2 seconds, matching the 0.2-second wait that follows, so the
            // object is hidden only after the shrink has finished.
            DDZ_2024_UI_biaodeikuai_benjudifen.transform.DOScale(0, 0.2f);
            yield return new WaitForSeconds(0.2f);
            topCom.ShowRewardText();
            // The anchored position is reset to zero on every round because the DOMove call below
            // leaves bianchengqiu at the reward position.
            bianchengqiu.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            bianchengqiu.gameObject.SetActiveEx(true);
            bianchengqiu.DOMove(topCom.GetRewardPos(), 0.2f);
            yield return new WaitForSeconds(0.2f);
            // The reward text is refreshed after the 0.2-second move has finished.
            topCom.RefreshRewardText();
            topCom.SetTopLeftMatchTypeShow(true);
            bianchengqiu.gameObject.SetActiveEx(false);
            DDZ_2024_UI_biaodeikuai_benjudifen.SetActiveEx(false);
        }
        public void JinbibuzuClose()
        {
        }
        /// <summary>
        /// Clears the refund state on all four heads. RestartGame does the same and also clears
        /// played cards and the remote card counts.
        /// </summary>
        private void ReturnTable()
        {
            myoperaCom.playerinfo.ResetRefund();
            leftoperaCom.playerinfo.ResetRefund();
            rightoperaCom.playerinfo.ResetRefund();
            oppositeoperaCom.playerinfo.ResetRefund();
        }
        

        /// <summary>
        /// Resolves every child object by path and adds new components to them, so it must run
        /// before SetSeatData and the match handlers, which read these references. Transform.Find
        /// returns null for a path that does not exist, so renaming a child breaks the GetComponent
        /// or gameObject access that follows it. The method ends by either showing the queue state
        /// or moving the three bars to state 10.
        /// </summary>
        public override void initView()
        {
            MonoSingleton<GoFastChipManager>.Instance.inTable = true;
            LayerUI = LayerMask.NameToLayer("UI");
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            // Only GoFastChipManager registers here. Every other manager listed is unregistered,
            // with FriendTableManager using UNDYRegisterMsg instead.
            MonoSingleton<GoFastChipManager>.Instance.RegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();
            
            zhaparentObj = transform.Find("jizha").gameObject;
            zha1Obj = transform.Find("jizha/BombCount_1").gameObject;
            zha2Obj = transform.Find("jizha/BombCount_2").gameObject;
            zha3Obj = transform.Find("jizha/BombCount_3").gameObject;
            zha4Obj = transform.Find("jizha/BombCount_4").gameObject;
            
            DDZ_Biaodekuai_kaijudonghua =transform.Find("DDZ_Biaodekuai_kaijudonghua").GetComponent<Animator>();
            kaijudonghuaJuText = DDZ_Biaodekuai_kaijudonghua.transform.Find("root/zi/duijukaishi/text_size/Text").GetComponent<Text>();
            kaijudonghuaTip = DDZ_Biaodekuai_kaijudonghua.transform.Find("root/tips").gameObject;
            DDZ_Biaodekuai_hongtao3xianchu = transform.Find("DDZ_Biaodekuai_hongtao3xianchu").GetComponent<Animator>();
            DDZ_Biaodekuai_shouchu = transform.Find("DDZ_Biaodekuai_shouchu").GetComponent<Animation>();
            DDZ_Biaodekuai_shouchu_idea = transform.Find("DDZ_Biaodekuai_shouchu_idea").GetComponent<Animation>();
            DDZ_2024_Biaodekuai_shouchu = transform.Find("DDZ_2024_Biaodekuai_shouchu").GetComponent<Animator>();
            bianchengqiu = transform.Find("Bianchengqiu");
            bianchengqiu.gameObject.SetActiveEx(false);
            DDZ_2024_UI_biaodeikuai_shifojixu = transform.Find("DDZ_2024_UI_biaodeikuai_shifojixu").gameObject;
            shifoujixuCoinCountText = DDZ_2024_UI_biaodeikuai_shifojixu.transform.Find("zi/coinCount").GetComponent<Text>();
            shifoujixuContinueText = DDZ_2024_UI_biaodeikuai_shifojixu.transform.Find("kuang/continueBtn/continueText");
            shifoujixuContinueBtn = DDZ_2024_UI_biaodeikuai_shifojixu.transform.Find("kuang/continueBtn").GetComponent<Button>();
            shifoujixuCancelBtn = DDZ_2024_UI_biaodeikuai_shifojixu.transform.Find("kuang/cancelBtn").GetComponent<Button>();
            // The continue and cancel buttons lead to the two handlers at the end of this class,
            // which send 1 and 0 respectively.
            shifoujixuContinueBtn.onClick.AddListener(OnClickContinueGameRoundEnd);
            shifoujixuCancelBtn.onClick.AddListener(OnClickCancelGameRoundEnd);
     
            // AddComponent creates a new component on each of these objects, and this view keeps
            // the references.
            topCom = transform.Find("TopParent").gameObject.AddComponent<GoFastChipTopComment>();
            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<GoFastBottomComment>();
            tipCom = transform.Find("TipParent").gameObject.AddComponent<GoFastTipComment>();
            DDZ_biaodekuai_dun_use = transform.Find("DDZ_biaodekuai_dun_use").gameObject;
            _tableQuickBuyItemPanel = transform.Find("TopParent/TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            _tableQuickBuyItemPanel.InitUI();
            
            MonoSingleton<GoFastChipManager>.Instance.innerTable = 0;

            myCardsTran = this.transform.Find("MyHandCard");
            myCardsFireTran = this.transform.Find("MyHandCardFire/CardFire");
            roleparent = this.transform.Find("BottomParent/uirole");
            myoperaCom = this.transform.Find("Operatings/MyPlayer").gameObject.AddComponent<GoFastChipMyPlayerComment>();
            rightoperaCom = this.transform.Find("Operatings/RightPlayer").gameObject.AddComponent<GoFastChipRightPlayerComment>();
            leftoperaCom = this.transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<GoFastChipLeftPlayerComment>();
            oppositeoperaCom = this.transform.Find("Operatings/OppositePlayer").gameObject.AddComponent<GoFastChipOppositePlayerComment>();
            leftPlayerHead = this.transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject;
            rightPlayerHead = this.transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject;
            oppositePlayerHead = this.transform.Find("OtherHeadParent/OppositePlayer/TableHeadOtherPlayer").gameObject;
            myPlayerHead = this.transform.Find("BottomParent/MyPlayer").gameObject;
            // Each playerinfo must be assigned before anything reads it. The local head's HP
            // state, chip total (tableChip plus chip), card back and normal info are set here,
            // while the remote heads are filled later by SetSeatData.
            myoperaCom.playerinfo = CommonTools.GetOrAddComponent<TableGoFastChipPlayerInfo>(this.myPlayerHead);
            myoperaCom.playerinfo.SetHPState(0);
            myoperaCom.playerinfo.NewUpdatePlayerNormalGold(UserData.Instance.tableChip + UserData.Instance.chip, true);
            myoperaCom.playerinfo.UpdateCardBack();
            myoperaCom.fxHeadUiPosTran = transform.Find("BottomParent/FxHeadUiPos");
            leftoperaCom.playerinfo = CommonTools.GetOrAddComponent<TableGoFastChipPlayerInfo>(this.leftPlayerHead);
            rightoperaCom.playerinfo = CommonTools.GetOrAddComponent<TableGoFastChipPlayerInfo>(this.rightPlayerHead);
            oppositeoperaCom.playerinfo = CommonTools.GetOrAddComponent<TableGoFastChipPlayerInfo>(this.oppositePlayerHead);
            myoperaCom.playerinfo.SetMyPlayerNormalInfo(false);

            selectChip = this.transform.Find("GoFastSelectChipObj").gameObject;
            limiteDes = selectChip.transform.Find("desComp/limiteDes").GetComponent<Text>();
            goFastRuChangKa = selectChip.transform.Find("MButton/RuChangKaRoot").gameObject;
            goFastRuChangKaTxt = goFastRuChangKa.transform.Find("count_txt").GetComponent<Text>();
            selectChipStartGame = selectChip.transform.Find("MButton").GetComponent<MButton>();
            // Existing listeners are removed first, so only OnSelectChipStartGame responds to the
            // start button.
            selectChipStartGame.RemoveAllListeners();
            selectChipStartGame.eventID = 1;
            selectChipStartGame.AddListener(OnSelectChipStartGame);
            
            _touYouAniNode = transform.Find("Operatings/touYouAniNode");

            DDZ_2024_UI_biaodeikuai_benjudifen = transform.Find("DDZ_2024_UI_biaodeikuai_benjudifen").gameObject;
            benjudifen = DDZ_2024_UI_biaodeikuai_benjudifen.transform.Find("root/jinbi").GetComponent<Text>();
            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            // Init reads magicSendPos and magicGetPos from all four playerinfo components, so it
            // must come after they are assigned above. Both lists are passed in the order local,
            // left, right, opposite.
            magicFaceCom.Init(this.myoperaCom.playerinfo.magicSendPos,
                this.leftoperaCom.playerinfo.magicSendPos,
                this.rightoperaCom.playerinfo.magicSendPos,
                this.oppositeoperaCom.playerinfo.magicSendPos,
                this.myoperaCom.playerinfo.magicGetPos,
                this.leftoperaCom.playerinfo.magicGetPos,
                this.rightoperaCom.playerinfo.magicGetPos,
                this.oppositeoperaCom.playerinfo.magicGetPos);
            // Both the active and the inactive out-card buttons call sendCardsHandler, while the
            // inactive hint button calls TipsCardsHandler.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(() =>
            {
                this.sendCardsHandler();
            });
            myoperaCom.activeOutCardBtn.onClick.AddListener(() =>
            {
                this.sendCardsHandler();
            });
            myoperaCom.unactiveHintBtn.onClick.AddListener(() =>
            {
                this.TipsCardsHandler();
            });
            
            FxPai = this.transform.Find("BottomParent/FxPai");
            bombMask = transform.Find("EffectPool/bombMask").GetComponent<Image>();
            bombMask.gameObject.SetActiveEx(false);
            card3 = this.transform.Find("Card3");
            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            // A tap on the table background always sends UI_CLICK_TABLE_BG. It may then send an
            // empty card list, and finally it deselects every card in the hand.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (btn) =>
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CLICK_TABLE_BG);
                if (callNext != null)
                {
                    // bWinClear is true when the top seat is the seat now acting, or when topseat
                    // is zero. For example, with topseat 2, nowop 3, callNext.seatId and mySeatId
                    // both 3, and canCatchCards 0, bWinClear is false and an empty list is sent.
                    // With topseat 3 and nowop 3, nothing is sent.
                    bool bWinClear =
                        callNext.stat.topseat == callNext.stat.nowop ||
                        callNext.stat.topseat == 0;

                    if (callNext.seatId == MonoSingleton<GoFastChipManager>.Instance.mySeatId && !bWinClear && callNext.canCatchCards == 0)
                    {
                        SendCardsMsg(new List<int>());
                    }
                }

                // An empty hand returns here, so the deselect loop is skipped.
                if (mycardslist.Count <= 0)
                {
                    return;
                }

                foreach (var card in mycardslist)
                {
                    card.SetSelected(false, true);
                }
            }, true, true);
            
            bottomCom.recordBtn = bottomCom.transform.Find("btn_record").GetComponent<Button>();
            // Existing listeners are removed, so only OnClickRecordButton remains on the record
            // button.
            bottomCom.recordBtn.onClick.RemoveAllListeners();
            bottomCom.recordBtn.onClick.AddListener(OnClickRecordButton);
            
            
            {
                // Chooses the parent of the local head by screen shape. On a wide screen the chat
                // and record buttons move 35 units left, so a button at x 400 ends at x 365. On a
                // normal screen the three remote operation nodes and heads move under their
                // NormalScreen containers. Setting transform.parent keeps each object's world
                // position, as SetParent with one argument does.
                Transform mp;
                Vector3 pos_chatBtn = bottomCom.chatBtn.transform.localPosition;
                Vector3 pos_recordBtn = bottomCom.recordBtn.transform.localPosition;
                if (GameCommon.IsWideScreen())
                {
                    mp = transform.Find("BottomParent/MyPlayerWideScreen");
                    bottomCom.chatBtn.transform.localPosition = new Vector3(pos_chatBtn.x-35, pos_chatBtn.y, pos_chatBtn.z);
                    bottomCom.recordBtn.transform.localPosition = new Vector3(pos_recordBtn.x-35, pos_recordBtn.y, pos_recordBtn.z);
                }
                else
                {
                    mp = transform.Find("BottomParent/MyPlayerNormalScreen");
                    var lH = transform.Find("OtherHeadParent/LeftNormalScreen");
                    var rH = transform.Find("OtherHeadParent/RightNormalScreen");
                    var oH = transform.Find("OtherHeadParent/OppositeNormalScreen");
                    var lF = transform.Find("Operatings/LeftNormalScreen");
                    var rF = transform.Find("Operatings/RightNormalScreen");
                    var oF = transform.Find("Operatings/OppositeNormalScreen");
                    leftoperaCom.transform.parent = lF;
                    rightoperaCom.transform.parent = rF;
                    oppositeoperaCom.transform.parent = oF;
                    leftPlayerHead.transform.parent = lH;
                    rightPlayerHead.transform.parent = rH;
                    oppositePlayerHead.transform.parent = oH;
                }

                myPlayerHead.transform.SetParent(mp);
            }

            // The AI head display is turned off on all four heads during setup.
            myoperaCom.playerinfo.ChangeAiHeadShow(false);
            leftoperaCom.playerinfo.ChangeAiHeadShow(false);
            rightoperaCom.playerinfo.ChangeAiHeadShow(false);
            oppositeoperaCom.playerinfo.ChangeAiHeadShow(false);

            
            // A manager that is already queued goes straight into StartSupei, which uses state 40.
            // Otherwise the top, bottom and tip bars are set to state 10.
            if (MonoSingleton<GoFastChipManager>.Instance.inQuene)
            {
                StartSupei();
            }
            else
            {
                topCom.updateState(10);
                bottomCom.UpdateStat(10);
                tipCom.UpdateStat(10);
            }
        }

        /// <summary>
        /// Unity calls Start before the object's first frame update. The effect controller receives
        /// a reference back to this view, and MatchRoundStartHandler relies on this field being
        /// set.
        /// </summary>
        void Start()
        {
            _GoFastChipTableFxCtrl = CommonTools.GetOrAddComponent<GoFastChipTableFxCtrl>(this.gameObject);
            _GoFastChipTableFxCtrl._uiTableGoFast = this;
        }
        
        /// <summary>
        /// Unlike ClearTable, it keeps the hand cards, order pictures and eliminated flags. It also
        /// zeroes the tip bar's card counts for the three remote seats.
        /// </summary>
        private void RestartGame()
        {
            myoperaCom.ClearOutCards(true);
            leftoperaCom.ClearOutCards();
            rightoperaCom.ClearOutCards();
            oppositeoperaCom.ClearOutCards();

            tipCom.leftSeatCard = 0;
            tipCom.rightSeatCard = 0;
            tipCom.oppositeSeatCard = 0;

            myoperaCom.playerinfo.ResetRefund();
            leftoperaCom.playerinfo.ResetRefund();
            rightoperaCom.playerinfo.ResetRefund();
            oppositeoperaCom.playerinfo.ResetRefund();
        }

        /// <summary>
        /// Clears the winds, puts all four seats into state 0, clears every seat's played cards,
        /// moves the three bars to state 40 and sends UI_FUHAODUOBAO_STATE_1.
        /// </summary>
        private void StartSupei(int empty = 0)
        {
            ClearWinds();
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            oppositeoperaCom.UpdateState(0);

            myoperaCom.ClearOutCards(true);
            leftoperaCom.ClearOutCards();
            rightoperaCom.ClearOutCards();
            oppositeoperaCom.ClearOutCards();
            
            topCom.updateState(40);
            bottomCom.UpdateStat(40);
            tipCom.UpdateStat(40);

            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
        }
        
        private void OnClickRecordButton()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoFastScoreRecordView>();
        }
        
        private void ClearDatas()
        {
            // Only turns the designation animation flag back on in the manager.
            MonoSingleton<GoFastChipManager>.Instance.canShowDesignationAni = true;
        }
        
        /// <summary>
        /// Continue sends 1 and cancel sends 0 through SendGoFastChipContinue, each after the same
        /// click sound.
        /// </summary>
        private void OnClickContinueGameRoundEnd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            Singleton<GoFastContrlMgr>.Instance.SendGoFastChipContinue(1);
        }
        private void OnClickCancelGameRoundEnd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            Singleton<GoFastContrlMgr>.Instance.SendGoFastChipContinue(0);
        }
    }
}
