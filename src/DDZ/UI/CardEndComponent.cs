/*
 * Renders one card face from a server card number. Awake calls Init, which caches the Panel,
 * Normal and Joker branches and their images by child path. SetCardInfoByServerNum then shows
 * either the joker branch or the normal branch, and for a normal card it loads the number and
 * color sprites asynchronously. The panel is scaled to zero at the start of each call and set back
 * to one only once the card can be shown, so a normal card stays hidden until its color sprite
 * arrives.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
    public class CardEndComponent : MonoBehaviour {
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";

        /// <summary>
        /// Last number passed to SetCardInfoByServerNum and exposed through ServerNum. It is stored
        /// before any sprite has loaded.
        /// </summary>
        private int _serverNum;
        private Transform _normalTrans;
        private Image _imgNormalNum;
        private Image _imgNormalColor;
        private Transform _jokerTrans;
        private Image _imgJokerBig;
        private Image _imgJokerSmall;
        private Transform _panel;

        public int ServerNum => _serverNum;

        protected void Awake()
        {
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Each lookup here expects the prefab to hold Panel/Front/Normal and Panel/Front/Joker
            // with these child names. A missing node makes Find return null, and the next call on
            // it throws.
            var panel = transform.Find("Panel");
            var front = panel.Find("Front");

            var normalTrans = front.Find("Normal");
            _panel = panel;
            _normalTrans = normalTrans;
            _imgNormalNum = normalTrans.Find("CardNum").gameObject.GetComponent<Image>();
            _imgNormalColor = normalTrans.Find("Color").gameObject.GetComponent<Image>();

            var jokerTrans = front.Find("Joker");
            _jokerTrans = jokerTrans;
            _imgJokerBig = jokerTrans.Find("JokerBig").gameObject.GetComponent<Image>();
            _imgJokerSmall = jokerTrans.Find("JokerSmall").gameObject.GetComponent<Image>();
        }

        /// <summary>
        /// 设置显示的牌
        /// </summary>
        public void SetCardInfoByServerNum(int serverNum)
        {
            // Hidden first, so the previous card's face does not show while this one is being set
            // up.
            _panel.localScale = Vector3.zero;
            _serverNum = serverNum;

            bool isJoker = GameCommon.IsJoker(serverNum);

            _normalTrans.SetTransActive(!isJoker);
            _jokerTrans.SetTransActive(isJoker);

            if (isJoker)
            {
                // Only 52 and 53 are handled: 52 shows the JokerSmall image and 53 shows the
                // JokerBig image. Any other number that IsJoker accepts leaves the normal branch
                // hidden and the panel at scale zero.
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

                return;
            }

            // Non-joker numbers split into a color index and a rank from 0 to 12. For example, 27
            // gives color 2 and rank 1, so red_1.png and color_2.png are loaded.
            int color = serverNum / 13;
            int rank = serverNum % 13;
            _normalTrans.SetTransActive(true);
            _jokerTrans.SetTransActive(false);
            // Color indexes 0 and 2 take the red number sprite; every other index takes the black
            // one.
            if (color == 0 || 2 == color)
            {
                string pathByNum = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, rank.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathByNum, typeof(Sprite), (obj) =>
                {
                    // Unity's overloaded equality makes a destroyed image compare as null, so a
                    // load that finishes after the image is gone changes nothing.
                    if (_imgNormalNum != null)
                    {
                        _imgNormalNum.sprite = obj as Sprite;
                    }

                }, false, false);
            }
            else
            {
                string pathByNum = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, rank.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathByNum, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalNum != null)
                    {
                        _imgNormalNum.sprite = obj as Sprite;
                    }

                }, false, false);
            }

            string pathByColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, color.ToString());
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathByColor, typeof(Sprite), (obj) =>
            {
                if (_imgNormalColor != null)
                {
                    _imgNormalColor.sprite = obj as Sprite;
                }
                // The panel becomes visible only in this callback, so a normal card appears once
                // its color sprite has loaded, whether or not the number sprite has arrived.
                _panel.localScale = Vector3.one;
            }, false, false);
        }
    }
}
