/*
 * Draws a played card from a server card number and can turn it face down. SetCardInfoByServerNum
 * shows the front and the eye marker. It then picks the joker or normal layout, and for normal
 * cards it loads the number and colour sprites asynchronously through ResourceMgr. The panel scale
 * reset and the hiding of the back for a normal card wait for the colour sprite's callback.
 * ShowBack shows the back at once, or after a one-second delay with a squash-and-stretch flip
 * built with DOTween. Init must run before the other members; the two setters call it themselves
 * while _panel is still null.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 卡牌组件
    /// </summary>
    public class DarkCardOutCardComponent : DarkCardBaseCardComponent
    {
        /// <summary>
        /// Front image under Panel/Front; its tint goes back to white on every enable.
        /// </summary>
        private Image frontImage;
        /// <summary>
        /// Suit colour image under the normal layout, filled in by an async sprite load.
        /// </summary>
        private Image _imgNormalColor;

        /// <summary>
        /// Gray overlay under the panel; SetCardGray toggles it and the instant ShowBack path hides
        /// it.
        /// </summary>
        private GameObject _gray;
        /// <summary>
        /// The base Init runs first because the lookups below go through _panel and _normalTrans; a
        /// missing child object makes these lines throw.
        /// </summary>
        public override void Init()
        {
            base.Init();
            _gray = _panel.Find("Gray").gameObject;
            _imgNormalColor = _normalTrans.Find("Color").gameObject.GetComponent<Image>();
            frontImage = transform.Find("Panel/Front").GetComponent<Image>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Clears any tint left on the front image from earlier use each time the card is shown
            // again.
            frontImage.color = Color.white;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        #region 页面设置
        /// <summary>
        /// Works out the card's layout from its server number and starts the sprite loads; the
        /// number and colour sprites appear only when their loads finish.
        /// </summary>
        public override void SetCardInfoByServerNum(int serverNum)
        {
            // A null _panel means Init has not run yet, so the card initialises itself on first
            // use.
            if(_panel == null)
            {
                Init();
            }

            SetCardNum(serverNum);

            GameObjectEx.SetActiveEx(_front.gameObject, true);

            GameObjectEx.SetActiveEx(_imgEye.gameObject, DarkCardHelper.IsEyeCard(serverNum));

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
                }
                else if (DarkCardHelper.IsBigJoker(serverNum) == true)
                {
                    GameObjectEx.SetActiveEx(_imgJokerBig.gameObject, true);
                    GameObjectEx.SetActiveEx(_imgJokerSmall.gameObject, false);
                    this._panel.localScale = Vector3.one;
                }
                // For jokers the back is hidden right away; a normal card hides it only in the
                // colour sprite's callback.
                GameObjectEx.SetActiveEx(_back.gameObject, false);
            }
            else
            {
                int Color = DarkCardHelper.GetCardColor(serverNum);
                int value = DarkCardHelper.GetCardValueWithoutColor(serverNum);
                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);


                string path;
                // Colour codes 0 and 2 take the RED_NUM path format and every other code takes
                // BLACK_NUM, with the value number filled into the path.
                if (Color == 0 || 2 == Color)
                {
                    path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, value.ToString());
                    // The load finishes later, so the callback checks the image again and skips a
                    // null result or one that is not a Sprite.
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
                // The colour sprite's callback also restores the panel scale and hides the back,
                // so a normal card keeps its old scale and back until this load returns.
                path = string.Format(PATH_NORMAL_CARD_RES_COLOR, Color.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), isSuccess => {

                    if (_imgNormalColor != null && isSuccess != null)
                    {
                        this._imgNormalColor.sprite = isSuccess as Sprite;
                    }

                    if (_panel != null)
                    {
                        this._panel.localScale = Vector3.one;
                    }

                    if (_back != null)
                    {
                        GameObjectEx.SetActiveEx(_back.gameObject, false);
                    }
                });
            }
        }

        /// <summary>
        /// Turns the card face down, activating it first if needed; with hasAni the flip starts
        /// after one second.
        /// </summary>
        public void ShowBack(bool hasAni = false)
        {
            if (_panel == null)
            {
                Init();
            }

            if(!this.gameObject.activeSelf)
            {
                GameObjectEx.SetActiveEx(this.gameObject, true);
            }

            if (hasAni)
            {
                Sequence seq = DOTween.Sequence();
                // Stops any tween still running on the panel so it cannot fight the new sequence.
                _panel.DOKill();
                seq.AppendInterval(1);
                // Squeezes the panel to 0.5 wide and 0.94 tall over 0.1s, the midpoint of the
                // flip.
                seq.Append(_panel.DOScale(new Vector3(0.5f, 0.94f, 1), 0.1f));
                // At the midpoint the faces swap. Y overshoots to 1.02 in 0.1s and then settles to
                // 1 in 0.05s, while X returns to 1 over 0.15s, so both axes end together.
                seq.AppendCallback(() =>
                {
                    GameObjectEx.SetActiveEx(_back.gameObject, true);
                    _panel.DOScaleY(1.02f, 0.1f).OnComplete(() =>
                    {
                        _panel.DOScaleY(1, 0.05f);
                    });
                    _panel.DOScaleX(1, 0.15f);
                    GameObjectEx.SetActiveEx(_front.gameObject, false);
                });
            }
            else
            {
                GameObjectEx.SetActiveEx(_back.gameObject, true);
                // Only this instant path hides the gray overlay; the animated path leaves it as it
                // is.
                GameObjectEx.SetActiveEx(_gray.gameObject, false);
                GameObjectEx.SetActiveEx(_front.gameObject, false);
            }
        }

        /// <summary>
        /// Does not call Init, so _gray must already be set.
        /// </summary>
        public void SetCardGray(bool gray)
        {
            GameObjectEx.SetActiveEx(_gray, gray);
        }
        #endregion
    }
}
