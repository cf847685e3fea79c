/*
 * Drives the task window's left tab column and right content panels, with tabToContentView tying
 * each tab to its panel; only the achievement tab is mapped here. initView caches the transforms
 * once. Each OnEnable registers button handlers, opens the achievement tab if UITaskMgr asked for
 * it, and refreshes that tab's red point. Selecting a tab toggles every left child's selected look
 * and shows only the mapped panel; for the achievement panel it also hands the panel to
 * AchievementMgr and requests its data.
 */
using DDZ;
using Google.Protobuf.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
	public class UITaskView : UIBaseView
	{
		private Transform trans_left;

		private Transform trans_right;

		/// <summary>
		/// Maps each left tab button to its right-hand panel; ClickTab looks tabs up here.
		/// </summary>
		private Dictionary<GameObject, GameObject> tabToContentView = new Dictionary<GameObject, GameObject>();

		private Button btn_close;

		private Button btn_ach_tab;
		private GameObject btn_ach_tab_red;
		//成就
		private UITaskAchievement achievementView;

		public override void OnAddListener()
		{
            base.OnAddListener();
		}
		public override void OnRemoveListener()
		{
            base.OnRemoveListener();
		}
        
        public override void initView()
        {
            base.initView();
			Transform contentRootTrans = this.transform.Find("ContentRoot");
			trans_left = contentRootTrans.Find("Left");
			trans_right = contentRootTrans.Find("Right");

			btn_close = contentRootTrans.Find("CloseBtn").GetComponent<Button>();

			btn_ach_tab = trans_left.Find("Achievement").GetComponent<Button>();
			btn_ach_tab_red = btn_ach_tab.transform.Find("redPointSimple").gameObject;

			Singleton<AchievementMgr>.Instance.isFirstReq = false;

			// Searches inactive children too, since the panel may start hidden.
			achievementView = trans_right.GetComponentInChildren<UITaskAchievement>(true);
			tabToContentView[btn_ach_tab.gameObject] = achievementView.gameObject;
        }

		protected override void OnEnable()
		{
			base.OnEnable();
			InitButtonsRegister();
			InitLeftTabs();
			InitViewShow();
			SwitchTabsRedPoints();
		}

		protected override void OnDisable()
		{
			base.OnDisable();
		}
		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		void InitButtonsRegister()
		{
			// Closing asks UITaskMgr for task info, closes the window and plays the close sound.
			btn_close.onClick.AddListener(()=> 
			{
				MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>(true, null);

				DDZ.SoundMgr.Instance.PlayVoice("effect_btn_close", null);
			});

			// Every child of the left column is wired to LeftTabClickFunc, so each child needs a
			// Button component.
			for (int i = 0; i < trans_left.childCount; i++)
			{
				GameCommon.RegisterButtonClickEvent(
					trans_left.GetChild(i).GetComponent<Button>(),
					LeftTabClickFunc,
					true,
					true
					);
			}
		}

		void InitLeftTabs()
		{
		}

		void InitViewShow()
		{
			if (MonoSingleton<UITaskMgr>.Instance.taskOpenView == TaskOpenView.Achievement)
			{
				ClickTab(btn_ach_tab.gameObject);
			}

			// The requested view is consumed once; later openings start from the default.
			MonoSingleton<UITaskMgr>.Instance.taskOpenView = TaskOpenView.Default;
		}

		void SwitchTabsRedPoints()
		{
			//成就
			int Achievement_typeId = MonoSingleton<UITaskMgr>.Instance.TaskInfoFindTypeIdRedPoint("achievementSystem");
			// The red point shows only when a positive type id is found for "achievementSystem".
			btn_ach_tab_red.SetActive(Achievement_typeId > 0);
		}

		void LeftTabClickFunc(Button btn)
		{
			if (btn != null)
			{
				ClickTab(btn.gameObject);
			}
		}

		void ClickTab(GameObject tab_go)
		{
			for (int i = 0; i < trans_left.childCount; i++)
			{
				// Each tab child needs "selected" and "unselect_wenzi" children; exactly one of
				// the two is active per tab.
				trans_left.GetChild(i).Find("selected").gameObject.SetActive(tab_go == trans_left.GetChild(i).gameObject);

				trans_left.GetChild(i).Find("unselect_wenzi").gameObject.SetActive(tab_go != trans_left.GetChild(i).gameObject);
			}

			//Tab左边切换完成
			SwitchOpen(trans_right, tabToContentView[tab_go].transform);
		}

		void SwitchOpen(Transform parent, Transform open)
		{
			for (int i = 0; i < parent.childCount; i++)
			{
				// Only the panel mapped to the clicked tab stays active.
				parent.GetChild(i).gameObject.SetActive(open == parent.GetChild(i));
			}


			//右边的
			if (open == achievementView.transform)
			{
				// The panel is handed to AchievementMgr before the info request is sent.
				Singleton<AchievementMgr>.Instance.uiAchievement = open.GetComponent<UITaskAchievement>();
				Singleton<AchievementMgr>.Instance.SendReqAchievementInfo(false);
			}
		}

	}
}
