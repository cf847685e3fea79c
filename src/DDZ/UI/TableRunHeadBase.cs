/*
 * Drives one player's head panel at the card table. On Awake it looks up child transforms by fixed
 * path names and caches them; callers then fill in gold, title, avatar and head frame, and show or
 * hide a refund card. Reset hides the panel parts by scaling them to zero, and UpdateTitle and
 * UpdatePlayerNormalGold later restore those scales. Each gold update starts a coroutine that
 * waits one frame and then sizes the background to the text. The refund card appears either at
 * once or after a DOTween fly animation, whose sequence field and flag keep runs and resets from
 * overlapping.
 */
using DDZ;
using DG.Tweening;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class TableRunHeadBase : MonoBehaviour
    {
        /// <summary>
        /// Extra width added to the gold background on the local player's own panel, and also used
        /// as padding beyond the text width when the background grows.
        /// </summary>
        public int BG_OFFSET_NORMAL = 142;
        /// <summary>
        /// Base background width for the gold area; other players' panels always use exactly this
        /// width.
        /// </summary>
        private const float COIN_BG_WIDTH = 160;

        protected Button _playerInfoBtn;

        protected Transform _normalInfo;
        /// <summary>
        /// Captured in Init because Reset zeroes the scale; UpdateTitle puts this value back.
        /// </summary>
        protected Vector3 startNormalInfoScale;

        public Transform _userAvatarInfo;

        public Transform magicSendPos;
        public Transform magicGetPos;

        protected Transform _titleInfo;
        protected Image _userNameBgImg;
        protected Text _userNameText;

        protected Transform _goldInfo;
        protected Text _goldCountTxt;

        protected Transform _superJiabei;
        protected Transform _jiabei;

        public UIChatCom chatCom;
        protected Transform _chatInfo;

        public UIShareTableCom shareTableCom;

        protected Transform _bombJiesuan;
        protected GameObject _bombWin;
        protected GameObject _bombLose;
        protected Text _bombCount;

        protected Transform _goldFlyFxParent;
        protected RectTransform _rectNormalBg;
        protected RectTransform _rectNormalCount;

        protected URLRawImage _picUrl;
        protected GameObject _rewardKuang;
        protected URLRawImage _guajianImg;
        //----------托管
        protected GameObject _aiHeadGo;


        private GameObject _refundCardObj;

        private Transform _refundAniTrans;
        /// <summary>
        /// Non-null only while the fly animation runs; its final callback sets it back to null.
        /// </summary>
        private Sequence _refundSeq;
        /// <summary>
        /// Set when the animation starts and cleared only by ResetRefund, so the animation plays at
        /// most once per reset.
        /// </summary>
        private bool _isDoAni = false;
        private Button _storeBtn;
        private static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();
        private static readonly Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>();
        private static readonly Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>();
        //同伴语音

        private GameObject partnerVoice = null;
        private Image partnerHead;
        protected virtual void Awake()
        {
            Init();
            RegisterEvent();
        }
        protected void OnDestroy()
        {
            UnregisterEvent();
        }
        private void RegisterEvent()
        {
        }
        private void UnregisterEvent()
        {
        }
        /// <summary>
        /// Most lookups are used without null checks, so a missing child throws during Awake. Only
        /// UIShareTableCom, the store button and partnerVoice are treated as optional.
        /// </summary>
        private void Init()
        {
            var tran = transform.Find("ChatCanvas");
            chatCom = tran.gameObject.AddComponent<UIChatCom>();
            _playerInfoBtn = transform.Find("BtnPlayerInfo").GetComponent<Button>();

            shareTableCom = transform.Find("UIShareTableCom")?.GetComponent<UIShareTableCom>();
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
            _chatInfo = tran.Find("ChatInfo");
            _bombJiesuan = transform.Find("bombTipGo");
            _bombWin = _bombJiesuan.Find("winBg").gameObject;
            _bombLose = _bombJiesuan.Find("loseBg").gameObject;
            _bombCount = _bombJiesuan.Find("bombTip").GetComponent<Text>();

            _goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");
            _rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
            _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();
            _picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;
            magicSendPos = transform.Find("Pos/magicSendPos");
            magicGetPos = transform.Find("Pos/magicGetPos");
            _refundCardObj = transform.Find("refund").gameObject;
            _refundAniTrans = transform.Find("refund_ani");
            //快捷商店按钮
            var storeTf = transform.Find("Normal/Bg/game_store");
            if (storeTf != null)
            {
                _storeBtn = storeTf.GetComponent<Button>();
                GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn, true, true);
            }
            partnerVoice = transform.Find("partnerVoice")?.gameObject;
            partnerVoice?.SetActiveEx(false);
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
        }

        //初始化
        protected void Reset()
        {
            // Parts are hidden by zero scale rather than deactivation, so their GameObjects stay
            // active and can still be found and updated.
            _chatInfo.SetTransActive(false);
            _normalInfo.localScale = Vector3.zero;
            _titleInfo.localScale = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;
            ClearPlayerJiaBeiInfo();
            ClearPlayerBaseInfo();
            SwitchHeadClick(true);
            _bombJiesuan.gameObject.SetActive(false);
        }

        public void SwitchHeadClick(bool isable)
        {
            // Only the player-info button follows the argument.
            _playerInfoBtn.enabled = isable;
            if (_storeBtn != null)
            {
                _storeBtn.enabled = true;
            }
        }
        private void ClearPlayerJiaBeiInfo()
        {
            _superJiabei.SetTransActive(false);
            _jiabei.SetTransActive(false);
        }

        private void ClearPlayerBaseInfo()
        {
            // Gold stays invisible until UpdatePlayerNormalGold sets the scale back to one.
            _goldInfo.localScale = Vector3.zero;
        }

        public void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale = Vector3.one;
            // For the local player the requested width is 142 + 160 = 302; for anyone else it is
            // 160.
            float coinWidth = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;
            AdjustBg(_rectNormalBg, _rectNormalCount, coinWidth);
        }

        private void AdjustBg(RectTransform bg, RectTransform txt, float coinWidth)
        {
            // A coroutine cannot be started on an inactive object, so resizing is skipped while
            // the panel or background is hidden, and the old width stays.
            if (gameObject.activeInHierarchy && bg.gameObject.activeInHierarchy)
            {
                StartCoroutine(AdjustBgImgSizeByTxtWidth(bg, txt, coinWidth));
            }
        }

        IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0)
        {
            if (null != bg && null != txt)
            {
                // Waits one frame so the text rect reflects the new string before its width is
                // read.
                yield return 0;
                // Only a requested width above 160 (the local player) can grow. Example: requested
                // 302 with text 200 wide gives 200 + 142 = 342, so the background becomes 342.
                // Text 100 wide gives 242, so it stays 302. A request of 160 always ends at 160.
                if (coinWidth > COIN_BG_WIDTH && coinWidth < txt.sizeDelta.x + BG_OFFSET_NORMAL)
                {
                    bg.sizeDelta = new Vector2(txt.sizeDelta.x + BG_OFFSET_NORMAL, bg.sizeDelta.y);
                    yield break;
                }
                bg.sizeDelta = new Vector2(coinWidth, bg.sizeDelta.y);
            }
            else
            {
                QDebug.LogError($"AdjustBgImgSizeByTxtWidth bg or txt is null. bg = {bg}, txt = {txt}");
            }
        }

        protected void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            // Turns the 1-based grade into a 0-based one and clamps it. Grades 0 and 1 both give
            // 0, and grade 5 gives 4.
            int grade = Math.Max(0, titleGrade - 1);
            int index = Singleton<UserTitleMgr>.Instance.CountTitleBg(grade);

            var spriteBg = Singleton<UserTitleMgr>.Instance.titleBg[index];
            bool isHaveUserName = !string.IsNullOrEmpty(userName);
            // The name background and the name text are shown only when a non-empty name is
            // passed.
            _userNameBgImg.gameObject.SetActive(isHaveUserName);
            _userNameText.gameObject.SetActive(isHaveUserName);
            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);
            // Undoes the zero scale set by Reset, so the panel becomes visible again.
            _normalInfo.localScale = startNormalInfoScale;
            // The title block is scaled uniformly, 0.85 by default, rather than restored to its
            // start scale.
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }

        public void UpdateUserAvatar(string purl, int kindId)
        {
            // The mark has the form "item:<kindId>", so kindId 7 gives "item:7".
            var picMark = string.Format("item:{0}", kindId);
            GameCommon.SetHeadAvatar(_picUrl, purl, picMark, 1f, true, null, false);
        }

        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            // Both frame children are looked up on every call and handed to the shared helper
            // together with the reward's kind id and URL.
            var headFramePic = _rewardKuang.transform.Find("pic").gameObject;
            var localFramePic = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            GameCommon.ShowPlayerHeadFrame(headFramePic, localFramePic, rewardData.kindId, rewardData.picUrl, ImageSizeType.NativeSize, null);
        }

        /// <summary>
        /// 是否是退款3切1倍的
        /// </summary>
        public void ShowRefundCard(bool isNeedFlyAni)
        {
            // If the card is already showing, nothing happens, so repeated calls do not replay the
            // animation.
            if (_refundCardObj.activeSelf) return;
            if (isNeedFlyAni && _refundAniTrans != null)
            {
                DoRefundAni();
            }
            else
            {
                // Used when no animation is wanted, or when the prefab has no "refund_ani" child.
                _refundCardObj.SetActive(true);
            }
        }

        private void DoRefundAni()
        {
            // Ignores a call while a sequence is running or after one has played but no reset has
            // happened yet.
            if (_refundSeq != null || _isDoAni) return;
            _isDoAni = true;
            // The copy starts at a fixed local position with zero X scale, so the first tween
            // makes it pop open horizontally.
            Vector3 startPos = new Vector3(538, 334, 0);
            Vector3 startScale = new Vector3(0, 1, 1);
            _refundAniTrans.localPosition = startPos;
            _refundAniTrans.localScale = startScale;
            // Three world points: the start, the midpoint pushed by (-1, 1, 0), and the card. The
            // CatmullRom path curves through them in an arc.
            Vector3[] path = new Vector3[] { _refundAniTrans.position, (_refundAniTrans.position + _refundCardObj.transform.position) / 2 + new Vector3(-1f, 1f, 0f), _refundCardObj.transform.position };
            _refundAniTrans.gameObject.SetActive(true);
            _refundSeq = DOTween.Sequence();
            // Timeline: a 0.2 s pop to full size with an OutBack overshoot, a 0.3 s hold, then a
            // 0.6 s flight while shrinking to 0.22, for 1.1 s in total.
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
            _refundSeq.AppendInterval(0.3f);
            _refundSeq.Append(_refundAniTrans.DOPath(path, 0.6f, PathType.CatmullRom, PathMode.Full3D, 10));
            _refundSeq.Join(_refundAniTrans.DOScale(0.22f, 0.6f));
            // At the end the animated copy is swapped for the real card, and _refundSeq is cleared
            // so ResetRefund can run again.
            _refundSeq.AppendCallback(() =>
            {
                _refundAniTrans.gameObject.SetActive(false);
                _refundCardObj.SetActive(true);
                _refundSeq = null;
            });
        }

        /// <summary>
        /// 不需要重置动画
        /// </summary>
        public void ResetRefund()
        {
            // Does nothing while the fly animation is running, so the card is not hidden
            // mid-flight; a caller must reset again after it ends.
            if (_refundCardObj == null || _refundSeq != null) return;
            _isDoAni = false;
            _refundCardObj.SetActive(false);
            if (_refundAniTrans != null)
            {
                _refundAniTrans.gameObject.SetActive(false);
            }
        }

        private void OnClickStoreBtn()
        {
            // The store receives the formatted gold string shown on the panel, not the raw number.
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }
    }
}
