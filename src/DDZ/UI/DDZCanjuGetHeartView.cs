/*
 * Shows the ways to regain hearts (share, exchange, ad, play and buy) as rows of
 * DDZCanjuGetHeartNode. initView finds the five rows by name and wires each button. OnEnable
 * subscribes to purchase events, reads the heart info from DDZCanjuMgr into _info and configures
 * the rows; OnDisable unsubscribes and requests a red-point refresh. A row shows when its switch
 * is 1 and is grayed when its enable flag is false. Click handlers check the flag again and show a
 * tip instead of acting. A purchase-success event triggers new levels, heart and heart-info
 * requests.
 */
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuGetHeartView : UIAniBaseView
    {
        private Button _closeBtn;

        /// <summary>
        /// Keyed by the child object names used in initView; the Set...Node methods look rows up by
        /// these keys.
        /// </summary>
        private Dictionary<string, DDZCanjuGetHeartNode> _nodeDic = new Dictionary<string, DDZCanjuGetHeartNode>();
        private DDZCanjuGetHeartNode _shareNode;
        private DDZCanjuGetHeartNode _exchangeNode;
        private DDZCanjuGetHeartNode _adNode;
        private DDZCanjuGetHeartNode _playNode;
        private DDZCanjuGetHeartNode _buyNode;

        /// <summary>
        /// A snapshot taken in SetNodesShow. The row setters and click handlers read this snapshot
        /// until SetNodesShow runs again.
        /// </summary>
        private DDZCanjuGetHeartInfo _info;
        public override void initView()
        {
            base.initView();
            var content = transform.Find("ContentRoot/content/scroll/viewport/content");
            _closeBtn = transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            _closeBtn.onClick.AddListener(OnClickCloseBtn);
            
            _nodeDic["share"] = content.Find("share").GetComponent<DDZCanjuGetHeartNode>();
            _nodeDic["exchange"] = content.Find("exchange").GetComponent<DDZCanjuGetHeartNode>();
            _nodeDic["ad"] = content.Find("ad").GetComponent<DDZCanjuGetHeartNode>();
            _nodeDic["play"] = content.Find("play").GetComponent<DDZCanjuGetHeartNode>();
            _nodeDic["buy"] = content.Find("buy").GetComponent<DDZCanjuGetHeartNode>();

            _nodeDic["share"].RegisterButton(OnClickShareBtn);
            _nodeDic["exchange"].RegisterButton(OnClickExchangeBtn);
            _nodeDic["ad"].RegisterButton(OnClickAdBtn);
            _nodeDic["play"].RegisterButton(OnClickPlayBtn);
            _nodeDic["buy"].RegisterButton(OnClickBuyBtn);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Subscriptions exist only while the window is enabled and are paired with the
            // removals in OnDisable.
            EventCenter.Instance.Register(LogicEventDef.LOGIC_EVENT_BUY_PRODUCT_SUCCESS, OnBuySuccess);
            EventCenter.Instance.Register(LogicEventDef.LOGIC_CATEGORY_PAY_TYPE_CURNUM_BILLNO, OnBuySuccessDirect);
            SetNodesShow();
            // The open reason stored in DDZCanjuMgr is passed with the show event.
            MonoSingleton<GAHelper>.Instance.GANewCanjuWindowShow("lifewindow", MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason);
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.Unregister(LogicEventDef.LOGIC_EVENT_BUY_PRODUCT_SUCCESS, OnBuySuccess);
            EventCenter.Instance.Unregister(LogicEventDef.LOGIC_CATEGORY_PAY_TYPE_CURNUM_BILLNO, OnBuySuccessDirect);
            EventCenter.Instance.SendEvent(LogicEventDef.RED_POINT_REFRESH_CANJU_SHOW);
        }


        public void SetNodesShow()
        {
            // Must run before the row setters, which all read _info.
            _info = MonoSingleton<DDZCanjuMgr>.Instance.GetHeartInfo;
            SetShareNode();
            SetAdNode();
            SetBuyNode();
            SetPlayNode();
            SetExchangeNode();
        }

        private void SetShareNode()
        {
            // The share and ad rows are hidden whatever the info says; their click handlers only
            // record a tracking event.
            if (_nodeDic.TryGetValue("share", out DDZCanjuGetHeartNode node))
            {
                node.gameObject.SetActive(false);
            }
        }

        private void SetAdNode()
        {
            if (_nodeDic.TryGetValue("ad", out DDZCanjuGetHeartNode node))
            {
                node.gameObject.SetActive(false);
            }
        }

        private void SetExchangeNode()
        {
            if (_nodeDic.TryGetValue("exchange", out DDZCanjuGetHeartNode node))
            {
                // Only a switch value of exactly 1 shows the row; any other value hides it.
                bool isShow = _info.diamond.@switch == 1;
                node.gameObject.SetActive(isShow);
                if (isShow)
                {
                    bool isGray = !_info.diamondEnable;
                    // Example: hpRestored 5 and cost 20 show 购买5点体力, with 20 on the button.
                    node.SetShow($"购买{_info.diamond.hpRestored}点体力", _info.diamond.cost.ToString(), isGray);
                }
                
            }
        }
        private void SetPlayNode() 
        {
            if (_nodeDic.TryGetValue("play", out DDZCanjuGetHeartNode node))
            {
                bool isShow = _info.standardGame.@switch == 1;
                node.gameObject.SetActive(isShow);
                if (isShow)
                {
                    int des = _info.standardGame.cost;
                    int count = _info.userStandardGamePlayedCount;
                    bool isGray = !_info.standardGameEnable;
                    // Example: cost 3 with 1 game played shows 普通对局3次 and (1/3) on two lines; the
                    // empty button text keeps the existing label.
                    node.SetShow($"普通对局{des}次\n({count}/{des})", "", isGray);
                }
            }
        }
        private void SetBuyNode() 
        {
            if (_nodeDic.TryGetValue("buy", out DDZCanjuGetHeartNode node))
            {
                bool isShow = _info.purchase.@switch == 1;
                node.gameObject.SetActive(isShow);
                // The gift-show event fires each time this row is configured as visible, which
                // includes every OnEnable.
                if (isShow)
                {
                    //////////////幸运赢取-体力界面埋点  
                    MonoSingleton<GAHelper>.Instance.GAGiftShow("end_game", _info.purchase.productId, _info.purchase.cost.ToString());
                    // Example: hpRestored 10 and cost 6 give 购买10点体力, with 6元 on the button.
                    bool isGray = !_info.purchaseEnable;
                    node.SetShow($"购买{_info.purchase.hpRestored}点体力", $"{_info.purchase.cost.ToString()}元", isGray);
                }
            }
        }

        private void OnClickCloseBtn()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuGetHeartView>();
            var level = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
            //埋点
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("lifewindow", "close", MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason);
        }

        private void OnClickPlayBtn()
        {
            // The gray look does not block clicks, so the limit is enforced here.
            if (!_info.standardGameEnable)
            {
                GameCommon.ShowTips("今日次数已经到上限");
                return;
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Starts a regular game through quick start, which matches the played-count goal shown
            // on this row.
            QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
            var level = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
            //埋点
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("lifewindow", "play", MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason);
        }
        private void OnClickExchangeBtn()
        {
            if (!_info.diamondEnable)
            {
                GameCommon.ShowTips("今日次数已经到上限");
                return;
            }
            // OnBuySuccess, subscribed in OnEnable, refreshes the data when a purchase-success
            // event arrives.
            MonoSingleton<StoreMgr>.Instance.BuyProduct("exchange", _info.diamond.productId, _info.diamond.cost.ToString(), $"购买{_info.diamond.hpRestored}点体力", skProductType: SKProductType.XYNormal);
            // Logged at click time with the current HeartCount and HeartCount plus hpRestored:
            // with 2 and 5 that is 2 and 7.
            MonoSingleton<GAHelper>.Instance.GANewCanjuHeartCountChange(true, "exchange", _info.diamond.hpRestored, MonoSingleton<DDZCanjuMgr>.Instance.HeartCount, _info.diamond.hpRestored+ MonoSingleton<DDZCanjuMgr>.Instance.HeartCount);

            var level = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
            //和钻石兑换的埋点
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("lifewindow", "exchange", MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason);
        }
        private void OnClickAdBtn()
        {
            var level = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
            //埋点
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("lifewindow", "ad", MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason);
        }
        private void OnClickBuyBtn()
        {
            if (!_info.purchaseEnable)
            {
                GameCommon.ShowTips("今日次数已经到上限");
                return;
            }
            // Same flow as exchange, but through the "direct" channel with the purchase entry's
            // product and cost.
            MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", _info.purchase.productId, _info.purchase.cost.ToString(), $"购买{_info.purchase.hpRestored}点体力", skProductType: SKProductType.XYNormal);
            MonoSingleton<GAHelper>.Instance.GANewCanjuHeartCountChange(true, "pay", _info.purchase.hpRestored, MonoSingleton<DDZCanjuMgr>.Instance.HeartCount, _info.purchase.hpRestored + MonoSingleton<DDZCanjuMgr>.Instance.HeartCount);

            var level = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
            //埋点
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("lifewindow", "buy", MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason);
            ////幸运赢取-体力界面礼包区点击  
            MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("end_game", _info.purchase.productId, _info.purchase.cost.ToString());
        }
        private void OnClickShareBtn()
        {
            var level = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel;
            //埋点
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("lifewindow", "share", MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason);
        }

        private void OnBuySuccess(string proId)
        {
            //重新获取数据
            MonoSingleton<DDZCanjuMgr>.Instance.SendReqLevelsInfo(false);
            // The open reason is cleared between the levels-info request and the heart requests.
            MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason = "";
            MonoSingleton<DDZCanjuMgr>.Instance.SendReqGetHeart();
            MonoSingleton<DDZCanjuMgr>.Instance.SendReqGetHeartInfo();
        }
        private void OnBuySuccessDirect()
        {
            // Reports the charge using the purchase entry of the current _info snapshot.
            MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("end_game", _info.purchase.productId, _info.purchase.cost.ToString());
        }
    }
}
