/*
 * Drives one player's head widget at a WuWangZha table. It fills in the avatar, title, gold,
 * doubling marks, decorations and honor badge either from a table seat (SetPlayerNormalInfo) or
 * from the local user's own data (UpdateMyPlayer, UpdateMyPlayerDecoratin). Awake resets the
 * widget, hooks the head button and subscribes to table chat; OnDestroy kills the tween and
 * unsubscribes. thisSeatId is the shared key: chat filtering, gold-fly targets, bubble decoration
 * and the head-click profile lookup all read it, so it must be assigned first. For left and right
 * seats SetPlayerNormalInfo assigns it; for the own seat SetMySeatInfo or UpdateMyPlayerDecoratin
 * does. A head click copies thisSeatInfo into the personal-info and decoration managers and opens
 * the magic-send window, unless anonymity hides user info.
 */
namespace DDZ
{
    using System;
    using DDZ.PersonalInfo;
    using DDZ.UI;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class WuWangZhaHeadPlayerInfo : WuWangZhaHeadBase
    {
        /// <summary>
        /// Seat id compared against incoming chat events and mapped to a seat position for
        /// decorations and gold fly; stays at the int default 0 until a setter assigns it.
        /// </summary>
        private int thisSeatId;
        /// <summary>
        /// Seat data from the last SetPlayerNormalInfo call; while null, PlayerHeadFunc returns at
        /// once. UpdateMyPlayer does not assign it.
        /// </summary>
        private DDZ.Table.TableSeat thisSeatInfo;

        private float showDesignationTime;
        /// <summary>
        /// Tween sequence that OnDestroy kills without completing it (Kill(false)).
        /// </summary>
        private Sequence seq;
        private bool isSelfShowDesiAni = false;

        private Transform rankNode;

        protected override void Awake()
        {
            base.Awake();
            this.Init();
            this.OnAddListener();
        }

        /// <summary>
        /// Unregistering here stops EventCenter from calling PlayerChat_Handler on a destroyed
        /// object.
        /// </summary>
        void OnDestroy()
        {
            if (this.seq != null)
            {
                this.seq.Kill(false);
            }

            this.OnRemoveListener();
        }

        void Init()
        {
            // Find returns null when the child is absent; HideRankNode checks for that, but
            // UpdateSystemComRank does not.
            this.rankNode = this.transform.Find("SystemCompetitionRank");
            GameCommon.RegisterButtonClickEvent(this._playerInfoBtn, new UnityEngine.Events.UnityAction<Button>(this.PlayerHeadFunc), true);
            this.Reset();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_PLAYER_CHAT, PlayerChat_Handler);
        }

        /// <summary>
        /// Every head widget receives every chat event, and only the head whose thisSeatId matches
        /// chatSeatId reacts. The bubble always plays for a match. The voice clip depends on the
        /// gender of whichever role (self, left, right) the seat matches; if it matches none of
        /// them, chatString stays null and no voice plays.
        /// </summary>
        private void PlayerChat_Handler(object data)
        {
            // A payload that is not PlayChatData makes this cast throw InvalidCastException.
            PlayChatData chatData = (PlayChatData)data;
            if (this.thisSeatId == chatData.chatSeatId)
            {
                chatCom.PlayerChat(chatData);
                string chatString = null;
                if (this.thisSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                {
                    chatString = TableVoiceHelper.Chat(MonoSingleton<WuWangZhaManager>.Instance.myGender, chatData);
                }
                else if (this.thisSeatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                {
                    chatString = TableVoiceHelper.Chat(MonoSingleton<WuWangZhaManager>.Instance.leftGender, chatData);
                }
                else if (this.thisSeatId == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId)
                {
                    chatString = TableVoiceHelper.Chat(MonoSingleton<WuWangZhaManager>.Instance.rightGender, chatData);
                }

                if (chatString != null)
                {
                    chatCom.PlayChatVoice(chatString);
                }
            }
        }

        /// <summary>
        /// Heads of other players are drawn at 80% size; the own head is drawn at full scale.
        /// </summary>
        Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);
        public void SetPlayerNormalInfo(DDZ.Table.TableSeat seat, Transform parent, Vector3 pos, bool isSelf=false)
        {
            thisSeatInfo = seat;
            this.Reset();
            ClearHonorDesignation();
            // Reconnecting or designation anonymity clears the manager-wide canShowDesignationAni
            // flag. Nothing here sets it back, so later seats also skip the entrance animation.
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                MonoSingleton<WuWangZhaManager>.Instance.canShowDesignationAni = false;
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Designation))
            {
                MonoSingleton<WuWangZhaManager>.Instance.canShowDesignationAni = false;
            }
            if (isSelf)
            {
                _normalInfo.localScale = Vector3.one;
                _userAvatarInfo.localScale = Vector3.one;
            }
            else
            {
                _normalInfo.localScale = otherHeadScale;
                _userAvatarInfo.localScale = otherHeadScale;
            }


            // Indexing the dictionary throws KeyNotFoundException if any of the three seat ids has
            // no entry yet.
            var mySeat = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.mySeatId];
            var leftSeat = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId];
            var rightSeat = MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId];
            // The entrance animation runs only when all three seats hold a user (uid > 0) and a
            // parent transform was passed.
            if (mySeat.uid > 0 && leftSeat.uid > 0 && rightSeat.uid > 0)
            {
                if (parent != null && MonoSingleton<WuWangZhaManager>.Instance.canShowDesignationAni)
                {
                    {
                        Vector3 startPos = pos;
                        Vector3 endPos = pos;
                        // The own seat drops in from above. For example, parent.localPosition.x =
                        // 400 and pos = (0, -300, 0) give start (-200, 0, 0) and end pos. Side
                        // seats slide in horizontally and also land 41 below pos: for the right
                        // seat, pos (500, 100, 0) gives start (300, 59, 0) and end (500, 59, 0).
                        // The left seat mirrors this, starting 200 to the right.
                        if (seat == mySeat)
                        {
                            var halfParentX = parent.localPosition.x / 2f;
                            startPos = new Vector3(-halfParentX, pos.y + 300, pos.z);
                        }
                        else if (seat == rightSeat)
                        {
                            startPos = pos + new Vector3(-200, -41f, 0);
                            endPos = pos + new Vector3(0, -41f, 0);
                        }
                        else if (seat == leftSeat)
                        {
                            startPos = pos + new Vector3(200, -41f, 0);
                            endPos = pos + new Vector3(0, -41f, 0);
                        }
                    
                        bool _isAnchor = HallInfo.Instance.isPokerUnionAnchor;
                        bool _canApply = VillageOfAnchorMgr.Instance.CanApplyHonorDesignation();
                        int _honorType = VillageOfAnchorMgr.Instance.GetUserHonorType(seat.uid);
                        // The honor animation takes precedence over the ordinary designation. Its
                        // completion callback is what reveals _honorImg during a normal entry.
                        if (_isAnchor && _canApply && _honorType!=0)
                        {

                            MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni_Honor(parent, startPos, endPos, seat.user_info, this._userAvatarInfo, _honorType, () =>
                            {
                                GameObjectEx.SetActiveEx(this._honorImg.gameObject, true);
                            });
                        }
                        else if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && seat.user_info.designation!=null && seat.user_info.designation.pic!=null)
                        {
                            // The ordinary designation plays only outside a reconnect and only
                            // when the user has a designation with a picture.
                            MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, startPos, endPos, seat.user_info, this._userAvatarInfo);
                        }
                    }
                }
            }

            // Title scale is 1 for the local user and 0.8 for others, matching the head scale
            // chosen above.
            UpdateTitle(seat.titleGrade, seat.uid == UserData.Instance.userId ? 1f : 0.8f, seat.name);
            // Under user-info anonymity, side players' names are replaced with seat labels; the
            // own seat's name is left unchanged.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                if (seat == rightSeat)
                {
                    this._userNameText.text = "下家";
                }
                else if (seat == leftSeat)
                {
                    this._userNameText.text = "上家";
                }
            }

            _goldInfo.localScale = Vector3.one;
            // Gold is refreshed here only for other players; the own gold comes from
            // UpdateMyPlayer, which adds the table chips.
            if (seat.uid != UserData.Instance.userId)
            {
                this.UpdatePlayerNormalGold(seat.buyinChip, seat.uid == UserData.Instance.userId);
            }

            this.UpdateUserAvatar(seat.purl, seat.headKindId);
            this.JudgeJiabeiFunc(seat.@double);

            // thisSeatId is assigned only for left and right seats. For the own seat it keeps its
            // earlier value, which the decoration lookups below then use, so SetMySeatInfo should
            // run for the own head.
            if (seat == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.leftSeatId])
            {
                this.thisSeatId = MonoSingleton<WuWangZhaManager>.Instance.leftSeatId;
                this.SetGlodFlyTrans();
            }
            else if(seat == MonoSingleton<WuWangZhaManager>.Instance.tableseatDict[MonoSingleton<WuWangZhaManager>.Instance.rightSeatId])
            {
                this.thisSeatId = MonoSingleton<WuWangZhaManager>.Instance.rightSeatId;
                this.SetGlodFlyTrans();
            }

            // A head frame is loaded only when DecorationMgr returns worn data for this seat
            // position.
            WoreItemData localData = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<WuWangZhaManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
            DecorationRewardData data = new DecorationRewardData();
            if (localData != null)
            {
                data.kindId = localData.kindId.ToString();
                data.picUrl = localData.webPic;
                data.pic_dynamic_v2 = localData.pic_dynamic_v2;
                this.LoadItemPicFromLocalOrWebForLobby(data);
            }

            this.SetDecoration_Bubble();

            WoreItemData guajianData = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<WuWangZhaManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant);
            this.SetGuajian(guajianData);
  
            SetHonorImg(seat.uid);
        }
        /// <summary>
        /// Shows the worn pendant. Under anonymity it is hidden; with no item, any effect is
        /// cleared and the image is made fully transparent. Otherwise the image gets its own
        /// overriding Canvas at the enclosing layer's order + 4 so it draws above the head. The
        /// source is chosen in order: configured prefabPath (a dynamic effect with the image kept
        /// transparent), then configured imagePath (a raw image), then the item's web picture.
        /// </summary>
        public void SetGuajian(WoreItemData woreItemData)
        {
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                GameObjectEx.SetActiveEx(this._guajianImg.gameObject, false);
                return;
            }
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(this._guajianImg.transform);
                this._guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                return;
            }
            Transform animTrans = _guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(animTrans);
            // Requires a UICanvasLayer ancestor that carries a Canvas; without one this line
            // throws NullReferenceException.
            int orderOfLayer = this.gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
            var dynamicCanvas = GameObjectEx.TryAddComponent<Canvas>(animTrans.gameObject);
            GameObjectEx.SetActiveEx(animTrans.gameObject,true);
            dynamicCanvas.pixelPerfect = false;
            dynamicCanvas.overrideSorting = true;
            dynamicCanvas.sortingOrder = orderOfLayer + 4;
            // Config lookup key; for example, kindId 1005 yields "item:1005".
            var table = $"item:{woreItemData.kindId}";
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, new string[] { table, "prefabPath" }))
            {
                _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(orderOfLayer,
                    animTrans,
                    Convert.ToInt32(woreItemData.kindId),
                    woreItemData.pic_dynamic_v2);
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, new string[] { table, "imagePath" }))
            {
                GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), imagePath);
            }
            else
            {
                _guajianImg.gameObject.SetActive(true);
                _guajianImg.ImgUrl = woreItemData.webPic;
            }
        }
        /// <summary>
        /// Honor sprite: type 1 loads the first atlas image, and any other non-zero type loads the
        /// second. Visibility is forced on here only during a reconnect; in a normal entry the
        /// animation callback in SetPlayerNormalInfo turns it on instead.
        /// </summary>
        public void SetHonorImg(int userId)
        {
            bool _isAnchor = HallInfo.Instance.isPokerUnionAnchor;
            bool _canApply = VillageOfAnchorMgr.Instance.CanApplyHonorDesignation();
            int _honorType = VillageOfAnchorMgr.Instance.GetUserHonorType(userId);
            if (_isAnchor && _canApply && _honorType != 0)
            {
                string _path = _honorType == 1 ? "UI/Atlas/villageOfAnchor/villageHonor/honor_juji.png" : "UI/Atlas/villageOfAnchor/villageHonor/honor_cishan.png";
                // The load is asynchronous. A null result leaves the previous sprite in place, and
                // the sprite can arrive after the visibility line below has already run.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(_path, typeof(Sprite), (UnityEngine.Object imgSp) =>
                {
                    if (imgSp != null)
                    {
                        this._honorImg.sprite = (Sprite)imgSp;
                    }
                });
            }
            GameObjectEx.SetActiveEx(this._honorImg.gameObject, _isAnchor && _canApply && _honorType != 0 && MonoSingleton<TableLogicCtrl>.Instance.IsReconnect());
        }
        public void SetMyPlayerNormalInfo(bool isReconnect=false)
        {
            this.UpdateMyPlayer();
        }

        /// <summary>
        /// Fills the own head from UserData rather than from a seat. The title index is
        /// titleNameNum + 1 (0 becomes 1). Gold is chip + tableChip, so 1000 and 500 show 1500. It
        /// sets neither thisSeatId nor thisSeatInfo.
        /// </summary>
        public void UpdateMyPlayer()
        {
            if (_normalInfo != null)
            {
                _normalInfo.localScale = Vector3.one;
            }

            if (_userAvatarInfo != null)
            {
                _userAvatarInfo.localScale = Vector3.one;
            }

            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1, UserData.Instance.userName);

            UpdatePlayerNormalGold(UserData.Instance.chip + UserData.Instance.tableChip, true);

            this.UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);
            DecorationRewardData DdecorationData;//头像挂角个性化
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out DdecorationData);
            this.LoadItemPicFromLocalOrWebForLobby(DdecorationData);
            
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(this._guajianImg);
            SetHonorImg(UserData.Instance.userId);
            // The pendant is hidden after SetSelfGuajianShow, so anonymity wins over whatever that
            // call displayed.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                GameObjectEx.SetActiveEx(this._guajianImg.gameObject, false);
            }
 
        }

        /// <summary>
        /// Refreshes only the own decorations. thisSeatId is set to the own seat before
        /// SetDecoration_Bubble because the bubble lookup reads it.
        /// </summary>
        public void UpdateMyPlayerDecoratin()
        {
            DecorationRewardData DdecorationData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3,out DdecorationData);
            this.LoadItemPicFromLocalOrWebForLobby(DdecorationData);

            this.thisSeatId = MonoSingleton<WuWangZhaManager>.Instance.mySeatId;
            this.SetDecoration_Bubble();

            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(this._guajianImg);
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                GameObjectEx.SetActiveEx(this._guajianImg.gameObject, false);
            }
        }

        /// <summary>
        /// Settlement title, always at full scale.
        /// </summary>
        public void JiesuanUpdateTitle(int title, string userName="")
        {
            base.UpdateTitle(title, 1, userName);
        }

        /// <summary>
        /// Binds this head to the own seat. This must run before chat, gold-fly or bubble code can
        /// find it.
        /// </summary>
        public void SetMySeatInfo()
        {
            this.thisSeatId = MonoSingleton<WuWangZhaManager>.Instance.mySeatId;
            this.SetGlodFlyTrans();
            this.SetDecoration_Bubble();
        }

        /// <summary>
        /// Every manager field (seat id, seat info, wrapped user and glory info, seat position,
        /// decoration dictionary) is filled before OpenSendMagicInfoWin is called with the uid.
        /// </summary>
        public void PlayerHeadFunc(Button btn)
        {
            if (this.thisSeatInfo == null)
            {
                return;
            }

            if(MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                MonoSingleton<AnonyMityManager>.Instance.ShowTip_HeadClick();
                return;
            }
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = this.thisSeatId;
            MonoSingleton<WuWangZhaManager>.Instance.showSeatInfo = this.thisSeatInfo;

            UserProfileUserInfo uInfo = new UserProfileUserInfo();
            uInfo.user_info = MonoSingleton<WuWangZhaManager>.Instance.showSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = uInfo;

            UserProfileGloryInfo pDataWarrior = new UserProfileGloryInfo();
            pDataWarrior.glory_info = MonoSingleton<WuWangZhaManager>.Instance.showSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = pDataWarrior;

            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<WuWangZhaManager>.Instance.SeatIdToIntSeatPosition(this.thisSeatId);
            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<WuWangZhaManager>.Instance.showSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);

            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(this.thisSeatInfo.uid);
        }

        /// <summary>
        /// A value of 2 shows the normal doubling mark and 4 shows the super one; any other value,
        /// such as 0 or 1, hides both.
        /// </summary>
        public void JudgeJiabeiFunc(int multi)
        {
            if (multi == 2)
            {
                this._jiabei.SetTransActive(true);
                this._superJiabei.SetTransActive(false);
            }
            else if (multi == 4)
            {
                this._jiabei.SetTransActive(false);
                this._superJiabei.SetTransActive(true);

            }
            else
            {
                this._jiabei.SetTransActive(false);
                this._superJiabei.SetTransActive(false);
            }
        }

        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            this.UpdatePlayerNormalGold(tcoin, isSelf);
        }

        protected void SetDecoration_Bubble()
        {
            this.chatCom.SetDecorationInTable_Bubble(MonoSingleton<WuWangZhaManager>.Instance.SeatIdToIntSeatPosition(this.thisSeatId));
        }
        
        /// <summary>
        /// Registers _goldFlyFxParent as both the fly parent and the fly destination under this
        /// seat's position key.
        /// </summary>
        private void SetGlodFlyTrans()
        {
            var key = MonoSingleton<WuWangZhaManager>.Instance.SeatIdToIntSeatPosition(this.thisSeatId);
            WuWangZhaTableFxCtrl.Instance.SetDicFlyParent(key, this._goldFlyFxParent);
            WuWangZhaTableFxCtrl.Instance.SetDicFlyDest(key, this._goldFlyFxParent);
        }

        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }

        /// <summary>
        /// Shows the rank text (rank 3 becomes "3名") and hides it after 20 seconds. Invoke finds
        /// HideRankNode by name, so renaming that method silently disables the hide.
        /// </summary>
        public void UpdateSystemComRank(int rank)
        {
            int destoryTime = 20;
            GameObjectEx.SetActiveEx(this.rankNode.gameObject, true);
            this.rankNode.Find("text_rank").GetComponent<Text>().text = $"{rank}名";
            Invoke("HideRankNode", destoryTime);
        }

        public void HideRankNode()
        {
            if (this.rankNode != null)
            {
                GameObjectEx.SetActiveEx(this.rankNode.gameObject, false);
            }
        }
        public void ClearHonorDesignation()
        {
            GameObjectEx.SetActiveEx(this._honorImg.gameObject,false);
        }
    }
}
