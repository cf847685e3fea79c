/*
 * Displays one playing card: Init caches the Panel/Front/Back/Gray child hierarchy,
 * SetCardInfoByServerNum turns a server card number into a rank and suit face or a joker face with
 * sprites loaded asynchronously, and Rotate and ShowBack animate a flip by squeezing and restoring
 * the panel's scale with DOTween. While the object is enabled, the card back image is refreshed
 * from TableManager on enable and each time event 4206 fires. Several public methods run Init
 * themselves when _panel is still null, so they work before Awake has run. GameOverLiang later
 * shrinks an already drawn face into a compact layout, reading the number stored by the last setup
 * call.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class XLBaseCardComponent : MonoBehaviour
    {
        public XLBaseOperator Operator;

        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";

        private Transform _normalTrans;
        private Image _imgNormalNum;
        private Image _imgNormalColor1;
        private Image _imgNormalColor2;

        private Transform _jokerTrans;
        private Image _imgJokerBig;
        private Image _imgJokerSmall;

        protected Transform _panel;
        private GameObject _back;
        private Transform _front;
        private GameObject _gray;
        /// <summary>
        /// Holds -1 until SetNumber or SetCardInfoByServerNum stores a card number.
        /// </summary>
        private int _serverNum = -1;
        public int ServerNum
        {
            get { return _serverNum; }
        }

        public bool isRotate = true;

        /// <summary>
        /// Optional marker under Normal; callers check it for null, and its scale hides it (zero)
        /// or shows it enlarged.
        /// </summary>
        private Transform _bao;

        protected void Awake()
        {
            Init();
        }

        /// <summary>
        /// Every Find result is dereferenced at once, so a prefab missing Panel, Front, Normal,
        /// Joker or their listed children throws a NullReferenceException here; only Bao may be
        /// absent.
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
            
            _bao = _normalTrans.Find("Bao");
        }

        /// <summary>
        /// Registering here and unregistering in OnDisable keeps exactly one handler for event 4206
        /// per enable cycle, so disabled cards do not react to it.
        /// </summary>
        protected virtual void OnEnable()
        {
            UpdateMyDecoration();
            OnAddListener();
        }

        protected virtual void OnDisable()
        {
            OnRemoveListener();
        }

        protected virtual void OnDestroy()
        {
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// Skips quietly when Init has not found the Back child yet; the actual sprite choice is
        /// left to TableManager.ChangeCardBg.
        /// </summary>
        public void UpdateCardBack()
        {
            if (this.transform == null || _back == null)
            {
                return;
            }
            Image image = _back.GetComponent<Image>();
            if (image != null)
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(image, true);
            }
        }

        /// <summary>
        /// Stores the number only; no sprite or layout changes, unlike SetCardInfoByServerNum.
        /// </summary>
        public void SetNumber(int serverNum)
        {
            _serverNum = serverNum;
        }

        /// <summary>
        /// Numbers 52 and 53 pick the small and big joker images; for other numbers color is the
        /// quotient and rank the remainder of division by 13.
        /// </summary>
        public void SetCardInfoByServerNum(int serverNum, bool doRotate = false)
        {
            if (_panel == null)
            {
                Init();
            }
            _front.gameObject.SetActiveEx(true);
            _serverNum = serverNum;
            bool isJoker = GameCommon.IsJoker(serverNum);
            _normalTrans.SetTransActive(!isJoker);
            _jokerTrans.SetTransActive(isJoker);
            if (isJoker)
            {
                if (_bao != null)
                {
                    _bao.localScale = Vector3.zero;
                }
                LoadJoker(serverNum);
                // Only the image matching the number stays visible; LoadJoker has already written
                // into that same image.
                if (serverNum == 52)
                {
                    _imgJokerBig.gameObject.SetActiveEx(false);
                    _imgJokerSmall.gameObject.SetActiveEx(true);
                    _panel.localScale = Vector3.one;
                }
                else if (serverNum == 53)
                {
                    _imgJokerBig.gameObject.SetActiveEx(true);
                    _imgJokerSmall.gameObject.SetActiveEx(false);
                    _panel.localScale = Vector3.one;
                }
                // For jokers the back visibility and flip happen right away, because LoadJoker
                // does not wait for an async callback.
                _back.SetActiveEx(doRotate);
                if (doRotate)
                {
                    Rotate();
                    return;
                }
            }
            else
            {
                // Example: serverNum 27 gives color 2 and rank 1, so the red rank sprite red_1 and
                // the suit sprite color_2 are loaded.
                int color = serverNum / 13;
                int rank = serverNum % 13;

                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);

                if (_bao != null)
                {
                    // XLManager decides from the rank alone; a marked card shows the marker at 1.2
                    // scale, otherwise scale zero hides it, as it does for jokers.
                    _bao.localScale = MonoSingleton<XLManager>.Instance.isBaoCard(rank) ? new Vector3(1.2f, 1.2f, 1.2f) : Vector3.zero;
                }

                string path;
                // Colors 0 and 2 use the red rank sprite and any other color the black one, so a
                // rank sprite exists in both sets.
                if (color == 0 || 2 == color)
                {
                    path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, rank.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite),
                        (obj) =>
                        {
                            if (_imgNormalNum != null && obj != null)
                            {
                                _imgNormalNum.sprite = obj as Sprite;
                            }
                        });
                }
                else
                {
                    path = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, rank.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite),
                        (obj) =>
                        {
                            if (_imgNormalNum != null && obj != null)
                            {
                                _imgNormalNum.sprite = obj as Sprite;
                            }
                        });
                }
                // The same suit sprite fills both the small and the large suit image. The back and
                // flip wait for this load, so a normal card only turns once its suit sprite has
                // arrived, while the rank sprite may land before or after.
                path = string.Format(PATH_NORMAL_CARD_RES_COLOR, color);
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite),
                    (obj) =>
                    {
                        if (_imgNormalColor1 != null && obj != null)
                        {
                            _imgNormalColor1.sprite = obj as Sprite;
                        }
                        if (_imgNormalColor2 != null && obj != null)
                        {
                            _imgNormalColor2.sprite = obj as Sprite;
                        }
                        //有闪动的问题放在加载成功之后设置为0/1
                        if (_panel != null)
                        {
                            _panel.localScale = Vector3.one;
                        }
                        if (_back != null)
                        {
                            _back.SetActiveEx(doRotate);
                        }
                        if (doRotate)
                        {
                            Rotate();
                        }
                    });
            }
        }

        /// <summary>
        /// Flips only when the back is showing: the panel narrows to 0.5 width over 0.1s, the back
        /// is hidden at that midpoint, then height overshoots to 1.02 and settles at 1 while width
        /// returns to 1 over 0.15s, about 0.25s in all.
        /// </summary>
        public void Rotate()
        {
            if (_panel == null)
            {
                Init();
            }
            if (_back.activeSelf)
            {
                // Stops any earlier scale tween on the panel so two flips cannot fight over its
                // scale.
                _panel.DOKill();
                _panel.DOScale(new Vector3(0.5f, 0.94f, 1f), 0.1f).onComplete += () =>
                {
                    _back.SetActiveEx(false);
                    _panel.DOScaleY(1.02f, 0.1f).OnComplete(() =>
                    {
                        _panel.DOScaleY(1, 0.05f);
                    });
                    _panel.DOScaleX(1, 0.15f);
                };
            }
        }

        public void SetActive(bool active)
        {
            gameObject.SetActiveEx(active);
        }

        /// <summary>
        /// The reverse of Rotate: the object is activated first so the tweens and the SetActiveEx
        /// calls act on a live card.
        /// </summary>
        public void ShowBack(bool hasAni = false)
        {
            if (_panel == null)
            {
                Init();
            }
            if (!gameObject.activeSelf)
            {
                gameObject.SetActiveEx(true);
            }
                   
            if (hasAni)
            {
                _panel.DOKill();

                // With animation the flip starts after a one second pause, and the front is hidden
                // only at the midpoint when the panel is narrowest; the gray overlay is left as it
                // is on this path.
                var seq = DOTween.Sequence();
                seq.AppendInterval(1f);
                seq.Append(_panel.DOScale(new Vector3(0.5f, 0.94f, 1f), 0.1f));
                seq.AppendCallback(() =>
                {
                    _back.SetActiveEx(true);
                    _panel.DOScaleY(1.02f, 0.1f).OnComplete(() =>
                    {
                        _panel.DOScaleY(1, 0.05f);
                    });
                    _panel.DOScaleX(1, 0.15f);
                    _front.gameObject.SetActiveEx(false);
                });
            }
            else
            {
                _back.SetActiveEx(true);
                // The instant path also clears the gray overlay that SetGrayShow may have turned
                // on.
                _gray.gameObject.SetActiveEx(false);
                _front.gameObject.SetActiveEx(false);
            }
        }

        public void SetGrayShow(bool isShow)
        {
            _gray.SetActiveEx(isShow);
        }

        public bool IsGrayShow()
        {
            return _gray.activeSelf;
        }

        public void SetPanelActive(bool isActive)
        {
            if (isActive)
            {
                _panel.gameObject.SetActiveEx(true);
            }
            else
            {
                _panel.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Writes into the small joker image for 52 and the big one for any other number.
        /// </summary>
        public void LoadJoker(int num)
        {
            string imageName = "";
            Image img;
            img = num == 52 ? _imgJokerSmall : _imgJokerBig;

            // Only the hundred flowers play mode of the current room sets a path, such as
            // joker_52_flower.png in the card folder; in every other mode the method returns and
            // the joker image keeps its existing sprite.
            if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                imageName = string.Format(PATH_NORMAL_CARD + "joker_{0}_flower.png", num);
            }            

            if (string.IsNullOrEmpty(imageName)) return;
            GameCommon.LoadImage(img, imageName);
        }

        /// <summary>
        /// Compacts a face for the end of game display; _bao has no null check here, so a card
        /// without Bao throws.
        /// </summary>
        public void GameOverLiang()
        {
            _imgNormalColor2.gameObject.SetActiveEx(false);
            // Only a marker enlarged to 1.2 by SetCardInfoByServerNum is shrunk to 0.5; a hidden
            // marker stays at zero scale but is still moved and resized.
            if (_bao.localScale.x > 1)
            {
                _bao.localScale = new Vector3(0.5f, 0.5f, 1f);
            }
            _bao.localPosition = new Vector3(-10.8f, 27.5f, 0f);
            RectTransform baoRT = _bao.GetComponent<RectTransform>();
            baoRT.SetSizeDeltaWidth(37);
            baoRT.SetSizeDeltaHeight(37);

            // Jokers keep their own layout; only normal faces move the rank to the top corner at
            // half size and the small suit to quarter size.
            if (!GameCommon.IsJoker(_serverNum))
            {
                _imgNormalNum.rectTransform.localPosition = new Vector3(-12f, 22.4f, 0f);
                _imgNormalNum.rectTransform.localScale = new Vector3(0.5f, 0.5f, 1f);

                _imgNormalColor1.rectTransform.localPosition = new Vector3(-8.7f, -17.8f, 0f);
                _imgNormalColor1.rectTransform.localScale = new Vector3(0.25f, 0.25f, 1f);
            }
        }
    }
}
