/*
 * Manages one player's head panel on the table. Awake runs Init, which finds child nodes by fixed
 * paths and throws if a required one is missing; Init also adds chat and emoji components, sets up
 * the two countdown labels and wires the optional store button. Reset hides the panels by scaling
 * them to zero; UpdateTitle and UpdatePlayerNormalGold scale them back. Score, gold, title,
 * avatar, frame, landlord marker and refund card are each updated separately. The refund card
 * flight is a DOTween sequence guarded by _refundSeq and _isDoAni, and the three title sprite
 * caches are static, so every instance shares them.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Coffee.UIExtensions;

namespace DDZ
{
    public class TALVARIOHeadBase : MonoBehaviour
    {
        //内置头像框背景图片边距
        public int BG_OFFSET_NORMAL = 142;
        /// <summary>
        /// BG_OFFSET_NORMAL above is public, so a value set on the prefab replaces 142; it is added
        /// to this width for the player's own gold background, and to the text width when the text
        /// grows. This width alone is used for other players, and AdjustBgImgSizeByTxtWidth treats
        /// anything above it as the own-head case.
        /// </summary>
        private const float COIN_BG_WIDTH = 160;
        private const string TITLE_BG_RES_PATH = "UI/Atlas/commenttitle/titlebg{0}.png";
        private const string TITLE_NO_BG_RES_PATH = "UI/Atlas/commenttitle/titlenobg{0}.png";
        private const string TITLE_DESC_RES_PATH = "UI/Atlas/commenttitle/{0}.png";

        protected Button _playerInfoBtn;

        protected Transform _normalInfo;
        /// <summary>
        /// Captured in Init before Reset can zero _normalInfo, so UpdateTitle can restore the
        /// prefab's scale on the info and score roots.
        /// </summary>
        protected Vector3 startNormalInfoScale;

        public Transform _userAvatarInfo;
        public Transform magicSendPos;
        public Transform magicGetPos;
        public Transform dizhumaoPos;
        // 头像ui头顶特效挂点
        public Transform fxHeadUiPos;

        protected Transform _titleInfo;
        protected Image _titleBgImg;
        protected Image _titleDescImg;
        protected Image _titleNoBgImg;

        protected Image _userNameBgImg;
        protected Text _userNameText;

        protected Transform _goldInfo;
        protected Text _goldCountTxt;

        protected Transform _superJiabei;
        protected Transform _jiabei;

        public QUICountdown chongZhiZhongText;
        public QUICountdown zhifuZhongText;
        public GameObject renshuTextGo;

        public UIChatCom chatCom;
        public TALVARIOEmoji emojiCom;

        public UIShareTableCom shareTableCom;

        protected Transform _goldFlyFxParent;

        /// <summary>
        /// Static, so one set of caches is shared by every head instance.
        /// </summary>
        private static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();
        private static readonly Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>();
        private static readonly Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>();

        protected RectTransform _rectNormalBg;
        protected RectTransform _rectNormalCount;

        protected URLRawImage _picUrl;

        protected GameObject _rewardKuang; // 头像框名字底

        protected URLRawImage _guajianImg;

        protected Image _honorImg;

        protected GameObject _aiHeadGo; // ai头像

        protected GameObject _dizhuTag;
        public Transform _dizhuMao;

        private GameObject _refundCardObj;
        private Transform _refundAniTrans;
        private Sequence _refundSeq;
        /// <summary>
        /// Set when the refund flight starts and cleared only by ResetRefund, so after one flight
        /// DoRefundAni ignores further calls until ResetRefund runs.
        /// </summary>
        private bool _isDoAni;

        private Button _storeBtn;
        public GameObject _scoreRoot;
        private Text _scoreTxt;
        private GameObject _highScore;

        public GameObject _scoreCellectEff;

		public Transform sniperAnchorPos;
        public Transform sniperAnchorHunter;
        private GameObject partnerVoice;
        private Image partnerHead;

        // ===传奇车神闪电动效
        public GameObject shandian_start;
        public GameObject shandian_end;
        // 闪电动效根节点
        public GameObject shandian_Root;

        /// <summary>
        /// The score shown in _scoreTxt; SetScore adds to it or replaces it, and Reset sets it to
        /// 0.
        /// </summary>
        public int curScore;
        #region Public API
        /// <summary>
        /// 基础ui初始化
        /// </summary>
        protected virtual void Awake()
        {
            // Init is private, so a subclass that overrides Awake must call base.Awake, or none of
            // the fields are found.
            Init();
        }

        private void Init()
        {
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

            _scoreRoot = transform.Find("ScoreRoot").gameObject;
            _highScore = _scoreRoot.transform.Find("highScore").gameObject;
            _scoreTxt = _scoreRoot.transform.Find("scoreTxt").GetComponent<Text>();
            _scoreCellectEff = _scoreRoot.transform.Find("_collectEffect1_GameObject").gameObject;

            // ===传奇车神闪电动效
            shandian_start = transform.Find("DDZ_qiwangtie_junei_shandian_dot_start").gameObject;
            shandian_end = transform.Find("DDZ_qiwangtie_junei_shandian_dot_end").gameObject;
            // 闪电动效根节点
            shandian_Root = transform.Find("shandianStart").gameObject;

            Transform chatT = transform.Find("ChatCanvas");
            // AddComponent adds a new component each time it runs; Init runs once per Awake, so
            // each canvas gets one from here.
            chatCom = chatT.gameObject.AddComponent<UIChatCom>();
            Transform emojiT = transform.Find("EmojiCanvas");
            emojiCom = emojiT.gameObject.AddComponent<TALVARIOEmoji>();
            // Nodes looked up with ?. here and below (share component, honor image, partner voice)
            // may be absent; lookups followed directly by .gameObject or GetComponent throw if
            // their node is missing.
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
            fxHeadUiPos = transform.Find("Pos/FxHeadUiPos");    // 头像ui头顶特效挂点
            sniperAnchorPos = transform.Find("Pos/sniperAnchorPos");    // 猎人天赋头顶锚点
            sniperAnchorHunter = transform.Find("sniperAnchorHunter");
            _refundCardObj = transform.Find("refund").gameObject;
            _refundAniTrans = transform.Find("refund_ani");

            chongZhiZhongText = transform.Find("chongZhiText").GetComponent<QUICountdown>();
            chongZhiZhongText.InitUI("", "", 3);
            chongZhiZhongText.SetLeftAndRightStr("充值中(", ")", "...");
            zhifuZhongText = transform.Find("zhifuZhongText").GetComponent<QUICountdown>();
            zhifuZhongText.InitUI("", "", 3);
            zhifuZhongText.SetLeftAndRightStr("确认支付中(", ")", "...");
            renshuTextGo = transform.Find("renshuText").gameObject;
            renshuTextGo.SetActive(false);

            Transform storeT = transform.Find("Normal/Bg/game_store");
            // The store button exists only on some layouts; clicking it opens the in-game store
            // with the gold text currently shown.
            if (storeT != null)
            {
                _storeBtn = storeT.GetComponent<Button>();
                GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn);
            }
            partnerVoice = transform.Find("partnerVoice")?.gameObject;
            partnerVoice?.SetActiveEx(false);
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
        }

        public Transform GoldFlyFxParent { get { return _goldFlyFxParent; } }

        /// <summary>
        /// 复位ui
        /// </summary>
        public void Reset()
        {
            // Hides by scaling to zero rather than deactivating, so the objects stay active and
            // coroutines started from them, such as the gold background resize, still run.
            _normalInfo.localScale = Vector3.zero;
            _titleInfo.localScale = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;
            _scoreRoot.transform.localScale = Vector3.zero;
            _scoreTxt.text = "0";
            curScore = 0;
            
            ClearPlayerJiaBeiInfo();
            ClearPlayerBaseInfo();
            chatCom.ResetShow();
            emojiCom.ResetShow();
            SwitchHeadClick(true);
            // Passes identity 0, which reaches ShowDiZhuTableTag and hides the landlord tag.
            ShowDiZhuTag(false);
            shandian_start.gameObject.SetActiveEx(false);
            shandian_end.gameObject.SetActiveEx(false);
        }

        public Transform userAvatar { get { return _userAvatarInfo; } }
        // 传奇车神显示闪电
        public void ShowShandian()
        {
            // Shows both lightning objects for 0.8 s. Each call schedules its own hide, so a
            // second call within 0.8 s is cut short when the first timer fires.
            shandian_start.gameObject.SetActiveEx(true);
            shandian_end.gameObject.SetActiveEx(true);
            GameCommon.DelayExecute(0.8f, (obj) =>
            {
                shandian_start.gameObject.SetActiveEx(false);
                shandian_end.gameObject.SetActiveEx(false);
            });
        }
        /// <summary>
        /// 头像可以被点击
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
        /// 我的玩家头像指定重置
        /// </summary>
        public void MyHeadReset()
        {
            // Lighter than Reset: scales, score, name, gold and click state stay as they are, and
            // only the doubling markers, chat, emoji and landlord tag are cleared.
            ClearPlayerJiaBeiInfo();
            chatCom.ResetShow();
            emojiCom.ResetShow();
            ShowDiZhuTag(false);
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
        /// 玩家积分的数值更新
        /// </summary>
        /// <param name="score"></param>
        /// <param name="isAdd">是否在原有基础上增加</param>
        public void SetScore(int score, bool isAdd = false)
        {
            // Example: with curScore 900, SetScore(200, true) gives 1100, and the high-score
            // marker shows because the score is above 1000; SetScore(500) then sets 500 and hides
            // the marker.
            if (isAdd)
            {
                curScore += score;
            }
            else
            {
                curScore = score;
            }
            _scoreTxt.text = GameCommon.ConvertLongNum2DisplayStr(curScore);
            _highScore.SetActiveEx(curScore > 1000);
        }

        /// <summary>
        /// 常规模式显示玩家金币
        /// </summary>
        /// <param name="num"></param>
        public void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale = Vector3.one;

            // Own head: 142 + 160 = 302 with the default offset; other players: 160.
            float coinWidth = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;

            // StartCoroutine fails on an inactive object, so the resize is skipped while the head
            // or its background is inactive, and the width stays as it was.
            if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, coinWidth));
        }

        private IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0)
        {
            if (null != bg && null != txt)
            {
                // Waits one frame before reading txt.sizeDelta, which gives layout a chance to
                // size the text for the new string.
                yield return 0;
                // Only the own-head width exceeds COIN_BG_WIDTH. Example with offset 142: text 200
                // wide needs 342, which is more than 302, so the background becomes 342; text 100
                // wide needs 242, so it stays 302. Other players always get 160.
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

        // 更新头衔
        protected void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            // Grades 0 and 1 both map to background grade 0.
            int titleBgGrade = titleGrade - 1;
            if (titleBgGrade < 0) titleBgGrade = 0;

            int titleBgIndex = Singleton<UserTitleMgr>.Instance.CountTitleBg(titleBgGrade);
            _ = Singleton<UserTitleMgr>.Instance.titleBg[titleBgIndex];

            bool isNullName = string.IsNullOrEmpty(userName);
            // An empty name hides the name background and text; the shortened text is still
            // assigned.
            _userNameBgImg.gameObject.SetActive(!isNullName);
            _userNameText.gameObject.SetActive(!isNullName);
            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);

            // 缩小玩家信息和头衔
            _normalInfo.localScale = startNormalInfoScale;
            // Undoes Reset's zero scale on the info, score and title roots; gold info is restored
            // by UpdatePlayerNormalGold. The title gets a uniform scale, 0.85 by default.
            _scoreRoot.transform.localScale = startNormalInfoScale;
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }

        // 头像特效
        private void TitleEffSelect(int titleBgIndex)
        {
            // Indexes 0 and 1, and anything outside 0–5 including negatives, hide level2; indexes
            // 2–5 leave it as it is. level3 and both shiny effects are switched off in every case.
            switch (titleBgIndex)
            {
                case 0: // 初级
                case 1:
                    _titleInfo.Find("level2").gameObject.SetActive(false);
                    break;
                case 2: // 中级
                    break;
                case 3: // 高级
                    break;
                case 4: // 稀有
                    break;
                case 5: // 极品
                    break;
                default: // 特效
                    _titleInfo.Find("level2").gameObject.SetActive(false);
                    break;
            }
            _titleInfo.Find("level3").gameObject.SetActive(false);
            _titleBgImg.transform.GetComponent<UIShiny>().enabled = false;
            _titleDescImg.transform.GetComponent<UIShiny>().enabled = false;
        }

        private void SetTitleImg(Image img, Sprite sprite)
        {
            // A null image is ignored; SetNativeSize resizes the image to the sprite's own pixel
            // size.
            if (img != null)
            {
                img.sprite = sprite;
                img.SetNativeSize();
            }
        }

        /// <summary>
        /// 刷新头像
        /// </summary>
        /// <param name="purl">头像URL</param>
        /// <param name="kindId">头像kindID</param>
        public void UpdateUserAvatar(string purl, int kindId)
        {
            // A kindId of 7 gives the context id "item:7".
            var contextId = string.Format("item:{0}", kindId);
            GameCommon.SetHeadAvatar(_picUrl, purl, contextId);
        }

        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            var spriteObj = _rewardKuang.transform.Find("pic").gameObject;
            var rawImageObj = _rewardKuang.transform.Find("local_reward_pic").gameObject;

            GameCommon.ShowPlayerHeadFrame(spriteObj, rawImageObj, rewardData.kindId, rewardData.picUrl,
                ImageSizeType.NativeSize);
        }

        // 设置地主标签显示
        public void ShowDiZhuTag(bool show, int identity = 0)
        {
            // identity 2 is the player's own hat, 1 the dragon-tiger variant; both skip spawning
            // if a hat child already exists, so repeated calls add only one. This relies on
            // UITableTALVARIO sitting three parents up.
            if (identity == 2) // 玩家自己显示地主帽子
            {
                if(_dizhuMao.childCount < 1)
                    transform.parent.parent.parent.GetComponent<UITableTALVARIO>().dizhuMaoFlyCom.SetAnDizhumaoShow(_dizhuMao);
            }
            else if (identity == 1)  // 龙虎斗地主显示地主帽子
            {
                if (_dizhuMao.childCount < 1)
                    transform.parent.parent.parent.GetComponent<UITableTALVARIO>().dizhuMaoFlyCom.SetDizhumaoShow(_dizhuMao);
            }
            else
                MonoSingleton<TALVARIOGlobleFunc>.Instance.ShowDiZhuTableTag(_dizhuTag, identity);
        }

        public void ShowRefundCard(bool isNeedFlyAni)
        {
            // If the card is already shown, the call ends here, so no second flight starts.
            if (_refundCardObj.activeSelf) return;
            if (isNeedFlyAni && _refundAniTrans != null)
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
            // A running sequence, or a finished flight that has not been reset, blocks a new
            // flight.
            if (_refundSeq != null || _isDoAni)
            {
                return;
            }
            _isDoAni = true;
            var startPos = new Vector3(538, 334);
            // Starts at a fixed local position with zero X scale, so the first step grows the card
            // horizontally into view.
            var startScale = new Vector3(0, 1, 1);
            _refundAniTrans.localPosition = startPos;
            _refundAniTrans.localScale = startScale;
            // Waypoints are read after the local position is set: the new start, the midpoint
            // shifted by (-1, 1) to bend the curve, and the card's position; CatmullRom runs
            // through all three.
            var points = new Vector3[3] { _refundAniTrans.position, (_refundAniTrans.position + _refundCardObj.transform.position) / 2 + new Vector3(-1f, 1), _refundCardObj.transform.position };
            _refundAniTrans.gameObject.SetActive(true);

            // Timeline: a 0.2 s pop-in with overshoot, a 0.3 s hold, then 0.6 s along the path
            // while shrinking to 0.22, then the swap to the card, 1.1 s in all.
            _refundSeq = DOTween.Sequence();
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
            _refundSeq.AppendInterval(0.3f);
            _refundSeq.Append(_refundAniTrans.DOPath(points, 0.6f, PathType.CatmullRom));
            _refundSeq.Join(_refundAniTrans.DOScale(0.22f, 0.6f));
            _refundSeq.AppendCallback(() =>
            {
                _refundAniTrans.gameObject.SetActive(false);
                _refundCardObj.SetActive(true);
                // Clearing the sequence lets ResetRefund act again; _isDoAni stays set until then.
                _refundSeq = null;
            });
        }

        public void ResetRefund()
        {
            // A reset issued mid-flight is ignored, so the card still appears when the flight
            // ends.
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

        private void OnClickStoreBtn()
        {
            // Passes the formatted gold string as displayed, not the numeric amount.
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }
        #endregion
    }
}
