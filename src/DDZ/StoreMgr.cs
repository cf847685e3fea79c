/*
 * Runs the store as a singleton. It asks the server for store and charge-box configuration,
 * rebuilds its cached tab lists and dictionaries from the replies, and raises
 * UpdateStoreDataStatus so views can redraw. Purchases go through BuyProduct, which either starts
 * an SDK payment or sends a server "buy" request after a buyability check. Two asynchronous
 * replies share the storeMgrProdDelivery flag. The server's delivery message sets it and fans out
 * refresh events and reward popups, while the SDK pay result reads it to choose between an
 * immediate success event and a delayed failure event that a later delivery can cancel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
using LitJson;
using Newtonsoft.Json;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace DDZ{
	/// <summary>
	/// Server replies reach this class through the RegisterMsg and UnRegisterMsg overrides. The SDK
	/// pay result arrives through RegisterEvent, which Init calls, and OnDestroy unregisters that
	/// event.
	/// </summary>
	public class StoreMgr : MonoSingleton<StoreMgr>
	{
		//----------商城--------------
		public string curShowTab;
		public string willShowTab;
		public StoreReturnView returnView;
		/// <summary>
		/// Set by ShowStoreDecorationSpecialView just before it opens the store.
		/// </summary>
		public string willShowSubTab;//要访问的子页面，
		public bool toUpdateStore;
		/// <summary>
		/// These data-ready flags become true when the matching handler or setter finishes. Each
		/// change is followed by an UpdateStoreDataStatus event, so a view can wait until every
		/// flag it needs is set.
		/// </summary>
		public bool updateStoreNormalDataOver;
		public bool updateStoreChargeBoxDataOver;
		public bool updateXunbaoInfoDataOver;
		public bool updateExchangeInfoDataOver;

		//普通商品数据
		public StoreNormalData storeNormalData;
		//商店-宝箱界面数据
		public StoreChargeBoxData storeChargeBoxData;
		/// <summary>
		/// Filled by SubscribeInfoHander. SubscribeRewardsHander writes dailyState into this
		/// object, so it must already be non-null when a rewards reply arrives.
		/// </summary>
		public StoreIOSSubInfoResult storeIOSSubInfo;//月卡无限聊数据

		//---------------------------
		private bool storeMgrProdDelivery;//product是否已送达
		/// <summary>
		/// Set true when the player confirms a diamond-to-coin exchange in
		/// AutoExchangeForStoreCoin2Items.
		/// </summary>
		private bool exchangeCoinAutoBuyProduct;//兑换金币自动购买物品

		public string storeJumpShowType; //商店跳转具体子项

		public bool toUpdateStoreJumpView;

		//商店--兑换礼品相关
		public string paymethodProductId;
		public string paymethodProductPrice;
		public string paymethodProductName;
		public string paymethodCount;
		public int paymethodGameId;
		
		/// <summary>
		/// One entry per product of the "timeLimitChargeBox" tab, in seconds left. A value of -1
		/// means no time limit. The per-second timer set up in ChargeBoxListHandler counts the
		/// entries down.
		/// </summary>
		public List<int> leftTimesList;
		/// <summary>
		/// Holds the delayed-failure coroutine started after an SDK success, so that
		/// ProdDeliveryMsgRspHandler can stop it when the delivery arrives.
		/// </summary>
		private Coroutine sendFailCoroutine;

		//钻石是否有首充
		public bool isDiamondExistFirstDouble;

		//购买失败弹窗 android专属
		public int payFailedTipCount;
		public string payFailedTipContentAndroid;
		public string payFailedTipContentIOS;
		
		//无限统助手信息
		public bool isShowSubscribe;

		/// <summary>
		/// The last starBeanRules reply. UIStoreToolsRule is opened only once this is non-null.
		/// </summary>
		public DecorationToolsRuleInfo toolsRuleInfo;

		void Start()
		{
		}
		/// <summary>
		/// Resets all store state. The cache lists and dictionaries are created here so that both
		/// data handlers can Clear them without null checks.
		/// </summary>
		protected override void Init ()
		{
			base.Init();
			RegisterEvent();

			curShowTab = "";
			willShowTab = "";
			toUpdateStore = true;
			updateStoreNormalDataOver = false;
			updateStoreChargeBoxDataOver = false;
			updateXunbaoInfoDataOver = false;
			updateExchangeInfoDataOver = false;

			//普通商品数据
			storeNormalData = new StoreNormalData();
			storeNormalData.subStoreList = new List<string>();
			storeNormalData.TabsDictionary = new Dictionary<string, StoreTab>();

			//商店-宝箱界面数据
			storeChargeBoxData = new StoreChargeBoxData();
			storeChargeBoxData.subStoreList = new List<string>();
			storeChargeBoxData.TabsDictionary = new Dictionary<string, StoreChargeBoxTab>();
			//---------------
			storeMgrProdDelivery = false;
			toUpdateStoreJumpView = true;
			storeJumpShowType = "coin";
			
			paymethodProductId = "";
			paymethodProductPrice = "";
			paymethodProductName = "";
			paymethodCount = "1";
			// The default here is the hall id, while ShowPayMethodView's own gameId parameter
			// defaults to 9999.
			paymethodGameId = AppInfoManager.HallId;

			leftTimesList = new List<int>();
		}

		public void buyDiamond1000()
		{
			// Direct SDK purchase of a fixed product id. The price "1" is in yuan, as the
			// BuyProduct notes describe.
			BuyProduct("direct", "TY9999D0001010", "1", "1000钻石");   
		}

		public void ReqAllNeedDatas()
		{
			// This sends only the store config request. The charge-box list comes from
			// SendReqDizhuChargeBoxList.
			Instance.SendReqStoreConfigUpdate();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// The message unregistration is left to base.OnDestroy. This line removes the SDK
			// pay-result event.
			UnRegisterEvent();
		}
		protected override void RegisterMsg()
		{
			// Each module name maps to a handler that switches on ActionName. "prod_delivery" and
			// "prod_delivery5" share one delivery handler.
			QMsgService.Instance.RegisterMsg("store_config", StoreMgrStoreConfigMsgRspHandler);
			QMsgService.Instance.RegisterMsg("dizhu", StoreMgrDizhuMsgRspHandler);
			QMsgService.Instance.RegisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
			QMsgService.Instance.RegisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
			QMsgService.Instance.RegisterMsg("store", StoreMgrStoreMsgRspHandler);
			QMsgService.Instance.RegisterMsg("decoration", DECORATIONMsgRspHandler);
		}
		protected override void UnRegisterMsg()
		{
			// Must mirror RegisterMsg with the same delegate for each name, or the handler would
			// stay registered after destruction.
			QMsgService.Instance.UnregisterMsg("store_config", StoreMgrStoreConfigMsgRspHandler);
			QMsgService.Instance.UnregisterMsg("dizhu", StoreMgrDizhuMsgRspHandler);
			QMsgService.Instance.UnregisterMsg("prod_delivery", ProdDeliveryMsgRspHandler);
			QMsgService.Instance.UnregisterMsg("prod_delivery5", ProdDeliveryMsgRspHandler);
			QMsgService.Instance.UnregisterMsg("store", StoreMgrStoreMsgRspHandler);
			QMsgService.Instance.UnregisterMsg("decoration", DECORATIONMsgRspHandler);
		}
		//注册事件 
		public void RegisterEvent()
		{
			// The PayResult payload is a string of the form "code#message". Both the result
			// handler and ShowPayFailedTip split it on '#'.
			EventCenter.Instance.Register(LorsaNexEventType.PayResult, StoreMgrSdkPayResultHandler);
		}
		//卸载事件 
		public void UnRegisterEvent()
		{
			EventCenter.Instance.Unregister(LorsaNexEventType.PayResult, StoreMgrSdkPayResultHandler);
		}

		public void ShowStoreDecorationSpecialView(string showTab)
		{
			// The sub tab is stored first for the store window to read. "decoration" is not one of
			// the four names ShowStoreView accepts, so willShowTab itself becomes "diamond".
			willShowSubTab = showTab;
			ShowStoreView("decoration",StoreReturnView.Lobby);
		}
		
		//显示商城
		public void ShowStoreView(string willShowTab_ = "diamond", StoreReturnView returnView = StoreReturnView.Lobby)
		{
			// -----测试商店跳转页面--------
			if (willShowTab_ != "diamond" && willShowTab_ != "coin" && willShowTab_ != "subscribe" && willShowTab_!= "gem")
			{
				// Any name outside "diamond", "coin", "subscribe" and "gem" falls back to
				// "diamond". For example, "gift" opens the diamond tab.
				willShowTab = "diamond";
			}
			else
			{
				if (willShowTab_ == "exchange")
				{
					GAManager.Instance.track("GOToFukaByHallTop");
				}
				willShowTab = willShowTab_;
			}
			// -----测试商店跳转页面--------
			this.returnView = returnView;


			// The opened window reads willShowTab and returnView from this singleton, so both must
			// be set before this call.
			DDZUIMgr.Instance.OpenWindow<UIStoreView>();

		}
		
		//显示商城 在桌子内，如果点击充值按钮弹出
		public void ShowStoreViewInGame(string startCoinText){
			// The callback runs once the window is open. The as-cast plus null check skips setup
			// if another view type comes back.
			DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>((UIBaseView view) =>
			{
				UIStoreViewInGame realView = (view as UIStoreViewInGame);
				if (realView != null)
				{
					realView.SetDefaultCoinText(startCoinText);
				}
			});
		}
		//在游戏之外使用的充值弹窗 比如从百宝柜点击的购买后续的弹窗
		public void ShowStoreViewInGameOutSide(string willShowTab_ = "coin"){
			// The out-of-game variant fills in the player's coin and diamond totals before
			// selecting the starting tab.
			DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>((UIBaseView view) =>
			{
				UIStoreViewInGame realView = (view as UIStoreViewInGame);
				if (realView != null)
				{
					realView.SetPlayerCoinAndDiamondText();
					realView.FirstShowTab(willShowTab_);
				}
			});
		}

		//显示支付方式界面
        public void ShowPayMethodView(string productId, string productPrice, string productName, string productCount = "1", int gameId = 9999, string orderID="", string appInfo="", SKProductType skProductType = SKProductType.XYNormal)
		{  
            paymethodGameId = gameId;
			paymethodProductId = productId;
			paymethodProductPrice = productPrice;
			paymethodProductName = productName;
			paymethodCount = productCount;
			// The arguments are cached in the paymethod fields first, then forwarded to the SDK
			// manager with an empty string in the slot after orderID.
			LORSANEXManager.Instance.Pay(paymethodProductId, paymethodProductPrice, paymethodProductName, paymethodCount, paymethodGameId, orderID, "", appInfo, skProductType);
        }
        
		//-----------请求商城配置--------------
		public void SendReqStoreConfigUpdate()
		{
			// The reply comes back as store_config/update and is handled by StoreUpdateHandler.
			QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("store_config", "update"));
		}

		//-----------请求商城-宝箱列表-------------
		public void SendReqDizhuChargeBoxList()
		{
			// The reply is handled by ChargeBoxListHandler through the "dizhu" route.
			QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "chargeBox_list"));
		}

		protected void StoreMgrStoreConfigMsgRspHandler(TMsgBody netpackage)
		{
			// Only "update" is acted on. Any other store_config action is dropped.
			switch (netpackage.ActionName)
			{
			case "update":
				StoreUpdateHandler(netpackage);
				break;
			default:
				break;
			}
		}

		protected void StoreMgrDizhuMsgRspHandler(TMsgBody netpackage)
		{
			switch (netpackage.ActionName)
			{
			case "chargeBox_list":
				ChargeBoxListHandler(netpackage);
				break;
			// These three actions are accepted by this switch and dropped without any work.
			case "user_first_charge":
			case "ios_sub_info":
			case "sub_get_daily_rewards":
				break;
			case "gemDelivery":
				// The gem count is overwritten with the server value and OnReqDataStatus is sent
				// whatever the result code. The reward popup appears only for code 0 with a
				// non-empty reward list.
				var gemDelivery = (netpackage.registerObj as GemDeliveryPackage).result;
				UserData.Instance.gem = gemDelivery.gemCount;
				EventCenter.Instance.SendEvent(LorsanexEventType.OnReqDataStatus);
				if (gemDelivery.code == 0 && gemDelivery.reward != null && gemDelivery.reward.Count > 0)
				{
					UIRewardPopupsMgr.Instance.OpenWindowNormalTip(gemDelivery.reward, "预订紫宝石发放");
				}
				break;
			default:
				break;
			}
		}
		
		private void SubscribeInfoHander(TMsgBody netpackage)
		{
			// Caches the subscription info and notifies listeners. The server's mail text is shown
			// only when the player is not inside a table game.
			storeIOSSubInfo = (netpackage.registerObj as StoreIOSSubInfoPackage).result;
			EventCenter.Instance.SendEvent(LorsanexEventType.OnReqSwitch);
			if (!string.IsNullOrEmpty(storeIOSSubInfo.mail) && !TableManager.Instance.IsInTableGame())
			{
				UINoticeTip.Instance.ShowOneButtonTip("提示",storeIOSSubInfo.mail,"确定",null);
			}			
		}
		
		private void SubscribeRewardsHander(TMsgBody netpackage)
		{
			// A null result changes nothing. Otherwise the rewards are shown and dailyState is set
			// to 1 locally, without waiting for a new info request.
			var rewards = (netpackage.registerObj as StoreIOSSubRewardsPackage).result;
			if (rewards != null)
			{
				ShowRewards(rewards.rewards);
				storeIOSSubInfo.dailyState = 1;
				EventCenter.Instance.SendEvent(LorsanexEventType.OnReqSwitch);
			}
		}

		private void ShowRewards(List<Reward> rewards)
		{
			// A null or empty list returns without a popup. Otherwise each Reward becomes a
			// RewardItem in the same order.
			if (rewards == null || rewards.Count == 0)
			{
				return;
			}
			var rew = new List<RewardItem>();
			for (int i = 0; i < rewards.Count; i++)
			{
				var itemId = rewards[i].itemId;
				var pic = rewards[i].pic;
				var desc = rewards[i].desc;
				var count = rewards[i].count;
				rew.Add(new RewardItem(itemId, pic, desc, count));
			}
			UIRewardPopupsMgr.Instance.OpenWindowNormal(rew);
		}

		protected void ChargeBoxListHandler(TMsgBody netpackage)
		{
			// Both caches are cleared before the rebuild, so tabs missing from this reply
			// disappear. Dictionary.Add throws if one reply repeats a tab type.
			StoreChargeReturnListData retData = (netpackage.registerObj as StoreChargeReturnListPackage).result;
			storeChargeBoxData.subStoreList.Clear();
			storeChargeBoxData.TabsDictionary.Clear();
			for (int i = 0; i < retData.retList.Count; i++)
			{
				StoreChargeBoxTab tab = retData.retList[i];
				storeChargeBoxData.subStoreList.Add(tab.type);
				storeChargeBoxData.TabsDictionary.Add(tab.type, tab);

				// Only the time-limited tab feeds the countdown, and its products list must be
				// present.
				if (tab.type == "timeLimitChargeBox" && tab.products != null)
				{
					leftTimesList.Clear();
					var maxLeftTime = -1;
					for (int j = 0; j < tab.products.Count; j++)
					{
						//leftSeconds为null时，表示商品长期有效，用-1表示
						var time = tab.products[j].leftSeconds == null ? -1 : Convert.ToInt32(tab.products[j].leftSeconds);
						leftTimesList.Add(time);
						if (time > maxLeftTime)
						{
							maxLeftTime = time;
						}
					}

					// The previous countdown is removed first, so repeated replies do not stack
					// several timers on the same list.
					EventCenter.Instance.RemoveTimerEvent(LorsanexEventType.UpdateLeftTime);
					// The timer ticks once per second for maxLeftTime repeats, which is 90 in the
					// example above. Each tick lowers maxLeftTime and asks views to redraw their
					// countdown text.
					EventCenter.Instance.SendTimerHandlerEvent(LorsanexEventType.UpdateLeftTime, delegate
					{
						//每秒更新时间，减为负数时表示商品长期有效，设置为-1
						
						maxLeftTime--;
						for (var j = 0; j < leftTimesList.Count; j++)
						{
							// An entry at 0 drops to -1 on the next tick and then stays there. An
							// expired product therefore ends with the same value as an unlimited
							// one: the 30-second entry reads -1 after 31 ticks.
							if (leftTimesList[j] >= 0)
							{
								leftTimesList[j]--;
							}
						}
						EventCenter.Instance.SendEvent(LorsanexEventType.ReqDataOverAndUpdateText);
					}, interval:1f, repeat:maxLeftTime);
				}
			}
			// Set even when the reply contains no time-limited tab.
			updateStoreChargeBoxDataOver = true;
			//---------
			EventCenter.Instance.SendEvent(LorsanexEventType.UpdateStoreDataStatus);
		}

		protected void StoreUpdateHandler(TMsgBody netpackage)
		{
			// Rebuilds the normal-store caches keyed by subStore. Dictionary.Add throws if a
			// subStore name repeats.
			StoreUpdateData retData = (netpackage.registerObj as StoreUpdatePackage).result;
			storeNormalData.subStoreList.Clear();
			storeNormalData.TabsDictionary.Clear();
			// Cleared before the loop, so the flag reflects only this reply. It turns true when
			// any "diamond" item has firstDouble equal to 1; the break leaves only the item loop.
			isDiamondExistFirstDouble = false;
			for (int i = 0; i < retData.tabs.Count; i++)
			{
				StoreTab tab = retData.tabs[i];
				storeNormalData.subStoreList.Add(tab.subStore);
				storeNormalData.TabsDictionary.Add(tab.subStore, tab);
				if (tab.subStore == "diamond")
				{
					foreach (var productItem in tab.items)
					{
						if (productItem.firstDouble == 1)
						{
							isDiamondExistFirstDouble = true;
							break;
						}
					}	
				}
			}
			updateStoreNormalDataOver = true;//通知商店界面更新视图
			//---------
			
			EventCenter.Instance.SendEvent(LorsanexEventType.UpdateStoreDataStatus);
		}

		//购买指定 productId 的商品
		//productPrice单位为元，假如要传1元就是"1"，不是100
		//productName 为商品名称，假如传“5000 金币”
		//appInfo 客户端的额外信息，单据服务器原样返回
		//skProductType 要传的类型 XYNormal为默认值
		public void BuyProduct(string buyType, string productId, string productPrice, string productName, string productCount = "1", string appInfo = "", SKProductType skProductType = SKProductType.XYNormal)
		{
			QDebug.Log("BuyProduct----->in buyType=" + buyType + ",productId=" + productId + ",productPrice=" + productPrice + ",productName=" + productName);
			// Clearing the flag means the SDK result for this purchase counts only a delivery that
			// arrives after this call.
			storeMgrProdDelivery = false;//重置标记;

			// "direct" starts an SDK payment and "exchange" sends a server buy request. Any other
			// buyType does nothing beyond the reset above.
			if (buyType == "direct")
			{
				BuyProductDirect(productId, productPrice, productName, productCount, appInfo, skProductType);
				// After the payment starts, the dParam block of appInfo (as built by
				// GetExchangeProductInfoStr) is recorded as exchange data. The count keeps its
				// value only when it is above 1, so "3" stays "3" while "0" becomes "1". Bad JSON
				// or a non-numeric count is caught and logged.
				if (!string.IsNullOrEmpty(appInfo))
				{
					try
					{
						ExchangeProductAppInfo info = UnityEngine.JsonUtility.FromJson<ExchangeProductInfo>(appInfo).dParam;
						if (info != null)
						{
							string id = info.id;
							string priceTemp = info.price;
							string name = info.name;
							string countTemp = int.Parse(info.count) > 1 ? info.count : "1";
							SetExchangeProductData(id, priceTemp, name, countTemp);
						}
					}
					catch (Exception e)
					{
						GameCommon.ColorDebug("kestrel say BuyProduct parse appInfo data error "+e);
					}
				}
			}
			else if (buyType == "exchange")
			{
				ExchangeProduct(productId, productPrice, productName, productCount);
			}
		}

		//-----------请求满足条件直接购买商品--------------
		public void BuyProductDirect(string productId, string productPrice, string productName, string productCount = "1", string appInfo = "", SKProductType skProductType = SKProductType.XYNormal)
		{
			// The SDK call always receives a count of "1" and the hall game id, together with the
			// caller's appInfo and product type.
			LORSANEXManager.Instance.BuyDirectProduct(productId, productPrice, productName, "1", gameId: AppInfoManager.HallId, appInfo: appInfo, skProductType);
		}

		//--测试购买接口 不用用
		public IEnumerator SendBuyProductTest(string url, WWWForm form)
		{
			UnityWebRequest request = UnityWebRequest.Post(url, form);
			yield return request.SendWebRequest();

			if (request.isNetworkError)
			{
				Debug.LogError($"网络错误: {request.error}");
			}
			else
			{
				Debug.Log($"请求成功: {request.downloadHandler.text}");
			}
		}
		
		/// <summary>
		/// The exchange currently being reported. SendSuccessIfCharge clears its productId after
		/// reporting, so each exchange is reported at most once.
		/// </summary>
		private ExchangeProductData _exchangeProductData = new ExchangeProductData();

		public void ExchangeProduct(string productId, string productPrice, string productName, string productCount = "1")
		{
			// The buyability check answers through a callback; when it answers false, nothing is
			// tracked or sent. int.Parse inside the callback throws if productCount is not
			// numeric.
			MonoSingleton<ProductCheckMgr>.Instance.CheckProductCanBuy(productId, productCount, (canBuy) => {
				if (canBuy) {
					GAHelper.Instance.TrackExchangeClick(productId);//GA点击开始兑换商品
					SetExchangeProductData(productId, productPrice, productName, productCount);//设置兑换商品的相关数据
					BaseNetSendPackage netpackage = QMessageTools.GetBaseSendPackage<ItemBuyActionVo>("store", "buy");
					var param = netpackage.@params as ItemBuyActionVo;
					param.prodId = productId;
					param.count = int.Parse(productCount);
					QMsgService.Instance.SendMsg(netpackage);
				}
			});
		}

		public void ExchangeProductWithAppInfo(string productId, string productPrice, string productName, string productCount, string appInfo)
		{
			// Unlike ExchangeProduct, this skips the buyability check and carries appInfo in the
			// request.
			GAHelper.Instance.TrackExchangeClick(productId);//GA点击开始兑换商品
			SetExchangeProductData(productId, productPrice, productName, productCount);//设置兑换商品的相关数据
			BaseNetSendPackage netpackage = QMessageTools.GetBaseSendPackage<ItemBuyActionAppInfoVo>("store", "buy");
			var param = netpackage.@params as ItemBuyActionAppInfoVo;
			param.prodId = productId;
			param.count = int.Parse(productCount);
			param.appInfo = appInfo;
			QMsgService.Instance.SendMsg(netpackage);
		}
		
		private void SetExchangeProductData(string productId, string productPrice, string productName, string productCount = "1")
		{
			// Shared state read by SendSuccessIfCharge when the matching delivery arrives.
			_exchangeProductData.productId = productId;
			_exchangeProductData.price = productPrice;
			_exchangeProductData.productName = productName;
			_exchangeProductData.count = productCount;
		}

		//玩家兑换多少钻石一次性查询所有钻石充值方式
		public void SendReqStoreQueryPayMethod(long allDiamondCount, long ownDiamondCount, bool isFullPay, string exchangeType = "shop", string exchangeInfo = "")
		{
			BaseNetSendPackage netpackage = QMessageTools.GetBaseSendPackage<StoreQuerypaymethodActionVo>("store", "query_pay_method");
			var param = netpackage.@params as StoreQuerypaymethodActionVo;
			// Partial pay asks only for the shortfall. For example, 500 needed with 120 owned
			// sends 380, while full pay sends 500.
			param.diamonds = isFullPay ? allDiamondCount : (allDiamondCount - ownDiamondCount);
			param.exchangeType = exchangeType;
			param.exchangeInfo = exchangeInfo;
			//这里进行发送，
			QMsgService.Instance.SendMsg(netpackage);
		}
		
		public void SendReqStoreQueryPayMethodChip(int chipsCount, string exchangeType = "shop")
		{
			// The reply arrives as store/query_pay_method_chip and goes to
			// QueryPayMethodHandlerChip.
			BaseNetSendPackage netpackage = QMessageTools.GetBaseSendPackage<StoreQuerypaymethodChipActionVo>("store", "query_pay_method_chip");
			var param = netpackage.@params as StoreQuerypaymethodChipActionVo;
			param.chips = chipsCount;
			param.exchangeType = exchangeType;
			//这里进行发送，
			QMsgService.Instance.SendMsg(netpackage);
		}

		public void SendToolsRuleMsg()
		{
			// The reply is handled in DECORATIONMsgRspHandler, which opens the rules window.
			var package = QMessageTools.GetBaseSendPackage<StoreToolsRuleActionVo>("decoration","starBeanRules");
			(package.@params as StoreToolsRuleActionVo).userId = UserData.Instance.userId;
			QMsgService.Instance.SendMsg(package);
		}

		protected void StoreMgrStoreMsgRspHandler(TMsgBody netpackage)
		{
			// Any other store action is ignored here.
			switch (netpackage.ActionName)
			{
				case "query_pay_method":
					QueryPayMethodHandler(netpackage);
					break;
				case "query_pay_method_chip":
					QueryPayMethodHandlerChip(netpackage);
					break;
			}
		}

		protected void DECORATIONMsgRspHandler(TMsgBody netpackage)
		{
			switch (netpackage.ActionName)
			{
				case "starBeanRules":
					// The rules are display-only, so the window opens as soon as a non-null result
					// arrives.
					toolsRuleInfo = (netpackage.registerObj as DecorationToolsRulePackage).result;
					//直接打开界面 因为只看
					if (toolsRuleInfo != null)
					{
						DDZUIMgr.Instance.OpenWindow<UIStoreToolsRule>();
					}
					break;
			}
		}


		// 当使用钻石查询后请求梭哈时获取的筹码兑换
		protected void QueryPayMethodHandlerChip(TMsgBody netpackage)
		{
			// The exchange prompt appears only when a product comes back and the player's diamonds
			// cover its cost. A missing product and too few diamonds both fall back to the same
			// coin-shortage prompt.
			StoreQueryPayMethodData retData = (netpackage.registerObj as StoreQueryPayMethodPackage).result;
			var prod = retData.product;
			// 如果筹码充足直接兑换
			if (prod != null)
			{
				StoreProductItem product = retData.product;
				if (UserData.Instance.diamond >= product.cost.count)
				{
					// Clearing showGXHD suppresses the generic reward popup in
					// ProdDeliveryMsgRspHandler for deliveries that follow.
					showGXHD = false;
					AutoExchangeForStoreCoin2Items(product);
				}
				else
				{
					NotEnoughCoinToBuy();
				}
			}
			else
			{
				//不足时 提供钻石不足时画面
				NotEnoughCoinToBuy();
			}
		}


		private void AutoExchangeForStoreCoin2Items(StoreProductItem product)
		{
			// The text names the pending item and count from CountBuyProductsMgr. Only the confirm
			// callback acts: it marks auto-buy, resets the delivery flag and buys the exchange
			// product with its own buy_type, a count of "1" and no appInfo.
			UINoticeTip.Instance.ShowTwoButtonTip("提 示", $"啊哦，您的金币不够了！\n是否使用【{product.cost.count.ToString()}钻石】兑换【{product.name}】\n兑换成功后将自动为您购买【{MonoSingleton<CountBuyProductsMgr>.Instance.buyProductItem.name}x{MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber}】", "取消", "确定", delegate
			 {
				 //---------just show tip---------
			 },
				delegate
				{
					exchangeCoinAutoBuyProduct = true; //设置自动购买标识
					storeMgrProdDelivery = false; //重置标记;
					BuyProduct(product.buy_type, product.id, product.price, product.name);
				},
				delegate
				{
					//---------just show tip---------
				});
		}

		private void NotEnoughCoinToBuy()
		{
			// Confirming writes "coin" to the DataCenter key the store view uses for its tab
			// state. Cancel and close do nothing.
			UINoticeTip.Instance.ShowTwoButtonTip("提 示", $"啊哦，您的金币不够了！\n兑换金币后将自动为您购买\n【{MonoSingleton<CountBuyProductsMgr>.Instance.buyProductItem.name}x{MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber}】\n现在就去兑换吧！", "取消", "确定", delegate
			{
				//---------just show tip---------
			},
				delegate
				{
					//UIStoreView 切换到购买金币
					DataCenter.setValue("ui.UIStore.STATE.type", "coin");
				},
				delegate
				{
					//---------just show tip---------
				});
		}

		private void NotEnoughDiamondAndToBuy()
		{
			// Same flow as NotEnoughCoinToBuy, but it switches the store to the "diamond" tab.
			UINoticeTip.Instance.ShowTwoButtonTip("提 示", $"啊哦，您的钻石不够了！\n充值钻石后将自动为您购买\n【{MonoSingleton<CountBuyProductsMgr>.Instance.buyProductItem.name}x{MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber}】\n现在就去充钻吧！", "取消", "确定", delegate
			{
				//---------just show tip---------
			},
				delegate
				{
					//UIStoreView 切换到购买钻石
					DataCenter.setValue("ui.UIStore.STATE.type", "diamond");
				},
				delegate
				{
					//---------just show tip---------
				});
		}
		
		protected void QueryPayMethodHandler(TMsgBody netpackage)
		{
			// When a recharge product comes back, it is offered with the server's exchangeInfo.
			// Otherwise the full recharge prompt is used if the store window is open, and a plain
			// tip if it is not.
			StoreQueryPayMethodData retData = (netpackage.registerObj as StoreQueryPayMethodPackage).result;
			if (retData.product != null)
			{
				StoreProductItem product = retData.product;
				AutoExchangeForStore(product,retData.exchangeInfo);
			}
			else
			{
				if (DDZUIMgr.Instance.GetWindowActive<UIStoreView>())
				{
					NotEnoughDiamondAndToBuy();
				}

				else
				{
					UINoticeTip.Instance.ShowOneButtonTip("提 示", "钻石不足, 请充值", "确定", null);
				}
			}
		}
		private void AutoExchangeForStore(StoreProductItem product,string exchangeInfo = "")
		{
			// The whole prompt sits inside this check, so an empty exchangeInfo shows nothing.
			if (!string.IsNullOrEmpty(exchangeInfo))
			{
				var showStr = "";
				// The default shortfall is price_diamond, which is parsed outside the try. If
				// dParam has a price, the shortfall becomes price × CountNumber minus owned
				// diamonds: 200 × 3 − 150 gives 450. A parse failure keeps the default.
				var needBuyDiamond = int.Parse(product.price_diamond);
				if (!string.IsNullOrEmpty(exchangeInfo))
				{
					try
					{
						JsonData data = JsonMapper.ToObject(exchangeInfo);
						if (data.ContainsKey("dParam"))
						{
							string dParamStr = data["dParam"].ToJson();
							if (!string.IsNullOrEmpty(dParamStr))
							{
								needBuyDiamond = int.Parse(JsonMapper.ToObject(dParamStr)["price"].ToString())* MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber - UserData.Instance.diamond;
							}
						}
					}
					catch (Exception e)
					{
						GameCommon.ColorDebug("kestrel say parse data error "+e);
					}
				}

				string diamondStrPay = GameCommon.ConvertLongNum2DisplayStrStore(long.Parse(product.price_diamond));
				// Full-pay users see the whole pack size. Otherwise the text shows the shortfall
				// and the recommended pack; both CountNumber branches build the same string.
				if (UserData.Instance.isFullPay)
				{
					showStr = $"钻石不足，是否充值【<color=#FF0000>{diamondStrPay}</color>】钻石，充值后将自动购买礼包";
				}
				else
				{
					if (MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber > 1)
					{
						string needBuyDiamondStr = GameCommon.ConvertLongNum2DisplayStrStore(needBuyDiamond);
						showStr = $"当前还需要【<color=#FF0000>{needBuyDiamondStr}</color>钻石】，推荐您充值【¥<color=#FF0000>{product.price}</color>】购买【<color=#FF0000>{diamondStrPay}</color>钻石】，补足钻石后将自动购买商品,剩余钻石将储存在您的账户中~";
					}
					else
					{
						string needBuyDiamondStr = GameCommon.ConvertLongNum2DisplayStrStore(needBuyDiamond);
						showStr = $"当前还需要【<color=#FF0000>{needBuyDiamondStr}</color>钻石】，推荐您充值【¥<color=#FF0000>{product.price}</color>】购买【<color=#FF0000>{diamondStrPay}</color>钻石】，补足钻石后将自动购买商品,剩余钻石将储存在您的账户中~";
					}
				}

				// The three callbacks are cancel, confirm and close. Cancel and close both clear
				// the delivery flag, reset the purchase count to 1 and ask views to refresh.
				UINoticeTip.Instance.ShowTwoButtonTip("提 示", showStr, "取消", "确定", delegate
					{
						storeMgrProdDelivery = false;
						MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber = 1;
						EventCenter.Instance.SendEvent(LorsanexEventType.CancleBuyToUpdateView);
					},
					delegate
					{
						storeMgrProdDelivery = false;
						// StartCharge is raised only on login-only channels. The purchase then
						// carries exchangeInfo as appInfo, so BuyProduct records the exchange data
						// for reporting on delivery.
						if (GameCommon.isOnlyLoginChannel())
						{
							EventCenter.Instance.SendEvent(LorsanexEventType.StartCharge);
						}
						BuyProduct(product.buy_type, product.id, product.price, product.name,appInfo: exchangeInfo);
						GAManager.Instance.track("ClickDiamondGoBuy");
						MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber = 1;
					},
					delegate
					{
						storeMgrProdDelivery = false;
						MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber = 1;
						EventCenter.Instance.SendEvent(LorsanexEventType.CancleBuyToUpdateView);
					});
			}
		}
		
		private void SendSuccessIfCharge(ProdDeliveryVo prodDeliveryResult)
		{
			Debug.Log(prodDeliveryResult.buyType+ "------------------------------------------------");
			// Direct purchases are tracked as payments and raise ChargeSucceed. Other buy types
			// are reported as an exchange only if one was recorded. StoreShowRewardAndClose is
			// sent in every case.
			if("direct" == prodDeliveryResult.buyType)
			{
				GAHelper.Instance.TrackPaySuccess(prodDeliveryResult.prodId);
				GAHelper.Instance.NewTrackPaySuccess(prodDeliveryResult.prodId, "", "deliverySuccess",prodDeliveryResult.firstCharge);
				EventCenter.Instance.SendEvent(LorsanexEventType.ChargeSucceed);
			}
			else if (!string.IsNullOrEmpty(_exchangeProductData.productId))
			{
				GAHelper.Instance.GAExchange(_exchangeProductData.productId, _exchangeProductData.price , _exchangeProductData.count, "item:1311");
				_exchangeProductData.productId = "";
			}

			EventCenter.Instance.SendEvent(LorsanexEventType.StoreShowRewardAndClose, prodDeliveryResult.prodId);
		}

		protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
		{
			// The null-conditional yields null for a missing or different payload type, and then
			// the handler does nothing.
			ProdDeliveryVo prodDeliveryResult = (netpackage.registerObj as ProdDeliveryPackage)?.result;
			if (prodDeliveryResult != null)
			{
				// Set before anything else, so an SDK result that arrives later sees that delivery
				// already happened.
				storeMgrProdDelivery = true;

				QDebug.Log("ProdDeliveryMsgRspHandler------> prodDeliveryResult: "+prodDeliveryResult.prodId+ ", orderId: " + prodDeliveryResult.orderId + ", productName: " +  prodDeliveryResult.prodName + ", content: " + prodDeliveryResult.content + ", userId: " + prodDeliveryResult.userId);
				// Stops the pending failure coroutine so ChargeFailed is not raised after a
				// successful delivery.
				if(sendFailCoroutine!=null){
					StopCoroutine(sendFailCoroutine);
				}
				SendSuccessIfCharge(prodDeliveryResult);
				
				// Settlement screens that paid to keep a win or a reward get their own success
				// events.
				if (JDJiesuanMgr.Instance.keepWinPay||TDLZJiesuanMgr.Instance.keepWinPay)
				{
					EventCenter.Instance.SendEvent(ItemType.KeepWinPaySuccess);
				}
				if (Singleton<SpecialJiesuanMgr>.Instance.payForSettlementReward)
				{
					EventCenter.Instance.SendEvent(ItemType.SJSettlePaySuccess);
				}

				EventCenter.Instance.SendEvent(LorsanexEventType.CloseStoreView);//当成功购买时 ，关闭盖礼盒的界面
				EventCenter.Instance.SendEvent(LorsanexEventType.UpdateTongshengka); // 通行卡充值翻倍显示刷新
				EventCenter.Instance.SendEvent(LorsanexEventType.UpdateSupplyBag); // 构建任一补给显示刷新
				//再去更新可能有相关入口的界面
				if (DDZUIMgr.Instance.GetWindowActive<CoinGoStore>())
				{
					// Open feature windows are refreshed from the server because the delivery may
					// have changed their data.
					CoinGoMgr.Instance.SendMsgStore();
					CoinGoMgr.Instance.SendMsgChallengeInfo(true);
				}
				if (DDZUIMgr.Instance.GetWindowActive<UIDailyTreasureHuntView>())
				{
					EventCenter.Instance.SendEvent(LorsanexEventType.UpdateDailyTreasureHuntView);
				}
				if (DDZUIMgr.Instance.GetWindowActive<UICumulativeRechargeView>())
				{
					EventCenter.Instance.SendEvent(LorsanexEventType.UpdateCumulativeRechargeView);
				}
				if(DDZUIMgr.Instance.GetWindowActive<UITurntableGame>())
				{
					// The indirect purchase window is closed before the minigame state is
					// requested again.
					DDZUIMgr.Instance.CloseWindow<UIBuyProductIndirection>();
					TurntableGameMgr.Instance.SendBaseReqNotype();
				}
				if(DDZUIMgr.Instance.GetWindowActive<UIDiceGameView>())
				{
					DDZUIMgr.Instance.CloseWindow<UIBuyProductIndirection>();
					DiceGameMgr.Instance.SendBaseReqNotype();
				}
				if(DDZUIMgr.Instance.GetWindowActive<UIMoreFortuneView>())
				{
					DDZUIMgr.Instance.CloseWindow<UIBuyProductIndirection>();
					UIMoreFortuneMgr.Instance.SendRequestMoreFortuneInfo();
				}
				
				if(DDZUIMgr.Instance.GetWindowActive<UILuckyIceFishView>())
				{
					LuckyIceFishMgr.Instance.SendBaseReqInfo();
				}
				
				// For these three views the items are passed on as an event and the handler
				// returns early. The reward popup, the in-table notification and the village
				// refresh below are skipped.
				if (DDZUIMgr.Instance.GetWindowActive<UIMastersTournamentView>() || DDZUIMgr.Instance.GetWindowActive<UIDragonPalaceView>()
				                                                                  || DDZUIMgr.Instance.GetWindowActive<UIYueKaView>()) {
					EventCenter.Instance.SendEvent(LorsanexEventType.CommonNotifyItemsRewards, prodDeliveryResult.items);
					return;
				}
				//不需要弹跳转然后弹奖励，直接统一发奖
				else if(prodDeliveryResult.items!=null && prodDeliveryResult.items.Count > 0 && showGXHD)
				{
					List<RewardItem> items = new List<RewardItem>();
					items.Clear();
					List<RewardItem> itemsExtend = new List<RewardItem>();
					itemsExtend.Clear();
					List<CommonReward> reward = prodDeliveryResult.items;
					// If any reward has privilegeLevel ≥ 0 and privilegeMulti > 1, every item is
					// built with the privilege fields and the extended popup is used.
					var isRewardContainsPrivilegeMulti = false;
					for (var i = 0; i < reward.Count; i++)
					{
						if (reward[i].privilegeLevel >= 0 && reward[i].privilegeMulti > 1)
						{
							isRewardContainsPrivilegeMulti = true;
							break;
						}
					}
					RewardItem itemRi;
					for (var i=0; i<reward.Count; i++)
					{
						if (isRewardContainsPrivilegeMulti)
						{
							// pic_yuan is preferred as the image whenever it is non-empty. The
							// same rule applies to tomorrow's items.
							if (string.IsNullOrEmpty(reward[i].pic_yuan))
							{
								itemRi = new RewardItem(reward[i].itemId,reward[i].pic,reward[i].desc,reward[i].count,reward[i].privilegeLevel,reward[i].privilegeMulti);
							}
							else
							{
								itemRi = new RewardItem(reward[i].itemId,reward[i].pic_yuan,reward[i].desc,reward[i].count,reward[i].privilegeLevel,reward[i].privilegeMulti);
							}
						}
						else
						{
							if (string.IsNullOrEmpty(reward[i].pic_yuan))
							{
								itemRi = new RewardItem(reward[i].itemId,reward[i].pic,reward[i].desc,reward[i].count);
							}
							else
							{
								itemRi = new RewardItem(reward[i].itemId,reward[i].pic_yuan,reward[i].desc,reward[i].count);
							}
						}
						items.Add(itemRi);
					}

					// Tomorrow's items always use the plain constructor and go into itemsExtend,
					// which every popup variant below receives.
					if (prodDeliveryResult.tomorrowItems != null && prodDeliveryResult.tomorrowItems.Count > 0)
					{
						List<CommonReward> tomorrowItems= prodDeliveryResult.tomorrowItems;
						for (var i=0; i<tomorrowItems.Count; i++)
						{
							if (string.IsNullOrEmpty(tomorrowItems[i].pic_yuan))
							{
								itemRi = new RewardItem(tomorrowItems[i].itemId,tomorrowItems[i].pic,tomorrowItems[i].desc,tomorrowItems[i].count);
							}
							else
							{
								itemRi = new RewardItem(tomorrowItems[i].itemId,tomorrowItems[i].pic_yuan,tomorrowItems[i].desc,tomorrowItems[i].count);
							}
							itemsExtend.Add(itemRi);
						}
					}
					// The popup is chosen in this order: any privilege multiplier, then a product
					// id equal to the LingZuanGou main product, then the normal popup.
					if (isRewardContainsPrivilegeMulti)
					{
						UIRewardPopupsMgr.Instance.OpenWindowRewardExtend(items,itemsExtend);
					}
					else if (!string.IsNullOrEmpty(prodDeliveryResult.prodId) && Singleton<LingZuanGouMgr>.Instance.MainData != null
					                                                          && !string.IsNullOrEmpty(Singleton<LingZuanGouMgr>.Instance.MainData.productId)
					                                                          && prodDeliveryResult.prodId.Equals(Singleton<LingZuanGouMgr>.Instance.MainData.productId))
					{
						// The zero-diamond windows are closed before their dedicated popup opens.
						// The purchase is then tracked with that product's price.
						DDZUIMgr.Instance.CloseWindow<UILingZuanGouView>();
						DDZUIMgr.Instance.CloseWindow<DDZ_UI_0zuangou>();
						UIRewardPopupsMgr.Instance.OpenWindow0ZuanGou(items,null,"确定",null,"",itemsExtend);
						string[] customData =
						{
							"card1",
							Singleton<LingZuanGouMgr>.Instance.MainData.price.ToString()
						};
						GAManager.Instance.track(GAManager.EventType.game ,"lingzuan_pay", customData);
					} 
					else
					{
						UIRewardPopupsMgr.Instance.OpenWindowNormal(items, null, "确定", null, "", itemsExtend);
					}
				}
				
				//如果在游戏中
				if (TableManager.Instance.IsInTableGame())
				{
					// Table-game code receives the full delivery result so it can update in-game
					// state.
					EventCenter.Instance.SendEvent(ItemType.RetItemDelivery, prodDeliveryResult);
				}

				QDebug.Log("StoreMgr.ProdDeliveryMsgRspHandler------>storeMgrProdDelivery="+storeMgrProdDelivery);
				if (DDZUIMgr.Instance.GetWindowActive<VillageLuckyShare>())
				{
					// Refreshes the lucky-bag list for the currently selected village.
					Singleton<VillageOfAnchorMgr>.Instance.SendLuckyBagList(0, Singleton<VillageOfAnchorMgr>.Instance.currSelectVillageId);
				}
			}
		}
		protected void StoreMgrSdkPayResultHandler(string param)
		{
			//本地通过一个线程去不断的轮询 ，从服务器的发货情况，直到发货成功为止；（暂时没给没有 进行实现）
			string[] strP = param.Split('#');
			// The payload must contain '#' and a numeric code; otherwise strP[1] or int.Parse
			// throws.
			int errCode = int.Parse(strP[0]);
			QDebug.Log("StoreSdkPayResultHandler------>in! code=" + errCode + " result1=" + strP[1]);
			QDebug.Log("StoreSdkPayResultHandler------>storeMgrProdDelivery="+storeMgrProdDelivery);
			// On SDK success, a delivery that already arrived gives an immediate ChargeSucceed and
			// the flag is cleared. Otherwise a coroutine raises ChargeFailed after three seconds
			// unless a delivery stops it first.
			if (errCode == 0)
			{
				//发货及时通知给玩家
				//SDK里成功，服务器发货也通知了，这时赶紧去处理,(1.发货成功，2.充值成功并没有发货，这时要延时5秒后判断下)
				if (storeMgrProdDelivery)
				{
					storeMgrProdDelivery = false;
					EventCenter.Instance.SendEvent(LorsanexEventType.ChargeSucceed);
				}
				else
				{
					//如果一段时间后发货没有通知，则 给出一个提示
					sendFailCoroutine = StartCoroutine(SendFailInMinutes());
				}
				// Success tracking runs whether or not the delivery has arrived yet.
				GAHelper.Instance.TrackPaySuccess();
				GAHelper.Instance.NewTrackPaySuccess("","", "success",0);
			}	
			else
			{
				// Any non-zero code is a failure: listeners are told, the failure tip logic runs
				// and the failure is tracked.
				EventCenter.Instance.SendEvent(LorsanexEventType.ChargeFailed);
				ShowPayFailedTip(param);
				GAHelper.Instance.TrackPayFailure();
				GAHelper.Instance.NewTrackPayFail("","");
			}
		}
		
		//返回支付失败存本地的时间的 天key
		private string GetPayFailedSaveKey()
		{
			DateTime date = DateTime.Now;
			// One key per local calendar day, shaped "PayFailedDisplayCount_Y_M_D" without zero
			// padding, so the daily count restarts each day.
			return $"PayFailedDisplayCount_{date.Year}_{date.Month}_{date.Day}";
		}
		

		//显示支付失败的弹窗
		public void ShowPayFailedTip(string param)
		{
			string[] strP = param.Split('#');
			int errCode = int.Parse(strP[0]);

			// Code -1 whose message does not contain the cancel text counts against the daily
			// limit. The count is saved before the tip shows; with a limit of 2, the third such
			// failure that day shows nothing.
			if (errCode == -1 && !(strP[1].Contains("取消")))
			{
				//安卓的支付失败弹窗
				var showString = payFailedTipContentAndroid;
				int todayDisplayCount = PlayerPrefs.GetInt(GetPayFailedSaveKey(), 0);
				if (todayDisplayCount < payFailedTipCount)
				{
					PlayerPrefs.SetInt(GetPayFailedSaveKey(), todayDisplayCount +1);
					UINoticeTip.Instance.ShowTwoButtonTip("提 示",showString,"取消", "联系客服", 
					delegate
					{
						GameCommon.ColorDebug("点击取消");
					}, delegate
					{
						// One channel name gets a text tip instead of the in-app help screen.
						if(AppInfoManager.Instance.GetChannelName()=="XIAOMI"){
							GameCommon.ShowTips("请在小米游戏中心联系客服~");
						}
						else
						{
							LORSANEXManager.Instance.ShowAiHelp(); //智能客服
						}
					},
					delegate
					{
						GameCommon.ColorDebug("点击关闭按钮");
					});
				}
			}
			else if (errCode == 22041 || errCode == 24430 || errCode == 24440)
			{
				// For these three codes the server message itself is shown. Any other code shows
				// no tip.
				UINoticeTip.Instance.ShowOneButtonTip("提 示", strP[1], "确定", null);
			}
		}

		private IEnumerator SendFailInMinutes()
		{
			// This delay is the window a delivery has to stop this coroutine before ChargeFailed
			// is raised.
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(3);
			EventCenter.Instance.SendEvent(LorsanexEventType.ChargeFailed);
		}

                //更新寻宝界面记录
         public void SetUpdateXunbaoDataOver(bool over)
        {
            // Called from outside when the treasure-hunt data finishes loading, so store views
            // re-check their data-ready flags.
            updateXunbaoInfoDataOver = over;
		    EventCenter.Instance.SendEvent(LorsanexEventType.UpdateStoreDataStatus);
        }
        //更新兑换界面记录
        public void SetUpdateExchangeDataOver(bool over)
        {
            // Same pattern for the exchange page data.
            updateExchangeInfoDataOver = over;
		    EventCenter.Instance.SendEvent(LorsanexEventType.UpdateStoreDataStatus);
        }

        //在游戏外打点的兑换统计参数字符串
        //----------AppInfo特殊处理：背包道具伪购买参数限制在256长度考虑----------------
        public string GetExchangeProductInfoStr(string buyType, string productId, string displayName, string price,
		 string pic = "", string appInfo = "", string count = "1",string scene = "")
		{
			// Produces {"dParam":{"id","price","appInfo","count","scene"}}. BuyProduct and
			// AutoExchangeForStore read this dParam block back.
			JsonData dParamData = new JsonData() {["dParam"] = new JsonData()}; 
			dParamData["dParam"]["id"] = productId;
			dParamData["dParam"]["price"] = price;
			dParamData["dParam"]["appInfo"] = appInfo;
			dParamData["dParam"]["count"] = count;
			dParamData["dParam"]["scene"] = scene;
			string realProductStr = dParamData.ToJson();
			// A result of 256 characters or more is logged as an error but still returned
			// unchanged.
			if (realProductStr.Length >= 256)
			{
				QDebug.LogError("严重警告，数据长度超了256，华为渠道存在问题 realProductStr:"+realProductStr);
			}
			else
			{
				GameCommon.ColorDebug("kestrel say realProductStr.Length:"+realProductStr.Length + "  realProductStr:"+realProductStr);    
			}
			return realProductStr;
		}
		
		//请求 无限俱乐部账户信息
		public void SendIOSSubscribeInfo()
		{
			// The reply arrives on the "dizhu" route under "ios_sub_info".
			BaseNetSendPackage netpackage = QMessageTools.GetBaseSendPackage("dizhu", "ios_sub_info");
			QMsgService.Instance.SendMsg(netpackage);
		}
		
		//请求 无限俱乐部 月卡领取
		public void SendIOSSubscribeRewards()
		{
			// The reply arrives on the "dizhu" route under "sub_get_daily_rewards".
			BaseNetSendPackage netpackage = QMessageTools.GetBaseSendPackage("dizhu","sub_get_daily_rewards");
			QMsgService.Instance.SendMsg(netpackage);
		}

		/// <summary>
		/// Gates the generic reward popup in ProdDeliveryMsgRspHandler. QueryPayMethodHandlerChip
		/// sets it to false.
		/// </summary>
		private bool showGXHD = true;
		public int decoration_selectProduct = 1;
		public List<List<DecorationShowItem>> decoration_showInfo = new List<List<DecorationShowItem>>();
		public List<ExchangeItemVo> decoration_exchangeInfo = new List<ExchangeItemVo>();
	}
}
