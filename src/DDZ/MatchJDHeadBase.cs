/*
 * Base component for a player head in a match: it shows the avatar, head frame, name and title,
 * gold, score, rank, team, doubling badges, chat, and a refund-card animation. Init caches every
 * child node by path; Awake runs it once, and a flag makes later calls return early. Hiding is
 * done by scaling nodes to zero, so Reset hides the head and the Update methods scale parts back
 * in. Gold and team updates start a coroutine that resizes a background once the text has a width,
 * and the refund card is shown either directly or through a DOTween fly-in sequence.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
namespace DDZ
{
    public class MatchJDHeadBase : MonoBehaviour
    {
        protected static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();

        private static readonly Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>();

        private static readonly Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>();

        private const float COIN_BG_WIDTH = 160f;

        private const float TEAM_BG_WIDTH = 160f;

        /// <summary>
        /// Extra background width that the self variant adds to the base 160, and the padding added
        /// around text when a background grows. Subclasses may override it.
        /// </summary>
        public virtual int BG_OFFSET_NORMAL { get { return 142; } }
        protected Button _playerInfoBtn;
        protected Transform _normalInfo;
        public Transform _userAvatarInfo;
        public Transform magicSendPos;
        public Transform magicGetPos;
        public Transform dizhumaoPos;
        public Transform fxHeadUiPos;
        public Transform sniperAnchorPos;
        public Transform sniperAnchorHunter;
        /// <summary>
        /// Scales read from the prefab in Init, so that UpdateTitle can restore the normal info to
        /// its authored scale after Reset has set it to zero.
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
        protected Transform _goldFlyFxParent;
        protected RectTransform _rectNormalBg;
        protected RectTransform _rectNormalCount;
        protected URLRawImage _picUrl;
        protected GameObject _rewardKuang;
        protected URLRawImage _guajianImg;
        protected GameObject _aiHeadGo;
        private GameObject _refundCardObj;
        private Transform _refundAniTrans;
        private Sequence _refundSeq;
        private bool _isDoAni;
        private Button _storeBtn;
        protected Transform _fenInfo;
        public Text _fenCountTxt;
        protected Text _rankTxt;
        protected Transform _teamInfo;
        protected Text _teamName;

        protected virtual void Awake()
        {
            Init();
        }

        private bool hasInit = false;
        /// <summary>
        /// Paths other than refund, refund_ani and Normal/Bg/game_store are looked up without null
        /// checks, so those nodes must exist in the prefab.
        /// </summary>
        public virtual void Init()
        {
            if (hasInit)
            {
                return;
            }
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
            _fenInfo = _normalInfo.Find("FenInfo");
            _fenCountTxt = _normalInfo.Find("FenInfo/Count").GetComponent<Text>();
            _rankTxt = _normalInfo.Find("rankTxtBg/rankTxt").GetComponent<Text>();
            _teamInfo = _normalInfo.Find("TeamInfo");
            _teamName = _normalInfo.Find("TeamInfo/TeamName").GetComponent<Text>();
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
            sniperAnchorPos = transform.Find("Pos/sniperAnchorPos");
            sniperAnchorHunter = transform.Find("sniperAnchorHunter");
            var refundCardNode = transform.Find("refund");
            if (refundCardNode != null)
            {
                _refundCardObj = refundCardNode.gameObject;
            }
            _refundAniTrans = transform.Find("refund_ani");
            var storeBtnTrans = transform.Find("Normal/Bg/game_store");
            if (storeBtnTrans != null)
            {
                _storeBtn = storeBtnTrans.GetComponent<Button>();
                GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn);
            }
        }
        /// <summary>
        /// Scaling to zero hides these nodes while leaving them active, so activeInHierarchy stays
        /// true and the resize coroutines can still start later.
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
        /// Lighter reset than Reset: it clears only the doubling badges and chat, and leaves scales
        /// and base info as they are.
        /// </summary>
        public void MyHeadReset()
        {
            ClearPlayerJiaBeiInfo();
            chatCom.ResetShow();
        }

        private void ClearPlayerJiaBeiInfo()
        {
            _superJiabei.SetTransActive(false);
            _jiabei.SetTransActive(false);
        }

        private void ClearPlayerBaseInfo()
        {
            _goldInfo.localScale = Vector3.zero;
            _fenInfo.localScale = Vector3.zero;
            _titleInfo.localScale = Vector3.zero;
        }

        public void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale = Vector3.one;
            // Self heads use 142 + 160 = 302 as the target width; other heads use 160.
            var width = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;
            // StartCoroutine cannot run on an inactive GameObject, so the resize is skipped while
            // the head or its background is inactive.
            if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
            {
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, width));
            }
        }

        public void UpdatePlayerNormalFen(long num, bool isSelf = false)
        {
            _fenCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _fenInfo.localScale = Vector3.one;
        }

        public void UpdatePlayerNormalTeam(string teamName, bool isSelf = false)
        {
            _teamName.text = teamName;
            _teamInfo.localScale = Vector3.one;
            var width = isSelf ? BG_OFFSET_NORMAL + TEAM_BG_WIDTH : TEAM_BG_WIDTH;
            if (gameObject.activeInHierarchy && _teamInfo.gameObject.activeInHierarchy)
            {
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_teamInfo.GetComponent<RectTransform>(), _teamName.GetComponent<RectTransform>(), width));
            }
        }

        /// <summary>
        /// The text's sizeDelta is read only after yielding one frame, after the text was assigned.
        /// A width above 160 only comes from the self path; there the background grows to text
        /// width + 142 if that is larger. Example: 302 with text 200 gives 342, and text 100 keeps
        /// 302. For 160 the background is always set to exactly 160.
        /// </summary>
        private IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0)
        {
            if (null != bg && null != txt)
            {
                yield return 0;
                if (coinWidth > COIN_BG_WIDTH && coinWidth < (txt.sizeDelta.x + BG_OFFSET_NORMAL))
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
            // Grade is shifted to a zero-based index and clamped: grades 0 and 1 both give 0, and
            // grade 5 gives 4.
            int gType = Mathf.Max(0, titleGrade - 1);
            var gId = Singleton<UserTitleMgr>.Instance.CountTitleBg(gType);
            _ = Singleton<UserTitleMgr>.Instance.titleBg[gId];
            // An empty or null userName hides the name background and text; otherwise the name is
            // shortened by ConvertLongStr2Short before display.
            bool isSetName = string.IsNullOrEmpty(userName);
            _userNameBgImg.gameObject.SetActive(!isSetName);
            _userNameText.gameObject.SetActive(!isSetName);
            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);
            // This also makes the normal info and title visible again after Reset or
            // ClearPlayerBaseInfo have zeroed them.
            _normalInfo.localScale = startNormalInfoScale;
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }

        public void UpdateUserAvatar(string purl, int kindId)
        {
            // The fallback picture key is built from kindId, e.g. kindId 7 gives "item:7".
            string defaultPic = string.Format("item:{0}", kindId);
            GameCommon.SetHeadAvatar(_picUrl, purl, defaultPic, 1);
        }

        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            GameObject mObj_icon = _rewardKuang.transform.Find("pic").gameObject;
            GameObject mObj_icon_loacl = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            GameCommon.ShowPlayerHeadFrame(mObj_icon, mObj_icon_loacl, rewardData.kindId, rewardData.picUrl);
        }

        public void ShowRefundCard(bool isNeedFlyAni)
        {
            // Does nothing when the prefab has no refund node or when the card is already shown.
            if (_refundCardObj == null || _refundCardObj.activeSelf)
            {
                return;
            }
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
            // Does nothing while a sequence is running or after a fly has already started; only
            // ResetRefund clears _isDoAni so the fly can play again.
            if (_refundSeq != null || _refundAniTrans == null || _isDoAni)
            {
                return;
            }
            _isDoAni = true;
            // The local start position is set before the path is built, so the path's first point
            // is that start in world space.
            Vector3 startPos = new Vector3(538, 334);
            Vector3 startScale = new Vector3(0, 1, 1);
            _refundAniTrans.localPosition = startPos;
            _refundAniTrans.localScale = startScale;
            // Catmull-Rom through three points: start, the midpoint nudged by (-1, 1, 0), and the
            // card, which gives a curved arc rather than a straight line.
            Vector3[] path = new Vector3[3]
            {
                _refundAniTrans.position,
                (_refundAniTrans.position + _refundCardObj.transform.position) / 2 + new Vector3(-1, 1, 0),
                _refundCardObj.transform.position
            };
            _refundAniTrans.gameObject.SetActive(true);
            // Timeline: pop from zero width to full scale in 0.2 s, hold 0.3 s, then move along
            // the path for 0.6 s while shrinking to 0.22. That is 1.1 s in total before the
            // callback.
            _refundSeq = DOTween.Sequence();
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
            _refundSeq.AppendInterval(0.3f);
            _refundSeq.Append(_refundAniTrans.DOPath(path, 0.6f, PathType.CatmullRom, PathMode.Full3D));
            _refundSeq.Join(_refundAniTrans.DOScale(0.22f, 0.6f));
            // The callback swaps the flying copy for the real card and clears _refundSeq, which
            // lets ResetRefund act again.
            _refundSeq.AppendCallback(() =>
            {
                _refundAniTrans.gameObject.SetActive(false);
                _refundCardObj.SetActive(true);
                _refundSeq = null;
            });
        }

        public void ResetRefund()
        {
            // Skipped while the fly sequence is running, because otherwise its callback would show
            // the card again right after this hides it.
            if (_refundCardObj == null || _refundSeq != null)
            {
                return;
            }
            _refundCardObj.SetActive(false);
            _isDoAni = false;
            if (_refundAniTrans != null)
            {
                _refundAniTrans.gameObject.SetActive(false);
            }
        }

        private void OnClickStoreBtn()
        {
            // The store receives the gold text as currently displayed, already formatted by
            // ConvertLongNum2DisplayStrNew.
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }
    }
}
