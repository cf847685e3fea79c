/*
 * Shows a purchase prompt for a bomb charge, with a give-up countdown. On enable it fills the
 * price and reward text from PDKBombChargeMgr, rebinds the buy button and starts a repeating timer
 * under id 50011; disabling the view removes that timer. Giving up, through the close or give-up
 * button or when the countdown reaches zero, closes the window and reports result 0. A
 * prod_delivery or prod_delivery5 message closes it and reports 1. The buy button starts either a
 * direct product purchase or, when there is no productInfo, an exchange paid in diamonds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using EvmeTia;

namespace DDZ.UI
{
    public class UIBombChargeView : UIAniBaseView
    {
        private GameObject mask;
        private Transform bombChargeTrans;
        private Button btnClose, btnBuy, btnGiveUp;
        private Text price, rewardCount, countDownTime;
        private bool prodDelivery;
        public override void initView()
        {
            bombChargeTrans = transform.Find("ContentRoot/jinbibuzu");
            mask = transform.Find("BgRoot/mask").gameObject;
            btnClose = bombChargeTrans.transform.Find("UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            // The close and give-up buttons both end in RenshuFunc, the give-up path.
            GameCommon.RegisterButtonClickEvent(btnClose, RenshuFunc);
            btnGiveUp = bombChargeTrans.transform.Find("btn_giveup").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnGiveUp, RenshuFunc);
            btnBuy = bombChargeTrans.transform.Find("btn_buy").GetComponent<Button>();
            price = bombChargeTrans.transform.Find("btn_buy/price").GetComponent<Text>();
            rewardCount = bombChargeTrans.transform.Find("count").GetComponent<Text>();
            countDownTime = btnGiveUp.transform.Find("txt_timedown").GetComponent<Text>();

        }
        
        public override void OnAddListener()
        {
            QMsgService.Instance.RegisterMsg("prod_delivery", BombChargeProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", BombChargeProdDeliveryMsgRspHandler);
        }

        public override void OnRemoveListener()
        {
            QMsgService.Instance.UnregisterMsg("prod_delivery", BombChargeProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", BombChargeProdDeliveryMsgRspHandler);
        }


        protected override void OnEnable()
        {
            base.OnEnable();

            UpdateBombChargeData();
            StartRenshuCountDown();
        }

        protected override void OnDisable()
        {
            ClearView();
            base.OnDisable();
        }
        public void ClearView()
        {
            EventCenter.Instance.RemoveTimerEvent(50011);
        }

   

        private void StartRenshuCountDown()
        {
            // The shown count starts one below opTime and drops by one on each timer callback;
            // with opTime 10 it shows 9, then 8, and gives up when it reaches 0.
            int startTime = PDKBombChargeMgr.Instance.opTime - 1;
            countDownTime.text = startTime.ToString();
            // Any timer already running under this id is removed first, so a re-enabled view does
            // not run two countdowns.
            EventCenter.Instance.RemoveTimerEvent(50011);
            EventCenter.Instance.SendTimerHandlerEvent(50011, () =>
            {
                startTime--;
                countDownTime.text = startTime.ToString();
                if (startTime == 0)
                {
                    RenshuFunc();
                }
            }, 1, 30);
        }
        private void RenshuFunc(Button btn=null)
        {
            DDZUIMgr.Instance.CloseWindow<UIBombChargeView>();
            // Every give-up path sends result 0; the delivery handler sends 1.
            PDKBombChargeMgr.Instance.SendBombChargeResult(0);
        }
      

        public void UpdateBombChargeData()
        {
            prodDelivery = false;
            // productInfo takes priority; diamondProductInfo is read only when productInfo is
            // null.
            if (PDKBombChargeMgr.Instance.productInfo != null)
            {
                price.text = PDKBombChargeMgr.Instance.productInfo.price;
                rewardCount.text = PDKBombChargeMgr.Instance.productInfo.prodName;
            }
            else
            {
                price.text = PDKBombChargeMgr.Instance.diamondProductInfo.price;
                rewardCount.text = PDKBombChargeMgr.Instance.diamondProductInfo.name;
            }
            // Listeners are reset on each enable, so the buy button holds one handler at a time.
            btnBuy.onClick.RemoveAllListeners();
            btnBuy.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                QDebug.Log("btnBuy.onclick---->BombJinbiBuzu!");

                if (PDKBombChargeMgr.Instance.productInfo != null)
                {
                    EvmeTia.LORSANEXManager.Instance.BuyDirectProduct(PDKBombChargeMgr.Instance.productInfo.productId,
                        PDKBombChargeMgr.Instance.productInfo.price, PDKBombChargeMgr.Instance.productInfo.prodName, "1",
                        EvmeTia.AppInfoManager.HallId, "",SKProductType.XYNormal);
                }
                else
                {

                    // The diamond price string is parsed as an integer and compared with the
                    // player's diamonds; an equal count is enough to buy.
                    if (int.Parse(PDKBombChargeMgr.Instance.diamondProductInfo.price)<=UserData.Instance.diamond)
                    {
                        StoreMgr.Instance.BuyProduct("exchange", PDKBombChargeMgr.Instance.diamondProductInfo.id,
                            PDKBombChargeMgr.Instance.diamondProductInfo.price, PDKBombChargeMgr.Instance.diamondProductInfo.name, "1","",SKProductType.XYNormal);
                    }
                    else
                    {
                        GameCommon.ShowTips("钻石不足，请及时补充~");
                        // Too few diamonds counts as giving up and closes the window.
                        RenshuFunc();
                    }
                }
                

               
           
            });

            // The panel pops in from scale zero to 1.05 over 0.24 s with OutCubic easing, then
            // settles to 1 over 0.2 s.
            bombChargeTrans.localScale = new Vector3(0, 0, 0);
            bombChargeTrans.DOScale(Vector3.one * 1.05f, 0.24f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                bombChargeTrans.DOScale(Vector3.one, 0.2f);
            });
        }

        protected void BombChargeProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            // Both delivery message names lead here: the window closes and success is reported as
            // result 1.
            prodDelivery = true;
            DDZUIMgr.Instance.CloseWindow<UIBombChargeView>();
            PDKBombChargeMgr.Instance.SendBombChargeResult(1);
        }
    }
}
