/*
 * Base component for a player's head area at the table: avatar, title and name, gold count,
 * doubling marks, chat bubble, refund card and long-card count. Awake registers for share-table
 * updates and runs Init, which caches child nodes by path and allows several optional nodes to be
 * absent; OnDestroy unregisters. Visibility is mostly driven by scale: Reset and
 * ClearPlayerBaseInfo set scales to zero, while UpdateTitle and UpdatePlayerNormalGold restore
 * them. Settings in AnonyMityManager decide whether real avatars and frames or placeholders are
 * shown. Subclasses can override the layout constants and the virtual update methods.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DDZ.UI;

namespace DDZ
{
    /**************** LWDHeadBase ******************
     * 龙王斗的玩家头像根节点部分 封装
     * ***********************************************/
    public class LWDHeadBase : DDZMonoBehaviour
    {
        protected Button _playerInfoBtn;              //玩家信息按钮
        protected Transform _normalInfo;              //玩家普通信息层
        public Transform _userAvatarInfo;           //玩家头像信息层
        public Transform magicSendPos;
        public Transform magicGetPos;
        public Transform dizhumaoPos;
        public Transform fxHeadUiPos;
        public Transform sniperAnchorPos;//狙击奖励锚点 y轴偏移玩家信息节点的高度
        public Transform sniperAnchorHunter;//放在狙击怪身上的锚点
        public Image defending_defendIcon;  //掼蛋的防守玩家图片
        public Image defending_attackerIcon; //掼蛋的进攻玩家图片
        /// <summary>
        /// Captured in Init from the scene, so UpdateTitle can restore the Normal layer after Reset
        /// shrinks it to zero.
        /// </summary>
        protected Vector3 startNormalInfoScale = Vector3.one;          //玩家初始图标缩放比例
        protected Vector3 startTitleInfoScale = Vector3.one;           //玩家头像 信息初始缩放比例
        protected Transform _titleInfo;             //玩家头像 信息缩放大小层

        protected Image _userNameBgImg;             //玩家称谓底部
        protected Text _userNameText;               //玩家称谓文本
        protected Transform _goldInfo;                //玩家金币数量信息层
        protected Text _goldCountTxt;                 //玩家信息数量 
        protected Transform _superJiabei;              //玩家加倍层
        protected Transform _jiabei;
        public UIChatCom chatCom;                   //聊天对话框
        public UIShareTableCom shareTableCom;//组合好友同桌副本
        protected Transform _goldFlyFxParent;         //金币加减特效父结点
        protected RectTransform _rectNormalBg;        //Normal-Bg长度
        protected RectTransform _rectNormalCount;     //Normal-COUNT长度
        protected URLRawImage _picUrl;                 //玩家头像
        protected GameObject _rewardKuang;             //奖励图片相框
        protected URLRawImage _guajianImg;              //挂件
        protected Image _honorImg;                //白银 黄金等
        protected GameObject _aiHeadGo;              //AI头像
        /// <summary>
        /// Set only when a refund node exists; every refund method returns early while it is null.
        /// </summary>
        private GameObject _refundCardObj;          //退牌的显示牌
        private Transform _refundAniTrans;          //退牌动画
        /// <summary>
        /// Non-null only while the refund fly animation runs; ResetRefund does nothing during that
        /// time.
        /// </summary>
        private Sequence _refundSeq;                //动画seq
        /// <summary>
        /// Stops DoRefundAni from playing again until ResetRefund clears it.
        /// </summary>
        private bool _isDoAni;                      //是否有过动画
        /// <summary>
        /// Virtual, so subclasses can change the padding and minimum width that
        /// AdjustBgImgSizeByTxtWidth uses.
        /// </summary>
        public virtual int BG_OFFSET_NORMAL => 142; //Normal-Count偏移值
        public virtual float COIN_BG_WIDTH => 160;    //Normal-Count最小宽度
        protected Transform storeTrans;
        Button _storeBtn;
        private GameObject partnerVoice;
        private Image partnerHead;
        protected Text _longCount;
        /// <summary>
        /// Makes Init run once, even though Awake calls it and other callers may call it again.
        /// </summary>
        private bool hasInit;
        /// <summary>
        /// Static, so these sprite caches are shared by every head instance.
        /// </summary>
        protected static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();//称号图片缓存
        private static readonly Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>();//称号底图缓存
        private static readonly Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>();//无底图称号称号缓存

        /// <summary>
        /// Registration happens before Init. OnDestroy removes the same handler, so the event
        /// center keeps no reference to a destroyed head.
        /// </summary>
        protected virtual void Awake()
        {
            //分享同桌好友有变化时刷新
            EventCenter.Instance.Register(REvent.UPDATE_SHARE_TABLE_INFO_NOTICE, ShareTableTip_Handler);
            Init();
        }

        protected virtual void OnDestroy()
        {
            EventCenter.Instance.Unregister(REvent.UPDATE_SHARE_TABLE_INFO_NOTICE, ShareTableTip_Handler);
        }

        /// <summary>
        /// Empty here; subclasses override it to react to share-table changes.
        /// </summary>
        protected virtual void ShareTableTip_Handler(int type)
        {
        }

        //初始化头像节点
        public virtual void Init()
        {
            if (hasInit)
            {
                return;
            }
            hasInit = true;

            _playerInfoBtn = transform.Find("userAvatar").GetComponent<Button>();
            _normalInfo = transform.Find("Normal").transform;

            startNormalInfoScale = _normalInfo.localScale;

            _userAvatarInfo = transform.Find("userAvatar").transform;
            _titleInfo = transform.Find("touxian").transform;
            startTitleInfoScale = _titleInfo.localScale;
            _userNameBgImg = _titleInfo.Find("namebg").GetComponent<Image>();
            _userNameText = _titleInfo.Find("namebg/username").GetComponent<Text>();

            _goldInfo = _normalInfo.Find("GoldInfo");
            _goldCountTxt = _normalInfo.Find("GoldInfo/Count").GetComponent<Text>();
            _superJiabei = _normalInfo.Find("SuperJiabei");
            _jiabei = _normalInfo.Find("Jiabei");

            // Optional node; _longCount stays null when it is missing.
            Transform longCountNode = transform.Find("DisplayTrans/longGObj/longCount");
            if (longCountNode != null)
            {
                _longCount = longCountNode.gameObject.GetComponent<Text>();
            }

            Transform chatCanvas = transform.Find("ChatCanvas");
            chatCom = chatCanvas.gameObject.AddComponent<UIChatCom>();
            // The share-table, honor, defend, refund, store and partner-voice nodes are optional
            // and are looked up with null checks.
            shareTableCom = transform.Find("UIShareTableCom")?.GetComponent<UIShareTableCom>();
            _goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");
            _rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
            _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();
            _picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
            _honorImg = _userAvatarInfo.Find("honor")?.GetComponent<Image>();
            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;
            magicSendPos = transform.Find("Pos/magicSendPos");
            magicGetPos = transform.Find("Pos/magicGetPos");
            dizhumaoPos = transform.Find("Pos/dizhumaoPos");
            fxHeadUiPos = transform.Find("Pos/FxHeadUiPos");
            sniperAnchorPos = transform.Find("Pos/sniperAnchorPos");
            sniperAnchorHunter = transform.Find("sniperAnchorHunter");
            Transform defend = transform.Find("defendIcon");
            if (defend != null)
            {
                defending_defendIcon = defend.Find("defender").GetComponent<Image>();
                defending_attackerIcon = defend.Find("attacker").GetComponent<Image>();
            }
            Transform refund = transform.Find("refund");
            if (refund != null)
            {
                _refundCardObj = refund.gameObject;

            }
            _refundAniTrans = transform.Find("refund_ani");
            storeTrans = transform.Find("Normal/Bg/game_store");
            if (storeTrans != null)
            {
                _storeBtn = storeTrans.GetComponent<Button>();
                GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn);

            }
            partnerVoice = transform.Find("partnerVoice")?.gameObject;

            // The partner-voice node starts hidden.
            partnerVoice?.SetActiveEx(false);
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
        }

        /// <summary>
        /// 缓存节点清除
        /// </summary>
        public void Reset()
        {
            // Hiding by zero scale keeps these objects active while making them invisible;
            // UpdateTitle and UpdatePlayerNormalGold later restore the scales.
            _normalInfo.localScale = Vector3.zero;

            _titleInfo.localScale = Vector3.zero;

            _userAvatarInfo.localScale = Vector3.zero;
            ClearPlayerJiaBeiInfo();
            ClearPlayerBaseInfo();
            chatCom.ResetShow();
            // Head clicks are re-enabled as part of the reset.
            SwitchHeadClick(true);
        }
        /// <summary>
        /// 切换头像的点击用处
        /// </summary>
        /// <param name="isable"></param>
        public void SwitchHeadClick(bool isable)
        {
            _playerInfoBtn.enabled = isable;
            if (_storeBtn != null)
            {
                _storeBtn.enabled = true;
            }
        }

        /// <summary>
        /// 抢断玩家信息
        /// </summary>
        public void MyHeadReset()
        {
            // Unlike Reset, this leaves the scales and base info as they are and only clears the
            // doubling marks and chat.
            ClearPlayerJiaBeiInfo();
            chatCom.ResetShow();
        }

        /// <summary>
        /// 清除玩家加倍信息和称谓信息
        /// </summary>
        private void ClearPlayerJiaBeiInfo()
        {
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


        public void SetActive(bool isActive)
        {
            // Toggles only when the requested state differs from the current one.
            if (isActive != gameObject.activeSelf)
            {
                gameObject.SetActive(isActive);
            }
        }


        /// <summary>
        /// 金币数量文本更新(短文本换算)-加帧动画
        /// num:金币数量数值
        /// </summary>
        /// <param name="num"></param>
        public virtual void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            // The text is set first, so its size can update before the coroutine reads it on the
            // next frame.
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);

            //打开动画页面
            _goldInfo.localScale = Vector3.one;

            // The player's own head gets a wider base width: 142 + 160 = 302 with the default
            // values, while other heads get 160.
            float bg = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;
            
            // StartCoroutine needs an active object, so the background keeps its old width while
            // the head or the background is inactive.
            if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
            {
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, bg));
            }
        }

        /// <summary>
        /// 协程更新badge框的大小
        /// </summary>
        /// <param name="bg">底图</param>
        /// <param name="txt">文字txt</param>
        /// <param name="coinWidth">底图宽度</param>
        /// <returns></returns>
        protected IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0.0f)
        {
            if (null != bg && null != txt)
            {
                // Waits one frame so the text's size reflects the new string.
                yield return 0;      //wait frame amd then change len of badge img
                // Widens to the text width plus the offset only when coinWidth is above the
                // minimum yet too narrow for the text. With the defaults, your own head with text
                // 200 wide gets 342, and with text 100 wide it keeps 302. Other heads always get
                // 160, because 160 is not above COIN_BG_WIDTH.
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
        /// 称号更新
        /// </summary>
        /// <param name="titleGrade">称号等级</param>
        /// <param name="scaleSize">称号缩放比例</param>
        public virtual void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            // The grade is counted from one here: grade 5 gives rank 4, and 0 or a negative grade
            // clamps to 0.
            int gradeRank = Mathf.Max(0, titleGrade - 1);
            int titleBgIndex = Singleton<UserTitleMgr>.Instance.CountTitleBg(gradeRank);
            string titlebg = Singleton<UserTitleMgr>.Instance.titleBg[titleBgIndex];

            // An empty or null name hides both the name text and its background.
            bool isEmptyUserName = string.IsNullOrEmpty(userName);
            _userNameBgImg.gameObject.SetActive(!isEmptyUserName);
            _userNameText.gameObject.SetActive(!isEmptyUserName);
            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);

            // Restores the scales that Reset and ClearPlayerBaseInfo set to zero. The title uses
            // scaleSize (0.85 by default) instead of its captured scale.
            _normalInfo.localScale = startNormalInfoScale;
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }

        /// <summary>
        /// 更新 玩家头像图片
        /// </summary>
        /// <param name="purl">地址</param>
        /// <param name="kindId">皮肤id</param>
        public void UpdateUserAvatar(string purl, int kindId, float scale = -1f)
        {
            // With user-info anonymity on, the URL is cleared and AnonyMityManager sets a
            // placeholder head, passing false. Otherwise the avatar loads from purl with the key
            // item:kindId, for example item:3.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _picUrl.ClearImgUrl();
                MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), false);
            }
            else
            {
                string cardHeadIconKey = string.Format("item:{0}", kindId);
                GameCommon.SetHeadAvatar(_picUrl, purl, cardHeadIconKey);
            }

            // A value of -1 keeps the current scale; any other value scales the avatar root, two
            // levels above the picture.
            if (scale != -1f)
            {
                _picUrl.transform.parent.parent.localScale = Vector3.one * scale;
            }
        }
        /// <summary>
        /// 设置反作弊下头像
        /// </summary>
        public void SetAntiCheatingAvatar()
        {
            // Same as the anonymity branch of UpdateUserAvatar but passes true, and it applies
            // whatever the anonymity setting is.
            _picUrl.ClearImgUrl();
            MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), true);
        }

        /// <summary>
        /// 根据开关设置反作弊处理
        /// </summary>
        public void ResetUserAvatar_AnonyMity(bool isDiZhu)
        {
            // Does nothing while user-info anonymity is off, so an avatar already shown stays.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _picUrl.ClearImgUrl();
                MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), isDiZhu);
            }
        }

        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            var rewardPicGO = _rewardKuang.transform.Find("pic").gameObject;
            var rewardImagePicGo = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            // With anonymity on, a fixed local frame image is loaded. Only after it loads is the
            // local image shown, the web picture hidden and every child of the local image hidden.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                string picAssetUrl = "UI/Atlas/localPicDecoration/touxiang/6200.png";
                GameCommon.LoadImage(rewardImagePicGo.GetComponent<Image>(), picAssetUrl, ImageSizeType.None, () =>
                {
                    rewardImagePicGo.SetActive(true);
                    rewardPicGO.SetActive(false);
                    for (int i = 0; i < rewardImagePicGo.transform.childCount; i++)
                    {
                        GameObjectEx.SetActiveEx(rewardImagePicGo.transform.GetChild(i).gameObject, false);
                    }
                });
            }
            else
            {
                // Otherwise GameCommon chooses between the two images using the reward's kindId
                // and picUrl.
                GameCommon.ShowPlayerHeadFrame(rewardPicGO, rewardImagePicGo, rewardData.kindId, rewardData.picUrl);
            }
        }

        //显示退牌图片
        public void ShowRefundCard(bool isNeedFlyAni)
        {
            // Returns when this head has no refund node or the card is already showing.
            if (_refundCardObj == null || _refundCardObj.activeSelf)
            {
                return;
            }
            // Falls back to showing the card at once when no animation node exists.
            if (isNeedFlyAni && _refundAniTrans != null)
            {
                DoRefundAni();
            }
            else
            {
                _refundCardObj.SetActive(true);
            }
        }

        //做动画展示退牌
        private void DoRefundAni()
        {
            // One animation per refund: a running sequence or an earlier run blocks a new one.
            if (_refundSeq != null || _refundAniTrans == null || _isDoAni)
            {
                return;
            }
            _isDoAni = true;
            // The start point is set in local space; the path below then reads world positions,
            // which Unity updates at once.
            var startPos = new Vector3(538, 334);
            var startScale = new Vector3(0, 1, 1);
            _refundAniTrans.localPosition = startPos;
            _refundAniTrans.localScale = startScale;

            // Three points: the start, the midpoint shifted by (-1, 1, 0) in world units, and the
            // card. The Catmull-Rom path curves through them.
            Vector3[] path = new[] { _refundAniTrans.position, (_refundAniTrans.position + _refundCardObj.transform.position) / 2 + new Vector3(-1, 1, 0), _refundCardObj.transform.position };

            _refundAniTrans.gameObject.SetActive(true);
            // Timeline: the node grows from zero width to full size in 0.2 s, holds for 0.3 s,
            // then moves for 0.6 s while shrinking to 0.22, about 1.1 s in total.
            _refundSeq = DOTween.Sequence();
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
            _refundSeq.AppendInterval(0.3f);
            _refundSeq.Append(_refundAniTrans.DOPath(path, 0.6f, PathType.CatmullRom));
            _refundSeq.Join(_refundAniTrans.DOScale(0.22f, 0.6f));
            // The card appears only at the end, and clearing _refundSeq lets ResetRefund act
            // again.
            _refundSeq.AppendCallback(() =>
            {
                _refundAniTrans.gameObject.SetActive(false);
                _refundCardObj.SetActive(true);
                _refundSeq = null;
            });
        }
        public void ResetRefund()
        {
            // Does nothing while the animation runs; the card is then shown by the animation's end
            // callback.
            if (_refundCardObj == null || _refundSeq != null)
            {
                return;
            }
            _refundCardObj.SetActive(false);
            // Clearing the flag lets DoRefundAni play again.
            _isDoAni = false;
            if (_refundAniTrans != null)
            {
                _refundAniTrans.gameObject.SetActive(false);
            }
        }
        private void OnClickStoreBtn()
        {
            // The store view receives the gold string as displayed, not the raw number.
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }
        /// <summary>
        /// 更新长牌张数显示
        /// </summary>
        /// <param name="num"></param>
        public void UpdateLongCardsNum(int num)
        {
            // _longCount is set in Init only when the long-count node exists.
            _longCount.text = num.ToString();
        }
    }
}
