/*
 * Shows a two-tab rule window: each tab button switches which of two content panels is visible,
 * and a close button plays a sound before asking the window manager to close this window. initView
 * looks up the buttons and panels by fixed child paths and then wires the click handlers, so it
 * must run before any click arrives. Panels and each tab's selected and unselected art are shown
 * or hidden by setting localScale to one or zero, not by activating objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace DDZ.UI
{
    public class UIBigBangRule : UIBaseView
    {
        private const string tab0_path = "ContentRoot/LeftTab/Viewport/Content/item_bxp";
        private const string tab1_path = "ContentRoot/LeftTab/Viewport/Content/item_jd";
        private const string view0_path = "ContentRoot/RightContent/Viewport/wanfashuoming";
        private const string view1_path = "ContentRoot/RightContent/Viewport/paixingshuoming";
        private const string Btn_close_path = "ContentRoot/UIWindowBigBg/bg/btn_close";


        /// <summary>
        /// Index-aligned with BtnTabs: tab i shows ViewList[i], and both are sized 2 to match the
        /// path constants.
        /// </summary>
        private RectTransform[] ViewList = new RectTransform[2];
        private Button[] BtnTabs = new Button[2];
        private UIButtonScale Button_x;
        private Transform SelfTrans;


        protected const string CARD_PREFAB = "UI/Prefabs/Common/XueLiu/XLCardPrefab.prefab";
        protected GameObject _cardPrefab;
        public override void initView()
        {
            base.initView();
            SelfTrans = transform;
            BtnTabs[0] = SelfTrans.Find(tab0_path).GetComponent<Button>();
            BtnTabs[1] = SelfTrans.Find(tab1_path).GetComponent<Button>();
            ViewList[0] = SelfTrans.Find(view0_path).GetComponent<RectTransform>();
            ViewList[1] = SelfTrans.Find(view1_path).GetComponent<RectTransform>();

            Button_x = SelfTrans.Find(Btn_close_path).GetComponent<UIButtonScale>();
            // Handlers are wired only after every lookup above, since they index BtnTabs and
            // Button_x.
            BtnOnclick();


        }

        void  Test()

        {
            GameObject.Instantiate(_cardPrefab,SelfTrans);
        }


        private void BtnOnclick()
        {
            // Listeners are cleared first, so running initView again does not stack duplicate
            // handlers.
            BtnTabs[0].onClick.RemoveAllListeners();
            BtnTabs[0].onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // An unselected child still at full scale marks this tab as not current; clicking
                // the tab already shown plays the sound but skips the redraw.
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

            Button_x.onClick.RemoveAllListeners();
            Button_x.onClick.AddListener(closeView);


        }

        private void showView(int tabindex)
        {
            // Loops over ViewList.Length, so BtnTabs needs at least as many entries; for example,
            // showView(1) scales up tab 1's selected art and panel and zeroes tab 0's.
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
            // The window is closed only from the callback passed with the close sound, not
            // directly on click.
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () => {
                DDZUIMgr.Instance.CloseWindow<UIBigBangRule>(true, null);

            });

        }

    }
}
