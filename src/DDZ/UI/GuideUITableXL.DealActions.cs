/*
 * Rebuilds the guide mahjong table after a reconnect and turns the server's pending action list
 * into button state. ChongLian is the entry point. It resets the table and shows mode-specific tip
 * cards. It then walks every player to rebuild the seat-to-user map and the pool of visible cards,
 * restores each seat's operator and head, and feeds the local player's actions into DealActions.
 * Both methods write many fields on the shared GuideXLManager singleton, so the order of those
 * writes matters. Parabola supplies the arc used to fly the sniper effect to a seat.
 */
using QFramework;
namespace DDZ.UI
{
    using DDZ.Table;
    using DG.Tweening;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EvmeTia;
    using UnityEngine;

    /// <summary>
    /// 血流子弹
    /// </summary>
    public partial class GuideUITableXL : UITableBaseView
    {
        /// <summary>
        /// Scans one batch of actions and records the details each kind carries on GuideXLManager.
        /// It then enables the matching buttons, tells the local operator whether to auto-pass, and
        /// returns true when the batch contains a bao_pai action.
        /// </summary>
        private bool DealActions(List<XLBaseActions> list)
        {
            // On an observer table nothing is recorded or shown and the caller gets false, so
            // zhaList keeps its previous contents.
            if (MonoSingleton<GuideXLManager>.Instance.isOBTable)
            {
                return false;
            }
            bool hasBaoPai = false;
            bool hasHuPai = false;
            bool hasZhaPai = false;
            bool zimo = false;
            bool lingji = false;
            // When several hu_pai or lingji actions arrive in one batch, the later one overwrites
            // mutiple, zimo, huTile and fromSeatIndex, so only the last is kept.
            long mutiple = 0;
            int peopleHasMirror = 0;
            int huTile = 0;

            // Cleared before the loop so zhaList holds exactly the zha_pai entries of this batch,
            // in list order.
            MonoSingleton<GuideXLManager>.Instance.zhaList.Clear();

            for (int i = 0; i < list.Count; i++)
            {
                XLBaseActions action = list[i];
                switch (action.name)
                {
                    case "guo_pai":
                        {
                            MonoSingleton<GuideXLManager>.Instance.lastGuo = action.tile;
                        }
                        break;
                    case "zha_pai":
                        {
                            hasZhaPai = true;
                            MonoSingleton<GuideXLManager>.Instance.fromSeatIndex = action.fromSeatIndex;
                            // Every zha_pai action adds its own entry, while fromSeatIndex keeps
                            // only the last one seen.
                            var zhaInfo = new ZhaInfo(action.type, action.tile, action.patterns);
                            MonoSingleton<GuideXLManager>.Instance.zhaList.Add(zhaInfo);
                        }
                        break;
                    case "hu_pai":
                        {
                            hasHuPai = true;
                            MonoSingleton<GuideXLManager>.Instance.heType = action.type;
                            MonoSingleton<GuideXLManager>.Instance.lastHu = action.tile;
                            MonoSingleton<GuideXLManager>.Instance.fromSeatIndex = action.fromSeatIndex;
                            mutiple = action.multiple;
                            zimo = (action.type.Equals("zimo"));
                            huTile = action.tile;
                            // Unlike lingji, a hu_pai action also shows the win hint with its
                            // multiple and tile straight away.
                            myOperator.ShowWinHint(action.multiple, action.tile);
                        }
                        break;
                    case "bao_pai":
                        {
                            hasBaoPai = true;
                            MonoSingleton<GuideXLManager>.Instance.burstInfo = action;
                            // Sums the lengths of the first two history arrays, so history must
                            // hold at least two non-null entries; arrays of length 2 and 1, for
                            // example, give a count of 3.
                            peopleHasMirror = action.history[0].Length + action.history[1].Length;
                        }
                        break;
                    case "lingji":
                        {
                            lingji = true;
                            MonoSingleton<GuideXLManager>.Instance.heType = action.type;
                            MonoSingleton<GuideXLManager>.Instance.lastHu = action.tile;
                            MonoSingleton<GuideXLManager>.Instance.fromSeatIndex = action.fromSeatIndex;
                            // lingji repeats hu_pai's bookkeeping and adds the auto flag. It
                            // leaves hasHuPai false, so on its own it never triggers auto-pass.
                            MonoSingleton<GuideXLManager>.Instance.autoLingjiState = action.auto;
                            mutiple = action.multiple;
                            zimo = (action.type.Equals("zimo"));
                            huTile = action.tile;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Called after the whole batch is scanned, so the buttons reflect the combined flags
            // rather than the first action alone.
            SetButtonState(hasHuPai, hasZhaPai, zimo, hasBaoPai, peopleHasMirror, huTile, lingji);
            // Threshold below which a win that is not "zimo" is passed automatically; the baihua
            // mode raises it from 200 to 50000.
            int mutipleValue = 200;
            if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_baihua")
            {
                mutipleValue = 50000;
            }
            // Auto-pass needs a hu_pai whose type is not "zimo", no zha_pai in the batch and a
            // multiple under the threshold. In the default mode a multiple of 150 gives true,
            // while 200 gives false because the comparison is strict.
            bool autoPass = (hasHuPai && !zimo && !hasZhaPai && mutiple < mutipleValue);
            myOperator.SendAutoPassMsg(autoPass);
            // The return value reports only bao_pai; the hu and zha outcomes reach the player
            // through the buttons and the auto-pass message.
            return hasBaoPai;
        }
        /// <summary>
        /// Restores the hundred-flower exchange window on reconnect, but only in the baihua mode. A
        /// baihuaState of 0 copies the mirror group and choose time into hundredFlowerInfo before
        /// the window is opened; any other state closes the window.
        /// </summary>
        public void SelectFlowerChongLian(TableInfo tableInfo)
        {
            //多宝百花特殊UI
            if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_baihua")
            {
                if (tableInfo.baihuaState == 0)
                {
                    MonoSingleton<GuideXLManager>.Instance.hundredFlowerInfo.mirrorGroup = tableInfo.mirrorGroup;
                    MonoSingleton<GuideXLManager>.Instance.hundredFlowerInfo.timeout = tableInfo.chooseTime;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUIHundredFlowerExchangeNode>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIHundredFlowerExchangeNode>();
                }
            }
        }
        /// <summary>
        /// Restores the whole table from a reconnect snapshot. The flower window is handled before
        /// ClearTable, and the tip cards are chosen by the current mode string.
        /// </summary>
        public void ChongLian(TableInfo tableInfo)
        {
            SelectFlowerChongLian(tableInfo);

            ClearTable();
            if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_zhulu")
            {
                ShowZhuLuDuoBaoTipCards();
            }
            else if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_baihua")
            {
                hundredFlowerResultInfo.existTiles = tableInfo.existTiles;
                ShowBao8TipCards();
            }
            else
            {
                ShowDuoBaoTipCards();
            }

            XLReconnectPlayerInfo[] players = tableInfo.players;
            // The countdown is attached to the display seat converted from windSeatId and uses the
            // snapshot's timeout.
            int titleUserSeaId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(tableInfo.windSeatId);
            StartTimer(titleUserSeaId, tableInfo.timeout);

            var roomeUserId = this.GetRealMyUserId();
            //保存桌面上全部的牌
            var allCardsInTable = new List<int>();
            // Replaced with a fresh dictionary on every reconnect so seat entries from an earlier
            // session do not linger.
            MonoSingleton<GuideXLManager>.Instance.seatIdUserIdDict = new Dictionary<int, int>();
            // Each player contributes drop, hand and zha pattern tiles plus one tile per hu entry
            // to allCardsInTable, in that order. Each player also adds its display seat to
            // seatIdUserIdDict, and the local player is found by matching user ids.
            for (int i = 0; i < tableInfo.players.Length; i++)
            {
                if (roomeUserId == tableInfo.players[i].userId)
                {
                    MonoSingleton<GuideXLManager>.Instance.myTurnSeatID = tableInfo.players[i].seatId;
                }
                //出过的牌
                var dropPile = tableInfo.players[i].tiles.dropPile;
                //手牌
                var handPile = tableInfo.players[i].tiles.handPile;
                //胡牌
                var huPiles = tableInfo.players[i].tiles.huPiles;
                //诈金花牌
                var patterns = tableInfo.players[i].tiles.zhaPile.patterns;

                // Concat(...).ToList() builds a new list each time, so allCardsInTable is
                // reassigned rather than appended in place.
                allCardsInTable = allCardsInTable.Concat(dropPile).ToList();
                allCardsInTable = allCardsInTable.Concat(handPile).ToList();
                allCardsInTable = allCardsInTable.Concat(patterns).ToList();

                for (int j = 0; j < huPiles.Length; j++)
                {
                    allCardsInTable.Add(huPiles[j].tile);
                }
                int realseatid = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(tableInfo.players[i].seatId);
                // Dictionary.Add throws on a repeated key. The exception is only logged, so the
                // first user id mapped to a seat is kept and the loop continues.
                try
                {
                    MonoSingleton<GuideXLManager>.Instance.seatIdUserIdDict.Add(realseatid, tableInfo.players[i].userId);
                }
                catch (Exception e)
                {
                    QDebug.Log(e.ToString());
                }

            }

            // Handed over once, after the loop has gathered every player's visible tiles.
            MonoSingleton<GuideXLManager>.Instance.StoreAllCardsInTable(allCardsInTable);
            Debug.LogError(string.Format("重连我的ID:{0}", MonoSingleton<GuideXLManager>.Instance.myTurnSeatID));

            // Display positions 0 to 3 (me, right, up, left) are converted to indices into
            // players. The same order is used below for the operators, the heads and SetTuoGuan's
            // second argument.
            int myid = MonoSingleton<GuideXLManager>.Instance.GetArraySeatId(0);
            int rightid = MonoSingleton<GuideXLManager>.Instance.GetArraySeatId(1);
            int upid = MonoSingleton<GuideXLManager>.Instance.GetArraySeatId(2);
            int leftid = MonoSingleton<GuideXLManager>.Instance.GetArraySeatId(3);
            XLReconnectPlayerInfo me = players[myid];

            //底层步骤        
            myOperator.ChongLian(me);
            rightOperator.ChongLian(players[rightid]);
            upOperator.ChongLian(players[upid]);
            leftOperator.ChongLian(players[leftid]);

            //注§：这里的玩家们的位置都是相对位置，实际位置应该先 MonoSingleton<GuideXLManager>.Instance.GetArraySeatId(),实际的表现位置 RealSeat我的相对位置是最大的所以要先拿应该展示的人的位置
            MonoSingleton<GuideXLManager>.Instance.myMirrorHistory = players[MonoSingleton<GuideXLManager>.Instance.mySeatId].tiles.baoPile == null ? new int[2][] : players[MonoSingleton<GuideXLManager>.Instance.mySeatId].tiles.baoPile;
            // A null baoPile is replaced by new int[2][], an array of two null inner arrays, so
            // every history has two slots. These four lines index players by the manager's seat
            // ids rather than by myid and the others.
            MonoSingleton<GuideXLManager>.Instance.rightMirrorHistory = players[MonoSingleton<GuideXLManager>.Instance.rightSeatId].tiles.baoPile == null ? new int[2][] : players[MonoSingleton<GuideXLManager>.Instance.rightSeatId].tiles.baoPile;
            MonoSingleton<GuideXLManager>.Instance.upMirrorHistory = players[MonoSingleton<GuideXLManager>.Instance.upSeatId].tiles.baoPile == null ? new int[2][] : players[MonoSingleton<GuideXLManager>.Instance.upSeatId].tiles.baoPile;
            MonoSingleton<GuideXLManager>.Instance.leftMirrorHistory = players[MonoSingleton<GuideXLManager>.Instance.leftSeatId].tiles.baoPile == null ? new int[2][] : players[MonoSingleton<GuideXLManager>.Instance.leftSeatId].tiles.baoPile;
            //多宝铮发模式震发值
            myPlayerHead.SetZhuLuZhenFaString();
            rightPlayerHead.SetZhuLuZhenFaString();
            upPlayerHead.SetZhuLuZhenFaString();
            leftPlayerHead.SetZhuLuZhenFaString();

            // The mirror card node is shown only when the snapshot lists at least one transform
            // target.
            if (tableInfo.mirrorTransformTo != null && tableInfo.mirrorTransformTo.Count > 0)
            {
                SetMirrorCardNodeState(true, tableInfo.mirrorTransformTo);
            }

            xLBottomComponent.SetRecommendButton(true);
            xLBottomComponent.SaveCardsType(me.recommendation);
            if (me != null)
            {
                // A nowTile of 0 or more sets S_SEND; a negative nowTile or missing tiles sets
                // S_SELECT.
                if (me.tiles != null && me.tiles.nowTile >= 0)
                {
                    MonoSingleton<GuideXLManager>.Instance.myState = XLTableState.S_SEND;
                }
                else
                {
                    MonoSingleton<GuideXLManager>.Instance.myState = XLTableState.S_SELECT;
                }
                // Pending actions are replayed through the same path as live actions, and the
                // returned bao_pai flag is ignored here.
                DealActions(me.actions.ToList());
            }

            MonoSingleton<GuideXLManager>.Instance.hasWinned = players[myid].hasHu;
            ShowCardNum(tableInfo.tileRemainingCount);

            MonoSingleton<GuideXLManager>.Instance.myGender = players[myid].sex;
            // The second argument is the display position, 0 for the local player.
            SetTuoGuan(players[myid].trustee, 0);

            // Each opponent's TableSeat is filled with chips and decoration from playerInfos,
            // stored in TableManager and then shown on its head. This method does not refresh the
            // local head's info.
            TableSeat table = tableInfo.playerInfos[rightid].playerInfo;
            table.chip = tableInfo.playerInfos[rightid].userChips;
            table.decoration = tableInfo.playerInfos[rightid].decoration;
            //保存玩家信息
            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(rightid, table);
            rightPlayerHead.SetPlayerNormalInfo(table, rightid, rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
            rightPlayerHead.SetActive(true);

            //右家玩家信息
            MonoSingleton<GuideXLManager>.Instance.rightGender = players[rightid].sex;
            SetTuoGuan(players[rightid].trustee, 1);

            table = tableInfo.playerInfos[upid].playerInfo;
            table.chip = tableInfo.playerInfos[upid].userChips;
            table.decoration = tableInfo.playerInfos[upid].decoration;
            //保存玩家信息
            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(upid, table);
            upPlayerHead.SetPlayerNormalInfo(table, upid, upPlayerHead.transform.parent, upPlayerHead.transform.localPosition, false);
            upPlayerHead.SetActive(true);

            //中家玩家信息
            MonoSingleton<GuideXLManager>.Instance.upGender = players[upid].sex;
            SetTuoGuan(players[upid].trustee, 2);

            table = tableInfo.playerInfos[leftid].playerInfo;
            table.chip = tableInfo.playerInfos[leftid].userChips;
            table.decoration = tableInfo.playerInfos[leftid].decoration;
            //保存玩家信息
            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(leftid, table);
            leftPlayerHead.SetPlayerNormalInfo(table, leftid, leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
            leftPlayerHead.SetActive(true);

            //左家玩家信息
            MonoSingleton<GuideXLManager>.Instance.leftGender = players[leftid].sex;
            SetTuoGuan(players[leftid].trustee, 3);

            // In duobao lingji play the state event is sent with 1. In the zhulu mode, the zhulu
            // marker is also shown on all four heads.
            if (MonoSingleton<GuideXLManager>.Instance.isDuoBaoLingjiPlayMode)
            {
                EventCenter.Instance.SendEvent((int)GuideXLManager.GUIDEMANAGE_EVENT.GXLME_DUOBAO_STATE, 1);
                if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_zhulu")
                {
                    myPlayerHead.ShowZhulu(true);
                    rightPlayerHead.ShowZhulu(true);
                    upPlayerHead.ShowZhulu(true);
                    leftPlayerHead.ShowZhulu(true);
                }
            }

            // 破产玩家重连
            foreach (var item in players)
            {
                // Each player's bankruptState picks one display. The normal state restores chips
                // and goldenBellCount, the charging state marks the seat, and both renshu states
                // mark the seat as conceded.
                if (item.bankruptState == ((int)BankruptType.BT_NORMAL))
                {
                    SetPlayerNormal(item.seatId, item.userChips, item.goldenBellCount);
                }
                else if (item.bankruptState == ((int)BankruptType.BT_CHONGZHIZHONG))
                {
                    SetPlayerChongzhizhong(item.seatId, 0);
                    // For the local player in the charging state, positive chips report a
                    // completed charge. Zero or fewer chips with no bankruptInfo yet log a
                    // tracking event and restart the bankrupt process.
                    if (item.seatId == MonoSingleton<GuideXLManager>.Instance.mySeatId && item.userChips > 0)
                    {
                        MonoSingleton<GuideXLManager>.Instance.SendBankrupt("bankrupt_charging_succeed");
                    }
                    else if (item.seatId == MonoSingleton<GuideXLManager>.Instance.mySeatId && item.userChips <= 0 && MonoSingleton<GuideXLManager>.Instance.bankruptInfo == null)
                    {
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchBroken", new[] { "card1", "close_window_by_reconnect" });
                        MonoSingleton<GuideXLManager>.Instance.SendBankrupt("bankrupt_process");
                    }
                }
                else if (item.bankruptState == ((int)BankruptType.BT_RENSHU_NO_DEC) || item.bankruptState == ((int)BankruptType.BT_RENSHU_HAS_DEC))
                {
                    SetPlayerRenshu(item.seatId);
                }
            }

            //狙击主播结果
            Transform pos = null;
            // With no sniperTableResult the effect is skipped, and streamerId falls back to 0.
            bool isSnipping = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.isSniping : false;
            int streamerId = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.streamerId : 0;
            if (isSnipping)
            {
                // Keys are display seats 0 to 3. Every seat whose user is not the streamer shows
                // the hunter marker, and the streamer's seat supplies the target position; a
                // streamer key outside 0 to 3 falls back to the local head.
                foreach (KeyValuePair<int, int> item in MonoSingleton<GuideXLManager>.Instance.seatIdUserIdDict)
                {
                    int seat = item.Key;
                    int userId = item.Value;
                    if (streamerId != userId)
                    {
                        //座位上出现清道夫
                        if (seat == 0)
                        {
                            myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        }
                        else if (seat == 1)
                        {
                            rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        }
                        else if (seat == 2)
                        {
                            upPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        }
                        else if (seat == 3)
                        {
                            leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        }
                    }
                    if (streamerId == userId)
                    {
                        //有主播的座位位置
                        if (seat == 0)
                        {
                            pos = myPlayerHead.sniperAnchorPos;
                        }
                        else if (seat == 1)
                        {
                            pos = rightPlayerHead.sniperAnchorPos;
                        }
                        else if (seat == 2)
                        {
                            pos = upPlayerHead.sniperAnchorPos;
                        }
                        else if (seat == 3)
                        {
                            pos = leftPlayerHead.sniperAnchorPos;
                        }
                        else
                        {
                            pos = myPlayerHead.sniperAnchorPos;
                        }
                    }
                }
                // The previous effect is destroyed first, so only one instance exists after
                // repeated reconnects.
                if (sniperAnchorObj) Destroy(sniperAnchorObj);
                // Instantiated under pos with worldPositionStays true, so it keeps the prefab's
                // world placement until the tween moves it.
                sniperAnchorObj = GameObject.Instantiate(sniperAnchorFx, pos, true);
                sniperAnchorObj.SetActive(true);
                Animator animator = sniperAnchorObj.GetComponent<Animator>();
                animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0);
                // The up seat gets a straight one-second move. Every other seat flies along a
                // Parabola arc from FXBox with height 3. Both paths replay the animator when the
                // tween finishes.
                if (pos == upPlayerHead.sniperAnchorPos)
                {
                    sniperAnchorObj.transform.DOMove(pos.transform.position, 1f).SetEase(Ease.InSine).onComplete += () =>
                    {
                        animator.Play(0);
                    };
                }
                else
                {
                    //需要位置插值
                    DOTween.To(value =>
                    {
                        // value runs from 0 to 1 over one second and is used directly as the
                        // parabola's t.
                        sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3f, value);
                    }, 0f, 1f, 1).SetEase(Ease.InSine).onComplete += () =>
                    {
                        animator.Play(0);
                    };
                }
            }
        }

        //没有寻找到主播
        public void ShowRadarEmpty()
        {
            // Only opens the radar view; no table state is changed.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
        }
        /// <summary>
        /// Interpolates x and z linearly between start and end, and lifts y by an arc above the
        /// straight-line y.
        /// </summary>
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            // 4h(x − x²) is 0 at x = 0 and x = 1 and peaks at h when x = 0.5. With height 3 and t
            // = 0.5, the point sits 3 units above the midpoint of the straight line.
            float Func(float x) => 4 * (-height * x * x + height * x);

            var mid = Vector3.Lerp(start, end, t);

            // mid.y is discarded and y is rebuilt from Mathf.Lerp plus the arc, so at t = 0 and t
            // = 1 the result equals start and end exactly.
            return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }
    }
}
