/*
 * Shows one large hand card and its state. On first use it caches child objects.
 * SetCardInfoByServerNum then picks the joker or normal layout from a server number and loads the
 * number and suit sprites asynchronously, while ShowBack turns the card face down, with or without
 * a flip tween. _faceVersion is shared by these two paths, so a late suit-sprite callback only
 * resets the scale and hides the back if no newer request came in. While enabled, the card listens
 * for desk-touch and cancel-selected events that deselect it; selection slides the panel by
 * SELECTED_POS, and a gray overlay marks slide-select mode.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;



namespace DDZ.UI
{
    public class DarkCardBigCardComponent : DarkCardBaseCardComponent
    {
        /// <summary>
        /// Local offset of the panel while selected; an unselected panel rests at Vector3.zero, so
        /// selecting moves it 20 units up on local y.
        /// </summary>
        private Vector3 SELECTED_POS = new Vector3(0, 20, 0);

        private bool _selecting = false;//双击滑牌时置为true, 表示滑动选中
        private bool _selected = false; //默认 false；当选中时，为 true
        /// <summary>
        /// Raised by each suit load in SetCardInfoByServerNum and by each ShowBack; a suit callback
        /// applies its scale and back changes only if this still equals the value it captured.
        /// </summary>
        private int _faceVersion = 0;

        Image frontImage;
        Image _imgNormalColor1;
        Image _imgNormalColor2;
        GameObject _gray;
        private GameObject _zhaShow;
        private Text _zhaTypeText;

        /// <summary>
        /// Caches children found under _panel and _normalTrans, which base.Init sets up.
        /// SetCardInfoByServerNum and ShowBack call this when _panel is still null, so they can be
        /// used before any explicit Init.
        /// </summary>
        public override void Init()
        {
            base.Init();

            _gray = _panel.Find("Gray").gameObject;
            _imgNormalColor1 = _normalTrans.Find("ColorS").gameObject.GetComponent<Image>();
            _imgNormalColor2 = _normalTrans.Find("ColorL").gameObject.GetComponent<Image>();;

            //选择状态背景框
            this.frontImage = transform.Find("Panel/Front").GetComponent<Image>();

            _zhaShow = _panel.Find("Zha").gameObject;
            _zhaTypeText = _panel.Find("Zha/ZhaType").GetComponent<Text>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The front tint is reset to white on every enable; the two subscriptions are removed
            // again in OnDisable, so a disabled card ignores both events.
            this.frontImage.color = Color.white;
            EventCenter.Instance.Register(EventEnum.DeskTouchDown, CancelSelect);
            EventCenter.Instance.Register(EventEnum.CancelCardSelected, CancelSelect);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.Unregister(EventEnum.DeskTouchDown, CancelSelect);
            EventCenter.Instance.Unregister(EventEnum.CancelCardSelected, CancelSelect);
        }

        /// <summary>
        /// 根据服务器编号设置牌结构和显示
        /// </summary>
        /// <param name="serverNum"></param>
        public override void SetCardInfoByServerNum(int serverNum)
        {
            //若第一个为null, 则执行初始化
            if (_panel == null)
                Init();

            // The base class stores the number before the face is rebuilt from it below.
            SetCardNum(serverNum);

            bool _isJoker = DarkCardHelper.IsJoker(serverNum);

            //正面
            _front.gameObject.SetActiveEx(true);
            _imgEye.gameObject.SetActiveEx(DarkCardHelper.IsEyeCard(serverNum));
            _normalTrans.SetTransActive(!_isJoker);
            _jokerTrans.SetTransActive(_isJoker);
            // Jokers need no sprite load, so the joker image, scale and back are set at once
            // instead of in a callback.
            if (_isJoker)
            {
                if(DarkCardHelper.IsLittleJoker(serverNum))
                {
                    _imgJokerBig.gameObject.SetActiveEx(false);
                    _imgJokerSmall.gameObject.SetActiveEx(true);
                    _panel.localScale = Vector3.one;
                }
                else if(DarkCardHelper.IsBigJoker(serverNum))
                {
                    _imgJokerBig.gameObject.SetActiveEx(true);
                    _imgJokerSmall.gameObject.SetActiveEx(false);
                    _panel.localScale = Vector3.one;
                }
                _back.gameObject.SetActiveEx(false);
            }
            else
            {
                int cardColor  = DarkCardHelper.GetCardColor(serverNum);
                int cardValueWithoutColor = DarkCardHelper.GetCardValueWithoutColor(serverNum);

                _normalTrans.SetTransActive(true);
                _jokerTrans.SetTransActive(false);

                // Colour values 0 and 2 take the red number sprite path; every other value takes
                // the black path.
                if (cardColor == 0 || cardColor == 2)
                {
                    //load image for res
                    string resPath = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, cardValueWithoutColor.ToString());
                    // The number sprite is assigned whenever it arrives; only the suit load below
                    // checks the face version.
                    ResourceMgr.Instance.LoadAsync(resPath, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum != null && obj != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }

                    }, false, false);
                }
                else
                {
                    string resPath = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, cardValueWithoutColor.ToString());
                    ResourceMgr.Instance.LoadAsync(resPath, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum != null && obj != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    }, false, false);
                }

                //load image for res
                string colorResPath = string.Format(PATH_NORMAL_CARD_RES_COLOR, cardColor.ToString());
                // Captured per call. If SetCardInfoByServerNum makes this 1 and ShowBack raises
                // the counter to 2 before the sprite arrives, the callback sees 1 != 2 and leaves
                // the back showing and the scale untouched.
                int faceVersion = ++_faceVersion;
                ResourceMgr.Instance.LoadAsync(colorResPath, typeof(Sprite), (obj) =>
                {
                    // The same suit sprite goes to both the small and the large suit image,
                    // whatever the version.
                    if (_imgNormalColor1 != null && obj != null)
                    {
                        _imgNormalColor1.sprite = obj as Sprite;
                    }

                    if (_imgNormalColor2 != null && obj != null)
                    {
                        _imgNormalColor2.sprite = obj as Sprite;
                    }

                    if (_panel != null && faceVersion == _faceVersion)
                    {
                        _panel.localScale = Vector3.one;
                    }

                    if (_back != null && faceVersion == _faceVersion)
                    {
                        _back.gameObject.SetActiveEx(false);
                    }
                }, false, false);                
            }
        }
       

        /// <summary>
        /// 显示背面
        /// </summary>
        /// <param name="hasAni"></param>
        public void ShowBack(bool hasAni = false)
        {
            if (_panel == null)
                Init();
            
            // Invalidates any pending suit callback so it cannot hide the back shown here.
            _faceVersion++;

            if (!gameObject.activeSelf)
            {
                gameObject.SetActiveEx(true);
            }            
            
            if (hasAni)
            {
                // Waits 1s, squashes the panel to (0.5, 0.94) in 0.1s, and swaps to the back at
                // that point. X then returns to 1 over 0.15s while Y overshoots to 1.02 and
                // settles to 1, also 0.15s in total. DOKill first stops tweens already running on
                // the panel.
                Sequence s = DOTween.Sequence();
                _panel.DOKill();
                s.AppendInterval(1f);
                s.Append(_panel.DOScale(new Vector3(0.5f, 0.94f, 1), 0.1f));
                s.AppendCallback(() =>
                {
                    _back.gameObject.SetActiveEx(true);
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
                // Only this immediate path also hides the gray overlay.
                _back.gameObject.SetActiveEx(true);
                _gray.gameObject.SetActiveEx(false);
                _front.gameObject.SetActiveEx(false);
            }

        }

        /// <summary>
        /// Runs on DeskTouchDown or CancelCardSelected and deselects with the default animation.
        /// </summary>
        void CancelSelect()
        {
            if (_selected)
                SetSelected(false);
        }

        /// <summary>
        /// 是否是滑牌模式
        /// </summary>
        /// <returns></returns>
        public bool IsSelecting()
        {
            return _selecting;
        }

        public bool IsSelected()
        {
            return _selected;
        }

        public void SetSelecting(bool selecting)
        {
            _selecting = selecting;
            // Slide-select mode and the gray overlay are switched together.
            SetCardGray(selecting);
        }

        public void SetCardGray(bool gray)
        {
            _gray.SetActiveEx(gray);
        }

        /// <summary>
        /// Tweens only when ani is true and the state actually changes; the panel is snapped to the
        /// start point, then moved over 0.15s. Setting the same state again skips the tween and
        /// just places the panel.
        /// </summary>
        public void SetSelected(bool selected, bool ani = true)
        {
            var dif = _selected != selected;

            _selected = selected;

            if (ani && dif)
            {
                // Stops any running move so two position tweens never fight over the panel.
                _panel.DOKill();
                
                if (selected)
                {
                    _panel.localPosition = Vector3.zero;
                    _panel.DOLocalMove(SELECTED_POS, 0.15f).onComplete += () =>
                    {
                    };
                }
                else
                {
                    _panel.localPosition = SELECTED_POS;
                    _panel.DOLocalMove(Vector3.zero, 0.15f);
                }
            }
            else
            {
                _panel.localPosition = selected ? SELECTED_POS : Vector3.zero;
            }
        }


        public void SetZhaShow(bool isShow)
        {
           _zhaShow.SetActive(isShow);
        }

        /// <summary>
        /// A count of 4 shows the bomb label, counts 5 to 8 index cnNumberString plus a suffix, and
        /// any other count clears the text.
        /// </summary>
        public void SetZhaText(int zhaCount)
        {
           string zhaStr = "";
           if(zhaCount == 4)
           {
               zhaStr = "炸弹";
           }
           else if(zhaCount > 4 && zhaCount < 9)
           {
               zhaStr = cnNumberString[zhaCount] + "星";
           }
           _zhaTypeText.text = zhaStr;
        }
    }
}
