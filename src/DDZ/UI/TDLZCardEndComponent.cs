/*
 * Shows one card face from a server card number and can animate it flipping over from its back.
 * Init, run from Awake, caches the child images and markers. SetCardInfoByServerNum then takes one
 * of three paths (joker, wild card or plain suit card) and loads the number and suit sprites
 * asynchronously through ResourceMgr. The panel is held at scale zero until the images are loaded.
 * SetLZCard draws a wild card with its sky or ground marker. It flips from the BackLZ cover only
 * if ShowBackLZ has made that cover visible first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 牌组件
    /// </summary>
    public class TDLZCardEndComponent : MonoBehaviour
    {
        #region 变量
        /// <summary>
        /// Each path is a format template that takes a number, so red_{0}.png with rank 1 loads
        /// red_1.png from this folder.
        /// </summary>
        const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";
        const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";
        const string PATH_NORMAL_CARD_RES_WILD_NUM = PATH_NORMAL_CARD + "lz_{0}.png";
        // 癞皮数 灰
        const string PATH_NORMAL_CARD_RES_WILD_GRAY_NUM = PATH_NORMAL_CARD + "lz_gray_{0}.png";
        const string PATH_NORMAL_CARD_RES_COLOR = PATH_NORMAL_CARD + "color_{0}.png";

        /// <summary>
        /// Set only by SetCardInfoByServerNum; SetLZCard leaves it unchanged.
        /// </summary>
        int _serverNum;
        public int ServerNum { get { return _serverNum; } }

        Transform _normalTrans;
        Image _imgNormalNum;
        Image _imgNormalColor;
        Image _imgLzNum;  // 癞皮数
        Transform _jokerTrans;
        Image _imgJokerBig;
        Image _imgJokerSmall;

        Transform _panel;
        Transform _back; //背面
        Transform _front;//正面
        GameObject _gray; //灰
        GameObject _dizhu;
        GameObject _tianLZ; //天癞子标
        GameObject _diLZ; //地癞子标
        GameObject _backLZ; //天地癞子背面
        #endregion

        #region magi
        /// <summary>
        /// Running Init here means the cached references exist before any public setter is called.
        /// </summary>
        protected void Awake()
        {
            Init();
        }
        #endregion

        /// <summary>
        /// Every Find assumes the prefab's child names. If a child is missing, a
        /// NullReferenceException is thrown here rather than later.
        /// </summary>
        public void Init()
        {
            Transform panelRot = this.transform.Find("Panel");

            Transform front = panelRot.Find("Front");
            Transform trans = front.Find("Normal");
            Transform back = panelRot.Find("Back");
            GameObject dizhu = panelRot.Find("Dizhu").gameObject;
            GameObject gray = panelRot.Find("Gray").gameObject;

            _panel = panelRot;
            _front = front;
            _back = back;
            _dizhu = dizhu;
            _gray = gray;

            _normalTrans = trans;
            _imgNormalNum = trans.Find("CardNum").gameObject.GetComponent<Image>();
            _imgNormalColor = trans.Find("Color").gameObject.GetComponent<Image>();
            _imgLzNum = trans.Find("LzNum").gameObject.GetComponent<Image>();

            Transform joker = front.Find("Joker");
            _jokerTrans = joker;
            _imgJokerBig = joker.Find("JokerBig").gameObject.GetComponent<Image>();
            _imgJokerSmall = joker.Find("JokerSmall").gameObject.GetComponent<Image>();

            // 癞子身份标识
            _tianLZ = panelRot.Find("TianLaizi").gameObject;
            _diLZ = panelRot.Find("DiLaizi").gameObject;
            _backLZ = panelRot.Find("BackLZ").gameObject;

        }

        public void SetCardInfoByServerNum(int serverNum, bool doRotate = false)
        {
            // Hides the card until its sprites are in place. The joker branch restores the scale
            // at once; the other branches restore it in the suit image's load callback.
            _panel.localScale = Vector3.zero;
            _serverNum = serverNum;
            bool isJoker = GameCommon.IsJoker(serverNum);

            _normalTrans.SetTransActive(!isJoker);
            _jokerTrans.SetTransActive(isJoker);
            if (isJoker)
            {       //小王
                // Only 52 and 53 restore the scale. Any other number that IsJoker accepts leaves
                // the panel at scale zero.
                if (serverNum == 52)
                {
                    _imgJokerBig.gameObject.SetActive(false);
                    _imgJokerSmall.gameObject.SetActive(true);
                    _panel.localScale = Vector3.one;
                }
                else if (serverNum == 53)
                {   //大王
                    _imgJokerBig.gameObject.SetActive(true);
                    _imgJokerSmall.gameObject.SetActive(false);
                    _panel.localScale = Vector3.one;
                }
                // 显示翻牌动作，要在赋值后，因为sprite没赋值翻转出来没有图片
                _back.gameObject.SetActive(doRotate);
                if (doRotate) Rotate();
            }
            else    //癞皮赖子
            if (GameCommon.IsWildCard(serverNum))
            {
                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);
                //自己的癞子不需要显示
                _imgLzNum.transform.SetTransActive(false);

                // Wild cards use suit image color_9.png, whatever their number.
                int colorNum = 9; // 癞子数和赖子数颜色不同
                int num;
                if (GameCommon.IsNormalWildCard(serverNum))   // lz
                {
                    // For example, 60 gives num 6, so the face loads lz_6.png.
                    num = serverNum - 54;
                    // The gray overlay shows the manager's dilz value rather than num. It appears
                    // only when the two differ and once its sprite has loaded.
                    if (num != MonoSingleton<TiandilaiziManager>.Instance.dilz) // 不是自己的癞子数
                    {
                        string otherLzPath = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, MonoSingleton<TiandilaiziManager>.Instance.dilz.ToString());
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(otherLzPath, typeof(Sprite), (obj) =>
                        {
                            _imgLzNum.sprite = obj as Sprite;
                            _imgLzNum.transform.SetTransActive(true);
                        }, true, false);
                    }
                }
                else        // tian lz
                {
                    // Sky wild cards are offset by 69 instead of 54, so 75 also gives num 6. The
                    // comparison is made against tianlz.
                    num = serverNum - 69;
                    if (num != MonoSingleton<TiandilaiziManager>.Instance.tianlz) // 不是自己的癞子数
                    {
                        string otherLzPath = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, MonoSingleton<TiandilaiziManager>.Instance.tianlz.ToString());
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(otherLzPath, typeof(Sprite), (obj) =>
                        {
                            _imgLzNum.sprite = obj as Sprite;
                            _imgLzNum.transform.SetTransActive(true);
                        }, true, false);
                    }
                }
                string path = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, num.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                {
                    _imgNormalNum.sprite = obj as Sprite;
                }, true, false);

                // The reveal and the flip wait for the suit sprite only. The number sprite may
                // still arrive after the card is shown.
                string pathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorNum.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathColor, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalColor != null)
                    {
                        _imgNormalColor.sprite = obj as Sprite;
                    }
                    _panel.localScale = Vector3.one;
                    _back.gameObject.SetActive(doRotate);
                    if (doRotate) Rotate();
                }, false, false);
            }
            else
            {
                // The suit is the quotient and the rank the remainder: 27 gives colorNum 2 and
                // rank 1, which loads red_1.png and color_2.png.
                int colorNum = serverNum / 13;
                int rank = serverNum % 13;
                // 先隐藏，加载好后再显示
                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);
                _imgLzNum.transform.SetTransActive(false);
                // Suits 0 and 2 use the red number set; every other quotient uses the black set.
                if (colorNum == 0 || 2 == colorNum)
                {
                    string path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, rank.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    }, false, false);
                }
                else
                {
                    string path = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, rank.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    }, false, false);
                }

                string pathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorNum.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathColor, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalColor != null)
                    {
                        _imgNormalColor.sprite = obj as Sprite;
                    }
                    _panel.localScale = Vector3.one;
                    _back.gameObject.SetActive(doRotate);
                    if (doRotate) Rotate();
                }, false, false);
            }
        }

        /// <summary>
        /// Does nothing unless the back cover is visible, so it only flips when doRotate turned the
        /// cover on.
        /// </summary>
        void Rotate()
        {
            if (_back.gameObject.activeSelf)
            {
                // Stops any scale tween still running on the panel, so repeated calls do not
                // stack. Passing false leaves the tween unfinished rather than jumping to its end
                // value.
                _panel.DOKill(false);
                // The panel shrinks to half width in 0.2 s. The cover is hidden at that midpoint,
                // then the panel widens back over 0.3 s, which gives the look of a turn.
                _panel.DOScaleX(0.5f, 0.2f).onComplete += () =>
                {
                    _back.gameObject.SetActive(false);
                    _panel.DOScaleX(1.0f, 0.3f);
                };
            }
        }

        // 癞子翻
        void LZRotate()
        {
            // Same half-width flip, but it is gated on and removes the wild-card cover. At the
            // midpoint it also turns the front and the normal face back on, which ShowBackLZ had
            // hidden.
            if (_backLZ.gameObject.activeSelf)
            {
                _panel.DOKill(false);
                _panel.DOScaleX(0.5f, 0.2f).onComplete += () =>
                {
                    _backLZ.gameObject.SetActive(false);
                    _front.SetTransActive(true);
                    _normalTrans.SetTransActive(true);
                    _panel.DOScaleX(1.0f, 0.3f);
                };
            }
        }

        public void ShowBack()
        {
            _back.gameObject.SetActive(true);
            _gray.gameObject.SetActive(false);
        }

        public void SetDizhuShow(bool isShow)
        {
            _dizhu.SetActive(isShow);
        }

        public void SetGrayShow(bool isShow)
        {
            _gray.SetActive(isShow);
        }

        /// <summary>
        /// Call this before SetLZCard to get the flip. It turns off the front, the gray layer and
        /// both markers so that only the cover shows.
        /// </summary>
        public void ShowBackLZ()
        {
            _backLZ.gameObject.SetActive(true);
            _tianLZ.SetActive(false);
            _diLZ.SetActive(false);
            _front.SetTransActive(false);
            _gray.SetActive(false);
        }

        /// <summary>
        /// The number image stays hidden until its sprite loads. LZRotate runs only from the suit
        /// image's callback, after the scale has been restored.
        /// </summary>
        public void SetLZCard(int num, int type)
        {
            _jokerTrans.SetTransActive(false);
            _imgNormalNum.transform.SetTransActive(false);

            // A num of -1 loads no number, so the face shows only the suit image.
            if (num != -1)
            {
                string path = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, num.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                {
                    _imgNormalNum.sprite = obj as Sprite;
                    _imgNormalNum.transform.SetTransActive(true);
                }, true, false);
            }

            string pathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, 9.ToString());
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathColor, typeof(Sprite), (obj) =>
            {
                if (_imgNormalColor != null)
                {
                    _imgNormalColor.sprite = obj as Sprite;
                }
                _panel.localScale = Vector3.one;
                LZRotate();
            }, true, false);
            // A type of 0 turns on the sky marker and 1 the ground marker. Any other value leaves
            // both off.
            _tianLZ.SetActive(type == 0);
            _diLZ.SetActive(type == 1);
        }
    }
}
