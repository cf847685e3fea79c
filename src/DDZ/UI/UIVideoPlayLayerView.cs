/*
 * Loads the shared click-play prefab asynchronously, places it under videoNode and plays the video
 * and picture URLs stored in VideoPlayLayerMgr. Callers set those values through
 * VideoPlayLayerMgr.SetVideoUrl before the window opens; the coroutine reads them only after the
 * load and one extra frame.
 */
using DDZ.UI;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIVideoPlayLayerView : UIBaseView
    {

        Button closeBtn;

        Transform videoNode;
        GameObject _playPrefab;
        bool isLoadedRes;
        UIVideoClickPlayView videPlay;

        string videoUrl;

        public override void initView()
        {
            base.initView();

            closeBtn = transform.Find("backbg/btn_back").gameObject.GetComponent<Button>();
            videoNode = transform.Find("videoNode");
            
            closeBtn.onClick.AddListener(CloseView);
            StartCoroutine(InitVideoPrefab());
        }
        string PLAY_PREFAB = "UI/Prefabs/View/videoPrefab/UIVideoClickPlay.prefab";
        IEnumerator InitVideoPrefab()
        {
            // videPlay is assigned inside this callback and used after the following yield.
            yield return ResourceMgr.Instance.CoLoadAsync(PLAY_PREFAB, typeof(GameObject),
                pref =>
                {
                    _playPrefab = pref as GameObject;
                    videPlay = GameObject.Instantiate(_playPrefab, videoNode).GetComponent<UIVideoClickPlayView>();
                    videPlay.initView();
                });
            yield return null;
            // A null or empty stored URL leaves the player created but not started.
            if (!string.IsNullOrEmpty(VideoPlayLayerMgr.Instance.videoUrl))
                videPlay.PreparePlayVideo(VideoPlayLayerMgr.Instance.videoUrl, VideoPlayLayerMgr.Instance.picUrl, false);
        }


        protected override void OnEnable()
        {
            base.OnEnable();

        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
        void Update()
        {
        }

        private void CloseView()
        {
            DDZUIMgr.Instance.CloseWindow<UIVideoPlayLayerView>();
        }

    }

}
