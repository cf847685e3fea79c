/*
 * Logs the chosen exchange item, keeps it in data and then opens UIExshopProductInfoView. Data is
 * set before the window opens, and only this class or a subclass can replace it, since its setter
 * is protected.
 */
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public class ExshopProductInfoMgr : Singleton<ExshopProductInfoMgr>
    {
        /// <summary>
        /// 对应exshop.json中的节点
        /// </summary>
        public ExchangeItemVo data { get; protected set; }

        public void ShowExshopProductInfoView(ExchangeItemVo exData)
        {
            QDebug.Log("ShowDetailInfoView ---> " + exData.exchangeId + ", " + exData.displayName + ", " + exData.desc + ", " + exData.pic);
            this.data = exData;
            DDZUIMgr.Instance.OpenWindow<UIExshopProductInfoView>();
        }
    }
}
