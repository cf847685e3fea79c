/*
 * Shows the not-enough-coins purchase popup. initView looks up its child nodes and wires the close
 * and give-up buttons. Every enable rebinds the buy button, replays the pop-in scale tween and
 * writes the price line from PochanMgr's current product. Buying goes through
 * LORSANEXManager.BuyDirectProduct, and completion rests on two separate signals: a delivery
 * message that sets prodDelivery, and pay-result event 1303, whose handler acts only once both
 * have arrived. On success it sends a rematch event for each game mode still at its table, then
 * closes itself, with analytics calls marking the show, the click and the success.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ;

namespace DDZ.UI
{
	public class UIJinbiBuzuView : UIBaseView
	{
		GameObject mask;
		//界面类型 1.金币不足界面
		GameObject jnbiBuzuWindow;
		GameObject coinNode;//金币区域
		GameObject specialNode;//售价区域
		GameObject addNode;//增加区域(加号)
		Button btnClose;//关闭按钮
		Button btnBuy;	//购买按钮
		Button btnGiveUp;//放弃
		Text price;//价格
		Text rewardCount;//获奖数目
		/// <summary>
		/// Set by either delivery message and cleared on every enable. The pay-result handler
		/// treats a purchase as done only when this is already true, so the delivery message has to
		/// arrive before the pay result.
		/// </summary>
		bool prodDelivery;

		Text _coinDes;
		Text _coinNum;
		Text _coinUnit;

		//底部价格区域
		Text _priceText;

		//数据左侧区域
		//普通价格
		Text _getCoin;
		//多送
		Text _specialCoin;
		Text _specialLevel;

		//是否是特权礼包
		bool _isPrivilege = false;
		public override void initView()
		{
			jnbiBuzuWindow = transform.Find("ContentRoot/jinbibuzu").gameObject;
			mask = transform.Find("BgRoot/mask").gameObject;
			coinNode = jnbiBuzuWindow.transform.Find("bg_shadow/bg").gameObject;
			_coinNum = coinNode.transform.Find("totalCount").GetComponent<Text>();
			_coinUnit = coinNode.transform.Find("unitNode/unit").GetComponent<Text>();
			specialNode = coinNode.transform.Find("leftShow/duosong").gameObject;
			addNode = coinNode.transform.Find("leftShow/add").gameObject;
			_getCoin = coinNode.transform.Find("leftShow/fanbei/count").GetComponent<Text>();
			_specialCoin = coinNode.transform.Find("leftShow/duosong/count").GetComponent<Text>();
			_specialLevel = coinNode.transform.Find("leftShow/duosong/special").GetComponent<Text>();
			
			btnClose = jnbiBuzuWindow.transform.Find("UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
			btnClose.onClick.AddListener(()=>{
				SoundMgr.Instance.PlayVoice("btn_click_negative");
				// When partitionChip is positive and showBuyuIcon is set, the quick-start popup is
				// skipped; in every other case it is shown before the window closes.
				if (Singleton<PochanMgr>.Instance.partitionChip > 0 && MonoSingleton<LobbyMgr>.Instance.showBuyuIcon) {
					
				}else{
					MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
				}
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJinbiBuzuView>();
			});
			btnGiveUp = jnbiBuzuWindow.transform.Find("btn_giveup").GetComponent<Button>();
			btnGiveUp.onClick.AddListener(()=>{
				SoundMgr.Instance.PlayVoice("btn_click_positive");
				// Same rule as the close button; only the click sound differs.
				if (Singleton<PochanMgr>.Instance.partitionChip > 0 && MonoSingleton<LobbyMgr>.Instance.showBuyuIcon) {
					
				}else{
					MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
				}
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJinbiBuzuView>();
			});
			btnBuy = jnbiBuzuWindow.transform.Find("btn_buy").GetComponent<Button>();
			_priceText = jnbiBuzuWindow.transform.Find("UIWindowMiddleBg/price_bg/price").GetComponent<Text>();

			// The extra-coin and plus nodes appear only for a privilege gift. With _isPrivilege
			// false, as initialised, only the plain coin amount is shown.
			specialNode.SetActive(_isPrivilege);
			addNode.SetActive(_isPrivilege);
			//假数据
			_coinNum.text = "9999";
			_coinUnit.text = "万";
			// This text is replaced by RefreshPrice each time UpdateUIJinbiBuzuView runs.
			_priceText.text = "100元。。。";
			_getCoin.text = "5000万";
			if(_isPrivilege){//特权
				_specialCoin.text = "4999万";
				_specialLevel.text = "特权8";
			}
			MonoSingleton<GAHelper>.Instance.TrackPayShow("lackgb");
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			// Each showing resets the delivery flag and the buy handler and replays the entrance
			// tween.
			UpdateUIJinbiBuzuView ();
		}

		protected override void OnDisable()
		{
			ClearView();
			base.OnDisable();
		}

		public override void OnAddListener()
		{
			// Both delivery message names feed one handler. OnRemoveListener undoes exactly these
			// three registrations, so the two methods must be kept in step.
			EventCenter.Instance.Register(1303, JinbiBuzuSdkPayResultHandler);
			QMsgService.Instance.RegisterMsg("prod_delivery", JinbiBuzuProdDeliveryMsgRspHandler);
			QMsgService.Instance.RegisterMsg("prod_delivery5", JinbiBuzuProdDeliveryMsgRspHandler);
		}
		public override void OnRemoveListener()
		{
			EventCenter.Instance.Unregister(1303, JinbiBuzuSdkPayResultHandler);
			QMsgService.Instance.UnregisterMsg("prod_delivery", JinbiBuzuProdDeliveryMsgRspHandler);
			QMsgService.Instance.UnregisterMsg("prod_delivery5", JinbiBuzuProdDeliveryMsgRspHandler);
		}

		public void ClearView()
		{
		}

		public void UpdateUIJinbiBuzuView()
		{
			// Clears any delivery flag left from an earlier showing, so an old message cannot pass
			// the success check.
			prodDelivery = false;
			// Removing first keeps exactly one buy handler, even though this runs on every enable.
			btnBuy.onClick.RemoveAllListeners();
			btnBuy.onClick.AddListener(()=>{
				SoundMgr.Instance.PlayVoice("btn_click_positive");
				QDebug.Log("btnBuy.onclick---->JinbiBuzu!");
				// Product id, price and name are read from PochanMgr at click time, not when the
				// window opened.
				EvmeTia.LORSANEXManager.Instance.BuyDirectProduct(Singleton<PochanMgr>.Instance.productId,
					Singleton<PochanMgr>.Instance.productPrice,
					Singleton<PochanMgr>.Instance.productName, "1",
					EvmeTia.AppInfoManager.HallId, "", SKProductType.XYNormal);
				MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("no_coins", Singleton<PochanMgr>.Instance.productId, Singleton<PochanMgr>.Instance.productPrice, null);
			});
			//动效
			MonoSingleton<GAHelper>.Instance.GAGiftShow("no_coins", Singleton<PochanMgr>.Instance.productId, Singleton<PochanMgr>.Instance.productPrice, null);
			// Starts at zero scale, grows to 1.05 in 0.24s with OutCubic, then settles back to 1
			// in 0.2s, giving a slight overshoot.
			jnbiBuzuWindow.transform.localScale=new Vector3(0, 0, 0);
			DG.Tweening.ShortcutExtensions.DOScale(jnbiBuzuWindow.transform, Vector3.one*1.05f, 0.24f).SetEase(Ease.OutCubic).onComplete=()=>{
				DG.Tweening.ShortcutExtensions.DOScale(jnbiBuzuWindow.transform, Vector3.one, 0.2f);
			};
			RefreshPrice();
		}

		private void RefreshPrice()
		{
			// For productPrice 6 the line reads "6元=" followed by coinNum as formatted by
			// ConvertLongNum2DisplayStrStore.
			_priceText.text = string.Format("{0}元={1}",Singleton<PochanMgr>.Instance.productPrice,GameCommon.ConvertLongNum2DisplayStrStore(Singleton<PochanMgr>.Instance.coinNum));
		}

		protected void JinbiBuzuProdDeliveryMsgRspHandler (TMsgBody netpackage)
		{
			prodDelivery = true;
		}

		protected void JinbiBuzuSdkPayResultHandler(string param)
		{
			// param is '#'-separated. The first part must be an integer status code and a second
			// part must exist, or Int32.Parse or the [1] index throws before anything else runs.
			string[] array_param = param.Split ('#');
			int iStateCode = Int32.Parse (array_param [0]);
			QDebug.Log ("JinbiBuzuSdkPayResultHandler------>in! code=" + iStateCode.ToString () + " result1=" + array_param [1]);
			// Status 0 alone is not enough: prodDelivery must already be set by a delivery
			// message, otherwise the event is ignored and the window stays open.
			if (iStateCode == 0 && prodDelivery) {
				// Each mode is checked on its own: if the player is still at that mode's table
				// (innerTable 1) and its result window is not open, its rematch event is sent.
				// Several events can go out in one call, and the last three checks all send 60101.
				if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanJD> () && MonoSingleton<JingdianManager>.Instance.innerTable == 1) {
					EventCenter.Instance.SendEvent (20101);  // 经典场再次匹配
				}
				if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanTDLZ> () && MonoSingleton<TiandilaiziManager>.Instance.innerTable == 1) {
					EventCenter.Instance.SendEvent (20201);  // 天地癞子再次匹配
				}
				if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanErDou> () && MonoSingleton<ErDouManager> .Instance.innerTable == 1) {
					EventCenter.Instance.SendEvent (20401);  // 二斗再次匹配
				}
				if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanNormal4> () && MonoSingleton<Normal4Manager>.Instance.innerTable == 1) {
					EventCenter.Instance.SendEvent (30030);  // huanle45再次匹配
				}
				if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanBigbang> () && MonoSingleton<DDZBigBangManager>.Instance.innerTable == 1) {
					EventCenter.Instance.SendEvent (60101);  // 大师再次匹配
				}
				if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanGuanEgg> () && MonoSingleton<DDZGuanEggManager>.Instance.innerTable == 1) {
					EventCenter.Instance.SendEvent (60101);  // 囤蛋场再次匹配
				}
				if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanSuperGuanEgg> () && MonoSingleton<DDZSuperGuanEggManager>.Instance.innerTable == 1) {
					EventCenter.Instance.SendEvent (60101);  // 超级囤蛋场再次匹配
				}
				// 购买成功又继续匹配， 关闭该界面
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJinbiBuzuView>();
				MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("no_coins", Singleton<PochanMgr>.Instance.productId, Singleton<PochanMgr>.Instance.productPrice, null);
			}
		}
	}
}
