/*
 * Tears down and rebuilds the table view for this partial class around shared state on the
 * XLManager singleton. ClearTable resets every seat's cards, status texts, buttons, clock and open
 * popups. ChongLian calls ClearTable and then rebuilds the whole table from a TableInfo snapshot:
 * seat-to-user map, stored cards, per-seat operators, mirror histories, player heads, bankrupt
 * states and the sniper effect. DealActions turns the local player's pending actions into button
 * state and an auto-pass message, and stores their details on XLManager. Update runs HandleMessage
 * each frame once initialisation has finished and while isChuPai is false, and Parabola supplies
 * the arc the sniper effect flies along.
 */
using System.Collections.Generic;
using FMODUnity;
using EvmeTia;
using UnityEngine;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using DDZ.Table;

namespace DDZ.UI
{
    public partial class UITableXL : UITableBaseView
    {
        /// <summary>
        /// Resets the mirror nodes, supei state and shared state first, then clears each of the
        /// four seat operators; the local seat has no Stop calls for the three status texts that
        /// the other three seats stop.
        /// </summary>
        public void ClearTable()
        {     
            // The false flag comes with an empty list because no mirror cards are kept when the
            // table is cleared.
            SetMirrorCardNodeState(false, new List<int>());
            DealSupeiForNormal(false);
            DealSupeiLoadingForOb(false);
            ResetState();
            myOperator.ClearCards();
            //牌打完后，隐藏剩余牌
            myOperator.renshuTextGo.SetActive(false);
            //隐藏听牌按钮
            xLBottomComponent.SetAutoPassStatus(false, false);
            myOperator.HideBreakMultiple();


            rightOperator.ClearCards();
            //牌打完后，隐藏剩余牌
            rightOperator.renshuTextGo.SetActive(false);
            rightOperator.chongZhiZhongText.Stop();
            rightOperator.zhifuZhongText.Stop();
            rightOperator.lingjiZhongText.Stop();
            rightOperator.HideBreakMultiple();

            upOperator.ClearCards();
            //牌打完后，隐藏剩余牌
            upOperator.renshuTextGo.SetActive(false);
            upOperator.chongZhiZhongText.Stop();
            upOperator.zhifuZhongText.Stop();
            upOperator.lingjiZhongText.Stop();
            upOperator.HideBreakMultiple();


            leftOperator.ClearCards();
            //牌打完后，隐藏剩余牌
            leftOperator.renshuTextGo.SetActive(false);
            leftOperator.chongZhiZhongText.Stop();
            leftOperator.zhifuZhongText.Stop();
            leftOperator.lingjiZhongText.Stop();
            leftOperator.HideBreakMultiple();

            // All flags false and both card ids zero hides every action button; DealActions calls
            // the same method with real flags.
            SetButtonState(false, false, false, false, 0,0,false);            
            HideClock();
            //托管标志取消
            SetTuoGuan(false );            
            startBtn.gameObject.SetActive(false);
            btnChangeTablecloth.gameObject.SetActive(false);
            btnShuffleCards.gameObject.SetActive(false);

            ClearHeadState();
            CloseCardNum();
            HideTopDuoBao();
            HideCuoPai();
            // Each popup is closed only if it is active, so clearing a table with no popups open
            // does nothing here.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<XLHintPanel>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<XLHintPanel>();

            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreViewInGame>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();

            }
            // Sent in every play mode, unlike the block below.
            EventCenter.Instance.SendEvent(UIEventType.XL_CloseCardHint);
            // Only in this mode is the state event sent with 0 and the ZhuLu markers hidden;
            // ChongLian sends 1 and shows the markers under the same conditions.
            if (MonoSingleton<XLManager>.Instance.isDuoBaoLingjiPlayMode)
            {
                //这里要关掉 关公 and 触发器,只有触发器在关公启用时触发
                EventCenter.Instance.SendEvent(EventID.EVENT_ON_UPDATE_GUAN_GONG_STATE, 0);
                if (RoomMgr.Instance.isZhuLuPlayMode(RoomMgr.Instance.curRoomId))
                {
                    myPlayerHead.ShowZhulu(false);
                    rightPlayerHead.ShowZhulu(false);
                    upPlayerHead.ShowZhulu(false);
                    leftPlayerHead.ShowZhulu(false);
                }

            }
        }
        //降低特效层级至在UI层下方
        public void Set3DeffectLayer(Transform parent)
        {
            // Passing true includes inactive objects, and the result also contains parent itself,
            // so the whole subtree including the root moves to LayerUI.
            Transform[] allChildren = parent.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < allChildren.Length; i++)
            {
                allChildren[i].gameObject.layer = LayerUI;
            }
        }


        /// <summary>
        /// Observers and replays hide the local head and return; otherwise the head shows avatar,
        /// title and the sum of chip and tableChip, e.g. 1000 + 200 shows as 1200.
        /// </summary>
        private void ShowMyHead()
        {
            if (MonoSingleton<XLManager>.Instance.isOBTable|| MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                myPlayerHead.SetActive(false);
                return;
            }
            long showChip = UserData.Instance.chip + UserData.Instance.tableChip;
            this.myPlayerHead.UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId,1);
            this.myPlayerHead.NewUpdatePlayerNormalGold(showChip, true);
            this.myPlayerHead.UpdateTitle(UserData.Instance.userTitleInfo.title, 0.85f, UserData.Instance.userName);
            this.myPlayerHead.UpdateHeadFrame(1001);
            this.myPlayerHead.SetActive(true);

        }

        // Update is called once per frame
        void Update()
        {

            // While isChuPai is true, or before isinitfinsh is set, HandleMessage is not called at
            // all in that frame.
            if (isinitfinsh && !isChuPai)
            {
                HandleMessage();
            }

        }

        /// <summary>
        /// Returns false at once on an observer table without touching buttons or auto-pass.
        /// Otherwise it scans every action; for fields set by several entries (multiple, recvCard,
        /// fromSeatIndex, heType) the last matching entry wins, and names not listed in the switch
        /// are ignored. The return value tells the caller whether a bao_pai action was present.
        /// </summary>
        private bool DealActions(List<XLBaseActions> list)
        {
            if (MonoSingleton<XLManager>.Instance.isOBTable)
            {
                return false;
            }
            bool isBao = false;
            bool isHu = false;
            bool isZha = false;
            bool isZiMo = false;
            bool isLingJi = false;  
            long multiple = 0;
            int burstCardId = 0;
            int recvCard = 0;
            // Cleared before the loop so zhaList holds only the zha actions of this call.
            MonoSingleton<XLManager>.Instance.zhaList.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                XLBaseActions action = list[i];

                switch (action.name)
                {

                    case "guo_pai":
                        {
                            MonoSingleton<XLManager>.Instance.lastGuo = action.tile; break;
                        }

                    // Every zha_pai entry appends its own ZhaInfo, so several zha options all
                    // reach zhaList, while fromSeatIndex keeps only the last one's seat.
                    case "zha_pai":
                        {
                            isZha = true;
                            MonoSingleton<XLManager>.Instance.fromSeatIndex = action.fromSeatIndex;
                            ZhaInfo zha = new ZhaInfo(action.type, action.tile, action.patterns);
                            MonoSingleton<XLManager>.Instance.zhaList.Add(zha);
                            break;
                        }
                    // The win hint is shown straight away for each hu_pai entry, before the
                    // buttons are set after the loop.
                    case "hu_pai":
                        {
                            isHu = true;
                            MonoSingleton<XLManager>.Instance.heType = action.type;
                            MonoSingleton<XLManager>.Instance.lastHu = action.tile;
                            MonoSingleton<XLManager>.Instance.fromSeatIndex = action.fromSeatIndex;
                            multiple = action.multiple;
                            isZiMo = action.type.Equals("zimo");
                            recvCard = action.tile;
                            myOperator.ShowWinHint(action.multiple, action.tile);
                            break;
                        }

                    case "bao_pai":
                        {
                            isBao = true;
                            MonoSingleton<XLManager>.Instance.burstInfo = action;
                            // The burst card id is the sum of the first two history array lengths,
                            // e.g. lengths 3 and 2 give 5; history needs at least two non-null
                            // entries here.
                            burstCardId = action.history[0].Length + action.history[1].Length;

                            break;
                        }                  
      
                    // Sets the same XLManager fields as hu_pai plus autoLingjiState, but neither
                    // sets isHu nor shows a win hint, so a lingji action alone never leads to
                    // auto-pass.
                    case "lingji":
                        {
                            isLingJi = true;
                            MonoSingleton<XLManager>.Instance.heType = action.type;
                            MonoSingleton<XLManager>.Instance.lastHu = action.tile;
                            MonoSingleton<XLManager>.Instance.fromSeatIndex = action.fromSeatIndex;
                            MonoSingleton<XLManager>.Instance.autoLingjiState = action.auto;
                            multiple = action.multiple;
                            isZiMo = action.type.Equals("zimo");
                            recvCard = action.tile;
                            break;
                        }
                }
                 



            }
            SetButtonState(isHu, isZha, isZiMo, isBao, burstCardId, recvCard,isLingJi);
            // Threshold is 200 by default and 50000 in the hundred flowers mode.
            int autoPassBelowMulti = 200;
            if (RoomMgr.Instance.isHundredFlowersPlayMode(RoomMgr.Instance.curRoomId))
            {
                autoPassBelowMulti = 50000;
            }
            // Example: a non-zimo hu with no zha and multiple 150 gives true; with multiple 300 it
            // gives false by default but true in hundred flowers mode. Any zha or a zimo hu turns
            // it off.
            bool autoPass = isHu && !isZiMo && !isZha && multiple < autoPassBelowMulti;
            // Sent on every call, so a false result also reaches the operator.
            myOperator.SendAutoPassMsg(autoPass);

            return isBao;
        }

        /// <summary>
        /// Acts only in hundred flowers mode: in the WAIT state it copies mirrorGroup and
        /// chooseTime to XLManager before opening the exchange window, since the window is opened
        /// after they are set; any other state closes it.
        /// </summary>
        public void SelectFlowerChongLian(TableInfo tableInfo)
        {
            if (RoomMgr.Instance.isHundredFlowersPlayMode(RoomMgr.Instance.curRoomId))
            {
                if(tableInfo.baihuaState == (int)BaihuaState.WAIT)
                {
                    MonoSingleton<XLManager>.Instance.hundredFlowerInfo.mirrorGroup = tableInfo.mirrorGroup;
                    MonoSingleton<XLManager>.Instance.hundredFlowerInfo.timeout = tableInfo.chooseTime;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIHundredFlowerExchangeNode>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIHundredFlowerExchangeNode>();
                }
            } 
        }


        /// <summary>
        /// Order matters: the flower window is settled and the table cleared before anything is
        /// rebuilt, so nothing from the previous view survives into the snapshot's state.
        /// </summary>
        public void ChongLian(TableInfo tableInfo)
        {
            SelectFlowerChongLian(tableInfo);
            ClearTable();

         
            // Exactly one tip-card display is chosen by mode, ZhuLu taking priority over hundred
            // flowers.
            if (RoomMgr.Instance.isZhuLuPlayMode(RoomMgr.Instance.curRoomId))
            {
                ShowZhuLuDuoBaoTipCards();

            }
            else if (RoomMgr.Instance.isHundredFlowersPlayMode(RoomMgr.Instance.curRoomId))
            {
                this.hundredFlowerResultInfo.existTiles = tableInfo.existTiles;
                ShowBao8TipCards();
            }else
            {
                ShowDuoBaoTipCards();
            }
            XLReconnectPlayerInfo[] allPlayer = tableInfo.players;


            // The server's wind seat is converted to a real seat id before the turn timer starts
            // on it.
            int startId = MonoSingleton<XLManager>.Instance.GetRealSeatId(tableInfo.windSeatId);
            StartTimer(startId, tableInfo.timeout);


            int userId = GetRealMyUserId();
            List<int> allCards = new List<int>();
            // A fresh dictionary replaces any earlier map; keys are real seat ids, values are user
            // ids.
            MonoSingleton<XLManager>.Instance.seatIdUserIdDict = new Dictionary<int, int>();
            for (int i = 0; i < tableInfo.players.Length; i++)
            {
                if (userId == tableInfo.players[i].userId)
                {
                    MonoSingleton<XLManager>.Instance.myTurnSeatID = tableInfo.players[i].seatId;
                }
                List<int> drop = tableInfo.players[i].tiles.dropPile;
                List<int> hand = tableInfo.players[i].tiles.handPile;
                XLReconnectHuTile[] hus = tableInfo.players[i].tiles.huPiles;
                List<int> zhas = tableInfo.players[i].tiles.zhaPile.patterns;
                // Drop, hand and zha cards plus one tile per hu entry from every player are
                // gathered and stored once after the loop.
                allCards = allCards.Concat(drop).ToList();
                allCards = allCards.Concat(hand).ToList();
                allCards = allCards.Concat(zhas).ToList();
                for (int j = 0; j < hus.Length; j++)
                {
                    allCards.Add(hus[j].tile);
                }
                int toRealSeatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(tableInfo.players[i].seatId);
                // Dictionary.Add throws on a duplicate key; the catch logs it and keeps the first
                // user already mapped to that real seat.
                try
                {
                    MonoSingleton<XLManager>.Instance.seatIdUserIdDict.Add(toRealSeatId, tableInfo.players[i].userId);
                }
                catch (System.Exception e)
                {
                    QDebug.Log(e.ToString());
                }
            }
            MonoSingleton<XLManager>.Instance.StoreAllCardsInTable(allCards);
            UnityEngine.Debug.LogError  ( string.Format("重连我的ID:{0}", MonoSingleton<XLManager>.Instance.myTurnSeatID));

            // Positions 0 to 3 are local, right, up and left; each returned id indexes allPlayer
            // directly, so the players array must have an entry at each of those indices.
            int mySeatId = MonoSingleton<XLManager>.Instance.GetArraySeatId(0);
            int rightSeatId = MonoSingleton<XLManager>.Instance.GetArraySeatId(1);
            int upSeatId = MonoSingleton<XLManager>.Instance.GetArraySeatId(2);
            int leftSeatId = MonoSingleton<XLManager>.Instance.GetArraySeatId(3);

            XLReconnectPlayerInfo myInfo = allPlayer[mySeatId];
            myOperator.ChongLian(myInfo);
            rightOperator.ChongLian(allPlayer[rightSeatId]);
            upOperator.ChongLian(allPlayer[upSeatId]);
            leftOperator.ChongLian(allPlayer[leftSeatId]);

            // A null baoPile becomes int[2][] whose two inner arrays are null; these four lines
            // index by XLManager's own seat fields rather than the local variables above.
            MonoSingleton<XLManager>.Instance.myMirrorHistory = allPlayer[MonoSingleton<XLManager>.Instance.mySeatId].tiles.baoPile == null ? new int[2][] : allPlayer[MonoSingleton<XLManager>.Instance.mySeatId].tiles.baoPile;
            MonoSingleton<XLManager>.Instance.rightMirrorHistory = allPlayer[MonoSingleton<XLManager>.Instance.rightSeatId].tiles.baoPile == null ? new int[2][] : allPlayer[MonoSingleton<XLManager>.Instance.rightSeatId].tiles.baoPile;
            MonoSingleton<XLManager>.Instance.upMirrorHistory = allPlayer[MonoSingleton<XLManager>.Instance.upSeatId].tiles.baoPile == null ? new int[2][] : allPlayer[MonoSingleton<XLManager>.Instance.upSeatId].tiles.baoPile;
            MonoSingleton<XLManager>.Instance.leftMirrorHistory = allPlayer[MonoSingleton<XLManager>.Instance.leftSeatId].tiles.baoPile == null ? new int[2][] : allPlayer[MonoSingleton<XLManager>.Instance.leftSeatId].tiles.baoPile;


            // Mirror nodes are shown only when the snapshot lists at least one transform target.
            if (tableInfo.mirrorTransformTo != null && tableInfo.mirrorTransformTo.Count > 0)
            {
                SetMirrorCardNodeState(true, tableInfo.mirrorTransformTo);
            }

            xLBottomComponent.SetRecommendButton(true);
            xLBottomComponent.SaveCardsType(myInfo.recommendation);
            if (myInfo != null)
            {
                // A nowTile of 0 or more puts the local player in S_SEND; missing tiles or a
                // negative nowTile give S_SELECT. DealActions then rebuilds the buttons, its
                // result unused here.
                if (myInfo.tiles != null && myInfo.tiles.nowTile >= 0)
                {
                    MonoSingleton<XLManager>.Instance.myState = XLTableState.S_SEND;
                }
                else
                {
                    MonoSingleton<XLManager>.Instance.myState = XLTableState.S_SELECT;
                }
                DealActions(myInfo.actions.ToList());
            }
            MonoSingleton<XLManager>.Instance.hasWinned = allPlayer[mySeatId].hasHu;
            ShowCardNum(tableInfo.tileRemainingCount);
            MonoSingleton<XLManager>.Instance.myGender = allPlayer[mySeatId].sex;
            SetTuoGuan(allPlayer[mySeatId].trustee);

            // For each other seat, the snapshot's chips and decoration overwrite the seat info,
            // which is stored in TableManager before the head is drawn; the SetTuoGuan index 1, 2
            // or 3 matches right, up and left.
            TableSeat info = tableInfo.playerInfos[rightSeatId].playerInfo;

            info.chip = tableInfo.playerInfos[rightSeatId].userChips;
            info.decoration = tableInfo.playerInfos[rightSeatId].decoration;
            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(rightSeatId, info);

            rightPlayerHead.SetPlayerNormalInfo(info, rightSeatId, rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition);
            rightPlayerHead.SetActive(true);
            MonoSingleton<XLManager>.Instance.rightGender = allPlayer[rightSeatId].sex;
            SetTuoGuan(allPlayer[rightSeatId].trustee, 1);

            TableSeat info1 = tableInfo.playerInfos[upSeatId].playerInfo;
            info1.chip = tableInfo.playerInfos[upSeatId].userChips;
            info1.decoration = tableInfo.playerInfos[upSeatId].decoration;
            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(upSeatId, info1);
            upPlayerHead.SetPlayerNormalInfo(info1, upSeatId, upPlayerHead.transform.parent, upPlayerHead.transform.localPosition);
            upPlayerHead.SetActive(true);
         
            MonoSingleton<XLManager>.Instance.upGender = allPlayer[upSeatId].sex;
            SetTuoGuan(allPlayer[upSeatId].trustee, 2);

            TableSeat info2 = tableInfo.playerInfos[leftSeatId].playerInfo;
            info2.chip = tableInfo.playerInfos[leftSeatId].userChips;
            info2.decoration = tableInfo.playerInfos[leftSeatId].decoration;
            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(leftSeatId, info2);
            leftPlayerHead.SetPlayerNormalInfo(info2, leftSeatId, leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition);
            leftPlayerHead.SetActive(true);
            
            MonoSingleton<XLManager>.Instance.leftGender = allPlayer[leftSeatId].sex;
            SetTuoGuan(allPlayer[leftSeatId].trustee, 3);
            // The ZhuLu string is set on all four heads in every mode; only showing the markers
            // depends on the mode below.
            myPlayerHead.SetZhuLuZhenFaString();
            rightPlayerHead.SetZhuLuZhenFaString();
            upPlayerHead.SetZhuLuZhenFaString();
            leftPlayerHead.SetZhuLuZhenFaString();
            // Counterpart of the closing block in ClearTable.
            if (MonoSingleton<XLManager>.Instance.isDuoBaoLingjiPlayMode)
            {
                //这里要开启 关公 and 触发器,只有触发器在关公启用时触发
                EventCenter.Instance.SendEvent(EventID.EVENT_ON_UPDATE_GUAN_GONG_STATE, 1);
                if (RoomMgr.Instance.isZhuLuPlayMode(RoomMgr.Instance.curRoomId))
                {
                    myPlayerHead.ShowZhulu(true);
                    rightPlayerHead.ShowZhulu(true);
                    upPlayerHead.ShowZhulu(true);
                    leftPlayerHead.ShowZhulu(true);
                }

            }

            //玩家身份校验，保证数据互相统一 不另外在handleMessage处理
            for (int i = 0; i < allPlayer.Length; i++)
            {
                XLReconnectPlayerInfo info_temp = allPlayer[i];

                if (info_temp.bankruptState == 0)
                {
                    this.SetPlayerNormal(info_temp.seatId, info_temp.userChips, info_temp.goldenBellCount);
                }
                else if (info_temp.bankruptState == 1)
                {
                    this.SetPlayerChongzhizhong(info_temp.seatId, 0);
                    if (info_temp.seatId == XLManager.Instance.mySeatId&& info_temp.userChips > 0)
                    {
                        XLManager.Instance.SendBankrupt("bankrupt_charging_succeed");
                        
                    }
                   
                    if (info_temp.seatId == XLManager.Instance.mySeatId && info_temp.userChips <= 0 && XLManager.Instance.bankruptInfo == null)
                    {
                        string[] track = new string[]
                        {
                            "card1", "close_window_by_reconnect"
                        };
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchBroken", track);
                        XLManager.Instance.SendBankrupt("bankrupt_process");
                    }
                }
                else if (info_temp.bankruptState == 3 || info_temp.bankruptState == 4)
                {
                    this.SetPlayerRenshu(info_temp.seatId);
                }
            }

            Transform pos = null;
            // With no sniper result, isSniping is false and the streamer id is 0, so the whole
            // block is skipped.
            bool isSniping = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.isSniping : false;
            int sanikeId = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.streamerId : 0;
            if (isSniping)
            {
                // Every seat whose user is not the streamer gets the hunter marker; the streamer's
                // seat picks the effect's target, with real seat keys 0 to 3 meaning local, right,
                // up and left and any other key falling back to the local head. If no seat holds
                // the streamer, pos stays null.
                foreach (var key in MonoSingleton<XLManager>.Instance.seatIdUserIdDict)
                {
                    var keys = key.Key;
                    int value = key.Value;
                    if (sanikeId != value)
                    {
                        if (keys == 0)
                        {
                            myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        }
                        if (keys == 1)
                        {
                            rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        }
                        if (keys == 2)
                        {
                            upPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        }
                        if (keys == 3)
                        {
                            leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        }
                    }
                    if (sanikeId == value)
                    {
                        if (keys == 0)
                        {
                            pos = myPlayerHead.sniperAnchorPos;
                        }
                        else if (keys == 1)
                        {
                            pos = rightPlayerHead.sniperAnchorPos;
                        }
                        else if (keys == 2)
                        {
                            pos = upPlayerHead.sniperAnchorPos;
                        }
                        else if (keys == 3)
                        {
                            pos = leftPlayerHead.sniperAnchorPos;
                        }
                        else
                        {
                            pos = myPlayerHead.sniperAnchorPos;
                        }
                    }
                }
                // Any previous effect is destroyed first so only one sniper effect exists at a
                // time.
                if (sniperAnchorObj)
                {
                    GameObject.Destroy(sniperAnchorObj);
                }
                //寻猎者挂件buff获得
                sniperAnchorObj = GameObject.Instantiate(sniperAnchorFx, pos, true);
               
                sniperAnchorObj.SetActive(true);
                Animator animator = sniperAnchorObj.GetComponent<Animator>();
                // The start clip is played on layer 0 from time 0; animator.Play(0) runs when the
                // one-second flight ends.
                animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0);
                // For the up seat the effect moves straight to the anchor in one second; for the
                // other seats it follows Parabola from FXBox to the anchor with height 3, both
                // with InSine easing.
                if (pos == upPlayerHead.sniperAnchorPos)
                {
                    sniperAnchorObj.transform.DOMove(pos.transform.position, 1f).SetEase(Ease.InSine).onComplete += delegate ()
                    {
                        animator.Play(0);
                    };

                }
                else
                {
                    // DOTween drives a float from 0 to 1 over one second and the setter recomputes
                    // the position from it on every update.
                    var config = DOTween.To(delegate (float value)
                    {
                        sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3, value);
                    }, 0f, 1f, 1);
                    config.SetEase(Ease.InSine).onComplete += delegate ()
                    {
                        animator.Play(0);
                    };

                }
            }
            // Only a true value is acted on: the flag and the effect are set here, and a false
            // value leaves XLManager.inHighTime unchanged.
            if (tableInfo.inHighTime)
            {
                XLManager.Instance.inHighTime = true;
                ShowFirebiankuangEffect();
            }

        }
        public void ShowRadarEmpty()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();

        }
        //抛物线扔出去
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            System.Func<float, float> f = x => 4 * (-height * x * x + height * x);

            // Only the x and z of mid are used; its y is replaced by the arc height.
            var mid = Vector3.Lerp(start, end, t);

            return new Vector3(mid.x, f(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }
    }
}
