/*
 * Matched-popup window with close and confirm buttons and a 3-second countdown. Either button, or
 * the countdown reaching zero, closes the window through DDZUIMgr and broadcasts an
 * anchor-matched-close event. In dark-card rooms the detail text is replaced.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 匹配主播成功提示弹窗
    /// </summary>
    public class UIFansMatchAnchorMatchedView310 : UIBaseView
    {
		private UISoundButton btnClose;
		private QUICountdown timeCount;
		private UISoundButton btnConfirm;
		private Text txtDetail;
		

		public override void initView()
		{
            base.initView();
            InitUi();
		}

        public void InitUi()
		{
			// Reset rewinds the component cursor, and each CurrentObject call yields the next
			// object, so these assignments must stay in the prefab's component order.
			UIRuntimeComponents com = this.gameObject.GetComponent<UIRuntimeComponents>();
			com.Reset();

			btnClose = com.CurrentObject() as UISoundButton;
			timeCount = com.CurrentObject() as QUICountdown;
			btnConfirm = com.CurrentObject() as UISoundButton;
			txtDetail = com.CurrentObject() as Text;
		}

		protected override void Awake()
        {
            base.Awake();
			
			timeCount.InitUI("", "", 3);
            timeCount.SetLeftAndRightStr("（", "S后自动关闭）", "...");
            // The state callback closes the window only when the displayed number has reached 0,
            // so intermediate states do nothing.
            timeCount.Play(3, CountdownFormat.SS, -1, null,null, (state)=> { if(timeCount.GetCurrentNum() == 0)OnbtnCloseClicked(); }, null);

            btnClose.AddListener(OnbtnCloseClicked);
            btnConfirm.AddListener(OnbtnCloseClicked);

            // Overrides the detail text only for dark-card rooms; other rooms keep the prefab's
            // text.
            if (MonoSingleton<RoomMgr>.Instance.isDarkCardRoom(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                txtDetail.text = "本局输赢无封顶！";
            }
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
        }

        public override void OnAddListener()
        {
            
        }

        public override void OnRemoveListener()
        {
           
        }

		#region 事件响应
		private void OnbtnCloseClicked()
		{
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchAnchorMatchedView310>();
            EventCenter.Instance.SendEvent(UIEventType.UI_FANSMATCH310_ONANCHORMATCHEDCLOSE);
		}
		#endregion
	}
}
