/*
 * Runs the lucky-dice screen, building its level and bonus lists from the shared DiceGameMgr
 * state, first in Low mode and then in Luxury mode. Awake fills the view from DiceGameResult,
 * hooks every button to OnButtonClick and registers four EventCenter handlers, and OnDestroy
 * undoes both and resets the mode to Low. A roll button calls SendTurnReq. When
 * EUIDiceGameShowRewardsDetail is raised, ShowRewardsDetail animates the dice from
 * DiceGamePlayResult and pops the reward panel. Collecting opens the reward popup, and closing
 * that popup either switches Low to Luxury or closes the view. The isPlaying and hasShowWanliu
 * flags gate the close button, and the mode itself lives on the DiceGameMgr singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using EvmeTia;

namespace DDZ.UI
{
    /// <summary>
    /// 说明：运气骰子玩法界面
    /// </summary>
    public class UIDiceGameView : UIBaseView
    {
        /// <summary>
        /// The UI reference fields below are filled by InitUi in declaration order. Later methods
        /// read them without null checks.
        /// </summary>
        public Text m_bonusText_Text;

        public Text m_ticketTxt_Text;

        public GameObject m_LowPanel_GameObject;

        public GameObject m_HighPanel_GameObject;

        public Image m_vipImg_Image;

        public Text m_vipTxt_Text;

        public GameObject m_getPanel_GameObject;

        public Text m_RewardNumTxt_Text;

        public Text m_RewardVipNumTxt_Text;

        public Text m_RewardTotalNumTxt_Text;

        public ScrollRect m_detailVipScrollView_ScrollRect;

        public RectTransform m_detailContent_RectTransform;

        public GameObject m_vipItemStart_GameObject;

        public GameObject m_vipItem_GameObject;

        public GameObject m_vipItemEnd_GameObject;

        public GameObject m_vipDetailPanel_GameObject;

        public RectTransform m_vipDetailContent_RectTransform;

        public GameObject m_vipLevelItem_GameObject;

        public GameObject m_detailPanelBgLow_GameObject;

        public GameObject m_detailPanelBgHigh_GameObject;

        public Image m_itemIcon_Image;

        public Image m_costIcon_Image;

        public Text m_costTxt_Text;

        /// <summary>
        /// The two touzi objects are the Low and Luxury dice that ShowRewardsDetail slides down.
        /// The zhishaizi objects are the effects it reveals afterwards, with 1 for Low and 3 for
        /// Luxury.
        /// </summary>
        public GameObject m_touziLow_GameObject;

        public GameObject m_touziHigh_GameObject;

        public GameObject m_zhishaizi_1_GameObject;

        public GameObject m_zhishaizi_3_GameObject;

        public GameObject m_playLowBtn_GameObject;

        public GameObject m_playHighBtn_GameObject;

        public ScrollRect m_vipDetailScrollView_ScrollRect;

        // Generate Id:10bb3531-dc55-400b-98b4-8cb46322da40
        //
        // 初始化窗体，创建一些固定不变的游戏元素指定为成员变量便于后续的操作
        //
        // @return 无
        //
        public override void initView()
        {
            base.initView();
            InitUi();
            
        }

        /// <summary>
        /// Binds every UI field from the UIRuntimeComponents on this object. After Reset, the
        /// successive CurrentObject results are assigned in a fixed sequence, so this order must
        /// match the order the component supplies its objects. Reordering lines binds fields to the
        /// wrong objects, or leaves them null when the as-cast fails.
        /// </summary>
        public void InitUi()
        {
            var comp = this.gameObject.GetComponent<UIRuntimeComponents>();
            comp.Reset();
            m_bonusText_Text = comp.CurrentObject() as Text;
            m_ticketTxt_Text = comp.CurrentObject() as Text;
            m_LowPanel_GameObject = comp.CurrentObject() as GameObject;
            m_HighPanel_GameObject = comp.CurrentObject() as GameObject;
            m_vipImg_Image = comp.CurrentObject() as Image;
            m_vipTxt_Text = comp.CurrentObject() as Text;
            m_getPanel_GameObject = comp.CurrentObject() as GameObject;
            m_RewardNumTxt_Text = comp.CurrentObject() as Text;
            m_RewardVipNumTxt_Text = comp.CurrentObject() as Text;
            m_RewardTotalNumTxt_Text = comp.CurrentObject() as Text;
            m_detailVipScrollView_ScrollRect = comp.CurrentObject() as ScrollRect;
            m_detailContent_RectTransform = comp.CurrentObject() as RectTransform;
            m_vipItemStart_GameObject = comp.CurrentObject() as GameObject;
            m_vipItem_GameObject = comp.CurrentObject() as GameObject;
            m_vipItemEnd_GameObject = comp.CurrentObject() as GameObject;
            m_vipDetailPanel_GameObject = comp.CurrentObject() as GameObject;
            m_vipDetailContent_RectTransform = comp.CurrentObject() as RectTransform;
            m_vipLevelItem_GameObject = comp.CurrentObject() as GameObject;
            m_detailPanelBgLow_GameObject = comp.CurrentObject() as GameObject;
            m_detailPanelBgHigh_GameObject = comp.CurrentObject() as GameObject;
            m_itemIcon_Image = comp.CurrentObject() as Image;
            m_costIcon_Image = comp.CurrentObject() as Image;
            m_costTxt_Text = comp.CurrentObject() as Text;
            m_touziLow_GameObject = comp.CurrentObject() as GameObject;
            m_touziHigh_GameObject = comp.CurrentObject() as GameObject;
            m_zhishaizi_1_GameObject = comp.CurrentObject() as GameObject;
            m_zhishaizi_3_GameObject = comp.CurrentObject() as GameObject;
            m_playLowBtn_GameObject = comp.CurrentObject() as GameObject;
            m_playHighBtn_GameObject = comp.CurrentObject() as GameObject;
            m_vipDetailScrollView_ScrollRect = comp.CurrentObject() as ScrollRect;
        }

        /// <summary>
        /// Takes the component's button list and attaches OnButtonClick to each entry. Because
        /// ButtonList then refers to that list, the Contains check in AddButtonListener finds each
        /// button and adds no duplicate.
        /// </summary>
        private void RegisterButton()
        {
            var comp = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = comp.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Walks backwards because RemoveButtonListener removes the current entry from ButtonList;
        /// a forward loop would skip the element that shifts into the removed slot.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Clears the button's listeners before adding OnButtonClick, so calling this twice for the
        /// same button does not make one click run the handler twice.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Order matters here: InitView runs refreshView, which reads the bound UI fields, and only
        /// then are clicks and events hooked, so no handler runs against an unfilled view.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            this.InitView();
            this.RegisterButton();
            this.RegisterEventHandler();
        }
        /// <summary>
        /// Each handler registered here has a matching Unregister in UnRegisterEventHandler. Both
        /// lists must change together, or a destroyed view keeps receiving events.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventEnumDefine.EUIDiceGameRefreshData, refreshView);
            EventCenter.Instance.Register(EventEnumDefine.EUIDiceGameShowRewardsDetail, ShowRewardsDetail);
            EventCenter.Instance.Register(EventEnumDefine.OnBuyProductClose, buyProductClose);
            EventCenter.Instance.Register(EventEnumDefine.EUIDiceGameRefreshItem, refreshItem);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventEnumDefine.EUIDiceGameRefreshData, refreshView);
            EventCenter.Instance.Unregister(EventEnumDefine.EUIDiceGameShowRewardsDetail, ShowRewardsDetail);
            EventCenter.Instance.Unregister(EventEnumDefine.OnBuyProductClose, buyProductClose);
            EventCenter.Instance.Unregister(EventEnumDefine.EUIDiceGameRefreshItem, refreshItem);
        }    

        /// <summary>
        /// The mode lives on the DiceGameMgr singleton and outlives this window, so it is put back
        /// to Low here so that the next opening starts with the normal roll.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.UnRegisterButton();
            this.UnRegisterEventHandler();
            MonoSingleton<DiceGameMgr>.Instance.DiceGameType = DiceGameType.Low;
        }

        public override void OnAddListener()
        {
            
        }

        public override void OnRemoveListener()
        {
            
        }


        /// <summary>
        /// 初始化UI界面
        /// </summary>
        /// <description>
        /// 将界面想要的数据，如文本，金币，经验等填充显示到界面上
        /// </description>
        public void InitView()
        {
            refreshView();
        }

        /// <summary>
        /// Rebuilds the header and both level lists from DiceGameResult. Existing children are
        /// reused by index and only missing ones are instantiated.
        /// </summary>
        private void refreshView() {
            GameCommon.LoadImage(m_vipImg_Image, string.Format("UI/Atlas/privilege/vip_icon_{0}.png", MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.currentLevel));
            if (MonoSingleton<DiceGameMgr>.Instance.DiceGameResult != null){
                // The bonus text is only set when currentLevel is a valid index into vipBonusList;
                // otherwise the label keeps its previous text.
                if (MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.vipBonusList.Count > 0 && MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.currentLevel < MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.vipBonusList.Count) {
                    m_vipTxt_Text.text = string.Format("特权加赠<color=#faec5d>{0}%</color>", MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.vipBonusList[MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.currentLevel]);
                }
                GameCommon.LoadImageByItemId(m_itemIcon_Image, "item", MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.buffItem.itemId, "imagePath");
                GameCommon.LoadImageByItemId(m_costIcon_Image, "item", MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.buffItem.itemId, "imagePath");
                m_ticketTxt_Text.text = MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.buffItem.count.ToString();
                m_bonusText_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.baseRewardValue);
                // Every row is hidden first, and the loop reactivates only the first
                // vipBonusList.Count rows, so leftover rows from a longer earlier list stay
                // hidden.
                GameCommon.HideAllChild(m_detailContent_RectTransform);
                GameCommon.HideAllChild(m_vipDetailContent_RectTransform);
                int rewardCount = MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.vipBonusList.Count;
                for (int i = 0; i < rewardCount; i++){
                    GameObject go = null;
                    if (i < m_detailContent_RectTransform.childCount){
                        go = m_detailContent_RectTransform.GetChild(i).gameObject;
                    }else{
                        // Picks the template for a new row by position. For four levels and no
                        // existing children, row 0 uses the start template, rows 1 and 2 the
                        // middle one, and row 3 the end one. A reused child keeps whatever
                        // template it was made from.
                        if (i == 0){
                            go = GameObject.Instantiate(m_vipItemStart_GameObject, m_detailContent_RectTransform);
                        }else if (i == rewardCount - 1){
                            go = GameObject.Instantiate(m_vipItemEnd_GameObject, m_detailContent_RectTransform);
                        }else{
                            go = GameObject.Instantiate(m_vipItem_GameObject, m_detailContent_RectTransform);
                        }
                    }
                    // Each row's component supplies the level text first and the highlight image
                    // second. The highlight is shown only on the row whose index equals
                    // currentLevel.
                    UIRuntimeComponents comp = go.GetComponent<UIRuntimeComponents>();
                    comp.Reset();
                    Text levelTxt_Text = comp.CurrentObject() as Text;
                    Image levelImg_Image = comp.CurrentObject() as Image;
                    levelTxt_Text.text = string.Format("特权{0}\n<color=#FAEC5D>{1}%</color>", i, MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.vipBonusList[i]);
                    GameObjectEx.SetActiveEx(levelImg_Image.gameObject, i == MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.currentLevel);
                    GameObjectEx.SetActiveEx(go, true);

                    // The detail panel list runs parallel to the row list, one item per level at
                    // the same index, showing that level's icon and percentage.
                    if (i < m_vipDetailContent_RectTransform.childCount){
                        go = m_vipDetailContent_RectTransform.GetChild(i).gameObject;
                    }else{
                        
                        go = GameObject.Instantiate(m_vipLevelItem_GameObject, m_vipDetailContent_RectTransform);
                    }
                    UIRuntimeComponents vipDetailcomp = go.GetComponent<UIRuntimeComponents>();
                    vipDetailcomp.Reset();
                    Image vipDetailLevelImg_Image = vipDetailcomp.CurrentObject() as Image;
                    Text vipDetailLevelTxt_Text = vipDetailcomp.CurrentObject() as Text;
                    GameCommon.LoadImage(vipDetailLevelImg_Image, string.Format("UI/Atlas/privilege/vip_icon_{0}.png", i));
                    vipDetailLevelTxt_Text.text = string.Format("{0}%", MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.vipBonusList[i]);
                    GameObjectEx.SetActiveEx(go, true);
                }
            }
        }

       
        /// <summary>
        /// Opens the retain window, offering a maximum coin figure of 18 × baseRewardValue × (1 +
        /// the current level's bonus / 100). For example, a base of 1000 with a 20 bonus gives 18 ×
        /// 1000 × 1.2 = 21600 before display formatting. The three callbacks passed to SetData
        /// track analytics; the first also closes this view, and the second also rolls or offers a
        /// purchase.
        /// </summary>
        public void showStayView() {
            string maxCoin = GameCommon.ConvertLongNum2DisplayStrNew((long)(18L * MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.baseRewardValue * (1 + MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.vipBonusList[MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.currentLevel] / 100f)));
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameRetain>((c) =>
            {
                UITurntableGameRetain view = c as UITurntableGameRetain;
                TurntableGameRetainPackage tgpackage = new TurntableGameRetainPackage()
                {   
                    btnLeaveText = "狠心离开",
                    btnPlayText = "立刻投掷",
                    leaveText = "当前可掷骰子数量",
                    leaveTextMulti = "x3",
                    totalNumText = maxCoin,
                };
                view.SetData(tgpackage, () => {
                    CloseView();
                    string[] popArr = { "card1", "luxurious", "card2", "detain", "card3", "go" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_dice", popArr);
                }, () => {
                    // This callback rolls again in Luxury mode when items remain; otherwise it
                    // opens the purchase window with productInfo. The "roll" event is tracked in
                    // both cases.
                    if (MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.buffItem.count > 0)
                    {
                        MonoSingleton<DiceGameMgr>.Instance.SendTurnReq(true);
                    }
                    else
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBuyProductIndirection>((f) =>
                        {
                            UIBuyProductIndirection buyView = f as UIBuyProductIndirection;
                            buyView.SetData(MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.productInfo);
                        });
                        string[] popArr = { "card1", "luxurious", "card2", "detain", "card3", "buy" };
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_dice", popArr);
                    }
                    string[] btnArr = { "card1", "luxurious", "card2", "detain", "card3", "roll" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_dice", btnArr);
                }, () => {
                    string[] btnArr = { "card1", "luxurious", "card2", "detain", "card3", "close" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_dice", btnArr);
                });
            });
        }

        /// <summary>
        /// These values are compared against mButton.eventID in OnButtonClick, so they must match
        /// the IDs set on the buttons.
        /// </summary>
        enum MButtonEventID {
            ///<summary>关闭窗体</summary>
            closeBtn = 1,
            ///<summary>打开规则界面</summary>
            ruleBtn = 2,
            ///<summary>低风险投掷</summary>
            playLowBtn = 3,
            ///<summary>购买道具</summary>
            ticketBtn = 4,
            ///<summary>高风险投掷</summary>
            playHighBtn = 5,
            ///<summary>打开详情</summary>
            detailBtn = 6,
            ///<summary>领取奖励1</summary>
            btnCollect1 = 7,
            ///<summary>领取奖励2</summary>
            btnCollect2 = 8,
            ///<summary>详情界面关闭按钮</summary>
            vipDetailPanelCloseBtn = 9,
        }

        /// <summary>
        /// True from the moment ShowRewardsDetail starts the roll display until OpenRewardWindow
        /// handles the result. While it is set, the close button does nothing.
        /// </summary>
        private bool isPlaying = false;

        /// <summary>
        /// Limits the retain offer to the first close attempt in this window instance while Luxury
        /// items remain; a second close goes straight to CloseView.
        /// </summary>
        private bool hasShowWanliu = false;

        // Generate Id:583c3983-1920-4385-aa74-3e47bc1dbcfc
        //
        // 响应窗体上所有按钮点击事件，使用switch语句分别处理
        //
        // @return 无
        //
        public override void OnButtonClick(MButton mButton)
        {
            // The HasBeenClicked check returns early for a button that reports it has already been
            // clicked.
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }

            var eventID = mButton.eventID;
            switch (eventID)
            {
                case (int)MButtonEventID.closeBtn: //退出界面
                    // Closing is refused while a roll result is still on screen, so the reward
                    // flow in OpenRewardWindow cannot run on a destroyed view.
                    if(isPlaying){
                        return;
                    }
                    if(MonoSingleton<DiceGameMgr>.Instance.DiceGameType == DiceGameType.Luxury) {
                        if (MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.buffItem.count > 0) {
                            if (!hasShowWanliu) {
                                hasShowWanliu = true;
                                showStayView();
                            }
                            else {
                                CloseView();
                            }
                        }
                        else {//没有道具
                            // With no items left, the retain offer is limited by a day stored in
                            // PlayerPrefs as "year,month,day". A missing or malformed value falls
                            // back to a far-past day, so the offer shows on first use.
                            DateTime now = System.DateTime.Now;
                            string oldTime = PlayerPrefs.GetString("DiceGameStayTime", "");
                            int oldyear = 1970;
                            int oldmonth = 1;
                            int oldday = 1;
                            if (!string.IsNullOrEmpty(oldTime)){
                                string[] times = oldTime.Split(',');
                                if (times.Length == 3){
                                    oldyear = int.Parse(times[0]);
                                    oldmonth = int.Parse(times[1]);
                                    oldday = int.Parse(times[2]);
                                }
                            }
                            DateTime date = new DateTime(oldyear, oldmonth, oldday);
                            TimeSpan difference = now - date;
                            QDebug.Log(string.Format("oldTime:{0}.{1}.{2}", oldyear, oldmonth, oldday));
                            QDebug.Log(string.Format("nowTime:{0}.{1}.{2}", now.Year, now.Month, now.Day));
                            QDebug.Log(string.Format("difference.Days:{0}", difference.Days));
                            // difference.Days counts whole days between now and the stored day's
                            // midnight. When it is five or more, the stored day is rewritten to
                            // today before the offer is shown, so the next offer needs another
                            // five days.
                            if (difference.Days >= 5) {
                                string newTime = string.Format("{0},{1},{2}", now.Year, now.Month, now.Day);
                                PlayerPrefs.SetString("DiceGameStayTime", newTime);
                                showStayView();
                            }
                            else{
                                CloseView();
                            }
                        }
                    }
                    else {
                        CloseView();
                    }
                    break;
                case (int)MButtonEventID.ruleBtn:
                    // Opens the rule window from the "rule" config entry keyed "diceGame". Title
                    // and content are each copied only when present, and nothing opens when the
                    // entry is missing.
                    string iconfigKey = "diceGame";
                    BaseConfigItem iconfigItem;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out iconfigItem, iconfigKey))
                    {
                        CommonRuleViewData data = new CommonRuleViewData();
                        string titleStr;
                        if (iconfigItem.TryGetString(out titleStr, "title"))
                        {
                            data.title = titleStr;
                        }
                        string contentStr;
                        if (iconfigItem.TryGetString(out contentStr, "content"))
                        {
                            data.content = contentStr;
                        }
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, data);
                    }
                    break;
                case (int)MButtonEventID.detailBtn:
                    GameObjectEx.SetActiveEx(m_vipDetailPanel_GameObject, true);
                    int wanCount = MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.vipBonusList.Count;
                    // Scrolls the detail list so the player's privilege level is in view. The
                    // position is PrivilegeLevel divided by (level count − 5); with 10 levels and
                    // level 3 that gives 3 / 5 = 0.6.
                    m_vipDetailScrollView_ScrollRect.horizontalNormalizedPosition = (float)MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel / (wanCount - 5);
                    break;
                case (int)MButtonEventID.vipDetailPanelCloseBtn:
                    GameObjectEx.SetActiveEx(m_vipDetailPanel_GameObject, false);
                    break;
                case (int)MButtonEventID.playLowBtn:
                    // The Low roll sends its request without checking items, while the Luxury
                    // branch below requires buffItem.count above zero and otherwise shows a tip
                    // and the purchase window.
                    SoundMgr.Instance.PlayVoice("oneDice");
                    MonoSingleton<DiceGameMgr>.Instance.SendTurnReq(false);
                    string[] lowArr = { "card1", "normal", "card2", "roll" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_dice", lowArr);
                    break;
                case (int)MButtonEventID.playHighBtn:
                    if (MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.buffItem.count > 0)
                    {
                        SoundMgr.Instance.PlayVoice("threeDice");
                        MonoSingleton<DiceGameMgr>.Instance.SendTurnReq(true);
                        string[] hightArr = { "card1", "luxurious", "card2", "roll" };
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_dice", hightArr);
                    }
                    else {
                        GameCommon.ShowTips("您的道具不足");
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBuyProductIndirection>((c) =>
                        {
                            UIBuyProductIndirection view = c as UIBuyProductIndirection;
                            view.SetData(MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.productInfo);
                        });
                    }
                    break;
                // Both collect buttons do the same thing: hide the result and detail panels, then
                // hand over to OpenRewardWindow.
                case (int)MButtonEventID.btnCollect1:
                    GameObjectEx.SetActiveEx(m_getPanel_GameObject, false);
                    GameObjectEx.SetActiveEx(m_vipDetailPanel_GameObject, false);
                    OpenRewardWindow();
                    break;
                case (int)MButtonEventID.btnCollect2:
                    GameObjectEx.SetActiveEx(m_getPanel_GameObject, false);
                    GameObjectEx.SetActiveEx(m_vipDetailPanel_GameObject, false);
                    OpenRewardWindow();
                    break;
                case (int)MButtonEventID.ticketBtn:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBuyProductIndirection>((c) =>
                    {
                        UIBuyProductIndirection view = c as UIBuyProductIndirection;
                        view.SetData(MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.productInfo);
                    });
                    string[] btnArr = { "card1", "luxurious", "card2", "buy" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_dice", btnArr);
                    break;
            }
        } 

        /// <summary>
        /// Shows the won item in the reward popup and clears DiceGamePlayResult, so a repeated
        /// collect call finds null and does nothing. Clearing isPlaying here allows the close
        /// button to work again.
        /// </summary>
        public void OpenRewardWindow()
        {
            if (MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult != null){
                isPlaying = false;
                List<RewardItem> normalRewardList = new List<RewardItem>();
                normalRewardList.Add(new RewardItem(MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult.reward.itemId, MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult.reward.count, ""));
                // Closing the popup runs ShowHighPanel, which moves Low to Luxury or closes the
                // view after a Luxury roll.
                UIRewardPopupsMgr.Instance.OpenWindowNormal(normalRewardList, () => {
                    ShowHighPanel();
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                });
                // After three seconds the popup closes itself, but only if it is still open and
                // the mode is still Low. If the player closed it earlier, ShowHighPanel has
                // already switched the mode to Luxury, so this check keeps ShowHighPanel from
                // running twice.
                GameCommon.DelayExecute(3f, (obj) => {
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIRewardPopupsView>() && MonoSingleton<DiceGameMgr>.Instance.DiceGameType == DiceGameType.Low){
                        ShowHighPanel();
                        UIRewardPopupsMgr.Instance.CloseWindowNormal();
                    }
                });
                MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult = null;
            }
        }

        /// <summary>
        /// Runs when a roll result arrives. It marks the view as playing, updates the item count
        /// and the three reward labels, hides the used roll button, slides the dice down, and two
        /// seconds later pops the result panel.
        /// </summary>
        private void ShowRewardsDetail() {
            if (MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult != null){
                isPlaying = true;
                m_ticketTxt_Text.text = MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult.buffItem.count.ToString();
                // highCount is the sum of all dice values; only the Low branch uses it, loading a
                // single image named from that sum, so a result of 4 loads bai4.png.
                int highCount = 0;
                if (MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult.diceRes != null){
                    for (int i = 0, length = MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult.diceRes.Length; i < length; i++){
                        highCount += MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult.diceRes[i];
                    }
                }
                long baseReward = MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult.rewardBase;
                m_RewardNumTxt_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(baseReward);
                m_RewardVipNumTxt_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult.rewardVip);
                m_RewardTotalNumTxt_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult.reward.count);
                GameObject showGo = null;
                GameObject touzi_effect = null;
                if (MonoSingleton<DiceGameMgr>.Instance.DiceGameType == DiceGameType.Low) {
                    GameObjectEx.SetActiveEx(m_playLowBtn_GameObject.gameObject, false);
                    showGo = m_touziLow_GameObject;
                    touzi_effect = m_zhishaizi_1_GameObject;
                    UIRuntimeComponents comp = touzi_effect.GetComponent<UIRuntimeComponents>();
                    comp.Reset();
                    GameCommon.LoadImage(comp.CurrentObject() as Image, string.Format("UI/Atlas/UIDiceGameView/bai{0}.png", highCount));
                }else {
                    GameObjectEx.SetActiveEx(m_playHighBtn_GameObject.gameObject, false);
                    showGo = m_touziHigh_GameObject;
                    touzi_effect = m_zhishaizi_3_GameObject;
                    UIRuntimeComponents comp = touzi_effect.GetComponent<UIRuntimeComponents>();
                    // In Luxury mode each die value i loads jin{value}.png into the component's
                    // object i by index. Results {2,5,6} fill objects 0, 1 and 2 with jin2, jin5
                    // and jin6.
                    if (MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult.diceRes != null){
                        for (int i = 0, length = MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult.diceRes.Length; i < length; i++){
                            int count = MonoSingleton<DiceGameMgr>.Instance.DiceGamePlayResult.diceRes[i];
                            GameCommon.LoadImage(comp.Objects[i] as Image, string.Format("UI/Atlas/UIDiceGameView/jin{0}.png", count));
                        }
                    }
                }
                // Slides the dice to 150 units below the bottom edge of the UI layer over 0.3
                // seconds, then shows the dice effect. For a layer 1920 high the target Y is −960
                // − 150 = −1110.
                showGo.transform.DOLocalMoveY(-MonoSingleton<DDZUIMgr>.Instance.GetLayerSize().y / 2 - 150f, 0.3f).onComplete = delegate () {
                    GameObjectEx.SetActiveEx(touzi_effect, true);
                };
                // The result panel appears two seconds after the roll starts and scales from zero
                // to full size with an OutBack ease over 0.2 seconds.
                GameCommon.DelayExecute(2f, (object[] o) => {
                    GameObjectEx.SetActiveEx(m_getPanel_GameObject, true);
                    m_getPanel_GameObject.transform.localScale = Vector3.zero;
                    m_getPanel_GameObject.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack).onComplete = delegate () {
                        m_detailVipScrollView_ScrollRect.horizontalNormalizedPosition = 0;
                        if(MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.vipBonusList.Count > 0 && MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.currentLevel>0) {
                            // Once the panel has grown, the bonus list scrolls toward the current
                            // level, at currentLevel / (level count − 7.7); with 16 levels and
                            // level 4 that is 4 / 8.3 ≈ 0.48. Level 0 or an empty list leaves it
                            // at the start.
                            m_detailVipScrollView_ScrollRect.horizontalNormalizedPosition = MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.currentLevel / (MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.vipBonusList.Count - 7.5f - 0.2f);
                        }
                    };
                });
            }
        }
        /// <summary>
        /// Advances the two-stage flow: after a Low roll it switches the shared mode to Luxury and
        /// shows the high panel; after a Luxury roll it closes the view. The single-die effect is
        /// hidden either way.
        /// </summary>
        private void ShowHighPanel() {
            GameObjectEx.SetActiveEx(m_zhishaizi_1_GameObject, false);
            if (MonoSingleton<DiceGameMgr>.Instance.DiceGameType == DiceGameType.Low)
            {
                MonoSingleton<DiceGameMgr>.Instance.DiceGameType = DiceGameType.Luxury;
                GameObjectEx.SetActiveEx(m_HighPanel_GameObject, true);
            }
            else
            {
                CloseView();
            }
        } 
        /// <summary>
        /// Handles EUIDiceGameRefreshItem by updating the header icon, bonus text and item count,
        /// and moving the row highlight to currentLevel. It also copies that level into
        /// RedPointMgr.PrivilegeLevel, which the detail button later uses to position its scroll
        /// view.
        /// </summary>
        private void refreshItem() {
            GameCommon.LoadImage(m_vipImg_Image, string.Format("UI/Atlas/privilege/vip_icon_{0}.png", MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.currentLevel));
            // Unlike refreshView, this indexes vipBonusList with currentLevel without a range
            // check.
            m_vipTxt_Text.text = string.Format("特权加赠<color=#faec5d>{0}%</color>", MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.vipBonusList[MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.currentLevel]);
            m_ticketTxt_Text.text = MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.buffItem.count.ToString();
            for (int i = 0; i < m_detailContent_RectTransform.childCount; i++){
                // Rows are matched by the child named "ImgHighLight" rather than by component
                // order, so rows without that child are skipped.
                if (m_detailContent_RectTransform.GetChild(i).GetComponent<UIRuntimeComponents>().TryGetComponentByName("ImgHighLight", out Image m_ImgHighLight_Image)){
                    GameObjectEx.SetActiveEx(m_ImgHighLight_Image.gameObject, i == MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.currentLevel);
                }
            }
            MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel = MonoSingleton<DiceGameMgr>.Instance.DiceGameResult.currentLevel;
        }
        /// <summary>
        /// Only records an analytics event when the purchase window closes; the view's state is
        /// left unchanged.
        /// </summary>
        private void buyProductClose() {
            string[] btnArr = { "card1", "luxurious", "card2", "close" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_dice", btnArr);
        }

        /// <summary>
        /// Closes this window, raises EUIBuyBonusWelcomeRefreshData for other views, and tracks the
        /// close with the current mode. The mode string stays empty when the mode is neither Low
        /// nor Luxury.
        /// </summary>
        public void CloseView() {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDiceGameView>();
            EventCenter.Instance.SendEvent(EventEnumDefine.EUIBuyBonusWelcomeRefreshData);
            string DiceGameTypeStr = "";
            if (MonoSingleton<DiceGameMgr>.Instance.DiceGameType == DiceGameType.Low) {
                DiceGameTypeStr = "normal";
            }
            else if (MonoSingleton<DiceGameMgr>.Instance.DiceGameType == DiceGameType.Luxury) {
                DiceGameTypeStr = "luxurious";
            }
            string[] btnArr = { "card1", DiceGameTypeStr, "card2", "close" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_dice", btnArr);
        }

    }
}
