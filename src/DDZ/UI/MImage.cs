/*
 * An Image that loads its sprite from a path, using ResourceMgr.LoadUrlIE for paths starting with
 * "http" and ResourceMgr.CoLoadAsync for the rest, or from a path read from a config table field.
 * SetSprite stops any earlier load and runs toLoad on CoroutineMgr. m_path records the latest
 * request, and load callbacks compare against it so late results from an older request are
 * dropped. Sprites downloaded from a URL are kept in m_downloadedSprite and destroyed when
 * replaced, cleared or when the image is destroyed. Sprites loaded as assets are not destroyed
 * here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UObject = UnityEngine.Object;

namespace DDZ.UI
{
    /// <summary>
    /// 图片
    /// </summary>
    public class MImage : Image
    {
        /// <summary>
        /// Set when toLoad starts and reset to null if that load shows nothing, so the same path
        /// can be requested again.
        /// </summary>
        public string m_path;
        /// <summary>
        /// 通过配置表及其字段来修改图片资源
        /// </summary>
        /// <param name="configName"></param>
        /// <param name="itemId"></param>
        /// <param name="field"></param>
        /// <param name="setNativeSize"></param>
        /// <param name="callback"></param>
        public void SetSpriteByItemId(string configName, string itemId, string field, ImageSizeType setNativeSize = ImageSizeType.None, Action callback = null, bool isResident = false)
        {
            // If the config lookup fails, nothing is loaded and the callback is never invoked.
            if (ConfigFormMgr.Instance.TryGetString(configName, out var value, itemId, field))
            {
                SetSprite(value, setNativeSize, callback, isResident);
            }
        }

        /// <summary>
        /// 修改图片资源
        /// </summary>
        /// <param name="path"></param>
        /// <param name="setNativeSize"></param>
        /// <param name="callback"></param>
        public void SetSprite(string path, ImageSizeType setNativeSize = ImageSizeType.None, Action callback = null, bool isResident = false)
        {
            // A repeated path invokes the callback at once, even while the load for that path is
            // still running.
            if (m_path == path)
            {
                callback?.Invoke();
                return;
            }
            if (load_coroutine != null)
            {
                // The coroutine runs on CoroutineMgr rather than this component, so it must be
                // stopped there.
                CoroutineMgr.Instance.Stop(load_coroutine);
            }
            load_coroutine = CoroutineMgr.Instance.StartCoroutine(toLoad(path, setNativeSize, callback, isResident));
        }
        private Coroutine load_coroutine;
        private Sprite m_downloadedSprite;
        IEnumerator toLoad(string path, ImageSizeType setNativeSize = ImageSizeType.None, Action callback = null, bool isResident = false)
        {
            // The request's path is captured so callbacks can tell whether a newer SetSprite has
            // replaced m_path.
            var tempPath = path;
            var loaded = false;
            m_path = path;
            if (path.StartsWith("http"))
            {
                yield return ResourceMgr.Instance.LoadUrlIE<Sprite>(tempPath, s =>
                {
                    if (tempPath == m_path)
                    {
                        // Unity's overloaded null check skips showing on an image that has been
                        // destroyed.
                        if (this != null && s != null)
                        {
                            if (m_downloadedSprite != null)
                            {
                                UObject.DestroyImmediate(m_downloadedSprite);
                            }
                            m_downloadedSprite = (Sprite)s;
                            show((Sprite)s, setNativeSize);
                            loaded = true;
                            callback?.Invoke();
                        }
                    }
                    else
                    {
                        // A download that a newer request has superseded is destroyed instead of
                        // shown.
                        UObject.DestroyImmediate(s);
                    }
                });
            }
            else
            {
                yield return ResourceMgr.Instance.CoLoadAsync(tempPath, typeof(Sprite), ob =>
                {
                    if (tempPath == m_path && this != null && ob != null)
                    {
                        if (m_downloadedSprite != null)
                            UObject.DestroyImmediate(m_downloadedSprite);
                        // Asset sprites are not tracked, so a later load or Clear will not destroy
                        // them.
                        m_downloadedSprite = null;
                        show(ob as Sprite, setNativeSize);
                        loaded = true;
                        callback?.Invoke();
                    }
                }, isResident);
            }
            // If a load fails, resetting m_path keeps a later SetSprite with the same path from
            // returning early.
            if (!loaded && tempPath == m_path)
                m_path = null;
            load_coroutine = null;
        }

        void show(Sprite s, ImageSizeType setNativeSize)
        {
            sprite = null;//先清除
            sprite = s;
            // White undoes the transparent color set by Clear.
            this.color = Color.white;
            if (setNativeSize == ImageSizeType.NativeSize)
            {
                SetNativeSize();
            }
            else if (setNativeSize == ImageSizeType.NativeSizeScale)
            {
                transform.localScale = Vector3.one;
                var recTs = transform.GetComponent<RectTransform>().sizeDelta;
                // Example: a 200×100 rect (ratio 2) with a 100×100 sprite (ratio 1) gives an x
                // scale of 1×100/200 = 0.5. A 100×200 rect with the same sprite gives a y scale of
                // (100/1)/200 = 0.5.
                var sizeRate = recTs.x / recTs.y;//图片位置的长宽比
                var imgSizeRate = s.rect.width / s.rect.height;//图片实际长宽比
                if (Mathf.Abs(sizeRate - imgSizeRate) > 0.001f)
                {
                    if (sizeRate > imgSizeRate)//宽大于高，以高为基准
                    {
                        transform.localScale = new Vector3(imgSizeRate * recTs.y / recTs.x, 1, 1);
                    }
                    else if (sizeRate < imgSizeRate)//以宽为基准
                    {
                        transform.localScale = new Vector3(1, (recTs.x / imgSizeRate) / recTs.y, 1);
                    }
                }
            }
        }

        public void Clear()
        {
            if (load_coroutine != null)
                CoroutineMgr.Instance.Stop(load_coroutine);
            load_coroutine = null;
            // A clear color hides the image without disabling the component.
            color = Color.clear;
            if (m_downloadedSprite != null)
                UObject.DestroyImmediate(m_downloadedSprite);
            m_downloadedSprite = null;
            m_path = null;
            sprite = null;
        }

        protected override void OnDestroy()
        {
            // Clear stops any running load and destroys a downloaded sprite before the component
            // goes away.
            Clear();
            base.OnDestroy();
        }
    }
}
