/*
 * One day button in a row of day tabs. It shows a selected highlight, a lock when the day has no
 * tasks, and a red point when any of that day's tasks has state 1. Awake binds its controls and
 * buttons once. The owner then calls RefrashData with the selected day and this button's own day
 * index. A click on an unlocked button sends an event carrying that index.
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
public class UIUserBackDayBtn: DDZMonoBehaviour
{
    /// <summary>
    /// Event id sent with this button's day index when the button is clicked.
    /// </summary>
    private const int CHECK_USER_BACK_SHOW_DAY_LIST_EVENT = 5803;

    //关联对象控件
	/// <summary>
	///data-selected-image
	/// </summary>
public GameObject m_ImageState_GameObject;
	/// <summary>
	///data-selected-text
	/// </summary>
public Text m_Text;
	/// <summary>
	///data-selectable-text-lock
	/// </summary>
public GameObject m_lock_GameObject;
	/// <summary>
	///data-selectable-redPoint
	/// </summary>
public GameObject m_redPoint_GameObject;
	/// <summary>
	///Blue1_000
	/// </summary>
public GameObject m_normal_GameObject;


	 /// <summary>
    ///按钮绑定枚举定义 
    /// </summary>
     enum MButtonEventID
    {
		/// <summary>
		///dayButton
		/// </summary>
dayButton=1,

    }
        /// <summary>
        /// Day index from the last RefrashData; it is sent with the click event and used to read
        /// dailyTasks.
        /// </summary>
        private int index;

private List<MButton> ButtonList = new List<MButton>();
/// <summary>
/// Set false by RefrashData for days without tasks, which makes OnButtonClick ignore clicks.
/// </summary>
private bool CanClick = true;

	/// <summary>
	///初始化并查找指定脚本
	/// </summary>
public void InitUi()
{
#region 初始化控件
 UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();

  // Reset comes before the successive CurrentObject calls below, which fill the five fields in a
  // fixed order.
  uiRuntimeComponents.Reset();
//data-selected-image
 m_ImageState_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;

//data-selected-text
 m_Text = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;

//data-selectable-text-lock
 m_lock_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;

//data-selectable-redPoint
 m_redPoint_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;

//Blue1_000
 m_normal_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
#endregion 初始化控件
}

///绑定脚本按钮事件
void RegisterButton()
{
	UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
	  // Uses the component's own list object rather than a copy. Every entry is therefore already
	  // contained, so AddButtonListener only rebinds listeners.
	  ButtonList = uiRuntimeComponents.ButtonList;

	for (int iter = ButtonList.Count - 1; iter >= 0; --iter)
        {
            var mb = ButtonList[iter];
            AddButtonListener(mb);
        }
}

///解绑按钮事件
void UnRegisterButton()
{
	// Iterates backwards because RemoveButtonListener removes each entry from ButtonList during
	// the loop.
	for (int iter = ButtonList.Count - 1; iter >= 0; --iter)
        {
            var mb = ButtonList[iter];
            RemoveButtonListener(mb);
        }
	    ButtonList.Clear();
        ButtonList.TrimExcess();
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

            // Removing first leaves a single OnButtonClick listener no matter how often a button
            // is registered.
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
 // Clicks are dropped for locked days, for null buttons and for buttons whose HasBeenClicked
 // reports true.
 if(!CanClick)
 {
 return;
 }
   if (null == mButton)return ;			
  if (mButton.HasBeenClicked())  return;
  switch ((MButtonEventID)mButton.eventID)
{
			case MButtonEventID.dayButton:
  {
     EventCenter.Instance.SendEvent(CHECK_USER_BACK_SHOW_DAY_LIST_EVENT, index);
  }
  break;
}
}

        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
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
            SetView();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        public void InitView()
        {

        }

        public void SetView()
        {

        }

        public void RefrashData(int state = 0,int _index = 0)
        {
            index = _index;
            // dailyTasks[index] must exist. An empty task list shows the lock and makes CanClick
            // false.
            m_lock_GameObject.SetActiveEx(MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult.dailyTasks[index].Count < 1);
            CanClick = MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult.dailyTasks[index].Count > 0;
            // state is the selected day index, so only the button whose _index matches shows the
            // highlight. For example, state 2 highlights the button refreshed with _index 2.
            m_ImageState_GameObject.SetActiveEx(state == _index);
            bool hasDoneTask = false;
            // The red point shows when any task of the day has state 1; the loop stops at the
            // first such task.
            foreach(var item in MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult.dailyTasks[index])
            {
                if(item.state == 1)
                {
                    hasDoneTask = true;
                    break;
                }
            }
            m_redPoint_GameObject.SetActiveEx(hasDoneTask);
        }
}
}
