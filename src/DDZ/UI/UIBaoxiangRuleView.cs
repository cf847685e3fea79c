/*
 * Rule window: initView calls the base setup, finds the close button and rule text under fixed
 * paths, and wires the button to close this window through DDZUIMgr.
 */
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
	public class UIBaoxiangRuleView : UIAniBaseView
	{
		private Button _closeBtn;

		private Text ruletxt;

		public override void initView()
		{
			base.initView();
			this._closeBtn = base.transform.Find("ContentRoot/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
			this.ruletxt = base.transform.Find("ContentRoot/Scroll/Viewport/Content").GetComponent<Text>();
			GameCommon.RegisterButtonClickEvent(this._closeBtn, new UnityAction<Button>(this.CloseWinBtnFunc), true, false);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
		}

		private void CloseWinBtnFunc(Button btn)
		{
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBaoxiangRuleView>(true, null);
		}
	}
}
