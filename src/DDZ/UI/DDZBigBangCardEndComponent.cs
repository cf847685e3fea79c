/*
 * Shows one end-of-game card from a server card number, with a back face, selection background,
 * landlord markers and a gray mask as child objects. Init caches those children by name under
 * Panel; Awake runs it, and the public setters that touch the panel run it again if the cache is
 * empty. SetCardInfoByServerNum picks the joker or rank-and-suit face and loads sprites through
 * ResourceMgr, keeping the panel at zero scale until the suit sprite arrives. Rotate and
 * Rotate2Back flip between back and front by squeezing the panel's X scale. While enabled, the
 * back sprite follows the decoration-changed event.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZBigBangCardEndComponent : MonoBehaviour
    {
        public int ServerNum => _serverNum;

        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";

        private int _serverNum = 0;

        /// <summary>
        /// Public, but Init replaces any assigned value with the child found as Panel/selectBg.
        /// </summary>
        public Transform _selectBg;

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
        private GameObject _anDizhu;

        protected void Awake()
        {
            Init();
        }

        public void Init()
        {
            // Every lookup is by child name and chained, so renaming a prefab node makes Init
            // throw. Front, Back, selectBg, Dizhu, AnDizhu and Gray are direct children of Panel;
            // Normal and Joker sit under Front.
            Transform panel = transform.Find("Panel");
            Transform front = panel.Find("Front");
            Transform normalTrans = front.Find("Normal");
            Transform backTrans = panel.Find("Back");
            Transform selectBg = panel.Find("selectBg");
            GameObject dizhu = panel.Find("Dizhu").gameObject;
            GameObject anDizhu = panel.Find("AnDizhu").gameObject;
            GameObject gray = panel.Find("Gray").gameObject;

            _panel = panel;
            _front = front;
            _back = backTrans;
            _selectBg = selectBg;
            _dizhu = dizhu;
            _anDizhu = anDizhu;
            _gray = gray;

            _normalTrans = normalTrans;
            _imgNormalNum = normalTrans.Find("CardNum").gameObject.GetComponent<Image>();
            _imgNormalColor = normalTrans.Find("Color").gameObject.GetComponent<Image>();

            Transform jokerTrans = front.Find("Joker");
            _jokerTrans = jokerTrans;
            _imgJokerBig = jokerTrans.Find("JokerBig").gameObject.GetComponent<Image>();
            _imgJokerSmall = jokerTrans.Find("JokerSmall").gameObject.GetComponent<Image>();
        }

        void OnDestroy()
        {
        }

        private void OnEnable()
        {
            // The back is refreshed on enable because the decoration event is not listened to
            // while the card is disabled, so a change made meanwhile would otherwise be missed.
            UpdateMyDecoration();
            OnAddListener();
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(GlobalEventID.EVENT_MY_DECORATION_CHANGED, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(GlobalEventID.EVENT_MY_DECORATION_CHANGED, UpdateMyDecoration);
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        private void UpdateCardBack()
        {
            // Returns without change when _back has not been cached yet.
            if (transform == null || _back == null)
            {
                return;
            }

            var bgImage = _back.GetComponent<Image>();
            if (bgImage != null)
            {
                // TableManager fills in the back image; this component keeps no back sprite of its
                // own.
                MonoSingleton<TableManager>.Instance.ChangeCardBg(bgImage, true);
            }
        }

        /// <summary>
        /// With doRotate the back is shown first and Rotate flips it to the face; without it the
        /// back ends hidden. Front is forced visible here because ShowBack hides it.
        /// </summary>
        public void SetCardInfoByServerNum(int serverNum, bool doRotate = false)
        {
            if (_panel == null)
            {
                Init();
            }

            _front.gameObject.SetActiveEx(true);
            // The panel stays invisible until the face is ready: jokers restore the scale at once,
            // normal cards only inside the suit-sprite callback.
            _panel.localScale = Vector3.zero; // 先设置成不显示，动画
            _serverNum = serverNum;
            bool isJoker = GameCommon.IsJoker(serverNum);
            _normalTrans.SetTransActive(!isJoker);
            _jokerTrans.SetTransActive(isJoker);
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

            // Example: 27 gives suit 2 and rank 1, so red_1.png and color_2.png are loaded. The
            // rank sprite is red for suits 0 and 2 and black for any other suit.
            int colorindex = serverNum / 13;
            int numindex = serverNum % 13;
            _normalTrans.SetTransActive(true);
            _jokerTrans.SetTransActive(false);

            if (colorindex == 0 || colorindex == 2) // 红色
            {
                string path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, numindex.ToString());

                // The rank and suit loads are independent, so the rank sprite may land before or
                // after the panel is shown.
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
            // Only this callback restores the scale and applies doRotate; a null result still
            // shows the panel but leaves the previous suit image.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(presGgstr, typeof(Sprite), (obj) =>
            {
                if (_imgNormalColor != null && obj != null)
                {
                    _imgNormalColor.sprite = obj as Sprite;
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
            // DOKill stops earlier panel tweens so two scale tweens do not run at once. The panel
            // narrows to half width in 0.2 s, the back is hidden at that point, then it widens to
            // full in 0.3 s.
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
            // Mirror of Rotate: acts only while the back is hidden, narrows to 0.2 of the width,
            // shows the back, then widens again.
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

        public void ShowSelectBg(bool state) // 显示牌背景
        {
            if (_panel == null)
            {
                Init();
            }

            _selectBg.gameObject.SetActive(state);
        }

        public void ShowBack()
        {
            if (_panel == null)
            {
                Init();
            }

            // Also hides the gray mask and the whole front; only SetCardInfoByServerNum makes
            // Front visible again.
            _back.gameObject.SetActive(true);
            _gray.gameObject.SetActive(false);
            _front.gameObject.SetActiveEx(false);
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
        /// SetDizhuShow, SetAnDizhuShow and SetGrayShow do not call Init, so they need Awake or a
        /// lazy Init to have run first.
        /// </summary>
        public void SetDizhuShow(bool isShow)
        {
            _dizhu.SetActive(isShow);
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
            // Reads the mask's own active flag, not whether it is visible in the hierarchy.
            return _gray.activeSelf;
        }
    }
}
