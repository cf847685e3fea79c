/*
 * Round-end coroutine for the fast-chip table. It first marks the first winning seat and builds
 * per-seat coin data for the gold-fly effect. After a one-second pause it updates each seat's
 * panel with continue prompts, revival countdowns and elimination state, then plays any role
 * effect and hides the first-play markers. SetPlayerZhifuzhong later switches a seat from the
 * revival countdown to a pay countdown. Seat ids come from GoFastChipManager, and player and
 * revival state is shared through GoFastContrlMgr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


namespace DDZ.UI
{
    public partial class UITableGoFastChip : UITableBaseView
    {
        /// <summary>
        /// Static, so a single dictionary keyed by string is shared by every instance of this view.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict = new Dictionary<string, GameObject>();
        
        private System.Collections.IEnumerator OnGoFastRoundEnd()
        {
            // With no player list the coroutine ends at once; both loops below index entries 0 to
            // 3, so the list needs at least four players.
            if (Singleton<GoFastContrlMgr>.Instance.PlayerInfos == null) yield break;
            // Marks only the first player in index order whose settleDelt is positive, using seat
            // id index+1; for example, a winner at index 2 is seat 3.
            for(var i=0;i<4;i++)
            {
                var info = Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i];
                if(info.settleDelt>0)
                {
                    MonoSingleton<GoFastChipManager>.Instance.SetDicWin(
                        MonoSingleton<GoFastChipManager>.Instance.SeatIdToIntSeatPosition(i+1),null);
                    break;
                }
            }
            // The key is the on-screen position and the list order is settleDelt, chip,
            // settleMulti, topLimit; a seat that matches none of the four seat ids is left out.
            Dictionary<int, List<long>> dicCoin = new Dictionary<int, List<long>>();
            for (var i = 0; i < 4; i++)
            {
                var info = Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i];
                if(i+1==MonoSingleton<GoFastChipManager>.Instance.mySeatId)
                {//我的金币变化
                    dicCoin[(int)eTableSeatPosition.ROLE_MYSELF] = new List<long>
                        {info.settleDelt, info.chip,info.settleMulti,info.topLimit};
                }else if(i+1==MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
                {//左边金币变化
                    dicCoin[(int)eTableSeatPosition.ROLE_LEFT] = new List<long>
                        {info.settleDelt, info.chip,info.settleMulti,info.topLimit};
                }else if(i+1==MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
                {//右边金币变化
                    dicCoin[(int)eTableSeatPosition.ROLE_RIGHT] = new List<long>
                        {info.settleDelt, info.chip,info.settleMulti,info.topLimit};
                }
                else if(i+1==MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
                {//对面金币变化
                    dicCoin[(int)eTableSeatPosition.ROLE_OPPOSITE] = new List<long>
                        {info.settleDelt, info.chip,info.settleMulti,info.topLimit};
                }
            }
            _GoFastChipTableFxCtrl.PlayFx_ResultGoldFly(dicCoin);

            // The pause lets the gold-fly effect play before the panels change.
            yield return new WaitForSeconds(1);
            
            this.DDZ_Biaodekuai_kaijudonghua.gameObject.SetActiveEx(false);

            // Here seats are matched by info.seatId instead of by list index, as the loops above
            // do.
            foreach (var info in Singleton<GoFastContrlMgr>.Instance.PlayerInfos)
            {
                if (info.seatId == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
                {
                    myoperaCom.SetPlayerInfo(info);
                    if (info.continue_considering == 1)
                    {
                        ShowShifoujixu(info);
                    }

                    if (info.reviving == 1)
                    {
                        // The end time is an absolute realtime value; for example,
                        // realtimeSinceStartup 120.5 with timeout 15 gives 135.5.
                        Singleton<GoFastContrlMgr>.Instance.GoFastResurgenceGiftEndTime =
                            Time.realtimeSinceStartup + info.timeout;
                        Singleton<GoFastContrlMgr>.Instance.MyReviveCountDown = info.timeout;
                        // For the player's own revival, the wind displays are cleared and the
                        // revive state is entered before the card selection is cancelled.
                        ClearWinds();
                        Singleton<GoFastContrlMgr>.Instance.GoFastChipEnterRevive();
                        CancelSelectCards();
                    }
                }
                else if (info.seatId == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
                {
                    leftoperaCom.SetPlayerInfo(info);
                    if (info.continue_considering == 1)
                    {
                        leftoperaCom.playerinfo.xuzhan.SetActiveEx(true);
                        leftoperaCom.playerinfo.xuzhanZhongText.Play(info.timeout);
                    }

                    if (info.reviving == 1)
                    {
                        leftoperaCom.HideBuchu();
                        OtherReviving(leftoperaCom.playerinfo, info);
                    }
                    // The elimination state is set for every other seat whatever the flags are,
                    // but not for the player's own seat.
                    leftoperaCom.SetPlayerEliminated();
                }
                else if (info.seatId == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
                {
                    rightoperaCom.SetPlayerInfo(info);
                    if (info.continue_considering == 1)
                    {
                        rightoperaCom.playerinfo.xuzhan.SetActiveEx(true);
                        rightoperaCom.playerinfo.xuzhanZhongText.Play(info.timeout);
                    }

                    if (info.reviving == 1)
                    {
                        rightoperaCom.HideBuchu();
                        OtherReviving(rightoperaCom.playerinfo, info);
                    }
                    rightoperaCom.SetPlayerEliminated();
                }
                else if (info.seatId == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
                {
                    oppositeoperaCom.SetPlayerInfo(info);
                    if (info.continue_considering == 1)
                    {
                        oppositeoperaCom.playerinfo.xuzhan.SetActiveEx(true);
                        oppositeoperaCom.playerinfo.xuzhanZhongText.Play(info.timeout);
                    }

                    if (info.reviving == 1)
                    {
                        oppositeoperaCom.HideBuchu();
                        OtherReviving(oppositeoperaCom.playerinfo, info);
                    }
                    oppositeoperaCom.SetPlayerEliminated();
                }
            }
            // A role effect is shown only when roleEffects exists and has a roleId;
            // "effects_defaultAll" is checked first, so if both names are present the call passes
            // 1 rather than 0.
            if (Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.roleEffects != null && !string.IsNullOrEmpty(Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.roleEffects.roleId)) 
            {                
                if( Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.roleEffects.effects.Contains("effects_defaultAll") ) 
                {                   
                    MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.roleEffects.roleId,
                         "killAct" , 1, 1, "role");
                }   
                else if( Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.roleEffects.effects.Contains("effects_default") )
                {
                    MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.roleEffects.roleId,
                         "killAct" , 0, 1, "role");
                }
                
            }

            //隐藏首出
            rightoperaCom.playerinfo.ShowShouChu(false);
            leftoperaCom.playerinfo.ShowShouChu(false);
            oppositeoperaCom.playerinfo.ShowShouChu(false);
            myoperaCom.playerinfo.ShowShouChu(false);
        }
        
        //别人进入复活阶段
        void OtherReviving(TableGoFastChipPlayerInfo trans, GoFastPlayerInfo info)
        {
            // Starts the revival countdown and stops the pay countdown, the reverse of what
            // SetPlayerZhifuzhong does for other seats.
            trans.chongZhiZhongText.Play(info.timeout);
            trans.zhifuZhongText.Stop();
        }

        
        /// <summary>
        /// 设置某个玩家的支付时间
        /// </summary>
        /// <param name="seatId"></param>
        /// <param name="time"></param>
        void SetPlayerZhifuzhong(int seatId, int time)
        {
            // A seatId that matches no seat changes nothing.
            if (seatId == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
            {
                rightoperaCom.playerinfo.chongZhiZhongText.Stop();
                rightoperaCom.playerinfo.zhifuZhongText.Play(time,CountdownFormat.SS);
            }
            else if (seatId == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
            {
                oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
                oppositeoperaCom.playerinfo.zhifuZhongText.Play(time,CountdownFormat.SS);
            }
            else if (seatId == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
            {
                leftoperaCom.playerinfo.chongZhiZhongText.Stop();
                leftoperaCom.playerinfo.zhifuZhongText.Play(time,CountdownFormat.SS);
            }
            else if (seatId == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
            {
                // The player's own seat gets the same absolute end time and countdown as at round
                // end, and the refresh event lets other UI redraw the countdown.
                Singleton<GoFastContrlMgr>.Instance.GoFastResurgenceGiftEndTime = time+Time.realtimeSinceStartup;
                Singleton<GoFastContrlMgr>.Instance.MyReviveCountDown = time;
                EventCenter.Instance.SendEvent(UIEventType.UI_GOFAST_REFRESH_CHARGE_COUNT_DOWN);
            }
        }
    }
}
