/*
 * Draws the small version of a card from its server number. It shows the front, the eye marker and
 * the joker or normal layout, and loads the number and colour sprites asynchronously through
 * ResourceMgr. It uses a separate ColorS image, which eye cards hide; for eye cards the colour
 * sprite is never loaded. Jokers return early, and nothing here touches the card back. Init must
 * run first; SetCardInfoByServerNum calls it itself while _panel is null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 卡牌组件
    /// </summary>
    public class DarkCardSmallCardComponent : DarkCardBaseCardComponent
    {
        private Image frontImage;
        /// <summary>
        /// Small suit colour image ColorS under the normal layout; it is hidden for eye cards.
        /// </summary>
        private Image _imgNormalColor1;

        public override void Init()
        {
            base.Init();
            frontImage = transform.Find("Panel/Front").GetComponent<Image>();
            // A missing ColorS child makes this lookup throw.
            _imgNormalColor1 = _normalTrans.Find("ColorS").gameObject.GetComponent<Image>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Clears any tint left on the front image each time the card is enabled again.
            frontImage.color = Color.white;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
        #region 页面设置
        /// <summary>
        /// Sets layout and visibility right away; the number and colour sprites follow when their
        /// loads complete.
        /// </summary>
        public override void SetCardInfoByServerNum(int serverNum)
        {
            if (_panel == null)
            {
                Init();
            }

            SetCardNum(serverNum);
            // One eye-card check drives both the eye marker and the hiding of the colour image.
            bool isEyeCard = DarkCardHelper.IsEyeCard(serverNum);

            GameObjectEx.SetActiveEx(_front.gameObject, true);
            GameObjectEx.SetActiveEx(_imgEye.gameObject, isEyeCard);
            GameObjectEx.SetActiveEx(_imgNormalColor1.gameObject, !isEyeCard);

            bool isJoker = DarkCardHelper.IsJoker(serverNum); // 是否是王

            _normalTrans.SetTransActive(!isJoker);
            _jokerTrans.SetTransActive(isJoker);

            if (isJoker == true)
            {
                if (DarkCardHelper.IsLittleJoker(serverNum) == true)
                {
                    GameObjectEx.SetActiveEx(_imgJokerBig.gameObject, false);
                    GameObjectEx.SetActiveEx(_imgJokerSmall.gameObject, true);
                    this._panel.localScale = Vector3.one;
                    // Nothing more is needed for a joker once its image is chosen and the scale
                    // reset.
                    return;
                }
                if (DarkCardHelper.IsBigJoker(serverNum) == true)
                {
                    GameObjectEx.SetActiveEx(_imgJokerBig.gameObject, true);
                    GameObjectEx.SetActiveEx(_imgJokerSmall.gameObject, false);
                    this._panel.localScale = Vector3.one;
                    return;
                }
            }
            else
            {
                int Color = DarkCardHelper.GetCardColor(serverNum);
                int value = DarkCardHelper.GetCardValueWithoutColor(serverNum);
                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);

                string path;
                // Colour codes 0 and 2 take the RED_NUM path format and all other codes take
                // BLACK_NUM.
                if (Color == 0 || 2 == Color)
                {
                    path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, value.ToString());
                    // The callback checks the image again and ignores a null result or one that is
                    // not a Sprite.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), isSuccess => {

                        if (_imgNormalNum != null && isSuccess != null)
                        {
                            this._imgNormalNum.sprite = isSuccess as Sprite;
                        }
                    });
                }
                else
                {
                    path = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, value.ToString()); ;
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), isSuccess => {

                        if (_imgNormalNum != null && isSuccess != null)
                        {
                            this._imgNormalNum.sprite = isSuccess as Sprite;
                        }
                    });
                }

                // Eye cards skip the colour load, so their panel scale is not reset by this
                // method.
                if (!isEyeCard)
                {
                    path = string.Format(PATH_NORMAL_CARD_RES_COLOR, Color.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), isSuccess => {

                        if (_imgNormalColor1 != null && isSuccess != null)
                        {
                            this._imgNormalColor1.sprite = isSuccess as Sprite;
                        }

                        // Scale resets only after the colour sprite arrives, so the card shows its
                        // new suit and size together.
                        if (_panel != null)
                        {
                            this._panel.localScale = Vector3.one;
                        }
                    });
                }
            }
        }
        #endregion
    }
}
