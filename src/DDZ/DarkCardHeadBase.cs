/*
 * Drives one player's head panel at a card table: it finds named child nodes once, then shows or
 * hides parts of the panel by setting their scale to zero or back to their start values, and fills
 * in gold, title, name and avatar on request. Awake registers for the share-table event and runs
 * Init, which every later method depends on, so they must not be called before Awake. Gold updates
 * start a coroutine that resizes the background to the text one frame later. A DOTween sequence
 * flies a refunded card-counter back to its card slot; that sequence and a flag stop a second
 * flight or a reset while one is running.
 */
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using DDZ.UI;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ
{
    public class DarkCardHeadBase : DDZMonoBehaviour
    {
        private const string scoreIconPath = "UI/Atlas/FansMatch/score.png";

        protected Button _playerInfoBtn; // 玩家信息按钮
        
        /// <summary>
        /// Subclasses may override both widths. The offset pads the measured gold text width, and
        /// for the own player it is also added to the coin width, giving 142 + 160 = 302.
        /// </summary>
        public virtual int BG_OFFSET_NORMAL => 142;     // 普通玩家背景的偏移量(负面21，正面120)
        public virtual float COIN_BG_WIDTH => 160f;     //普通玩家金币背景图片的尺寸

        protected Transform _normalInfo;

        /// <summary>
        /// These dictionaries are static, so every head panel instance shares the same sprite
        /// caches.
        /// </summary>
        protected static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();
        static readonly Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>();
        static readonly Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>();
        public Transform _userAvatarInfo;       
        public Transform magicSendPos;          // 道具发送点
        public Transform magicGetPos;           // 道具获取点
        /// <summary>
        /// These are captured in Init before anything zeroes the scales, so UpdateTitle can restore
        /// the normal info to its prefab scale.
        /// </summary>
        protected Vector3 startNormalInfoScale;
        protected Vector3 startTitleInfoScale;
        
        protected Transform _titleInfo;
        protected Image _userNameBgImg;
        protected Text _userNameText;
        protected Transform _goldInfo;
        protected Text _goldCountTxt;
        protected Transform _superJiabei;
        protected Transform _jiabei;

        public UIChatCom chatCom;
        public UIShareTableCom shareTableCom;
        protected Image _goldIcon;
        
        protected Transform _goldFlyFxParent; // 飞行特效父物体
        
        #region 玩家信息相关
        protected RectTransform _rectNormalBg;    // 普通玩家背景(根据金币数量需求改变大小)
        protected RectTransform _rectNormalCount; // 普通玩家背景显示的值
        #endregion

        #region 我的头像信息
        // 头像
        protected URLRawImage _picUrl;
        // 头像装饰背景
        protected GameObject _rewardKuang;
        // 开局动画
        protected URLRawImage _guajianImg;
        // 荣耀赛
        protected Image _honorImg;  
        // ai头像
        protected GameObject _aiHeadGo;
        #endregion

        protected  virtual void Awake()
        {
            // The handler is removed in OnDestroy with the same delegate, so a destroyed panel
            // does not keep receiving the event.
            EventCenter.Instance.Register(DdzGameEvent.ShareTableTip, ShareTableTip_Handler);

            Init();
        }
        
        protected virtual void OnDestroy()
        {
            EventCenter.Instance.Unregister(DdzGameEvent.ShareTableTip, ShareTableTip_Handler);
        }
        
        /// <summary>
        /// Empty in the base class; subclasses override it to react to share-table tips.
        /// </summary>
        protected virtual void ShareTableTip_Handler(int type)
        {
        }

        private bool hasInit = false;
        public virtual void Init()
        {
            // The panel may be cached and reused, so later calls return at once and no second
            // UIChatCom is added to the chat node.
            if(hasInit)
            {
                // 大厅缓存界面，重复调用的需要重置的初始化
                return;
            }

            hasInit = true;

            // Find paths are relative to this transform; a missing required node makes
            // GetComponent or gameObject throw here, while optional nodes are reached with ?. or
            // null checks further down.
            _playerInfoBtn = transform.Find("userAvatar").GetComponent<Button>();
            _normalInfo = transform.Find("Normal");
            startNormalInfoScale = _normalInfo.localScale;

            _userAvatarInfo = transform.Find("userAvatar");

            _titleInfo = transform.Find("touxian");
            startTitleInfoScale =_titleInfo.localScale;
            _userNameBgImg = _titleInfo.Find("namebg").GetComponent<Image>();
            _userNameText = _titleInfo.Find("namebg/username").GetComponent<Text>();

            _goldInfo = _normalInfo.Find("GoldInfo");
            _goldCountTxt = _normalInfo.Find("GoldInfo/Count").GetComponent<Text>();
            _superJiabei = _normalInfo.Find("SuperJiabei");
            _jiabei = _normalInfo.Find("Jiabei");

            var goChat = transform.Find("ChatCanvas");
            // The chat component is added at run time rather than read from the prefab.
            chatCom = goChat.gameObject.AddComponent<UIChatCom>();
            shareTableCom = transform.Find("UIShareTableCom")?.GetComponent<UIShareTableCom>();
            _goldIcon  = _normalInfo.Find("GoldInfo/Icon").GetComponent<Image>();

            _goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");
            
            //正赛替换金币图标 

            if (MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
            {
                // In fans match mode the gold icon is swapped for the score icon, so the same slot
                // shows score instead of coins.
                GameCommon.LoadImage(_goldIcon, scoreIconPath, ImageSizeType.None);
            }

            #region 玩家信息
            _rectNormalBg    = _normalInfo.Find("Bg").GetComponent<RectTransform>();
            _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();
            #endregion

            #region 头像的相关
            // 头像
            _picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            // 装饰背景
            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
            // 开局动画
            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
            // 荣耀赛
            _honorImg = _userAvatarInfo.Find("honor")?.GetComponent<Image>();
            // The AI head marker sits under the same mask as the avatar picture.
            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;
            #endregion

            magicSendPos = transform.Find("Pos/magicSendPos");
            magicGetPos = transform.Find("Pos/magicGetPos");

            // The refund card, store button, partner voice, heart and honor nodes may be absent
            // from a given prefab, and the methods that use them check for null.
            Transform trans_refund = transform.Find("refund");
            if (null != trans_refund)
            {
                _refundCardObj = trans_refund.gameObject;
            }
            _refundAniTrans = transform.Find("refund_ani");
            
            storeTrans = transform.Find("Normal/Bg/game_store");
            if (storeTrans != null)
            {
                _storeBtn = storeTrans.GetComponent<Button>();
                GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn);
            }
            
            // The partner voice node starts hidden whenever it exists.
            partnerVoice = transform.Find("partnerVoice")?.gameObject;
            partnerVoice?.SetActiveEx(false);
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
            sniperAnchorPos = transform.Find("Pos/sniperAnchorPos");
            sniperAnchorHunter = transform.Find("sniperAnchorHunter");

            heartTrans = transform.Find("heart");
            if (heartTrans != null)
            {
                heartImg = heartTrans.GetComponent<Image>();
                heartCountTxt = transform.Find("heart/heartCount").GetComponent<Text>();
                // The heart counter starts hidden as well.
                heartTrans.gameObject.SetActiveEx(false);
            }

            heartAniPos = transform.Find("heartAniPos");
        }

        public void Reset()
        {
            // Parts are hidden by zero scale rather than by deactivating them, so their components
            // stay active and their layout stays in place.
            _normalInfo.localScale = Vector3.zero;
            _titleInfo.localScale = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;

            ClearPlayerJiaBeiInfo();
            ClearPlayerBaseInfo();
            
            chatCom.ResetShow();
            // A reset always turns avatar clicks back on.
            SwitchHeadClick(true);
        }

        public Vector3 GetHeadPos() { return _userAvatarInfo.position; }

        /// <summary>
        /// 头像能否响应点击事件
        /// </summary>
        /// <param name="isable"> 1，可响应点击事件，0 不可响应点击事件 </param>
        public void SwitchHeadClick(bool isable)
        {
            // Only the avatar button follows the argument; the store button is set enabled in both
            // cases.
            _playerInfoBtn.enabled = isable;
            if (_storeBtn != null)
            {
                _storeBtn.enabled = true;   //金币按钮续货期间也能点击进入商城
            } 
        }

        /// <summary>
        /// Unlike Reset, this keeps the scales, name and gold and clears only the doubling marks
        /// and the chat.
        /// </summary>
        public void MyHeadReset()
        {
            ClearPlayerJiaBeiInfo();
            chatCom.ResetShow();
        }

        /// <summary>
        /// Unity's bool conversion on Transform is false for null and for destroyed objects, so
        /// prefabs without these nodes are skipped.
        /// </summary>
        private void ClearPlayerJiaBeiInfo()
        {
            //隐藏周赛加倍倍数显示
            if(_superJiabei)
            {
                _superJiabei.SetTransActive(false);
            }
            if (_jiabei)
            {
                _jiabei.SetTransActive(false);
            }
        }

        /// <summary>
        /// The title and gold are hidden by scale; UpdateTitle and UpdatePlayerNormalGold set them
        /// visible again.
        /// </summary>
        private void ClearPlayerBaseInfo()
        {
            _titleInfo.localScale = Vector3.zero;
            _goldInfo.localScale = Vector3.zero;
        }

        public virtual void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale = Vector3.one;

            // For the own player the minimum width is 302 (142 + 160); for others it is 160.
            float offsetSize = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;
            // StartCoroutine fails on an inactive object, so a hidden panel keeps its old
            // background width until the next update while it is active.
            if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
            {
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, offsetSize));
            }
        }

        // 调整背景图片的大小
        protected IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0f)
        {
            if (bg != null && txt != null)
            {
                // Waits one frame so the text's RectTransform can take the size of the new string
                // before its width is read.
                yield return 0;

                // The background is widened to text width plus 142 only if that is wider than the
                // minimum. Example: minimum 302 and text 200 gives 342, while text 100 keeps 302.
                // A minimum of 160 never passes the first test, so other players always get 160.
                if (coinWidth > COIN_BG_WIDTH && coinWidth < txt.sizeDelta.x + BG_OFFSET_NORMAL)
                    bg.sizeDelta = new Vector2(txt.sizeDelta.x + BG_OFFSET_NORMAL, bg.sizeDelta.y);
                else
                    bg.sizeDelta = new Vector2(coinWidth, bg.sizeDelta.y);
            }
            else
            {
                QDebug.LogError("AdjustBgImgSizeByTxtWidth bg or txt is null. bg = " + bg + ", txt = " + txt);
            }
        }

        /// <summary>
        /// 更新称号 
        /// </summary> 
        public virtual void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            // Grades start at 1 and are turned into a zero-based level; 0 or negative grades clamp
            // to level 0.
            int lvl = Mathf.Max(0, titleGrade - 1);  
            // 计算称号背景图片
            int nBg = Singleton<UserTitleMgr>.Instance.CountTitleBg(lvl);
            string sprBg = Singleton<UserTitleMgr>.Instance.titleBg[nBg];
            // An empty or null name hides both the name background and the text.
            bool isEmpty = string.IsNullOrEmpty(userName);
            _userNameBgImg.gameObject.SetActive(!isEmpty);
            _userNameText.gameObject.SetActive(!isEmpty);

            // Long names are shortened by the shared helper with a limit of 3 before display.
            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);

            // Showing a title also brings back the normal info at its start scale and shows the
            // title at a uniform scale, 0.85 by default.
            _normalInfo.localScale = startNormalInfoScale;
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }
        #region 玩家头像相关
        // 更新头像
        public void NewUpdateUserAvatar(string purl)
        {
            // With anonymity on, the URL is cleared before the placeholder is set, so the real
            // picture is not loaded into it.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _picUrl.ClearImgUrl();
                MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>());
            }
            else
            {               
                _picUrl.ImgUrl = purl;
            }
            // This is the avatar root, two levels above the picture, and it undoes the zero scale
            // set by Reset.
            _picUrl.transform.parent.parent.localScale = Vector3.one;
        }

        // 更新头像
        public void UpdateUserAvatar(string purl, int kindId)
        {
            // Unlike NewUpdateUserAvatar, this leaves the avatar root's scale as it is.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _picUrl.ClearImgUrl();
                MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>());
            }
            else
            {                
                // The kind id goes to the helper as a string of the form "item:" followed by the
                // number.
                string kindIdStr = $"item:{kindId}";
                GameCommon.SetHeadAvatar( _picUrl, purl, kindIdStr);
            }
        }

        public void SetAntiCheatingAvatar()
        {
            //反作弊过程头像小问号所有人看到的都一样所以这块不识别，直接加载小问号头像
            _picUrl.ClearImgUrl();
            MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), true);
        }
        #endregion

        //头像匿名化
        public void ResetUserAvatar_AnonyMity(bool isDiZhu)
        {
            //头像设为地主帽子，农民小问号
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _picUrl.ClearImgUrl();
                MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), isDiZhu);
            }
        }
        
        /// <summary>
        /// 加载大厅玩家头像
        /// </summary>
        /// <param name="rewardData"></param>
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            // Both child nodes must exist under the frame node, or gameObject throws.
            GameObject rewardPicGO = _rewardKuang.transform.Find("pic").gameObject;
            GameObject rewardImagePicGo = _rewardKuang.transform.Find("local_reward_pic").gameObject;

            // With anonymity on, the fixed local frame is loaded, and only when it has loaded is
            // it shown, the web picture hidden and all children of the local image hidden.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                string picUrl = "UI/Atlas/localPicDecoration/touxiang/6200.png";
                GameCommon.LoadImage(rewardImagePicGo.GetComponent<Image>(), picUrl, ImageSizeType.None,
                    () =>
                    {
                        rewardImagePicGo.SetActive(true);
                        rewardPicGO.SetActive(false);
                        for (int i = 0; i < rewardImagePicGo.transform.childCount; i++)
                        {
                            rewardImagePicGo.transform.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    });
            }
            else
            {
                //大厅不用传onDone回调 头像回调会有问题
                GameCommon.ShowPlayerHeadFrame(rewardPicGO,rewardImagePicGo, rewardData.kindId,rewardData.picUrl,ImageSizeType.NativeSize);
            }
        }

        #region 退回记牌器相关
        private GameObject _refundCardObj = null;             // 退回记牌器牌背
        private Transform  _refundAniTrans = null;            // 退回记牌器飞动画
        private Sequence   _refundSeq = null;                 // 退回记牌器动画序列
        bool _isDoAni = false;

        /// <summary>
        /// Does nothing if the prefab has no refund card or the card is already visible.
        /// </summary>
        public void ShowRefundCard(bool isNeedFlyAni)
        {
            if (null == _refundCardObj || true == _refundCardObj.activeSelf)
                return;

            if (true == isNeedFlyAni)
            {
                DoRefundAni();
            }
            else
            {
                _refundCardObj.SetActive(true);
            }
        }        

        public void ResetRefund()
        {
            // Skipped while the fly sequence runs; otherwise the callback would show the card
            // again after the reset.
            if (null == _refundCardObj || null != _refundSeq)
                return;

            _refundCardObj.SetActive(false);
            _isDoAni = false;
            if (null != _refundAniTrans)
            {
                _refundAniTrans.gameObject.SetActive(false);
            }
        }

        

        /// <summary>
        /// The _isDoAni flag stays true after the flight ends and only ResetRefund clears it, so
        /// the card flies at most once per reset.
        /// </summary>
        void DoRefundAni()
        {
            if (null != _refundSeq || null == _refundAniTrans || true == _isDoAni)
                return;
            
            _isDoAni = true;
            
            // The flyer starts at a fixed local point with zero width, so the first tween opens it
            // sideways.
            Vector3 startPos = new Vector3(538f, 334f);
            Vector3 startScale = new Vector3(0f, 1f, 1f);

            _refundAniTrans.localPosition = startPos;
            _refundAniTrans.localScale = startScale;

            // Waypoints are read after the start position is set. The middle point is the midpoint
            // moved by (-1, 1, 0) in world units, which bends the Catmull-Rom path into an arc.
            Vector3[] Waypoints =
            {
                _refundAniTrans.position,
                (_refundAniTrans.position + _refundCardObj.transform.position) / 2 + new Vector3(-1f, 1f, 0f),
                _refundCardObj.transform.position,
            };

            _refundAniTrans.gameObject.SetActive(true);

            _refundSeq = DOTween.Sequence();

            // Timeline: 0.2 s open, 0.3 s pause, then 0.6 s along the path while Join shrinks it
            // to 0.22, about 1.1 s in all.
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutQuart));
            _refundSeq.AppendInterval(0.3f);
            _refundSeq.Append(_refundAniTrans.DOPath(Waypoints, 0.6f, PathType.CatmullRom, PathMode.Full3D, 10));
            _refundSeq.Join(_refundAniTrans.DOScale(0.22f, 0.6f));
            // At the end the flyer is swapped for the real card, and clearing _refundSeq lets
            // ResetRefund work again.
            _refundSeq.AppendCallback(delegate {
                _refundAniTrans.gameObject.SetActive(false);
                _refundCardObj.SetActive(true);
                _refundSeq = null;
            });
        }
        #endregion
        
        #region 商城
        protected Transform storeTrans;
        private Button _storeBtn;
        
        /// <summary>
        /// The store is opened with the gold text as shown, already formatted for display.
        /// </summary>
        void OnClickStoreBtn()
        {
            //请求商城数据
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }
        #endregion

        #region 语音包相关
        /// <summary>
        /// Found in Init and hidden there; no other use in this class.
        /// </summary>
        GameObject partnerVoice;
        Image partnerHead;
        #endregion

        #region 相关狙击称号和动画的节点
        /// <summary>
        /// Public anchors for sniper titles and their animation; they may be null if the prefab
        /// lacks them.
        /// </summary>
        public Transform sniperAnchorPos;
        public Transform sniperAnchorHunter;
        #endregion
        #region 最大牌相关
        /// <summary>
        /// Public heart nodes; the image and count are only looked up when the heart node exists.
        /// </summary>
        public Transform heartTrans;
        public Image heartImg;
        public Text heartCountTxt;
        public Transform heartAniPos;
        #endregion
    }
}
