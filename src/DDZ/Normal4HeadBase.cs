/*
 * Drives one player's head panel at the card table. On Awake it caches child transforms by fixed
 * names, then shows or hides parts of the panel by scaling them between zero and one rather than
 * deactivating them. A gold update sets the text at once and resizes the background one frame
 * later in a coroutine. Avatar and head frame loading go to GameCommon helpers. A refund card
 * either appears at once or flies in through a DOTween sequence; that sequence's reference and the
 * _isDoAni flag block repeat plays until ResetRefund clears them. Subclasses call Reset and the
 * protected update methods to fill the panel for a seat.
 */
using DDZ.UI;
using DG.Tweening;
using QFramework;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class Normal4HeadBase : MonoBehaviour
    {
        protected Button _playerInfoBtn;
        protected Transform _normalInfo;

        /// <summary>
        /// Public, but Init overwrites it with the "userAvatar" child, as it does the four Pos
        /// transforms below, so values assigned before Awake do not survive.
        /// </summary>
        public Transform _userAvatarInfo;
        public Transform magicSendPos;
        public Transform magicGetPos;
        public Transform dizhumaoPos;
        public Transform fxHeadUiPos;
        protected Transform _titleInfo;

        protected Image _userNameBgImg;
        protected Text _userNameText;

        // 金币
        protected Transform _goldInfo;
        protected Text _goldCountTxt;
        protected Transform _superJiabei;
        protected Transform _jiabei;
        public UIChatCom chatCom;
        /// <summary>
        /// The subclass registers this transform as both the origin and the target of gold-fly
        /// effects for its seat.
        /// </summary>
        protected Transform _goldFlyFxParent;

        protected RectTransform _rectNormalBg;
        protected RectTransform _rectNormalCount;
        protected URLRawImage _picUrl;
        protected GameObject _rewardKuang;
        protected URLRawImage _guajianImg;
        protected GameObject _aiHeadGo;

        /// <summary>
        /// Fixed background width for other players' gold, and part of the minimum width for the
        /// local player.
        /// </summary>
        private const float COIN_BG_WIDTH = 160f;
        /// <summary>
        /// Added to the measured text width to size the background; for the local player the
        /// minimum is this plus COIN_BG_WIDTH, 302 with the defaults.
        /// </summary>
        public int BG_OFFSET_NORMAL = 142;

        protected GameObject _dizhuTag;
        private static readonly System.Collections.Generic.Dictionary<string, UnityEngine.Sprite> _dicTitleDesc = new System.Collections.Generic.Dictionary<string, UnityEngine.Sprite>();
        private static readonly System.Collections.Generic.Dictionary<string, UnityEngine.Sprite> _dicTitleBg = new System.Collections.Generic.Dictionary<string, UnityEngine.Sprite>();
        private static readonly System.Collections.Generic.Dictionary<string, UnityEngine.Sprite> _dicTitleNoBg = new System.Collections.Generic.Dictionary<string, UnityEngine.Sprite>();

        private GameObject _refundCardObj;
        private Transform _refundAniTrans;
        /// <summary>
        /// _refundSeq is non-null only while the fly animation runs; _isDoAni is set when the
        /// animation starts and stays set until ResetRefund, so it plays at most once between
        /// resets.
        /// </summary>
        private Sequence _refundSeq;
        private bool _isDoAni;
        private Button _storeBtn;
        protected virtual void Awake() {
            Init();
        }

        /// <summary>
        /// Every part is looked up by a fixed child path, so a renamed child makes Find return null
        /// and the chained Find or GetComponent throws; only the store button path is optional.
        /// </summary>
        private void Init() {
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
            Transform trans = transform.Find("ChatCanvas");
            // The chat component is added here on each Awake rather than found on the prefab.
            chatCom = trans.gameObject.AddComponent<UIChatCom>();
            _goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");

            _rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
            _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();
            _picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
            _dizhuTag = _userAvatarInfo.Find("dizhuTag").gameObject;
            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;

            magicSendPos = transform.Find("Pos/magicSendPos");
            magicGetPos = transform.Find("Pos/magicGetPos");
            dizhumaoPos = transform.Find("Pos/dizhumaoPos");
            fxHeadUiPos = transform.Find("Pos/FxHeadUiPos");
            _refundCardObj = transform.Find("refund").gameObject;
            _refundAniTrans = transform.Find("refund_ani");

            var storeTrans = transform.Find("Normal/Bg/game_store");
            if(storeTrans != null) {
                _storeBtn = storeTrans.GetComponent<Button>();
                _storeBtn.RegisterButtonClickEvent(OnClickStoreBtn);
            }
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // Hides by scaling to zero so objects and components stay active; ClearPlayerBaseInfo
            // below also zeroes the title and gold parts.
            _normalInfo.localScale = Vector3.zero;
            _titleInfo.localScale = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;
            ClearPlayerJiaBeiInfo();
            ClearPlayerBaseInfo();
            chatCom.ResetShow();
            SwitchHeadClick(true);
            ShowDiZhuTag(false);
        }
        public void SwitchHeadClick(bool isable)
        {
            // Only the avatar button follows the argument; the store button, when present, is
            // enabled either way.
            _playerInfoBtn.enabled = isable;
            if(_storeBtn != null) {
                _storeBtn.enabled = true;
            }
        }
        /// <summary>
        /// 主角头像-重置到默认普通模式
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

        /// <summary>
        /// 清理显示信息
        /// </summary>
        private void ClearPlayerBaseInfo()
        {
            _titleInfo.localScale = Vector3.zero;
            _goldInfo.localScale = Vector3.zero;
        }

        /// <summary>
        /// 加载玩家金币
        /// </summary>
        /// <param name="num"></param>
        protected void UpdatePlayerNormalGold( long num , bool isSelf = false)
        {
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale = Vector3.one;
            // The local player's background can grow with the text; for others coinWidth is 160,
            // which never passes the first test in AdjustBgImgSizeByTxtWidth, so their width stays
            // fixed.
            float coinWidth = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;
            // StartCoroutine cannot run on an inactive object, so while the panel or its
            // background is hidden the text changes but the background keeps its last width.
            if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
            {
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, coinWidth));
            }
        }

        private IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0)
        {
            if (null != bg && null != txt)
            {
                // Defers the measurement by one frame after the caller set the text.
                yield return 0;
                //限制最小宽度
                if (coinWidth > COIN_BG_WIDTH && coinWidth < txt.sizeDelta.x + BG_OFFSET_NORMAL)
                {
                    bg.sizeDelta = new Vector2(txt.sizeDelta.x + BG_OFFSET_NORMAL, bg.sizeDelta.y);
                }
                else
                {
                    bg.sizeDelta = new Vector2(coinWidth, bg.sizeDelta.y);
                }
            }
            else {
                QDebug.LogError("AdjustBgImgSizeByTxtWidth bg or txt is null. bg = " + bg + ", txt = " + txt);
            }
        }

        protected void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            // Grades are 1-based here: grades 0 and 1 both map to index 0, grade 5 to index 4.
            int lv = Mathf.Max(0, titleGrade - 1);
            int data = Singleton<UserTitleMgr>.Instance.CountTitleBg(lv);
            var sp = Singleton<UserTitleMgr>.Instance.titleBg[data];
            // An empty name hides both the name background and the text; the name is still run
            // through the shortener.
            bool noName = string.IsNullOrEmpty(userName);
            _userNameBgImg.gameObject.SetActive(!noName);
            _userNameText.gameObject.SetActive(!noName);
            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);

            _normalInfo.localScale = Vector3.one;
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }

        /// <summary>
        /// 加载玩家头像
        /// </summary>
        /// <param name="purl"></param>
        /// <param name="kindId"></param>
        public void UpdateUserAvatar(string purl, int kindId)
        {
            // For example, kindId 7 gives the key "item:7", which goes to SetHeadAvatar together
            // with the URL.
            string key = string.Format("item:{0}", kindId);

            GameCommon.SetHeadAvatar(_picUrl, purl, key);
        }

        /// <summary>
        /// 加载头像框框
        /// </summary>
        /// <param name="rewardData"></param>
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            // Both the web and the local frame objects are found on every call and handed to
            // ShowPlayerHeadFrame with the frame's kindId and picUrl.
            GameObject remoteRewardKuang = _rewardKuang.transform.Find("pic").gameObject;
            GameObject localRewardKuang = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            GameCommon.ShowPlayerHeadFrame(remoteRewardKuang, localRewardKuang, rewardData.kindId, rewardData.picUrl);
        }

        public void ShowDiZhuTag(bool show)
        {
            _dizhuTag.SetActive(show);
        }

        public void ShowRefundCard(bool isNeedFlyAni) {
            // An already visible card is left as it is, so repeated calls neither replay the
            // animation nor restart it.
            if (_refundCardObj.activeSelf) {
                return;
            }
            // Without the animation transform the card is shown at once, even when a fly-in is
            // requested.
            if (isNeedFlyAni && _refundAniTrans != null) {
                DoRefundAni();
            } else {
                _refundCardObj.SetActive(true);
            }
        }

        private void DoRefundAni() {
            if(_refundSeq != null || _isDoAni) {
                return;
            }
            _isDoAni = true;
            // Starts from a fixed local position with zero width; the path below is computed after
            // this, so its first point is the new start.
            var pos1 = new Vector3(538, 334);
            var scaleBeg = new Vector3(0, 1, 1);
            _refundAniTrans.localPosition = pos1;
            _refundAniTrans.localScale = scaleBeg;
            // Three world-space points: the start, the midpoint shifted by (-1, 1, 0), and the
            // card; CatmullRom turns them into a curve.
            Vector3[] path = { _refundAniTrans.position, (_refundAniTrans.position + _refundCardObj.transform.position) / 2 + new Vector3(-1f, 1f, 0), _refundCardObj.transform.position };
            _refundAniTrans.gameObject.SetActive(true);
            _refundSeq = DOTween.Sequence();
            // Timeline: a 0.2 s pop to full scale, a 0.3 s pause, then 0.6 s along the path while
            // shrinking to 0.22, about 1.1 s in all; the final callback swaps the flying copy for
            // the real card and clears _refundSeq.
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, .2f).SetEase(Ease.OutBack))
                .AppendInterval(.3f)
                .Append(_refundAniTrans.DOPath(path, .6f, PathType.CatmullRom, PathMode.Full3D))
                .Join(_refundAniTrans.DOScale(0.22f, .6f))
                .AppendCallback(() => {
                    _refundAniTrans.gameObject.SetActive(false);
                    _refundCardObj.SetActive(true);
                    _refundSeq = null;
                });
        }

        public void ResetRefund() {
            // A reset while the sequence runs is ignored, so the callback still shows the card
            // when the sequence ends.
            if(_refundCardObj == null || _refundSeq != null) {
                return;
            }
            // Clearing _isDoAni lets DoRefundAni run again on the next ShowRefundCard.
            _isDoAni = false;
            _refundCardObj.SetActive(false);
            if(_refundAniTrans != null) {
                _refundAniTrans.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The store receives the gold string as displayed in _goldCountTxt, not a number.
        /// </summary>
        private void OnClickStoreBtn() {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }
    }
}
