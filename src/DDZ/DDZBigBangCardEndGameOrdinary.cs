/*
 * Shows one card on the settlement screen of this mode. It covers the rank, suit or joker face,
 * plus landlord, hidden-landlord, hidden-card and bomb markers. Awake calls Init, which caches the
 * front panel and every marker once. SetCardInfoByNum maps the card number to sprites loaded
 * asynchronously, and can optionally hide the panel until the suit sprite arrives. The marker
 * setters and SetZhaText are then called independently to decorate the face.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DDZ
{
    /// <summary>
    /// 结算界面牌的展示
    /// </summary>
    public class DDZBigBangCardEndGameOrdinary : EventTrigger
    {
        /// <summary>
        /// Chinese numerals indexed by digit; SetZhaText reads only entries 5 to 8.
        /// </summary>
        private readonly string[] cnNumberString = {"零", "一", "二", "三", "四", "五", "六", "七", "八", "九"};

        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = PATH_NORMAL_CARD + "color_{0}.png";

        public int cardnum { get { return _cardnum; } }
        protected Color _cantAffordGrayColor;
        private int _cardnum;
        protected Transform _panel;
        protected Transform _normalTrans;
        protected Image _imgNormalNum;
        protected Image _imgNormalColorS;
        protected Image _imgNormalColorL;

        protected Transform _jokerTrans;
        protected Image _imgJokerBig;
        protected Image _imgJokerSmall;

        protected GameObject _dizhuShow;
        protected GameObject _anDizhuShow;
        protected GameObject _anCardShow;
        protected GameObject _zhaShow;
        protected Text _zhaTypeText;

        protected Transform _gray;
        protected Image _grayImage;

        protected RectTransform _rectTrans;

        private bool _inited;
        private bool _selected;

        protected void Awake()
        {
            Init();
        }

        public void Init()
        {
            if (_inited)
                return;
            _inited = true;
            _panel = base.transform.Find("Panel/Front");
            _normalTrans = _panel.Find("Normal");
            UnityExtension.LocalNormalize(_normalTrans);
            _imgNormalNum = _normalTrans.Find("CardNum").GetComponent<Image>();
            _imgNormalColorS = _normalTrans.Find("ColorS").GetComponent<Image>();
            _imgNormalColorL = _normalTrans.Find("ColorL").GetComponent<Image>();

            _jokerTrans = _panel.Find("Joker");
            _imgJokerBig = _jokerTrans.Find("JokerBig").GetComponent<Image>();
            _imgJokerSmall = _jokerTrans.Find("JokerSmall").GetComponent<Image>();

            _dizhuShow = _panel.Find("Dizhu").gameObject;
            _anDizhuShow = _panel.Find("AnDizhu").gameObject;
            _anCardShow = _panel.Find("AnCardTip").gameObject;
            _zhaShow = _panel.Find("Zha").gameObject;
            // The bomb label sits under the Zha node, so SetZhaShow(false) hides the label
            // together with its badge.
            _zhaTypeText = _panel.Find("Zha/ZhaType").GetComponent<Text>();

            _gray = _panel.Find("Gray");
            _grayImage = _gray.GetComponent<Image>();
            UnityExtension.SetTransActive(_gray, false);
            this._rectTrans = this._panel.GetComponent<RectTransform>();
            _cantAffordGrayColor = Color.white;
            _cantAffordGrayColor.a = 0.5f;
        }

        //根据数值设置展示
        public void SetCardInfoByNum(int num, bool initShow = true)
        {
            this._cardnum = num;
            // With initShow false, the current scale is kept, so a card already on screen shows
            // its old sprites until the new ones load instead of vanishing.
            if(initShow) _panel.localScale = Vector3.zero;
            if (GameCommon.IsOrdinaryCard(_cardnum))
            {
                // Example: num 40 gives circle 3 and count 1, so it loads black_1.png and
                // color_3.png. Circles 0 and 2 take the red rank sprites.
                int circle = _cardnum / 13;
                int count = _cardnum % 13;
                UnityExtension.SetTransActive(_normalTrans, true);
                UnityExtension.SetTransActive(_jokerTrans, false);
                string path;
                if (circle == 0 || 2 == circle)
                {
                    // red_{0}.png
                    path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, count.ToString());
                    ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        // The compare skips reassigning a sprite the Image already holds, which
                        // happens when a card is reused with the same number.
                        if (this._imgNormalNum.sprite != obj as Sprite)
                        {
                            this._imgNormalNum.sprite = obj as Sprite;
                        }
                    }, true);
                }
                else
                {
                    // black_{0}.png
                    path = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, count.ToString());
                    ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        if (this._imgNormalNum.sprite != obj as Sprite)
                        {
                            this._imgNormalNum.sprite = obj as Sprite;
                        }
                    }, true);
                }

                // color_{0}.png
                path = string.Format(PATH_NORMAL_CARD_RES_COLOR, circle.ToString());
                ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                {
                    if (this._imgNormalColorS.sprite != obj as Sprite)
                    {
                        this._imgNormalColorS.sprite = obj as Sprite;
                    }

                    if (this._imgNormalColorL.sprite != obj as Sprite)
                    {
                        this._imgNormalColorL.sprite = obj as Sprite;
                    }

                    // Scale returns to one only after the suit sprite arrives, so with initShow
                    // true the card appears once its suit art is ready.
                    this._panel.localScale = Vector3.one;
                }, true);
            }
            else
            {
                UnityExtension.SetTransActive(_normalTrans, false);
                UnityExtension.SetTransActive(_jokerTrans, true);
                if (this._cardnum == 52)
                {
                    _imgJokerSmall.gameObject.SetActive(true);
                    _imgJokerBig.gameObject.SetActive(false);
                }
                else if (this._cardnum == 53)
                {
                    _imgJokerSmall.gameObject.SetActive(false);
                    _imgJokerBig.gameObject.SetActive(true);
                }
                // The joker path loads nothing, so the card is shown at once. A non-ordinary
                // number other than 52 or 53 shows the Joker node with its two images left as
                // previously set.
                this._panel.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// SetDizhuShow, SetAnDizhuShow and SetAnCardShow each toggle one marker cached in Init and
        /// leave the card face untouched.
        /// </summary>
        public void SetDizhuShow(bool isShow)
        {
            _dizhuShow.SetActive(isShow);
        }

        public void SetAnDizhuShow(bool isShow)
        {
            _anDizhuShow.SetActive(isShow);
        }

        public void SetAnCardShow(bool isShow)
        {
            _anCardShow.SetActive(isShow);
        }

        //恢复初始锚点
        public void ResetLocalPosition()
        {
            this._rectTrans.localPosition = Vector3.zero;
        }

        public void SetZhaShow(bool isShow)
        {
            _zhaShow.SetActive(isShow);
        }

        public void SetZhaText(int zhaCount)
        {
            string zhaText = "";
            // 4 shows 炸弹. Counts 5 to 8 show the numeral plus 星, for example 6 gives 六星. Any other
            // count, including 9 or more, writes an empty label.
            if(zhaCount == 4) zhaText = "炸弹";
            else if(zhaCount > 4 && zhaCount < 9) zhaText = cnNumberString[zhaCount] + "星";
            _zhaTypeText.text = zhaText;
        }
    }
}
