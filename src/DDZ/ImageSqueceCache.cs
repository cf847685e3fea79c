/*
 * Steps an Image through the frame list that GetTextureSquence caches for its current sprite,
 * moving one frame whenever the time counted in Update exceeds time. PlayFx sets index to -1 so
 * the first step shows frame 0, and StopFx clears the playing flag; both also call the sprite's
 * SetUITime, LoopSquenceImage or StopLoop extensions. A non-looping run holds the last frame, then
 * calls callback, or StopFx if no callback is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 序列帧缓存
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class ImageSqueceCache : MonoBehaviour
    {
        /// <summary>
        ///  帧序列的帧播放时间 1/帧率
        /// </summary>
        public float time = 1 / 24f;

        /// <summary>
        /// 是否循环
        /// </summary>
        public bool isloop = false;
        /// <summary>
        /// 是否停被 SetActiveFalseHierachy
        /// </summary>
        public bool isHideWithParent = false;
        protected bool isShow = false;
        protected float timeCount = 0f;
        protected int index = 0;

        private Image _image = null;

        ///帧动画播放完毕的回调，不需要此回调则调用StopFx关闭特效
        public System.Action<ImageSqueceCache> callback;

        ///帧动画回调中需要使用到的数据
        public object userParam;


        void Awake()
        {
            _image = GetComponent<Image>();
        }
        // Update is called once per frame
        protected void Update()
        {
            // With isHideWithParent set, playback pauses while the parent object is inactive.
            // timeCount is not advanced meanwhile, so playback resumes where it stopped.
            if (isHideWithParent && _image.transform.parent.gameObject.active == false)
            {
                return;
            }

            if (!isShow)
            {
                return;
            }

            timeCount += Time.deltaTime;
            if (timeCount > time)
            {
                // timeCount is reset to zero rather than reduced by time, so leftover time is
                // dropped and at most one frame advances per Update.
                timeCount = 0;
                index += 1;
                // Each lookup is keyed by whichever frame sprite is showing now, so every frame
                // gets its own cache entry on first use.
                if (index >= _image.sprite.GetTextureSquence().Count)
                {
                    index = isloop ? 0 : _image.sprite.GetTextureSquence().Count - 1;
                }

                _image.sprite = _image.sprite.GetTextureSquence()[index];

                // Example: with 5 frames and isloop false, index is clamped at 4. The callback
                // then fires again on every later step until something stops playback.
                if (index >= _image.sprite.GetTextureSquence().Count - 1 && !isloop)
                {
                    if (callback != null)
                    {
                        callback(this);
                    }
                    else
                    {
                        StopFx();
                    }
                }

            }
        }

        public void SetFxTime(float val)
        {
            time = val;
            _image.sprite.SetUITime(val);
        }

        /// <summary>
        /// 播放特效
        /// </summary>
        public void PlayFx()
        {
            isShow = true;
            index = -1;
            timeCount = 0;
            _image.sprite.SetUITime(time);
            _image.sprite.LoopSquenceImage(_image);
        }

        public void PlayFx(float t)
        {
            time = t;
            PlayFx();
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        public void StopFx()
        {
            isShow = false;
            index = -1;
            timeCount = 0;
            _image.sprite.StopLoop();
        }
    }
}
