using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    ///<summary>循环播放序列帧：把 sprite 所在的帧序列按帧时间依次显示在 Image 上，直到 StopLoop</summary>
    public static partial class ImageSequceExtension
    {
        static Dictionary<Sprite, float> SpriteFrameTimes = new Dictionary<Sprite, float>();

        static Dictionary<Image, Coroutine> LoopingImages = new Dictionary<Image, Coroutine>();

        /// <summary>
        /// 帧序列的帧播放时间 1/帧率, for loops that start from this sprite.
        /// </summary>
        public static void SetUITime(this Sprite spx, float time)
        {
            SpriteFrameTimes[spx] = time;
        }

        /// <summary>
        /// Shows the frames of spx's sequence on image one after another, from the first again after the last.
        /// </summary>
        public static void LoopSquenceImage(this Sprite spx, Image image)
        {
            if (LoopingImages.TryGetValue(image, out var running))
            {
                CoroutineMgr.Instance.Stop(running);
            }

            LoopingImages[image] = CoroutineMgr.Instance.StartSomeCoroutine(Loop(spx, image));
        }

        /// <summary>
        /// Stops the loops that show a frame of spx's sequence.
        /// </summary>
        public static void StopLoop(this Sprite spx)
        {
            List<Sprite> frames = spx.GetTextureSquence();
            foreach (Image image in new List<Image>(LoopingImages.Keys))
            {
                if (image == null || image.sprite == spx || frames.Contains(image.sprite))
                {
                    CoroutineMgr.Instance.Stop(LoopingImages[image]);
                    LoopingImages.Remove(image);
                }
            }
        }

        static IEnumerator Loop(Sprite spx, Image image)
        {
            List<Sprite> frames = spx.GetTextureSquence();
            float time = SpriteFrameTimes.TryGetValue(spx, out var t) ? t : 1 / 24f;
            for (int index = 0; image != null && frames.Count > 0; index = (index + 1) % frames.Count)
            {
                image.sprite = frames[index];
                yield return new WaitForSeconds(time);
            }

            LoopingImages.Remove(image);
        }
    }
}
