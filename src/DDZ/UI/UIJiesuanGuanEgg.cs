/*
 * Drives the end-of-hand result window for the four-seat GuanEgg table, built on UIJiesuanBase.
 * Most of the data the base class asks for comes from the DDZGuanEggJiesuanMgr singleton.
 * InitListSeat turns the seat results in gameWin into sitForRankList, sorted by finishing rank,
 * with the best seat's partner moved to second place. SetPlayersInfo then fills one playerInfos
 * row per entry in that order and loads role models for the first two rows. The return, continue
 * and open-hand buttons close this window through DDZUIMgr, and two of them also send table events
 * or start another game through DDZGuanEggManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;
using EvmeTia;

namespace DDZ.UI
{
    /// <summary>
    /// Overrides UIJiesuanBase hooks. Most of them forward to the DDZGuanEggJiesuanMgr singleton,
    /// so the base flow reads this table's seats, win flag and table info.
    /// </summary>
    public class UIJiesuanGuanEgg : UIJiesuanBase
    {
        protected override void OnClickBtnReturn(Button btn)
        {
            returnFunc();
        }

        /// <summary>
        /// Sends the table-return event before closing this window, then sends the newbie phone
        /// switch event with 1.
        /// </summary>
        private void returnFunc()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_RETURN_TABLE);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGuanEgg>();
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
        }
        /// <summary>
        /// Only closes this window and sends no table event, unlike the return and continue paths.
        /// </summary>
        protected override void BankruptToLobby()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGuanEgg>();
        }
        
        protected override void OnClickBtnContinue(Button btn)
        {
            ContinueFunc();
        }


        /// <summary>
        /// Closes the window first, then sends the same two events as returnFunc.
        /// </summary>
        protected void ContinueFunc()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGuanEgg>();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_RETURN_TABLE);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
            // A new game starts from here only outside team mode. In team mode the window just
            // closes and the events go out.
            if (!MonoSingleton<DDZGuanEggManager>.Instance.IsTeamMode())
            {
                MonoSingleton<DDZGuanEggManager>.Instance.StartGame(false);
            }
        }

        protected override void OnClickBtnSniperAgain(Button btn)
        {
        }

        /// <summary>
        /// Starts a new game with StartGame(true), whereas ContinueFunc passes false.
        /// </summary>
        protected override void OnClickBtnMingPaiStart(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGuanEgg>();
            MonoSingleton<DDZGuanEggManager>.Instance.StartGame(true);
        }

        protected override void OnClickReportBtn(Button btn)
        {
            // ReportMgr.tableType must be set before the report window opens, so the view can pick
            // up which table kind the report concerns.
            Singleton<ReportMgr>.Instance.tableType = 4;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
        }
        
        /// <summary>
        /// Both events call ShowJiesuanBtn. OnRemoveListener unregisters the same pair, which keeps
        /// registrations balanced across open and close.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_TITLE_RETURN_LOSE_MEDALS_FAIL, ShowJiesuanBtn);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS, ShowJiesuanBtn);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_TITLE_RETURN_LOSE_MEDALS_FAIL, ShowJiesuanBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS, ShowJiesuanBtn);
        }

        /// <summary>
        /// Sends the finishGame analytics event, then opens the sniper anchor pop and barrage
        /// windows.
        /// </summary>
        override protected void GaFinishGame()
        {
            // The count stays 0 when the server sent no playModeCountList. Otherwise it is read at
            // this user's position in playUserIds, so the two lists must be parallel.
            int userGameCount = 0;
            if (gameWin.playModeCountList != null)
            {
                int index = gameWin.playUserIds.IndexOf(UserData.Instance.userId);
                userGameCount = gameWin.playModeCountList[index];
            }
            // Flat key/value pairs: each even slot is a key and the slot after it is its value.
            // deltaCoinSelf holds whatever the last SetPlayersInfo pass stored for the local seat.
            string[] rankParams = {
                "product" ,"battling","coreplay","guandan","session",MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString(),"session_round",userGameCount.ToString(),
                "result", DDZGuanEggJiesuanMgr.Instance.selfIsWin ? "win" : "fail" , 
                "coin" ,deltaCoinSelf.ToString() , 
                "bankruptcy", isPochanSelf? "0" :"1" ,
                "card9",MonoSingleton<DDZGuanEggManager>.Instance.gameWinData.publicmulti.ToString()
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "finishGame", rankParams);

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
        }

        /// <summary>
        /// Marks both the keep-streak flag and the win flag on the result manager before redrawing,
        /// so IsSelfWin reports a win afterwards.
        /// </summary>
        override protected void KeepWinStreakSuccess()
        {
            DDZGuanEggJiesuanMgr.Instance.isKeepWin = true;
            DDZGuanEggJiesuanMgr.Instance.selfIsWin = true;
            SetKeepSuccessUi();
        }

        /// <summary>
        /// Clears keepWinPay before asking UserTitleMgr to send the keep-streak request.
        /// </summary>
        override protected void PaySuccessForKeepWinStreak()
        {
            DDZGuanEggJiesuanMgr.Instance.keepWinPay = false;
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }

        /// <summary>
        /// This getter and the ones below let the base class read seat ids, seat data, decorations
        /// and table info from DDZGuanEggJiesuanMgr instead of holding its own copies.
        /// </summary>
        override protected bool IsSelfWin()
        {
            return DDZGuanEggJiesuanMgr.Instance.selfIsWin;
        }

        override protected void SetJiesuanMgrData()
        {
            DDZGuanEggJiesuanMgr.Instance.SetData();
        }
        override protected TableCallGameWin GetGameWinData()
        {
            return DDZGuanEggJiesuanMgr.Instance.gameWinData;
        }
        /// <summary>
        /// Nulling smallTarget on the shared gameWin object leaves the base class no target reward
        /// to show.
        /// </summary>
        override protected void ShowTargetTaskRewards()
        {
            gameWin.smallTarget = null;
        }
        override protected int GetMySeatId()
        {
            return DDZGuanEggJiesuanMgr.Instance.mySeatId;
        }
        override protected int GetLeftSeatId()
        {
            return DDZGuanEggJiesuanMgr.Instance.leftSeatId;
        }
        override protected int GetRightSeatId()
        {
            return DDZGuanEggJiesuanMgr.Instance.rightSeatId;
        }

        int GetOppositeSeatId()
        {
            return DDZGuanEggJiesuanMgr.Instance.oppositeSeatId;
        }

        /// <summary>
        /// No seat id equals -1, so in SetPlayersInfo every seat that reaches the icon branch gets
        /// tagType 3.
        /// </summary>
        override protected int GetDizhuSeatId()
        {
            return -1;
        }

        override protected Dictionary<int, TableSeat> GetTableSeatDic()
        {
            return DDZGuanEggJiesuanMgr.Instance.tableseatDict;
        }

        override protected WoreItemData GetWoreItemData(int seatId)
        {
            return DDZGuanEggJiesuanMgr.Instance.GetWoreItemData(seatId);
        }
        
        override protected WoreItemData GetGuajianItemData(int seatId)
        {
            return DDZGuanEggJiesuanMgr.Instance.GetGuajianItemData(seatId);
        }

        override protected TableInfo GetTableInfo()
        {
            return DDZGuanEggJiesuanMgr.Instance.tableInfo;
        }

        /// <summary>
        /// Returning null makes SetPlayersInfo skip its competition-rank block for every row.
        /// </summary>
        override protected VideoRankData GetVideoRankData()
        {
            return null;
        }

        /// <summary>
        /// Ranks 1, 2 and 3 map to their own sprites. Any other value, including an unranked seat,
        /// gets the fourth sprite.
        /// </summary>
        string GetOrderPic(TableCallGameWin gameWin, int seatId)
        {
            int ret = DDZGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, seatId);
            if (ret == 1) return "UI/Atlas/guanegg/guan_egg_jiesuan_tou_you.png";
            if (ret == 2) return "UI/Atlas/guanegg/guan_egg_jiesuan_er_you.png";
            if (ret == 3) return "UI/Atlas/guanegg/guan_egg_jiesuan_san_you.png";
            return "UI/Atlas/guanegg/guan_egg_jiesuan_mo_you.png";
        }

        /// <summary>
        /// The local seat and its opposite seat share the team flag from DDZGuanEggManager. The
        /// other two seats get its negation.
        /// </summary>
        bool IsXianShou(int showInfoSeatId)
        {
            if (showInfoSeatId == DDZGuanEggJiesuanMgr.Instance.mySeatId || showInfoSeatId == DDZGuanEggJiesuanMgr.Instance.oppositeSeatId)
            {
                return MonoSingleton<DDZGuanEggManager>.Instance.isMyTeamXianShou;
            }
            return !MonoSingleton<DDZGuanEggManager>.Instance.isMyTeamXianShou;
        }

        /// <summary>
        /// Builds listSeat from the non-null seat1..seat4 entries and builds sitForRankList from
        /// it. Entry 0 of each seat holds the chip change.
        /// </summary>
        override protected void InitListSeat()
        {
            if (gameWin == null)
            {
                return;
            }
            // Only listSeat is cleared here. sitForRankList is appended to below, so it must
            // already be empty for each row to appear once.
            listSeat.Clear();
            if (gameWin.seat1 != null)
            {
                listSeat.Add(gameWin.seat1);
            }
            if (gameWin.seat2 != null)
            {
                listSeat.Add(gameWin.seat2);
            }
            if (gameWin.seat3 != null)
            {
                listSeat.Add(gameWin.seat3);
            }
            if (gameWin.seat4 != null)
            {
                listSeat.Add(gameWin.seat4);
            }
            // A seat's id is taken as its position in listSeat plus one. For example, listSeat[2]
            // is treated as seat 3 when ranking.
            for (int i = 0; i < listSeat.Count; i++)
            {
                long deltaChipCount = 0;
                if (listSeat[i][0] != null)
                {
                    deltaChipCount = Convert.ToInt64(listSeat[i][0]);
                }
                SitForRank sit = new SitForRank();
                sit.deltaChipCount = deltaChipCount;
                sit.showInfoIndex = i;
                sit.showInfoSeatId = i + 1;
                sit.rank = DDZGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, i + 1);
                sitForRankList.Add(sit);
            }

            // Ascending rank puts the first finisher at index 0.
            sitForRankList.Sort((a, b) => (a.rank).CompareTo(b.rank));

            // Finds the partner of the top seat, two ids away: 1 pairs with 3 and 2 pairs with 4.
            // Example: ranks seat1=1, seat2=2, seat3=3, seat4=4 sort to 1,2,3,4. The partner, seat
            // 3, is at index 2, so the final order is 1,3,2,4.
            int oppositeIndex = 0;
            for (int i = 1; i < sitForRankList.Count; i++)
            {
                if (sitForRankList[0].showInfoSeatId > 2)
                {
                    if (sitForRankList[i].showInfoSeatId == sitForRankList[0].showInfoSeatId - 2)
                    {
                        oppositeIndex = i;
                    }
                }
                else
                {
                    if (sitForRankList[i].showInfoSeatId == sitForRankList[0].showInfoSeatId + 2)
                    {
                        oppositeIndex = i;
                    }
                }
            }
            // If no partner was found, oppositeIndex stays 0. Removing index 0 and reinserting at
            // 1 then swaps the first two entries.
            SitForRank temp = sitForRankList[oppositeIndex];
            sitForRankList.Remove(temp);
            sitForRankList.Insert(1, temp);
        }


        /// <summary>
        /// Fills each playerInfos row i from sitForRankList[i]. Rows therefore follow the order
        /// InitListSeat made, not seat order.
        /// </summary>
        override protected void SetPlayersInfo(bool isGuide = false)
        {
            bubbleList = new List<UnityEngine.GameObject>();
            Text seatPos;
            Text txtName;
            Text txtChip;
            Text txtChipLose;
            GameObject victoryBack;
            GameObject faliBack;
            Text systemComRank;
            GameObject systemComRankFather;
            URLRawImage framepic = null;
            URLRawImage guajian = null;
            Image reward_local_pic = null;
            // showInfoIndex points back into listSeat and gameWin.roles, while showInfoSeatId is
            // used for seat lookups in the manager.
            for (int i = 0; i < sitForRankList.Count; i++)
            {
                int showInfoIndex = sitForRankList[i].showInfoIndex;
                int showInfoSeatId = sitForRankList[i].showInfoSeatId;
                GameObjectEx.SetActiveEx(playerInfos[i].gameObject, true);
                seatPos = playerInfos[i].Find("Root/seatPos").GetComponent<Text>();
                txtName = playerInfos[i].Find("Root/txt_name").GetComponent<Text>();
                txtChip = playerInfos[i].Find("Root/txt_chip").GetComponent<Text>();
                txtChipLose = playerInfos[i].Find("Root/txt_chip/txt_chip_lose").GetComponent<Text>();
                victoryBack = playerInfos[i].Find("Root/imgBG_victory").gameObject;
                faliBack = playerInfos[i].Find("Root/imgBG_fail").gameObject;
                systemComRank = playerInfos[i].Find("Root/SystemCompetitionRank/text_rank").GetComponent<Text>();
                systemComRankFather = playerInfos[i].Find("Root/SystemCompetitionRank").gameObject;
                GameObject landLord = playerInfos[i].Find("Root/nodeRoot/landLord").gameObject;
                URLRawImage headPic = playerInfos[i].Find("Root/head").GetComponent<URLRawImage>();
                framepic = playerInfos[i].Find("Root/reward_kuang/pic").GetComponent<URLRawImage>();
                reward_local_pic = playerInfos[i].Find("Root/reward_kuang/local_reward_pic").GetComponent<Image>();
                guajian = playerInfos[i].Find("Root/guajian").GetComponent<URLRawImage>();

         
                
                bool isWin = GetPlayerIsWin(showInfoSeatId);
                long deltaChipCount = 0;
                // A null chip entry counts as 0, so it takes the non-positive path and also
                // appears in the lose text.
                if (listSeat[showInfoIndex][0] != null)
                {
                    deltaChipCount = Convert.ToInt64(listSeat[showInfoIndex][0]);
                }
                // Positive changes get an explicit plus sign. Zero or negative values are copied
                // into txt_chip_lose and that object is shown.
                if (isWin)
                {
                    if (deltaChipCount > 0)
                    {
                        txtChip.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                    }
                    else
                    {
                        txtChip.text = GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                        txtChipLose.text = txtChip.text;
                        GameObjectEx.SetActiveEx(txtChipLose.gameObject, true);
                    }
                }
                else
                {
                    if (deltaChipCount > 0)
                    {
                        txtChip.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                    }
                    else
                    {
                        txtChip.text = GameCommon.ConvertLongNum2DisplayStrNew(deltaChipCount);
                        txtChipLose.text = txtChip.text;
                        GameObjectEx.SetActiveEx(txtChipLose.gameObject, true);
                    }
                }

                // Because GetDizhuSeatId returns -1, the comparison below always picks tagType 3
                // whenever the icon is shown.
                if (IsShowDizhuIcon())
                {
                    int tagType = 1;
                    if (showInfoSeatId != GetDizhuSeatId())
                    {
                        tagType = 3;
                    }
                    GameObjectEx.SetActiveEx(landLord, true);
                    MonoSingleton<DDZBigBangGlobleFunc>.Instance.ShowDiZhuTag(landLord, tagType);
                }
                else
                {
                    GameObjectEx.SetActiveEx(landLord, false);
                }

                // For each rank entry the badge is hidden first. The loop stops at the first entry
                // matching this seat with a non-zero rank, so only that match leaves the badge on.
                if (GetVideoRankData() != null)
                {
                    foreach (var tRank in GetVideoRankData().tableRanks)
                    {
                        GameObjectEx.SetActiveEx(systemComRankFather, false);
                        if (tRank.seatId == showInfoSeatId && tRank.ranks != 0)
                        {
                            GameObjectEx.SetActiveEx(systemComRankFather, true);
                            systemComRank.text = string.Format("{0}名", tRank.ranks);
                            break;
                        }
                    }
                }

                // The name has newlines stripped and is shortened to a limit of 6 by
                // ConvertLongStr2Short. Without a seat entry the name text is left unchanged.
                Dictionary<int, TableSeat> tableseatDict = GetTableSeatDic();
                if (tableseatDict != null && tableseatDict.ContainsKey(showInfoSeatId) && tableseatDict[showInfoSeatId] != null)
                {
                    string srcStr = tableseatDict[showInfoSeatId].name.Replace("\n", "");
                    int limitStrLength = 6;
                    txtName.text = GameCommon.ConvertLongStr2Short(srcStr, limitStrLength); ;
                }
                // This lookup indexes the dictionary directly, so the head avatar needs a
                // TableSeat for every seat id in the list.
                TableSeat tempTableSeat = GetTableSeatDic()[showInfoSeatId];
                string ef = string.Format("item:{0}", tempTableSeat.headKindId);
                GameCommon.SetHeadAvatar(headPic, tempTableSeat.purl, ef, 0.75f, true);
                // Both branches set the frame and the hanging decoration for the seat.
                if (i == 0 && !isGuide)
                {
                    SetFrame(framepic, reward_local_pic, showInfoSeatId);
                    SetGuajian(guajian, showInfoSeatId);
                }
                else
                {
                    SetFrame(framepic, reward_local_pic, showInfoSeatId);
                    SetGuajian(guajian, showInfoSeatId);
                }

                SetTipsChild(playerInfos[i], deltaChipCount, showInfoIndex , showInfoSeatId);


                // The local seat gets an empty label plus the myself markers. The right seat, left
                // seat and remaining seat each get their own label, which the second loop may
                // overwrite for the teammate.
                string pos = "";
                if (showInfoSeatId == GetMySeatId())
                {
                    // deltaCoinSelf keeps the local seat's chip change, and GaFinishGame later
                    // reports it as the coin value.
                    deltaCoinSelf = deltaChipCount;
                    Transform tryo = playerInfos[i].Find("Root/myself");
                    if (tryo != null)
                    {
                        GameObjectEx.SetActiveEx(tryo.gameObject, true);
                    }
                    Transform tryo1 = playerInfos[i].Find("Root/myselfKuang");
                    if (tryo1 != null)
                    {
                        GameObjectEx.SetActiveEx(tryo1.gameObject, true);
                    }
                }
                else if (showInfoSeatId == GetRightSeatId())
                {
                    pos = "下家";
                }
                else if (showInfoSeatId == GetLeftSeatId())
                {
                    pos = "上家";
                }
                else
                {
                    pos = "对家";
                }
                seatPos.text = pos;

                // Losing seats get a tinted label colour of RGB 163, 191, 233 out of 255.
                if (isWin)
                {
                    seatPos.color = UnityEngine.Color.white;
                }
                else
                {
                    seatPos.color = new UnityEngine.Color(163f / 255f, 191f / 255f, 233f / 255f);
                }

 
                // The top row never shows either background. The other rows show the victory or
                // the fail background according to isWin.
                if (i == 0)
                {
                    GameObjectEx.SetActiveEx(victoryBack, false);
                    GameObjectEx.SetActiveEx(faliBack, false);
                }
                else
                {
                    victoryBack.SetActive(isWin);
                    faliBack.SetActive(!isWin);
                }

                // The first row's role model goes under role_1, and its name is also written to
                // the 3D best-name text. The isGuide flag skips all model loading.
                if (i == 0 && !isGuide)
                {
                    //切换模型
                    Transform rolePosTransfrom = transform.Find("ContentRoot/roleRoot/bestNameRoot3D/bestNameTxt");
                    if (rolePosTransfrom != null)
                    {
                        string srcStr = tempTableSeat.name.Replace("\n", "");
                        int limitStrLength = 6;
                        rolePosTransfrom.GetComponent<Text>().text = GameCommon.ConvertLongStr2Short(srcStr, limitStrLength);
                    }
                    var parent = transform.Find("ContentRoot/roleRoot/role_1");
                    // roles is indexed by listSeat position (showInfoIndex), not by row or seat
                    // id.
                    string roleId = gameWin.roles[showInfoIndex];
                    GameCommon.DestroyAllChild(parent);
                    // Loading is asynchronous, so placement, scale and sorting layer are applied
                    // in the callback. Both model callbacks write the same roleController field,
                    // so it ends up holding whichever model loaded last.
                    GameCommon.LoadRole2D(parent, roleId, (go) =>
                    {
                        roleController = go.GetComponent<RoleController>();
                        roleController?.InitConfigData(roleId);
                        roleController?.PlayIdle();
                        roleController?.SetCurrentActionDataToBase();
                        go.transform.localPosition = new UnityEngine.Vector3(go.transform.localPosition.x, 0.27f, 20f);
                        go.transform.localScale = UnityEngine.Vector3.one * 0.9f;
                        var parentCanvas = parent.GetComponent<UnityEngine.Canvas>();
                        if (parentCanvas != null)
                        {
                            int sortingOrder = parentCanvas.sortingOrder;
                            GameCommon.SetGameObjectLayer(go, "default", sortingOrder);
                        }
                    }, false, false);
                }

                // The second row, the top seat's partner after InitListSeat, goes under role_0. It
                // sits higher, further forward and smaller than role_1.
                if (i == 1 && !isGuide)
                {
                    //切换模型
                    var parent = transform.Find("ContentRoot/roleRoot/role_0");
                    string roleId = gameWin.roles[showInfoIndex];
                    GameCommon.DestroyAllChild(parent);
                    GameCommon.LoadRole2D(parent, roleId, (go) =>
                    {
                        roleController = go.GetComponent<RoleController>();
                        roleController?.InitConfigData(roleId);
                        roleController?.PlayIdle();
                        roleController?.SetCurrentActionDataToBase();
                        go.transform.localPosition = new UnityEngine.Vector3(go.transform.localPosition.x, 0.39f, 10f);
                        go.transform.localScale = UnityEngine.Vector3.one * 0.8f;
                        var parentCanvas = parent.GetComponent<UnityEngine.Canvas>();
                        if (parentCanvas != null)
                        {
                            int sortingOrder = parentCanvas.sortingOrder;
                            GameCommon.SetGameObjectLayer(go, "default", sortingOrder);
                        }
                    }, false, false);
                }
            }

            // Runs after the first loop so the teammate label can overwrite the seat label set
            // there. It also hides the landlord icon on every row.
            for (int i = 0; i < sitForRankList.Count; i++)
            {
                int showInfoIndex = sitForRankList[i].showInfoIndex; //序号在数组中
                int showInfoSeatId = sitForRankList[i].showInfoSeatId; //座位号

                string picPath = GetOrderPic(gameWin, showInfoSeatId);
                Image orderImg = playerInfos[i].Find("Root/nodeRoot/order").GetComponent<Image>();
                // The order sprite is loaded asynchronously per row, and the image is only shown
                // once its sprite has arrived.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(picPath, typeof(Sprite), (obj) =>
                {
                    // Unity's null check is also true for a destroyed component, so a callback
                    // arriving after the row is gone does nothing.
                    if (orderImg == null)
                    {
                        return;
                    }
                    if (orderImg.sprite != obj as Sprite)
                    { orderImg.sprite = obj as Sprite; }
                        
                    GameObjectEx.SetActiveEx(orderImg.gameObject, true);
                });

                GameObjectEx.SetActiveEx(playerInfos[i].Find("Root/nodeRoot/landLord").gameObject, false);
                // Only the seat equal to the manager's opposite seat id gets the teammate label
                // and the duiyou marker.
                seatPos = playerInfos[i].Find("Root/seatPos").GetComponent<Text>();
                //队友名称
                if (showInfoSeatId == GetOppositeSeatId())
                {
                    seatPos.text = "队友";
                    Transform yzFlag = playerInfos[i].Find("Root/duiyou");
                    if (yzFlag != null)
                    {
                        GameObjectEx.SetActiveEx(yzFlag.gameObject, true);
                    }
                }
            }
        }
    }
}
