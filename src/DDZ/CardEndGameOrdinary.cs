/*
 * Builds the face of one card on the settlement screen from a single card number. Awake calls
 * Init, which caches the front panel and its Normal, Joker, Zha and Gray children once.
 * SetCardInfoByNum then splits an ordinary number into a suit and a rank and loads the rank and
 * suit sprites asynchronously. Otherwise it switches to the joker art. ResetLocalPosition and
 * SetZhaShow adjust the panel after that.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DDZ
{
    /// <summary>
    /// 结算界面牌的展示
    /// </summary>
    public class CardEndGameOrdinary : EventTrigger
    {
        /// <summary>
        /// Format slots are filled by SetCardInfoByNum: the rank index goes into the red_ or black_
        /// name, and the suit index goes into the color_ name.
        /// </summary>
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = PATH_NORMAL_CARD + "color_{0}.png";

        public int cardnum { get { return _cardnum; } }
        /// <summary>
        /// Half-transparent white, set in Init, for the can't-afford overlay that the clickable
        /// subclass draws on the Gray child.
        /// </summary>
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

        protected GameObject _zhaShow;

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
            // Makes Init idempotent, so a caller may run it before Awake has fired, or again
            // afterwards, without resolving the children twice.
            if (_inited)
                return;
            _inited = true;
            // Every lookup assumes the prefab layout Panel/Front with Normal, Joker, Zha and Gray
            // below it. If a child is missing, Find returns null and the next member access
            // throws.
            _panel = base.transform.Find("Panel/Front");
            _normalTrans = _panel.Find("Normal");
            UnityExtension.LocalNormalize(_normalTrans);
            _imgNormalNum = _normalTrans.Find("CardNum").GetComponent<Image>();
            _imgNormalColorS = _normalTrans.Find("ColorS").GetComponent<Image>();
            _imgNormalColorL = _normalTrans.Find("ColorL").GetComponent<Image>();

            _jokerTrans = _panel.Find("Joker");
            _imgJokerBig = _jokerTrans.Find("JokerBig").GetComponent<Image>();
            _imgJokerSmall = _jokerTrans.Find("JokerSmall").GetComponent<Image>();

            _zhaShow = _panel.Find("Zha").gameObject;

            _gray = _panel.Find("Gray");
            _grayImage = _gray.GetComponent<Image>();
            UnityExtension.SetTransActive(_gray, false);
            this._rectTrans = this._panel.GetComponent<RectTransform>();
            _cantAffordGrayColor = Color.white;
            _cantAffordGrayColor.a = 0.5f;
        }

        //根据数值设置展示
        public void SetCardInfoByNum(int num)
        {
            this._cardnum = num;

            // The card is hidden with zero scale rather than by deactivation, so it keeps its
            // layout while sprites load. For ordinary cards only the suit-sprite callback makes it
            // visible again.
            _panel.localScale = Vector3.zero;
            if (GameCommon.IsOrdinaryCard(_cardnum))
            {
                // Example: num 27 gives circle 2 and count 1, so it loads red_1.png and
                // color_2.png. Num 14 gives circle 1 and count 1, so it loads black_1.png and
                // color_1.png.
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
                        // Unity's == reports a destroyed Image as null, so a load that finishes
                        // after the card is destroyed is dropped, as is a load that returns
                        // nothing.
                        if (null == obj || null == this._imgNormalNum)
                        {
                            return;
                        }

                        this._imgNormalNum.sprite = obj as Sprite;
                    }, true);
                }
                else
                {
                    // black_{0}.png
                    path = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, count.ToString());
                    ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        if (null == obj || null == this._imgNormalNum)
                        {
                            return;
                        }

                        this._imgNormalNum.sprite = obj as Sprite;
                    }, true);
                }

                // color_{0}.png
                path = string.Format(PATH_NORMAL_CARD_RES_COLOR, circle.ToString());
                ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                {
                    // Scale is restored only here. If the suit sprite comes back null, the card
                    // stays at zero scale. The rank sprite may land before or after this callback.
                    if (null == obj || null == this._imgNormalColorS || null == this._imgNormalColorL || null == this._panel)
                    {
                        return;
                    }

                    this._imgNormalColorS.sprite = obj as Sprite;
                    this._imgNormalColorL.sprite = obj as Sprite;
                    this._panel.localScale = Vector3.one;
                }, true);
            }
            else
            {
                // Numbers 52 and 53 are the two jokers; they need no suit sprite, so the panel
                // scale is restored right away.
                _panel.localScale = Vector3.one;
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
            }
        }


        //恢复初始锚点
        public void ResetLocalPosition()
        {
            // _rectTrans belongs to the front panel, not the root, so this snaps only the face
            // back to its parent origin. For example, it undoes the raised offset that the
            // clickable subclass applies.
            this._rectTrans.localPosition = Vector3.zero;
        }

        public void SetZhaShow(bool isShow)
        {
            _zhaShow.SetActive(isShow);
        }
    }
}
