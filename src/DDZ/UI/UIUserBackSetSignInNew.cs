/*
 * Shows the returning-user seven-day sign-in panel and a 2D role model. RefrashData attaches a
 * UserBackSignInItemNew to each of the seven slot objects in day order. It fills them from
 * signInResult on the UIUserBackNewActivityMgr singleton and loads the role named by the seventh
 * reward's itemId. While the panel is enabled, the USER_BACK_SINGIN_DATA event re-runs
 * RefreshSignInItem over the stored items. Buttons go to OnButtonClick, which handles no eventID.
 */
using System;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{	public class UIUserBackSignInNew : DDZMonoBehaviour
    {
        public GameObject m_roleRoot_GameObject;
        public GameObject m_signIn1_GameObject;
        public GameObject m_signIn2_GameObject;
        public GameObject m_signIn3_GameObject;
        public GameObject m_signIn4_GameObject;
        public GameObject m_signIn5_GameObject;
        public GameObject m_signIn6_GameObject;
        public GameObject m_signIn7_GameObject;
        public Text m_roleName_Text;
        public Image m_roleQuality_Image;
        
		public void InitUi()
		{
			// Each CurrentObject call fills the next field, so this order must match the order the
			// runtime component yields its objects. A wrong type leaves the field null.
			UIRuntimeComponents runtimeCpt =  this.gameObject.GetComponent<UIRuntimeComponents>();
			runtimeCpt.Reset();
			
			m_roleRoot_GameObject = runtimeCpt.CurrentObject() as GameObject;
			m_signIn1_GameObject = runtimeCpt.CurrentObject() as GameObject;
			m_signIn2_GameObject = runtimeCpt.CurrentObject() as GameObject;
			m_signIn3_GameObject = runtimeCpt.CurrentObject() as GameObject;
			m_signIn4_GameObject = runtimeCpt.CurrentObject() as GameObject;
			m_signIn5_GameObject = runtimeCpt.CurrentObject() as GameObject;
			m_signIn6_GameObject = runtimeCpt.CurrentObject() as GameObject;
			m_signIn7_GameObject = runtimeCpt.CurrentObject() as GameObject;
			m_roleName_Text = runtimeCpt.CurrentObject() as Text;
			m_roleQuality_Image = runtimeCpt.CurrentObject() as Image;
		}
		
		
		private List<MButton> ButtonList = new List<MButton>();
		
		private void RegisterButton()
		{
			UIRuntimeComponents runtimeCpt = this.gameObject.GetComponent<UIRuntimeComponents>();
			// ButtonList becomes the component's own list, so AddButtonListener's Contains check
			// always succeeds here.
			ButtonList = runtimeCpt.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton mbutton = ButtonList[i];
				AddButtonListener(mbutton);
			}
		}
		
		private void UnRegisterButton()
		{
			// Iterates backwards because each removal shifts only later entries. Clear also
			// empties the runtime component's list, since it is the same object.
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton mbutton = ButtonList[i];
				RemoveButtonListener(mbutton);
			}
			ButtonList.Clear();
			ButtonList.TrimExcess();
		}
		
		public void AddButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				if(!ButtonList.Contains(mButton))
				{
					ButtonList.Add(mButton);
				}
				// Clearing first keeps one OnButtonClick listener per button, even on repeated
				// registration.
				mButton.RemoveAllListeners();
				mButton.AddListener(OnButtonClick);
			}

		}
		
		public void RemoveButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				mButton.onClick.RemoveAllListeners();
				ButtonList.Remove(mButton);
			}
		}

		public void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
			{
				return;
			}
			if (mButton.HasBeenClicked())
			{
				return;
			}
			switch (mButton.eventID)
			{
				default:
				break;
			}
		}
		
		protected  void Awake()
		{
			InitView();
			RegisterButton();
		}
		
		public void RegisterEventHandler()
		{
			EventCenter.Instance.Register(UIEventType.USER_BACK_SINGIN_DATA, RefreshSignInItem);
		}
		
		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(UIEventType.USER_BACK_SINGIN_DATA, RefreshSignInItem);
		}
		
		protected  void OnEnable()
		{
			// Registering here and unregistering in OnDisable keeps the refresh handler attached
			// only while the panel is enabled.
			RegisterEventHandler();
			SetView();
		}
		
		protected  void OnDisable()
		{
			UnRegisterEventHandler();
		}
		
		protected  void OnDestroy()
		{
		}
		
		public void OnAddListener()
		{
		}
		
		public void OnRemoveListener()
		{
		}	

		
		public void InitView()
		{
            
		}

		public void SetView()
		{
            
		}

       public void RefrashData()
        {
            UserBackSignInNewResult signinInfo = MonoSingleton<UIUserBackNewActivityMgr>.Instance.signInResult;
            // Slots are added in order signIn1 to signIn7, so list index i matches
            // loginRewards[i]. Each call appends seven more entries, and RefreshSignInItem reads
            // from the start of the list.
            UserBackSignInItemNew score = GameObjectEx.TryAddComponent<UserBackSignInItemNew>(m_signIn1_GameObject);
            signInItemList.Add(score);
            UserBackSignInItemNew score1 = GameObjectEx.TryAddComponent<UserBackSignInItemNew>(m_signIn2_GameObject);
            signInItemList.Add(score1);
            UserBackSignInItemNew score2 = GameObjectEx.TryAddComponent<UserBackSignInItemNew>(m_signIn3_GameObject);
            signInItemList.Add(score2);
            UserBackSignInItemNew score3 = GameObjectEx.TryAddComponent<UserBackSignInItemNew>(m_signIn4_GameObject);
            signInItemList.Add(score3);
            UserBackSignInItemNew score4 = GameObjectEx.TryAddComponent<UserBackSignInItemNew>(m_signIn5_GameObject);
            signInItemList.Add(score4);
            UserBackSignInItemNew score5 = GameObjectEx.TryAddComponent<UserBackSignInItemNew>(m_signIn6_GameObject);
            signInItemList.Add(score5);
            UserBackSignInItemNew score6 = GameObjectEx.TryAddComponent<UserBackSignInItemNew>(m_signIn7_GameObject);
            signInItemList.Add(score6);

            RefreshSignInItem("");
            // loginRewards needs at least seven entries; the role shown is the one whose id is the
            // seventh reward's itemId.
            LoadRole(signinInfo.loginRewards[6].itemId);
        }

        private void RefreshSignInItem(string type)
        {
            UserBackSignInNewResult signinInfo = MonoSingleton<UIUserBackNewActivityMgr>.Instance.signInResult;
            // lastState carries the previous reward's status. receiveLastDay is 1 only when the
            // previous status is above 0 and this one is 0; for example, statuses 1, 1, 0, 0 give
            // 0, 0, 1, 0.
            int lastState = 0;
            for (int i = 0; i < signinInfo.loginRewards.Count; i++)
            {
                int receiveLastDay = 0;
                if (lastState > 0 && signinInfo.loginRewards[i].status == 0)
                {
                    receiveLastDay = 1;
                }
                // signInItemList must hold at least as many items as loginRewards, which
                // RefrashData provides. Each item rebinds its widgets before it is filled.
                signInItemList[i].InitUi();
                signInItemList[i].InitView(signinInfo.loginRewards[i], i, receiveLastDay);
                lastState = signinInfo.loginRewards[i].status;
            }
			
        }

        private List<UserBackSignInItemNew> signInItemList = new List<UserBackSignInItemNew>();

        private void LoadRole(string roleId)
        {

            // An existing child means the model is already under the root, so later calls do
            // nothing.
            if (m_roleRoot_GameObject.transform.childCount > 0)
            {
                return;
            }
            GameCommon.LoadRole2D(m_roleRoot_GameObject.transform, roleId, (obj) =>
            {
                // RoleController may be missing, hence the null-conditional calls. The 250 scale
                // and the 180-degree Y rotation are applied either way.
                var role = obj.GetComponent<RoleController>();
                role?.InitConfigData(roleId,true);
                role?.PlayIdle();
                role?.SetCurrentActionDataToBase();
                obj.transform.localScale = new Vector3(250,250,250);
                obj.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            }, false);

        }
    }
}
