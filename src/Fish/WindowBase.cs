/*
 * Base for popup windows. Awake registers CloseWindow as the back-key handler, darkens an optional
 * mask child, finds an optional anchor child, ensures a SortingNode and plays the show sound.
 * CloseWindow destroys the window and plays the hide sound, and OnDestroy unregisters the handler.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class WindowBase : MonoBehaviour
    {
        // 内部锚点
        [HideInInspector] public new GameObject anchor = null;

        /// <summary>
        /// Subclasses that override this must call base.Awake, or the back-key, mask, anchor and
        /// sorting setup is skipped.
        /// </summary>
        protected virtual void Awake()
        {
            BackKey.RegisterBackKey(CloseWindow);

            Transform maskTrans = gameObject.transform.Find("mask");
            if (maskTrans != null)
            {
                Graphic img = maskTrans.GetComponent<Image>();
                Color color = img.color;
                // Black at alpha 240/255, replacing whatever color the mask image had.
                color = new Color(0, 0, 0, 240.0f / 255.0f);
                img.color = color;
            }

            if (anchor == null)
            {
                Transform anchorTrans = gameObject.transform.Find("anchor");
                if (anchorTrans != null) anchor = anchorTrans.gameObject;
            }

            if (GetComponent<SortingNode>() == null)
            {
                SortingNode node = gameObject.AddComponent<SortingNode>();
                // UI可能会被AlphaTouch
                node.needTouch = true;
            }

            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "window_show");
        }

        public void CloseWindow()
        {
            // Destroy takes effect at the end of the frame, and OnDestroy then removes the
            // back-key handler.
            if (gameObject != null) Destroy(gameObject);
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "window_hide");
        }

        protected virtual void OnShown()
        {
        }

        protected void DelBackKey()
        {
            BackKey.DelBackKey(CloseWindow);
        }

        private void OnDestroy()
        {
            BackKey.DelBackKey(CloseWindow);
        }
    }
}
