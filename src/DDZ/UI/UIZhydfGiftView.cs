/*
 * A variant of the gift window that keeps the base class's layout, countdown, tab and purchase
 * logic and overrides only its virtual hooks. As a result, the tracking events, gift-info
 * requests, receive requests and the rule popup carry the tag "zhy" instead of "baihua". Closing
 * removes this window type and, once the timer has run out, hides the gift icon on the
 * UIJiesuanGDY_XL settlement view. CompleteOnJiesuanPage hides that icon as soon as every bundle
 * has been received.
 */
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    public class UIZhydfGiftView : UIBhdfGiftView
    {
        protected override void TrackExchargePoint()
        {
            string[] eventV2 = new string[] { "card1", "baihua11_main", "card3", "zhy" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "baihua11_win", eventV2);
            // Awake calls this once, and the base class's OnDestroy sets the scene name back to
            // "hall".
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall_zhahongyan11");
        }

        protected override void CloseView()
        {
            DDZUIMgr.Instance.CloseWindow<UIZhydfGiftView>();
            RedPointMgr.Instance.SendOneRedPoint("bhdfGift");
            
            if (CheckIsEndTime())
            {
                var view = DDZUIMgr.Instance.GetWindowView<UIJiesuanGDY_XL>();
                view?.ShowDFGiftIcon(false);
            }
        }

        protected override void CompleteOnJiesuanPage()
        {
            var view = DDZUIMgr.Instance.GetWindowView<UIJiesuanGDY_XL>();
            view?.ShowDFGiftIcon(false);
        }

        protected override void RefreshOnReconnected()
        {
            MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgBhdfGiftInfo("zhy");
        }

        protected override void ReceiveItem()
        {
            MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgBhdfRecvInfo(selectedIndex, "zhy");
        }
        protected override void OpenRule()
        {
            BaseConfigItem configItem;
            // The rule text comes from the "zhydfGift" rule entry; if that entry is absent, no
            // window opens and nothing is tracked.
            if (ConfigFormMgr.Instance.TryGetConfigItem("rule", out configItem, "zhydfGift"))
            {
                this.SetRuleContent(configItem, "zhy");
            }
        }

        protected override void SetGoToGameTrackPoint()
        {
            string[] eventV2 = new string[] { "card1", "qianwang", "card3", "zhy" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "baihua11_btn", eventV2);
        }

        protected override void OpenGoal()
        {
            m_PopTarget_GameObject.SetActive(true);

            string[] eventV2 = new string[] { "card1", "baihua11_goal", "card3", "zhy" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "baihua11_win", eventV2);
        }
    }
}
