/*
 * Drives one player's head panel in a fan-match table: it finds the avatar, title, name and gold
 * widgets once in Init, fills them from update calls, and hides them again on reset. Hiding is
 * mostly done by setting a scale to zero, and showing by restoring it, so UpdateTitle brings back
 * the title and normal info and UpdatePlayerNormalGold brings back the gold row after Reset. Gold
 * text changes trigger a one-frame-delayed coroutine that resizes the gold background to fit the
 * text. A separate refund marker can appear directly or after a DOTween fly-in, and a shared
 * sequence field plus a flag keep that animation from overlapping or replaying until ResetRefund.
 */
using System.Collections;
using DDZ;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ
{
    public class FansMatchJDHeadBase : DDZMonoBehaviour
    {
        // 金币icon的资源路径
        private const string goldIconPath = "UI/Atlas/table_base/other/coin.png";
        // 比赛场得分icon资源路径
        private const string scoreIconPath = "UI/Atlas/FansMatch/score.png";

        // 玩家入口
        protected Button _playerInfoBtn = null;
        /// <summary>
        /// Extra background width added for the local player's gold row and used as padding around
        /// the text width when resizing; virtual so a subclass can change the layout.
        /// </summary>
        public virtual int BG_OFFSET_NORMAL => 142;
        // default container's width.
        public virtual float COIN_BG_WIDTH => 160f;
        // 玩家gold和bg图片
        protected Transform _normalInfo;
        // 玩家头像
        public Transform _userAvatarInfo;
        //发魔法表情的挂点
        public Transform magicSendPos;
        //收到魔法表情的挂点
        public Transform magicGetPos;
        //地主帽动画的挂点
        public Transform dizhumaoPos;
        //头像Ui特效挂点
        public Transform fxHeadUiPos;
        // startNormalInfoScale 
        protected Vector3 startNormalInfoScale;

        // startTitleInfo 
        protected Vector3 startTitleInfoScale;

        // 头衔
        protected Transform _titleInfo;
        // 用户昵称背景
        protected Image _userNameBgImg;
        // 用户昵称
        protected Text _userNameText;
        // 钱
        protected Transform _goldInfo;
        protected Image _goldIcon;
        protected Text _goldCountTxt;
        // 神翻倍
        protected Transform _superJiabei;
        // 翻倍
        protected Transform _jiabei;
        // 点击聊天气泡组件
        public UIChatCom chatCom;
        // 加金币的数字特效
        protected Transform _goldFlyFxParent;
        // 玩家数据的背景
        protected RectTransform _rectNormalBg;
        // 玩家数据的数字
        protected RectTransform _rectNormalCount;
        protected URLRawImage _picUrl;
        protected GameObject _rewardKuang;
        protected URLRawImage _guajianImg;
        protected Image _honorImg; //称号

        protected GameObject _aiHeadGo;
        
        private GameObject _refundCardObj;      // 退牌标志
        private Transform _refundAniTrans;
        /// <summary>
        /// Non-null only while the refund fly-in is playing, so other methods can test it to see
        /// whether the animation is in progress.
        /// </summary>
        Sequence _refundSeq;
        private bool _isDoAni;                  // 是否正在执行退牌动画

        protected Transform storeTrans; //进入商店的按T
        public Button _storeBtn;
        private GameObject partnerVoice;
        private Image partnerHead;
        /// <summary>
        /// Set by the first Init so that Awake and any later explicit Init call do not find the
        /// widgets again or add a second UIChatCom.
        /// </summary>
        private bool hasInit = false;
        // 上联服务器4.0要求 头像，名字，头衔，金豆，超级加倍图标
        protected virtual void Awake()
        {
            Init();
        }
        public virtual void Init()
        {
            if (hasInit) {
                return;
            }
            hasInit = true;
            _playerInfoBtn = transform.Find("userAvatar").GetComponent<Button>();
            _normalInfo = transform.Find("Normal");
            // The scale is captured here before Reset zeroes it, so UpdateTitle can restore the
            // prefab's own scale instead of assuming one.
            startNormalInfoScale = _normalInfo.localScale;

            _userAvatarInfo = transform.Find("userAvatar");

            _titleInfo = transform.Find("touxian");
            startTitleInfoScale = _titleInfo.localScale;
            _userNameBgImg = _titleInfo.Find("namebg").GetComponent<Image>();
            _userNameText = _titleInfo.Find("namebg/username").GetComponent<Text>();

            _goldInfo = _normalInfo.Find("GoldInfo");
            _goldIcon = _normalInfo.Find("GoldInfo/Icon").GetComponent<Image>();
            _goldCountTxt = _normalInfo.Find("GoldInfo/Count").GetComponent<Text>();
            _superJiabei = _normalInfo.Find("SuperJiabei");
            _jiabei = _normalInfo.Find("Jiabei");
            // The icon is chosen once per Init: the score icon in score matches, the coin icon
            // otherwise.
            if (MonoSingleton<FansMatchJDManager>.Instance.isMatch_Score) {
                GameCommon.LoadImage(_goldIcon, scoreIconPath, ImageSizeType.None, null, false);
            }
            else {
                GameCommon.LoadImage(_goldIcon, goldIconPath, ImageSizeType.None, null, false);
            }

            var chatCanvasTF = transform.Find("ChatCanvas");
            chatCom = chatCanvasTF.gameObject.AddComponent<UIChatCom>();

            _goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");

            _rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
            _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();

            _picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
            // The honor, refund, store and partnerVoice children may be absent from the prefab, so
            // their lookups are null-guarded and later code checks for null.
            _honorImg = _userAvatarInfo.Find("honor")?.GetComponent<Image>();
            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;
            magicSendPos = transform.Find("Pos/magicSendPos");
            magicGetPos = transform.Find("Pos/magicGetPos");
            dizhumaoPos = transform.Find("Pos/dizhumaoPos");
            fxHeadUiPos = transform.Find("Pos/FxHeadUiPos");
            Transform refundTrans = transform.Find("refund");
            if(refundTrans != null)
            {
                _refundCardObj = refundTrans.gameObject;
            }
            _refundAniTrans = transform.Find("refund_ani");
            storeTrans = transform.Find("Normal/Bg/game_store");
            if (storeTrans != null) {
                _storeBtn = storeTrans.GetComponent<Button>();
                _storeBtn.RegisterButtonClickEvent(OnClickStoreBtn);
            }
            
            partnerVoice = transform.Find("partnerVoice")?.gameObject;
            // The partner voice widget starts hidden, and the null-conditional chain skips the
            // head lookup entirely when the widget is missing.
            partnerVoice?.SetActiveEx(false);
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
        }

        /// <summary>
        /// 重置显示
        /// </summary>
        public void Reset()
        {
            // Zero scale hides these parts without deactivating them, so the object stays active
            // and coroutines can still run on it.
            _normalInfo.localScale = Vector3.zero;
            _titleInfo.localScale = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;

            ClearPlayerJiaBeiInfo();
            ClearPlayerBaseInfo();
            chatCom.ResetShow();
            // Clicking the head is re-enabled here, and the caller disables it again for the local
            // player.
            SwitchHeadClick(true);
        }

        public void SwitchHeadClick(bool isable)
        {
            //本地玩家不可点击头像打开信息界面
            _playerInfoBtn.enabled = isable;
            if(_storeBtn != null) {
                _storeBtn.enabled = true;
            }
        }

        /// <summary>
        /// 本人是否要重置
        /// </summary>
        public void MyHeadReset()
        {
            // Unlike Reset, this keeps the avatar, title and gold visible and only clears the
            // doubling marks and chat bubble.
            ClearPlayerJiaBeiInfo();
            chatCom.ResetShow();
        }

        private void ClearPlayerJiaBeiInfo()
        {
            if (_superJiabei)
            {
                _superJiabei.SetTransActive(false);
            }
            if (_jiabei)
            {
                _jiabei.SetTransActive(false);
            }
        }

        private void ClearPlayerBaseInfo()
        {
            _titleInfo.localScale = Vector3.zero;
            _goldInfo.localScale = Vector3.zero;
        }

        public void SetActive(bool isActive)
        {
            // The object is toggled only when the requested state differs from its current one.
            if (isActive != this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(isActive);
            }
        }

        /// <summary>
        /// 更新玩家金豆
        /// </summary>
        /// <param name="num"></param>
        public void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            // The label shows the formatted string of num, not the raw number, and the store
            // button later passes that same string on.
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale = Vector3.one;

            // The local player gets the wider background. With the default values that is 142 +
            // 160 = 302, while other players get 160.
            float width = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;
            // Unity cannot start a coroutine on an inactive object, so the resize is skipped while
            // the panel or its background is hidden.
            if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
            {
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, width));
            }
        }

        //调整玩家头像信息中的金币背景图的宽度，通过完成赋值数值以后数值文本的宽度来决定
        private IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0f)
        {
            if (null != bg && null != txt)
            {
                // The coroutine waits one frame so that it reads the text's sizeDelta after the
                // new string has been laid out, not in the same frame it was assigned.
                yield return 0;
                // Only the wider local-player width can grow past its base. With a text width of
                // 200, 302 < 200 + 142 = 342, so the background becomes 342. With a text width of
                // 100 it stays 302, and other players always get exactly 160 because 160 is not
                // greater than 160.
                if (coinWidth > COIN_BG_WIDTH && coinWidth < txt.sizeDelta.x + BG_OFFSET_NORMAL) {
                    bg.sizeDelta = new Vector2(txt.sizeDelta.x + BG_OFFSET_NORMAL, bg.sizeDelta.y);
                }
                else {
                    bg.sizeDelta = new Vector2(coinWidth, bg.sizeDelta.y);
                }
            }
            else
            {
                QDebug.LogError("AdjustBgImgSizeByTxtWidth bg or txt is null. bg = " + bg + ", txt = " + txt);
            }
        }
        
        public virtual void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            // Grades are one-based, and this clamps them to a zero-based order that is never
            // negative: grade 0 or 1 gives 0, and grade 3 gives 2.
            int titleOrder = Mathf.Max(0, titleGrade - 1);
            int index = Singleton<UserTitleMgr>.Instance.CountTitleBg(titleOrder);
            var prefabPath = Singleton<UserTitleMgr>.Instance.titleBg[index];
            
            bool isEmptyNameText = string.IsNullOrEmpty(userName);
            // An empty user name hides both the name text and its background rather than showing
            // an empty plate.
            _userNameBgImg.gameObject.SetActive(!isEmptyNameText);
            _userNameText.gameObject.SetActive(!isEmptyNameText);
            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3); 

            // This is where the normal info becomes visible again after Reset, and the title is
            // shown at the requested uniform scale.
            _normalInfo.localScale = startNormalInfoScale;
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }
        
        public void UpdateUserAvatar(string purl, int kindId) {
            // In anonymity mode the remote URL is cleared and a placeholder head is set, and the
            // method returns before any real avatar is loaded.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo)) {
                _picUrl.ClearImgUrl();
                MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), false);
                return;
            }
            // The decoration key is built from the kind id, so kindId 12 gives "item:12".
            var decorationKey = string.Format("item:{0}", kindId);
            //头像平滑加载
            GameCommon.SetHeadAvatar(_picUrl, purl, decorationKey, 1f, true);
        }
        
        /// <summary>
        /// 前端需要处理的事情
        /// 需要第二次处理头像的清空
        /// 为什么要清空：游戏中断开，数据没有清理掉，会存在坑位没有清理干净
        /// </summary>
        public void ResetUserAvatar_AnonyMity(bool isDiZhu) {
            // This repeats the anonymity placeholder step, passing whether the player is the
            // landlord, so that a seat left over from a disconnect is overwritten.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo)) {
                _picUrl.ClearImgUrl();
                MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), isDiZhu);
            }
        }
        
        
        /// <summary>
        /// 加载本地化的头像
        /// </summary>
        /// <param name="rewardData"></param>
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData) {
            //兼容大小两张图
            GameObject rewardPicGO = _rewardKuang.transform.Find("pic").gameObject;//原有的头像框框
            GameObject rewardImagePicGo = _rewardKuang.transform.Find("local_reward_pic").gameObject;//本地的头像框框
            // In anonymity mode a fixed local frame image is loaded, and only once it has loaded
            // are the local frame shown and the original frame and all the local frame's children
            // hidden.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo)) {
                //默认图
                string path = "UI/Atlas/localPicDecoration/touxiang/6200.png";
                GameCommon.LoadImage(rewardImagePicGo.GetComponent<Image>(), path, ImageSizeType.None, () => {
                    rewardImagePicGo.SetActive(true);
                    rewardPicGO.SetActive(false);
                    for (int i = 0; i < rewardImagePicGo.transform.childCount; i++) {
                        rewardImagePicGo.transform.GetChild(i).gameObject.SetActiveEx(false);
                    }
                }, false);
                return;
            }
            GameCommon.ShowPlayerHeadFrame(rewardPicGO, rewardImagePicGo, rewardData.kindId, rewardData.picUrl);
        }

        /// <summary>
        /// 显示退牌标识
        /// </summary>
        public void ShowRefundCard(bool isNeedFlyAni)
        {
            // Nothing happens when the refund marker is missing or already showing, so repeated
            // calls do not replay the animation.
            if (_refundCardObj == null || _refundCardObj.activeSelf)
            {
                return;
            }

            if(isNeedFlyAni)
            {
                DoRefundAni();
            }
            else
            {
                _refundCardObj.SetActive(true);
            }
        }

        private void DoRefundAni()
        {
            // _isDoAni stays true after the animation ends and is cleared only by ResetRefund, so
            // the fly-in plays at most once between resets.
            if(_refundSeq != null || _refundAniTrans == null || _isDoAni)
            {
                return;
            }
            _isDoAni = true;

            // The flying marker starts at a fixed local position, flattened to zero width so that
            // the first tween pops it open.
            var worldPos = new Vector3(538f, 334f);
            var sourceScale = new Vector3(0f, 1f, 1f);
            _refundAniTrans.localPosition = worldPos;
            _refundAniTrans.localScale = sourceScale;

            // The world positions are read after the start position is set. The middle control
            // point is the midpoint shifted by (-1, 1, 0), so the Catmull-Rom path through three
            // points bends instead of running straight.
            Vector3[] path = new Vector3[]
            {
                _refundAniTrans.position,
                (_refundAniTrans.position + _refundCardObj.transform.position) / 2f + new Vector3(-1f, 1f, 0f),
                _refundCardObj.transform.position
            };
            _refundAniTrans.gameObject.SetActive(true);

            _refundSeq = DOTween.Sequence();
            // Timeline: 0.2s pop to full scale, 0.3s pause, then 0.6s along the path while
            // shrinking to 0.22, which is about 1.1s in all before the callback swaps the flier
            // for the static marker.
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack))
                      .AppendInterval(0.3f)
                      .Append(_refundAniTrans.DOPath(path, 0.6f, PathType.CatmullRom, PathMode.Full3D, 10))
                      .Join(_refundAniTrans.DOScale(0.22f, 0.6f))
                      .AppendCallback(()=>
                      {
                          _refundAniTrans.gameObject.SetActive(false);
                          _refundCardObj.SetActive(true);
                          _refundSeq = null;
                      });
        }

        public void ResetRefund()
        {
            // A reset is ignored while the fly-in is running, so the sequence's callback will
            // still show the marker when the animation finishes.
            if (_refundCardObj == null || _refundSeq != null)
            {
                return;
            }

            _refundCardObj.SetActive(false);
            // Clearing the flag here lets the next ShowRefundCard run the fly-in again.
            _isDoAni = false;
            if (_refundAniTrans != null) {
                _refundAniTrans.gameObject.SetActive(false);
            }
        }

        private void OnClickStoreBtn()
        {
            // The store receives the displayed gold string as it appears in the label, not a
            // numeric amount.
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);

        }
    }
}
