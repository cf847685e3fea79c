/*
 * Drives one seat's avatar panel on the guided Super Guan Egg table. SetPlayerNormalInfo fills it
 * from a TableSeat for any seat, while UpdateMyPlayer, UpdateMyPlayerDecoratin and SetMySeatInfo
 * fill it for the local user from UserData. Each path may set thisSeatId, which later picks the
 * chat voice gender, the chat bubble decoration, the head frame and pendant, and the gold-fly
 * anchor through the manager's SeatIdToIntSeatPosition. Awake registers the head button and the
 * chat event, and OnDestroy removes the chat handler. A click on another player's head copies that
 * seat's data into PersonalInfoMgr before opening the info window.
 */
using System;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;
using DDZ.PersonalInfo;
using UnityEngine.Events;

namespace DDZ
{
    /// <summary>
    /// 头像底板玩家信息相关
    /// </summary>
    public class GuideDDZSuperGuanEggHeadPlayerInfo : DDZSuperGuanEggHeadBase
    {
        /// <summary>
        /// Seat id this panel stands for, compared against chatSeatId in PlayerChat_Handler;
        /// SetPlayerNormalInfo assigns it only for the left, right and opposite seats, so for the
        /// bottom seat it keeps whatever value it already had (0 by default).
        /// </summary>
        int thisSeatId;
        /// <summary>
        /// Seat last passed to SetPlayerNormalInfo; the local-player paths never set it, so
        /// PlayerHeadFunc returns early until that method has run.
        /// </summary>
        TableSeat thisSeatInfo;

        //对局中显示称号动画的标志
        float showDesignationTime = 0;
        Sequence seq;
        bool isSelfShowDesiAni = false;
        /// <summary>
        /// Other players' info and avatar are drawn at 80% of the local player's size.
        /// </summary>
        private Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);
        /// <summary>
        /// Base setup runs first, then Init hooks the head button and resets the panel, then the
        /// chat event is subscribed.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Init();
            OnAddListener();
        }

        /// <summary>
        /// Drops the chat subscription made in Awake so the event center stops calling into a
        /// destroyed panel.
        /// </summary>
        void OnDestroy()
        {
            OnRemoveListener();
        }
        private void Init()
        {
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc, true, true);
            Reset();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
        }
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
        }

        //玩家聊天事件
        private void PlayerChat_Handler(object data)
        {
            // The direct cast throws if the event payload is not a PlayChatData.
            PlayChatData chatData = (PlayChatData)data;
            if (chatData.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(chatData);
                string chatVocie = null;
                // Voice gender comes from whichever of the manager's four seat ids matches; if
                // none does, chatVocie stays null and only the text chat is shown.
                if (thisSeatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
                {
                    chatVocie = TableVoiceHelper.Chat(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, chatData);
                } else if (thisSeatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId) {
                    chatVocie = TableVoiceHelper.Chat(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, chatData);
                } else if (thisSeatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId) {
                    chatVocie = TableVoiceHelper.Chat(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightGender, chatData);
                } else if (thisSeatId == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId) {
                    chatVocie = TableVoiceHelper.Chat(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender, chatData);
                }
                if (chatVocie != null)
                {
                    chatCom.PlayChatVoice(chatVocie);
                }
            }
        }

        /// <summary>
        /// 设置玩家非金币坐位（非自己）信息显示
        /// </summary>
        public void SetPlayerNormalInfo(TableSeat seat, Transform parent, Vector3 pos, bool isSelf = false)
        {
            thisSeatInfo = seat;
            Reset();
            // Clearing the manager flag on reconnect also blocks the designation animation in any
            // later call until the flag is set again elsewhere.
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                MonoSingleton<DDZSuperGuanEggManager>.Instance.canShowDesignationAni = false;
            }
            // 根据是否是自己设置头像缩放
            if (isSelf) {
                _normalInfo.localScale = Vector3.one;
                _userAvatarInfo.localScale = Vector3.one;
            }
            else {
                _normalInfo.localScale = otherHeadScale;
                _userAvatarInfo.localScale = otherHeadScale;
            }
            // All four seats are looked up by the manager's ids, and the indexer throws if any id
            // is missing from tableseatDict; the table counts as started only when every seat has
            // a positive uid.
            TableSeat downSeat = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId];
            TableSeat leftSeat = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId];
            TableSeat topSeat = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId];
            TableSeat rightSeat = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId];
            bool isTableStart = downSeat.uid > 0 && leftSeat.uid > 0 && topSeat.uid > 0 && rightSeat.uid > 0;


            // The designation animation needs all of these: no reconnect, a designation with a
            // picture, a full table, a parent, and the manager flag still on.
            if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && seat.user_info.designation != null && seat.user_info.designation.pic != null && isTableStart && parent != null && MonoSingleton<DDZSuperGuanEggManager>.Instance.canShowDesignationAni)
            {
                Vector3 oriPosDesi = pos;
                Vector3 endPosDesi = pos;
                // Bottom seat drops in from 300 above, with x set to minus half the parent's x.
                // For example, parent x 400 and pos (0,-300,0) give a start of (-200,0,0) and an
                // end of pos. The right and top seats start 200 left of their final spot and the
                // left seat 200 right, with all three ending 41 below pos.
                if (seat == downSeat)
                {
                    float x_distance = parent.localPosition.x / 2;
                    oriPosDesi = new Vector3(-x_distance, pos.y + 300, pos.z);
                } else if (seat == rightSeat) {
                    oriPosDesi = pos + new Vector3(-200, -41, 0);
                    endPosDesi = pos + new Vector3(0, -41, 0);
                } else if (seat == topSeat) {
                    oriPosDesi = pos + new Vector3(-200, -41, 0);
                    endPosDesi = pos + new Vector3(0, -41, 0);
                } else if (seat == leftSeat) {
                    oriPosDesi = pos + new Vector3(200, -41, 0);
                    endPosDesi = pos + new Vector3(0, -41, 0);
                }

                MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, oriPosDesi, endPosDesi, seat.user_info, _userAvatarInfo);
            }

            _goldInfo.localScale = Vector3.one;
            // Title scale is 1 for the local user and 0.85 for anyone else, and the gold amount
            // below is refreshed only for other users.
            UpdateTitle(seat.titleGrade, seat.uid == UserData.Instance.userId ? 1f : 0.85f, seat.name);
            if (seat.uid != UserData.Instance.userId)
            {
                UpdatePlayerNormalGold(seat.buyinChip, seat.uid == UserData.Instance.userId);
            }
            UpdateUserAvatar(seat.purl, seat.headKindId);
            JudgeJiabeiFunc(seat.@double);
            // Seats are matched by reference against the dictionary entries, and the matching seat
            // id is stored before the gold-fly anchor is registered, because SetGlodFlyTrans reads
            // thisSeatId.
            if (seat == MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId])
            {
                thisSeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId])
            {
                thisSeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId;
                SetGlodFlyTrans();
            }
            else if (seat == MonoSingleton<DDZSuperGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId])
            {
                thisSeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId;
                SetGlodFlyTrans();
            }
            // Head frame and pendant come from what DecorationMgr records as worn at this seat
            // position; when no frame is recorded, nothing is loaded here.
            WoreItemData frameItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<DDZSuperGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
            DecorationRewardData data = new DecorationRewardData();
            if (frameItemData != null)
            {
                data.kindId = frameItemData.kindId.ToString();
                data.picUrl = frameItemData.webPic;
                data.pic_dynamic_v2 = frameItemData.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(data);
            }
            SetDecoration_Bubble();
            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<DDZSuperGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant));
        }

        /// <summary>
        /// Null clears any pendant effect and makes the image fully transparent. Otherwise the item
        /// config is tried for prefabPath, which shows an effect with the image left transparent,
        /// then for imagePath, which loads a raw image. If neither exists, the web picture URL is
        /// used.
        /// </summary>
        public void SetGuajian(WoreItemData woreItemData)
        {
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                return;
            }

            Transform pendantParent = _guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(pendantParent); //强制清理挂件缓存
            // Throws if no UICanvasLayer exists among the parents. The pendant gets its own canvas
            // sorted four above that layer's canvas.
            int order = transform.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
            Canvas canvas = pendantParent.gameObject.TryAddComponent<Canvas>();
            pendantParent.gameObject.SetActiveEx(true);
            canvas.pixelPerfect = false;
            canvas.overrideSorting = true;
            canvas.sortingOrder = order + 4;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, $"item:{woreItemData?.kindId}", "prefabPath"))
            {
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(order, pendantParent, Convert.ToInt32(woreItemData.kindId), prefabPath, false, null);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, $"item:{woreItemData?.kindId}", "imagePath"))
            {
                GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), imagePath, ImageSizeType.NativeSize, null, false);
            }
            else
            {
                _guajianImg.gameObject.SetActive(true);
                _guajianImg.ImgUrl = woreItemData.webPic;
                _guajianImg.imgSizeType = ImageSizeType.NativeSize;
            }
        }


        /// <summary>
        /// 设置我的玩家非金币坐位信息显示
        /// </summary>
        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            UpdateMyPlayer();
        }
        /// <summary>
        /// Uses UserData instead of a TableSeat: full scale, title value titleNameNum + 1, and gold
        /// as chip plus tableChip; thisSeatId is not changed here.
        /// </summary>
        public void UpdateMyPlayer()
        {
            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;
            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1, UserData.Instance.userName);
            UpdatePlayerNormalGold((UserData.Instance.chip + UserData.Instance.tableChip), true);
            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);

            //头像框
            DecorationRewardData itemData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out itemData);
            // Frame data filled by SetSelfDecorationShow is loaded the same way as in
            // SetPlayerNormalInfo.
            LoadItemPicFromLocalOrWebForLobby(itemData);
            //挂件
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        //更新自己头像框
        public void UpdateMyPlayerDecoratin()
        {
            //头像框
            DecorationRewardData itemData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out itemData);
            LoadItemPicFromLocalOrWebForLobby(itemData);
            // Seat id has to be set before SetDecoration_Bubble, because the bubble position is
            // derived from it.
            thisSeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId;
            SetDecoration_Bubble();
            //挂件
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        //结算设置玩家称号和昵称
        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            UpdateTitle(title, 1, userName);
        }

        //设置我的玩家座位号
        public void SetMySeatInfo()
        {
            thisSeatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId;
            SetGlodFlyTrans();
            SetDecoration_Bubble();

        }

        //点击头像信息
        public void PlayerHeadFunc(Button btn)
        {
            // No seat recorded, or the seat is the local user's, means no info window.
            if (thisSeatInfo == null)
            {
                return;
            }
            if (thisSeatInfo.uid == UserData.Instance.userId)
            {
                return;
            }
            // Seat id, user info, glory info, seat position and decorations are staged in the
            // managers before the window opens, because OpenSendMagicInfoWin receives only the
            // uid.
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
            MonoSingleton<DDZSuperGuanEggManager>.Instance.showSeatInfo = thisSeatInfo;
            UserProfileUserInfo data = new UserProfileUserInfo();
            data.user_info = MonoSingleton<DDZSuperGuanEggManager>.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = data;

            UserProfileGloryInfo userProfileGloryInfo = new UserProfileGloryInfo();
            userProfileGloryInfo.glory_info = MonoSingleton<DDZSuperGuanEggManager>.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = userProfileGloryInfo;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<DDZSuperGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<DDZSuperGuanEggManager>.Instance.showSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);

            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }

        //判断是否显示加倍信息
        public void JudgeJiabeiFunc(int multi)
        {
            // Double shows the plain marker and Boom shows the super marker; any other value hides
            // both.
            switch (multi)
            {
                case (int)DDZSuperGuanEggCommon.DoubleType.Double:
                    _jiabei.SetTransActive(true);
                    _superJiabei.SetTransActive(false);
                    break;
                case (int)DDZSuperGuanEggCommon.DoubleType.Boom:
                    _jiabei.SetTransActive(false);
                    _superJiabei.SetTransActive(true);
                    break;
                default:
                    _jiabei.SetTransActive(false);
                    _superJiabei.SetTransActive(false);
                    break;
            }
        }

        //重置金币
        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            UpdatePlayerNormalGold(tcoin, isSelf);
        }


        //设置装饰
        protected void SetDecoration_Bubble()
        {
            // Bubble style is keyed by the seat position mapped from thisSeatId, so that id must
            // be set first.
            chatCom.SetDecorationInTable_Bubble(MonoSingleton<DDZSuperGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }

        //设置金币飞行的起始坐标
        private void SetGlodFlyTrans()
        {
            // The same transform is registered as both the start and the end point for gold
            // flights at this seat position.
            int seatId = MonoSingleton<DDZSuperGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            GuideDDZSuperGuanEggTableFxCtrl.Instance.SetDicFlyParent(seatId, _goldFlyFxParent);
            GuideDDZSuperGuanEggTableFxCtrl.Instance.SetDicFlyDest(seatId, _goldFlyFxParent);
        }

        public void ChangeAiHeadShow(bool showAi) {
            // Toggles the AI head indicator object directly, with no other state change.
            _aiHeadGo.SetActive(showAi);
        }
    }
}
