/*
 * Small pop-up that shows the cover of the game-win video from VideoMgr. Its main button opens
 * UIVideoGameWinPlayView and removes the pop-up, and the close button destroys the pop-up once the
 * close sound finishes.
 */
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIVideoGameWinPlayPop : MonoBehaviour
    {
        private URLRawImage videoFirstFrame;
        private Button btn_close;
        private Button button;

        public void initView()
        {
            videoFirstFrame = transform.Find("button/videoFirstFrame").gameObject.GetComponent<URLRawImage>();
            this.btn_close = base.transform.Find("btn_close").GetComponent<Button>();
            this.button = base.transform.Find("button").GetComponent<Button>();

            // Listeners are cleared first, so calling initView again does not stack handlers.
            this.btn_close.onClick.RemoveAllListeners();
            this.btn_close.onClick.AddListener(Close);
            this.button.onClick.RemoveAllListeners();
            this.button.onClick.AddListener(OnButtonClick);

            videoFirstFrame.ImgUrl = Singleton<VideoMgr>.Instance.videoGameWinInfo.video.videoPic;
        }

        private void Close() {
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                // Unity's overloaded bool test skips the destroy if the object is already gone
                // when the sound callback arrives, for instance after the main button was pressed.
                if (this)
                {
                    GameObject.Destroy(base.gameObject);
                }
            });
        }

        private void OnButtonClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIVideoGameWinPlayView>();

            GameObject.Destroy(this.gameObject);
        }
    }
}
