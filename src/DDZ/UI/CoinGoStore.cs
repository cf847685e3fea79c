/*
 * Runs the coin challenge exchange store window. In Awake it hides the item template and copies
 * the store data from CoinGoMgr into coinGoStoreResult; while the window is enabled it copies that
 * data again each time UI_COINGO_STORE_REFRESH fires. The close button closes the window through
 * DDZUIMgr. In this file Text is an alias for TextMeshProUGUI.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using QFramework;
using Coffee.UIEffects;
using TMPro;
using Image = UnityEngine.UI.Image;
using Text = TMPro.TextMeshProUGUI;
namespace DDZ.UI
{
	/// <summary>
	///自动生成，请勿修改。
	///CoinGoStore
	///</summary>
	public class CoinGoStore : UIAniBaseView
	{	
		public RectTransform m_Content;//商品背包 
		public UISoundButton m_closeBtn_UISoundButton;//关闭 
		public RectTransform m_itemPre_RectTransform;//物品 
		public CoinGoStoreResult coinGoStoreResult;

		public int selectIndex;
		
		public override void initView()
		{
			base.initView();
			InitUi();
		}

		public void InitUi()
		{
			//自动生成，请勿修改。
			//提示：将游戏物体(GameObject)赋值给public变量后，在Inspector视图中点击脚本组件上的【UI查找】按钮后自动绑定
			UIRuntimeComponents uIRuntimeComponents=gameObject.GetComponent<UIRuntimeComponents>();
			// After Reset, each CurrentObject call fills the next field in turn, so the order of
			// the assignments below follows the bound component list.
			uIRuntimeComponents.Reset();

			m_Content = uIRuntimeComponents.CurrentObject() as RectTransform;
			m_closeBtn_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
			m_itemPre_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
		}

		protected override void Awake()
		{
			base.Awake();
			// The first data read happens here in Awake, before OnEnable registers the refresh
			// handler.
			InitView();
		}
	
		public void RegisterEventHandler()
		{
			EventCenter.Instance.Register(UIEventType.UI_COINGO_STORE_REFRESH,SetView);
		}
		
		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(UIEventType.UI_COINGO_STORE_REFRESH,SetView);
		}
		
		public override void OnAddListener()
		{
			m_closeBtn_UISoundButton.RemoveAllListeners();
			m_closeBtn_UISoundButton.AddListener((() =>
			{
				DDZUIMgr.Instance.CloseWindow<CoinGoStore>();
			}),true,false);
		}

		public override void OnRemoveListener()
		{
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			// The refresh handler is registered on enable and removed on disable, so only an
			// active window reacts to store updates.
			RegisterEventHandler();
		}
		
		protected override void OnDisable()
		{
			base.OnDisable();
			UnRegisterEventHandler();
		}
		/// <summary>
		/// 配置界面
		/// </summary>
		public void InitView()
		{
			// The item template stays hidden; it is meant to be cloned into m_Content.
			m_itemPre_RectTransform.gameObject.SetActiveEx(false);
			SetView();
		}
		/// <summary>
		/// 刷新界面数据
		/// </summary>
		public void SetView()
		{
			coinGoStoreResult = MonoSingleton<CoinGoMgr>.Instance.coinGoStoreResult;
		}
	}
}
