/*
 * Renders one card face for the end-of-game view. Init caches the children under Panel/Front once,
 * and SetCardInfoByNum maps a card number to an ordinary face, a wild-card face or a joker. Number
 * and suit sprites come from ResourceMgr asynchronously; with initShow, the panel stays at zero
 * scale until the suit-sprite callback restores it. SetDizhuShow and SetZhaShow toggle the Dizhu
 * and Zha overlays independently of the face.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace DDZ
{
    public class TDLZCardEndGameOrdinary : EventTrigger
    {
        #region MEMBER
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
        protected GameObject _zhaShow;

        protected Transform _gray;
        protected Image _grayImage;
        protected RectTransform _rectTrans;

        private bool _inited;
        private bool _selected;

        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_WILD_NUM = PATH_NORMAL_CARD + "lz_{0}.png";
        private const string PATH_NORMAL_CARD_RES_WILD_GRAY_NUM = PATH_NORMAL_CARD + "lz_gray_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = PATH_NORMAL_CARD + "color_{0}.png";

        public int cardnum
        {
            get { return _cardnum; }
        }
        #endregion
        

        #region UNITY_FUNC

        protected void Awake()
        {
            Init();
        }
        #endregion


        #region PUBLIC_FUNC
        /// <summary>
        /// Idempotent through _inited. Awake calls it, so the cached references exist before
        /// SetCardInfoByNum runs; that method never calls Init itself and uses _panel at once.
        /// </summary>
        public void Init()
        {
            if (_inited)
            {
                return;
            }
            _inited = true;
            _panel = this.transform.Find("Panel/Front");
            _normalTrans = _panel.Find("Normal");
            _normalTrans.LocalNormalize();
            _imgNormalNum = _normalTrans.Find("CardNum").GetComponent<Image>();
            _imgNormalColorS = _normalTrans.Find("ColorS").GetComponent<Image>();
            _imgNormalColorL = _normalTrans.Find("ColorL").GetComponent<Image>();

            _jokerTrans = _panel.Find("Joker");
            _imgJokerBig = _jokerTrans.Find("JokerBig").GetComponent<Image>();
            _imgJokerSmall = _jokerTrans.Find("JokerSmall").GetComponent<Image>();

            _dizhuShow = _panel.Find("Dizhu").gameObject;
            _zhaShow = _panel.Find("Zha").gameObject;

            // The Gray overlay starts hidden. TDLZCardEndgameClickable shows it and tints it with
            // either white or _cantAffordGrayColor.
            _gray = _panel.Find("Gray");
            _grayImage = _gray.GetComponent<Image>();
            _gray.SetTransActive(false);
            _rectTrans = _panel.GetComponent<RectTransform>();

            // White at alpha 0.5, which is the softer gray tint used by the clickable subclass.
            _cantAffordGrayColor = Color.white;
            _cantAffordGrayColor.a = 0.5f;
        }

        public void SetCardInfoByNum(int num, int tianlz = -1, int dilz = -1, bool initShow = true)
        {
            _cardnum = num;
            if (initShow)
            {
                _panel.localScale = Vector3.zero;
            }

            // Checks run in the order ordinary, wild, joker, so a number accepted by
            // IsOrdinaryCard never reaches the wild-card test.
            if (GameCommon.IsOrdinaryCard(_cardnum))
            {
                // Example: num 40 gives suit 3 and cardNumber 1, loading black_1.png and
                // color_3.png. Suits 0 and 2 use red number sprites.
                int suit = _cardnum / 13;
                int cardNumber = _cardnum % 13;
                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);

                string resNum;
                if (0 == suit || 2 == suit)
                {
                    resNum = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, (cardNumber).ToString());

                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(resNum, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum.sprite != obj as Sprite)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    }, true);
                }
                else
                {
                    resNum = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, (cardNumber).ToString());

                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(resNum, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum.sprite != obj as Sprite)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    }, true);
                }
                string resColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, suit.ToString());
                // The same suit sprite is set on both the small and the large suit icon.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resColor, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalColorS.sprite != obj as Sprite)
                    {
                        _imgNormalColorS.sprite = obj as Sprite;
                    }
                    if (_imgNormalColorL.sprite != obj as Sprite)
                    {
                        _imgNormalColorL.sprite = obj as Sprite;
                    }
                    // Scale is restored only when the suit sprite arrives, so with initShow true
                    // the card stays invisible until then. The return below skips the final scale
                    // reset.
                    _panel.localScale = Vector3.one;
                }, true);
                return;
            }
            else if (GameCommon.IsWildCard(_cardnum))
            {
                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);

                // Wild cards always use suit index 9 for the colour sprite, loading color_9.png
                // onto both suit icons.
                int suit = 9;
                int lzNumber;
                // lzNumber is the card number minus 54 for a normal wild card, and minus 69
                // otherwise. For instance, if 60 counts as a normal wild card, it loads lz_6.png.
                if (GameCommon.IsNormalWildCard(_cardnum))
                {
                    lzNumber = _cardnum - 54;
                }
                else
                {
                    lzNumber = _cardnum - 69;
                }

                string resNum = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, (lzNumber).ToString());

                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resNum, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalNum.sprite != obj as Sprite)
                    {
                        _imgNormalNum.sprite = obj as Sprite;
                    }
                }, true);
                string resColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, suit.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resColor, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalColorS.sprite != obj as Sprite)
                    {
                        _imgNormalColorS.sprite = obj as Sprite;
                    }
                    if (_imgNormalColorL.sprite != obj as Sprite)
                    {
                        _imgNormalColorL.sprite = obj as Sprite;
                    }
                    // This is the same deferred reveal as on the ordinary path.
                    _panel.localScale = Vector3.one;
                }, true);
                return;
            }
            else
            {
                _normalTrans.SetTransActive(false);
                _jokerTrans.SetTransActive(true);
                // 52 shows JokerSmall and 53 shows JokerBig. Numbers that are neither ordinary nor
                // wild leave both joker images unchanged.
                if (_cardnum == 52)
                {
                    _imgJokerSmall.gameObject.SetActive(true);
                    _imgJokerBig.gameObject.SetActive(false);
                }
                else if (_cardnum == 53)
                {
                    _imgJokerSmall.gameObject.SetActive(false);
                    _imgJokerBig.gameObject.SetActive(true);
                }
            }
            // Only the joker path reaches this line; it has no asynchronous load, so the panel is
            // shown at once.
            _panel.localScale = Vector3.one;
        }

        /// <summary>
        /// Toggles the Dizhu overlay without affecting the face or its scale.
        /// </summary>
        public void SetDizhuShow(bool isShow)
        {
            _dizhuShow.SetActive(isShow);
        }

        public void ResetLocalPosition()
        {
            _rectTrans.localPosition = Vector3.zero;
        }

        public void SetZhaShow(bool isShow)
        {
            _zhaShow.SetActive(isShow);
        }
        #endregion
    }
}
