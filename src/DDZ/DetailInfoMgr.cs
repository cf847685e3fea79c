/*
 * Stores the chosen bag entry in data and logs its fields, then opens UIDetailInfoView, so data is
 * already set when the window opens.
 */
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public class DetailInfoMgr : Singleton<DetailInfoMgr>
    {
        public BagListTabItem data { get; protected set; }

        public void ShowDetailInfoView(BagListTabItem bagData)
        {
            QDebug.Log("ShowDetailInfoView ---> " + bagData.kindId + ", " + bagData.name + ", " + bagData.desc + ", " + bagData.pic);
            data = bagData;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDetailInfoView>();
        }
    }
}
