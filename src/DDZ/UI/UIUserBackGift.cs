/*
 * Shows one experience-reward box in a row. RefrashData reads the box at a given index from the
 * manager's task result, shows the required exp, and marks the box received, claimable or not yet
 * reached. Controls are bound in Awake, while button listeners are bound in OnEnable and torn down
 * in OnDisable. Pressing the box sends a claim request when enough exp is reached and the box is
 * unclaimed; otherwise it raises an event with the box index to show its reward. Releasing the box
 * raises the same event with -1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DDZ;
using DDZ.UI;
namespace DDZ.UI
{
//------------------代码生成工具自动生成的代码--------------------------
public class UIUserBackGift: DDZMonoBehaviour
{
    /// <summary>
    /// Event carrying the index of the pressed box, or -1 on release.
    /// </summary>
    private const int USER_BACK_REFRESH_GIFT_REWARD_EVENT = 5809;

    //关联对象控件
	/// <summary>
	///select1
	/// </summary>
public GameObject m_select1_GameObject;
	/// <summary>
	///receivedImg
	/// </summary>
public GameObject m_receivedImg_GameObject;
	/// <summary>
	///count
	/// </summary>
public Text m_count_Text;
	/// <summary>
	///getImage
	/// </summary>
public GameObject m_getImage_GameObject;
	/// <summary>
	///countget
	/// </summary>
public Text m_countget_Text;


	 /// <summary>
    ///按钮绑定枚举定义 
    /// </summary>
     enum MButtonEventID
    {
		/// <summary>
		///MButton
		/// </summary>
MButton=1,

    }
        /// <summary>
        /// exp, state and index are cached by RefrashData and read by the press handler. state
        /// keeps its old value after a claim until RefrashData runs again.
        /// </summary>
        private int exp;
        private int state;
        private int index;

private List<MButton> ButtonList = new List<MButton>();

	/// <summary>
	///初始化并查找指定脚本
	/// </summary>
public void InitUi()
{
#region 初始化控件
 UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();

  uiRuntimeComponents.Reset();
//select1
 m_select1_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;

//receivedImg
 m_receivedImg_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;

//count
 m_count_Text = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;

//getImage
 m_getImage_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;

//countget
 m_countget_Text = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
#endregion 初始化控件
}

    ///绑定脚本按钮事件
    void RegisterButton()
{
	UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
	  // Copies the component's list, so the Clear and null assignment in UnRegisterButton leave
	  // the component's own list intact.
	  ButtonList = new List<MButton>(uiRuntimeComponents.ButtonList);

	for (int iter = ButtonList.Count - 1; iter >= 0; --iter)
        {
            var mb = ButtonList[iter];
            AddButtonListener(mb);
        }
}

///解绑按钮事件
void UnRegisterButton()
{
	// Iterates backwards because RemoveButtonListener removes entries as the loop goes.
	for (int iter = ButtonList.Count - 1; iter >= 0; --iter)
        {
            var mb = ButtonList[iter];
            RemoveButtonListener(mb);
        }
	    ButtonList.Clear();
        ButtonList.TrimExcess();
        // ButtonList stays null after a disable until RegisterButton builds a new one in the next
        // OnEnable.
        ButtonList = null;
}
    /// <summary>
    ///按钮事件MButton 
    /// </summary>
    /// <param name="mButton"></param>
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

    /// <summary>
    ///按钮事件MButton 
    /// </summary>
    /// <param name="mButton"></param>
public void RemoveButtonListener(MButton mButton)
{
	if (mButton != null)
        {
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }
}

    /// <summary>
    ///点击MButton 
    /// </summary>
    /// <param name="mButton"></param>
public void OnButtonClick(MButton mButton)
{
   if (null == mButton)return ;			
  if (mButton.HasBeenClicked())  return;
  switch ((MButtonEventID)mButton.eventID)
{
			case MButtonEventID.MButton:
  {

  }
  break;
}
}

        protected void Awake()
        {
            InitUi();
            InitView();
        }

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        protected void OnEnable()
        {
            RegisterEventHandler();
            // Order matters here: RegisterButton must rebuild ButtonList before RegisterNewButton
            // reads its Count, because a disable leaves the list null.
            RegisterButton();
            RegisterNewButton();
            SetView();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        protected void OnDestroy()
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

        public void RefrashData(int _index)
        {
            // An index past the end of expRewards hides the box, so a row may hold more boxes than
            // there are rewards.
            if(_index < MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult.expRewards.Count)
            {
                gameObject.SetActiveEx(true);
                UserBackBoxInfoData boxData = MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult.expRewards[_index];
                exp = boxData.exp;
                index = _index;
                state = MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult.expRewardsState[_index];
                m_count_Text.text = boxData.exp.ToString();
                m_countget_Text.text = boxData.exp.ToString();
                // State 1 means received, so both the received mark and the get image are shown.
                // The highlight is reset here and may be turned on below.
                m_receivedImg_GameObject.SetActiveEx(state == 1);
                m_getImage_GameObject.SetActiveEx(state == 1);
                m_select1_GameObject.SetActiveEx(false);
                // Claimable case: state 0 with enough exp. For example, exp 100 with currentExp
                // 150 shows the get image and highlight, while currentExp 50 shows neither.
                if(state == 0 && MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult.currentExp >= boxData.exp)
                {
                    m_getImage_GameObject.SetActiveEx(true);
                    m_select1_GameObject.SetActiveEx(true);
                }
            }
            else
            {
                gameObject.SetActiveEx(false);
            }
        }

        private void RegisterNewButton()
        {
            // Only the first button is rebound. RemoveAllListeners is called on it, then press and
            // release handlers are attached in place of OnButtonClick.
            if (ButtonList.Count > 0)
            {
                MButton curBtn = ButtonList[0];
                curBtn.RemoveAllListeners();
                curBtn.AddPointerDownListener(showGiftReward);
                curBtn.AddPointerUpListener(hideGiftReward);
            }
        }

        private void showGiftReward(MButton mButton)
        {
            // A press on a reached, unclaimed box requests the claim and skips the preview event;
            // any other press shows the preview for this index.
            if(MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult.currentExp >= exp)
            {
                if (state == 0)
                {
                    MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackGift(index);
                    return;
                }
            }
            EventCenter.Instance.SendEvent(USER_BACK_REFRESH_GIFT_REWARD_EVENT, index);
        }

        private void hideGiftReward(MButton mButton)
        {
            EventCenter.Instance.SendEvent(USER_BACK_REFRESH_GIFT_REWARD_EVENT, -1);
        }
}
}
