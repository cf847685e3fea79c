/*
 * Shows the daily task list and a three-node sign-in progress bar with gift buttons for a
 * peak-race activity. Awake binds the widgets, creates the task list component, hooks up the gift
 * buttons and subscribes to the task-info event; each OnEnable sends a task-info request. The
 * event argument, a PeakRaceTaskInfoData, drives UpdateUI, which stores the sign-in info, redraws
 * the bar and node states, and reloads the task list. The stored info is later read by the
 * press-and-hold reward preview and by GetSignInRewards, which sends a claim only for a node that
 * is reached and not yet claimed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DDZ.EnhancedUI.EnhancedScroller;
using ProtoBuf;

namespace DDZ.UI {
    /// <summary>
    /// Payload delivered with the task-info event: today's tasks plus the sign-in progress and its
    /// reward nodes.
    /// </summary>
    public class PeakRaceTaskInfoData
    {
        public List<DailyTaskItem> taskList;
        public PeakRaceSignInInfo signInInfo;
    }

    public class pre_task : DDZMonoBehaviour {
        #region 生成代码
        #region UI元素
        //无数据文本
        public UnityEngine.GameObject m_dot_empty_3_GameObject;
        //top_进度条
        public UnityEngine.RectTransform m_top_s_percent_RectTransform;
        //无数据文本
        public UnityEngine.GameObject m_dot_empty_5_GameObject;
        //无数据文本
        public UnityEngine.GameObject m_dot_empty_7_GameObject;
        //无数据文本
        public UnityEngine.GameObject m_txt_empty_3_GameObject;
        //无数据文本
        public UnityEngine.GameObject m_txt_empty_5_GameObject;
        //无数据文本
        public UnityEngine.GameObject m_txt_empty_7_GameObject;
        //dot3
        public UnityEngine.GameObject m_dot3_GameObject;
        //dot5
        public UnityEngine.GameObject m_dot5_GameObject;
        //dot7
        public UnityEngine.GameObject m_dot7_GameObject;
        //txt_sign_3
        public UnityEngine.GameObject m_txt_sign_3_GameObject;
        //txt_sign_5
        public UnityEngine.GameObject m_txt_sign_5_GameObject;
        //txt_sign_7
        public UnityEngine.GameObject m_txt_sign_7_GameObject;
        //任务列表
        public UnityEngine.GameObject m_listTask_GameObject;
        //任务签到
        public UnityEngine.UI.Text m_txt_sign_count_Text;
        /// <summary>
        /// Per-node widgets for the three sign-in nodes: select marks a node that is reached but
        /// unclaimed, gift_got marks a claimed one, and the buttons either claim a reward or
        /// preview it.
        /// </summary>
        public UnityEngine.GameObject m_select_3_GameObject;
        public UnityEngine.GameObject m_select_5_GameObject;
        public UnityEngine.GameObject m_select_7_GameObject;
        public UnityEngine.GameObject m_gift_got_3_GameObject;
        public UnityEngine.GameObject m_gift_got_5_GameObject;
        public UnityEngine.GameObject m_gift_got_7_GameObject;
        public MButton m_gift_3_MButton;
        public MButton m_gift_5_MButton;
        public MButton m_gift_7_MButton;
        //空区域，用于创建礼物预览界面
        public UnityEngine.GameObject m_giftPreView_GameObject;
        //奖励组
        public UnityEngine.RectTransform m_giftPreViewGroup_RectTransform;
        //奖励item预制节点
        public UnityEngine.GameObject m_giftPreViewItem_GameObject;
        //空列表提示文本
        public UnityEngine.UI.Text m_txt_empty_tip_Text;
        //背景板
        public UnityEngine.RectTransform m_img_bg_RectTransform;

        //任务列表组件
        private pre_taskListComponent taskListComponent;
        //签到信息
        private PeakRaceSignInInfo peakRaceSignInInfo;
        #endregion

        #region 初始化
		public void InitUi()
		{
	        // Reset rewinds UIRuntimeComponents and each CurrentObject call yields the next bound
	        // object, so adding or reordering a field here must follow the bound order, or fields
	        // receive the wrong object or null.
	        UIRuntimeComponents itemGroup = this.gameObject.GetComponent<UIRuntimeComponents>();
	        itemGroup.Reset();
	        m_dot_empty_3_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_top_s_percent_RectTransform = itemGroup.CurrentObject() as UnityEngine.RectTransform;
	        m_dot_empty_5_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_dot_empty_7_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_txt_empty_3_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_txt_empty_5_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_txt_empty_7_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_dot3_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_dot5_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_dot7_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_txt_sign_3_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_txt_sign_5_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_txt_sign_7_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_listTask_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_txt_sign_count_Text = itemGroup.CurrentObject() as UnityEngine.UI.Text;
	        m_select_3_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_select_5_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_select_7_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_gift_got_3_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_gift_got_5_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_gift_got_7_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_gift_3_MButton = itemGroup.CurrentObject() as MButton;
	        m_gift_5_MButton = itemGroup.CurrentObject() as MButton;
	        m_gift_7_MButton = itemGroup.CurrentObject() as MButton;
	        m_giftPreView_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_giftPreViewGroup_RectTransform = itemGroup.CurrentObject() as UnityEngine.RectTransform;
	        m_giftPreViewItem_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_txt_empty_tip_Text = itemGroup.CurrentObject() as UnityEngine.UI.Text;
	        m_img_bg_RectTransform = itemGroup.CurrentObject() as UnityEngine.RectTransform;
		}
		#endregion

        #region ButtonClick
		/// <summary>
		/// Compared with MButton.eventID; OnButtonClick maps 1, 2 and 3 to days 3, 5 and 7.
		/// </summary>
		private enum MButtonEventID
		{
			gift_3 = 1,
			gift_5 = 2,
			gift_7 = 3,
		}

		private List<MButton> ButtonList = new List<MButton>();
        //业务方法需要的模型
		private void RegisterButton()
		{
		    UIRuntimeComponents itemGroup = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = itemGroup.ButtonList;

		    // Attaches OnButtonClick to each collected button; a button already in ButtonList is
		    // not added again.
		    for (int i = ButtonList.Count - 1; i >= 0; i--)
		    {
		        MButton mbutton = ButtonList[i];
		        this.AddButtonListener(mbutton);
		    }
		}

		private void UnRegisterButton()
		{
		    // Iterates from the end because RemoveButtonListener removes entries from ButtonList
		    // during the loop.
		    for (int i = ButtonList.Count - 1; i >= 0; i--) 
		    {
		        MButton mbutton = ButtonList[i];
		        this.RemoveButtonListener(mbutton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
		}

		public void AddButtonListener(MButton mButton) {

            if (mButton != null) {
                //重复注册检测
                if (!ButtonList.Contains(mButton)) {
                    ButtonList.Add(mButton);
                }

                // Existing listeners are removed first, so repeated calls leave exactly one
                // OnButtonClick handler.
                mButton.RemoveAllListeners();
		        mButton.AddListener(OnButtonClick);
		    }
		}

		public void RemoveButtonListener(MButton mButton) {

            if (mButton != null) {
                mButton.onClick.RemoveAllListeners();
		        ButtonList.Remove(mButton);
			}
		}

		public void OnButtonClick(MButton mButton)
		{
		    if (mButton == null) return;
            // Returns early whenever HasBeenClicked reports true for this button.
            if (mButton.HasBeenClicked()) return;

            var eventID = mButton.eventID;
            // The day passed on is matched against the node goals in GetSignInRewards, which
            // decides whether a claim is sent.
            switch (eventID) {
                case (int)MButtonEventID.gift_3:
                    GameCommon.ColorDebug("fenrovia say gift_3", null);
                    this.GetSignInRewards(3);
                    break;
                case (int)MButtonEventID.gift_5:
                    GameCommon.ColorDebug("fenrovia say gift_5", null);
                    this.GetSignInRewards(5);
                    break;
                case (int)MButtonEventID.gift_7:
                    GameCommon.ColorDebug("fenrovia say gift_7", null);
                    this.GetSignInRewards(7);
                    break;
            }
		}
        #endregion

        #endregion

        #region Unity 生命周期
		protected void Awake()
		{
            // InitUi must run before InitView, which reads m_txt_empty_tip_Text and
            // m_listTask_GameObject; the event subscription is made once here, and the request is
            // sent from OnEnable.
            this.InitUi();
            this.InitView();
            this.RegisterButton();

		    this.RegisterEventHandler();
		}

        public void RegisterEventHandler() {
			EventCenter.Instance.Register(EventCode.UWAMessage.PEAK_RACE_DAY_TASK_INFO, this.UpdateUI);
        }

        public void UnRegisterEventHandler() {
			EventCenter.Instance.Unregister(EventCode.UWAMessage.PEAK_RACE_DAY_TASK_INFO, this.UpdateUI);
        }
        #endregion

        #region UI事件注册
        protected void OnEnable()
		{
            // Requests fresh task info on every activation; the answer arrives through the
            // task-info event handled by UpdateUI.
            this.SetView();
		}

		protected void OnDisable()
		{
		}
        #endregion

        #region 卸载
        protected void OnDestroy()
		{
            //卸载 按钮链
            this.UnRegisterButton();

            //卸载 事件中心
            this.UnRegisterEventHandler();
		}
        #endregion

        #region UI事件
		public void OnAddListener()
		{
		}

		public void OnRemoveListener()
		{
		}
        #endregion

        #region 初始化
        public void InitView()
		{
            GameObjectEx.SetActiveEx(this.m_txt_empty_tip_Text.gameObject, false);

            taskListComponent = this.m_listTask_GameObject.TryAddComponent<pre_taskListComponent>();

        }
        #endregion

        #region 设置视图
        public void SetView() {
            MonoSingleton<PeakRaceMgr>.Instance.SendPeakMatchTaskInfo();
        }
        #endregion

        #region 响应事件
        /// <summary>
        /// Ignores any argument that is not PeakRaceTaskInfoData. The sign-in info is stored before
        /// UpdateTopSignIn runs, because that method and the later button handlers read the field,
        /// not the argument.
        /// </summary>
        private void UpdateUI(object obj) {

            var data = obj as PeakRaceTaskInfoData;
            if (data == null) {
                return;
            }
                       
            this.peakRaceSignInInfo = data.signInInfo;
            this.UpdateTopSignIn();
            this.UpdateTaskList(data);

            //刷新 提示区 空白
            if (data.taskList == null || data.taskList.Count == 0) {
                m_txt_empty_tip_Text.text = "今日任务已全部完成";
                GameObjectEx.SetActiveEx(this.m_txt_empty_tip_Text.gameObject, true);
            } else {
                GameObjectEx.SetActiveEx(this.m_txt_empty_tip_Text.gameObject, false);
            }

        }

        private void UpdateTopSignIn() {

            // Requires exactly three nodes, indexed 0 to 2 below; any other count, or missing
            // info, leaves the top area as it was.
            if (peakRaceSignInInfo == null || peakRaceSignInInfo.nodeList.Count != 3) {
                return;
            }

            int progress = peakRaceSignInInfo.progress;

            // Progress is clamped to 0–7, the range the 868-unit bar spans. Example: progress 9 is
            // shown as 7 with a full bar.
            if (progress > 7) {
                progress = 7;
            } else if (progress < 0) {
                progress = 0;
            }

            var nodes = peakRaceSignInInfo.nodeList;

            m_txt_sign_count_Text.text = $"{progress}";

            // With example goals 3, 5 and 7 and progress 4, the first node shows its dot and sign
            // text, the other two show their empty dot and empty text, and the first node's select
            // mark appears only if its recvStat is 0.
            GameObjectEx.SetActiveEx(this.m_dot3_GameObject, progress >= nodes[0].goal);
            GameObjectEx.SetActiveEx(this.m_dot5_GameObject, progress >= nodes[1].goal);
            GameObjectEx.SetActiveEx(this.m_dot7_GameObject, progress >= nodes[2].goal);

            GameObjectEx.SetActiveEx(this.m_select_3_GameObject, progress >= nodes[0].goal && nodes[0].recvStat == 0);
            GameObjectEx.SetActiveEx(this.m_select_5_GameObject, progress >= nodes[1].goal && nodes[1].recvStat == 0);
            GameObjectEx.SetActiveEx(this.m_select_7_GameObject, progress >= nodes[2].goal && nodes[2].recvStat == 0);

            // Each button stores its node index, so showGiftReward can find that node's rewards in
            // nodeList.
            m_gift_3_MButton.paramObject = 0;
            m_gift_5_MButton.paramObject = 1;
            m_gift_7_MButton.paramObject = 2;
			//任务日签按钮按下时，给它monobutton 添加一个点击监听事件 根据服务器传来的日签数值判断是否应该添加这些事件
            if (progress < nodes[0].goal || nodes[0].recvStat == 1) {
                m_gift_3_MButton.AddPointerDownListener(showGiftReward);
                m_gift_3_MButton.AddPointerUpListener(hideGiftReward);
            }

            if (progress < nodes[1].goal || nodes[1].recvStat == 1) {
                m_gift_5_MButton.AddPointerDownListener(showGiftReward);
                m_gift_5_MButton.AddPointerUpListener(hideGiftReward);
            }

            if (progress < nodes[2].goal || nodes[2].recvStat == 1) {
                m_gift_7_MButton.AddPointerDownListener(showGiftReward);
                m_gift_7_MButton.AddPointerUpListener(hideGiftReward);
            }


            // A reached node shows gift_got when recvStat is 1 and select when recvStat is 0; any
            // other recvStat shows neither.
            GameObjectEx.SetActiveEx(this.m_gift_got_3_GameObject,
                progress >= nodes[0].goal && nodes[0].recvStat == 1);
            GameObjectEx.SetActiveEx(this.m_gift_got_5_GameObject,
                progress >= nodes[1].goal && nodes[1].recvStat == 1);
            GameObjectEx.SetActiveEx(this.m_gift_got_7_GameObject,
                progress >= nodes[2].goal && nodes[2].recvStat == 1);

            GameObjectEx.SetActiveEx(this.m_txt_sign_3_GameObject, progress >= nodes[0].goal);
            GameObjectEx.SetActiveEx(this.m_txt_sign_5_GameObject, progress >= nodes[1].goal);
            GameObjectEx.SetActiveEx(this.m_txt_sign_7_GameObject, progress >= nodes[2].goal);

            GameObjectEx.SetActiveEx(this.m_dot_empty_3_GameObject, progress < nodes[0].goal);
            GameObjectEx.SetActiveEx(this.m_dot_empty_5_GameObject, progress < nodes[1].goal);
            GameObjectEx.SetActiveEx(this.m_dot_empty_7_GameObject, progress < nodes[2].goal);

            GameObjectEx.SetActiveEx(this.m_txt_empty_3_GameObject, progress < nodes[0].goal);
            GameObjectEx.SetActiveEx(this.m_txt_empty_5_GameObject, progress < nodes[1].goal);
            GameObjectEx.SetActiveEx(this.m_txt_empty_7_GameObject, progress < nodes[2].goal);

            // Bar width scales linearly: progress 4 gives 868 * 4 / 7 ≈ 496 units, with the height
            // fixed at 12.
            m_top_s_percent_RectTransform.sizeDelta = new Vector2(868f * progress / 7f, 12f);
        }
        
        //预览文字
        private void showGiftReward(MButton mButton) {

            // paramObject holds the node index set in UpdateTopSignIn, so this handler relies on
            // that method having run with three nodes.
            var preViewIndex = (int)mButton.paramObject;
            var rewardNode = peakRaceSignInInfo.nodeList[preViewIndex];

            // Every existing row is hidden first. Rows 0 to count-1 are then reused by child index
            // and shown, missing rows are cloned from the template, and any surplus rows stay
            // hidden.
            GameCommon.HideAllChild(m_giftPreViewGroup_RectTransform);

            var rewards = rewardNode.rewards;
            int count = rewards.Count;

            for (int i = 0; i < count; i++) {
                GameObject rewardItemNode = null;
                if (i < m_giftPreViewGroup_RectTransform.childCount) {
                    rewardItemNode = m_giftPreViewGroup_RectTransform.GetChild(i).gameObject;
                } else {
                    rewardItemNode = Instantiate(m_giftPreViewItem_GameObject, m_giftPreViewGroup_RectTransform);
                }

                var rewardItem = rewards[i];

                UIRuntimeComponents itemGroup = rewardItemNode.GetComponent<UIRuntimeComponents>();
                itemGroup.Reset();
                UnityEngine.UI.Image m_img_icon_Img = itemGroup.CurrentObject() as UnityEngine.UI.Image;
                UnityEngine.UI.Text m_txt_txtRewardNum_Text = itemGroup.CurrentObject() as UnityEngine.UI.Text;

                // The icon is loaded only when the item config has an imagePath for this itemId;
                // otherwise a reused row keeps whatever icon it last had.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imageUrl, rewardItem.itemId, "imagePath")) {
                    GameCommon.LoadImage(m_img_icon_Img, imageUrl, ImageSizeType.NativeSizeScale);
                }
                m_txt_txtRewardNum_Text.text = GameCommon.ConvertLongNum2DisplayStr(rewardItem.count);

                GameObjectEx.SetActiveEx(rewardItemNode, true);
            }

            // Width is 64 per item, plus 8 between items and 16 of padding: 3 rewards give 3*64 +
            // 2*8 + 16 = 224, and no rewards give 8.
            var bgWidth = count * 64 + (count - 1) * 8 + 16;
            m_img_bg_RectTransform.sizeDelta = new Vector2(bgWidth, 80f);

            // The popup is placed 30 units to the right of the pressed button's local x, at a
            // fixed local y of 110.
            var lineItemX = mButton.GetComponent<RectTransform>().localPosition.x;
            //Transform's position属性是对应世界坐标系的位置 RectTransform的position属性放生矫正，和Canvas的个数有关，所以需要采用 local transform
            m_giftPreView_GameObject.GetComponent<RectTransform>().localPosition = new Vector2(lineItemX+30, 110f);

            GameObjectEx.SetActiveEx(this.m_giftPreView_GameObject, true);
        }
        //关闭预览文字
        private void hideGiftReward(MButton mButton) {
            // Bound to pointer-up, so the preview stays visible only while the gift button is
            // held.
            GameObjectEx.SetActiveEx(this.m_giftPreView_GameObject, false);
        }

        private void UpdateTaskList(PeakRaceTaskInfoData data) {
            // The list reloads only while this object is active; otherwise this data is not shown,
            // and the next OnEnable request brings fresh data.
            if (gameObject.activeSelf) {
                taskListComponent.ReloadData(data.taskList);
            }
        }
				
		/// <summary>
		/// Sends a claim for the given day unless the node whose goal equals that day is not yet
		/// reached or is already claimed. Example with goals 3, 5 and 7: day 5 at progress 4
		/// returns early, while day 5 at progress 6 with recvStat 0 sends the request. A day that
		/// matches no goal is sent as well.
		/// </summary>
		private void GetSignInRewards(int day) {
	        if (peakRaceSignInInfo == null || peakRaceSignInInfo.nodeList == null) {
	            return;
	        }
	        //根据当前日签进度判断签到按钮按下的逻辑

	        var progress = peakRaceSignInInfo.progress;
	        var list = peakRaceSignInInfo.nodeList;
			//前n天签到
	        if ((day == list[0].goal && (progress < list[0].goal || list[0].recvStat == 1)) ||
	            (day == list[1].goal && (progress < list[1].goal || list[1].recvStat == 1)) ||
	            (day == list[2].goal && (progress < list[2].goal || list[2].recvStat == 1))) {
	            return;
	        }
	        MonoSingleton<PeakRaceMgr>.Instance.SendPeakSignInTaskRewards(day);//这里是直接发送包
        }
        #endregion
    }

}
