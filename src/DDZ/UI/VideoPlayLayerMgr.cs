/*
 * Holds the video and cover picture URLs that UIVideoPlayLayerView reads when it loads.
 * SetVideoUrl overwrites each one only when the new value is non-empty, so an empty argument keeps
 * the previous URL.
 */
using DDZ.UI;
using UnityEngine;

namespace DDZ.UI
{
    public class VideoPlayLayerMgr : Singleton<VideoPlayLayerMgr>
    {
        public string videoUrl { get; set; }
        public string picUrl { get; set; }
        public void SetVideoUrl(string videoU,string picU)
        {
            if (!string.IsNullOrEmpty(videoU)) 
            {
                videoUrl = videoU;
            }
            if (!string.IsNullOrEmpty(picU))
            {
                picUrl = picU;
            }
        }
    }
}
