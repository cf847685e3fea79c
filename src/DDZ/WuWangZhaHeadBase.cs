/*
 * Controls one player's head display on the table: avatar, name title, gold count, double markers,
 * chat, and an animated refund card. Init caches child objects by fixed paths once, through Awake
 * or an earlier call guarded by hasInit, and every other method relies on those cached references.
 * Reset and ClearPlayerBaseInfo hide parts by scaling them to zero, and UpdateTitle and
 * UpdatePlayerNormalGold bring them back by setting their scale. The avatar and frame methods
 * check AnonyMityManager and swap in default images when user info is anonymized. The refund card
 * shows either at once or after a DOTween fly-in, with _refundSeq and _isDoAni keeping to one
 * animation.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    public class WuWangZhaHeadBase : DDZMonoBehaviour
    {
        #region 头像相关
        /// <summary>
        /// Sits on the same userAvatar object as _userAvatarInfo, and SwitchHeadClick turns it on
        /// or off.
        /// </summary>
        protected Button _playerInfoBtn;
        #endregion

        #region 玩家非头像信息
        protected Transform _normalInfo;
        public Transform _userAvatarInfo;

        public Transform magicSendPos;//魔法表情的飞出Pos
        public Transform magicGetPos;//魔法接收的飞入Pos

        public Transform dizhumaoPos;
        public Transform fxHeadUiPos;

        public Transform sniperAnchorPos;//狙击AnchorPos
        public Transform sniperAnchorHunter;

        public Image defending_defendIcon;
        public Image defending_attackerIcon;
        #endregion

        /// <summary>
        /// Captured in Init, so UpdateTitle can restore the prefab scale after Reset has zeroed it.
        /// </summary>
        protected Vector3 startNormalInfoScale;
        protected Vector3 startTitleInfoScale;

        #region 玩家模式部分展示
        protected Transform _titleInfo;
        protected Image _userNameBgImg;
        protected Text _userNameText;

        protected Transform _goldInfo;
        protected Text _goldCountTxt;
        protected Transform _superJiabei;//超级加倍提示
        protected Transform _jiabei;//加倍提示

        public UIChatCom chatCom; //语音、魔法表情、聊天框、闹钟

        protected Transform _goldFlyFxParent;
        protected RectTransform _rectNormalBg;
        protected RectTransform _rectNormalCount;

        protected URLRawImage _picUrl;
        protected GameObject _rewardKuang;
        protected URLRawImage _guajianImg;
        protected Image _honorImg;
        protected GameObject _aiHeadGo;

        /// <summary>
        /// Optional: it stays null when the prefab has no refund child, and both refund methods
        /// then return early.
        /// </summary>
        private GameObject _refundCardObj; //护底牌
        private Transform _refundAniTrans; //护底牌飞到顶部位置的动画
        /// <summary>
        /// Non-null only while the fly-in plays; ResetRefund is ignored during that time.
        /// </summary>
        private Sequence _refundSeq;
        /// <summary>
        /// Set when the fly-in starts and cleared only by ResetRefund, so a finished animation
        /// still blocks a second one until a reset.
        /// </summary>
        private bool _isDoAni;
        #endregion

        protected Transform storeTrans;
        private Button _storeBtn;
        private GameObject partnerVoice;
        private Image partnerHead;
        /// <summary>
        /// Virtual, so subclasses can change the widths used to size the gold background.
        /// </summary>
        public virtual int BG_OFFSET_NORMAL { get { return 142; } }
        public virtual float COIN_BG_WIDTH { get { return 160; } }

        protected static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();
        private static readonly Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>();
        private static readonly Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>();



        /// <summary>
        /// Init is also public and guarded, so callers can run it before Awake without a double
        /// setup.
        /// </summary>
        protected virtual void Awake()
        {
            Init();
        }
        bool hasInit = false;
        public virtual void Init()
        {
            if (hasInit)
                return;
            hasInit = true;


            _playerInfoBtn = transform.Find("userAvatar").GetComponent<Button>();
            _normalInfo = transform.Find("Normal");
            startNormalInfoScale = _normalInfo.localScale;
            _userAvatarInfo = transform.Find("userAvatar");

            _titleInfo = transform.Find("touxian");
            startTitleInfoScale = _titleInfo.localScale;
            _userNameBgImg = _titleInfo.Find("namebg").GetComponent<Image>();
            _userNameText = _titleInfo.Find("namebg/username").GetComponent<Text>();
            _goldInfo = _normalInfo.Find("GoldInfo");
            _goldCountTxt = _normalInfo.Find("GoldInfo/Count").GetComponent<Text>();
            _superJiabei = _normalInfo.Find("SuperJiabei");
            _jiabei = _normalInfo.Find("Jiabei");

            var chatCan = transform.Find("ChatCanvas");

            chatCom = chatCan.gameObject.AddComponent<UIChatCom>();

            _goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");
            _rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
            _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();

            _picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
            // The honor child may be missing, which leaves _honorImg null.
            _honorImg = _userAvatarInfo.Find("honor")?.GetComponent<Image>();
            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;

            magicSendPos = transform.Find("Pos/magicSendPos");
            magicGetPos = transform.Find("Pos/magicGetPos");
            dizhumaoPos = transform.Find("Pos/dizhumaoPos");
            fxHeadUiPos = transform.Find("Pos/FxHeadUiPos");
            sniperAnchorPos = transform.Find("Pos/sniperAnchorPos");
            sniperAnchorHunter = transform.Find("sniperAnchorHunter");

            // The defend icons, refund objects, store button and partnerVoice are optional
            // children; when missing, their fields stay null.
            var defendIcon = transform.Find("defendIcon");
            if (defendIcon != null)
            {
                defending_defendIcon = defendIcon.Find("defender").GetComponent<Image>();
                defending_attackerIcon = defendIcon.Find("attacker").GetComponent<Image>();
            }

            var temp = transform.Find("refund");
            if (temp != null)
            {
                _refundCardObj = temp.gameObject;
            }
            _refundAniTrans = transform.Find("refund_ani");


            storeTrans = transform.Find("Normal/Bg/game_store");

            if (storeTrans != null)
            {
                _storeBtn = storeTrans.GetComponent<Button>();
                // The store button is wired only when its child exists.
                GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn);
            }

            //语音房用的
            partnerVoice = transform.Find("partnerVoice")?.gameObject;
            // The partner voice display starts hidden.
            partnerVoice?.SetActiveEx(false);
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();

        }

        /// <summary>
        /// 重新设置
        /// </summary>
        public void Reset()
        {
            // Parts are hidden by zero scale rather than deactivation, and UpdateTitle and
            // UpdatePlayerNormalGold restore them.
            _normalInfo.localScale = Vector3.zero;
            _titleInfo.localScale = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;
            ClearPlayerJiaBeiInfo();
            ClearPlayerBaseInfo();
            chatCom.ResetShow();
            SwitchHeadClick(true);
        }

        /// <summary>
        /// Only the avatar button follows isable; the store button, when present, is enabled either
        /// way.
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
        /// 清空玩家的勾选状态
        /// </summary>
        public void MyHeadReset()
        {
            // Unlike Reset, this keeps the title, gold and avatar visible and clears only the
            // double markers and chat.
            ClearPlayerJiaBeiInfo();
            chatCom.ResetShow();
        }

        /// <summary>
        /// 清空玩家的加倍信息
        /// </summary>
        private void ClearPlayerJiaBeiInfo()
        {
            if (_superJiabei)
                _superJiabei.SetTransActive(false);
            if (_jiabei)
                _jiabei.SetTransActive(false);
        }

        /// <summary>
        /// 清空玩家的基础信息
        /// </summary>
        private void ClearPlayerBaseInfo()
        {
            _titleInfo.localScale = Vector3.zero;
            _goldInfo.localScale = Vector3.zero;
        }

        /// <summary>
        /// 设置玩家是否显示
        /// </summary>
        /// <param name="isActive"></param>
        public void SetActive(bool isActive)
        {
            // Skips the call when the state already matches.
            if (isActive != gameObject.activeSelf)
            {
                gameObject.SetActive(isActive);
            }
        }

        /// <summary>
        /// 更玩家普通模式（显示金币的模式）
        /// </summary>
        public void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale = Vector3.one;
            // Example: for the player's own head the width is 142 + 160 = 302, to make room for
            // the extra prompt; for others it is 160.
            float width = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;

            //适配，只有自己的头像上会显示离开的提示按钮，会超出普通背景

            if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
            {
                // 尺寸适配要等一帧，画布更新后才能获取到TXT宽度，否则会出现计算用0来偏移，所以移到协程中去执行
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, width));
            }
        }

        /// <summary>
        /// After one frame, a self width (above COIN_BG_WIDTH) grows to the text width plus
        /// BG_OFFSET_NORMAL when that is larger. Example: text 200 gives 342, which replaces 302,
        /// while text 100 gives 242, so 302 is kept. A width of 160 is always used as is.
        /// </summary>
        private IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0)
        {
            if (null != bg && null != txt)
            {
                // Waits one frame so the text's sizeDelta reflects the new gold string.
                yield return 0;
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
                QDebug.LogError("AdjustBgImgSizeByTxtWidth bg or txt is null. bg = " + bg + ", txt = " + txt);
            }
        }

        public virtual void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            // Clamped at 0, so grades 0 and 1 both give background grade 0 and grade 5 gives 4.
            int bgGrade = Mathf.Max(0, titleGrade - 1);
            int _index = Singleton<UserTitleMgr>.Instance.CountTitleBg(bgGrade);
            var bgSp = Singleton<UserTitleMgr>.Instance.titleBg[_index];

            // The name and its background show only for a non-empty name, which is shortened by
            // ConvertLongStr2Short with 3.
            bool isShow = !string.IsNullOrEmpty(userName);
            _userNameBgImg.gameObject.SetActive(isShow);
            _userNameText.gameObject.SetActive(isShow);
            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);

            // Restores the scales zeroed by Reset or ClearPlayerBaseInfo; the title uses scaleSize
            // on all three axes.
            _normalInfo.localScale = startNormalInfoScale;
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }

        public void UpdateUserAvatar(string purl, int kindId)
        {
            // Anonymized heads drop the loaded URL and get the anonymity image with false passed
            // for isDiZhu.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _picUrl.ClearImgUrl();
                MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), false);
            }
            else
            {
                // With anonymity off, the kind id becomes the fallback "item:" string for when
                // purl can't be shown.
                string defHeadUrlBase64 = string.Format("item:{0}", kindId); // 默认头像图片
                GameCommon.SetHeadAvatar(_picUrl, purl, defHeadUrlBase64);
            }
        }

        /// <summary>
        /// 头像显示匿名时，开始游戏后需要重置，头像要显示为默认头像
        /// </summary>
        public void ResetUserAvatar_AnonyMity(bool isDiZhu)
        {
            // Does nothing when user-info anonymity is off.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _picUrl.ClearImgUrl();
                MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), isDiZhu);
            }
        }

        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            GameObject rewardPicGO = _rewardKuang.transform.Find("pic").gameObject;
            GameObject rewardImagePicGo = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                // The sprite loads asynchronously, so the callback checks that _rewardKuang still
                // exists before using it.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Atlas/localPicDecoration/touxiang/6200.png", typeof(Sprite), (imgSp) =>
                {
                    if (_rewardKuang != null && imgSp != null)
                    {
                        rewardImagePicGo.GetComponent<Image>().sprite = (Sprite)imgSp;
                        rewardImagePicGo.SetActive(true);
                        rewardPicGO.SetActive(false);
                        rewardImagePicGo.GetComponent<Graphic>().color = Color.white;
                        for (int i = 0; i < rewardImagePicGo.transform.childCount; i++)
                        {
                            // Hides every child of the local picture, leaving only the plain
                            // sprite.
                            rewardImagePicGo.transform.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    }
                });
            }
            else
            {
                // rewardData is read only on this path; the anonymized path ignores it.
                GameCommon.ShowPlayerHeadFrame(rewardPicGO, rewardImagePicGo, rewardData.kindId, rewardData.picUrl, ImageSizeType.NativeSize, null);
            }
        }

        /// <summary>
        /// 显示护底牌
        /// </summary>
        public void ShowRefundCard(bool isNeedFlyAni)
        {
            // Returns when there is no refund card or it is already shown.
            if (null == _refundCardObj || _refundCardObj.activeSelf)
                return;
            if (isNeedFlyAni)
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
            // Returns while a sequence runs, when there is no flier, or when _isDoAni is still set
            // from an earlier run.
            if (_refundSeq != null || null == _refundAniTrans || _isDoAni)
                return;
            _isDoAni = true;
            // 起始位置
            Vector3 startPos = new Vector3(538, 334);
            // 起始大小
            Vector3 startScale = new Vector3(0, 1, 1);

            // Starts from a fixed local position with zero x scale, so the first step looks like
            // the card unfolding sideways.
            _refundAniTrans.localPosition = startPos;
            _refundAniTrans.localScale = startScale;

            Vector3[] path = new Vector3[3];
            // Read after localPosition is set, so the path begins at the new start point.
            path[0] = _refundAniTrans.position;
            // The midpoint between the start and the card, offset by (-1, 1, 0), bends the
            // CatmullRom curve into an arc.
            path[1] = (path[0] + _refundCardObj.transform.position) / 2 + new Vector3(-1f, 1, 0);
            path[2] = _refundCardObj.transform.position;

            _refundAniTrans.gameObject.SetActive(true);
            _refundSeq = DOTween.Sequence();
            // Timeline: 0.2 s unfold with OutBack, a 0.3 s pause, then a 0.6 s flight while
            // shrinking to 0.22, for 1.1 s in all.
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
            _refundSeq.AppendInterval(0.3f);
            _refundSeq.Append(_refundAniTrans.DOPath(path, 0.6f, PathType.CatmullRom, PathMode.Full3D));
            _refundSeq.Join(_refundAniTrans.DOScale(0.22f, 0.6f));
            // At the end the flier hides and the card shows. _refundSeq is cleared so ResetRefund
            // works again, but _isDoAni stays set.
            _refundSeq.AppendCallback(() =>
            {
                _refundAniTrans.gameObject.SetActive(false);
                _refundCardObj.SetActive(true);
                _refundSeq = null;
            });
        }

        /// <summary>
        /// 重置护底牌
        /// </summary>
        public void ResetRefund()
        {
            // Ignored while the fly-in plays, so a reset during it does not stop the card from
            // appearing.
            if (null == _refundCardObj || _refundSeq != null)
                return;
            _refundCardObj.SetActive(false);
            // Clearing this lets the next ShowRefundCard(true) animate again.
            _isDoAni = false;
            if (null != _refundAniTrans)
            {
                _refundAniTrans.gameObject.SetActive(false);
            }
        }

        private void OnClickStoreBtn()
        {
            // Passes the shown gold text, not the raw number, to the store view.
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }
    }

}
