/*
 * A slide-in tip banner for the fan match prepare result. Each enable copies the prepare tips text
 * from FansMatchManager310 and rebroadcasts the whole prepare result as
 * UI_FANSMATCH310_ONMATCHPREPARE. Awake wires a click handler on the root and slides the root to
 * anchored Y -30 over 0.5 s. Five seconds later it slides back to Y 30 and closes the window. A
 * click runs the same slide-out and close at once. Awake dereferences root, so InitUi must have
 * filled it before then.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Coffee.UIExtensions.UIEffect;

namespace DDZ.UI
{
    public class UIFansMatchTipsView310 : UIBaseView
    {
        private GameObject root;
        private Text tip;
        Button btnRoot = null;
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            // After Reset, successive CurrentObject calls return the stored components in turn.
            // The first is taken as the root GameObject and the second as the tip Text, so the two
            // lines cannot be swapped.
            root = runtimeComponents.CurrentObject() as GameObject;
            tip = runtimeComponents.CurrentObject() as Text;
        }
        protected override void Awake()
        {
            base.Awake();
            btnRoot = root.GetComponent<Button>();
            btnRoot.onClick.AddListener(OnbtnRootClicked);
            // The 5-second wait begins only after the slide-in tween completes, so the banner is
            // gone about 6 seconds after Awake.
            ShowTipsAni(() => {
                StartCoroutine(IEAutoDestroy());
            });
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            this.tip.text = MonoSingleton<FansMatchManager310>.Instance.prepareResult.tips;
            EventCenter.Instance.SendEvent(UIEventType.UI_FANSMATCH310_ONMATCHPREPARE, MonoSingleton<FansMatchManager310>.Instance.prepareResult);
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

        void ShowTipsAni(Action callback = null)
        {
            (root.transform as RectTransform).DOAnchorPosY(-30f, 0.5f).OnComplete(() =>
            {
                callback?.Invoke();
            });
        }

        void HideTipsAni(Action callback = null)
        {
            (root.transform as RectTransform).DOAnchorPosY(30f, 0.5f).OnComplete(() =>
            {
                callback?.Invoke();
            });
        }
        IEnumerator IEAutoDestroy()
        {
            yield return new WaitForSeconds(5f);
            HideTipsAni(() =>
            {
                DDZUIMgr.Instance.CloseWindow<UIFansMatchTipsView310>(true);
            });
            
        }

        private void OnbtnRootClicked()
        {
            HideTipsAni(() =>
            {
                DDZUIMgr.Instance.CloseWindow<UIFansMatchTipsView310>(true);
            });
        }
    }
}
