/*
 * Builds the reward preview window from the rewardsPreview lists in
 * ActBlindBoxMgr.blindBoxInfoResult. Awake fills the window once. It makes one clone of the role
 * template per role reward and one clone of the item template per other reward, reading each
 * clone's parts through its own UIRuntimeComponents in a fixed order. Role cards are styled from
 * the "role" and "item" config tables, and the role scroll area is then resized to fit its
 * content. The close button is the only handled event, and it closes the window through DDZUIMgr.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DDZ;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
namespace DDZ.UI
{
	public class ActBlindBoxRewardPreview : UIAniBaseView
	{
		public UnityEngine.GameObject m_bg_normal_GameObject;

		public UnityEngine.GameObject m_bg_special_GameObject;

		public UnityEngine.RectTransform m_role_sample_RectTransform;

		public UnityEngine.RectTransform m_content_roles_RectTransform;

		public UnityEngine.RectTransform m_scroll_roles_RectTransform;

		public UnityEngine.GameObject m_scroll_rewards_GameObject;

		public UnityEngine.RectTransform m_content_rewards_RectTransform;

		public UnityEngine.RectTransform m_reward_sample_RectTransform;


		//rigister button event
		private List<MButton> ButtonList = new List<MButton>();

		// Use this for initialization  _complex_complex_ activeViewMvsCAni
		public override void initView()
		{
			//complex
			base.initView();
			//info
			this.InitUi();
		}

		// init Ui, bind object to Component
		public void InitUi()
		{
			// As in ActBlindBoxMain, each CurrentObject call yields the next stored object, so
			// these assignments must keep the stored order.
			UIRuntimeComponents uiruntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
			//重置自动化Obj，使得每次都是按照InitUi中的内容来生成Component
			uiruntimeComponents.Reset();
			//bind:obj to GameObject
			this.m_bg_normal_GameObject = uiruntimeComponents.CurrentObject() as UnityEngine.GameObject;

			//bind:obj to GameObject
			this.m_bg_special_GameObject = uiruntimeComponents.CurrentObject() as UnityEngine.GameObject;

			//bind:obj to RectTransform
			this.m_role_sample_RectTransform = uiruntimeComponents.CurrentObject() as UnityEngine.RectTransform;

			//bind:obj to RectTransform
			this.m_content_roles_RectTransform = uiruntimeComponents.CurrentObject() as UnityEngine.RectTransform;

			//bind:obj to RectTransform
			this.m_scroll_roles_RectTransform = uiruntimeComponents.CurrentObject() as UnityEngine.RectTransform;

			//bind:obj to GameObject
			this.m_scroll_rewards_GameObject = uiruntimeComponents.CurrentObject() as UnityEngine.GameObject;

			//bind:obj to RectTransform
			this.m_content_rewards_RectTransform = uiruntimeComponents.CurrentObject() as UnityEngine.RectTransform;

			//bind:obj to RectTransform
			this.m_reward_sample_RectTransform = uiruntimeComponents.CurrentObject() as UnityEngine.RectTransform;
		}

		//register event of button in this Prefab
		private void RegisterButton()
		{
			//get compoent
			UIRuntimeComponents uiruntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();

			//all button components scipt
			ButtonList = uiruntimeComponents.ButtonList;
			// Iterates the component's own button list; AddButtonListener adds nothing new to it
			// during the loop.
			int len = ButtonList.Count;
			for (int i = len - 1; i >= 0; i--)
			{
				MButton btn = ButtonList[i];
				AddButtonListener(btn);
			}
		}

		//UNregister button
		private void UnRegisterButton()
		{
			// Walks backwards because RemoveButtonListener removes from the list being walked.
			int len = ButtonList.Count;
			for (int i = len - 1; i >= 0; i--)
			{
				MButton btn = ButtonList[i];
				RemoveButtonListener(btn);
			}
			ButtonList.Clear();
			ButtonList.TrimExcess();
		}

		//Add button event
		public void AddButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				if (!ButtonList.Contains(mButton))
				{
					ButtonList.Add(mButton);
				}
				mButton.RemoveAllListeners();
				mButton.AddListener(OnButtonClick);
			}
		}

		//remove button event
		public void RemoveButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				mButton.onClick.RemoveAllListeners();
				ButtonList.Remove(mButton);
			}
		}

		//enum Mbutton event id
		private enum MButtonEventID
		{
			/// <summary>
			/// Matches the eventID set on the close button. It is unrelated to the enum of the same
			/// name in ActBlindBoxMain.
			/// </summary>
			btn_close = 1,
		}
		// Use this for initialization  __MVSC__ activeViewMvsCAni
		protected override void Awake()
		{
			//__MVSC__
			base.Awake();
			//__MVSC__
			this.InitView();
			//自动化 按钮事件
			this.RegisterButton();
			//__MVSC__ activeViewMvsCAni
			this.RegisterEventHandler();
		}

		//register event handle
		public void RegisterEventHandler()
		{
		}

		//UnRegister event handle
		public void UnRegisterEventHandler()
		{
		}

		protected override void OnEnable()
		{
			base.OnEnable();
		}

		protected override void OnDisable()
		{
			base.OnDisable();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			//自动化 按钮事件
			this.UnRegisterButton();
			//__MVSC__ activeViewMvsCAni
			this.RegisterEventHandler();
		}

		public override void OnAddListener()
		{
		}

		public override void OnRemoveListener()
		{
		}

		// initialize static view,do not change element's data
		public void InitView()
		{
			// Relies on the fields bound by InitUi, which is called from initView.
			InitUI();
		}

		// according to the module will change but element data not change
		public void SetView()
		{
		}

		/// <summary>
		/// Differs from InitUi only in case; this one fills content rather than binding fields. It
		/// returns early if no info response has arrived, leaving both backgrounds and both lists
		/// as they are in the prefab.
		/// </summary>
		private void InitUI()
		{
			BlindBoxInfoResult blindBoxInfo = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
			if (blindBoxInfo == null)
			{
				return;
			}
			// Here the background follows the server-reported box type, whereas ActBlindBoxMain
			// uses the selected theme type.
			m_bg_normal_GameObject.SetActiveEx(blindBoxInfo.blindBoxType == "legend");
			m_bg_special_GameObject.SetActiveEx(blindBoxInfo.blindBoxType == "supreme");
			// Role cards are added before the other rewards.
			AddRoleRewards();
			AddOtherRewards();
		}

		//when button had been clicked
		public override void OnButtonClick(MButton mButton)
		{
			// Returns early when HasBeenClicked is true.
			if (mButton == null)
			{
				return;
			}
			if (mButton.HasBeenClicked())
			{
				return;
			}
			if (mButton.eventID == (int)MButtonEventID.btn_close)
			{
				GameCommon.ColorDebug("tester say btn_close");
				CloseView();
			}
		}

		private void CloseView()
		{
			// Closes only when DDZUIMgr reports the window as active.
			if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<ActBlindBoxRewardPreview>())
			{
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ActBlindBoxRewardPreview>();
			}
		}

		private void AddRoleRewards()
		{
			BlindBoxInfoResult blindBoxInfo = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
			if (blindBoxInfo == null)
			{
				return;
			}
			// The rewardsPreview object and its role list must be present whenever the info result
			// is.
			List<BlindBoxRewardInfo> rewards1 = blindBoxInfo.rewardsPreview.role;
			for (int i = 0; i < rewards1.Count; i++)
			{
				BlindBoxRewardInfo reward = rewards1[i];
				// Each clone is activated explicitly, so the template's own active state does not
				// matter.
				var child = Instantiate(m_role_sample_RectTransform, m_content_roles_RectTransform);
				child.gameObject.SetActiveEx(true);
				UIRuntimeComponents funcChild = child.GetComponent<UIRuntimeComponents>();
				funcChild.Reset();
				// The clone's components come back in this order: background image, portrait
				// image, hidden-style marker, name text. The template must keep that order.
				var imageFuncBg = funcChild.CurrentObject() as Image;
				var imageHero = funcChild.CurrentObject() as Image;
				var shaoWen = funcChild.CurrentObject() as GameObject;
				var name = funcChild.CurrentObject() as Text;
				int grade;
				// The grade selects both the background and the name colour. For grade 2 the path
				// is "UI/Atlas/bag/bagItemBG2.png" and the colour is (125, 0, 0). Grades outside 0
				// to 3 still get a background but keep the template's colour. When the role has no
				// grade entry, neither is set.
				if (ConfigFormMgr.Instance.TryGetInt("role", out grade, reward.itemId, "grade"))
				{
					string bgPath = string.Format("UI/Atlas/bag/bagItemBG{0}.png", grade);
					GameCommon.LoadImage(imageFuncBg, bgPath);
					if (grade == 0)
					{
						name.color = new Color32(0, 18, 156, 255);
					}
					else if (grade == 1)
					{
						name.color = new Color32(55, 0, 81, 255);
					}
					else if (grade == 2)
					{
						name.color = new Color32(125, 0, 0, 255);
					}
					else if (grade == 3)
					{
						name.color = new Color32(0, 18, 156, 255);
					}
				}
				string itemName;
				// The fixed hidden-style label replaces the name only when the item has a name
				// entry; otherwise the template text stays.
				if (ConfigFormMgr.Instance.TryGetString("item", out itemName, reward.itemId, "noUnitName"))
				{
					if (reward.isHide == 1)
					{
						name.text = "宇航员隐藏款";
					}
					else
					{
						name.text = itemName;
					}
				}
				// Hidden-style roles show the marker instead of a portrait.
				if (reward.isHide == 1)
				{
					shaoWen.SetActiveEx(true);
					imageHero.gameObject.SetActiveEx(false);
				}
				else
				{
					shaoWen.SetActiveEx(false);
					imageHero.gameObject.SetActiveEx(true);
					string itemImagePath;
					// Prefers the painting image and falls back to the item's imagePath icon.
					if (ConfigFormMgr.Instance.TryGetString("item", out itemImagePath, reward.itemId, "paintingPath"))
					{
						GameCommon.LoadImage(imageHero, itemImagePath);
					}
					else
					{
						GameCommon.LoadImageByItemId(imageHero, "item", reward.itemId, "imagePath");
					}
				}
			}
			// Forces the layout now so the content width includes the new cards within this frame.
			LayoutRebuilder.ForceRebuildLayoutImmediate(m_content_roles_RectTransform);
			float contentWidth = m_content_roles_RectTransform.rect.size.x;
			// The scroll width is the content width capped at 815: 600 stays 600 and 1200 becomes
			// 815. The height is kept as it is.
			float width = System.Math.Min(815f, contentWidth);
			m_scroll_roles_RectTransform.sizeDelta = new Vector2(width, m_scroll_roles_RectTransform.rect.size.y);
		}

		private void AddOtherRewards()
		{
			BlindBoxInfoResult blindBoxInfo = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
			if (blindBoxInfo == null)
			{
				return;
			}
			// Follows the same pattern as the role list, but with no config styling and no
			// resizing.
			List<BlindBoxRewardInfo> rewards2 = blindBoxInfo.rewardsPreview.other;
			for (int i = 0; i < rewards2.Count; i++)
			{
				BlindBoxRewardInfo reward = rewards2[i];
				var child = Instantiate(m_reward_sample_RectTransform, m_content_rewards_RectTransform);
				child.gameObject.SetActiveEx(true);
				UIRuntimeComponents funcChild = child.GetComponent<UIRuntimeComponents>();
				funcChild.Reset();
				// The clone's parts come back in this order: icon, name text, count text.
				var image = funcChild.CurrentObject() as Image;
				var name = funcChild.CurrentObject() as Text;
				var count = funcChild.CurrentObject() as Text;
				GameCommon.LoadImageByItemId(image, "item", reward.itemId, "imagePath");
				GameCommon.SetTextByItemId(name, "item", reward.itemId, "name");
				count.text = GameCommon.ConvertLongNum2DisplayStrNew(reward.count);
			}
		}
	}
}
