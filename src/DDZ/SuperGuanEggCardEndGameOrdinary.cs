/*
 * Shows one card face inside an end-of-game card view. Init caches the child objects under
 * Panel/Front once, and SetCardInfoByNum turns a card number into either number and suit sprites,
 * loaded asynchronously, or a joker image. For ordinary cards, the number is compared with
 * fengRenPeiNum to choose between the suit icons, the PeiB/PeiS markers and jiTag. The panel is
 * shrunk to zero while sprites load and restored to full scale once the suit sprite arrives, or at
 * once for jokers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace DDZ
{
    public class SuperGuanEggCardEndGameOrdinary : EventTrigger
    {
        #region MEMBER
        protected Color _cantAffordGrayColor;
        private int _cardnum;
        protected Transform _panel;

        protected Transform _normalTrans;
        protected Image _imgNormalNum;
        protected GameObject _imgNormalColorS;
        protected GameObject _imgNormalColorL;

        protected Transform _jokerTrans;
        protected Image _imgJokerBig;
        protected Image _imgJokerSmall;

        protected Transform _gray;
        protected Image _grayImage;
        protected RectTransform _rectTrans;

        private bool _inited;
        private bool _selected;

        protected GameObject _peiColorBig;
        protected GameObject _peiColorSmall;
        protected GameObject _jiTipTag;
        protected GameObject _jiTipText;
        protected GameObject _jiTag;

        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = PATH_NORMAL_CARD + "color_{0}.png";

        public int cardnum
        {
            get { return _cardnum; }
        }
        protected GameObject _suoPaiTag;
        #endregion
        

        #region UNITY_FUNC

        protected void Awake()
        {
            Init();
        }

        protected virtual void OnEnable()
        {
            
        }

        protected virtual void OnDisable()
        {
            
        }

        protected virtual void OnDestroy()
        {

        }

        #endregion


        #region PUBLIC_FUNC
        /// <summary>
        /// Runs once per instance, because the _inited flag turns later calls into no-ops. Every
        /// lookup expects the Panel/Front hierarchy with the named children; if one is missing, the
        /// chained Find, GetComponent or gameObject access throws.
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
            _imgNormalColorS = _normalTrans.Find("ColorS").gameObject;
            _imgNormalColorL = _normalTrans.Find("ColorL").gameObject;
            _peiColorBig = _normalTrans.Find("PeiB").gameObject;
            _peiColorSmall = _normalTrans.Find("PeiS").gameObject;
            _jiTipTag = _normalTrans.Find("jiTipTag").gameObject;
            _jiTipText = _normalTrans.Find("jiTipText").gameObject;
            _jiTag = _normalTrans.Find("jiTag").gameObject;

            _jokerTrans = _panel.Find("Joker");
            _imgJokerBig = _jokerTrans.Find("JokerBig").GetComponent<Image>();
            _imgJokerSmall = _jokerTrans.Find("JokerSmall").GetComponent<Image>();

            _gray = _panel.Find("Gray");
            _grayImage = _gray.GetComponent<Image>();
            // The gray overlay starts hidden.
            _gray.SetTransActive(false);
            _rectTrans = _panel.GetComponent<RectTransform>();

            _cantAffordGrayColor = Color.white;
            _cantAffordGrayColor.a = 0.5f;

            _suoPaiTag  =  _panel.Find("suopai").gameObject;
        }

        private readonly string[] cnNumberString = new string[]{ "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
       

        /// <summary>
        /// fengRenPeiNum only affects ordinary cards. When initShow is true, the panel is set to
        /// zero scale and stays invisible until the suit sprite has loaded.
        /// </summary>
        public void SetCardInfoByNum(int num, int fengRenPeiNum, bool initShow = true)
        {
            // Covers a call made before Awake has run, for example on an object that was never
            // active, where _panel is still null.
            if (null == _panel)
            {
                Init();
            }
            _cardnum = num;
            if (initShow)
            {
                _panel.localScale = Vector3.zero;
            }

            if (GameCommon.IsOrdinaryCard(_cardnum))
            {
                // Example: num 28 gives suit 2 and cardNumber 2, so red_2.png and color_2.png are
                // loaded. Suits 0 and 2 take red number sprites; every other suit takes black.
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
                        // Unity's overloaded == makes a destroyed component compare equal to null,
                        // so a load that finishes after the card is gone returns before touching
                        // its images.
                        if (this == null)
                        {
                            return;
                        }

                        // The sprite is assigned only when it differs from the current one.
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
                        if (this == null)
                        {
                            return;
                        }
                        if (_imgNormalNum.sprite != obj as Sprite)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    }, true);
                }
                string resColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, suit.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resColor, typeof(Sprite), (obj) =>
                {
                    if (this == null)
                    {
                        return;
                    }
                    // The same suit sprite goes to both the small and the large suit icon.
                    if (_imgNormalColorS.transform.GetComponent<Image>().sprite != obj as Sprite)
                    {
                        _imgNormalColorS.transform.GetComponent<Image>().sprite = obj as Sprite;
                    }
                    if (_imgNormalColorL.transform.GetComponent<Image>().sprite != obj as Sprite)
                    {
                        _imgNormalColorL.transform.GetComponent<Image>().sprite = obj as Sprite;
                    }
                    // Scale is restored here rather than at the end of the method, so with
                    // initShow true the card stays invisible until its suit sprite is set.
                    _panel.localScale = Vector3.one;
                }, true);
                // On an exact match with fengRenPeiNum, PeiB/PeiS replace both suit icons and
                // every ji marker is hidden. Example with fengRenPeiNum 15: card 15 lands here;
                // card 28 (28 % 13 == 15 % 13 == 2) takes the next branch and shows jiTag with its
                // suit icons; card 29 takes the last branch.
                if (_cardnum == fengRenPeiNum)
                {
                    _imgNormalColorS
                        .SetActiveEx(false);
                    _imgNormalColorL
                        .SetActiveEx(false);
                    _peiColorBig
                        .SetActiveEx(true);
                    _peiColorSmall
                        .SetActiveEx(true);
                    _jiTipTag
                        .SetActiveEx(false);
                    _jiTipText
                        .SetActiveEx(false);
                    _jiTag
                        .SetActiveEx(false);
                }
                else if (_cardnum % 13 == fengRenPeiNum % 13)
                {
                    _imgNormalColorS
                        .SetActiveEx(true);
                    _imgNormalColorL
                        .SetActiveEx(true);
                    _peiColorBig
                        .SetActiveEx(false);
                    _peiColorSmall
                        .SetActiveEx(false);
                    _jiTipTag
                        .SetActiveEx(false);
                    _jiTipText
                        .SetActiveEx(false);
                    _jiTag
                        .SetActiveEx(true);
                }
                else
                {
                    _imgNormalColorS
                        .SetActiveEx(true);
                    _imgNormalColorL
                        .SetActiveEx(true);
                    _peiColorBig
                        .SetActiveEx(false);
                    _peiColorSmall
                        .SetActiveEx(false);
                    _jiTipTag
                        .SetActiveEx(false);
                    _jiTipText
                        .SetActiveEx(false);
                    _jiTag
                        .SetActiveEx(false);
                }
                // Returns before the scale reset below, leaving the scale to the suit-sprite
                // callback.
                return;
            }
            else
            {
                _normalTrans.SetTransActive(false);
                _jokerTrans.SetTransActive(true);
                // 52 shows JokerSmall and 53 shows JokerBig. Any other non-ordinary number keeps
                // whichever joker image was active before.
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
            // Only the joker path reaches this line, so jokers appear at full scale immediately.
            _panel.localScale = Vector3.one;
        }



        /// <summary>
        /// Moves the panel's RectTransform back to the local origin, not the card root.
        /// </summary>
        public void ResetLocalPosition()
        {
            _rectTrans.localPosition = Vector3.zero;
        }

        #endregion
    }
}
