/*
 * Top banner for a dark-card tip. On Awake it binds the root click and slides the root to anchored
 * Y -30 over 0.5 s. After a further 5 s it slides back to 30 and closes, and a click does the same
 * slide-and-close early. OnEnable copies the tip text from DarkCardManager.darkCardTopTipsResult
 * whenever that result exists.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using System.Collections;

namespace DDZ.UI
{
    public class DarkCardTopTips : UIBaseView
    {
        GameObject root;
        Text tip;
        Button btnRoot;
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        public void InitUi()
        {
            UIRuntimeComponents lUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            lUIRuntimeComponents.Reset();
            root = lUIRuntimeComponents.CurrentObject() as GameObject;
            // Reset then two CurrentObject reads in order. The as casts give null if the objects
            // are not a GameObject and a Text.
            tip = lUIRuntimeComponents.CurrentObject() as Text;
        }

        protected override void Awake()
        {
            base.Awake();
            // root must already be assigned by InitUi here, since both the button lookup and the
            // show animation use it.
            btnRoot = root.GetComponent<Button>();
            btnRoot.onClick.AddListener(OnbtnRootClicked);
            // The auto-close timer starts only after the slide-in finishes, so the banner stays
            // about 6 s in all: 0.5 s in, 5 s shown, 0.5 s out.
            ShowTipsAni(()=>{ StartCoroutine(IEAutoDestroy()); });
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            if (MonoSingleton<DarkCardManager>.Instance.darkCardTopTipsResult != null)
            {
                tip.text = MonoSingleton<DarkCardManager>.Instance.darkCardTopTipsResult.tip;
            }
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnAddListener()
        {
        }
        public override void OnRemoveListener()
        {
        }

        /// <summary>
        /// Tweens the root RectTransform's anchored Y to -30 over 0.5 s, then runs the optional
        /// callback.
        /// </summary>
        void ShowTipsAni(System.Action callback = null)
        {
            (root.transform as RectTransform).DOAnchorPosY(-30, 0.5f).OnComplete(()=> {
                callback?.Invoke();
            });
        }
        /// <summary>
        /// Tweens the root back to anchored Y 30 over 0.5 s, then runs the optional callback, which
        /// both callers use to close the window.
        /// </summary>
        void HideTipsAni(System.Action callback = null)
        {
            (root.transform as RectTransform).DOAnchorPosY(30, 0.5f).OnComplete(()=> {
                callback?.Invoke();
            });
        }
        IEnumerator IEAutoDestroy()
        {
            yield return new WaitForSeconds(5);
            HideTipsAni(()=>{ MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardTopTips>(true); });
        }
        void OnbtnRootClicked()
        {
            HideTipsAni(()=>{ MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardTopTips>(true); });
        }
    }
}
