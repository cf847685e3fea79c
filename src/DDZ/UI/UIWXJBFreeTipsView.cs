/*
 * Shows a free-coin tips window whose background mask and receive button share one close routine.
 * That routine plays the negative click sound, closes this window through DDZUIMgr, and then
 * passes "wuxianjinbi" with 9 to GameFinishGiftMgr's show list.
 */
namespace DDZ.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;

    public class UIWXJBFreeTipsView : UIBaseView
    {
        Button btn_mask;
        Button btn_receive;

        public override void initView()
        {
            base.initView();
            btn_mask = transform.Find("BgRoot/mask").GetComponent<Button>();
            btn_receive = transform.Find("ContentRoot/Button").GetComponent<Button>();

            // Clearing the UnityEvent first means a repeated initView leaves only one close
            // handler on each button.
            btn_mask.onClick.RemoveAllListeners();
            btn_mask.onClick.AddListener(() =>
            {
                CloseSelf();
            });

            btn_receive.onClick.RemoveAllListeners();
            btn_receive.onClick.AddListener(() =>
            {
                CloseSelf();
            });
        }

        private void CloseSelf()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBFreeTipsView>();

            MonoSingleton<GameFinishGiftMgr>.Instance.Add2ShowList("wuxianjinbi", 9);
        }
    }
}
