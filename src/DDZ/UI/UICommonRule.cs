/*
 * Rule popup that shows a title and a body text taken from its view data. initView binds the close
 * button, title and rule text by fixed child paths and wires the close button. InitViewByData then
 * casts the data to CommonRuleViewData and copies its title and content into the labels through
 * RefreshView. initView must run before InitViewByData, because RefreshView writes to the labels
 * that initView binds.
 */
namespace DDZ.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UICommonRule : UIAniBaseView
    {
        #region UI

        public UISoundButton m_btn_close;
        public Text m_topTitle;
        public Text m_text_rule;

        #endregion

        private CommonRuleViewData _viewData;
        
        #region 默认系统方法

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        #region 组件初始化

        public void InitUi()
        {
            // Paths are relative to this object's transform; if any segment is renamed, Find
            // returns null and the GetComponent call on it throws.
            m_btn_close = transform.Find(
                    "ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_close")
                .GetComponent<UISoundButton>();
            m_topTitle = transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/topBg/topTitle")
                .GetComponent<Text>();
            m_text_rule = transform.Find("ContentRoot/contents/Scroll View/Viewport/text_rule")
                .GetComponent<Text>();
        }

        #endregion

        public override void initView()
        {
            base.initView();

            InitUi();
            RegisterBtnClickEvent();
        }

        #endregion

       

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);

            // The direct cast throws InvalidCastException if any other UIBaseViewData subtype is
            // passed in.
            _viewData = (CommonRuleViewData)viewData;

            RefreshView();
        }

        #region 面板按钮事件相关方法

        private void RegisterBtnClickEvent()
        {
            // Clearing first keeps repeated initView calls from stacking duplicate close handlers
            // on the same button.
            m_btn_close.RemoveAllListeners();
            m_btn_close.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICommonRule>();
            });
        }

        #endregion

        #region 继承基类的方法

        protected override void OnEnable()
        {
            base.OnEnable();

            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            UnRegisterEventHandler();
        }

        #endregion

        // 刷新
        public void RefreshView()
        {
            // Needs _viewData set by InitViewByData; if called earlier, it dereferences null.
            m_topTitle.text = _viewData.title;
            m_text_rule.text = _viewData.content;
        }
    }
}
