/*
 * Shows one card from an integer server value. SetCardInfoByServerNum splits the value into suit
 * and rank, picks the red or black rank sprite and the suit sprite, and loads them asynchronously
 * through ResourceMgr. Until the card is ready the panel is kept at zero scale. Values 52 and 53
 * take a joker layout instead. Init caches the child images from a fixed Panel/Front/Normal/Joker
 * hierarchy, and several public methods rerun it when Awake has not yet run. SetLaiziShow swaps
 * the front and overlays for a wild card, and Rotate and Rotate2Back flip the card by squashing
 * the panel's X scale and toggling the Back object at the midpoint.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DarkCardCardEndComponent : MonoBehaviour
    {
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";
        private const string PATH_NORMAL_CARD_RES_WILD_GRAY_NUM = "UI/Atlas/table_base/card/lz_gray_{0}.png";
        private const string PATH_NORMAL_CARD_FRONT = "UI/Atlas/table_base/card/front.png";
        private const string PATH_NORMAL_CARD_FRONT_LZ = "UI/Atlas/table_base/card/front_lz.png";
        /// <summary>
        /// Value last passed as serverNum; it decides the normal or joker layout and the sprite
        /// paths.
        /// </summary>
        private int _serverNum;
        /// <summary>
        /// Value last passed as originalServerNum. SetLaiziShow reads it for the joker check and
        /// the gray rank overlay, so it must be set before that method runs.
        /// </summary>
        private int _originalServerNum;
        public int ServerNum => _serverNum;

        /// <summary>
        /// Init overwrites this from Panel/selectBg, replacing any value set in the Inspector;
        /// ShowSelectBg toggles it.
        /// </summary>
        public Transform _selectBg;

        private Transform _normalTrans;
        private Image _imgNormalNum;
        private Image _imgNormalColor;
        private Image _imgLaizi;
        /// <summary>
        /// Child of the Laizi image; shown for wild cards except when the original value is a
        /// joker.
        /// </summary>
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
        protected void Awake()
        {
            // Methods that may run before Awake, such as calls on a still-inactive object, call
            // Init themselves while _panel is null.
            Init();
        }
        /// <summary>
        /// Children are looked up by exact name, so a renamed child in the prefab makes a Find
        /// return null and the chained access throw.
        /// </summary>
        public void Init()
        {
            Transform panel = transform.Find("Panel");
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

            var jokerTrans = front.Find("Joker");
            _jokerTrans = jokerTrans;
            _imgJokerBig = jokerTrans.Find("JokerBig").gameObject.GetComponent<Image>();
            _imgJokerSmall = jokerTrans.Find("JokerSmall").gameObject.GetComponent<Image>();
        }
        //设置牌信息(服务器牌值,原本牌值)
        public void SetCardInfoByServerNum(int originalServerNum,int serverNum, bool doRotate = false,bool isLaizi=false,bool isLast=false)
        {
            if (_panel == null)
            {
                Init();
            }

            // Hides the card until it is ready. The wild and joker branches restore the scale at
            // once; the ordinary branch restores it only inside the suit sprite callback.
            _panel.localScale = Vector3.zero;

            _serverNum = serverNum;
            // Must be stored before the SetLaiziShow(false) call below, which checks it to choose
            // the plain or wild front sprite.
            _originalServerNum = originalServerNum;

            _normalTrans.SetTransActive(GameCommon.IsOrdinaryCard_GDY(serverNum));
            _jokerTrans.SetTransActive(!GameCommon.IsOrdinaryCard_GDY(serverNum));
            // Clears wild-card overlays left from a previous value so a reused card starts plain;
            // the wild branch turns them back on.
            SetLaiziShow(false);
            if (GameCommon.IsOrdinaryCard_GDY(serverNum))
            {
                //普通牌
                int suit = serverNum / 13;
                // Example: 27 gives suit 2, rank 1, so red_1.png and color_2.png are loaded.
                int rank = serverNum % 13;
                // While either of these table windows is active, values of 100 or more have 100
                // removed before splitting: 127 becomes suit 2, rank 1, the same as 27.
                if(DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>() || DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY_XL>())
                {
                    if (serverNum >= 100)
                    {
                        suit = (serverNum - 100) / 13;
                        rank = (serverNum - 100) % 13;
                    }
                }

                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);

                // Suits 0 and 2 use the red rank sprites; any other quotient uses the black ones.
                if (suit == 0 || 2 == suit)
                {
                    string path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, rank.ToString());

                    ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), obj =>
                    {
                        // The callback can arrive after the image is destroyed or with a failed
                        // load, so both are checked before assigning.
                        if (_imgNormalNum != null && obj != null)
                            _imgNormalNum.sprite = obj as Sprite;
                    }, false);

                }
                else
                {
                    string path = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, rank.ToString());
                    ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), obj =>
                    {
                        if (_imgNormalNum != null && obj != null)
                            _imgNormalNum.sprite = obj as Sprite;
                    }, false);
                }

                // Wild cards never load a suit sprite, because SetLaiziShow hides the Color image.
                // The panel is therefore shown right away instead of waiting for a load.
                if (isLaizi)
                {
                    SetLaiziShow(true, isLast);
                    // 牌手里的癞子了
                    if (_panel != null )
                        _panel.localScale = Vector3.one;
                    if (_back != null)
                        _back.gameObject.SetActiveEx(doRotate);
                    if (doRotate)
                        Rotate();
                    return;
                }
                // Example: suit 2 loads color_2.png.
                string pathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, suit.ToString());
                ResourceMgr.Instance.LoadAsync(pathColor, typeof(Sprite), obj =>
                {
                    if (_imgNormalColor != null && obj != null)
                        _imgNormalColor.sprite = obj as Sprite;
                    // The card appears only once its suit sprite has loaded; the rank sprite load
                    // completes independently and may land earlier or later.
                    if (_panel != null )
                        _panel.localScale = Vector3.one;
                    if (_back != null)
                        _back.gameObject.SetActiveEx(doRotate);
                    if (doRotate)
                        Rotate();
                }, false);
            }
            else
            {
                //王牌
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
                    Rotate();
            }



        }

        //翻牌动画
        public void Rotate()
        {
            // Does nothing when the back is already hidden, so a face-up card is left unchanged.
            if (_back.gameObject.activeSelf)
            {
                // Stops a flip still in progress so two tweens do not compete for the X scale.
                _panel.DOKill();
                // Squashes to half width in 0.2 s, hides the back at that midpoint, then widens to
                // full width over 0.3 s, for 0.5 s in all.
                _panel.DOScaleX(0.5f, 0.2f).onComplete += () =>
                 {
                     _back.gameObject.SetActive(false);
                     _panel.DOScaleX(1.0f, 0.3f);
                 };
            }
        }
        //翻回牌(牌的正面朝下)
        public void Rotate2Back()
        {
            // Runs only on a face-up card. It mirrors Rotate but squashes to 0.2 width and shows
            // the back at the midpoint.
            if (!_back.gameObject.activeSelf)
            {
                _panel.DOKill();
                _panel.DOScaleX(0.2f, 0.2f).onComplete += () =>
                {
                    _back.gameObject.SetActive(true);
                    _panel.DOScaleX(1.0f, 0.3f);
                };
            }
        }
        //设置填充框显示
        public void ShowSelectBg(bool state)
        {
            if (_panel == null)
            {
                Init();
            }
            _selectBg.gameObject.SetActive(state);
        }
        //显示牌背面
        public void ShowBack()
        {
            if (_panel == null)
            {
                Init();
            }
            _back.gameObject.SetActive(true);
            // Showing the back also clears the gray overlay.
            _gray.gameObject.SetActive(false);
        }
        //隐藏牌背面
        public void HideBack()
        {
            if (_panel == null)
            {
                Init();
            }
            _back.gameObject.SetActive(false);
        }

        // 设置是否地主
        public void SetDizhuShow(bool isShow)
        {
            _dizhu.SetActive(isShow);
        }

        public void SetLaiziShow(bool isShow, bool isLast = false)
        {
            // Decided from the original value, not the displayed one.
            var tmpIsJoker = GameCommon.IsJoker(_originalServerNum);
            if (isShow)
            {
                // Wild cards use the front_lz background. The load is asynchronous, so the front
                // sprite changes after this method returns.
                ResourceMgr.Instance.LoadAsync(PATH_NORMAL_CARD_FRONT_LZ, typeof(Sprite), obj =>
                {
                    var image = _front.GetComponent<Image>();
                    if (image != null)
                        image.sprite = obj as Sprite;
                }, true);
                _imgNormalColor.gameObject.SetActive(false);
                _imgLaizi.gameObject.SetActive(true);
                _Point34_lz.gameObject.SetActive(true);
                
                // Point34_lz stays hidden when the original is a joker.
                if (tmpIsJoker)
                    _Point34_lz.gameObject.SetActive(false);
                int num = 0;

                if (tmpIsJoker)
                {
                    _imgOriginal.gameObject.SetActive(false);
                    // The red joker maps to gray sprite index 14 and the other joker to 13, both
                    // beyond the ordinary ranks 0–12 produced by % 13.
                    if (_originalServerNum == GDYCardAnalyser.RED_JOKER)
                    {
                        num = 14;
                    }
                    else
                        num = 13;

                    string path = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, num.ToString());

                    ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), obj =>
                    {
                        if (_imgOriginalJoker != null)
                        {
                            _imgOriginalJoker.sprite = obj as Sprite;
                            _imgOriginalJoker.gameObject.SetActive(true);
                        }
                    }, true);
                }
                else if (!isLast)
                {
                    _imgOriginalJoker.gameObject.SetActive(false);

                    // Example: an original of 27 gives 27 % 13 = 1 and loads lz_gray_1.png.
                    num = _originalServerNum % 13;

                    string path = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, num.ToString());
                    ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), obj =>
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
                string path = PATH_NORMAL_CARD_FRONT;
                // Even outside the wild state, an original joker keeps the front_lz background.
                if (tmpIsJoker)
                {
                    path = PATH_NORMAL_CARD_FRONT_LZ;
                }

                ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), obj =>
                {
                    var image = _front.GetComponent<Image>();
                    if (image != null)
                        image.sprite = obj as Sprite;
                }, true);
                _imgNormalColor.gameObject.SetActive(true);
                _imgLaizi.gameObject.SetActive(false);
                // Both original-rank overlays are hidden so a reused card shows no stale wild
                // marking.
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

        public bool IsGrayShow()
        {
            // Reports the Gray object's own active flag, not whether it is visible in the
            // hierarchy.
            return _gray.activeSelf;
        }
    }
}
