/*
 * Wraps a Unity VideoPlayer that streams a URL into a RawImage, with a play button and a
 * first-frame cover image laid over it. initView must run first: it looks up the child components
 * and, through InitPlayer, hooks the prepare, error and loop-end events. PreparePlayVideo then
 * sets the URL and starts preparing. The Prepared callback shows the texture and marks the video
 * playable; in auto mode it starts playback at once, otherwise PlayVideo starts it on click.
 * Background music is paused while the video plays and resumed on prepare, on finish and when the
 * object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using System;
using DDZ.UI;

namespace DDZ.UI
{
    /**
     * 点击播放视频的方式
     * 
     * 接口说明：PreparePlayVideo(String url) 传入一个网络视频的路径
     */
    public class UIVideoClickPlayView : MonoBehaviour
    {
        private RawImage rawImg;
        private VideoPlayer videoPlayer;
        private AudioSource audioSource;
        private Button playBtn;
        /// <summary>
        /// Set only by Prepared and cleared by every PreparePlayVideo, so PlayVideo ignores a click
        /// that comes between a new URL and the end of its preparation.
        /// </summary>
        private bool isCanPlay;
        /// <summary>
        /// Chosen on each PreparePlayVideo call; when true, Prepared calls PlayBegin without
        /// waiting for a click.
        /// </summary>
        private bool isAutoPlay = false;

        private URLRawImage _rawImage;

        /// <summary>
        /// The player passed to Prepared; PlayBegin plays through this field, so it is null until
        /// the first preparation completes.
        /// </summary>
        private VideoPlayer _vPlayer;

        /// <summary>
        /// Set by SetVideoName; while it is null, PlayVideo still plays but records no tracking
        /// events and creates no sequence.
        /// </summary>
        private string _videoName;

        /// <summary>
        /// Holds the viewing-time tracking callback started in PlayVideo; it is destroyed on
        /// disable and by the next PreparePlayVideo.
        /// </summary>
        private QSequence sequence;

        public void initView()
        {
            rawImg = this.transform.Find("ContentRoot/PlayView").gameObject.GetComponent<RawImage>();
            playBtn = this.transform.Find("ContentRoot/PlayBtn").gameObject.GetComponent<Button>();
            videoPlayer = this.transform.Find("ContentRoot/VideoPlayer").gameObject.GetComponent<VideoPlayer>();
            audioSource = this.transform.Find("ContentRoot/AudioSource").gameObject.GetComponent<AudioSource>();
            _rawImage = this.transform.Find("ContentRoot/videoFirstFrame").gameObject.GetComponent<URLRawImage>();

            GameCommon.RegisterButtonClickEvent(playBtn, PlayVideo, true);

            // The audio source stays inactive until PlayBegin, so no sound can come out before
            // playback starts.
            this.audioSource.gameObject.SetActive(false);
            InitPlayer();
        }

        protected void OnEnable()
        {
            this.StopAllCoroutines();
        }

        protected void OnDisable()
        {
            if (sequence != null)
            {
                sequence.DoDestroy();
            }
            // Resumes background music even if nothing was playing, since PlayBegin may have
            // paused it.
            SoundMgr.Instance.ContinuewBgm();
            if (videoPlayer != null)
            {
                if (videoPlayer.isPlaying)
                {
                    videoPlayer.Stop();
                }
            }
            
        }

        void InitPlayer()
        {
            videoPlayer.prepareCompleted += Prepared;
            videoPlayer.errorReceived += errorReceived;
            videoPlayer.loopPointReached += PlayFinish;
            // Playback reads the url field set in PreparePlayVideo; waitForFirstFrame holds the
            // start until the first frame is ready, and audio track 0 is routed to audioSource.
            videoPlayer.source = VideoSource.Url;
            videoPlayer.waitForFirstFrame = true;
            videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
            videoPlayer.SetTargetAudioSource(0, audioSource);
            Debug.Log("=============================>InitPlayer");
        }

        /**
         * 传入视频路径
         */
        public void PreparePlayVideo(string url, string firstFrame, bool isAuto = false) {
            Debug.Log("=============================>PreparePlayVideo url: " + url);
            this.videoPlayer.url = url;
            isCanPlay = false;
            isAutoPlay = isAuto;
            // In auto mode the play button and the cover image are hidden from the start, because
            // playback begins without a click.
            this.playBtn.gameObject.SetActive(!isAuto);
            this._rawImage.gameObject.SetActive(!isAuto);
            this.audioSource.gameObject.SetActive(false);
            // An empty firstFrame keeps whatever cover image was set before.
            if (!string.IsNullOrEmpty(firstFrame))
            {
                this._rawImage.ImgUrl = firstFrame;
            }
                    
            if (sequence != null)
            {
                sequence.DoDestroy();
            } 
            
            Debug.Log("=============================> videoPlayer.Prepare()");
            // Preparation is asynchronous; Prepared is called when it finishes.
            videoPlayer.Prepare();
            SoundMgr.Instance.ContinuewBgm();
        }

        public void SetVideoName(string name)
        {
            this._videoName = name;
        }

        private void Prepared(VideoPlayer vPlayer)
        {
            Debug.Log("=============================>Prepared Complete");
            // The texture is read here because the player creates it during preparation; the white
            // color shows it untinted.
            rawImg.texture = videoPlayer.texture;
            rawImg.color = Color.white;
            isCanPlay = true;
            _vPlayer = vPlayer;
            if (isAutoPlay)
            {
                PlayBegin();
            }
        }

        public void PlayVideo() {
            Debug.Log("=============================>PlayVideo isPlay : " + isCanPlay + "    url :" + videoPlayer.url);
            if (isCanPlay)
            {
                this.playBtn.gameObject.SetActive(false);
                this._rawImage.gameObject.SetActive(false);
                Debug.Log("=============================>PlayVideo to PlayBegin ");
                PlayBegin();

                // Tracking runs only once a name has been given. The labels depend on
                // VideoMgr.status: 1 reports the lobby video, 2 the game-win video with its room
                // id, and 3 the name passed through SetVideoName. Any other status skips the click
                // event but still creates the sequence.
                if (_videoName != null)
                {
                    if (Singleton<VideoMgr>.Instance.status == 1)
                    {
                        string[] param = { "scene", "大厅", "roomid", "", "card1", Singleton<VideoMgr>.Instance.videoLobbyInfo.video.name };

                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "LobbyOrGameWinViewClick", param);
                    }
                    else if (Singleton<VideoMgr>.Instance.status == 2)
                    {
                        string[] param = { "scene", "结算界面", "roomid", Singleton<VideoMgr>.Instance.videoGameWinInfo.video.roomId.ToString(), "card1", Singleton<VideoMgr>.Instance.videoGameWinInfo.video.name };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "LobbyOrGameWinViewClick", param);
                    }
                    else if (Singleton<VideoMgr>.Instance.status == 3)
                    {
                        string[] param1 = { "card1", _videoName };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "viewClick", param1);
                    }

                    // The callback checks the status again, so the viewing-time event uses the
                    // status current when the callback runs, not the status at click time.
                    sequence = QSequenceMgr.Instance.CreateSequence();
                    sequence.Add(10, obj =>
                    {
                        if (Singleton<VideoMgr>.Instance.status == 1)
                        {
                            string[] param = { "scene", "大厅", "roomid", "", "card1", Singleton<VideoMgr>.Instance.videoLobbyInfo.video.name };
                            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "LobbyOrGameWinViewingTime", param);
                        }
                        else if (Singleton<VideoMgr>.Instance.status == 2)
                        {
                            string[] param = { "scene", "结算界面", "roomid", Singleton<VideoMgr>.Instance.videoGameWinInfo.video.roomId.ToString(), "card1", Singleton<VideoMgr>.Instance.videoGameWinInfo.video.name };
                            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "LobbyOrGameWinViewingTime", param);
                        }
                        else if (Singleton<VideoMgr>.Instance.status == 3)
                        {
                            string[] param1 = { "card1", _videoName };
                            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "viewingTime", param1);
                        }

                    });
                    sequence.Start();                
                }
            }
        }

        private void PlayBegin()
        {
            Debug.Log("=============================>PlayBegin");
            this.audioSource.gameObject.SetActive(true);
            // Relies on Prepared having stored _vPlayer. Both callers get here only after
            // preparation: PlayVideo through the isCanPlay check, and auto mode from inside
            // Prepared.
            _vPlayer.Play();
            SoundMgr.Instance.PauseBgm();
        }

        private void PlayFinish(VideoPlayer source)
        {
            Debug.Log("=============================>PlayFinish");
            // Only the button is shown again. isCanPlay stays true, so a later click is accepted
            // and calls Play on the same prepared player.
            this.playBtn.gameObject.SetActive(true);
            SoundMgr.Instance.ContinuewBgm();
        }

        void errorReceived(VideoPlayer source, string message)
        {
            // Errors are only logged; no UI state is changed here.
            QDebug.LogError("Error : " + message);
        }
    }
}
