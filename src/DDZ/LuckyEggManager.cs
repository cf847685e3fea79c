/*
 * A singleton that sends lucky-egg requests and handles their replies on the "dizhu" message
 * channel. Init registers MsgDataHandler, and Destroy removes it. SendLuckyEggInfoMsg and
 * SendLuckyEggBreakEggMsg build packages with the action names that the handler later switches on.
 * Replies are stored in the public result fields and turned into UI actions: windows opened,
 * closed or refreshed, tips shown, and events raised through EventCenter.
 */
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class LuckyEggManager : MonoSingleton<LuckyEggManager>
    {
        public LuckyEggInfoResult LuckyEggInfo;

        public LuckyEggRewardResult LuckyEggRewardResult;

        public bool OpenLuckyEggOnLogin = false;
        public bool OpenLuckyEggOnPopWindow = false;
        protected override void Init() { RegisterMsg(); }

        public void Destroy() { UnRegisterMsg(); }

        public void RegisterMsg() { QMsgService.Instance.RegisterMsg("dizhu", MsgDataHandler); }
        public void UnRegisterMsg() { QMsgService.Instance.UnregisterMsg("dizhu", MsgDataHandler); }

        public void SendLuckyEggInfoMsg(bool isReconnect = false)
        {
            // The reconnect flag travels in the request parameters so the server can tell a
            // reconnect query from a normal one.
            var pkg = QMessageTools.GetBaseSendPackage<LuckyEggInfoVo>("dizhu",
                "luckyEggInfo");

            ((pkg.@params as LuckyEggInfoVo)).reconnect = isReconnect;
            QMsgService.Instance.SendMsg(pkg);
        }

        public void SendLuckyEggBreakEggMsg(int idx)
        {
            var pkg = QMessageTools.GetBaseSendPackage<LuckyEggBreakEggVo>("dizhu",
                "luckyEggRewards");

            ((pkg.@params as LuckyEggBreakEggVo)).eggIndex = idx;
            QMsgService.Instance.SendMsg(pkg);
        }

        protected void MsgDataHandler(TMsgBody netpackage)
        {
            // Replies without a parsed body are dropped for every action.
            if (netpackage.registerObj == null)
            {
                return;
            }

            switch (netpackage.ActionName)
            {
                case "luckyEggInfo":
                    {
                        GameCommon.ColorDebug("devuser say luckyEggInfo");
                        var result = (netpackage.registerObj as LuckyEggInfoPackage)?.result;
                        if (result != null)
                        {
                            // The info result is stored even when isOk is not 1, so LuckyEggInfo
                            // always holds the latest reply.
                            LuckyEggInfo = result;
                            if (result.isOk == 1)
                            {
                                // On success, an open view is refreshed by event; otherwise the
                                // window is opened. On failure, the message is shown and the
                                // window is closed.
                                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILuckyEggView>())
                                {
                                    EventCenter.Instance.SendEvent(EventID.UpdateLuckyEggView);
                                }
                                else
                                {
                                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILuckyEggView>();
                                }
                            }
                            else
                            {
                                GameCommon.ShowTips(result.msg);
                                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILuckyEggView>();
                            }
                        }

                        break;
                    }
                case "luckyEggRewards":
                    {
                        var result = (netpackage.registerObj as LuckyEggRewardPackage)?.result;
                        if (result != null)
                        {
                            // Unlike the info reply, the reward result is stored only on success,
                            // so a failed break keeps the previous reward.
                            if (result.isOk == 1)
                            {
                                LuckyEggRewardResult = result;
                                EventCenter.Instance.SendEvent(EventID.LuckyEggBreakEggSuccess);
                            }
                            else
                            {
                                GameCommon.ShowTips(result.msg);
                            }
                        }

                        break;
                    }
                case "luckyEggShow":
                    // This action carries no stored data; it only raises the animation event.
                    EventCenter.Instance.SendEvent(EventID.LuckyEggInfoChangeOnAnim);
                    break;
            }
        }
    }
}
