/*
 * Serves as the base for DDZ UI windows. On Awake it attaches a UICanvas and stretches its
 * RectTransform to the parent. It then runs the initView and initData hooks, and may start a
 * load-failure timer. Subclasses override the empty hooks, and OnEnable and OnDisable pair
 * listener registration with removal. OnDisable, ClearData and OnDestroy each release any view
 * data given to InitViewByData, so a data object is released once and then dropped. Sorting work
 * is handed to the attached UICanvas.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class UIBaseView : DDZ.Framework.DDZMonoBehaviour
    {
        /// <summary>
        /// Awake reads this only after initView and initData have run. A subclass must therefore
        /// set it in a field initializer or in one of those hooks for the load-failure timer to
        /// start.
        /// </summary>
        protected WinType winType;//窗口的类型
        public LayerVo Layer = UILayers.NormalLayer;//窗口的层级
        //核心代码
        public UICanvas uicanvas;
        public RectTransform rectTransform;
        /// <summary>
        /// Kept from InitViewByData until disable, ClearData or destroy. Each of those paths calls
        /// OnRemoveListenerByViewData and the data's ClearData, then nulls this field so the
        /// release happens once.
        /// </summary>
        public UIBaseViewData _CustomData = null;
        //------------Unity生命周期--------------
        protected virtual void Awake()
        {
            //得到挂载画布
            uicanvas = gameObject.AddComponent<UICanvas>();
            rectTransform = this.gameObject.GetComponent<RectTransform>();

            // Zero offsets put the window's edges exactly on its anchors, so with stretched
            // anchors it fills its parent.
            rectTransform.offsetMax = Vector2.zero;
            rectTransform.offsetMin = Vector2.zero;
            rectTransform.localScale = Vector3.one;
            rectTransform.localPosition = Vector3.zero;

            // The view hooks run before the winType check below, so they can still change winType.
            initView();
            initData();

            //如果打开此界面时需要显示服务器错误相关的窗口，并添加6秒启动定时器
            if(winType == WinType.WithWrongTip)
            {
                // When the UI_WAIT_FOR_DATA timer fires, the callback closes the loading view and
                // shows a tip. Both the tip's confirm and close actions go to
                // RegisteWrongTipButtonOnClicked.
                EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_WAIT_FOR_DATA,
                () => {

                    MonoSingleton<UILoadingView>.Instance.CloseLoading();

                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示",
                                "加载失败，请稍后再试！",
                                "确定", ()=> {
                            RegisteWrongTipButtonOnClicked();
                        },()=> { 
                                    RegisteWrongTipButtonOnClicked();
                        },true);
                }, 6f, 1);
            }
        }
        protected virtual void initData()
        {

        }
        public virtual void ShowViewByData(object data)
        {

        }
        //初始化界面viw
        public virtual void initView()
        {
        }
        /// <summary>
        /// 初始化界面数据VIEW
        /// </summary>
        /// <param name="viewData"></param>
        public virtual void InitViewByData(UIBaseViewData viewData)
        {
            // Stored before the hook runs, so OnAddListenerByViewData and the later release paths
            // all work on the same object.
            _CustomData = viewData;
            OnAddListenerByViewData(_CustomData);
        }

        /********控制连接提示界面显示的三个相关函数******/
        //注册提示界面的点击确定，取消或关闭的回调函数
        protected virtual void RegisteWrongTipButtonOnClicked()
        {
        }
        //移除连接断开违反规则的计时器
        protected virtual void RemoveWrongTipTimer()
        {
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_WAIT_FOR_DATA);
        }
        /************end ***************/

        public void SetAddGameObjectOrderByMax(GameObject addObject)
        {
            uicanvas.SetAddGameObjectOrderByMax(addObject);
        }
        public void SetAddGameObjectOrderByBase(GameObject addObject)
        {
            uicanvas.SetAddGameObjectOrderByBase(addObject);
        }
        /// <summary>
        /// 界面创建进来刷新数组
        /// </summary>
        public void ResetOrderArrayAfterInitView()
        {
            uicanvas.ResetOrderArrayAfterInitView();
        }

        //当激活的时候调用
        protected virtual void OnEnable()
        {
            OnAddListener();
            OnAddListenerTable();
        }
        //当关闭的时候调用
        protected virtual void OnDisable()
        {
            OnRemoveListener();
            OnRemoveListenerTable();
            // Along with the listeners, this removes the UI_WAIT_FOR_DATA timer that Awake starts
            // for WithWrongTip windows.
            RemoveWrongTipTimer();
            if (_CustomData != null)
            {
                OnRemoveListenerByViewData(_CustomData);
                _CustomData.ClearData();
                _CustomData = null;
            }
        }
        //注册事件的监听者
        public virtual void OnAddListener()
        {

        }
        /// <summary>
        /// 初始化界面ViewData
        /// </summary>
        /// <param name="viewData"></param>
        public virtual void OnAddListenerByViewData(UIBaseViewData viewData)
        {

        }


        /// <summary>
        /// 清除数据
        /// </summary>
        public virtual void ClearData()
        {
            if (_CustomData != null)
            {
                OnRemoveListenerByViewData(_CustomData);
                _CustomData.ClearData();
                _CustomData = null;
            }
        }
        //取消事件的监听者
        public virtual void OnRemoveListener()
        {

        }
        /// <summary>
        /// 清除ViewData
        /// </summary>
        /// <param name="viewData"></param>
        public virtual void OnRemoveListenerByViewData(UIBaseViewData viewData)
        {

        }
        public virtual void OnAddListenerTable()
        {
        }
        public virtual void OnRemoveListenerTable()
        {
        }
        protected virtual void OnDestroy()
        {
            //这里清理掉然后 就重新界面可以启用
            uicanvas = null;
            rectTransform = null;
            if (_CustomData != null)
            {
                OnRemoveListenerByViewData(_CustomData);
                _CustomData.ClearData();
                _CustomData = null;
            }
        }
        //------------Unity生命周期--------------

        //----------按钮点击事件用的---------
        public virtual void OnButtonClick(MButton mButton)
        {
            //子类用的回调函数
        }
        //----------按钮点击事件用的---------
    }
}
