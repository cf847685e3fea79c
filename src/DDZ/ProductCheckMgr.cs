/*
 * Asks the server whether a product can be bought and passes the answer to a callback. Init
 * registers a handler for "product" messages. CheckProductCanBuy stores the callback, fills and
 * sends a "check" request, and the reply goes to MsgHandle. MsgHandle invokes the stored callback
 * with canBuy, and shows a one-button notice with the server's info text when buying is refused.
 */
using DDZ;
using DDZ.UI;
using QFramework;

namespace DDZ
{
    public class ProductCheckMgr : MonoSingleton<ProductCheckMgr>
    {
        /// <summary>
        /// Only one callback is held, so a second check sent before the first reply replaces the
        /// first caller's callback.
        /// </summary>
        System.Action<bool> _callBack;
        protected override void Init()
        {
            base.Init();
            RegisterListener();
        }

        void RegisterListener()
        {
            QMsgService.Instance.RegisterMsg("product", MsgHandle);
        }

        private void MsgHandle(TMsgBody msgBody)
        {
            switch (msgBody.ActionName)
            {
                case "check":
                    ProductCheckResult result = ((msgBody.registerObj) as ProductCheckPackage).result;
                    _callBack?.Invoke(result.canBuy);
                    if (!result.canBuy)
                    {
                        UINoticeTip.Instance.ShowOneButtonTip("提示", result.info, "确定");
                    }
                    break;
            }
        }

        public void CheckProductCanBuy(string productId, string count, System.Action<bool> callBack)
        {
            _callBack = callBack;
            BaseNetSendPackage sendPack = QMessageTools.GetBaseSendPackage<ProductCheckVo>("product", "check");
            ProductCheckVo vo = sendPack.@params as ProductCheckVo;
            vo.productId = productId;
            // A count that fails to parse, such as "abc", is not written, so the request is sent
            // with whatever count the package was created with.
            if (int.TryParse(count, out int _count))
            {
                vo.count = _count;
            }
            QMsgService.Instance.SendMsg(sendPack);
        }
    }
}
