/*
 * Drives one player's head panel on a card table. Awake resolves most child objects by fixed paths
 * into fields once, and the public methods then only toggle, scale or tween those cached parts.
 * The panel shows either a chip and gold area or a health bar, and SetHPState switches between
 * them. Health changes and revival are animated with DOTween against a fixed cap of 16. A refunded
 * card can fly in, guarded by a running-sequence field and a played flag, and elimination hides
 * the avatar, health and name. Any method that reads cached fields needs Awake to have run, except
 * the gold label, which is looked up on first use.
 */
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	public class TableGoFastHeadBase: MonoBehaviour
    {
        public int BG_OFFSET_NORMAL = 142;
        private const float COIN_BG_WIDTH = 160f;
        protected Button _playerInfoBtn;

        protected Transform _normalInfo;
        /// <summary>
        /// Scale taken from the Normal child in Init, so SetHPState(1) can restore it after state 0
        /// has collapsed the panel to zero scale.
        /// </summary>
        protected Vector3 startNormalInfoScale;

        public Transform _userAvatarInfo;

        public Transform magicSendPos;
        public Transform magicGetPos;
        public Transform heartPos;
        /// <summary>
        /// Its active flag also tells SetPlayerEliminated whether the player was already marked, so
        /// the elimination voice plays only on the change.
        /// </summary>
        private GameObject eliminated;       //淘汰标
        protected GameObject _hpRoot;               //血量

        public Text _hpTxt;
        protected Slider _hpSlider;
        protected Image _hpImg;
        /// <summary>
        /// World target that FlyHeart's heart copy moves to.
        /// </summary>
        private Transform _endPos;
        public Transform fixPos;

        protected Transform _titleInfo;
        protected Image _userNameBgImg;
        protected Text _userNameText;

        public UIChatCom chatCom;
        protected Transform _chatInfo;

        public UIShareTableCom shareTableCom;

        protected URLRawImage _picUrl;

        protected GameObject _rewardKuang;              //VIP动效边框

        protected URLRawImage _guajianImg;    //头像挂件

        protected GameObject _aiHeadGo;     //ai头像

        private GameObject _refundCardObj;                  //退牌的对象
        private Transform _refundAniTrans;                  //退牌的动画
        /// <summary>
        /// Non-null only while the refund flight runs, and both DoRefundAni and ResetRefund return
        /// early in that window.
        /// </summary>
        private Sequence _refundSeq;                        // 动画序列
        /// <summary>
        /// Set when a flight starts and cleared only by ResetRefund, so a second flight before a
        /// reset is skipped.
        /// </summary>
        private bool _isDoAni;                              // 是否播过退牌飞牌动画

        private Button _storeBtn;
        /// <summary>
        /// Virtual, so subclasses can extend it; an override that does not call base.Awake leaves
        /// every cached reference null.
        /// </summary>
        protected virtual void Awake()
        {
            Init();
            RegisterEvent();
        }

        //初始化变量和函数
        private void Init()
        {
            // ChatCanvas is required, and obj is reused below to find ChatInfo.
            Transform obj = transform.Find("ChatCanvas");

            // A new UIChatCom is added at runtime and stored, replacing whatever the public field
            // held before.
            chatCom = obj.gameObject.AddComponent<UIChatCom>();

            _playerInfoBtn = transform.Find("BtnPlayerInfo").GetComponent<Button>();
            // The share component is optional: the ?. leaves it null when the child is missing.
            shareTableCom = transform.Find("UIShareTableCom")?.GetComponent<UIShareTableCom>();
            _normalInfo = transform.Find("Normal");
            startNormalInfoScale = _normalInfo.localScale;

            _userAvatarInfo = transform.Find("userAvatar");
            _titleInfo = transform.Find("touxian");
            _userNameBgImg = _titleInfo.Find("namebg").GetComponent<Image>();
            _userNameText = _titleInfo.Find("namebg/username").GetComponent<Text>();
            fixPos = transform.Find("fixPos");

            eliminated = transform.Find("DDZ_biaodekuai_TaotaiTps").gameObject;

            _hpRoot = _normalInfo.Find("hpRoot").gameObject;
            _hpTxt = _hpRoot.transform.Find("hpTxt").GetComponent<Text>();
            _hpSlider = _hpRoot.transform.Find("Slider").GetComponent<Slider>();
            _hpImg = _hpRoot.transform.Find("Slider/FillArea/Fill").GetComponent<Image>();
            _endPos = _hpRoot.transform.Find("endPos");

            _chatInfo = obj.Find("ChatInfo");

            _picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;

            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();

            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;
            
            // Hidden at startup; ShowShouChu toggles it later and GetShouChuPos reads its world
            // position.
            shouchu = transform.Find("DDZ_Biaodekuai_shouchu_idea");
            GameObjectEx.SetActiveEx(shouchu.gameObject, false);

            magicSendPos = transform.Find("Pos/magicSendPos");
            magicGetPos = transform.Find("Pos/magicGetPos");
            heartPos = transform.Find("Pos/heartPos");

            _refundCardObj = transform.Find("refund").gameObject;
            _refundAniTrans = transform.Find("refund_ani");

            // The store button is optional; when the child is absent _storeBtn stays null and
            // SwitchHeadClick skips it.
            UnityEngine.Transform storeTfm = transform.Find("ChipRoot/game_store");
            if (storeTfm != null)
            {
                _storeBtn = storeTfm.GetComponent<UnityEngine.UI.Button>();
                GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn);
            }

            // Either of these may be null, and SetHPState and SetCardCount check before using
            // them.
            chipRoot = transform.Find("ChipRoot");
            cardCount = transform.Find("CardCount");

            // Each countdown label is set up and then wrapped by the left and right strings passed
            // here, with '...' as the third argument for both.
            chongZhiZhongText = transform.Find("chongZhiText").GetComponent<QUICountdown>();
            chongZhiZhongText.InitUI();
            chongZhiZhongText.SetLeftAndRightStr("充值中(", ")","...");
            zhifuZhongText = transform.Find("zhifuZhongText").GetComponent<QUICountdown>();
            zhifuZhongText.InitUI();
            zhifuZhongText.SetLeftAndRightStr("确认支付中(", ")", "...");

            // The partner voice object is optional and hidden at start; partnerHead is resolved
            // only when it exists, but its 'head' child is then required.
            partnerVoice = transform.Find("partnerVoice")?.gameObject;
            partnerVoice?.SetActiveEx(false);
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
        }

        /// <summary>
        /// Looks up the gold label on the first call and caches it, then writes the number as
        /// formatted by GameCommon.
        /// </summary>
        public void UpdatePlayerNormalGold(long num)
        {
            if (_goldCountTxt == null)
            {
                _goldCountTxt = transform.Find("ChipRoot/GoldInfo/Count").GetComponent<Text>();
            }
                
            _goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
        }

        Image partnerHead;
        GameObject partnerVoice;
        /// <summary>
        /// Passes the gold label's current text to the store view, so _goldCountTxt must have been
        /// set by UpdatePlayerNormalGold before a click.
        /// </summary>
        private void OnClickStoreBtn()
        {
            StoreMgr.Instance.ShowStoreViewInGame(_goldCountTxt.text);
        }

        /// <summary>
        /// Returns the head to its idle look: chat hidden, state 0 with chips shown and health
        /// collapsed, title and avatar at zero scale until something rescales them, and avatar
        /// clicks enabled.
        /// </summary>
        public void Reset()
        {
            _chatInfo.SetTransActive(false);
            SetHPState();
            _titleInfo.localScale = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;
            SwitchHeadClick(true);
        }

        /// <summary>
        /// State 0 collapses the health panel by scale, shows chips and hides the card count. Any
        /// other value restores the saved scale and hides chips, leaving the card count as it was.
        /// </summary>
        public void SetHPState(int state = 0)
        {
            if (state == 0)
            {
                _normalInfo.localScale = Vector3.zero;
                if(chipRoot != null)
                {
                    GameObjectEx.SetActiveEx(chipRoot.gameObject, true);
                }

                if (cardCount != null)
                {
                    GameObjectEx.SetActiveEx(cardCount.gameObject, false);
                }
            }
            else
            {
                _normalInfo.localScale = startNormalInfoScale;
                if (chipRoot != null)
                {
                    GameObjectEx.SetActiveEx(chipRoot.gameObject, false);
                }
            }
        }

        Transform shouchu;
        Text _goldCountTxt;
        Transform chipRoot;
        Transform cardCount;

        public QUICountdown chongZhiZhongText;
        public QUICountdown zhifuZhongText;

        /// <summary>
        /// Shows the count badge with the number and lets TableManager restyle its background if an
        /// Image is attached; does nothing when the badge child is absent.
        /// </summary>
        public void SetCardCount(int myCardCount)
        {
            if (cardCount != null)
            {
                GameObjectEx.SetActiveEx(cardCount.gameObject, true);
                cardCount.transform.Find("Text").GetComponent<Text>().text = myCardCount.ToString();

                Image CardCountBG = cardCount.GetComponent<Image>();
                if (CardCountBG != null)
                {
                    TableManager.Instance.ChangeCardBg(CardCountBG, false);
                }
            }
        }

        /// <summary>
        /// 切换头像交互属性
        /// </summary>
        public void SwitchHeadClick(bool isable)
        {
            _playerInfoBtn.enabled = isable;
            if (_storeBtn != null)
            {
                _storeBtn.enabled = true;
            }
        }

        public void FlyHeart(GoFastPlayerInfo Info)
        {
            // Spawns a copy of the shared heart prefab under the health text, labelled with the
            // current hp and at half scale. Over 0.3 s it moves to _endPos while growing to full
            // size, then waits 0.6 s and is destroyed, so each copy is removed about 0.9 s after
            // the call.
            GameObject gobj = Instantiate(GoFastManager.Instance.heartComp, _hpTxt.transform);
            gobj.transform.Find("hpTxt").GetComponent<Text>().text = Info.hp.ToString();
            gobj.transform.position = _hpTxt.transform.position;
            gobj.transform.localScale = 0.5f * Vector3.one;
            Sequence seq = DOTween.Sequence();
            seq.Append(gobj.transform.DOMove(_endPos.position, 0.3f).SetEase(Ease.InSine));
            seq.Join(gobj.transform.DOScale(Vector3.one, 0.3f));
            seq.AppendInterval(0.6f);
            seq.AppendCallback(() =>
            {
                Destroy(gobj);
            });
        }

        public void SetGoFastHp(GoFastPlayerInfo Info)
        {
            SetHPState(1);
            // Fill is hp/16 capped at 1, so hp 8 gives 0.5 and hp 20 gives 1. An hp of 5 or less
            // swaps the fill to the danger sprite.
            float max = 16f;
            // With no delta the bar, text and sprite are set at once; otherwise the bar starts at
            // hp and tweens toward hp+hpDelta.
            if (Info.hpDelta == 0)
            {
                _hpTxt.text = Info.hp.ToString();
                _hpSlider.value = (Info.hp / max) > 1 ? 1 : (Info.hp / max);
                if (Info.hp <= 5)
                {
                    GameCommon.LoadImage(_hpImg, "UI/Atlas/GoFast/bdk_slider_table_lifedanger_1.png");
                }
                else
                {
                    GameCommon.LoadImage(_hpImg, "UI/Atlas/GoFast/bdk_slider_table_life_1.png");
                }
                return;
            }
            _hpTxt.text = Info.hp.ToString();
            _hpSlider.value = (Info.hp / max) > 1 ? 1 : (Info.hp / max);
            float end = ((Info.hp + Info.hpDelta) / max) > 1 ? 1 : ((Info.hp + Info.hpDelta) / max);
            // The slider tweens to the new fill over 1 s, and text and sprite switch only on
            // completion. For example, hp 10 with delta -6 slides from 0.625 to 0.25, then shows 4
            // with the danger sprite.
            DOTween.To(() => { return _hpSlider.value; }, (float v) => { _hpSlider.value = v; }, end, 1f).onComplete += () =>
            {
                _hpTxt.text = (Info.hp + Info.hpDelta).ToString();
                if ((Info.hp + Info.hpDelta) <= 5)
                {
                    GameCommon.LoadImage(_hpImg, "UI/Atlas/GoFast/bdk_slider_table_lifedanger_1.png");
                }
                else
                {
                    GameCommon.LoadImage(_hpImg, "UI/Atlas/GoFast/bdk_slider_table_life_1.png");
                }
            };
        }

        /// <summary>
        /// Revival starts from an empty bar with text 0 and tweens to addHp/16 over 1 s; the final
        /// text and the danger-or-normal sprite are applied when the tween completes.
        /// </summary>
        public void SetGoFastHpRevive(int addHp) {
            SetHPState(1);
            float max = 16f;
            
		    _hpTxt.text="0";
            _hpSlider.value = 0;
            float end = (addHp / max);
            DOTween.To(() => { return _hpSlider.value; }, (float v) => { _hpSlider.value = v; }, end, 1f).onComplete += () =>
            {
                _hpTxt.text = addHp.ToString();
                if (addHp <= 5)
                {
                    GameCommon.LoadImage(_hpImg, "UI/Atlas/GoFast/bdk_slider_table_lifedanger_1.png");
                }
                else
                {
                    GameCommon.LoadImage(_hpImg, "UI/Atlas/GoFast/bdk_slider_table_life_1.png");
                }
            };
        }

        #region 是否展示称号/刷新缩放
        protected void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
            // Shifts the grade to a zero-based index floored at 0, so grade 0 and grade 1 both
            // give index 0 for the title background lookup.
            int title_bg_index = Mathf.Max(0,titleGrade - 1);
            int count = Singleton<UserTitleMgr>.Instance.CountTitleBg(title_bg_index);
            var spriteBGAsset = Singleton<UserTitleMgr>.Instance.titleBg[count];

            // A null or empty name hides both the name background and the text.
            bool noUserName = string.IsNullOrEmpty(userName);
            _userNameBgImg.gameObject.SetActive(!noUserName);
            _userNameText.gameObject.SetActive(!noUserName);

            _userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);

            // Uniform scaling here also undoes the zero scale that Reset puts on the title block.
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }

        #endregion

        // 玩家头像
        public void UpdateUserAvatar(string purl, int kindId)
        {
            // The kind id goes in as an 'item:<id>' key next to the URL; kindId 12 gives
            // 'item:12'.
            string key = $"item:{kindId}";
            GameCommon.SetHeadAvatar(_picUrl, purl, key);
        }

        #region 玩家edge box(头像框动效)
        /// <param name="rewardData">edgeBox奖品数据</param>
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            // Both the web and the local picture children are handed to GameCommon together with
            // the reward's kind id and URL.
            GameObject gridItemPic = _rewardKuang.transform.Find("pic").gameObject;
            GameObject localItemPic = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            GameCommon.ShowPlayerHeadFrame(gridItemPic, localItemPic, rewardData.kindId, rewardData.picUrl);
        }
        #endregion


        public Vector3 GetShouChuPos()
        {
            return shouchu.position;
        }

        public void ShowShouChu(bool isShow)
        {
            shouchu.gameObject.SetActiveEx(isShow);
        }

        /// <summary>
        /// 播放退牌的飞牌动画
        /// </summary>
        public void ShowRefundCard(bool isNeedFlyAni)
        {
            // If the refund card is already visible the call returns, so repeated calls before a
            // reset do nothing.
            if (_refundCardObj.activeSelf)
            {
                return;
            }

            // The flight is used only when it is requested and the animation transform exists;
            // otherwise the card just appears.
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
        /// 真正的飞牌动画
        /// </summary>
        private void DoRefundAni()
        {
            // A running sequence, or a flight already played since the last ResetRefund, blocks a
            // restart.
            if (_refundSeq != null || _isDoAni)
                return;

            _isDoAni = true;

            Vector3 localPos = new Vector3(538, 334);
            // Zero x scale makes the first step unfold the flyer horizontally.
            Vector3 localScale = new Vector3(0, 1, 1);
            _refundAniTrans.localPosition = localPos;
            _refundAniTrans.localScale = localScale;
            // Three points: the start, the midpoint nudged by (-1, 1, 0) in world space to bend
            // the curve, and the refund card's world position, which CatmullRom passes through.
            Vector3[] paths = new Vector3[3] { _refundAniTrans.position, (_refundAniTrans.position + _refundCardObj.transform.position) / 2 + new Vector3(-1, 1, 0), _refundCardObj.transform.position };

            _refundAniTrans.gameObject.SetActive(true);
            _refundSeq = DOTween.Sequence();

            // 缩放显示
            _refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
            // A 0.2 s OutBack pop-in, then a 0.3 s hold before the flight.
            _refundSeq.AppendInterval(0.3f);

            // 动画
            _refundSeq.Append(_refundAniTrans.DOPath(paths, 0.6f, PathType.CatmullRom, PathMode.Full3D, 10));
            // Shrinks to 0.22 during the same 0.6 s as the path move.
            _refundSeq.Join(_refundAniTrans.DOScale(0.22f, 0.6f));

            // On arrival the flyer is swapped for the static card and the sequence cleared, which
            // lets ResetRefund act again.
            _refundSeq.AppendCallback(() => {
                _refundAniTrans.gameObject.SetActive(false);
                _refundCardObj.SetActive(true);
                _refundSeq = null;
            });
        }

        // 重置已经退牌的ui
        public void ResetRefund()
        {
            // Ignored mid-flight, because otherwise the sequence's callback would show the card
            // again after the reset.
            if (_refundCardObj == null || _refundSeq != null)
                return;

            // Clearing the flag lets DoRefundAni play again next time.
            _isDoAni = false;
            _refundCardObj.SetActive(false);
            if(_refundAniTrans != null)
                _refundAniTrans.gameObject.SetActive(false);
        }

        /// <summary>
        /// Marking hides the avatar, health and name and shows the marker, and the voice plays only
        /// if the marker was not yet active. Unmarking restores the visibility without sound.
        /// </summary>
        public void SetPlayerEliminated(bool isEli)
        {
            if (isEli)
            {
                if (!eliminated.activeSelf)
                {
                    SoundMgr.Instance.PlayVoice("gofast_taotai");
                }
                GameObjectEx.SetActiveEx(_userAvatarInfo.gameObject, false);
                GameObjectEx.SetActiveEx(eliminated, true);
                GameObjectEx.SetActiveEx(_hpRoot, false);
                GameObjectEx.SetActiveEx(_userNameBgImg, false);
                GameObjectEx.SetActiveEx(_userNameText, false);
            }
            else
            {
                GameObjectEx.SetActiveEx(_userAvatarInfo.gameObject, true);
                GameObjectEx.SetActiveEx(_hpRoot, true);
                GameObjectEx.SetActiveEx(eliminated, false);
                GameObjectEx.SetActiveEx(_userNameBgImg, true);
                GameObjectEx.SetActiveEx(_userNameText, true);
            }
        }
        /// <summary>
        /// Pairs with the RegisterEvent call made in Awake.
        /// </summary>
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

    }

}
