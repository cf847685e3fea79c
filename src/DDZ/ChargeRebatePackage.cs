/*
 * Result shapes for the APIs named in the banner comments: pop-window lists, a show state and
 * remaining time, with GetGiftInfoPackage carrying both the time and the list.
 */
using System.Collections.Generic;

namespace DDZ
{
    //===============获取弹窗列表Api==========================
    public class PopwndListPackage
    {
        public List<ChargeRebatePopWindData> popwndList;
    }

    //===============获取礼包状态Api==========================
    public class CheckStatePackage
    {
        public int showState;//0关闭 1显示
    }
    
    //===============获取礼包Api==========================
    public class GetGiftInfoPackage
    {
        public ChargeRebateLeftTime leftTime;
        public List<ChargeRebatePopWindData> popwndList;
    }
    
    //===============获取礼包剩余时间Api==========================
    public class GiftLeftTimePackage
    {
        public ChargeRebateLeftTime leftTime;
    }
}
