/*
 * Shows a guide panel that can be closed by its own close button or by the inherited close event;
 * both set the "WuWangZhaGuideUI" preference to 1 and then close this window through DDZUIMgr.
 */
namespace DDZ.UI
{
	using UnityEngine;
	using UnityEngine.UI;

	public class UITableWuWangZhaGuide : UIBaseGuide {
		UISoundButton btn_x;

		public override void initView() {
			base.initView();
			btn_x = transform.Find("ContentRoot/buttons/btn_x").GetComponent<UISoundButton>();
			btn_x.RemoveAllListeners ();
			btn_x.AddListener (CloseClickByColseBtn,true);
		}

		private void CloseClickByColseBtn()
		{
			PlayerPrefs.SetInt("WuWangZhaGuideUI", 1);
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableWuWangZhaGuide>();
		}

		/// <summary>
		/// The override makes this close path store the same flag as the close button.
		/// </summary>
		protected override void CloseClickEvent(Button btn = null)
		{
			PlayerPrefs.SetInt("WuWangZhaGuideUI", 1);
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableWuWangZhaGuide>();
		}

		}
}
