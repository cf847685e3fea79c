/*
 * Shows one card face in a hand or table layout, with extra states on top of the plain face: a
 * card back with a flip animation, a wild-card front and tag, hidden-landlord markers, and a
 * clickable bomb badge with a star-count label. Init caches the Panel/Front children once.
 * SetCardInfoByNum stores the card number and its point from GDYCardAnalyser, then picks normal or
 * joker art, loading sprites asynchronously through ResourceMgr. While enabled, the card listens
 * for event 4206 on EventCenter and then re-skins its back through TableManager. A pointer-down on
 * the bomb badge is forwarded to the onClickZhaShow action.
 */
using System;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// 贵跑得 界面普通手牌
namespace DDZ
{
    public class GDYCardEndGameOrdinary : EventTrigger
    {
        const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";
        const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";
        const string PATH_NORMAL_CARD_RES_COLOR = PATH_NORMAL_CARD + "color_{0}.png";
        const string PATH_NORMAL_CARD_FRONT = PATH_NORMAL_CARD + "front.png";
        const string PATH_NORMAL_CARD_FRONT_LZ = PATH_NORMAL_CARD + "front_lz.png";
        protected Color _cantAffordGrayColor;
        /// <summary>
        /// Chinese numerals indexed by count for SetZhaText, so each index equals the digit it
        /// names.
        /// </summary>
        private readonly string[] cnNumberString = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

        private int _cardnum;
        /// <summary>
        /// Point value GDYCardAnalyser gives for the raw number; SetWildTagShow compares it with
        /// the wild and joker points.
        /// </summary>
        private int _cardPoint;

        public int cardnum { get { return _cardnum; } }
        public int cardPoint { get { return _cardPoint; } }

        protected Transform _panel;
        protected Image front_Image;

        protected Transform _normalTrans;
        protected Image _imgNormalNum;       // 小牌
        protected Image _imgNormalColorS;    // 小花色
        protected Image _imgNormalColorL;    // 大花色

        protected Transform _jokerTrans;
        protected Image _imgJokerBig;
        protected Image _imgJokerSmall;
        protected GameObject _dizhuShow;
        protected GameObject _anDizhuShow;
        protected GameObject _anCardShow;
        protected GameObject _zhaShow;      // doudizhu炸标志
        protected Text _zhaTypeText;
        protected GameObject _wildTag;
        protected GameObject _back;
        protected Transform _gray;
        protected Image _grayImage;
        protected RectTransform _rectTrans;          // 节点的transform

        private bool _inited;
        private bool _selected;
        /// <summary>
        /// Raised when the bomb badge receives a pointer-down; when it is null, presses are
        /// ignored.
        /// </summary>
        public Action onClickZhaShow;

        protected void Awake()
        {
            Init();
        }

        public void Init()
        {
            // The guard makes Init idempotent, so BackDoRotate and other early callers can run it
            // before Awake without finding nodes or adding listeners twice.
            if (_inited) return;
            _inited = true;

            _panel = transform.Find("Panel/Front");
            front_Image = _panel.GetComponent<Image>();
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
            // The landlord, hidden-landlord, wild and back markers start hidden; AnCardTip keeps
            // its prefab state.
            _dizhuShow.SetActive(false);
            _anDizhuShow = _panel.Find("AnDizhu").gameObject;
            _anDizhuShow.SetActive(false);
            _anCardShow = _panel.Find("AnCardTip").gameObject;

            _zhaShow = _panel.Find("Zha").gameObject;
            // The badge must be a raycast target, or the pointer-down listener below would never
            // receive events.
            var zhaImage = _zhaShow.GetComponent<Image>();
            zhaImage.raycastTarget = true;

            // Added only once because Init runs once; registering again would fire the handler
            // several times per press.
            EventTriggerListener.GetListener(_zhaShow).onPointerDown += OnClickZhaShow;

            _zhaTypeText = _panel.Find("Zha/ZhaType").GetComponent<Text>();
            _gray = _panel.Find("Gray");
            _grayImage = _gray.GetComponent<Image>();
            UnityExtension.SetTransActive(_gray, false);
            _wildTag = _panel.Find("Wild").gameObject;
            _wildTag.SetActive(false);
            _back = _panel.Find("Back").gameObject;
            _back.SetActive(false);
            _rectTrans = _panel.GetComponent<RectTransform>();

            _cantAffordGrayColor = Color.white;
            _cantAffordGrayColor.a = 0.5f;
        }

        /// <summary>
        /// Each enable refreshes the back at once, since the decoration may have changed while the
        /// card was inactive, and then subscribes for later changes.
        /// </summary>
        protected virtual void OnEnable()
        {
            UpdateMyDecoration();
            OnAddListener();
        }

        /// <summary>
        /// Unsubscribing on disable keeps EventCenter from calling into an inactive card; it must
        /// stay paired with OnAddListener so subscriptions do not pile up.
        /// </summary>
        protected virtual void OnDisable()
        {
            OnRemoveListener();
        }

        protected virtual void OnDestroy()
        {

        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }
        private void UpdateCardBack()
        {
            // Returns early if Init has not yet found the Back node.
            if (transform == null || _back == null)
            {
                return;
            }
            Image image = _back.GetComponent<Image>();
            if (image != null)
            {
                // TableManager chooses which back art applies; this card only supplies its Image.
                MonoSingleton<TableManager>.Instance.ChangeCardBg(image, true);
            }
        }

        /// <summary>
        /// 设置牌面信息
        /// </summary>
        /// <param name="num"></param>
        public void SetCardInfoByNum(int num, bool initShow = true)
        {
            _cardnum = num;
            // The point is taken from the raw number, before any offset handling below.
            _cardPoint = GDYCardAnalyser.GetPointOfCard(num);
            if (initShow)
            {
                // Zero scale keeps the layout slot while hiding the face; the suit-sprite callback
                // sets it back to one.
                _panel.localScale = Vector3.zero;
            }

            if (GameCommon.IsOrdinaryCard_GDY(_cardnum))
            {
                int color = _cardnum / 13;
                int number = _cardnum % 13;

                // 升级贵跑得，手牌初始还是id号。这里进行特殊处理
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY_XL>())
                {
                    // In the upgraded table windows, card ids can carry an offset of 100.
                    // Subtracting it first gives the usual mapping, so 127 becomes color 2, number
                    // 1. Numbers below 100 use the plain division above.
                    if (_cardnum >= 100)
                    {
                        color = (_cardnum - 100) / 13;
                        number = (_cardnum - 100) % 13;
                    }
                }
                //0-51
                UnityExtension.SetTransActive(_normalTrans, true);
                UnityExtension.SetTransActive(_jokerTrans, false);

                string numPath = "";
                // Colors 0 and 2 use the red rank art, and colors 1 and 3 the black.
                if (color == 0 || color == 2)
                {
                    numPath = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, number.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(numPath, typeof(Sprite), obj =>
                    {
                        if (_imgNormalNum.sprite != (obj as Sprite))
                            _imgNormalNum.sprite = obj as Sprite;
                    }, true);
                }
                else
                {
                    numPath = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, number.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(numPath, typeof(Sprite), obj =>
                    {
                        if (_imgNormalNum.sprite != (obj as Sprite))
                            _imgNormalNum.sprite = obj as Sprite;
                    }, true);
                }

                string colorPath = string.Format(PATH_NORMAL_CARD_RES_COLOR, color.ToString());
                // Scale returns to one only when this suit callback runs, after both suit icons
                // have been set.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorPath, typeof(UnityEngine.Sprite), obj =>
                {
                    if (_imgNormalColorS.sprite != (obj as Sprite))
                        _imgNormalColorS.sprite = obj as Sprite;
                    if (_imgNormalColorL.sprite != (obj as Sprite))
                        _imgNormalColorL.sprite = obj as Sprite;
                    _panel.localScale = Vector3.one;
                }, true);
            }
            else
            {
                UnityExtension.SetTransActive(_normalTrans, false);
                UnityExtension.SetTransActive(_jokerTrans, true);
                // A non-ordinary number other than 52 or 53 leaves both joker images as they were,
                // but the panel is still shown.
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
                _panel.localScale = Vector3.one;
            }
        }

        public void SetWildTagShow(bool isShow)
        {
            _wildTag.SetActive(isShow);
            // Cards whose point is either wild point or a joker point get the alternate front art
            // whatever isShow is; all others get the plain front.
            var front = PATH_NORMAL_CARD_FRONT;
            if (_cardPoint == GDYCardAnalyser.WILD_3_POINT || _cardPoint == GDYCardAnalyser.WILD_4_POINT || _cardPoint == GDYCardAnalyser.BLACK_JOKER_POINT || _cardPoint == GDYCardAnalyser.RED_JOKER_POINT)
            {
                front = PATH_NORMAL_CARD_FRONT_LZ;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(front, typeof(Sprite), obj => 
            {
                if (front_Image != null)
                {
                    front_Image.sprite = obj as Sprite;
                }
            }, true);
            // The wild tag takes the place of the large suit icon, so the two are shown
            // alternately.
            _imgNormalColorL.gameObject.SetActive(!isShow);
        }

        public void SetBackShow(bool isShow)
        {
            _back.SetActiveEx(isShow);
        }

        public void BackDoRotate()
        {
            // BackDoRotate can be called before Awake, so the cached nodes are ensured first.
            if (_panel == null)
            {
                Init();
            }
            // Only a visible back is flipped; otherwise the call does nothing.
            if (_back.activeSelf)
            {
                // Flip effect: squash the panel to half width over 0.1s, hide the back at the
                // narrowest point, then widen to full size over 0.15s, so the face appears in the
                // second half.
                Sequence sequence = DOTween.Sequence();
                sequence.Append(_panel.DOScale(new Vector3(0.5f, 0.94f, 1f), 0.1f));
                sequence.AppendCallback(() =>
                {
                    _back.SetActiveEx(false);
                });
                sequence.Append(_panel.DOScale(new Vector3(1f, 1f, 1f), 0.15f));
            }
        }

        public void SetPanelShow(bool isShow)
        {
            // Hides or shows the whole front panel, including every marker under it.
            _panel.gameObject.SetActive(isShow);
        }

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

        public void ResetLocalPosition()
        {
            _rectTrans.localPosition = Vector3.zero;
        }

        public void SetZhaShow(bool isShow)
        {
            _zhaShow.SetActive(isShow);
        }

        public void SetZhaText(int zhaCount)
        {
            string zhaTypeName = "";
            // Counts under 3 clear the label; 3 and above index the numeral table, so a count of 4
            // gives 四星.
            if (zhaCount >= 3)
            {
                zhaTypeName = $"{cnNumberString[zhaCount]}星";
            }
            _zhaTypeText.text = zhaTypeName;
        }

        private void OnClickZhaShow(GameObject go, PointerEventData e)
        {
            // The null-conditional call means a badge with no subscriber ignores presses.
            onClickZhaShow?.Invoke();
        }
    }
}
