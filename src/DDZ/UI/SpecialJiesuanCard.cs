/*
 * Renders one face-up playing card from a server card value, and hides the card until its images
 * are loaded. Init must run first: it caches the child transforms and images under "Panel/Front"
 * that SetCardInfoByServerNum later writes into. SetCardInfoByServerNum picks one of three
 * branches: jokers, wild cards, or ordinary cards. Jokers only switch child images on and off.
 * Wild and ordinary cards build sprite paths from the constants below and set the sprites in
 * ResourceMgr load callbacks. SetDizhuShow toggles the cached "Dizhu" icon on its own and does not
 * depend on the card value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 特殊结算的卡牌 目前只有 PK放大镜技能牌使用  黑牌
    /// </summary>
    public class SpecialJiesuanCard : MonoBehaviour
    {
        #region 新卡面
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/"; //牌的基础目录

        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png"; //红色牌数字(1,2,6~13)
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png"; //黑色牌数字(1,3,4,5,8~13)
        private const string PATH_NORMAL_CARD_RES_WILD_NUM = "UI/Atlas/table_base/card/lz_{0}.png"; //财神牌数字(1~2)
        private const string PATH_NORMAL_CARD_RES_WILD_GRAY_NUM = "UI/Atlas/table_base/card/lz_gray_{0}.png"; //财神牌默认数字(1~8)

        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png"; //牌花色(0,1,2,3)
        #endregion

        /// <summary>
        /// Set by each SetCardInfoByServerNum call before any sprite load starts, so ServerNum
        /// reports the new value even while the images are still loading.
        /// </summary>
        private int _serverNum; //server传过来的牌值
        private Transform _normalTrans;
        protected Image _imgNormalNum;
        protected Image _imgNormalColorS;
        protected Image _imgNormalColorL;
        private Image _imgLzNum;
        private Transform _jokerTrans;
        private Image _imgJokerBig;
        private Image _imgJokerSmall;
        private Transform _panel;

        private GameObject _dizhu;

        public int ServerNum
        {
            get { return _serverNum; }
        }

        /// <summary>
        /// Looks up children by fixed names, so a renamed or missing child leaves Transform.Find
        /// returning null and the following .gameObject or GetComponent call throws. Call this once
        /// before SetCardInfoByServerNum or SetDizhuShow, both of which use these cached fields
        /// without null checks.
        /// </summary>
        public void Init()
        {
            Transform panel = transform.Find("Panel");
            Transform front = panel.Find("Front");
            Transform normalTrans = front.Find("Normal");
            GameObject dizhuIcon = front.Find("Dizhu").gameObject;
           
            _panel = panel;
            _dizhu = dizhuIcon;
            _normalTrans = normalTrans;
            _imgNormalNum = normalTrans.Find("CardNum").GetComponent<Image>();
            _imgNormalColorS = normalTrans.Find("ColorS").GetComponent<Image>();
            _imgNormalColorL = normalTrans.Find("ColorL").GetComponent<Image>();
            _imgLzNum = normalTrans.Find("LzNum").gameObject.GetComponent<Image>();
            Transform jokerTrans = front.Find("Joker");
            _jokerTrans = jokerTrans;
            _imgJokerBig = jokerTrans.Find("JokerBig").gameObject.GetComponent<Image>();
            _imgJokerSmall = jokerTrans.Find("JokerSmall").gameObject.GetComponent<Image>();
        }

        /// <summary>
        /// tianlz and dilz are only read for wild cards; they choose the gray number drawn on a
        /// wild card whose own number differs from them.
        /// </summary>
        public void SetCardInfoByServerNum(int serverNum, int tianlz, int dilz)
        {
            // Collapsing the panel to zero scale hides the card until the branch below finishes.
            // For wild and ordinary cards that happens in the suit-sprite callback, so the card
            // never shows with a half-updated face.
            _panel.localScale = Vector3.zero;
            _serverNum = serverNum;
            bool isJoker = GameCommon.IsJoker(serverNum);
            _normalTrans.SetTransActive(!isJoker);
            _jokerTrans.SetTransActive(isJoker);
            if (isJoker)
            {
                // Value 52 shows the JokerSmall image and 53 shows JokerBig. Both restore the
                // scale at once because they need no sprite load.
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
            }
            else
            {
                
                if (GameCommon.IsWildCard(serverNum))
                {
                    _normalTrans.SetTransActive(true);
                    _jokerTrans.SetTransActive(false);
                    
                    // Hidden first so a gray number left over from an earlier wild card does not
                    // stay visible; it only comes back in a load callback below.
                    _imgLzNum.transform.SetTransActive(false);
                    // Wild cards always use suit sprite index 9, so the path becomes color_9.png.
                    int wildCardColor = 9;
                    int wildCardNumber;
                    if (GameCommon.IsNormalWildCard(serverNum))
                    {
                        wildCardColor = 9;
                        // Normal wild values are offset by 54 and the other kind by 69. For
                        // example, 56 gives wildCardNumber 2, which loads lz_2.png.
                        wildCardNumber = serverNum - 54;
                        // The gray lz_gray number is drawn only when this card's number differs
                        // from dilz (tianlz in the other branch), and it shows dilz's number, not
                        // the card's.
                        if (wildCardNumber != dilz)
                        {
                            string pathLzNum = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, dilz.ToString());
                            MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathLzNum, typeof(Sprite), ((obj) =>
                            {
                                _imgLzNum.sprite = obj as Sprite;
                                _imgLzNum.transform.SetTransActive(true);
                            }), true, false);
                        }
                    }
                    else
                    {
                        wildCardNumber = serverNum - 69;
                        if (wildCardNumber != tianlz)
                        {
                            string pathLzNum = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, tianlz.ToString());
                            MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathLzNum, typeof(Sprite), ((obj) =>
                            {
                                _imgLzNum.sprite = obj as Sprite;
                                _imgLzNum.transform.SetTransActive(true);
                            }), true, false);
                        }
                    }
                    string pathNum = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, wildCardNumber.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathNum, typeof(Sprite), ((obj) =>
                    {
                        _imgNormalNum.sprite = obj as Sprite;
                    }), true, false);
                    string pathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, wildCardColor.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathColor, typeof(Sprite), ((obj) =>
                    {
                        if (_imgNormalColorS != null)
                        {
                            _imgNormalColorS.sprite = obj as Sprite;        
                        }

                        if (_imgNormalColorL != null)
                        {
                            _imgNormalColorL.sprite = obj as Sprite;
                        }
                        // Scale is restored only in the suit callback, so the card stays hidden
                        // until this load completes.
                        _panel.localScale = Vector3.one;
                    }), false, false);
                }
                else
                {
                    // The suit index is the value divided by 13 and the rank index is the
                    // remainder. For example, 27 gives suit 2 and rank 1, which loads red_1.png
                    // and color_2.png.
                    int colurValue = serverNum / 13;
                    int paramValue = serverNum % 13;
                    _normalTrans.SetTransActive(true);
                    _jokerTrans.SetTransActive(false);
                    _imgLzNum.transform.SetTransActive(false);
                    
                    // Suit indices 0 and 2 take the red number set; 1 and 3 take the black set.
                    if (colurValue == 0 || 2 == colurValue)
                    {
                        string pathNormalColor = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, paramValue.ToString());
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathNormalColor, typeof(Sprite), ((obj) =>
                        {
                            if (_imgNormalNum != null)
                            {
                                _imgNormalNum.sprite = obj as Sprite;
                            }
                        }), false, false);
                    }
                    else
                    {
                        string pathNormalColor = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, paramValue.ToString());
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathNormalColor, typeof(Sprite), ((obj) =>
                        {
                            if (_imgNormalNum != null)
                            {
                                _imgNormalNum.sprite = obj as Sprite;
                            }   
                        }), false, false);
                    }
                    
                    string pathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, colurValue.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathColor, typeof(Sprite), ((obj) =>
                    {
                        if (_imgNormalColorS != null)
                        {
                            _imgNormalColorS.sprite = obj as Sprite;        
                        }

                        if (_imgNormalColorL != null)
                        {
                            _imgNormalColorL.sprite = obj as Sprite;
                        }
                        _panel.localScale = Vector3.one;
                    }), false, false);
                }
            }
        }

        public void SetDizhuShow(bool isShow)
        {
            _dizhu.SetActive(isShow);
        }
    }
}
