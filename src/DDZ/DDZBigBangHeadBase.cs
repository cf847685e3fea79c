/*
 * Drives one player's head panel at the table. Awake caches child nodes found by fixed paths, and
 * the public methods then reset the panel and fill in gold, title, name, avatar, frame, landlord
 * hat or tag, and the bottom-card display. Panels are hidden by scaling them to zero, not by
 * deactivating them. The bottom-card flight is gated by _refundSeq and _isDoAni, and ResetRefund
 * clears that state between rounds.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZBigBangHeadBase : MonoBehaviour
    {
        /// <summary>
        /// Padding added to the gold text width and the extra width given to the local player's
        /// gold background. Being public, Unity can serialize it.
        /// </summary>
        public int BG_OFFSET_NORMAL = 142;
        /// <summary>
        /// Base gold background width; for other players the background is set to exactly this.
        /// </summary>
        private const float COIN_BG_WIDTH = 160f;
        
        private static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();
        
        private static readonly Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>();
        private static readonly Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>();

        protected Button _playerInfoBtn;

        protected Transform _normalInfo;
        /// <summary>游戏中默认头像框大小</summary>
        protected Vector3 startNormalInfoScale;
        public    Transform _userAvatarInfo;
        public    Transform magicSendPos;
        public    Transform magicGetPos;
        public    Transform dizhumaoPos;
        public    Transform fxHeadUiPos;

        protected                 Transform _titleInfo;
        protected                 Image     _userNameBgImg;
        protected                 Text      _userNameText;
        protected                 Transform _goldInfo;
        protected                 Text      _goldCountTxt;
        protected                 Transform _superJiabei;
        protected                 Transform _jiabei;
        public                    UIChatCom chatCom;
        public                    UIShareTableCom shareTableCom;
        protected                 Transform _goldFlyFxParent;
        protected                 RectTransform _rectNormalBg;
        protected                 RectTransform _rectNormalCount;
        
        protected URLRawImage _picUrl;
        protected GameObject  _rewardKuang;
        protected URLRawImage _guajianImg;
        protected GameObject  _aiHeadGo;
        protected GameObject  _dizhuTag;
        /// <summary> 地主帽子的挂点 </summary>
        public Transform _dizhuMao;
        /// <summary>
        /// Init must run before any other method, because every method reads the references it
        /// caches; a missing child on a non-optional path makes it throw.
        /// </summary>
        protected virtual void Awake()
        {
            Init();
        }

        GameObject _refundCardObj;
        Transform _refundAniTrans;
        Sequence _refundSeq;
        bool _isDoAni = false;

        Button _storeBtn;
        
        GameObject partnerVoice;
        Image partnerHead;

        private void Init()
        {
            _playerInfoBtn     = transform.Find("userAvatar").GetComponent<Button>();

            _normalInfo        = transform.Find("Normal");
            // Captured before Reset zeroes the scale, so UpdateTitle can restore it.
            startNormalInfoScale = _normalInfo.localScale;
            _userAvatarInfo    = transform.Find("userAvatar");

            _titleInfo     = transform.Find("touxian");
            _userNameBgImg = _titleInfo.Find("namebg").GetComponent<Image>();
            _userNameText  = _titleInfo.Find("namebg/username").GetComponent<Text>();
            _goldInfo      = _normalInfo.Find("GoldInfo");
            _goldCountTxt  = _normalInfo.Find("GoldInfo/Count").GetComponent<Text>();

            _superJiabei = _normalInfo.Find("SuperJiabei");
            _jiabei      = _normalInfo.Find("Jiabei");

            Transform chatTrs = transform.Find("ChatCanvas");
            // The chat component is added at runtime rather than looked up, so each panel gets a
            // fresh one.
            chatCom = chatTrs.gameObject.AddComponent<UIChatCom>();

            // The share component, store button and partner voice are optional, and their absence
            // is tolerated through null checks.
            shareTableCom = transform.Find("UIShareTableCom")?.GetComponent<UIShareTableCom>();

            _goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");
            _rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
            _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();
            
            _picUrl       = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _rewardKuang  = _userAvatarInfo.Find("reward_kuang").gameObject;
            _guajianImg   = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
            _dizhuTag     = _userAvatarInfo.Find("dizhuTag").gameObject;
            _dizhuMao     = _userAvatarInfo.Find("dizhumaoNode");
            _aiHeadGo     = _userAvatarInfo.Find("maskBg/ai").gameObject;

            magicSendPos  = transform.Find("Pos/magicSendPos");
            magicGetPos   = transform.Find("Pos/magicGetPos");
            dizhumaoPos   = transform.Find("Pos/dizhumaoPos");
            fxHeadUiPos   = transform.Find("Pos/FxHeadUiPos");
            _refundCardObj = transform.Find("refund").gameObject;
            _refundAniTrans = transform.Find("refund_ani");

            Transform strTrs = transform.Find("Normal/Bg/game_store");
            if (strTrs != null)
            {
                _storeBtn = strTrs.GetComponent<Button>();
                GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn);
            }
            partnerVoice = transform.Find("partnerVoice")?.gameObject;
            partnerVoice?.SetActiveEx(false);
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
        }

        #region common

        /// <summary>
        /// With identity 0, ShowDiZhuTag reaches ShowDiZhuTableTag, which deactivates the landlord
        /// tag.
        /// </summary>
        public void Reset()
        {
            _normalInfo.localScale   = Vector3.zero;
            _titleInfo.localScale    = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;
            ClearPlayerJiaBeiInfo();
            ClearPlayerBaseInfo();
            chatCom.ResetShow();
            SwitchHeadClick(true);
            ShowDiZhuTag(false, 0);
        }

        public void SwitchHeadClick(bool isable)
        {
            _playerInfoBtn.enabled = isable;
            if (_storeBtn != null)
            {
                _storeBtn.enabled = true;
            }
        }

        public void MyHeadReset()
        {
            ClearPlayerJiaBeiInfo();
            chatCom.ResetShow();
            ShowDiZhuTag(false, 0);
        }

        #endregion
        

        #region common

        private void ClearPlayerJiaBeiInfo()
        {
            _superJiabei.SetTransActive(false);
            _jiabei.SetTransActive(false);
        }

        private void ClearPlayerBaseInfo()
        {
            _titleInfo.localScale = Vector3.zero;
            _goldInfo.localScale  = Vector3.zero;
        }

        /// <summary>
        /// 更新玩家非跑得快游戏中的积分信息
        /// </summary>
        public void UpdatePlayerNormalGold( long num, bool isSelf = false)
        {
            // The text is set before the width coroutine starts, so the new string is what gets
            // measured.
            _goldCountTxt.text    = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale  = Vector3.one;

            // Self gets 142 + 160 = 302 as the minimum width; others get 160.
            float coinWidth = isSelf? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;
            if (this.gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
            {
                // StartCoroutine needs an active object, so on an inactive panel the background
                // keeps its previous width.
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, coinWidth));
            }
        }
        
        /// <summary>
        /// 调整背景框和文字内容宽度
        /// </summary>
        IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0f)
        {
            if (null != bg && null != txt)
            {
                // Waits one frame so the text's layout can update for the new string before its
                // width is read.
                yield return 0;
                // Self with text width 200: 200 + 142 = 342 exceeds 302, so the background becomes
                // 342; with width 100 it stays 302. For others, coinWidth 160 is not above 160, so
                // the background is 160.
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
        
        protected void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName= "")
        {
            // Grades 0 and 1 both map to index 0, so the lookup never gets a negative grade.
            int grade      = Mathf.Max(0, titleGrade - 1);
            int imgId      = Singleton<UserTitleMgr>.Instance.CountTitleBg(grade);
            string bgSprite = Singleton<UserTitleMgr>.Instance.titleBg[imgId];

            // An empty name hides both the name background and the name text.
            bool isShowNameBg      = string.IsNullOrEmpty(userName);
            _userNameBgImg.gameObject      .SetActive(!isShowNameBg);
            _userNameText.gameObject       .SetActive(!isShowNameBg);
            _userNameText.text             = GameCommon.ConvertLongStr2Short(userName);

            // Undoes the zero scale set by Reset, using the scale captured in Init.
            _normalInfo.localScale          = startNormalInfoScale;
            _titleInfo.localScale          = new Vector3(scaleSize, scaleSize, scaleSize);
        }

        
        public void UpdateUserAvatar(string purl, int kindId)
        {
            // kindId 5 gives the mask key "item:5".
            string pIconMask = $"item:{kindId}";
            GameCommon.SetHeadAvatar(_picUrl, purl, pIconMask);
        }

        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            GameObject obj = _rewardKuang.transform.Find("pic").gameObject;
            GameObject localPicObj = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            GameCommon.ShowPlayerHeadFrame(obj, localPicObj, rewardData.kindId, rewardData.picUrl);
        }

        /// <summary>显示|隐藏玩家头像下方的地主标签</summary>
        /// <param name="show">显示与否</param>
        /// <param name="identity">显示何种地主图</param>
        /// <remarks> 如果是地主或者农民且还没有帽子，地主帽从底部飞出来；
        /// 其他身份会调用 DDZBigBangGlobleFunc.ShowDiZhuTableTag
        /// </remarks>
        public void ShowDiZhuTag(bool show, int identity = 0)
        {
            // 是农民
            if (identity == 2)
            {
                // 还没有帽子
                if (_dizhuMao.childCount < 1)
                {
                    // Climbs three parents to the table view, whose fly component animates a hat
                    // into _dizhuMao. A farmer uses SetAnDizhumaoShow and a landlord uses
                    // SetDizhumaoShow. If a hat is already attached, identities 1 and 2 fall
                    // through and change nothing.
                    transform.parent.parent.parent.GetComponent<UITableBigBang>().dizhuMaoFlyCom.SetAnDizhumaoShow(_dizhuMao);
                    return;
                }
            }
            // 是地主
            else if (identity == 1)
            {
                // 还没有帽子
                if (_dizhuMao.childCount < 1)
                {
                    transform.parent.parent.parent.GetComponent<UITableBigBang>().dizhuMaoFlyCom.SetDizhumaoShow(_dizhuMao);
                    return;
                }
            }
            else
            {
                // Every other identity goes to the tag: 0 hides it, and 3 or more show it with its
                // icon.
                MonoSingleton<DDZBigBangGlobleFunc>.Instance.ShowDiZhuTableTag(_dizhuTag, identity);
            }
        }

        #endregion

        /// <summary> 显示底牌 </summary>
        public void ShowRefundCard(bool isNeedFlyAni)
        {
            // An already visible card makes this a no-op, so repeated calls do not replay the
            // flight.
            if (_refundCardObj.activeSelf) return;
            if (isNeedFlyAni && _refundAniTrans != null)
            {
                DoRefundAni();
                return;
            }
            _refundCardObj.SetActive(true);
        }

        /// <summary> 播放飞底牌的动画 </summary>
        void DoRefundAni()
        {
            // _isDoAni stays true after the flight ends until ResetRefund, so the flight plays at
            // most once per round.
            if (_refundSeq != null || _isDoAni) return;
            _isDoAni = true;
            // The flier starts at local position (538, 334), squashed to zero width on x.
            Vector3 startScale = new Vector3(538, 334);
            Vector3 endScale = new Vector3(0, 1, 1);
            _refundAniTrans.localPosition = startScale;
            _refundAniTrans.localScale = endScale;

            // Three world points from the flier to the card, with the midpoint nudged by (-1, 1,
            // 0) to bend the curve.
            var path = new[]
                       {
                           _refundAniTrans.position, (_refundAniTrans.position + _refundCardObj.transform.position) / 2 + new Vector3(-1, 1, 0), _refundCardObj.transform.position
                       };

            _refundAniTrans.gameObject.SetActive(true);
            _refundSeq = DOTween.Sequence();
            // Timeline: a 0.2s pop to full size with overshoot, a 0.3s hold, then a 0.6s flight
            // along the path while shrinking to 0.22, for 1.1s in all.
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack))
                      .AppendInterval(0.3f)
                      .Append(_refundAniTrans.DOPath(path, 0.6f, PathType.CatmullRom, PathMode.Full3D, 10))
                      .Join(_refundAniTrans.DOScale(0.22f, 0.6f))
                      .AppendCallback(() =>
                      {
                          _refundAniTrans.gameObject.SetActive(false);
                          _refundCardObj.SetActive(true);
                          // Clearing the sequence is what lets ResetRefund act again.
                          _refundSeq = null;
                      });
        }

        /// <summary> 重置底牌显示，当一局游戏结束的时候调用 </summary>
        public void ResetRefund()
        {
            // While the flight runs the reset is skipped, so the card still appears when the
            // sequence finishes.
            if (_refundCardObj == null || _refundSeq != null) return;
            _isDoAni = false;
            _refundCardObj.SetActive(false);
            if (_refundAniTrans != null)
                _refundAniTrans.gameObject.SetActive(false);
        }

        void OnClickStoreBtn()
        {
            // The store view receives the gold amount as its displayed string.
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }
    }
}
