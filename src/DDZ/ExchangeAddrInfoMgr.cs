/*
 * Stores the given exchange record in exData and then opens UIExchangeAddrInfoView, so the record
 * is in place before the window opens.
 */
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public class ExchangeAddrInfoMgr: MonoSingleton<ExchangeAddrInfoMgr>
    {
        public ExshopRList exData;

        public void ShowExchangeAddrDescView(ExshopRList exData)
        {
            this.exData = exData;
            DDZ.UI.DDZUIMgr.Instance.OpenWindow<UIExchangeAddrInfoView>();
        }
    }
}
