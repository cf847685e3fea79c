/*
 * Draws one card face for an end-of-game display and adds a point badge, a face-down back, a wild
 * marker and a highlight animation. Init caches the children under Panel/Front once, and Awake
 * calls it. While the component is enabled it restyles the back through TableManager and reacts to
 * EGameEvent_SetCardBackAndShow; OnDisable removes that listener. SetCardInfoByNum stores the
 * number and its point from TALVARIOCardAnalyser, can hide the panel, and starts asynchronous
 * sprite loads whose callbacks restore the scale. BackDoRotate reveals a face-down card by
 * squeezing the panel, hiding the back and then showing the score badge.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class TALVARIOCardEndGameOrdinary : EventTrigger
    {
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";

        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";
        private const string PATH_NORMAL_CARD_FRONT = "UI/Atlas/table_base/card/front.png";
        /// <summary>
        /// SetWildTagShow swaps the panel background between front.png and this wild front.
        /// </summary>
        private const string PATH_NORMAL_CARD_FRONT_LZ = "UI/Atlas/table_base/card/front_lz.png";
        private const string PATH_NORMAL_CARD_FRONT_QW = "UI/Atlas/table_base/card/front_7wang.png";

        protected Color _cantAffordGrayColor;

        private int _cardnum = 0;
        public int cardnum
        {
            get
            {
                return _cardnum;
            }
        }
        
        /// <summary>
        /// Computed in SetCardInfoByNum and compared with TALVARIOCardAnalyser.WILD_3_POINT to
        /// decide the wild layout.
        /// </summary>
        private int _cardPoint = 0;
        public int cardPoint
        {
            get
            {
                return _cardPoint;
            }
        }

        protected Transform _panel;
        protected Image front_Image;

        protected Transform _normalTrans;
        protected Image _imgNormalNum;
        protected Image _imgNormalColorS;
        protected Image _imgNormalColorL;

        protected Transform _jokerTrans;
        protected Image _imgJokerBig;
        protected Image _imgJokerSmall;
        
        /// <summary>
        /// The badge is shown for ranks 4, 9 and 12 only; its scale is handled apart from its
        /// active state so a face-down card can hide it.
        /// </summary>
        protected GameObject _scoreRoot;
        protected Text _scoreText;
        
        protected GameObject _anCardShow;
        protected GameObject _zhaShow;
        protected Text _zhaTypeText;

        protected GameObject _wildTag;
        
        protected GameObject _back;

        protected Transform _gray;
        protected Image _grayImage;
        private readonly string[] cnNumberString = new string[] { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };


        protected RectTransform _rectTrans;

        private bool _inited = false;
        private bool _selected = false;
        
        /// <summary>
        /// SetWildTagShow fills normalSprite and lzSprite on its first load and reuses them
        /// afterwards.
        /// </summary>
        private Sprite qiwangSprite;
        private Sprite normalSprite;
        private Sprite lzSprite;

        /// <summary>
        /// Found under the root transform, not under Panel/Front, and hidden in Init.
        /// </summary>
        private GameObject _tieAnim;

        protected void Awake()
        {
            Init();
        }
        
        /// <summary>
        /// Awake runs before OnEnable, so _back is already cached when the back is restyled here.
        /// </summary>
        protected virtual void OnEnable()
        {
            UpdateMyDecoration();
            OnAddListener();
        }
        /// <summary>
        /// Pairs with OnAddListener, so each enable registers the handler once and a disabled card
        /// no longer receives the event.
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
            EventCenter.Instance.Register(EGameEvent.EGameEvent_SetCardBackAndShow, UpdateMyDecoration);
        }
        
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EGameEvent.EGameEvent_SetCardBackAndShow, UpdateMyDecoration);
        }
        
        private void UpdateMyDecoration()
        {
            //仅更新牌背
            UpdateCardBack();
        }
        
        private void UpdateCardBack()
        {
            //自己的牌
            if (transform == null || _back == null)
                return;
            Image back = _back.GetComponent<Image>();
            if (back != null)
            {
                // TableManager applies the current back style to this image.
                MonoSingleton<TableManager>.Instance.ChangeCardBg(back, true);
            }
        }

        public void Init()
        {
            if (_inited)
            {
                return;
            }
            _inited = true;

            _panel = transform.Find("Panel/Front");

            front_Image = _panel.GetComponent<Image>();

            //正常牌显示
            _normalTrans = _panel.Find("Normal");
            _normalTrans.LocalNormalize();

            var normal = _normalTrans;

            _imgNormalNum = normal.Find("CardNum").GetComponent<Image>();
            _imgNormalColorS = normal.Find("ColorS").GetComponent<Image>();
            _imgNormalColorL = normal.Find("ColorL").GetComponent<Image>();

            //大小王显示
            _jokerTrans = _panel.Find("Joker");
            var joker = _jokerTrans;
            _imgJokerBig = joker.Find("JokerBig").GetComponent<Image>();
            _imgJokerSmall = joker.Find("JokerSmall").GetComponent<Image>();

            _tieAnim = transform.Find("DDZ_7wangtietietie_paizhuo_zhishi_An").gameObject;
            _tieAnim.SetActiveEx(false);

            _scoreRoot = _panel.Find("Score").gameObject;
            // The score badge starts hidden; SetCardInfoByNum decides whether to show it.
            _scoreRoot.SetActive(false);
            _scoreText = _scoreRoot.transform.Find("scoreTxt").GetComponent<Text>();

            _anCardShow = _panel.Find("AnCardTip").gameObject;
            _zhaShow = _panel.Find("Zha").gameObject;
            // Unlike lianZha in the other card, Zha/ZhaType is required here, so SetZhaText writes
            // without a null check.
            _zhaTypeText = _panel.Find("Zha/ZhaType").GetComponent<Text>();

            _gray = _panel.Find("Gray");
            _grayImage = _gray.GetComponent<Image>();
            _gray.SetTransActive(false);
            
            _wildTag = _panel.Find("Wild").gameObject;
            _wildTag.SetActive(false);
            
            _back = _panel.Find("Back").gameObject;
            // The back starts hidden, and SetBackShow turns it on for a face-down card.
            _back.SetActive(false);

            _rectTrans = _panel.GetComponent<RectTransform>();

            _cantAffordGrayColor = Color.white;
            _cantAffordGrayColor.a = 0.5f;
        }

        public void SetCardInfoByNum(int num, bool initShow = true)
        {
            _cardnum = num;
            _cardPoint = TALVARIOCardAnalyser.GetPointOfCard(num);

            // initShow zeroes both the panel and the badge; without it the badge keeps scale one
            // and shows as soon as it is activated.
            if (initShow)
            {
                _panel.localScale = Vector3.zero;
                _scoreRoot.transform.localScale = Vector3.zero;
            }
            else
            {
                _scoreRoot.transform.localScale = Vector3.one;
            }
            
            if (GameCommon.IsOrdinaryCard(_cardnum))
            {
                int colorNum = _cardnum / 13;
                int rank = _cardnum % 13;

                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);

                if (colorNum == 0 || colorNum == 2)
                {
                    //红方块、梅花
                    string pathNum = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, rank.ToString());

                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathNum, typeof(Sprite),
                        delegate(UnityEngine.Object obj)
                        {
                            if (this._imgNormalNum.sprite != (obj as Sprite))
                            {
                                this._imgNormalNum.sprite = obj as Sprite;
                            }
                        }, true, false);
                    ;
                }
                else
                {
                    //黑桃、红桃
                    string pathNum = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, rank.ToString());

                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathNum, typeof(Sprite),
                        delegate(UnityEngine.Object obj)
                        {
                            if (this._imgNormalNum.sprite != (obj as Sprite))
                            {
                                this._imgNormalNum.sprite = obj as Sprite;
                            }
                        }, true, false);
                }
                
                // Wild-point cards hide both suit images and show the panel at once; any other
                // card waits for a suit-sprite callback to restore the scale.
                if (_cardPoint != TALVARIOCardAnalyser.WILD_3_POINT) {
                    //需要依据花色手动隐藏小花色图，主要是用于显示7王牌
                    if (rank == 1 || rank == 4 || rank == 6)
                    {
                        // Ranks 1, 4 and 6 take the 7w suit sprites; for example, 27 has rank 1
                        // and calls SetQiwangCorlor(2).
                        SetQiwangCorlor(colorNum);
                    }
                    else
                    {
                        string pathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorNum.ToString());
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(
                            pathColor,
                            typeof(Sprite),
                            delegate (UnityEngine.Object obj) {
                                if (this._imgNormalColorS.sprite != (obj as Sprite)) {
                                    this._imgNormalColorS.sprite = obj as Sprite;
                                }

                                if (this._imgNormalColorL.sprite != (obj as Sprite)) {
                                    this._imgNormalColorL.sprite = obj as Sprite;
                                }

                                // Both suit images are re-enabled because a wild card or
                                // SetWildTagShow may have hidden them.
                                _imgNormalColorS.gameObject.SetActiveEx(true);
                                _imgNormalColorL.gameObject.SetActiveEx(true);
                                _panel.localScale = Vector3.one;
                            },
                            true,
                            false
                        ); 
                    }
                }
                else {
                    _imgNormalColorS.gameObject.SetActiveEx(false);
                    _imgNormalColorL.gameObject.SetActiveEx(false);
                    _panel.localScale = Vector3.one;
                }

                // The badge is reset first, then ranks 9 and 12 show 10 and rank 4 shows 5; e.g.
                // card 17 has rank 4 and shows 5.
                _scoreRoot.SetActiveEx(false);

                //10
                if (rank == 9)
                {
					_scoreRoot.SetActiveEx(true);
                    _scoreText.text = "10";
                }

                //10
                if (rank == 12)
                {
					_scoreRoot.SetActiveEx(true);
                    _scoreText.text = "10";
                }
                
                //5
                if (rank == 4)
                {
                    _scoreRoot.SetActiveEx(true);
                    _scoreText.text = "5";
                }
            }
            else
            {
                // Jokers: a number other than 52 or 53 leaves both joker images in their earlier
                // state.
                _normalTrans.SetTransActive(false);
                _jokerTrans.SetTransActive(true);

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

                this._panel.localScale = Vector3.one;
                // The badge is hidden by both scale and active state for jokers.
                _scoreRoot.transform.localScale = Vector3.zero;
                _scoreRoot.SetActiveEx(false);

            }
        }
        
        //设置七王的牌右下角的小图
        private void SetQiwangCorlor(int cardcolor) {
            //黑红梅方
            string color = "7w";
            // Odd suit indexes (1, 3) use 7w_2 and even ones (0, 2) use 7w; for example, suit 3
            // loads color_7w_2.png.
            if (cardcolor % 2 != 0) {
                color = "7w_2";
            }
            
            string pathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, color);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(
                pathColor,
                typeof(Sprite),
                delegate (UnityEngine.Object obj) {
                    // A failed load keeps the old suit sprites but still shows the panel.
                    if (obj != null) {
                        if (this._imgNormalColorS.sprite != (obj as Sprite)) {
                            this._imgNormalColorS.sprite = obj as Sprite;
                        }

                        if (this._imgNormalColorL.sprite != (obj as Sprite)) {
                            this._imgNormalColorL.sprite = obj as Sprite;
                        }
                    }

                    _panel.localScale = Vector3.one;
                },
                true,
                false
            ); 
        }

        /// <summary>
        /// The background choice reads _cardPoint, so this needs SetCardInfoByNum to have run for
        /// the current card.
        /// </summary>
        public void SetWildTagShow(bool isShow) {
            _wildTag.SetActive(isShow);
            
            
            if (_cardPoint == TALVARIOCardAnalyser.WILD_3_POINT) {
                // The first call loads and caches the sprite; later calls assign it from the cache
                // at once.
                if (lzSprite == null) {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_NORMAL_CARD_FRONT_LZ, typeof(Sprite),
                        delegate(UnityEngine.Object obj) {
                            lzSprite = obj as Sprite;
                            if (front_Image != null) {
                                front_Image.sprite = lzSprite;
                            }
                        }, true, false);
                }
                else {
                    front_Image.sprite = lzSprite;
                }
                
                //数字和小花色隐藏
                _imgNormalColorS.gameObject.SetActiveEx(false);
                _imgNormalColorL.gameObject.SetActiveEx(false);
            }
            else {
                //数字和小花色显示
                if (normalSprite == null) {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_NORMAL_CARD_FRONT, typeof(Sprite),
                        delegate(UnityEngine.Object obj) {
                            normalSprite = obj as Sprite;
                            if (front_Image != null) {
                                front_Image.sprite = normalSprite;
                            }
                        }, true, false);
                }
                else {
                    front_Image.sprite = normalSprite;
                }
             
                _imgNormalColorS.gameObject.SetActiveEx(true);
                _imgNormalColorL.gameObject.SetActiveEx(true);
            }
        }

        public void SetBackShow(bool isShow)
        {
            // Showing the back also hides the badge by zero scale; BackDoRotate or
            // SetPanelShow(true) brings it back.
            _back.SetActiveEx(isShow);

            if (isShow == true)
            {
                _scoreRoot.transform.localScale = Vector3.zero;
            }
        }
        
        public void BackDoRotate()
        {
            // A null _panel means Init hasn't run, so it runs here before _back is read.
            if(_panel == null){
                Init();
            }
            // Without an active back there is nothing to flip, and the call does nothing.
            if(_back.activeSelf){
                 Sequence doRotation = DOTween.Sequence();
                 
                 // The panel narrows to half width over 0.1 s, the back is hidden at that point,
                 // then the panel returns to full size over 0.15 s, 0.25 s in all.
                 doRotation.Append(_panel.DOScale(new Vector3(0.5f, 0.94f,1), 0.1f));

                 doRotation.AppendCallback(() =>
                 {
					_back.SetActiveEx(false);
                 });
                 doRotation.Append(_panel.DOScale(new Vector3(1, 1,1), 0.15f));

                 doRotation.AppendCallback(() =>
                 {
                    //转完后再显示
                    _scoreRoot.transform.localScale = Vector3.one;
                 }
                 );
            }
        }

        public void SetPanelShow(bool isShow){
            // Showing the panel also restores the badge scale, though the badge stays inactive
            // unless SetCardInfoByNum enabled it.
            _panel.gameObject.SetActive(isShow);
            if (isShow == true)
            {
                _scoreRoot.transform.localScale = Vector3.one;
            }
        }

        public void SetAnCardShow(bool isShow)
        {
            _anCardShow.SetActive(isShow);
        }

        /// <summary>
        /// 将牌重置到原本的锚点，这个是没有选择实现的Form，独立处理reset
        /// </summary>
        public void ResetLocalPosition()
        {
            _rectTrans.localPosition = Vector3.zero;
        }

        /// <summary>
        /// 选台炸弹相关
        /// </summary>
        /// <param name="isShow"></param>
        public void SetZhaShow(bool isShow)
        {
            _zhaShow.SetActive(isShow);
        }

        public void SetZhaText(int zhaCount)
        {
            string zhaText = "";
            // A count of 4 reads as a plain bomb, counts 5 to 8 give the numeral plus 星 (e.g. 6
            // gives 六星), and any other count leaves the text empty.
            if (zhaCount == 4)
            {
                zhaText = "炸弹";
            }
            else if (zhaCount > 4 && zhaCount < 9)
            {
                zhaText = cnNumberString[zhaCount] + "星";
            }
            _zhaTypeText.text = zhaText;
        }
        
        //这张牌亮出来
        public void ShowTieAnim(bool b) {
            
            // Toggles the highlight animation object under the root.
            _tieAnim.SetActiveEx(b);
        }
        
    }
}
