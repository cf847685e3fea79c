/*
 * Shows one card from an integer server value, using IsJoker to choose between the joker layout
 * and the rank-and-suit layout. For normal cards it splits the value by 13 into suit and rank. It
 * then loads the red or black rank sprite and the suit sprite through ResourceMgr, keeping the
 * panel at zero scale until the suit sprite arrives. Init is called from Awake and must run before
 * SetCardInfoByServerNum, which does not call it itself. When a flip is requested, the Back object
 * is hidden halfway through a squash of the panel's X scale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ErDouCardEndComponent:MonoBehaviour
    {
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";
        private int _serverNum;
        public int ServerNum => _serverNum;
        
        private Transform _normalTrans;
        private Image _imgNormalNum;
        private Image _imgNormalColor;

        private Transform _jokerTrans;
        private Image _imgJokerBig;
        private Image _imgJokerSmall;

        private Transform _panel;
        private Transform _back;
        private Transform _front;
        private GameObject _gray;

        private GameObject _dizhu;
        
        protected void Awake()
        {
            Init();
        }
        /// <summary>
        /// Children are found by exact name, so a renamed child in the prefab makes a chained
        /// access throw.
        /// </summary>
        public void Init()
        {
            Transform panel = transform.Find("Panel");
            var front = panel.Find("Front");
            var normal = front.Find("Normal");
            var back = panel.Find("Back");
            var dizhu = panel.Find("Dizhu").gameObject;
            var gray = panel.Find("Gray").gameObject;

            _panel = panel;
            _front = front;
            _back = back;
            _dizhu = dizhu;
            
            _gray = gray;
            _normalTrans = normal;
            _imgNormalNum = normal.Find("CardNum").gameObject.GetComponent<Image>();
            _imgNormalColor = normal.Find("Color").gameObject.GetComponent<Image>();
            
            var jokerTrans = front.Find("Joker");
            _jokerTrans = jokerTrans;
            _imgJokerBig = jokerTrans.Find("JokerBig").gameObject.GetComponent<Image>();
            _imgJokerSmall = jokerTrans.Find("JokerSmall").gameObject.GetComponent<Image>();
        }
        //设置牌信息(服务器牌值)
        public void SetCardInfoByServerNum(int serverNum, bool doRotate=false)
        {
            // Zero scale hides the card until it is ready. Jokers 52 and 53 restore it at once;
            // normal cards restore it in the suit sprite callback.
            _panel.localScale = Vector3.zero;
            _serverNum = serverNum;
            
            // The Normal and Joker children are toggled opposite each other from this single test.
            bool isJoker = GameCommon.IsJoker(serverNum);
            _normalTrans.SetTransActive(!isJoker);
            _jokerTrans.SetTransActive(isJoker);

            if (isJoker)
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
                // Back is visible only when a flip is requested; Rotate hides it at the midpoint.
                _back.gameObject.SetActive(doRotate);
                if (doRotate)
                    Rotate();
            }
            else
            {
                //普通牌
                int suit = serverNum / 13;
                // Example: 40 gives suit 3, rank 1, so black_1.png and color_3.png are loaded.
                int rank = serverNum % 13;

                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);

                // Suits 0 and 2 take the red rank sprites; every other suit takes the black ones.
                if (suit == 0 || 2 == suit)
                {
                    string path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, rank.ToString());

                    ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), obj =>
                    {
                        // Guards against a destroyed image or a failed load.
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
                string pathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, suit.ToString());
                ResourceMgr.Instance.LoadAsync(pathColor, typeof(Sprite), obj =>
                {
                    if (_imgNormalColor != null && obj != null)
                        _imgNormalColor.sprite = obj as Sprite;
                    // The card becomes visible only here, once the suit sprite has loaded; the
                    // rank sprite load completes independently.
                    if ( _panel != null )
                        _panel.localScale = Vector3.one;
                    if (_back != null)
                        _back.gameObject.SetActive(doRotate);
                    if (doRotate)
                        Rotate();
                }, false);
            }
        }

        //翻牌动画
        private void Rotate()
        {
            // Does nothing unless the back is showing.
            if (_back.gameObject.activeSelf)
            {
                _panel.DOKill();
                // Shrinks to half width in 0.2 s, hides the back at the midpoint, then returns to
                // full width in 0.3 s.
                _panel.DOScaleX(0.5f, 0.2f).onComplete += () =>
                {
                    _back.gameObject.SetActive(false);
                    _panel.DOScaleX(1.0f, 0.3f);
                };
            }
        }
        //显示牌背面
        public void ShowBack()
        {
            _back.gameObject.SetActive(true);
            // Showing the back also clears the gray overlay.
            _gray.gameObject.SetActive(false);
        }
        
        // 设置是否地主
        public void SetDizhuShow(bool isShow)
        {
            _dizhu.SetActive(isShow);
        }
        
        public void SetGrayShow(bool isShow)
        {
            _gray.SetActive(isShow);
        }
    }
}
