/*
 * A variant of the gift window that keeps the base class's layout, countdown, tab and purchase
 * logic and overrides only its virtual hooks. As a result, the tracking events, gift-info
 * requests, receive requests and the rule popup carry the tag "dark_cards" instead of "baihua".
 * Closing removes this window type and, once the timer has run out, hides the gift icon on the
 * UIJiesuanDarkCard settlement view. CompleteOnJiesuanPage hides that icon as soon as every bundle
 * has been received.
 */
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    public class UIApdfGiftView : UIBhdfGiftView
    {
        protected override void TrackExchargePoint()
        {
            string[] eventV2 = new string[] { "card1", "baihua11_main", "card3", "dark_cards" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "baihua11_win", eventV2);
            // Awake calls this once, and the base class's OnDestroy sets the scene name back to
            // "hall".
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall_anpai11");
        }

        protected override void CloseView()
        {
            DDZUIMgr.Instance.CloseWindow<UIApdfGiftView>();
            RedPointMgr.Instance.SendOneRedPoint("bhdfGift");


            if (CheckIsEndTime())
            {
                var view = DDZUIMgr.Instance.GetWindowView<UIJiesuanDarkCard>();
                view?.ShowDFGiftIcon(false);
            }
        }

        protected override void CompleteOnJiesuanPage()
        {
            var view = DDZUIMgr.Instance.GetWindowView<UIJiesuanDarkCard>();
            view?.ShowDFGiftIcon(false);
        }

        protected override void RefreshOnReconnected()
        {
            MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgBhdfGiftInfo("dark_cards");
        }

        protected override void ReceiveItem()
        {
            MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgBhdfRecvInfo(selectedIndex, "dark_cards");
        }

        protected override void OpenRule()
        {
            BaseConfigItem configItem;
            // The rule text comes from the "apdfGift" rule entry; if that entry is absent, no
            // window opens and nothing is tracked.
            if (ConfigFormMgr.Instance.TryGetConfigItem("rule", out configItem, "apdfGift"))
            {
                this.SetRuleContent(configItem, "dark_cards");
            }
        }


        protected override void SetGoToGameTrackPoint()
        {
            string[] eventV2 = new string[] { "card1", "qianwang", "card3", "dark_cards" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "baihua11_btn", eventV2);
        }

        protected override void OpenGoal()
        {
            m_PopTarget_GameObject.SetActive(true);

            string[] eventV2 = new string[] { "card1", "baihua11_goal", "card3", "dark_cards" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "baihua11_win", eventV2);
        }
    }
}
