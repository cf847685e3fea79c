/*
 * Builds a two-tab rule window. Initialization caches two tab buttons, two content panels and a
 * close button by fixed hierarchy paths, then binds their clicks. Tab i controls panel i.
 * Visibility is switched by scaling between one and zero, and each tab's unselected child scale
 * also serves as the selected-state flag that clicks read.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIGDYRule: UIBaseView
    {
        const string tab0_path = "ContentRoot/LeftTab/Viewport/Content/item_bxp";
        const string tab1_path = "ContentRoot/LeftTab/Viewport/Content/item_jd";

        const string view0_path = "ContentRoot/RightContent/Viewport/wanfashuoming";
        const string view1_path = "ContentRoot/RightContent/Viewport/paixingshuoming";

        const string Btn_close_path= "ContentRoot/UIWindowBigBg/bg/btn_close";

        /// <summary>
        /// Both arrays share one index: showView loops over ViewList.Length and indexes BtnTabs
        /// with the same i, so their sizes must match.
        /// </summary>
        RectTransform[] ViewList = new RectTransform[2];
        Button[] BtnTabs = new Button[2];
        
        UIButtonScale Button_x;

        Transform SelfTrans;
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


            // Must follow the lookups above, because the bindings dereference the cached buttons.
            BtnOnclick();
        }

        private void Test()
        {
            GameObject.Instantiate(_cardPrefab, SelfTrans);
        }

        void BtnOnclick()
        {
            // Clearing first keeps repeated initView calls from stacking duplicate handlers.
            BtnTabs[0].onClick.RemoveAllListeners();
            BtnTabs[0].onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // A scale above 0.01 on the unselected marker means this tab is not showing, so
                // clicking the active tab only plays the sound.
                if (BtnTabs[0].transform.Find("unselected").localScale.x > 0.01f)
                {
                    showView(0);
                }
            });

            BtnTabs[1].onClick.RemoveAllListeners();
            BtnTabs[1].onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (BtnTabs[1].transform.Find("unselected").localScale.x > 0.01f)
                {
                    showView(1);
                }
            });

            Button_x.onClick.RemoveAllListeners();
            Button_x.onClick.AddListener(closeView);

        }

        /// <summary>
        /// For example, showView(1) sets tab 1 to selected, shows its panel, swaps tab 0 to
        /// unselected and scales panel 0 to zero.
        /// </summary>
        void showView(int tabindex)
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
        void closeView()
        {
            // The window closes only when the callback passed to PlayVoiceWithCallback runs, not
            // at click time.
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                DDZUIMgr.Instance.CloseWindow<UIGDYRule>();
            });
        }
    }
}
