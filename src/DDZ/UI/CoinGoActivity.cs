/*
 * Shows a two-button popup: the close button shuts the window and raises the push-window-closed
 * event, and the confirm button sends a challenge-info request to CoinGoMgr and logs an analytics
 * event. Button references are filled from UIRuntimeComponents in initView, and their click
 * handlers are bound in OnAddListener.
 */
using UnityEngine.UI;
using TMPro;

namespace DDZ.UI
{
    public class CoinGoActivity : UIAniBaseView
    {
		public UISoundButton m_btn_x_UISoundButton;
		public UISoundButton m_okBtn_UISoundButton;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            var rComponents = gameObject.GetComponent<UIRuntimeComponents>();
            rComponents.Reset();
			// The two buttons are taken in this order after Reset, so swapping these lines swaps
			// which handler each button gets.
			m_btn_x_UISoundButton = rComponents.CurrentObject() as UISoundButton;
			m_okBtn_UISoundButton = rComponents.CurrentObject() as UISoundButton;
        }

        protected override void Awake()
        {
            base.Awake();
            InitView();
        }
		public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }
		
        public override void OnAddListener()
        {
			// Clearing first keeps repeated OnAddListener calls from stacking duplicate handlers.
			m_btn_x_UISoundButton.RemoveAllListeners();
			m_btn_x_UISoundButton.AddListener(()=>{
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<CoinGoActivity>();
				EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
			});
			m_okBtn_UISoundButton.RemoveAllListeners();
			m_okBtn_UISoundButton.AddListener(()=>{
				// The window stays open after this; only the close button dismisses it here.
				MonoSingleton<CoinGoMgr>.Instance.SendMsgChallengeInfo(true);
				string[] para = { "card1", "face_jump" };
				MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "coinrush_btn", para);
			});
        }

        public override void OnRemoveListener()
        {
        }

        public void InitView()
        {
        }

        public void SetView()
        {
        }
    }
}
