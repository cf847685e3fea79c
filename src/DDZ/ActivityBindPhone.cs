/*
 * Shows a phone-binding activity panel whose background image comes from the URL held by
 * BindPhoneMgr; the image is refreshed once in Awake and again whenever BIND_PHONE_DATA fires
 * while the panel is enabled.
 */
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class ActivityBindPhone: MonoBehaviour
    {
        URLRawImage _bgImage;
        UIBindNode _uiBindNode;

        public void Awake()
        {
            var Content = transform.Find("ContentRoot");
            _bgImage = Content.Find("bg").GetComponent<URLRawImage>();
            _uiBindNode = Content.Find("UIBindNode").gameObject.AddComponent<UIBindNode>();
            _uiBindNode.Init("activity");

            RefreshImage();
        }

        void OnEnable()
        {
            EventCenter.Instance.Register(EventID.BIND_PHONE_DATA, RefreshImage);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(EventID.BIND_PHONE_DATA, RefreshImage);
        }

        public void RefreshImage()
        {
           // A null or empty URL leaves the current image unchanged, so the panel keeps what it
           // showed until a real URL arrives.
           if (!string.IsNullOrEmpty(MonoSingleton<BindPhoneMgr>.Instance._bindBgUrl))
           {
                _bgImage.ImgUrl = MonoSingleton<BindPhoneMgr>.Instance._bindBgUrl;
           }
        }
    }
}
