/*
 * Pop-up that shows the lobby video cover from VideoMgr. Its main button opens
 * UIVideoLobbyPlayView and destroys the pop-up, while its close button destroys it after the close
 * sound plays. Both paths clear VideoMgr.lobbyVideoHasExist.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIVideoLobbyPlayPop : MonoBehaviour
    {
        private URLRawImage videoFirstFrame;
        private Button btn_close;
        private Button button;

        /// <summary>
        /// Cached in initView so the close callback can test the object with Unity's null check,
        /// which treats a destroyed object as null.
        /// </summary>
        private GameObject _thisGo;

        public void initView()
        {
            videoFirstFrame = transform.Find("button/videoFirstFrame").gameObject.GetComponent<URLRawImage>();
            this.btn_close = base.transform.Find("btn_close").GetComponent<Button>();
            this.button = base.transform.Find("button").GetComponent<Button>();

            this.btn_close.onClick.RemoveAllListeners();
            this.btn_close.onClick.AddListener(Close);
            this.button.onClick.RemoveAllListeners();
            this.button.onClick.AddListener(OnButtonClick);

            videoFirstFrame.ImgUrl = Singleton<VideoMgr>.Instance.videoLobbyInfo.video.videoPic;

            _thisGo = this.gameObject;
        }
        
        private void Close() {
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                if (_thisGo != null)
                {
                    GameObject.Destroy(_thisGo);
                }
                // Cleared even when the object was already destroyed before the sound finished.
                Singleton<VideoMgr>.Instance.lobbyVideoHasExist = false;
            });
        }

        private void OnButtonClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIVideoLobbyPlayView>();

            GameObject.Destroy(this.gameObject);
            // Cleared right after the destroy request, because this path does not wait for a
            // sound.
            Singleton<VideoMgr>.Instance.lobbyVideoHasExist = false;
        }
    }
}
