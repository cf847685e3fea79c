using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

namespace DDZ.UI
{
	public class TableRunPlayerInfo : TableRunHeadBase
	{
        Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);
        DDZ.Table.TableSeat thisSeatInfo;
        bool isMyHead;
        int thisSeatId;
        int thisUserId;

        Vector3 BombCountPos;
        float showDesignationTime = 0;
        Sequence seq;
        //是否在房间掉线重连
        bool _isReconnect = false;
        private bool isSelfShowDesiAni = false;

        Tween _chatTween;

        protected override void Awake()
        {
            base.Awake();
            Init();
            RegisterEvent();
        }

        void OnDestroy()
        {
            base.OnDestroy();
            UnregisterEvent();
        }

        void Init()
        {
            GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc);
            Reset();
            BombCountPos = this._bombJiesuan.localPosition;
        }

        void RegisterEvent()
        {
            EventCenter.Instance.Register(EventEnum.ClearPlayerTableData, ClearPlayerData);
            EventCenter.Instance.Register(EventEnum.BombChargeShowEvent, BombJiesuan);
            EventCenter.Instance.Register(EventEnum.UpdateClientWalletInfoEvent, ChongzhiJiesuan);
            EventCenter.Instance.Register(EventEnum.OpponentChatEffect, PlayerChat_Handler);
            EventCenter.Instance.Register(EventEnum.ShareTableTipEnum, ShareTableTip_Handler);
            EventCenter.Instance.Register(EventEnum.UpdateSelfWalletInfoEvent, UpdateMyChipInfo);
        }

        void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(EventEnum.ClearPlayerTableData, ClearPlayerData);
            EventCenter.Instance.Unregister(EventEnum.BombChargeShowEvent, BombJiesuan);
            EventCenter.Instance.Unregister(EventEnum.UpdateClientWalletInfoEvent, ChongzhiJiesuan);
            EventCenter.Instance.Unregister(EventEnum.OpponentChatEffect, PlayerChat_Handler);
            EventCenter.Instance.Unregister(EventEnum.ShareTableTipEnum, ShareTableTip_Handler);
            EventCenter.Instance.Unregister(EventEnum.UpdateSelfWalletInfoEvent, UpdateMyChipInfo);
        }

        void UpdateMyChipInfo()
        {
            if (isMyHead)
            {
                SetPlayerGold(UserData.Instance.tableChip + UserData.Instance.chip, true);
            }
        }

        public void SetPlayerNormalInfo(DDZ.Table.TableSeat seat, Transform parent, Vector3 pos, bool isSelf = false)
        {
            thisSeatInfo = seat;
            Reset();
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                MonoSingleton<PaodekuaiManager>.Instance.canShowDesignationAni = false;
            }

            //底部头像特殊处理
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

            var mySeat = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.mySeatId];
            var left = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId];
            var right = MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId];
            var isPlayerFull = mySeat.uid > 0 && left.uid > 0 && right.uid > 0;

            if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && seat.user_info.designation != null
                && seat.user_info.designation.pic != null && isPlayerFull
                && parent != null && MonoSingleton<PaodekuaiManager>.Instance.canShowDesignationAni)
            {
                Vector3 boardPos = pos;
                Vector3 headPos = pos;
                if (seat == mySeat)
                {
                    float posx = parent.localPosition.x / 2;
                    boardPos = new Vector3(-posx, pos.y + 300f, pos.z);
                }
                else if (seat == right)//右边玩家
                {
                    boardPos = pos + new Vector3(-200, -8, 0);
                    headPos = pos + new Vector3(0, -41, 0);
                }
                else if (seat == left)
                {
                    boardPos = pos + new Vector3(200, -8, 0);
                    headPos = pos + new Vector3(0, -41, 0);
                }

                MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, boardPos, headPos, seat.user_info, this._userAvatarInfo);
            }

            UpdateTitle(seat.titleGrade, 0.8f, seat.name);
            SetPlayerGold(seat.buyinChip);
            UpdateUserAvatar(seat.purl, seat.headKindId);

            if (seat == MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.leftSeatId])
            {
                thisSeatId = MonoSingleton<PaodekuaiManager>.Instance.leftSeatId;
            }
            else if (seat == MonoSingleton<PaodekuaiManager>.Instance.tableseatDict[MonoSingleton<PaodekuaiManager>.Instance.rightSeatId])
            {
                thisSeatId = MonoSingleton<PaodekuaiManager>.Instance.rightSeatId;
            }

            WoreItemData data = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<PaodekuaiManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
            DecorationRewardData rD = new DecorationRewardData();
            if (data != null)
            {
                rD.kindId = data.kindId.ToString();
                rD.picUrl = data.webPic;
                rD.pic_dynamic_v2 = data.pic_dynamic_v2;
                LoadItemPicFromLocalOrWebForLobby(rD);
            }
            SetDecoration_Bubble();
            SetSeatPosition();

            SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<PaodekuaiManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant));
        }

        public void SetGuajian(WoreItemData woreItemData)
        {
            if (woreItemData == null)
            {
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(this._guajianImg.transform);
                this._guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                return;
            }

            var itemTrans = this._guajianImg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(itemTrans);

            var canvas = base.gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
            var com = itemTrans.gameObject.TryAddComponent<Canvas>();
            itemTrans.gameObject.SetActiveEx(true);
            com.pixelPerfect = false;
            com.overrideSorting = true;
            com.sortingOrder = canvas + 4;

            string path = string.Format("item:{0}", woreItemData?.kindId);
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string prefab, new string[] { path, "prefabPath" }))
            {
                this._guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(canvas, itemTrans, Convert.ToInt32(woreItemData.kindId), prefab);
                return;
            }
            else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string icon, new string[] { path, "imagePath" }))
            {
                GameCommon.LoadRawImage(this._guajianImg.GetComponent<RawImage>(), icon, ImageSizeType.NativeSize);
                return;
            }

            this._guajianImg.gameObject.SetActive(true);
            this._guajianImg.ImgUrl = woreItemData.webPic;
            this._guajianImg.imgSizeType = ImageSizeType.NativeSize;
        }

        public void SetMyPlayerNormalInfo(bool isReconnect = false)
        {
            _isReconnect = isReconnect;
            UpdateMyPlayer();
        }

        public void UpdateMyPlayer()
        {
            isMyHead = true;
            BG_OFFSET_NORMAL = 142;
            _normalInfo.localScale = Vector3.one;
            _userAvatarInfo.localScale = Vector3.one;
            UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1f, UserData.Instance.userName);
            SetPlayerGold(UserData.Instance.chip + UserData.Instance.tableChip, true);
            UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);

            DecorationRewardData rD;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out rD);
            LoadItemPicFromLocalOrWebForLobby(rD);

            if (_isReconnect)
            {
                thisSeatId = MonoSingleton<PaodekuaiManager>.Instance.mySeatId;
            }

            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(this._guajianImg);
        }

        public void UpdateMyPlayerDecoratin()
        {
            DecorationRewardData rD;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out rD);
            LoadItemPicFromLocalOrWebForLobby(rD);

            thisSeatId = MonoSingleton<PaodekuaiManager>.Instance.mySeatId;
            SetDecoration_Bubble();

            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(this._guajianImg);
        }

        public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
        {
            SetPlayerGold(tcoin, isSelf);
        }

        public void SetPlayerGold(long tcoin, bool isSelf = false)
        {
            if (thisSeatInfo != null)
            {
                thisSeatInfo.buyinChip = tcoin;
            }
            UpdatePlayerNormalGold(tcoin, isSelf);
        }

        public void SetMySeatInfo()
        {
            thisSeatId = MonoSingleton<PaodekuaiManager>.Instance.mySeatId;
            SetDecoration_Bubble();
            SetSeatPosition();
        }

        public void BombJiesuan()
        {
            if (PDKBombChargeMgr.Instance.bombChargeInfos[thisSeatId - 1].trueDelta == 0)
            {
                return;
            }
            this._bombJiesuan.gameObject.SetActive(true);
            if (PDKBombChargeMgr.Instance.bombChargeInfos[thisSeatId - 1].trueDelta > 0)
            {
                _bombWin.gameObject.SetActive(true);
                _bombLose.gameObject.SetActive(false);
                _bombCount.text = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStrStore(PDKBombChargeMgr.Instance.bombChargeInfos[thisSeatId - 1].trueDelta));
            }
            else
            {
                _bombWin.gameObject.SetActive(false);
                _bombLose.gameObject.SetActive(true);
                _bombCount.text = GameCommon.ConvertLongNum2DisplayStrStore(PDKBombChargeMgr.Instance.bombChargeInfos[thisSeatId - 1].trueDelta);
            }
            _bombCount.color = new Color(1, 1, 1, 1);

            SetPlayerGold(PDKBombChargeMgr.Instance.bombChargeInfos[thisSeatId - 1].final, thisSeatId == MonoSingleton<PaodekuaiManager>.Instance.mySeatId);
            StartCoroutine(BombJiesuanClose());
        }

        IEnumerator BombJiesuanClose()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1);
            _bombJiesuan.localPosition = new Vector3(_bombJiesuan.localPosition.x, BombCountPos.y, _bombJiesuan.localPosition.z);
            _bombJiesuan.DOLocalMoveY((BombCountPos.y + 2f), 0.2f).onComplete += () =>
            {
                _bombJiesuan.localPosition = BombCountPos;
                this._bombJiesuan.gameObject.SetActive(false);
            };
            _bombCount.DOColor(new Color(1, 1, 1, 0), 0.2f);
        }

        void ChongzhiJiesuan(int seatId)
        {
            if (seatId == thisSeatId)
            {
                SetPlayerGold(MonoSingleton<PaodekuaiManager>.Instance.BombChargeEndCoin[seatId], thisSeatId == MonoSingleton<PaodekuaiManager>.Instance.mySeatId);
            }
        }

        public void PlayerHeadFunc(Button btn)
        {
            if (thisSeatInfo == null) return;
            PersonalInfoMgr.Instance.tableCheckPlayerSeatId = thisSeatId;
            MonoSingleton<PaodekuaiManager>.Instance.pdkShowSeatInfo = thisSeatInfo;

            PersonalInfo.UserProfileUserInfo up = new PersonalInfo.UserProfileUserInfo();
            up.user_info = MonoSingleton<PaodekuaiManager>.Instance.pdkShowSeatInfo.user_info;
            PersonalInfoMgr.Instance.tableCheckUserInfo = up;

            PersonalInfo.UserProfileGloryInfo profileGloryInfo = new PersonalInfo.UserProfileGloryInfo();
            profileGloryInfo.glory_info = MonoSingleton<PaodekuaiManager>.Instance.pdkShowSeatInfo.glory_info;
            PersonalInfoMgr.Instance.tableCheckGloryInfo = profileGloryInfo;
            Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<PaodekuaiManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);

            //处理装饰
            Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<PaodekuaiManager>.Instance.pdkShowSeatInfo.decoration, PersonalInfoMgr.Instance.RealTimeDicWoreDecorationTab);

            PersonalInfoMgr.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
        }

        public void ClearPlayerData()
        {
            thisSeatInfo = null;
        }

        public void JudgeJiabeiFunc(int multi)
        {
            if (multi == 2)
            {
                _jiabei.SetTransActive(true);
                _superJiabei.SetTransActive(false);
            }
            else
            {
                _jiabei.SetTransActive(false);
                _superJiabei.SetTransActive(false);
            }
        }

        //聊天
        void PlayerChat_Handler(object data)
        {
#if UNITY_EDITOR
            Debug.Log("TableRunPlayerInfo -- seatId = " + thisSeatId);
#endif
            PlayChatData chatData = (PlayChatData)data;

            if (chatData.chatSeatId == thisSeatId)
            {
                chatCom.PlayerChat(chatData);

                string soundPath = null;
                if (thisSeatId == MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
                {
                    soundPath = TableVoiceHelper.Chat(MonoSingleton<PaodekuaiManager>.Instance.myGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<PaodekuaiManager>.Instance.leftSeatId)
                {
                    soundPath = TableVoiceHelper.Chat(MonoSingleton<PaodekuaiManager>.Instance.leftGender, chatData);
                }
                else if (thisSeatId == MonoSingleton<PaodekuaiManager>.Instance.rightSeatId)
                {
                    soundPath = TableVoiceHelper.Chat(MonoSingleton<PaodekuaiManager>.Instance.rightGender, chatData);
                }

                if (soundPath != null)
                {
                    chatCom.PlayChatVoice(soundPath);
                }
            }
        }

        private void ShareTableTip_Handler(int type)
        {
            if (shareTableCom != null)
            {
                if (type == 0)
                {
                    if (thisUserId == MonoSingleton<TableManager>.Instance.tableShareWndResult.fromUserId)
                    {
#if UNITY_EDITOR
                        Debug.Log("ShareTableTip_Handler fromUserId  position " + thisSeatId);
#endif
                        shareTableCom.ShowTipCom();
                    }
                }
                else if(type == 1)
                {
                    if (thisUserId == MonoSingleton<TableManager>.Instance.useOtherShareBgResult.tryUserId)
                    {
                        shareTableCom.ShowThankTip();
                    }
                }
            }
        }

        public void SetPlayerDataInfo(int userId, int seatId)
        {
            thisSeatId = seatId;
            thisUserId = userId;
        }

        private int GetSeatRoleId()
        {
            int tempRoleId = 0;
            if (thisSeatId == MonoSingleton<PaodekuaiManager>.Instance.leftSeatId)
            {
                tempRoleId = MonoSingleton<PaodekuaiManager>.Instance.GetLeftAvatarID();
            }
            else if (thisSeatId == MonoSingleton<PaodekuaiManager>.Instance.rightSeatId)
            {
                tempRoleId = MonoSingleton<PaodekuaiManager>.Instance.GetRightAvatarID();
            }
            else if (thisSeatId == MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
            {
                tempRoleId = UserData.Instance.currAvatar;
            }

            return tempRoleId;
        }

        protected void SetDecoration_Bubble()
        {
            chatCom.SetDecorationInTable_Bubble(MonoSingleton<PaodekuaiManager>.Instance.SeatIdToIntSeatPosition(this.thisSeatId));
        }

        public void SetSeatPosition()
        {
            var seatPos = MonoSingleton<PaodekuaiManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
            Debug.LogWarning(seatPos.ToString() + "-----seatId----->>" + thisSeatId.ToString() + "pos" + this._goldFlyFxParent.transform.position.ToString());
            PDKTableFxCtrl.Instance.SetDicResultGoldFlyParent(seatPos, this._goldFlyFxParent);
            PDKTableFxCtrl.Instance.SetDicResultGoldFlyDest(seatPos, this._goldFlyFxParent);
        }

        public void ChangeAiHeadShow(bool showAi)
        {
            _aiHeadGo.SetActive(showAi);
        }

    }
}
