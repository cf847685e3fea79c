/*
 * Runs the fast-mode main screen. It binds its UI references, asks GoFastContrlMgr for mode data,
 * and turns that data into three mode buttons with entry conditions, tips, bubbles and ticket
 * badges. Awake runs InitView, which sends the main request and fills the coin and diamond row,
 * and then hooks each MButton to OnButtonClick. RefrashData, registered on the
 * UpdateRuChangKaViewRed event, reads goFastMainResult.modeList and slides the buttons in. A mode
 * click copies the chosen mode into RoomMgr.spcData and GoFastContrlMgr.selectModeId, then either
 * opens the guide window or sends the enter-room request.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
//-AddUsing-

namespace DDZ.UI 

{
	public class UIGoFastMain : UIBaseView
	{
		#region ---MemberField---
		/// <summary>
		/// These references are not set in the Inspector. InitUi assigns each one by its position
		/// in the component's object sequence, so a new field here also needs a matching line
		/// there, in the same place.
		/// </summary>
		[HideInInspector]public  UnityEngine.UI.Text  m_coinTxt_Text;
		[HideInInspector]public  UnityEngine.UI.Text  m_diamondTxt_Text;
		[HideInInspector]public  UnityEngine.UI.Text  m_TextCoinXL_Text;
		[HideInInspector]public  UnityEngine.UI.Text  m_TextCoinJS_Text;
		[HideInInspector]public  UnityEngine.RectTransform  m_fightBtn_RectTransform;
		[HideInInspector]public  UnityEngine.RectTransform  m_bloodBtn_RectTransform;
		[HideInInspector]public  UnityEngine.GameObject  m_bindPhoneRed_GameObject;
		[HideInInspector]public  UnityEngine.RectTransform  m_goldBtn_RectTransform;
		[HideInInspector]public  UnityEngine.GameObject  m_pos1_GameObject;
		[HideInInspector]public  UnityEngine.GameObject  m_pos2_GameObject;
		[HideInInspector]public  UnityEngine.GameObject  m_pos3_GameObject;
		[HideInInspector]public  UnityEngine.UI.Text  m_TextCoinFC_Text;
		[HideInInspector]public  UnityEngine.UI.Text  m_gold_count_txt_Text;
		[HideInInspector]public  UnityEngine.UI.Text  m_descFight_Text;
		[HideInInspector]public  UnityEngine.UI.Text  m_descBlood_Text;
		[HideInInspector]public  UnityEngine.UI.Text  m_descGold_Text;
		[HideInInspector]public  UnityEngine.UI.Text  m_fightBubble_Text;
		[HideInInspector]public  UnityEngine.UI.Text  m_bloodBubble_Text;
		[HideInInspector]public  UnityEngine.RectTransform  m_bubble_fight_RectTransform;
		[HideInInspector]public  UnityEngine.RectTransform  m_bubble_blood_RectTransform;
		[HideInInspector]public  UnityEngine.RectTransform  m_bubble_gold_RectTransform;
		[HideInInspector]public  UnityEngine.UI.Text  m_goldBubble_Text;
		[HideInInspector]public  UnityEngine.UI.Text  m_fight_count_txt_Text;
		[HideInInspector]public  UnityEngine.UI.Image  m_RuChangKaRoot_blood_Image;
		[HideInInspector]public  UnityEngine.UI.Image  m_RuChangKaRoot_fight_Image;
		[HideInInspector]public  UnityEngine.UI.Text  m_blood_count_txt_Text;
		[HideInInspector]public  UnityEngine.UI.Image  m_RuChangKaRoot_gold_Image;
		#endregion
		#region ---Override---
		/// <summary>
		/// Lower-case override that chains to the base and binds the references. It is separate
		/// from InitView below, which Awake calls to send the requests and fill the screen.
		/// </summary>
		public override void initView()
		{ 
			base.initView();
			InitUi();
			//-AddInitCodeHere-
		}
		public void InitUi()
		{
			
			// Every field below comes from calling CurrentObject again and again after Reset, so
			// only the call order decides which object lands where. These lines must keep the
			// order in which the objects are stored on UIRuntimeComponents; inserting or moving
			// one shifts every later field. The as casts yield null instead of throwing when a
			// slot holds another type, so a misordering only shows up later as a null reference.
			UIRuntimeComponents mRuntimeComp = gameObject.GetComponent<UIRuntimeComponents>();
			mRuntimeComp.Reset();
			m_coinTxt_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_diamondTxt_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_TextCoinXL_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_TextCoinJS_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_fightBtn_RectTransform = mRuntimeComp.CurrentObject() as UnityEngine.RectTransform;
			m_bloodBtn_RectTransform = mRuntimeComp.CurrentObject() as UnityEngine.RectTransform;
			m_bindPhoneRed_GameObject = mRuntimeComp.CurrentObject() as UnityEngine.GameObject;
			m_goldBtn_RectTransform = mRuntimeComp.CurrentObject() as UnityEngine.RectTransform;
			m_pos1_GameObject = mRuntimeComp.CurrentObject() as UnityEngine.GameObject;
			m_pos2_GameObject = mRuntimeComp.CurrentObject() as UnityEngine.GameObject;
			m_pos3_GameObject = mRuntimeComp.CurrentObject() as UnityEngine.GameObject;
			m_TextCoinFC_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_gold_count_txt_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_descFight_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_descBlood_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_descGold_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_fightBubble_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_bloodBubble_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_bubble_fight_RectTransform = mRuntimeComp.CurrentObject() as UnityEngine.RectTransform;
			m_bubble_blood_RectTransform = mRuntimeComp.CurrentObject() as UnityEngine.RectTransform;
			m_bubble_gold_RectTransform = mRuntimeComp.CurrentObject() as UnityEngine.RectTransform;
			m_goldBubble_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_fight_count_txt_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_RuChangKaRoot_blood_Image = mRuntimeComp.CurrentObject() as UnityEngine.UI.Image;
			m_RuChangKaRoot_fight_Image = mRuntimeComp.CurrentObject() as UnityEngine.UI.Image;
			m_blood_count_txt_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_RuChangKaRoot_gold_Image = mRuntimeComp.CurrentObject() as UnityEngine.UI.Image;
			//-AddInitCode-

		}
		#endregion
		// ButtonOnClick Impl
		
		#region ---RegistButton---
		private enum MButtonEventID
		{
			//-ButtonEnumBinding-
			_closeBtn = 1, //  [MButtonBinding] closeBtn -> _closeBtn
			_ruleBtn = 2, //  [MButtonBinding] ruleBtn -> _ruleBtn
			setBtn = 3, //  [MButtonBinding] setBtn -> setBtn
			_coinBtn = 4, //  [MButtonBinding] coinBtn -> _coinBtn
			_diamondBtn = 5, //  [MButtonBinding] diamondBtn -> _diamondBtn
			fightBtn = 6, //  [MButtonBinding] fightBtn -> fightBtn
			bloodBtn = 7, //  [MButtonBinding] bloodBtn -> bloodBtn
			goldBtn = 8, //  [MButtonBinding] goldBtn -> goldBtn
			//-ButtonEnumBindingEnd-
		}
		/// <summary>
		/// RegisterButton replaces this with the component's own list, so from then on this view
		/// and the component share one List object.
		/// </summary>
		private List<MButton> ButtonList = new List<MButton>();
		private void RegisterButton()
		{
			UIRuntimeComponents mRuntimeComp = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = mRuntimeComp.ButtonList;
			// AddButtonListener finds each button already present, because it is the same list, so
			// the loop only rebinds each click handler.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton m = ButtonList[i];
				AddButtonListener(m);
			}
		}
		private void UnRegisterButton()
		{
			// The loop runs backwards because RemoveButtonListener takes the current element out
			// of this same list; a forward loop would skip every other button. Because the list is
			// the component's, the component's ButtonList ends empty too.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton m = ButtonList[i];
				RemoveButtonListener(m);
			}
			ButtonList.Clear();
			ButtonList.TrimExcess();
		}
		public void AddButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				if (!ButtonList.Contains(mButton))
				{
					ButtonList.Add(mButton);
				}
				// Dropping the existing listeners first means that calling this twice for one
				// button still leaves a single OnButtonClick handler.
				mButton.RemoveAllListeners();
				mButton.AddListener(OnButtonClick);
			}
		}
		public void RemoveButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				// This removes every listener on the button, not just OnButtonClick, so any
				// handler attached elsewhere is lost as well.
				mButton.onClick.RemoveAllListeners();
				ButtonList.Remove(mButton);
			}
		}
		#endregion

		#region ---LIFEUpdate---

		/// <summary>
		/// InitView sends the main request and fills the asset texts before RegisterButton makes
		/// the buttons respond.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			InitView();
			RegisterButton();
			RegisterEventHandler();
		}
		
		public void RegisterEventHandler()
		{
		}// RegisterEventHandle
		public void UnRegisterEventHandler()
		{
		}// UnRegisterEventHandle
		
		public override void OnButtonClick(MButton mButton)
		{
			if (null == mButton) return;
			base.OnButtonClick(mButton);
			// base.OnButtonClick has already run at this point, so its effect happens even when
			// HasBeenClicked stops the switch.
			if (mButton.HasBeenClicked()) return;

			switch ((MButtonEventID)mButton.eventID)
			{
				//-ButtonOnClick-
				case MButtonEventID._closeBtn:
					// Exits the 3D fast-mode scene that InitView entered and clears the manager's
					// data, then switches to the lobby.
					Singleton<DDZ3DMgr>.Instance.ExitGofast();
					Singleton<GoFastContrlMgr>.Instance.ClearnData();
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILobbyView>();
				break;
				case MButtonEventID._ruleBtn:
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGameRuleView>();
				break;
				case MButtonEventID.setBtn:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
				break;
				case MButtonEventID._coinBtn:
					MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.GoFast);
				break;
				case MButtonEventID._diamondBtn:
					MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.GoFast);
				break;
				case MButtonEventID.fightBtn:
					// Without data from the main request the click does nothing.
					if(Singleton<GoFastContrlMgr>.Instance.goFastMainResult == null)
						return;
					// The loop never breaks, so the last entry whose roomType is juesheng wins. If
					// no entry matches, the freshly constructed GoFastMode is used as it is.
					GoFastMode FightMode = new GoFastMode();
					for(int i=0; i < Singleton<GoFastContrlMgr>.Instance.goFastMainResult.modeList.Count; i++)
					{
						if(Singleton<GoFastContrlMgr>.Instance.goFastMainResult.modeList[i].roomType == "juesheng")
						{
							FightMode = Singleton<GoFastContrlMgr>.Instance.goFastMainResult.modeList[i];
						}
					}
                    if (FightMode != null)
                    {
                        // spcData gives RoomMgr the guide images, display name and room id.
                        // selectModeId is set before either branch because EnterRoom reads it,
                        // whether it is called below or from the PUSH_NOTIFY_GF_FUNCTION event.
                        MonoSingleton<RoomMgr>.Instance.spcData.imgUrlList = FightMode.howToPlayResList;
                        MonoSingleton<RoomMgr>.Instance.spcData.name = "决胜模式";
                        MonoSingleton<RoomMgr>.Instance.spcData.Id = FightMode.roomId;
                        Singleton<GoFastContrlMgr>.Instance.selectModeId = FightMode.roomId;
                        if (MonoSingleton<RoomMgr>.Instance.CheckShowExplain())
                        {
                            // When RoomMgr says the explanation should show, the guide window
                            // opens with PlayMode bdk and no room request is sent from here;
                            // otherwise the request goes out at once.
                            DDZUIMgr.Instance.OpenWindow<UITableGameGuidelView>((UIBaseView view) =>
                            {
                                UITableGameGuidelView tableGameGuideVIew = view as UITableGameGuidelView;
                                if (tableGameGuideVIew != null)
                                {
                                    tableGameGuideVIew.PlayMode = "bdk";
                                }
                            });
                        }
                        else
                        {
                            EnterRoom();
                        }
                    }
                break;
				case MButtonEventID.bloodBtn:
					if(Singleton<GoFastContrlMgr>.Instance.goFastMainResult == null)
						return;
					// Same lookup and branch as fightBtn, keyed on roomType xueliu.
					GoFastMode BloodMode = new GoFastMode();
					for(int i=0; i < Singleton<GoFastContrlMgr>.Instance.goFastMainResult.modeList.Count; i++)
					{
						if(Singleton<GoFastContrlMgr>.Instance.goFastMainResult.modeList[i].roomType == "xueliu")
						{
							BloodMode = Singleton<GoFastContrlMgr>.Instance.goFastMainResult.modeList[i];
						}
					}
                    if (BloodMode != null)
                    {
                        MonoSingleton<RoomMgr>.Instance.spcData.imgUrlList = BloodMode.howToPlayResList;
                        MonoSingleton<RoomMgr>.Instance.spcData.name = "血战模式";
                        MonoSingleton<RoomMgr>.Instance.spcData.Id = BloodMode.roomId;
                        Singleton<GoFastContrlMgr>.Instance.selectModeId = BloodMode.roomId;
                        if (MonoSingleton<RoomMgr>.Instance.CheckShowExplain())
                        {
                            DDZUIMgr.Instance.OpenWindow<UITableGameGuidelView>((UIBaseView view) =>
                            {
                                UITableGameGuidelView tableGameGuideVIew = view as UITableGameGuidelView;
                                if (tableGameGuideVIew != null)
                                {
                                    tableGameGuideVIew.PlayMode = "bdk";
                                }
                            });
                        }
                        else
                        {
                            EnterRoom();
                        }
                    }
                break;
				case MButtonEventID.goldBtn:
					if(Singleton<GoFastContrlMgr>.Instance.goFastMainResult == null)
						return;
					// Same as fightBtn but keyed on feichi, and the guide window receives PlayMode
					// chip_bdk instead of bdk.
					GoFastMode GoldMode = new GoFastMode();
					for(int i=0; i < Singleton<GoFastContrlMgr>.Instance.goFastMainResult.modeList.Count; i++)
					{
						if(Singleton<GoFastContrlMgr>.Instance.goFastMainResult.modeList[i].roomType == "feichi")
						{
							GoldMode = Singleton<GoFastContrlMgr>.Instance.goFastMainResult.modeList[i];
						}
					}
                    if (GoldMode != null)
                    {
                        MonoSingleton<RoomMgr>.Instance.spcData.imgUrlList = GoldMode.howToPlayResList;
                        MonoSingleton<RoomMgr>.Instance.spcData.name = "金币模式";
                        MonoSingleton<RoomMgr>.Instance.spcData.Id = GoldMode.roomId;
                        Singleton<GoFastContrlMgr>.Instance.selectModeId = GoldMode.roomId;
                        if (MonoSingleton<RoomMgr>.Instance.CheckShowExplain())
                        {
                            DDZUIMgr.Instance.OpenWindow<UITableGameGuidelView>((UIBaseView view) =>
                            {
                                UITableGameGuidelView tableGameGuideVIew = view as UITableGameGuidelView;
                                if (tableGameGuideVIew != null)
                                {
                                    tableGameGuideVIew.PlayMode = "chip_bdk";
                                }
                            });
                        }
                        else
                        {
                            EnterRoom();
                        }
                    }
                break;
			}
		}// OnButtonClick
		void EnterRoom()
		{
			// Sends the id most recently stored in selectModeId. Before any mode button is
			// pressed, that is whatever value the manager already holds.
			Singleton<GoFastContrlMgr>.Instance.SendEnterRoomReq(Singleton<GoFastContrlMgr>.Instance.selectModeId);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			UnRegisterButton();
			UnRegisterEventHandler();
            // Clears the mode name that the mode buttons wrote into RoomMgr.spcData; the image
            // list and Id set there are left unchanged.
            MonoSingleton<RoomMgr>.Instance.spcData.name="";
		}

		public override void OnAddListener()
        {
            // UserDataUpdated refreshes the coin, diamond and gold-ticket row.
            // PUSH_NOTIFY_GF_FUNCTION sends the enter-room request. BindRedUpdated hides the
            // phone-binding dot. UpdateRuChangKaViewRed rebuilds the mode buttons from
            // goFastMainResult.
            EventCenter.Instance.Register(DDZPushNotifyType.UserDataUpdated, new EventCenter.EventNoneHandler(UpdateUserTopAssets));
			EventCenter.Instance.Register(DDZPushNotifyType.PUSH_NOTIFY_GF_FUNCTION, new EventCenter.EventNoneHandler(EnterRoom));
			EventCenter.Instance.Register(DDZPushNotifyType.BindRedUpdated, new EventCenter.EventNoneHandler(RefreshBindPhoneRed));
			EventCenter.Instance.Register(DDZPushNotifyType.UpdateRuChangKaViewRed, new EventCenter.EventNoneHandler(RefrashData));
		}

		public override void OnRemoveListener()
		{
            // Each delegate is built anew, but it wraps the same method on this object as in
            // OnAddListener, and such delegates compare equal. Each pair must therefore keep
            // naming the same method.
            EventCenter.Instance.Unregister(DDZPushNotifyType.UserDataUpdated, new EventCenter.EventNoneHandler(UpdateUserTopAssets));
			EventCenter.Instance.Unregister(DDZPushNotifyType.PUSH_NOTIFY_GF_FUNCTION, new EventCenter.EventNoneHandler(EnterRoom));
			EventCenter.Instance.Unregister(DDZPushNotifyType.BindRedUpdated, new EventCenter.EventNoneHandler(RefreshBindPhoneRed));
			EventCenter.Instance.Unregister(DDZPushNotifyType.UpdateRuChangKaViewRed, new EventCenter.EventNoneHandler(RefrashData));
		}
		
		private void RefreshBindPhoneRed()
        {
            // Hides the phone-binding dot whatever the event carries; nothing in this view ever
            // shows it.
            m_bindPhoneRed_GameObject.SetActiveEx(false);
        }
		
		private void OnUserDataUpdate()
		{

		}

		public void InitView()
		{
			RefreshBindPhoneRed();
			// This only sends the request. goFastMainResult is filled later, and the buttons are
			// laid out when this view runs RefrashData on UpdateRuChangKaViewRed.
			Singleton<GoFastContrlMgr>.Instance.SendMainReq();

			int idx = MonoSingleton<RoomMgr>.Instance.GetListIndex("bdk");
			MonoSingleton<SecondaryHallMgr>.Instance.SendRuleStateMsg(idx);
			CheckShowGuide();
			UpdateUserTopAssets();
			// Clears TableLogicCtrl's reconnect flag, then enters the 3D scene that the close
			// button leaves again.
			MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);

			Singleton<DDZ3DMgr>.Instance.EnterGofast();

		}
		/// <summary>
		/// Shows one mode button: it activates the button's position holder and slides the button
		/// to local x 0 over 0.2 s with an OutBack overshoot. Each start is delayed by 0.05 s per
		/// list index, so modes at indices 0, 1 and 2 start at 0, 0.05 and 0.1 s. Any other
		/// roomType changes nothing.
		/// </summary>
		void ShowBtn(string roomType,int idx)
		{
			if(roomType == "juesheng")
			{
				m_pos1_GameObject.gameObject.SetActiveEx(true);
				var DelayShow1 = DOTween.Sequence();
				DelayShow1.AppendInterval(0 + 0.05f * idx);
				DelayShow1.Append(m_fightBtn_RectTransform.DOLocalMoveX(0,0.2f).SetEase(Ease.OutBack));
			}
			if(roomType == "xueliu")
			{
				m_pos2_GameObject.gameObject.SetActiveEx(true);
				var DelayShow2 = DOTween.Sequence();
				DelayShow2.AppendInterval(0 + 0.05f * idx);
				DelayShow2.Append(m_bloodBtn_RectTransform.DOLocalMoveX(0,0.2f).SetEase(Ease.OutBack));
			}
			if(roomType == "feichi")
			{
				m_pos3_GameObject.gameObject.SetActiveEx(true);
				var DelayShow3 = DOTween.Sequence();
				DelayShow3.AppendInterval(0 + 0.05f * idx);
				DelayShow3.Append(m_goldBtn_RectTransform.DOLocalMoveX(0,0.2f).SetEase(Ease.OutBack));
			}
		}
		public void CheckShowGuide()
        {
			// The PlayerPrefs flag defaults to 0, so the two-page guide opens the first time this
			// screen runs on a device. Setting the flag to 1 keeps it from opening again.
			if(PlayerPrefs.GetInt("GOFAST_MODE_GUIDE",0) == 0)
			{
				List<string> imgUrlList = new List<string>();
				imgUrlList.Add("guide_bdk01");
				imgUrlList.Add("guide_bdk02");
				MonoSingleton<RoomMgr>.Instance.OpenGameGuide(imgUrlList,"","教你玩转飚得快");
				PlayerPrefs.SetInt("GOFAST_MODE_GUIDE", 1);
			}
        }
		private void UpdateUserTopAssets()
        {
            m_coinTxt_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_diamondTxt_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);

			// Gold-mode tickets are of type dashi. The badge is hidden at 0 or below, and counts
			// above 99 read 99+, so 150 shows 99+ and 99 shows 99. RefrashData sets the same badge
			// for feichi.
			int ticketsNum = MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("dashi");
			m_RuChangKaRoot_gold_Image.gameObject.SetActiveEx(ticketsNum > 0);
			if(ticketsNum>99)
				m_gold_count_txt_Text.text = "99+";
			else
				m_gold_count_txt_Text.text = ticketsNum.ToString();
		}

		public void RefrashData()
		{
			// Two passes are made over modeList: the first starts every button animation, the
			// second fills the texts. If goFastMainResult is still null, nothing is done.
			if(Singleton<GoFastContrlMgr>.Instance.goFastMainResult == null)
				return;
			for(int i=0; i < Singleton<GoFastContrlMgr>.Instance.goFastMainResult.modeList.Count; i++)
			{
				// Passing the list index gives each button its stagger delay, so the order of
				// modeList sets the order in which the buttons slide in.
				ShowBtn(Singleton<GoFastContrlMgr>.Instance.goFastMainResult.modeList[i].roomType, i);
			}
			for(int i=0; i < Singleton<GoFastContrlMgr>.Instance.goFastMainResult.modeList.Count; i++)
			{
				var BtnMode = Singleton<GoFastContrlMgr>.Instance.goFastMainResult.modeList[i];
				if(BtnMode.roomType == "juesheng")
				{
					m_TextCoinJS_Text.text = BtnMode.enterCondition;
					m_descFight_Text.text = BtnMode.roomTips;
					// A null or empty bubble text hides the bubble. Otherwise the layout is
					// rebuilt at once, so the bubble resizes to the new text in this frame rather
					// than after the next layout pass.
					if(!string.IsNullOrEmpty(BtnMode.bubble))
					{
						m_bubble_fight_RectTransform.gameObject.SetActiveEx(true);
						m_fightBubble_Text.text = BtnMode.bubble;
						LayoutRebuilder.ForceRebuildLayoutImmediate(m_bubble_fight_RectTransform);
					}
					else
						m_bubble_fight_RectTransform.gameObject.SetActiveEx(false);
					
				}
				if(BtnMode.roomType == "xueliu")
				{
					m_TextCoinXL_Text.text = BtnMode.enterCondition;
					m_descBlood_Text.text = BtnMode.roomTips;
					if(!string.IsNullOrEmpty(BtnMode.bubble))
					{
						m_bubble_blood_RectTransform.gameObject.SetActiveEx(true);
						m_bloodBubble_Text.text = BtnMode.bubble;
						LayoutRebuilder.ForceRebuildLayoutImmediate(m_bubble_blood_RectTransform);
					}
					else
						m_bubble_blood_RectTransform.gameObject.SetActiveEx(false);

					// Blood-mode tickets of type paiyou follow the same badge rule as the top row:
					// hidden when there are none, and 99+ above 99.
					if(MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("paiyou") > 0)
					{
						int ticketsNum = MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("paiyou");
						m_RuChangKaRoot_blood_Image.gameObject.SetActiveEx(ticketsNum > 0);
						if(ticketsNum>99)
							m_blood_count_txt_Text.text = "99+";
						else
							m_blood_count_txt_Text.text = ticketsNum.ToString();
					}
					else
					{
						m_RuChangKaRoot_blood_Image.gameObject.SetActiveEx(false);
					}
					// Keeps the mode's minChip on GoFastContrlMgr: blood mode here, feichi in
					// chipModeMinChip. Nothing in this view reads either value back.
					Singleton<GoFastContrlMgr>.Instance.bloodModeMinChip = BtnMode.minChip;
				}
				if(BtnMode.roomType == "feichi")
				{
					m_TextCoinFC_Text.text = BtnMode.enterCondition;
					m_descGold_Text.text = BtnMode.roomTips;
					if(!string.IsNullOrEmpty(BtnMode.bubble))
					{
						m_bubble_gold_RectTransform.gameObject.SetActiveEx(true);
						m_goldBubble_Text.text = BtnMode.bubble;
						LayoutRebuilder.ForceRebuildLayoutImmediate(m_bubble_gold_RectTransform);
					}
					else
						m_bubble_gold_RectTransform.gameObject.SetActiveEx(false);
					// Same dashi badge as UpdateUserTopAssets, set here as well so that it is
					// refreshed each time the mode data is applied.
					if(MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("dashi") > 0)
					{
						int ticketsNum = MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("dashi");
						m_RuChangKaRoot_gold_Image.gameObject.SetActiveEx(ticketsNum > 0);
						if(ticketsNum>99)
							m_gold_count_txt_Text.text = "99+";
						else
							m_gold_count_txt_Text.text = ticketsNum.ToString();
					}
					else
					{
						m_RuChangKaRoot_gold_Image.gameObject.SetActiveEx(false);
					}
					Singleton<GoFastContrlMgr>.Instance.chipModeMinChip = BtnMode.minChip;
				}
			}
		}
		#endregion
	}// class
}// namespaces
