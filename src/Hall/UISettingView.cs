/*
 * Settings panel built on QFramework's UIPanel; its one wired control, btn_get_double, closes the
 * panel.
 */
using QFramework;

namespace Hall
{
	using UnityEngine.UI;
	using UnityEngine;
	public class UISettingView : UIPanel
	{
		public const string Name = "UISettingView";
		[SerializeField]
		public Button btn_get_double;
		[SerializeField]
		public Image node_item_1;
		[SerializeField]
		public Image node_item_2;
		[SerializeField]
		public Image node_item_3;
		
		private UISettingViewData _privateData = null;

		protected override void ClearUIComponents()
		{
			btn_get_double = null;
			node_item_1 = null;
			node_item_2 = null;
			node_item_3 = null;
			
			// Storing null here means the next read of mData creates fresh data.
			mData = null;
		}
		
		public UISettingViewData Data
		{
			get
			{
                return mData;
            }
		}
		
		UISettingViewData mData
		{
			get
			{
                // Reading mData creates an empty UISettingViewData when none is held, so Data
                // never returns null.
                return _privateData ?? (_privateData = new UISettingViewData());
            }
        set
			{
                // Writes the base panel's mUIData and the local cache together, so both refer to
                // the same object.
                mUIData = value;
				_privateData = value;
			}
		}

        #region 日常
        protected override void ProcessMsg(int eventId, QMsg msg)
        {
        }

        protected override void OnInit(IUIData uiData = null)
        {
	        // Panel data that is null or not a UISettingViewData is replaced with a new empty
	        // instance.
	        mData = uiData as UISettingViewData ?? new UISettingViewData();
	        btn_get_double.onClick.AddListener(() =>
	        {
		        CloseSelf();
	        });
        }

        protected override void OnOpen(IUIData uiData = null)
        {
        }

        protected override void OnShow()
        {
        }

        protected override void OnHide()
        {
        }

        protected override void OnClose()
        {
        }
        #endregion
	}
}
