/*
 * Draws one card face for an end-of-game display, choosing among a suited card, the long card and
 * a joker from the card number. Init caches the children under Panel/Front once, and Awake calls
 * it. SetCardInfoNormal stores the number, can hide the panel by zeroing its scale, and starts
 * asynchronous sprite loads through ResourceMgr. Their callbacks write into the cached images and
 * set the scale back to one. Separate setters toggle the landlord, bomb and chained-bomb overlays
 * and write bomb labels built from cnNumberString.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class LWDCardEndGameOrdinary : EventTrigger
    {
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        /// <summary>
        /// These patterns take the rank (cardnum % 13) for the number sprite and the suit index
        /// (cardnum / 13) for the suit sprite.
        /// </summary>
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";

        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";

        private const string PATH_NORMAL_CARD_RES_WILD_NUM = "UI/Atlas/table_base/card/lz_{0}.png";

        private const string PATH_NORMAL_CARD_SINGLE_JOKER = "UI/Atlas/table_base/card/joker_{0}_single.png";

        /// <summary>
        /// 长牌才有的本人立牌背面
        /// </summary>
        private const string PATH_LONG_NORMAL_CARD_BG = "UI/Atlas/table_base/card/front.png";

        /// <summary>
        /// Sprites for card number 10000, the long card: its background, its suit icon and its text
        /// image.
        /// </summary>
        private const string PATH_LONG_CARD_BG = "UI/Atlas/longWangDouAtlas/front_long.png";
        private const string PATH_LONG_CARD_ICON = "UI/Atlas/longWangDouAtlas/color_long.png";

        private const string PATH_LONG_CARD_TEXT = "UI/Atlas/longWangDouAtlas/long_long.png";



        /// <summary>
        /// Set in Init to white at half alpha.
        /// </summary>
        protected Color _cantAffordGrayColor;

        /// <summary>
        /// Holds the last number passed to SetCardInfoNormal and stays 0 until that first call.
        /// </summary>
        private int _cardnum = 0;
        public int cardnum
        {
            get
            {
                return _cardnum;
            }
        }

        protected Transform _panel;

        protected Transform _normalTrans;
        protected Image _imgNormalNum;
        protected Image _imgNormalColorS;
        protected Image _imgNormalColorL;

        protected Transform _jokerTrans;
        protected Image _imgJokerBig;
        protected Image _imgJokerSmall;

        protected Transform _jokerLaizi;
        protected Image _jokerLaiziNum;
        protected Image _jokerLaiziColorS;
        protected Image _jokerLaiziColorL;

        protected GameObject _dizhuShow;
        
        protected GameObject _zhaShow;
        protected GameObject _LianZhaShow;
        protected Text _zhaTypeText;
        /// <summary>
        /// Indexed by count in SetZhaText and SetWangZhaText, so only indexes 0 through 9 have a
        /// numeral.
        /// </summary>
        private readonly string[] cnNumberString = new string[] { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

        protected Transform _gray;
        protected Image _grayImage;


        protected RectTransform _rectTrans;

        /// <summary>
        /// Makes Init idempotent, so a call before Awake and the call from Awake don't search the
        /// children twice.
        /// </summary>
        private bool _inited = false;
        private bool _selected = false;

        public Transform EffPos;

        protected void Awake()
        {
            Init();
        }

        public void Init()
        {
            if (_inited)
            {
                return;
            }
            _inited = true;

            // Every later lookup is relative to Panel/Front, and the required children are
            // dereferenced at once, so a missing child throws here in Init.
            _panel = this.transform.Find("Panel/Front");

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

            _jokerLaizi = _panel.Find("JokerLaizi");
            _jokerLaiziNum = _jokerLaizi.Find("JokerNum").GetComponent<Image>();
            _jokerLaiziColorS = _jokerLaizi.Find("JokerColorS").GetComponent<Image>();
            _jokerLaiziColorL = _jokerLaizi.Find("JokerColorL").GetComponent<Image>();

            // lianZha and its ZhaType text are optional, hence the null-conditional;
            // SetLanZhaShow, SetZhaText and SetWangZhaText check for null. Dizhu, Zha and Gray are
            // required.
            _zhaTypeText = _panel.Find("lianZha/ZhaType")?.GetComponent<Text>();
            
            _LianZhaShow = _panel.Find("lianZha")?.gameObject;
            
            _dizhuShow = _panel.Find("Dizhu").gameObject;
            _zhaShow = _panel.Find("Zha").gameObject;
            _gray = _panel.Find("Gray");
            _grayImage = _gray.GetComponent<Image>();
            // The gray overlay starts hidden.
            _gray.SetTransActive(false);

            _rectTrans = _panel.GetComponent<RectTransform>();
            //飞牌目标点
            EffPos = _rectTrans.Find("EffPos")?.transform;
            _cantAffordGrayColor = Color.white;
            _cantAffordGrayColor.a = 0.5f;
        }

        /// <summary>
        /// Forwards unchanged to SetCardInfoNormal.
        /// </summary>
        public void SetCardInfoByNum(int num, bool initShow = true)
        {
            SetCardInfoNormal(num, initShow);
        }

        /// <summary>
        /// 设置普通的扑克牌
        /// </summary>
        /// <param name="num"></param>
        /// <param name="initShow"></param>
        public void SetCardInfoNormal(int num, bool initShow = true)
        {
            // Stored first, because UpdateCardBack reads _cardnum to pick the joker sprite.
            _cardnum = num;

            if (initShow)
            {
                // With initShow the panel stays invisible at scale zero until a load callback or
                // the joker branch sets it back to one, so the face doesn't appear before its
                // sprites arrive.
                _panel.localScale = Vector3.zero;
            }
            
            if (GameCommon.IsOrdinaryCard(_cardnum))
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_LONG_NORMAL_CARD_BG, typeof(Sprite),
                    delegate(UnityEngine.Object obj)
                    {
                        if (_panel != null)
                        {
                            _panel.GetComponent<Image>().sprite = obj as Sprite;
                        }
                    }, false, false);
                
                
                // Card numbers are suit times 13 plus rank, e.g. 27 gives colorNum 2 and rank 1;
                // 52 and 53 are the jokers and 10000 is the long card.
                int colorNum = _cardnum / 13;
                int rank = _cardnum % 13;

                //暂时用不靓的不同花色数字
                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);
                string pathNum;
                // Suit indexes 0 and 2 use the red number sprites and 1 and 3 the black ones; for
                // example, 27 loads red_1.png.
                if (colorNum == 0 || colorNum == 2)
                {
                    //红方块、梅花
                    pathNum = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, rank.ToString());

                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathNum, typeof(Sprite),
                        delegate(UnityEngine.Object obj)
                        {
                            // Unity's overloaded equality makes this true once the component is
                            // destroyed, so a load that finishes late does nothing.
                            if (this == null)
                                return;
                            // The sprite is only reassigned when it differs from the current one.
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
                    pathNum = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, rank.ToString());

                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathNum, typeof(Sprite),
                        delegate(UnityEngine.Object obj)
                        {
                            if (this == null)
                                return;
                            if (this._imgNormalNum.sprite != (obj as Sprite))
                            {
                                this._imgNormalNum.sprite = obj as Sprite;
                            }
                        }, true, false);
                }

                String pathColor;
                // The suit sprite path uses the suit index, e.g. color_2.png for card 27.
                pathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorNum.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathColor, typeof(Sprite),
                    delegate(UnityEngine.Object obj)
                    {
                        if (this == null)
                            return;
                        if (this._imgNormalColorS.sprite != (obj as Sprite))
                        {
                            this._imgNormalColorS.sprite = obj as Sprite;
                        }

                        // Shown again even when the sprite is unchanged, since a long card hides it.
                        this._imgNormalColorL.gameObject.SetActiveEx(true);
                        if (this._imgNormalColorL.sprite != (obj as Sprite))
                        {
                            this._imgNormalColorL.sprite = obj as Sprite;
                        }

                        // Only this suit-sprite callback restores the scale, so the number sprite
                        // may still be loading when the card becomes visible.
                        this._panel.localScale = Vector3.one;
                    }, true, false);
            }
            else if (_cardnum == 10000)
            {
                //长牌
                if (_imgNormalColorL != null)
                {
                    _imgNormalColorL.gameObject.SetActiveEx(false);
                }
   
                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);
                
                // The long card reuses the Normal layout: its icon goes into ColorS and its text
                // image into CardNum.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_LONG_CARD_BG, typeof(Sprite),
                    delegate(UnityEngine.Object obj)
                    {
                        if (_panel != null)
                        {
                            _panel.GetComponent<Image>().sprite = obj as Sprite;
                        }
                    }, false, false);
                
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_LONG_CARD_ICON, typeof(Sprite),
                    delegate(UnityEngine.Object obj)
                    {
                        if (_imgNormalColorS.sprite != (obj as Sprite))
                        {
                            _imgNormalColorS.sprite = obj as Sprite;
                        }
                    }, false, false);
                
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_LONG_CARD_TEXT, typeof(Sprite),
                    delegate(UnityEngine.Object obj)
                    {
                        if (_imgNormalNum != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                            // Here the text-sprite callback shows the card; the background and
                            // icon loads don't affect the scale.
                            if (_panel)
                            {
                                _panel.localScale = Vector3.one;
                            }
                        }

                    }, false, false);

            }
            else
            {
                // Reached for 52, 53 and any other number that is neither ordinary nor 10000.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_LONG_NORMAL_CARD_BG, typeof(Sprite),
                    delegate(UnityEngine.Object obj)
                    {
                        if (_panel != null)
                        {
                            _panel.GetComponent<Image>().sprite = obj as Sprite;
                        }
                    }, false, false);

                // Loads the themed joker sprites.
                UpdateCardBack();

                _normalTrans.SetTransActive(false);
                _jokerTrans.SetTransActive(true);

                // For a number other than 52 or 53, both joker images keep their earlier active
                // state.
                if (_cardnum == 52)
                {
                    _imgJokerSmall.gameObject.SetActiveEx(true);
                    _imgJokerBig.gameObject.SetActiveEx(false);
                }
                else if (_cardnum == 53)
                {
                    _imgJokerSmall.gameObject.SetActiveEx(false);
                    _imgJokerBig.gameObject.SetActiveEx(true);
                }
                
                // Jokers are shown at once, without waiting for their sprite loads.
                this._panel.localScale = Vector3.one;
            }
        }

        //牌背面装饰
        public void UpdateCardBack()
        {
            if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<UI.UITableMatchJD>()) //由赛场自己负责背面样式
                return;
            // The sprite path comes from ThemeMgr, so the joker art follows the current theme.
            if (_cardnum == 52)
            {
                string imgPath = DDZ.UI.ThemeMgr.Instance.GetImgPathForUI("joker_52", "table_base/card/");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite),
                    delegate(UnityEngine.Object obj)
                    {
                        // A failed load leaves the current joker sprite in place.
                        if (obj == null)
                            return;

                        _imgJokerSmall.sprite = obj as Sprite;
                    }, false, false);
            }

            if (_cardnum == 53)
            {
                string imgPath = DDZ.UI.ThemeMgr.Instance.GetImgPathForUI("joker_53", "table_base/card/");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite),
                    delegate (UnityEngine.Object obj)
                    {
                        if (obj == null)
                            return;

                        _imgJokerBig.sprite = obj as Sprite;
                    }, false, false);
            }
        }

        public void SetDizhuShow(bool isShow)
        {
            // The landlord marker under Panel/Front is required, so this works only after Init.
            _dizhuShow.SetActiveEx(isShow);
        }

        /// <summary>
        /// 将牌重置到原本的锚点，这个是没有选择实现的Form，独立处理reset
        /// </summary>
        public void ResetLocalPosition()
        {
            // This moves the Panel/Front RectTransform, not the component's own transform.
            _rectTrans.localPosition = Vector3.zero;
        }

        /// <summary>
        /// 选台炸弹相关
        /// </summary>
        /// <param name="isShow"></param>
        public void SetZhaShow(bool isShow)
        {
            _zhaShow.SetActiveEx(isShow);
        }
        
        /// <summary>
        /// 贵州棒棒
        /// </summary>
        /// <param name="isShow"></param>
        public void SetLanZhaShow(bool isShow)
        {
            // Null when the prefab has no lianZha child, and then the call does nothing.
            if (_LianZhaShow != null)
            {
                _LianZhaShow.SetActiveEx(isShow);
            }
        }

        public void SetZhaText(int zhaCount)
        {
            string zhaText = "";
            // Counts below 2 read as a plain bomb; from 2 up the numeral is followed by 连, e.g. 3
            // gives 三连.
            if (zhaCount < 2)
            {
                zhaText = "炸弹";
            }
            else
            {
                zhaText = cnNumberString[zhaCount] + "连";
            }

            if (_zhaTypeText != null)
            {
                _zhaTypeText.text = zhaText;
            }
        }

        public void SetWangZhaText(int zhaCount)
        {
            string zhaText = "";
            // Exactly 2 reads as 王炸; other counts take the numeral plus 王, e.g. 4 gives 四王.
            if (zhaCount == 2)
            {
                zhaText = "王炸";
            }
            else
            {
                zhaText = cnNumberString[zhaCount] + "王";
            }

            if (_zhaTypeText != null)
            {
                _zhaTypeText.text = zhaText;
            }
        }
    }
}
