/*
 * Shows one end-of-game card face from a server card number, with extra markers used when hinting
 * played card patterns. Init caches children by name; Back and Gray sit under Front, so hiding
 * Front hides them too. SetCardInfoByServerNum resets every marker, then shows a joker or loads
 * rank and suit sprites through ResourceMgr, keeping the panel at zero scale until the suit sprite
 * comes back. ColorS and ColorL always receive the same suit sprite. The tag methods change only
 * marker visibility and are undone by the next SetCardInfoByServerNum call.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZGuanEggCardEndComponent : MonoBehaviour
    {
        /// <summary>
        /// Last number passed to SetCardInfoByServerNum; 0 until then.
        /// </summary>
        public int ServerNum => _serverNum;

        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";

        private int _serverNum = 0;

        private Transform _normalTrans;
        private Image _imgNormalNum;
        private Image _imgNormalColorS;
        private Image _imgNormalColorL;

        private Transform _jokerTrans;
        private Image _imgJokerBig;
        private Image _imgJokerSmall;

        private Transform _panel;
        private Transform _back;
        private Transform _front;
        private GameObject _gray;

        //构建牌型资源使用
        private GameObject _peiColorBig;
        private GameObject _peiColorSmall;
        private GameObject _jiTag;

        protected void Awake()
        {
            Init();
        }

        public void Init()
        {
            // Lookups are by child name and chained, so a renamed prefab node makes Init throw.
            // Back and Gray are looked up under Front rather than Panel.
            Transform panel = transform.Find("Panel");
            Transform front = panel.Find("Front");
            Transform normalTrans = front.Find("Normal");
            Transform backTrans = front.Find("Back");
            GameObject gray = front.Find("Gray").gameObject;

            _panel = panel;
            _front = front;
            _back = backTrans;
            _gray = gray;

            _normalTrans = normalTrans;
            _imgNormalNum = normalTrans.Find("CardNum").gameObject.GetComponent<Image>();
            _imgNormalColorS = normalTrans.Find("ColorS").GetComponent<Image>();
            _imgNormalColorL = normalTrans.Find("ColorL").GetComponent<Image>();
            _peiColorBig = normalTrans.Find("PeiB").gameObject;
            _peiColorSmall = normalTrans.Find("PeiS").gameObject;
            _jiTag = normalTrans.Find("jiTag").gameObject;

            Transform jokerTrans = front.Find("Joker");
            _jokerTrans = jokerTrans;
            _imgJokerBig = jokerTrans.Find("JokerBig").gameObject.GetComponent<Image>();
            _imgJokerSmall = jokerTrans.Find("JokerSmall").gameObject.GetComponent<Image>();
        }

        /// <summary>
        /// Shows the face for serverNum and, with doRotate, flips from the back to it; without
        /// doRotate the back ends hidden. 52 and 53 are the small and big joker; other numbers
        /// become suit = serverNum / 13 and rank = serverNum % 13.
        /// </summary>
        public void SetCardInfoByServerNum(int serverNum, bool doRotate = false)
        {
            if (_panel == null)
            {
                Init();
            }

            _panel.localScale = Vector3.zero; // 先设置成不显示，动画
            _serverNum = serverNum;
            bool isJoker = GameCommon.IsJoker(serverNum);
            _normalTrans.SetTransActive(!isJoker);
            _jokerTrans.SetTransActive(isJoker);
            // Each call clears the ji tag and puts the suit images back over the pei markers, so
            // tags from a previous card never carry over.
            _jiTag.SetActiveEx(false);
            _imgNormalColorS.gameObject.SetActiveEx(true);
            _imgNormalColorL.gameObject.SetActiveEx(true);
            _peiColorBig.SetActiveEx(false);
            _peiColorSmall.SetActiveEx(false);
            if (isJoker) // 大小王
            {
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

                return;
            }

            // Example: 40 gives suit 3 and rank 1, so black_1.png and color_3.png are loaded.
            int colorindex = serverNum / 13;
            int numindex = serverNum % 13;
            _normalTrans.SetTransActive(true);
            _jokerTrans.SetTransActive(false);

            // Suits 0 and 2 take red rank sprites, any other suit black.
            if (colorindex == 0 || colorindex == 2) // 红色
            {
                string path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, numindex.ToString());

                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalNum != null && obj != null)
                    {
                        _imgNormalNum.sprite = obj as Sprite;
                    }
                });
            }
            else // 黑色
            {
                string path = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, numindex.ToString());

                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalNum != null && obj != null)
                    {
                        _imgNormalNum.sprite = obj as Sprite;
                    }
                });
            }

            string presGgstr = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorindex.ToString());
            // Only this callback restores the scale and applies doRotate, so the card stays
            // invisible until the suit sprite load reports back.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(presGgstr, typeof(Sprite), (obj) =>
            {
                // Unity's overloaded == makes a destroyed component compare equal to null, so a
                // load that finishes after destruction is ignored.
                if (this == null)
                {
                    return;
                }

                // Both suit images take the loaded sprite; a null result clears them.
                if (_imgNormalColorS.sprite != obj as Sprite)
                {
                    _imgNormalColorS.sprite = obj as Sprite;
                }

                if (_imgNormalColorL.sprite != obj as Sprite)
                {
                    _imgNormalColorL.sprite = obj as Sprite;
                }

                if (_panel != null)
                {
                    _panel.localScale = Vector3.one;// 重新设置成正常大小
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

        /// <summary>
        /// 翻牌动画
        /// </summary>
        public void Rotate()
        {
            // Acts only while the back is showing. DOKill stops earlier panel tweens, then the
            // panel narrows to half width in 0.2 s, the back is hidden at that point, and it
            // widens to full in 0.3 s.
            if (_back.gameObject.activeSelf) // 只对背面翻到正面进行特效处理
            {
                _panel.DOKill();

                _panel.DOScaleX(0.5f, 0.2f).onComplete = () =>
                {
                    _back.gameObject.SetActive(false);
                    _panel.DOScaleX(1, 0.3f);
                };
            }
        }

        /// <summary>
        /// 翻到背面
        /// </summary>
        public void Rotate2Back()
        {
            // Mirror of Rotate for a hidden back: narrows to 0.2 of the width, shows the back,
            // then widens again.
            if (_back.gameObject.activeSelf == false)
            {
                _panel.DOKill();

                _panel.DOScaleX(0.2f, 0.2f).onComplete = () =>
                {
                    _back.gameObject.SetActive(true);
                    _panel.DOScaleX(1, 0.3f);
                };
            }
        }

        public void ShowBack()
        {
            if (_panel == null)
            {
                Init();
            }

            // Hides the gray mask too; Front stays active because Back is inside it.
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

        /// <summary>
        /// Does not call Init, so it relies on Awake having run.
        /// </summary>
        public void SetGrayShow(bool isShow)
        {
            _gray.SetActive(isShow);
        }

        public bool IsGrayShow()
        {
            // Reads the mask's own active flag, not its visibility in the hierarchy.
            return _gray.activeSelf;
        }

        //出牌牌型提示 配牌标志用
        public void ShowOutCardPeiPaiTag()
        {
            // The suit images are swapped for the PeiB/PeiS markers. SetCardInfoByServerNum turns
            // the suit images back on.
            _imgNormalColorS.gameObject.SetActiveEx(false);
            _imgNormalColorL.gameObject.SetActiveEx(false);
            _peiColorBig.SetActiveEx(true);
            _peiColorSmall.SetActiveEx(true);
        }

        //出牌牌型提示 集牌标志用
        public void ShowOutCardJiTag()
        {
            // Stays on until the next SetCardInfoByServerNum call hides it.
            _jiTag.SetActiveEx(true);
        }
    }
}
