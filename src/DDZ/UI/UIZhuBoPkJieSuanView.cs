/*
 * Shows the end-of-match result screen for a two-sided PK, using the result object stored on
 * ZhuBoPkMgr. InitUi binds the serialized components. Awake registers button listeners and then
 * builds the whole view once in InitView: it splits the two participants into the local user and
 * the opponent by userId, fills names, avatars, chip totals and progress sliders, starts the
 * ceremony animation, and sets up a recycled assist-rank list. Clicks are routed through
 * OnButtonClick by eventID, and a draggable tip panel stays clamped inside this view. OnDisable
 * clears the shared result, and the rank rows read that same result when they refresh.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace DDZ.UI
{
    /// <summary>
    /// InitView reads the fields that InitUi assigns, so InitUi must have run before Awake's
    /// InitView call, or every widget reference is still null.
    /// </summary>
    public class UIZhuBoPkJieSuanView : UIBaseView
    {
        //已生成的属性声明
        public UnityEngine.GameObject m_Ceremony_GameObject;
        public UnityEngine.CanvasGroup m_Root_CanvasGroup;
        public UnityEngine.UI.Text m_name_Text;
        public UnityEngine.Transform m_rolePos_Transform;
        public UnityEngine.GameObject m_DetailPanel_GameObject;
        public UnityEngine.GameObject m_enemyWin_GameObject;
        public UnityEngine.GameObject m_flag_GameObject;
        public UnityEngine.UI.Slider m_SliderMe_Slider;
        public UnityEngine.UI.Slider m_SliderEnemy_Slider;
        public UnityEngine.UI.Text m_EnemyCoin_Text;
        public UnityEngine.UI.Text m_MyCoin_Text;
        public UnityEngine.UI.Text m_qipaoEnemyCoin_Text;
        public UnityEngine.UI.Text m_qipaoMyCoin_Text;
        public UnityEngine.RectTransform m_qipaoEnemy_RectTransform;
        public UnityEngine.RectTransform m_qipaoMe_RectTransform;
        public UnityEngine.UI.Text m_MyName_Text;
        public UnityEngine.UI.Text m_EnemyName_Text;
        public URLRawImage m_EnemyHead_URLRawImage;
        public URLRawImage m_MyHead_URLRawImage;
        public UnityEngine.GameObject m_myWin_GameObject;
        public UnityEngine.UI.Text m_LeftWinText_Text;
        public UnityEngine.UI.Text m_RightWinText_Text;
        public UnityEngine.UI.Text m_LeftLoseText_Text;
        public UnityEngine.UI.Text m_RightLoseText_Text;
        public UnityEngine.UI.Text m_ModeText_Text;
        public UnityEngine.UI.Text m_PlayModeText_Text;
        public UnityEngine.UI.Text m_PkTimeText_Text;
        public UnityEngine.UI.Text m_PrepareTimeText_Text;
        public UnityEngine.GameObject m_UICommonRule_GameObject;
        public UnityEngine.UI.Text m_text_rule_Text;
        public UnityEngine.UI.Text m_topTitle_Text;
        public EventTriggerListener m_UIZhuBoPkControlTip_EventTriggerListener;
        public UnityEngine.RectTransform m_UIZhuBoPkControlTip_RectTransform;
        public UnityEngine.GameObject m_icon_flag_GameObject;
        public UnityEngine.GameObject m_icon_jbjss_GameObject;
        public UnityEngine.UI.Image m_Mask_Image;
        public UnityEngine.Animator m_Camera_Animator;
        public UnityEngine.UI.Text m_LeftHelpCoin_Text;
        public UnityEngine.UI.Text m_RightHelpCoin_Text;
        public UnityEngine.RectTransform m_Record_RectTransform;
        public UnityEngine.GameObject m_rankPre_GameObject;
        public UnityEngine.GameObject m_noDataHelp_GameObject;
        public MScrollView m_lisHelp_MScrollView;
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        //由UiComponentTools工具生成,请勿直接编辑!
        public void InitUi()
        {
            // After Reset, one CurrentObject call per field, in declaration order, supplies the
            // field's value. Inserting or reordering a line shifts every later field. If an entry
            // has the wrong type, the as cast leaves that field null instead of throwing.
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            m_Ceremony_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            m_Root_CanvasGroup = components.CurrentObject() as UnityEngine.CanvasGroup;
            m_name_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_rolePos_Transform = components.CurrentObject() as UnityEngine.Transform;
            m_DetailPanel_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            m_enemyWin_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            m_flag_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            m_SliderMe_Slider = components.CurrentObject() as UnityEngine.UI.Slider;
            m_SliderEnemy_Slider = components.CurrentObject() as UnityEngine.UI.Slider;
            m_EnemyCoin_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_MyCoin_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_qipaoEnemyCoin_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_qipaoMyCoin_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_qipaoEnemy_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
            m_qipaoMe_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
            m_MyName_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_EnemyName_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_EnemyHead_URLRawImage = components.CurrentObject() as URLRawImage;
            m_MyHead_URLRawImage = components.CurrentObject() as URLRawImage;
            m_myWin_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            m_LeftWinText_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_RightWinText_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_LeftLoseText_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_RightLoseText_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_ModeText_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_PlayModeText_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_PkTimeText_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_PrepareTimeText_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_UICommonRule_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            m_text_rule_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_topTitle_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_UIZhuBoPkControlTip_EventTriggerListener = components.CurrentObject() as EventTriggerListener;
            m_UIZhuBoPkControlTip_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
            m_icon_flag_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            m_icon_jbjss_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            m_Mask_Image = components.CurrentObject() as UnityEngine.UI.Image;
            m_Camera_Animator = components.CurrentObject() as UnityEngine.Animator;
            m_LeftHelpCoin_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_RightHelpCoin_Text = components.CurrentObject() as UnityEngine.UI.Text;
            m_Record_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
            m_rankPre_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            m_noDataHelp_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            m_lisHelp_MScrollView = components.CurrentObject() as MScrollView;
        }
        //按钮
        private List<MButton> ButtonList = new List<MButton>();
        //按钮添加监听
        private void RegisterButton()
        {
            // The button list is taken from the runtime component and replaces the list field. So
            // the Contains check in AddButtonListener finds each button already present, and only
            // its listener is reset.
            var runtimeComponent = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponent.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var button = ButtonList[i];
                AddButtonListener(button);
            }
        }
        //按钮解除监听
        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes the current element from
            // ButtonList, and a forward loop would skip the entry after each removal.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var button = ButtonList[i];
                RemoveButtonListener(button);
            }
            //====内存紧张这里清掉===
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
                // Clearing before adding means repeated registration of the same button still
                // leaves exactly one OnButtonClick handler.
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
        /// <summary>
        /// The numeric values are compared against each MButton's eventID in OnButtonClick, so they
        /// must match the ids set on the buttons themselves.
        /// </summary>
        private enum MButtonEventID
        {
            _backBtn = 1,
            _infoBtn = 2,
            detail = 3,
            Mask = 4,
            btn_close = 5,
            UIZhuBoPkControlTip = 6,
        }

        protected override void Awake()
        {
            // Buttons are wired before InitView, and InitView runs only here, so the screen shows
            // whatever result is on ZhuBoPkMgr at the moment this object awakes.
            base.Awake();
            RegisterButton();
            InitView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // RefreshItemHelpRecord reads this same manager field on every refresh, so rank rows
            // can only be filled while it is still set.
            MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkOverInfoResult = null;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        public override void OnAddListener()
        {

            // The three drag callbacks share isDrag, localMousePos and originalPosition. Opening
            // the login view closes this window through Close.
            m_UIZhuBoPkControlTip_EventTriggerListener.onBeginDrag += OnBeginDrag;
            m_UIZhuBoPkControlTip_EventTriggerListener.onDrag += OnDrag;
            m_UIZhuBoPkControlTip_EventTriggerListener.onEndDrag += OnEndDrag;
            EventCenter.Instance.Register(UIEventType.UI_OPEN_LOGINVIEW, Close);
        }

        public override void OnRemoveListener()
        {
            // Mirrors OnAddListener one-for-one, so the same handlers are removed and are not
            // stacked on a later add.
            m_UIZhuBoPkControlTip_EventTriggerListener.onBeginDrag -= OnBeginDrag;
            m_UIZhuBoPkControlTip_EventTriggerListener.onDrag -= OnDrag;
            m_UIZhuBoPkControlTip_EventTriggerListener.onEndDrag -= OnEndDrag;
            EventCenter.Instance.Unregister(UIEventType.UI_OPEN_LOGINVIEW, Close);
        }

        private void Close()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuBoPkJieSuanView>();
        }
        /// <summary>
        /// Text colour for the first three rows of the assist list. Later rows use white.
        /// </summary>
        Color topThreeColor = new Color(0.56078434f, 0.27058825f, 0.14509805f);
        private void InitView()
        {
            //竞速赛显示载具，夺旗赛显示旗帜
            m_icon_flag_GameObject.SetActiveEx(MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1);
            // These icons follow the manager's mode, while the slider and text logic below follows
            // info.mode.
            m_icon_jbjss_GameObject.SetActiveEx(MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0);
            m_Camera_Animator.speed = 1.5f;
            AnchorPkOverInfo info = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkOverInfoResult;
            AnchorInPkUserInfo myInfo = null;
            AnchorInPkUserInfo enemyInfo = null;
            // With no result, only the icons and animator speed are set. All text, the sliders and
            // the rank list stay as the prefab left them.
            if (info != null)
            {
                var list = info.anchorInfos;
                // The entry whose userId equals the local user becomes myInfo, and any other entry
                // becomes enemyInfo. If more than one entry does not match, the last one wins. If
                // none matches, myInfo stays null and the block below is skipped.
                foreach (var item in list)
                {
                    if (item.userId == UserData.Instance.userId)
                    {
                        myInfo = item;
                    }
                    else
                    {
                        enemyInfo = item;
                    }
                }

                if (myInfo != null && enemyInfo != null)
                {
                    string roleID = info.roleId;
                    // The winner's name is mine only when myInfo.win is 1. In every other case,
                    // even when neither side won, the opponent's name is shown.
                    m_name_Text.text = myInfo.win == 1 ? myInfo.name : enemyInfo.name;
                    //加载形象动画
                    GameCommon.LoadRole2D(m_rolePos_Transform, roleID, (_) =>
                    {
                        //更改遮罩层
                        var transformArr = m_Ceremony_GameObject.GetComponentsInChildren<Transform>(true);
                        // The true argument includes inactive children, so the whole ceremony
                        // hierarchy is moved to the "3DScenes" layer once the role has loaded.
                        int transformArrCount = transformArr.Length;
                        for (int j = 0; j < transformArrCount; j++)
                        {
                            transformArr[j].gameObject.layer = LayerMask.NameToLayer("3DScenes");
                        }
                        //屏蔽后台layer再改回来导致图片错乱问题
                        MonoSingleton<LobbyMgr>.Instance.needChangeLayerOrder = false;

                        // Outside a table game the ceremony plays at once. The root fades in after
                        // 1.66 s and the record panel scales in after 1.72 s. Inside a table game
                        // only the tip panel grows, and the same reveal waits for a tap on it,
                        // handled by the UIZhuBoPkControlTip case.
                        if (!MonoSingleton<TableManager>.Instance.IsInTableGame())
                        {
                            m_Ceremony_GameObject.SetActiveEx(true);
                            m_Root_CanvasGroup.transform.localScale = Vector3.one;
                            //遮罩层淡入
                            m_Root_CanvasGroup.DOFade(1, 0.25f).SetDelay(1.66f);
                            //奖励内容淡入
                            m_Record_RectTransform.DOScaleY(1, 0.25f).SetDelay(1.72f);
                            // Turning on raycasts on the mask lets it receive the taps that the
                            // Mask button case uses to close the detail panel.
                            m_Mask_Image.raycastTarget = true;
                        }
                        else
                        {
                            m_UIZhuBoPkControlTip_RectTransform.DOScale(Vector3.one, 0.25f);
                        }

                    }, false);

                    m_enemyWin_GameObject.SetActiveEx(enemyInfo.win == 1);
                    m_myWin_GameObject.SetActiveEx(myInfo.win == 1);
                    float progressLeft, progressRight;
                    // Both the sliders and the bubble visibility further down depend on
                    // progressLeft and progressRight computed in this branch or the next.
                    if (info.mode == 0)
                    {
                        //竞速赛两方总和最大值1，左方无金币则左方进度条也为0
                        float totalChip = myInfo.chips + enemyInfo.chips;
                        // Each side gets its share of the float total; for example, 300 and 100
                        // chips give a total of 400, so the sliders show 0.75 and 0.25. A side
                        // with zero or negative chips is forced to 0, which also avoids 0/0 when
                        // both are zero.
                        progressLeft = myInfo.chips <= 0 ? 0 : myInfo.chips / totalChip;
                        progressRight = enemyInfo.chips <= 0 ? 0 : enemyInfo.chips / totalChip;
                        m_flag_GameObject.SetActiveEx(false);
                        m_SliderMe_Slider.value = progressLeft;
                        m_SliderEnemy_Slider.value = progressRight;
                    }
                    else
                    {
                        //夺旗赛两方总和最大值1，一方有金币，就有1/2的进度
                        progressLeft = myInfo.chips < 0 ? 0 : myInfo.chips / (float)info.flagGoal;
                        progressRight = enemyInfo.chips < 0 ? 0 : enemyInfo.chips / (float)info.flagGoal;

                        m_flag_GameObject.SetActiveEx(true);
                        // Each slider covers at most half the bar. So 0.4 progress shows as 0.2,
                        // and anything above 1 is capped at 0.5, which is where the flag sits.
                        m_SliderMe_Slider.value = progressLeft > 1 ? 0.5f : progressLeft / 2;
                        m_SliderEnemy_Slider.value = progressRight > 1 ? 0.5f : progressRight / 2;
                    }
                    // The same formatted string is reused for the bubble texts, the bar texts and
                    // the win/lose labels below.
                    string myChips = GameCommon.ConvertLongNum2DisplayStrNew(myInfo.chips);
                    string enemyChips = GameCommon.ConvertLongNum2DisplayStrNew(enemyInfo.chips);
                    m_MyName_Text.text = myInfo.name;
                    m_EnemyName_Text.text = enemyInfo.name;
                    m_qipaoMyCoin_Text.text = myChips;
                    m_qipaoEnemyCoin_Text.text = enemyChips;
                    m_MyCoin_Text.text = myChips;
                    m_EnemyCoin_Text.text = enemyChips;
                    m_MyHead_URLRawImage.ImgUrl = myInfo.pic;
                    m_EnemyHead_URLRawImage.ImgUrl = enemyInfo.pic;
                    m_LeftHelpCoin_Text.text = "助力:" + GameCommon.ConvertLongNum2DisplayStrNew(myInfo.assistChips);
                    m_RightHelpCoin_Text.text = "助力:" + GameCommon.ConvertLongNum2DisplayStrNew(enemyInfo.assistChips);

                    // Forces the bubble layouts to recompute now, so their sizes fit the new coin
                    // text in this frame instead of after the next layout pass.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_qipaoEnemy_RectTransform);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_qipaoMe_RectTransform);
                    // Positive chips appear in the win label. Zero or negative chips appear in the
                    // lose label. The unused label of each side is emptied so a reused object
                    // shows only one.
                    if (myInfo.chips > 0)
                    {
                        m_LeftWinText_Text.text = "金流：" + myChips;
                        m_LeftLoseText_Text.text = "";
                    }
                    else
                    {
                        m_LeftWinText_Text.text = "";
                        m_LeftLoseText_Text.text = "金流：" + myChips;
                    }
                    if (enemyInfo.chips > 0)
                    {
                        m_RightWinText_Text.text = "金流：" + enemyChips;
                        m_RightLoseText_Text.text = "";
                    }
                    else
                    {
                        m_RightWinText_Text.text = "";
                        m_RightLoseText_Text.text = "金流：" + enemyChips;
                    }
                    //ui status
                    if (info.mode == 0)
                    {
                        // Only in mode 0, the bubbles are switched by the slider shares. For
                        // example, with left 0.85 and right 0.15, the opponent's bubble and my bar
                        // text show, while my bubble and the opponent's bar text hide. In mode 1
                        // these objects keep their prefab state.
                        m_qipaoEnemy_RectTransform.gameObject.SetActiveEx(progressLeft > 0.8f);
                        m_MyCoin_Text.gameObject.SetActiveEx(progressLeft >= 0.2f);
                        m_qipaoMe_RectTransform.gameObject.SetActiveEx(progressRight > 0.8f);
                        m_EnemyCoin_Text.gameObject.SetActiveEx(progressRight >= 0.2f);
                    }
                    // Mode 1 is labelled as the flag match and any other value as the race match.
                    m_ModeText_Text.text = info.mode == 1 ? "比赛模式：金币夺旗赛" : "比赛模式：金币竞速赛";
                    m_PlayModeText_Text.text = "比赛玩法：" + info.playMode;
                    m_PkTimeText_Text.text = string.Format("比赛时长：{0}分钟", info.pkTime);
                    m_PrepareTimeText_Text.text = string.Format("赛前准备：{0}分钟", info.prepareTime);
                }

                // A null assistRank makes the null-conditional Count null, and null > 0 is false,
                // so a missing list shows the no-data object just like an empty one.
                if (info.assistRank?.Count > 0)
                {
                    m_noDataHelp_GameObject.SetActiveEx(false);
                    // Rows are filled lazily through RefreshItemHelpRecord, which looks up each
                    // row's data by its itemIndex.
                    m_lisHelp_MScrollView.InitForLoop(m_rankPre_GameObject, 1, info.assistRank.Count, RefreshItemHelpRecord);
                }
                else
                {
                    m_noDataHelp_GameObject.SetActiveEx(true);
                }
            }
        }
        private void RefreshItemHelpRecord(MScrollView.ItemInfo itemInfo)
        {
            // The index is checked against the current list length, and the row needs a
            // UIRuntimeComponents; otherwise the row is left untouched.
            int itemIndex = itemInfo.itemIndex;
            if (itemIndex < MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkOverInfoResult.assistRank.Count && itemInfo.itemGO.TryGetComponent(out UIRuntimeComponents runtime))
            {
                // Five components are read positionally, in this order: name text, coin text,
                // number text, avatar and background image. The row prefab's component order must
                // match.
                runtime.Reset();
                Text na_txt = runtime.CurrentObject() as Text;
                Text help_coin_txt = runtime.CurrentObject() as Text;
                Text no_txt = runtime.CurrentObject() as Text;
                URLRawImage head_img = runtime.CurrentObject() as URLRawImage;
                Image bg_img = runtime.CurrentObject() as Image;
                AnchorPkHelpRecordInfo info = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkOverInfoResult.assistRank[itemIndex];
                na_txt.text = info.name;
                help_coin_txt.text = GameCommon.ConvertLongNum2DisplayStrNew(info.chip);
                no_txt.text = info.rank.ToString();
                head_img.ImgUrl = info.avatar;
                // Both branches set the number visibility, text colours and background. So a row
                // object shown first at one index and later at another still gets the right style.
                if (itemIndex > 2)
                {
                    no_txt.gameObject.SetActiveEx(true);
                    na_txt.color = Color.white;
                    help_coin_txt.color = Color.white;
                    // The number shown is the position in the list plus one, which replaces the
                    // rank text set above. For example, itemIndex 5 shows "6".
                    no_txt.text = (itemIndex + 1).ToString();
                    GameCommon.LoadImage(bg_img, "UI/Atlas/ZhuBoPK/JieSuan/bg_zlb_04.png", ImageSizeType.None, null, false);
                }
                else
                {
                    no_txt.gameObject.SetActiveEx(false);
                    na_txt.color = topThreeColor;
                    help_coin_txt.color = topThreeColor;
                    // Indices 0 to 2 pick backgrounds 01 to 03. For example, itemIndex 0 loads
                    // bg_zlb_01.png. Their number text is hidden.
                    GameCommon.LoadImage(bg_img, $"UI/Atlas/ZhuBoPK/JieSuan/bg_zlb_0{itemIndex + 1}.png", ImageSizeType.None, null, false);
                }

            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            // Null buttons and clicks for which HasBeenClicked reports true are ignored before the
            // eventID dispatch.
            if (mButton == null || mButton.HasBeenClicked()) return;
            switch (mButton.eventID)
            {
                case (int)MButtonEventID._backBtn:
                    Close();
                    break;
                case (int)MButtonEventID._infoBtn:
                    // The rule panel opens only when the config item exists. A missing title or
                    // content entry leaves that field at its default, and that default is still
                    // written to the text.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out BaseConfigItem configItem, "ZhuBoPKRule"))
                    {
                        CommonRuleViewData commonRuleViewData = new CommonRuleViewData();
                        if (configItem.TryGetString(out string rule, "title"))
                        {
                            commonRuleViewData.title = rule;
                        }
                        if (configItem.TryGetString(out string content, "content"))
                        {
                            commonRuleViewData.content = content;
                        }
                        m_text_rule_Text.text = commonRuleViewData.content;
                        m_topTitle_Text.text = commonRuleViewData.title;
                        m_UICommonRule_GameObject.SetActiveEx(true);
                    }
                    break;
                case (int)MButtonEventID.detail:
                    m_DetailPanel_GameObject.SetActiveEx(true);
                    break;
                case (int)MButtonEventID.Mask: //点遮罩层，退出详情界面
                    m_DetailPanel_GameObject.SetActiveEx(false);
                    break;
                case (int)MButtonEventID.btn_close:
                    m_UICommonRule_GameObject.SetActiveEx(false);
                    break;
                case (int)MButtonEventID.UIZhuBoPkControlTip: //点可拖拽区域
                    // A tap on the tip panel is acted on only while no drag is flagged. It then
                    // hides the tip and plays the same reveal used outside a table game.
                    if (!isDrag)
                    {
                        m_UIZhuBoPkControlTip_RectTransform.DOScale(Vector3.zero, 0.25f);
                        m_Ceremony_GameObject.SetActiveEx(true);
                        m_Root_CanvasGroup.transform.localScale = Vector3.one;
                        //遮罩层淡入
                        m_Root_CanvasGroup.DOFade(1, 0.25f).SetDelay(1.66f);
                        //奖励内容淡入
                        m_Record_RectTransform.DOScaleY(1, 0.25f).SetDelay(1.72f);
                        m_Mask_Image.raycastTarget = true;
                    }
                    break;
            }
        }
        /// <summary>
        /// Set for the span of a drag so the tip panel's click case can tell a drag apart from a
        /// tap.
        /// </summary>
        private bool isDrag;
        Vector2 localMousePos;
        Vector3 originalPosition;
        //开始拖拽
        private void OnBeginDrag(GameObject go, PointerEventData eventData)
        {
            isDrag = true;
            // Records the panel position and the pointer position in this view's local space.
            // OnDrag moves the panel by the pointer's offset from this start, so the panel does
            // not jump to the pointer.
            originalPosition = m_UIZhuBoPkControlTip_RectTransform.localPosition;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
               rectTransform,
               eventData.position,
               eventData.pressEventCamera,
               out localMousePos);
        }
        //拖拽中
        private void OnDrag(GameObject go, PointerEventData eventData)
        {

            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                rectTransform,
                eventData.position,
                MonoSingleton<DDZUIMgr>.Instance.uicamera,
                out localPos);

            // For example, a start pointer of (100, 50) and a current pointer of (130, 40) move
            // the panel by (30, -10) from where it began.
            Vector3 mouseOffset = localPos - localMousePos;
            Vector3 newPosition = originalPosition + mouseOffset;
            m_UIZhuBoPkControlTip_RectTransform.localPosition = newPosition;
            // The clamps treat anchoredPosition as the panel's centre measured from this view's
            // lower-left corner. On each axis at most one side is corrected. For example, with a
            // panel 200 wide, x = 50 becomes 100, keeping the left edge at 0.
            if (m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.x - m_UIZhuBoPkControlTip_RectTransform.rect.width / 2f < 0)
            {
                m_UIZhuBoPkControlTip_RectTransform.anchoredPosition = new Vector2(m_UIZhuBoPkControlTip_RectTransform.rect.width / 2f,
                   m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.y);
            }
            else if (m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.x + m_UIZhuBoPkControlTip_RectTransform.rect.width / 2 > rectTransform.rect.width)
            {
                m_UIZhuBoPkControlTip_RectTransform.anchoredPosition = new Vector2(rectTransform.rect.width - m_UIZhuBoPkControlTip_RectTransform.rect.width / 2,
                    m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.y);
            }
            // The vertical clamp works independently of the horizontal one, so the panel can be
            // pushed back in on both axes in the same drag step.
            if (m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.y - m_UIZhuBoPkControlTip_RectTransform.rect.height / 2 < 0)
            {
                m_UIZhuBoPkControlTip_RectTransform.anchoredPosition = new Vector2(m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.x,
                    m_UIZhuBoPkControlTip_RectTransform.rect.height / 2);
            }
            else if (m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.y + m_UIZhuBoPkControlTip_RectTransform.rect.height / 2 > rectTransform.rect.height)
            {
                m_UIZhuBoPkControlTip_RectTransform.anchoredPosition = new Vector2(m_UIZhuBoPkControlTip_RectTransform.anchoredPosition.x,
                    rectTransform.rect.height - m_UIZhuBoPkControlTip_RectTransform.rect.height / 2);
            }
        }
        //拖拽结束
        private void OnEndDrag(GameObject go, PointerEventData eventData)
        {
            // Clearing the flag lets the next tap on the panel trigger the reveal again.
            isDrag = false;
        }
    }
}
