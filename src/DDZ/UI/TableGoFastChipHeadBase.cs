/*
 * Drives one seat's head display at a card table. On Awake it finds its child nodes by fixed path
 * names and caches them, and its public methods then show or hide chat, gold, the dun marker, card
 * count, title, elimination state and a refund card. A gold update formats the number and starts a
 * coroutine that waits a frame before it resizes the gold background around the text. The refund
 * card is shown directly or through a DOTween flight, and ResetRefund is ignored while that flight
 * runs. thisSeatInfo is read here but not assigned, and it gates the dun methods and the
 * elimination layout.
 */
#region namespace

using DDZ.Table;
using DG.Tweening;
using QFramework;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


#endregion

namespace DDZ.UI
{

    /// <summary>
    /// Expects a fixed child hierarchy: most lookups in Init throw if their node is missing, while
    /// "UIShareTableCom", "Normal/game_store", "Normal/Bg", "CardCount" and "partnerVoice" may be
    /// absent and are null-checked where used.
    /// </summary>
    public class TableGoFastChipHeadBase : MonoBehaviour
    {
        #region  Field 
        /// <summary>
        /// 座位信息
        /// </summary>
        public TableSeat thisSeatInfo;
        /// <summary>
        /// Gold background width for other seats, and the lower bound that
        /// AdjustBgImgSizeByTxtWidth must exceed before it lets the background grow with the text.
        /// </summary>
        private const float COIN_BG_WIDTH = 160f;
        #endregion
        /// <summary>
        /// Added to COIN_BG_WIDTH for the local player's target width (142 + 160 = 302), and added
        /// to the text width when the background has to grow to fit the text.
        /// </summary>
        public int BG_OFFSET_NORMAL = 142;
        #region Property

        #endregion
        #region Core


        /// <summary>
        /// Subclasses that override Awake must call the base method, or none of the cached nodes
        /// are filled and later calls throw.
        /// </summary>
        protected virtual void Awake()
        {
            // Init must come first so that every cached node exists before anything else touches
            // it.
            Init();
            RegisterEvent();
        }
        protected void OnDestroy()
        {
            UnregisterEvent();
        }

        #endregion
        #region param

        /// <summary>
        /// 聊天组件
        /// </summary>
        public UIChatCom chatCom;

        /// <summary>
        /// 用户按钮
        /// </summary>
        protected UnityEngine.UI.Button _playerInfoBtn;

        /// <summary>
        /// 非教育场信息
        /// </summary>
        protected Transform _normalInfo;

        /// <summary>
        /// 常规信息的缩放格式
        /// </summary>
        protected Vector3 startNormalInfoScale;

        /// <summary>
        /// 头像
        /// </summary>
        public Transform _userAvatarInfo;

        /// <summary>
        /// 发射魔法表情的位置
        /// </summary>
        public Transform magicSendPos;

        /// <summary>
        /// 收到魔法表情的位置
        /// </summary>
        public Transform magicGetPos;

        /// <summary>
        /// 发心心位置
        /// </summary>
        public Transform heartPos;

        /// <summary>
        /// 用户淘汰状态
        /// </summary>
        private GameObject eliminated;

        /// <summary>
        /// 换牌复位
        /// </summary>
        public Transform fixPos;

        /// <summary>
        /// 玩家名称相关的节点
        /// </summary>
        protected Transform _titleInfo;
        /// <summary>
        /// 玩家名称名字背景
        /// </summary>
        protected UnityEngine.UI.Image _userNameBgImg;
        /// <summary>
        /// 玩家名称
        /// </summary>
        protected Text _userNameText;

        /// <summary>
        /// 金币飘字的挂载父节点
        /// </summary>
        protected Transform _goldFlyFxParent;

        /// <summary>
        /// 聊天节点
        /// </summary>
        protected Transform _chatInfo;

        /// <summary>
        /// 分享组件
        /// </summary>
        public UIShareTableCom shareTableCom;

        /// <summary>
        /// 图片
        /// </summary>
        protected URLRawImage _picUrl;

        /// <summary>
        ///  物品框节点
        /// </summary>
        protected GameObject _rewardKuang;

        /// <summary>
        /// 挂件的图片
        /// </summary>
        protected URLRawImage _guajianImg;
        /// <summary>
        /// ai的头像
        /// </summary>
        protected GameObject _aiHeadGo;
        /// <summary>
        /// 退牌节点
        /// </summary>
        private GameObject _refundCardObj;

        /// <summary>
        /// Animated copy of the refund card that flies to _refundCardObj; when this node is absent,
        /// ShowRefundCard shows the card directly.
        /// </summary>
        private Transform _refundAniTrans;
        /// <summary>
        /// 退牌飞向动画
        /// </summary>
        private Sequence _refundSeq;

        /// <summary>
        /// Set when the flight starts and left true after it ends, so only ResetRefund allows
        /// another flight.
        /// </summary>
        private bool _isDoAni;

        /// <summary>
        /// Only set when the "Normal/game_store" node exists.
        /// </summary>
        private Button _storeBtn;

        /// <summary>
        /// 头像搭子语音气泡
        /// </summary>
        private GameObject partnerVoice;
        private Image partnerHead;

        /// <summary>
        /// Hidden by Init; ShowShouChu toggles it and GetShouChuPos reads its world position.
        /// </summary>
        private Transform shouchu;

        #region Gold
        #region 非教育场金币
        /// <summary>
        /// 金币
        /// </summary>
        private Transform _goldInfo;

        /// <summary>
        /// 金币的数量
        /// </summary>
        public Text _goldCountTxt;
        #endregion

        #region 教育场金币
        #region normal

        /// <summary>
        /// Optional "Bg" under Normal; while it is null, gold updates skip resizing.
        /// </summary>
        private RectTransform _rectNormalBg;
        /// <summary>
        /// Rect of the gold Count text, whose width drives the background resize.
        /// </summary>
        private RectTransform _rectNormalCount;

        #endregion

        #region education

        #endregion

        #endregion

        #endregion


        #region 角色状态信息

        /// <summary>
        /// 显示牌局的数量
        /// </summary>
        private Transform cardCount;

        /// <summary>
        /// 充值中
        /// </summary>
        public QUICountdown chongZhiZhongText;

        /// <summary>
        /// 支付中
        /// </summary>
        public QUICountdown zhifuZhongText;

        /// <summary>
        /// 休战中
        /// </summary>
        public QUICountdown xuzhanZhongText;

        /// <summary>
        /// 游戏结束、换桌标识
        /// </summary>
        public GameObject xuzhan;

        /// <summary>
        /// 顿牌
        /// </summary>
        public GameObject DDZ_biaodekuai_dun_UI;
        /// <summary>
        /// Shown and hidden together with DDZ_biaodekuai_dun_UI by SetDunState.
        /// </summary>
        public Text dunNumText;


        #endregion
        protected Vector3 otherHeadScale = new Vector3(0.8f, 0.8f, 0.8f);
        #endregion
        #region Method


        #region Init & Remove
        private void RegisterEvent()
        {

        }
        private void UnregisterEvent()
        {

        }
        /// <summary>
        /// All paths are relative to this transform. The chat component is added to ChatCanvas
        /// here, not fetched from it.
        /// </summary>
        private void Init()
        {
            var chatTran = transform.Find("ChatCanvas");
            chatCom = chatTran.gameObject.AddComponent<UIChatCom>();
            _playerInfoBtn = transform.Find("BtnPlayerInfo").GetComponent<UnityEngine.UI.Button>();
            shareTableCom = transform.Find("UIShareTableCom")?.GetComponent<UIShareTableCom>();
            _normalInfo = transform.Find("Normal");
            // Captured before anything zeroes the scale, because SetHPState and ResetSelfHead
            // restore this value.
            startNormalInfoScale = _normalInfo.localScale;

            _userAvatarInfo = transform.Find("userAvatar");

            _titleInfo = transform.Find("touxian");
            _userNameBgImg = _titleInfo.Find("namebg").GetComponent<UnityEngine.UI.Image>();
            _userNameText = _titleInfo.Find("namebg/username").GetComponent<Text>();

            fixPos = transform.Find("fixPos");
            eliminated = transform.Find("DDZ_biaodekuai_TaotaiTps").gameObject;
            _chatInfo = chatTran.Find("ChatInfo");

            var avatarTran = _userAvatarInfo.Find("maskBg/img_userAvatar");
            _picUrl = avatarTran.GetComponent<URLRawImage>();

            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;

            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();

            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;

            shouchu = transform.Find("DDZ_Biaodekuai_shouchu_idea");
            shouchu.gameObject.SetActiveEx(false);

            magicSendPos = transform.Find("Pos/magicSendPos");
            magicGetPos = transform.Find("Pos/magicGetPos");
            heartPos = transform.Find("Pos/heartPos");

            _refundCardObj = transform.Find("refund").gameObject;
            _refundAniTrans = transform.Find("refund_ani");

            var storeTran = transform.Find("Normal/game_store");
            if (storeTran != null)
            {
                _storeBtn = storeTran.GetComponent<Button>();
                // The click handler is registered only when the store node exists.
                GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn, true, true);
            }

            cardCount = transform.Find("CardCount");
            _rectNormalBg = _normalInfo.Find("Bg")?.GetComponent<RectTransform>();
            _goldInfo = transform.Find("Normal/GoldInfo");
            _goldCountTxt = transform.Find("Normal/GoldInfo/Count").GetComponent<Text>();
            _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();
            _goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");

            chongZhiZhongText = transform.Find("chongZhiText").GetComponent<QUICountdown>();
            // All three countdowns get the same InitUI arguments and differ only in the text
            // placed around the number.
            chongZhiZhongText.InitUI("", "", 3);
            chongZhiZhongText.SetLeftAndRightStr("充值中(", ")", "...");
            zhifuZhongText = transform.Find("zhifuZhongText").GetComponent<QUICountdown>();
            zhifuZhongText.InitUI("", "", 3);
            zhifuZhongText.SetLeftAndRightStr("确认支付中(", ")", "...");

            xuzhan = transform.Find("xuzhan").gameObject;
            xuzhanZhongText = transform.Find("xuzhan/xuzhanText").GetComponent<QUICountdown>();
            xuzhanZhongText.InitUI("", "", 3);
            xuzhanZhongText.SetLeftAndRightStr("(", "s)", "...");
            //顿
            DDZ_biaodekuai_dun_UI = transform.Find("DDZ_biaodekuai_dun_UI").gameObject;
            dunNumText = transform.Find("dunnumTxt").GetComponent<Text>();

            // When partnerVoice is absent, the null-conditional chain leaves partnerHead null.
            partnerVoice = transform.Find("partnerVoice")?.gameObject;
            partnerVoice?.SetActiveEx(false);
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
        }

        public void SetDunState(bool show)
        {
            // While the seat is SEAT_STATE_OFFLINE_BLOCK the call is ignored, so the marker keeps
            // its last state; with no seat info the change always applies.
            if (thisSeatInfo != null && thisSeatInfo.state == TableSeatState.SEAT_STATE_OFFLINE_BLOCK)
            {
                return;
            }

            DDZ_biaodekuai_dun_UI.gameObject.SetActiveEx(show);
            dunNumText.gameObject.SetActiveEx(show);
        }

        public void SetDunNum(int num)
        {

            // Same offline-block guard as SetDunState, so neither the text nor the visibility
            // changes for a blocked seat.
            if (thisSeatInfo != null && thisSeatInfo.state == TableSeatState.SEAT_STATE_OFFLINE_BLOCK)
            {
                return;
            }

            dunNumText.text = num.ToString();
            // Zero or negative counts hide the marker: SetDunNum(0) writes "0" and then hides both
            // nodes.
            SetDunState(num > 0);
        }

        /// <summary>
        /// 点击商店按钮事件
        /// </summary>
        private void OnClickStoreBtn()
        {
            // Passes the formatted display string of the gold, not the raw number.
            StoreMgr.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }

        #endregion
        #region 金币值更新

        /// <param name="num"></param>
        public void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            // An eliminated seat keeps its old value unless it is the local player. Only the local
            // player's value is also written to UserData.Instance.chip.
            if (eliminated.activeSelf && !isSelf)
                return;
            if (isSelf)
            {
                UserData.Instance.chip = num;
            }
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale = Vector3.one;

            // Worked values: self gives 142 + 160 = 302 and other seats give 160.
            float targetWidth = isSelf ? (BG_OFFSET_NORMAL + COIN_BG_WIDTH) : (COIN_BG_WIDTH);
            // Coroutines cannot start on an inactive object, so while this seat or its background
            // is hidden the width is not adjusted.
            if (_rectNormalBg != null && gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, targetWidth));
        }

        /// <summary>
        /// 根据txt的大小收缩背景。这避免了填充比填充背景本身更长的文本
        /// </summary>
        /// <param name="bg"> 背景</param>
        /// <param name="txt"> 文本</param>
        /// <param name="coinWidth"> 金币图标的宽度</param>
        /// <returns></returns>
        public IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0f)
        {
            // 添加有效性检查
            if (null != bg && null != txt)
            {
                // 避免UI元素在同一帧内多次更新
                yield return 0;

                // Self case with a target of 302: a 200-wide text needs 342, so the background
                // becomes 342, while a 100-wide text needs 242 and the background stays 302. Other
                // seats pass 160, which fails the first test, so their background is always 160.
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
                // Logs and ends the coroutine without touching any size.
                QDebug.LogError("AdjustBgImgSizeByTxtWidth bg or txt is null. bg = " + bg + ", txt = " + txt);
            }
        }

        #endregion

        #region 动画
        /// <summary>
        /// 复位
        /// </summary>
        public void Reset()
        {
            // Zero scale hides the title and avatar while keeping them active, ready for a
            // scale-up elsewhere.
            _chatInfo.SetTransActive(false);
            SetHPState(0);
            SetDunState(false);

            _titleInfo.localScale = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;

            SwitchHeadClick(true);
        }

        public void SetHPState(int state = 0)
        {
            // Any non-zero state restores the captured scale. State 0 zero-scales the info panel
            // and also hides the card count.
            if (state == 0)
            {
                _normalInfo.localScale = Vector3.zero;
                if (cardCount != null)
                {
                    cardCount.gameObject.SetActiveEx(false);
                }
            }
            else
            {
                _normalInfo.localScale = startNormalInfoScale;
            }
        }

        /// <summary>
        /// 自己的头像复位
        /// </summary>
        public void ResetSelfHead()
        {
            // Unlike Reset, this restores the local player's title and avatar to full scale
            // instead of zero.
            _normalInfo.gameObject.SetActiveEx(true);
            _normalInfo.localScale = startNormalInfoScale;

            _titleInfo.localScale = Vector3.one;//头饰和头像的动画不一样
            _userAvatarInfo.localScale = Vector3.one;//头饰和头像的动画不一样

            SetDunState(false);

            SwitchHeadClick(true);
        }

        /// <summary>
        /// 隐藏自己开局发小牌的信息，在游戏结束后
        /// </summary>
        public void HideSelfRootOnEnd()
        {
            // Leaves gold, avatar and title as they are, and hides only the chat, card count and
            // dun marker.
            _chatInfo.SetTransActive(false);

            if (cardCount != null)
            {
                cardCount.gameObject.SetActiveEx(false);
            }

            SetDunState(false);
        }

        public void SetCardCount(int myCardCount)
        {
            if (cardCount != null)
            {
                // Does nothing on heads without a CardCount node, and looks up the "Text" child on
                // every call.
                cardCount.gameObject.SetActiveEx(true);
                cardCount.transform.Find("Text").GetComponent<Text>().text = myCardCount.ToString();
            }
        }

        /// <summary>
        /// 牌的背景图改变了，需要同步
        /// </summary>
        public void UpdateCardBack()
        {
            // Only acts when the CardCount node carries an Image.
            Image tImg = cardCount.GetComponent<Image>();
            if (tImg != null)
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(tImg, false);
            }
        }

        public void SwitchHeadClick(bool isable)
        {
            // Only the player-info button follows isable; the store button, when present, is
            // enabled either way.
            _playerInfoBtn.enabled = isable;
            if (_storeBtn != null)
            {
                _storeBtn.enabled = true;
            }
        }
        #endregion
        /// <param name="titleGrade"> 称号值，2020/02/27号修改为表中的ID，注意，titleGrade进来的时候，是表里的id</param>
        /// <param name="scaleSize"></param>
        /// <param name="userName"></param>
        protected void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            // titleGrade is a table id turned into a zero-based level and clamped at zero, so 1
            // gives 0 and both 0 and negative values give 0.
            int titleLevel = Mathf.Max(0, titleGrade - 1);
            int bgIndex = Singleton<UserTitleMgr>.Instance.CountTitleBg(titleLevel);
            _ = Singleton<UserTitleMgr>.Instance.titleBg[bgIndex];
            // A null or empty name hides both the name background and the name text.
            bool isSurperBig = string.IsNullOrEmpty(userName);
            _userNameBgImg.gameObject.SetActive(!isSurperBig);
            _userNameText.gameObject.SetActive(!isSurperBig);
            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);
            // Uniform scale on the title node, 0.85 by default.
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }

        /// <summary>
        /// 头像
        /// </summary>
        /// <param name="purl"></param>
        public void UpdateUserAvatar(string purl, int kindId)
        {
            // The image key is "item:" plus the kind id, so kindId 5 gives "item:5"; it is passed
            // to SetHeadAvatar together with the URL.
            string imageId = string.Format("item:{0}", kindId);
            GameCommon.SetHeadAvatar(_picUrl, purl, imageId, 1f, true);
        }

        /// <param name="rewardData"></param>
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            // Both candidate picture nodes under reward_kuang go to ShowPlayerHeadFrame, along
            // with the kind id and URL.
            GameObject picObj = _rewardKuang.transform.Find("pic").gameObject;
            GameObject pictureObj = _rewardKuang.transform.Find("local_reward_pic").gameObject;

            GameCommon.ShowPlayerHeadFrame(picObj, pictureObj, rewardData.kindId, rewardData.picUrl);
        }

        /// <returns></returns>
        public Vector3 GetShouChuPos()
        {
            return shouchu.position;
        }

        /// <param name="isShow">显示</param>
        public void ShowShouChu(bool isShow)
        {
            shouchu.gameObject.SetActiveEx(isShow);
        }

        public void ShowRefundCard(bool isNeedFlyAni)
        {
            // Does nothing once the card is visible. Without a flight request, or without the
            // animation node, the card appears at once.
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
            // Blocks a second flight while one runs or after one has finished, until ResetRefund
            // clears _isDoAni.
            if (_refundSeq != null || _isDoAni) return;

            _isDoAni = true;

            Vector3 refundPos = new Vector3(538f, 334f);//选择牌区域的位置
            // X scale starts at 0, so the first tween grows the card horizontally into view.
            Vector3 startScale = new Vector3(0, 1, 1);

            _refundAniTrans.localPosition = refundPos;
            _refundAniTrans.localScale = startScale;

            // A three-point path from the start point to the real card, through their midpoint
            // shifted by (-1, 1, 0) in world space, which bends the Catmull-Rom curve.
            Vector3[] paths = new Vector3[] {
                                _refundAniTrans.position, 
                                (_refundAniTrans.position+_refundCardObj.transform.position)/2+ new Vector3(-1f,1f,0f),
                                _refundCardObj.transform.position
            };

            _refundAniTrans.gameObject.SetActive(true);
            // Timeline: a 0.2 s OutBack scale-up, a 0.3 s pause, then a 0.6 s path move with a
            // shrink to 0.22 at the same time, 1.1 s in total.
            _refundSeq = DOTween.Sequence();
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
            _refundSeq.AppendInterval(0.3f);
            _refundSeq.Append(_refundAniTrans.DOPath(paths, 0.6f, PathType.CatmullRom, PathMode.Full3D))
                .Join(_refundAniTrans.DOScale(0.22f, 0.6f));

            // Swaps the flying copy for the real card and clears _refundSeq, but leaves _isDoAni
            // true.
            _refundSeq.AppendCallback(() =>
            {
                _refundAniTrans.gameObject.SetActive(false);
                _refundCardObj.SetActive(true);
                _refundSeq = null;
            });
        }
        /// <summary>
        /// 退牌位置复位
        /// </summary>
        public void ResetRefund()
        {
            // Ignored during the 1.1 s flight, so a reset then does not stop the card from
            // appearing when the flight ends.
            if (_refundCardObj == null || _refundSeq != null)
                return;

            _isDoAni = false;

            _refundCardObj.SetActive(false);
            if (_refundAniTrans != null)
            {
                _refundAniTrans.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 设置头像是否淘汰
        /// </summary>
        /// <param name="isEli"></param>
        public void SetPlayerEliminated(bool isEli)
        {
            if (isEli)
            {
                // The elimination voice plays only on the change into the eliminated state, not on
                // repeated calls.
                if (!eliminated.activeSelf)
                {
                    SoundMgr.Instance.PlayVoice("gofast_taotai");
                }

                _userAvatarInfo.gameObject.SetActiveEx(false);
                eliminated.SetActiveEx(true);
                _userNameBgImg.SetActiveEx(false);
                _userNameText.SetActiveEx(false);
                // The local player keeps the gold panel visible once eliminated, and other seats
                // hide it; UpdatePlayerNormalGold also stops updating those other seats.
                if (thisSeatInfo != null && thisSeatInfo.uid == UserData.Instance.userId)
                {
                    _normalInfo.gameObject.SetActiveEx(true);
                }
                else
                {
                    _normalInfo.gameObject.SetActiveEx(false);
                }
            }
            else
            {
                // Leaving elimination shows the info panel for every seat, whoever owns it.
                _userAvatarInfo.gameObject.SetActiveEx(true);
                eliminated.SetActiveEx(false);
                _userNameBgImg.SetActiveEx(true);
                _userNameText.SetActiveEx(true);
                _normalInfo.gameObject.SetActiveEx(true);
            }

        }
        #endregion

    }


}
