/*
 * Renders one face-up card for the end-of-hand display by turning an integer server card number
 * into sprites, which are loaded asynchronously into a fixed child hierarchy. Init caches the
 * Panel, Front, Back, Dizhu and Gray children once. SetCardInfoByServerNum then sends the number
 * to the wild-card renderer or the normal renderer, depending on the LWDManager mode flag. Each
 * renderer hides the panel by zeroing its scale, starts its sprite loads, and inside a load
 * callback restores the scale, sets the back's visibility and optionally starts the Rotate flip.
 * UpdateCardBack reloads the themed joker art, and it runs again on table-theme events while the
 * card is enabled.
 */
using DG.Tweening;
using QFramework;
using UnityEngine.UI;

namespace DDZ.UI
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// Awake calls Init, so every required child must exist when the object first becomes active.
    /// </summary>
    public class LWDCardEndComponent : MonoBehaviour
    {
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        /// <summary>
        /// These are string.Format templates: the red and black number sprites take the rank (0 to
        /// 12) and the color sprite takes the type, so serverNum 40 loads black_1 and color_3.
        /// </summary>
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";
        /// <summary>
        /// The lz templates take the real number from GameCommon.WildCard2RealNumGo; the gray
        /// variant supplies the small overlays on wild cards, and joker_{0}_single supplies the
        /// large art on king-wild faces.
        /// </summary>
        private const string PATH_NORMAL_CARD_RES_WILD_NUM = "UI/Atlas/table_base/card/lz_{0}.png";
        private const string PATH_NORMAL_CARD_RES_WILD_GRAY_NUM = "UI/Atlas/table_base/card/lz_gray_{0}.png";
        private const string PATH_NORMAL_CARD_SINGLE_JOKER = "UI/Atlas/table_base/card/joker_{0}_single.png";
        private const string PATH_LONG_NORMAL_CARD_BG =
            "UI/Atlas/table_base/card/front.png";
        /// <summary>
        /// The _b background is chosen instead of front.png when the card is a top card.
        /// </summary>
        private const string PATH_LONG_NORMAL_CARD_BGTOP =
            "UI/Atlas/table_base/card/front_b.png";
        // 皇家赖子长牌资源路径
        private const string PATH_LONG_CARD_BG =
            "UI/Atlas/longWangDouAtlas/front_long.png";
        /// <summary>
        /// The longWangDouAtlas sprites are used only for serverNum 10000, and this _b background
        /// is again the top-card variant.
        /// </summary>
        private const string PATH_LONG_CARD_BGTOP =
            "UI/Atlas/longWangDouAtlas/front_long_b.png";
        private const string PATH_LONG_CARD_ICON =
            "UI/Atlas/longWangDouAtlas/color_long.png";
        private const string PATH_LONG_CARD_TEXT =
            "UI/Atlas/longWangDouAtlas/long_long.png";

        /// <summary>
        /// Holds the last number given to a setter; UpdateCardBack reads it through ServerNum to
        /// pick the joker sprite, so it must be set before that call.
        /// </summary>
        private int _serverNum;

        /// <summary>
        /// 是否置顶牌
        /// </summary>
        private bool _isTopCard = false;

        /// <summary>
        /// The normal face is made of a number and a suit color, plus two overlay images that only
        /// the wild-card renderer fills.
        /// </summary>
        Transform _normalTrans;
        Image _imgNormalNum;
        Image _imgNormalColor;
        Image _imgLzNum;
        Image _imgLzWangNum;

        /// <summary>
        /// The joker face has separate big and small images, and the normal renderer shows one of
        /// them at a time.
        /// </summary>
        Transform _jokerTrans;
        Image _imgJokerBig;
        Image _imgJokerSmall;

        /// <summary>
        /// This face replaces the normal face for king-wild cards whose real number is 13 or 14,
        /// and has its own number, small color and large color images.
        /// </summary>
        Transform _jokerLaizi;
        Image _jokerLaiziNum;
        Image _jokerLaiziColorS;
        Image _jokerLaiziColorL;

        /// <summary>
        /// Panel is the root that is scaled and flipped, Back covers the face during a flip, Front
        /// carries the background sprite, and Gray and Dizhu are overlays toggled by callers.
        /// </summary>
        Transform _panel;
        Transform _back;
        Transform _front;
        GameObject _gray;
        GameObject _dizhu;

        public int ServerNum
        {
            get { return _serverNum; }
        }

        protected void Awake()
        {
            Init();
        }

        /// <summary>
        /// The handler is registered here and removed in OnDisable, so theme changes reach only
        /// enabled cards.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
        }

        /// <summary>
        /// Children are found by fixed names; if a required child is missing, the dereference that
        /// follows throws. The method is public so the normal renderer can run it again when _panel
        /// is still null.
        /// </summary>
        public void Init()
        {
            Transform panel = transform.Find("Panel");
            Transform front = panel.Find("Front");
            Transform normalTrans = front.Find("Normal");
            Transform back = panel.Find("Back");

            GameObject dizhu = panel.Find("Dizhu").gameObject;
            GameObject gray = panel.Find("Gray").gameObject;
            _panel = panel;
            _front = front;
            _back = back;
            _dizhu = dizhu;
            _gray = gray;

            _normalTrans = normalTrans;
            _imgNormalNum = normalTrans.Find("CardNum").gameObject.GetComponent<Image>();
            _imgNormalColor = normalTrans.Find("Color").gameObject.GetComponent<Image>();
            // These two are looked up with the null-conditional operator, so a prefab without them
            // leaves the fields null instead of failing here.
            _imgLzNum = normalTrans.Find("LzNum")?.GetComponent<Image>();
            _imgLzWangNum = normalTrans.Find("LzWangNum")?.GetComponent<Image>();

            var jokerTrans = front.Find("Joker");
            _jokerTrans = jokerTrans;
            _imgJokerBig = jokerTrans.Find("JokerBig").gameObject.GetComponent<Image>();
            _imgJokerSmall = jokerTrans.Find("JokerSmall").gameObject.GetComponent<Image>();

            _jokerLaizi = front.Find("JokerLaizi");
            _jokerLaiziNum = _jokerLaizi.Find("JokerNum").GetComponent<Image>();
            _jokerLaiziColorS = _jokerLaizi.Find("JokerColorS").GetComponent<Image>();
            _jokerLaiziColorL = _jokerLaizi.Find("JokerColorL").GetComponent<Image>();
        }

        /// <summary>
        /// Reloads the themed art for the small joker (52) or the big joker (53). It returns early
        /// while the match window is active or for a top card, and does nothing in wild-card mode
        /// or for any other number.
        /// </summary>
        public void UpdateCardBack()
        {
            // 设置大小王牌背
            // 比赛界面 || 顶牌不需要高亮
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>() || _isTopCard)
            {
                return;
            }

            if (MonoSingleton<LWDManager>.Instance.isGoLaiziPlayMode == false)
            {
                if (ServerNum == 52)
                {
                    string path = ThemeMgr.Instance.GetImgPathForUI("joker_52", "table_base/card/");
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path,
                        typeof(Sprite), (obj) =>
                        {
                            // A failed load keeps the current sprite instead of clearing it.
                            if (obj == null) return;
                            _imgJokerSmall.sprite = obj as Sprite;
                        }, false);
                }
                else if (ServerNum == 53)
                {
                    string path = ThemeMgr.Instance.GetImgPathForUI("joker_53", "table_base/card/");
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path,
                        typeof(Sprite), (obj) =>
                        {
                            if (obj == null) return;
                            _imgJokerBig.sprite = obj as Sprite;
                        }, false);
                }
            }
        }

        /// <summary>
        /// The mode flag is read on every call, so one component serves both rule sets.
        /// </summary>
        public void SetCardInfoByServerNum(int serverNum, bool doRotate = false, bool isTopCard = false)
        {
            if (MonoSingleton<LWDManager>.Instance.isGoLaiziPlayMode == true)
            {
                SetCardInfoByServerNumGoLaizi(serverNum, doRotate, isTopCard);
            }
            else
            {
                SetCardInfoByServerNumNormal(serverNum, doRotate, isTopCard);
            }
        }

        /// <summary>
        /// The wild-card renderer hides all three faces, then takes the first branch whose
        /// GameCommon test matches: ordinary card, 2-wild, or king-wild. A number that matches none
        /// leaves every face hidden and the panel at zero scale. The panel is shown again only in
        /// the load callback that finishes the chosen branch.
        /// </summary>
        public void SetCardInfoByServerNumGoLaizi(int serverNum, bool doRotate = false, bool isTopCard = false)
        {
            // Zero scale keeps the card invisible while its sprites load, so a half-built face
            // never appears.
            _panel.localScale = Vector3.zero;
            _serverNum = serverNum;
            _normalTrans.SetTransActive(false);
            _jokerTrans.SetTransActive(false);
            _jokerLaizi.SetTransActive(false);

            if (GameCommon.IsOrdinaryCardGo(serverNum))
            {
                // Example: serverNum 27 gives type 2 and rank 1. Types 0 and 2 use the red number
                // sprites, all other types use black.
                int type = serverNum / 13;
                int rank = serverNum % 13;

                _normalTrans.SetTransActive(true);
                // The overlays are switched off first because the same component can be drawn
                // again with another number, and overlays from an earlier wild card would
                // otherwise stay visible.
                _imgLzNum.transform.SetTransActive(false);
                _imgLzWangNum.transform.SetTransActive(false);
                if (type == 0 || 2 == type)
                {
                    string path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, rank.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path,
                        typeof(Sprite), (obj) =>
                        {
                            if (_imgNormalNum != null)
                            {
                                _imgNormalNum.sprite = obj as Sprite;
                                _imgNormalNum.transform.SetTransActive(true);
                            }
                        }, true);
                }
                else
                {
                    string path = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, rank.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path,
                        typeof(Sprite), (obj) =>
                        {
                            if (_imgNormalNum != null)
                            {
                                _imgNormalNum.sprite = obj as Sprite;
                                _imgNormalNum.transform.SetTransActive(true);
                            }
                        }, true);
                }

                // The color load finishes the card: it restores the scale, shows the back only
                // when a flip was requested, then calls Rotate, which animates only while the back
                // is active.
                string colorPath = string.Format(PATH_NORMAL_CARD_RES_COLOR, type.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorPath,
                    typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalColor != null)
                        {
                            _imgNormalColor.sprite = obj as Sprite;
                            _imgNormalColor.transform.SetTransActive(true);
                        }

                        // Unity's bool test on an object is also false for a destroyed object, so
                        // a callback that arrives after teardown skips these steps.
                        if (_panel)
                        {
                            _panel.localScale = Vector3.one;
                        }

                        if (_back)
                        {
                            _back.gameObject.SetActive(doRotate);
                        }

                        if (doRotate)
                        {
                            Rotate();
                        }
                    }, true);
            }
            else if (GameCommon.Is2WildCardGo(serverNum))
            {
                // 野馬2赖子
                _normalTrans.SetTransActive(true);
                _imgLzNum.transform.SetTransActive(false);
                _imgLzWangNum.transform.SetTransActive(false);

                // Every wild card uses color_9 instead of a suit taken from serverNum.
                int colorType = 9;
                int realNum = GameCommon.WildCard2RealNumGo(serverNum);

                string path = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, realNum.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path,
                    typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                            _imgNormalNum.transform.SetTransActive(true);
                        }
                    }, true);
                // Non-top cards get the lz_gray_1 overlay unless the real number is already 1. For
                // example, realNum 5 shows lz_5 with the overlay, and realNum 1 shows lz_1 alone.
                if (!isTopCard && realNum != 1)
                {
                    string grayPath = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, "1");
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(grayPath,
                        typeof(Sprite), (obj) =>
                        {
                            if (_imgLzNum != null)
                            {
                                _imgLzNum.sprite = obj as Sprite;
                                _imgLzNum.transform.SetTransActive(true);
                            }
                        }, true);
                }
                string colorPath = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorType.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorPath,
                    typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalColor != null)
                        {
                            _imgNormalColor.sprite = obj as Sprite;
                            _imgNormalColor.transform.SetTransActive(true);
                        }

                        if (_panel)
                        {
                            _panel.localScale = Vector3.one;
                        }

                        if (_back)
                        {
                            _back.gameObject.SetActive(doRotate);
                        }

                        if (doRotate)
                        {
                            Rotate();
                        }
                    }, true);
            }
            else if (GameCommon.IsLittleWangWildCardGo(serverNum) || GameCommon.IsBigWangWildCardGo(serverNum))
            {
                // For king-wild cards, a top card shows only the wild number on LzWangNum; any
                // other card draws a full face chosen by realNum.
                _normalTrans.SetTransActive(true);
                _imgLzNum.transform.SetTransActive(false);
                _imgLzWangNum.transform.SetTransActive(false);

                int colorType = 9;
                int realNum = GameCommon.WildCard2RealNumGo(serverNum);
                if (!isTopCard)
                {
                    // These locals let one shared set of load callbacks below fill whichever face
                    // is chosen; the lambdas capture them.
                    Image tempNum = null;
                    Image tempColor = null;
                    Image tempColorLarge = null;
                    // A realNum of 13 or 14 swaps in the JokerLaizi face, which also receives the
                    // large joker art. Any other realNum reuses the normal face and adds a gray 13
                    // or 14 overlay, picked by the little- or big-wild test.
                    if (realNum == 13 || realNum == 14)
                    {
                        // 王混
                        _normalTrans.SetTransActive(false);
                        _jokerLaizi.SetTransActive(true);
                        tempNum = _jokerLaiziNum;
                        tempColor = _jokerLaiziColorS;
                        tempColorLarge = _jokerLaiziColorL;
                    }
                    else
                    {
                        // 显示灰色底
                        tempNum = _imgNormalNum;
                        tempColor = _imgNormalColor;
                        tempColorLarge = null;
                        var realColorNum = "13";
                        if (GameCommon.IsBigWangWildCardGo(serverNum))
                        {
                            realColorNum = "14";
                        }
                        string grayPath = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, realColorNum);
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(grayPath,
                            typeof(Sprite), (obj) =>
                            {
                                if (_imgLzWangNum != null)
                                {
                                    _imgLzWangNum.sprite = obj as Sprite;
                                    _imgLzWangNum.transform.SetTransActive(true);
                                }
                            }, true);
                    }

                    string path = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, realNum.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path,
                        typeof(Sprite), (obj) =>
                        {
                            if (tempNum != null)
                            {
                                tempNum.sprite = obj as Sprite;
                                tempNum.transform.SetTransActive(true);
                            }
                        }, true);

                    // Only the JokerLaizi case sets tempColorLarge, so only that case loads the
                    // single-joker art; realNum 14, for example, loads joker_14_single.
                    if (tempColorLarge != null)
                    {
                        string grayPathLarge = string.Format(PATH_NORMAL_CARD_SINGLE_JOKER, realNum.ToString());
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(grayPathLarge,
                            typeof(Sprite), (obj) =>
                            {
                                if (tempColorLarge != null)
                                {
                                    tempColorLarge.sprite = obj as Sprite;
                                    tempColorLarge.transform.SetTransActive(true);
                                }
                                // This callback also restores the scale, so either this load or
                                // the color load may make the card visible first.
                                _panel.localScale = Vector3.one;
                            }, true);
                    }

                    // The color load makes the card visible and handles the back and the flip, as
                    // in the other branches.
                    string colorPath = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorType.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorPath,
                        typeof(Sprite), (obj) =>
                        {
                            if (tempColor != null)
                            {
                                tempColor.sprite = obj as Sprite;
                                tempColor.transform.SetTransActive(true);
                            }

                            if (_panel)
                            {
                                _panel.localScale = Vector3.one;
                            }

                            if (_back)
                            {
                                _back.gameObject.SetActive(doRotate);
                            }

                            if (doRotate)
                            {
                                Rotate();
                            }
                        }, true);
                }
                else
                {
                    // A top-card king-wild hides the number and color images; the single load in
                    // this branch restores the scale and handles the flip.
                    _imgNormalNum.transform.SetTransActive(false);
                    _imgNormalColor.transform.SetTransActive(false);
                    string path = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, realNum.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path,
                        typeof(Sprite), (obj) =>
                        {
                            if (_imgLzWangNum != null)
                            {
                                _imgLzWangNum.sprite = obj as Sprite;
                                _imgLzWangNum.transform.SetTransActive(true);
                            }

                            if (_panel)
                            {
                                _panel.localScale = Vector3.one;
                            }

                            if (_back)
                            {
                                _back.gameObject.SetActive(doRotate);
                            }

                            if (doRotate)
                            {
                                Rotate();
                            }
                        }, true);
                }
            }
        }

        /// <summary>
        /// The normal renderer uses the joker face for joker numbers, the long-card art for 10000,
        /// and for every other number splits it into type and rank as the wild-card renderer does.
        /// Unlike that renderer, it runs Init again if the panel is not cached, stores isTopCard
        /// for UpdateCardBack, and sets the front background sprite.
        /// </summary>
        public void SetCardInfoByServerNumNormal(int serverNum, bool doRotate = false, bool isTopCard = false)
        {
            // Lets the card be filled even before Awake has run, which happens when the object has
            // not yet been active.
            if (_panel == null)
            {
                Init();
            }

            _panel.localScale = Vector3.zero;
            _serverNum = serverNum;
            // This must come before the UpdateCardBack call below, which returns early for top
            // cards.
            _isTopCard = isTopCard;

            // IsJoker decides which of the two faces is active; the branches below only choose
            // sprites within that face.
            bool isJoker = GameCommon.IsJoker(serverNum);

            _normalTrans.SetTransActive(!isJoker);
            _jokerTrans.SetTransActive(isJoker);
            // ShowBack hides the number image, so it is switched on again for each new card.
            _imgNormalNum.gameObject.SetActiveEx(true);

            // 长牌默认资源
            var longBgPath = _isTopCard ? PATH_LONG_NORMAL_CARD_BGTOP : PATH_LONG_NORMAL_CARD_BG;
            // Top cards take the _b backgrounds for both the normal art and the long-card art.
            var matchBgPath = _isTopCard ? PATH_LONG_CARD_BGTOP : PATH_LONG_CARD_BG;
            if (isJoker)
            {
                // 大小鬼牌库资源
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(longBgPath,
                    typeof(Sprite), (obj) =>
                    {
                        if (_front != null)
                        {
                            _front.GetComponent<Image>().sprite = obj as Sprite;
                        }
                    }, false);
                // Loads the themed joker image for the current number into the matching image.
                UpdateCardBack();

                // Joker panels become visible at once, without waiting for a sprite load.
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

                // The back is set here directly rather than in a callback, so a flip starts
                // immediately.
                _back.gameObject.SetActive(doRotate);

                if (doRotate)
                {
                    Rotate();
                }
            }
            else
            {
                // 10000 draws the long card from its long front, color icon and text sprites. The
                // text load finishes the card by restoring the scale and running the flip, but
                // only when _imgNormalNum is present.
                if (serverNum == 10000)
                {
                    _normalTrans.SetTransActive(true);
                    _jokerTrans.SetTransActive(false);
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(matchBgPath,
                        typeof(Sprite), (obj) =>
                        {
                            if (_front != null)
                            {
                                _front.GetComponent<Image>().sprite = obj as Sprite;
                            }
                        }, false);

                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_LONG_CARD_ICON,
                        typeof(Sprite), (obj) =>
                        {
                            if (_imgNormalColor != null)
                            {
                                _imgNormalColor.sprite = obj as Sprite;
                            }
                        }, false);
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_LONG_CARD_TEXT,
                        typeof(Sprite), (obj) =>
                        {
                            if (_imgNormalNum != null)
                            {
                                _imgNormalNum.sprite = obj as Sprite;
                                if (_panel)
                                {
                                    _panel.localScale = Vector3.one;
                                }

                                if (_back)
                                {
                                    _back.gameObject.SetActive(doRotate);
                                }

                                if (doRotate)
                                {
                                    Rotate();
                                }
                            }
                        }, false);
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(longBgPath,
                        typeof(Sprite), (obj) =>
                        {
                            if (_front != null)
                            {
                                _front.GetComponent<Image>().sprite = obj as Sprite;
                            }
                        }, false);

                    // For example, serverNum 14 gives type 1 (black) and rank 1, and serverNum 51
                    // gives type 3 and rank 12.
                    int type = serverNum / 13;
                    int rank = serverNum % 13;

                    _normalTrans.SetTransActive(true);
                    _jokerTrans.SetTransActive(false);
                    if (type == 0 || 2 == type)
                    {
                        string path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, rank.ToString());
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path,
                            typeof(Sprite), (obj) =>
                            {
                                if (_imgNormalNum != null)
                                {
                                    _imgNormalNum.sprite = obj as Sprite;
                                }
                            }, false);
                    }
                    else
                    {
                        string path = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, rank.ToString());
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path,
                            typeof(Sprite), (obj) =>
                            {
                                if (_imgNormalNum != null)
                                {
                                    _imgNormalNum.sprite = obj as Sprite;
                                }
                            }, false);
                    }

                    // The color callback makes the panel visible and starts any flip; the number
                    // load may finish before or after it.
                    string colorPath = string.Format(PATH_NORMAL_CARD_RES_COLOR, type.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorPath,
                        typeof(Sprite), (obj) =>
                        {
                            if (_imgNormalColor != null)
                            {
                                _imgNormalColor.sprite = obj as Sprite;
                            }

                            if (_panel)
                            {
                                _panel.localScale = Vector3.one;
                            }

                            if (_back)
                            {
                                _back.gameObject.SetActive(doRotate);
                            }

                            if (doRotate)
                            {
                                Rotate();
                            }
                        }, false);
                }
            }
        }

        /// <summary>
        /// The flip runs only while the back is showing. It shrinks the panel's X scale to 0.5 over
        /// 0.2 s, hides the back at that midpoint so the face appears, then grows back to 1 over
        /// 0.3 s.
        /// </summary>
        private void Rotate()
        {
            if (_back.gameObject.activeSelf)
            {
                // Stopping any running panel tween keeps two flips from driving the scale at the
                // same time.
                _panel.DOKill();
                _panel.DOScaleX(0.5f, 0.2f).onComplete += () =>
                {
                    _back.gameObject.SetActive(false);
                    _panel.DOScaleX(1, 0.3f);
                };
            }
        }

        /// <summary>
        /// Covers the card with its back, clears the gray overlay and hides the number image; the
        /// next setter call shows the number again.
        /// </summary>
        public void ShowBack()
        {
            _back.gameObject.SetActive(true);
            _gray.gameObject.SetActive(false);
            _imgNormalNum.gameObject.SetActiveEx(false);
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
        /// Returns the overlay's own active flag, whatever state its parents are in.
        /// </summary>
        public bool IsGrayShow()
        {
            return _gray.activeSelf;
        }
    }
}
