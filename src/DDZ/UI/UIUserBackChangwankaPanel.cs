/*
 * Drives the changwanka purchase panel. It finds its description, price and buy controls, and
 * fills the description with fixed offer values in rich text. A buy click becomes an analytics
 * record plus a store purchase request. The panel listens for a count-update event whose handler
 * RefreshView is empty, and registerFlag keeps that registration single whether it comes from
 * OnEnable or InitView.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class UIUserBackChangwankaPanel : MonoBehaviour
    {
        private const int USER_BACK_CHANGWANKA_CNT_UPDATE_EVENT = 5804;

        private Text text_desc;
        private Text text_now;
        private Text text_before;
        private Button btn_buy;

        /// <summary>
        /// Purchase data read by ClickBuy: status gates the click, and productId, price and name
        /// are passed to the store.
        /// </summary>
        private UserBackChangwankaResult result;  //后台拉取畅玩卡信息

        private bool registerFlag = false;
        private bool buyFlag = false;

        /// <summary>
        /// AddComponent on an active object runs OnEnable at once. So when the activity view adds
        /// this script, this method runs before InitView, and registerFlag makes InitView's
        /// registration a no-op.
        /// </summary>
        protected void OnEnable()
        {
            InitRoot();
            RegisterEventHandler();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        protected void OnDestroy()
        {
            UnRegisterEventHandler();
        }

        public void InitRoot()
        {
            text_desc = transform.Find("desc").GetComponent<Text>();
            btn_buy = transform.Find("btn_buy").GetComponent<Button>();

            text_now = transform.Find("btn_buy/text_now").GetComponent<Text>();
            text_before = transform.Find("btn_buy/text_before").GetComponent<Text>();
        }

        public void InitView()
        {
            InitRoot();
            RegisterEventHandler();
            RegisterBtnClickHandler();
            text_desc.text = "限时<color=#ffffff>" + 1.5 + "折</color>,限购<color=#ffffff>" + 1 + "次</color>,仅需<color=#ffffff>" + 1 + "元!</color>";
        }

        private void RegisterBtnClickHandler()
        {
            // Clearing first leaves exactly one ClickBuy listener even if InitView runs more than
            // once.
            btn_buy.onClick.RemoveAllListeners();
            btn_buy.onClick.AddListener(ClickBuy);
        }

        private void RegisterEventHandler()
        {
            if (registerFlag)
            {
                return;
            }
            EventCenter.Instance.Register(USER_BACK_CHANGWANKA_CNT_UPDATE_EVENT, RefreshView);
            registerFlag = true;
        }

        private void UnRegisterEventHandler()
        {
            registerFlag = false;
            EventCenter.Instance.Unregister(USER_BACK_CHANGWANKA_CNT_UPDATE_EVENT, RefreshView);
        }

        private void RefreshView()
        {

        }

        private void ClickBuy()
        {
            // No purchase is attempted until result has been set and its status is non-zero.
            if (result == null || result.status == 0)
            {
                return;
            }

            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("infinite_fun", "infinite_fun");
            if (result != null)
            {
                // buyFlag marks that a purchase was started from this panel.
                buyFlag = true;
                MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("infinite_fun", result.productId, result.price.ToString());
               MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", result.productId, result.price.ToString(), result.name, "1", "", SKProductType.XYNormal);
            }
        }
    }
}
