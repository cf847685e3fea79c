/*
 * Draws one card face from a server card number and keeps it hidden until its sprites are ready.
 * Init caches the child objects under "Panel". SetCardInfoByServerNum picks the normal or joker
 * face, loads digit and suit sprites through ResourceMgr, and can flip the card from back to
 * front. SetLaiziShow swaps the front background and shows a gray original value. It reads
 * _originalServerNum, so SetCardInfoByServerNum stores that field before calling it. Rotate and
 * Rotate2Back fake a flip by squeezing the panel's X scale with DOTween and toggling Back at the
 * narrowest point.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class GDYCardEndComponent : MonoBehaviour
    {
        /// <summary>
        /// 存原始数值，不做逻辑修改，用于后鬼耍赖时，更改显示的面值
        /// </summary>
        private int _serverNum;
        /// <summary>
        /// Set together with _serverNum, but SetLaiziShow reads only this one to decide the joker
        /// case and which gray original digit to show.
        /// </summary>
        private int _originalServerNum;
        public int ServerNum => _serverNum;
        /// <summary>
        /// Public, but Init overwrites it with the "selectBg" child, so an Inspector value does not
        /// survive Awake.
        /// </summary>
        public Transform _selectBg;
        private Transform _normalTrans;
        private Image _imgNormalNum;
        private Image _imgNormalColor;
        private Image _imgLaizi;
        private Image _Point34_lz;
        private Image _imgOriginal;
        private Image _imgOriginalJoker;
        private Transform _jokerTrans;
        private Image _imgJokerBig;
        private Image _imgJokerSmall;
        private Transform _panel;
        private Transform _back;
        private Transform _front;
        private GameObject _gray;
        private GameObject _dizhu;
        private GameObject _anDizhu;
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        /// <summary>
        /// Filled with a rank 0 to 12 taken as serverNum % 13, for example red_1.png.
        /// </summary>
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";
        /// <summary>
        /// Filled with 0 to 12 for ordinary originals, or with 13 or 14 when the original is a
        /// joker.
        /// </summary>
        private const string PATH_NORMAL_CARD_RES_WILD_GRAY_NUM = "UI/Atlas/table_base/card/lz_gray_{0}.png";
        private const string PATH_NORMAL_CARD_FRONT = "UI/Atlas/table_base/card/front.png";
        private const string PATH_NORMAL_CARD_FRONT_LZ = "UI/Atlas/table_base/card/front_lz.png";
        protected void Awake()
        {
            Init();
        }
        /// <summary>
        /// Looks up children by fixed names, so a renamed or missing child throws here. Public
        /// methods that check _panel == null call this lazily, so they also work before Awake has
        /// run.
        /// </summary>
        public void Init()
        {
            var panel = transform.Find("Panel");
            var front = panel.Find("Front");
            var normal = front.Find("Normal");
            var back = panel.Find("Back");
            var selectBg = panel.Find("selectBg");
            var dizhu = panel.Find("Dizhu").gameObject;
            var anDizhu = panel.Find("AnDizhu").gameObject;
            var gray = panel.Find("Gray").gameObject;
            _panel = panel;
            _front = front;
            _back = back;
            _selectBg = selectBg;
            _dizhu = dizhu;
            _anDizhu = anDizhu;
            _gray = gray;
            _normalTrans = normal;
            _imgNormalNum = normal.Find("CardNum").gameObject.GetComponent<Image>();
            _imgNormalColor = normal.Find("Color").gameObject.GetComponent<Image>();
            _imgLaizi = normal.Find("Laizi").gameObject.GetComponent<Image>();
            _Point34_lz = _imgLaizi.transform.Find("Point34_lz").gameObject.GetComponent<Image>();
            _imgOriginal = normal.Find("Original").gameObject.GetComponent<Image>();
            _imgOriginalJoker = normal.Find("OriginalJoker").gameObject.GetComponent<Image>();
            var joker = front.Find("Joker");
            _jokerTrans = joker;
            _imgJokerBig = joker.Find("JokerBig").gameObject.GetComponent<Image>();
            _imgJokerSmall = joker.Find("JokerSmall").gameObject.GetComponent<Image>();
        }
        /// <summary>
        /// Sets which card this object shows and starts the sprite loads that make it visible.
        /// </summary>
        public void SetCardInfoByServerNum(int originalServerNum, int serverNum, bool doRotate = false, bool isLaizi = false, bool isLast = false)
        {
            if (_panel == null) Init();
            // The card stays invisible at zero scale until a branch below restores it. Jokers and
            // Laizi cards restore it at once. Other normal cards wait for the suit sprite
            // callback.
            _panel.localScale = Vector3.zero;
            _serverNum = serverNum;
            _originalServerNum = originalServerNum;
            _normalTrans.SetTransActive(GameCommon.IsOrdinaryCard_GDY(serverNum));
            _jokerTrans.SetTransActive(!GameCommon.IsOrdinaryCard_GDY(serverNum));
            // Clears any Laizi visuals left from an earlier use of this object. It relies on
            // _originalServerNum being set just above.
            SetLaiziShow(false);
            if (GameCommon.IsOrdinaryCard_GDY(serverNum))
            {
                // Worked example: serverNum 27 gives color 27 / 13 = 2 and rank 27 % 13 = 1, so
                // the red digit red_1.png is used.
                int color = serverNum / 13;
                int rank = serverNum % 13;
                bool isXLMode = DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>() || DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY_XL>();
                
				// While either XL table window is active, values of 100 or more carry an offset of
				// 100 that is removed first, so 127 decodes like 27.
				if (isXLMode && serverNum >= 100)
				{
                    color = (serverNum - 100) / 13;
                    rank = (serverNum - 100) % 13;
				}
                // 普通卡牌
                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);
                // 红色或者方块
                if (0 == color || 2 == color)
                {
                    var resName = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, rank.ToString());
                    // The callback ignores a null result, so a failed load leaves the previous
                    // digit sprite in place.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(resName, typeof(Sprite), obj =>
                    {
                        if (_imgNormalNum != null)
                        {
                            if (obj != null)
                            {
                                _imgNormalNum.sprite = obj as Sprite;
                            }
                        }
                    });
                }
                // 黑色或者梅花
                else
                {
                    var resName = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, rank.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(resName, typeof(Sprite), obj =>
                    {
                        if (_imgNormalNum != null)
                        {
                            if (obj != null)
                            {
                                _imgNormalNum.sprite = obj as Sprite;
                            }
                        }
                    });
                }
                // The Laizi path loads no suit sprite, because SetLaiziShow hides the suit image.
                // The panel is shown before the digit sprite has arrived.
                if (isLaizi)
                {
                    SetLaiziShow(true, isLast);
                    if (_panel != null)
                    {
                        _panel.localScale = Vector3.one;
                    }
                    if (_back != null)
                    {
                        _back.gameObject.SetActiveEx(doRotate);
                    }
                    if (doRotate)
                    {
                        Rotate();
                    }
                }
                else
                {
                    var resNameColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, color.ToString());
                    // The card only becomes visible, and only flips, once the suit sprite has
                    // loaded. The digit load runs separately and may finish either before or after
                    // it.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(resNameColor, typeof(Sprite), obj =>
                    {
                        if (_imgNormalColor != null)
                        {
                            if (obj != null)
                            {
                                _imgNormalColor.sprite = obj as Sprite;
                            }
                        }
                        if (_panel != null)
                        {
                            _panel.localScale = Vector3.one;
                        }
                        if (_back != null)
                        {
                            _back.gameObject.SetActiveEx(doRotate);
                        }
                        if (doRotate)
                        {
                            Rotate();
                        }
                    });
                }
            }
            // 王牌
            else
            {
                // Only 52 and 53 set the scale back to one. Any other non-ordinary value shows
                // neither joker image and stays at zero scale.
                if (serverNum == 52)
                {
                    _imgJokerBig.gameObject.SetActive(false);
                    _imgJokerSmall.gameObject.SetActive(true);
                    _panel.localScale = Vector3.one;
                }
                else if (serverNum == 53)
                {
                    _imgJokerBig.gameObject.SetActive(true);
                    _imgJokerSmall.gameObject.SetActive(false);
                    _panel.localScale = Vector3.one;
                }
                _back.gameObject.SetActive(doRotate);
                if (doRotate)
                {
                    Rotate();
                }
            }
        }
        /// <summary>
        /// Works only while Back is visible. DOKill stops any running flip first. The panel then
        /// shrinks to X 0.5 over 0.2s, Back is hidden, and the panel grows back to X 1 over 0.3s.
        /// </summary>
        public void Rotate()
        {
            if (_back.gameObject.activeSelf)
            {
                _panel.DOKill();
                _panel.DOScaleX(0.5f, 0.2f).onComplete = () =>
                {
                    _back.gameObject.SetActive(false);
                    _panel.DOScaleX(1f, 0.3f);
                };
            }
        }
        /// <summary>
        /// The reverse of Rotate. It runs only while Back is hidden, squeezes the panel to X 0.2,
        /// then shows Back and restores the width.
        /// </summary>
        public void Rotate2Back()
        {
            if (!_back.gameObject.activeSelf)
            {
                _panel.DOKill();
                _panel.DOScaleX(0.2f, 0.2f).onComplete = () =>
                {
                    _back.gameObject.SetActive(true);
                    _panel.DOScaleX(1f, 0.3f);
                };
            }
        }
        public void ShowSelectBg(bool state)
        {
            if (_panel == null) Init();
            _selectBg.gameObject.SetActive(state);
        }
        /// <summary>
        /// Showing the back also hides the Gray overlay. HideBack leaves Gray as it is.
        /// </summary>
        public void ShowBack()
        {
            if (_panel == null) Init();
            _back.gameObject.SetActive(true);
            _gray.gameObject.SetActive(false);
        }
        public void HideBack()
        {
            if (_panel == null) Init();
            _back.gameObject.SetActive(false);
        }
        /// <summary>
        /// Has no lazy Init guard, so it needs Awake or Init to have run first. The same holds for
        /// the AnDizhu and Gray methods below.
        /// </summary>
        public void SetDizhuShow(bool isShow)
        {
            _dizhu.SetActive(isShow);
        }
        /// <summary>
        /// 改变牌的显示
        /// </summary>
        /// <param name="isShow">是否显示</param>
        /// <param name="isLast">是否为最后一张</param>
        public void SetLaiziShow(bool isShow, bool isLast = false)
        {
            // The joker check uses the original number, not the displayed _serverNum.
            var isJoker = GameCommon.IsJoker(_originalServerNum);
            if (isShow)
            {
                string frontName = PATH_NORMAL_CARD_FRONT_LZ;
                // The front background switches to front_lz whenever the Laizi look is on.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(frontName, typeof(Sprite), obj =>
                {
                    var img = _front.GetComponent<Image>();
                    if (img != null)
                    {
                        img.sprite = obj as Sprite;
                    }
                }, true);
                _imgNormalColor.gameObject.SetActive(false);
                _imgLaizi.gameObject.SetActive(true);
                _Point34_lz.gameObject.SetActive(true);
                // 三个王的情况就显示红桃14
                var num = 0;
                // For a joker original, the corner image and the regular original image are
                // hidden. The gray digit goes on _imgOriginalJoker instead: 14 for RED_JOKER,
                // otherwise 13.
                if (isJoker)
                {
                    _Point34_lz.gameObject.SetActive(false);
                    _imgOriginal.gameObject.SetActive(false);
                    if (_originalServerNum == GDYCardAnalyser.RED_JOKER)
                    {
                        num = 14;
                    }
                    else
                    {
                        num = 13;
                    }
                    var resName = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, num.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(resName, typeof(Sprite), obj =>
                    {
                        if (_imgOriginalJoker != null)
                        {
                            _imgOriginalJoker.sprite = obj as Sprite;
                            _imgOriginalJoker.gameObject.SetActive(true);
                        }
                    }, true);
                }
                else
                {
                    // When isLast is true, no gray original digit is loaded. _imgOriginal and
                    // _imgOriginalJoker keep their earlier state, which the SetLaiziShow(false)
                    // call at the start of SetCardInfoByServerNum has already hidden. Example:
                    // original 15 loads lz_gray_2.png, because 15 % 13 = 2.
                    if (!isLast)
                    {
                        _imgOriginalJoker.gameObject.SetActive(false);
                        num = _originalServerNum % 13;
                        var resName = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, num.ToString());
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(resName, typeof(Sprite), obj =>
                        {
                            if (_imgOriginal != null)
                            {
                                _imgOriginal.sprite = obj as Sprite;
                                _imgOriginal.gameObject.SetActive(true);
                            }
                        }, true);
                    }
                }
            }
            else
            {
                var frontName = PATH_NORMAL_CARD_FRONT;
                // Even with the Laizi look off, a joker original keeps the front_lz background.
                if (isJoker)
                {
                    frontName = PATH_NORMAL_CARD_FRONT_LZ;
                }
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(frontName, typeof(Sprite), obj =>
                {
                    var img = _front.GetComponent<Image>();
                    if (img != null)
                    {
                        img.sprite = obj as Sprite;
                    }
                }, true);
                _imgNormalColor.gameObject.SetActive(true);
                _imgLaizi.gameObject.SetActive(false);
                _imgOriginal.gameObject.SetActive(false);
                _imgOriginalJoker.gameObject.SetActive(false);
            }
        }
        public void SetAnDizhuShow(bool isShow)
        {
            _anDizhu.SetActive(isShow);
        }
        public void SetGrayShow(bool isShow)
        {
            _gray.SetActive(isShow);
        }
        /// <summary>
        /// Returns only the Gray object's own active flag, whatever the state of its parents.
        /// </summary>
        public bool IsGrayShow()
        {
            return _gray.activeSelf;
        }
    }
}
