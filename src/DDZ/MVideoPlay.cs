/*
 * On Awake, if a VideoPlayer is assigned, enables playOnAwake, starts preparing the player and
 * calls Play from the prepareCompleted handler. isInit keeps that handler from being subscribed
 * more than once.
 */
using UnityEngine;
using UnityEngine.Video;

namespace DDZ
{
    public class MVideoPlay : DDZMonoBehaviour
    {
        public string url;
        public VideoPlayer videoPlayer;

        bool isInit = true;
        void Awake()
        {
            if (videoPlayer != null && isInit)
            {
                videoPlayer.playOnAwake = true;
                videoPlayer.prepareCompleted += prepareCompleted;
                videoPlayer.Prepare();
                isInit = false;
            }
        }

        void prepareCompleted(VideoPlayer source)
        {
            videoPlayer.Play();
        }
    }
}
