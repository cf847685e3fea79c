/*
 * Plays a one-shot decoration animation for an item kind, then closes its own window. Awake plays
 * the entry sound and hooks every button listed on UIRuntimeComponents. initView reads the content
 * root and the background image from that component. InitViewByData stores the data and starts
 * ShowAni, which resolves the item's prefab path from the item config, instantiates the prefab
 * under the content root and schedules CloseSelf after the animation length. A fixed delay is
 * scheduled instead whenever the config entry, path, prefab or animator is missing.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using System.Collections.Generic;

namespace DDZ.UI {
    public class UIStoreDecorationTableAniData : UIBaseViewData {
        public int kindId;
        /// <summary>
        /// A value of 1 shows the background image behind the animation; any other value hides it.
        /// </summary>
        public int isShowBg = 1;

        public override void ClearData() {
            // Reset to -1 and 1, so a reused data object starts with no kind and the background
            // shown.
            kindId = -1;
            isShowBg = 1;
        }
    }
    [UIRes("UI/Prefabs/View/storeWindows/UIStoreDecorationTableAni.prefab", false, UILayerNames.TopLayerName)]
    public class UIStoreDecorationTableAni : UIBaseView {
        /// <summary>
        /// 动画容器
        /// </summary>
        public RectTransform m_ContentRoot_RectTransform;
        public RectTransform m_Image_RectTransform;

        #region

        private UIStoreDecorationTableAniData curViewData;

        #endregion

        #region

        private List<MButton> ButtonList = new List<MButton>();
        #endregion

        #region


        public override void initView() {
            base.initView();
            InitUi();

        }

        public void InitUi() {
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // UIRuntimeComponents hands out its objects in order after Reset, so the content root
            // must be read before the image. Swapping these two lines would swap the two fields.
            uiRuntimeComponents.Reset();
            m_ContentRoot_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_Image_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;

        }

        private void RegisterButton() {
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // The field now refers to the component's own list object, so the Clear in
            // UnRegisterButton empties that list too. Because every button is already present, the
            // Contains check in AddButtonListener adds none of them again.
            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; --i) {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton() {
            // Walks backwards because RemoveButtonListener removes each button from this same
            // list, which keeps the remaining indexes valid.
            for (int i = ButtonList.Count - 1; i >= 0; --i) {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton) {
            if (mButton != null) {
                if (!ButtonList.Contains(mButton)) {
                    ButtonList.Add(mButton);
                }
                // Clearing first means repeated registration leaves exactly one OnButtonClick
                // handler per button.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton) {
            if (mButton != null) {
                // Clears every listener on the button, not only OnButtonClick.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake() {
            base.Awake();
            InitView();
            RegisterButton();//监听
            SoundMgr.Instance.PlayWavVoice("sixiangruchang");
        }


        #endregion

        #region


        public void CloseSelf() {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreDecorationTableAni>();
        }


        public override void InitViewByData(UIBaseViewData viewData) {
            base.InitViewByData(viewData);
            curViewData = viewData as UIStoreDecorationTableAniData;
            ShowAni();
        }

        public void ShowAni() {
            // The config key is built as item:<kindId>; for example, kind 1005 looks up item:1005.
            var key = string.Format("item:{0}", curViewData.kindId);
            BaseConfigItem configItem;
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out configItem, key)) {
                string prefabPath = null;
                if (configItem.TryGetString(out prefabPath, "prefabPath")) {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabPath, typeof(GameObject), (goObj) => {
                        if (goObj == null) {
                            // Each failure path in ShowAni schedules CloseSelf after 2.2 seconds.
                            GameCommon.DelayCallBack(2.2f, CloseSelf);
                            return;
                        }
                        m_Image_RectTransform.gameObject.SetActiveEx(curViewData.isShowBg == 1);
                        var go = GameObject.Instantiate(goObj as GameObject, m_ContentRoot_RectTransform);
                        ResetOrderArrayAfterInitView();
                        if (GameCommon.IsSpecialPad())
                        {
                            // On devices that GameCommon.IsSpecialPad reports, both the background
                            // and the animation are scaled by 1.4 in x and y.
                            m_Image_RectTransform.transform.localScale = new Vector3(1.4f, 1.4f, 1);
                            go.transform.localScale = new Vector3(1.4f, 1.4f, 1);
                        }
                            Animator anim = go.GetComponentInChildren<Animator>();
                        if (anim != null) {
                            // Closes 0.2 seconds after the animation length, so a 1.5 second
                            // animation closes after 1.7 seconds. A non-positive result falls back
                            // to 2 seconds.
                            var dur = GameCommon.GetAnimationTime(anim) + 0.2f;//动画延时播
                            GameCommon.DelayCallBack(dur > 0 ? dur : 2.0f, CloseSelf);
                        }
                        else {
                            GameCommon.DelayCallBack(2.2f, CloseSelf);
                        }
                    });
                }
                else {
                    GameCommon.DelayCallBack(2.2f, CloseSelf);
                }
            }
            else {
                GameCommon.DelayCallBack(2.2f, CloseSelf);
            }
        }

        public void RegisterEventHandler() {
        }

        public void UnRegisterEventHandler() {
        }

        protected override void OnEnable() {
            base.OnEnable();
        }

        protected override void OnDisable() {
            base.OnDisable();
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            // Removes the button handlers that Awake added through RegisterButton.
            UnRegisterButton();//消除监听
        }

        public override void OnAddListener() {

        }

        public override void OnRemoveListener() {

        }

        #endregion


        #region

        public void InitView() {

        }

        public void SetView() {

        }

        #endregion


        #region


        public void OnButtonClick(MButton mButton) {
            if (mButton == null) return;
            if (mButton.HasBeenClicked()) { //防止按钮快速点击
                return;
            }
            int eventType = mButton.eventID;
        }
        #endregion
    }
}
