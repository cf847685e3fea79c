/*
 * Panel holding the challenge list and a claim-all button. Awake binds the references, hooks up
 * the MButton list and attaches the claim-all handler. OnEnable subscribes to the task-update and
 * payment-success events and refreshes, and OnDisable unsubscribes, so events only reach the panel
 * while it is enabled. A refresh reloads the list and shows claim-all only when some sub-task is
 * in state 1. A successful payment asks the servers for fresh task and battle-pass data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DualDanNewYearChallengeView : DDZMonoBehaviour
    {
        public DualDanNewYearChallengeList m_lisTask_DualDanNewYearChallengeList;
        public UISoundButton m_btnClaimAll_UISoundButton;

        public void InitUi()
        {
	        var components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
	        // The components are read in their configured order, so the list comes first and the
	        // claim-all button second.
	        m_lisTask_DualDanNewYearChallengeList = components.CurrentObject() as DualDanNewYearChallengeList;
	        m_btnClaimAll_UISoundButton = components.CurrentObject() as UISoundButton;
        }

        #region  添加MButton事件监听
        private List<MButton> ButtonList = new List<MButton>();

        private void RegisterButton()
        {
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            // After this assignment the field refers to the component's own list, so Clear in
            // UnRegisterButton empties that list as well.
            ButtonList = components.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // The loop goes backwards because RemoveButtonListener removes entries from this same
            // list while it is being walked.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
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
                // Removing the existing listeners first keeps repeated registration from stacking
                // duplicate handlers.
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
		#endregion

	    #region Unity Event
	    protected void Awake()
	    {
		    InitUi();
		    RegisterButton();
		    // The claim-all button is wired directly, outside the MButton list.
		    m_btnClaimAll_UISoundButton.AddListener(OnbtnClaimAllClicked);
	    }
		
	    protected void OnEnable()
	    {
		    OnAddListener();
		    // Each enable refreshes the panel, so it shows current data even after events were
		    // missed while it was disabled.
		    UpdateTaskInfo();
	    }
		
	    protected void OnDisable()
	    {
		    OnRemoveListener();
	    }		
	    
	    protected void OnDestroy()
	    {
		    UnRegisterButton();
	    }
	    #endregion
	    
        // 注意避免添加静态EventListener 静态监听EventListener过多易导致可能出现的OOM
	    public void OnAddListener()
	    {
		    EventCenter.Instance.Register(UIEventType.UI_DUALDANTASK_UPDATEINFO, UpdateTaskInfo);
		    EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, OnBuySuccess);
	    }
		
	    public void OnRemoveListener()
	    {
		    EventCenter.Instance.Unregister(UIEventType.UI_DUALDANTASK_UPDATEINFO, UpdateTaskInfo);
		    EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, OnBuySuccess);
	    }
		
	    private void UpdateTaskInfo()
	    {
		    m_lisTask_DualDanNewYearChallengeList.ReloadData();
		    CheckRewards();
	    }

	    /// <summary>
	    /// The product id is not consulted. Any successful payment triggers both requests.
	    /// </summary>
	    private void OnBuySuccess(string proId)
	    {
		    Singleton<DualDanTaskMgr>.Instance.SendDualDanTaskInfoVo();
		    MonoSingleton<FireBattlePassMgr>.Instance.SendReqFireBattlePassInfo();
	    }

	    public void OnButtonClick(MButton mButton)
	    {
		    if (mButton is null)
		    {
			    return;
		    }

		    // 防止连点
		    bool hasBeenClicked = mButton.HasBeenClicked();
		    if (hasBeenClicked)
		    {
			    return;
		    }
	    }
	    
		private void OnbtnClaimAllClicked()
        {
	        Singleton<DualDanTaskMgr>.Instance.SendDualDanTaskAllRewardVo();
        }

		/// <summary>
		/// Scans every sub-task of every task. State 1 is the same claimable state the item cell
		/// uses for its claim branch.
		/// </summary>
		private void CheckRewards()
        {
	        List<DualDanTaskMgr.TaskItem> taskList = Singleton<DualDanTaskMgr>.Instance.tasks;
	        bool hasReward = false;
	        for (int i = 0; i < taskList.Count; i++)
	        {
		        foreach (DualDanDailyTask task in taskList[i].subTasks)
		        {
			        if (task.state == 1)
			        {
				        hasReward = true;
				        break;
			        }
		        }
	        }
	        m_btnClaimAll_UISoundButton.gameObject.SetActiveEx(hasReward);
        }
	}
}
