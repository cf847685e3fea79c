/*
 * A download-progress popup. Its data object carries three event ids, the starting progress, the
 * remaining size, a title and start, pause and finish callbacks. initView binds the child widgets
 * by name once. OnAddListenerByViewData subscribes handlers to the data's three event ids, and
 * InitViewByData fills the texts, slider and pause/start buttons from the data. After that, float
 * events move the percent and slider, a string event rewrites the remaining megabytes, and a
 * finish event sets everything to 100% and fires finishAction. Pause and start clicks call their
 * callbacks with extraData and swap the visible button, while OK and close both close the window
 * through DDZUIMgr.
 */
using QFramework;
using UnityEngine;
using System;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZUILoadTipsViewData : UIBaseViewData
    {
        /// <summary>
        /// Event ids for progress, finish and remaining size; these must be unchanged between add
        /// and remove, or the old subscriptions stay registered.
        /// </summary>
        public int progressEventInt;
        public int progressFinishEventInt;
        public int progressExEventInt;
        /// <summary>
        /// Picks which of the pause and start buttons is visible; the button clicks flip it.
        /// </summary>
        public bool isLoading;
        /// <summary>
        /// Fraction in the 0..1 range; the label truncates it, so 0.456 shows as 45%.
        /// </summary>
        public float progress;
        public string title;
        /// <summary>
        /// Passed to every callback, and compared with the finish event's tag so that only the
        /// matching finish completes this popup.
        /// </summary>
        public string extraData;
        public Action<string> startAction;
        public Action<string> pauseAction;
        public Action<string> finishAction;
        public long size;
        /// <summary>
        /// Resets only the title and the three callbacks; event ids, progress, size, isLoading and
        /// extraData keep their values on reuse.
        /// </summary>
        public override void ClearData()
        {
            title = default;
            startAction = default;
            pauseAction = default;
            finishAction = default;
        }
    }
    public class DDZUILoadTipsView : UIBaseView
    {
        Text _progressText;
        Text _countText;
        Text _netSateText;
        Text _titleText;
        Button _pauseIcon;
        Button _startIcon;
        Button _closeIcon;
        Button _okButton;
        Slider _progressSlider;
        /// <summary>
        /// Transform.Find returns null for a missing child, so the prefab must contain children
        /// with exactly these names or GetComponent fails here.
        /// </summary>
        public override void initView()
        {
            base.initView();
            _progressText = rectTransform.Find("noticeInfo1").GetComponent<Text>();
            _countText = rectTransform.Find("noticeInfo2").GetComponent<Text>();
            _netSateText = rectTransform.Find("suggest1").GetComponent<Text>();
            _pauseIcon = rectTransform.Find("pause_icon").GetComponent<Button>();
            _startIcon = rectTransform.Find("start_icon").GetComponent<Button>();
            _closeIcon = rectTransform.Find("btn_x").GetComponent<Button>();
            _okButton = rectTransform.Find("Button").GetComponent<Button>();
            _progressSlider = rectTransform.Find("slider_task").GetComponent<Slider>();   
            _titleText = rectTransform.Find("WinTitle").GetComponent<Text>(); 
            
            // Clearing before adding keeps a repeated initView from stacking a second copy of each
            // click handler.
            _pauseIcon.onClick.RemoveAllListeners();
            _pauseIcon.onClick.AddListener(PauseButtonClick);

            _startIcon.onClick.RemoveAllListeners();
            _startIcon.onClick.AddListener(StartButtonClick);

            _okButton.onClick.RemoveAllListeners();
            _okButton.onClick.AddListener(OkButtonClick);

            _closeIcon.onClick.RemoveAllListeners();
            _closeIcon.onClick.AddListener(XButtonCliick);
        }
        public override void OnAddListenerByViewData(UIBaseViewData viewData)
        {
            base.OnAddListenerByViewData(viewData);
            var data = viewData as DDZUILoadTipsViewData;

            if (data == null)
                return;
            // The float event drives the percentage and slider, the finish event completes the
            // display, and the string event rewrites the remaining size.
            EventCenter.Instance.Register(data.progressEventInt,ProgressFloatCalBack);
            EventCenter.Instance.Register(data.progressFinishEventInt,ProgressFihishCalBack);
            EventCenter.Instance.Register(data.progressExEventInt,ProgressCalBack);
        }

        public override void OnRemoveListenerByViewData(UIBaseViewData viewData)
        {
            base.OnRemoveListenerByViewData(viewData);
            var data = viewData as DDZUILoadTipsViewData;

            if (data == null)
                return;
            // Unregisters the same handler and id pairs that OnAddListenerByViewData registered; a
            // different data object would leave the first subscriptions live.
            EventCenter.Instance.Unregister(data.progressEventInt,ProgressFloatCalBack);
            EventCenter.Instance.Unregister(data.progressFinishEventInt,ProgressFihishCalBack);
            EventCenter.Instance.Unregister(data.progressExEventInt,ProgressCalBack);
        }

        public override void InitViewByData(UIBaseViewData viewData)
        {
            QDebug.Log(CATEGORY.LogicOne,"<color=yellow>DDZUILoadTipsView InitViewByData</color>");
            base.InitViewByData(viewData);
            var data = viewData as DDZUILoadTipsViewData;

            // The label is shown only on carrier or LAN connections; with no connection it is
            // hidden and keeps its previous text.
            GameObjectEx.SetActiveEx(_netSateText,Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork 
            || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);

            if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                _netSateText.text = "当前网络状态：移动网络";
            if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                _netSateText.text = "当前网络状态：wifi";
            
            GameObjectEx.SetActiveEx(_pauseIcon.gameObject,data.isLoading);
            GameObjectEx.SetActiveEx(_startIcon.gameObject,!data.isLoading);
            // For example, progress 0.999 gives 99, so 100% appears only when progress is 1 or the
            // finish event arrives.
            var progressText = ((int)(data.progress * 100)).ToString();            
            _progressText.text = "提示信息：" + progressText + "%";
            _countText.text = "剩余" + data.size.ToString() +"MB";

            _progressSlider.value = data.progress;

            // An empty title leaves whatever text the title widget already had.
            if(!string.IsNullOrEmpty(data.title))
            {
                _titleText.text = data.title;
            }
        }
 
        /// <summary>
        /// Invokes pauseAction before changing the local state, so the callback sees isLoading
        /// still true.
        /// </summary>
        void PauseButtonClick()
        {
            var data = _CustomData as DDZUILoadTipsViewData;
            if(data != null)
            {
                data.pauseAction?.Invoke(data.extraData);
                data.isLoading = false;
                GameObjectEx.SetActiveEx(_pauseIcon.gameObject,false);
                GameObjectEx.SetActiveEx(_startIcon.gameObject,true);
            }
        }

        void StartButtonClick()
        {
            var data = _CustomData as DDZUILoadTipsViewData;
            if(data != null)
            {
                data.startAction?.Invoke(data.extraData);
                data.isLoading = true;
                GameObjectEx.SetActiveEx(_pauseIcon.gameObject,true);
                GameObjectEx.SetActiveEx(_startIcon.gameObject,false);
            }
        }

        void OkButtonClick()
        {
            CloseSelf();
        }

        void XButtonCliick()
        {
            CloseSelf();
        }

        /// <summary>
        /// The event string is inserted unchanged, so the sender decides its formatting.
        /// </summary>
        void ProgressCalBack(string text)
        {
            _countText.text = "剩余" + text + "MB";
        }

        /// <summary>
        /// Uses the same truncating percentage as InitViewByData; the slider gets the unrounded
        /// value.
        /// </summary>
        void ProgressFloatCalBack(float progress)
        {
            var progressText = ((int)(progress * 100)).ToString();  
            _progressText.text = "提示信息：" + progressText + "%";
            _progressSlider.value = progress;
        }

        /// <summary>
        /// With a non-empty extraData, only a finish event whose tag equals it is accepted; for
        /// example, extraData "a" with tag "b" returns with nothing changed. With an empty
        /// extraData, any finish event completes the popup.
        /// </summary>
        void ProgressFihishCalBack(string tag = null)
        {
            var data = _CustomData as DDZUILoadTipsViewData;
            if(!string.IsNullOrEmpty(data.extraData))
            {
                if (data.extraData != tag)
                {
                    return;
                }
            }
            // Completion is forced regardless of the last reported progress or size.
            _progressText.text = "提示信息：100%";
            _progressSlider.value = 1;
            _countText.text = "剩余0MB";
            if(data != null)
            {
                data.finishAction?.Invoke(data.extraData);
            }
        } 
        
        /// <summary>
        /// Both the OK button and the close button end here, so neither one calls pauseAction or
        /// finishAction.
        /// </summary>
        void CloseSelf()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZUILoadTipsView>();
        }
    }
}
