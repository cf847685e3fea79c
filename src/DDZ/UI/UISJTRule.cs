/*
 * Runs a two-tab rules panel with a close button. Clicking a tab plays a click sound, and if that
 * tab is not already selected, it swaps the tab art and shows only the matching content view.
 * Visibility is switched by setting localScale to one or zero rather than by activating objects.
 * The close button plays a sound, and the window closes from that sound's callback. initView must
 * run first, because it fills the tab and view arrays from fixed child paths.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class UISJTRule : UIBaseView
    {

        private const string tab0_path = "ContentRoot/LeftTab/Viewport/Content/item_bxp";
        private const string tab1_path = "ContentRoot/LeftTab/Viewport/Content/item_jd";

        private const string view0_path = "ContentRoot/RightContent/Viewport/wanfashuoming";
        private const string view1_path = "ContentRoot/RightContent/Viewport/paixingshuoming";
        private const string Btn_close_path = "ContentRoot/UIWindowBigBg/bg/btn_close";
        /// <summary>
        /// The arrays are paired by index: BtnTabs[i] switches to ViewList[i]. showView walks
        /// ViewList.Length entries and expects BtnTabs to be at least as long.
        /// </summary>
        RectTransform[] ViewList = new RectTransform[2];

        Button[] BtnTabs = new Button[2];

        private UIButtonScale Button_x;

        Transform SelfTrans;

        #region cardItemTest
        protected const string CARD_PREFAB = "UI/Prefabs/Common/XueLiu/XLCardPrefab.prefab";
        protected GameObject _cardPrefab;

        #endregion

        public override void initView()
        {
            base.initView();
            SelfTrans = transform;

            BtnTabs[0] = SelfTrans.Find(tab0_path).GetComponent<Button>();
            BtnTabs[1] = SelfTrans.Find(tab1_path).GetComponent<Button>();
            ViewList[0] = SelfTrans.Find(view0_path).GetComponent<RectTransform>();
            ViewList[1] = SelfTrans.Find(view1_path).GetComponent<RectTransform>();
            this.Button_x = this.SelfTrans.Find(Btn_close_path).GetComponent<UIButtonScale>();
            BtnOnclick();
        }


        private void Test()
        {
            UnityEngine.Object.Instantiate(_cardPrefab, SelfTrans);


        }


        private void BtnOnclick()
        {
            BtnTabs[0].onClick.RemoveAllListeners();
            BtnTabs[0].onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // The scale of the "unselected" child stands for the tab's state. Above 0.01 means
                // the tab is not active, so clicking the tab that is already active only plays the
                // sound.
                if (BtnTabs[0].transform.Find("unselected").localScale.x > 0.01f)
                {
                    showView(0);
                }
            });
            BtnTabs[1].onClick.RemoveAllListeners();
            BtnTabs[1].onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (BtnTabs[1].transform.Find("unselected").localScale.x > 0.01f)
                {
                    showView(1);
                }
            });
            this.Button_x.onClick.RemoveAllListeners();
            this.Button_x.onClick.AddListener(this.closeView);
        }
        /// <summary>
        /// For example, showView(1) sets tab 1's "selected" art to scale one and its "unselected"
        /// art to zero, and shows view 1. Tab 0 gets the reverse, and view 0 shrinks to zero.
        /// </summary>
        private void showView(int tabindex)
        {
            for (int i = 0; i < ViewList.Length; i++)
            {
                if (i == tabindex)
                {
                    BtnTabs[i].transform.Find("selected").localScale = Vector3.one;
                    BtnTabs[i].transform.Find("unselected").localScale = Vector3.zero;
                    ViewList[i].localScale = Vector3.one;
                }
                else
                {
                    BtnTabs[i].transform.Find("selected").localScale = Vector3.zero;
                    BtnTabs[i].transform.Find("unselected").localScale = Vector3.one;
                    ViewList[i].localScale = Vector3.zero;
                }
            }
        }

        private void closeView()
        {
            // The close request sits inside the callback passed to PlayVoiceWithCallback, so the
            // window closes only when SoundMgr invokes that callback.
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISJTRule>(true);
            });

        }

    }
}
