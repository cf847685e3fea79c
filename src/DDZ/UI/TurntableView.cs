/*
 * Drives an eight-slot prize wheel for the board-game activity. Awake binds references and buttons
 * from UIRuntimeComponents and subscribes to two DaFuWengMgr events, and every OnEnable redraws
 * the slots from the cached map info. Pressing the lottery button locks input and sends a
 * turntable request. DaFuWengMgr answers with TurntableLottery, which spins the wheel to the won
 * slot, or with TurnTableUserOperateState, which unlocks input. After the spin, OnFinish unlocks
 * input, hides the won slot, may redraw the wheel and opens the reward popup.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class TurntableView : DDZMonoBehaviour
    {
        #region Reference
		public RectTransform m_gift_RectTransform;
		public GameObject m_eff_select_GameObject;
		public DDZMirrorImage m_bg_DDZMirrorImage;
		public Text m_leftCount_Text;
		public Image m_btn_lottery_Image;
		#endregion

		private enum MButtonEventID:int
		{
			btn_lottery = 1,
			btn_close = 2,
		}

		//此View包含的按钮列表
		private List<MButton> ButtonList = new List<MButton>();
		private Sequence rotationQuence;
		/// <summary>
		/// Number of slots. The 45-degree steps in UpdateTableInfo assume it is 8.
		/// </summary>
		private int gridNum = 8;
		/// <summary>
		/// Input lock: false from a lottery press until OnFinish or a TurnTableUserOperateState
		/// event sets it back.
		/// </summary>
		private bool dfwCanRotation = true;
		#region 生命周期函数
		public void InitUi()
		{
			// Each CurrentObject call after Reset yields the next recorded reference, so the five
			// assignments below depend on this order.
			UIRuntimeComponents ui = gameObject.GetComponent<UIRuntimeComponents>();
			ui.Reset();
			m_gift_RectTransform = ui.CurrentObject() as RectTransform;
			m_eff_select_GameObject = ui.CurrentObject() as GameObject;
			m_bg_DDZMirrorImage = ui.CurrentObject() as DDZMirrorImage;
			m_leftCount_Text = ui.CurrentObject() as Text;
			m_btn_lottery_Image = ui.CurrentObject() as Image;
		}
		/// <summary>
		/// 注册按钮
		/// </summary>
		private void RegisterButton()
		{
			UIRuntimeComponents ui = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = ui.ButtonList;
			// Walks backwards over the list taken from UIRuntimeComponents. AddButtonListener does
			// not add a button that is already in the list.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mButton = ButtonList[i];
				AddButtonListener(mButton);
			}
		}

		/// <summary>
		/// 注销按钮
		/// </summary>
		private void UnRegisterButton()
		{
			// Iterates backwards because RemoveButtonListener removes each button from ButtonList
			// during the loop.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mButton = ButtonList[i];
				RemoveButtonListener(mButton);
			}
			ButtonList.Clear();
			ButtonList.TrimExcess();
		}

		/// <summary>
		/// 添加按钮监听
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
				// Clearing first leaves one OnButtonClick callback per button, even when the
				// button is registered twice.
				mButton.RemoveAllListeners();
				mButton.AddListener(OnButtonClick);
			}
		}

		//移除单个按钮的监听
		public void RemoveButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				mButton.onClick.RemoveAllListeners();
				ButtonList.Remove(mButton);
			}
		}

		//单个按钮的点击事件回调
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
			// While a spin is pending, both buttons, close included, only show a wait tip.
			if (dfwCanRotation == false)
			{
				GameCommon.ShowTips("请稍候");
				return;
			}
			switch (mButton.eventID)
			{
				//这里的case必须与UI设定的事件ID相对应
				case (int)MButtonEventID.btn_lottery:
					// The lock is set before sending, so repeated taps cannot send a second
					// request before the reply arrives.
					dfwCanRotation = false;
					MonoSingleton<DaFuWengMgr>.Instance.SendUseTurnTableInfo(MonoSingleton<DaFuWengMgr>.Instance.curMapType);
					break;
				case (int)MButtonEventID.btn_close:
					CloseView();
					break;
				default:
					break;
			}
		}

		protected void Awake()
		{
			InitUi();
			InitView();
			RegisterButton();
			RegisterEventHandler();
		}

		//注册事件
		public void RegisterEventHandler()
		{
			EventCenter.Instance.Register(DaFuWengEvent.TurntableLottery, StartLottery);
			EventCenter.Instance.Register(DaFuWengEvent.TurnTableUserOperateState, UpdateUserOperateState);
		}

		/// <summary>
		/// 注销事件
		/// </summary>
		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(DaFuWengEvent.TurntableLottery, StartLottery);
			EventCenter.Instance.Unregister(DaFuWengEvent.TurnTableUserOperateState, UpdateUserOperateState);
		}

		protected void OnEnable()
		{
			SetView();
		}

		protected void OnDisable()
		{
		}

		protected void OnDestroy()
		{
			UnRegisterButton();
			UnRegisterEventHandler();
		}

		public void OnAddListener()
		{
		}
		public void OnRemoveListener()
		{
		}

		//设置固定文本内容,游戏玩法跳转按钮等
		public void InitView()
		{
		}
		#endregion

		//可接受用户操作的状态
		private void UpdateUserOperateState(int state = 1)
		{
			// Only 1 unlocks; any other state locks the wheel.
			dfwCanRotation = state == 1 ? true : false;
		}

		//固定格子的轮盘内容
		private void UpdateTableInfo()
		{
            DFWMapInfoResult mapInfoResult = MonoSingleton<DaFuWengMgr>.Instance.dfwMapInfoResult;
			if (mapInfoResult == null)
			{
				return;
			}
			string bgPath = "UI/Atlas/DaFuWeng/main/bg_dfw_wheel2_common.png";
			string gridBgPath = "UI/Atlas/DaFuWeng/main/bg_dfw_wheel1_common.png";
			string btnImgPath = "UI/Atlas/DaFuWeng/main/bg_dfw_wheel3_common.png";
			Vector2 gridSize = new Vector2(168, 252);
			if (MonoSingleton<DaFuWengMgr>.Instance.curMapType == "advanced")
			{
				bgPath = "UI/Atlas/DaFuWeng/main/bg_dfw_wheel2_senior.png";
				gridBgPath = "UI/Atlas/DaFuWeng/main/bg_dfw_wheel1_senior.png";
				btnImgPath = "UI/Atlas/DaFuWeng/main/bg_dfw_wheel3_senior.png";
				gridSize = new Vector2(168, 276);
			}
			GameCommon.LoadImage(m_bg_DDZMirrorImage, bgPath, ImageSizeType.None, null, false);
			GameCommon.LoadImage(m_btn_lottery_Image, btnImgPath, ImageSizeType.NativeSize, null, false);

			m_leftCount_Text.text = string.Format("次数:{0}", mapInfoResult.turntableTimes);
			List<DFWRewardItem> tableRewardList = mapInfoResult.turntableRewards;
			// This is the index of the first slot holding a real reward, or 0 if none does. The
			// wheel is turned to the angle StartLottery would stop at for that slot; for example,
			// index 2 gives -45 * (8 - 2) = -270 degrees.
			int rewardIndex = 0;
			for (int i = 0; i < tableRewardList.Count; i++)
			{
				DFWRewardItem rewardItem = tableRewardList[i];
				if (rewardItem != null && rewardItem.count > 0 && string.IsNullOrEmpty(rewardItem.itemId) == false)
				{
					rewardIndex = i;
					break;
				}
			}
			m_gift_RectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, -45 * (gridNum - rewardIndex)));
			// Loops over gridNum children while indexing turntableRewards by the same i, so the
			// list needs at least 8 entries.
			for (int i = 0; i < gridNum; i++)
			{
				Transform child = m_gift_RectTransform.GetChild(i);
				child.GetComponent<RectTransform>().sizeDelta = gridSize;
				GameCommon.LoadImage(child.GetComponent<Image>(), gridBgPath, ImageSizeType.None, null, false);
				Image giftImage = child.Find("reward").GetComponent<Image>();
				Text countText = child.Find("count").GetComponent<Text>();

				// Old item prefabs under the reward image are destroyed immediately so that a
				// redraw does not stack them.
				for (int j = giftImage.transform.childCount - 1; j >= 0; j--)
				{
					GameObject.DestroyImmediate(giftImage.transform.GetChild(j).gameObject);
				}

				if (tableRewardList[i] != null && tableRewardList[i].count > 0 && string.IsNullOrEmpty(tableRewardList[i].itemId) == false)
				{
					if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem configItem, tableRewardList[i].itemId))
					{
						string prefabPath;
						// A prefabPath config wins over imagePath. With a prefab, the base image
						// is made transparent and the prefab is scaled to 0.65.
						if (configItem.TryGetString(out prefabPath, "prefabPath"))
						{
							giftImage.color = new Color(1, 1, 1, 0);
							GameCommon.LoadPrefabByItemId(giftImage.transform, "item", tableRewardList[i].itemId, "prefabPath", (obj) =>
							{
								obj.transform.localScale = Vector3.one * 0.65f;
							});
						}
						else if (configItem.TryGetString(out prefabPath, "imagePath"))
						{
							giftImage.color = Color.white;
							GameCommon.LoadImageByItemId(giftImage, "item", tableRewardList[i].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
						}
					}
					countText.text = GameCommon.ConvertLongNum2DisplayStrNew(tableRewardList[i].count);
					giftImage.gameObject.SetActiveEx(true);
					countText.gameObject.SetActiveEx(true);
				}
				else
				{
					// Slots that are null, have count 0 or have no item id hide both icon and
					// count.
					giftImage.gameObject.SetActiveEx(false);
                    countText.gameObject.SetActiveEx(false);
				}
			}
		}

		public void SetView()
		{
			UpdateTableInfo();
		}
		// 开始抽奖
		private void StartLottery()
		{
            DFWUseTurnTableInfoResult result = MonoSingleton<DaFuWengMgr>.Instance.dfwUseTurnTableInfoResult;
			if (result == null)
			{
				return;
			}
			// A running spin is killed before a new one starts, so two sequences never rotate the
			// wheel at once.
			if (rotationQuence != null)
			{
				rotationQuence.Kill();
				rotationQuence = null;
			}
			m_leftCount_Text.text = string.Format("次数:{0}", result.turntableTimes);
			int rewardIndex = result.reward.id;
			//讲解
			SoundMgr.Instance.PlayVoice("turnplate", null);
			//计算中奖索引对应的转动角度（规定顺时针为0到360）
			int gridIndex = (gridNum - rewardIndex) % gridNum;
			float gridAngle = 360f / gridNum;
			// Worked example for reward id 3: gridIndex is 5 and gridAngle is 45, so targetAngle =
			// -225 - (8/4 + 1) * 360 = -1305, which includes three extra turns.
			float targetAngle = -gridIndex * gridAngle - (gridNum / 4 + 1) * 360f;
			float curAngle = m_gift_RectTransform.localEulerAngles.z; //当前角度，左上到0，右上到90，左下到270
			//转动
			rotationQuence = DOTween.Sequence();
			var headInTween = m_gift_RectTransform.DORotate(new Vector3(0, 0, 50), 0.4f, RotateMode.LocalAxisAdd);
			// The second tween adds targetAngle - 50 + 360 - curAngle, which cancels the 50-degree
			// wind-up and the start angle, so the wheel ends at targetAngle + 360. From curAngle
			// 90 with targetAngle -1305, it adds -1085 and ends at -945, the same position as 135
			// degrees.
			var outTween = m_gift_RectTransform.DORotate(new Vector3(0, 0, targetAngle - 50 + (360 - curAngle)), 4.1f, RotateMode.LocalAxisAdd);
			rotationQuence.Append(headInTween);
			rotationQuence.Append(outTween);
			rotationQuence.Play();
			// rewardIndex is captured here, and OnFinish uses it as the child index of the won
			// slot.
			rotationQuence.OnComplete(() =>
			{
				rotationQuence = null;
				OnFinish(rewardIndex);
			});
		}

		// 抽奖结束
		private void OnFinish(int rewardIndex)
		{
			m_eff_select_GameObject.SetActiveEx(true);
			// The selection effect shows for one second before input is unlocked and the result is
			// applied.
			GameCommon.DelayCallBack(1f, () =>
			{
				m_eff_select_GameObject.SetActiveEx(false);
				dfwCanRotation = true;
				GameCommon.ColorDebug("dev say rewardIndex：" + rewardIndex, null);
				Transform child = m_gift_RectTransform.GetChild(rewardIndex);
				if (child != null)
				{
					child.Find("reward").gameObject.SetActiveEx(false);
					child.Find("count").gameObject.SetActiveEx(false);
				}
				//通知地图层转盘结束
				EventCenter.Instance.SendEvent(DaFuWengEvent.TurntableFinish);

				DFWUseTurnTableInfoResult result = MonoSingleton<DaFuWengMgr>.Instance.dfwUseTurnTableInfoResult;
				if (result == null)
				{
					return;
				}
				// The wheel is redrawn only when every slot in the new list still holds a reward.
				// If any slot is empty, the redraw is skipped and the won slot stays hidden as set
				// above.
				bool needUpdate = true;
				for (int i = 0; i < result.turntableRewards.Count; i++)
				{
					DFWRewardItem rewardItem = result.turntableRewards[i];
					if (rewardItem == null || string.IsNullOrEmpty(rewardItem.itemId) || rewardItem.count <= 0)
					{
						needUpdate = false;
						break;
					}
				}
				if (needUpdate)
				{
					//刷新轮盘
					UpdateTableInfo();
				}
				// 打开转盘获得界面
				DFWRewardItem reward = result.reward;
				List<RewardItem> _rewardList = new List<RewardItem>();
				RewardItem rewardItemTemp = new RewardItem(reward.itemId, reward.count, "", 0);
				_rewardList.Add(rewardItemTemp);
				UIRewardPopupsMgr.Instance.OpenWindowNormal(_rewardList);
			});
		}
		//关闭View
		private void CloseView()
		{
			// Hides the view, then runs the callback given to InitParams, if there is one.
			gameObject.SetActiveEx(false);
			if(_callClose != null)
			{
				_callClose();
			}
		}

		private System.Action _callClose;
		public void InitParams(System.Action callClose)
		{
			_callClose = callClose;
		}
	}
}
