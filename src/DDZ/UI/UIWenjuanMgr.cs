/*
 * Keeps the latest survey data received from the server and turns each reply into a UI event. Init
 * registers HandleWenjuanMsg for the "dizhu" channel. Each of the four Send methods posts a base
 * package whose action name selects the request. The reply with the same action name is stored in
 * the matching property, and an event then tells the views to refresh. The survey_icon reply also
 * sets wenjuanID, which the views attach to their tracking calls.
 */
using QFramework;
using UnityEngine;

namespace DDZ.UI
{
    public class UIWenjuanMgr : MonoSingleton<UIWenjuanMgr>
    {
        /// <summary>
        /// 问卷数据
        /// </summary>
        public WenjuanInfo wenjuanInfo { get; set; }

        /// <summary>
        /// 问卷答案数据
        /// </summary>
        public WenjuanDoneInfo wenjuanDoneInfo { get; set; }

        /// <summary>
        /// 问卷概要数据
        /// </summary>
        public WenjuanSurveyInfo wenjuanSurveyInfo { get; set; }

        /// <summary>
        /// 问卷图标数据
        /// </summary>
        public WenjuanIconInfo wenjuanIconInfo { get; set; }

        /// <summary>
        /// 问卷ID
        /// </summary>
        public string wenjuanID { get; set; }

        protected override void Init()
        {
            RegisterMsgHandler();
        }

        public void RegisterMsgHandler()
        {
            // Replies for every action on this channel arrive in HandleWenjuanMsg, which ignores
            // any action name it has no case for.
            QMsgService.Instance.RegisterMsg("dizhu", HandleWenjuanMsg);
        }

        public void SendMsgHasWenjuan()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "survey_icon");
            QMsgService.Instance.SendMsg(package);
        }

        public void SendMsgForWenjuanBonus()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "survey_info");
            QMsgService.Instance.SendMsg(package);
        }

        public void SendMsgForWenjuan()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "survey_questionnaire");
            QMsgService.Instance.SendMsg(package);
        }
        
        public void SendWenjuanResult()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "survey_done");
            QMsgService.Instance.SendMsg(package);
        }

        private void HandleWenjuanMsg(TMsgBody netpackage)
        {
            // Each case casts registerObj with as to its own package type, so it depends on the
            // message service having built that type for the action name.
            switch (netpackage.ActionName)
            {
                case "survey_icon":
                    WenjuanIconPackage packageIcon = netpackage.registerObj as WenjuanIconPackage;
                    wenjuanIconInfo = packageIcon.result;
                    if (wenjuanIconInfo != null)
                    {
                        wenjuanID = wenjuanIconInfo.surveyId;
                        // A showIcon of 1 sends ShowWenjuanViewMode and any other value sends
                        // HideNewModeIcon; a null result sends neither and leaves wenjuanID
                        // unchanged.
                        if (wenjuanIconInfo.showIcon == 1)//显示问卷icon
                        {
                            EventCenter.Instance.SendEvent(EventID.ShowWenjuanViewMode);
                        }
                        else
                        {
                            EventCenter.Instance.SendEvent(EventID.HideNewModeIcon);
                        }
                    }
                    break;
                case "survey_info":
                    WenjuanSurveyInfoPackage infoPackage = netpackage.registerObj as WenjuanSurveyInfoPackage;
                    // The stored info is overwritten even when the result is null; only a non-null
                    // result raises InitWenjuanBonus, which UIWenjuanStartView listens for.
                    wenjuanSurveyInfo = infoPackage.result;
                    if (wenjuanSurveyInfo != null)
                    {
                        EventCenter.Instance.SendEvent(EventID.InitWenjuanBonus);//刷新问卷奖励显示
                    }
                    break;
                case "survey_questionnaire":
                    WenjuanPackage package = netpackage.registerObj as WenjuanPackage;
                    wenjuanInfo = package.result;
                    if (wenjuanInfo != null)
                    {
                        EventCenter.Instance.SendEvent(EventID.InitWenjuanView);//打开问卷界面
                    }
                    break;
                case "survey_done":
                    WenjuanDonePackage doneWenjunPack = netpackage.registerObj as WenjuanDonePackage;
                    // This case has no null check: the result is stored and the left lobby icons
                    // are requested again whatever came back.
                    wenjuanDoneInfo = doneWenjunPack.result;
                    //直接刷新左边icon
                    MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo("left");
                    break;
            }
        }
    }
}
