/*
 * Adds the per-player behaviour for a four-seat table on top of the head panel base. Awake runs
 * the base setup, registers the head click and resets the panel, then subscribes to chat and
 * share-tip events until OnDestroy. Callers first store the user and seat through
 * SetPlayerDataInfo or SetMySeatInfo. Then SetPlayerNormalInfo fills the panel from a TableSeat,
 * and UpdateMyPlayer fills it from the owner's own UserData. thisSeatId is the key every other
 * step uses: it filters chat events, picks the voice gender, and is turned into a seat position
 * for decorations, chat bubbles and gold-fly targets.
 */
using System;
using DDZ.PersonalInfo;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using HybridCLR;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
public class DDZGuanEggHeadPlayerInfo : DDZGuanEggHeadBase
{
    /// <summary>
    /// Set by SetPlayerDataInfo and overwritten by SetPlayerNormalInfo, UpdateMyPlayerDecoratin and
    /// SetMySeatInfo. Every seat-position lookup in this class reads it.
    /// </summary>
    private int thisSeatId;
    private int thisUserId;
    /// <summary>
    /// Stays null until SetPlayerNormalInfo runs. PlayerHeadFunc does nothing while it is null, and
    /// SetPlayerGold then updates only the display.
    /// </summary>
    private TableSeat thisSeatInfo;

    // 称号动画相关start
    private float showDesignationTime; // 称号动画的显示时长
    private Sequence seq;
    private bool isSelfShowDesiAni = false; // 是否播放过自己的称号动画
    // 称号动画相关end

    Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);

    /// <summary>
    /// Base Awake runs first so the references used by Init and Reset are already resolved.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Init();
        OnAddListener();
    }

    /// <summary>
    /// Unregisters the same handler delegates that Awake registered, so destroyed heads stop
    /// getting table events.
    /// </summary>
    void OnDestroy()
    {
        OnRemoveListener();
    }

    private void Init()
    {
        this._playerInfoBtn.RegisterButtonClickEvent(PlayerHeadFunc);
        Reset();
    }

    private void OnAddListener()
    {
        EventCenter.Instance.Register(EventType.DDZGuagEGai_PlayerChat, this.PlayerChat_Handler);
        EventCenter.Instance.Register(EventType.DDZGuagEGai_ShareTableTip, this.ShareTableTip_Handler);
    }

    private void OnRemoveListener()
    {
        EventCenter.Instance.Unregister(EventType.DDZGuagEGai_PlayerChat, this.PlayerChat_Handler);
        EventCenter.Instance.Unregister(EventType.DDZGuagEGai_ShareTableTip, this.ShareTableTip_Handler);
    }

    /// <summary>
    /// Every head receives each chat event. Only the head whose seat matches chatSeatId shows it.
    /// </summary>
    private void PlayerChat_Handler(object data)
    {
        PlayChatData chatData = (PlayChatData)data;
        if (chatData.chatSeatId == this.thisSeatId)
        {
            chatCom.PlayerChat(chatData);
            string path = null;
            // The speaker's gender is looked up by matching the seat against the manager's four
            // seat ids. If none matches, path stays null and no voice plays.
            if (thisSeatId == MonoSingleton<DDZGuanEggManager>.Instance.mySeatId)
            {
                path = TableVoiceHelper.Chat(MonoSingleton<DDZGuanEggManager>.Instance.myGender, chatData);
            }
            else if (thisSeatId == MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId)
            {
                path = TableVoiceHelper.Chat(MonoSingleton<DDZGuanEggManager>.Instance.leftGender, chatData);
            }
            else if (thisSeatId == MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId)
            {
                path = TableVoiceHelper.Chat(MonoSingleton<DDZGuanEggManager>.Instance.rightGender, chatData);
            }
            else if (thisSeatId == MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
            {
                path = TableVoiceHelper.Chat(MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender, chatData);
            }

            if (path != null)
            {
                chatCom.PlayChatVoice(path);
            }
        }
    }

    /// <summary>
    /// Type 0 shows the tip on the head whose user equals the share window result's fromUserId.
    /// Type 1 shows the thank-you tip on the head whose user equals tryUserId. Other types do
    /// nothing.
    /// </summary>
    private void ShareTableTip_Handler(int type)
    {
        if (this.shareTableCom != null)
        {
            if (type == 0)
            {
                if (this.thisUserId == MonoSingleton<TableManager>.Instance.tableShareWndResult.fromUserId)
                {
                    shareTableCom.ShowTipCom();
                }
            }
            else if (type == 1)
            {
                if (this.thisUserId == MonoSingleton<TableManager>.Instance.useOtherShareBgResult.tryUserId)
                {
                    shareTableCom.ShowThankTip();
                }
            }
        }
    }



    /// <summary>
    /// 设置头像静态数据
    /// </summary>
    public void SetPlayerDataInfo(int userId, int seatId)
    {
        // Only stores the ids. Nothing on screen changes until one of the fill methods runs.
        this.thisSeatId = seatId;
        this.thisUserId = userId;
    }

    /// <summary>
    /// 设置玩家基础信息
    /// </summary>
    /// <param name="seat">座位信息</param>
    /// <param name="isSelf">是否是自己</param>
    public void SetPlayerNormalInfo(TableSeat seat, Transform parent, Vector3 pos, bool isSelf = false)
    {
        thisSeatInfo = seat;
        // Reset zeroes all scales first, so the lines after it must set each visible part's scale
        // again.
        Reset();

        //重连时设置为不显示动画
        if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
        {
            // Clears the manager's shared flag, so after a reconnect no head plays the title
            // animation until something sets the flag again.
            MonoSingleton<DDZGuanEggManager>.Instance.canShowDesignationAni = false;
        }

        // The owner's head is shown at full size and the others at 0.8.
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

        _goldInfo.localScale = Vector3.one;

        //1.判断是不是满桌
        var playerInfo0 = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.mySeatId];
        var playerInfo1 = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId];
        var playerInfo2 = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId];;
        var playerInfo3 = MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId];

        // The table counts as full only when all four seats, looked up through the manager's seat
        // ids, have a uid above zero.
        bool isFullTable = playerInfo0.uid > 0 && playerInfo1.uid > 0 && playerInfo2.uid > 0 && playerInfo3.uid > 0;

        //头像称号动画
         //2.当前处于非断线重连期间
        //3.当前座位包含了称号
        //5.当前是满桌状态
        if ((!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect()) &&
            seat.user_info.designation != null && seat.user_info.designation.pic != null &&
            isFullTable
            && parent != null
            && MonoSingleton<DDZGuanEggManager>.Instance.canShowDesignationAni)
        {
            var designationViewStartPos = pos;
            var designationViewEndPos = pos;
            // Own seat: starts 300 above pos, at x = -(parent x / 2), and ends at pos. The right
            // and opposite seats start 200 left of pos, the left seat 200 right, and each ends at
            // pos shifted down by 41.
            if (seat == playerInfo0)
            {
                var any = parent.localPosition.x / 2;
                designationViewStartPos = new Vector3(-any, pos.y + 300, pos.z);
            }
            else if (seat == playerInfo3)
            {
                designationViewStartPos = pos + new Vector3(-200,-41 ,0);
                designationViewEndPos = pos + new Vector3(0,-41 ,0);
            }
            else if (seat == playerInfo2)
            {
                designationViewStartPos = pos + new Vector3(-200, -41 ,0);
                designationViewEndPos = pos + new Vector3(0,-41 ,0);
            }
            else if (seat == playerInfo1)
            {
                designationViewStartPos = pos + new Vector3(200,-41 ,0);
                designationViewEndPos = pos + new Vector3(0,-41 ,0);
            }

            MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent,designationViewStartPos, designationViewEndPos ,thisSeatInfo.user_info, _userAvatarInfo);
        }

        //称号
            UpdateTitle(seat.titleGrade, seat.uid == UserData.Instance.userId ? 1f : 0.85f, seat.name);

            // Gold is set here only for other players. The owner's gold comes from UpdateMyPlayer
            // as chip plus tableChip.
            if (seat.uid != UserData.Instance.userId)
            {
                SetPlayerGold(seat.buyinChip, seat.uid == UserData.Instance.userId);
            }
            UpdateUserAvatar(seat.purl, seat.headKindId);

        JudgeJiabeiFunc(seat.@double);
        // Re-derives thisSeatId for the left, right and opposite seats and registers their
        // gold-fly targets. For the owner's seat, thisSeatId stays as it was set before.
        if (seat == MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId])
        {
            thisSeatId = MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId;
            SetGlodFlyTrans();
        }
        else if (seat == MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId])
        {
            thisSeatId = MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId;
            SetGlodFlyTrans();
        }
        else if (seat == MonoSingleton<DDZGuanEggManager>.Instance.tableseatDict[MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId])
        {
            thisSeatId = MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId;
            SetGlodFlyTrans();
        }
        // The head frame is looked up by seat position. When nothing is worn, the current frame is
        // left unchanged.
        var localHead = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<DDZGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
        var rewardData =new DecorationRewardData();
        if (localHead != null)
        {
            rewardData.kindId = localHead.kindId.ToString();
            rewardData.picUrl = localHead.webPic;
            rewardData.pic_dynamic_v2 = localHead.pic_dynamic_v2;
            LoadItemPicFromLocalOrWebForLobby(rewardData);
        }
        
        SetDecoration_Bubble();
        // The pendant lookup can return null, in which case SetGuajian hides the pendant.
        SetGuajian(Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<DDZGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId),DecorationType.Pendant));
    }

    public void SetGuajian(WoreItemData woreItemData)
    {
        // Resets the pendant to opaque. Each branch below then decides whether it stays visible.
        _guajianImg.GetComponent<Graphic>().color = Color.white;
        if (woreItemData == null)
        {
            // With no pendant, effects are cleared and the image is made fully transparent instead
            // of disabled.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
            _guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
            return;
		}

		Transform transform = _guajianImg.transform;
		MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(transform);//清除所有的特效
		// Requires a UICanvasLayer above this head that has a Canvas. Its sorting order is the
		// base for the pendant's own canvas.
		int canvasSortingOrder = this.gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
		Canvas canvas = transform.gameObject.TryAddComponent<Canvas>();
		transform.gameObject.SetActiveEx(true);
		canvas.pixelPerfect = false;
		canvas.overrideSorting = true;
		// The nested canvas overrides sorting and draws 4 orders above the layer, so the pendant
		// renders over the head.
		canvas.sortingOrder = canvasSortingOrder + 4;
		string key = string.Format("item:{0}", woreItemData?.kindId);
		// Precedence: a configured prefab effect comes first, with the image made transparent. A
		// configured local image comes second. The web picture is the last fallback.
		if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string effectPath, key, "prefabPath"))
		{
			_guajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
			MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(canvasSortingOrder, transform, Convert.ToInt32(woreItemData.kindId), effectPath);
			return;
		}

		if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string originalImgPath, key, "imagePath"))
		{
			_guajianImg.GetComponent<RawImage>().LoadRawImage(originalImgPath, ImageSizeType.NativeSize);
			return;
		}

		_guajianImg.ImgUrl = woreItemData.webPic;
		_guajianImg.imgSizeType = ImageSizeType.NativeSize;
		_guajianImg.gameObject.SetActive(true);
	}

    public void SetMyPlayerNormalInfo(bool isReconnect = false)
    {
        UpdateMyPlayer();
    }

    public void UpdateMyPlayer()
    {

        _normalInfo.localScale = Vector3.one;
        _userAvatarInfo.localScale = Vector3.one;

        //称号
        UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1f, UserData.Instance.userName);

        // The owner's gold is the sum of chip and tableChip.
        SetPlayerGold(UserData.Instance.chip + UserData.Instance.tableChip, true);

        UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);

		DecorationRewardData rewardData;
		// SetSelfDecorationShow fills rewardData through its out parameter, and that value goes
		// straight into the frame loader.
		Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out rewardData);
		LoadItemPicFromLocalOrWebForLobby(rewardData);

		Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
	}

	public void UpdateMyPlayerDecoratin()
	{
		DecorationRewardData rewardData;
		Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out rewardData);
		LoadItemPicFromLocalOrWebForLobby(rewardData);

		// Sets the owner's seat before SetDecoration_Bubble, which reads thisSeatId.
		thisSeatId = MonoSingleton<DDZGuanEggManager>.Instance.mySeatId;
		SetDecoration_Bubble();

		Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
	}

	public void JiesuanUpdateTitle(int title, string userName = "")
    {
        UpdateTitle(title, 1f, userName);
    }

    public void SetMySeatInfo()
    {
        // Must be set before both calls below, since each converts thisSeatId to a seat position.
        thisSeatId = MonoSingleton<DDZGuanEggManager>.Instance.mySeatId;
        SetGlodFlyTrans();
        SetDecoration_Bubble();
    }

    #region 玩家详情数据
    public void PlayerHeadFunc(Button btn)
    {
        // The head click does nothing until a seat has been set through SetPlayerNormalInfo.
        if (thisSeatInfo == null)
            return;

        // Fills PersonalInfoMgr's table-check fields and the decoration dictionary from the
        // clicked seat, then opens the window for that seat's uid.
        Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;

        MonoSingleton<DDZGuanEggManager>.Instance.showSeatInfo = thisSeatInfo;

        DDZ.PersonalInfo.UserProfileUserInfo profileUserInfo = new DDZ.PersonalInfo.UserProfileUserInfo();
        profileUserInfo.user_info = MonoSingleton<DDZGuanEggManager>.Instance.showSeatInfo.user_info;
        Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = profileUserInfo;
        DDZ.PersonalInfo.UserProfileGloryInfo profileGloryInfo = new DDZ.PersonalInfo.UserProfileGloryInfo();

        profileGloryInfo.glory_info = MonoSingleton<DDZGuanEggManager>.Instance.showSeatInfo.glory_info;
        Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = profileGloryInfo;
        Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition =
            MonoSingleton<DDZGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
        Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(
            MonoSingleton<DDZGuanEggManager>.Instance.showSeatInfo.decoration,
            Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
        Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
    }
    #endregion
    #region 加倍状态
    public void JudgeJiabeiFunc(int multi)
    {
        // 2 shows the normal double marker, 4 shows the super double marker, and any other value
        // (for example 0 or 1) hides both.
        switch (multi)
        {
            case 2:
                _jiabei.SetTransActive(true);
                _superJiabei.SetTransActive(false);
                break;
            case 4:
                _jiabei.SetTransActive(false);
                _superJiabei.SetTransActive(true);
                break;
            default:
                _jiabei.SetTransActive(false);
                _superJiabei.SetTransActive(false);
                break;
        }
    }
    #endregion

    #region 通用方法
    #region 金币部分
    public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
    {
        SetPlayerGold(tcoin, isSelf);
    }
    public void SetPlayerGold(long tcoin, bool isSelf = false)
    {
        if (thisSeatInfo != null)
        {
            // Writes the amount back into the seat record so it matches the displayed gold.
            thisSeatInfo.buyinChip = tcoin;
        }
        UpdatePlayerNormalGold(tcoin, isSelf);
    }

    #endregion

    protected void SetDecoration_Bubble()
    {
        chatCom.SetDecorationInTable_Bubble(MonoSingleton<DDZGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
    }
    /// <summary>
    /// Registers this head's gold-fly node as both the fly parent and the fly destination for its
    /// seat position.
    /// </summary>
    private void SetGlodFlyTrans()
    {
        var pos = MonoSingleton<DDZGuanEggManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
        DDZGuanEggTableFxCtrl.Instance.SetDicFlyParent(pos, _goldFlyFxParent);
        DDZGuanEggTableFxCtrl.Instance.SetDicFlyDest(pos, _goldFlyFxParent);
    }

    /// <summary>
    /// 玩家是否处于托管状态（ai托管）
    /// </summary>
    public void ChangeAiHeadShow(bool showAi)
    {
        _aiHeadGo.SetActive(showAi);
    }
    #endregion
}
}
