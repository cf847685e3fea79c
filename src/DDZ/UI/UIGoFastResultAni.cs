/*
 * Plays the fast-mode result screen on a fixed timer. Awake fills the jackpot, the reward and one
 * car per player from GoFastContrlMgr.goFastGameEndResult. InitView schedules ShowRewards at 3 s,
 * and Awake schedules CloseSelf at 6 s. ShowRewards hides the other cars and moves the local
 * player's car to y 0 before showing the reward panel. CloseSelf, reached from the timer or the
 * close button, cancels pending invokes and swaps this window for UIJiesuanGoFast.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
//-AddUsing-

namespace DDZ.UI 

{
	public class UIGoFastResultAni : UIAniBaseView
	{
		#region ---MemberField---
		[HideInInspector]public  UnityEngine.RectTransform  m_PlayersComp_RectTransform;
		[HideInInspector]public  UnityEngine.UI.Text  m_TextAllReward_Text;
		[HideInInspector]public  UnityEngine.UI.Text  m_TextGetReward_Text;
		[HideInInspector]public  UnityEngine.GameObject  m_rewardComp_GameObject;
		#endregion
		#region ---Override---
		public override void initView()
		{ 
			base.initView();
			InitUi();
			//-AddInitCodeHere-
		}
		public void InitUi()
		{
			
			UIRuntimeComponents mRuntimeComp = gameObject.GetComponent<UIRuntimeComponents>();
			mRuntimeComp.Reset();
			// These are filled by position from CurrentObject after Reset, so the four lines must
			// keep the component's order.
			m_PlayersComp_RectTransform = mRuntimeComp.CurrentObject() as UnityEngine.RectTransform;
			m_TextAllReward_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_TextGetReward_Text = mRuntimeComp.CurrentObject() as UnityEngine.UI.Text;
			m_rewardComp_GameObject = mRuntimeComp.CurrentObject() as UnityEngine.GameObject;
			//-AddInitCode-

		}
		#endregion
		// ButtonOnClick Impl
		
		#region ---RegistButton---
		private enum MButtonEventID
		{
			//-ButtonEnumBinding-
			closeBtn = 1, //  [MButtonBinding] closeBtn -> closeBtn
			//-ButtonEnumBindingEnd-
		}
		private List<MButton> ButtonList = new List<MButton>();
		private void RegisterButton()
		{
			UIRuntimeComponents mRuntimeComp = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = mRuntimeComp.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton m = ButtonList[i];
				AddButtonListener(m);
			}
		}
		private void UnRegisterButton()
		{
			// The loop runs backwards because each RemoveButtonListener call takes the current
			// element out of this same list, which is shared with the component.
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
		#region ---LIFEUpdate---

		protected override void Awake()
		{
			base.Awake();
			InitView();
			RegisterButton();
			//-AddAwakeCodeHere-
			Invoke("CloseSelf", 6f);
		}

		public override void OnButtonClick(MButton mButton)
		{
			if (null == mButton) return;
			base.OnButtonClick(mButton);
			if (mButton.HasBeenClicked()) return;

			switch ((MButtonEventID)mButton.eventID)
			{
				//-ButtonOnClick-
				case MButtonEventID.closeBtn:
					CloseSelf();
				break;
			}
		}// OnButtonClick
		protected override void OnDestroy()
		{
            base.OnDestroy();
			UnRegisterButton();
		}

		public void CloseSelf()
		{
			// Cancels every pending Invoke on this object. Closing before 3 s therefore also drops
			// ShowRewards, and a button click keeps the 6 s timer from calling this a second time.
			CancelInvoke();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastResultAni>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanGoFast>();
		}

		public void ShowRewards()
		{
			// Hides every child except the last. Child 3, where InitView places the local player,
			// is then shown and moved to y 0 over 0.3 s, and the reward panel appears only once
			// that tween completes.
			for (int i = 0; i < m_PlayersComp_RectTransform.childCount - 1; i++)
			{
				m_PlayersComp_RectTransform.GetChild(i).gameObject.SetActiveEx(false);
			}
			Transform trans = m_PlayersComp_RectTransform.GetChild(3);
			SoundMgr.Instance.PlayVoice("gofast_result_reward");
			trans.gameObject.SetActiveEx(true);
			trans.DOLocalMove(new Vector3(trans.localPosition.x, 0, trans.localPosition.z), 0.3f).onComplete += delegate ()
			{
				m_rewardComp_GameObject.SetActiveEx(true);
			};
		}

		public void InitView()
		{
			CheckHpMax();
			// goFastGameEndResult must be set and rewards must hold at least one entry here; only
			// rewards[0].count is shown.
			m_TextAllReward_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.jackpot);
			m_TextGetReward_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.rewards[0].count);
			// selfIndex becomes 1 once the local player is placed, so later players shift down one
			// child to fill the gap left by child 3. With four players and the local one at index
			// 1: index 0 goes to child 0, index 1 to child 3, index 2 to child 1 and index 3 to
			// child 2.
			int selfIndex = 0;
			SoundMgr.Instance.PlayVoice("gofast_result_car");
			for (int i = 0; i < m_PlayersComp_RectTransform.childCount; i++)
			{
				if(i < Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.playerInfos.Count)
				{
					var mode = Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.playerInfos[i];
					UIGoFastResultPlayerCar uidata;
					int playerId = UserData.Instance.userId;
                    if (MonoSingleton<ReplayManager>.Instance.isReplay)
                    {
                        playerId = MonoSingleton<ReplayManager>.Instance.replayUserId;
                    }
                    if (mode.userId == playerId)
                    {
                        selfIndex = 1;
                        uidata = m_PlayersComp_RectTransform.GetChild(3).gameObject.TryAddComponent<UIGoFastResultPlayerCar>();
                    }
                    else
					{
                        uidata = m_PlayersComp_RectTransform.GetChild(i - selfIndex).gameObject.TryAddComponent<UIGoFastResultPlayerCar>();
                    }
					// The y offset uses the list index, not the child, so index 2 sits at -140
					// whichever car it lands on.
					uidata.transform.localPosition = new Vector3(uidata.transform.localPosition.x, -70*i, uidata.transform.localPosition.z);
					uidata.UpdateData(Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.playerInfos[i]);
				}
			}
			Invoke("ShowRewards", 3f);
		}

		public void CheckHpMax()
		{
			if(Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult!=null)
			{
				// Starting at 0 means an empty list, or only negative hp values, yields 0; the
				// test data below gives 16.
				int max = 0;
				foreach(var mode in Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.playerInfos)
				{
					max = mode.hp > max ? mode.hp : max;
				}
				Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.hpMax = max;
			}
		}
		public void testData()
		{
			// Overwrites the manager's end result with four fixed players, a jackpot and one
			// reward, which is enough for InitView and CheckHpMax to run.
			Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult = new GoFastGameEndResult();
			List<GoFastPlayerInfo> PlayerInfos = new List<GoFastPlayerInfo>();
			Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.playerInfos = PlayerInfos;
			GoFastPlayerInfo A = new GoFastPlayerInfo();
			A.hp = 8;
			A.rewardPercentage = "12.5%";
			A.name = "第一个";
			GoFastPlayerInfo B = new GoFastPlayerInfo();
			B.hp = 0;
			B.rewardPercentage = "32.5%";
			B.name = "第二个";
			GoFastPlayerInfo C = new GoFastPlayerInfo();
			C.hp = 16;
			C.rewardPercentage = "42.5%";
			C.name = "第三个";
			GoFastPlayerInfo D = new GoFastPlayerInfo();
			D.hp = 4;
			D.rewardPercentage = "22.5%";
			D.name = "第四个";
			PlayerInfos.Add(A);
			PlayerInfos.Add(B);
			PlayerInfos.Add(C);
			PlayerInfos.Add(D);
			
			Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.jackpot = 90000000000000;
			Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.rewards = new List<GoFastReward>();
			GoFastReward goFastReward = new GoFastReward();
			goFastReward.count = 900000000;
			Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.rewards.Add(goFastReward);
		}
		#endregion
	}// class
}// namespaces
