/*
 * A bind-phone popup. It builds the embedded UIBindNode with the window name "setting", wires up
 * the close button and shows the reward image whose URL BindPhoneMgr holds. It refreshes that
 * image whenever OnRefreshBindPhoneReward fires while the view is enabled.
 */
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ {
    public class UIBindPhoneView: UIAniBaseView {

        private URLRawImage _giftImage;
        private Button _closeBtn;

        private UIBindNode _uiBindNode;

        public override void initView() {
            base.initView();

            Transform trans = transform.Find("ContentRoot");
            _giftImage = trans.Find("gift/RawImage").GetComponent<URLRawImage>();
            _closeBtn = trans.Find("UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();

            // The node component is added at runtime, so its OnEnable has already run before Init
            // is called here.
            _uiBindNode = trans.Find("UIBindNode").gameObject.AddComponent<UIBindNode>();
            _uiBindNode.Init("setting");

            AddUIListener();

            RefreshImage();
		}
        private void AddUIListener()
        {
            _closeBtn.onClick.AddListener(OnClickCloseBtn);
        }

        private void OnClickCloseBtn()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBindPhoneView>();
        }

		protected override void OnEnable()
		{
			base.OnEnable();
			EventCenter.Instance.Register(EventId.OnRefreshBindPhoneReward, RefreshImage);
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			EventCenter.Instance.Unregister(EventId.OnRefreshBindPhoneReward, RefreshImage);
		}

		/// <summary>
		/// An empty URL leaves the current image in place instead of clearing it.
		/// </summary>
		private void RefreshImage()
		{
			if(!string.IsNullOrEmpty(MonoSingleton<BindPhoneMgr>.Instance._bindRewardUrl))
			{
				_giftImage.ImgUrl = MonoSingleton<BindPhoneMgr>.Instance._bindRewardUrl;
			}
		}
    }
}
