/*
 * Drives the look of one 3D playing card through a RenderPropertyBlock: each display method writes
 * Vector2, color and flag values to that block and then calls SetPropertyBlock. Init must run
 * first, since it caches the transform, fetches the block and looks up the optional hint children
 * that later calls rely on. Setting JokerNum redraws the face through ResetJoker and ShowJoker.
 * ShowBack, ShowJokerBack, ChangeBaoSetting and the gray and hint methods then adjust parts of the
 * same state. Pointer events are forwarded to three assignable delegates, so the owner decides
 * what a click, press or release does.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using  DDZ.UI;


namespace DDZ
{
    /// <summary>
    /// 斗地主中的3D牌都继承于此类
    /// </summary>
    public class JokerBase3D : DDZMonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Assigned in Init from transform; ShowBack and SetPanelActive use this cached reference,
        /// so it is null until Init runs.
        /// </summary>
        public Transform _transform;

        /// <summary>
        /// Serialized with -1 as its default and exposed read-only through ServerNum; nothing in
        /// this class writes it.
        /// </summary>
        [SerializeField] private int _serverNum = -1;
        public int ServerNum { get { return _serverNum; } }

        // 当前状态类型
        private int _stateType;
        /// <summary>
        /// Card code in the layout given by the ShowJoker summary. Because the field is public,
        /// writing it directly skips the redraw that the JokerNum setter performs.
        /// </summary>
        public int _jokerNum;
        /// <summary>
        /// Set by Init. A small card never gets a win value in ShowJoker and never turns gray in
        /// SetGrayShow.
        /// </summary>
        public bool isSmall = false;

        private Transform _normalTrans; // Normal 牌的Parent
        private Image _imgNormalNum; // Normal数字
        private Image _imgNormalColor1; // Normal花色1
        private Image _imgNormalColor2; // Normal花色2

        private Transform _jokerTrans; // 大小王的Parent
        private Image _imgJokerBig; // 大王
        private Image _imgJokerSmall; // 小王

        protected Transform _panel;
        private GameObject _back;
        private Transform _front;
        private GameObject _gray;
        private bool _isGrayShow = false;
        private Transform _bao;

        public System.Action pointDownAction = null;
        public System.Action pointUpAction = null;
        public System.Action click = null;
        private bool _isBaoCard;
        public bool isBaoCard
        {
            get
            {
                return _isBaoCard;
            }
            set
            {
                _isBaoCard = value;
            }
        }

        /// <summary>
        /// Channels are written on a 0–255 scale, and the whole color is divided by 255 to get
        /// Unity's 0–1 range.
        /// </summary>
        private Color goldColor = new Color(243f, 204f, 107f, 255f) / 255f;

        /// <summary>
        /// Found under the child DZ_Card_EM in Init, and only for non-small cards; it stays null
        /// otherwise, which ShowLastDisEffect checks for.
        /// </summary>
        private GameObject HintBg;

        /// <summary>
        /// Receives every visual setting of the card; it is fetched in Init, so the display methods
        /// need Init to have run.
        /// </summary>
        private RenderPropertyBlock _propertyBlock;

        public bool isRotate = true;

        /// <summary>
        /// Passed to SetV1 at the end of ShowJoker, whereas the back view writes (0,3). Starts at
        /// zero; it is protected, so derived cards may set it.
        /// </summary>
        protected Vector2 _cardBackVector = Vector2.zero;

        /// <summary>
        /// Records the last argument passed to ShowJokerBack.
        /// </summary>
        private bool isShowBack = false;
        /// <summary>
        /// Each pointer handler invokes its delegate only when one is assigned, so an unset
        /// delegate turns the event into a no-op.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (click != null)
            {
                click();
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (pointDownAction != null)
            {
                pointDownAction();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (pointUpAction != null)
            {
                pointUpAction();
            }
        }

        /// <summary>
        /// Writing this redraws the card immediately through ResetJoker.
        /// </summary>
        public int JokerNum
        {
            get { return _jokerNum; }

            set
            {
                _jokerNum = value;
                ResetJoker();
            }
        }

        public int StateType
        {
            get
            {
                return _stateType;
            }
            set
            {
                _stateType = value;
            }
        }

        /// 取消监听的按压事件
        public void CancelClickListener()
        {
            // Clearing all three delegates makes the pointer handlers do nothing until new ones
            // are assigned.
            click = null;
            pointDownAction = null;
            pointUpAction = null;
        }

        void Awake()
        {

        }

        void Start()
        {

        }

        void Update()
        {

        }

        private void OnDisable()
        {
        }

        /// <summary>
        /// Must be called before any display method. Both branches fetch the same
        /// RenderPropertyBlock; only the non-small branch also looks for the last-played highlight
        /// child.
        /// </summary>
        public void Init(bool small = false)
        {            
            _transform = transform;

            isSmall = small;

            if(small)
            {
                _propertyBlock = _transform.GetComponent<RenderPropertyBlock>();
            }
            else
            {
                _propertyBlock = _transform.GetComponent<RenderPropertyBlock>();
                if (transform.Find("DZ_Card_EM"))
                {
                    HintBg = transform.Find("DZ_Card_EM").gameObject;
                }
            }

            // The two hint objects are assigned only when both children exist, and they start
            // hidden. StartHint and StopHint depend on their having been found here.
            if (transform.Find("DDZ_3D_HuPaiTiShi_DaJian") && transform.Find("DDZ_3D_HuPaiTiShi_XiaoJian"))
            {
                _ssTiShi_Da = transform.Find("DDZ_3D_HuPaiTiShi_DaJian").gameObject;
                _ssTiShi_Xiao = transform.Find("DDZ_3D_HuPaiTiShi_XiaoJian").gameObject;
                _ssTiShi_Da.gameObject.SetActiveEx(false);
                _ssTiShi_Xiao.gameObject.SetActiveEx(false);
            }
        }

        private GameObject _ssTiShi_Da, _ssTiShi_Xiao;
        // hintType 为1时显示大的，为2时显示小的
        public void StartHint(int hintType)
        {
            // Any value other than 1, including 0 or a negative, shows the small hint; only one of
            // the two hints is visible at a time.
            if (hintType == 1)
            {
                _ssTiShi_Da.gameObject.SetActiveEx(true);
                _ssTiShi_Xiao.gameObject.SetActiveEx(false);
            }
            else
            {
                _ssTiShi_Da.gameObject.SetActiveEx(false);
                _ssTiShi_Xiao.gameObject.SetActiveEx(true);
            }
        }

        public void StopHint()
        {
            _ssTiShi_Da.gameObject.SetActiveEx(false);
            _ssTiShi_Xiao.gameObject.SetActiveEx(false);
        }

        #region 显示

        //数据变化的时候重置牌数据，然后进行显示
        private void ResetJoker()
        {
            // With -1 the method returns before RefreshShow, and ClearData has no body, so the
            // card keeps whatever it last showed.
            if (_jokerNum == -1) // 清空
            {
                ClearData(); // 清空数据
                return;
            }
            RefreshShow();
        }

        private void ClearData()
        {
            
        }
        /// <summary>
        /// 更新显示
        /// </summary>
        private void RefreshShow()
        {
            if (_jokerNum == -1)
            {
                // 如果没有数据，则显示牌背
                ShowJokerBack(true);
                return;
            }
            // 展示牌
            ShowJoker(_jokerNum);
        }
        /// <summary>
        /// 显示牌（大小王，普通牌）
        /// 0-12 方块，A-K, 13-25 梅花，26-38 红桃，39-51 黑桃，52小王，53大王
        /// </summary>
        public void ShowJoker(int num)
        {
            // Resetting gold, tint and bao first keeps a reused card from carrying a previous bao
            // marking into its new face.
            bool isJokerNum = GameCommon.IsJoker(num);
            ///王牌恢复普通效果
            _propertyBlock.SetUseNormalOrGold(false);
            _propertyBlock.SetColor(Color.white);
            _propertyBlock.SetBao(new Vector2(0, 0));
            
            if (isJokerNum)
            {
                //显示大小王
                _propertyBlock.SetJokerNum(new Vector2(0f, 0f));
                _propertyBlock.SetJokerFlower(new Vector2(0f, 0f));
                // Jokers get zeroed rank and suit values; only the face value separates 52 from
                // 53.
                if (num ==52)                                         //小王
                {
                    _propertyBlock.SetJokerFace(new Vector2(2f, 2f));
                }
                else if (num == 53)                                  //大王
                {
                    _propertyBlock.SetJokerFace(new Vector2(1f, 2f));

                }
                //隐藏大小王的胜利效果
                _propertyBlock.SetJokerWin(new Vector2(0f, 0f));
            }
            else
            {
                // XLManager decides for each card code whether it is the bao card. When it is, the
                // face value stays the normal (0,2) and the bao value (3,2) is added on top.
                bool isCaiShenCard = XLManager.Instance.isBaoCard(num);
                //否则显示普通牌
                int color = num / 13; // 得到Enum Pokers中的花色
                // Suit is num / 13 and rank is num % 13; for example, 30 gives suit 2 and rank 4,
                // and 51 gives suit 3 and rank 12.
                int jokerNum = num % 13; // 得到点数
                
                // 设置牌背的正反面
                if (isCaiShenCard)
                {
                    _propertyBlock.SetJokerFace(new Vector2(0f,2f));
                    //设置财神牌
                    _propertyBlock.SetBao(new Vector2(3f, 2f));
                    _propertyBlock.SetUseNormalOrGold(false);
                }
                else
                {               
                    _propertyBlock.SetJokerFace(new Vector2(0f, 2f));
                }

                //设置数字的位置
                if (color == 0 || 2 == color)
                {
                    // Suits 0 and 2 use second components 7 and 6, while suits 1 and 3 use 5 and
                    // 4. Ranks 0–7 pass through unchanged, and ranks 8–12 have 8 subtracted. For
                    // example, code 21 (suit 1, rank 8) gives (0,4), and code 4 gives (4,7).
                    if (jokerNum < 8)
                    {
                        _propertyBlock.SetJokerNum(new Vector2(jokerNum, 7f));
                    }
                    else
                    {
                        _propertyBlock.SetJokerNum(new Vector2(jokerNum - 8, 6f));
                    }
                }
                else
                {
                    if (jokerNum < 8)
                    {
                        _propertyBlock.SetJokerNum(new Vector2(jokerNum, 5f));
                    }
                    else
                    {
                        _propertyBlock.SetJokerNum(new Vector2(jokerNum - 8, 4f));
                    }
                }

                // 设置花色
                if (color == 0)
                {
                    // Each of the four suits gets its own fixed flower value.
                    _propertyBlock.SetJokerFlower(new Vector2(6f, 6f));
                }
                else if (color == 1)
                {
                    _propertyBlock.SetJokerFlower(new Vector2(6f, 4f));
                }
                else if (color == 2)
                {
                    _propertyBlock.SetJokerFlower(new Vector2(5f, 6f));
                }
                else if (color == 3)
                {
                    _propertyBlock.SetJokerFlower(new Vector2(5f, 4f));
                }

                // 设置胜利效果
                if(isSmall == false)
                {
                    // Cleared first so that ranks without their own win value show none. Ranks 10,
                    // 11 and 12 then get first components 1, 2 and 3, with a second component of 1
                    // for suits 0 and 2 and 0 for suits 1 and 3; for example, code 24 (suit 1,
                    // rank 11) gives (2,0).
                    _propertyBlock.SetJokerWin(new Vector2(0f, 0f));

                    if (color == 0 || 2 == color)
                    {
                        if (jokerNum == 10)
                        {
                            _propertyBlock.SetJokerWin(new Vector2(1f, 1f));
                        }
                        else if (jokerNum == 11)
                        {
                            _propertyBlock.SetJokerWin(new Vector2(2f, 1f));
                        }
                        else if (jokerNum == 12)
                        {
                            _propertyBlock.SetJokerWin(new Vector2(3f, 1f));
                        }
                        else if(num == 39)
                        {
                            _propertyBlock.SetJokerWin(new Vector2(0f, 1f));
                        }
                    }
                    else
                    {
                        if (jokerNum == 10)
                        {
                            _propertyBlock.SetJokerWin(new Vector2(1f, 0f));
                        }
                        else if (jokerNum == 11)
                        {
                            _propertyBlock.SetJokerWin(new Vector2(2f, 0f));
                        }
                        else if (jokerNum == 12)
                        {
                            _propertyBlock.SetJokerWin(new Vector2(3f, 0f));
                        }
                        else if(num == 39)
                        {
                            // Code 39 is suit 3, rank 0, so this is where it gets (0,1).
                            _propertyBlock.SetJokerWin(new Vector2(0f, 1f));
                        }
                    }
                }
                else
                {
                    // Small cards always end with the win value cleared.
                    _propertyBlock.SetJokerWin(new Vector2(0f, 0f));
                }

            }
            _propertyBlock.SetV1(_cardBackVector);
            // SetPropertyBlock comes after every setter, as in all the display methods of this
            // class.
            _propertyBlock.SetPropertyBlock();            
        }

        public void ShowHeIcon()
        {
            // Overwrites the win value that ShowJoker chose. HideHeIcon clears it to zero rather
            // than restoring a face card's win value.
            _propertyBlock.SetJokerWin(new Vector2(3f, 3f));
            _propertyBlock.SetPropertyBlock();
        }

        public void HideHeIcon()
        {
            _propertyBlock.SetJokerWin(new Vector2(0f, 0f));
            _propertyBlock.SetPropertyBlock();
        }

        /// <summary>
        /// 设置活跃状态
        /// </summary>
        /// <param name="active"></param>
        public void SetActive(bool active)
        {
            this.gameObject.SetActiveEx(active);
        }

        /// <summary>
        /// 显示牌背
        /// </summary>
        public void ShowBack(bool hasAni = false)
        {
            // The card is activated so that the tween or the switch to the back below can run on
            // it.
            if (this.gameObject.activeSelf == false)
            {
                this.gameObject.SetActiveEx(true);
            }

            //判断是否展示牌面动画
            if (hasAni)
            {
                // DOKill runs before any tween on _transform joins the new sequence, so it stops
                // earlier tweens on the transform without ending this one. After a 1-second wait
                // the Y scale drops to 9.4 and the back is shown. Y then rises to 10.2 and the
                // panel's Y settles at 10, while X returns to 10 over 0.15 s.
                var sequence = DOTween.Sequence();
                _transform.DOKill();
                sequence.AppendInterval(1f);
                sequence.Append(_transform.DOScale(new Vector3(10f, 9.4f, 10f), 0.1f));
                sequence.AppendCallback(()=>{
                    this.ShowJokerBack(true);
                    _transform.DOScaleY(10.2f, 0.1f).OnComplete(() =>{         
                       _panel.DOScaleY(10f, 0.05f);
                    }
               );
               _transform.DOScaleX(10f, 0.15f);
                });
            }
            else
            {
                this.ShowJokerBack(true);
            }
            // Without the animation the card is switched to its back and then deactivated at once,
            // so it ends up hidden; with the animation it stays active.
            if(!hasAni)
            {
                this.SetActive(false);
            }
        }

        public void ShowJokerBack(bool show)
        {
            if (show)
            {
                //显示牌背
                _propertyBlock.SetJokerFace(new Vector2(0f, 3f));
                _propertyBlock.SetJokerNum(new Vector2(0f, 0f));
                _propertyBlock.SetJokerFlower(new Vector2(0f, 0f));
                _propertyBlock.SetBao(new Vector2(0f, 0f));
                //隐藏大小王的胜利效果
                _propertyBlock.SetJokerWin(new Vector2(0f, 0f));
                _propertyBlock.SetV1(new Vector2(0f,3f));
                _propertyBlock.SetUseNormalOrGold(false);
                _propertyBlock.SetColor(Color.white);
            }
            else
            {
                // Showing the face reruns ShowJoker with the stored code; ShowJoker applies the
                // block itself before the extra apply below.
                ShowJoker(_jokerNum);
            }
            _propertyBlock.SetPropertyBlock();
            isShowBack = show;
        }
 
        public void ChangeBaoSetting()
        {
            // Re-evaluates the bao state for the current code without rebuilding the rest of the
            // face. Bao and tint are reset, and the bao face and marker are applied only if
            // XLManager reports this code; SetStarCard performs the same steps.
            bool isCaiShenCard = XLManager.Instance.isBaoCard(JokerNum);
            _propertyBlock.SetBao(new Vector2(0f, 0f));
            _propertyBlock.SetColor(Color.white);
            if (isCaiShenCard)
            {
                _propertyBlock.SetJokerFace(new Vector2(0f, 2f));
                //设置财神牌
                _propertyBlock.SetBao(new Vector2(3f, 2f));
                _propertyBlock.SetUseNormalOrGold(false);
            }
            _propertyBlock.SetPropertyBlock();
        }

        public void SetStarCard()
        {
            bool isCaiShenCard = XLManager.Instance.isBaoCard(JokerNum);
            _propertyBlock.SetBao(new Vector2(0f, 0f));
            _propertyBlock.SetColor(Color.white);
            if (isCaiShenCard)
            {
                _propertyBlock.SetJokerFace(new Vector2(0f, 2f));
                //设置财神牌
                _propertyBlock.SetBao(new Vector2(3f, 2f));
                _propertyBlock.SetUseNormalOrGold(false);
            }
            _propertyBlock.SetPropertyBlock();
        }

        # endregion

        /// <summary>
        /// 显示最后放下去的效果
        /// </summary>
        /// <param name="show"></param>
        public void ShowLastDisEffect(bool show)
        {
            if (HintBg == null)
                return;
            HintBg.gameObject.SetActiveEx(show);
        }

        /// <summary>
        /// 设置是否为灰色
        /// </summary>
        /// <param name="isShow"></param>
        public void SetGrayShow(bool isShow)
        {
            // Both the stored flag and the intensity switch follow isShow && !isSmall, so
            // IsGrayShow reports false for a small card even after SetGrayShow(true).
            _isGrayShow = isShow && !isSmall;
            if(isShow && !isSmall)
            {
                _propertyBlock.Set_Intensity0or1(true);
            }
            else
            {
                _propertyBlock.Set_Intensity0or1(false);
            }
            _propertyBlock.SetPropertyBlock();
        }

        /// <summary>
        /// 灰色显示是否打开
        /// </summary>
        /// <returns></returns>
        public bool IsGrayShow()
        {
            return _isGrayShow;
        }

        /// <summary>
        /// 设定面板活跃状态
        /// </summary>
        /// <param name="isActive"></param>
        public void SetPanelActive(bool isActive)
        {
            // Once Init has run, _transform is this object's own transform, so this matches
            // SetActive.
            this._transform.gameObject.SetActiveEx(isActive);
        }
    }
}
