/*
 * Player head widget that shows the current user's avatar image and name from UserInfoModel. It
 * redraws when enabled and whenever an EventUserInfoUpdate is sent. Clicks on its parts go to an
 * optional delegate, and subclasses can override each update and click method.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Hall
{
    public class UIHeadBase : MonoBehaviour
    {
        [SerializeField, Tooltip("展示头像的Image组件")] public Image headImage;
        [Tooltip("头像框"), SerializeField] public Image headFrame;
        [SerializeField, Tooltip("玩家名字")] public Text nameText;
        [SerializeField, Tooltip("玩家称号")] public Text titleText;
        [SerializeField, Tooltip("玩家段位")] public Text rankText;
        [SerializeField, Tooltip("放置vip标志的节点")] public RectTransform vipNode;

        private string headUrl = "";
        /// <summary>
        /// Static, so every head widget shares one loader.
        /// </summary>
        private static ResLoader resLoader = ResLoader.Allocate();

        public UIHeadNodeDelegate delegater;

        private void Awake()
        {
            // Registered in Awake and removed in OnDestroy, so a disabled widget still refreshes
            // on updates while it exists.
            TypeEventSystem.Global.Register<EventUserInfoUpdate>(Refresh);
        }

        private void OnDestroy()
        {
            TypeEventSystem.Global.UnRegister<EventUserInfoUpdate>(Refresh);
        }

        private void OnEnable()
        {
            UpdateAll();
        }

        public virtual void Refresh(EventUserInfoUpdate e)
        {
            UpdateAll();
        }

        public virtual void UpdateAll()
        {
            UpdateHeadIcon();
            UpdateHeadFrame();
            UpdateText();
        }

        public virtual void UpdateHeadIcon()
        {
            // The URL comes from CurrentUser.userInfo, which must be set before this runs.
            string url = Singleton<UserInfoModel>.Instance.CurrentUser.userInfo.purl;
            // A load is queued only when an Image is assigned and the URL differs from headUrl.
            if (headImage && url != headUrl)
            {
                // The callback builds the sprite only when the loader reports success.
                resLoader.Add2Load($"netimage:{url}", (succes, res) =>
                {
                    if (succes)
                    {
                        Texture2D texture = res.Asset as Texture2D;
                        // The sprite covers the whole texture with a centered pivot, so a 128 by
                        // 128 texture gives the rect 0,0,128,128 and pivot 0.5,0.5.
                        Sprite _drawMountainSprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height),
                            new Vector2(.5f, .5f));
                        headImage.sprite = _drawMountainSprite;
                    }
                }, true);
                // Starts loading everything queued on the shared loader, with no completion
                // callback.
                resLoader.LoadAsync(null);
            }
        }

        public virtual void UpdateHeadFrame()
        {
            if (headFrame)
            {
            }
        }

        public virtual void UpdateText()
        {
            if (nameText)
            {
                nameText.text = Singleton<UserInfoModel>.Instance.CurrentUser.userInfo.name;
            }
        }


        public virtual void OnHeadClick()
        {
            // Each click method forwards to delegater when one is set and does nothing otherwise.
            delegater?.OnHeadClick();
        }

        public virtual void OnNameClick()
        {
            delegater?.OnNameClick();
        }

        public virtual void OnTitleClick()
        {
            delegater?.OnTitleClick();
        }

        public virtual void OnRankClick()
        {
            delegater?.OnRankClick();
        }

        public virtual void OnVipClick()
        {
            delegater?.OnVipClick();
        }
    }
}
