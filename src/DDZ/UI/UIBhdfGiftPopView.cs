/*
 * Shows the post-game gift popup from UIBhdfGiftMgr's `gameEndInfo`: the current chip count, an
 * optional icon on the settlement page and an animation chosen by `targetType`. For target types 0
 * and 3, it hides itself and closes almost at once. For other types, it plays an Animator state,
 * then after 3.4s shrinks and flies toward the settlement page's gift icon before closing and
 * notifying that page. The subclasses change only which settlement window they talk to and which
 * window type they close. UIBhdfGiftMgr opens them for the "dark_cards", "bdk" and "zhy" modes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIBhdfGiftPopView : UIBaseView
    {
        /// <summary>
        /// After RegisterButton this refers to the UIRuntimeComponents button list itself, so
        /// removals and the final Clear change that list.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();
        public Text m_txt_number_Text;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Reset then CurrentObject takes the first registered runtime object as the number
            // text.
            UIRuntimeComponents uiRuntimeCtx = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeCtx.Reset();
            m_txt_number_Text = uiRuntimeCtx.CurrentObject() as Text;
        }

        void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeCtx = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiRuntimeCtx.ButtonList;
            // Each button is already in the list, so the Contains check in AddButtonListener adds
            // nothing and only rewires the click.
            for (int index = ButtonList.Count - 1; index >= 0; index--)
            {
                MButton currentButton = ButtonList[index];
                AddButtonListener(currentButton);
            }
        }

        void UnRegisterButton()
        {
            // The loop runs backwards because RemoveButtonListener removes entries from this same
            // list; a forward loop would skip every other button.
            for (int index = ButtonList.Count - 1; index >= 0; index--)
            {
                MButton currentButton = ButtonList[index];
                RemoveButtonListener(currentButton);
            }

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

                // Removing all listeners first leaves each button with exactly one OnButtonClick
                // handler.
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
        /// InitView reads gameEndInfo and writes m_txt_number_Text, so InitUi must have assigned
        /// the text before this runs.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        /// <summary>
        /// Sets the number text, optionally shows the settlement icon, and then chooses between the
        /// quick-hide path and the animated path, each of which schedules its own close.
        /// </summary>
        public void InitView()
        {
            m_txt_number_Text.text = GameCommon.ConvertLongNum2ThousandDisplayStr(MonoSingleton<UIBhdfGiftMgr>.Instance.gameEndInfo.nowChipCount);

            if (MonoSingleton<UIBhdfGiftMgr>.Instance.gameEndInfo.showIcon > 0)
            {
                ShowDFGiftIcon();
            }

            // For target types 0 and 3, the background is cleared and every child hidden, and the
            // close runs after 0.001s with the Animator removed at once.
            if (MonoSingleton<UIBhdfGiftMgr>.Instance.gameEndInfo.targetType == 0 || MonoSingleton<UIBhdfGiftMgr>.Instance.gameEndInfo.targetType == 3)
            {
                Image img = this.gameObject.GetComponent<Image>();
                if (img != null)
                {
                    img.color = Color.clear;
                }

                for (int i = 0; i < this.transform.childCount; i++)
                {
                    this.transform.GetChild(i).gameObject.SetActive(false);
                }

                StartCoroutine(CloseByTime(0.001f, true));
            }
            else
            {
                Animator ani = this.gameObject.GetComponent<Animator>();
                if (ani == null)
                {
                    // Without an Animator, no close is scheduled and the popup stays open.
                    return;
                }

                if (MonoSingleton<UIBhdfGiftMgr>.Instance.gameEndInfo.targetType == 1)
                {
                    // Target type 1 plays state 0; any other type outside 0 and 3 plays state 1.
                    ani.SetInteger("state", 0);
                }
                else
                {
                    ani.SetInteger("state", 1);
                }

                StartCoroutine(CloseByTime(3.4f));
            }
        }

        /// <summary>
        /// After waiting `time`, it flies toward the settlement page if one is open. It then waits
        /// 0.61s, just past the 0.6s tweens, before closing. The close happens whether or not the
        /// page was found.
        /// </summary>
        IEnumerator CloseByTime(float time, bool destroyAniImmediate = false)
        {
            Animator ani = this.transform.GetComponent<Animator>();
            if (destroyAniImmediate)
            {
                // Removing the Animator before the tweens keeps animated values from overwriting
                // the tweened scale and position.
                Destroy(ani);
            }

            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(time);

            IUIJiesuanPopDfGift jiesuanView = GetJiesuanPage();
            if (jiesuanView != null)
            {
                if (!destroyAniImmediate)
                {
                    Destroy(ani);
                }

                rectTransform.sizeDelta = new Vector2(100000000f, 100000000f);
                transform.DOScale(0.001f, 0.6f).SetEase(Ease.InSine);
                var targetV3 = jiesuanView.GetDFGiftIconPos();
                // Scale down to 0.001 and the move to the icon position run together over the same
                // 0.6s.
                transform.DOMove(targetV3, 0.6f).SetEase(Ease.InSine);
            }

            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.61f);
            CloseView();
            // showEffect is true only for the animated path: 3.4 > 0.8, while 0.001 gives false.
            AfterPopDFGiftView(time > 0.8f);
        }

        public void SetView()
        {
        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null) return;
            if (mButton.HasBeenClicked()) return;
            switch (mButton.eventID)
            {
            }
        }

        /// <summary>
        /// Returns the UIJiesuanXL settlement view, or null when none is available; subclasses
        /// substitute their own settlement window.
        /// </summary>
        protected virtual IUIJiesuanPopDfGift GetJiesuanPage()
        {
            var jiesuanView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIJiesuanXL>();
            if (jiesuanView != null)
                return jiesuanView;
            return null;
        }

        protected virtual void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBhdfGiftPopView>(true);
        }

        protected virtual void ShowDFGiftIcon()
        {
            MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIJiesuanXL>()?.ShowDFGiftIcon(true);
        }

        protected virtual void AfterPopDFGiftView(bool showEffect)
        {
            MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIJiesuanXL>()?.AfterPopDFGiftView(showEffect);
        }
    }

    /// <summary>
    /// Variant for the "dark_cards" mode that works with UIJiesuanDarkCard and closes itself as
    /// UIApdfGiftPopView.
    /// </summary>
    public class UIApdfGiftPopView : UIBhdfGiftPopView
    {
        protected override IUIJiesuanPopDfGift GetJiesuanPage()
        {
            var jiesuanView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIJiesuanDarkCard>();
            if (jiesuanView != null)
                return jiesuanView;
            return null;
        }

        protected override void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIApdfGiftPopView>(true);
        }

        protected override void ShowDFGiftIcon()
        {
            MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIJiesuanDarkCard>()?.ShowDFGiftIcon(true);
        }

        protected override void AfterPopDFGiftView(bool showEffect)
        {
            MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIJiesuanDarkCard>()?.AfterPopDFGiftView(showEffect);
        }
    }

    /// <summary>
    /// Variant for the "bdk" mode that works with UIJiesuanGoFast and closes itself as
    /// UIBdkdfGiftPopView.
    /// </summary>
    public class UIBdkdfGiftPopView : UIBhdfGiftPopView
    {
        protected override IUIJiesuanPopDfGift GetJiesuanPage()
        {
            var jiesuanView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIJiesuanGoFast>();
            if (jiesuanView != null)
                return jiesuanView;
            return null;
        }

        protected override void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBdkdfGiftPopView>(true);
        }

        protected override void ShowDFGiftIcon()
        {
            MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIJiesuanGoFast>()?.ShowDFGiftIcon(true);
        }

        protected override void AfterPopDFGiftView(bool showEffect)
        {
            MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIJiesuanGoFast>()?.AfterPopDFGiftView(showEffect);
        }
    }

    /// <summary>
    /// Variant for the "zhy" mode that works with UIJiesuanGDY_XL and closes itself as
    /// UIZhydfGiftPopView.
    /// </summary>
    public class UIZhydfGiftPopView : UIBhdfGiftPopView
    {
        protected override IUIJiesuanPopDfGift GetJiesuanPage()
        {
            var jiesuanView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIJiesuanGDY_XL>();
            if (jiesuanView != null)
                return jiesuanView;
            return null;
        }

        protected override void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhydfGiftPopView>(true);
        }

        protected override void ShowDFGiftIcon()
        {
            MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIJiesuanGDY_XL>()?.ShowDFGiftIcon(true);
        }

        protected override void AfterPopDFGiftView(bool showEffect)
        {
            MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIJiesuanGDY_XL>()?.AfterPopDFGiftView(showEffect);
        }
    }
}
