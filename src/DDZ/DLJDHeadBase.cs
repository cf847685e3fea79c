/*
 * A player head widget for the card table. Init finds child transforms by fixed paths once and
 * caches them for the other methods to scale, fill, show or hide. Reset hides the blocks by
 * scaling them to zero, and UpdateTitle and UpdatePlayerNormalGold scale them back up. A gold
 * update resizes the gold background one frame later in a coroutine. Avatar methods go through the
 * anonymity manager, which swaps in a placeholder while it is active. The refund card can appear
 * at once or fly in with a DOTween sequence; _refundSeq and _isDoAni block a second animation
 * until ResetRefund runs.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UniFramework.Event;

namespace DDZ
{
    public class DLJDHeadBase : DDZMonoBehaviour
    {
        protected Button _playerInfoBtn;
        protected Transform _normalInfo;
        public Transform _userAvatarInfo;
        public Transform magicSendPos;
        public Transform magicGetPos;
        public Transform dizhumaoPos;
        public Transform fxHeadUiPos;  //单机头像上的东西生成位置
        public Transform sniperAnchorPos;  //上膛锚点
        public Transform sniperAnchorHunter;  //狙击射击锚点，用于生成子弹和子弹壳
        public Image defending_defendIcon;
        public Image defending_attackerIcon;
        protected Vector3 startNormalInfoScale;
        protected Vector3 startTitleInfoScale;
        protected Transform _titleInfo;
        protected Image _userNameBgImg;
        public Text _userNameText;
        protected Transform _goldInfo;
        protected Text _goldCountTxt;
        protected Transform _superJiabei;
        protected Transform _jiabei;
        public UIChatCom chatCom;
        public UIShareTableCom shareTableCom;
        protected Transform _goldFlyFxParent;

        protected RectTransform _rectNormalBg;
        protected RectTransform _rectNormalCount;
        
        /// <summary>
        /// Static, so any sprite stored here is shared by every head instance in the process, not
        /// per seat.
        /// </summary>
        protected readonly static Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();
        private readonly static Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>();
        private readonly static Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>();
        protected URLRawImage _picUrl;
        protected GameObject _rewardKuang;
        protected URLRawImage _guajianImg;
        protected Image _honorImg;
        protected GameObject _aiHeadGo;

        /// <summary>
        /// Used twice: added to COIN_BG_WIDTH for the local player's target width (142 + 160 =
        /// 302), and added to the measured text width when the text is wider than that target.
        /// </summary>
        public virtual int BG_OFFSET_NORMAL => 142; //普通玩家金币框偏移量
        public virtual float COIN_BG_WIDTH => 160f; //好友帮助和结算的时候非本机玩家金币框固定尺寸

        #region 退风许

        private GameObject _refundCardObj;
        private Transform _refundAniTrans;
        private Sequence _refundSeq;
        private bool _isDoAni;

        #endregion
        protected Transform storeTrans;
        private Button _storeBtn;
        private GameObject partnerVoice;
        private Image partnerHead;
        
        #region 默认生命周期
        protected virtual void Awake()
        {
            Init();
        }

        /// <summary>
        /// Init is public and also called from Awake, so this flag turns any later call into a
        /// no-op; without it, each call would add another UIChatCom to ChatCanvas and register the
        /// store click again.
        /// </summary>
        private bool hasInit = false;

        public virtual void Init()
        {
            if(hasInit) 
                return;
            hasInit = true;
            // The lookups here chain straight into GetComponent or Find, so userAvatar, Normal,
            // touxian and their named children must exist; only UIShareTableCom, honor,
            // defendIcon, refund, game_store and partnerVoice are treated as optional.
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
            Transform uiPos = transform.Find("ChatCanvas");
            // The chat component is added at runtime rather than looked up, which is why a
            // repeated Init would duplicate it.
            chatCom = uiPos.gameObject.AddComponent<UIChatCom>();
            shareTableCom = transform.Find("UIShareTableCom")?.GetComponent<UIShareTableCom>();
            _goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");
            _rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
            _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();
            _picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
            _honorImg = _userAvatarInfo.Find("honor")?.GetComponent<Image>();
            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;
            
            magicSendPos = this.transform.Find("Pos/magicSendPos");
            magicGetPos = this.transform.Find("Pos/magicGetPos");
            dizhumaoPos = this.transform.Find("Pos/dizhumaoPos");
            fxHeadUiPos = this.transform.Find("Pos/FxHeadUiPos");
            sniperAnchorPos = this.transform.Find("Pos/sniperAnchorPos");
            sniperAnchorHunter = this.transform.Find("sniperAnchorHunter");
            
            var defendIconTrans = transform.Find("defendIcon");
            if (defendIconTrans != null)
            {
                defending_defendIcon = defendIconTrans.Find("defender").GetComponent<Image>();
                defending_attackerIcon = defendIconTrans.Find("attacker").GetComponent<Image>();
            }

            var refundTrans = transform.Find("refund");
            if (refundTrans != null)
            {
                this._refundCardObj = refundTrans.gameObject;
            }
            this._refundAniTrans = transform.Find("refund_ani");
            storeTrans = transform.Find("Normal/Bg/game_store");
            if (storeTrans != null)
            {
                _storeBtn = storeTrans.GetComponent<Button>();
                GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn);
            }
            partnerVoice = transform.Find("partnerVoice")?.gameObject;
            // The partner voice block starts hidden whenever it exists.
            partnerVoice?.SetActiveEx(false);
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
        }

        /// <summary>
        /// Hides the normal, title and avatar blocks through zero scale rather than deactivation,
        /// so the GameObject stays active and coroutines can still start; UpdateTitle later
        /// restores the normal and title scales.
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

        /// <summary>
        /// Only the avatar button follows isable; the store button, when present, is set enabled
        /// whatever the argument.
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
        /// A lighter reset than Reset: it leaves scales, title and gold untouched and only clears
        /// the double-bet markers and chat display.
        /// </summary>
        public void MyHeadReset()
        {
            ClearPlayerJiaBeiInfo();
            chatCom.ResetShow();
        }

        private void ClearPlayerJiaBeiInfo()
        {
            // Unity's implicit bool on a Transform is false for both null and destroyed objects,
            // so missing markers are skipped.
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

        #endregion

        public void SetActive(bool isActive)
        {
            // Calls SetActive only when the state actually changes.
            if (isActive != gameObject.activeSelf)
            {
                gameObject.SetActive(isActive);
            }
        }

        #region 普通部分
        //用于头像框金币量显示
        public void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            // The gold block is made visible here, which undoes the zero scale from
            // ClearPlayerBaseInfo.
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale = Vector3.one;
            float width = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;
            // Unity cannot start a coroutine on an inactive object, so the resize is skipped while
            // the head or its background is inactive, and the background keeps its previous width.
            if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
            {
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, width));
            }
        }

        // 根据文本宽度动态调整金币框背景图大小
        private IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0)
        {
            if (null != bg && null != txt)
            {
                // Waits one frame before reading txt.sizeDelta.x, so the width is read after the
                // text set by the caller.
                yield return 0;
                // Example: for the local player coinWidth is 302; a text 200 wide needs 342, which
                // exceeds 302, so the background becomes 342; a text 100 wide needs only 242, so
                // it stays 302. For other players coinWidth is 160, which is not greater than
                // COIN_BG_WIDTH, so the width is always fixed at 160.
                if (coinWidth > this.COIN_BG_WIDTH && coinWidth < txt.sizeDelta.x + BG_OFFSET_NORMAL)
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
        #endregion

        #region 头衔

        /// <summary>
        /// Grade is titleGrade minus one, floored at zero: 0 and 1 both give 0, and 5 gives 4. An
        /// empty or null userName hides both the name text and its background. The normal block
        /// returns to the scale captured in Init, and the title block takes scaleSize on all three
        /// axes.
        /// </summary>
        public virtual void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            int grade = Mathf.Max(0, titleGrade - 1);
            int mathTF = Singleton<UserTitleMgr>.Instance.CountTitleBg(grade);
            string titleBg = Singleton<UserTitleMgr>.Instance.titleBg[mathTF];
            bool hasUserName = !string.IsNullOrEmpty(userName);
            _userNameBgImg.gameObject.SetActive(hasUserName);
            _userNameText.gameObject.SetActive(hasUserName);
            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);
            _normalInfo.localScale = startNormalInfoScale;
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }
        #endregion

        #region 头像
        /// <summary>
        /// With anonymity on, the URL image is cleared first and the manager sets the placeholder
        /// head. Otherwise the request id is built from kindId, so kindId 7 gives "item:7".
        /// </summary>
        public void UpdateUserAvatar(string purl, int kindId)
        {
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _picUrl.ClearImgUrl();
                MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), false);
            }
            else
            {
                string REQUEST_ID = string.Format("item:{0}", kindId);
                GameCommon.SetHeadAvatar(_picUrl, purl, REQUEST_ID, 1f, true);
            }
        }

        /// <summary>
        /// Does nothing unless anonymity is on; isDiZhu is passed through to the manager's
        /// placeholder choice.
        /// </summary>
        public void ResetUserAvatar_AnonyMity(bool isDiZhu)
        {
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _picUrl.ClearImgUrl();
                MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), isDiZhu);
            }
        }

        /// <summary>
        /// With anonymity on, a fixed local sprite is loaded asynchronously. The callback checks
        /// _rewardKuang again because the head may be destroyed before loading ends, and it hides
        /// the web picture and every child of the local one. Otherwise the frame comes from
        /// rewardData's kindId and picUrl.
        /// </summary>
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            GameObject rewardPicGO = _rewardKuang.transform.Find("pic").gameObject;
            GameObject rewardImagePicGo = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Atlas/localPicDecoration/touxiang/6200.png", typeof(Sprite),
                    (UnityEngine.Object imgSp) =>
                    {
                        if (_rewardKuang != null && imgSp != null)
                        {
                            rewardImagePicGo.GetComponent<Image>().sprite = imgSp as Sprite;
                            rewardImagePicGo.SetActive(true);
                            rewardPicGO.SetActive(false);
                            rewardImagePicGo.GetComponent<Graphic>().color = Color.white;
                            for (int i = 0; i < rewardImagePicGo.transform.childCount; i++)
                            {
                                rewardImagePicGo.transform.GetChild(i).gameObject.SetActiveEx(false);
                            }
                        }
                    }, true, false);
            }
            else
            {
                GameCommon.ShowPlayerHeadFrame(rewardPicGO, rewardImagePicGo, rewardData.kindId, rewardData.picUrl,
                    ImageSizeType.NativeSize);
            }
        }
        #endregion

        #region 退风许

        public void ShowRefundCard(bool isNeedFlyAni)
        {
            // Returns early when there is no refund object or the card is already showing, so
            // repeated calls neither restart nor duplicate it.
            if (this._refundCardObj == null || this._refundCardObj.activeSelf)
                return;
            if (isNeedFlyAni)
            {
                DoRefundAni();
            }
            else
            {
                this._refundCardObj.SetActive(true);
            }
        }

        private void DoRefundAni()
        {
            // Any one of these blocks the animation. _isDoAni is cleared only in ResetRefund, so
            // once one flight has run, later flights wait for a reset.
            if (this._refundSeq != null || this._refundAniTrans == null || _isDoAni)
                return;
            _isDoAni = true;
            Vector3 startPos = new Vector3(538, 334);
            var endScale = Vector3.one;
            // An X scale of zero makes the flyer grow horizontally during the first step.
            var startScale = new Vector3(0, 1, 1);
            this._refundAniTrans.localPosition = startPos;
            this._refundAniTrans.localScale = startScale;
            // The end point is the card's world position at the start; the path does not follow
            // the card if it moves during the flight.
            Vector3 endPos = this._refundCardObj.transform.position;
            // The middle control point is the midpoint shifted by (-1, 1, 0), which bends the
            // Catmull-Rom path instead of a straight line.
            Vector3[] param = new Vector3[3]
            {
                this._refundAniTrans.position,
                (this._refundAniTrans.position + endPos) / 2 + new Vector3(-1, 1, 0),
                endPos
            };
            this._refundAniTrans.gameObject.SetActive(true);
            _refundSeq = DOTween.Sequence();
            // Timeline: 0.2 s pop-in, 0.3 s hold, then 0.6 s along the path while shrinking to
            // 0.22, so the card appears about 1.1 s after the call.
            _refundSeq.Append(this._refundAniTrans.DOScale(endScale, 0.2f).SetEase(Ease.OutBack));
            _refundSeq.AppendInterval(0.3f);
            _refundSeq.Append(this._refundAniTrans.DOPath(param, 0.6f, PathType.CatmullRom, PathMode.Full3D, 10));
            _refundSeq.Join(this._refundAniTrans.DOScale(0.22f, 0.6f));
            // At the end the flyer is hidden, the real card is shown and _refundSeq is cleared,
            // which lets ResetRefund act again.
            _refundSeq.AppendCallback(()=> 
            {
                this._refundAniTrans.gameObject.SetActive(false);
                this._refundCardObj.SetActive(true);
                _refundSeq = null;
            });
        }

        public void ResetRefund()
        {
            // While a sequence is running the whole reset is skipped, so _isDoAni stays set and
            // the completion callback will still show the card.
            if (this._refundCardObj == null || this._refundSeq != null)
                return;
            this._refundCardObj.SetActive(false);
            _isDoAni = false;

            if (this._refundAniTrans != null)
            {
                this._refundAniTrans.gameObject.SetActive(false);
            }
        }

        #endregion

        #region 点击

        private void OnClickStoreBtn()
        {
            // The store view receives the gold amount as the formatted string shown on the head,
            // not the raw number.
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }

        #endregion
    }
}
