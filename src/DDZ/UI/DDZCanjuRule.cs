/*
 * A rules popup whose close button plays a sound and asks DDZUIMgr to close this window.
 */
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuRule : UIBaseView
    {
        private Button btn_close;

        public override void initView()
        {
            btn_close = UITools.GetChild("btn_close1", transform).GetComponent<Button>();
            btn_close.onClick.AddListener(CloseCanjuRule);
        }

        void CloseCanjuRule()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuRule>();
        }
    }
}
