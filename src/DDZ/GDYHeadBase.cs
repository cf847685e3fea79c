/*
 * Builds and updates one seat's player head. Awake looks up each child it needs once, and the
 * public methods then show the avatar and frame, the name and title, the gold amount, the doubling
 * markers, the landlord tag or hat, and the refunded card counter. Reset hides the head by scaling
 * its parts to zero, and UpdateTitle and UpdatePlayerNormalGold scale them back. MyHeadReset
 * clears only the per-round state. The refund counter appears either directly or after a DOTween
 * flight, which ResetRefund can cancel.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 玩家头像的显示逻辑
    /// </summary>
    public class GDYHeadBase : MonoBehaviour
    {
        /// <summary>
        /// Resource path templates; {0} marks where a title name or index goes.
        /// </summary>
        private const string TITLE_BG_RES_PATH = "UI/Atlas/commenttitle/titlebg{0}.png";//玩家头像底图频字体位置

        private const string TITLE_NO_BG_RES_PATH = "UI/Atlas/commenttitle/titlenobg{0}.png";//玩家头像无底牌字体位置

        private const string TITLE_DESC_RES_PATH = "UI/Atlas/commenttitle/{0}.png";//头像境界两个字的图片地址

        /// <summary>
        /// Gold background width for other players. The local player's background is this width
        /// plus BG_OFFSET_NORMAL.
        /// </summary>
        private const float COIN_BG_WIDTH = 160f;

        protected Button _playerInfoBtn;

        protected Transform _normalInfo;
        /// <summary>
        /// Scale of Normal captured in Init, so that UpdateTitle can restore it after Reset has
        /// scaled Normal to zero.
        /// </summary>
        protected Vector3 startNormalInfoScale;

        public Transform _userAvatarInfo;

        public Transform magicSendPos;
        public Transform magicGetPos;
        public Transform dizhumaoPos;
        public Transform fxHeadUiPos;

        protected Transform _titleInfo;
        protected Image _titleBgImg; // “超级至尊”的底图。
        protected Image _titleDescImg;//境界两个字的图片
        protected Image _titleNoBgImg;//玩家头像无底牌字体
        protected Image _userNameBgImg;
        protected Text _userNameText;

        protected Transform _goldInfo;
        protected Text _goldCountTxt;
        protected Transform _superJiabei;
        protected Transform _jiabei;

        public QUICountdown chongZhiZhongText;
        public QUICountdown zhifuZhongText;
        public GameObject renshuTextGo;//任输标志
        public UIChatCom chatCom;
        public GDYEmoji emojiCom;
        public UIShareTableCom shareTableCom;

        protected Transform _goldFlyFxParent;
        protected RectTransform _rectNormalBg;
        protected RectTransform _rectNormalCount;

        protected URLRawImage _picUrl;
        protected GameObject _rewardKuang;
        protected URLRawImage _guajianImg;

        protected Image _honorImg;//称号

        protected GameObject _aiHeadGo;//机器人头像

        protected GameObject _dizhuTag;
        public Transform _dizhuMao;

        private GameObject _refundCardObj; // 返还记牌器
        private Transform _refundAniTrans; // 返还记牌器飞行动画
        /// <summary>
        /// Non-null only while a refund flight is running.
        /// </summary>
        private Sequence _refundSeq;
        /// <summary>
        /// Set when a refund flight starts and cleared only in ResetRefund, so a second flight
        /// cannot start until the refund is reset.
        /// </summary>
        private bool _isDoAni;

        private Button _storeBtn;

        /// <summary>
        /// 狙击枪子弹的位置
        /// </summary>
        public Transform sniperAnchorPos;

        public Transform sniperAnchorHunter;

        //语音表情
        private GameObject partnerVoice;
        private Image partnerHead;

        protected virtual void Awake()
        {
            Init();
        }

        /// <summary>
        /// This field is public, so Unity serializes it and a prefab value may replace 142. It is
        /// both the extra background width for the local player and the padding added around the
        /// gold text.
        /// </summary>
        public int BG_OFFSET_NORMAL = 142;

        private void Init()
        {
            // Each Find followed by a member call needs its child to exist, or that call throws.
            // Lookups through ?. (UIShareTableCom, honor, partnerVoice) and game_store may be
            // absent, and then leave their field null.
            _playerInfoBtn = transform.Find("userAvatar").GetComponent<Button>();
            _normalInfo = transform.Find("Normal");
            startNormalInfoScale = _normalInfo.localScale;
            _userAvatarInfo = transform.Find("userAvatar");
            _titleInfo = transform.Find("touxian");
            _titleBgImg = _titleInfo.Find("diban").GetComponent<Image>();
            _titleDescImg = _titleInfo.Find("wenzi").GetComponent<Image>();
            _titleNoBgImg = _titleInfo.Find("dibannobg").GetComponent<Image>();
            _userNameBgImg = _titleInfo.Find("namebg").GetComponent<Image>();
            _userNameText = _titleInfo.Find("namebg/username").GetComponent<Text>();

            _goldInfo = _normalInfo.Find("GoldInfo");
            _goldCountTxt = _normalInfo.Find("GoldInfo/Count").GetComponent<Text>();

            _superJiabei = _normalInfo.Find("SuperJiabei");
            _jiabei = _normalInfo.Find("Jiabei");

            var chatRoot = transform.Find("ChatCanvas");
            // AddComponent attaches new chat and emoji components on each Awake instead of looking
            // them up on the prefab.
            chatCom = chatRoot.gameObject.AddComponent<UIChatCom>();

            var emojiRoot = transform.Find("EmojiCanvas");
            emojiCom = emojiRoot.gameObject.AddComponent<GDYEmoji>();

            shareTableCom = transform.Find("UIShareTableCom")?.GetComponent<UIShareTableCom>();

            _goldFlyFxParent = _normalInfo.Find("GoldInfo/GoldFlyFxParent");

            _rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
            _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();

            _picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
            _honorImg = _userAvatarInfo.Find("honor")?.GetComponent<Image>();
            _dizhuTag = _userAvatarInfo.Find("dizhuTag").gameObject;
            _dizhuMao = _userAvatarInfo.Find("dizhumaoNode").transform;

            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;

            magicSendPos = transform.Find("Pos/magicSendPos");
            magicGetPos = transform.Find("Pos/magicGetPos");

            dizhumaoPos = transform.Find("Pos/dizhumaoPos");
            
            fxHeadUiPos = transform.Find("Pos/FxHeadUiPos");

            sniperAnchorPos = transform.Find("Pos/sniperAnchorPos");
            sniperAnchorHunter = transform.Find("sniperAnchorHunter");

            _refundCardObj = transform.Find("refund").gameObject;
            _refundAniTrans = transform.Find("refund_ani");

            // Both countdown labels are set up the same way and differ only in the text placed
            // before and after the count.
            chongZhiZhongText = transform.Find("chongZhiText").GetComponent<QUICountdown>();
            chongZhiZhongText.InitUI("", "", 3);
            chongZhiZhongText.SetLeftAndRightStr("充值中(", ")", "...");
            
            zhifuZhongText = transform.Find("zhifuZhongText").GetComponent<QUICountdown>();
            zhifuZhongText.InitUI("", "", 3);
            zhifuZhongText.SetLeftAndRightStr("确认支付中(", ")", "...");
            
            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);

            Transform storeTrans = transform.Find("Normal/Bg/game_store");
            if (storeTrans != null)
            {
                _storeBtn = storeTrans.GetComponent<Button>();
                GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn, true);
            }

            //表情语言的处理
            partnerVoice = transform.Find("partnerVoice")?.gameObject;
            // partnerVoice and partnerHead stay null when the prefab lacks that child.
            partnerVoice?.SetActiveEx(false);
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
        }

        public Transform GoldFlyFxParent
        {
            get { return _goldFlyFxParent; }
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // Hides the head by zeroing scales instead of deactivating objects, so the objects
            // themselves stay active.
            _normalInfo.localScale = Vector3.zero;
            _titleInfo.localScale = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;

            ClearPlayerJiaBeiInfo();
            ClearPlayerBaseInfo();
            chatCom.ResetShow();
            emojiCom.ResetShow();
            SwitchHeadClick(true);

            // With the default identity 0 this call reaches ShowDiZhuTableTag, which hides the
            // tag. A hat already placed under _dizhuMao is left as it is.
            ShowDiZhuTag(false);
        }

        public Transform userAvatar
        {
            get { return _userAvatarInfo; }
        }

        /// <summary>
        /// 玩家头像可点击
        /// </summary>
        public void SwitchHeadClick(bool isable)
        {
            _playerInfoBtn.enabled = isable;
            if (_storeBtn != null)
            {
                _storeBtn.enabled = true;
            }
        }

        /// <summary>
        /// 自己头像重置（没退出的时候 其他基础信息是不变的，只需要处理变化的状态几颗）
        /// </summary>
        public void MyHeadReset()
        {
            // Unlike Reset, this leaves the scales, base info and avatar click state alone.
            ClearPlayerJiaBeiInfo(); //清理加倍信息
            chatCom.ResetShow();
            emojiCom.ResetShow();
            ShowDiZhuTag(false);
        }

        /// <summary>
        /// 清除玩家加倍信息
        /// </summary>
        private void ClearPlayerJiaBeiInfo()
        {
            _superJiabei.SetTransActive(false);
            _jiabei.SetTransActive(false);
        }

        /// <summary>
        /// 清除基础信息
        /// </summary>
        private void ClearPlayerBaseInfo()
        {
            _titleInfo.localScale = Vector3.zero;
            _goldInfo.localScale = Vector3.zero;
        }



        /// <summary>
        /// 更新普通玩家顶部金币和底层底部金币的值
        /// </summary>
        public void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale = Vector3.one;
            //刷新背景图片的长度
            float coinBgWidth = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;
            // A coroutine cannot be started on an inactive object. While the head or its
            // background is hidden the resize is skipped, and the width stays as last set.
            if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
            {
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, coinBgWidth));
            }
        }

        private IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0f)
        {
            if (null != bg && null != txt)
            {
                // Waits one frame before reading txt.sizeDelta, so the width reflects the new gold
                // text after layout.
                yield return 0;
                // Only the local player's width (above 160) can grow with the text. Example: with
                // width 302 and text 200 wide, the result is 200 + 142 = 342; with text 100 wide
                // the result would be 242, below 302, so 302 is kept. Other players always get
                // exactly 160.
                if (coinWidth > COIN_BG_WIDTH && coinWidth < txt.sizeDelta.x + BG_OFFSET_NORMAL)
                {
                    bg.sizeDelta = new Vector2(txt.sizeDelta.x + BG_OFFSET_NORMAL, bg.sizeDelta.y);
                }
                else
                {
                    bg.sizeDelta = new Vector2(coinWidth, bg.sizeDelta.y);
                }
            }
            else
            {
                // Null RectTransforms only log an error, and the background keeps its size.
                QDebug.LogError($"AdjustBgImgSizeByTxtWidth bg or txt is null. bg = {bg}, txt = {txt}");
            }
        }

        /// <summary>
        /// 刷新头像称号
        /// </summary>
        protected void UpdateTitle(int titleGrade, float scaleSize = .85f, string userName = "")
        {
            //称号处理入口
            var titleLevel = Mathf.Max(0, titleGrade - 1);
            var titleBgIdx = Singleton<UserTitleMgr>.Instance.CountTitleBg(titleLevel);
            var titleBg = Singleton<UserTitleMgr>.Instance.titleBg[titleBgIdx];

            var isNoNickName = string.IsNullOrEmpty(userName);
            _userNameBgImg.gameObject.SetActive(!isNoNickName);
            _userNameText.gameObject.SetActive(!isNoNickName);
            // The name is shortened with ConvertLongStr2Short and a limit of 3 before display. An
            // empty name hides both the name text and its background.
            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);

            // Restores the scales that Reset and ClearPlayerBaseInfo set to zero. The title scale
            // is uniform, 0.85 by default.
            _normalInfo.localScale = startNormalInfoScale;
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }

        /// <summary>
        /// 称号特效选择
        /// </summary>
        /// <param name="titleBgIndex">Title background index.</param>
        private void TitleEffSelect(int titleBgIndex)
        {
            switch (titleBgIndex)
            {
                case 0:
                case 1:
                    _titleInfo.Find("level2").gameObject.SetActive(false);
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
                default:
                    _titleInfo.Find("level2").gameObject.SetActive(false);
                    break;
            }
            _titleInfo.Find("level3").gameObject.SetActive(false);
            _titleBgImg.transform.GetComponent<Coffee.UIExtensions.UIShiny>().enabled = false;
            _titleDescImg.transform.GetComponent<Coffee.UIExtensions.UIShiny>().enabled = false;
        }

        private void SetTitleImg(Image img, Sprite sprite)
        {
            if (img != null)
            {
                img.sprite = sprite;
                // SetNativeSize makes the image rect match the new sprite's pixel size.
                img.SetNativeSize();
            }
        }
        
        /// <summary>
        /// Static caches shared by every head instance, keyed by string.
        /// </summary>
        private static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();

        private static readonly Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>();

        private static readonly Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>();


        /// <summary>
        /// 头像显示相关
        /// </summary>
        public void UpdateUserAvatar(string purl, int kindId)
        {
            // The cache key depends only on kindId; for example, kindId 7 gives "item:7".
            var cacheKey = $"item:{kindId}";
            GameCommon.SetHeadAvatar(_picUrl, purl, cacheKey);
        }

        /// <summary>
        /// 从本地或web加载头像框
        /// </summary>
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            // Both children must exist under reward_kuang. The frame is shown at the image's
            // native size.
            GameObject box_pic = _rewardKuang.transform.Find("pic").gameObject;
            GameObject box_pic_reward = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            GameCommon.ShowPlayerHeadFrame(box_pic, box_pic_reward, rewardData.kindId, rewardData.picUrl, ImageSizeType.NativeSize);
        }

        /// <summary>
        /// 斗地主标识展示，只处理角色在房间内相对位置没变化的座位
        /// </summary>
        /// <param name="identity"></param>
        public void ShowDiZhuTag(bool show, int identity = 0)
        {
            // Identities 2 and 1 ask the table's dizhuMaoFlyCom to place a hat under _dizhuMao,
            // each only when _dizhuMao has no child yet, so repeated calls add no second hat. Any
            // other identity goes to the table-tag path.
            if (identity == 2)
            {
                //对玩家自己这样表现
                if (_dizhuMao.childCount < 1)
                {
                    // Needs a UITableGDY exactly three parents above this head.
                    transform.parent.parent.parent.GetComponent<UITableGDY>().dizhuMaoFlyCom.SetAnDizhumaoShow(_dizhuMao);
                }
            }
            else if (identity == 1)
            {
                if (_dizhuMao.childCount < 1)
                {
                    transform.parent.parent.parent.GetComponent<UITableGDY>().dizhuMaoFlyCom.SetDizhumaoShow(_dizhuMao);
                }
            }
            else
            {
                // ShowDiZhuTableTag shows only identities 3 and up, so 0 or a negative value hides
                // the tag.
                MonoSingleton<GDYGlobleFunc>.Instance.ShowDiZhuTableTag(_dizhuTag, identity);
            }
        }
        /// <summary>
        /// 展示返还的记牌器，（有时候展示有时候不展示，为了有美感，这里需要做个飞行动画）
        /// </summary>
        /// <param name="isNeedFlyAni"></param>
        public void ShowRefundCard(bool isNeedFlyAni)
        {
            // If the counter is already visible there is nothing to do, and no second flight
            // starts.
            if (_refundCardObj.activeSelf) return;

            // Without the refund_ani child, the counter appears at once even when a flight is
            // requested.
            if (isNeedFlyAni && _refundAniTrans != null)
            {
                DoRefundAni();
            }
            else
            {
                _refundCardObj.SetActive(true);
            }
        }
        /// <summary>
        /// 做一个和玩家左上角头像相似的记牌器悬浮在上面，然后再飞向玩家左上角头像 数据上不方便处理
        /// </summary>
        private void DoRefundAni()
        {
            // _refundSeq covers a flight that is still running, and _isDoAni also covers one that
            // has finished.
            if (_refundSeq != null || _isDoAni) return;

            _isDoAni = true;

            // Fixed local start position. An x scale of 0 lets the copy open horizontally to full
            // size.
            Vector3 startPos = new Vector3(538, 334);
            Vector3 startScale = new Vector3(0, 1, 1);

            _refundAniTrans.localPosition = startPos;
            _refundAniTrans.localScale = startScale;

            // World-space waypoints: the start, a midpoint nudged by (-1, 1, 0) to bend the
            // Catmull-Rom curve, and the real counter's position.
            Vector3[] wayPoints =
            {
                _refundAniTrans.position, (_refundAniTrans.position + _refundCardObj.transform.position) / 2 + new Vector3(-1, 1, 0),
                _refundCardObj.transform.position
            };
            _refundAniTrans.gameObject.SetActive(true);
            _refundSeq = DOTween.Sequence();
            // Timeline: 0.2 s scale-in, a 0.3 s pause, then 0.6 s of flight while shrinking to
            // 0.22. That is about 1.1 s in all before the callback swaps in the real counter.
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, .2f).SetEase(Ease.OutBack));
            _refundSeq.AppendInterval(.3f);
            _refundSeq.Append(_refundAniTrans.DOPath(wayPoints, .6f, PathType.CatmullRom));
            _refundSeq.Join(_refundAniTrans.DOScale(0.22f, .6f));
            _refundSeq.AppendCallback(() =>
            {
                _refundAniTrans.gameObject.SetActive(false);
                _refundCardObj.SetActive(true);
                // Clearing the sequence marks the flight as finished. ResetRefund kills a flight
                // that is still in progress.
                _refundSeq = null;
            });
        }

        /// <summary>
        /// 重置记牌器的返还
        /// </summary>
        public void ResetRefund()
        {
            // Kills a flight in progress, so the completion callback cannot show the counter
            // again after a reset.
            if (_refundCardObj == null) return;
            if (_refundSeq != null)
            {
                _refundSeq.Kill();
                _refundSeq = null;
            }

            // Clearing the flag lets the next ShowRefundCard call start a flight again.
            _isDoAni = false;
            _refundCardObj.SetActive(false);
            if (_refundAniTrans != null) _refundAniTrans.gameObject.SetActive(false);
        }

        private void OnClickStoreBtn()
        {
            // Passes the gold text as displayed, already formatted, to the store view.
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }
    }
}
