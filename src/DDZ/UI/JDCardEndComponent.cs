/*
 * Shows one card face for the end screen. Init caches the child transforms under "Panel" and runs
 * from Awake. SetCardInfoByServerNum picks the GoLaizi or the normal setup path from
 * JingdianManager's isGoLaiziPlayMode flag. Each path hides the panel at scale zero, loads sprites
 * asynchronously from the path templates using indices derived from the server number, then
 * restores the scale and optionally plays the flip in its last load callback. UpdateCardBack runs
 * on an event registered only while enabled and swaps the joker face sprites through ThemeMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

namespace DDZ.UI
{
    public class JDCardEndComponent : MonoBehaviour
    {
        //常规牌路径
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        /// <summary>
        /// Each template's {0} is filled with an index's ToString(), e.g. numIndex 1 gives
        /// "red_1.png".
        /// </summary>
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";             //红色card数字（*）
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";          //黑色card数字（*）
        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";              //card花色（*）
        
        /// <summary>
        /// The lz templates take numIndex from GameCommon.WildCard2RealNumGo, or the fixed strings
        /// "1", "13" or "14".
        /// </summary>
        private const string PATH_NORMAL_CARD_RES_WILD_NUM = "UI/Atlas/table_base/card/lz_{0}.png";              //card有色癞子数字（*）
        private const string PATH_NORMAL_CARD_RES_WILD_GRAY_NUM = "UI/Atlas/table_base/card/lz_gray_{0}.png";    //card无色癞子数字（*）
        private const string PATH_NORMAL_CARD_SINGLE_JOKER = "UI/Atlas/table_base/card/joker_{0}_single.png";    //card小王（*）

        //牌原始值 - 服务器值 
        private int _serverNum;

        //是否是桌面上牌
        private bool _isTopCard;

        //panel
        private Transform _panel;
        /// <summary>
        /// Rotate only animates while this back object is active, so each setup path sets it active
        /// exactly when doRotate is true.
        /// </summary>
        private Transform _back;
        private Transform _front;
        /// <summary>
        /// Hidden by ShowBack and toggled by SetGrayShow; IsGrayShow reads its activeSelf.
        /// </summary>
        private GameObject _gray;
        private GameObject  _dizhu;

        //常规牌显示
        private Transform _normalTrans;
        private Image _imgNormalNum;    //3-2-444-10-JQKA（*）
        private Image _imgNormalColor;  //黑桃-红桃-梅花-方块（*）

        //常规牌(癞子牌)显示
        private Image _imgLzNum;        //=> 中心数字（*）
        private Image _imgLzWangNum;    //=> 右下角数字（*）

        //王显示
        private Transform _jokerTrans;
        private Image _imgJokerBig;     //=>王花色
        private Image _imgJokerSmall;   //=>小花色

        //特殊：大小王极专属
        private Transform _jokerLaizi;
        private Image _jokerLaiziNum;
        private Image _jokerLaiziColorS;
        private Image _jokerLaiziColorL;

        /// <summary>
        /// Holds the last value passed to either setup path; UpdateCardBack compares it against 52
        /// and 53.
        /// </summary>
        public int ServerNum { get { return _serverNum; } }

        /// <summary>
        /// The GoLaizi setup path uses the cached fields without re-initialising, so it depends on
        /// this Awake having run. The normal path calls Init itself when _panel is still null.
        /// </summary>
        protected void Awake()
        {
            Init();
        }

        /// <summary>
        /// Registered only while enabled, paired with the Unregister in OnDisable, so disabled
        /// cards ignore the card-back update event.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Instance.Register(ENUM.EventCenterMsg.情景模式结算页面更新牌背, UpdateCardBack);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(ENUM.EventCenterMsg.情景模式结算页面更新牌背, UpdateCardBack);
        }





        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Panel, Front, Normal, Back, Dizhu, Gray, CardNum, Color, Joker, JokerLaizi and its
            // three children are dereferenced directly, so a missing one throws here. LzNum and
            // LzWangNum are looked up with ?., so Init itself tolerates their absence.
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


            #region 常规牌
            _normalTrans = normalTrans;

            _imgNormalNum = normalTrans.Find("CardNum").gameObject.GetComponent<Image>();

            _imgNormalColor = normalTrans.Find("Color").gameObject.GetComponent<Image>();

            _imgLzNum = normalTrans.Find("LzNum")?.GetComponent<Image>();

            _imgLzWangNum = normalTrans.Find("LzWangNum")?.GetComponent<Image>();
            #endregion


            #region 王牌
            Transform jokerTrans = front.Find("Joker");
            _jokerTrans = jokerTrans;
            _imgJokerBig = jokerTrans.Find("JokerBig").gameObject.GetComponent<Image>();
            _imgJokerSmall = jokerTrans.Find("JokerSmall").gameObject.GetComponent<Image>();

            _jokerLaizi = front.Find("JokerLaizi");
            _jokerLaiziNum = _jokerLaizi.Find("JokerNum").GetComponent<Image>();
            _jokerLaiziColorS = _jokerLaizi.Find("JokerColorS").GetComponent<Image>();
            _jokerLaiziColorL = _jokerLaizi.Find("JokerColorL").GetComponent<Image>();
            #endregion 
        }

        /// <summary>
        /// 更新牌背
        /// </summary>
        public void UpdateCardBack()
        {
            // Returns without changes while the UITableMatchJD window is active, or for a card
            // last set up as a top card. _isTopCard is only assigned by the normal setup path.
            if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>() ||
                _isTopCard)
            {
                return;
            }

            // Only the normal mode swaps sprites here: 52 updates the small joker image and 53 the
            // big one. Any other value changes nothing.
            if (!JingdianManager.Instance.isGoLaiziPlayMode)
            {
                if (this.ServerNum == 52)
                {
                    string path = Singleton<ThemeMgr>.Instance.GetImgPathForUI("joker_52", "table_base/card/");
                    ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        // A failed load leaves the current sprite in place.
                        if (obj == null)
                        {
                            return;
                        }
                        _imgJokerSmall.sprite = obj as Sprite;
                    }, false, false);
                }
                else if (this.ServerNum == 53)
                {
                    string path = Singleton<ThemeMgr>.Instance.GetImgPathForUI("joker_53", "table_base/card/");
                    ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        if (obj == null)
                        {
                            return;
                        }

                        _imgJokerBig.sprite = obj as Sprite;
                    }, false, false);
                }
            }

        }

        /// <summary>
        /// The mode flag is read on every call, so the same component can be set up by either path.
        /// </summary>
        public void SetCardInfoByServerNum(int serverNum, bool doRotate = false ,bool isTopCard = false)
        {
            if (JingdianManager.Instance.isGoLaiziPlayMode)
            {
                SetCardInfoByServerNumGoLaizi(serverNum, doRotate, isTopCard);
            }
            else
            {
                SetCardInfoByServerNumNormal(serverNum, doRotate, isTopCard);
            }
        }

        /// <summary>
        ///  根据serverNum设置卡牌信息（归来模式）
        /// </summary>
        /// <param name="serverNum"></param>
        /// <param name="doRotate"></param>
        public void SetCardInfoByServerNumGoLaizi(int serverNum, bool doRotate = false,bool isTopCard = false)
        {
            // Scale zero keeps the card invisible until a final load callback restores
            // Vector3.one. A serverNum that matches none of the branches below leaves the card
            // invisible.
            _panel.localScale = Vector3.zero;
            _serverNum = serverNum;

            // All three face groups are hidden first, so nothing from a previously shown card
            // stays visible. Only the matching branch re-enables its group.
            UnityExtension.SetTransActive(_normalTrans, false);
            UnityExtension.SetTransActive(_jokerTrans, false);
            UnityExtension.SetTransActive(_jokerLaizi, false);

            if (GameCommon.IsOrdinaryCardGo(serverNum)) //常规牌
            {
                // Example: serverNum 27 gives colorIndex 2 and numIndex 1, so the sprites loaded
                // are red_1.png and color_2.png.
                int colorIndex = serverNum / 13;//[方块0，红桃1，梅花2，黑桃3]
                int numIndex = serverNum % 13;//JQKA 的 serverNum 是10-13
                                                                        //num 3-2-444-10-JQKA
                UnityExtension.SetTransActive(_normalTrans, true);
                UnityExtension.SetTransActive(_imgLzNum.transform, false);
                UnityExtension.SetTransActive(_imgLzWangNum.transform, false);

                //红色
                if (colorIndex == 0 || colorIndex == 2)
                {
                    // colorIndex 0 and 2 use the red digit template; every other index uses the
                    // black one.
                    string red_num_sprite_path = String.Format(PATH_NORMAL_CARD_RES_RED_NUM, numIndex.ToString());
                    ResourceMgr.Instance.LoadAsync(red_num_sprite_path, typeof(Sprite), (obj) =>
                    {
                        // The callback can run after the card has been reused or destroyed, so the
                        // image is checked before it is written.
                        if (_imgNormalNum != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                            UnityExtension.SetTransActive(_imgNormalNum.transform, true);
                        }
                    }, true, false);
                }
                //黑色
                else
                {
                    string black_num_sprite_path = String.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, numIndex.ToString());
                    ResourceMgr.Instance.LoadAsync(black_num_sprite_path, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                            UnityExtension.SetTransActive(_imgNormalNum.transform, true);
                        }
                    }, true, false);
                }

                //color: [方块0，红桃1，梅花2，黑桃3]
                string CardColorPath = String.Format(PATH_NORMAL_CARD_RES_COLOR, colorIndex.ToString());
                // This color load is the branch's finishing step. It makes the panel visible,
                // shows the back only when a flip is requested, and starts Rotate.
                ResourceMgr.Instance.LoadAsync(CardColorPath, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalColor != null)
                    {
                        _imgNormalColor.sprite = obj as Sprite;
                        UnityExtension.SetTransActive(_imgNormalColor.transform, true);
                    }

                    // Unity's bool conversion is false for a destroyed object, so a late callback
                    // does nothing to a removed card.
                    if (_panel) _panel.localScale = Vector3.one;
                    if (_back) _back.gameObject.SetActive(doRotate);

                    if (doRotate)
                        Rotate();
                }, true, false);

                return;
            }

            // Both wild branches use colorIndex 9, so they load color_9.png instead of a suit
            // sprite.
            if (GameCommon.Is2WildCardGo(serverNum)) //2-癞子牌
            {
                UnityExtension.SetTransActive(_normalTrans, true);
                UnityExtension.SetTransActive(_imgLzNum.transform, false);
                UnityExtension.SetTransActive(_imgLzWangNum.transform, false);

                int colorIndex = 9;//归来：2做的是真癞子美术
                // numIndex picks the lz_{n}.png digit for the center number.
                int numIndex = GameCommon.WildCard2RealNumGo(serverNum);

                string num_sprite_path = String.Format(PATH_NORMAL_CARD_RES_WILD_NUM, numIndex.ToString());
                ResourceMgr.Instance.LoadAsync(num_sprite_path, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalNum != null)
                    {
                        _imgNormalNum.sprite = obj as Sprite;
                        UnityExtension.SetTransActive(_imgNormalNum.transform, true);
                    }
                }, true, false);

                // The extra lz_gray_1 overlay is added only for a card that is not a top card and
                // whose numIndex is not 1.
                if (!isTopCard)
                {
                    if (numIndex != 1)
                    {
                        string gray_num_sprite_path = String.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, "1");
                        ResourceMgr.Instance.LoadAsync(gray_num_sprite_path, typeof(Sprite), (obj) =>
                        {
                            if (_imgLzNum != null)
                            {
                                _imgLzNum.sprite = obj as Sprite;
                                UnityExtension.SetTransActive(_imgLzNum.transform, true);
                            }
                        }, true, false);
                    }
                }
                
                string CardColorPath = String.Format(PATH_NORMAL_CARD_RES_COLOR, colorIndex.ToString());
                ResourceMgr.Instance.LoadAsync(CardColorPath, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalColor != null)
                    {
                        _imgNormalColor.sprite = obj as Sprite;
                        UnityExtension.SetTransActive(_imgNormalColor.transform, true);
                    }

                    if (_panel) _panel.localScale = Vector3.one;
                    if (_back) _back.gameObject.SetActive(doRotate);

                    if (doRotate)
                        Rotate();
                }, true, false);

                return;
            }

            // Joker-wild cards use one layout when not a top card and a reduced single-digit
            // layout when they are.
            if (GameCommon.IsLittleWangWildCardGo(serverNum) ||
                GameCommon.IsBigWangWildCardGo(serverNum)) // 大小王癞子牌
            {
                 UnityExtension.SetTransActive(_normalTrans, true);
                 UnityExtension.SetTransActive(_imgLzNum.transform, false);
                 UnityExtension.SetTransActive(_imgLzWangNum.transform, false);
                
                 int colorIndex = 9;//归来：大小王做的是真癞子美术
                 int numIndex = GameCommon.WildCard2RealNumGo(serverNum);
                
                // tempNum, tempColor and tempColorLarge let the shared loads below write into
                // either the normal images or the JokerLaizi images.
                if (!isTopCard)
                {

                    Image tempNum = null;
                    Image tempColor = null;
                    Image tempColorLarge = null;

                    // numIndex 13 or 14 switches to the dedicated JokerLaizi group and hides the
                    // Normal group again.
                    if (numIndex == 13 ||
                       numIndex == 14)
                    {
                        //大小王
                        UnityExtension.SetTransActive(_normalTrans, false);
                        UnityExtension.SetTransActive(_jokerLaizi, true);
                        tempNum = _jokerLaiziNum;
                        tempColor = _jokerLaiziColorS;
                        tempColorLarge = _jokerLaiziColorL;
                    }
                    else
                    {
                        //2
                        tempNum = _imgNormalNum;
                        tempColor = _imgNormalColor;
                        tempColorLarge = null;

                        // The gray corner digit is lz_gray_13, or lz_gray_14 when the card is a
                        // big-joker wild.
                        int lzNum = 13;
                        if (GameCommon.IsBigWangWildCardGo(serverNum))
                        {
                            lzNum = 14;
                        }
                        string gray_num_sprite_path_ltr = String.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, lzNum.ToString());
                        ResourceMgr.Instance.LoadAsync(gray_num_sprite_path_ltr, typeof(Sprite), (obj) =>
                        {
                            if (_imgLzWangNum != null)
                            {
                                _imgLzWangNum.sprite = obj as Sprite;
                                UnityExtension.SetTransActive(_imgLzWangNum.transform, true);
                            }
                        }, true, false);
                    }

                    string num_sprite_path = String.Format(PATH_NORMAL_CARD_RES_WILD_NUM, numIndex.ToString());
                    ResourceMgr.Instance.LoadAsync(num_sprite_path, typeof(Sprite), (obj) =>
                    {
                        if (tempNum != null)
                        {
                            tempNum.sprite = obj as Sprite;
                            UnityExtension.SetTransActive(tempNum.transform, true);
                        }

                    }, true, false);

                    // tempColorLarge is set only in the 13/14 case, so joker_{n}_single.png loads
                    // only for the JokerLaizi layout.
                    if (tempColorLarge != null)
                    {
                        // joker_{0}_single.png"
                        string num_single_sprite_path = String.Format(PATH_NORMAL_CARD_SINGLE_JOKER, numIndex.ToString());
                        ResourceMgr.Instance.LoadAsync(num_single_sprite_path, typeof(Sprite), (obj) =>
                        {
                            if (tempColorLarge != null)
                            {
                                tempColorLarge.sprite = obj as Sprite;
                                UnityExtension.SetTransActive(tempColorLarge.transform, true);
                            }
                            // This callback also restores the scale, so the panel can become
                            // visible before the color load completes.
                            _panel.localScale = Vector3.one;
                        }, true, false);
                    }
                    
                    string CardColorPath = String.Format(PATH_NORMAL_CARD_RES_COLOR, colorIndex.ToString());
                    // The color load finishes this variant, the same way as the other branches.
                    ResourceMgr.Instance.LoadAsync(CardColorPath, typeof(Sprite), (obj) =>
                    {
                        if (tempColor != null)
                        {
                            tempColor.sprite = obj as Sprite;
                            UnityExtension.SetTransActive(tempColor.transform, true);
                        }

                        if (_panel)
                            _panel.localScale = Vector3.one;

                        if(_back)
                            _back.gameObject.SetActive(doRotate);

                        if (doRotate)
                            Rotate();
                    }, true, false);
                    
                    return;
                }

                // For a top card the center number and color are hidden. Only lz_{numIndex} is
                // shown, in the corner image.
                UnityExtension.SetTransActive(_imgNormalNum.transform, false);
                UnityExtension.SetTransActive(_imgNormalColor.transform, false);

                string CardSinglePath = String.Format(PATH_NORMAL_CARD_RES_WILD_NUM, numIndex.ToString());
                ResourceMgr.Instance.LoadAsync(CardSinglePath, typeof(Sprite), (obj) =>
                {
                    if (_imgLzWangNum != null)
                    {
                        _imgLzWangNum.sprite = obj as Sprite;
                        UnityExtension.SetTransActive(_imgLzWangNum.transform, true);
                    }

                    if (_panel) _panel.localScale = Vector3.one;
                    if (_back) _back.gameObject.SetActive(doRotate);

                    if (doRotate)
                        Rotate();
                }, true, false);




            }


        }

        /// <summary>
        /// 根据serverNum设置卡牌信息（普通模式）
        /// </summary>
        /// <param name="serverNum"></param>
        /// <param name="doRotate"></param>
        public void SetCardInfoByServerNumNormal(int serverNum, bool doRotate = false, bool isTopCard = false)
        {
            // Lazy Init lets this path run before Awake, for example when called on an inactive
            // object.
            if (_panel == null)
                Init();

            _panel.localScale = Vector3.zero;
            _serverNum = serverNum;
            // Stored so a later UpdateCardBack event skips top cards.
            _isTopCard = isTopCard;

            // Normal mode splits jokers from regular cards here. 52 is the small joker and 53 is
            // the big one.
            bool isJoker = GameCommon.IsJoker(serverNum);

            UnityExtension.SetTransActive(_normalTrans, !isJoker);
            UnityExtension.SetTransActive(_jokerTrans, isJoker);

            // The digit image is re-enabled each time, since ShowBack may have hidden it.
            GameObjectEx.SetActiveEx(_imgNormalNum.gameObject, true);
            if (isJoker) //王
            {
                // Called after _isTopCard is updated, so the sprite swap already respects this
                // call's top-card flag.
                UpdateCardBack();
                // Scale is restored only for 52 or 53. Any other value that IsJoker accepts stays
                // invisible.
                if (serverNum == 52)//小王：52
                {
                    _imgJokerBig.gameObject.SetActive(false);
                    _imgJokerSmall.gameObject.SetActive(true);

                    _panel.localScale = Vector3.one;
                }
                else if (serverNum == 53)//大王：53
                {
                    _imgJokerBig.gameObject.SetActive(true);
                    _imgJokerSmall.gameObject.SetActive(false);

                    _panel.localScale = Vector3.one;
                }

                // Jokers need no loads, so the back and the flip are applied right away rather
                // than in a callback.
                _back.gameObject.SetActive(doRotate);
                if (doRotate)
                    Rotate();
            }
            else //常规牌
            {
                // Same index derivation as the GoLaizi path, e.g. 40 gives colorIndex 3 and
                // numIndex 1, so black_1.png and color_3.png.
                int colorIndex = serverNum / 13;//[方块0，红桃1，梅花2，黑桃3]
                int numIndex = serverNum % 13;//JQKA 的 serverNum 是10-13
                                                                        //num 3-2-444-10-JQKA

                UnityExtension.SetTransActive(_normalTrans, true);
                UnityExtension.SetTransActive(_jokerTrans, false);
                //红色
                if (colorIndex == 0 || colorIndex == 2)
                {
                    string red_num_sprite_path = String.Format(PATH_NORMAL_CARD_RES_RED_NUM, numIndex.ToString());
                    // Unlike the GoLaizi path, this callback only assigns the sprite. The image's
                    // active state was already set above.
                    ResourceMgr.Instance.LoadAsync(red_num_sprite_path, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    }, false, false);
                }
                //黑色
                else
                {
                    string black_num_sprite_path = String.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, numIndex.ToString());
                    ResourceMgr.Instance.LoadAsync(black_num_sprite_path, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }

                    }, false, false);
                }

                //color: [方块0，红桃1，梅花2，黑桃3]
                string CardColorPath = String.Format(PATH_NORMAL_CARD_RES_COLOR, colorIndex.ToString());
                // As in the other branches, the color load restores the scale, sets the back and
                // runs the flip.
                ResourceMgr.Instance.LoadAsync(CardColorPath, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalColor != null)
                    {
                        _imgNormalColor.sprite = obj as Sprite;
                    }

                    if (_panel) _panel.localScale = Vector3.one;
                    if (_back) _back.gameObject.SetActive(doRotate);

                    if (doRotate)
                        Rotate();
                }, false, false);
            }
        }


        /// <summary>
        /// Flip effect: only runs if the back is showing. It squeezes the panel's X scale to 0.5 in
        /// 0.2 s, hides the back at that midpoint, then stretches back to 1 in 0.3 s.
        /// </summary>
        void Rotate()
        {
            if (_back.gameObject.activeSelf)
            {
                // DOKill stops an earlier flip still in progress, so two tweens do not fight over
                // the X scale.
                _panel.DOKill();
                _panel.DOScaleX(0.5f, 0.2f).onComplete = () =>
                {
                    _back.gameObject.SetActive(false);
                    _panel.DOScaleX(1f, 0.3f);
                };
            }
        }

        /// <summary>
        /// 显示牌背
        /// </summary>
        public void ShowBack()
        {
            // Shows the back over the face, clears the gray overlay and hides the digit image. The
            // next normal setup call re-enables the digit.
            _back.gameObject.SetActive(true);
            _gray.gameObject.SetActive(false);
            GameObjectEx.SetActiveEx(_imgNormalNum.gameObject, false);

        }


        /// <summary>
        /// ************** 地主显示 **************
        /// </summary>
        /// <param name="isShow"></param>
        public void SetDizhuShow(bool isShow)
        {
            // Toggles the Dizhu child object found in Init.
            _dizhu.SetActive(isShow);
        }

        /// <summary>
        /// ************** 灰度显示 **************
        /// </summary>
        public void SetGrayShow(bool isShow)
        {
            // Toggles the Gray child found in Init; it does not change the face sprites.
            _gray.SetActive(isShow);
        }
        public bool IsGrayShow()
        {
            return _gray.activeSelf;
        }
    }
}
