/*
 * Handles redeem-code exchange. SendMsgCDKEYExcRewardGet sends the code under a fixed activity id
 * with location "role", and the "exchange" reply is stored in actCDKEYResult. A status of 0 shows
 * the server's error text as a tip; any other status closes UIExchangeCodeView. The message
 * handler is registered in Init and removed in OnDestroy.
 */
using DDZ.UI;

namespace DDZ
{
    //兑换码系统
    public class UIExchangeCodeMgr : MonoSingleton<UIExchangeCodeMgr>
    {
        // --- 领奖回包
        public ACTCDKEYExchangeRewardGetResult actCDKEYResult;

        protected override void Init()
        {
            RegisterMsg();
            RegisterEvent();
        }

        public void OnDestroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("act", ReciveMsg);
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("act", ReciveMsg);
        }
        public void RegisterEvent()
        {
        }

        public void UnRegisterEvent()
        {
        }

        public void ReciveMsg(TMsgBody netpackage)
        {
            // Every "act" packet with action "exchange" is read as a
            // BulletinActCDKEYRewardPackage.
            if (netpackage.registerObj == null) return;
            string _action = netpackage.ActionName;
            switch (_action)
            {
                case "exchange":
                    actCDKEYResult = (netpackage.registerObj as BulletinActCDKEYRewardPackage).result;
                    if (actCDKEYResult.status == 0)
                    {
                        // 兑换失败显示提示语
                        GameCommon.ShowTips(actCDKEYResult.errMsg);
                    }
                    else
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeCodeView>();
                    }
                    break;
                default:
                    break;
            }
        }

        //发送领奖协议
        public void SendMsgCDKEYExcRewardGet(string excode)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTCDKEYExchangeVo>("act", "exchange");
            ACTCDKEYExchangeVo vo = package.@params as ACTCDKEYExchangeVo;
            vo.activityId = "activity_code_duihuanma_0201";
            vo.actionParams=new ACTCDKEYExchangeCode();
            vo.actionParams.exchangeCode = excode; 
            vo.actionParams.location = "role"; 
            QMsgService.Instance.SendMsg(package);
        }
    }
}
