/*
 * Fills one seat's head panel at the fans-match table with name, title, chips, avatar, head frame,
 * pendant, chat bubble, doubling marks and honor badge, taken from a TableSeat or, for the local
 * player, from UserData. Awake finds the rank node, binds the head button and subscribes to table
 * chat, and OnDestroy kills the tween sequence and unsubscribes. The seat id held in thisSeatId is
 * read later by chat routing, bubble and pendant decorations, gold-fly targets and the head-click
 * profile view, each time mapped to a seat position by FansMatchJDManager.
 */
using System;
using DDZ;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
	public class FansMatchJDHeadPlayerInfo : FansMatchJDHeadBase
	{
		/// <summary>
		/// Scale applied to the info and avatar nodes of the other two players, so their heads show
		/// at 80% of the local player's size.
		/// </summary>
		private Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);

		/// <summary>
		/// Seat id this panel stands for; SetPlayerNormalInfo sets it only for the left and right
		/// seats, so the local seat relies on SetMySeatInfo or UpdateMyPlayerDecoratin to set it.
		/// </summary>
		private int thisSeatId;

		/// <summary>
		/// Seat last passed to SetPlayerNormalInfo; while it is null, head clicks are ignored.
		/// </summary>
		private TableSeat thisSeatInfo;

		private float showDesignationTime;

		private Sequence seq;

		private bool isSelfShowDesiAni;

		/// <summary>
		/// Child node that holds the competition rank label; it is looked up once in Init and shown
		/// by UpdateSystemComRank.
		/// </summary>
		private Transform rankNode;

		protected override void Awake()
		{
			base.Awake();
			Init();
			// Subscribing after Init means the chat handler is only registered once the button and
			// rank node have been wired.
			OnAddListener();
		}

		private void OnDestroy()
		{
			// The null-conditional call covers the case where no sequence was ever created.
			seq?.Kill();
			OnRemoveListener();
		}

		private void Init()
		{
			rankNode = base.transform.Find("SystemCompetitionRank");
			GameCommon.RegisterButtonClickEvent(_playerInfoBtn, PlayerHeadFunc);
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

		/// <summary>
		/// Every head panel receives every chat event, so the seat id check keeps each message on
		/// the speaker's own panel.
		/// </summary>
		private void PlayerChat_Handler(object data)
		{
			PlayChatData playChatData = (PlayChatData)data;
			if (playChatData.chatSeatId == thisSeatId)
			{
				chatCom.PlayerChat(playChatData);
				// The voice clip is chosen by the speaker's gender; if thisSeatId matches none of
				// the three known seats, voice stays null and only the text bubble plays.
				string voice = null;
				if (thisSeatId == MonoSingleton<FansMatchJDManager>.Instance.mySeatId)
				{
					voice = TableVoiceHelper.Chat(MonoSingleton<FansMatchJDManager>.Instance.myGender, playChatData);
				}
				else if (thisSeatId == MonoSingleton<FansMatchJDManager>.Instance.leftSeatId)
				{
					voice = TableVoiceHelper.Chat(MonoSingleton<FansMatchJDManager>.Instance.leftGender, playChatData);
				}
				else if (thisSeatId == MonoSingleton<FansMatchJDManager>.Instance.rightSeatId)
				{
					voice = TableVoiceHelper.Chat(MonoSingleton<FansMatchJDManager>.Instance.rightGender, playChatData);
				}
				if (voice != null)
				{
					chatCom.PlayChatVoice(voice);
				}
			}
		}

		/// <summary>
		/// Rebuilds the panel for a remote seat: reset, size by isSelf, optional designation fly-in
		/// animation, then title, name, chips, avatar, doubling marks, seat binding and
		/// decorations.
		/// </summary>
		public void SetPlayerNormalInfo(TableSeat seat, Transform parent, Vector3 pos, bool isSelf = false)
		{
			thisSeatInfo = seat;
			Reset();
			ClearHonorDesignation();
			// Reconnecting or an anonymous designation mode turns off the shared
			// designation-animation flag on the manager, which affects every panel filled
			// afterwards, not just this one.
			if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
			{
				MonoSingleton<FansMatchJDManager>.Instance.canShowDesignationAni = false;
			}
			if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Designation))
			{
				MonoSingleton<FansMatchJDManager>.Instance.canShowDesignationAni = false;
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
			// Looks up all three seats; the dictionary indexer throws if any of the manager's seat
			// ids is missing from tableseatDict.
			TableSeat tableSeat = MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.mySeatId];
			TableSeat tableSeat2 = MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.leftSeatId];
			TableSeat tableSeat3 = MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.rightSeatId];
			// The designation animation runs only when all three seats are occupied (uid above
			// zero), a parent is given and the manager still allows it.
			if (tableSeat.uid > 0 && tableSeat2.uid > 0 && tableSeat3.uid > 0 && parent != null && MonoSingleton<FansMatchJDManager>.Instance.canShowDesignationAni)
			{
				Vector3 endPos = pos;
				Vector3 endRotPos = pos;
				if (seat == tableSeat)
				{
					// Local seat example: parent at local x 400 gives halfParentX 200, so the
					// animation ends at (-200, pos.y + 300, pos.z).
					float halfParentX = parent.localPosition.x / 2f;
					endPos = new Vector3(0f - halfParentX, pos.y + 300f, pos.z);
				}
				else if (seat == tableSeat3)
				{
					// Right seat example: pos (500, 100, 0) gives endPos (300, 59, 0) and
					// endRotPos (500, 59, 0); the left seat mirrors this with +200 on x.
					endPos = pos + new Vector3(-200f, -41f, 0f);
					endRotPos = pos + new Vector3(0f, -41f, 0f);
				}
				else if (seat == tableSeat2)
				{
					endPos = pos + new Vector3(200f, -41f, 0f);
					endRotPos = pos + new Vector3(0f, -41f, 0f);
				}
				bool isPokerUnionAnchor = HallInfo.Instance.isPokerUnionAnchor;
				bool canApplyHonor = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
				int userHonorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(seat.uid);
				// The honor variant takes priority over the ordinary designation and reveals the
				// honor badge only when its animation callback fires.
				if (isPokerUnionAnchor && canApplyHonor && userHonorType != 0)
				{
					MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni_Honor(parent, endPos, endRotPos, seat.user_info, _userAvatarInfo, userHonorType, delegate
					{
						_honorImg.gameObject.SetActiveEx(true);
					});
				}
				else if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && seat.user_info.designation != null && seat.user_info.designation.pic != null)
				{
					MonoSingleton<DDZTableCardEff>.Instance.ShowDesignationAni(parent, endPos, endRotPos, seat.user_info, _userAvatarInfo);
				}
			}
			// The title is drawn at full scale for the logged-in user and at 0.8 for everyone
			// else.
			UpdateTitle(seat.titleGrade, (seat.uid == UserData.Instance.userId) ? 1f : 0.8f, seat.name);
			// In anonymous mode the name is replaced by a fixed relative-seat label for the right
			// and left seats; other seats keep the name set by UpdateTitle.
			if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
			{
				if (seat == tableSeat3)
				{
					_userNameText.text = "下家";
				}
				else if (seat == tableSeat2)
				{
					_userNameText.text = "上家";
				}
			}
			_goldInfo.localScale = Vector3.one;
			// Chips are redrawn only for other users, so the isSelf argument passed here is always
			// false.
			if (seat.uid != UserData.Instance.userId)
			{
				UpdatePlayerNormalGold(seat.buyinChip, seat.uid == UserData.Instance.userId);
			}
			UpdateUserAvatar(seat.purl, seat.headKindId);
			// The doubling value picks which of the two doubling marks is visible.
			JudgeJiabeiFunc(seat.@double);
			if (seat == MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.leftSeatId])
			{
				thisSeatId = MonoSingleton<FansMatchJDManager>.Instance.leftSeatId;
				SetGlodFlyTrans();
			}
			else if (seat == MonoSingleton<FansMatchJDManager>.Instance.tableseatDict[MonoSingleton<FansMatchJDManager>.Instance.rightSeatId])
			{
				thisSeatId = MonoSingleton<FansMatchJDManager>.Instance.rightSeatId;
				SetGlodFlyTrans();
			}
			// The head frame is looked up by seat position; when the seat has none, the frame
			// image is left as it was after Reset.
			WoreItemData woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<FansMatchJDManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.HeadFrame);
			DecorationRewardData decorationRewardData = new DecorationRewardData();
			if (woreItemData != null)
			{
				decorationRewardData.kindId = woreItemData.kindId.ToString();
				decorationRewardData.picUrl = woreItemData.webPic;
				decorationRewardData.pic_dynamic_v2 = woreItemData.pic_dynamic_v2;
				LoadItemPicFromLocalOrWebForLobby(decorationRewardData);
			}
			SetDecoration_Bubble();
			WoreItemData woreItemData2 = Singleton<DecorationMgr>.Instance.GetWoreItemData(MonoSingleton<FansMatchJDManager>.Instance.SeatIdToIntSeatPosition(thisSeatId), DecorationType.Pendant);
			SetGuajian(woreItemData2);
			SetHonorImg(seat.uid);
		}

		/// <summary>
		/// Shows the pendant worn at this seat: hidden in anonymous mode, cleared and made
		/// transparent when nothing is worn, otherwise loaded from item config as an effect prefab,
		/// a local image or, failing both, a web image.
		/// </summary>
		public void SetGuajian(WoreItemData woreItemData)
		{
			if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
			{
				_guajianImg.gameObject.SetActiveEx(false);
				return;
			}
			if (woreItemData == null)
			{
				MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(_guajianImg.transform);
				_guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
				return;
			}
			Transform targetParentNode = _guajianImg.transform;
			MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(targetParentNode);
			// The pendant gets its own Canvas sorted four above the enclosing layer's canvas, so
			// it draws over the head; this needs a UICanvasLayer above this object that also has a
			// Canvas component.
			int sortingOrder = base.gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
			Canvas canvas = targetParentNode.gameObject.TryAddComponent<Canvas>();
			targetParentNode.gameObject.SetActiveEx(true);
			canvas.pixelPerfect = false;
			canvas.overrideSorting = true;
			canvas.sortingOrder = sortingOrder + 4;
			if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var value, $"item:{woreItemData?.kindId}", "prefabPath"))
			{
				// When an effect prefab is used, the base image is made fully transparent so only
				// the effect shows.
				_guajianImg.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
				MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortingOrder, targetParentNode, Convert.ToInt32(woreItemData.kindId), value);
			}
			else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var value2, $"item:{woreItemData?.kindId}", "imagePath"))
			{
				GameCommon.LoadRawImage(_guajianImg.GetComponent<RawImage>(), value2, ImageSizeType.NativeSize);
			}
			else
			{
				_guajianImg.gameObject.SetActive(value: true);
				_guajianImg.ImgUrl = woreItemData.webPic;
				_guajianImg.imgSizeType = ImageSizeType.NativeSize;
			}
		}

		/// <summary>
		/// Loads the honor badge sprite (type 1 picks one image, any other non-zero type the other)
		/// and shows it only when the honor conditions hold and the table is reconnecting;
		/// otherwise the badge is revealed by the animation callback in SetPlayerNormalInfo.
		/// </summary>
		public void SetHonorImg(int userId)
		{
			bool isPokerUnionAnchor = HallInfo.Instance.isPokerUnionAnchor;
			bool canApplyHonor = Singleton<VillageOfAnchorMgr>.Instance.CanApplyHonorDesignation();
			int userHonorType = Singleton<VillageOfAnchorMgr>.Instance.GetUserHonorType(userId);
			if (isPokerUnionAnchor && canApplyHonor && userHonorType != 0)
			{
				string imgPath = ((userHonorType == 1) ? "UI/Atlas/villageOfAnchor/villageHonor/honor_juji.png" : "UI/Atlas/villageOfAnchor/villageHonor/honor_cishan.png");
				// The sprite is assigned asynchronously and only when loading returns a non-null
				// object.
				MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), delegate(UnityEngine.Object imgSp)
				{
					if (imgSp != null)
					{
						_honorImg.sprite = (Sprite)imgSp;
					}
				});
			}
			_honorImg.gameObject.SetActiveEx(isPokerUnionAnchor && canApplyHonor && userHonorType != 0 && MonoSingleton<TableLogicCtrl>.Instance.IsReconnect());
		}

		public void SetMyPlayerNormalInfo(bool isReconnect = false)
		{
			UpdateMyPlayer();
		}

		/// <summary>
		/// Fills the local player's panel from UserData instead of a TableSeat; the title index is
		/// titleNameNum plus one, and chips are shown only outside score matches, as wallet chips
		/// plus table chips.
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
			UpdateTitle(UserData.Instance.userTitleInfo.titleNameNum + 1, 1f, UserData.Instance.userName);
			if (!MonoSingleton<FansMatchJDManager>.Instance.isMatch_Score)
			{
				UpdatePlayerNormalGold(UserData.Instance.chip + UserData.Instance.tableChip, isSelf: true);
			}
			UpdateUserAvatar(UserData.Instance.purl, UserData.Instance.headKindId);
			Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out var selfDecoration2);
			LoadItemPicFromLocalOrWebForLobby(selfDecoration2);
			Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
			SetHonorImg(UserData.Instance.userId);
			if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
			{
				_guajianImg.gameObject.SetActiveEx(false);
			}
		}

		public void UpdateMyPlayerDecoratin()
		{
			Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out var selfDecoration2);
			LoadItemPicFromLocalOrWebForLobby(selfDecoration2);
			// Binds this panel to the local seat before the bubble decoration, which reads
			// thisSeatId.
			thisSeatId = MonoSingleton<FansMatchJDManager>.Instance.mySeatId;
			SetDecoration_Bubble();
			Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(_guajianImg);
			if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
			{
				_guajianImg.gameObject.SetActiveEx(false);
			}
		}

		public void JiesuanUpdateTitle(int title, string userName = "")
		{
			UpdateTitle(title, 1f, userName);
		}

		public void SetMySeatInfo()
		{
			thisSeatId = MonoSingleton<FansMatchJDManager>.Instance.mySeatId;
			SetGlodFlyTrans();
			SetDecoration_Bubble();
		}

		/// <summary>
		/// Copies the clicked seat's user, glory and decoration data into PersonalInfoMgr before
		/// opening the profile window for that uid.
		/// </summary>
		public void PlayerHeadFunc(Button btn)
		{
			if (thisSeatInfo == null)
			{
				return;
			}
			if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
			{
				MonoSingleton<AnonyMityManager>.Instance.ShowTip_HeadClick();
				return;
			}
			Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatId = thisSeatId;
			MonoSingleton<FansMatchJDManager>.Instance.showSeatInfo = thisSeatInfo;
			DDZ.PersonalInfo.UserProfileUserInfo userProfileUserInfo = new DDZ.PersonalInfo.UserProfileUserInfo();
			userProfileUserInfo.user_info = MonoSingleton<FansMatchJDManager>.Instance.showSeatInfo.user_info;
			Singleton<PersonalInfoMgr>.Instance.tableCheckUserInfo = userProfileUserInfo;
			DDZ.PersonalInfo.UserProfileGloryInfo userProfileGloryInfo = new DDZ.PersonalInfo.UserProfileGloryInfo();
			userProfileGloryInfo.glory_info = MonoSingleton<FansMatchJDManager>.Instance.showSeatInfo.glory_info;
			Singleton<PersonalInfoMgr>.Instance.tableCheckGloryInfo = userProfileGloryInfo;
			Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition = MonoSingleton<FansMatchJDManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
			Singleton<DecorationMgr>.Instance.SetDecorationInfoDic(MonoSingleton<FansMatchJDManager>.Instance.showSeatInfo.decoration, Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab);
			Singleton<PersonalInfoMgr>.Instance.OpenSendMagicInfoWin(thisSeatInfo.uid);
		}

		/// <summary>
		/// Doubling value 2 shows the normal doubling mark, 4 shows the super doubling mark, and
		/// any other value hides both.
		/// </summary>
		public void JudgeJiabeiFunc(int multi)
		{
			if (multi != 2)
			{
				if (multi == 4)
				{
					UnityExtension.SetTransActive(_jiabei, active: false);
					UnityExtension.SetTransActive(_superJiabei, active: true);
				}
				else
				{
					UnityExtension.SetTransActive(_jiabei, active: false);
					UnityExtension.SetTransActive(_superJiabei, active: false);
				}
			}
			else
			{
				UnityExtension.SetTransActive(_jiabei, active: true);
				UnityExtension.SetTransActive(_superJiabei, active: false);
			}
		}

		public void ResetPlayerTCoin(long tcoin, bool isSelf = false)
		{
			UpdatePlayerNormalGold(tcoin, isSelf);
		}

		protected void SetDecoration_Bubble()
		{
			chatCom.SetDecorationInTable_Bubble(MonoSingleton<FansMatchJDManager>.Instance.SeatIdToIntSeatPosition(thisSeatId));
		}

		/// <summary>
		/// Uses the same node as both the parent and the destination of gold-fly effects for this
		/// seat position.
		/// </summary>
		private void SetGlodFlyTrans()
		{
			int seatPosition = MonoSingleton<FansMatchJDManager>.Instance.SeatIdToIntSeatPosition(thisSeatId);
			FansMatchJDTableFxCtrl.Instance.SetDicFlyParent(seatPosition, _goldFlyFxParent);
			FansMatchJDTableFxCtrl.Instance.SetDicFlyDest(seatPosition, _goldFlyFxParent);
		}

		public void ChangeAiHeadShow(bool showAi)
		{
			_aiHeadGo.SetActive(showAi);
		}

		/// <summary>
		/// Shows the rank text (rank and a fixed suffix) and schedules HideRankNode 20 seconds
		/// later by method name, so renaming HideRankNode breaks the hide.
		/// </summary>
		public void UpdateSystemComRank(int rank)
		{
			int hideSeconds = 20;
			rankNode.gameObject.SetActiveEx(true);
			rankNode.Find("text_rank").GetComponent<Text>().text = $"{rank}名";
			Invoke("HideRankNode", hideSeconds);
		}

		public void HideRankNode()
		{
			// The explicit null check guards against the node being gone by the time the delayed
			// call runs.
			if (!(rankNode == null))
			{
				rankNode.gameObject.SetActiveEx(false);
			}
		}

		public void ClearHonorDesignation()
		{
			_honorImg.gameObject.SetActiveEx(false);
		}
	}
}
