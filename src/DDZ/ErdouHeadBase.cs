/*
 * Base behaviour for a player head display. Awake caches child transforms by path; callers then
 * fill the head through UpdateTitle, UpdatePlayerNormalGold and the avatar loaders, and hide it
 * again with Reset. The info blocks are shown and hidden through localScale (zero to hide, one or
 * a title scale to show) rather than SetActive. The gold background is resized one frame later by
 * a coroutine. A refund card can appear at once or through a DOTween fly-in, whose sequence and
 * _isDoAni flag are shared state that ResetRefund clears.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.UI;
using QFramework;

namespace DDZ
{
    public class ErDouHeadBase : MonoBehaviour
    {
        /// <summary>
        /// Gold background widths: other players get COIN_BG_WIDTH (160), and the local player gets
        /// 160 + BG_OFFSET_NORMAL, which is 302 at the default of 142.
        /// </summary>
        private const float COIN_BG_WIDTH = 160f;
        public int BG_OFFSET_NORMAL = 142;
        protected Button _playerInfoBtn;
        protected Transform _normalInfo;
        public Transform _userAvatarInfo;
        public Transform magicSendPos;
        public Transform magicGetPos;
        public Transform dizhumaoPos;
        public Transform fxHeadUiPos;

        protected Transform _titleInfo;
        protected Image _userNameBgImg;
        protected Text _userNameText; //自己的ID
        protected Transform _goldInfo;
        protected Text _goldCountTxt;
        protected Transform _superJiabei;
        protected Transform _jiabei;
        public UIChatCom chatCom;
        protected Transform _goldFlyFxParent;
        protected RectTransform _rectNormalBg;
        protected RectTransform _rectNormalCount;

        protected URLRawImage _picUrl;
        protected GameObject _rewardKuang;
        protected URLRawImage _guajianImg;
        protected GameObject _aiHeadGo;
        
        // 退牌按钮图标
        private GameObject _refundCardObj;
        private Transform _refundAniTrans;
        /// <summary>
        /// _refundSeq is non-null only while a fly-in plays, and together with _isDoAni it gates
        /// DoRefundAni.
        /// </summary>
        private Sequence _refundSeq;
        private bool _isDoAni = false;
        private Button _storeBtn;
        
        //称号的配置信息
        private static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>(); //称号图片
        private static readonly Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>(); //称号图片
        private static readonly Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>(); //称号图片
        
        /// <summary>
        /// Virtual so subclasses can extend Awake; an override must call base.Awake, or the cached
        /// references stay null.
        /// </summary>
        protected virtual void Awake()
        {
            Init();
        }

        private void Init()
        {
            // Transform.Find returns null for a missing path, and most results here are
            // dereferenced at once, which throws; game_store, refund_ani and the four Pos children
            // are stored without being dereferenced.
            _playerInfoBtn = transform.Find("userAvatar").GetComponent<Button>();
            _normalInfo = transform.Find("Normal");
            _userAvatarInfo = transform.Find("userAvatar");

            _titleInfo = transform.Find("touxian");
            _userNameBgImg = _titleInfo.Find("namebg").GetComponent<Image>();
            _userNameText = _titleInfo.Find("namebg/username").GetComponent<Text>();

            _goldInfo = _normalInfo.Find("GoldInfo");
            _goldCountTxt = _normalInfo.Find("GoldInfo/Count").GetComponent<Text>();
            _superJiabei = _normalInfo.Find("SuperJiabei");
            _jiabei = _normalInfo.Find("Jiabei");
            Transform chatCanvas = transform.Find("ChatCanvas");
            chatCom = chatCanvas.gameObject.AddComponent<UIChatCom>();
            _goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");
            _rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
            _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();
            
            _picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;
            magicSendPos = transform.Find("Pos/magicSendPos");
            magicGetPos = transform.Find("Pos/magicGetPos");
            dizhumaoPos = transform.Find("Pos/dizhumaoPos");
            fxHeadUiPos = transform.Find("Pos/FxHeadUiPos");
            _refundCardObj = transform.Find("refund").gameObject;
            _refundAniTrans = transform.Find("refund_ani");

            Transform storeTrans = transform.Find("Normal/Bg/game_store");
            if (storeTrans != null)
            {
                _storeBtn = storeTrans.GetComponent<Button>();
                GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn);
            }
        }

        public void Reset()
        {
            // Zero scale hides these blocks while their GameObjects stay active; UpdateTitle and
            // UpdatePlayerNormalGold later restore the scale on _normalInfo, _titleInfo and
            // _goldInfo.
            _normalInfo.localScale = Vector3.zero;
            _titleInfo.localScale = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;

            ClearPlayerJiaBeiInfo();
            ClearPlayerBaseInfo();

            chatCom.ResetShow();
            // Re-enables the avatar button, undoing any earlier SwitchHeadClick(false).
            SwitchHeadClick(true);
        }

        public void SwitchHeadClick(bool isable)
        {
            _playerInfoBtn.enabled = isable;
            if(_storeBtn != null)
            {
                _storeBtn.enabled = true;
            }
        }

        /// <summary>
        /// Lighter reset: clears the jiabei markers and chat but leaves scales and base info
        /// untouched.
        /// </summary>
        public void MyHeadReset()
        {
            ClearPlayerJiaBeiInfo();
            chatCom.ResetShow();
        }

        /// <summary>
        /// 清空自己的金币加倍标识
        /// </summary>
        private void ClearPlayerJiaBeiInfo()
        {
            _superJiabei.SetTransActive(false);
            _jiabei.SetTransActive(false);
        }

        /// <summary>
        /// 清空头像的基础信息
        /// </summary>
        private void ClearPlayerBaseInfo()
        {
            _titleInfo.localScale = Vector3.zero;
            _goldInfo.localScale = Vector3.zero;
        }

        /// <summary>
        /// 更新玩家的金币数量（金币场才有）
        /// </summary>
        /// <param name="num">玩家金币</param>
        protected void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale = Vector3.one;
            var coinWidth = 0f;

            coinWidth = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;

            // StartCoroutine cannot run on an inactive object, so the resize is skipped when this
            // head or the background is inactive; the text still updates and the background keeps
            // its previous width.
            if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
            {
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, coinWidth));
            }
        }

        private IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0f)
        {
            if (bg != null && txt != null)
            {
                // The one-frame wait means txt.sizeDelta is read after the frame in which the text
                // changed.
                yield return null;
                // 如果背景长框的两侧装饰不小心展示不完整就改成上调默认值
                if ( coinWidth > COIN_BG_WIDTH && coinWidth < txt.sizeDelta.x + BG_OFFSET_NORMAL)
                {
                    // Only the self width (above 160) can grow. With coinWidth 302 and text 200
                    // wide, 342 > 302, so the background becomes 342; with text 100 wide, 242 <
                    // 302, so it stays 302. Other players always get exactly 160.
                    bg.sizeDelta = new Vector2(txt.sizeDelta.x + BG_OFFSET_NORMAL, bg.sizeDelta.y);
                }
                else
                {
                    bg.sizeDelta = new Vector2(coinWidth, bg.sizeDelta.y);
                }
            }
            else
            {
                // Logs and ends without resizing when either transform is null.
                QDebug.LogError("AdjustBgImgSizeByTxtWidth bg or txt is null. bg = " + bg + ", txt = " + txt);
            }
        }

        # region 称号数据
        /// <summary>
        /// 更新称号
        /// </summary>
        /// <param name="titleGrade"></param>
        protected void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            // Grades 0 and 1 both map to level 0; grade 3 maps to 2.
            int titleLev = Mathf.Max(0, titleGrade - 1);
            int bgIndex = Singleton<UserTitleMgr>.Instance.CountTitleBg(titleLev);
            
            string titelBgSp = Singleton<UserTitleMgr>.Instance.titleBg[bgIndex];
            // An empty or null userName hides the name background and text, though the text is
            // still assigned below.
            bool isHaveName = !string.IsNullOrEmpty(userName);
            _userNameBgImg.gameObject.SetActive(isHaveName);
            _userNameText.gameObject.SetActive(isHaveName);
            
            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);
            _normalInfo.localScale = Vector3.one;
            // The title block scales uniformly, 0.85 by default, while _normalInfo returns to full
            // scale.
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }

        /// <summary>
        /// 更新玩家的头像（单机模式才调用该接口）
        /// </summary>
        /// <param name="purl"></param>
        /// <param name="kindId"></param>
        public void UpdateUserAvatar(string purl, int kindId)
        {
            // kindId 5 yields the id "item:5", passed to SetHeadAvatar together with the URL.
            var uniqueId = $"item:{kindId}";
            GameCommon.SetHeadAvatar(_picUrl, purl, uniqueId);
        }

        /// <summary>
        /// 加载物品上的图片
        /// </summary>
        /// <param name="rewardData"></param>
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            // pic and local_reward_pic must exist under reward_kuang, since .gameObject is read
            // from each Find result; rewardData must be non-null.
            GameObject url = _rewardKuang.transform.Find("pic").gameObject;
            GameObject local = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            GameCommon.ShowPlayerHeadFrame(url, local, rewardData.kindId, rewardData.picUrl);
        }

        /// <summary>
        /// 展示退牌按钮，需要飞入动效
        /// </summary>
        public void ShowRefundCard(bool isNeedFlyAni)
        {
            // A card that is already visible ends the call, so a repeat call neither replays nor
            // restarts the fly-in.
            if (_refundCardObj.activeSelf)
            {
                return;
            }

            // Without refund_ani no fly-in can run, so the card is shown at once even when
            // animation was requested.
            if (isNeedFlyAni && _refundAniTrans != null)
            {
                DoRefundAni();
                return;
            }
            
            _refundCardObj.SetActive(true);
        }
        
        private void DoRefundAni()
        {
            // A running sequence, or a finished fly-in not yet cleared by ResetRefund, blocks a
            // new one; in that case this call shows nothing.
            if (_refundSeq != null || _isDoAni)
            {
                return;
            }
            _isDoAni = true;
            // The fly-in starts at local (538, 334), squashed to zero width, then pops to full
            // scale.
            Vector3 endPos = new Vector3(538, 334);
            Vector3 endScale = new Vector3(0, 1, 1);
            _refundAniTrans.localPosition = endPos;
            _refundAniTrans.localScale = endScale;
            // The path points are world positions sampled now, after the start position is set:
            // the start, a midpoint nudged by (-1, 1, 0), and the card's position.
            Vector3[] paths =
            {
                _refundAniTrans.position,
                (_refundAniTrans.position + _refundCardObj.transform.position) / 2 + new Vector3(-1, 1, 0),
                _refundCardObj.transform.position
            };
            _refundAniTrans.gameObject.SetActive(true);
            _refundSeq = DOTween.Sequence();
            // Timeline: a 0.2 s scale-up with OutBack, a 0.3 s pause, then 0.6 s along the path
            // while shrinking to 0.22, about 1.1 s in total before the callback swaps in the card.
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
            _refundSeq.AppendInterval(0.3f);
            _refundSeq.Append(_refundAniTrans.DOPath(paths, 0.6f, PathType.CatmullRom, PathMode.TopDown2D));
            _refundSeq.Join(_refundAniTrans.DOScale(0.22f, 0.6f));
            _refundSeq.AppendCallback(() =>
            {
                _refundAniTrans.gameObject.SetActive(false);
                _refundCardObj.SetActive(true);
                // Clearing the sequence marks the fly-in as finished; _isDoAni stays set until ResetRefund.
                _refundSeq = null;
            });
        }

        public void ResetRefund()
        {
            // A playing fly-in is stopped first, so its callback cannot re-show a card just hidden.
            if (_refundCardObj == null)
            {
                return;
            }

            if (_refundSeq != null)
            {
                _refundSeq.Kill();
                _refundSeq = null;
            }

            // Clearing _isDoAni lets the next ShowRefundCard(true) fly in again.
            _isDoAni = false;
            _refundCardObj.SetActive(false);
            if (_refundAniTrans != null)
            {
                _refundAniTrans.gameObject.SetActive(false);
            }
            
        }

        private void OnClickStoreBtn()
        {
            // The store receives the gold text as displayed, the formatted string from
            // ConvertLongNum2DisplayStrNew, not the raw number.
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }
        #endregion
    }
}
