/*
 * Shows a single revive gift offer after a quick-start game ends, filling it from
 * GoFastContrlMgr's goFastGameEndResult.bundleInfo and the player's diamond balance. initView
 * finds the nodes under ContentRoot, fills the gift slot and the optional tomorrow-gift banner,
 * and wires the close, gift and diamond-store buttons. A gift click either exchanges the bundle
 * for diamonds or, when the balance is short and the bundle is not free, asks StoreMgr for payment
 * methods. A later store-success event closes the window only when _curClick shows the gift was
 * the last thing clicked, not the diamond store. Closing by the button also runs the startup-fund
 * or bankruptcy follow-up, and OnRemoveListener clears the shared tomorrow-gift values.
 */
using System.Collections;
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIResurgenceGiftCViewGoFast : UIBaseView
    {
        /// <summary>
        /// Banner root, shown only when UIBulletinActivityMgr has a nonzero
        /// tomorrowGiftTip_MaxChip.
        /// </summary>
        private GameObject DDZ_zhaocaishu_libao_diaopai;
        private GameObject caishen_GameObject;
        private Image bg_Image;
        public MButton m_btn_diamond_MButton;
        public Text m_txtDiamond_Text;
    
        // 当前点击按钮的索引-1表示点击的是购买钻石按钮
        private int _curClick = -1;
    
        //防止疯狂点击
        private int canClick = 1;

        public override void initView()
        {
            base.initView();
            Transform contentRoot = transform.Find("ContentRoot");
    
            contentRoot.Find("close_btn").GetComponent<Button>().onClick.AddListener(CloseWindowOnlyByBtn);
            DDZ_zhaocaishu_libao_diaopai = contentRoot.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;
            
            bg_Image= contentRoot.Find("bg").GetComponent<Image>();
            caishen_GameObject=bg_Image.transform.Find("caishen").gameObject;
            m_btn_diamond_MButton = contentRoot.Find("btn_diamond").GetComponent<MButton>();
            m_txtDiamond_Text = contentRoot.Find("btn_diamond/_txtDiamond").GetComponent<Text>();
            
            // m_txtDiamond_Text must already be found at this point, because RefreshUI ends by
            // calling UpdateUserDataInfo, which writes to it.
            RefreshUI();

            // 4.这是继续请求出的数据
            if (Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                long chip = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip;
                long diamond = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond;
                
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = chip.ConvertLongNum2DisplayStr();
                // With no diamond reward the diamond node is hidden and the coin node sits centred
                // at x = 0. Otherwise the coin moves to x = -46 to make room beside the diamond
                // node.
                if (diamond == 0)
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-16.4f);
                }
                else
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(true);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = diamond.ConvertLongNum2DisplayStr();
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46,-16.4f);
                }
                // The banner is switched on only in this branch, so it stays as the prefab left it
                // when the chip value is 0.
                DDZ_zhaocaishu_libao_diaopai.SetActiveEx(true);
            }
            // Opening the diamond store resets _curClick to -1, so a diamond purchase made there
            // does not close this window through BuySuccess.
            m_btn_diamond_MButton.AddListener((_) =>
            {
                OnBtnBuyDiamond();
            });
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
            // Each registration is paired with an Unregister in OnRemoveListener. The user-info
            // event keeps the diamond label in step with the balance.
            EventCenter.Instance.Register(EGameEvent.Event_Store_BuySuccess, BuySuccess);
            EventCenter.Instance.Register(EGameEvent.Event_Update_UserInfo, UpdateUserDataInfo);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EGameEvent.Event_Store_BuySuccess, BuySuccess);
            EventCenter.Instance.Unregister(EGameEvent.Event_Update_UserInfo, UpdateUserDataInfo);
    
            // Zeroing these shared values keeps the next view that reads them from showing a stale
            // banner unless they are set again.
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip = 0;
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }

        /// <summary>
        /// proId is ignored: the window closes on any purchase success, provided the gift button
        /// was the last click.
        /// </summary>
        private void BuySuccess(string proId)
        {
            //自己带来的逻辑问题
            if (_curClick != -1)
            {
                CloseWindowBySuccess();
            }
        }

        private void RefreshUI()
        {
            // There is only one slot, so index stays 0. Passing 0 into _curClick makes it differ
            // from -1, and BuySuccess then closes the window.
            int index=0;
            Transform contentRoot = transform.Find("ContentRoot");
            Transform giftInfo = contentRoot.Find($"right/gift_0");
           
            Text curPriceText = giftInfo.Find("buy_btn/price").GetComponent<Text>();
            Text curDiamondText = giftInfo.Find("buy_btn/price_diamond").GetComponent<Text>();
            Text discountText = giftInfo.Find("main/discount/Text").GetComponent<Text>();
            Text giftContent = giftInfo.Find("main/content/Text2").GetComponent<Text>();
            Button giftBtn = giftInfo.Find("buy_btn").GetComponent<Button>();
   
            GameObject imageObj = contentRoot.transform.Find($"right/gift_0/Image").gameObject;
            GameObject freeObj = contentRoot.transform.Find($"right/gift_0/buy_btn/free").gameObject;
            Text freeTxt = contentRoot.transform.Find($"right/gift_0/buy_btn/free/price_diamondFree").GetComponent<Text>();
            
            GameObject reduceObj = contentRoot.transform.Find($"right/gift_0/buy_btn/reduce").gameObject;
            Text reduceTxt = contentRoot.transform.Find($"right/gift_0/buy_btn/reduce/price_diamondReduce").GetComponent<Text>();
            Text buyTxt = contentRoot.transform.Find($"right/gift_0/buy_btn/reduce/price_diamondFree").GetComponent<Text>();
            Text imageTxt = contentRoot.transform.Find($"right/gift_0/Image/TextTimes").GetComponent<Text>();

            giftBtn.onClick.AddListener(() => { OnClickBuyBtn(index); });
            // When bundleInfo is null the slot keeps its prefab texts. Only the "exchange" buyType
            // switches the price nodes.
            var data = Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.bundleInfo;
            if (data!=null)
            {
                discountText.text = $"{data.privilegeMulti}倍";
                giftContent.text = data.chipCount.ConvertLongNum2DisplayStrStore();
                if (data.buyType == "exchange")
                {
                    // The price state is picked from two flags. Free shows the free node with
                    // originalDiamond. Not free and discounted (isFree 0, isDiscount 1) shows the
                    // reduce node with buyCount beside originalDiamond and hides the plain price.
                    // Neither flag set shows only price_diamond with buyCount.
                    freeObj.SetActiveEx(data.isFree == 1);
                    freeTxt.text = data.originalDiamond.ConvertLongNum2DisplayStr();
                    
                    curDiamondText.gameObject.SetActiveEx(data.isFree != 1 && data.isDiscount!=1);
                    curDiamondText.text = data.buyCount.ConvertLongNum2DisplayStr();
                    reduceObj.SetActiveEx(data.isFree != 1 && data.isDiscount==1);
                    reduceTxt.text = data.buyCount.ConvertLongNum2DisplayStr();
                    buyTxt.text = data.originalDiamond.ConvertLongNum2DisplayStr();
                    
                    imageObj.SetActiveEx(data.isDiscount==1);
                    // The remaining count is discountCountTotal minus discountCountUsed, e.g. 5
                    // and 2 give 3.
                    imageTxt.text = $"现在购买转运、免输礼包减免10000钻石，剩余{data.discountCountTotal-data.discountCountUsed}次！";
                }
            }
            UpdateUserDataInfo();

        }
        /// <summary>
        /// Returns newProducts[index] only when reviveBundle and its list exist and the list holds
        /// exactly one entry, so only index 0 can succeed. Any other case gives null.
        /// </summary>
        private DDZ.Table.ResurgenceGiftProduct GetOneGiftData(int index)
        {
            Table.ResurgenceGiftData giftData = null;
            giftData = MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData.reviveBundle;
            if (giftData != null&&giftData.newProducts!=null&&giftData.newProducts.Count==1)
            {
                return giftData.newProducts[index];
            }
            return null;
        }

        private void OnClickBuyBtn(int index)
        {
            //首先判断是否可以可以点击  不可以点击直接return
            if (canClick == 0)
            {
                return;
            }
            // The lock is taken before the bundle null check, so even a click with no data blocks
            // further clicks until ResetState runs 0.5 s later through MonoBehaviour.Invoke.
            canClick = 0;
            Invoke(nameof(ResetState), 0.5f);
            var data = Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.bundleInfo;
            if (data!=null)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                _curClick = index;
                // Exchange happens when the balance covers buyCount or the bundle is free. E.g.
                // 8000 diamonds against buyCount 10000 with isFree 0 falls to the payment query. A
                // free bundle still passes buyCount as price but sends a count of "1".
                if (UserData.Instance.diamond >= int.Parse(data.buyCount.ToString())||data.isFree==1)
                {
                    long count = data.isFree == 1 ?1:data.buyCount;
                    MonoSingleton<StoreMgr>.Instance.ExchangeProductWithAppInfo(data.productId, data.buyCount.ToString(), data.productName,count.ToString(), data.appInfo);
                }
                else
                {
                    // Builds the exchange info string, then asks StoreMgr for a payment method
                    // with the required amount, the current balance, isFullPay and the "shop"
                    // scene.
                    string str = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(data.buyType, data.productId,
                        data.productName, data.buyCount.ToString(), "", data.appInfo, data.buyCount.ToString(), "");
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(int.Parse(data.buyCount.ToString()), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", str);
                }
               
            }
        }
        //重置点击状态
        private void ResetState()
        {
            canClick = 1;
        }

        #region 按钮事件

        private void CloseWindowBySuccess()
        {
            // On a successful buy the window closes without the arena report or bankruptcy
            // follow-up that CloseWindowOnlyByBtn runs.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIResurgenceGiftCViewGoFast>();
            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
        }

        /// <summary>
        /// 只是单纯的关闭界面
        /// </summary>
        private void CloseWindowOnlyByBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIResurgenceGiftCViewGoFast>();
            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();

            //在竞技场破产推送关闭界面，上报松手
            if (string.Equals(MonoSingleton<GAHelper>.Instance.GetNewBuyScene(), $"arena_charge_{MonoSingleton<RoomMgr>.Instance.curRoomId}"))
            {
                MonoSingleton<DDZArenaMgr>.Instance.SendChargeMsg(MonoSingleton<DDZArenaMgr>.Instance.arenaChargeInfo.roomId,0);
            }
            // The bankruptcy or startup-fund flow runs only after the window has been closed by
            // the button.
            OpenBankruptWindow();
        }

        //次级破产推送的UI
        private IEnumerator LoadUIRechargeTip(string content,GoFastProductInfo data)
        {
            // Waits one frame before loading the prefab.
            yield return null;

            // Loads the tip prefab asynchronously and creates it under the object named
            // "TopLayer". Confirming plays a sound, logs the click, buys the product directly with
            // the "revive" scene and destroys the tip. Cancelling only destroys it.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject),
                (Object pref) =>
                {
                    GameObject topLayer = GameObject.Find("TopLayer");
                    GameObject obj = Object.Instantiate(pref as GameObject, topLayer.transform);
                    var ui = obj.TryAddComponent<UIRechargeTip>();
                    ui.ShowTip(content, () =>
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive");
                        MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.buyCount.ToString());
                        MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.buyCount.ToString(), "revive", "1");

                        Object.Destroy(obj);
                        obj = null;
                    },() =>
                    {
                        Object.Destroy(obj);
                        obj = null;
                    });
                });
        }
        
        private void OpenBankruptWindow()
        {
            // Returns early when there is no game-end result, when the infinite-coin userState is
            // 3 or 4, or when bankruptChipState is null.
            var data = Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult;
            if (data == null)
                return;
            //如果有无限钻石，则忽略破产推送逻辑
            if (data.userInfiniteCoinParams != null && data.userInfiniteCoinParams.todoTask != null && data.userInfiniteCoinParams.todoTask.@params != null && data.userInfiniteCoinParams.todoTask.@params.userInfiniteCoinInfo != null)
            {
                if (data.userInfiniteCoinParams.todoTask.@params.userInfiniteCoinInfo.userState == 3 || data.userInfiniteCoinParams.todoTask.@params.userInfiniteCoinInfo.userState == 4)
                {
                    return;
                }
            }
            var state = data.bankruptChipState;
            if (state == null)
                return;
            bool isHaveStartupFund = state.haveStartupFund;
            bool isBankruptWindow = state.bankruptWindow;

            // The startup fund takes precedence: if both flags are true, only SendApplyStartupFund
            // runs.
            if (isHaveStartupFund)
            {
                //启动资金
                MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();
            }
            else if (isBankruptWindow)
            {
                //破产推送
                GameCommon.ColorDebug("fenrovia say 打开破产推送界面");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStartupFundTipView>();

            }
            if (isHaveStartupFund || isBankruptWindow)
            {
                // Clearing the state makes the follow-up fire at most once per game-end result.
                data.bankruptChipState = null;
            }
            
        }
        
        #endregion

        private void OnBtnBuyDiamond()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
            _curClick = -1;
        }
        
        private void UpdateUserDataInfo()
        {
            // The balance is read from UserData on each call, so it shows whatever value is
            // current when the event fires.
            m_txtDiamond_Text.text = UserData.Instance.diamond.ConvertLongNum2DisplayStr();
        }
    }
}
