/*
 * Reuses the festival buy view, replacing its tip text with a fixed string after base setup and
 * routing both close paths to closing this window type through the UI manager.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIFishChallengeBuy : UIFestivalZPBuy
    {
        protected override void OnbtnCloseClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFishChallengeBuy>();
        }

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            m_tips_Text.text = "购买状元闹钟，可获赠鱼钩";
        }

        protected override void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFishChallengeBuy>();
        }
    }
}
