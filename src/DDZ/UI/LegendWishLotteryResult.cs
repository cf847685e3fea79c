/*
 * Two lottery result windows built on UIBaseView: one shows the rewards of a single wish, the
 * other shows the rewards of a ten-wish draw split across a top and a bottom row. Each window
 * caches its widgets from UIRuntimeComponents in a fixed order and wires every MButton to one
 * click dispatcher in Awake. It unwires them in OnDestroy and refreshes the diamond and ticket
 * counters whenever event 1100 or the activity-coin update event fires. InitViewByData stores the
 * reward data, writes the draw-count labels, then UpdateReward paints one child slot per reward.
 * Rewards carrying a non-empty transform are queued and repainted as their transformed item by a
 * delayed TransformRewards call. The buttons close the window (first showing any accumulated
 * rewards), draw again, open the in-game store on its diamond tab, or open LegendWishBuy.
 */
using LitJson;
using Newtonsoft.Json;
using QFramework;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    /// <summary>
    /// Result window for a single wish. A repeat draw from here consumes one held coin item, and a
    /// shortfall opens LegendWishBuy with usePropCount set to 1.
    /// </summary>
    public class LegendWishLotteryRewardOne : UIBaseView
    {
        /// <summary>
        /// These values are compared against MButton.eventID in OnButtonClick, so they must equal
        /// the eventID set on each button of this window's prefab. The ten-draw window numbers the
        /// same names differently.
        /// </summary>
        private enum MButtonEventID
        {
            btn_queding = 1,
            btn_tanbao = 2,
            btn_diamond = 3,
            btn_legendWish = 4,
        }
        /// <summary>
        /// The public widget fields below are filled by InitUi in declaration order from this
        /// object's UIRuntimeComponents, not by inspector assignment.
        /// </summary>
        public RectTransform m_top_RectTransform;
        public GameObject m_topCoins_GameObject;
        public Text m_txtDiamond_Text;
        public Text m_txtLegendWish_Text;
        public GameObject m_btnGObj_GameObject;
        public Text m_TextDes_Text;
        public Text m_TextCount_Text;
        /// <summary>
        /// Set by InitViewByData or UpdateView. A null value or an empty reward list makes InitView
        /// and UpdateReward return without drawing.
        /// </summary>
        private LegendWishLotteryRewardData _showData;
        /// <summary>
        /// RegisterButton replaces this with whatever run.ButtonList returns. AddButtonListener's
        /// Contains check keeps a button from being listed twice.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Parallel to needTransformDataList: entry i here is the slot object that shows reward i
        /// of that list. UpdateReward clears and fills both, and TransformRewards reads them.
        /// </summary>
        private List<GameObject> needTransformObjList = new List<GameObject>();
        private List<LegendWishLotteryReward> needTransformDataList = new List<LegendWishLotteryReward>();

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// UIRuntimeComponents hands out its cached objects one at a time: Reset rewinds to the
        /// first, and each CurrentObject returns the next. The assignment order must match the
        /// order in which objects are registered on the component, or the as casts produce null for
        /// mismatched types.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uIRuntimeComponents.Reset();
            m_top_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;//缓存变量
            m_topCoins_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;//缓存变量
            m_txtDiamond_Text = uIRuntimeComponents.CurrentObject() as Text;//缓存变量
            m_txtLegendWish_Text = uIRuntimeComponents.CurrentObject() as Text;//缓存变量
            m_btnGObj_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;//缓存变量
            m_TextDes_Text = uIRuntimeComponents.CurrentObject() as Text;//缓存变量
            m_TextCount_Text = uIRuntimeComponents.CurrentObject() as Text;//缓存变量
        }

        /// <summary>
        /// Called from Awake, so every button is wired before any data arrives. Each button passes
        /// through AddButtonListener, which replaces whatever listeners it already had with
        /// OnButtonClick.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents run = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = run.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        /// <summary>
        /// The loop walks backwards because RemoveButtonListener removes each button from
        /// ButtonList while the loop is running. Counting down keeps the indices not yet visited
        /// valid. Clear and TrimExcess then empty the list and drop its spare capacity.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Existing listeners are removed before OnButtonClick is added, so calling this again for
        /// the same button does not stack a second handler.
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
                mButton.AddListener(OnButtonClick);//设置新的监听
            }
        }

        /// <summary>
        /// Clears the button's onClick event and drops it from ButtonList. Passing null does
        /// nothing.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();//移除所有监听
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// The base Awake runs first, then the buttons are wired once for the lifetime of this
        /// object. OnDestroy undoes this.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
        }
        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        protected override void OnEnable()
        {
            base.OnEnable();
          
        }

        protected override void OnDisable()
        {
            base.OnDisable();

        }

        /// <summary>
        /// Unwires and forgets every button registered in Awake after the base teardown.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        /// <summary>
        /// Both events route to UpdateUserDataInfo, so either one refreshes the diamond and ticket
        /// labels. OnRemoveListener must unregister the same two pairs.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
            EventCenter.Instance.Register(UIEventType.UI_JIJIACHOUJIANG_HUODONGBI_UPDATE, UpdateUserDataInfo);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_JIJIACHOUJIANG_HUODONGBI_UPDATE, UpdateUserDataInfo);
        }

        public void SetView()
        {

        }

        /// <summary>
        /// Central dispatcher for all buttons of this window. Nothing happens for a null button or
        /// when HasBeenClicked reports true. An eventID not in MButtonEventID falls through to the
        /// empty default.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_queding:
                    OnClickSure();
                    break;
                case (int)MButtonEventID.btn_tanbao:
                    OnClickUseProp();
                    break;
                case (int)MButtonEventID.btn_diamond:
                    // The callback receives the opened store view. It sends event 1100, which this
                    // window and others listen to for a counter refresh, then asks the store to
                    // show its "diamond" tab first.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                    {
                        EventCenter.Instance.SendEvent(1100);                     
                        EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "diamond");
                    });
                    break;
                case (int)MButtonEventID.btn_legendWish:
                    OnClickLegendWishTicket();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// If the manager holds accumulated rewards, they are shown in the normal reward popup. The
        /// popup's close callback also clears the list, so the same rewards are not shown twice.
        /// This window closes right after opening the popup and does not wait for it.
        /// </summary>
        private void OnClickSure()
        {
            if (MonoSingleton<LegendWishMgr>.Instance.allLotteryRewards.Count > 0)
            {
                UIRewardPopupsMgr.Instance.OpenWindowNormal(MonoSingleton<LegendWishMgr>.Instance.allLotteryRewards, () =>
                {
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                    MonoSingleton<LegendWishMgr>.Instance.allLotteryRewards.Clear();
                });
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<LegendWishLotteryRewardOne>();
        }

        /// <summary>
        /// A repeat single draw needs at least one held coin item. For example, coinItemCount 0
        /// opens LegendWishBuy with usePropCount 1, unless that window is already active, while
        /// coinItemCount 3 sends SendReqLottery(1). Nothing happens while the manager has no info
        /// result.
        /// </summary>
        private void OnClickUseProp()
        {
            LegendWishInfoResult curLegendWishInfo = MonoSingleton<LegendWishMgr>.Instance.legendWishInfoResult;
            if (curLegendWishInfo == null)
                return;
            if (curLegendWishInfo.coinItemCount < 1)//毗卢符持有量不够
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishBuy>())
                {
                    MonoSingleton<LegendWishMgr>.Instance.usePropCount = 1;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<LegendWishBuy>();
                }
            }
            else
            {
                MonoSingleton<LegendWishMgr>.Instance.SendReqLottery(1);
            }
        }

        /// <summary>
        /// Opens the purchase window for one draw whatever the current holdings, and skips the call
        /// if it is already open so a second copy is not requested.
        /// </summary>
        private void OnClickLegendWishTicket()
        {
            GameCommon.ColorDebug($"devuser say btn_legendWish", null);
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishBuy>())
            {
                MonoSingleton<LegendWishMgr>.Instance.usePropCount = 1;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<LegendWishBuy>();
            }
        }

        /// <summary>
        /// Diamonds come from UserData and are formatted by ConvertLongNum2DisplayStrNew. The
        /// ticket label shows "0" until the manager has an info result, then shows its
        /// coinItemCount in the same format.
        /// </summary>
        public void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.diamond);//钻石数量
            LegendWishInfoResult legendWishInfoResult = MonoSingleton<LegendWishMgr>.Instance.legendWishInfoResult;
            if (legendWishInfoResult == null)
            {
                m_txtLegendWish_Text.text = "0";
            }
            else
            {
                m_txtLegendWish_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(legendWishInfoResult.coinItemCount);
            }
        }
        /// <summary>
        /// The as cast leaves _showData null when viewData is another type, and InitView then
        /// returns without touching any widget.
        /// </summary>
        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            _showData = viewData as LegendWishLotteryRewardData;
            InitView();
        }
        /// <summary>
        /// With no rewards the labels keep whatever they showed before. Otherwise both labels get
        /// _showData.count: for count 1, the description uses the format string with 1 and the
        /// count label shows "1". The counters and reward slots are refreshed after that.
        /// </summary>
        public void InitView()
        {
            if (_showData == null || _showData.rewards == null || _showData.rewards.Count < 1)
            {
                return;
            }
            m_TextDes_Text.text = string.Format("许愿{0}次",_showData.count);
            m_TextCount_Text.text =string.Format("{0}",_showData.count);
            UpdateUserDataInfo();
            UpdateReward();
        }
        /// <summary>
        /// Unlike InitView, this replaces only the reward slots. The draw-count labels and currency
        /// counters are left as they were.
        /// </summary>
        public void UpdateView(LegendWishLotteryRewardData showData)
        {
            _showData = showData;
            UpdateReward();
        }
        /// <summary>
        /// Both queues are cleared before the empty check, so a new call, even with no rewards,
        /// stops an earlier scheduled transform from repainting stale slots. Reward i is painted
        /// into child i of m_top_RectTransform.
        /// </summary>
        public void UpdateReward()
        {
            needTransformDataList.Clear();
            needTransformObjList.Clear();
            if (_showData == null || _showData.rewards == null || _showData.rewards.Count < 1)
            {
                return;
            }
            for (int i = 0; i < _showData.rewards.Count; i++)
            {
                LegendWishLotteryReward legendWishLotteryReward = _showData.rewards[i];
                // A reward counts as transformable only when it has a transform object whose
                // itemId is non-empty.
                bool isCallBackTransform = (legendWishLotteryReward.transform != null && !string.IsNullOrEmpty(legendWishLotteryReward.transform.itemId));
                UIRuntimeComponents run = null;
                GameObject obj = null;
                if (i < m_top_RectTransform.childCount)
                {
                    obj = m_top_RectTransform.GetChild(i).gameObject;
                }

                // The slot is queued together with its reward, at the same position in each list,
                // so TransformRewards can pair them by index.
                if (isCallBackTransform)//需要转化，则要把进行转化的对象放这里
                {
                    GameCommon.ColorDebug($"devuser say legendWish 添加数据", null);
                    needTransformObjList.Add(obj);
                    needTransformDataList.Add(legendWishLotteryReward);
                }

                // Each slot is switched off and back on before it is filled, the same sequence
                // TransformRewards uses when repainting.
                GameObjectEx.SetActiveEx(obj, false);
                GameObjectEx.SetActiveEx(obj, true); 
                run = obj.GetComponent<UIRuntimeComponents>();
                if (run != null)
                {
                    // Slot widgets are read in the fixed order background, icon, count, name,
                    // flag. A slot without UIRuntimeComponents is activated but left unpainted.
                    run.Reset();
                    Image imgBg = run.CurrentObject() as Image;
                    Image imgIcon = run.CurrentObject() as Image;
                    Text txt_Count = run.CurrentObject() as Text;
                    Text txt_Name = run.CurrentObject() as Text;
                    GameObject obj_Flag = run.CurrentObject() as GameObject;

                    // Looks up the "item" config with the key path itemId then "noUnitName". When
                    // the lookup fails the name label is not written and keeps its previous text.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string itemName, new string[] { legendWishLotteryReward.itemId, "noUnitName" }))
                    {
                        txt_Name.text = itemName;
                    }

                    // The icon path comes from the same "item" config under "imagePath". A failed
                    // lookup leaves the icon image as it was.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string icon, new string[] { legendWishLotteryReward.itemId, "imagePath" }))
                    {
                        GameCommon.LoadImage(imgIcon, icon);
                    }

                    // Background and count text are both derived from the item id plus the awarded
                    // count. The slot first shows the original reward even if it will be
                    // transformed.
                    GameCommon.LoadItemQualityBgByItemId(imgBg, legendWishLotteryReward.itemId, legendWishLotteryReward.count);
                    GameCommon.SetItemCountByItemId(txt_Count, legendWishLotteryReward.itemId, legendWishLotteryReward.count);
                    GameObjectEx.SetActiveEx(obj_Flag, false);//暂时先把旗子显示隐藏掉
                }
            }

            // The two queues are always appended together, so this passes exactly when at least
            // one reward was queued.
            if (needTransformDataList.Count > 0 && needTransformObjList.Count > 0 && needTransformDataList.Count == needTransformObjList.Count)
            {
                GameCommon.ColorDebug($"devuser say legendWish 执行转换奖励", null);
                // The callback reads the queue fields when it runs, not when it is scheduled. If
                // UpdateReward runs again before it fires, the newer queues are the ones
                // repainted.
                GameCommon.DelayCallBack(1, TransformRewards);
            }
        }

        /// <summary>
        /// Repaints each queued slot with transform.itemId and transform.count instead of the
        /// original reward. It uses the same widget order and config lookups as UpdateReward.
        /// </summary>
        public void TransformRewards()
        {
            for (int i = 0; i < needTransformDataList.Count; i++)
            {
                LegendWishLotteryReward legendWishLotteryReward = needTransformDataList[i];
                GameObject obj = needTransformObjList[i];
                GameObjectEx.SetActiveEx(obj, false);
                GameObjectEx.SetActiveEx(obj, true);
                UIRuntimeComponents run = obj.GetComponent<UIRuntimeComponents>();
                if (run != null)
                {
                    run.Reset();
                    Image imgBg = run.CurrentObject() as Image;
                    Image imgIcon = run.CurrentObject() as Image;
                    Text txt_Count = run.CurrentObject() as Text;
                    Text txt_Name = run.CurrentObject() as Text;
                    GameObject obj_Flag = run.CurrentObject() as GameObject;

                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string itemName, new string[] { legendWishLotteryReward.transform.itemId, "noUnitName" }))
                    {
                        txt_Name.text = itemName;
                    }

                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string icon, new string[] { legendWishLotteryReward.transform.itemId, "imagePath" }))
                    {
                        GameCommon.LoadImage(imgIcon, icon);
                    }

                    GameCommon.LoadItemQualityBgByItemId(imgBg, legendWishLotteryReward.transform.itemId, legendWishLotteryReward.transform.count);
                    GameCommon.SetItemCountByItemId(txt_Count, legendWishLotteryReward.transform.itemId, legendWishLotteryReward.transform.count);
                    GameObjectEx.SetActiveEx(obj_Flag, false);//暂时先把旗子显示隐藏掉
                }
            }
        }
    }


    /// <summary>
    /// Result window for a ten-wish draw. Rewards fill the top row first and then the bottom row,
    /// and a repeat draw here needs ten held coin items.
    /// </summary>
    public class LegendWishLotteryRewardTen : UIBaseView
    {
        /// <summary>
        /// The numbering differs from the single-draw window, so this prefab's button eventIDs must
        /// follow this enum and not that one.
        /// </summary>
        private enum MButtonEventID
        {
            btn_diamond = 1,
            btn_legendWish = 2,
            btn_queding = 3,
            btn_tanbao = 4,
        }
        public RectTransform m_top_RectTransform;
        public RectTransform m_bottom_RectTransform;
        public GameObject m_topCoins_GameObject;
        public Text m_txtDiamond_Text;
        public GameObject m_btnGObj_GameObject;
        public Text m_TextDes_Text;
        public Text m_TextCount_Text;
        public Text m_txtLegendWish_Text;
        private LegendWishLotteryRewardData _showData;
        private List<MButton> ButtonList = new List<MButton>();
        private List<GameObject> needTransformObjList = new List<GameObject>();
        private List<LegendWishLotteryReward> needTransformDataList = new List<LegendWishLotteryReward>();

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// The registration order differs from the single-draw window: the bottom row is second and
        /// the ticket label is last. The component on this prefab must register its objects in
        /// exactly this order.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uIRuntimeComponents.Reset();
            m_top_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;//缓存变量
            m_bottom_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;//缓存变量
            m_topCoins_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;//缓存变量
            m_txtDiamond_Text = uIRuntimeComponents.CurrentObject() as Text;//缓存变量
            m_btnGObj_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;//缓存变量
            m_TextDes_Text = uIRuntimeComponents.CurrentObject() as Text;//缓存变量
            m_TextCount_Text = uIRuntimeComponents.CurrentObject() as Text;//缓存变量
            m_txtLegendWish_Text = uIRuntimeComponents.CurrentObject() as Text;//缓存变量
        }

        /// <summary>
        /// Same wiring as the single-draw window: the component's button list is taken over and
        /// each button gets OnButtonClick as its only listener.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents run = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = run.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        /// <summary>
        /// Counts down for the same reason as the single-draw version: RemoveButtonListener shrinks
        /// ButtonList during the loop.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);//设置新的监听
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();//移除所有监听
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
        }
        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        protected override void OnEnable()
        {
            base.OnEnable();
          
        }

        protected override void OnDisable()
        {
            base.OnDisable();

        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        /// <summary>
        /// Registers the same two refresh events as the single-draw window.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
            EventCenter.Instance.Register(UIEventType.UI_JIJIACHOUJIANG_HUODONGBI_UPDATE, UpdateUserDataInfo);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_JIJIACHOUJIANG_HUODONGBI_UPDATE, UpdateUserDataInfo);
        }

        public void SetView()
        {

        }

        /// <summary>
        /// Dispatches on this window's own MButtonEventID values. The diamond case opens the store
        /// exactly as the single-draw window does.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_queding:
                    OnClickSure();
                    break;
                case (int)MButtonEventID.btn_tanbao:
                    OnClickUseProp();
                    break;
                case (int)MButtonEventID.btn_diamond:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                    {
                        EventCenter.Instance.SendEvent(1100);
                        EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "diamond");
                    });
                    break;
                case (int)MButtonEventID.btn_legendWish:
                    OnClickLegendWishTicket();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows the accumulated manager rewards, if any, and then closes this ten-draw window
        /// specifically.
        /// </summary>
        private void OnClickSure()
        {
            if (MonoSingleton<LegendWishMgr>.Instance.allLotteryRewards.Count > 0)
            {
                UIRewardPopupsMgr.Instance.OpenWindowNormal(MonoSingleton<LegendWishMgr>.Instance.allLotteryRewards, () =>
                {
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                    MonoSingleton<LegendWishMgr>.Instance.allLotteryRewards.Clear();
                });
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<LegendWishLotteryRewardTen>();
        }

        /// <summary>
        /// For example, coinItemCount 7 opens LegendWishBuy with usePropCount 10, unless that
        /// window is already open, while 12 sends SendReqLottery(10). Nothing happens without an
        /// info result.
        /// </summary>
        private void OnClickUseProp()
        {
            LegendWishInfoResult curLegendWishInfo = MonoSingleton<LegendWishMgr>.Instance.legendWishInfoResult;
            if (curLegendWishInfo == null)
                return;

            if (curLegendWishInfo.coinItemCount < 10)//幻有灵石，或毗卢符持有量不够
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishBuy>())
                {
                    MonoSingleton<LegendWishMgr>.Instance.usePropCount = 10;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<LegendWishBuy>();
                }
            }
            else
            {
                MonoSingleton<LegendWishMgr>.Instance.SendReqLottery(10);
            }
        }

        /// <summary>
        /// Same as the single-draw window: opens LegendWishBuy with usePropCount 1 when it is not
        /// already active.
        /// </summary>
        private void OnClickLegendWishTicket()
        {
            GameCommon.ColorDebug($"devuser say btn_legendWish", null);
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishBuy>())
            {
                MonoSingleton<LegendWishMgr>.Instance.usePropCount = 1;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<LegendWishBuy>();
            }
        }

        /// <summary>
        /// Shares the counter logic of the single-draw window: diamonds from UserData, and tickets
        /// from the manager or "0" when there is no info result.
        /// </summary>
        public void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.diamond);//钻石数量
            LegendWishInfoResult legendWishInfoResult = MonoSingleton<LegendWishMgr>.Instance.legendWishInfoResult;
            if (legendWishInfoResult == null)
            {
                m_txtLegendWish_Text.text = "0";
            }
            else
            {
                m_txtLegendWish_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(legendWishInfoResult.coinItemCount);
            }
        }
        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            _showData = viewData as LegendWishLotteryRewardData;
            InitView();
        }
        /// <summary>
        /// Fills the description and count labels from _showData.count. A null or empty reward list
        /// leaves every widget unchanged.
        /// </summary>
        public void InitView()
        {
            if (_showData == null || _showData.rewards == null || _showData.rewards.Count < 1)
            {
                return;
            }
            m_TextDes_Text.text = string.Format("许愿{0}次", _showData.count);
            m_TextCount_Text.text = string.Format("{0}", _showData.count);
            UpdateUserDataInfo();
            UpdateReward();
        }
        /// <summary>
        /// Swaps in new data and repaints only the reward slots.
        /// </summary>
        public void UpdateView(LegendWishLotteryRewardData showData)
        {
            _showData = showData;
            UpdateReward();
        }
        /// <summary>
        /// Clears the transform queues first, then lays each reward into the next free slot across
        /// both rows before scheduling any transform.
        /// </summary>
        public void UpdateReward()
        {
            needTransformDataList.Clear();
            needTransformObjList.Clear();
            if (_showData == null || _showData.rewards == null || _showData.rewards.Count < 1)
            {
                return;
            }
            for (int i = 0; i < _showData.rewards.Count; i++)
            {
                LegendWishLotteryReward legendWishLotteryReward = _showData.rewards[i];
                bool isCallBackTransform = (legendWishLotteryReward.transform != null && 
                    !string.IsNullOrEmpty(legendWishLotteryReward.transform.itemId));
                UIRuntimeComponents run = null;
                GameObject obj = null;
                // Indices run through the top row and then continue in the bottom row. With 5 top
                // and 5 bottom children, reward 3 goes to top child 3 and reward 7 goes to bottom
                // child 7 − 5 = 2.
                if (i < m_top_RectTransform.childCount)
                {
                    obj = m_top_RectTransform.GetChild(i).gameObject;
                }
                else if (i < m_bottom_RectTransform.childCount + m_top_RectTransform.childCount)
                {
                    obj = m_bottom_RectTransform.GetChild(i - m_top_RectTransform.childCount).gameObject;
                }

                // Queues the slot and its reward at matching positions for the delayed repaint.
                if (isCallBackTransform)//需要转化，则要把进行转化的对象放这里
                {
                    GameCommon.ColorDebug($"devuser say legendWish 添加数据", null);
                    needTransformObjList.Add(obj);
                    needTransformDataList.Add(legendWishLotteryReward);
                }

                // The off-then-on toggle matches the sequence TransformRewards applies before
                // repainting.
                GameObjectEx.SetActiveEx(obj, false);
                GameObjectEx.SetActiveEx(obj, true);
                run = obj.GetComponent<UIRuntimeComponents>();
                if (run != null)
                {
                    // Widget order within a slot is background, icon, count, name, flag. This must
                    // match each slot's component registration.
                    run.Reset();
                    Image imgBg = run.CurrentObject() as Image;
                    Image imgIcon = run.CurrentObject() as Image;
                    Text txt_Count = run.CurrentObject() as Text;
                    Text txt_Name = run.CurrentObject() as Text;
                    GameObject obj_Flag = run.CurrentObject() as GameObject;

                    // The name comes from the "item" config at itemId then "noUnitName". If the
                    // lookup fails, the label keeps its old text.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string itemName, 
                        new string[] { legendWishLotteryReward.itemId, "noUnitName" }))
                    {
                        txt_Name.text = itemName;
                    }

                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string icon, 
                        new string[] { legendWishLotteryReward.itemId, "imagePath" }))
                    {
                        GameCommon.LoadImage(imgIcon, icon);
                    }

                    // The quality background and count text use the original reward's item id and
                    // count until any transform runs.
                    GameCommon.LoadItemQualityBgByItemId(imgBg, legendWishLotteryReward.itemId, 
                        legendWishLotteryReward.count);
                    GameCommon.SetItemCountByItemId(txt_Count, legendWishLotteryReward.itemId, 
                        legendWishLotteryReward.count);
                    GameObjectEx.SetActiveEx(obj_Flag, false);//暂时先把旗子显示隐藏掉
                }
            }

            // The lists are filled in step, so the condition reduces to at least one queued
            // reward.
            if (needTransformDataList.Count > 0 && needTransformObjList.Count > 0 && 
                needTransformDataList.Count == needTransformObjList.Count)
            {
                GameCommon.ColorDebug($"devuser say legendWish 执行转换奖励", null);
                GameCommon.DelayCallBack(1, TransformRewards);
            }
        }

        /// <summary>
        /// Repaints every queued slot from its paired reward's transform data, matching entry i of
        /// each list.
        /// </summary>
        public void TransformRewards()
        {
            for (int i = 0; i < needTransformDataList.Count; i++)
            {
                LegendWishLotteryReward legendWishLotteryReward = needTransformDataList[i];
                GameObject obj = needTransformObjList[i];
                GameObjectEx.SetActiveEx(obj, false);
                GameObjectEx.SetActiveEx(obj, true);
                UIRuntimeComponents run = obj.GetComponent<UIRuntimeComponents>();
                if (run != null)
                {
                    run.Reset();
                    Image imgBg = run.CurrentObject() as Image;
                    Image imgIcon = run.CurrentObject() as Image;
                    Text txt_Count = run.CurrentObject() as Text;
                    Text txt_Name = run.CurrentObject() as Text;
                    GameObject obj_Flag = run.CurrentObject() as GameObject;

                    // Name and icon lookups use the transformed item id, so the slot now shows the
                    // item the reward turned into.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string itemName, 
                        new string[] { legendWishLotteryReward.transform.itemId, "noUnitName" }))
                    {
                        txt_Name.text = itemName;
                    }

                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string icon, 
                        new string[] { legendWishLotteryReward.transform.itemId, "imagePath" }))
                    {
                        GameCommon.LoadImage(imgIcon, icon);
                    }

                    // Background and count text switch to transform.count, which can differ from
                    // the count originally shown.
                    GameCommon.LoadItemQualityBgByItemId(imgBg, legendWishLotteryReward.transform.itemId, 
                        legendWishLotteryReward.transform.count);
                    GameCommon.SetItemCountByItemId(txt_Count, legendWishLotteryReward.transform.itemId, 
                        legendWishLotteryReward.transform.count);
                    GameObjectEx.SetActiveEx(obj_Flag, false);//暂时先把旗子显示隐藏掉
                }
            }
        }
    }
}
