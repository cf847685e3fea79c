/*
 * Drives one player's head panel on the match table. The table hands in a seat record, and the
 * panel fills in the title, gold, score, avatar, doubling badge, head frame and pendant from it;
 * for the local player these come from UserData and DecorationMgr instead. The seat id bound in
 * SetPlayerNormalInfo or SetMySeatInfo is turned into a seat position for the decoration lookups,
 * the gold-fly registration and the profile click, so one of them must run before those steps are
 * right for a seat. Clicking the head copies the stored seat's user, glory and decoration data
 * into PersonalInfoMgr and then opens the profile window for that uid.
 */
using QFramework;
namespace DDZ.UI
{
    using DDZ.PersonalInfo;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class MatchJDHeadPlayerInfo : MatchJDHeadBase
    {
        /// <summary>
        /// Seat id this panel stands for. SetPlayerNormalInfo writes it for the left or right seat,
        /// and SetMySeatInfo and UpdateMyPlayerDecoratin write it for the local seat. Every
        /// SeatIdToIntSeatPosition call in this class reads it.
        /// </summary>
        private int thisSeatId;
        // 入座信息小弹窗
        private DDZ.Table.TableSeat thisSeatInfo;

        protected override void Awake()
        {
            base.Awake();
            this.Init();
        }

        private void Init()
        {
            // Init is called only from Awake, so the head button gets PlayerHeadFunc once per
            // component before Reset empties the panel.
            GameCommon.RegisterButtonClickEvent(this._playerInfoBtn, new UnityEngine.Events.UnityAction<UnityEngine.UI.Button>(this.PlayerHeadFunc), true, true);
            this.Reset();
        }

        public void SetPlayerNormalInfo(DDZ.Table.TableSeat seat, Transform parent, Vector3 pos)
        {
            this.thisSeatInfo = seat;
            this.Reset();
            // A reconnect clears the manager-wide canShowDesignationAni flag. Nothing here sets it
            // back, so the seating animation below stays skipped on later calls too.
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                MonoSingleton<MatchTableManager>.Instance.canShowDesignationAni = false;
            }

            this._normalInfo.localScale = Vector3.one;
            this._userAvatarInfo.localScale = Vector3.one;
            // Direct indexing throws KeyNotFoundException if any of the three seat ids is missing
            // from tableseatDict. isAllJoin is true only when all three seats hold a uid above
            // zero.
            Table.TableSeat tableSeat= MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.mySeatId];
            Table.TableSeat tableSeat2= MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.leftSeatId];
            Table.TableSeat tableSeat3= MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.rightSeatId];
            bool isAllJoin = tableSeat.uid > 0 && tableSeat2.uid > 0 && tableSeat3.uid > 0;
            
            // 专属称号其他玩家入座动画
            if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() &&seat.user_info.designation != null && seat.user_info.designation.pic != null &&isAllJoin&&
                parent != null&&MonoSingleton<MatchTableManager>.Instance.canShowDesignationAni)
            {
                // Both positions start at pos and each branch offsets them by seat. For the right
                // seat with pos (100, 50, 0), player1Pos becomes (-100, 9, 0) and player2Pos (100,
                // 9, 0); the left seat mirrors this with +200. For the own seat only player1Pos
                // moves: a parent local x of 400 puts it at x -200 and y pos.y + 300.
                Vector3 player1Pos = pos;
                Vector3 player2Pos = pos;
                if (seat == tableSeat)
                {
                    float offsetX = parent.transform.localPosition.x / 2;
                    player1Pos = new Vector3(-offsetX, pos.y + 300, pos.z);
                }
                else if (seat == tableSeat3)
                {
                    player1Pos = pos + new Vector3(-200, -41, 0);
                    player2Pos = pos + new Vector3(0, -41, 0);
                }
                else if (seat == tableSeat2)
                {
                    player1Pos = pos + new Vector3(200, -41, 0);
                    player2Pos = pos + new Vector3(0, -41, 0);
                }
                
                MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, player1Pos, player2Pos, seat.user_info, _userAvatarInfo);
            }
            
            // Other players' titles are scaled by 0.8 and the local player's by 1. The local
            // player's gold is chip plus tableChip from UserData, while others show the seat's
            // buyinChip.
            this.UpdateTitle(seat.titleGrade, (seat.uid != UserData.Instance.userId) ? 0.8f : 1f, seat.name);
            long chips = (seat.uid == UserData.Instance.userId) ? (UserData.Instance.chip + UserData.Instance.tableChip) : seat.buyinChip;
            this.UpdatePlayerNormalGold(chips, seat.uid == UserData.Instance.userId);
            this.UpdatePlayerNormalFen(seat.mscore, seat.uid == UserData.Instance.userId);
            this.UpdateUserAvatar(seat.purl, seat.headKindId);
            this.JudgeJiabeiFunc(seat.@double);
            // thisSeatId is assigned, and the gold-fly anchor registered, only when the seat
            // matches the left or right entry. Otherwise thisSeatId keeps its earlier value, and
            // the decoration lookups below use that value.
            if (seat == MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.leftSeatId])
            {
                this.thisSeatId = MonoSingleton<MatchTableManager>.Instance.leftSeatId;
                this.SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<MatchTableManager>.Instance.tableseatDict[MonoSingleton<MatchTableManager>.Instance.rightSeatId])
            {
                this.thisSeatId = MonoSingleton<MatchTableManager>.Instance.rightSeatId;
                this.SetGlodFlyTrans();
            }
            // The head frame is loaded only when DecorationMgr reports one worn at this seat
            // position; on null nothing is loaded here.
            WoreItemData woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<MatchTableManager>.Instance.SeatIdToIntSeatPosition(this.thisSeatId), DecorationType.HeadFrame);
            DecorationRewardData itemData = new DecorationRewardData();
            if (woreItemData != null)
            {
                itemData.kindId = woreItemData.kindId.ToString();
                itemData.picUrl = woreItemData.webPic;
                itemData.pic_dynamic_v2 = woreItemData.pic_dynamic_v2;
                this.LoadItemPicFromLocalOrWebForLobby(itemData);
            }
            this.SetDecoration_Bubble();
            // A seat wearing no pendant passes null, and SetGuajian then hides the pendant.
            this.SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<MatchTableManager>.Instance.SeatIdToIntSeatPosition(this.thisSeatId), DecorationType.Pendant));
        }

        /// <summary>
        /// Null clears any effect under _guajianImg and makes its graphic fully transparent.
        /// Otherwise the "item" config is searched under key item:&lt;kindId&gt; in this order: a
        /// prefabPath plays an effect prefab and keeps the graphic transparent so only the effect
        /// shows; an imagePath loads a raw image at native size; with neither, the picture comes
        /// from webPic.
        /// </summary>
        public void SetGuajian(WoreItemData woreItemData)
        {
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
                return;
            }
            var parent = _guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(parent);
            // Needs an ancestor with UICanvasLayer that also carries a Canvas, whose sortingOrder
            // is the base. A Canvas is added to the pendant or reused, with overrideSorting, so it
            // draws at that order plus 4; a layer at 10 gives 14.
            int curUISortingOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
            //桌面特效用widget让它动态层级
            var widgt = GameObjectEx.TryAddComponent<Canvas>(parent.gameObject);
            GameObjectEx.SetActiveEx(widgt.gameObject, true);
            widgt.pixelPerfect = false;
            widgt.overrideSorting = true;
            widgt.sortingOrder = curUISortingOrder + 4;
            var key = $"item:{woreItemData?.kindId}";
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var path, new string[]
            {
                key,
                "prefabPath"
            }))
            {
                _guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(curUISortingOrder, parent, Convert.ToInt32(woreItemData.kindId), path);
                return;
            }
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var path2, new string[]
            {
                key,
                "imagePath"
            }))
            {
                GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), path2, ImageSizeType.NativeSize);
                return;
            }
            // Last fallback: the image is switched on and given the web URL with native sizing.
            _guajianImg.gameObject.SetActive(true);
            _guajianImg.ImgUrl = woreItemData.webPic;
            _guajianImg.imgSizeType = ImageSizeType.NativeSize;
        }

        // 我自己入座 
        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            this.UpdateMyPlayer();
        }

        // 更新自己入座
        public void UpdateMyPlayer()
        {
            if (this._normalInfo != null)
            {
                this._normalInfo.localScale = Vector3.one;
            }
            if (this._userAvatarInfo != null)
            {
                this._userAvatarInfo.localScale = Vector3.one;
            }
            this.UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum+1, 1f, UserData.Instance.userName);
            this.UpdatePlayerNormalGold(UserData.Instance.chip + UserData.Instance.tableChip, true);
            this.UpdatePlayerNormalFen(MonoSingleton<MatchTableManager>.Instance.myChip, true);
            this.UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);
            DecorationRewardData decorationData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out decorationData);
            LoadItemPicFromLocalOrWebForLobby(decorationData);
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        /// <summary>
        /// Refreshes only the local player's head frame and pendant. thisSeatId is bound to
        /// mySeatId before the bubble step runs.
        /// </summary>
        public void UpdateMyPlayerDecoratin()
        {
            DecorationRewardData decorationData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out decorationData);
            LoadItemPicFromLocalOrWebForLobby(decorationData);
            this.thisSeatId = MonoSingleton<MatchTableManager>.Instance.mySeatId;
            this.SetDecoration_Bubble();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        // 更新称号到最新
        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            this.UpdateTitle(title,1f,userName);
        }

        public void SetMyRankShow(string rankStr)
        {
            this._rankTxt.text = rankStr;
        }

        /// <summary>
        /// Binds the panel to the local seat and registers its gold-fly anchor, so the manager must
        /// already know mySeatId.
        /// </summary>
        public void SetMySeatInfo()
        {
            this.thisSeatId = MonoSingleton<MatchTableManager>.Instance.mySeatId;
            this.SetGlodFlyTrans();
            this.SetDecoration_Bubble();
        }

        /// <summary>
        /// Works only for a panel filled by SetPlayerNormalInfo. showSeatInfo is set on the manager
        /// first, and the user, glory and decoration data are read back from it. The seat id, seat
        /// position and wrapped copies are all stored on PersonalInfoMgr before
        /// OpenSendMagicInfoWin receives the uid.
        /// </summary>
        public void PlayerHeadFunc(Button btn)
        {
            if(thisSeatInfo != null)
            {
                Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
                MonoSingleton<MatchTableManager>.Instance.showSeatInfo = thisSeatInfo;
                UserProfileUserInfo tableUserInfo = new UserProfileUserInfo();
                tableUserInfo.user_info = MonoSingleton<MatchTableManager>.Instance.showSeatInfo.user_info;
                Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = tableUserInfo;
                UserProfileGloryInfo tableUserGloryInfo = new UserProfileGloryInfo();
                tableUserGloryInfo.glory_info = MonoSingleton<MatchTableManager>.Instance.showSeatInfo.glory_info;
                Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = tableUserGloryInfo;
                Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<MatchTableManager>.Instance.SeatIdToIntSeatPosition(this.thisSeatId);
                Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<MatchTableManager>.Instance.showSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
                Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
            }
        }

        /// <summary>
        /// At most one badge shows: 2 shows _jiabei, 4 shows _superJiabei, and any other value,
        /// such as 0 or 1, hides both.
        /// </summary>
        public void JudgeJiabeiFunc(int multi)
        {
            if (multi != 2)
            {
                if (multi != 4)
                {
                    this._jiabei.SetTransActive(false);
                    this._superJiabei.SetTransActive(false);
                }
                else
                {
                    this._jiabei.SetTransActive(false);
                    this._superJiabei.SetTransActive(true);
                }
            }
            else
            {
                this._jiabei.SetTransActive(true);
                this._superJiabei.SetTransActive(false);
            }
        }

        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            UpdatePlayerNormalGold(tcoin, isSelf);
        }

        protected void SetDecoration_Bubble()
        {
        }

        /// <summary>
        /// Registers the same _goldFlyFxParent under this seat position as both the fly parent and
        /// the fly destination.
        /// </summary>
        private void SetGlodFlyTrans()
        {
            int seatPosition = MonoSingleton<MatchTableManager>.Instance.SeatIdToIntSeatPosition(this.thisSeatId);
            JDTableFxCtrl.Instance.SetDicFlyParent(seatPosition, _goldFlyFxParent);
            JDTableFxCtrl.Instance.SetDicFlyDest(seatPosition, _goldFlyFxParent);
        }

        public void ChangeAiHeadShow(bool showAi)
        {
           
        }

        public void SetGoldInfoShow(bool isShow)
        {
            this._rectNormalBg.gameObject.SetActive(isShow);
            this._goldInfo.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// teamName is written even when hiding, so a call with the default clears the label to an
        /// empty string.
        /// </summary>
        public void SetTeamInfoShow(bool isShow,string teamName="")
        {
            this._teamInfo.gameObject.SetActive(isShow);
            this._teamName.text = teamName;
        }
    }
}
