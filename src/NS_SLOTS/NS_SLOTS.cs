/*
 * Applies per-language layout overrides to a UI element once, at Start. Each LocalizeObject whose
 * lang equals Fish.Utils.GetLang() can set the anchored position, the scale and the Image's native
 * size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace NS_SLOTS
{
    [Serializable]
    public class LocalizeObject
    {
        /// <summary>
        /// This is compared by exact string equality with Fish.Utils.GetLang().
        /// </summary>
        public string lang = "EN";
        public bool enableAnchoredPosition;
        public Vector3 anchoredPosition = Vector3.zero;
        public bool enableScale;
        public Vector3 scale = Vector3.one;
        public bool SetNativeSize;
    }

    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class UILocalizeCoordinate : MonoBehaviour
    {
        public List<LocalizeObject> localizeList;
        void Start()
        {            
            var rectTransform = transform as RectTransform;
            if (rectTransform == null)
                return;

            // Entries are applied in list order, so when several share the current language the
            // later ones win. A language change after Start is not picked up.
            foreach (var localizeObj in localizeList)
            {
                if (localizeObj.lang == Fish.Utils.GetLang())
                {
                    if (localizeObj.enableAnchoredPosition)
                    {
                        rectTransform.anchoredPosition3D = localizeObj.anchoredPosition;
                    }

                    if (localizeObj.enableScale)
                    {
                        rectTransform.localScale = localizeObj.scale;
                    }

                    if (localizeObj.SetNativeSize)
                    {
                        Image img = transform.GetComponent<Image>();
                        // Without an Image on the same object, SetNativeSize has no effect.
                        if (img != null)
                        {
                            img.SetNativeSize();
                        }
                    }
                }
            }
        }
    }
}
