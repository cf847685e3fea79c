/*
 * Runs a blind-box theme panel. On each enable it clears two load flags and starts two
 * asynchronous prefab loads, a package model and a single box template. Whichever load finishes
 * second calls RefreshBlindBoxes, which clones the template onto numbered bones of the package and
 * hides the boxes whose index is in openIndex. Event-center handlers, registered only while the
 * panel is enabled, switch between the theme view and the draw state, refresh the remaining-reward
 * counter, re-place the info node for the screen shape and re-toggle boxes after an open. Button
 * clicks dispatch on eventID to a change-box confirmation, a reward preview or a draw. DOTween
 * delays and sequences pop in the info node's children and then shake the role tip in an endless
 * loop until OnDisable kills the stored tween.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using YooAsset;

namespace DDZ.UI
{
    /// <summary>
    /// 盲盒通用主题
    /// </summary>
    public class MangHeThemeCommon : DDZMonoBehaviour
    {
        /// <summary>
        /// Values are compared with MButton.eventID after a cast in OnButtonClick. An id with no
        /// matching member reaches no case and does nothing.
        /// </summary>
        private enum MButtonEventID : int
        {
            btn_box = 1,
            btn_change = 2,
            btn_preview = 3,
        }

        #region 参数
        //------------ 自动生成的成员变量区域开始 ------------
        public Image m_img_des_special_Image;
        public Image m_img_get_special_Image;
        public Image m_img_discount_Image;
        public Text m_text_draw_des_Text;
        public GameObject m_node_role_tips_GameObject;
        public GameObject m_node_des_GameObject;
        public RectTransform m_ui_node_info_RectTransform;
        public Text m_text_remain_Text;
        public RectTransform m_manghe_RectTransform;
        //------------ 自动生成的成员变量区域结束 ------------
        private GameObject m_package_GameObject;
        private Transform m_manghe_sample_Transform;
        
        private bool _loadedPackage;
        private bool _loadedManghe;
        private Tween _tween_info;
        private Tween _tween_shake;
        /// <summary>
        /// RegisterButton replaces this initial list with the UIRuntimeComponents list reference
        /// itself, not a copy. From then on, adds, removes and the Clear in UnRegisterButton change
        /// that component's list too.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        #endregion
        
        #region 注册组件和按钮事件
        /// <summary>
        /// 注册UI组件（GameObject.GetComponent性能不佳，推荐使用以空间换取时间的方式）
        /// </summary>
        public void InitUi()
        {
            // Reset comes first because the assignments below call CurrentObject repeatedly with
            // no argument. Each field's object therefore depends only on its position in this
            // sequence, and reordering the lines would pair fields with different objects. An `as`
            // cast that does not match yields null.
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            
            //------------ 注意: 不要手动修改 自动注册UI的代码 请勿在此区域输入代码 ------------
            //------------ 自动生成的自动注册UI的代码开始 ------------
            this.m_img_des_special_Image = components.CurrentObject() as Image;
            this.m_img_get_special_Image = components.CurrentObject() as Image;
            this.m_img_discount_Image = components.CurrentObject() as Image;
            this.m_text_draw_des_Text = components.CurrentObject() as Text;
            this.m_node_role_tips_GameObject = components.CurrentObject() as GameObject;
            this.m_node_des_GameObject = components.CurrentObject() as GameObject;
            this.m_ui_node_info_RectTransform = components.CurrentObject() as RectTransform;
            this.m_text_remain_Text = components.CurrentObject() as Text;
            this.m_manghe_RectTransform = components.CurrentObject() as RectTransform;
            //------------ 自动生成的自动注册UI的代码结束 ------------
        }

        /// <summary>
        /// 注册按钮事件
        /// </summary>
        private void RegisterButton()
        {
            var comp = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Because ButtonList now is the component's list, AddButtonListener's Contains check
            // is true for every entry, so nothing is appended while this loop walks it.
            ButtonList = comp.ButtonList;
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }
        
        /// <summary>
        /// 反注册按钮事件
        /// </summary>
        private void UnRegisterButton()
        {
            // RemoveButtonListener removes from the list being walked. Going from the end means
            // each removal does not shift the entries still to be visited.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            // Null entries are skipped by RemoveButtonListener and would otherwise stay. Clear
            // empties the list shared with UIRuntimeComponents.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        
        /// <summary>
        /// 增加按钮事件
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                // Clearing before adding means that registering the same button again leaves one
                // OnButtonClick handler rather than stacking a second.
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
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// 按钮点击回调
        /// </summary>
        /// <param name="mButton"></param>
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

            // An eventID that is not 1, 2 or 3 matches no case and the click is ignored.
            var eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID.btn_change:
                    GameCommon.ColorDebug("devuser say btn_change", null);
                    // Stays empty for any theme type other than supreme or legend, so the tracked
                    // event then carries an empty second value.
                    string blindId = "";
                    if (MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType()=="supreme")
                    {//终极盲盒
                        blindId = "supreme_change";
                    }
                    else if (MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType()=="legend")
                    {//传奇盲盒
                        blindId = "legend_change";
                    }
                    string[] strs = new string[2]{"card1",blindId};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "blindbox", strs);
                    // This button only asks for confirmation. The actual change request is sent
                    // from the confirm callback in ShowChangeBoxTip.
                    ShowChangeBoxTip();
                    break;
                case MButtonEventID.btn_preview:
                    GameCommon.ColorDebug("devuser say btn_preview", null);
                    string blindId2 = "";
                    if (MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType()=="supreme")
                    {//终极盲盒
                        blindId2 = "supreme_preview";
                    }
                    else if (MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType()=="legend")
                    {//传奇盲盒
                        blindId2 = "legend_preview";
                    }
                    // The preview tracking mirrors the change branch, with "card1" first and a
                    // theme-specific preview id second, or "" for other themes.
                    string[] strs2 = new string[2]{"card1",blindId2};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "blindbox", strs2);
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ActBlindBoxRewardPreview>();
                    break;
                case MButtonEventID.btn_box:
                    GameCommon.ColorDebug("devuser say 购买盒子界面", null);
                    // OnClickDraw either opens the buy window or, if boxes are owned, broadcasts
                    // the draw state that this panel also handles.
                    OnClickDraw();
                    break;
            }
        }
        #endregion
        
        #region 初始化
        /// <summary>
        /// Unity runs Awake before OnEnable, so the component fields are bound before SetView and
        /// AdaptUI first use them.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }

        /// <summary>
        /// 注册监听事件的函数
        /// </summary>
        public void RegisterEventHandler()
        {
            // Handlers are registered in OnEnable and removed in OnDisable, so the panel reacts to
            // these events only while it is active.
            EventCenter.Instance.Register(EventType.OpenBlindBoxState, OnDrawUIStateChange);
            EventCenter.Instance.Register(EventType.RefreshBlindBoxInfo, RefreshRemainBoxInfo);
            EventCenter.Instance.Register(EventType.SafeAreaAdapter, AdaptUI);
            EventCenter.Instance.Register(EventType.RefreshBlindBoxRedPoint, RefreshBoxesByOpen);
        }

        /// <summary>
        /// 反注册监听事件的函数
        /// </summary>
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventType.OpenBlindBoxState, OnDrawUIStateChange);
            EventCenter.Instance.Unregister(EventType.RefreshBlindBoxInfo, RefreshRemainBoxInfo);
            EventCenter.Instance.Unregister(EventType.SafeAreaAdapter, AdaptUI);
            EventCenter.Instance.Unregister(EventType.RefreshBlindBoxRedPoint, RefreshBoxesByOpen);
        }

        protected void OnEnable()
        {
            RegisterEventHandler();
            SetView();
        }
        
        protected void OnDisable()
        {
            UnRegisterEventHandler();
            // _tween_shake may hold either the pending delay or the running shake sequence,
            // depending on the loop's stage. Killing it stops the shake loop at either stage.
            if (_tween_info != null)
            {
                _tween_info.Kill();
            }

            if (_tween_shake!=null)
            {
                _tween_shake.Kill();
            }
        }

        protected void OnDestroy()
        {
            // Buttons are unhooked only on destroy, not on disable, so clicks still reach
            // OnButtonClick across enable cycles.
            UnRegisterButton();
        }

        /// <summary>
        /// 注册监听事件
        /// </summary>
        public void OnAddListener()
        {
        }

        /// <summary>
        /// 反注册监听事件
        /// </summary>
        public void OnRemoveListener()
        {
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitView()
        {
        }

        /// <summary>
        /// 设置面板信息
        /// </summary>
        public void SetView()
        {
            // The flags are reset so that both prefabs are reloaded on every enable, and
            // RefreshBlindBoxes waits until both callbacks from this activation have fired.
            _loadedPackage = false;
            _loadedManghe = false;
            LoadMangHeRes();
            AdaptUI();
            // BoxDown plays the drop sound, fills the counter text and starts the info pop-in
            // animation.
            BoxDown();
        }
        #endregion

        #region UI刷新
        /// <summary>
        /// 加载盲盒主题UI
        /// </summary>
        private void LoadMangHeRes()
        {
            // The two loads are independent. Each callback sets its own flag and checks both, so
            // the later of the two triggers RefreshBlindBoxes.
            LoadMangHePackage();
            LoadMangHe();
        }

        /// <summary>
        /// 加载背景包裹
        /// </summary>
        private void LoadMangHePackage()
        {
            BlindBoxInfoResult blindBoxInfoData = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
            // With no blind-box data neither load starts, both flags stay false and boxes are
            // never built.
            if (blindBoxInfoData == null)
            {
                return;
            }
            var showRoleId = blindBoxInfoData.showRoleItemId;
            GameCommon.LoadPrefabByItemId(m_manghe_RectTransform, "blindbox", showRoleId,
                "packagePrefabPath", (GameObject obj) =>
                {
                    if (obj!=null)
                    {
                        m_package_GameObject = obj;
                        // Plays the package_birth state on the Animator of the loaded object's
                        // child named root.
                        obj.transform.Find("root").GetComponent<Animator>().Play("package_birth");
                        _loadedPackage = true;   
                        if(_loadedManghe && _loadedPackage)
                            RefreshBlindBoxes();
                    }
                }, false);
        }

        /// <summary>
        /// 加载盲盒盒子
        /// </summary>
        private void LoadMangHe()
        {
            BlindBoxInfoResult blindBoxInfoData = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
            if (blindBoxInfoData == null)
            {
                return;
            }
            
            var showRoleId = blindBoxInfoData.showRoleItemId;
            // Looks up the manghePrefabPath entry for showRoleId in the blindbox config. If the
            // lookup fails, _loadedManghe stays false and RefreshBlindBoxes is not reached from
            // this path.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("blindbox",
                    out var resourceBundleName, showRoleId, "manghePrefabPath"))
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resourceBundleName, typeof(GameObject),
                    (pref) =>
                    {
                        if (pref==null)
                        {
                            return;
                        }
                        var prefab = pref as GameObject;
                        // Only the template's transform is kept. It is never placed itself and is
                        // cloned once per empty anchor in RefreshBlindBoxes.
                        m_manghe_sample_Transform = prefab.transform;
                        _loadedManghe = true;
                        if(_loadedManghe && _loadedPackage)
                            RefreshBlindBoxes();
                    }, true, false);
            }
        }
        
        /// <summary>
        /// UI界面适配刘海屏
        /// </summary> 
        private void AdaptUI()
        {
            // Only the x of the info node changes, and y and z are kept. Example: a 2340x1080
            // screen gives rate 2.1667, so x = 171 + 369 * (2.1667 - 1.7766) - delta, which is
            // about 314.6 - delta. A 1280x1024 screen gives rate 1.25, which is not above
            // standRate, so x = 171 - delta.
            int delta = GameCommon.GetLiuHaiDeltax();

            var ppos = m_ui_node_info_RectTransform.localPosition;
            float rate = Screen.width * 1.0f / Screen.height;
            float standRate = 1.7765957f;
            if (rate > standRate)
            {
                float offset = 171 + 369 * (rate - standRate) - delta;
                ppos = new Vector3(offset, ppos.y, ppos.z);
            }
            else
            {
                float offset = 171 - delta;
                ppos = new Vector3(offset, ppos.y, ppos.z);
            }
            
            m_ui_node_info_RectTransform.localPosition = ppos;
        }
        
        /// <summary>
        /// 刷新盲盒盒子状态
        /// </summary>
        public void RefreshBlindBoxes()
        {
            BlindBoxInfoResult blindBoxInfoData = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
            if (blindBoxInfoData == null)
            {
                return;
            }
            // Precondition: both prefabs must be loaded, because this reads m_package_GameObject
            // and m_manghe_sample_Transform. Bone names use n + 1 with two digits after "MH_0", so
            // n = 0 gives MH_001 and n = 11 gives MH_012. A box is hidden when its zero-based
            // index n appears in openIndex.
            for (int n = 0; n < MonoSingleton<ActBlindBoxMgr>.Instance.allBoxCount; n++)
            {
                string path = string.Format("root/Bone001/MH_0{0:D2}", n + 1);
                var ancherTrans = m_package_GameObject.transform.Find(path);
                bool isShow = blindBoxInfoData.openIndex.IndexOf(n) == -1; 
                // A clone is created only for an anchor with no child. Later refreshes reuse that
                // first child and just toggle it.
                if (ancherTrans.childCount == 0)
                {
                    Transform boxItemTrans = UnityEngine.Object.Instantiate(m_manghe_sample_Transform, ancherTrans).transform;
                    boxItemTrans.gameObject.SetActive(isShow);
                    boxItemTrans.localPosition = Vector3.zero;
                    boxItemTrans.localScale = Vector3.one;
                    // Each new clone sits at the anchor's origin with unit scale, turned 90
                    // degrees about X.
                    boxItemTrans.localRotation =  Quaternion.Euler(90, 0, 0);
                }
                else
                {
                    ancherTrans.GetChild(0).gameObject.SetActiveEx(isShow);
                }
            }
        }
        
        /// <summary>
        /// 包裹向下掉
        /// </summary>
        private void BoxDown()
        {
            SoundMgr.Instance.PlayVoice("audio_mysterybox_down");
            RefreshRemainBoxInfo();
            ShowBoxInfo();
        }
        
        /// <summary>
        /// 刷新小盲盒
        /// </summary>
        /// <param name="refreshCode">0-默认无值 1-刷新盲盒</param>
        private void RefreshRemainBoxInfo(int refreshCode = 0)
        {
            BlindBoxInfoResult blindBoxInfoData = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
            if (blindBoxInfoData==null)
            {
                return;
            }
            // Code 1, which the RefreshBlindBoxInfo event can send, only calls
            // QSequenceMgr.Instance.OnDestroy and returns before any text or image is touched.
            // BoxDown calls this with the default 0.
            if (refreshCode == 1)
            {
                QSequenceMgr.Instance.OnDestroy();
                return;
            }
            
            // When getBigRewardsNeed is zero or less, the "get" image replaces the description
            // image and counter. Otherwise the counter shows the number, so 3 gives "3".
            // RefreshBoxesByOpen repeats this rule, and the two must be kept in step.
            if (blindBoxInfoData.getBigRewardsNeed<=0)
            {
                m_img_des_special_Image.gameObject.SetActiveEx(false);
                m_img_get_special_Image.gameObject.SetActiveEx(true);
                m_text_remain_Text.gameObject.SetActiveEx(false);
            }
            else
            {
                m_img_des_special_Image.gameObject.SetActiveEx(true);
                m_img_get_special_Image.gameObject.SetActiveEx(false);
                m_text_remain_Text.gameObject.SetActiveEx(true);
                m_text_remain_Text.text = $"{blindBoxInfoData.getBigRewardsNeed}";
            }

            //新增描述
            string des = "<color=#ffe4ce>盲盒有概率抽到角色---</color><color=#fff499><size=26>宇航员隐藏款</size></color>";
            // The description text is fixed. Only the node's position depends on theme: (0, 10, 0)
            // for supreme and (-115, 10, 0) for legend. Any other theme keeps whatever position
            // the node already had.
            m_text_draw_des_Text.text = des;
            if (MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType() == "supreme")
            {//终极盲盒
                m_node_des_GameObject.transform.localPosition = new Vector3(0,10,0);
            }
            else if (MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType() == "legend")
            {//传奇盲盒
                m_node_des_GameObject.transform.localPosition = new Vector3(-115.0f,10,0);
            }
        }
        
        /// <summary>
        /// 信息提示
        /// </summary>
        private void ShowBoxInfo()
        {
            // Every child of the info node starts at zero scale. After 1 second each pops to 1.1
            // over 0.1s, then settles to 1 over 0.05s, and then the role-tip shake loop starts.
            // Only the 1-second delay is stored in _tween_info, not the per-child sequences.
            for (int n = 0; n < m_ui_node_info_RectTransform.transform.childCount; n++)
            {
                m_ui_node_info_RectTransform.transform.GetChild(n).localScale = Vector3.zero;
            }
            _tween_info = GameCommon.DelayCallBack(1.0f, (() =>
            {
                for (int n = 0; n < m_ui_node_info_RectTransform.transform.childCount; n++)
                {
                    Transform childTransform = m_ui_node_info_RectTransform.transform.GetChild(n);

                    
                    Sequence seq = DOTween.Sequence();
                    seq.Append(childTransform.DOScale(Vector3.one * 1.1F, 0.1f));
                    seq.Append(childTransform.DOScale(Vector3.one, 0.05f));
                }
                RoleTipShake();
            }));
        }

        /// <summary>
        /// 提示晃动
        /// </summary>
        private void RoleTipShake()
        {
            // The wait before each shake is CommonTools.RandomInt(3, 5) seconds. One shake rotates
            // about Z to +5, -5, +3, -2 and +5 degrees over 0.41s in total.
            int delaySeconds = CommonTools.RandomInt(3, 5);
            _tween_shake = GameCommon.DelayCallBack(delaySeconds, () =>
            {
                Sequence seq = DOTween.Sequence();
                // The field is switched from the finished delay to the live sequence, so OnDisable
                // kills whichever stage is running.
                _tween_shake = seq;
                seq.Append(m_node_role_tips_GameObject.transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, 5),
                    0.1f));
                seq.Append(m_node_role_tips_GameObject.transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, -5),
                    0.1f));
                seq.Append(m_node_role_tips_GameObject.transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, 3),
                    0.08f)); 
                seq.Append(m_node_role_tips_GameObject.transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, -2),
                    0.08f));
                seq.Append(m_node_role_tips_GameObject.transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, 5),
                    0.05f));
                // Restarting from the sequence's end makes the shake repeat with a fresh random
                // delay each time, until a Kill in OnDisable breaks the chain.
                seq.AppendCallback(RoleTipShake);
            });
        }
        
        /// <summary>
        /// 点击抽盲盒
        /// </summary>
        private void OnClickDraw()
        {
            BlindBoxInfoResult blindBoxInfoData = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
            if (blindBoxInfoData==null)
            {
                return;
            }
            
            // With no boxes owned, the buy window opens. Otherwise OpenBlindBoxState is sent with
            // 1, which this panel's own OnDrawUIStateChange turns into hiding the package and info
            // node.
            if (blindBoxInfoData.blindBoxItemCount <= 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ActBlindBoxBuy>();
            }
            else
            {
                EventCenter.Instance.SendEvent(EventType.OpenBlindBoxState, 1);
            }
        }
        
        /// <summary>
        /// 开盲盒
        /// </summary>
        /// <param name="openState">0-显示该盲盒主题内容 1-玩盲盒状态</param>
        private void OnDrawUIStateChange(int openState)
        {
            if (MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult==null)
            {
                return;
            }
            // State 0 shows the package and info node, and any other value hides them. Boxes are
            // then refreshed if both prefabs are loaded; otherwise both loads are started again.
            m_package_GameObject.SetActiveEx(openState==0);
            m_ui_node_info_RectTransform.gameObject.SetActiveEx(openState==0);
            if(_loadedManghe && _loadedPackage)
                RefreshBlindBoxes();
            else
            {
                LoadMangHeRes();
            }
        }
        
        /// <summary>
        /// 使用盲盒或领取宝箱奖励后更新UI
        /// </summary>
        private void RefreshBoxesByOpen()
        {
            BlindBoxInfoResult blindBoxInfoData = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
            if (blindBoxInfoData==null)
            {
                return;
            }
            // Unlike RefreshBlindBoxes, this loop never instantiates. Anchors that have no clone
            // yet are skipped, and existing clones are shown or hidden by openIndex.
            for (int n = 0; n < MonoSingleton<ActBlindBoxMgr>.Instance.allBoxCount; n++)
            {
                string path = string.Format("root/Bone001/MH_0{0:D2}", n + 1);
                var ancherTrans = m_package_GameObject.transform.Find(path);
                bool isShow = blindBoxInfoData.openIndex.IndexOf(n) == -1;
                var childTrans = ancherTrans.childCount > 0 ? ancherTrans.GetChild(0) : null;
                if (childTrans!=null)
                {
                    childTrans.gameObject.SetActiveEx(isShow);
                }
            }
            
            if (blindBoxInfoData.getBigRewardsNeed<=0)
            {
                m_img_des_special_Image.gameObject.SetActiveEx(false);
                m_img_get_special_Image.gameObject.SetActiveEx(true);
                m_text_remain_Text.gameObject.SetActiveEx(false);
            }
            else
            {
                m_img_des_special_Image.gameObject.SetActiveEx(true);
                m_img_get_special_Image.gameObject.SetActiveEx(false);
                m_text_remain_Text.gameObject.SetActiveEx(true);
                m_text_remain_Text.text = $"{blindBoxInfoData.getBigRewardsNeed}";
            }
        }

        #endregion

        /// <summary>
        /// 提示是否换一批
        /// </summary>
        private void ShowChangeBoxTip()
        {
            // The cancel and close callbacks only log. Confirm requests blind-box info again for
            // the current theme type, with true as the second argument.
            MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提示", "是否更换一整盒,包含15个新盲盒", "取消", "确定", () =>
            {
                GameCommon.ColorDebug("devuser say cancle", null);
            }, () =>
            {
                GameCommon.ColorDebug("devuser say sure", null);
                MonoSingleton<ActBlindBoxMgr>.Instance.SendReqBlindBoxInfo(MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType(), true);
            }, () =>
            {
                GameCommon.ColorDebug("devuser say close", null);
            }, true);
        }
    }
}
