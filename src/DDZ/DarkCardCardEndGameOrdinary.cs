/*
 * Shows one card for the settlement screen of this mode. On top of the rank, suit and joker face,
 * it adds markers, a wild tag, a card back that can flip away, and an anchor for bomb effects.
 * Awake runs Init to cache the front panel's children and hide the optional markers. OnEnable then
 * restyles the card back and subscribes to Mine_BackCardUpdate until OnDisable. SetCardInfoByNum
 * loads the face sprites asynchronously, and BackDoRotate later plays a squeeze animation that
 * swaps the back for the face.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace DDZ
{
    /// <summary>
    /// 结算界面牌的展示
    /// </summary>
    public class DarkCardCardEndGameOrdinary : EventTrigger
    {
        /// <summary>
        /// Read directly by SetZhaText with zhaCount as the index: 1 gives 王炸, 4 gives 炸弹, 7 gives
        /// 七星.
        /// </summary>
        private readonly string[] cnNumberString = {"零", "王炸", "三王", "四王", "炸弹", "五星", "六星", "七星", "八星", "九"};

        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = PATH_NORMAL_CARD + "color_{0}.png";
        private const string PATH_NORMAL_CARD_FRONT = PATH_NORMAL_CARD + "front.png";
        private const string PATH_NORMAL_CARD_FRONT_LZ = PATH_NORMAL_CARD + "front_lz.png";

        public int cardnum { get { return _cardnum; } }
        public int cardPoint => _cardPoint;
        protected Color _cantAffordGrayColor;
        private int _cardnum;
        private int _cardPoint;
        protected Transform _panel;
        protected Image front_Image;
        protected Transform _normalTrans;
        protected Image _imgNormalNum;
        protected Image _imgNormalColorS;
        protected Image _imgNormalColorL;

        protected Transform _jokerTrans;
        protected Image _imgJokerBig;
        protected Image _imgJokerSmall;

        protected GameObject _dizhuShow;
        protected GameObject _anDizhuShow;
        protected GameObject _anCardShow;
        protected GameObject _zhaShow;
        protected Text _zhaTypeText;
        protected GameObject _wildTag;
        protected GameObject _back;
        protected Transform _gray;
        protected Image _grayImage;

        protected RectTransform _rectTrans;

        private bool _inited;
        private bool _selected;

        private Transform _bombEffectPos;

        protected void Awake()
        {
            Init();
        }

        /// <summary>
        /// Runs after Awake, so _back is already resolved. The listener is removed in OnDisable, so
        /// a back-style change made while disabled is picked up by this refresh instead.
        /// </summary>
        protected virtual void OnEnable()
        {
            // 自己的卡背样式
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
            EventCenter.Instance.Register(EcmdType.Mine_BackCardUpdate, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EcmdType.Mine_BackCardUpdate, UpdateMyDecoration);
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        private void UpdateCardBack()
        {
            // _back is null until Init has run. Unity's == also reports destroyed objects as null,
            // so this returns early in either case.
            if (transform == null || _back == null) return;
            var backBg = _back.GetComponent<Image>();
            if (backBg != null)
                MonoSingleton<TableManager>.Instance.ChangeCardBg(backBg, true);
        }

        public void Init()
        {
            if (_inited)
                return;
            _inited = true;
            _panel = base.transform.Find("Panel/Front");
            front_Image = _panel.GetComponent<Image>();
            _normalTrans = _panel.Find("Normal");
            UnityExtension.LocalNormalize(_normalTrans);
            _imgNormalNum = _normalTrans.Find("CardNum").GetComponent<Image>();
            _imgNormalColorS = _normalTrans.Find("ColorS").GetComponent<Image>();
            _imgNormalColorL = _normalTrans.Find("ColorL").GetComponent<Image>();
            _bombEffectPos = _panel.Find("bombEffectPos");

            _jokerTrans = _panel.Find("Joker");
            _imgJokerBig = _jokerTrans.Find("JokerBig").GetComponent<Image>();
            _imgJokerSmall = _jokerTrans.Find("JokerSmall").GetComponent<Image>();

            _dizhuShow = _panel.Find("Dizhu").gameObject;
            // Landlord, hidden-landlord, wild and back markers start hidden. AnCardTip and Zha
            // keep whatever state the prefab gives them.
            _dizhuShow.SetActive(false);

            _anDizhuShow = _panel.Find("AnDizhu").gameObject;
            _anDizhuShow.SetActive(false);
            _anCardShow = _panel.Find("AnCardTip").gameObject;
            _zhaShow = _panel.Find("Zha").gameObject;
            // Makes the Zha badge a raycast target, so pointer events over it land on this card's
            // hierarchy rather than passing to whatever lies behind it.
            _zhaShow.GetComponent<Image>().raycastTarget = true;

            _zhaTypeText = _panel.Find("Zha/ZhaType").GetComponent<Text>();

            _gray = _panel.Find("Gray");
            _grayImage = _gray.GetComponent<Image>();
            UnityExtension.SetTransActive(_gray, false);

            _wildTag = _panel.Find("Wild").gameObject;
            _wildTag.SetActive(false);
            // Back is a child of the front panel, so the scaling in BackDoRotate squeezes the back
            // and the face together.
            _back = _panel.Find("Back").gameObject;
            _back.SetActive(false);

            this._rectTrans = this._panel.GetComponent<RectTransform>();
            _cantAffordGrayColor = Color.white;
            _cantAffordGrayColor.a = 0.5f;
        }

        //根据数值设置展示

        public void SetCardInfoByNum(int num, bool initShow = true)
        {
            this._cardnum = num;
            // With initShow false, a visible card keeps its old sprites on screen until the new
            // loads finish.
            if(initShow) _panel.localScale = Vector3.zero;
            if (GameCommon.IsOrdinaryCard(_cardnum))
            {
                int circle = _cardnum / 13;
                int count = _cardnum % 13;
                UnityExtension.SetTransActive(_normalTrans, true);
                UnityExtension.SetTransActive(_jokerTrans, false);
                string path;
                if (circle == 0 || 2 == circle)
                {
                    // red_{0}.png
                    path = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, count.ToString());
                    ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        // Unity's == returns true for a destroyed component, so a load completing
                        // after the card is destroyed returns before touching any field.
                        if (this == null) return;
                        if (this._imgNormalNum.sprite != obj as Sprite)
                        {
                            this._imgNormalNum.sprite = obj as Sprite;
                        }
                    }, true);
                }
                else
                {
                    // black_{0}.png
                    path = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, count.ToString());
                    ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                    {
                        if (this == null) return;
                        if (this._imgNormalNum.sprite != obj as Sprite)
                        {
                            this._imgNormalNum.sprite = obj as Sprite;
                        }
                    }, true);
                }

                // color_{0}.png
                path = string.Format(PATH_NORMAL_CARD_RES_COLOR, circle.ToString());
                ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                {
                    if (this == null) return;
                    if (this._imgNormalColorS.sprite != obj as Sprite)
                    {
                        this._imgNormalColorS.sprite = obj as Sprite;
                    }

                    if (this._imgNormalColorL.sprite != obj as Sprite)
                    {
                        this._imgNormalColorL.sprite = obj as Sprite;
                    }

                    this._panel.localScale = Vector3.one;
                }, true);
            }
            else
            {
                UnityExtension.SetTransActive(_normalTrans, false);
                UnityExtension.SetTransActive(_jokerTrans, true);
                if (this._cardnum == 52)
                {
                    _imgJokerSmall.gameObject.SetActiveEx(true);
                    _imgJokerBig.gameObject.SetActiveEx(false);
                }
                else if (this._cardnum == 53)
                {
                    _imgJokerSmall.gameObject.SetActiveEx(false);
                    _imgJokerBig.gameObject.SetActiveEx(true);
                }
                // Jokers need no loaded sprite, so the card is shown straight away.
                this._panel.localScale = Vector3.one;
            }
        }


        public void SetBackShow(bool isShow)
        {
            _back.SetActiveEx(isShow);
        }

        public void BackDoRotate()
        {
            // _panel is null only if Init has not run yet, for example when this is called before
            // Awake, so Init is run here first.
            if (_panel == null)
            {
                Init();
            }
            //第一次发牌不牌翻转
            if (_back.activeSelf)
            {
                // Trace: over 0.1 s the panel narrows to x 0.5 and y 0.94. The back is then
                // hidden, and over 0.15 s the panel widens back to full size showing the face. The
                // whole flip takes 0.25 s.
                Sequence cardSequence = DOTween.Sequence();

                //正面背面角度切换 从 卡背朝向玩家->牌转朝上 -> 卡背朝向中间
                cardSequence.Append(_panel.DOScale(
                    new Vector3(0.5f, 0.94f, 1), 0.1f));
                cardSequence.AppendCallback(() =>
                {
                    _back.SetActiveEx(false);
                });
                cardSequence.Append(_panel.DOScale(
                    new Vector3(1, 1, 1), 0.15f));
                cardSequence.AppendCallback(() =>
                {
                    _back.transform.localScale = Vector3.one;
                });
            }
        }

        public void SetPanelShow(bool isShow)
        {
            // Deactivating the front panel also hides the back, markers, gray overlay and bomb
            // anchor, because they all live under it.
            _panel.gameObject.SetActive(isShow);
        }

        public void SetDizhuShow(bool isShow)
        {
            _dizhuShow.SetActive(isShow);
        }

        public void SetAnDizhuShow(bool isShow)
        {
            _anDizhuShow.SetActive(isShow);
        }

        public void SetAnCardShow(bool isShow)
        {
            _anCardShow.SetActive(isShow);
        }

        //恢复初始锚点
        public void ResetLocalPosition()
        {
            this._rectTrans.localPosition = Vector3.zero;
        }

        public void SetZhaShow(bool isShow)
        {
            _zhaShow.SetActive(isShow);
        }

        public void SetZhaText(int zhaCount)
        {
            // zhaCount must be 0 to 9, or the array index throws IndexOutOfRangeException. Unlike
            // the other settlement card's SetZhaText, every value in range maps to a non-empty
            // label.
            string zhaText = cnNumberString[zhaCount];
            _zhaTypeText.text = zhaText;
        }

        public Vector3 GetBombEffectPos()
        {
            // World-space position of the bombEffectPos child cached in Init, for placing an
            // effect over this card.
            return _bombEffectPos.position;
        }
    }
}
