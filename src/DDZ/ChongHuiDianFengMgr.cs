/*
 * Fetches the top-once-more activity info and opens UIChongHuiDianFengView when the server reports
 * success. Init registers a handler for all "dizhu" replies. Only the activity-info action is
 * handled, and its result is kept in mainData before the code is checked.
 */
using System;
using DDZ;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
public class ChongHuiDianFengMgr : MonoSingleton<ChongHuiDianFengMgr>
{
    public ChongHuiDianFengFundResult mainData {get;set;}
    protected override void Init()
    {
        base.Init();
        RegisterListener();
    }
    
    private void RegisterListener()
    {
        QMsgService.Instance.RegisterMsg("dizhu", MsgHandler);
    }

    private void MsgHandler(TMsgBody netpackage)
    {
        switch(netpackage.ActionName)
        {
            case ConstValue.Actions.GET_ACTIVITY_INFO:
                // mainData is replaced even on failure, so callers can still read the failed code.
                mainData = (netpackage.registerObj as ChongHuiDianFengPackage).result;
                // On any code but 200 (success), the queued top-once-more popup at the head of
                // PopWindMgr's show list is dropped so the popup queue can move on. Only index 0 is checked.
                if (mainData.code != 200)
                {
                    if (MonoSingleton<PopWindMgr>.Instance.showPopWindList != null
                        && MonoSingleton<PopWindMgr>.Instance.showPopWindList.Count > 0
                        && ConstValue.PupWindEvt.PUPWIND_TOP_ONCE_MORE.Equals(
                            MonoSingleton<PopWindMgr>.Instance.showPopWindList[0].type))
                    {
                        MonoSingleton<PopWindMgr>.Instance.RemovePopWindFromShowList(0);
                    }
                    return;
                }

                // Reached only with code 200.
                DDZUIMgr.Instance.OpenWindow<UIChongHuiDianFengView>();
            break;
        }
    }
    public void SendChongHuiDianFengMsg()
    {
    BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<BaseSendActionVoImpl>("dizhu", "topOnceMoreInfo");
    QMsgService.Instance.SendMsg(package);
    }
}
}
