/*
 * Store item cell that binds its name, held count, picture, detail and exchange buttons and cost
 * text from UIRuntimeComponents when it wakes. Text here is UnityEngine.UI.Text, unlike the
 * TextMeshPro alias used in CoinGoStore. The event, listener and view hooks have empty bodies, so
 * no data or clicks are wired up in this file.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using QFramework;

namespace DDZ.UI
{
	/// <summary>
	///自动生成，请勿修改。
	///CoinGoStoreItem
	///</summary>
	public class CoinGoStoreItem : MonoBehaviour
	{	
		public  Text m_name_Text;//名称 
		public  Text m_count_Text;//持有数量 
		public  URLRawImage m_pic_URLRawImage;//物品图片 
		public  UISoundButton m_btn_img_UISoundButton;//点击查看详情 
		public  UISoundButton m_btn_use_UISoundButton;//去兑换按钮 
		public  Text m_cost_Text;//消耗物品数量 
		
		public void InitUi()
		{
			//自动生成，请勿修改。
			//提示：将游戏物体(GameObject)赋值给public变量后，在Inspector视图中点击脚本组件上的【UI查找】按钮后自动绑定
			UIRuntimeComponents uIRuntimeComponents=gameObject.GetComponent<UIRuntimeComponents>();
			// After Reset, each CurrentObject call fills the next field in turn, so the order of
			// the assignments below must follow the bound component list.
			uIRuntimeComponents.Reset();

			m_name_Text = uIRuntimeComponents.CurrentObject() as Text;
			m_count_Text = uIRuntimeComponents.CurrentObject() as Text;
			m_pic_URLRawImage = uIRuntimeComponents.CurrentObject() as URLRawImage;
			m_btn_img_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
			m_btn_use_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
			m_cost_Text = uIRuntimeComponents.CurrentObject() as Text;
		}
		
		protected void Awake()
		{
			// Fields are bound before InitView runs, so InitView can use them.
			InitUi();
			InitView();
		}
	
		public void RegisterEventHandler()
		{
		}
		
		public void UnRegisterEventHandler()
		{
		}
		
		protected void OnDisable()
		{
			UnRegisterEventHandler();
		}
		
		protected void OnDestroy()
		{
		}
		
		public void OnAddListener()
		{
		}
		
		public void OnRemoveListener()
		{
		}
		/// <summary>
		/// 配置界面
		/// </summary>
		public void InitView()
		{
		}
	}
}
