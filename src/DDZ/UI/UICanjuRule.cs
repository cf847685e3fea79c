/*
 * A rule popup whose initView wires the close button to play a sound and close this window through
 * DDZUIMgr.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	public class UICanjuRule : UIBaseView
	{
		private Button btn_close;
		public override void initView()
		{
			btn_close = UITools.GetChild("btn_close1", transform).GetComponent<Button>();
			btn_close.onClick.AddListener(CloseCanjuRule);
		}

		private void CloseCanjuRule()
		{
			SoundMgr.Instance.PlayVoice("effect_btn_close");
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuRule>(true);
		}
	}
}
