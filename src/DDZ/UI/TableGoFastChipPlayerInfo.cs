/*
 * Runs one player's head panel on the fast-chip table: avatar, title, head frame, pendant, chat
 * bubble and voice, gold count, and a designation entrance animation. Other seats are filled
 * through SetPlayerNormalInfo, the local player through SetMyPlayerNormalInfo or UpdateMyPlayer.
 * Each path records thisSeatId, which the chat, fly-effect and decoration lookups later turn into
 * a seat position through GoFastChipManager. Awake registers three EventCenter handlers and
 * OnDestroy removes them. Chat events are matched by seat id and share tips by thisUserId.
 * Clicking the avatar copies the stored seat into PersonalInfoMgr and opens the info window.
 */
using System;
using System.Collections;
using UnityEngine;
using TMPro;
using QFramework;
using DDZ;
using DDZ.Table;
using DDZ.PersonalInfo;
using DDZ.UI;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class TableGoFastChipPlayerInfo : TableGoFastChipHeadBase
    {
        bool isMyHead = false;
        /// <summary>
        /// Starts at 0 and is compared with GoFastChipManager's
        /// mySeatId/leftSeatId/rightSeatId/oppositeSeatId, so it must be assigned before any
        /// seat-position lookup gives a meaningful result.
        /// </summary>
        int thisSeatId;
        /// <summary>
        /// Only SetPlayerDataInfo assigns this; until then it stays 0 for the share-tip
        /// comparisons.
        /// </summary>
        int thisUserId;
        private Vector3 BombCountPos;
        private float showDesignationTime;
        private Sequence seq = null;
        private bool isSelfShowDesiAni = false;
        /// <summary>
        /// Stored by SetMyPlayerNormalInfo; it decides whether UpdateMyPlayer takes mySeatId as
        /// this panel's seat.
        /// </summary>
        private bool _isReconnect;

        private Tween _chatTween;

        protected override void Awake()
        {
            base.Awake();
            Init();
            RegisterEvent();
        }

        private void OnDestroy()
        {
            base.OnDestroy();
            // Removes exactly the three handlers RegisterEvent added, so EventCenter no longer
            // calls into this destroyed panel.
            UnregisterEvent();
        }

        private void Init()
        {
            //注册头像点击
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc, true, true);
            // Reset also runs at the start of every SetPlayerNormalInfo, so a reused panel is
            // cleared before new seat data is drawn.
            Reset();
        }

        private void RegisterEvent()
        {
            EventCenter.Instance.Register(EventId.MatchPlayerCoinSet2109, ClearPlayerData);
            EventCenter.Instance.Register(EventId.OnChatConfig, PlayerChat_Handler);
            EventCenter.Instance.Register(EventId.TableShareTip, ShareTableTip_Handler);
        }

        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(EventId.MatchPlayerCoinSet2109, ClearPlayerData);
            EventCenter.Instance.Unregister(EventId.OnChatConfig, PlayerChat_Handler);
            EventCenter.Instance.Unregister(EventId.TableShareTip, ShareTableTip_Handler);
        }


        public void NewUpdatePlayerNormalGold(long num,bool isSelf = false)
        {
            // Scales the gold widget's grandparent to full size for the local player and to
            // otherHeadScale for everyone else.
            _goldCountTxt.transform.parent.parent.localScale = isSelf ? Vector3.one : otherHeadScale;
            UpdatePlayerNormalGold(num, isSelf);
            // Keeps the stored seat's chip in step with the shown number; after ClearPlayerData
            // the seat is null and only the display changes.
            if(thisSeatInfo!=null)
            {
                thisSeatInfo.chip = num;
            }
            if (isSelf)
            {
                EventCenter.Instance.SendEvent(GameEvent.UpdateSelfGold, num);
            }
        }

        public void JiesuanUpdateTitle(int title, string userName = "")
        {
            // Passes 1 as UpdateTitle's second argument, where SetPlayerNormalInfo passes 0.8f.
            UpdateTitle(title, 1, userName);
        }

        public void SetPlayerNormalInfo(TableSeat seat, Transform parent,Vector3 pos, bool isSelf = false, bool showAni = false)
        {
            thisSeatInfo = seat;
            Reset();

            // On reconnect this clears the manager-wide flag the animation check below requires,
            // so this and later calls skip the designation animation until something sets the flag
            // again.
            if(MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                MonoSingleton<GoFastChipManager>.Instance.canShowDesignationAni = false;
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

            // Indexes the dictionary directly, so a seat id missing from tableseatDict throws
            // KeyNotFoundException rather than returning null.
            var tableSeat = MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.mySeatId];
            var tableLeftSeat = MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.leftSeatId];
            var tableRightSeat = MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.rightSeatId];
            var tableOppositeSeat = MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId];

            // True only when all four seats hold a uid above 0, so the designation animation waits
            // until the table is full.
            bool isAllSit = tableSeat.uid > 0 && tableLeftSeat.uid > 0 && tableRightSeat.uid > 0 && tableOppositeSeat.uid > 0;

            if (showAni)
            {
                // Besides showAni, the animation also needs a non-reconnect session, a designation
                // with a pic, a full table, a parent, and the manager flag still set.
                if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && seat.user_info.designation !=null && seat.user_info.designation.pic != null && isAllSit && parent != null && MonoSingleton<GoFastChipManager>.Instance.canShowDesignationAni)
                {
                    Vector3 posStart = pos;
                    Vector3 posEnd = pos;
                    // Seats are matched by reference against the dictionary entries. For the own
                    // seat, x becomes an absolute -200, y rises by 100 and the end stays at pos.
                    // For the right seat, pos (300,50,0) starts at (100,42,0) and ends at
                    // (300,9,0). The left and opposite seats start 200 to the right instead.
                    if (seat == tableSeat)
                    {
                        float offsetY = -200f;
                        posStart = new Vector3(offsetY , pos.y + 100f , pos.z);
                    }
                    else if (seat == tableRightSeat)
                    {
                        posStart = pos + new Vector3(-200f, -8, 0);
                        posEnd = pos + new Vector3(0f, -41, 0);
                    }
                    else if (seat == tableLeftSeat)
                    {
                        posStart = pos + new Vector3(200f, -8, 0);
                        posEnd = pos + new Vector3(0f, -41, 0);
                    }
                    else if ( seat == tableOppositeSeat)
                    {
                        posStart = pos + new Vector3(200f, -8, 0);
                        posEnd = pos + new Vector3(0f, -41, 0);
                    }
                    // Sets the controller's needShowDesignation flag before the animation starts.
                    Singleton<GoFastContrlMgr>.Instance.needShowDesignation = true;
                
                    MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, posStart, posEnd, seat.user_info, _userAvatarInfo);
                }
            }
            UpdateTitle(seat.titleGrade, 0.8f ,seat.name);
            UpdateUserAvatar(seat.purl, seat.headKindId);
            // Assigns thisSeatId only for the left, right and opposite seats. The own seat keeps
            // whatever SetMySeatInfo, UpdateMyPlayer or SetPlayerDataInfo stored. This must run
            // before the decoration lookups below, which all read thisSeatId.
            if (seat == MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.leftSeatId])
            {
                thisSeatId = MonoSingleton<GoFastChipManager>.Instance.leftSeatId;
            }
            else if (seat == MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.rightSeatId])
            {
                thisSeatId = MonoSingleton<GoFastChipManager>.Instance.rightSeatId;
            }
            else if (seat == MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId])
            {
                thisSeatId = MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId;
            }
            
            WoreItemData woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<GoFastChipManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
            DecorationRewardData rewardData = new DecorationRewardData();
            // With no worn head frame the loader is not called at all.
            if (woreItemData != null)
            {
                rewardData.kindId = woreItemData.kindId.ToString();
                rewardData.picUrl = woreItemData.webPic;
                rewardData.pic_dynamic_v2 = woreItemData.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(rewardData);
            }
            
            // SetSeatPosition and SetDecoration_Bubble both read the thisSeatId chosen above.
            SetDunNum(seat.armourCount);
            SetSeatPosition();
            SetDecoration_Bubble();
            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<GoFastChipManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant));
        }

        /// <summary>
        /// Shows a seat's pendant. With null input, any effect is cleared and the image made fully
        /// transparent. Otherwise the sources are tried in order: a configured effect prefab, then
        /// a configured local image, then the item's web picture.
        /// </summary>
        public void SetGuajian(WoreItemData woreItemData)
        {
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
                _guajianImg.GetComponent<Graphic>().color = new Color(1,1,1,0);
                return;
            }
            Transform effectTrans = _guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(effectTrans);
            // Takes the sorting order of the nearest parent UICanvasLayer's Canvas; if there is
            // none, this line throws.
            int sortOrder = gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>().sortingOrder;
            Canvas canvas = effectTrans.gameObject.TryAddComponent<Canvas>();
            effectTrans.gameObject.SetActiveEx(true);
            canvas.pixelPerfect = false;
            canvas.overrideSorting = true;
            // The pendant gets its own overriding Canvas 4 above the layer, e.g. layer order 10
            // gives 14, so it draws over the rest of the head.
            canvas.sortingOrder = sortOrder + 4;
            // Builds the config key from the kind id, e.g. kindId 57 gives "item:57".
            string keyName = string.Format("item:{0}" , woreItemData?.kindId);
            string effectPath;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out effectPath, keyName, "prefabPath"))
            {
                // The static image is hidden because the prefab effect is drawn in its place.
                _guajianImg.GetComponent<Graphic>().color = new Color(1,1,1,0);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortOrder, effectTrans, Convert.ToInt32(woreItemData.kindId), effectPath);
                return;
            };
            string imgPath;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imgPath, keyName, "imagePath"))
            {
                GameCommon.LoadRawImage( _guajianImg.GetComponent<RawImage>() , imgPath , ImageSizeType.NativeSize, null,false);
            }
            else
            {
                // Fallback when neither prefabPath nor imagePath is configured: the image loads
                // from the web URL at native size.
                _guajianImg.gameObject.SetActive(true);
                _guajianImg.ImgUrl = woreItemData.webPic;
                _guajianImg.imgSizeType = ImageSizeType.NativeSize;
            }
        }

        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            _isReconnect = isReconnect;
            UpdateMyPlayer();
        }

        public void UpdateMyPlayer()
        {
            // Marks this panel as the local player's and sets the inherited BG_OFFSET_NORMAL to
            // 142.
            isMyHead = true;
            BG_OFFSET_NORMAL = 142;
            _userAvatarInfo.localScale = Vector3.one;

            // Title number is the stored titleNameNum plus one.
            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1,1, UserData.Instance.userName);
            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);
            DecorationRewardData rewardData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3,out rewardData);
            LoadItemPicFromLocalOrWebForLobby(rewardData);
            // Outside reconnects thisSeatId is left unchanged here; SetMySeatInfo or
            // UpdateMyPlayerDecoratin assign mySeatId.
            if(_isReconnect)
            {
                thisSeatId = MonoSingleton<GoFastChipManager>.Instance.mySeatId;
            }
            
            // The pendant for the local player comes from DecorationMgr's self data rather than
            // SetGuajian.
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        public void UpdateMyPlayerDecoratin()
        {
            DecorationRewardData rewardData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3,out rewardData);
            LoadItemPicFromLocalOrWebForLobby(rewardData);
            // Seat id is set before SetDecoration_Bubble, which maps it to a seat position.
            thisSeatId = MonoSingleton<GoFastChipManager>.Instance.mySeatId;
            SetDecoration_Bubble();
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
        }

        public IEnumerator ResetPlayerTCoinCoroutine(long tcoin,bool isSelf = false)
        {
            // Waits one frame before writing the gold value; unlike NewUpdatePlayerNormalGold it
            // neither rescales, stores chip nor sends UpdateSelfGold.
            yield return null;
            UpdatePlayerNormalGold(tcoin, isSelf);
        }

        public void SetMySeatInfo()
        {
            thisSeatId = MonoSingleton<GoFastChipManager>.Instance.mySeatId;
            SetDecoration_Bubble();
            SetSeatPosition();
            
        }

        /// <summary>
        /// 玩家头像点击
        /// </summary>
        public void PlayerHeadFunc(Button btn)
        {
            // Ignored until a seat is stored, and again after ClearPlayerData.
            if (thisSeatInfo == null)
            {
                return;
            }
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
            // Publishes the seat to the manager first; the user, glory and decoration data below
            // are then read back from that shared reference.
            MonoSingleton<GoFastChipManager>.Instance.pdkShowSeatInfo = thisSeatInfo;
            var userInfo = new UserProfileUserInfo();
            userInfo.user_info = MonoSingleton<GoFastChipManager>.Instance.pdkShowSeatInfo.user_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = userInfo;
            var gloryInfo = new UserProfileGloryInfo();
            gloryInfo.glory_info = MonoSingleton<GoFastChipManager>.Instance.pdkShowSeatInfo.glory_info;
            Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = gloryInfo;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<GoFastChipManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<GoFastChipManager>.Instance.pdkShowSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
            Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }

        /// <summary>
        /// pdk关闭头像后把对象引用赋空
        /// </summary>
        public void ClearPlayerData()
        {
            // Called on MatchPlayerCoinSet2109; clicks are ignored and chip stops being stored
            // until SetPlayerNormalInfo runs again.
            thisSeatInfo = null;

        }

        #region playerChat
        /// <summary>
        /// 设置对应出牌位置fx父物体
        /// </summary>
        public void SetSeatPosition()
        {
            int seatPosition = MonoSingleton<GoFastChipManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            Debug.LogWarning(seatPosition.ToString() + "-----seatId----->>" + thisSeatId.ToString() + "pos" + _goldFlyFxParent.transform.position.ToString());
            // The same _goldFlyFxParent serves as both the fly-effect parent and its destination
            // for this seat position.
            GoFastChipTableFxCtrl.Instance.SetDicFlyParent(seatPosition, _goldFlyFxParent);
            GoFastChipTableFxCtrl.Instance.SetDicFlyDest(seatPosition, _goldFlyFxParent);
        }

        private void PlayerChat_Handler(object data)
        {
            // The cast throws InvalidCastException if the event carries anything other than
            // PlayChatData.
            PlayChatData pdkChatData = (PlayChatData)data;
            if (pdkChatData.chatSeatId == thisSeatId)
            {
                // The bubble plays for any matching seat; the voice only when a gender branch
                // below yields text.
                chatCom.PlayerChat(pdkChatData);
                string chatText = null;
                // Picks the gender stored for this seat's side; an unmatched seat leaves chatText
                // null, so no voice plays.
                if (thisSeatId == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
                {
                    chatText = TableVoiceHelper.Chat(MonoSingleton<GoFastChipManager>.Instance.myGender, pdkChatData);
                }
                else if (thisSeatId == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
                {
                    chatText = TableVoiceHelper.Chat(MonoSingleton<GoFastChipManager>.Instance.leftGender, pdkChatData);
                }
                else if (thisSeatId == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
                {
                    chatText = TableVoiceHelper.Chat(MonoSingleton<GoFastChipManager>.Instance.rightGender, pdkChatData);
                }
                else if (thisSeatId == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
                {
                    chatText = TableVoiceHelper.Chat(MonoSingleton<GoFastChipManager>.Instance.oppositeGender, pdkChatData);
                }
                if (chatText != null)
                {
                    chatCom.PlayChatVoice(chatText);
                }
            }
        }

        private void ShareTableTip_Handler(int type)
        {
            if (shareTableCom != null)
            {
                // Type 0 matches the sharing user's fromUserId, type 1 matches tryUserId; other
                // types do nothing.
                if (type == 0)
                {
                    if (thisUserId == MonoSingleton<TableManager>.Instance.tableShareWndResult.fromUserId)
                    {
                        shareTableCom.ShowTipCom();
                    }
                }
                else if (type == 1)
                {
                    if (thisUserId == MonoSingleton<TableManager>.Instance.useOtherShareBgResult.tryUserId)
                    {
                        shareTableCom.ShowThankTip();
                    }
                }
            }
        }


        /// <summary>
        /// Sets both ids used for event matching without redrawing anything.
        /// </summary>
        public void SetPlayerDataInfo(int userId, int seatId)
        {
            thisSeatId = seatId;
            thisUserId = userId;
        }
        #endregion

        //获取桌子上玩家的形象id
        private int GetSeatRoleId()
        {
            // Returns 0 for the opposite seat or any id matching none of the three branches.
            int seatId = 0;

            if (thisSeatId == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
            {
                seatId = MonoSingleton<GoFastChipManager>.Instance.GetLeftAvatarID();
            }
            else if(thisSeatId == MonoSingleton<GoFastChipManager>.Instance.rightSeatId)
            {
                seatId = MonoSingleton<GoFastChipManager>.Instance.GetRightAvatarID();
            }else if(thisSeatId == MonoSingleton<GoFastChipManager>.Instance.mySeatId)
            {
                seatId = UserData.Instance.currAvatar;
            }
            return seatId;
            
        }

        protected void SetDecoration_Bubble()
        {
            // The bubble decoration follows whatever thisSeatId holds when this runs.
            chatCom.SetDecorationInTable_Bubble(MonoSingleton<GoFastChipManager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
        }

        public void ChangeAiHeadShow(bool showAi)
        {
            // Shows or hides the AI head object.
            _aiHeadGo.SetActive(showAi);
        }
    }
}
