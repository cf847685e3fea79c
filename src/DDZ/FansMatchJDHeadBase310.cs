/*
 * Drives one seat's head widget on the card table. Init finds child nodes by fixed paths once, and
 * later calls show or hide the avatar, name and title, coin count, doubling markers, chat, store
 * entry and refund card placeholder. Reset, UpdateTitle and UpdatePlayerNormalGold hide and show
 * parts by setting their scale, not their active state. The coin background is resized one frame
 * after the count text changes, using widths that subclasses may override. The refund card flies
 * in through a DOTween sequence, and a flag stops it from playing again until ResetRefund clears
 * it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// 不同房间公用的头像部分基础类
    /// </summary>
    public class FansMatchJDHeadBase310 : DDZMonoBehaviour
    {
        /// <summary>
        /// Init loads one of these two icons into the coin slot, chosen by the manager's
        /// score-match flag.
        /// </summary>
        private const string goldIconPath = "UI/Atlas/table_base/other/coin.png";
        private const string scoreIconPath = "UI/Atlas/FansMatch/score.png";
        
        protected Button _playerInfoBtn;

        protected Transform _normalInfo;

        //由于要放特效，需要分离整个头像控件和文字控件
        public Transform _userAvatarInfo;
        
        /// <summary>
        /// 火箭炮特效发出点的位置
        /// </summary>
        public Transform magicSendPos;

        /// <summary>
        /// 火箭炮特效飞到目标后爆炸的位置
        /// </summary>
        public Transform magicGetPos;
        
        /// <summary>
        /// 地主猫特效发出点的位置
        /// </summary>
        public Transform dizhumaoPos;

        public Transform fxHeadUiPos;

        /// <summary>
        /// Read in Init before anything is zero-scaled, so UpdateTitle can put the normal info back
        /// at its authored scale after Reset.
        /// </summary>
        protected Vector3 startNormalInfoScale;
        protected Vector3 startTitleInfoScale;

        protected Transform _titleInfo;

        protected Image _userNameBgImg;
        protected Text _userNameText;
        protected Transform _goldInfo;

        protected Image _goldIcon;

        protected Text _goldCountTxt;

        protected Transform _superJiabei;

        protected Transform _jiabei;

        public UIChatCom chatCom;

        protected Transform _goldFlyFxParent;

        /// <summary>
        /// The background is stretched to fit the count text by AdjustBgImgSizeByTxtWidth.
        /// </summary>
        protected RectTransform _rectNormalBg;
        protected RectTransform _rectNormalCount;
        
        //头像
        protected URLRawImage _picUrl;

        protected GameObject _rewardKuang;
        
        protected URLRawImage _guajianImg;

        protected Image _honorImg;
        
        protected GameObject _aiHeadGo;
        private GameObject _refundCardObj; //饶牌出牌特效
        
        //修罗（3015）牌桌新增资产-挂饰，隔壁场的挂饰的班牌也是使用的右下角的，公用一个类
        //显示挂饰的返回卡
        private Transform _refundAniTrans; //饶牌飞行的动画节点
        private Sequence _refundSeq;
        /// <summary>
        /// Set when the flight starts and cleared only by ResetRefund, so a finished flight does
        /// not replay until the seat is reset.
        /// </summary>
        private bool _isDoAni = false; //是否存在重复执行的动画

        protected Transform storeTrans;
        
        public Button _storeBtn;
        
        /// <summary>
        /// 队友加速器相关的元素--Start
        /// </summary>
        private GameObject partnerVoice;
        private Image partnerHead;
        /// <summary>
        /// 队友加速器相关的元素--End
        /// </summary>
        
        /// <summary>
        /// 狙击镇压猎人头上的锚点
        /// </summary>
        public Transform sniperAnchorPos;
        /// <summary>
        /// 狙击猎人头像上的锚点
        /// </summary>
        public Transform sniperAnchorHunter;
        
        /// <summary>
        /// Extra width added to the coin background for the local player, and added to the text
        /// width when the text outgrows the background.
        /// </summary>
        public virtual int BG_OFFSET_NORMAL => 142;

        public virtual float COIN_BG_WIDTH => 160f;

        protected virtual void Awake()
        {
            Init();
        }

        private bool hasInit = false;
        public virtual void Init()
        {
            // Guard so an early explicit call followed by Awake does not repeat the lookups or add
            // a second UIChatCom.
            if (hasInit)
                return;
            hasInit = true;
            
            // The click button and _userAvatarInfo are taken from the same "userAvatar" node.
            _playerInfoBtn = transform.Find("userAvatar").GetComponent<Button>();

            _normalInfo = transform.Find("Normal");
            startNormalInfoScale = _normalInfo.localScale;
            
            _userAvatarInfo = transform.Find("userAvatar");

            _titleInfo = transform.Find("touxian");
            startTitleInfoScale = _titleInfo.localScale;

            _userNameBgImg = _titleInfo.Find("namebg").GetComponent<Image>();
            _userNameText = _titleInfo.Find("namebg/username").GetComponent<Text>();

            _goldInfo = _normalInfo.Find("GoldInfo");
            _goldIcon = _normalInfo.Find("GoldInfo/Icon").GetComponent<Image>();
            _goldCountTxt = _normalInfo.Find("GoldInfo/Count").GetComponent<Text>();

            _superJiabei = _normalInfo.Find("SuperJiabei");

            _jiabei = _normalInfo.Find("Jiabei");

            // The icon is chosen only once here, so a later change of the score flag does not swap
            // it.
            if(MonoSingleton<FansMatchJDManager310>.Instance.isMatch_Score)
                GameCommon.LoadImage(_goldIcon, scoreIconPath);
            else
                GameCommon.LoadImage(_goldIcon, goldIconPath);

            var chatCanvas = transform.Find("ChatCanvas");
            chatCom = chatCanvas.gameObject.AddComponent<UIChatCom>();
            _goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");
            _rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
            _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();
            
            
            //头像
            _picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();

            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
            
            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();

            // The honor node is optional; _honorImg stays null when it is absent.
            _honorImg = _userAvatarInfo.Find("honor")?.GetComponent<Image>();
            
            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;

            magicSendPos = transform.Find("Pos/magicSendPos");
            magicGetPos = transform.Find("Pos/magicGetPos");
            dizhumaoPos = transform.Find("Pos/dizhumaoPos");
            fxHeadUiPos = transform.Find("Pos/FxHeadUiPos");

            // The refund node is optional; ShowRefundCard and ResetRefund return early when it was
            // not found.
            var refundTsf = transform.Find("refund");
            if (refundTsf != null)
            {
                _refundCardObj = refundTsf.gameObject;
            }
            _refundAniTrans = transform.Find("refund_ani");
            
 
            storeTrans = transform.Find("Normal/Bg/game_store"); //商店入口
            #region 商店入口
            // The store entry is optional; when present, a click opens the store with the coin
            // text currently shown.
            if (storeTrans != null)
            {
                _storeBtn = storeTrans.GetComponent<Button>();
                GameCommon.RegisterButtonClickEvent(_storeBtn,OnClickStoreBtn);
            }
            #endregion

            #region 队友加速器相关
            // The partner voice node is optional and starts hidden; partnerHead stays null when it
            // is absent.
            partnerVoice = transform.Find("partnerVoice")?.gameObject;
            partnerVoice?.SetActiveEx(false);
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();

            #endregion
            
            #region 狙击
            sniperAnchorPos = transform.Find("Pos/sniperAnchorPos");
            sniperAnchorHunter = transform.Find("sniperAnchorHunter");
            #endregion
        }
        
        public void Reset()
        {
            // Zero scale hides these parts while keeping them active; UpdateTitle and
            // UpdatePlayerNormalGold scale the normal, title and gold parts back up.
            _normalInfo.localScale = Vector3.zero;
            _titleInfo.localScale = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;

            ClearPlayerJiaBeiInfo();
            ClearPlayerBaseInfo();
            chatCom.ResetShow();
            SwitchHeadClick(true);
        }
        /// <summary>
        /// 开关玩家头像点击事件
        /// </summary>
        /// <param name="isable"></param>
        public void SwitchHeadClick(bool isable)
        {
            _playerInfoBtn.enabled = isable;
            if(_storeBtn != null)//商店入口
                _storeBtn.enabled = true;
        }
        
        /// <summary>
        /// A lighter reset that keeps scales, name and coins, and only clears the doubling markers
        /// and chat.
        /// </summary>
        public void MyHeadReset()
        {
            ClearPlayerJiaBeiInfo();
            chatCom.ResetShow();
        }
        private void ClearPlayerJiaBeiInfo()
        {
            // Unity's object truth test skips markers that were not found.
            if (_superJiabei)
            {
                UnityExtension.SetTransActive(_superJiabei, false);
            }
            
            if (_jiabei)
            {
                UnityExtension.SetTransActive(_jiabei, false);
            }
        }
        
        private void ClearPlayerBaseInfo()
        {
            _titleInfo.localScale = Vector3.zero;
            _goldInfo.localScale = Vector3.zero;
        }
        
        public void SetActive(bool isActive)
        {
            // Calls SetActive only when the state actually changes.
            if(isActive != gameObject.activeSelf)
            {
                gameObject.SetActive(isActive);
            }
        }
        
        public void UpdatePlayerNormalGold(long num, bool isSelf = false)
        {
            // The text is set first so the background can be resized to its new width on the next
            // frame.
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _goldInfo.localScale = Vector3.one;

            // With the defaults, the local player gets 142 + 160 = 302 and other seats get 160.
            float coinWidth = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;

            // Coroutines cannot start on an inactive object, so while hidden the background keeps
            // its previous width.
            if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
            {
                StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, coinWidth));
            }
        }
        
        /// <summary>
        /// 调整玩家头像上的金币数量的背景图片大小
        /// </summary>
        /// <param name="bg"></param>
        /// <param name="txt"></param>
        /// <returns></returns>
        private IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0)
        {
            if (null != bg && null != txt)
            {
                // Waits one frame before reading the text's sizeDelta, so a size that layout sets
                // after the text change is picked up.
                yield return 0;
                //加入辨识加号图片存在时计算公式
                if(coinWidth > COIN_BG_WIDTH && coinWidth < (txt.sizeDelta.x + BG_OFFSET_NORMAL)){
                    bg.sizeDelta = new Vector2(txt.sizeDelta.x + BG_OFFSET_NORMAL, bg.sizeDelta.y);
                }else{
                    bg.sizeDelta = new Vector2(coinWidth, bg.sizeDelta.y);
                }
            }
            else
            {
                QDebug.LogError("AdjustBgImgSizeByTxtWidth bg or txt is null. bg = " + bg + ", txt = " + txt);
            }
        }
        
        /// <summary>
        /// 更新玩家称号信息
        /// </summary>
        /// <param name="titleGrade"></param>
        public virtual void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            // Clamps to zero after subtracting one: grade 0 or 1 gives 0, and grade 5 gives 4.
            int grade = Mathf.Max(0, titleGrade - 1);

            int bgIndex = Singleton<UserTitleMgr>.Instance.CountTitleBg(grade);
            var bgSF = Singleton<UserTitleMgr>.Instance.titleBg[bgIndex];

            // A null or empty name hides both the name background and the text.
            bool emptyName = string.IsNullOrEmpty(userName);

            _userNameBgImg.gameObject.SetActive(!emptyName);
            _userNameText.gameObject.SetActive(!emptyName);

            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);

            // Undoes the zero scale from Reset; the title is scaled uniformly by scaleSize, which
            // defaults to 0.85.
            _normalInfo.localScale = startNormalInfoScale;
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }
        
        public void UpdateUserAvatar(string purl, int kindId)
        {
            // In anonymity mode the URL image is cleared and the manager sets the head image;
            // otherwise kindId is used only in the debug string.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _picUrl.ClearImgUrl();
                MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>());
            }
            else
            {
                string debugInfo = $"item:{kindId}";
                GameCommon.SetHeadAvatar(_picUrl, purl, debugInfo);
            }
        }
        
        /// <summary>
        /// 重置的时候，如果开启了匿名信息展示则需要请求图片
        /// </summary>
        public void ResetUserAvatar_AnonyMity(bool isDiZhu)
        {
            // Does nothing unless anonymity mode is on; isDiZhu is passed through to the manager's
            // head image.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                _picUrl.ClearImgUrl();
                MonoSingleton<AnonyMityManager>.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), isDiZhu);
            }
        }
        
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            // Both child nodes are looked up again on every call.
            var rewardPicGO = _rewardKuang.transform.Find("pic").gameObject;
            var rewardImagePicGo = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            // In anonymity mode a fixed local frame image is loaded, and the node switch happens
            // inside the load callback, so the previous frame stays visible until that callback
            // runs.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
            {
                string rewardImagePicUrl = "UI/Atlas/localPicDecoration/touxiang/6200.png";
                GameCommon.LoadImage(rewardImagePicGo.GetComponent<Image>(), rewardImagePicUrl, ImageSizeType.None, () =>
                {
                    rewardImagePicGo.SetActive(true);
                    rewardPicGO.SetActive(false);
                    // Hides every child of the local picture node, leaving only the loaded frame
                    // image.
                    for (int i = 0; i < rewardImagePicGo.transform.childCount; i++)
                    {
                        rewardImagePicGo.transform.GetChild(i).gameObject.SetActiveEx(false);
                    }
                });
            }
            else
            {
                // Otherwise the frame is chosen from the reward's kindId and picUrl.
                GameCommon.ShowPlayerHeadFrame(rewardPicGO, rewardImagePicGo, rewardData.kindId, rewardData.picUrl);
            }
        }
        /// <summary>
        /// 显示饶牌落牌堆处的占位卡
        /// </summary>
        public void ShowRefundCard(bool isNeedFlyAni)
        {
            // Returns when the placeholder is missing or already shown, so repeated calls do not
            // start another flight.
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

        /// <summary>
        /// 饶牌动画
        /// </summary>
        private void DoRefundAni()
        {
            // Blocked while a sequence is running, when there is no flight node, or once a flight
            // has played since the last ResetRefund.
            if (_refundSeq != null || _refundAniTrans == null || _isDoAni)
            {
                return;
            }

            _isDoAni = true;
            var posAni = new Vector3(538, 334, 0);//初始时指向地主处
            var scaleAni = new Vector3(0, 1, 1);
            _refundAniTrans.localPosition = posAni;
            _refundAniTrans.localScale = scaleAni;
            // World positions are read after the local position is set, so the path starts at the
            // reset spot, bends through the midpoint shifted by (-1, 1, 0), and ends on the
            // placeholder.
            Vector3[] path = {_refundAniTrans.position, (_refundAniTrans.position + _refundCardObj.transform.position) / 2 + new Vector3(-1, 1, 0), _refundCardObj.transform.position};
            _refundAniTrans.gameObject.SetActive(true);
            _refundSeq = DOTween.Sequence();
            // Timeline: X scale grows from 0 to 1 in 0.2s with OutBack, holds for 0.3s, then
            // follows the path for 0.6s while shrinking to 0.22 in parallel, 1.1s in all.
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
            _refundSeq.AppendInterval(0.3f);
            _refundSeq.Append(_refundAniTrans.DOPath(path, 0.6f, PathType.CatmullRom, PathMode.Full3D, 10));
            _refundSeq.Join(_refundAniTrans.DOScale(new Vector3(0.22f, 0.22f, 0.22f), 0.6f));
            // At the end the flying node is hidden, the real placeholder is shown, and the
            // sequence is cleared so ResetRefund can act.
            _refundSeq.AppendCallback(() =>
            {
                _refundAniTrans.gameObject.SetActive(false);
                _refundCardObj.SetActive(true);
                _refundSeq = null;
            });
        }

        /// <summary>
        /// 重置饶牌展示
        /// </summary>
        public void ResetRefund()
        {
            // While a flight is running the reset does nothing, and the sequence's callback still
            // shows the card.
            if (_refundCardObj == null || _refundSeq != null)
            {
                return;
            }

            _refundCardObj.SetActive(false);
            // Clearing the flag allows DoRefundAni to run again.
            _isDoAni = false;
            if (_refundAniTrans != null)
            {
                _refundAniTrans.gameObject.SetActive(false);
            }
        }
        
        private void OnClickStoreBtn()
        {
            // The store view receives the coin text as displayed, not the raw number.
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }
        
    }
}
