/*
 * Renders one card face in an end-of-game view by switching among a normal face, a joker face and
 * a wild-joker face under Panel/Front, and filling them with sprites loaded asynchronously. Init
 * binds the child parts once, and Awake calls it. SetCardInfoByNum picks a renderer by play mode.
 * Both renderers store the number in _cardnum and can hide the panel by zeroing its scale. Each
 * branch restores the scale either at once or inside one chosen load callback. The remaining
 * public methods toggle the landlord, bomb and chained-bomb overlays and set the bomb label text.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    public class JDCardEndGameOrdinary : UnityEngine.EventSystems.EventTrigger
    {
        #region 声明

        const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        /// <summary>
        /// Filled with the rank index numValue, 0–12, so 27 resolves to red_1.png.
        /// </summary>
        const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png"; // 红色图片
        const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png"; // 黑 图片
        /// <summary>
        /// Filled with the suit index for ordinary cards, and with 9 or "9_big" in the wild
        /// branches.
        /// </summary>
        const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png"; // 牌颜色图片
        const string PATH_NORMAL_CARD_RES_WILD_NUM = "UI/Atlas/table_base/card/lz_{0}.png"; // lz点数图片
        /// <summary>
        /// Filled with the value returned by GameCommon.WildCard2RealNumGo, not with the raw card
        /// number.
        /// </summary>
        const string PATH_NORMAL_CARD_SINGLE_JOKER = "UI/Atlas/table_base/card/joker_{0}_single.png"; // 单王癞子图片

        /// <summary>
        /// Init sets this to white with alpha 0.5.
        /// </summary>
        protected Color _cantAffordGrayColor;
        /// <summary>
        /// SetZhaText and SetWangZhaText index this array by count, so a count outside 0–9 is out
        /// of range.
        /// </summary>
        private readonly string[] cnNumberString = new string[] { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

        /// <summary>
        /// Holds the number from the last SetCardInfo call; UpdateCardBack reads it to choose
        /// between the 52 and 53 joker sprites.
        /// </summary>
        private int _cardnum;
        public int cardnum
        {
            get { return _cardnum; }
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
        protected Transform _gray;
        protected Image _grayImage;
        protected RectTransform _rectTrans;

        /// <summary>
        /// Makes Init run its lookups once, so callers may call Init before Awake without binding
        /// twice.
        /// </summary>
        private bool _inited = false;

        /// <summary>
        /// Binds the child references as soon as the object wakes, so the setters can be used right
        /// after instantiation.
        /// </summary>
        protected void Awake()
        {
            Init();
        }

        #endregion

        #region 初始化

        public void Init()
        {
            if (_inited)
                return;
            _inited = true;

            // The lookups for Panel/Front, Normal, Joker, JokerLaizi, Dizhu, Zha and Gray are not
            // null-checked, so each of these children must exist or a later call fails.
            Transform panel = transform.Find("Panel/Front");
            _panel = panel;

            Transform normal = panel.Find("Normal");
            _normalTrans = normal;
            UnityExtension.LocalNormalize(_normalTrans);

            _imgNormalNum = normal.Find("CardNum").GetComponent<Image>();
            _imgNormalColorS = normal.Find("ColorS").GetComponent<Image>();
            _imgNormalColorL = normal.Find("ColorL").GetComponent<Image>();

            Transform joker = panel.Find("Joker");
            _jokerTrans = joker;

            _imgJokerBig = joker.Find("JokerBig").GetComponent<Image>();
            _imgJokerSmall = joker.Find("JokerSmall").GetComponent<Image>();

            _jokerLaizi = panel.Find("JokerLaizi");
            _jokerLaiziNum = _jokerLaizi.Find("JokerNum").GetComponent<Image>();
            _jokerLaiziColorS = _jokerLaizi.Find("JokerColorS").GetComponent<Image>();
            _jokerLaiziColorL = _jokerLaizi.Find("JokerColorL").GetComponent<Image>();

            // lianZha and its ZhaType text are optional, so these fields may stay null;
            // SetLanZhaShow and the label setters check for that.
            _zhaTypeText = panel.Find("lianZha/ZhaType")?.GetComponent<Text>();
            _LianZhaShow = panel.Find("lianZha")?.gameObject;
            _dizhuShow = panel.Find("Dizhu").gameObject;
            _zhaShow = panel.Find("Zha").gameObject;
            _gray = panel.Find("Gray");
            _grayImage = _gray.GetComponent<Image>();
            // The gray overlay starts hidden; nothing in this class turns it back on.
            UnityExtension.SetTransActive(_gray, false);

            _rectTrans = panel.GetComponent<RectTransform>();

            // EffPos is null when Panel/Front has no EffPos child.
            EffPos = _rectTrans.Find("EffPos")?.transform;

            // The alpha must be set after assigning Color.white, because Color is a struct copied
            // on assignment.
            _cantAffordGrayColor = Color.white;
            _cantAffordGrayColor.a = 0.5f;
        }

        #endregion

        #region 公开函数


        /// <summary>
        /// The mode flag is read on every call, so the same number can render differently if the
        /// mode changes between calls.
        /// </summary>
        public void SetCardInfoByNum(int num, bool initShow = true)
        {
            if (MonoSingleton<JingdianManager>.Instance.isGoLaiziPlayMode)
            {
                SetCardInfoGoLaizi(num, initShow);
                return;
            }
            SetCardInfoNormal(num, initShow);
        }

        public void SetCardInfoGoLaizi(int num, bool initShow = true)
        {
            _cardnum = num;

            // A zero scale hides the card until a load callback, or the joker branch of
            // SetCardInfoNormal, sets the scale back to one; with initShow false the old face
            // stays visible while sprites swap.
            if (initShow)
                _panel.localScale = Vector3.zero;

            if (GameCommon.IsOrdinaryCardGo(_cardnum))
            {
                // The suit is the quotient and the rank the remainder by 13; for example 27 gives
                // suit 2, rank 1, and so red_1.png and color_2.png.
                int colorValue = _cardnum / 13;
                int numValue = _cardnum % 13;
                UnityExtension.SetTransActive(_normalTrans, true);
                UnityExtension.SetTransActive(_jokerTrans, false);
                UnityExtension.SetTransActive(_jokerLaizi, false);
                // Suits 0 and 2 take red rank art; every other suit takes black.
                if (colorValue == 0 || 2 == colorValue)
                {
                    string cardNumberPath = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, numValue.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardNumberPath, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum != null && obj != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                            UnityExtension.SetTransActive(_imgNormalNum.transform, true);
                        }
                    });
                }
                else
                {
                    string cardNumberPath = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, numValue.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardNumberPath, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum != null && obj != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                            UnityExtension.SetTransActive(_imgNormalNum.transform, true);
                        }
                    });
                }

                //花色
                string cardColorPath = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorValue.ToString());
                // Only the suit callback restores the scale, so the card reappears when the suit
                // sprite arrives, whatever order the rank sprite loads in.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardColorPath, typeof(Sprite), (obj) =>
                {
                    // Unity's overloaded equality makes a destroyed component compare equal to
                    // null, so a load that finishes after destruction exits here.
                    if (this == null)
                        return;
                    if (_imgNormalColorS != null && obj != null)
                    {
                        _imgNormalColorS.sprite = obj as Sprite;
                        UnityExtension.SetTransActive(_imgNormalColorS.transform, true);
                    }
                    if (_imgNormalColorL != null && obj != null)
                    {
                        _imgNormalColorL.sprite = obj as Sprite;
                        UnityExtension.SetTransActive(_imgNormalColorL.transform, true);
                    }
                    _panel.localScale = Vector3.one;
                });
            }
            else if (GameCommon.Is2WildCardGo(_cardnum))
            {
                UnityExtension.SetTransActive(_normalTrans, true);
                UnityExtension.SetTransActive(_jokerTrans, false);
                UnityExtension.SetTransActive(_jokerLaizi, false);

                // Wild cards drawn on the normal face always use suit index 9, giving color_9.png
                // for the small pip and color_9_big.png for the large one.
                int colorValue = 9;
                // The rank art is keyed by the mapped real number, not by _cardnum % 13.
                int numValue = GameCommon.WildCard2RealNumGo(_cardnum);
                string cardNumberPath = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, numValue.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardNumberPath, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalNum != null && obj != null)
                    {
                        _imgNormalNum.sprite = obj as Sprite;
                        UnityExtension.SetTransActive(_imgNormalNum.transform, true);
                    }
                });

                //花色
                string cardColorPath = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorValue.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardColorPath, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalColorS != null && obj != null)
                    {
                        _imgNormalColorS.sprite = obj as Sprite;
                        UnityExtension.SetTransActive(_imgNormalColorS.transform, true);
                    }
                });
                // The large pip uses its own sprite, unlike the ordinary branch, which reuses one
                // sprite for both pips.
                string cardColorPathLarge = string.Format(PATH_NORMAL_CARD_RES_COLOR, $"{colorValue}_big");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardColorPathLarge, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalColorL != null && obj != null)
                    {
                        _imgNormalColorL.sprite = obj as Sprite;
                        UnityExtension.SetTransActive(_imgNormalColorL.transform, true);
                    }
                    // The scale is restored only when the large-pip sprite arrives; the rank and
                    // small-pip loads do not affect visibility.
                    _panel.localScale = Vector3.one;

                });
            }
            else if (GameCommon.IsLittleWangWildCardGo(_cardnum) || GameCommon.IsBigWangWildCardGo(_cardnum))
            {
                UnityExtension.SetTransActive(_normalTrans, false);
                UnityExtension.SetTransActive(_jokerTrans, false);
                UnityExtension.SetTransActive(_jokerLaizi, true);

                int colorValue = 9;
                int numValue = GameCommon.WildCard2RealNumGo(_cardnum);
                string cardNumberPath = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, numValue.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardNumberPath, typeof(Sprite), (obj) =>
                {
                    if (_jokerLaiziNum != null && obj != null)
                    {
                        _jokerLaiziNum.sprite = obj as Sprite;
                        UnityExtension.SetTransActive(_jokerLaiziNum.transform, true);
                    }
                });

                string cardColorPathSmall = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorValue.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardColorPathSmall, typeof(Sprite), (obj) =>
                {
                    if (_jokerLaiziColorS != null && obj != null)
                    {
                        _jokerLaiziColorS.sprite = obj as Sprite;
                        UnityExtension.SetTransActive(_jokerLaiziColorS.transform, true);
                    }
                });

                // The large art for a wild joker comes from the single-joker path keyed by the
                // mapped number, not from the suit-color path.
                string cardColorPathBig = string.Format(PATH_NORMAL_CARD_SINGLE_JOKER, numValue.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardColorPathBig, typeof(Sprite), (obj) =>
                {
                    if (_jokerLaiziColorL != null && obj != null)
                    {
                        _jokerLaiziColorL.sprite = obj as Sprite;
                        UnityExtension.SetTransActive(_jokerLaiziColorL.transform, true);
                    }
                    // The large-art callback is the only one here that makes the card visible
                    // again.
                    _panel.localScale = Vector3.one;

                });
            }


        }

        /// <summary>
        /// Unlike the Go wild-card renderer, this one never changes whether the JokerLaizi panel is
        /// active.
        /// </summary>
        public void SetCardInfoNormal(int num, bool initShow = true)
        {
            _cardnum = num;

            if (initShow)
                _panel.localScale = Vector3.zero;

            if (GameCommon.IsOrdinaryCard(_cardnum))
            {
                int colorValue = _cardnum / 13;
                int numValue = _cardnum % 13;
                UnityExtension.SetTransActive(_normalTrans, true);
                UnityExtension.SetTransActive(_jokerTrans, false);
                if (colorValue == 0 || 2 == colorValue)
                {
                    string cardNumberPath = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, numValue.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardNumberPath, typeof(Sprite), (obj) =>
                    {
                        if (this == null)
                            return;
                        // The sprite is assigned only when it differs from the current one; a null
                        // or non-Sprite result makes the cast null and clears the image.
                        if (_imgNormalNum.sprite != obj as Sprite)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    });
                }
                else
                {
                    string cardNumberPath = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, numValue.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardNumberPath, typeof(Sprite), (obj) =>
                    {
                        if (this == null)
                            return;
                        if (_imgNormalNum.sprite != obj as Sprite)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    });
                }

                //花色
                string cardColorPath = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorValue.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardColorPath, typeof(Sprite), (obj) =>
                {
                    if (this == null)
                        return;
                    // The small and large pips share one suit sprite here, so a single load fills
                    // both.
                    if (_imgNormalColorS.sprite != obj as Sprite)
                    {
                        _imgNormalColorS.sprite = obj as Sprite;
                    }
                    if (_imgNormalColorL.sprite != obj as Sprite)
                    {
                        _imgNormalColorL.sprite = obj as Sprite;
                    }
                    _panel.localScale = Vector3.one;
                });

            }
            else
            {
                // Every number that is not an ordinary card falls through to here, and the themed
                // joker sprite is requested before the joker panel is shown.
                UpdateCardBack();

                UnityExtension.SetTransActive(_normalTrans, false);
                UnityExtension.SetTransActive(_jokerTrans, true);
                // Only 52 (small image) and 53 (big image) switch images; any other value shows
                // the joker panel with whichever image was active before.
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
                // The scale is restored at once here, without waiting for the themed sprite, so
                // the joker can appear first with its previous art.
                _panel.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Reloads the themed joker sprite for the current number. It changes nothing while the
        /// UITableMatchJD window is active or when Go wild-card mode is on.
        /// </summary>
        public void UpdateCardBack()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
                    return;
            
            if (!MonoSingleton<JingdianManager>.Instance.isGoLaiziPlayMode)
            {
                if (_cardnum == 52)
                {
                    // ThemeMgr builds the asset path from the sprite key and folder, so the art
                    // follows the active theme.
                    var path = Singleton<ThemeMgr>.Instance.GetImgPathForUI("joker_52", "table_base/card/");
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        // A failed load keeps the current sprite rather than clearing it.
                        if (obj == null)
                        {
                            return;
                        }

                        _imgJokerSmall.sprite = obj as Sprite;
                    }, false);
                }
                else if (_cardnum == 53)
                {
                    var path = Singleton<ThemeMgr>.Instance.GetImgPathForUI("joker_53", "table_base/card/");
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        if (obj == null)
                        {
                            return;
                        }

                        _imgJokerBig.sprite = obj as Sprite;
                    }, false);
                }
            }
        }

        /// <summary>
        /// Toggles the Dizhu overlay; it assumes Init found that child.
        /// </summary>
        public void SetDizhuShow(bool isShow)
        {
            _dizhuShow.SetActiveEx(isShow);
        }

        /// <summary>
        /// Resets the Panel/Front rect, not this object's own transform.
        /// </summary>
        public void ResetLocalPosition()
        {
            _rectTrans.localPosition = Vector3.zero;
        }

        public void SetZhaShow(bool isShow)
        {
            _zhaShow.SetActiveEx(isShow);
        }

        /// <summary>
        /// Does nothing when the optional lianZha child is absent.
        /// </summary>
        public void SetLanZhaShow(bool isShow)
        {
            if (_LianZhaShow != null)
                _LianZhaShow.SetActiveEx(isShow);
        }

        /// <summary>
        /// Counts below 2 read "炸弹"; from 2 up the Chinese numeral is followed by "连", so 3 gives
        /// "三连".
        /// </summary>
        public void SetZhaText(int zhaCount)
        {
            string ss = "";
            if (zhaCount < 2)
            {
                ss = "炸弹";
            }
            else
            {
                ss = cnNumberString[zhaCount] + "连";
            }
            if (_zhaTypeText != null)
                _zhaTypeText.text = ss;
        }

        /// <summary>
        /// Exactly 2 reads "王炸"; any other count takes the numeral plus "王", so 1 gives "一王" and 3
        /// gives "三王".
        /// </summary>
        public void SetWangZhaText(int zhaCount)
        {
            string ss = "";
            if (zhaCount == 2)
            {
                ss = "王炸";
            }
            else
            {
                ss = cnNumberString[zhaCount] + "王";
            }
            if (_zhaTypeText != null)
                _zhaTypeText.text = ss;
        }

        #endregion

        #region 功能性动画
        /// <summary>
        /// Set by Init and public, so other code can place effects at the EffPos child's position.
        /// </summary>
        public Transform EffPos;

        bool _selected = false;
        #endregion
    }
}
