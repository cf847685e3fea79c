/*
 * Confirmation popup for a phone-credit exchange of the item held in
 * ExchangeStoreMgr.exchangeItemData. On each enable it shows the item's cost and name, rebinds
 * confirm and pops the window in with a scale tween. Confirm requires a non-empty number, keeps it
 * for the next opening and sends the request with type 1. Closing sets exchangeItemData to null,
 * so it must be assigned again before each opening.
 */
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIExchangeTipsView : UIBaseView
    {
        private GameObject mask;
        private GameObject exchangeTipsWindow;
        private Button btnClose, btnConfirm;
        private Text txtContent;
        private InputField txtInput;

        /// <summary>
        /// Survives between openings of the same instance and prefills the input the next time the
        /// popup is shown.
        /// </summary>
        private string phoneNumber;

        public override void initView()
        {
            exchangeTipsWindow = transform.Find("ContentRoot/exchangeTips").gameObject;

            mask = transform.Find("BgRoot/mask").gameObject;
            mask.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeTipsView>();
            });

           
            btnClose = exchangeTipsWindow.transform.Find("btn_close").GetComponent<Button>();
            btnClose.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeTipsView>();
            });
            
            btnConfirm = exchangeTipsWindow.transform.Find("btn_confirm").GetComponent<Button>();
            txtContent = exchangeTipsWindow.transform.Find("txt_content").GetComponent<Text>();
            txtInput = exchangeTipsWindow.transform.Find("txt_input").GetComponent<InputField>();
            phoneNumber = "";
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            
            // Hidden first and shown again at the end of UpdateUIExchangeTipsView, once its scale
            // is reset, so the content isn't visible before the pop-in starts.
            exchangeTipsWindow.SetActive(false);
            UpdateUIExchangeTipsView();
        }

        protected override void OnDisable()
        {
            ClearView();
            base.OnDisable();
        }
        
        public override void OnAddListener()
        {
            
        }

        public override void OnRemoveListener()
        {
            
        }

        public void ClearView()
        {
            MonoSingleton<ExchangeStoreMgr>.Instance.exchangeItemData = null;//关闭弹窗时清空兑换物品数据
        }

        public void UpdateUIExchangeTipsView()
        {
            // Prefills only a remembered non-empty number, so an earlier entry isn't wiped by an
            // empty one.
            if (phoneNumber != null && phoneNumber != "")
            {
                txtInput.text = phoneNumber;
            }
            // Reads exchangeItemData directly, so it must be non-null before this view is enabled,
            // or this line throws.
            txtContent.text = "是否花费"+ MonoSingleton<ExchangeStoreMgr>.Instance.exchangeItemData.cost.count+ "星豆,兑换"+ MonoSingleton<ExchangeStoreMgr>.Instance.exchangeItemData.displayName;
            // Listeners are cleared each time, so repeated openings send one request per click.
            btnConfirm.onClick.RemoveAllListeners();
            btnConfirm.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // The number is stored before validation, so an empty entry also replaces the
                // remembered value.
                phoneNumber = txtInput.text.ToString();
                QDebug.Log("UIExchangeTipsView.btnConfirm.onclick -----> phoneNumber=" + phoneNumber);
                if (phoneNumber == null || phoneNumber == "")
                {
                    GameCommon.ShowTips("电话号码不能为空");
                    return;
                }
                MonoSingleton<ExchangeStoreMgr>.Instance.SendReqToExchangeItems(MonoSingleton<ExchangeStoreMgr>.Instance.exchangeItemData.exchangeId, phoneNumber, 1);//1表示类型是话费
            });

            exchangeTipsWindow.SetActive(true);
            // Pop-in: scale goes from 0 to 1.2 over 0.33 s, then settles back to 1 over 0.12 s
            // after a 0.05 s delay, about 0.5 s in all.
            exchangeTipsWindow.transform.localScale = Vector3.zero;
            var seq = exchangeTipsWindow.transform.DOScale(1.2f, 0.33f);
            seq.onComplete += () => {
                exchangeTipsWindow.transform.DOScale(1, 0.12f).SetDelay(0.05f);
            };

        }
    }
}
