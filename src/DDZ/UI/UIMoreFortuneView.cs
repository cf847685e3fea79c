/*
 * Runs the lucky-fortune hall panel: it binds its widgets, pulses a row of light images, and fills
 * every widget from the cached moreFortuneInfoResult in UIMoreFortuneMgr plus UserData and
 * RedPointMgr. Awake starts the light tweens, draws the panel through InitView, and then routes
 * the clicks of the component's MButtons into OnButtonClick. While the view is enabled it listens
 * on EventCenter: the dice-data event redraws from the cache, the info, reward and open-chest
 * responses only send a fresh info request, and chip changes update the one chip label. The
 * forced-guide event is sent with the panel's key in Awake and with the hall key in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QFramework;
using EvmeTia;

namespace DDZ.UI
{
    public class UIMoreFortuneView : UIBaseView
    {
        /// <summary>
        /// The public widget fields are assigned by InitUi in the order they are declared here,
        /// which is the order the component returns them.
        /// </summary>
        public RectTransform m_fortune_RectTransform;
        public GameObject m_fortuneItem_GameObject;
        public GameObject m_turntableGameTimesRoot_GameObject;
        public Text m_turntableGameTimes_Text;
        public GameObject m_turntableGameMaskBtn_GameObject;
        public GameObject m_diceGameTimesRoot_GameObject;
        public Text m_diceGameTimes_Text;
        public GameObject m_diceGameMaskBtn_GameObject;
        public Text m_additionTxt_Text;
        public GameObject m_tipPanel_GameObject;
        public Text m_tipDesc_Text;
        public Image m_accelerateItemIcon_Image;
        public Text m_accelerateItemNumTxt_Text;
        public UIRuntimeComponents m_Light_UIRuntimeComponents;
        public Image m_vipImg_Image;
        public Text m_vipTxt_Text;
        public GameObject m_vipDetailPanel_GameObject;
        public ScrollRect m_vipDetailScrollView_ScrollRect;
        public RectTransform m_vipDetailContent_RectTransform;
        public GameObject m_vipLevelItem_GameObject;
        public Image m_diceItemIcon_Image;
        public Text m_diceItemNumTxt_Text;
        public Image m_turntableItemIcon_Image;
        public Text m_turntableItemNumTxt_Text;
        public Image m_chipItemIcon_Image;
        public Text m_chipItemNumTxt_Text;

        /// <summary>
        /// After RegisterButton this field points at the very list owned by the
        /// UIRuntimeComponents, so Add, Remove and Clear here change that component's list as well.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Rebuilt by every RefreshView; holds the UIMoreFortuneItem for each module, in module
        /// order.
        /// </summary>
        List<UIMoreFortuneItem> moreFortuneItemList = new List<UIMoreFortuneItem>();

        #region 初始化面板及回调事件

        public override void initView()
        {
            base.initView();
            
            InitUi();
        }
        
        /// <summary>
        /// After Reset, each CurrentObject call yields the next stored object, so these assignments
        /// must keep the exact order of the component's object list. Inserting or moving one line
        /// shifts every later field, and the as cast leaves a field null when the type doesn't
        /// match.
        /// </summary>
        public void InitUi()
        {
            var Runtime_UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            //初始化控件
            Runtime_UIRuntimeComponents.Reset();
            m_fortune_RectTransform = Runtime_UIRuntimeComponents.CurrentObject() as RectTransform;
            m_fortuneItem_GameObject = Runtime_UIRuntimeComponents.CurrentObject() as GameObject;
            m_turntableGameTimesRoot_GameObject = Runtime_UIRuntimeComponents.CurrentObject() as GameObject;
            m_turntableGameTimes_Text = Runtime_UIRuntimeComponents.CurrentObject() as Text;
            m_turntableGameMaskBtn_GameObject = Runtime_UIRuntimeComponents.CurrentObject() as GameObject;
            m_diceGameTimesRoot_GameObject = Runtime_UIRuntimeComponents.CurrentObject() as GameObject;
            m_diceGameTimes_Text = Runtime_UIRuntimeComponents.CurrentObject() as Text;
            m_diceGameMaskBtn_GameObject = Runtime_UIRuntimeComponents.CurrentObject() as GameObject;
            m_additionTxt_Text = Runtime_UIRuntimeComponents.CurrentObject() as Text;
            m_tipPanel_GameObject = Runtime_UIRuntimeComponents.CurrentObject() as GameObject;
            m_tipDesc_Text = Runtime_UIRuntimeComponents.CurrentObject() as Text;
            m_accelerateItemIcon_Image = Runtime_UIRuntimeComponents.CurrentObject() as Image;
            m_accelerateItemNumTxt_Text = Runtime_UIRuntimeComponents.CurrentObject() as Text;
            m_Light_UIRuntimeComponents = Runtime_UIRuntimeComponents.CurrentObject() as UIRuntimeComponents;
            m_vipImg_Image = Runtime_UIRuntimeComponents.CurrentObject() as Image;
            m_vipTxt_Text = Runtime_UIRuntimeComponents.CurrentObject() as Text;
            m_vipDetailPanel_GameObject = Runtime_UIRuntimeComponents.CurrentObject() as GameObject;
            m_vipDetailScrollView_ScrollRect = Runtime_UIRuntimeComponents.CurrentObject() as ScrollRect;
            m_vipDetailContent_RectTransform = Runtime_UIRuntimeComponents.CurrentObject() as RectTransform;
            m_vipLevelItem_GameObject = Runtime_UIRuntimeComponents.CurrentObject() as GameObject;
            m_diceItemIcon_Image = Runtime_UIRuntimeComponents.CurrentObject() as Image;
            m_diceItemNumTxt_Text = Runtime_UIRuntimeComponents.CurrentObject() as Text;
            m_turntableItemIcon_Image = Runtime_UIRuntimeComponents.CurrentObject() as Image;
            m_turntableItemNumTxt_Text = Runtime_UIRuntimeComponents.CurrentObject() as Text;
            m_chipItemIcon_Image = Runtime_UIRuntimeComponents.CurrentObject() as Image;
            m_chipItemNumTxt_Text = Runtime_UIRuntimeComponents.CurrentObject() as Text;
        }
        
        // 注册按钮回调
        private void RegisterButton()
        {
            var Runtime_UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = Runtime_UIRuntimeComponents.ButtonList;
            // Every button taken from the list is already in it, so the Contains check in
            // AddButtonListener skips the add and the list doesn't grow while it is walked.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener( mButton );
            }
        }

        // 反注册按钮回调
        private void UnRegisterButton()
        {
            // Walking from the end keeps the remaining indexes valid while RemoveButtonListener
            // takes each button out of the list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener( mButton );
            }
            // Clear drops any null entries the loop skipped; because the list is shared, the
            // component's button list ends up empty too.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
      
        /// <summary>
        /// A null button is ignored and a button is listed only once; clearing its listeners first
        /// means repeated calls still leave exactly one OnButtonClick handler.
        /// </summary>
        public void AddButtonListener(  MButton mButton )
        {
            if (mButton != null)
            {
                if ( !ButtonList.Contains( mButton ) )
                {
                    ButtonList.Add( mButton );
                }
                mButton.RemoveAllListeners();
                mButton.AddListener( OnButtonClick );
            }
        }
        
        /// <summary>
        /// RemoveAllListeners on onClick removes every listener on that event, not only
        /// OnButtonClick.
        /// </summary>
        public void RemoveButtonListener( MButton  mButton )
        {
            if ( mButton != null )
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove( mButton );
            }
        }
        #endregion
        
        /// <summary>
        /// The guide event goes out before base.Awake; the panel is drawn before buttons are wired,
        /// so no click reaches OnButtonClick before the first refresh.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(EventEnum.ForcedGuide, "hall_haoyunlianlian");
            base.Awake();
            
            // InitView reads m_Light_UIRuntimeComponents and the other widget fields, so they must
            // already be assigned at this point.
            InitView();
            RegisterButton();
        }

        #region 事件监听

        
        /// <summary>
        /// Every Register here has a matching Unregister with the same handler in
        /// UnRegisterEventHandler; add or remove them in pairs so no handler outlives the view.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventEnum.DiceGameDataRsp, RefreshView);
            EventCenter.Instance.Register(EventEnum.MoreFortuneAfterGameTags, SetTipInfo);
            // These three responses don't redraw directly; toRefreshView only asks the manager for
            // new info.
            EventCenter.Instance.Register(EventEnum.MoreFortuneInfoRsp, toRefreshView);
            EventCenter.Instance.Register(EventEnum.MoreFortuneRewardRsp, toRefreshView);
            EventCenter.Instance.Register(EventEnum.MoreFortuneOpenChestRsp, toRefreshView);
            EventCenter.Instance.Register(EventEnum.ChipChange, UpdateChip);
        }
        
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventEnum.DiceGameDataRsp, RefreshView);
            EventCenter.Instance.Unregister(EventEnum.MoreFortuneAfterGameTags, SetTipInfo);
            EventCenter.Instance.Unregister(EventEnum.MoreFortuneInfoRsp, toRefreshView);
            EventCenter.Instance.Unregister(EventEnum.MoreFortuneRewardRsp, toRefreshView);
            EventCenter.Instance.Unregister(EventEnum.MoreFortuneOpenChestRsp, toRefreshView);
            EventCenter.Instance.Unregister(EventEnum.ChipChange, UpdateChip);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            
            RegisterEventHandler();
        }

        /// <summary>
        /// Unity calls OnDisable before OnDestroy when an enabled object is destroyed, so event
        /// handlers are gone before UnRegisterButton runs.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            
            UnRegisterEventHandler();
        }
        
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(EventEnum.ForcedGuide, "hall");
            
            base.OnDestroy();
            
            UnRegisterButton();
        }
        #endregion

        public void InitView()
        {
            // Even-indexed lights start fading at once and odd ones after a one-second delay, so
            // neighbours pulse out of phase: with four lights, 0 and 2 fade now while 1 and 3
            // wait. Each entry in Objects must be an Image.
            for (int i = 0, count = m_Light_UIRuntimeComponents.Objects.Length; i < count; i++)
            {
                Image image = m_Light_UIRuntimeComponents.Objects[i] as Image;
                if (i % 2 == 0)
                {
                    image.DOFade(0, 1f).SetLoops(-1, LoopType.Yoyo);
                    continue;
                }
                // image is declared inside the loop body, so each delayed callback captures its
                // own light rather than the last one.
                GameCommon.DelayExecute(1f, delegate (object[] args)
                {
                    image.DOFade(0, 1f).SetLoops(-1, LoopType.Yoyo);
                });
            }

            RefreshView();
        }
        
        /// <summary>
        /// Redraws the whole panel from the cached info, using whatever UIMoreFortuneMgr currently
        /// holds. It sets the buff items, chip count, module list, game tickets and VIP bonus rows
        /// in that order, reusing existing child objects where possible.
        /// </summary>
        public void RefreshView()
        {
            m_additionTxt_Text.text = MonoSingleton<UIMoreFortuneMgr>.Instance.moreFortuneInfoResult.vipText;
            
            // Each of the three buff items, for GoodLuck, Dice and Turntable, fills one icon and
            // count pair from its module's buffItem.
            var buffItem = MonoSingleton<UIMoreFortuneMgr>.Instance.GetMoreFortuneItemInfo(MoreFortuneType.GoodLuck).buffItem;
            GameCommon.LoadImageByItemId(m_accelerateItemIcon_Image, "item", buffItem.itemId);
            m_accelerateItemNumTxt_Text.text = buffItem.count.ToString();
            
            buffItem = MonoSingleton<UIMoreFortuneMgr>.Instance.GetMoreFortuneItemInfo(MoreFortuneType.Dice).buffItem;
            GameCommon.LoadImageByItemId(m_diceItemIcon_Image, "item", buffItem.itemId);
            m_diceItemNumTxt_Text.text = buffItem.count.ToString();
            
            buffItem = MonoSingleton<UIMoreFortuneMgr>.Instance.GetMoreFortuneItemInfo(MoreFortuneType.Turntable).buffItem;
            GameCommon.LoadImageByItemId(m_turntableItemIcon_Image, "item", buffItem.itemId);
            m_turntableItemNumTxt_Text.text = buffItem.count.ToString();
           
            m_chipItemNumTxt_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            

            moreFortuneItemList.Clear();

            int count = MonoSingleton<UIMoreFortuneMgr>.Instance.moreFortuneInfoResult.moduleList.Count;
            // Shows the first count children and hides the rest; with 5 children and 3 modules,
            // children 0 to 2 are shown and 3 and 4 hidden.
            for (int i = 0; i < m_fortune_RectTransform.childCount; i++)
            {
                if (i < count)
                {
                    m_fortune_RectTransform.GetChild(i).gameObject.SetActiveEx(true);
                }
                else
                {
                    m_fortune_RectTransform.GetChild(i).gameObject.SetActiveEx(false);
                }
            }
            
            // Reuses child i when it exists, or clones the fortune template under the container;
            // with 3 children and 5 modules, two new copies are made. TryAddComponent keeps one
            // UIMoreFortuneItem per node, and Init gets the module and its index.
            for (int i = 0; i < count; i++)
            {
                var item = MonoSingleton<UIMoreFortuneMgr>.Instance.moreFortuneInfoResult.moduleList[i];
                GameObject node = null;

                if (i < m_fortune_RectTransform.childCount)
                {
                    node = m_fortune_RectTransform.GetChild(i).gameObject;
                }
                else
                {
                    node = UnityEngine.Object.Instantiate(m_fortuneItem_GameObject, m_fortune_RectTransform);
                }

                var moreFortuneItem = node.TryAddComponent<UIMoreFortuneItem>();
                moreFortuneItem.Init(item, i);
                moreFortuneItemList.Add(moreFortuneItem);
                node.SetActiveEx(true);
            }

            // Each ticket whose itemId matches the dice entry drives the dice widgets, and the
            // turntable entry drives the turntable widgets; any other id is skipped.
            count = MonoSingleton<UIMoreFortuneMgr>.Instance.moreFortuneInfoResult.gameTickets.Count;
            for (int i = 0; i < count; i++)
            {
                var item = MonoSingleton<UIMoreFortuneMgr>.Instance.moreFortuneInfoResult.gameTickets[i];
                
                //一个套装，如果服务器返回结果数量为0，不可玩游戏遮罩
                var num = item.count;
                if (item.itemId == "item:18109")
                {
                    // A positive count shows the times counter and hides the mask button; zero or
                    // less shows the mask, whose click only pops a tip.
                    m_diceGameTimesRoot_GameObject.SetActiveEx(num > 0);
                    m_diceGameMaskBtn_GameObject.SetActiveEx(num <= 0);
                    
                    m_diceGameTimes_Text.text = num.ToString();
                    
                    // The label caps at 99: a count of 150 shows "99", a count of 42 shows "42".
                    if (num > 99)
                    {
                        m_diceGameTimes_Text.text = "99";
                    }
                    else
                    {
                        m_diceGameTimes_Text.text = num.ToString();
                    }
                }
                else if (item.itemId == "item:18110")
                {
                    m_turntableGameTimesRoot_GameObject.SetActiveEx(num > 0);
                    m_turntableGameMaskBtn_GameObject.SetActiveEx(num <= 0);
                 
                    if (num > 99)
                    {
                        m_turntableGameTimes_Text.text = "99";
                    }
                    else
                    {
                        m_turntableGameTimes_Text.text = num.ToString();
                    }
                }
            }
            
            // The VIP icon path is built from the current PrivilegeLevel, so the level number
            // picks the icon file.
            GameCommon.LoadImage(m_vipImg_Image, $"UI/Atlas/privilege/vip_icon_{MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel}.png");

            // The bonus text is set only when the level indexes into vipBonusList: level 3 with 5
            // entries shows entry 3, while level 5 leaves the previous text in place.
            if (MonoSingleton<UIMoreFortuneMgr>.Instance.moreFortuneInfoResult.vipBonusList.Count > 0 
                && MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel < MonoSingleton<UIMoreFortuneMgr>.Instance.moreFortuneInfoResult.vipBonusList.Count)
            {
                m_vipTxt_Text.text = $"特权加赠<color=#faec5d>{MonoSingleton<UIMoreFortuneMgr>.Instance.moreFortuneInfoResult.vipBonusList[MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel]}%</color>";
            }
            
            // All rows are hidden first, then one row per bonus entry is reused or cloned from the
            // level template and shown, so rows beyond the list stay hidden.
            GameCommon.HideAllChild(m_vipDetailContent_RectTransform);
            count = MonoSingleton<UIMoreFortuneMgr>.Instance.moreFortuneInfoResult.vipBonusList.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject node = null;

                if (i < m_vipDetailContent_RectTransform.childCount)
                {
                    node = m_vipDetailContent_RectTransform.GetChild(i).gameObject;
                }
                else
                {
                    node = UnityEngine.Object.Instantiate(m_vipLevelItem_GameObject, m_vipDetailContent_RectTransform);
                }

                // Each row's own UIRuntimeComponents must hold the image first and the text
                // second, matching the read order below.
                var _Runtime_UIRuntimeComponents = node.GetComponent<UIRuntimeComponents>();
                _Runtime_UIRuntimeComponents.Reset();
                Image itemImg = _Runtime_UIRuntimeComponents.CurrentObject() as Image;
                Text itemTxt = _Runtime_UIRuntimeComponents.CurrentObject() as Text;
           
                // Row i shows the icon for level i and bonus entry i as a percentage.
                GameCommon.LoadImage(itemImg, $"UI/Atlas/privilege/vip_icon_{i}.png");
                itemTxt.text = $"{MonoSingleton<UIMoreFortuneMgr>.Instance.moreFortuneInfoResult.vipBonusList[i]}%";

                node.SetActiveEx(true);
            }
        }

        public void SetTipInfo(int moreFortuneType)
        {
            
        }


        /// <summary>
        /// Sends an info request only; the view is not redrawn here.
        /// </summary>
        private void toRefreshView()
        {
            MonoSingleton<UIMoreFortuneMgr>.Instance.SendRequestMoreFortuneInfo();
        }

        /// <summary>
        /// Updates just the chip label, without the full RefreshView.
        /// </summary>
        public void UpdateChip()
        {
            m_chipItemNumTxt_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
        }
        
        #region Button

        /// <summary>
        /// Values follow closeBtn = 1 in order, so ruleBtn is 2 and vipDetailPanelCloseBtn is 11;
        /// these numbers are matched against each MButton's eventID, and inserting a member shifts
        /// every later id.
        /// </summary>
        private enum MButtonEventID
        {
            closeBtn = 1, //关闭按钮
            ruleBtn, //规则查询
            accelerateItemBtn,
            turntableGameBtn,
            turntableGameMaskBtn,
            diceGameBtn,
            diceGameMaskBtn,
            tipCloseBtn,
            accelerateBtn,
            vipDetailBtn,
            vipDetailPanelCloseBtn,
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.closeBtn: //关闭
                {
                    CloseView();
                }
                    break;
                case (int)MButtonEventID.ruleBtn:
                {
                    // The rule window opens only when a rule config item exists for this key, and
                    // its title and content are each optional; the tracking call runs either way.
                    var blindKey = "moreFortune";
                    BaseConfigItem bc;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out bc, blindKey))
                    {
                        CommonRuleViewData _data = new CommonRuleViewData();
                        if (bc.TryGetString(out string title, "title"))
                        {
                            _data.title = title;
                        }
                        if (bc.TryGetString(out string content, "content"))
                        {
                            _data.content = content;
                        }
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, _data);
                    }
                    string[] _params1 = new string[] { "card1", "rule" };
                    GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", _params1);
                }
                    break;
                case (int)MButtonEventID.accelerateItemBtn:
                {
                    // The purchase window is given the GoodLuck product info in its open callback.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBuyProductIndirection>(c =>
                    {
                        (c as UIBuyProductIndirection).SetData(MonoSingleton<UIMoreFortuneMgr>.Instance.GetMoreFortuneItemInfo(MoreFortuneType.GoodLuck).productInfo);
                    });
                    
                    string[] _params1 = new string[] { "card1", "tool_buy", "card2", "coin" };
                    GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", _params1);
                }
                    break;
                
                case (int)MButtonEventID.diceGameBtn:
                {
                    // Both game buttons enter their game through SendBaseReq with the Cumulative
                    // entry type.
                    MonoSingleton<DiceGameMgr>.Instance.SendBaseReq(DiceGameEnterType.Cumulative);
                }
                    break;
                case (int)MButtonEventID.diceGameMaskBtn:
                {
                    //无游戏次数
                    GameCommon.ShowTips("暂时没有游戏可玩~");
                }
                    break;
                case (int)MButtonEventID.turntableGameBtn:
                {
                    MonoSingleton<TurntableGameMgr>.Instance.SendBaseReq(TurntableGameEnterType.Cumulative);
                }
                    break;
                case (int)MButtonEventID.turntableGameMaskBtn:
                {
                    //无游戏次数
                    GameCommon.ShowTips("暂时没有游戏可玩~");
                }
                    break;
                case (int)MButtonEventID.tipCloseBtn:
                {
                    m_tipPanel_GameObject.SetActiveEx(false);
                }
                    break;
                // With at least one speed-up item it requests the speed-up; with none it opens the
                // GoodLuck purchase window and shows a tip.
                case (int)MButtonEventID.accelerateBtn:
                {
                    //加速
                    long num = MonoSingleton<UIMoreFortuneMgr>.Instance.GetMoreFortuneItemInfo(MoreFortuneType.GoodLuck).buffItem.count;
                    if (num > 0)
                    {
                        MonoSingleton<UIMoreFortuneMgr>.Instance.SendRequestSpeedUpGoodLuckInfo();
                    }
                    else
                    {
                        //直接弹窗购买道具
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBuyProductIndirection>(c =>
                        {
                            (c as UIBuyProductIndirection).SetData(MonoSingleton<UIMoreFortuneMgr>.Instance.GetMoreFortuneItemInfo(MoreFortuneType.GoodLuck).productInfo);
                        });
                        
                        GameCommon.ShowTips("暂无加速道具");
                    }
                }
                    break;
                case (int)MButtonEventID.vipDetailBtn:
                {
                    m_vipDetailPanel_GameObject.SetActiveEx(true);

                    int count = MonoSingleton<UIMoreFortuneMgr>.Instance.moreFortuneInfoResult.vipBonusList.Count;
                    //打开直接定位到当前VIP等级的位置
                    m_vipDetailScrollView_ScrollRect.horizontalNormalizedPosition = (float)MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel / (count - 5);
                    
                    string[] _params1 = new string[] { "card1", "VIP" };
                    GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", _params1);
                }
                    break;
                case (int)MButtonEventID.vipDetailPanelCloseBtn:
                {
                    m_vipDetailPanel_GameObject.SetActiveEx(false);
                }
                    break;
                default:
                    break;
            }
        }
        
        //关闭界面
        public void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMoreFortuneView>(true);
            MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("hyll");
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<WelfareLobby>())
            {
                MonoSingleton<WelfareMgr>.Instance.SendMsgList();
            }
        }
        

        #endregion
    }
}
