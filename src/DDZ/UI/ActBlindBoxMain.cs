/*
 * Drives the blind-box main screen. It binds its serialized UI references, shows the box model and
 * a featured role for the current theme, and starts the opening flow. All data comes from the
 * ActBlindBoxMgr singleton: SetView hands it the local camera and light, then reads
 * blindBoxInfoResult and the selected theme type to swap the theme prefab and the role. Clicking
 * the open button either opens the buy window or raises UIOpenBlindBoxUIState with 1, and this
 * same view receives that in OnDrawUIStateChange to load the interactive draw prefab. Event
 * handlers exist only between OnEnable and OnDisable, while button listeners live from Awake to
 * OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DDZ;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
namespace DDZ.UI
{
	public class ActBlindBoxMain : DDZMonoBehaviour
	{
		public UnityEngine.Camera m_Camera_manghe_Camera;

		public UnityEngine.RectTransform m_node_manghe_RectTransform;

		public UnityEngine.GameObject m_normal_GameObject;

		public UnityEngine.GameObject m_special_GameObject;

		public UnityEngine.UI.Text m_text_role_des_Text;

		public UnityEngine.Light m_Sun_003_Light;

		public MButton m_btn_open_MButton;

		public UnityEngine.RectTransform m_node_trash_RectTransform;

		public UnityEngine.Transform m_node_roles_Transform;

		public UnityEngine.GameObject m_bg_role_des_GameObject;

		public UnityEngine.UI.Toggle m_toggle_skip_Toggle;

		public UnityEngine.RectTransform m_node_ui_RectTransform;

		public UnityEngine.GameObject m_role_area_GameObject;

		public UnityEngine.RectTransform m_node_role_info_RectTransform;

		//rigister button event
		private List<MButton> ButtonList = new List<MButton>();

		// init Ui, bind object to Component
		public void InitUi()
		{
			// Each CurrentObject call after Reset hands back the next stored object, so the order
			// of these assignments must match the order in which the components are stored. An
			// `as` cast to the wrong type leaves the field null.
			UIRuntimeComponents uiruntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
			//重置自动化Obj，使得每次都是按照InitUi中的内容来生成Component
			uiruntimeComponents.Reset();
			//bind:obj to Camera
			this.m_Camera_manghe_Camera = uiruntimeComponents.CurrentObject() as UnityEngine.Camera;

			//bind:obj to RectTransform
			this.m_node_manghe_RectTransform = uiruntimeComponents.CurrentObject() as UnityEngine.RectTransform;

			//bind:obj to GameObject
			this.m_normal_GameObject = uiruntimeComponents.CurrentObject() as UnityEngine.GameObject;

			//bind:obj to GameObject
			this.m_special_GameObject = uiruntimeComponents.CurrentObject() as UnityEngine.GameObject;

			//bind:obj to Text
			this.m_text_role_des_Text = uiruntimeComponents.CurrentObject() as UnityEngine.UI.Text;

			//bind:obj to Light
			this.m_Sun_003_Light = uiruntimeComponents.CurrentObject() as UnityEngine.Light;

			//bind:obj to Button
			this.m_btn_open_MButton = uiruntimeComponents.CurrentObject() as MButton;

			//bind:obj to RectTransform
			this.m_node_trash_RectTransform = uiruntimeComponents.CurrentObject() as UnityEngine.RectTransform;

			//bind:obj to Transform
			this.m_node_roles_Transform = uiruntimeComponents.CurrentObject() as UnityEngine.Transform;

			//bind:obj to GameObject
			this.m_bg_role_des_GameObject = uiruntimeComponents.CurrentObject() as UnityEngine.GameObject;

			//bind:obj to Toggle
			this.m_toggle_skip_Toggle = uiruntimeComponents.CurrentObject() as UnityEngine.UI.Toggle;

			//bind:obj to RectTransform
			this.m_node_ui_RectTransform = uiruntimeComponents.CurrentObject() as UnityEngine.RectTransform;

			//bind:obj to GameObject
			this.m_role_area_GameObject = uiruntimeComponents.CurrentObject() as UnityEngine.GameObject;

			//bind:obj to RectTransform
			this.m_node_role_info_RectTransform = uiruntimeComponents.CurrentObject() as UnityEngine.RectTransform;
		}

		//register event of button in this Prefab
		private void RegisterButton()
		{
			//get compoent
			UIRuntimeComponents uiruntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();

			//all button components scipt
			ButtonList = uiruntimeComponents.ButtonList;
			// ButtonList now refers to the component's own list. Every button is already in it, so
			// the Contains check in AddButtonListener adds nothing and the count stays fixed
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
			// Walks backwards because RemoveButtonListener removes each button from this same
			// list; walking forwards would skip entries as the indices shift.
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
			// The button goes into ButtonList only if it is absent, so repeat calls never create
			// duplicate entries.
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

		//when button had been clicked
		public void OnButtonClick(MButton mButton)
		{
			// A button whose HasBeenClicked returns true is ignored.
			if (mButton == null)
			{
				return;
			}
			if (mButton.HasBeenClicked())
			{
				return;
			}
			if (mButton.eventID == (int)MButtonEventID.btn_open)
			{
				GameCommon.ColorDebug("tester say btn_open");
				OnClickDraw();
			}
		}

		//enum Mbutton event id
		private enum MButtonEventID
		{
			/// <summary>
			/// Matches the eventID set on the open button.
			/// </summary>
			btn_open = 1,
		}

		/// <summary>
		/// InitUi must run first because InitView and RegisterButton read the fields and the button
		/// list it binds.
		/// </summary>
		protected void Awake()
		{
			this.InitUi();
			this.InitView();
			this.RegisterButton();
		}

		//register event handle
		public void RegisterEventHandler()
		{
			// These handlers are removed again in OnDisable, so a hidden view stops reacting to
			// draw-state, refresh and screen events.
			EventCenter.Instance.Register(EventIds.EventCommon.UIOpenBlindBoxUIState, OnDrawUIStateChange);
			EventCenter.Instance.Register(EventIds.EventCommon.UIOpenBlindBoxRefresh, OnRefreshBox);
			EventCenter.Instance.Register(EventIds.EventCommon.ReflashUI, AdaptUI);
		}

		//Unregister button
		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(EventIds.EventCommon.UIOpenBlindBoxUIState, OnDrawUIStateChange);
			EventCenter.Instance.Unregister(EventIds.EventCommon.UIOpenBlindBoxRefresh, OnRefreshBox);
			EventCenter.Instance.Unregister(EventIds.EventCommon.ReflashUI, AdaptUI);
		}

		/// <summary>
		/// SetView runs on every enable, so the camera, light and content are applied again each
		/// time the view is shown.
		/// </summary>
		protected void OnEnable()
		{
			this.SetView();
			this.RegisterEventHandler();
		}

		protected void OnDisable()
		{
			this.UnRegisterEventHandler();
		}

		protected void OnDestroy()
		{
			this.UnRegisterButton();
		}

		public void OnAddListener()
		{
		}

		public void OnRemoveListener()
		{
		}

		// initialize static view,do not change element's data
		public void InitView()
		{
			// The toggle's value is set before its listener is attached, so loading the saved
			// preference neither writes it back nor sends a tracking event.
			m_bg_role_des_GameObject.SetActiveEx(false);
			if (roleDic == null)
			{
				roleDic = new Dictionary<string, GameObject>();
			}
			roleDic.Clear();
			int skipAni = PlayerPrefs.GetInt("skip_blindbox_ani", 0);
			m_toggle_skip_Toggle.isOn = (skipAni == 1);
			m_toggle_skip_Toggle.onValueChanged.RemoveAllListeners();
			m_toggle_skip_Toggle.onValueChanged.AddListener(OnClickSkipAniToggle);
		}

		// according to the module will change but element data not change
		public void SetView()
		{
			// The camera is reset to depth 2 here; OnDrawUIStateChange raises it to 4 while the
			// draw UI is loading.
			MonoSingleton<ActBlindBoxMgr>.Instance.SetCamera(m_Camera_manghe_Camera);
			MonoSingleton<ActBlindBoxMgr>.Instance.SetLight(m_Sun_003_Light);
			MonoSingleton<ActBlindBoxMgr>.Instance.SetLightAngle(50f, 180f, 83.178f);
			//切换场景修改相机层级(转运深度)
			MonoSingleton<ActBlindBoxMgr>.Instance.ResetMangheCameraDepth();
			AdaptUI();
			RefreshUI();
			RefreshSkipToggle();
		}

		/// <summary>
		/// Picks the camera field of view and the horizontal UI offset from the screen aspect
		/// ratio. At a ratio of 1.44 or wider the fov stays 22. Below that it grows linearly: 4:3
		/// (1.333) gives 26 + 0.1067 × 27.2 ≈ 28.9. It is also registered for ReflashUI, so it runs
		/// again whenever that event fires.
		/// </summary>
		private void AdaptUI()
		{
			float normalRatio = 1.44f;
			float fov = 22f;
			float curRatio = UnityEngine.Screen.width * 1.0f / UnityEngine.Screen.height;
			if (curRatio < normalRatio) //竖屏，调整fov
			{
				fov = 26 + (normalRatio - curRatio) * 27.2f;
			}
			m_Camera_manghe_Camera.fieldOfView = fov;
			//偏移UI
			int deviceDux = GameCommon.GetLiuHaiDeltax();
			Vector3 pos = m_node_ui_RectTransform.localPosition;
			float maxRatio = 1.7765957f;
			// When the screen is wider than 1.7765957 the UI shifts further right: a ratio of 2.0
			// gives 209 + 0.2234 × 369 ≈ 291.4, minus the GetLiuHaiDeltax offset.
			if (curRatio > maxRatio) //横屏
			{
				float tmpX = 209f + (curRatio - maxRatio) * 369f - deviceDux;
				pos = new Vector3(tmpX, pos.y, pos.z);
			}
			else
			{
				float tmpX = 209f - deviceDux;
				pos = new Vector3(tmpX, pos.y, pos.z);
			}
			m_node_ui_RectTransform.localPosition = pos;

			//偏移点击玩法截图的按钮（200宽）
			Vector3 pos2 = m_node_role_info_RectTransform.localPosition;
			// Only x changes; y and z keep the node's current position.
			pos2 = new Vector3(-deviceDux, pos2.y, pos2.z);
			m_node_role_info_RectTransform.localPosition = pos2;
		}

		/// <summary>
		/// Does nothing until the manager has received an info response. The theme objects follow
		/// the locally selected theme type, not blindBoxInfo.blindBoxType.
		/// </summary>
		private void RefreshUI()
		{
			BlindBoxInfoResult blindBoxInfo = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
			if (blindBoxInfo == null)
			{
				return;
			}
			m_normal_GameObject.SetActiveEx(MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType() == "legend");
			m_special_GameObject.SetActiveEx(MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType() == "supreme");
			ChangeBlindBoxTheme();
			ChangeRoles();
		}

		//根据配种主题type更换盲盒
		private void ChangeBlindBoxTheme()
		{
			//销毁之前的
			for (int i = m_node_manghe_RectTransform.childCount - 1; i >= 0; i--)
			{
				// Moving each child to the trash node before calling Destroy takes it out of this
				// node at once, since Unity destroys objects only at the end of the frame.
				var child = m_node_manghe_RectTransform.GetChild(i);
				child.SetParent(m_node_trash_RectTransform);
				Destroy(child.gameObject);
			}
			// Only "supreme" and "legend" map to a theme prefab path.
			string path = "";
			string curType = MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType();
			if (curType == "supreme")
			{
				//至尊款
				path = "UI/Prefabs/View/ActBlindBox/MangHeThemeZhiZun.prefab";
			}
			else if (curType == "legend")
			{
				//传说款
				path = "UI/Prefabs/View/ActBlindBox/MangHeThemeChuanShuo.prefab";
			}
			// The callback runs once the prefab has loaded under this node, and renames it to
			// "manghe".
			GameCommon.LoadPrefab(m_node_manghe_RectTransform, path, (obj) =>
			{
				obj.name = "manghe";
				obj.TryAddComponent<MangHeThemeCommon>();
				obj.SetActiveEx(true);
			});
		}

		//根据主题切换角色
		private void ChangeRoles()
		{
			BlindBoxInfoResult blindBoxInfo = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
			if (blindBoxInfo == null)
			{
				return;
			}
			// The tip banner is hidden whenever the server sends no tip text.
			if (!string.IsNullOrEmpty(blindBoxInfo.showRoleTips))
			{
				m_bg_role_des_GameObject.SetActiveEx(true);
				m_text_role_des_Text.text = blindBoxInfo.showRoleTips;
			}
			else
			{
				m_bg_role_des_GameObject.SetActiveEx(false);
			}
			CreateRole(blindBoxInfo.showRoleItemId);
		}

		/// <summary>
		/// Caches loaded role objects by role id, so switching back to a role reuses its object
		/// instead of loading it again. InitView clears it.
		/// </summary>
		private Dictionary<string, GameObject> roleDic;
		/// <summary>
		/// Returns on a null or empty id and leaves whatever role is already shown.
		/// </summary>
		private void CreateRole(string roleId)
		{
			if (string.IsNullOrEmpty(roleId))
			{
				return;
			}

			var _parentEventDispatcher = m_role_area_GameObject.GetComponent<ParentEventDispatcher>();

			//不存在，加载，隐藏其他，Idle，AnimatorReset
			if (!roleDic.ContainsKey(roleId))
			{
				// For a role that is not cached yet, every child under the roles node is hidden
				// first, then the role loads asynchronously.
				for (int i = 0; i < m_node_roles_Transform.childCount; i++)
				{
					m_node_roles_Transform.GetChild(i).gameObject.SetActiveEx(false);
				}
				// The dispatcher is turned off while the role loads and turned back on in the load
				// callback.
				if (_parentEventDispatcher)
					_parentEventDispatcher.enabled = false;
				GameCommon.LoadRole2D(m_node_roles_Transform, roleId,
					(go) =>
					{
						// The id is cached only once loading completes.
						roleDic[roleId] = go;
						go.SetActiveEx(true);
						go.GetComponent<RoleController>().PlayShow();
						// TryAddComponent also covers the case where the area had no dispatcher
						// when loading began.
						_parentEventDispatcher = m_role_area_GameObject.TryAddComponent<ParentEventDispatcher>();
						if (_parentEventDispatcher)
							_parentEventDispatcher.enabled = true;
					}
				);
			}
			else //存储 隐藏其他，显示，Idle
			{
				// For a cached role, every other cached role is hidden. The requested one is moved
				// back to the local origin, shown, and replays its show animation.
				foreach (var data in roleDic)
				{
					string tmpId = data.Key;
					var tmpGo = roleDic[tmpId];
					if (tmpId != roleId)
					{
						tmpGo.SetActiveEx(false);
					}
					else
					{
						tmpGo.transform.localPosition = Vector3.zero;
						tmpGo.SetActiveEx(true);
						tmpGo.GetComponent<RoleController>().PlayShow();
						if (_parentEventDispatcher)
							_parentEventDispatcher.enabled = true;
					}
				}
			}
		}

		//显示开启盲盒交互UI
		private void OnDrawUIStateChange(int openState)
		{
			// openState 0 shows the open button and any other value hides it. The draw UI loads
			// only for state 1, and only when the selected theme matches the type the server
			// reported.
			BlindBoxInfoResult blindBoxInfo = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
			if (blindBoxInfo == null)
			{
				return;
			}
			//根据状态隐藏开启按钮
			m_btn_open_MButton.gameObject.SetActiveEx((openState == 0));
			//加载对应交互UI
			if ((MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType() == blindBoxInfo.blindBoxType) && (openState == 1))
			{
				//开始--开启盲盒图层最上方
				MonoSingleton<ActBlindBoxMgr>.Instance.ChangeMangheCameraDepth(4);
				string drawUIPrefab;
				// The prefab path comes from the "blindbox" config row for the featured role id.
				// If there is no such entry, nothing loads and the camera stays at depth 4.
				if (ConfigFormMgr.Instance.TryGetString("blindbox", out drawUIPrefab, blindBoxInfo.showRoleItemId, "drawUIPerfabPath"))
				{
					GameCommon.LoadPrefab(transform.parent.parent, drawUIPrefab, (obj) =>
					{
						//脚本添加上
						obj.AddComponent<ActBlindBoxDrawUI>();
						//默认情况下，设置显示状态要跟本身相同
						obj.SetActiveEx(gameObject.activeSelf);
						// The draw UI's active state and the lobby layer flag both follow this
						// view's own active state at load time.
						MonoSingleton<LobbyMgr>.Instance.needChangeLayerOrder = gameObject.activeSelf;
					});
				}
			}
		}

		//开启后刷新盲盒UI
		private void OnRefreshBox(int refreshCode = 0) //0开盲盒时；1抽中宇航员时；不刷
		{
			// ActBlindBoxMgr sends 1 when the info response has refresh set and 0 otherwise, so
			// only a server-requested refresh redraws the theme and role.
			if (refreshCode == 1)
				RefreshUI();
		}

		//开盲盒
		void OnClickDraw()
		{
			BlindBoxInfoResult blindBoxInfo = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
			if (blindBoxInfo == null)
			{
				return;
			}
			// With no boxes left, the buy window opens and no draw starts.
			if (blindBoxInfo.blindBoxItemCount <= 0)
			{
				//弹窗Res2里的购买
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ActBlindBoxBuy>();
				return;
			}
			// Raises the event that OnDrawUIStateChange handles, which hides the open button and
			// loads the draw UI.
			EventCenter.Instance.SendEvent(EventIds.EventCommon.UIOpenBlindBoxUIState, 1);
		}

		private void RefreshSkipToggle()
		{
			// Toggle fires onValueChanged only when its value changes, so this calls
			// OnClickSkipAniToggle only if the stored preference differs from the toggle's current
			// state.
			int skipAni = PlayerPrefs.GetInt("skip_blindbox_ani", 0);
			m_toggle_skip_Toggle.isOn = (skipAni == 1);
		}

		private void OnClickSkipAniToggle(bool isOn)
		{
			if (isOn)
			{
				// The tracking event is sent only when skipping is switched on.
				string[] pram = { "card1", "skip" };
				MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "blindbox", pram);
			}
			int skipAni = isOn ? 1 : 0;
			PlayerPrefs.SetInt("skip_blindbox_ani", skipAni);
		}
	}
}
