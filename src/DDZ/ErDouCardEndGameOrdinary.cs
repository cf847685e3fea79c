/*
 * Shows one card face in a hand layout. Init caches the child nodes under Panel/Front once.
 * SetCardInfoByNum maps a card number onto either the normal face, whose rank and suit sprites
 * load asynchronously, or the joker face. Small setters toggle the overlay markers. Init must have
 * run before the setters or SetCardInfoByNum are used; Awake ensures this for an object that has
 * woken. With initShow set, the front panel is shrunk to zero scale and only restored when the
 * suit sprite arrives, so a half-loaded face is not shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// 2斗 手牌
namespace DDZ
{
    public class ErDouCardEndGameOrdinary : EventTrigger
    {
        const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        const string PATH_NORMAL_CARD_RES_RED_NUM   = PATH_NORMAL_CARD + "red_{0}.png";
        const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";
        const string PATH_NORMAL_CARD_RES_COLOR     = PATH_NORMAL_CARD + "color_{0}.png";
        protected Color _cantAffordGrayColor;

        /// <summary>
        /// Card number last passed to SetCardInfoByNum: 0–51 encode suit and rank, and 52 and 53
        /// are the two jokers.
        /// </summary>
        private int _cardnum;

        public int cardnum { get { return _cardnum; } }

        protected Transform _panel;

        protected Transform _normalTrans;
        protected Image _imgNormalNum;       // 小牌
        protected Image _imgNormalColorS;    // 小花色
        protected Image _imgNormalColorL;    // 大花色

        protected Transform _jokerTrans;
        protected Image _imgJokerBig;
        protected Image _imgJokerSmall;
        protected GameObject _dizhuShow;
        protected GameObject _zhaShow;      // doudizhu炸标志
        protected GameObject _markShow;
        protected Transform _gray;
        protected Image _grayImage;
        protected RectTransform _rectTrans;          // 节点的transform

        private bool _inited;
        private bool _selected;

        /// <summary>
        /// Unity calls this before first use, and the guard in Init makes a later explicit call
        /// harmless.
        /// </summary>
        protected void Awake()
        {
            Init();
        }

        public void Init()
        {
            // The guard makes Init idempotent, so code that reaches the card before Awake can call
            // it without finding the children twice.
            if (_inited) return;
            _inited = true;

            // All lookups below assume this exact child hierarchy; a missing node throws a
            // NullReferenceException here rather than later.
            _panel = transform.Find("Panel/Front");

            //NORMAL
            _normalTrans = _panel.Find("Normal");
            UnityExtension.LocalNormalize(_normalTrans);
            _imgNormalNum = _normalTrans.Find("CardNum").GetComponent<Image>();
            _imgNormalColorS = _normalTrans.Find("ColorS").GetComponent<Image>();
            _imgNormalColorL = _normalTrans.Find("ColorL").GetComponent<Image>();

            //JOKER
            _jokerTrans = _panel.Find("Joker");
            _imgJokerBig = _jokerTrans.Find("JokerBig").GetComponent<Image>();
            _imgJokerSmall = _jokerTrans.Find("JokerSmall").GetComponent<Image>();
            _dizhuShow = _panel.Find("Dizhu").gameObject;
            _zhaShow = _panel.Find("Zha").gameObject;
            _gray = _panel.Find("Gray");
            // The gray overlay and grab mark start hidden; the Dizhu and Zha markers keep their
            // prefab state until their setters are called.
            UnityExtension.SetTransActive(_gray, false);
            _markShow = _panel.Find("GrabMark").gameObject;
            _markShow.SetActive(false);
            _grayImage = _gray.GetComponent<Image>();
            _rectTrans = _panel.GetComponent<RectTransform>();
            
            _cantAffordGrayColor = Color.white;
            _cantAffordGrayColor.a = 0.5f;
        }

        /// <summary>
        /// 设置牌面信息
        /// </summary>
        /// <param name="num"></param>
        public void SetCardInfoByNum(int num, bool initShow = true)
        {
            _cardnum = num;
            if (initShow)
            {
                // Hiding by zero scale rather than SetActive keeps the layout slot occupied while
                // sprites load; the suit-sprite callback restores the scale.
                _panel.localScale = Vector3.zero;
            }

            if (GameCommon.IsOrdinaryCard(_cardnum))
            {
                // Suit is the block of 13 and rank the position inside it: card 27 gives color 2
                // and number 1, so red_1.png and color_2.png are requested.
                int color = _cardnum / 13;
                int number = _cardnum % 13;
                //0-51
                UnityExtension.SetTransActive(_normalTrans, true);
                UnityExtension.SetTransActive(_jokerTrans, false);

                string numPath = "";
                // Colors 0 and 2 take the red rank art, and colors 1 and 3 the black.
                if (color == 0 || color == 2)
                {
                    numPath = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, number.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(numPath, typeof(Sprite), obj => 
                    {
                        // The callback may run after the card is destroyed or with a failed load;
                        // both cases leave the current sprite untouched.
                        if (_imgNormalNum == null || obj == null) return;
                        if (_imgNormalNum.sprite != (obj as Sprite))
                            _imgNormalNum.sprite = obj as Sprite;
                    }, true);
                }
                else
                {
                    numPath = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, number.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(numPath, typeof(Sprite), obj =>
                    {
                        if (_imgNormalNum == null || obj == null) return;
                        if (_imgNormalNum.sprite != (obj as Sprite))
                            _imgNormalNum.sprite = obj as Sprite;
                    }, true);
                }

                string colorPath = string.Format(PATH_NORMAL_CARD_RES_COLOR, color.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorPath, typeof(UnityEngine.Sprite), obj =>
                {
                    // The same suit sprite feeds both the small and the large suit icon.
                    if (obj != null)
                    {
                        if (_imgNormalColorS != null && _imgNormalColorS.sprite != (obj as Sprite))
                            _imgNormalColorS.sprite = obj as Sprite;
                        if (_imgNormalColorL != null && _imgNormalColorL.sprite != (obj as Sprite))
                            _imgNormalColorL.sprite = obj as Sprite;
                    }
                    // Scale is restored even when the load returned null, so a failed suit load
                    // still shows the card; the rank sprite may still arrive after this.
                    if (_panel != null)
                    {
                        _panel.localScale = Vector3.one;
                    }
                }, true);
            }
            else
            {
                UnityExtension.SetTransActive(_normalTrans, false);
                UnityExtension.SetTransActive(_jokerTrans, true);
                // Any other non-ordinary number toggles neither joker image and keeps whatever was
                // shown before, but the panel is still made visible.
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
                // Joker art needs no loading, so the panel is shown at once.
                _panel.localScale = Vector3.one;
            }
        }

        public void SetDizhuShow(bool isShow)
        {
            _dizhuShow.SetActive(isShow);
        }
		
		public void ResetLocalPosition()
		{
			// Moves the front panel, not the card root, back to its parent-local origin.
			_rectTrans.localPosition = Vector3.zero;
		}

        public void SetZhaShow(bool isShow)
        {
            _zhaShow.SetActive(isShow);
        }

        public void SetMarkShow(bool isShow)
        {
            _markShow.SetActive(isShow);
        }
    }
}
