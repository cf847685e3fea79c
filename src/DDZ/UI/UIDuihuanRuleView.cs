/*
 * Exchange rule window: initView wires the close button, and OnEnable shows the rule text from
 * UIBulletinActivityMgr's cached exchange result.
 */
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
	public class UIDuihuanRuleView : UIAniBaseView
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
			// With no cached exchange result, the window closes itself as soon as it is enabled
			// and shows nothing.
			if (Singleton<UIBulletinActivityMgr>.Instance.duihuanGetResult == null)
			{
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDuihuanRuleView>(true, null);
				return;
			}
			this.ruletxt.text = Singleton<UIBulletinActivityMgr>.Instance.duihuanGetResult.result.rule;
		}

		private void CloseWinBtnFunc(Button btn)
		{
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDuihuanRuleView>(true, null);
		}
	}
}
