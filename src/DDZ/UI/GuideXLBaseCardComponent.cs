/*
 * Drives one card's display. Init caches the child transforms under Panel. SetCardInfoByServerNum
 * turns a server card number into joker art, or into suit and rank sprites loaded asynchronously,
 * with 52 and 53 taken as the small and big joker. A flip squashes the panel's X scale, swaps back
 * and front visibility, then springs Y slightly past 1 before settling. Rotate uses the flip to
 * reveal the face and ShowBack to cover it. GameOverLiang shrinks and moves the bao mark, number
 * and suit images into a compact layout.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class GuideXLBaseCardComponent : MonoBehaviour
    {
        public bool isRotate = true;
        public GuideXLBaseOperator Operator;

        /// <summary>
        /// -1 means no card has been assigned yet. SetNumber stores a number without touching any
        /// visuals.
        /// </summary>
        private int _serverNum = -1;
        public int ServerNum => _serverNum;
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";  //图标
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";  //图标
        private const string PATH_NORMAL_CARD_RES_COLOR = PATH_NORMAL_CARD + "color_{0}.png";       //花色1
        private Transform _normalTrans;
        private Image _imgNormalNum;
        private Image _imgNormalColor1;    //大花色图片
        private Image _imgNormalColor2;    //小花色图片

        private Transform _jokerTrans;
        private Image _imgJokerBig;
        private Image _imgJokerSmall;

        protected Transform _panel;

		private GameObject _back;
        private Transform _front;
        private GameObject _gray;

        private Transform _bao;

        /// <summary>
        /// Public methods also call Init while _panel is still null. This covers calls made before
        /// Awake, such as on an inactive object.
        /// </summary>
        protected void Awake()
        {
            Init();
        }


        /// <summary>
        /// Looks up the children by fixed paths: Panel/Front/Normal, Panel/Back, Panel/Gray and
        /// Front/Joker. The method is virtual, so subclasses can extend the lookup.
        /// </summary>
        public virtual void Init()
        {
            _panel = transform.Find("Panel");

            _front = _panel.Find("Front");
            _normalTrans = _front.Find("Normal");
			_back = _panel.Find("Back").gameObject;
			_gray = _panel.Find("Gray").gameObject;

            _imgNormalNum = _normalTrans.Find("CardNum").gameObject.GetComponent<Image>();
            _imgNormalColor1 = _normalTrans.Find("ColorS").gameObject.GetComponent<Image>();
            _imgNormalColor2 = _normalTrans.Find("ColorM").gameObject.GetComponent<Image>();

            _jokerTrans = _front.Find("Joker");
            _imgJokerBig = _jokerTrans.Find("JokerBig").gameObject.GetComponent<Image>();
            _imgJokerSmall = _jokerTrans.Find("JokerSmall").gameObject.GetComponent<Image>();
            // Bao sits under Normal. SetCardInfoByServerNum checks it for null before scaling it.
            _bao = _normalTrans.Find("Bao");
        }

        public void SetNumber(int serverNum)
        {
            _serverNum = serverNum;
        }

        public void SetCardInfoByServerNum(int serverNum, bool doRotate = false)
        {
            if (_panel == null)
            {
                Init();
            }

            // The front is reactivated on every call, so a card hidden by ShowBack shows its face
            // again.
            GameObjectEx.SetActiveEx(_front.gameObject, true);
            _serverNum = serverNum;
            bool isJoker = GameCommon.IsJoker(serverNum);
            _normalTrans.SetTransActive(!isJoker);
            _jokerTrans.SetTransActive(isJoker);
            if (isJoker)
            {
                // On jokers the bao mark is hidden by scaling it to zero, not by deactivating it.
                if(_bao)
                    _bao.localScale = Vector3.zero;
                LoadJoker(serverNum);
                if (serverNum == 52)
                {
                    GameObjectEx.SetActiveEx(_imgJokerBig.gameObject, false);
                    GameObjectEx.SetActiveEx(_imgJokerSmall.gameObject, true);
                    _panel.localScale = Vector3.one;
                }
                else if (serverNum == 53)
                {
                    GameObjectEx.SetActiveEx(_imgJokerBig.gameObject, true);
                    GameObjectEx.SetActiveEx(_imgJokerSmall.gameObject, false);
                    _panel.localScale = Vector3.one;
                }

                // The back stays visible only when a flip is requested, and Rotate then animates
                // it away. With doRotate false the face shows at once.
                GameObjectEx.SetActiveEx(_back, doRotate);
                if (doRotate)
                {
                    Rotate();
                }
            }
            else
            {
                // Example: serverNum 27 gives colorType 2 and rank 1, so the card loads red_1.png
                // and color_2.png.
                int colorType = serverNum / 13;
                int rank = serverNum % 13;
                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);
                if (_bao != null)
                {
                    // The mark shows at 1.2 scale when the manager flags this rank as bao, and
                    // otherwise collapses to zero. GameOverLiang later reads this scale to decide
                    // whether to shrink it.
                    _bao.localScale = MonoSingleton<GuideXLManager>.Instance.isBaoCard(rank)
                        ? new Vector3(1.2f, 1.2f, 1.2f)
                        : Vector3.zero;
                }
                string path;
                // Suits 0 and 2 use the red number sprites. Every other suit uses black.
                if (colorType == 0 || 2 == colorType)
                {
                    // 红色
                    path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, rank.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), obj =>
                    {
                        // The loaded object and the image are checked when the callback runs, so a
                        // failed load leaves the current sprite in place.
                        if (_imgNormalNum != null && obj != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    });
                }
                else
                {
                    // 黑色
                    path = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, rank.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), obj =>
                    {
                        if (_imgNormalNum != null && obj != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    });
                }

                // The same suit sprite goes to both the large and the small suit images.
                path = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorType.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), obj =>
                {
                    // 大
                    if (_imgNormalColor1 != null && obj != null)
                    {
                        _imgNormalColor1.sprite = obj as Sprite;
                    }

                    // 小
                    if (_imgNormalColor2 != null && obj != null)
                    {
                        _imgNormalColor2.sprite = obj as Sprite;
                    }

                    // The scale reset, back visibility and optional flip run inside this callback.
                    // For normal cards the flip therefore waits for the suit sprite to load, while
                    // jokers flip immediately.
                    if (_panel != null)
                    {
                        _panel.localScale = Vector3.one;
                    }

                    if (_back != null)
                    {
                        GameObjectEx.SetActiveEx(_back, doRotate);
                    }

                    if (doRotate)
                    {
                        Rotate();
                    }
                });
            }
        }

        public void Rotate()
        {
            if (_panel == null)
            {
                Init();
            }

            // Flips only while the back is showing. Otherwise the call does nothing.
            if (_back.activeSelf)
            {
                // Kills existing tweens on _panel first, so a flip or ShowBack tween still running
                // does not compete with these scale tweens.
                DG.Tweening.ShortcutExtensions.DOKill(_panel, false);
                // The first half tweens the scale to X 0.5 and Y 0.94 over 0.1s. Then the back
                // hides, Y goes to 1.02 and settles at 1 in 0.05s, while X returns to 1 over
                // 0.15s.
                _panel.DOScale(new Vector3(0.5f, 0.94f, 1f), 0.1f).onComplete += () =>
                {
                    GameObjectEx.SetActiveEx(_back, false);
                    _panel.DOScaleY(1.02f, 0.1f).OnComplete(() => { _panel.DOScaleY(1f, 0.05f); });
                    _panel.DOScaleX(1f, 0.15f);
                };
            }
        }


        public void SetActive(bool active)
        {
            GameObjectEx.SetActiveEx(gameObject, active);
        }

        /// <summary>
        /// 展示牌背 
        /// </summary>
        public void ShowBack(bool hasAni = false)
        {
            if (_panel == null)
            {
                Init();
            }

            // Activates the card object if it is hidden, so the visibility changes and tweens
            // below take effect.
            if (!gameObject.activeSelf)
            {
                GameObjectEx.SetActiveEx(gameObject, true);
            }

            if (hasAni)
            {
                // After a 1s delay this runs the same squash and overshoot as Rotate, but turns
                // the back on and the front off. The gray overlay is left as it is, unlike in the
                // instant path.
                var seq = DOTween.Sequence();
                DG.Tweening.ShortcutExtensions.DOKill(_panel, false);
                seq.AppendInterval(1f);
                seq.Append(_panel.DOScale(new Vector3(0.5f, 0.94f, 1f), 0.1f));
                seq.AppendCallback(() =>
                {
                    GameObjectEx.SetActiveEx(_back, true);
                    _panel.DOScaleY(1.02f, 0.1f).OnComplete(() => { _panel.DOScaleY(1f, 0.05f); });
                    _panel.DOScaleX(1f, 0.15f);
                    GameObjectEx.SetActiveEx(_front.gameObject, false);
                });
            }
            else
            {
                // The instant path also hides the gray overlay.
                GameObjectEx.SetActiveEx(_back, true);
                GameObjectEx.SetActiveEx(_gray.gameObject, false);
                GameObjectEx.SetActiveEx(_front.gameObject, false);
            }
        }

        public void SetGrayShow(bool isShow)
        {
            GameObjectEx.SetActiveEx(_gray, isShow);
        }

        public bool IsGrayShow()
        {
            // Reports the overlay's own active flag, not whether it is visible in the hierarchy.
            return _gray.activeSelf;
        }

        public void SetPanelActive(bool isActive)
        {
            if (isActive)
            {
                GameObjectEx.SetActiveEx(_panel.gameObject, true);
            }
            else
            {
                GameObjectEx.SetActiveEx(_panel.gameObject, false);
            }
        }

        /// <summary>
        /// 52 targets the small joker image, and any other number targets the big one. A path such
        /// as joker_53_flower.png is built only in hundred-flowers play mode. In other modes the
        /// image keeps its current sprite.
        /// </summary>
        public void LoadJoker(int num)
        {
            Image image;
            string name = "";
            if (num == 52)
            {
                image = _imgJokerSmall;
            }
            else
            {
                image = _imgJokerBig;
            }

            if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                name = $"UI/Atlas/table_base/card/joker_{num}_flower.png";
            }

            if (string.IsNullOrEmpty(name))
                return;
            GameCommon.LoadImage(image, name);
        }

        public void GameOverLiang()
        {
            GameObjectEx.SetActiveEx( _imgNormalColor2.gameObject, false);
            // Only an enlarged bao mark (scale 1.2) shrinks to 0.5. A hidden one stays at zero
            // scale even after its position and size change.
            if (_bao.localScale.x > 1)
                _bao.localScale = new Vector3(0.5f, 0.5f, 1f);
            _bao.localPosition = new Vector3(-10.8f, 27.5f, 0f);
            var rt = _bao.GetComponent<RectTransform>();
            rt.SetSizeDeltaWidth(37);
            rt.SetSizeDeltaHeight(37);
            
            // The number and large suit images are moved and scaled down only on non-joker cards,
            // while the small suit image is hidden on every card.
            if (!GameCommon.IsJoker( _serverNum))
            {
                _imgNormalNum.rectTransform.localPosition = new Vector3(-12f , 22.4f, 0f);

                _imgNormalNum.rectTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
                 
                _imgNormalColor1.rectTransform.localPosition = new Vector3(-8.7f, -17.8f, 0f);
                _imgNormalColor1.rectTransform.localScale = new Vector3(0.25f, 0.25f, 1f);
            }
        }
    }
}
