/*
 * Builds and drives one player's head panel on the table. Init looks up the child objects once by
 * fixed paths and caches them, and the public methods then show, hide and fill those pieces. Parts
 * are hidden by zero local scale rather than by deactivation, so Reset collapses the panel and
 * UpdateTitle and UpdatePlayerNormalGold scale parts back in. A gold update resizes the background
 * through a one-frame coroutine. A refund card either appears at once or is reached by a DOTween
 * flight, guarded by _refundSeq and _isDoAni until ResetRefund clears them.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZSuperGuanEggHeadBase : MonoBehaviour
    {
        protected Button _playerInfoBtn;
        protected Transform _normalInfo;
        /// <summary>
        /// Authored scale of the Normal child, captured in Init so UpdateTitle can restore it after
        /// Reset has zeroed it.
        /// </summary>
        protected Vector3 startNormalInfoScale;
        public Transform _userAvatarInfo;
        public Transform magicSendPos;
        public Transform magicGetPos;
        public Transform dizhumaoPos;
        public Transform fxHeadUiPos;
        protected Transform _titleInfo;
        protected Image _userNameBgImg;
        protected Text _userNameText;
        protected Transform _goldInfo;
        protected Text _goldCountTxt;
        protected Transform _superJiabei;
        protected Transform _jiabei;
        public UIChatCom chatCom;
        public UIShareTableCom shareTableCom;
        protected Transform _goldFlyFxParent;

        protected RectTransform _rectNormalBg;
        protected RectTransform _rectNormalCount;
        protected URLRawImage _picUrl;
        protected GameObject _rewardKuang;
        protected URLRawImage _guajianImg;
        protected GameObject _aiHeadGo;

        private static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();
        private static readonly Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>();
        private static readonly Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>();
        
        /// <summary>
        /// Background width for other players; for the own seat BG_OFFSET_NORMAL is added, giving
        /// 142 + 160 = 302 by default.
        /// </summary>
        private const float COIN_BG_WIDTH = 160.0f;
        /// <summary>
        /// Public, so Unity serializes it and a prefab can override 142; it is both the extra width
        /// for the own seat and the padding added to the text width when the background grows.
        /// </summary>
        public int BG_OFFSET_NORMAL = 142;

        /// <summary>
        /// A subclass override must call this first, because every cached reference is filled here.
        /// </summary>
        protected virtual void Awake()
        {
            Init();
        }

        private GameObject _refundCardObj;
        private Transform _refundAniTrans;
        /// <summary>
        /// Non-null only while the refund flight runs; the sequence's last callback sets it back to
        /// null.
        /// </summary>
        private Sequence _refundSeq;
        /// <summary>
        /// Set when a flight starts and cleared only by ResetRefund, so no second flight can start
        /// until the card has been reset.
        /// </summary>
        private bool _isDoAni;
        
        private Button _storeBtn;

        protected GameObject _nongMinTag;
        private GameObject partnerVoice;
        private Image partnerHead;

        /// <summary>
        /// Every Find except game_store, partnerVoice and UIShareTableCom must succeed; a missing
        /// child makes the chained GetComponent or gameObject access throw, and the later fields
        /// stay unset.
        /// </summary>
        private void Init()
        {
            _playerInfoBtn = transform.Find("userAvatar").GetComponent<Button>();
            _normalInfo = transform.Find("Normal");
            startNormalInfoScale = _normalInfo.localScale;
            _userAvatarInfo = transform.Find("userAvatar");
            _titleInfo = transform.Find("touxian");
            _userNameBgImg = _titleInfo.Find("namebg").GetComponent<Image>();
            _userNameText = _titleInfo.Find("namebg/username").GetComponent<Text>();
            _goldInfo = _normalInfo.Find("GoldInfo");
            _goldCountTxt = _normalInfo.Find("GoldInfo/Count").GetComponent<Text>();
            _superJiabei = _normalInfo.Find("SuperJiabei");
            _jiabei = _normalInfo.Find("Jiabei");
            Transform t = transform.Find("ChatCanvas");
            chatCom = t.gameObject.AddComponent<UIChatCom>();
            shareTableCom = transform.Find("UIShareTableCom")?.GetComponent<UIShareTableCom>();
            _goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");
            
            _rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
            _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();
            _picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
            _nongMinTag = _userAvatarInfo.Find("nongMinTag").gameObject;
            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;
            magicSendPos = transform.Find("Pos/magicSendPos");
            magicGetPos = transform.Find("Pos/magicGetPos");
            dizhumaoPos = transform.Find("Pos/dizhumaoPos");
            fxHeadUiPos = transform.Find("Pos/FxHeadUiPos");
            _refundCardObj = transform.Find("refund").gameObject;
            _refundAniTrans = transform.Find("refund_ani");
            
            
            // The store button is optional; when it is absent, _storeBtn stays null and
            // SwitchHeadClick skips it.
            Transform storeTrans = transform.Find("Normal/Bg/game_store");
            if (storeTrans != null)
            {
                _storeBtn = storeTrans.GetComponent<Button>();
                GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn);
            }

            partnerVoice = transform.Find("partnerVoice")?.gameObject;
            partnerVoice?.SetActiveEx(false);
            // The null-conditional on partnerVoice skips the whole chain, so partnerHead stays
            // null when there is no partnerVoice child.
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
        }
       
        /// <summary>
        /// Collapses avatar, title and normal info by zero scale, so they remain active and come
        /// back by setting their scale. Also hides both jiabei markers, the gold block, the chat
        /// display and the _nongMinTag, and re-enables the head button.
        /// </summary>
        public void Reset()
        {
            _normalInfo.localScale = Vector3.zero;
            _titleInfo.localScale = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;
            ClearPlayerJiaBeiInfo();
            ClearPlayerBaseInfo();
            chatCom.ResetShow();
            SwitchHeadClick(true);
            ShowNongMinTag(false);
        }
        public void SwitchHeadClick(bool isable)
        {
            _playerInfoBtn.enabled = isable;
            if (_storeBtn != null)
            {
                _storeBtn.enabled = true;
            }
        }
        /// <summary>
        /// Lighter reset for the own seat: it clears the markers, chat and tag but leaves scales,
        /// gold and title as they are.
        /// </summary>
        public void MyHeadReset()
        {
            ClearPlayerJiaBeiInfo();
            chatCom.ResetShow();
            ShowNongMinTag(false);
        }
        private void ClearPlayerJiaBeiInfo()
        {
            _superJiabei.SetTransActive(false);
            _jiabei.SetTransActive(false);
        }

        private void ClearPlayerBaseInfo()
        {
            _titleInfo.localScale = Vector3.zero;
            _goldInfo.localScale = Vector3.zero;
        }

        /// <summary>
        /// Shows the formatted amount, brings the gold block back from zero scale and picks the
        /// background width: 302 for the own seat with defaults, 160 otherwise.
        /// </summary>
        public void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale = Vector3.one;

            var coinWidth = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;
            // Unity cannot start a coroutine on an inactive object, so while the head or its
            // background is hidden the width is left unchanged until a later call.
            if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
            {
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, coinWidth));
            }

        }

        /// <summary>
        /// Waits a frame, then measures txt.sizeDelta.x. For the own seat (coinWidth 302), text 200
        /// wide needs 200 + 142 = 342, so the background grows to 342; text 100 wide gives 242, and
        /// the width stays 302. For others, coinWidth 160 never passes the first test, so the width
        /// is always 160.
        /// </summary>
        private IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0.0f)
        {
            if (null != bg && null != txt)
            {
                // The measurement is put off one frame, so it comes after the text the caller set
                // in this frame.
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

        /// <summary>
        /// Grades are 1-based: titleGrade 1 or less maps to level 0, and grade 5 maps to level 4.
        /// An empty or null userName hides both the name background and the name text. The Normal
        /// block returns to its authored scale, and the title block gets a uniform scaleSize.
        /// </summary>
        protected void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            int titleLevel = Mathf.Max(0, titleGrade - 1);
            int titleBgCount = Singleton<UserTitleMgr>.Instance.CountTitleBg(titleLevel);
            string spBg = Singleton<UserTitleMgr>.Instance.titleBg[titleBgCount];
            bool nameBgActive = !string.IsNullOrEmpty(userName);
            _userNameBgImg.gameObject.SetActive(nameBgActive);
            _userNameText.gameObject.SetActive(nameBgActive);
            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);
            _normalInfo.localScale = startNormalInfoScale;
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }

        /// <summary>
        /// The kind id is turned into a key of the form item:&lt;kindId&gt;, e.g. item:12, and
        /// passed with the URL.
        /// </summary>
        public void UpdateUserAvatar(string purl, int kindId)
        {
            var id = $"item:{kindId}";
            GameCommon.SetHeadAvatar(_picUrl, purl, id);
        }
        
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            GameObject webTrans = _rewardKuang.transform.Find("pic").gameObject;
            GameObject localTrans = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            GameCommon.ShowPlayerHeadFrame(webTrans, localTrans, rewardData.kindId, rewardData.picUrl);
        }
        
        /// <summary>
        /// Does nothing if the card is already showing. With isNeedFlyAni and a refund_ani child it
        /// flies in; otherwise the card appears at once.
        /// </summary>
        public void ShowRefundCard(bool isNeedFlyAni)
        {
            if (_refundCardObj.activeSelf)
            {
                return;
            }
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
        /// Returns while a flight runs, or after one has started and not been reset. Timeline:
        /// scale up over 0.2 s, hold 0.3 s, then 0.6 s along the curve while shrinking to 0.22, 1.1
        /// s in all. After that the flying copy hides and the real card shows.
        /// </summary>
        private void DoRefundAni()
        {
            if (_refundSeq != null || _isDoAni)
            {
                return;
            }
            _isDoAni = true;
            Vector3 startPos = new Vector3(538, 334);
            Vector3 startScale = new Vector3(0, 1, 1);
            // The start pose is applied before the world positions are read below, so the path
            // begins where the flying copy now sits.
            _refundAniTrans.localPosition = startPos;
            _refundAniTrans.localScale = startScale;
            // The midpoint between start and card is shifted by (-1, 1, 0) in world units, which
            // bends the Catmull-Rom path.
            Vector3 middlePos = (_refundAniTrans.position + _refundCardObj.transform.position) / 2 + new Vector3(-1, 1, 0);
            Vector3[] path = {_refundAniTrans.position, middlePos, _refundCardObj.transform.position};
            _refundAniTrans.gameObject.SetActive(true);
            _refundSeq = DOTween.Sequence();
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
            _refundSeq.AppendInterval(0.3f);
            _refundSeq.Append(_refundAniTrans.DOPath(path, 0.6f, PathType.CatmullRom, PathMode.Full3D));
            _refundSeq.Join(_refundAniTrans.DOScale(0.22f, 0.6f));
            _refundSeq.AppendCallback(() =>
            {
                _refundAniTrans.gameObject.SetActive(false);
                _refundCardObj.SetActive(true);
                _refundSeq = null;
            });
        }

        /// <summary>
        /// Ignored while a flight runs, so the card cannot be hidden mid-flight. Otherwise it hides
        /// the card and the flying copy and clears _isDoAni so a new flight may run.
        /// </summary>
        public void ResetRefund()
        {
            if (_refundCardObj == null || _refundSeq != null)
            {
                return;
            }
            _isDoAni = false;
            _refundCardObj.SetActive(false);
            if (_refundAniTrans != null)
            {
                _refundAniTrans.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Passes the gold text as displayed, already formatted, not the raw number.
        /// </summary>
        private void OnClickStoreBtn()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }

        public void ShowNongMinTag(bool isShow)
        {
            GameObjectEx.SetActiveEx(_nongMinTag, isShow);
        }
    }
}
