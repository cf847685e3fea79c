/*
 * Purchase window built on UIFestivalZPBuy. Opening sends a data event with the activity key and
 * destruction sends the "hall" key, each before the base handler runs. Both close paths close this
 * window through the DDZ UI manager, and the tips text is overwritten after the base data binding.
 */
using UnityEngine;

namespace DDZ
{
    public class JiJiaChouJiangGouMai : UI.UIFestivalZPBuy
    {
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(EEvents.DataEvent, "huodong_jijiachoujiang");
            base.Awake();
        }
        
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(EEvents.DataEvent, "hall");
            base.OnDestroy();
        }
        
        protected override void OnbtnCloseClicked()
        {
            MonoSingleton<UI.DDZUIMgr>.Instance.CloseWindow<JiJiaChouJiangGouMai>();
        }

        public override void InitViewByData(UI.UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            m_tips_Text.text = "购买精英机甲<color=#DC690D>1</color>天，可获赠秘宝箱<color=#DC690D>1</color>个";
        }

        protected override void CloseView()
        {
            MonoSingleton<UI.DDZUIMgr>.Instance.CloseWindow<JiJiaChouJiangGouMai>();
        }
    }
}
