/*
 * Runs a 12-cell prize wheel screen. It binds its scene objects, shows balances, the prize grid,
 * the collection rows and the grand prize, and animates each draw the server reports. A click
 * sends a single or continuous draw request through the turntable manager. The result comes back
 * as an event: HuntSuccess starts TraverseUIAndSetOpacityTo, and when the highlight stops,
 * MethodAfterGachaAnimation shows rewards, flies a trail into a collection row, triggers a collect
 * event, or asks for the next continuous draw. _isAnimationPlaying and _shouldContinue are shared
 * by the click handler, the animation chain and the timers, and are reset together through
 * ResetButton when a run ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Uses the UIBaseView hooks: initView binds components, OnAddListener and OnRemoveListener
    /// pair the event subscriptions, and OnButtonClick receives every click from the registered
    /// MButtons.
    /// </summary>
    public class UIGuanJunTurnTableView : UIBaseView
    {
        /// <summary>
        /// After RegisterButton this field holds the same list object as the runtime component's
        /// ButtonList, so clearing it on destroy also empties that component's list. Positions are
        /// read as event ID minus one: the coin button is looked up at index 9 and index 1 is read
        /// as event ID 2.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>(); //UI中所有按钮

        #region 暴露获取UI组件
    
        /// <summary>
        /// 剩余时间Text
        /// </summary>
        public Text m_ui_leftTime_Text;
        /// <summary>
        /// ui_LItemList容器
        /// </summary>
        public RectTransform m_ui_LItemList_RectTransform;
        /// <summary>
        /// 给分管理容器
        /// </summary>
        public RectTransform m_rewardPanelGain_RectTransform;
        /// <summary>
        /// 抽奖券数量Text
        /// </summary>
        public Text m_ui_balance_Text;
        /// <summary>
        /// vip描述
        /// </summary>
        public Text m_vipTxt_Text;
        /// <summary>
        /// vip图标
        /// </summary>
        public Image m_vipImg_Image;
        /// <summary>
        /// reward_1奖券数量
        /// </summary>
        public GameObject m_ui_reward_1_GameObject;
        /// <summary>
        /// reward_2游戏币数量
        /// </summary>
        public GameObject m_ui_reward_2_GameObject;
        /// <summary>
        /// 连续抽 Text
        /// </summary>
        public Text m_huntContinueText_Text;
        /// <summary>
        /// 事件时间，传参数控制Text显示
        /// </summary>
        public GameObject m_shijian_GameObject;
        /// <summary>
        /// 增礼显示
        /// </summary>
        public GameObject m_zengli_GameObject;
        /// <summary>
        /// 拖尾
        /// </summary>
        public RectTransform m_fly_trail_RectTransform;
        /// <summary>
        /// 龙珠数值
        /// </summary>
        public Text m_event_num_Text;
        /// <summary>
        /// 八戒转盘button
        /// </summary>
        public Button m_bajie_Button;
        /// <summary>
        /// 财神赠礼button
        /// </summary>
        public Button m_cszl_Button;
        /// <summary>
        /// 随机事件随机获得免费获得抽奖button
        /// </summary>
        public Button m_sjsj_Button;
        /// <summary>
        /// 钻石数量
        /// </summary>
        public Text m_txtDiamond_Text;
        /// <summary>
        /// 筹码数量
        /// </summary>
        public Text m_txtCoin_Text;
        /// <summary>
        /// 合成粒子爆炸特效
        /// </summary>
        public GameObject m_ui_hecheng_eff1_GameObject;
        /// <summary>
        /// Merge effects for the second and third collection rows. TrailAnimation replays eff1,
        /// eff2 or eff3 for collect-event types 0, 1 and 2 by switching the object off and on
        /// again.
        /// </summary>
        public GameObject m_ui_hecheng_eff2_GameObject;
        public GameObject m_ui_hecheng_eff3_GameObject;
        /// <summary>
        /// 筹码获得弧线
        /// </summary>
        public RectTransform m_jinbi_fly_big_RectTransform;
        /// <summary>
        /// 筹码数量
        /// </summary>
        public GameObject m_coinRefresh_GameObject;
        /// <summary>
        /// Target点位
        /// </summary>
        public RectTransform m_targetpointBig_RectTransform;
        /// <summary>
        /// 气泡UI
        /// </summary>
        public RectTransform m_BubbleTips_RectTransform;
        /// <summary>
        /// 装神或仙符
        /// </summary>
        public GameObject m_ui_special_3_reward_GameObject;
        /// <summary>
        /// 装神
        /// </summary>
        public GameObject m_ui_special_3_reward2_GameObject;
        /// <summary>
        /// 中将特效
        /// </summary>
        public GameObject m_zhongjiang_GameObject;
        /// <summary>
        /// 点亮
        /// </summary>
        public RectTransform m_dianliang_RectTransform;
        /// <summary>
        /// 父节点
        /// </summary>
        public RectTransform m_ui_node_role_RectTransform;
        /// <summary>
        /// RoleArea
        /// </summary>
        public GameObject m_RoleArea_GameObject;
        /// <summary>
        /// RoleInfo
        /// </summary>
        public GameObject m_RoleInfo_GameObject;
        /// <summary>
        /// 已获得
        /// </summary>
        public GameObject m_hasGetRole_GameObject;

        #endregion

        /// <summary>
        /// InitUi must run before any refresh, because every method below reads the m_ fields it
        /// binds.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // The runtime component holds the scene objects in a fixed sequence. Reset rewinds
            // that sequence, so calling InitUi again binds from the start instead of continuing
            // past the end.
            UIRuntimeComponents componentsInfo = gameObject.GetComponent<UIRuntimeComponents>();
            componentsInfo.Reset();

            // Each CurrentObject call here consumes the next recorded object, so the order of
            // these assignments must match the component's list. Inserting or moving one shifts
            // every later field, and the as casts then yield null for objects of the wrong type.
            m_ui_leftTime_Text = componentsInfo.CurrentObject() as Text;
            m_ui_LItemList_RectTransform = componentsInfo.CurrentObject() as RectTransform;
            m_rewardPanelGain_RectTransform = componentsInfo.CurrentObject() as RectTransform;
            m_ui_balance_Text = componentsInfo.CurrentObject() as Text;
            m_vipTxt_Text = componentsInfo.CurrentObject() as Text;
            m_vipImg_Image = componentsInfo.CurrentObject() as Image;
            m_ui_reward_1_GameObject = componentsInfo.CurrentObject() as GameObject;
            m_ui_reward_2_GameObject = componentsInfo.CurrentObject() as GameObject;
            m_huntContinueText_Text = componentsInfo.CurrentObject() as Text;
            m_shijian_GameObject = componentsInfo.CurrentObject() as GameObject;
            m_zengli_GameObject = componentsInfo.CurrentObject() as GameObject;
            m_fly_trail_RectTransform = componentsInfo.CurrentObject() as RectTransform;
            m_event_num_Text = componentsInfo.CurrentObject() as Text;
            m_bajie_Button = componentsInfo.CurrentObject() as Button;
            m_cszl_Button = componentsInfo.CurrentObject() as Button;
            m_sjsj_Button = componentsInfo.CurrentObject() as Button;
            m_txtDiamond_Text = componentsInfo.CurrentObject() as Text;
            m_txtCoin_Text = componentsInfo.CurrentObject() as Text;
            m_ui_hecheng_eff1_GameObject = componentsInfo.CurrentObject() as GameObject;
            m_ui_hecheng_eff2_GameObject = componentsInfo.CurrentObject() as GameObject;
            m_ui_hecheng_eff3_GameObject = componentsInfo.CurrentObject() as GameObject;
            m_jinbi_fly_big_RectTransform = componentsInfo.CurrentObject() as RectTransform;
            m_coinRefresh_GameObject = componentsInfo.CurrentObject() as GameObject;
            m_targetpointBig_RectTransform = componentsInfo.CurrentObject() as RectTransform;
            m_BubbleTips_RectTransform = componentsInfo.CurrentObject() as RectTransform;
            m_ui_special_3_reward_GameObject = componentsInfo.CurrentObject() as GameObject;
            m_ui_special_3_reward2_GameObject = componentsInfo.CurrentObject() as GameObject;
            m_zhongjiang_GameObject = componentsInfo.CurrentObject() as GameObject;
            m_dianliang_RectTransform = componentsInfo.CurrentObject() as RectTransform;
            m_ui_node_role_RectTransform = componentsInfo.CurrentObject() as RectTransform;
            m_RoleArea_GameObject = componentsInfo.CurrentObject() as GameObject;
            m_RoleInfo_GameObject = componentsInfo.CurrentObject() as GameObject;
            m_hasGetRole_GameObject = componentsInfo.CurrentObject() as GameObject;
        }

        #region 按钮不显示
        /// <summary>
        /// Values are compared with mButton.eventID in OnButtonClick. They also act as list
        /// positions once 1 is subtracted, so _btn_coin (10) is read from ButtonList at index 9.
        /// </summary>
        private enum MButtonEventID
        {
            BG = 1,
            ui_yulan = 2,
            ui_btn_once = 3,
            ui_btn_continue = 4,
            ui_btn_balance = 5,
            ui_rule = 6,
            _detailBtn = 7,
            ui_back = 8,
            btn_diamond = 9,
            _btn_coin = 10,
            
        }
        #endregion

        #region 注册按钮

        /// <summary>
        /// Takes over the component's button list and attaches OnButtonClick to each entry.
        /// AddButtonListener finds every button already present, so the list itself is not grown
        /// here.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents componentsInfo = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = componentsInfo.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                AddButtonListener(btn);
            }
   
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each button from this same
            // list. A forward walk would skip the element that slides into the removed slot.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                RemoveButtonListener(btn);
            }

            // The list is normally empty already after the loop. TrimExcess then releases its
            // backing array.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 添加按钮事件(注意，点击事件为OnButtonClick)
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // The Contains check keeps a button from appearing twice when it is registered
                // again.
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                // Clearing before adding leaves exactly one OnButtonClick handler, even when the
                // same button is registered more than once.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }
        /// <summary>
        /// 移除按钮事件
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Clears the button's onClick handlers and drops it from the list. ButtonList
                // index lookups elsewhere shift after this.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion 
        
        /// <summary>
        /// RegisterButton must run before InitView, because RefreshView reads ButtonList[1] to hide
        /// the preview button once the grand prize is owned.
        /// </summary>
        protected override void Awake()
        {
            //综合活动-八戒转盘页面
            EventCenter.Instance.SendEvent(GameEvent.PAGE_ENTER, "huodong_bajiezhuanpan");
            base.Awake();
            //注册按钮
            RegisterButton();
            InitView();
            SoundMgr.Instance.StopAllVoice();
        }
        
        /// <summary>
        /// Reports a return to the hall page, then releases everything this view started: button
        /// handlers, the countdown, the running wheel animation, the pending timeout, and the
        /// manager's stored draw data.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(GameEvent.PAGE_ENTER, "hall");
            base.OnDestroy();
            //移除按钮注册，释放内存
            UnRegisterButton();
            // Coroutines started on this component are stopped by Unity when the object is
            // destroyed. Stopping them explicitly ends them before ClearData empties the data they
            // read.
            if (_tCoroutine != null)
            {
                StopCoroutine(_tCoroutine);
            }
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            StopTimeOut();
            MonoSingleton<XianHeTurnTableMgr>.Instance.ClearData();
        }

        /// <summary>
        /// _tCoroutine drives the time-left countdown. coroutine is the wheel traversal currently
        /// running. eventRound counts hits during a bonus-index collect event and indexes
        /// newCollects and bonusIndexes. The tempList field keeps the bonus indices still to be
        /// hit, so the case-4 path in TrailAnimation can resume the traversal.
        /// </summary>
        private Coroutine _tCoroutine;
        private Coroutine coroutine;
        private int eventRound;
        private List<int> tempList;
        /// <summary>
        /// Each subscription here must have a matching Unregister with the same handler in
        /// OnRemoveListener, or a destroyed view would keep receiving events.
        /// </summary>
        public override void OnAddListener()
        {
            // A HuntSuccess event triggers a full RefreshView, whereas XianHeTurnTableGachaGet is
            // routed to the draw handler named HuntSuccess.
            EventCenter.Instance.Register(GameEvent.UIGuanJunTurnTableView_HuntSuccess, RefreshView);
            EventCenter.Instance.Register(GameEvent.UIGuanJunTurnTableView_RefreshVipState, RefreshVipState);
            EventCenter.Instance.Register(GameEvent.XianHeTurnTableGachaGet, HuntSuccess);
            EventCenter.Instance.Register(GameEvent.OldCoinAwardChange, RefreshCoin);
            EventCenter.Instance.Register(GameEvent.RefreshRewardBubble, ResetBubble);
            EventCenter.Instance.Register(GameEvent.UIGuanJunTurnTableView_ResetButton, ResetButton);
            EventCenter.Instance.Register(GameEvent.UIGuanJunTurnTableView_GachaFail, GachaFail);
            EventCenter.Instance.Register(GameEvent.UIGuanJunTurnTableView_RefreshChip, RefreshChip);
            EventCenter.Instance.Register(GameEvent.UIFestivalZPBuy_ReFreshBaseInfo, RefreshBaseInfo);
        }
        
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(GameEvent.UIGuanJunTurnTableView_HuntSuccess, RefreshView);
            EventCenter.Instance.Unregister(GameEvent.UIGuanJunTurnTableView_RefreshVipState, RefreshVipState);
            EventCenter.Instance.Unregister(GameEvent.XianHeTurnTableGachaGet, HuntSuccess);
            EventCenter.Instance.Unregister(GameEvent.OldCoinAwardChange, RefreshCoin);
            EventCenter.Instance.Unregister(GameEvent.RefreshRewardBubble, ResetBubble);
            EventCenter.Instance.Unregister(GameEvent.UIGuanJunTurnTableView_ResetButton, ResetButton);
            EventCenter.Instance.Unregister(GameEvent.UIGuanJunTurnTableView_GachaFail, GachaFail);
            EventCenter.Instance.Unregister(GameEvent.UIGuanJunTurnTableView_RefreshChip, RefreshChip);
            EventCenter.Instance.Unregister(GameEvent.UIFestivalZPBuy_ReFreshBaseInfo, RefreshBaseInfo);
        }

        /// <summary>
        /// The initial display comes entirely from RefreshView. If the base package is missing,
        /// only the bubble button handlers get attached.
        /// </summary>
        private void InitView()
        {
            RefreshView();
        }
        
        /// <summary>
        /// 刷新货币
        /// </summary>
        private void RefreshCoin()
        {
            // The raffle coin count and the diamonds use two different display formatters. The
            // chip text goes through RefreshChip, which holds it back while an animation plays.
            m_ui_balance_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.raffleCoin);
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            RefreshChip();
        }

        /// <summary>
        /// Called on open and for every HuntSuccess event, so each step must be repeatable. The
        /// countdown is restarted, the role is loaded only once, and button handlers are cleared
        /// before they are added again.
        /// </summary>
        private void RefreshView()
        {
            // Every step that reads the base package stays inside this check, so the view can open
            // before the package arrives without failing.
            if (MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult != null)
            {
                // Stops the previous countdown so two coroutines never write to the same time
                // text.
                if (_tCoroutine != null)
                {
                    StopCoroutine(_tCoroutine);
                }
                RefreshVipState();
                RefreshItemState();
                RefreshCoin();
                RefreshCollectState();

                // endTime comes from the base package, and the countdown writes the remaining time
                // into m_ui_leftTime_Text with the label as prefix.
                _tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_ui_leftTime_Text, MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.endTime, "剩余时间：", ""));
                m_ui_balance_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.raffleCoin);
                //奖励
                m_ui_reward_1_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 0);
                // supremeHasGot switches the displays: 0 shows reward_1 and special_3_reward, 1
                // shows reward_2 and special_3_reward2. Any other value hides all four.
                m_ui_reward_2_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 1);
                m_ui_special_3_reward_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 0);
                m_ui_special_3_reward2_GameObject.SetActiveEx(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 1);
                // Takes the first Text under reward_2 and writes the supremeChips count into it.
                var txt = m_ui_reward_2_GameObject.GetComponentInChildren<Text>();
                txt.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeChips.count);
                // Rebuilds the text's rect first and then its container, so the container lays out
                // with the text's new width.
                LayoutRebuilder.ForceRebuildLayoutImmediate(txt.GetComponent<RectTransform>());
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_ui_reward_2_GameObject.GetComponent<RectTransform>());
                //角色
                if (m_ui_node_role_RectTransform.childCount == 0)
                {
                    // The role node is empty only until the first load, so later refreshes skip
                    // LoadRole2D. The callback resets the canvas order for the new renderers and
                    // adds a ParentEventDispatcher to the role area.
                    string role = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supreme;
                    GameCommon.LoadRole2D(m_ui_node_role_RectTransform, role, (go) =>
                    {
                        gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                        m_RoleArea_GameObject.AddComponent<ParentEventDispatcher>();
                    }, false, false, true);
                }

                // Once the grand prize is owned, the preview button (list index 1), the role area
                // and the role info are hidden, and the "already obtained" mark is shown.
                bool isRewarded = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 1;
                ButtonList[1].gameObject.SetActiveEx(!isRewarded);
                m_hasGetRole_GameObject.SetActiveEx(isRewarded);
                m_RoleArea_GameObject.SetActiveEx(!isRewarded);
                m_RoleInfo_GameObject.SetActiveEx(!isRewarded);
            }
            //财神赠金
            m_cszl_Button.onClick.RemoveAllListeners();
            // Listeners are cleared and added again on each refresh. The handler stores the button
            // position as the bubble anchor, and ResetBubbleByText offsets it by z - 20.
            m_cszl_Button.onClick.AddListener(() =>
            {
                MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos = m_cszl_Button.transform.position;
                ResetBubbleByText("财神赠礼", "【财神赠礼】小游戏", "Extend/Minigame/XianHeTurnTable/Atlas/bajie_act_1.png");
            });
            //随机事件
            m_sjsj_Button.onClick.RemoveAllListeners();
            m_sjsj_Button.onClick.AddListener(() =>
            {
                MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos = m_sjsj_Button.transform.position;
                ResetBubbleByText("随机事件", "随机获得2-5次免费抽取机会", "Extend/Minigame/XianHeTurnTable/Atlas/bajie_act_2.png");
            });
            //运动冠军气泡
            m_bajie_Button.onClick.RemoveAllListeners();
            m_bajie_Button.onClick.AddListener(() =>
            {
                // Despite its name, isGot is true while the grand prize is not yet owned. In that
                // case the role bubble is shown; otherwise an item bubble for supremeChips is
                // shown.
                bool isGot = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeHasGot == 0;
                if (isGot)
                {
                    MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos = m_bajie_Button.transform.position;
                    ResetBubbleByText("运动冠军", "运动冠军角色", "Extend/Item/Role/com_icon_legend_yundongguanjun.png");
                }
                else
                {
                    Vector3 tipsPos = m_bajie_Button.transform.position;
                    // Applies by hand the same z - 20 anchor offset that ResetBubbleByText uses,
                    // because ResetBubble(1) reads tipsPos unchanged.
                    MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos = new Vector3(tipsPos.x, tipsPos.y, tipsPos.z - 20);
                    
                    // ResetBubble(1) reads the item to describe from TipsItemIdInfo, so it must be
                    // set before that call.
                    MonoSingleton<XianHeTurnTableMgr>.Instance.TipsItemIdInfo =
                        MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supremeChips;
                    ResetBubble(1);
                }
                
            });
        }

        private void RefreshVipState()
        {
            // The icon path embeds the privilege level, so level 3 gives vip_icon_3.png.
            GameCommon.LoadImage(m_vipImg_Image,
                string.Format("UI/Atlas/privilege/vip_icon_{0}.png", MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel));
            // vipK is indexed by the same privilege level. The null-conditional operators make the
            // percentage empty when the package or vipK is null.
            m_vipTxt_Text.text = string.Format("特权加赠<color=#faec5d>{0}%</color>",
                MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult?.vipK?[MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel]);
        }
        
        private void RefreshItemState()
        {
            // Loops over the server grids, not over the scene cells. Grids beyond the number of
            // cells are skipped, and cells beyond the grid count keep their old content.
            int count = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids.Count;
            for (int i = 0; i < count; i++)
            {
                if (i >= m_ui_LItemList_RectTransform.childCount) continue;
                BajieTurnTableRewards itemData = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids[i];
                Transform item = m_ui_LItemList_RectTransform.GetChild(i);
                // Each cell must have content_img, itemBg and Text children, because Find returns
                // null otherwise.
                GameCommon.LoadImageByItemId(item.Find("content_img").GetComponent<Image>(), "item",
                    itemData.itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                GameCommon.LoadItemQualityBgByItemId(item.Find("itemBg").GetComponent<Image>(), itemData.itemId, itemData.count);
                GameCommon.SetItemCountByItemId(item.Find("Text").GetComponent<Text>(), itemData.itemId, itemData.count);

                // itemData and m_click_Button are declared inside the loop, so each click closure
                // keeps its own cell's item and position.
                Button m_click_Button = item.GetComponentInChildren<Button>();
                m_click_Button.onClick.RemoveAllListeners();
                // A cell click stores the item and its position in the manager, and ResetBubble(1)
                // then shows the tip there.
                m_click_Button.onClick.AddListener(() =>
                {
                    MonoSingleton<XianHeTurnTableMgr>.Instance.TipsItemIdInfo = itemData;
                    MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos = m_click_Button.transform.position;
                    ResetBubble(1);
                });
            }
        }

        /// <summary>
        /// Row i of the gain panel shows collectState[i] filled slots. For a count of 2 in a row of
        /// four, children 0 and 1 are shown and 2 and 3 are hidden.
        /// </summary>
        private void RefreshCollectState()
        {
            int count = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.collectState.Count;
            for (int i = 0; i < count; i++)
            {
                // Counts with no matching row are skipped, so a longer state list cannot index
                // past the panel.
                if (i >= m_rewardPanelGain_RectTransform.childCount) continue;
                Transform t = m_rewardPanelGain_RectTransform.GetChild(i);
                //该卡池龙珠收集种类进度
                int gainCount = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.collectState[i];
                for (int j = 0; j < t.childCount; j++)
                {
                    t.GetChild(j).gameObject.SetActiveEx(j < gainCount);
                }
            }
        }

        /// <summary>
        /// For a parent with children, each cell loses its selected frame and flash and its shadow
        /// fades to endValue over time seconds. A parent with no children fades its own Image
        /// instead.
        /// </summary>
        private void ResetRewardsState(float endValue, float time, RectTransform parent)
        {
            if (parent.childCount > 0)
            {
                foreach (RectTransform t in parent)
                {
                    t.Find("selected_frame").gameObject.SetActiveEx(false);
                    t.Find("shadow").GetComponent<Image>().DOFade(endValue, time);
                    t.Find("shan").gameObject.SetActiveEx(false);
                }
            }
            else
            {
                parent.GetComponent<Image>().DOFade(endValue, time);
            }
        }

        //gacha结果
        private void HuntSuccess()
        {
            // Handles each draw response. "single" and "continuous" start a wheel traversal toward
            // rewardIndex, and "stop" ends a continuous run and shows its rewards.
            XianHeTurnTableGachaGetPackageResult result = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult;
            // Fading every shadow to 0 in 0.01 s clears the highlights left from the previous draw
            // before a new one starts.
            ResetRewardsState(0, 0.01f, m_ui_LItemList_RectTransform);

            switch (result.method)
            {
                case "single":
                case "continuous":
                    // A continuous draw spins 2 laps and a single draw 3. The last lap is where
                    // the highlight stops on the reward, so single draws run one lap longer.
                    int rounds = 2;
                    // A continuous response switches the label to the stop text and cancels the 5
                    // s timeout armed when the request was sent.
                    if (string.Equals(result.method, "continuous"))
                    {
                        m_huntContinueText_Text.text = "停止";
                        StopTimeOut();
                    }
                    else
                    {
                        rounds = 3;
                    }

                    // A normal draw targets one index. Collect events reuse the same coroutine
                    // with several.
                    List<int> rewardIndexList = new List<int>
                    {
                        result.rewardIndex
                    };
                    // Only one traversal may drive the cells at a time, so any earlier one is
                    // stopped first.
                    if (coroutine != null)
                    {
                        StopCoroutine(coroutine);
                    }
                    // The balance is taken from the draw result rather than from UserData.
                    m_ui_balance_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult.raffleCoinCount);
                    coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_ui_LItemList_RectTransform, rounds, rewardIndexList, result));

                    break;
                case "stop":
                    // The stop branch skips the animation: it halts the traversal and the result
                    // sound, shows result.reward, and asks for fresh base data.
                    if (coroutine != null)
                    {
                        StopCoroutine(coroutine);
                    }
                    
                    SoundMgr.Instance.StopVoice("gacha_result");
                    MonoSingleton<XianHeTurnTableMgr>.Instance.ShowRewardXianHeTurnTable(result.reward);
                    MonoSingleton<XianHeTurnTableMgr>.Instance.SendBaseReq();
                    m_huntContinueText_Text.text = "连续抽";
                    break;
            }
        }

        /// <summary>
        /// _isAnimationPlaying blocks most buttons and the chip refresh. _shouldContinue is cleared
        /// to end a continuous run after the current draw. gachaRewardsCount is the number of wheel
        /// cells, and every index is taken modulo it. blinkTime times blinkTurn is the 0.5 s pause
        /// after a hit that has more hits queued.
        /// </summary>
        private bool _isAnimationPlaying;
        private bool _shouldContinue = true;
        private readonly float gachaRewardsblinkTime = 0.1f;
        private readonly int gachaRewardsCount = 12;
        private readonly int gachaRewardsblinkTurn = 5;
        /// <summary>
        /// The cell where the last spin stopped. The next spin starts one cell after it, and the
        /// first spin starts at cell 0.
        /// </summary>
        private int lastIndex = -1;

        /// <summary>
        /// Moves a highlight around the 12 cells for `rounds` laps, slowing near the target and
        /// stopping on each index in rewardIndexList in order. Indices left after the first hit go
        /// into tempList, and the ending code chains a new traversal or trail for them.
        /// isCollectEvent marks the bonus re-spins started by collect events: cells whose shadow is
        /// already lit are not flashed again, and chips are accumulated instead of re-read.
        /// </summary>
        private IEnumerator TraverseUIAndSetOpacityTo(RectTransform parent, int rounds, List<int> rewardIndexList, XianHeTurnTableGachaGetPackageResult result, bool isCollectEvent = false)
        {
            int i;
            int j = 0;
            int k;
            // The step delay in seconds. Each Lerp toward 0.2 halves the gap, so the delays run
            // 0.04, 0.12, 0.16, 0.18, 0.19. Lerping toward 0.04 speeds it back up.
            float speed = 0.04f;
            bool isSlowDown = false;
            // This local hides the tempList field. It is copied to the field only when more hits
            // remain.
            List<int> tempList = new List<int>();
            _isAnimationPlaying = true;
            QDebug.Log("开始抽奖动画");
            // Each lap covers exactly 12 steps, from lastIndex + 1 to lastIndex + 12. With
            // lastIndex 7, k runs 8 to 19 and visits cells 8 to 11 and then 0 to 7.
            for (i = 0; i < rounds; i++)
            {
                for (k = lastIndex + 1; k < lastIndex + gachaRewardsCount + 1; k++)
                {
                    // GetChild uses k modulo 12, so the parent needs at least 12 children. The
                    // sibling index of the fetched cell equals k % 12.
                    Transform childTransform = parent.GetChild(k % gachaRewardsCount);
                    Image image = childTransform.Find("shadow").GetComponent<Image>();
                    GameObject go = childTransform.Find("shan").gameObject;
                    if (image != null)
                    {
                        // Only the last lap can stop on a reward. Earlier laps just flash, or slow
                        // down in the branch further below.
                        if (i == rounds - 1)
                        {
                            if (j < rewardIndexList.Count)
                            {
                                // On a hit, the cell becomes the new lastIndex so the next spin
                                // starts just after it. The hit effect moves to the cell, 0.14
                                // below its centre, and the shadow stays lit.
                                if (k % gachaRewardsCount == rewardIndexList[j])
                                {
                                    j++;
                                    
                                    isSlowDown = false;
                                    lastIndex = childTransform.GetSiblingIndex();
                                    speed = Mathf.Lerp(speed, 0.2f, 0.5f);
                                    SoundMgr.Instance.PlayVoice("bajie_hit");
                                    m_zhongjiang_GameObject.SetActiveEx(false);
                                    Vector3 pos = childTransform.position;
                                    Vector3 zhongjiang_pos = new Vector3(pos.x, pos.y - 0.14f, pos.z);
                                    m_zhongjiang_GameObject.transform.position = zhongjiang_pos;
                                    m_zhongjiang_GameObject.SetActiveEx(true);
                                    go.SetActiveEx(true);
                                    image.DOFade(1, 0.2f);
                                    // Every index after the hit moves to tempList, which leaves j
                                    // past the end. The rest of the lap then runs through the else
                                    // branch, which either breaks or keeps flashing.
                                    while (j < rewardIndexList.Count)
                                    {
                                        tempList.Add(rewardIndexList[j]);
                                        j++;
                                    }

                                    // A 0.5 s pause before the queued hits continue, otherwise 0.2
                                    // s.
                                    float waitTime = tempList.Count > 0 ? gachaRewardsblinkTurn * gachaRewardsblinkTime : 0.2f;
                                    // The coin fly plays only when the first reward is chips and
                                    // no collection slot was gained (newCollect -1).
                                    if (result.reward.Count > 0 && string.Equals(result.reward[0].itemId, "user:chip") && result.newCollect == -1)
                                    {
                                        m_coinRefresh_GameObject.SetActiveEx(false);
                                        m_jinbi_fly_big_RectTransform.gameObject.SetActiveEx(false);
                                        m_jinbi_fly_big_RectTransform.position = zhongjiang_pos;
                                        // The fly target is the coin button, found at event ID
                                        // minus one, which gives list index 9.
                                        m_targetpointBig_RectTransform.position = ButtonList[(int)(MButtonEventID._btn_coin - 1)].transform.position;
                                        m_jinbi_fly_big_RectTransform.gameObject.SetActiveEx(true);
                                        // During collect re-spins each chip hit adds its count to
                                        // the running total. For a normal draw the total is
                                        // re-read from UserData, and RefreshChip leaves the text
                                        // alone while the animation plays.
                                        if (isCollectEvent)
                                        {
                                            chipBefoGacha += result.reward[0].count;
                                        }
                                        else
                                        {
                                            chipBefoGacha = UserData.Instance.chip;
                                        }
                                        // Waits for the fly in real time, then shows the updated
                                        // chip count.
                                        yield return new WaitForSecondsRealtime(0.6f);
                                        m_coinRefresh_GameObject.SetActiveEx(true);
                                        m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(chipBefoGacha);
                                    }
                                    yield return new WaitForSecondsRealtime(waitTime);
                                }
                                else
                                {
                                    // diff is the reward index minus this cell's index. The two
                                    // tests pass when the reward is 1 to 5 cells ahead, counting
                                    // round the wheel. Reward 2 at cell 10 gives -8: it is below
                                    // -6 and below 6, so the reward is 4 steps ahead. Reward 8 at
                                    // cell 1 gives 7, which is not below 6, so the normal pace is
                                    // kept.
                                    if (rewardIndexList[j] - childTransform.GetSiblingIndex() >= 0 ||
                                        rewardIndexList[j] - childTransform.GetSiblingIndex() < -gachaRewardsCount / 2)
                                    {
                                        if (rewardIndexList[j] - childTransform.GetSiblingIndex() < gachaRewardsCount / 2)
                                        {
                                            // In collect re-spins a cell whose shadow is already
                                            // lit is not flashed again.
                                            if (!isCollectEvent || image.color.a == 0)
                                            {
                                                go.SetActiveEx(false);
                                                SoundMgr.Instance.PlayVoice("bajie_single");
                                                image.DOFade(1, 0.2f).OnComplete(() =>
                                                {
                                                    image.DOFade(0, 0.2f);
                                                });
                                            }

                                            // Slows the step as the reward comes within reach,
                                            // then continues to the next cell.
                                            speed = Mathf.Lerp(speed, 0.2f, 0.5f);
                                            if (!isSlowDown)
                                            {
                                                isSlowDown = true;
                                            }

                                            yield return new WaitForSecondsRealtime(speed);
                                            continue;
                                        }
                                    }

                                    // Cells with the selected frame showing are not flashed, but
                                    // the step delay still applies.
                                    if (!childTransform.Find("selected_frame").gameObject.activeSelf)
                                    {
                                        speed = Mathf.Lerp(speed, 0.04f, 0.5f);
                                        if (!isCollectEvent || image.color.a == 0)
                                        {
                                            go.SetActiveEx(false);
                                            SoundMgr.Instance.PlayVoice("bajie_single");
                                            image.DOFade(1, 0.2f).OnComplete(() =>
                                            {
                                                image.DOFade(0, 0.2f);
                                            });
                                        }
                                    }

                                    yield return new WaitForSecondsRealtime(speed);
                                }
                            }
                            else
                            {
                                // With no queued hits, the lap ends early right after the stop.
                                if (tempList.Count == 0)
                                {
                                    break;
                                }
                                // With hits queued, a normal draw keeps flashing to the end of the
                                // lap. A collect re-spin runs the remaining cells without waiting.
                                if (!isCollectEvent)
                                {
                                    if (!childTransform.Find("selected_frame").gameObject.activeSelf)
                                    {
                                        go.SetActiveEx(false);
                                        speed = Mathf.Lerp(speed, 0.04f, 0.5f);
                                        image.DOFade(1, 0.2f).OnComplete(() =>
                                        {
                                            image.DOFade(0, 0.2f);
                                        });
                                        SoundMgr.Instance.PlayVoice("bajie_single");
                                    }

                                    yield return new WaitForSecondsRealtime(speed);
                                }
                            }
                        }
                        else if (i == rounds - 2 && k - lastIndex > gachaRewardsCount / 2 
                                                 && IsInRange(rewardIndexList[j], lastIndex) 
                                                 && IsInRange(rewardIndexList[j], childTransform.GetSiblingIndex()))
                        {
                            // In the lap before last, the wheel already slows once it is more than
                            // 6 steps past lastIndex and the reward lies within the 6 cells after
                            // both lastIndex and this cell. With lastIndex 3 and reward 5, the
                            // slowdown starts at k = 11: 8 steps in, and 5 is inside both 4..9 and
                            // 0..5.
                            if (!isCollectEvent || image.color.a == 0)
                            {
                                go.SetActiveEx(false);
                                image.DOFade(1, 0.2f).OnComplete(() =>
                                {
                                    image.DOFade(0, 0.2f);
                                });
                                SoundMgr.Instance.PlayVoice("bajie_single");
                            }
                            speed = Mathf.Lerp(speed, 0.2f, 0.5f);
                            if (!isSlowDown)
                            {
                                isSlowDown = true;
                            }

                            yield return new WaitForSecondsRealtime(speed);
                        }
                        else
                        {
                            // Ordinary step at the current speed, used in every lap before the
                            // last and in the last one until the reward is near.
                            if (!isCollectEvent || image.color.a == 0)
                            {
                                go.SetActiveEx(false);
                                image.DOFade(1, 0.2f).OnComplete(() =>
                                {
                                    image.DOFade(0, 0.2f);
                                });
                                SoundMgr.Instance.PlayVoice("bajie_single");
                            }

                            yield return new WaitForSecondsRealtime(speed);
                        }
                    }
                }
            }

            // An empty tempList means the last queued hit has been reached, so the run ends here.
            // A non-empty one starts the next step of the chain below.
            if (tempList.Count == 0)
            {
                yield return new WaitForSecondsRealtime(0.2f);
                // The end of a collect re-spin: when the gain index is 0, 1 or 2, the final
                // collect state is applied and a trail flies with the sentinel 5, whose callback
                // calls StopGacha. Other gain indices stop directly.
                if (isCollectEvent)
                {
                    QDebug.Log("收集事件动画结束");
                    // The remaining bonus indices have all been played, so the field copy is
                    // emptied.
                    this.tempList.Clear();
                    XianHeTurnTableEventInfo eventInfo = result.collectEvent;
                    if (eventInfo != null && eventInfo.eventParam != null)
                    {
                        // eventRound counts hits inside the current collect event. With bonus
                        // indices 4, 7 and 9, the hits read newCollects[0], [1] and [2]. The
                        // counter is reset to 0 here on the final hit.
                        int gainIndex = result.collectEvent.eventParam.newCollects[eventRound];
                        if (gainIndex == 0 || gainIndex == 1 || gainIndex == 2)
                        {
                            result.collectState = result.collectEvent.eventParam.finalCollectState;
                            // Targets the last filled slot of that row in the final state. A count
                            // of 3 gives slot 2.
                            int endIndex = result.collectState[gainIndex] - 1;
                            
                            StartCoroutine(TrailAnimation(result.collectEvent.eventParam.bonusIndexes[eventRound],
                                gainIndex, endIndex, false, 5));
                        }
                        else
                        {
                            StopGacha();
                        }
                        eventRound = 0;
                    }
                    else
                    {
                        StopGacha();
                    }
                }
                else
                {
                    // A normal draw is finished here, and MethodAfterGachaAnimation decides
                    // between rewards, a trail or the next request.
                    StartCoroutine(MethodAfterGachaAnimation(result));
                }
            }
            else
            {
                XianHeTurnTableEventInfo eventInfo = result.collectEvent;
                if (eventInfo != null && eventInfo.eventParam != null)
                {
                    int gainIndex = result.collectEvent.eventParam.newCollects[eventRound];
                    // Keeps the remaining indices for TrailAnimation case 4, which restarts the
                    // traversal from this field after the trail.
                    this.tempList = tempList;
                    if (gainIndex == 0 || gainIndex == 1 || gainIndex == 2)
                    {
                        // Increments the row count before taking the slot, so with 2 already
                        // collected the trail flies to slot 2 and the count becomes 3.
                        int endIndex = ++result.collectState[gainIndex] - 1;
                        
                        // Sentinel 4 makes the trail callback resume the traversal with the queued
                        // indices once the fly finishes.
                        StartCoroutine(TrailAnimation(result.collectEvent.eventParam.bonusIndexes[eventRound],
                            gainIndex, endIndex, false, 4));
                        if (coroutine != null)
                        {
                            StopCoroutine(coroutine);
                        }
                    }
                    else
                    {
                        // No row gained: the next spin starts right away. result.reward is set to
                        // the grid of the next queued index so the chip check applies to that hit.
                        result.reward = new List<BajieTurnTableRewards>() { MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids[tempList[0]] };
                        if (string.Equals("user:chip", result.reward[0].itemId))
                        {
                            result.newCollect = -1;
                        }
                        coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_ui_LItemList_RectTransform, 2, tempList, result, true));
                    }
                    // Advances to the next hit's entries in newCollects and bonusIndexes.
                    eventRound++;
                }
                else
                {
                    StopGacha();
                }
            }
        }

        /// <summary>
        /// True when rewardIndex is one of the 6 cells after itemIndex, wrapping at 12. With
        /// itemIndex 9 the cells checked are 10, 11, 0, 1, 2 and 3.
        /// </summary>
        private bool IsInRange(int rewardIndex, int itemIndex)
        {
            for (int j = 0; j < gachaRewardsCount / 2; j++)
            {
                if ((itemIndex + j + 1) % gachaRewardsCount == rewardIndex)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Flies the trail from a wheel cell to a slot in a collection row, then lights that slot
        /// and redraws the rows. collectEvent selects what follows: -1 continues or ends a run, 0
        /// to 2 start the matching collect event, 3 opens the shop, 4 resumes queued re-spins and 5
        /// stops. isContinue selects the continuous-mode table; 3 appears only there and 4 only in
        /// the other.
        /// </summary>
        private IEnumerator TrailAnimation(int startIndex, int gainIndex, int endIndex, bool isContinue, int collectEvent)
        {
            // A 0.3 s real-time pause between the wheel stop and the trail.
            yield return new WaitForSecondsRealtime(0.3f);
            // Switching the trail off and on replays whatever it runs on activation before it is
            // moved.
            m_fly_trail_RectTransform.gameObject.SetActiveEx(false);
            m_fly_trail_RectTransform.gameObject.SetActiveEx(true);
            // startIndex is a wheel cell, and gainIndex and endIndex pick a row of the gain panel
            // and a slot in it. All three must exist as children.
            m_fly_trail_RectTransform.position = m_ui_LItemList_RectTransform.GetChild(startIndex).position;
            Vector3 pos = m_rewardPanelGain_RectTransform.GetChild(gainIndex).GetChild(endIndex).position;
            m_fly_trail_RectTransform.DOMove(new Vector3(pos.x, pos.y, pos.z), 0.5f).OnComplete(() =>
            {
                m_dianliang_RectTransform.gameObject.SetActiveEx(false);
                m_dianliang_RectTransform.position = pos;
                m_dianliang_RectTransform.gameObject.SetActiveEx(true);
                SoundMgr.Instance.PlayVoice("bajie_click");
                // Redraws the rows from the base package's collectState.
                RefreshCollectState();
                if (isContinue)
                {
                    switch (collectEvent)
                    {
                        // Continuous mode with no event: after 0.5 s the next draw is requested
                        // and a fresh 5 s timeout is armed, unless the player cleared
                        // _shouldContinue.
                        case -1:
                            if (_shouldContinue)
                            {
                                Timer.DelayCallBack(0.5f, (x) =>
                                {
                                    MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqGacha("continuous");
                                    StopTimeOut();
                                    timeOutCoroutine = StartCoroutine(TimeOut());
                                });
                            }
                            else
                            {
                                StopGacha();
                            }
                            break;
                        // The effect for row 0 is restarted, then CollectEvent(0) runs 0.5 s
                        // later. Cases 1 and 2 do the same with their own effect objects.
                        case 0:
                            m_ui_hecheng_eff1_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff1_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, ud =>
                            {
                                CollectEvent(collectEvent);
                            });
                            break;
                        case 1:
                            m_ui_hecheng_eff2_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff2_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, ud =>
                            {
                                CollectEvent(collectEvent);
                            });
                            break;
                        case 2:
                            m_ui_hecheng_eff3_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff3_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, ud =>
                            {
                                CollectEvent(collectEvent);
                            });
                            break;
                        // Sentinel 3 is set by MethodAfterGachaAnimation when the server stops the
                        // run with stopReason 2. The run ends and the shop opens with an initial
                        // value of 10.
                        case 3:
                            StopGacha();
                            OpenShopView(10);
                            break;
                        case 5:
                            StopGacha();
                            break;
                    }
                }
                else
                {
                    // Single and collect mode. Here -1 only clears the animation flags, so buttons
                    // work again.
                    switch (collectEvent)
                    {
                        case -1:
                            QDebug.Log("动画结束");
                            _isAnimationPlaying = false;
                            _shouldContinue = true;
                            break;
                        case 0:
                        {
                            m_ui_hecheng_eff1_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff1_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, ud =>
                            {
                                CollectEvent(collectEvent);
                            });
                            break;
                        }
                        case 1:
                        {
                            m_ui_hecheng_eff2_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff2_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, ud =>
                            {
                                CollectEvent(collectEvent);
                            });
                            break;
                        }
                        case 2:
                        {
                            m_ui_hecheng_eff3_GameObject.SetActiveEx(false);
                            m_ui_hecheng_eff3_GameObject.SetActiveEx(true);
                            Timer.DelayCallBack(0.5f, ud =>
                            {
                                CollectEvent(collectEvent);
                            });
                            break;
                        }
                        // Resumes queued re-spins: the old traversal is stopped and a 2-lap
                        // collect traversal starts for the indices in the tempList field, with the
                        // reward set to the next target's grid.
                        case 4:
                        {
                            if (coroutine != null)
                            {
                                StopCoroutine(coroutine);
                            }

                            XianHeTurnTableGachaGetPackageResult result = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult;
                            result.reward = new List<BajieTurnTableRewards>()
                                { MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids[tempList[0]] };
                            if (string.Equals("user:chip", result.reward[0].itemId))
                            {
                                result.newCollect = -1;
                            }

                            coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_ui_LItemList_RectTransform, 2, tempList, result, true));
                            break;
                        }
                        case 5:
                            StopGacha();
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// Decides what follows a finished normal draw, using method and newCollect from the
        /// result.
        /// </summary>
        private IEnumerator MethodAfterGachaAnimation(XianHeTurnTableGachaGetPackageResult result)
        {
            // Waits one frame so this runs after the traversal coroutine that started it has
            // ended.
            yield return null;

            if (result.method == "single")
            {
                // -1 means no collection slot was gained: single draws show rewards and clear the
                // flags. 0 to 2 are row indices that lead to a trail. Any other value returns with
                // the flags still set.
                switch (result.newCollect)
                {
                    case -1:
                        MonoSingleton<XianHeTurnTableMgr>.Instance.ShowRewardXianHeTurnTable(result.reward);
                        _isAnimationPlaying = false;
                        _shouldContinue = true;
                        yield break;
                    case 0:
                    case 1:
                    case 2:
                        break;
                    default:
                        yield break;
                }

                // collectState already includes the new slot, so count minus one is the slot to
                // light.
                int endIndex = result.collectState[result.newCollect] - 1;
                // Without a collect event the trail gets -1, so it only ends or continues.
                int collectEvent = result.collectEvent?.eventType ?? -1;
                StartCoroutine(TrailAnimation(result.rewardIndex, result.newCollect, endIndex, false, collectEvent));

            }
            else if (result.method == "continuous")
            {
                switch (result.newCollect)
                {
                    case -1:
                        // With no new slot, the run continues unless the player asked to stop or
                        // the server sets needStop. With stopReason 2 the shop opens before the
                        // run stops.
                        if (_shouldContinue)
                        {
                            if (result.needStop == 1)
                            {
                                if (result.stopReason == 2)
                                {
                                    OpenShopView(10);
                                }

                                StopGacha();
                                yield break;
                            }

                            // The 0.5 s delay lets the stop settle before the next request, which
                            // also re-arms the 5 s timeout.
                            Timer.DelayCallBack(0.5f, (x) =>
                            {
                                MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqGacha("continuous");
                                StopTimeOut();
                                timeOutCoroutine = StartCoroutine(TimeOut());
                            });
                            yield break;
                        }

                        StopGacha();
                        yield break;
                    case 0:
                    case 1:
                    case 2:
                        break;
                    default:
                        yield break;
                }

                // A slot was gained during a continuous run, so the trail runs in continuous mode.
                // A server stop with reason 2 replaces the event type with 3, so the trail opens
                // the shop.
                int endIndex = result.collectState[result.newCollect] - 1;
                int collectEvent = result.collectEvent?.eventType ?? -1;
                if (result.needStop == 1 && result.stopReason == 2)
                {
                    collectEvent = 3;
                }

                StartCoroutine(TrailAnimation(result.rewardIndex, result.newCollect, endIndex, true, collectEvent));
            }
        }

        /// <summary>
        /// Ends a draw run. The flags and label are reset, then a single draw shows its rewards and
        /// refetches base data, while a continuous draw sends "stop", whose response shows the
        /// rewards in HuntSuccess.
        /// </summary>
        private void StopGacha()
        {
            ResetButton();
            m_huntContinueText_Text.text = "连续抽";
            if (string.Equals(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult.method, "single"))
            {
                // A collect event stashes the draw's rewards before it replaces result.reward for
                // its re-spins. When present, the stash is what gets shown, not the last re-spin's
                // single grid.
                if (MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList != null 
                    && MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList.Count > 0)
                {
                    MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult.reward =
                        MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList;
                }
                MonoSingleton<XianHeTurnTableMgr>.Instance.ShowRewardXianHeTurnTable(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult.reward);
                MonoSingleton<XianHeTurnTableMgr>.Instance.SendBaseReq();
            }
            else
            {
                MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqGacha("stop");
            }

            // The stash is cleared and nulled in both branches, so the next draw starts without
            // one.
            MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList?.Clear();
            MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList = null;
        }

        /// <summary>
        /// Handles the collect-event type reached by a trail. 0 shows the event banner and re-spins
        /// to the bonus indices, 1 opens the gift window, and 2 only stops the run.
        /// </summary>
        private void CollectEvent(int type)
        {
            switch (type)
            {
                case 0:
                {
                    // The bonus indices come from the event; the number of extra hits goes into
                    // the banner text.
                    List<int> rewardIndexes =
                        MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult?.collectEvent?.eventParam?.bonusIndexes;
                    m_event_num_Text.text = rewardIndexes?.Count.ToString();
                    m_shijian_GameObject.SetActiveEx(true);
                    SoundMgr.Instance.PlayVoice("bajie_caishen");
                    // Runs after the 1.5 s banner. Row 0 is emptied in the base package and on
                    // screen, so its collected slots are consumed by the event.
                    Timer.DelayCallBack(1.5f, x =>
                    {
                        m_shijian_GameObject.SetActiveEx(false);
                        Transform child = m_rewardPanelGain_RectTransform.GetChild(0);
                        MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.collectState[0] = 0;
                        int childCount = child.childCount;
                        for (int i = 0; i < childCount; i++)
                        {
                            child.GetChild(i).gameObject.SetActiveEx(false);
                        }
                        
                        if (rewardIndexes != null)
                        {
                            XianHeTurnTableGachaGetPackageResult result = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult;
                            m_huntContinueText_Text.text = "连续抽";
                            // Clearing _shouldContinue keeps a continuous run from requesting
                            // another draw after the event, so it ends through StopGacha.
                            _shouldContinue = false;
                            ResetRewardsState(0, 0.01f, m_ui_LItemList_RectTransform);
                            // The draw's rewards are stashed for StopGacha. The reward is then set
                            // to the first bonus grid so the chip fly can check it.
                            MonoSingleton<XianHeTurnTableMgr>.Instance.TempSingleGachaRandEventRewardsList = result.reward;
                            result.reward = new List<BajieTurnTableRewards>()
                                { MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.grids[rewardIndexes[0]] };
                            if (string.Equals("user:chip", result.reward[0].itemId))
                            {
                                result.newCollect = -1;
                            }
                            // Two laps in collect mode through all bonus indices. The first hit
                            // pushes the rest into tempList, and the traversal chains on from
                            // there.
                            coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_ui_LItemList_RectTransform, 2, rewardIndexes, result, true));
                        }
                        else
                        {
                            // Without bonus indices the event just ends the run.
                            StopGacha();
                            m_huntContinueText_Text.text = "连续抽";
                        }
                    });
                    break;
                }
                // Shows the gift banner for 1.5 s, then opens the gift window with the event's
                // reward and other sequences. The run is not stopped here.
                case 1:
                    m_zengli_GameObject.SetActiveEx(true);
                    SoundMgr.Instance.PlayVoice("bajie_caishen");
                    Timer.DelayCallBack(1.5f, (x) =>
                    {
                        QDebug.Log("财神赠礼");
                        m_zengli_GameObject.SetActiveEx(false);
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICaiShenGiftView>((view) =>
                            {
                                UICaiShenGiftView view_ =
                                    view as UICaiShenGiftView; 
                                if (view_ != null)
                                {
                                    view_.rewardSequence = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult?.collectEvent?.eventParam?.rewardSequence;
                                    view_.otherSequence = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult?.collectEvent?.eventParam?.otherSequence;
                                }
                            });
                    });
                    break;
                case 2:
                    StopGacha();
                    break;
            }
        }

        /// <summary>
        /// initialVal goes to the purchase window: 1 from the balance button, 10 when a run stops
        /// for stopReason 2. The product comes from the base package, or null if that is missing.
        /// </summary>
        private void OpenShopView(int initialVal)
        {
            UIFestivalZPBuyViewData data = new UIFestivalZPBuyViewData()
            {
                initialVal = initialVal,
                product = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult?.productInfo
            };
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFestivalZPBuy>(null, data);
        }

        /// <summary>
        /// The chip count before the current draw. The animation shows this value, plus hits during
        /// collect re-spins, while RefreshChip is held back.
        /// </summary>
        private long chipBefoGacha;
        public override void OnButtonClick(MButton mButton)
        {
            // Returns early when HasBeenClicked reports true for the button.
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }
            
            // Any button click hides the open tip bubble.
            ResetBubble(0);
            // Only the continuous button works while the wheel animates, so a running continuous
            // draw can be stopped.
            if (_isAnimationPlaying && mButton.eventID != (int)MButtonEventID.ui_btn_continue)
            {
                GameCommon.ShowTips("请稍候~");
                return;
            }

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.ui_btn_once:
                    // Records the chips before the request so the animation can show the count
                    // from before the draw.
                    chipBefoGacha = UserData.Instance.chip;
                    MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqGacha("single");
                    break;
                case (int)MButtonEventID.ui_btn_continue:
                    // Pressed during a continuous run: clearing _shouldContinue lets the current
                    // draw finish, and MethodAfterGachaAnimation or TrailAnimation then calls
                    // StopGacha.
                    if (_isAnimationPlaying && _shouldContinue)
                    {
                        _shouldContinue = false;
                        m_huntContinueText_Text.text = "连续抽";
                    }
                    else if (!_isAnimationPlaying && _shouldContinue)
                    {
                        // Starts a continuous run. If no response arrives within 5 s real time,
                        // TimeOut calls StopGacha.
                        chipBefoGacha = UserData.Instance.chip;
                        MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqGacha("continuous");
                        StopTimeOut();
                        timeOutCoroutine = StartCoroutine(TimeOut());
                    }
                    else
                    {
                        // A stop is already pending; _shouldContinue stays false until
                        // ResetButton.
                        GameCommon.ShowTips("请稍候~");
                    }

                    break;
                case (int)MButtonEventID.ui_btn_balance://打开购买抽奖券界面
                    OpenShopView(1);
                    break;
                case (int)MButtonEventID.ui_back:
                    CloseView();
                    break;
                case (int)MButtonEventID.ui_rule:
                    BaseConfigItem configGuanJun;
                    // The rule window opens only when the GuanJunRule config entry exists. Title
                    // and content are each set only if the entry provides them.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out configGuanJun,
                        "GuanJunRule"))
                    {
                        CommonRuleViewData param = new CommonRuleViewData();
                        string title;
                        if (configGuanJun.TryGetString(out title, "title"))
                        {
                            param.title = title;
                        }
                        string content;
                        if (configGuanJun.TryGetString(out content, "content"))
                        {
                            param.content = content;
                        }
                        MonoSingleton<DDZUIMgr>.Instance
                            .OpenWindow<UICommonRule>(null, param);
                    }
                    break;
                case (int)MButtonEventID._detailBtn:
                    // The detail view gets the VIP bonus list before InitContent builds from it.
                    MonoSingleton<DDZUIMgr>.Instance
                        .OpenWindow<UITurntableGameDetailView>((view) =>
                        {
                            (view as UITurntableGameDetailView).vipBonusList = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult?.vipK;
                            (view as UITurntableGameDetailView).InitContent();
                        });
                    break;
                case (int)MButtonEventID.btn_diamond:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
                case (int)MButtonEventID._btn_coin:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    break;
                case (int)MButtonEventID.ui_yulan:
                    // A role prize opens the role preview. Other prizes open the table preview at
                    // z -2000, which closes itself after 3.7 s.
                    if (Singleton<DecorationMgr>.Instance.IsRoleItem(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supreme))
                    {
                        GameCommon.PreviewRole(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supreme);
                    }
                    else
                    {
                        MonoSingleton<DDZUIMgr>.Instance
                            .OpenWindow<UIPreviewTableShowView>((view) =>
                            {              
                                UIPreviewTableShowView view_ =
                                    view as UIPreviewTableShowView; 
                                if (view_ != null)
                                {
                                    view_.m_rewardShow_RectTransform.localPosition = new Vector3(0, 0, -2000);
                                    view_.SetView(MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.supreme, "", true);
                                    view_.SetDelayClose(3.7f);
                                }
                            });
                    }
                    break;
            }
        }

        /// <summary>
        /// The pending 5 s timeout for a continuous request, cancelled when a continuous response
        /// or a failure arrives.
        /// </summary>
        private Coroutine timeOutCoroutine;

        private IEnumerator TimeOut()
        {
            // Real-time wait, so the 5 s limit is independent of Time.timeScale.
            yield return new WaitForSecondsRealtime(5f);
            StopGacha();
        }

        /// <summary>
        /// 1 shows a bubble for TipsItemIdInfo at tipsPos, and any other value hides it. Nothing is
        /// shown while TipsItemIdInfo is null.
        /// </summary>
        private void ResetBubble(int isOpen)
        {
            if (isOpen == 1)
            {
                BajieTurnTableRewards info = MonoSingleton<XianHeTurnTableMgr>.Instance.TipsItemIdInfo;
                if (info != null)
                {
                    GameCommon.ResetBubble(m_BubbleTips_RectTransform, MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos,
                        info.itemId, info.count);
                }
            }
            else
            {
                m_BubbleTips_RectTransform.gameObject.SetActiveEx(false);
            }
        }

        private void ResetBubbleByText(string nameStr, string text, string path)
        {
            // Moves the stored anchor 20 units back on z before showing a text bubble.
            Vector3 tipsPos = new Vector3(MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos.x, MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos.y, MonoSingleton<XianHeTurnTableMgr>.Instance.tipsPos.z - 20);
            GameCommon.ResetBubble(m_BubbleTips_RectTransform, tipsPos, text, nameStr, path);
        }

        //状态重置
        private void ResetButton()
        {
            // Brings the view back to idle: buttons are enabled again, a later continuous click
            // starts a new run, and the label returns to the start text.
            _isAnimationPlaying = false;
            _shouldContinue = true;
            m_huntContinueText_Text.text = "连续抽";
        }

        /// <summary>
        /// The handle is not cleared, so stopping it again later only affects the finished
        /// coroutine.
        /// </summary>
        private void StopTimeOut()
        {
            if (timeOutCoroutine != null)
            {
                StopCoroutine(timeOutCoroutine);
            }
        }

        //gacha失败
        private void GachaFail()
        {
            // A failed draw cancels the timeout and re-enables the buttons without showing any
            // reward.
            StopTimeOut();
            ResetButton();
        }

        private void RefreshChip()
        {
            // Skipped during animations so the chip text keeps the value the wheel animation
            // writes.
            if (!_isAnimationPlaying)
            {
                m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            }
        }

        private void RefreshBaseInfo(string proId)
        {
            // Only a purchase of this turntable's product triggers a refetch of the base data.
            if (string.Equals(proId, MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableBasePackageResult.productInfo.productId))
            {
                MonoSingleton<XianHeTurnTableMgr>.Instance.SendBaseReq();
            }
        }
        
        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGuanJunTurnTableView>();
            // After closing, the activity collection info is requested again.
            Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
        }
    }
}
