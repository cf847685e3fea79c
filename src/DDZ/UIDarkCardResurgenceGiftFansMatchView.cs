/*
 * Shows a fans-match revive offer at the dark-card table when the player is bankrupt. initView
 * takes the revive data from DarkCardManager.Instance.bankruptInfo and closes the window at once
 * if there is none; otherwise it fills the single gift entry, starts the bankruptcy countdown and
 * sets up the optional tomorrow-gift hint. Clicking buy sets _isCharging and then either sends the
 * revive request directly, when the diamond balance covers the fee, or asks the store for a pay
 * method. While _isCharging is set, the close button, countdown expiry and further buy clicks are
 * ignored until an event handler clears the flag. OnAddListener and OnRemoveListener pair the
 * event registrations, and Update closes the window whenever showBankruptWindow becomes false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIDarkCardResurgenceGiftFansMatchView : UIBaseView
    {
        /// <summary>
        /// Countdown component on ContentRoot/CountDownTime, assigned only when a positive
        /// bankruptTimeout exists; null means no countdown is running, and the null checks
        /// elsewhere rely on that.
        /// </summary>
        private QUICountdown _clockCountdown;
        /// <summary>
        /// Set by a buy click and cleared by cancel, success close or the delayed reset after a
        /// nonzero confirm result; while set, the window cannot be closed by button or by countdown
        /// expiry.
        /// </summary>
        private bool _isCharging;
        /// <summary>
        /// Ensures ConfirmChargeing restarts the countdown with chargingTimeout at most once per
        /// window instance.
        /// </summary>
        private bool _hasReCountDown;

        /// <summary>
        /// Hint panel for the tomorrow gift, shown only when UIBulletinActivityMgr reports a
        /// nonzero max chip value.
        /// </summary>
        private GameObject DDZ_zhaocaishu_libao_diaopai;
        private GameObject bgImage;
        private RectTransform jinZhongRect;
        private RectTransform right;
        private RectTransform countDownTimePos;
        Button close_btn;
        public MButton m_btn_diamond_MButton; 
        public Text m_txtDiamond_Text;


        /// <summary>
        /// Stays null unless the table window is active and bankruptInfo carries fansMatchRevive;
        /// null makes initView close the window.
        /// </summary>
        FansMatchRevive reviveData = null;

        //--------------------------------------------------------------------------------------------------
        public override void initView()
        {
            base.initView();
            // Revive data is taken only while the dark-card table window is active, so opening
            // this view elsewhere leaves reviveData null and closes it.
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
            {
                if (DarkCardManager.Instance.bankruptInfo != null)
                {
                    if (DarkCardManager.Instance.bankruptInfo.fansMatchRevive != null)
                    {
                        reviveData = DarkCardManager.Instance.bankruptInfo.fansMatchRevive;
                    }
                }
            }
            // Without revive data the bankrupt info is cleared and the window closes before any
            // child lookups, so the code below can index reviveData freely.
            if (reviveData == null)
            {
                DarkCardManager.Instance.bankruptInfo = null;
                DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftFansMatchView>();
                return;
            }
            // Child paths are fixed strings; if a node is missing, Find returns null and the
            // chained calls throw NullReferenceException.
            Transform root = this.transform.Find("ContentRoot");
            close_btn = root.Find("close_btn").GetComponent<Button>();
            close_btn.onClick.AddListener(CloseWindowOnlyByBtn);
            DDZ_zhaocaishu_libao_diaopai = root.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;
            countDownTimePos = root.Find("CountDownTime").GetComponent<RectTransform>();
            m_btn_diamond_MButton = root.Find("btn_diamond").GetComponent<MButton>();
            m_txtDiamond_Text = root.Find("btn_diamond/_txtDiamond").GetComponent<Text>();
            
            // RefreshUI moves close_btn and countDownTimePos, so it must run after the lookups
            // above; it also starts the countdown.
            RefreshUI();
            _isCharging = false;
            _hasReCountDown = false;
            // The revive bundle is read separately from reviveData and is used only for the
            // analytics call below.
            ResurgenceGiftData resurgenceGiftData = null;
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
            {
                if (DarkCardManager.Instance.bankruptInfo != null)
                {
                    if (DarkCardManager.Instance.bankruptInfo.reviveBundle != null)
                    {
                        resurgenceGiftData = DarkCardManager.Instance.bankruptInfo.reviveBundle;
                    }
                }
                _isCharging = false;
            }
            if (resurgenceGiftData != null)
            {
                // Analytics fire only when the bundle has an up or down flag set and carries
                // upDownInfo.
                if (resurgenceGiftData.upFlag || resurgenceGiftData.downFlag)
                {
                    if (resurgenceGiftData.upDownInfo != null)
                    {
                        GAHelper.Instance.GAResurgenceGift(resurgenceGiftData);
                    }
                }
            }

            // The hint values are cleared in OnRemoveListener, so they are shown only if set again
            // before the next opening.
            if (UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                var maxChip = UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip;
                var maxDiamond = UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond;
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt")
                    .GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(maxChip);
                // With no diamond reward the diamond node is hidden and the coin is centred at x
                // 0; otherwise the coin shifts to x -46 to make room, with y kept at -16.4 in both
                // cases.
                if (maxDiamond == 0)
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>()
                        .anchoredPosition = new Vector2(0, -16.4f);
                }
                else
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject
                        .SetActiveEx(true);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt")
                        .GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(maxDiamond);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>()
                        .anchoredPosition = new Vector2(-46f, -16.4f);
                }
                DDZ_zhaocaishu_libao_diaopai.SetActiveEx(true);
            }

            // The diamond button opens the store, which also resets _curClick to -1.
            m_btn_diamond_MButton.AddListener(_ => OnBtnBuyDiamond());
        }
        //--------------------------------------------------------------------------------------------------
        public override void OnAddListener()
        {
            base.OnAddListener();
            // Every Register here has a matching Unregister in OnRemoveListener with the same
            // handler, so the two lists must be edited together.
            EventCenter.Instance.Register((uint)EEventCenterMobile.E_DacCardResurgenceGiftLocalPaySuccess, BuySuccess);
            EventCenter.Instance.Register((uint)EEventCenterMobile.RECEIVE_CONFIRMCHARGE, HandBuyResult);
            EventCenter.Instance.Register((uint)EEventCenterMobile.DACUIRSGIFTVIEW_CLOSE, CancleChargeing);
            EventCenter.Instance.Register((uint)EEventCenterMobile.DACUIRSGIFTVIEW_CPMFIRM, ConfirmChargeing);
            
            EventCenter.Instance.Register((uint)EEventCenterMobile.USER_DATA_UPDATED, UpdateUserDataInfo);
            EventCenter.Instance.Register((uint)EEventCenterMobile.STORE_PAYSUCCESS, OnPaySuccess);
        }
        //--------------------------------------------------------------------------------------------------
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister((uint)EEventCenterMobile.E_DacCardResurgenceGiftLocalPaySuccess, BuySuccess);
            EventCenter.Instance.Unregister((uint)EEventCenterMobile.RECEIVE_CONFIRMCHARGE, HandBuyResult);
            EventCenter.Instance.Unregister((uint)EEventCenterMobile.DACUIRSGIFTVIEW_CLOSE, CancleChargeing);
            EventCenter.Instance.Unregister((uint)EEventCenterMobile.DACUIRSGIFTVIEW_CPMFIRM, ConfirmChargeing);
            
            EventCenter.Instance.Unregister((uint)EEventCenterMobile.USER_DATA_UPDATED, UpdateUserDataInfo);
            EventCenter.Instance.Unregister((uint)EEventCenterMobile.STORE_PAYSUCCESS, OnPaySuccess);
            // Resetting the hint values here means a later window shows the hint only if they are
            // set again.
            UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip = 0;
            UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }

        /// <summary>
        /// Closes only when a gift was clicked last; clicking the gift sets _curClick to 0, while
        /// opening the diamond store sets it back to -1, so a local pay success from a diamond
        /// purchase leaves the window open.
        /// </summary>
        private void BuySuccess(string proId)
        {
            if (_curClick != -1)
            {
                CloseWindowBySuccess();
            }
        }

        /// <summary>
        /// Closes on any store payment success, without clearing bankruptInfo.
        /// </summary>
        private void OnPaySuccess()
        {
            DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftFansMatchView>();
        }
        //--------------------------------------------------------------------------------------------------
        private void RefreshUI()
        {
            // Only the small layout is used: the small root is shown, the big root is hidden, and
            // the close button and countdown are moved to fit it.
            if (reviveData != null)
            {
                GameObject gameObject = this.transform.Find("ContentRoot/smallRoot").gameObject;
                GameObject gift_0 = gameObject.transform.Find("right/gift_0").gameObject;
                Button gift_0_btn = gift_0.transform.Find("buy_btn").GetComponent<Button>();
                // The single gift uses index 0; the captured local passes that value to
                // OnClickBuyBtn.
                int temp = 0;
                gift_0_btn.onClick.AddListener(() => { OnClickBuyBtn(temp); });
                RefreshOneGiftUI(0, gift_0);

                gameObject.SetActiveEx(true);

                this.transform.Find("ContentRoot/bigRoot").gameObject.SetActiveEx(false);

                close_btn.GetComponent<RectTransform>().anchoredPosition = new Vector2(315.2f, 210.2f);
                countDownTimePos.anchoredPosition = new Vector2(-159f,-206f);
            }
            
            Transform countDownTime = this.transform.Find("ContentRoot/CountDownTime");
            // The countdown runs only with the table window active, bankruptInfo present and a
            // positive timeout; otherwise it is hidden and _clockCountdown stays null, so
            // OnClickBuyBtn skips its time check.
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>()
                && DarkCardManager.Instance.bankruptInfo != null
                && DarkCardManager.Instance.bankruptInfo.bankruptTimeout > 0)
            {
                countDownTime.gameObject.SetActive(true);
                _clockCountdown = countDownTime.GetComponent<QUICountdown>();
                _clockCountdown.InitUI("", "",3);
                _clockCountdown.SetLeftAndRightStr("", "s", "0");
                // When the countdown ends it calls CountDownTimeFinish, which closes the window
                // unless a purchase is in progress.
                _clockCountdown.Play(DarkCardManager.Instance.bankruptInfo.bankruptTimeout, CountdownFormat.SS, -1,
                    CountDownTimeFinish);
            }
            else
            {
                countDownTime.gameObject.SetActive(false);
            }
            
            // Shows the current diamond balance at once; later changes arrive through
            // USER_DATA_UPDATED.
            UpdateUserDataInfo();
        }

        //--------------------------------------------------------------------------------------------------
        private void RefreshOneGiftUI(int index,GameObject root)
        {
            if (reviveData != null)
            {
                root.SetActiveEx(true);
                Text price = root.transform.Find("buy_btn/cur_price/price").GetComponent<Text>();
                Image diamond = root.transform.Find("buy_btn/cur_price/diamond").GetComponent<Image>();
                Image productImg = root.transform.Find("productImg").GetComponent<Image>();
                Text discount_Xzhe = root.transform.Find("main/discount/Text").GetComponent<Text>();
                Text content = root.transform.Find("main/content/Text").GetComponent<Text>();
                Transform cur_price = root.transform.Find("buy_btn/cur_price");
                Transform qxRevival = root.transform.Find("buy_btn/qxRevival");
                Text reviveTimes = root.transform.Find("reviveTimes").GetComponent<Text>();

                cur_price.gameObject.SetActiveEx(true);
                // qxRevival is optional; Unity's bool conversion on the Transform is false when
                // Find returned null.
                if (qxRevival)
                {
                    qxRevival.gameObject.SetActiveEx(false);
                }
                // The price comes from the first reviveFee entry, so reviveFee must have at least
                // one element; OnClickBuyBtn compares the balance against the same entry.
                price.text = GameCommon.ConvertLongNum2DisplayStr(reviveData.reviveFee[0].count);
                diamond.gameObject.SetActiveEx(true);
                var rectTransform = price.GetComponent<RectTransform>();
                // The width grows to the text's preferred width plus 2 so the number is not
                // clipped; for a preferred width of 57.5 it becomes 59.5, and the height is kept.
                rectTransform.sizeDelta = new Vector2(price.preferredWidth+2f, rectTransform.sizeDelta.y);
                content.text = GameCommon.ConvertLongNum2DisplayStrStore(reviveData.reviveChip) + "玉币\n+本轮金钟罩";
                // A negative total means unlimited revives; otherwise both counts are shown, for
                // example 1 and 3 as 1/3.
                if (reviveData.totalReviveCount < 0)
                {
                    reviveTimes.text = "<color=#ffdc37>主播可以无限复活</color>";
                }
                else
                {
                    reviveTimes.text = string.Format("<color=#ffbc9b>当前复活次数：</color><color=#ffdc37>{0}/{1}</color>",
                        reviveData.reviveCount, reviveData.totalReviveCount);

                }
            }
            else
            {
                root.SetActiveEx(false);
            }
        }

        //--------------------------------------------------------------------------------------------------
        void OnClickBuyBtn(int index)
        {
            // Clicks are ignored while a purchase is in progress or once the countdown shows less
            // than 1; with no countdown only the charging flag is checked.
            if (_isCharging || (_clockCountdown != null && _clockCountdown.GetCurrentNum() < 1))
            {
                return;
            }
            if (reviveData != null)
            {
                _curClick = index;
                _isCharging = true;
                // With enough diamonds, for example 120 against a fee of 100, the revive request
                // goes straight to the table and the window closes; with 80 the store is asked for
                // a pay method covering 100 given the current balance.
                if (UserData.Instance.diamond >= reviveData.reviveFee[0].count)
                {
                    TableMsgSender.Instance.SendBankrupt("dc_fans_match_revive", RoomMgr.Instance.curRoomId,
                        DarkCardManager.Instance.tableInfo.tableId,DarkCardManager.Instance.mySeatId);
                    DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftFansMatchView>();
                    return;
                }
                {
                    // The exchange info carries the fee as a string plus the fixed tags the store
                    // call expects.
                    var exchangeInfo = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(null,null,null, reviveData.reviveFee[0].count.ToString(),"","","1","fm_revive");
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(reviveData.reviveFee[0].count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", exchangeInfo);
                }
            }
        }

        //--------------------------------------------------------------------------------------------------
        private void ConfirmChargeing()
        {
            // The first confirmation swaps the bankruptcy countdown for chargingTimeout so the
            // player has time to pay; later confirmations leave the running countdown alone.
            if (!_hasReCountDown && _clockCountdown != null)
            {
                _clockCountdown.Stop();
                _clockCountdown.Play(DarkCardManager.Instance.bankruptInfo.chargingTimeout, CountdownFormat.SS, -1,
                    CountDownTimeFinish);
                _hasReCountDown = true;
            }

            // The server is told charging has started only while the table window is active and
            // tableInfo exists.
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
            {
                if (DarkCardManager.Instance.tableInfo != null)
                {
                    TableMsgSender.Instance.SendBankrupt("dc_bankrupt_charging", RoomMgr.Instance.curRoomId,
                        DarkCardManager.Instance.tableInfo.tableId, DarkCardManager.Instance.mySeatId);
                }
            }
        }

        //--------------------------------------------------------------------------------------------------
        private void CancleChargeing()
        {
            // Cancelling clears the flag and reports failure, but the window stays open, so the
            // player can click buy again or close it.
            _isCharging = false;
            TableMsgSender.Instance.SendBankrupt("dc_bankrupt_failure", RoomMgr.Instance.curRoomId,
                DarkCardManager.Instance.tableInfo.tableId, DarkCardManager.Instance.mySeatId);
        }
        //--------------------------------------------------------------------------------------------------
        private void CloseWindowBySuccess()
        {
            // bankruptInfo is cleared before closing so the finished bankruptcy is not read again
            // by a new window.
            DarkCardManager.Instance.bankruptInfo = null;
            _isCharging = false;
            DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftFansMatchView>();
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
            {
                var bankrupt = DarkCardManager.Instance.tableInfo;
            }
        }
        //--------------------------------------------------------------------------------------------------
        private void CloseWindowOnlyByBtn()
        {
            // The close button is ignored during a purchase, so the player cannot give up while a
            // payment is pending.
            if (_isCharging)
            {
                return;
            }

            SoundMgr.Instance.PlayVoice("btn_click_negative", null);
            // Clearing bankruptInfo and sending dc_bankrupt_failure tells the table the player
            // declined the revive.
            DarkCardManager.Instance.bankruptInfo = null;
            DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftFansMatchView>();
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
            {
                if (DarkCardManager.Instance.tableInfo != null)
                {
                    TableMsgSender.Instance.SendBankrupt("dc_bankrupt_failure", RoomMgr.Instance.curRoomId,
                        DarkCardManager.Instance.tableInfo.tableId, DarkCardManager.Instance.mySeatId);
                }
            }

            // After declining, the quick-start popups are triggered.
            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
        }

        //--------------------------------------------------------------------------------------------------
        public void CountDownTimeFinish(object param)
        {
            // Expiry during a purchase is ignored and the window stays open.
            if (_isCharging)
            {
                return;
            }

            DarkCardManager.Instance.bankruptInfo = null;
            UINoticeTip.Instance.HideTip();
            DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftFansMatchView>();
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
            {
                var bankrupt = DarkCardManager.Instance.tableInfo;
            }
        }
        //--------------------------------------------------------------------------------------------------
        private void HandBuyResult(string param)
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
            {
                if (DarkCardManager.Instance.tableInfo != null)
                {
                    // The param is split on '#' and its first field is parsed as an int; int.Parse
                    // throws on non-numeric input. For "1#x" the state is 1 and _isCharging is
                    // cleared after the delay, while "0#x" leaves the flag set.
                    string[] parser = param.Split('#');
                    int state = int.Parse(parser[0]);
                    if (state != 0)
                    {
                        GameCommon.DelayExecute(10, obj => {
                            _isCharging = false;
                        }, null);
                    }
                }
            }
        }
        //--------------------------------------------------------------------------------------------------
        private void OnBtnBuyDiamond()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
            // Resetting _curClick makes BuySuccess ignore a local pay success from the diamond
            // store.
            _curClick = -1;
        }
        //--------------------------------------------------------------------------------------------------
        private void UpdateUserDataInfo()
        {
            // Displays the diamond balance in the same short number format used for prices.
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
        //--------------------------------------------------------------------------------------------------
        void Update()
        {
            // Checked every frame, so clearing showBankruptWindow anywhere closes this window and
            // hides any notice tip.
            if (!DarkCardManager.Instance.showBankruptWindow)
            {
                UINoticeTip.Instance.HideTip();
                DDZUIMgr.Instance.CloseWindow<UIDarkCardResurgenceGiftFansMatchView>();
            }
        }
        //--------------------------------------------------------------------------------------------------
        IEnumerator LoadUIRechargeTip(string content, ResurgenceGiftProduct data)
        {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject), pref =>
            {
                var uiRoot = GameObject.Find("TopLayer");
                var obj = GameObject.Instantiate(pref as GameObject, uiRoot.transform);
                var comp = obj.TryAddComponent<UIRechargeTip>();
                comp.ShowTip(content, () =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString(), null);
                    MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.price.ToString(),"revive","1","",SKProductType.XYNormal);
                    GameObject.Destroy(obj);
                    obj = null;
                },
                () =>
                {
                    GameObject.Destroy(obj);
                    obj = null;
                });
            });
        }

        /// <summary>
        /// -1 means no gift chosen; OnClickBuyBtn sets it to the clicked index and OnBtnBuyDiamond
        /// resets it.
        /// </summary>
        private int _curClick = -1;
    }
}
