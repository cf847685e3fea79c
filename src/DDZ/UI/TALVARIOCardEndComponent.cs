/*
 * Displays one card from an integer card number, loading number, suit and front sprites through
 * ResourceMgr and toggling child nodes such as the back, gray overlay, Dizhu and AnDizhu markers,
 * score label and tie tag. Init caches the child nodes once, either from Awake or lazily from
 * setters that find _panel still null. SetCardInfoByServerNum is the main entry point. It hides
 * the panel by scaling it to zero, takes the joker or normal branch, and sets the scale back to
 * one when the sprite that branch waits on is ready. Rotate and Rotate2Back flip between back and
 * front by squashing the panel's X scale.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    public class TALVARIOCardEndComponent : MonoBehaviour
    {
        #region 正常牌资源路径定义
        /// <summary>
        /// The {0} placeholders are filled by string.Format: with the row (serverNum % 13) for
        /// number sprites, and with colorOffset or "7w"/"7w_2" for colour sprites.
        /// </summary>
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";
        private const string PATH_NORMAL_CARD_RES_WILD_GRAY_NUM = "UI/Atlas/table_base/card/lz_gray_{0}.png";
        private const string PATH_NORMAL_CARD_FRONT = "UI/Atlas/table_base/card/front.png";
        private const string PATH_NORMAL_CARD_FRONT_LZ = "UI/Atlas/table_base/card/front_lz.png";
        private const string PATH_NORMAL_CARD_FRONT_QW = "UI/Atlas/table_base/card/front_7wang.png";
        #endregion
        /// <summary>
        /// _serverNum is the card being drawn. _originalServerNum is read only by SetLaiziShow,
        /// which draws its row in gray on a laizi card.
        /// </summary>
        private int _serverNum;
        private int _originalServerNum;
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
        public Transform _panel;
        private Transform _back;
        private Transform _front;
        private GameObject _gray;
        private GameObject _dizhu;
        private GameObject _anDizhu;
        private GameObject _scoreRoot;
        private Text _scoreTxt;
        private GameObject tieObj;
        /// <summary>
        /// Returns the serverNum passed in, not the original number.
        /// </summary>
        public int ServerNum
        {            
            get { return _serverNum; }
        }
        #region 生命周期
        /// <summary>
        /// Caching here lets later calls skip Find. The setters that check _panel re-run Init when
        /// Awake has not yet run, for example on an object that has never been active.
        /// </summary>
        protected void Awake()
        {
            Init();
        }        
        #endregion
        //初始化所有节点并缓存
        public void Init()
        {
            // Each of these children must exist in the prefab, because every Find result is
            // dereferenced straight away.
            var panel = transform.Find("Panel");
            var front = panel.Find("Front");
            var normalTrans = front.Find("Normal");
            var back = panel.Find("Back");
            var selectBg = panel.Find("selectBg");
            var dizhu = panel.Find("Dizhu").gameObject;
            var anDizhu = panel.Find("AnDizhu").gameObject;
            var gray = panel.Find("Gray").gameObject;
            _scoreRoot = panel.Find("Score").gameObject;
            _scoreTxt = _scoreRoot.transform.Find("scoreTxt").GetComponent<Text>();

            _panel = panel;
            _front = front;
            _back = back;
            _selectBg = selectBg;
            _dizhu = dizhu;
            _anDizhu = anDizhu;
            _gray = gray;
            tieObj = normalTrans.Find("tie").gameObject;

            _normalTrans = normalTrans;
            _imgNormalNum = normalTrans.Find("CardNum").gameObject.GetComponent<Image>();
            _imgNormalColor = normalTrans.Find("Color").gameObject.GetComponent<Image>();
            _imgLaizi = normalTrans.Find("Laizi").gameObject.GetComponent<Image>();
            _Point34_lz = _imgLaizi.transform.Find("Point34_lz").gameObject.GetComponent<Image>();
            _imgOriginal = normalTrans.Find("Original").gameObject.GetComponent<Image>();
            _imgOriginalJoker = normalTrans.Find("OriginalJoker").gameObject.GetComponent<Image>();
            var joker = front.Find("Joker");
            _jokerTrans = joker;
            _imgJokerBig = joker.Find("JokerBig").gameObject.GetComponent<Image>();
            _imgJokerSmall = joker.Find("JokerSmall").gameObject.GetComponent<Image>();

            // The tie tag starts hidden; only ShowTie turns it on.
            tieObj.SetActiveEx(false);
        }
        //设置牌数据，doRotate旋转时是否下一张牌显示背面
        public void SetCardInfoByServerNum(int originalServerNum, int serverNum, bool doRotate = false, bool isLaizi = false, bool isLast = false)
        {
            // Lazy Init covers a call made before Awake.
            if (_panel == null)
            {
                Init();
            }
            // Scale zero keeps the card invisible while its sprites load. Each branch sets the
            // scale back to one; for a normal card that is not a laizi, this happens only inside a
            // load callback.
            _panel.localScale = Vector3.zero;
            _serverNum = serverNum;
            _originalServerNum = originalServerNum;
            var isJoker = GameCommon.IsJoker(serverNum);
            _normalTrans.SetTransActive(!isJoker);
            _jokerTrans.SetTransActive(isJoker);

            // Resets the plain front and hides the original-number images, so a reused card does
            // not keep an earlier laizi look.
            SetLaiziShow(false);
            if (isJoker)
            {
                _scoreRoot.SetActiveEx(false);
                // 52 shows the small joker image and 53 the big one.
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

                // The back is shown only when doRotate is set, and Rotate then flips the card to
                // its front. With doRotate false the front appears at once.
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
                }
                else
                {
                    _back.gameObject.SetActive(doRotate);
                }

                if (doRotate)
                {
                    Rotate();
                }
            }
            else
            {
                // Example: serverNum 30 gives colorOffset 2 and row 4, so red_4 is loaded as the
                // number and color_2 is requested as the suit, and the score label reads 5.
                // Offsets 0 and 2 use red number sprites; any other offset uses black.
                int colorOffset = serverNum / 13;
                int row = serverNum % 13;

                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);
                if (colorOffset == 0 || colorOffset == 2)//红色
                {
                    //数字resKit
                    var path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, row.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        // The assignment is skipped if the Image has been destroyed or the load
                        // returned nothing.
                        if (_imgNormalNum != null && obj != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    }, false);
                }
                else
                {
                    //数字resKit
                    var path = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, row.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum != null && obj != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    }, false);
                }
                // A laizi card keeps its number sprite but shows no suit, because SetLaiziShow
                // hides _imgNormalColor. The panel is shown here without waiting for any load.
                if (isLaizi) //如果是癞子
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

                    // Score label: row 4 shows 5, rows 9 and 12 show 10, and every other row hides
                    // it. The non-laizi branch below repeats the same mapping.
                    _scoreRoot.SetActiveEx(false);
                    if (row == 4)
                    {
                        _scoreRoot.SetActiveEx(true);
                        _scoreTxt.text = "5";
                    }
                    else if (row == 9)
                    {
                        _scoreRoot.SetActiveEx(true);
                        _scoreTxt.text = "10";
                    }
                    else if (row == 12)
                    {
                        _scoreRoot.SetActiveEx(true);
                        _scoreTxt.text = "10";
                    }
                }
                else
                {
                    // The panel is revealed and the flip started inside this callback, so the card
                    // stays invisible until the suit load completes.
                    var path = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorOffset.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalColor != null && obj != null && row != 4 && row != 6 && row != 1)
                        {
                            _imgNormalColor.sprite = obj as Sprite;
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
                    }, false);
                    _scoreRoot.SetActiveEx(false);
                    if (row == 4)
                    {
                        _scoreRoot.SetActiveEx(true);
                        _scoreTxt.text = "5";
                        // Ranks 4, 6 and 1 also load the alternate suit sprite, and the plain
                        // suit load leaves _imgNormalColor to it.
                        SetQiwangCorlor(colorOffset, doRotate);
                    }
                    else if (row == 9)
                    {
                        _scoreRoot.SetActiveEx(true);
                        _scoreTxt.text = "10";
                    }
                    else if (row == 12)
                    {
                        _scoreRoot.SetActiveEx(true);
                        _scoreTxt.text = "10";
                    }
                    else if (row == 6)
                    {
                        SetQiwangCorlor(colorOffset, doRotate);

                    }
                    else if (row == 1)
                    {
                        SetQiwangCorlor(colorOffset, doRotate);
                    }
                }
            }
        }

        /// <summary>
        /// Odd colour offsets load color_7w_2 and even ones color_7w. For example, colorOffset 3
        /// gives 3 % 2 = 1, so 7w_2 is used. The callback also reveals the panel and runs the flip,
        /// like the plain suit callback.
        /// </summary>
        private void SetQiwangCorlor(int cardcolor, bool doRotate)
        {
            var path = string.Format(PATH_NORMAL_CARD_RES_COLOR, "7w");
            if (cardcolor % 2 != 0)
            {
                path = string.Format(PATH_NORMAL_CARD_RES_COLOR, "7w_2");
            }
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
            {
                if (_imgNormalColor != null && obj != null)
                {
                    _imgNormalColor.sprite = obj as Sprite;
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
            }, false);
        }

        //转一张牌（和Rotate2Back不同的是，Rotate是从背面切到正面。）不需要转牌就必须把 doRotate=false 并且只显示正面图片
        public void Rotate()
        {
            // Only a card whose back is showing gets flipped. The back is hidden at the narrowest
            // point, X scale 0.5 after 0.2 s, and the panel then widens back to 1 over 0.3 s.
            if (_back.gameObject.activeSelf)
            {
                // Stops any earlier tween on the panel, such as a flip started by a previous load
                // callback.
                _panel.DOKill();
                _panel.DOScaleX(0.5f, 0.2f).onComplete += () =>
                {
                    _back.gameObject.SetActive(false);
                    _panel.DOScaleX(1, 0.3f);
                };
            }
        }
        //转一张牌，从正面切到背面
        public void Rotate2Back()
        {
            // Mirror of Rotate that runs only while the back is hidden. It narrows the panel to
            // 0.2 before showing the back.
            if (!_back.gameObject.activeSelf)
            {
                _panel.DOKill();
                _panel.DOScaleX(0.2f, 0.2f).onComplete += () =>
                {
                    _back.gameObject.SetActive(true);
                    _panel.DOScaleX(1, 0.3f);
                };
            }
        }

        //控制牌显示选中框
        public void ShowSelectBg(bool state)
        {
            if (_panel == null)
            {
                Init();
            }
            _selectBg.gameObject.SetActive(state);
        }
        //显示背面
        public void ShowBack()
        {
            if (_panel == null)
            {
                Init();
            }
            // Showing the back also clears the gray overlay; HideBack does not restore it.
            _back.gameObject.SetActive(true);
            _gray.gameObject.SetActive(false);
        }
        
        public void HideBack()
        {
            if (_panel == null)
            {
                Init();
            }
            _back.gameObject.SetActive(false);
        }

        //设置是否需要显示地主图片
        public void SetDizhuShow(bool isShow)
        {            
            // Uses the cached marker, so Init must already have run, either from Awake or from one
            // of the setters that check _panel.
            _dizhu.SetActive(isShow);
        }
        //控制是否为癞子
        public void SetLaiziShow(bool isShow, bool isLast = false)
        {
            var isJoker = GameCommon.IsJoker(_originalServerNum);
            if (isShow)
            {
                var path = PATH_NORMAL_CARD_FRONT_LZ;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                {
                    var image = _front.GetComponent<Image>();
                    if (image != null)
                    {
                        image.sprite = obj as Sprite;
                    }
                }, true);

                // This is why a laizi card shows its number but no suit.
                _imgNormalColor.gameObject.SetActive(false);
                _imgLaizi.gameObject.SetActive(true);
                _Point34_lz.gameObject.SetActive(true);
                var row = 0;
                // Unless isLast is set, the gray row of _originalServerNum is shown; for example,
                // 17 gives row 4 and lz_gray_4. With isLast the original images are left as they
                // were, which after the reset in SetCardInfoByServerNum means hidden.
                if (!isLast)
                {
                    _imgOriginalJoker.gameObject.SetActive(false);
                    row = _originalServerNum % 13;
                    var rescPath = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, row.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(rescPath, typeof(Sprite), (obj) =>
                   {
                       if (_imgOriginal != null)
                       {
                           _imgOriginal.sprite = obj as Sprite;
                           _imgOriginal.gameObject.SetActive(true);
                       }
                   }, true);
                }
            }
            else
            {
                var path = PATH_NORMAL_CARD_FRONT;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                {
                    var image = _front.GetComponent<Image>();
                    if (image != null)
                    {
                        image.sprite = obj as Sprite;
                    }
                }, true);
                _imgNormalColor.gameObject.SetActive(true);
                // _Point34_lz sits under Laizi, so hiding Laizi hides it too.
                _imgLaizi.gameObject.SetActive(false);
                _imgOriginal.gameObject.SetActive(false);
                _imgOriginalJoker.gameObject.SetActive(false);
            }
        }
        //控制是否有暗地主图片
        public void SetAnDizhuShow(bool isShow)
        {
            _anDizhu.SetActive(isShow);
        }
        //控制牌是否置灰，多用于选中情况
        public void SetGrayShow(bool isShow)
        {
            // IsGrayShow reads activeSelf, so it reports this flag even when a parent is inactive.
            _gray.SetActive(isShow);
        }

        public bool IsGrayShow()
        {
            return _gray.activeSelf;
        }

        public void ShowTie(bool show)
        {
            tieObj.SetActiveEx(show);
        }
    }
}
