/*
 * A popup that shows one of three rate descriptions, chosen by RateDescriptionMgr.Instance.type.
 * initView caches the child objects, sets a fixed disclaimer text and wires the mask and close
 * button to close the window. OnEnable hides all three scroll views and shows only the matching
 * title. AniFinsh then shows the matching scroll view scrolled to the top. Both OnEnable and
 * AniFinsh use fields set in initView, so initView has to have run before either one.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class UIRateDescriptionView : UIAniBaseView
    {
        private GameObject mask;
        private GameObject content;
        private Button btnClose;
        private GameObject scrollview_turnplate;
        private GameObject scrollview_wabao;
        private GameObject scrollview_online_reward;
        private Transform titlebg;
        /// <summary>
        /// Body text inside the turnplate scroll view, filled once in initView.
        /// </summary>
        private Text mainzeContent;
        public override void initView()
        {
            content = transform.Find("ContentRoot/Content").gameObject;
            scrollview_turnplate = content.transform.Find("scrollview_turnplate").gameObject;
            mainzeContent = scrollview_turnplate.transform.Find("Viewport/Content/part3/content").gameObject.GetComponent<Text>();
            scrollview_wabao = content.transform.Find("scrollview_wabao").gameObject;
            scrollview_online_reward = content.transform.Find("scrollview_online_reward").gameObject;
            mask = transform.Find("BgRoot/mask").gameObject;
            // Clicking the background mask closes the window the same way the close button does.
            mask.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRateDescriptionView>();
            });
            btnClose = content.transform.Find("UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            btnClose.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRateDescriptionView>();
            });
            titlebg = content.transform.Find("UIWindowMiddleBg/bg/topBg/topTitle");
            // This fixed text is written into part3 of the turnplate view only. Opening the popup
            // again does not change it.
            mainzeContent.text = "1.以上游戏中出现的道具均由示例乐园网络股份公司提供。\n" +
                "2.本游戏仅供成年人(18+)娱乐，游戏内不涉及任何赌博功能。在本游戏内体验并获得成功，并不意味着现实世界的成功。";
        }

        protected override void AniFinsh()
        {
            // The three checks are independent. If type matches none of them, no scroll view is
            // shown, because OnEnable hid all three.
            if (RateDescriptionMgr.Instance.type == RateDescriptionMgr.RateType.TURNPLATE)
            {
                scrollview_turnplate.SetActive(true);
                // A normalized position of (0, 1) is the top-left corner, so the view opens at the
                // start of its text and not where it was last scrolled.
                scrollview_turnplate.GetComponent<ScrollRect>().normalizedPosition = new Vector2(0, 1);
            }
            if (RateDescriptionMgr.Instance.type == RateDescriptionMgr.RateType.WABAO)
            {
                scrollview_wabao.SetActive(true);
                scrollview_wabao.GetComponent<ScrollRect>().normalizedPosition = new Vector2(0, 1);
            }
            if (RateDescriptionMgr.Instance.type == RateDescriptionMgr.RateType.ONLINEREWARD)
            {
                scrollview_online_reward.SetActive(true);
                scrollview_online_reward.GetComponent<ScrollRect>().normalizedPosition = new Vector2(0, 1);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Hiding all three first means no body is visible until AniFinsh runs, and a body left
            // over from a previous type is not shown.
            scrollview_turnplate.SetActive(false);
            scrollview_wabao.SetActive(false);
            scrollview_online_reward.SetActive(false);
            // Each branch sets all three titles so that exactly one is active. If type matches no
            // branch, the titles keep whatever state they had before.
            if (RateDescriptionMgr.Instance.type == RateDescriptionMgr.RateType.TURNPLATE)
            {
                titlebg.Find("title_turnplate").gameObject.SetActive(true);
                titlebg.Find("title_wabao").gameObject.SetActive(false);
                titlebg.Find("title_online_reward").gameObject.SetActive(false);
            }
            if (RateDescriptionMgr.Instance.type == RateDescriptionMgr.RateType.WABAO)
            {
                titlebg.Find("title_turnplate").gameObject.SetActive(false);
                titlebg.Find("title_wabao").gameObject.SetActive(true);
                titlebg.Find("title_online_reward").gameObject.SetActive(false);
            }
            if (RateDescriptionMgr.Instance.type == RateDescriptionMgr.RateType.ONLINEREWARD)
            {
                titlebg.Find("title_turnplate").gameObject.SetActive(false);
                titlebg.Find("title_wabao").gameObject.SetActive(false);
                titlebg.Find("title_online_reward").gameObject.SetActive(true);
            }
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }

    }
}
