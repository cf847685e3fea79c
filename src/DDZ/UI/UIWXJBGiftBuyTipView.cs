/*
 * Builds a purchase prompt from UIWXJBGiftMgr's gift info. The left button buys rewardList[1], and
 * the right button buys rewardList[0], so the list needs at least two entries. Before either
 * purchase, getcount copies a matching reward count into the manager's turn_count. The toggle's
 * state is saved to the "WXGIFT_BUY_TIPCHECK" preference, and a show event is tracked at the end
 * of initialization.
 */
namespace DDZ.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class UIWXJBGiftBuyTipView : UIBaseView
    {
        Button btn_x;
        Toggle tipcheck;
        Button btn_left;
        Button btn_right;
        Text txt_notice;
        public override void initView()
        {
            base.initView();
            btn_x = transform.Find("ContentRoot/UIWindowSmall/ContentRoot/btn_x").GetComponent<Button>();
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBGiftBuyTipView>();
            });

            tipcheck = transform.Find("ContentRoot/tipcheck").GetComponent<Toggle>();
            // PlayerPrefs returns 0 for a missing key, so on first display the toggle starts off;
            // only a stored 1 turns it on.
            tipcheck.isOn = PlayerPrefs.GetInt("WXGIFT_BUY_TIPCHECK") == 1;
            EventTriggerListener.GetListener(tipcheck.gameObject).onPointerClick += onPointerClick;

            btn_left = transform.Find("ContentRoot/btn_left").GetComponent<Button>();

            Text text = btn_left.transform.Find("text").GetComponent<Text>();
            // The label shows the price of rewardList[1], the same entry the left button buys, so
            // the text and the purchase have to keep using the same index.
            text.text = string.Format("购买{0}元", Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[1].price);

            btn_left.onClick.RemoveAllListeners();
            btn_left.onClick.AddListener(() =>
            {
                // getcount runs before BuyProduct, so turn_count already holds this entry's count
                // when the purchase starts.
                getcount(1);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[1].productId, Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[1].price.ToString(), Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[1].giftName, "1");
                // Only the left button sends a click event with the product id; the right button
                // sends none.
                MonoSingleton<GAHelper>.Instance.TrackClickIntegrationClick(GAHelper.GAEventName.infinitecoinhint, Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[1].productId);
            });

            btn_right = transform.Find("ContentRoot/btn_right").GetComponent<Button>();
            btn_right.onClick.RemoveAllListeners();
            btn_right.onClick.AddListener(() =>
            {
                getcount(0);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[0].productId, Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[0].price, Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[0].giftName, "1");
            });

            txt_notice = transform.Find("ContentRoot/UIWindowSmall/ContentRoot/NoticeInfo").GetComponent<Text>();
            txt_notice.text = Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.desc;
            // The show event is sent once each time initView runs, after every control has been
            // wired.
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.infinitecoinhint);
        }

        public void onPointerClick(GameObject go, PointerEventData eventData)
        {
            PlayerPrefs.SetInt("WXGIFT_BUY_TIPCHECK", go.GetComponent<Toggle>().isOn ? 1 : 0);
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }
        /// <summary>
        /// Scans rewardList[i].buyReward in order and stores the count of the first reward whose
        /// detail is -2; if none matches, turn_count keeps its old value. For example, rewards with
        /// detail 5 then detail -2 and count 3 set turn_count to 3, and the loop stops there.
        /// </summary>
        private void getcount(int i)
        {
            foreach (BuyReward data in Singleton<UIWXJBGiftMgr>.Instance.wxjbGiftInfo.rewardList[i].buyReward)
            {
                if (data.detail == -2)
                {
                    Singleton<UIWXJBGiftMgr>.Instance.turn_count = data.count;
                    break;
                }
            }
            Debug.LogError(Singleton<UIWXJBGiftMgr>.Instance.turn_count);
        }
    }
}
