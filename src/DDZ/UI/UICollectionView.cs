/*
 * Runs the collection screen: a column of tab buttons is built from UICollectionMgr's
 * CollectionResult, and choosing the role tab or a dou_shen sub-tab sends a data request and
 * switches which content panel is visible. Replies reach the view through EventCenter handlers
 * that Awake registers and OnDestroy removes. Collection_RefreshView rebuilds the tabs,
 * Collection_RefreshSpecificInfo picks one of three refresh methods by the manager's
 * CurrCollectionInfoTab, and UpdateUserTopAssets redraws the coin and diamond counts.
 * currClickTabBtnGo and currShowContent keep the selected tab and the visible panel between calls,
 * and ruleId keeps the rule page the rule button opens. Holding a progress badge previews its
 * reward, and tapping an unowned reward opens a detail popup with actions for obtaining it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EvmeTia;
using UnityEngine.UI;
namespace DDZ.UI
{
    /// <summary>
    /// 收集界面
    /// </summary>
    public class UICollectionView : UIBaseView
    {
        #region -- 视图组件 --
        //标题
        public MText m_titleName_MText;

        //金币
        public Text m_coin_Text;

        //钻石
        public Text m_diamond_Text;

        //标签按钮列表
        public MScrollView m_tabBtnList_MScrollView;

        //标签按钮节点
        public GameObject m_tabBtnItem_GameObject;

        //斗神收集
        public GameObject m_doushen_GameObject;

        //斗神奖励收集
        public GameObject m_doushenReward_GameObject;

        //角色收集
        public GameObject m_role_GameObject;

        //解释说明
        public GameObject m_explainView_GameObject;

        /// <summary>
        /// Tooltip panel reused for every reward preview: showRewardTip fills and shows it, and the
        /// pointer-up handlers on the progress badges hide it again.
        /// </summary>
        public GameObject m_rewardTips_GameObject;
        #endregion

        /// <summary>
        /// Content panel currently visible (doushen, doushen reward or role). Each switch hides the
        /// stored panel before showing the new one. It is null until the first switch, which is why
        /// those calls use the null-conditional operator.
        /// </summary>
        private GameObject currShowContent;

        /// <summary>
        /// Tab button object last selected. onClickTabBtn collapses it before replacing it, and
        /// tabBtn reads it without a null check, so tabBtn must only run after this has been set.
        /// </summary>
        private GameObject currClickTabBtnGo;

        //按钮列表
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Rule page key passed to OpenRuleView by the rule button. It stays empty until a tab sets
        /// it to the doushen or role key.
        /// </summary>
        private string ruleId = "";

        /// <summary>
        /// Maps MButton.eventID to an action in OnButtonClick: _closeBtn is 1 and the others follow
        /// as 2, 3 and 4. An eventID outside these values matches no case, and the click does
        /// nothing.
        /// </summary>
        enum MButtonEventID
        {
            _closeBtn = 1,
            _ruleBtn,
            coinBtn,
            diamondBtn,
        }

        /// <summary>
        /// Runs the base setup and then InitUi, which rebinds the serialized fields from this
        /// object's UIRuntimeComponents.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            var uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset is followed by ten CurrentObject reads, each cast to a different type. The
            // order of these assignments is therefore tied to the order of the objects the
            // component holds, and inserting or moving one would shift every field after it.
            uIRuntimeComponents.Reset();
            m_titleName_MText = uIRuntimeComponents.CurrentObject() as MText;
            m_coin_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_diamond_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_tabBtnList_MScrollView = uIRuntimeComponents.CurrentObject() as MScrollView;
            m_tabBtnItem_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_doushen_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_doushenReward_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_role_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_explainView_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_rewardTips_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
        }

        /// <summary>
        /// 注册按钮
        /// </summary>
        private void RegisterButton()
        {
            // Takes the button list held by this object's UIRuntimeComponents and connects each
            // button to OnButtonClick.
            var uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uIRuntimeComponents.ButtonList;
            // AddButtonListener may append to ButtonList. Walking from the end means any appended
            // entry lies past the starting index and is not visited again.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// 卸载按钮
        /// </summary>
        private void UnRegisterButton()
        {
            // RemoveButtonListener removes the current entry from ButtonList. Walking backwards
            // keeps the lower indices still to be visited valid while entries disappear.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            // Empties whatever remains and releases the list's spare capacity.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 添加按钮回调
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // The Contains check stops a button that is registered twice from appearing twice
                // in ButtonList.
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Existing listeners are cleared before OnButtonClick is added, so calling this
                // again for the same button does not stack a second handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 卸载按钮回调
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Clears the button's onClick listeners and drops it from ButtonList. A null
                // button is ignored.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            // InitView first sends its event and fills the top counters. The buttons are wired
            // next, and the four EventCenter handlers are registered last.
            base.Awake();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        /// <summary>
        /// 注册ui界面相关的事件
        /// </summary>
        public void RegisterEventHandler()
        {
            //更新用户顶部材料数量
            EventCenter.Instance.Register(EventCenter.Event.UpdateUserTopAssets, UpdateUserTopAssets);
            // refreshView rebuilds the tab column from CollectionResult. refreshSpecificInfo fills
            // a content panel from the manager's CurrCollectionInfoTab and
            // CurrCollectionInfoPackage.
            EventCenter.Instance.Register(EventCenter.Event.Collection_RefreshView, refreshView);
            EventCenter.Instance.Register(EventCenter.Event.Collection_RefreshSpecificInfo, refreshSpecificInfo);
            // On ConnectServer the view asks for base info again, after a short delay.
            EventCenter.Instance.Register(EventCenter.Event.ConnectServer, ConnectServer);
        }
        /// <summary>
        /// 注销ui界面相关的事件
        /// </summary>
        public void UnRegisterEventHandler()
        {
            // Each Unregister pairs with a Register in RegisterEventHandler that uses the same
            // method group, so all four handlers are removed.
            EventCenter.Instance.Unregister(EventCenter.Event.UpdateUserTopAssets, UpdateUserTopAssets);
            EventCenter.Instance.Unregister(EventCenter.Event.Collection_RefreshView, refreshView);
            EventCenter.Instance.Unregister(EventCenter.Event.Collection_RefreshSpecificInfo, refreshSpecificInfo);
            EventCenter.Instance.Unregister(EventCenter.Event.ConnectServer, ConnectServer);
        }

        private void ConnectServer()
        {
            // Waits 0.2 seconds, then sends SendReqBaseInfo through UICollectionMgr.
            GameCommon.DelayCallBack(0.2f, () => {
                Singleton<UICollectionMgr>.Instance.SendReqBaseInfo();
            });
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Undoes what Awake set up: listeners are removed from the buttons, and then the
            // EventCenter handlers are unregistered.
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        /// <summary>
        /// 初始化视图
        /// </summary>
        public void InitView()
        {
            // Sends Doushen_IsClickedCollectionBtn each time Awake runs, then reads UserData for
            // the counters. m_coin_Text and m_diamond_Text must already be assigned at that point,
            // either serialized or through InitUi.
            EventCenter.Instance.SendEvent(EventCenter.Event.Doushen_IsClickedCollectionBtn);
            UpdateUserTopAssets();
        }

        /// <summary>
        /// 监听按钮点击
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null) return;
            // A null button, or one for which HasBeenClicked returns true, is ignored.
            if (mButton.HasBeenClicked()) return;
            // The button's eventID chooses the branch: 1 closes the view, 2 opens the rule page
            // for ruleId, and 3 and 4 open the store on the coin or diamond page.
            var eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID._closeBtn:
                    {
                        closeView();
                    }
                    break;
                case MButtonEventID._ruleBtn:
                    {
                        // ruleId depends on the last tab selected, and it is empty if no tab has
                        // set it yet.
                        Singleton<ActivityCollectionMgr>.Instance.OpenRuleView(ruleId);
                    }
                    break;
                case MButtonEventID.coinBtn:
                    {
                        MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    }
                    break;
                case MButtonEventID.diamondBtn:
                    {
                        MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    }
                    break;
            }
        }

        /// <summary>
        /// 更新用户顶部材料数量
        /// </summary>
        private void UpdateUserTopAssets()
        {
            // Both counts pass through ConvertLongNum2DisplayStr before display. This runs from
            // InitView and on every UpdateUserTopAssets event.
            m_coin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);            
            m_diamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

        //刷新视图
        private void refreshView()
        {
            // Nothing happens unless CollectionResult exists and has at least one tab. That
            // guarantee also means the loop below leaves at least one child under content for
            // GetChild(0).
            if (Singleton<UICollectionMgr>.Instance.CollectionResult != null && Singleton<UICollectionMgr>.Instance.CollectionResult.tabs != null && Singleton<UICollectionMgr>.Instance.CollectionResult.tabs.Count > 0)
            {
                int tabCount = Singleton<UICollectionMgr>.Instance.CollectionResult.tabs.Count;
                // Tab buttons are reused in place, and extra ones are cloned from the template.
                // Hiding everything first keeps surplus buttons from a longer earlier list hidden,
                // because only the first tabCount are shown again.
                GameCommon.HideAllChild(m_tabBtnList_MScrollView.content);
                GameObject go;
                for (int i = 0; i < tabCount; i++)
                {
                    // Children already under content are reused by index, and only indices past
                    // childCount clone m_tabBtnItem_GameObject. With 3 existing children and 5
                    // tabs, indices 0 to 2 are reused and 3 to 4 are cloned.
                    if (i < m_tabBtnList_MScrollView.content.childCount)
                    {
                        go = m_tabBtnList_MScrollView.content.GetChild(i).gameObject;
                    }
                    else
                    {
                        go = UnityEngine.Object.Instantiate(m_tabBtnItem_GameObject, m_tabBtnList_MScrollView.content);
                    }
                    // refreshTabBtn fills the object from tabs[i] and makes it visible.
                    refreshTabBtn(go,i);
                }

                // If the tab group already has a selected button, its TabInfo is applied again
                // directly through tabBtn, which skips the collapse step. Otherwise the first tab
                // is selected through onClickTabBtn, which also sets currClickTabBtnGo, the field
                // tabBtn depends on.
                var mButtonGroup = m_tabBtnList_MScrollView.content.GetComponent<MButtonGroup>();
                if(mButtonGroup.currMButton != null)
                {
                    // Tab buttons carry their TabInfo in paramObject, set in refreshTabBtn.
                    var tabInfo = mButtonGroup.currMButton.paramObject as TabInfo;
                    tabBtn(tabInfo);
                }
                else
                {
                    var mButton = m_tabBtnList_MScrollView.content.GetChild(0).GetComponent<MButton>();
                    onClickTabBtn(mButton);
                }
            }
        }

        private void refreshTabBtn(GameObject go, int index)
        {
            // index must be within CollectionResult.tabs; refreshView only passes 0 to tabCount -
            // 1.
            var tabInfo = Singleton<UICollectionMgr>.Instance.CollectionResult.tabs[index];

            var uIRuntimeComponents = go.GetComponent<UIRuntimeComponents>();
            // The tab item's objects are read in this order: normal text, selected text, red dot,
            // then two effect objects that this method does not use.
            uIRuntimeComponents.Reset();
            var normal_MText = uIRuntimeComponents.CurrentObject() as MText;
            var selected_MText = uIRuntimeComponents.CurrentObject() as MText;
            var redDotGo = uIRuntimeComponents.CurrentObject() as GameObject;
            var selectedNotEffect_UIEffect = uIRuntimeComponents.CurrentObject() as GameObject;
            var selectedEffect_UIEffect = uIRuntimeComponents.CurrentObject() as GameObject;

            normal_MText.text = tabInfo.tabName;
            selected_MText.text = tabInfo.tabName;
            // The red dot shows only when redPoint is positive, so 0 or a negative value hides it.
            redDotGo.SetActiveEx(tabInfo.redPoint > 0);

            var mButton = go.GetComponent<MButton>();
            // onClickTabBtn and refreshView read this TabInfo back from paramObject.
            mButton.paramObject = tabInfo;
            mButton.AddListener(onClickTabBtn);
            go.SetActiveEx(true);
        }

        /// <summary>
        /// 点击标签按钮
        /// </summary>
        /// <param name="mButton"></param>
        private void onClickTabBtn(MButton mButton)
        {
            // Ignores a null button, or one for which HasBeenClicked returns true.
            if (mButton == null) return;
            if (mButton.HasBeenClicked()) return;

            // Collapses the previously selected tab before switching: its sub-tab content scales
            // to zero height and the button shrinks back to 80 high, both over 0.2 seconds. On the
            // first click currClickTabBtnGo is null and this step is skipped.
            if (currClickTabBtnGo != null)
            {
                var uIRuntimeComponents = currClickTabBtnGo.GetComponent<UIRuntimeComponents>();
                // Objects are read in the same order as in tabBtn: normal text, selected text,
                // icon, sub-tab content and sub-tab template. Only the content object is used
                // here.
                uIRuntimeComponents.Reset();
                var normal_MText = uIRuntimeComponents.CurrentObject() as MText;
                var selected_MText = uIRuntimeComponents.CurrentObject() as MText;
                var icon_MImage = uIRuntimeComponents.CurrentObject() as MImage;
                var content_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
                var tabBtnItem_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;

                content_GameObject.transform.DOScaleY(0, 0.2f);
                var rectTransform = currClickTabBtnGo.GetComponent<RectTransform>();
                DOTweenModuleUI.DOSizeDelta(rectTransform, new Vector2(rectTransform.sizeDelta.x , 80), 0.2f);
            }

            // Recorded before tabBtn runs, because tabBtn reads currClickTabBtnGo.
            currClickTabBtnGo = mButton.gameObject;
            var tabInfo = mButton.paramObject as TabInfo;
            tabBtn(tabInfo);
        }

        private void tabBtn(TabInfo data)
        {
            var rectTransform = currClickTabBtnGo.GetComponent<RectTransform>();
            // Snaps the selected tab to 80 high first. The dou_shen branch then animates it taller
            // when there are sub-tabs, and any other tab stays at 80.
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 80);
            var tabId = data.tabId;
            // Only dou_shen and role_collect are handled; any other tabId changes nothing beyond
            // the height reset.
            switch (tabId)
            {
                case "dou_shen":
                    {
                        // Sets the rule key and title for this tab. The visible panel is not
                        // switched here; doushenSubBtn switches it for the selected sub-tab.
                        ruleId = "doushenCollect";
                        m_titleName_MText.text = "斗神收集";
                        var uIRuntimeComponents = currClickTabBtnGo.GetComponent<UIRuntimeComponents>();
                        uIRuntimeComponents.Reset();
                        var normal_MText = uIRuntimeComponents.CurrentObject() as MText;
                        var selected_MText = uIRuntimeComponents.CurrentObject() as MText;
                        var icon_MImage = uIRuntimeComponents.CurrentObject() as MImage;
                        var content_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
                        var tabBtnItem_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;

                        // Sub-tab buttons are built only when subTabs is non-empty. Otherwise the
                        // content area is hidden and the visible panel is left as it was.
                        if (data.subTabs != null && data.subTabs.Count > 0)
                        {
                            // Hides every existing sub-tab button first, so leftovers from a
                            // longer earlier list stay hidden; only the first subTabCount are
                            // shown again.
                            GameCommon.HideAllChild(content_GameObject.transform);
                            content_GameObject.SetActiveEx(true);
                            var subTabCount = data.subTabs.Count;
                            GameObject go;
                            for (int i = 0; i < subTabCount; i++)
                            {
                                // Reuses an existing child by index, or clones the tab's own
                                // sub-tab template into content.
                                if (i < content_GameObject.transform.childCount)
                                {
                                    go = content_GameObject.transform.GetChild(i).gameObject;
                                }
                                else
                                {
                                    go = UnityEngine.Object.Instantiate(tabBtnItem_GameObject, content_GameObject.transform);
                                }

                                var uIRuntimeComponents1 = go.GetComponent<UIRuntimeComponents>();
                                // Sub-tab objects are read as normal text, selected text and red
                                // dot, in that order.
                                uIRuntimeComponents1.Reset();
                                normal_MText = uIRuntimeComponents1.CurrentObject() as MText;
                                selected_MText = uIRuntimeComponents1.CurrentObject() as MText;
                                var redDotGo = uIRuntimeComponents1.CurrentObject() as GameObject;
                                var subTabInfo = data.subTabs[i];
                                normal_MText.text = subTabInfo.tabName;
                                selected_MText.text = subTabInfo.tabName;
                                redDotGo.SetActiveEx(subTabInfo.redPoint > 0);

                                var mButton = go.GetComponent<MButton>();
                                // paramObject holds the SubTabInfo that onClickDoushenSubBtn and
                                // the group check below read back.
                                mButton.paramObject = subTabInfo;
                                mButton.AddListener(onClickDoushenSubBtn);
                                go.SetActiveEx(true);
                            }
                            // If this content's MButtonGroup already has a selected sub-tab, that
                            // sub-tab's tabId is applied again directly. Otherwise child 0, which
                            // the loop has just filled, is selected through onClickDoushenSubBtn.
                            var mButtonGroup = content_GameObject.GetComponent<MButtonGroup>();
                            if(mButtonGroup.currMButton != null)
                            {
                                var subTabInfo = mButtonGroup.currMButton.paramObject as SubTabInfo;
                                doushenSubBtn(subTabInfo.tabId);
                            }
                            else
                            {
                                var mButton = content_GameObject.transform.GetChild(0).GetComponent<MButton>();
                                onClickDoushenSubBtn(mButton);
                            }
                            
                            // Sizes the content to 80 per sub-tab, sets its Y scale to 0, and then
                            // grows it to 1 over 0.2 seconds.
                            var content_RectTransform = content_GameObject.GetComponent<RectTransform>();
                            content_RectTransform.sizeDelta = new Vector2(content_RectTransform.sizeDelta.x, subTabCount * 80);
                            content_GameObject.transform.localScale = new Vector3(1, 0, 1);
                            content_GameObject.transform.DOScaleY(1, 0.2f);

                            var rectTransform1 = currClickTabBtnGo.GetComponent<RectTransform>();
                            // The tab button's height tweens to cover itself plus its sub-tabs.
                            // With 2 sub-tabs, the content is 160 high and the button goes from 80
                            // to (2 + 1) * 80 = 240.
                            DOTweenModuleUI.DOSizeDelta(rectTransform1, new Vector2(rectTransform1.sizeDelta.x, (subTabCount + 1) * 80), 0.2f);
                        }
                        else
                        {
                            content_GameObject.SetActiveEx(false);
                        }
                    }
                    break;
                case "role_collect":
                    {
                        ruleId = "roleCollect";
                        m_titleName_MText.text = "角色收集";

                        // Requests role data. The panel is filled later by refreshRoleInfo, which
                        // refreshSpecificInfo calls for the roleCollectInfo tab id.
                        Singleton<UICollectionMgr>.Instance.SendReqRoleInfo();

                        // Hides the previously shown panel, if any, and makes the role panel the
                        // current one.
                        var preGo = currShowContent;
                        preGo?.SetActiveEx(false);
                        m_role_GameObject.SetActiveEx(true);
                        currShowContent = m_role_GameObject;

                        // Reports the role tab selection to GAManager.
                        string[] gASpirit1 = new string[] {"card1","rolesCollect_btn" };
                        GAManager.Instance.track(GAManager.EventType.game, "rolesCollect", gASpirit1);
                    }
                    break;
            }
        }

        /// <summary>
        /// 点击斗神子标签按钮
        /// </summary>
        /// <param name="mButton"></param>
        private void onClickDoushenSubBtn(MButton mButton)
        {
            // Ignores a null button, or one for which HasBeenClicked returns true. Otherwise it
            // applies the tabId of the SubTabInfo stored on the button.
            if (mButton == null) return;
            if (mButton.HasBeenClicked()) return;

            var subTabInfo = mButton.paramObject as SubTabInfo;
            doushenSubBtn(subTabInfo.tabId);
        }

        /// <summary>
        /// Each known sub-tab id sends its request, swaps the visible panel through currShowContent
        /// and reports to GAManager. An unknown id does nothing.
        /// </summary>
        private void doushenSubBtn(string tabId)
        {
            switch (tabId)
            {
                case "dou_shen_collect":
                    {
                        // The doushen panel is shown at once; its list is filled when
                        // refreshSpecificInfo handles doushenCollectListInfo.
                        Singleton<UICollectionMgr>.Instance.SendReqDoushenInfo();

                        var preGo = currShowContent;
                        preGo?.SetActiveEx(false);
                        m_doushen_GameObject.SetActiveEx(true);
                        currShowContent = m_doushen_GameObject;

                        string[] gASpirit1 = new string[] {"card1","kace" };
                        GAManager.Instance.track(GAManager.EventType.game, "doushen_qiehuan_btn", gASpirit1);
                    }
                    break;
                case "dou_shen_reward_collect":
                    {
                        // Same steps for the reward panel, which refreshDoushenRewardInfo fills
                        // for the doushenRewardCollectInfo tab id.
                        Singleton<UICollectionMgr>.Instance.SendReqDoushenRewardInfo();

                        var preGo = currShowContent;
                        preGo?.SetActiveEx(false);
                        m_doushenReward_GameObject.SetActiveEx(true);
                        currShowContent = m_doushenReward_GameObject;

                        string[] gASpirit1 = new string[] {"card1","jiangli"};
                        GAManager.Instance.track(GAManager.EventType.game, "doushen_qiehuan_btn", gASpirit1);
                    }
                    break;
            }
        }

        //刷新具体收集信息界面
        private void refreshSpecificInfo()
        {
            // Needs both a non-empty tab id and a non-null package. The tab id chooses which
            // refresh method casts the package, and an unlisted id is ignored.
            if (!string.IsNullOrEmpty(Singleton<UICollectionMgr>.Instance.CurrCollectionInfoTab) && Singleton<UICollectionMgr>.Instance.CurrCollectionInfoPackage != null)
            {
                var tabId = Singleton<UICollectionMgr>.Instance.CurrCollectionInfoTab;
                switch (tabId)
                {
                    case "doushenCollectListInfo":
                        refreshDoushenInfo();
                        break;
                    case "doushenRewardCollectInfo":
                        refreshDoushenRewardInfo();
                        break;
                    case "roleCollectInfo":
                        refreshRoleInfo();
                        break;
                }
            }
        }

        /// <summary>
        /// 刷新斗神收集界面
        /// </summary>
        private void refreshDoushenInfo()
        {
            //将新标记去掉
            PlayerPrefs.SetInt(string.Format("doushenCollectIsNew_{0}", AppInfoManager.Version), -1);

            // The PlayerPrefs key above includes AppInfoManager.Version, so the stored -1 applies
            // per app version. The package is cast to DoushenCollectionPackage, and
            // refreshSpecificInfo only calls this method for doushenCollectListInfo.
            var data = (Singleton<UICollectionMgr>.Instance.CurrCollectionInfoPackage as DoushenCollectionPackage).result;

            var uIRuntimeComponents = m_doushen_GameObject.GetComponent<UIRuntimeComponents>();
            // Panel objects are read as the list view first, then the item template.
            uIRuntimeComponents.Reset();
            var doushenList_MScrollView = uIRuntimeComponents.CurrentObject() as MScrollView;
            var itemPrefab_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;

            // The list binds data.contents by index: the callback receives an item object and its
            // index and fills that object from contents[index].
            doushenList_MScrollView.InitForLoop(itemPrefab_GameObject, 2, data.contents.Count, (itemInfo) =>
            {
                var go = itemInfo.itemGO;
                var index = itemInfo.itemIndex;
                var collectionItemInfo = data.contents[index];

                var itemComponents = go.GetComponent<UIRuntimeComponents>();
                // Item objects are read in this order: icon, icon mask, up image, hold mask, new
                // tip, period text, subject text, hold-image new tip.
                itemComponents.Reset();
                var icon_MImage = itemComponents.CurrentObject() as MImage;
                var iconMask_GameObject = itemComponents.CurrentObject() as GameObject;
                var m_up_MImage = itemComponents.CurrentObject() as MImage;
                var holdIconMask_GameObject = itemComponents.CurrentObject() as GameObject;
                var newTips_GameObject = itemComponents.CurrentObject() as GameObject;
                var normal_MText = itemComponents.CurrentObject() as MText;
                MText selected_MText = itemComponents.CurrentObject() as MText;
                var holdImageNewTips_GameObject = itemComponents.CurrentObject() as GameObject;

                // These three start hidden on every bind, so the showState branches below only
                // switch on what their state needs and nothing is left over from an earlier
                // binding of the same object.
                iconMask_GameObject.SetActiveEx(false);
                m_up_MImage.gameObject.SetActiveEx(false);
                holdImageNewTips_GameObject.SetActiveEx(false);

                // The icon path is built from periodId; for periodId 3 it ends in
                // collect_img_main_s3.
                var spritePath = string.Format("Extend/Doushen/common/collect_img_main_s{0}", collectionItemInfo.periodId);

                // Once the icon has loaded, the up image copies the icon's sprite. Both images are
                // checked for null first.
                GameCommon.LoadImage(icon_MImage, spritePath, ImageSizeType.None, () => {                   
                    if(m_up_MImage != null && icon_MImage != null)
                    {
                        m_up_MImage.sprite = icon_MImage.sprite;
                    }
                });

                //未解锁并且不可点击
                if (collectionItemInfo.showState == 1)
                {
                    // State 1: the hold-image new tip follows isNew > 0, the up image is shown and
                    // the icon is grayed.
                    holdImageNewTips_GameObject.SetActiveEx(collectionItemInfo.isNew > 0);
                    m_up_MImage.gameObject.SetActiveEx(true);
                    icon_MImage.SetGray(true);
                }
                //未解锁并且可点击图鉴完全
                else if (collectionItemInfo.showState == 2)
                {
                    // State 2: only the gray is removed; the masks and tips stay hidden from the
                    // reset above.
                    icon_MImage.SetGray(false);
                }
                //解锁
                else
                {
                    // Any other showState: the hold-image new tip follows isNew, the icon mask is
                    // shown and the icon is grayed.
                    holdImageNewTips_GameObject.SetActiveEx(collectionItemInfo.isNew > 0);
                    iconMask_GameObject.SetActiveEx(true);
                    icon_MImage.SetGray(true);
                }

                // cornerMarkState 2 shows the hold mask and 1 shows the new tip; any other value
                // shows neither.
                holdIconMask_GameObject.SetActiveEx(collectionItemInfo.cornerMarkState == 2);
                newTips_GameObject.SetActiveEx(collectionItemInfo.cornerMarkState == 1);
                // The period text is formatted from periodId, and the second text holds
                // subjectName.
                normal_MText.text = string.Format("第{0}期", collectionItemInfo.periodId);
                selected_MText.text = collectionItemInfo.subjectName;

                var mButton = go.GetComponent<MButton>();
                // onClickDoushenItemBtn reads the DoushenCollectionItemInfo back from paramObject.
                mButton.paramObject = collectionItemInfo;
                mButton.AddListener(onClickDoushenItemBtn);
            });    
        }

        /// <summary>
        /// 刷新斗神奖励收集界面
        /// </summary>
        private void refreshDoushenRewardInfo()
        {
            // Cast to DoushenRewardCollectionPackage; this method is reached only for the
            // doushenRewardCollectInfo tab id.
            var data = (Singleton<UICollectionMgr>.Instance.CurrCollectionInfoPackage as DoushenRewardCollectionPackage).result;
            var uIRuntimeComponents = m_doushenReward_GameObject.GetComponent<UIRuntimeComponents>();
            // Panel objects are read as shelf list, shelf template, tab strip and tab template, in
            // that order.
            uIRuntimeComponents.Reset();
            var doushenRewardList_MScrollView = uIRuntimeComponents.CurrentObject() as MScrollView;
            var itemPrefab_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;

            var tabBtnList_MScrollView = uIRuntimeComponents.CurrentObject() as MScrollView;
            var tabBtnItem_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;

            var shelfCount = data.shelves.Count;
            // One row per shelf. Each row holds its own list of rewards plus a progress badge for
            // the shelf's first target.
            doushenRewardList_MScrollView.InitForLoop(itemPrefab_GameObject, 1, shelfCount, (itemInfo) => 
            {
                var itemComponents = itemInfo.itemGO.GetComponent<UIRuntimeComponents>();
                // Row objects are read as reward list, reward template, shelf name, progress
                // group, slider, progress text, progress button and shine effect.
                itemComponents.Reset();
                var rewardList_MScrollView = itemComponents.CurrentObject() as MScrollView;
                var rewardItemPrefab_GameObject = itemComponents.CurrentObject() as GameObject;
                var name_MText = itemComponents.CurrentObject() as MText;
                var progress_GameObject = itemComponents.CurrentObject() as GameObject;
                var progress_Slider = itemComponents.CurrentObject() as Slider;
                var progress_Text = itemComponents.CurrentObject() as Text;
                MButton progress_MButton = itemComponents.CurrentObject() as MButton;
                var shiny_GameObject = itemComponents.CurrentObject() as GameObject;

                //子数据
                var shelfInfo = data.shelves[itemInfo.itemIndex];
                // The inner list binds shelfInfo.rewards by index in the same way, with an extra
                // true argument that the outer call does not pass.
                rewardList_MScrollView.InitForLoop(rewardItemPrefab_GameObject, 1, shelfInfo.rewards.Count, (itemInfo1) => {
                    var itemGo = itemInfo1.itemGO;
                    var index1 = itemInfo1.itemIndex;
                    var collectionItemInfo = shelfInfo.rewards[index1];

                    var uIRuntimeComponents1 = itemGo.GetComponent<UIRuntimeComponents>();
                    uIRuntimeComponents1.Reset();
                    var mask_GameObject = uIRuntimeComponents1.CurrentObject() as GameObject;
                    var icon_MImage = uIRuntimeComponents1.CurrentObject() as MImage;
                    var itemName_MText = uIRuntimeComponents1.CurrentObject() as MText;
                    var itemBg_Image = uIRuntimeComponents1.CurrentObject() as Image;

                    // Copies the shelf id onto the reward so that showDoushenExplainView can apply
                    // the paizhuo icon layout from the item alone.
                    collectionItemInfo.shelfId = shelfInfo.shelfId;
                    // An owned value of 0 or less shows the lock mask and grays both the icon and
                    // the background.
                    mask_GameObject.SetActiveEx(collectionItemInfo.owned <= 0);
                    icon_MImage.SetGray(collectionItemInfo.owned <= 0);
                    itemBg_Image.SetGray(collectionItemInfo.owned <= 0);

                    // Each bind resets the icon to 200x200 and hides the background. The paizhuo
                    // shelf then shows the background and resizes the icon to 170x140 once its
                    // image has loaded.
                    icon_MImage.GetComponent<RectTransform>().sizeDelta = Vector2.one * 200;
                    itemBg_Image.gameObject.SetActiveEx(false);
                    if (shelfInfo.shelfId == "paizhuo")
                    {
                        itemBg_Image.gameObject.SetActiveEx(true);
                        GameCommon.LoadImageByItemId(icon_MImage, "item", collectionItemInfo.itemId, "imagePath", () =>
                        {
                            icon_MImage.GetComponent<RectTransform>().sizeDelta = new Vector2(170,140);
                        }, ImageSizeType.NativeSizeScale);
                    }
                    else
                    {
                        GameCommon.LoadImageByItemId(icon_MImage, "item", collectionItemInfo.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                    }
                    // The reward name comes from the item config's name field.
                    GameCommon.SetTextByItemId(itemName_MText, "item", collectionItemInfo.itemId, "name");

                    var btn_MButton = itemInfo1.itemGO.GetComponent<MButton>();
                    // Old listeners are cleared on every bind. Only unowned rewards (owned < 1)
                    // get a click that opens the explain view, so tapping an owned reward does
                    // nothing.
                    btn_MButton.RemoveAllListeners();
                    if (collectionItemInfo.owned < 1)
                    {
                        btn_MButton.paramObject = collectionItemInfo;
                        btn_MButton.AddListener((mb) => {
                            // The item is read back from the button's paramObject at click time.
                            var collectionItemInfo1 = btn_MButton.paramObject as DoushenRewardCollectionItemInfo;
                            showDoushenExplainView(collectionItemInfo1);
                        });
                    }
                }, true);

                name_MText.text = shelfInfo.shelfName;
                List<DoushenRewardCollectionSubTarget> subTargets;
                // Looks up this shelf's targets by shelfId and shows only the first entry. A
                // missing key, a null list or an empty list hides the progress group.
                if (data.targets.TryGetValue(shelfInfo.shelfId, out subTargets))
                {
                    if (subTargets != null && subTargets.Count > 0)
                    {
                        var subTarget = subTargets[0];
                        // The float cast keeps the division fractional: ownedCount 3 and targetNum
                        // 5 give 0.6. The text clamps the shown count to targetNum, so 7 owned of
                        // 5 reads 5/5.
                        progress_Slider.value = (float)subTarget.ownedCount / subTarget.targetNum;
                        var displayOwnedCount = subTarget.ownedCount > subTarget.targetNum ? subTarget.targetNum : subTarget.ownedCount;
                        progress_Text.text = string.Format("{0}/{1}", displayOwnedCount, subTarget.targetNum);

                        // When received is 1 or more, the whole progress group is hidden.
                        // Otherwise the badge's tween is killed, its listeners cleared and its
                        // rotation zeroed first, so a wobble or handler from an earlier binding of
                        // this row does not carry over.
                        if (subTarget.received < 1)
                        {
                            progress_MButton.transform.DOKill();
                            progress_MButton.RemoveAllListeners();
                            progress_MButton.transform.localRotation = Quaternion.identity;
                            progress_MButton.paramObject = subTarget;
                            //未达成
                            if (subTarget.ownedCount < subTarget.targetNum)
                            {
                                // Target not met: no shine. Pressing the badge previews the first
                                // reward at the badge's position, and releasing it hides the
                                // preview; a null or empty rewards list shows nothing.
                                shiny_GameObject.SetActiveEx(false);
                                progress_MButton.AddPointerDownListener((mb) =>
                                {
                                    var subTarget1 = mb.paramObject as DoushenRewardCollectionSubTarget;
                                    if (subTarget1 != null && subTarget1.rewards != null && subTarget1.rewards.Count > 0)
                                    {
                                        showRewardTip(subTarget1.rewards[0], mb.transform.position);
                                    }
                                });
                                progress_MButton.AddPointerUpListener((mb) =>
                                {
                                    m_rewardTips_GameObject.SetActiveEx(false);
                                });
                            }
                            //已达成
                            else
                            {
                                // Target met: the shine is on, and the badge rocks to 15 degrees
                                // and back every 0.2 seconds with no end. A click claims the
                                // reward using the target's shelfId and rewardId.
                                shiny_GameObject.SetActiveEx(true);
                                progress_MButton.transform.DOLocalRotate(new Vector3(0, 0, 15), 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                                progress_MButton.AddListener((mb) =>
                                {
                                    var subTarget1 = mb.paramObject as DoushenRewardCollectionSubTarget;
                                    Singleton<UICollectionMgr>.Instance.SendReqDoushenSingleReward(subTarget1.shelfId, subTarget1.rewardId);
                                });
                            }
                            
                            progress_GameObject.SetActiveEx(true);
                        }
                        else
                        {
                            progress_GameObject.SetActiveEx(false);
                        }
                    }
                    else
                    {
                        progress_GameObject.SetActiveEx(false);
                    }
                }
                else
                {
                    progress_GameObject.SetActiveEx(false);
                }
            });

            //tab列表
            var tabBtns = new List<string>();
            // The tab strip starts with one entry for all shelves, then adds one per shelf, so it
            // has shelfCount + 1 entries.
            tabBtns.Add("全部");
            for (int i = 0; i < shelfCount; i++)
            {
                tabBtns.Add(data.shelves[i].shelfName);
            }

            // Hides all tab objects, reuses existing children by index and clones the template for
            // the rest, as refreshView does for the main tabs.
            GameCommon.HideAllChild(tabBtnList_MScrollView.content);
            GameObject go;
            for (int i = 0; i < tabBtns.Count; i++)
            {
                if (i < tabBtnList_MScrollView.content.childCount)
                {
                    go = tabBtnList_MScrollView.content.GetChild(i).gameObject;
                }
                else
                {
                    go = UnityEngine.Object.Instantiate(tabBtnItem_GameObject, tabBtnList_MScrollView.content);
                }
                var uIRuntimeComponents1 = go.GetComponent<UIRuntimeComponents>();
                uIRuntimeComponents1.Reset();
                var normal_MText = uIRuntimeComponents1.CurrentObject() as MText;
                var selected_MText = uIRuntimeComponents1.CurrentObject() as MText;
                normal_MText.text = tabBtns[i];
                selected_MText.text = normal_MText.text;
                // Maps tab position to shelf index: positions 0 and 1 both scroll to shelf 0,
                // position 2 to shelf 1, and so on.
                var index = i - 1 >= 0 ? i - 1 : 0;
                var mButton = go.GetComponent<MButton>();
                mButton.paramObject = index;
                // On click, the shelf list scrolls to the stored index over 0.5 seconds and the
                // choice is reported to GAManager.
                mButton.AddListener((mb)=> {
                    mb.HasBeenClicked();
                    var indx = (int)mButton.paramObject;                     
                    doushenRewardList_MScrollView.ScrollToForLoop(indx, 0.5f);
                    string[] gASpirit1 = new string[] { "card1", tabBtns[indx], "card2", "装扮分类" };
                    GAManager.Instance.track(GAManager.EventType.game, "doushen_qiehuan_btn", gASpirit1);
                });
                
                //第一次默认选中
                if (mButton.mButtonGroup.currMButton == null)
                {
                    // When the strip's button group has no current button, this button goes
                    // through HasBeenClicked, and the list scrolls to its index as if it had been
                    // clicked.
                    mButton.HasBeenClicked();
                    var indx = (int)mButton.paramObject;                    
                    doushenRewardList_MScrollView.ScrollToForLoop(indx, 0.5f);
                    string[] gASpirit1 = new string[] { "card1", tabBtns[indx], "card2", "装扮分类" };
                    GAManager.Instance.track(GAManager.EventType.game, "doushen_qiehuan_btn", gASpirit1);
                }
                go.SetActiveEx(true);
            }

            // Tweens the tab strip's horizontal normalized position to 0 over 0.2 seconds,
            // bringing its first tab back into view.
            tabBtnList_MScrollView.DOHorizontalNormalizedPos(0, 0.2f);
        }

        /// <summary>
        /// 展示道具预览
        /// </summary>
        /// <param name="rewardItem"></param>
        private void showRewardTip(RewardItem rewardItem, Vector3 pos)
        {
            var uIRuntimeComponents = m_rewardTips_GameObject.GetComponent<UIRuntimeComponents>();
            // Tooltip objects are read as description, name, quality background, icon and count.
            uIRuntimeComponents.Reset();
            var explainWord_Text = uIRuntimeComponents.CurrentObject() as Text;
            var name_Text = uIRuntimeComponents.CurrentObject() as Text;
            var quality_Image = uIRuntimeComponents.CurrentObject() as Image;
            var icon_Image = uIRuntimeComponents.CurrentObject() as Image;
            var num_Text = uIRuntimeComponents.CurrentObject() as Text;

            // The tooltip moves to the world position passed in, which the callers take from the
            // pressed badge.
            m_rewardTips_GameObject.transform.position = pos;

            var itemId = rewardItem.itemId;
            var count = rewardItem.count;
            //展示
            GameCommon.LoadImageByItemId(icon_Image, "item", itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            GameCommon.LoadItemQualityBgByItemId(quality_Image, itemId, count);
            BaseConfigItem configItem1;
            // Name and description are set only when the item config entry and the field exist;
            // otherwise the texts keep what they showed before.
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out configItem1, itemId))
            {
                string word;
                if (configItem1.TryGetString(out word, "name"))
                {
                    name_Text.text = word;
                }

                if (configItem1.TryGetString(out word, "desc"))
                {
                    explainWord_Text.text = word;
                }
            }
            // The count text is set from the reward's count, then the tip is shown. Hiding it is
            // left to the pointer-up handler.
            GameCommon.SetItemCountByItemId(num_Text, itemId, count);
            m_rewardTips_GameObject.SetActiveEx(true);
        }

        /// <summary>
        /// 展示具体道具
        /// </summary>
        private void showDoushenExplainView(DoushenRewardCollectionItemInfo info)
        {
            var uIRuntimeComponents = m_explainView_GameObject.GetComponent<UIRuntimeComponents>();
            // Popup objects are read in this order: icon, name, decoration tab, obtain text, first
            // action button, second action button, close button, button text, level label, icon
            // background, icon frame line.
            uIRuntimeComponents.Reset();
            var icon_MImage = uIRuntimeComponents.CurrentObject() as MImage;
            var name_MText = uIRuntimeComponents.CurrentObject() as MText;
            var decorationTabName_MText = uIRuntimeComponents.CurrentObject() as MText;
            var obtainText_MText = uIRuntimeComponents.CurrentObject() as MText;
            var contextBtn_MButton = uIRuntimeComponents.CurrentObject() as MButton;
            var diffBtn_MButton = uIRuntimeComponents.CurrentObject() as MButton;
            MButton closeBtn_MButton = uIRuntimeComponents.CurrentObject() as MButton;
            var text_MText = uIRuntimeComponents.CurrentObject() as MText;
            var bg_MImage = uIRuntimeComponents.CurrentObject() as MImage;
            var iconMask_MImage = uIRuntimeComponents.CurrentObject() as MImage;
            var iconLine_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;

            closeBtn_MButton.AddListener((mb) => {
                m_explainView_GameObject.SetActiveEx(false);
            });

            // As in the reward list, the icon starts at 200x200 with the frame line hidden. The
            // paizhuo shelf shows the line and resizes the icon to 160x125 after it loads.
            icon_MImage.GetComponent<RectTransform>().sizeDelta = Vector2.one * 200;
            iconLine_GameObject.gameObject.SetActiveEx(false);
            if (info.shelfId == "paizhuo")
            {
                iconLine_GameObject.SetActiveEx(true);
                GameCommon.LoadImageByItemId(icon_MImage, "item", info.itemId, "imagePath", () =>
                {
                    icon_MImage.GetComponent<RectTransform>().sizeDelta = new Vector2(160, 125);
                }, ImageSizeType.NativeSizeScale);
            }
            else
            {
                GameCommon.LoadImageByItemId(icon_MImage, "item", info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            }
            GameCommon.SetTextByItemId(name_MText, "item", info.itemId, "name");
            GameCommon.SetTextByItemId(decorationTabName_MText, "item", info.itemId, "decorationTabId");

            var levelType = "C";
            int levelTypeIdx = 0;
            // levelType comes from the item config: S gives 3, A gives 2, B gives 1, C gives 0,
            // and any other value keeps 0. The index picks both sprites, so an A item uses 2 in
            // both paths. If the lookup fails, neither sprite is changed.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out levelType, info.itemId, "levelType"))
            {
                if (levelType.Equals("S"))
                {
                    levelTypeIdx = 3;
                }
                else if (levelType.Equals("A"))
                {
                    levelTypeIdx = 2;
                }
                else if (levelType.Equals("B"))
                {
                    levelTypeIdx = 1;
                }
                else if (levelType.Equals("C"))
                {
                    levelTypeIdx = 0;
                }
                var levelTypeSpirtePath = string.Format("UI/Atlas/comment/pipei_label_level_{0}.png", levelTypeIdx);
                bg_MImage.SetSprite(levelTypeSpirtePath);
                var bgSpritePath = string.Format("UI/Atlas/bag/bagItemBG{0}.png", levelTypeIdx);
                iconMask_MImage.SetSprite(bgSpritePath);
            }
           
            // Both action buttons lose their old listeners before the obtainWay branch below adds
            // new ones.
            contextBtn_MButton.RemoveAllListeners();
            diffBtn_MButton.RemoveAllListeners();
            // obtainWay 0: the text and the second button are grayed, and both buttons only show a
            // tip.
            if (info.obtainWay == 0)
            {
                obtainText_MText.text = "尚未开启，敬请期待！";
                text_MText.color = Color.gray;
                diffBtn_MButton.GetComponent<Image>().SetGray(true);

                contextBtn_MButton.AddListener((mb) => {
                    GameCommon.ShowTips("尚未开启，敬请期待！");
                });

                diffBtn_MButton.AddListener((mb) => {
                    GameCommon.ShowTips("尚未开启，敬请期待！");
                });
            }
            else
            {
                // Any other obtainWay: the button text takes the color parsed from #863A19, and
                // the second button is ungrayed.
                var color = new Color();
                ColorUtility.TryParseHtmlString("#863A19", out color);
                text_MText.color = color;
                diffBtn_MButton.GetComponent<Image>().SetGray(false);
                //斗神令
                if (info.obtainWay == 1)
                {
                    // obtainWay 1: the first button closes the view and requests doushen info with
                    // this itemId. The second closes the view, opens a pass window chosen by
                    // DoushenMgr's resourceId, and requests doushen info with an empty itemId.
                    obtainText_MText.text = "斗神令";
                    contextBtn_MButton.AddListener((mb) => {
                        closeView();
                        Singleton<DoushenMgr>.Instance.SendReqDoushenInfo(true, info.itemId, 0);
                    });
                    diffBtn_MButton.AddListener((mb) => {
                        closeView();
                        // Type.GetType resolves the window by full name, so a class named with
                        // this prefix plus the current resourceId must exist in the assembly.
                        var type = Type.GetType("DDZ.UI.UIDoushenBuyPass_" + Singleton<DoushenMgr>.Instance.resourceId);
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow(type);
                        Singleton<DoushenMgr>.Instance.SendReqDoushenInfo(true, "", 0);
                        string[] gASpirit1 = new string[] { "card1", "qiangwang_" + name_MText.text };
                        GAManager.Instance.track(GAManager.EventType.game, "doushen_qiehuan_btn", gASpirit1);
                    });
                }
                //期数
                else
                {
                    // Any other obtainWay shows obtainPeriodId. The first button asks
                    // UIDoushenReturnMgr for this subject with the item id, and the second asks
                    // without it.
                    obtainText_MText.text = string.Format("斗神卡册第{0}期", info.obtainPeriodId);

                    contextBtn_MButton.AddListener((mb) => {
                        Singleton<UIDoushenReturnMgr>.Instance.SendReqDoushenInfo(info.subjectId, info.itemId);
                    });

                    diffBtn_MButton.AddListener((mb) => {
                        Singleton<UIDoushenReturnMgr>.Instance.SendReqDoushenInfo(info.subjectId, "");
                        string[] gASpirit1 = new string[] { "card1", "qiangwang_" + name_MText.text };
                        GAManager.Instance.track(GAManager.EventType.game, "doushen_qiehuan_btn", gASpirit1);
                    });
                }
            }

            // The popup is shown only after all its fields are set, and the item name is then
            // reported to GAManager.
            m_explainView_GameObject.SetActiveEx(true);
            string[] gASpirit = new string[] { "card1",name_MText.text,"card2","装扮名称" };
            GAManager.Instance.track(GAManager.EventType.game, "doushen_qiehuan_btn", gASpirit);
        }

        /// <summary>
        /// 刷新角色收集界面
        /// </summary>
        private void refreshRoleInfo()
        {
            // Cast to RoleCollectionPackage; this method is reached only for the roleCollectInfo
            // tab id. The layout mirrors refreshDoushenRewardInfo, with roles in place of rewards
            // and no click action on the items.
            var data = (Singleton<UICollectionMgr>.Instance.CurrCollectionInfoPackage as RoleCollectionPackage).result;
            var uIRuntimeComponents = m_role_GameObject.GetComponent<UIRuntimeComponents>();
            uIRuntimeComponents.Reset();
            var roleList_MScrollView = uIRuntimeComponents.CurrentObject() as MScrollView;
            var itemPrefab_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;

            var tabBtnList_MScrollView = uIRuntimeComponents.CurrentObject() as MScrollView;
            var tabBtnItem_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;

            var shelfCount = data.shelves.Count;
            roleList_MScrollView.InitForLoop(itemPrefab_GameObject, 1, shelfCount, (itemInfo) =>
            {
                var itemComponents = itemInfo.itemGO.GetComponent<UIRuntimeComponents>();
                itemComponents.Reset();
                var rewardList_MScrollView = itemComponents.CurrentObject() as MScrollView;
                var rewardItemPrefab_GameObject = itemComponents.CurrentObject() as GameObject;
                var name_MText = itemComponents.CurrentObject() as MText;
                var progress_GameObject = itemComponents.CurrentObject() as GameObject;
                var progress_Slider = itemComponents.CurrentObject() as Slider;
                var progress_Text = itemComponents.CurrentObject() as Text;
                MButton progress_MButton = itemComponents.CurrentObject() as MButton;
                var shiny_GameObject = itemComponents.CurrentObject() as GameObject;

                //子数据
                var shelfInfo = data.shelves[itemInfo.itemIndex];
                rewardList_MScrollView.InitForLoop(rewardItemPrefab_GameObject, 1, shelfInfo.roles.Count, (itemInfo1) => {
                    var itemGo = itemInfo1.itemGO;
                    var index1 = itemInfo1.itemIndex;
                    var collectionItemInfo = shelfInfo.roles[index1];

                    var uIRuntimeComponents1 = itemGo.GetComponent<UIRuntimeComponents>();
                    // Role item objects are read as lock mask, icon, UIEffect, UIShadow and name.
                    uIRuntimeComponents1.Reset();
                    var mask_GameObject = uIRuntimeComponents1.CurrentObject() as GameObject;
                    var icon_MImage = uIRuntimeComponents1.CurrentObject() as MImage;
                    var icon_UIEffect = uIRuntimeComponents1.CurrentObject() as Coffee.UIExtensions.UIEffect;
                    var icon_UIShadow = uIRuntimeComponents1.CurrentObject() as Coffee.UIExtensions.UIShadow;
                    var roleName_MText = uIRuntimeComponents1.CurrentObject() as MText;

                    mask_GameObject.SetActiveEx(collectionItemInfo.owned <= 0);

                    string spritePath;
                    // The sprite path comes from the role config's collectImage field and is
                    // loaded asynchronously. If the field is missing, the icon keeps its previous
                    // sprite.
                    if(Singleton<ConfigFormMgr>.Instance.TryGetString("role",out spritePath, collectionItemInfo.itemId, "collectImage"))
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(spritePath, typeof(Sprite), (ob) => {
                            // Assigns only when the icon still exists and the load returned an
                            // object.
                            if(icon_MImage != null && ob != null)
                            {
                                var sprite = ob as Sprite;
                                icon_MImage.sprite = sprite;
                            }
                        }, true, false);
                    }
                    // Owned roles show the icon in white with the effect and shadow off. Unowned
                    // roles are tinted with #8A7261 and have both turned on.
                    if(collectionItemInfo.owned > 0)
                    {
                        icon_MImage.color = Color.white;
                        icon_UIEffect.enabled = false;
                        icon_UIShadow.enabled = false;
                    }
                    else
                    {
                        var color = new Color();
                        ColorUtility.TryParseHtmlString("#8A7261", out color);
                        icon_MImage.color = color;
                        icon_UIEffect.enabled = true;
                        icon_UIShadow.enabled = true;
                    }
                        
                    // The role name is looked up in the item table by itemId.
                    GameCommon.SetTextByItemId(roleName_MText, "item", collectionItemInfo.itemId, "name");
                }, true);

                name_MText.text = shelfInfo.shelfName;
                List<RoleCollectionSubTarget> subTargets;
                // Same target handling as the reward shelves, but the claim request goes through
                // SendReqRoleSingleReward.
                if (data.targets.TryGetValue(shelfInfo.shelfId, out subTargets))
                {
                    if (subTargets != null && subTargets.Count > 0)
                    {
                        var subTarget = subTargets[0];
                        progress_Slider.value = (float)subTarget.ownedCount / subTarget.targetNum;
                        var displayOwnedCount = subTarget.ownedCount > subTarget.targetNum ? subTarget.targetNum : subTarget.ownedCount;
                        progress_Text.text = string.Format("{0}/{1}", displayOwnedCount, subTarget.targetNum);

                        if (subTarget.received < 1)
                        {
                            // Clears the tween, listeners and rotation before rebinding, so
                            // nothing from an earlier binding of this row remains.
                            progress_MButton.transform.DOKill();
                            progress_MButton.RemoveAllListeners();
                            progress_MButton.transform.localRotation = Quaternion.identity;
                            progress_MButton.paramObject = subTarget;
                            //未达成
                            if (subTarget.ownedCount < subTarget.targetNum)
                            {
                                shiny_GameObject.SetActiveEx(false);
                                progress_MButton.AddPointerDownListener((mb) =>
                                {
                                    var subTarget1 = mb.paramObject as RoleCollectionSubTarget;
                                    if (subTarget1 != null && subTarget1.rewards != null && subTarget1.rewards.Count > 0)
                                    {
                                        showRewardTip(subTarget1.rewards[0], mb.transform.position);
                                    }
                                });
                                progress_MButton.AddPointerUpListener((mb) =>
                                {
                                    m_rewardTips_GameObject.SetActiveEx(false);
                                });
                            }
                            //已达成
                            else
                            {
                                shiny_GameObject.SetActiveEx(true);
                                progress_MButton.transform.DOLocalRotate(new Vector3(0, 0, 15), 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                                progress_MButton.AddListener((mb) =>
                                {
                                    var subTarget1 = mb.paramObject as RoleCollectionSubTarget;
                                    Singleton<UICollectionMgr>.Instance.SendReqRoleSingleReward(subTarget1.shelfId, subTarget1.rewardId);
                                });
                            }
                            progress_GameObject.SetActiveEx(true);
                        }
                        else
                        {
                            progress_GameObject.SetActiveEx(false);
                        }
                    }
                    else
                    {
                        progress_GameObject.SetActiveEx(false);
                    }
                }
                else
                {
                    progress_GameObject.SetActiveEx(false);
                }
            });

            //tab列表
            var tabBtns = new List<string>();
            tabBtns.Add("全部");
            for (int i = 0; i < shelfCount; i++)
            {
                tabBtns.Add(data.shelves[i].shelfName);
            }

            GameCommon.HideAllChild(tabBtnList_MScrollView.content);
            GameObject go;
            for (int i = 0; i < tabBtns.Count; i++)
            {
                if (i < tabBtnList_MScrollView.content.childCount)
                {
                    go = tabBtnList_MScrollView.content.GetChild(i).gameObject;
                }
                else
                {
                    go = UnityEngine.Object.Instantiate(tabBtnItem_GameObject, tabBtnList_MScrollView.content);
                }
                var uIRuntimeComponents1 = go.GetComponent<UIRuntimeComponents>();
                uIRuntimeComponents1.Reset();
                var normal_MText = uIRuntimeComponents1.CurrentObject() as MText;
                var selected_MText = uIRuntimeComponents1.CurrentObject() as MText;
                normal_MText.text = tabBtns[i];
                selected_MText.text = normal_MText.text;
                // Same index mapping as the reward tabs: positions 0 and 1 both scroll to shelf 0.
                var index = i - 1 >= 0 ? i - 1 : 0;
                var mButton = go.GetComponent<MButton>();
                mButton.paramObject = index;
                mButton.AddListener((mb) => {
                    mb.HasBeenClicked();
                    var indx = (int)mButton.paramObject;
                    roleList_MScrollView.ScrollToForLoop(indx, 0.5f);
                });

                //第一次默认选中
                if (mButton.mButtonGroup.currMButton == null)
                {
                    // Default selection when the group has no current button; unlike the reward
                    // tabs, it sends no GAManager report.
                    mButton.HasBeenClicked();
                    var indx = (int)mButton.paramObject;
                    roleList_MScrollView.ScrollToForLoop(indx, 0.5f);
                }
                go.SetActiveEx(true);
            }

            // Returns the role tab strip to its start over 0.2 seconds.
            tabBtnList_MScrollView.DOHorizontalNormalizedPos(0, 0.2f);
        }

        /// <summary>
        /// 点击斗神收集条目
        /// </summary>
        /// <param name="mButton"></param>
        private void onClickDoushenItemBtn(MButton mButton)
        {
            // Unlike the tab handlers, this does not check HasBeenClicked. It asks
            // UIDoushenReturnMgr for the clicked subject with an empty item id and reports the
            // subject to GAManager.
            var info = mButton.paramObject as DoushenCollectionItemInfo;
            Singleton<UIDoushenReturnMgr>.Instance.SendReqDoushenInfo(info.subjectId, "");
            string[] gASpirit1 = new string[] { "card1",info.subjectId};
            GAManager.Instance.track(GAManager.EventType.game, "doushen_shouji_btn", gASpirit1);
        }

        private void closeView()
        {
            // Closes this window through DDZUIMgr, then sends the collection red point update. The
            // close button uses this, and so do the obtainWay 1 actions in the popup.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICollectionView>();
            MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("collection");
        }
    }
}
