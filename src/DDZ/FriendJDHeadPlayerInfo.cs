/*
 * Head widget for one seat at the friend classic table. Awake runs the base lookups, then
 * registers the head click, applies Reset and subscribes to table chat events; OnDestroy
 * unsubscribes. thisSeatId ties the widget to a seat. SetPlayerNormalInfo sets it for the left or
 * right opponent, and SetMyPlayerNormalInfo (on reconnect), UpdateMyPlayerDecoratin and
 * SetMySeatInfo set it for the own seat. Chat filtering, voice gender choice and the decoration
 * lookups all read it, so it must be set before they run.
 */
using System;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ
{
    public class FriendJDHeadPlayerInfo : FriendJDHeadBase
    {
        private int thisSeatId;
        private Table.TableSeat thisSeatInfo; 
        protected override void Awake()
        {
            base.Awake();
            // This Init is the subclass's private one and runs after the base Init, so
            // _playerInfoBtn and chatCom already exist.
            Init();
            OnAddListener();
        }
        private void OnDestroy()
        {
            OnRemoveListener();
        }

        #region 外部调用时的方法

        private void Init()
        {
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc);
            // The head starts collapsed and clickable until seat data is applied.
            Reset();
        }

        #region 前置注册事件
        private void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
        }

        private void PlayerChat_Handler(object data)
        {
            // The payload must be a PlayChatData; any other type makes this cast throw.
            PlayChatData target = (PlayChatData)data;
            // Every head receives each chat event, and only the head whose seat matches plays it.
            if (target.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(target);

                // voiceFile stays null when the seat matches none of mine, left or right, or when
                // TableVoiceHelper returns null; then only the text is shown and no voice plays.
                string voiceFile = null;
                if (thisSeatId == FriendJingdianManager.Instance.mySeatId)
                {
                    voiceFile = TableVoiceHelper.Chat(FriendJingdianManager.Instance.myGender, target);
                }
                else if (thisSeatId == FriendJingdianManager.Instance.leftSeatId)
                {
                    voiceFile = TableVoiceHelper.Chat(FriendJingdianManager.Instance.leftGender, target);
                }
                else if (thisSeatId == FriendJingdianManager.Instance.rightSeatId)
                {
                    voiceFile = TableVoiceHelper.Chat(FriendJingdianManager.Instance.rightGender, target);
                }

                if (voiceFile != null)
                {
                    chatCom.PlayChatVoice(voiceFile);
                }
            }
        }
        #endregion

        #region 给我左侧玩家的台面信息赋值
        public void SetPlayerNormalInfo(Table.TableSeat seat)
        {
            thisSeatInfo = seat;
            // Reset runs first so markers and score from a previously shown player are cleared
            // before this seat is shown.
            Reset();

            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;

            UpdateUserAvatar(seat.purl, seat.headKindId);

            // The seat's double value picks the marker: 2 shows Jiabei, 4 shows SuperJiabei,
            // anything else hides both.
            JudgeJiabeiFunc(seat.@double);
            // This compares references against the manager's dictionary entries, and the indexer
            // throws if leftSeatId or rightSeatId is not a key. A seat matching neither keeps the
            // previous thisSeatId and name.
            if (seat == FriendJingdianManager.Instance.tableseatDict[FriendJingdianManager.Instance.leftSeatId])
            {
                thisSeatId = FriendJingdianManager.Instance.leftSeatId;
                _name.text = seat.name;
            }
            else if (seat == FriendJingdianManager.Instance.tableseatDict[FriendJingdianManager.Instance.rightSeatId])
            {
                thisSeatId = FriendJingdianManager.Instance.rightSeatId;
                _name.text = seat.name;
            }

            //设置头像框
            var resultHead = Singleton<DecorationMgr>.Instance.GetWoreItemData(
                FriendJingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
            // The frame is only reloaded when a head frame is worn; otherwise whatever frame was
            // loaded before stays on screen.
            var resetData = new DecorationRewardData();
            
            if (resultHead!= null)
            {
                resetData.kindId = resultHead.kindId.ToString();
                resetData.picUrl = resultHead.webPic;
                resetData.pic_dynamic_v2 = resultHead.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(resetData);
            }

            SetDecoration_Bubble();
            SetGuajian( Singleton<DecorationMgr>.Instance.GetWoreItemData(
                FriendJingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant));
        }

        public void SetGuajian(WoreItemData woreItemData)
        {
            // With no pendant, the effect is cleared and the image is made fully transparent
            // (alpha 0) rather than deactivated.
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color= new Color(1, 1,1,0);
                return;
            }
            var trans = _guajianImg.transform;
            var decorationEffectManager= MonoSingleton<DecorationEffectManager>.Instance;
            decorationEffectManager.ClearEffect(trans);
            // The pendant gets its own canvas sorted 4 above the enclosing UICanvasLayer canvas,
            // so it draws over the head; for example, a parent order of 10 gives 14.
            var uiCanvasLayer = base.gameObject.GetComponentInParent(typeof(UICanvasLayer));

            var order = uiCanvasLayer.GetComponent<Canvas>().sortingOrder ;
            var canvas= trans.gameObject.TryAddComponent<Canvas>();
            GameObjectEx.SetActiveEx(trans.gameObject, true);
            canvas.pixelPerfect = false;
            canvas.overrideSorting = true;
            canvas.sortingOrder = order+ 4;
            var config = string.Format("item:{0}", woreItemData?.kindId);
            // Config lookup order: a prefabPath plays an effect and keeps the image transparent,
            // otherwise an imagePath loads a local image at native size, otherwise the pendant's
            // web picture url is used.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string loadPath,  config,
                    "prefabPath"))
            {
                _guajianImg.GetComponent<Graphic>().color = new Color(1,1,1,0);
                decorationEffectManager.SetEffectShow(order,trans,Convert.ToInt32(woreItemData.kindId), loadPath);
            }
            else
            {
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imagePath,  config,
                        "imagePath"))
                {
                    GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), imagePath, ImageSizeType.NativeSize);
                }
                else
                {
                    _guajianImg.gameObject.SetActive(true);
                    _guajianImg.ImgUrl = woreItemData.webPic;
                    _guajianImg.imgSizeType = ImageSizeType.NativeSize;
                }
            }
        }
        #endregion

        #region 给我目前视角的台面信息（左右玩家）赋值

        /// <summary>
        /// thisSeatId is only assigned here on reconnect; on a normal entry it is expected to come
        /// from SetMySeatInfo. The chat bubble is not refreshed here.
        /// </summary>
        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;

            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);
            // The same argument 3 is used in UpdateMyPlayerDecoratin; the decoration returned
            // through out feeds the frame loader.
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out var decoration);
            LoadItemPicFromLocalOrWebForLobby(decoration);
            if (isReconnect)
            {
                thisSeatId = FriendJingdianManager.Instance.mySeatId;
            }
        }
        public void UpdateMyPlayerDecoratin()
        {
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out var decoration);
            LoadItemPicFromLocalOrWebForLobby(decoration);
            thisSeatId = FriendJingdianManager.Instance.mySeatId;
            SetDecoration_Bubble();
        }
        public void SetMySeatInfo()
        {
            thisSeatId = FriendJingdianManager.Instance.mySeatId;
            SetDecoration_Bubble();
        }
        #endregion

        #region 玩家头像打开物品详情（放大镜 / PersonalInfo）
        /// <summary>
        /// Heads filled only through the own-seat methods never set thisSeatInfo, so clicking them
        /// returns early unless an earlier SetPlayerNormalInfo call left a seat behind. All
        /// PersonalInfoMgr fields and the decoration table are filled before the window opens, so
        /// that it reads this seat's data.
        /// </summary>
        public void PlayerHeadFunc(Button btn)
        {
            if (thisSeatInfo == null)
            {
                return;
            }
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
            FriendJingdianManager.Instance.showSeatInfo = thisSeatInfo;
            var rawUserInfo = new PersonalInfo.UserProfileUserInfo()
            {
                user_info = FriendJingdianManager.Instance.showSeatInfo.user_info
            };
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = rawUserInfo;
            var rawGloryInfo = new PersonalInfo.UserProfileGloryInfo()
            {
                glory_info = FriendJingdianManager.Instance.showSeatInfo.glory_info
            };
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = rawGloryInfo;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = FriendJingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId);

            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(FriendJingdianManager.Instance.showSeatInfo.decoration,
                    Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);

            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }

        #endregion

        #region 对外给他人显示加倍图 + 头像，用于叫牌之后的情景(加倍图显示 + 头像)
        // 0:非倍数，非超加
        // 2:倍数
        // 4:超加 
        public void JudgeJiabeiFunc(int multi)
        {
            // Any value other than 2 or 4, including 0 or negatives, hides both markers; for
            // example, 4 shows only SuperJiabei.
            if (multi != 2 && multi != 4)
            {
                _jiabei.SetTransActive(false);
                _superJiabei.SetTransActive(false);
            }
            else if (multi == 2)
            {
                _jiabei.SetTransActive(true);
                _superJiabei.SetTransActive(false);
            }
            else if (multi == 4)
            {
                _jiabei.SetTransActive(false);
                _superJiabei.SetTransActive(true);
            }
        }
        #endregion

        #region 重置玩家金币
        /// <summary>
        /// Thin public wrapper that forwards both arguments to the protected score update.
        /// </summary>
        public void ResetPlayerTCoin(long score, bool isSelf = false)
        {
            UpdatePlayerNormalScore(score, isSelf);
        }
        #endregion

        #region 添加装饰
        protected void SetDecoration_Bubble()
        {
            // The bubble style comes from the seat position of thisSeatId, so this must run after
            // thisSeatId is assigned.
            chatCom.SetDecorationInTable_Bubble(FriendJingdianManager.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }
        #endregion

        #region ai头像
        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }
        #endregion

        #endregion
    }
}
