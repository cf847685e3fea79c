/*
 * Drives a card table's top bar. Awake looks up child objects by fixed paths, attaches a buy
 * panel, a card maker and a fake buy panel, calls UpdateState(10) and wires the button clicks.
 * UpdateState takes a numeric state, stores it on FriendJingdianManager and forwards it to
 * cardMakerCom, then shows or hides the menu box, buttons, card maker and bottom cards for that
 * state. The collapsible menu opens and closes through SwitchMenuPart, a timeline of DOTween fades
 * and scales. DownCardShow fills the bottom-card slots from server card numbers and records them
 * so CardChangeGray can grey the ones that were played. ShowBaseCardMultiInfo loads a card-type
 * image and a multiplier image, then plays a delayed animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// 已创建过房间的顶部菜单
    /// </summary>
    public class FriendJDTopComment : BaseTableTopComment
    {
        /// <summary>
        /// Root of the collapsible menu; UpdateState re-enables it and resets its children.
        /// </summary>
        private GameObject _btnBoxGo;
        /// <summary>
        /// Child holding the close, return and setting buttons and the menu background. Only the
        /// mask click checks whether it is open.
        /// </summary>
        private GameObject _boxPartGo;
        private Button _boxMenuBtn;
        private Button _boxMenuCloseBtn;
        private Button _boxReturnBtn;
        private Button _boxSettingBtn;
        private Image _imgMenubg;
        private Button _returnBtn;
        private Button _witchHideBtn;   // 查牌器
        private Button _detailBtn;      // 战绩按钮
        private Transform _topCenter;   // TopCenter上挂在的
        /// <summary>
        /// Public and reparented by ChangeDownCardPos, so the Type lookups in Awake are made
        /// relative to it rather than to TopCenter.
        /// </summary>
        public Transform downCardsParentTrans;
        private Transform _downCardsTrans;
        private Transform _downCardsTypeTrans; // 底牌牌型
        private Image _imgBaseCardDesc;     // 底牌倍数描述
        private Image _imgBaseCardDetail;   // 底牌倍数详情
        private Button _btn_mask;           // 背景遮罩点击
        public UICardMakerCom cardMakerCom;
        private UITableBuyCardPanel _tableBuyItemPanel;
        public UIFakeTableBuyPanel fakeTableBuyPanel;

        /// <summary>
        /// Filled by DownCardShow in sorted order, so entry i belongs to child i of
        /// _downCardsTrans. CardChangeGray reads it.
        /// </summary>
        private List<int> basecardList = new List<int>();   // 底牌list

        private const string IMG_PATH = "UI/Atlas/table_base/effects/BasecardMulti/";
        /// <summary>
        /// Multiplier to image path. Only 2, 3 and 4 have entries; for any other multiplier
        /// ShowBaseCardMultiInfo skips the multiplier image.
        /// </summary>
        private Dictionary<int, string> DIC_MULTI_IMG_NAME = new Dictionary<int, string>() {
            { 2, IMG_PATH+"2bei.png"},
            { 3, IMG_PATH+"3bei.png"},
            { 4, IMG_PATH+"4bei.png"},
        };

        /// <summary>
        /// Card-type description to image path. A description must match a key exactly, or
        /// ShowBaseCardMultiInfo hides the type node instead.
        /// </summary>
        private Dictionary<string, string> DIC_BASECARD_MULTI_IMG_NAME = new Dictionary<string, string>() {
            { "豹子", IMG_PATH+"baozi.png"},
            { "顺子", IMG_PATH+"shunzi.png"},
            { "大王", IMG_PATH+"dawang.png"},
            { "小王", IMG_PATH+"xiaowang.png"},
            { "双王", IMG_PATH+"shuangwang.png"},
            { "同花", IMG_PATH+"tonghua.png"},
            { "同花顺", IMG_PATH+"tonghuashun.png"},
        };

        /// <summary>
        /// Start scale of the multiplier image in PlayAni_BaseCardMulti; it shrinks from this to
        /// one over 0.1s.
        /// </summary>
        private Vector3 BASE_CARD_DESC_SCALE = new Vector3(2f, 2f, 2f);

        private void Awake()
        {
            // topLeft is inherited and not assigned here; every lookup below depends on it already
            // being set.
            base.Awake();

            // Transform.Find returns null for a missing path, so a renamed child makes the next
            // .gameObject or GetComponent call throw.
            _btnBoxGo = topLeft.Find("BtnBox").gameObject;
            _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;
            _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
            _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
            _boxReturnBtn = _btnBoxGo.transform.Find("downPart/BtnReturn").GetComponent<Button>();
            _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
            _imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();
            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
            _witchHideBtn = topLeft.Find("BtnWatchHide").GetComponent<Button>();
            _detailBtn = topLeft.Find("BtnDetail").GetComponent<Button>();

            var layoutGroup = topLeft.Find("LayoutGroup");

            var content = layoutGroup.Find("Content").gameObject;
            // The panel is added at runtime to the Content object and is given the BtnClose button
            // found under this object's root.
            _tableBuyItemPanel = content.AddComponent<UITableBuyCardPanel>();
            _tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());

            //CreateCardMaker
            cardMakerCom = layoutGroup.gameObject.AddComponent<UICardMakerCom>();
            // The card maker and this class share one buy panel instance.
            cardMakerCom.tableBuyItemPanel = _tableBuyItemPanel;

            var fakepanel = transform.Find("TableQuickBuyItemPanel").gameObject;
            fakeTableBuyPanel = fakepanel.AddComponent<UIFakeTableBuyPanel>();
            fakeTableBuyPanel.InitUI();

            _topCenter = transform.Find("TopCenter");
            downCardsParentTrans = transform.Find("TopCenter/DownCards");
            _downCardsTrans = transform.Find("TopCenter/DownCards/Cards");
            _downCardsTypeTrans = downCardsParentTrans.Find("Type");
            _imgBaseCardDesc = downCardsParentTrans.Find("Type/ImgDesc").GetComponent<Image>();
            _imgBaseCardDetail = downCardsParentTrans.Find("Type/ImgDetail").GetComponent<Image>();
            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            // Hidden at start; SwitchMenuPart turns it on with the open menu so a click outside
            // closes it.
            _btn_mask.gameObject.SetActive(false);

            // Must follow all the lookups above, because state 10 touches cardMakerCom,
            // _downCardsTypeTrans, the menu box and the bottom-card children.
            UpdateState(10);
            RegisterBtnsEventFunc();
        }

        private void RegisterBtnsEventFunc()
        {
            // Opens the settings window, then collapses the menu.
            GameCommon.RegisterButtonClickEvent(_boxSettingBtn,
                delegate (Button btn)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
                    SwitchMenuPart(false);
                });

            GameCommon.RegisterButtonClickEvent(_boxMenuBtn,
                delegate (Button btn)
                {
                    SwitchMenuPart(true);
                });

            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn,
                delegate (Button btn)
                {
                    SwitchMenuPart(false);
                }, true, false);

            GameCommon.RegisterButtonClickEvent(_boxReturnBtn,
                delegate (Button btn)
                {
                    // Sends a disband request with the room id, table id and own seat id read from
                    // FriendJingdianManager, then collapses the menu.
                    Singleton<FriendTableManager>.Instance.SendMsg_ReqDisbandFriendRoom(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.roomId, MonoSingleton<FriendJingdianManager>.Instance.tableInfo.tableId, MonoSingleton<FriendJingdianManager>.Instance.mySeatId);
                    SwitchMenuPart(false);
                }, true, false);

            GameCommon.RegisterButtonClickEvent(_returnBtn,
                delegate (Button btn)
                {
                    // The same disband request as the menu's return button, but there is no menu
                    // to collapse here.
                    Singleton<FriendTableManager>.Instance.SendMsg_ReqDisbandFriendRoom(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.roomId, MonoSingleton<FriendJingdianManager>.Instance.tableInfo.tableId, MonoSingleton<FriendJingdianManager>.Instance.mySeatId);
                }, true, false);

            GameCommon.RegisterButtonClickEvent(_witchHideBtn,
                delegate (Button btn)
                {
                    // This button only shows a tip; UpdateState hides it in all handled states.
                    GameCommon.ShowTips("敬请期待");
                });

            GameCommon.RegisterButtonClickEvent(_detailBtn,
                delegate (Button btn)
                {
                    // Requests the round records for the current room, table and seat.
                    Singleton<FriendTableManager>.Instance.SendMsg_GetRoundsInfo(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.roomId, MonoSingleton<FriendJingdianManager>.Instance.tableInfo.tableId, MonoSingleton<FriendJingdianManager>.Instance.mySeatId);
                });

            GameCommon.RegisterButtonClickEvent(_btn_mask,
                delegate (Button btn)
                {
                    // Only collapses when downPart is open, so a stray click while closed starts
                    // no closing tweens.
                    if (_boxPartGo.activeSelf)
                    {
                        SwitchMenuPart(false);
                    }
                });
        }

        /// <summary>
        /// Opening timeline: the menu button fades out over 0.17s, then downPart appears with its
        /// buttons shrunk. Close, return and setting then fade and grow to 1.05 at delays of 0.17,
        /// 0.22 and 0.28s and settle at 1. The setting button settles last, at 0.47 to 0.55s, and
        /// its completion enables the three Animators. Closing disables the Animators first and
        /// shrinks the buttons in reverse order. At 0.22s the background fade completes, which
        /// hides downPart and shows the menu button again. The menu button's alpha is faded back to
        /// 1 over 0.22 to 0.32s.
        /// </summary>
        private void SwitchMenuPart(bool switchDo)
        {
            // The mask switches at once, while the menu tweens are still running.
            _btn_mask.gameObject.SetActive(switchDo);

            if (switchDo)
            {
                // Every object tweened here needs a CanvasGroup, and the three buttons need an
                // Animator; a missing component throws.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.17f).OnComplete(() =>
                {
                    _boxMenuBtn.gameObject.SetActive(false);
                    _boxPartGo.SetActive(true);

                    // These are the start scales for the grow tweens queued below, which begin at
                    // 0.17s, just as this callback runs.
                    _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                    _boxReturnBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                    _boxSettingBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                });

                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1, 0.12f).SetDelay(0.17f);
                _imgMenubg.transform.DOScaleY(1.05f, 0.2f).SetDelay(0.17f);
                // Overshoot: 0.17s delay plus 0.2s to reach 1.05 ends at 0.37s, when the settle to
                // 1 starts.
                _imgMenubg.transform.DOScaleY(1f, 0.08f).SetDelay(0.37f);

                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.18f).SetDelay(0.17f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.18f).SetDelay(0.17f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.08f).SetDelay(0.35f);

                _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.18f).SetDelay(0.22f);
                _boxReturnBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.18f).SetDelay(0.22f);
                _boxReturnBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.08f).SetDelay(0.4f);

                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.18f).SetDelay(0.28f);
                _boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.18f).SetDelay(0.28f);
                _boxSettingBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.08f).SetDelay(0.47f).OnComplete(() =>
                {
                    _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
                    _boxReturnBtn.transform.GetComponent<Animator>().enabled = true;
                    _boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
                });
            }
            else
            {
                _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
                _boxReturnBtn.transform.GetComponent<Animator>().enabled = false;
                _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0, 0.22f).OnComplete(() =>
                {
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                });

                // The background collapses vertically to a quarter height over the same 0.22s as
                // its fade.
                _imgMenubg.transform.DOScaleY(0.25f, 0.22f);

                _boxSettingBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1f), 0.1f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.08f).SetDelay(0.02f);

                _boxReturnBtn.transform.DOScale(new Vector3(0f, 0f, 1f), 0.1f).SetDelay(0.07f);
                _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.08f).SetDelay(0.08f);

                _boxMenuCloseBtn.transform.DOScale(new Vector3(0f, 0f, 1f), 0.12f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.1f).SetDelay(0.12f);

                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.1f).SetDelay(0.22f);
            }
        }

        #region Public

        /// <summary>
        /// 更新详情底牌牌局显示
        /// </summary>
        /// <param name="curRound"></param>
        /// <param name="totalRound"></param>
        public void UpdateDetailRoundCount(int curRound, int totalRound)
        {
            // Writes the round counter as current/total, for example 3 and 8 give "3/8".
            _detailBtn.transform.Find("Text").GetComponent<Text>().text = string.Format("{0}/{1}", curRound, totalRound);
        }

        /// <summary>
        /// 修改显示状态
        /// </summary>
        /// <param name="stat"></param>
        public void UpdateState(int stat)
        {
            // Stored before any UI change, and the card maker receives the same value.
            MonoSingleton<FriendJingdianManager>.Instance.curTopState = stat;
            //底牌头显示状态
            cardMakerCom.UpdateState(stat);

            switch (stat)
            {
                // States 10 and 40 both hide the type node, reset the menu, hide the return and
                // watch buttons, and turn the bottom cards face down. State 10 hides the card
                // maker; state 40 requests table buy item info and shows it.
                case 10:
                case 40:
                    {
                        _downCardsTypeTrans.SetTransActive(false);
                        // 设置按钮都为可点击状态
                        if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                        { 
                            _btnBoxGo.SetActive(true);
                            _boxPartGo.SetActive(false);
                            _boxMenuBtn.gameObject.SetActive(true);
                            SwitchMenuPart(false);
                        }

                        _returnBtn.gameObject.SetActive(false);
                        _witchHideBtn.gameObject.SetActive(false);

                        if (stat == 10)
                        {
                            cardMakerCom.HideCardMaker();
                        }
                        else
                        {
                            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                            cardMakerCom.ShowCardMaker();
                        }                        
                        DownCardResetShow();
                    }
                    break;
                // States 15, 18 and 20 reset the menu the same way, show the card maker and
                // face-down bottom cards, hide the fake panel and make the bottom-card group
                // visible. They leave the type node as it was.
                case 15:
                case 18:
                case 20:
                    {
                        if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                        {
                            _btnBoxGo.SetActive(true);
                            _boxPartGo.SetActive(false);
                            _boxMenuBtn.gameObject.SetActive(true);
                            SwitchMenuPart(false);
                        }

                        _returnBtn.gameObject.SetActive(false);
                        _witchHideBtn.gameObject.SetActive(false);
                        cardMakerCom.ShowCardMaker();
                        DownCardResetShow();
                        fakeTableBuyPanel.ShowPanel(false);
                        SwitchDownCardShow(true);
                    }
                    break;
                // State 30 leaves the menu and bottom cards untouched. Any state not listed is
                // only stored and forwarded to the card maker.
                case 30:
                    {
                        _witchHideBtn.gameObject.SetActive(false);
                        cardMakerCom.ResetCardMaker();
                        fakeTableBuyPanel.ShowPanel(false);
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Hides the watch button and card maker without changing the stored state.
        /// </summary>
        public void ForShowJiesuan()
        {
            _witchHideBtn.gameObject.SetActive(false);
            cardMakerCom.HideCardMaker();
        }

        public void SwitchDownCardShow(bool isShow)
        {
            // Toggles the whole group, the type and multiplier images included.
            downCardsParentTrans.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// 设置底牌展示
        /// </summary>
        /// <param name="downcards"></param>
        public void DownCardShow(List<int> downcards, bool doRotate)
        {
            // Cleared first, so an early return on the -1 marker leaves nothing for CardChangeGray
            // to match.
            basecardList.Clear();

            // A first entry of -1 means there are no cards to show; an empty list throws here.
            if (downcards[0] == -1)
                return;

            // Cards are sorted first, so slot i shows the i-th sorted card, not the server order.
            // There must be no more cards than child slots, or GetChild throws.
            List<CardInfo> list = CardCommon.GetCardListSorted(downcards, false);
            for (int i = 0; i < list.Count; i++)
            {
                GameObject obj = _downCardsTrans.GetChild(i).gameObject;
                CardInfo cardInfo = list[i];
                // The card component is added on first use and reused afterwards.
                if (obj.GetComponent<JDCardEndComponent>() == null)
                {
                    obj.AddComponent<JDCardEndComponent>().SetCardInfoByServerNum(cardInfo.ServerNum, doRotate, false);
                }
                else
                {
                    obj.GetComponent<JDCardEndComponent>().SetCardInfoByServerNum(cardInfo.ServerNum, doRotate, false);
                }

                basecardList.Add(cardInfo.ServerNum);
            }
        }

        /// <summary>
        /// 重置当局游戏底牌显示状态
        /// </summary>
        public void DownCardResetShow()
        {
            // Turns every slot face down but keeps basecardList, so later greying still compares
            // against the last cards shown.
            for (int i = 0; i < _downCardsTrans.childCount; i++)
            {
                GameObject obj = _downCardsTrans.GetChild(i).gameObject;
                if (obj.GetComponent<JDCardEndComponent>() == null)
                {
                    obj.AddComponent<JDCardEndComponent>().ShowBack();
                }
                else
                {
                    obj.GetComponent<JDCardEndComponent>().ShowBack();
                }
            }
        }

        /// <summary>
        /// 底牌牌置灰显示
        /// </summary>
        public void CardChangeGray(List<List<int>> outcards)
        {
            // Each played card is compared with the first up to three recorded bottom cards, and
            // each matching slot is greyed. For example, recorded [5,17,33] and outcards [[17,20]]
            // grey only slot 1. A null outer list or a null inner list is skipped.
            if (outcards == null) return;

            foreach (var sublist in outcards)
            {
                if (sublist == null) continue;

                foreach (var card in sublist)
                {
                    for (int i = 0; i < 3 && i < basecardList.Count; i++)
                    {
                        // basecardList[i] is read for i 0 to 2 only while i is below its count.
                        // After a -1 marker the list is left empty and nothing is greyed.
                        if (card == basecardList[i] && _downCardsTrans.GetChild(i) != null &&
                            _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>() != null)
                        {
                            _downCardsTrans.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 切换底牌挂载地点
        /// </summary>
        /// <param name="isCardMakerShow"></param>
        public void ChangeDownCardPos(bool isCardMakerShow)
        {
            // Moves the group under the card maker's cards transform or back under TopCenter.
            if (isCardMakerShow)
            {
                downCardsParentTrans.parent = cardMakerCom.cardsTrans;
                // Setting Transform.parent keeps the world position, so scale and local position
                // are reset to put the group at the new parent's origin at unit scale.
                downCardsParentTrans.localScale = new Vector3(1f, 1f, 1f);
                downCardsParentTrans.localPosition = Vector3.zero;
            }
            else
            {
                downCardsParentTrans.parent = _topCenter;
                downCardsParentTrans.localScale = new Vector3(1f, 1f, 1f);
                downCardsParentTrans.localPosition = Vector3.zero;
            }
        }

        #endregion

        #region DDZDOWLoadPart

        /// <summary>
        /// 底牌牌型和倍数TIP
        /// </summary>
        /// <param name="bcDes"></param>
        /// <param name="bcMulti"></param>
        public void ShowBaseCardMultiInfo(string bcDes, int bcMulti)
        {
            // A multiplier of 1 or less shows nothing and leaves the type node in its current
            // state.
            if (bcMulti <= 1)
            {
                return;
            }

            string imgPath;
            // Known description and multiplier 2 to 4 load both images. For example, ("顺子", 3)
            // loads 3bei and shunzi, while ("顺子", 5) loads only the shunzi image, and the
            // multiplier image keeps its previous sprite.
            if (DIC_BASECARD_MULTI_IMG_NAME.TryGetValue(bcDes, out imgPath))
            {
                if (DIC_MULTI_IMG_NAME.ContainsKey(bcMulti))
                {
                    BaseCardsDescMultiLoad(DIC_MULTI_IMG_NAME[bcMulti]);
                }

                BaseCardsDescMultiDetailLoad(imgPath);
                // The animation starts 1.5s later, so the images have time to load before they are
                // shown.
                StartCoroutine(CoPlayAni_BaseCardMulti());
            }
            else
            {
                _downCardsTypeTrans.SetTransActive(false);
            }
        }

        private IEnumerator CoPlayAni_BaseCardMulti()
        {
            // The wait object comes from WaitForTimeMgr rather than a new WaitForSeconds.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
            PlayAni_BaseCardMulti();
        }

        private void BaseCardsDescMultiLoad(string loadPath)
        {
            GameCommon.LoadImage(_imgBaseCardDesc, loadPath, ImageSizeType.None, null, false);
        }

        private void BaseCardsDescMultiDetailLoad(string loadPath)
        {
            GameCommon.LoadImage(_imgBaseCardDetail, loadPath, ImageSizeType.None, null, false);
        }

        /// <summary>
        /// 播放牌型和倍数UI展示动画
        /// </summary>
        private void PlayAni_BaseCardMulti()
        {
            // Stops if the image was destroyed before the delayed call arrives.
            if (null == _imgBaseCardDesc)
                return;

            _downCardsTypeTrans.SetTransActive(true);
            // Keeps the colour and sets alpha to 0, so the image fades in from transparent at
            // double scale while moving to local y 26.
            _imgBaseCardDesc.color = new Color(_imgBaseCardDesc.color.r, _imgBaseCardDesc.color.g, _imgBaseCardDesc.color.b, 0f);
            _imgBaseCardDesc.transform.localScale = BASE_CARD_DESC_SCALE;
            _imgBaseCardDesc.DOFade(1, 0.1f);
            _imgBaseCardDesc.transform.DOLocalMoveY(26f, 0.1f);
            // DOTween kills a finished tween by default, so OnKill runs after the 0.1s scale ends,
            // and also if the tween is killed early. The detail image then fades in over 0.2s,
            // holds 2s and fades out. A full run takes about 4s, counting the 1.5s wait.
            _imgBaseCardDesc.transform.DOScale(Vector3.one, 0.1f).OnKill(() =>
            {
                _imgBaseCardDetail.DOFade(1, 0.2f).OnKill(() =>
                {
                    StartCoroutine(CoBaseCardDetailFade());
                });
            });
        }

        private IEnumerator CoBaseCardDetailFade()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);
            // Only the detail image fades out. The multiplier image and type node stay visible
            // until UpdateState 10 or 40, or an unknown description, hides the node.
            _imgBaseCardDetail.DOFade(0, 0.2f);
        }
        
        #endregion
    }
}
