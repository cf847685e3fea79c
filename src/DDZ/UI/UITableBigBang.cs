using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using QFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Spine.Unity;
using System;

namespace DDZ.UI{
	public class UITableBigBang : UITableBaseView{
		// 通用
		private const string CARD_PREFAB = "UI/Prefabs/Common/BigBangCard/BigBangCardPrefab.prefab";
		private const string CARD_PREFAB_M = "UI/Prefabs/Common/BigBangCard/BigBangCardOutPrefab.prefab";
		private const string DISCARD_DETAIL_PREFAB = "UI/Prefabs/View/bigBang/UIBigBangDiscard.prefab"; //弃牌详情
		private const string SELECT_EXCHANGE_DISCARD_PREFAB = "UI/Prefabs/View/bigBang/swapPrefab.prefab";//换牌和弃牌界面

		private GameObject _cardPrefab;
		private GameObject _cardPrefab_M;
		private GameObject _discardDetailPrefab;
		private GameObject _exchangeDiscardPrefab;


		public List<int> basecardShow = new List<int>();

		private Button btnMaskBg;

		//通用特效
		private int playingEffectCount{
			get => _playingEffectCount;
			set{
				_playingEffectCount = value;
				if(_effectCamera){
					//高配置机器使用后处理特效
					if(MonoSingleton<UISettingMgr>.Instance.Quality < 2){
						_effectCamera.enabled = _playingEffectCount != 0;
					} else{
						_effectCamera.enabled = false;
					}
				}
			}
		}

		private GameObject _effectCameraObj;
		private Camera _effectCamera;
		private Animator blurAnimator;
		private int _playingEffectCount;


		private Transform effectPoolTrans;
		private Transform myCardsTran;
		private Transform myCardsFireTran;
		private Transform myBombSelectFrameTran;
		private Transform mySelectFrameTran;

		private List<int> mycards;
		private Dictionary<int, List<int>> mycardZhaDict;
		private List<DDZBigBangCardEndgameClickable> mycardslist = new List<DDZBigBangCardEndgameClickable>();
		private List<List<int>> tipCard = new List<List<int>>();
		private int tipIndex = 0;

		private DDZBigBangTopComment topCom;
		private DDZBigBangTipComment tipCom;
		private DDZBigBangBottomComment bottomCom;
		private DDZBigBangMyPlayerComment myoperaCom;
		private DDZBigBangRightPlayerComment rightoperaCom;
		private DDZBigBangLeftPlayerComment leftoperaCom;
		private DDZBigBangOppositePlayerComment oppositeoperaCom;
		private DDZBigBangHeadPlayerInfo leftPlayerHead;
		private DDZBigBangHeadPlayerInfo rightPlayerHead;
		private DDZBigBangHeadPlayerInfo myPlayerHead;
		private DDZBigBangHeadPlayerInfo oppositePlayerHead;
		private UIMagicFaceCom magicFaceCom;
		public UIDizhuMaoFly dizhuMaoFlyCom;
		private DDZBigBangLandlordCard dizhuCardFlyCom;

		//换牌和弃牌
		private DDZBigBangSwapComment swapCardsComment;
		private Transform swapCardsNode;


		private bool isinitfinsh;

		private bool canNext;

		private bool tuoguan;
		/// <summary>
		/// 多选弹窗
		/// </summary>
		private SelectDiverseOutCard selectDiverseOutCard;
		private List<CardGroup> _selectableAllCardGroup;
        #region 防止打得太慢默认时间
        private DateTime TempSetOpTime; //计算理牌时间的临时data
        private int nextTime = 0;   // 此次过先牌后要计算的出牌时间
		#endregion

		private DDZBigBangTableFxCtrl _jdTableFxCtrl;

		private Vector2 wideSpace = new Vector2(166, 214);
		private Vector2 narrowSpace = new Vector2(158, 214);

		bool lockCards = false;

		private bool _usedBaseCardItem = false;

		private TableGuide tableGuide;
		private TableBFGetReward tableBFGetReward;

		private bool isShowAnCardSign = false;

		private int perBombValue = -1;
		
		private Transform targetTaskNode;

		#region  通用特效
		public void AddPlayingEffectCount(int count){
			playingEffectCount += count;
		}

		public void PreLoadOneEffect(string path){
			if(bbEffectDict.ContainsKey(path)){
				return;
			}

			ResourceMgr.Instance.LoadEff<GameObject>(path, (go) => {
				if(go == null || effectPoolTrans == null || bbEffectDict.ContainsKey(path)){
					return;
				}

				var effEntity = GameObject.Instantiate(go, effectPoolTrans);
				if(effEntity == null){
					return;
				}

				effEntity.SetActiveEx(false);

				Set3DeffectLayer(effEntity.transform);

				bbEffectDict?.Add(path, effEntity);
			});
		}

		private static Dictionary<string, GameObject> bbEffectDict;

		public IEnumerator PreLoadAllEffect(){
			if(bbEffectDict == null){
				bbEffectDict = new Dictionary<string, GameObject>();
			}

			if(bbEffectDict.Count > 0){
				yield break;
			}

			effectPoolTrans = transform.Find("EffectPool");
			effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";

			PreLoadOneEffect("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab");
			yield return null;
			PreLoadOneEffect("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab");
			yield return null;
			PreLoadOneEffect("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab");
			yield return null;
			PreLoadOneEffect("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab");
			yield return null;
			PreLoadOneEffect("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab");
			yield return null;
		}
		/// <summary>
		/// 递归设置特效层级
		/// </summary>
		int LayerUI;
		public void Set3DeffectLayer(Transform parent){
			Transform[] tList = parent.GetComponentsInChildren<Transform>(true);

			int sortingOrderMin = 10000;
			for(int i = 0; i < tList.Length; i++){
				var pt = tList[i].GetComponent<ParticleSystem>();
				if(pt != null){
					var r = pt.GetComponent<Renderer>();
					if(!r.enabled){
						continue;
					}

					int order = r.sortingOrder;
					if(order < sortingOrderMin){
						sortingOrderMin = order;
						continue;
					}
				}


				var canvas = tList[i].GetComponent<Canvas>();
				if(canvas != null && canvas.enabled){
					int order = canvas.sortingOrder;
					if(order < sortingOrderMin){
						sortingOrderMin = order;
						continue;
					}
				}

				var meshRender = tList[i].GetComponent<MeshRenderer>();
				if(meshRender != null && meshRender.enabled){
					var order = meshRender.sortingOrder;
					if(order < sortingOrderMin){
						sortingOrderMin = order;
						continue;
					}
				}

				var skinRender = tList[i].GetComponent<SkinnedMeshRenderer>();
				if(skinRender != null){
					int order = skinRender.sortingOrder;
					if(order < sortingOrderMin){
						sortingOrderMin = order;
						continue;
					}
				}

				tList[i].gameObject.layer = LayerUI;
			}

			for(int i = 0; i < tList.Length; i++){
				var pt = tList[i].GetComponent<ParticleSystem>();
				if(pt != null){
					var r = pt.GetComponent<Renderer>();
					if(r.enabled){
						var order = r.sortingOrder;
						r.sortingOrder = order - sortingOrderMin;
						continue;
					}
				}


				var canvas = tList[i].GetComponent<Canvas>();
				if(canvas != null && canvas.enabled){
					var order = canvas.sortingOrder;
					canvas.sortingOrder = order - sortingOrderMin;
				} else{
					var meshRender = tList[i].GetComponent<MeshRenderer>();
					if(meshRender != null && meshRender.enabled){
						var order = meshRender.sortingOrder;
						meshRender.sortingOrder = order - sortingOrderMin;
					} else{
						var skinRender = tList[i].GetComponent<SkinnedMeshRenderer>();
						if(skinRender != null && skinRender.enabled){
							var order = skinRender.sortingOrder;
							skinRender.sortingOrder = order - sortingOrderMin;
						}
					}
				}
			}

			for(int i = 0; i < tList.Length; i++){
				var r = tList[i].GetComponent<Renderer>();
				if(r != null && r.enabled){
					r.sortingOrder += 10;
					continue;
				}

				var canvas = tList[i].GetComponent<Canvas>();
				if(canvas != null && canvas.enabled){
					canvas.sortingOrder += 10;
					continue;
				}
			}
		}

		public IEnumerator LoadEffectFromPool(string name, float time = 3.0f, Transform parentTrans = null, float delay = 0.0f, Vector3 localPosition = default(Vector3), bool isLast = false, bool isfanzhuan = false, int cardNum = 0){
			if(bbEffectDict.ContainsKey(name)){
				var obj = bbEffectDict[name];
				if(obj.activeSelf){
					obj.SetActive(false);
					yield break;
				}

				if(name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab")){
					time = 2.7f;
				} else if(name.Contains("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab")){
					time = 2.5f;
				} else if(name.Contains("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab")){
					time = 2.4f;
				} else if(name.Contains("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab")){
					time = 3.0f;
				} else if(name.Equals("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab")){
					time = 2.8f;
				}

				var tran = obj.transform;

				if(parentTrans != null){
					tran.SetParent(parentTrans);
					tran.localPosition = localPosition;
					tran.SetParent(this.effectPoolTrans);
				}

				if(isLast){
					tran.SetAsLastSibling();
				}

				yield return new WaitForSeconds(delay);

				playingEffectCount++;

				if(name == "ZhadanEff/BombBlast.prefab"){
					var anim = obj.GetComponent<Animation>();
					if(cardNum == 0){
						anim.clip = anim.GetClip("zhadanBlast1");
					} else{
						anim.clip = anim.GetClip("zhadanBlast");
					}
				}

				if(isfanzhuan){
					tran.localScale = new Vector3(-1, 1, 1);
				} else {
					tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z);
				}

				obj.SetActive(true);

				var ske = obj.GetComponent<SkeletonGraphic>();
				if(ske != null){
					ske.AnimationState.SetAnimation(0, ske.SkeletonData.Animations.Items[0], false);
				} else{
					var skeRenderer = obj.GetComponent<SkeletonAnimation>();
					if(skeRenderer != null){
						obj.transform.localPosition = Vector3.zero;
						var anims = skeRenderer.skeleton.Data.Animations;
						if(anims.Count == 1){
							var animName = "";
							foreach(var anim in anims){
								animName = anim.Name;
							}

							skeRenderer.AnimationState.SetAnimation(0, animName, false);
						} else{
							var aniType = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
							if(name.Equals("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab")){
								if(GameCommon.IsPadScreen()){
									skeRenderer.transform.localScale = new Vector3(0.56f, 0.56f, 1);
								} else{
									skeRenderer.transform.localScale = Vector3.one;
								}
							}

							foreach(var anim in anims){
								var itemType = "";
								if(anim.Name.Contains("pad")){
									itemType = "pad_ani";
								} else{
									itemType = "normal_ani";
								}

								if(itemType.Equals(aniType)){
									skeRenderer.AnimationState.SetAnimation(0, anim.Name, false);
									break;
								}
							}
						}
					}
				}

				yield return new WaitForSeconds(time);

				playingEffectCount--;
				obj.SetActive(false);
			} else{
				Debug.LogError("no effect!");
			}
		}
		#endregion
		private void RefrashBuyCoin(){
			int seatId = MonoSingleton<DDZBigBangManager>.Instance.tableBuyCoinInfo.paySeatIndex + 1;

			if(seatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
				leftPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZBigBangManager>.Instance.tableBuyCoinInfo.finalChip);
			} else if(seatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
				rightPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZBigBangManager>.Instance.tableBuyCoinInfo.finalChip);
			} else if(seatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
				myPlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZBigBangManager>.Instance.tableBuyCoinInfo.finalChip, true);
			} else if(seatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
				oppositePlayerHead.UpdatePlayerNormalGold(MonoSingleton<DDZBigBangManager>.Instance.tableBuyCoinInfo.finalChip);
			}
		}

		public override void OnAddListener(){
			base.OnAddListener();

			EventCenter.Instance.Register(GameEvent.TABLE_TEST_INFO, testtest);
			EventCenter.Instance.Register(GameEvent.SHOW_SELECT_CARDS_TYPE_ANI, showSelectCardsTypeAni);
			EventCenter.Instance.Register(GameEvent.TABLE_Settlement_PLAY, StartSupei);
			EventCenter.Instance.Register(GameEvent.Reconnect2Lobby, Reconnect2Lobby_Handler);
			EventCenter.Instance.Register(GameEvent.FAKETABLE_RETURN, ReturnFakeTable);
			EventCenter.Instance.Register(GameEvent.CHANGE_BASECARDHIDESHOW, ChangeBaseHideCardShow);
			EventCenter.Instance.Register(GameEvent.USE_COIN_SUCCESS, UpdateMyChipInfo);
			EventCenter.Instance.Register(GameEvent.TABLE_SELECT_CARDS, SelectedPlayCard);
			//请求补牌队列框
			EventCenter.Instance.Register(GameEvent.GUIDE_CLICK_CANTAFFORD, GuideCantAfford);
			EventCenter.Instance.Register(GameEvent.GUIDE_REMIND_IN_TABLE, GuideReSelectCards);
			//换装
			EventCenter.Instance.Register(GameEvent.UPDATE_DECORATEINFO, UpdateDecoratin);
			EventCenter.Instance.Register(GameEvent.BFGETBULLETREWARD, ShowBFReward);
			EventCenter.Instance.Register(GameEvent.BLANK_CHAT_FRAME_GET_FOREVER, BFChatGetForever);
			EventCenter.Instance.Register(GameEvent.BLANK_CHAT_FRAME_GET_TRYOUT, BFChatGetTryOut);

			EventCenter.Instance.Register(GameEvent.TOGGLE_MAP_MID_BTN_SHOW, ShowBrightIdBtn);
			EventCenter.Instance.Register(GameEvent.CLICK_SelECT_TIPS, OnClickSelectTips);
			EventCenter.Instance.Register(GameEvent.DISCARD_SHOW_ANI, OnDiscardShowAni);
			EventCenter.Instance.Register(GameEvent.THE_END_JINBIBUZU, JinbibuzuClose);
		    EventCenter.Instance.Register(GameEvent.REFRASH_BUYCOIN, RefrashBuyCoin);
			EventCenter.Instance.Register(GameEvent.ADD_PLAY_EFFECT_COUNT, AddPlayingEffectCount);
		}

		

		public override void OnRemoveListener(){
			base.OnRemoveListener();

			bbEffectDict = null;
			EventCenter.Instance.Unregister(GameEvent.TABLE_TEST_INFO, testtest);
			EventCenter.Instance.Unregister(GameEvent.SHOW_SELECT_CARDS_TYPE_ANI, showSelectCardsTypeAni);
			EventCenter.Instance.Unregister(GameEvent.TABLE_Settlement_PLAY, StartSupei);
			EventCenter.Instance.Unregister(GameEvent.Reconnect2Lobby, Reconnect2Lobby_Handler);
			EventCenter.Instance.Unregister(GameEvent.FAKETABLE_RETURN, ReturnFakeTable);
			EventCenter.Instance.Unregister(GameEvent.CHANGE_BASECARDHIDESHOW, ChangeBaseHideCardShow);
			EventCenter.Instance.Unregister(GameEvent.USE_COIN_SUCCESS, UpdateMyChipInfo);
			EventCenter.Instance.Unregister(GameEvent.TABLE_SELECT_CARDS, SelectedPlayCard);
			//请求补牌队列框
			EventCenter.Instance.Unregister(GameEvent.GUIDE_CLICK_CANTAFFORD, GuideCantAfford);
			EventCenter.Instance.Unregister(GameEvent.GUIDE_REMIND_IN_TABLE, GuideReSelectCards);
			//换装
			EventCenter.Instance.Unregister(GameEvent.UPDATE_DECORATEINFO, UpdateDecoratin);
			EventCenter.Instance.Unregister(GameEvent.BFGETBULLETREWARD, ShowBFReward);
			EventCenter.Instance.Unregister(GameEvent.BLANK_CHAT_FRAME_GET_FOREVER, BFChatGetForever);
			EventCenter.Instance.Unregister(GameEvent.BLANK_CHAT_FRAME_GET_TRYOUT, BFChatGetTryOut);

			EventCenter.Instance.Unregister(GameEvent.TOGGLE_MAP_MID_BTN_SHOW, ShowBrightIdBtn);
			EventCenter.Instance.Unregister(GameEvent.CLICK_SelECT_TIPS, OnClickSelectTips);
			EventCenter.Instance.Unregister(GameEvent.DISCARD_SHOW_ANI, OnDiscardShowAni);
			EventCenter.Instance.Unregister(GameEvent.THE_END_JINBIBUZU, JinbibuzuClose);
			EventCenter.Instance.Unregister(GameEvent.REFRASH_BUYCOIN, RefrashBuyCoin);
			EventCenter.Instance.Unregister(GameEvent.ADD_PLAY_EFFECT_COUNT, AddPlayingEffectCount);
		}

		public void JinbibuzuClose() {
			tipCom.startBtn.gameObject.SetActive(true);
		}
		private void GuideCantAfford() {
			tableGuide?.SwitchSkipOpGuideShow();
		}

		private void GuideReSelectCards() {
			tableGuide?.SwitchReSelectCardsGuideShow();
		}

		private void ShowBFReward() {
			tableBFGetReward?.ShowReward();
		}

		private void BFChatGetForever() {
		}

		private void BFChatGetTryOut(int countdown) {
		}


		private DDZBigBangCardEndgameClickable idnexCards;
		private DDZBigBangCardEndgameClickable endindexCards;

		public override void initView(){
            MonoSingleton<DDZBigBangManager>.Instance.inTable = true;
			LayerUI = LayerMask.NameToLayer("UI");

			//动效播放器
			_jdTableFxCtrl = CommonTools.GetOrAddComponent<DDZBigBangTableFxCtrl>(this.gameObject);
			_jdTableFxCtrl._uiTableBigBang = this;

			tableGuide = CommonTools.GetOrAddComponent<TableGuide>(transform.Find("UITableGuide").gameObject);
			tableBFGetReward = CommonTools.GetOrAddComponent<TableBFGetReward>(transform.Find("BottomParent/UITableGetReward").gameObject);
			tableBFGetReward.gameObject.SetActive(false);

			#region 处理之前房间的监听和事件
			MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.RegisterMsg();
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();
			#endregion

			MonoSingleton<UILoadingView>.Instance.CloseLoading();
			MonoSingleton<ScenesMgr>.Instance.EnterTable();

			topCom = transform.Find("TopParent").gameObject.AddComponent<DDZBigBangTopComment>();
			topCom.UpdateState(10);
			tipCom = transform.Find("TipParent").gameObject.AddComponent<DDZBigBangTipComment>();
			bottomCom = transform.Find("BottomParent").gameObject.AddComponent<DDZBigBangBottomComment>();
			bottomCom.tiaofuObj = transform.Find("TiaoFu").gameObject;
			bottomCom.Init();
			bottomCom.UpdateState(10);
			myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<DDZBigBangMyPlayerComment>();
			rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<DDZBigBangRightPlayerComment>();
			leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<DDZBigBangLeftPlayerComment>();
			oppositeoperaCom = transform.Find("Operatings/OppositePlayer").gameObject.AddComponent<DDZBigBangOppositePlayerComment>();
			targetTaskNode = transform.Find("flyParent/taskNode");
			if(GameCommon.IsWideScreen()){
				targetTaskNode.localPosition += new Vector3(-50,0,0);
			}
			
			leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<DDZBigBangHeadPlayerInfo>();
			rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<DDZBigBangHeadPlayerInfo>();
			oppositePlayerHead = transform.Find("OtherHeadParent/OppositePlayer/TableHeadOtherPlayer").gameObject.AddComponent<DDZBigBangHeadPlayerInfo>();
			myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<DDZBigBangHeadPlayerInfo>();
			myPlayerHead.SetMyPlayerNormalInfo(false);

			myoperaCom.unactiveOutCardBtn.onClick.AddListener(() => SendCardsHandler());
			myoperaCom.activeOutCardBtn.onClick.AddListener(() => SendCardsHandler());
			myoperaCom.unactiveHintBtn.onClick.AddListener(() => TipCards());

			selectDiverseOutCard = CommonTools.GetOrAddComponent<SelectDiverseOutCard>(transform.Find("TableSelectDiverseOutCard").gameObject);
			selectDiverseOutCard.Init();
			selectDiverseOutCard.gameObject.SetActive(false);
			swapCardsNode = transform.Find("swapNode");
			btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();

			GameCommon.RegisterButtonClickEvent(btnMaskBg, (btn) =>
			{
				EventCenter.Instance.SendEvent(GameEvent.MusicDestroyTable);
				tableGuide.ToStopGuide();
				if(MonoSingleton<DDZBigBangManager>.Instance.isMyOutTurn && !MonoSingleton<DDZBigBangManager>.Instance.isNewRound && MonoSingleton<DDZBigBangManager>.Instance.canCatchCardsServer == 0)
				{
					TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZBigBangManager>.Instance.tableInfo.tableId, MonoSingleton<DDZBigBangManager>.Instance.mySeatId, MonoSingleton<DDZBigBangManager>.Instance.ccrc);
				}
				if (mycardslist.Count > 0)
				{
					foreach (var item in mycardslist)
					{
						item.SetSelected(false, true);
					}
				}
			}, true, true);

			Transform myCardsParent;
			if (GameCommon.IsWideScreen()){
				myCardsParent = transform.Find("BottomParent/MyPlayerWideScreen");
			}
			else
			{
				myCardsParent = transform.Find("BottomParent/MyPlayerNormalScreen");
				//窄屏特殊处理一下
				var leftHeadParent = transform.Find("OtherHeadParent/LeftNormalScreen");
				var rightHeadParent = transform.Find("OtherHeadParent/RightNormalScreen");
				var oppositeHeadParent = transform.Find("OtherHeadParent/OppositeNormalScreen");
				var leftHandParent = transform.Find("Operatings/LeftNormalScreen");
				var rightHandParent = transform.Find("Operatings/RightNormalScreen");
				var oppositeHandParent = transform.Find("Operatings/OppositeNormalScreen");

				leftoperaCom.transform.parent = leftHandParent;
				rightoperaCom.transform.parent = rightHandParent;
				oppositeoperaCom.transform.parent = oppositeHandParent;
				leftPlayerHead.transform.parent = leftHeadParent;
				rightPlayerHead.transform.parent = rightHeadParent;
				oppositePlayerHead.transform.parent = oppositeHeadParent;
			}

			myPlayerHead.transform.SetParent(myCardsParent);
			if (!MonoSingleton<DDZBigBangManager>.Instance.inQuene){
				tipCom.UpdateState(10);
				topCom.fakeTableBuyPanel.ShowPanel(true);
			}
			else{
				tipCom.UpdateState(99);
			}

			MonoSingleton<DDZBigBangManager>.Instance.innerTable = 0;

			magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
			magicFaceCom.Init(myPlayerHead.magicSendPos, leftPlayerHead.magicSendPos, rightPlayerHead.magicSendPos, oppositePlayerHead.magicSendPos, myPlayerHead.magicGetPos, leftPlayerHead.magicGetPos, rightPlayerHead.magicGetPos, oppositePlayerHead.magicGetPos);

			dizhuMaoFlyCom = gameObject.AddComponent<UIDizhuMaoFly>();
			dizhuCardFlyCom = gameObject.AddComponent<DDZBigBangLandlordCard>();

			myCardsTran = transform.Find("MyHandCard");
			myCardsFireTran = transform.Find("MyHandCardFire/CardFire");
			myBombSelectFrameTran = transform.Find("MyBombSelectFrame");
			mySelectFrameTran = transform.Find("MySelectFrame");
			myPlayerHead.ChangeAiHeadShow(false);
			leftPlayerHead.ChangeAiHeadShow( false);
			rightPlayerHead.ChangeAiHeadShow( false);
			oppositePlayerHead.ChangeAiHeadShow( false);

			testtest();


		}

		void testtest()
		{

		}
 
		
		private void ReturnFakeTable(){
			tipCom.UpdateState(199);
			topCom.UpdateState(199);
			myPlayerHead.ResetRefund();
			leftPlayerHead.ResetRefund();
			rightPlayerHead.ResetRefund();
			oppositePlayerHead.ResetRefund();
		}

		private void StartSupei(int enableBaseCardItem){
			ClearWinds();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanBigbang>(true, null);
			myoperaCom.UpdateState(0);
			leftoperaCom.UpdateState(0);
			rightoperaCom.UpdateState(0);
			oppositeoperaCom.UpdateState(0);
			leftPlayerHead.Reset();
			rightPlayerHead.Reset();
			oppositePlayerHead.Reset();
			myPlayerHead.MyHeadReset();
			dizhuMaoFlyCom.Reset();
			dizhuCardFlyCom.Reset();

			tipCom.UpdateState(99);
			bottomCom.UpdateState(99);
			topCom.UpdateState(99);
			topCom.fakeTableBuyPanel.ShowPanel(false);

			tipCom.ShowRoomDesc();
			ClearDatas();
			
		}
		
		private void SelectedPlayCard(int selectedIndex){
			TableMsgSender.Instance.SendMsg_PlayCard(CardCommon.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[selectedIndex].CardList), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZBigBangManager>.Instance.tableInfo.tableId, MonoSingleton<DDZBigBangManager>.Instance.mySeatId, MonoSingleton<DDZBigBangManager>.Instance.ccrc, MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[selectedIndex].GroupType));
		}

		private void SendCardsHandler(){
			SoundMgr.Instance.PlayVoice("btn_click_positive");
			List<int> _mysendlist = new List<int>();
			foreach (var item in mycardslist){
				if (item.IsSelected() && item.gameObject.activeSelf){
					_mysendlist.Add(item.cardnum);
				}
			}

			List<int> topList;
			if (MonoSingleton<DDZBigBangManager>.Instance.isNewRound){
				topList = new List<int>();
			}
			else{
				topList = MonoSingleton<DDZBigBangManager>.Instance.topcards;
			}

			int ctype = topList.Count == 0 ? 0 : MonoSingleton<DDZBigBangManager>.Instance.topCardTypeId;
			
			int nowType = 0;
			int len;
			int value;

			nowType = DDZBigBangCardHelper.GetCardType(_mysendlist, out len, out value, 0);
            if (DDZBigBangCardHelper.CanSend(_mysendlist, topList, nowType, ctype)){
				TableMsgSender.Instance.SendMsg_PlayCard(_mysendlist, MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZBigBangManager>.Instance.tableInfo.tableId, MonoSingleton<DDZBigBangManager>.Instance.mySeatId, MonoSingleton<DDZBigBangManager>.Instance.ccrc, nowType);
			} else{
				GameCommon.ShowTips("出牌的牌型不符合规则");
				foreach (var item in mycardslist){
					item.SetSelected(false, true);
				}
			}
		}
		

		private void TipCards(){
			foreach (var item in mycardslist){
				item.SetSelected(false, true);
			}

			if (tipCard.Count > 0 && tipIndex > -1  && tipIndex < tipCard.Count){
				foreach (var item in tipCard[tipIndex]){
					for (int i = 0; i < mycardslist.Count; i++){
						if (mycardslist[i].cardnum == item && mycardslist[i].gameObject.activeSelf && !mycardslist[i].IsSelected()){
							mycardslist[i].SetSelected(true, true);
							break;
						}
					}
				}

				if (tipIndex < tipCard.Count - 1 && tipIndex > -1){
					tipIndex++;
				} else{
					tipIndex = 0;
				}
			}

			CheckSelectCardsNum();
		}

		protected override void OnEnable(){
			base.OnEnable();
			this.gameObject.AddComponent<UIViewResize>();
			
			var x = this.transform.GetComponent<RectTransform>().offsetMin.x;
			bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, 145);
			this.transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);

			//实名认证过大局跳转到斗地主，检测是否提示新手用户游戏时长
			RealNameVerifiedMgr.Instance.NewPlayerTimeLimitedTipInTable();

			SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);

			StartCoroutine(LoadRes());
			StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());

			MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
			MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran);
			MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
			MonoSingleton<TableManager>.Instance.CurPlayMode = "BigBang";
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true);
			Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
		}

		private IEnumerator LoadRes(){
			yield return null;

			//手牌资源预加载
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (pref) => {
				_cardPrefab = pref as GameObject;
			}, true, false);

			//弃牌资源预加载
			yield return null;
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(DISCARD_DETAIL_PREFAB, typeof(GameObject), (pref) => {
				_discardDetailPrefab = pref as GameObject;
				topCom.initDiscardDetail(_discardDetailPrefab);
			}, true, false);

			//换牌和弃牌界面加载
			yield return null;
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(SELECT_EXCHANGE_DISCARD_PREFAB, typeof(GameObject), (pref) => {
				_exchangeDiscardPrefab = pref as GameObject;
				var bgNode = Instantiate(_exchangeDiscardPrefab, swapCardsNode).transform;
				bgNode.LocalNormalize();
				swapCardsComment = bgNode.gameObject.AddComponent<DDZBigBangSwapComment>();
			}, true, false);

			//弃牌组件中出牌资源预加载
			yield return null;
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), (pref) => {
				_cardPrefab_M = pref as GameObject;
				swapCardsComment.SetCardPrefab(_cardPrefab_M);

				topCom.bigBangDiscard.initDiscardDetail(_cardPrefab_M);
			}, true, false);


			isinitfinsh = true;
			canNext = true;

			var cameraTrans = transform.Find("Camera");


			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref) => {
				_effectCameraObj = GameObject.Instantiate(pref as GameObject, cameraTrans);
				_effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
				_effectCamera = _effectCameraObj.GetComponent<Camera>();
				playingEffectCount = 0;
				_effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
				blurAnimator = _effectCameraObj.GetComponent<Animator>();
			}, true, false);

			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), (pref) => {
				GameObject.Instantiate(pref as GameObject, cameraTrans);
			}, true, false);

			StartCoroutine(PreLoadAllEffect());
		}

		private void Update(){
			if (isinitfinsh){
				HandleMessage();
			}
		}

		public void HandleMessage(){
			if (MonoSingleton<DDZBigBangManager>.Instance.actionList.Count <= 0){
				return;
			}

			if (!canNext){
				return;
			}

			TMsgBody msg = MonoSingleton<DDZBigBangManager>.Instance.actionList.Dequeue();
			QDebug.Log("==MsgCmdName.TABLE_INFO==table_info");
			QDebug.Log("==netpackage.ActionName==" + msg.ActionName);
			if (msg.Name.Equals("table_info")){
				MonoSingleton<DDZBigBangManager>.Instance.innerTable = 1;
				canNext = false;
				MonoSingleton<DDZBigBangManager>.Instance.inQuene = false;
				TableInfo info = (msg.registerObj as TableInfoPackage).result;
				EventCenter.Instance.SendEvent(GameEvent.TABLE_KIND_ID_UPDATE, info.tableKindId);
				MonoSingleton<DDZBigBangManager>.Instance.tableInfo = info;
				MonoSingleton<DDZBigBangManager>.Instance.callModeGrab = info.config.grab == 1;
				for (int i = 0; i < info.jiabeiInfo.Count; i++){
					if (info.jiabeiInfo[i].userId == UserData.Instance.userId){
						MonoSingleton<DDZBigBangManager>.Instance.myJiabeiInfo = info.jiabeiInfo[i];
						break;
					}
				}

				MonoSingleton<DDZBigBangManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
				MonoSingleton<DDZBigBangManager>.Instance.tableseatDict.Add(1, MonoSingleton<DDZBigBangManager>.Instance.tableInfo.seat1);
				MonoSingleton<DDZBigBangManager>.Instance.tableseatDict.Add(2, MonoSingleton<DDZBigBangManager>.Instance.tableInfo.seat2);
				MonoSingleton<DDZBigBangManager>.Instance.tableseatDict.Add(3, MonoSingleton<DDZBigBangManager>.Instance.tableInfo.seat3);
				MonoSingleton<DDZBigBangManager>.Instance.tableseatDict.Add(4, MonoSingleton<DDZBigBangManager>.Instance.tableInfo.seat4);
				if (info.seat1.uid == UserData.Instance.userId){
					MonoSingleton<DDZBigBangManager>.Instance.mySeatId = 1;
					MonoSingleton<DDZBigBangManager>.Instance.rightSeatId = 2;
					MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId = 3;
					MonoSingleton<DDZBigBangManager>.Instance.leftSeatId = 4;
				} else if (info.seat2.uid == UserData.Instance.userId){
					MonoSingleton<DDZBigBangManager>.Instance.mySeatId = 2;
					MonoSingleton<DDZBigBangManager>.Instance.rightSeatId = 3;
					MonoSingleton<DDZBigBangManager>.Instance.leftSeatId = 1;
					MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId = 4;
				} else if (info.seat3.uid == UserData.Instance.userId){
					MonoSingleton<DDZBigBangManager>.Instance.mySeatId = 3;
					MonoSingleton<DDZBigBangManager>.Instance.rightSeatId = 4;
					MonoSingleton<DDZBigBangManager>.Instance.leftSeatId = 2;
					MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId = 1;
				} else if (info.seat4.uid == UserData.Instance.userId){
					MonoSingleton<DDZBigBangManager>.Instance.mySeatId = 4;
					MonoSingleton<DDZBigBangManager>.Instance.rightSeatId = 1;
					MonoSingleton<DDZBigBangManager>.Instance.leftSeatId = 3;
					MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId = 2;
				}

				MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.mySeatId]);
				MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.leftSeatId]);
				MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.rightSeatId]);
				MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId]);
				EventCenter.Instance.SendEvent(GameEvent.GUIDE_TABLE_INFO_IN_TABLE);
				myoperaCom.tableClock.SetDecoration(1001);
				leftoperaCom.tableClock.SetDecoration(1002);
				rightoperaCom.tableClock.SetDecoration(1003);
				oppositeoperaCom.tableClock.SetDecoration(1004);
				MonoSingleton<DDZBigBangManager>.Instance.myGender = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.mySeatId].sex;
				MonoSingleton<DDZBigBangManager>.Instance.leftGender = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.leftSeatId].sex;
				MonoSingleton<DDZBigBangManager>.Instance.rightGender = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.rightSeatId].sex;
				MonoSingleton<DDZBigBangManager>.Instance.oppositeGender = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId].sex;
				Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.mySeatId].cardNote;
				Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.mySeatId].cardNoteByTimes;
				Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.mySeatId].cardNoteInfinite;
				tipCom.ShowRoomDesc();
				myPlayerHead.SetMySeatInfo();
				myPlayerHead.SetPlayerDataInfo(MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.mySeatId].uid, MonoSingleton<DDZBigBangManager>.Instance.mySeatId);
				leftPlayerHead.SetPlayerDataInfo(MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.leftSeatId].uid, MonoSingleton<DDZBigBangManager>.Instance.leftSeatId);
				rightPlayerHead.SetPlayerDataInfo(MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.rightSeatId].uid, MonoSingleton<DDZBigBangManager>.Instance.rightSeatId);
				oppositePlayerHead.SetPlayerDataInfo(MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId].uid, MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId);
				StartCoroutine(TableinfoHandler(info));
				MonoSingleton<DDZBigBangManager>.Instance.ccrc = info.stat.ccrc;
				MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
				OnDealRefund(info);
				return;
			}

			if (!msg.Name.Equals("table_call")){
				return;
			}

			int baseMulti = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.config.basemulti;
			switch (msg.ActionName){
				case "game_ready":{
					EventCenter.Instance.SendEvent(GameEvent.TABLE_GAME_START);
					MonoSingleton<DDZBigBangManager>.Instance.innerTable = 1;
					MonoSingleton<DDZBigBangManager>.Instance.inGame = true;
					topCom.UpdateState(11);
					bottomCom.UpdateState(11);
					tipCom.UpdateState(11);
					myoperaCom.UpdateState(20);
					leftoperaCom.UpdateState(20);
					rightoperaCom.UpdateState(20);
					oppositeoperaCom.UpdateState(20);
					canNext = false;
					TableCallGameReady gameReady = (msg.registerObj as TableCallGameReadyPackage).result;
					MonoSingleton<DDZBigBangManager>.Instance.gameReady = gameReady;
					myPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<DDZBigBangManager>.Instance.mySeatId - 1], true);
					leftPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<DDZBigBangManager>.Instance.leftSeatId - 1], false);
					rightPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<DDZBigBangManager>.Instance.rightSeatId - 1], false);
					oppositePlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId - 1], false);
					topCom.HideBaseCardShow();
					TuoguanStateSet(false);
					StartCoroutine(GameReadyHandler(gameReady));
					MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
					OnRecBrightStart(gameReady);
					Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
					return;
				}
				case "next":{
					canNext = false;
					TableCallNext callNext = (msg.registerObj as TableCallNextPackage).result;
					MonoSingleton<DDZBigBangManager>.Instance.ccrc = callNext.stat.ccrc;
					MonoSingleton<DDZBigBangManager>.Instance.called = callNext.stat.call;
					MonoSingleton<DDZBigBangManager>.Instance.calledGrab = MonoSingleton<DDZBigBangManager>.Instance.called >= 1;
					MonoSingleton<DDZBigBangManager>.Instance.canCatchCardsServer = callNext.canCatchCards;
					MonoSingleton<DDZBigBangManager>.Instance.topcards = callNext.stat.topcard;
					if (callNext.stat.state == 15){
						int opTime = callNext.opTime;
						if (callNext.seatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
							myoperaCom.OpreateCall(opTime);
						} else if (callNext.seatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
							leftoperaCom.OpreateAll(opTime);
						} else if (callNext.seatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
							rightoperaCom.OpreateAll(opTime);
						} else if (callNext.seatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
							oppositeoperaCom.OpreateAll(opTime);
						}

						bottomCom.multiCom.RefreshMultiWithStat(callNext.stat, baseMulti, "");
						canNext = true;
						return;
					}

					if (callNext.stat.state == 20){
						StartCoroutine(NextHandler(callNext));
					}
					return;
				}
				case "reveal_identity_check":{
					TableBrightIdentityUser brightUser = (msg.registerObj as TableBrightIdentityUserPackage).result;
					OnRecBrightUser(brightUser);
					return;
				}
				case "reveal_identity_result":{
					TableBrightIdentityEnd brightEnd = (msg.registerObj as TableBrightIdentityEndPackage).result;
					OnRecBrightEnd(brightEnd);
					return;
				}
				case "exchange_cards_start":{
					topCom.UpdateState(12);
					tipCom.UpdateState(12);
					TableSelectCardsStart selectStart = (msg.registerObj as TableSelectCardsStartPackage).result;
					OnRecSelectStart(selectStart);
					return;
				}
				case "one_exchange_cards":{
					TableSelectCardsUser selectUser = (msg.registerObj as TableSelectCardsUserPackage).result;
					OnRecSelectUser(selectUser);
					return;
				}
				case "exchange_cards":{
					TableSelectCardsEnd selectEnd = (msg.registerObj as TableSelectCardsEndPackage).result;
					OnRecSelectEnd(selectEnd);
					return;
				}
				case "discard_cards_start":{
					TableDiscardCardsStart discardStart = (msg.registerObj as TableDiscardCardsStartPackage).result;
					OnRecDiscardCardsStart(discardStart);
					return;
				}
				case "one_discard_cards":{
					TableDiscardCardsUser discardUser = (msg.registerObj as TableDiscardCardsUserPackage).result;
					OnRecDiscardCardsUser(discardUser);
					return;
				}
				case "discard_cards":{
					TableDiscardCardsEnd discardEnd = (msg.registerObj as TableDiscardCardsEndPackage).result;
					OnRecDiscardCardsEnd(discardEnd);
					return;
				}
				case "call":{
					TableCallCAll callInfo = (msg.registerObj as TableCallCAllPackage).result;
					int callValue = callInfo.call < 0 ? 0 : callInfo.call;
					string callVoice = "";
					if (MonoSingleton<DDZBigBangManager>.Instance.callModeGrab){
						if (callInfo.seatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
							myoperaCom.OutShowGrab(callInfo.call);
							callVoice = TableVoiceHelper.QiangDiZhu(MonoSingleton<DDZBigBangManager>.Instance.myGender, callValue == 1, MonoSingleton<DDZBigBangManager>.Instance.called);
						} else if (callInfo.seatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
							leftoperaCom.OutShowGrab(callInfo.call);
							callVoice = TableVoiceHelper.QiangDiZhu(MonoSingleton<DDZBigBangManager>.Instance.leftGender, callValue == 1, MonoSingleton<DDZBigBangManager>.Instance.called);
						} else if (callInfo.seatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
							rightoperaCom.OutShowGrab(callInfo.call);
							callVoice = TableVoiceHelper.QiangDiZhu(MonoSingleton<DDZBigBangManager>.Instance.rightGender, callValue == 1, MonoSingleton<DDZBigBangManager>.Instance.called);
						} else if (callInfo.seatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
							oppositeoperaCom.OutShowGrab(callInfo.call);
							callVoice = TableVoiceHelper.QiangDiZhu(MonoSingleton<DDZBigBangManager>.Instance.oppositeGender, callValue == 1, MonoSingleton<DDZBigBangManager>.Instance.called);
						}
					} else{
						if (callInfo.seatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
							myoperaCom.OutShowCall(callInfo.call);
							callVoice = TableVoiceHelper.JiaoFen(MonoSingleton<DDZBigBangManager>.Instance.myGender, callValue, MonoSingleton<DDZBigBangManager>.Instance.called);
						} else if (callInfo.seatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
							leftoperaCom.OutShowCall(callInfo.call);
							callVoice = TableVoiceHelper.JiaoFen(MonoSingleton<DDZBigBangManager>.Instance.leftGender, callValue, MonoSingleton<DDZBigBangManager>.Instance.called);
						} else if (callInfo.seatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
							rightoperaCom.OutShowCall(callInfo.call);
							callVoice = TableVoiceHelper.JiaoFen(MonoSingleton<DDZBigBangManager>.Instance.rightGender, callValue, MonoSingleton<DDZBigBangManager>.Instance.called);
						} else if (callInfo.seatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
							oppositeoperaCom.OutShowCall(callInfo.call);
							callVoice = TableVoiceHelper.JiaoFen(MonoSingleton<DDZBigBangManager>.Instance.oppositeGender, callValue, MonoSingleton<DDZBigBangManager>.Instance.called);
						}
					}

					if (callVoice != null){
						SoundMgr.Instance.PlayVoice(callVoice);
					}
					return;
				}
				case "game_start":{
					EventCenter.Instance.SendEvent(GameEvent.TABLE_GAME_START);
					topCom.UpdateState(20);
					TableCallGameStart gameStart = (msg.registerObj as TableCallGameStartPackage).result;
					MonoSingleton<DDZBigBangManager>.Instance.ccrc = gameStart.stat.ccrc;
					MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId = gameStart.stat.dizhu;
					MonoSingleton<DDZBigBangManager>.Instance.canShowDesignationAni = false;
					List<int> baseCards = gameStart.stat.basecard;
					myoperaCom.UpdateState(30);
					leftoperaCom.UpdateState(30);
					rightoperaCom.UpdateState(30);
					oppositeoperaCom.UpdateState(30);
					string baseCardVoice = TableVoiceHelper.KaiDiPai(MonoSingleton<DDZBigBangManager>.Instance.myGender, baseCards, true);
					if (baseCardVoice != null){
						SoundMgr.Instance.PlayVoice(baseCardVoice);
					}

					if (MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
						var baseCardInfos = new List<CardInfo>();
						for (int i = 0; i < baseCards.Count; i++){
							baseCardInfos.Add(new CardInfo(baseCards[i]));
						}

						baseCardInfos = CardCommon.GetCardListSorted(baseCardInfos);
						var myCardInfos = new List<CardInfo>();
						for (int i = 0; i < baseCards.Count; i++){
							mycards.Add(baseCards[i]);
						}

						for (int i = 0; i < mycards.Count; i++){
							myCardInfos.Add(new CardInfo(mycards[i]));
						}

						myCardInfos = CardCommon.GetCardListSorted(myCardInfos);
						mycardZhaDict = DDZBigBangCardHelper.FindZhadanList(mycards);
						SetCardList(myCardInfos, myCardsTran, mycardslist, false, baseCardInfos);
						ResetMyCards(myCardsTran);
						MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
					} else if (gameStart.stat.dizhu == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
						leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
					} else if (gameStart.stat.dizhu == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
						rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
					} else if (gameStart.stat.dizhu == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
						oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
					}

					bottomCom.multiCom.RefreshMultiWithStat(gameStart.stat, baseMulti, "");
					Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameStart.myCardNote;
					EventCenter.Instance.SendEvent(GameEvent.CARDPLY_RECORDER_INIT);
					return;
				}
				case "start_jiabei":{
					canNext = false;
					TableCallStartJiabei startJiabei = (msg.registerObj as TableCallStartJiabeiPackage).result;
					StartCoroutine(StartJiabeiHandler(startJiabei));
					return;
				}
				case "user_jiabei":{
					TableUserJiaBei userJiaBei = (msg.registerObj as TableUserJiaBeiPackage).result;
					StartCoroutine(JiabeiEndHandler(userJiaBei));
					if (userJiaBei.seatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
						MonoSingleton<DDZBigBangManager>.Instance.mySeatJiabei = userJiaBei.multi;
					} else if (userJiaBei.seatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
						MonoSingleton<DDZBigBangManager>.Instance.leftSeatJiabei = userJiaBei.multi;
					} else if (userJiaBei.seatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
						MonoSingleton<DDZBigBangManager>.Instance.rightSeatJiabei = userJiaBei.multi;
					} else if (userJiaBei.seatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
						MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatJiabei = userJiaBei.multi;
					}

					bottomCom.multiCom.RefreshMultiJiabei();
					return;
				}
				case "card":{
					canNext = false;
					MonoSingleton<DDZBigBangManager>.Instance.isMyOutTurn = false;
					TableCallCard callCard = (msg.registerObj as TableCallCardPackage).result;
					MonoSingleton<DDZBigBangManager>.Instance.ccrc = callCard.stat.ccrc;
					MonoSingleton<DDZBigBangManager>.Instance.topCardTypeId = callCard.topCardTypeId;
					MonoSingleton<DDZBigBangManager>.Instance.topBombTypeId = callCard.topBombTypeId;
					Debug.Log("<color=#3E3D9A>handle card bombTyp:</color>" + callCard.topBombTypeId.ToString());
					MonoSingleton<DDZBigBangManager>.Instance.isNewRound = callCard.stat.topseat == callCard.stat.nowop || callCard.stat.topseat == 0;
					int leftCardCount = 0;
					if (callCard.seatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
						mycards = callCard.handCards;
						leftCardCount = mycards.Count;
						mycardZhaDict = DDZBigBangCardHelper.FindZhadanList(mycards);
						myoperaCom.ClearOutCards();
						myoperaCom.OutCardsHandler(callCard.cards, mycardslist, _cardPrefab_M, MonoSingleton<DDZBigBangManager>.Instance.topCardTypeId, MonoSingleton<DDZBigBangManager>.Instance.topBombTypeId, false, callCard.issvr);
						UpdateMyHandCards(callCard.handCards);
						ResetDizhuIconShow();
						ResetAnDizhuIconShow();
						ResetMyCards(myCardsTran);
						selectDiverseOutCard.gameObject.SetActive(false);
						myoperaCom.ShowLastCardsVoice(mycards.Count);
						bottomCom.SetImgCantAffordState(false);
						EventCenter.Instance.SendEvent(GameEvent.GUIDE_OUT_CARDS_IN_TABLE);
						showSelectCardsTypeAni();
					} else if (callCard.seatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
						leftoperaCom.ClearOutCards();
						leftoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, MonoSingleton<DDZBigBangManager>.Instance.topCardTypeId, MonoSingleton<DDZBigBangManager>.Instance.topBombTypeId, false);
						tipCom.leftSeatCard = callCard.handCards.Count;
						leftCardCount = tipCom.leftSeatCard;
						leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
						Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
						for (int i = 0; i < callCard.outCards.Count; i++){
							Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Add(CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]));
						}
					} else if (callCard.seatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
						rightoperaCom.ClearOutCards();
						rightoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, MonoSingleton<DDZBigBangManager>.Instance.topCardTypeId, MonoSingleton<DDZBigBangManager>.Instance.topBombTypeId, false);
						tipCom.rightSeatCard = callCard.handCards.Count;
						leftCardCount = tipCom.rightSeatCard;
						rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
						Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
						for (int i = 0; i < callCard.outCards.Count; i++){
							Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Add(CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]));
						}
					} else if (callCard.seatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
						oppositeoperaCom.ClearOutCards();
						oppositeoperaCom.OutCardsHandler(callCard.cards, _cardPrefab_M, MonoSingleton<DDZBigBangManager>.Instance.topCardTypeId, MonoSingleton<DDZBigBangManager>.Instance.topBombTypeId, false);
						tipCom.oppositeSeatCard = callCard.handCards.Count;
						leftCardCount = tipCom.oppositeSeatCard;
						oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
						Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
						for (int i = 0; i < callCard.outCards.Count; i++){
							Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Add(CardCommon.ConvertServerNumList2CardInfoList(callCard.outCards[i]));
						}
					}

					if (leftCardCount <= 2 && leftCardCount > 0){
						SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false, true);
					}

					if (MonoSingleton<DDZBigBangManager>.Instance.topCardTypeId >= 13 && callCard.cards.Count > 0){
						float multiDelay = 2.5f;
						if (TableManager.BOMB_NORMAL.Contains(MonoSingleton<DDZBigBangManager>.Instance.topBombTypeId) || MonoSingleton<DDZBigBangManager>.Instance.topBombTypeId == 0){
							multiDelay = 1.2f;
						} else if (MonoSingleton<DDZBigBangManager>.Instance.topBombTypeId == 2){
							multiDelay = 2f;
						} else if (TableManager.BOMB_SPECIAL_5.Contains(MonoSingleton<DDZBigBangManager>.Instance.topBombTypeId)){
							multiDelay = 3.2f;
						}

						MonoSingleton<DDZBigBangManager>.Instance.multi = baseMulti * callCard.stat.revealMulti * callCard.stat.bombMulti;
						GameCommon.DelayExecute(multiDelay, (args) => {
							bottomCom.SetBrightMultipleAni(callCard.bigBangBombMulti.ToString(), MonoSingleton<DDZBigBangManager>.Instance.multi);
						});
					}

					Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = callCard.myCardNote;
					EventCenter.Instance.SendEvent(GameEvent.CARDPLY_RECORDER_INIT);
					canNext = true;
					return;
				}
				case "game_win":{
					Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
					MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
					canNext = false;
					HideTargetTask();
					DDZBigBangJiesuanMgr.Instance.isKeepWin = false;
					MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
					TableCallGameWin gameWin = (msg.registerObj as TableCallGameWinPackage).result;
					MonoSingleton<DDZBigBangManager>.Instance.gameWinData = gameWin;
					myPlayerHead.JiesuanUpdateTitle(gameWin.userTitleInfo.title, UserData.Instance.userName);
					EventCenter.Instance.SendEvent(GameEvent.TABLE_GAME_WIN);
					myPlayerHead.ChangeAiHeadShow(false);
					leftPlayerHead.ChangeAiHeadShow(false);
					rightPlayerHead.ChangeAiHeadShow(false);
					oppositePlayerHead.ChangeAiHeadShow(false);
					switch (MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
						case 1:
							leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]), false);
							break;
						case 2:
							leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]), false);
							break;
						case 3:
							leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]), false);
							break;
						case 4:
							leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat4[1]), false);
							break;
					}

					switch (MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
						case 1:
							rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]), false);
							break;
						case 2:
							rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]), false);
							break;
						case 3:
							rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]), false);
							break;
						case 4:
							rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat4[1]), false);
							break;
					}

					switch (MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
						case 1:
							oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]), false);
							break;
						case 2:
							oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]), false);
							break;
						case 3:
							oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]), false);
							break;
						case 4:
							oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat4[1]), false);
							break;
					}

					long publicMulti = gameWin.publicmulti;
					bottomCom.multiCom.RefreshMultiWin(MonoSingleton<DDZBigBangManager>.Instance.gameWinData.publicmulti, MonoSingleton<DDZBigBangManager>.Instance.gameWinData.basemulti, publicMulti);
					StartCoroutine(GameWinHandler());
					MonoSingleton<DDZBigBangManager>.Instance.jiabeiMulti = 1;
					MonoSingleton<DDZBigBangManager>.Instance.mySeatJiabei = 1;
					MonoSingleton<DDZBigBangManager>.Instance.leftSeatJiabei = 1;
					MonoSingleton<DDZBigBangManager>.Instance.rightSeatJiabei = 1;
					MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatJiabei = 1;
					return;
				}
				case "rb":{
					TableCallRobot robotInfo = (msg.registerObj as TableCallRbPackage).result;
					bool myRobot = robotInfo.robots[MonoSingleton<DDZBigBangManager>.Instance.mySeatId - 1].ToString().ToLower() == "true";
					TuoguanStateSet(myRobot);
					myPlayerHead.ChangeAiHeadShow(myRobot);
					bool leftRobot = robotInfo.robots[MonoSingleton<DDZBigBangManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
					leftPlayerHead.ChangeAiHeadShow(leftRobot);
					bool rightRobot = robotInfo.robots[MonoSingleton<DDZBigBangManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
					rightPlayerHead.ChangeAiHeadShow(rightRobot);
					bool oppositeRobot = robotInfo.robots[MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId - 1].ToString().ToLower() == "true";
					oppositePlayerHead.ChangeAiHeadShow(oppositeRobot);
					canNext = true;
					return;
				}
				case "showBaseCard":{
					var baseResult = (msg.registerObj as TableCallShowBaseCardPackage).result;
					if (baseResult.code == 0){
						ShowBaseCardParam baseParam = new ShowBaseCardParam();
						baseParam.bcdesc = baseResult.bcdesc;
						baseParam.bcmulti = baseResult.bcmulti;
						SetBaseCardShow(baseParam);
						return;
					}

					GameCommon.ShowTips(baseResult.info);
					return;
				}
				default:
					canNext = true;
					return;
			}
		}

		protected override void OnDisable(){
			base.OnDisable();
			MonoSingleton<DDZBigBangManager>.Instance.inTable = true;
			SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
			MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
			if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable){
				EventCenter.Instance.SendEvent(GameEvent.TABLE_EXIT_TO_LOBBY);
			}

			_cardPrefab = null;
			_cardPrefab_M = null;
			for (int i = 0; i < myCardsTran.childCount; i++){
				Destroy(myCardsTran.GetChild(i).gameObject);
			}

			mycardslist.Clear();
			MonoSingleton<DDZBigBangManager>.Instance.inQuene = false;
			MonoSingleton<DDZBigBangManager>.Instance.inTable = false;
			QSequenceMgr.Instance.OnDestroy();
		}

		private void ClearWinds(){
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>(true, null);
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>(true, null);
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>(true, null);
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>(true, null);
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>(true, null);
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>(true, null);
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>(true, null);
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>(true, null);
			UIRewardPopupsMgr.Instance.CloseWindowNormal();
			MonoSingleton<UILoadingView>.Instance.CloseLoading();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>(true, null);
		}

		private void ClearDatas(){
			MonoSingleton<DDZBigBangManager>.Instance.mySeatId = 0;
			MonoSingleton<DDZBigBangManager>.Instance.leftSeatId = 0;
			MonoSingleton<DDZBigBangManager>.Instance.rightSeatId = 0;
			MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId = 0;
			MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId = -1;
			MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId = -1;
			MonoSingleton<DDZBigBangManager>.Instance.calledGrab = false;
			MonoSingleton<DDZBigBangManager>.Instance.called = 0;
			MonoSingleton<DDZBigBangManager>.Instance.dizhuCardNum = 0;
			MonoSingleton<DDZBigBangManager>.Instance.selectCards.Clear();
			MonoSingleton<DDZBigBangManager>.Instance.discardCard.Clear();
			MonoSingleton<DDZBigBangManager>.Instance.selectGetCards.Clear();
			MonoSingleton<DDZBigBangManager>.Instance.canShowDesignationAni = true;
			swapCardsComment.SetSwapFinish(false);
		}

		private void Reconnect2Lobby_Handler(){
			if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo == null){
				return;
			}

			MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
		}

		private void InitNewStateInfo(){
			int state = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.state;
			switch (state){
				case 11: //亮地主阶段
					List<int> reslut = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.bigBangState.identity.res;
					int time = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.bigBangState.identity.opTime;
					for (int i = 0; i < reslut.Count; i++){
						int realSeatId = i + 1;
						if (realSeatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
							myoperaCom.ShowBrightImage(reslut[i]);
							if (reslut[i] == 0){
								myoperaCom.ShowBright(true, time);
							}

							List<int> _identity = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.identity;
							MonoSingleton<DDZBigBangManager>.Instance.myIdentity = _identity[MonoSingleton<DDZBigBangManager>.Instance.mySeatId - 1];
							tipCom.ShowIdentityMsg(true, MonoSingleton<DDZBigBangManager>.Instance.myIdentity);
							if (MonoSingleton<DDZBigBangManager>.Instance.myIdentity == 1){
								GameCommon.ShowBottomTips("您为明地主，请等待他人是否表明身份!");
							}
						} else if (realSeatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
							leftoperaCom.ShowBrightImage(reslut[i]);
						} else if (realSeatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
							rightoperaCom.ShowBrightImage(reslut[i]);
						} else if (realSeatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
							oppositeoperaCom.ShowBrightImage(reslut[i]);
						}
					}

					break;
				case 12: //换牌阶段
					DDZ.Table.BBExchang reslut2 = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.bigBangState.exchange;
					List<List<int>> list = reslut2.res;
					int time2 = reslut2.opTime;
					TableSelectCardsStart selectCardInfo = new TableSelectCardsStart();
					selectCardInfo.opTime = time2;
					selectCardInfo.direction = reslut2.direction;
					swapCardsComment.initSelectStartData(selectCardInfo);
					SetCardClickState(myCardsTran, false);

					for (int i = 0; i < list.Count; i++){
						int realSeatId = i + 1;
						if (realSeatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
							MonoSingleton<DDZBigBangManager>.Instance.selectCards = list[i];
						}

						if (list[i].Count > 0){
							swapCardsComment.ShowSelectCardsBg(realSeatId);
						}
					}

					break;
				case 13: //弃牌阶段
					List<List<int>> hasOutCards = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.bigBangState.discard.res;
					List<int> hasSelectCards = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.bigBangState.discard.hasDropped;
					//丑貔貅补牌提示
					List<int> saveList = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.bigBangState.discard.tip[MonoSingleton<DDZBigBangManager>.Instance.mySeatId - 1];
					List<List<int>> getCard = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.bigBangState.discard.exchangeInCards;
					MonoSingleton<DDZBigBangManager>.Instance.selectGetCards = getCard[MonoSingleton<DDZBigBangManager>.Instance.mySeatId - 1];
					int discardTime = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.bigBangState.discard.opTime;
					TableDiscardCardsStart discardStartInfo = new TableDiscardCardsStart();
					discardStartInfo.opTime = discardTime;
					swapCardsComment.initDiscardStartData(discardStartInfo);
					//补牌时候选中的牌需要选中也要变灰不让重复选择提示
					TableSelectCardsEnd discardCardsEnd = new TableSelectCardsEnd();
					discardCardsEnd.inCards = MonoSingleton<DDZBigBangManager>.Instance.selectGetCards;
					discardCardsEnd.saveCardsTip = saveList;
					swapCardsComment.initDiscardCardsData(discardCardsEnd);
					for (int i = 0; i < hasOutCards.Count; i++){
						int realSeatId = i + 1;
						if (hasSelectCards[i] == 1){
							TableDiscardCardsUser discardUserInfo = new TableDiscardCardsUser();
							discardUserInfo.seatId = realSeatId;
							discardUserInfo.dropCards = hasOutCards[i];
							swapCardsComment.ShowDiscardCardsBg(discardUserInfo);
							if (realSeatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
								myoperaCom.ShowQiPaiImage(hasOutCards[i].Count > 0 ? 0 : 1);
							} else if (realSeatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
								leftoperaCom.ShowQiPaiImage(hasOutCards[i].Count > 0 ? 0 : 1);
							} else if (realSeatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
								rightoperaCom.ShowQiPaiImage(hasOutCards[i].Count > 0 ? 0 : 1);
							} else if (realSeatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
								oppositeoperaCom.ShowQiPaiImage(hasOutCards[i].Count > 0 ? 0 : 1);
							}
						}
					}

					break;
				case 20:
					swapCardsComment.SetSwapCommentState(false);
					topCom.bigBangDiscard.initDiscardCard();
					break;
			}
		}

		private void InitPlayerIdentity(){
			var _identity = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.identity;
			if (_identity == null) //后台返回的为null
			{
				return;
			}

			for (var i = 0; i < _identity.Count; i++){
				var realSeatId = i + 1;
				if (_identity[i] == 2){
					MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId = realSeatId;
				}

				if (realSeatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
					myPlayerHead.ShowDiZhuTag(true, _identity[i]);
				} else if (realSeatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
					leftPlayerHead.ShowDiZhuTag(true, _identity[i]);
				} else if (realSeatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
					rightPlayerHead.ShowDiZhuTag(true, _identity[i]);
				} else if (realSeatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
					oppositePlayerHead.ShowDiZhuTag(true, _identity[i]);
				}
			}
		}

		private IEnumerator TableinfoHandler(TableInfo _tableInfo){
			List<XLSitInfo> lista = new List<XLSitInfo>();
			if (_tableInfo.seat1 != null){
				var item = new XLSitInfo();
				item.playerInfo = _tableInfo.seat1;
				lista.Add(item);
			}

			if (_tableInfo.seat2 != null){
				var item = new XLSitInfo();
				item.playerInfo = _tableInfo.seat2;
				lista.Add(item);
			}

			if (_tableInfo.seat3 != null){
				var item = new XLSitInfo();
				item.playerInfo = _tableInfo.seat3;
				lista.Add(item);
			}

			if (_tableInfo.seat4 != null){
				var item = new XLSitInfo();
				item.playerInfo = _tableInfo.seat4;
				lista.Add(item);
			}

			yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(lista.ToArray());

			//自己数据
			myPlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.mySeatId], myPlayerHead.transform.parent, myPlayerHead.transform.localPosition, true);
			//右边玩家
			if (MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.rightSeatId].uid > 0){
				rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.rightSeatId], rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
			}

			//左边玩家
			if (MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.leftSeatId].uid > 0){
				leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.leftSeatId], leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
			}

			//oppsite
			if (MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId].uid > 0){
				oppositePlayerHead.SetPlayerNormalInfo(MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId], oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition, false);
			}
			
			for (int i = 0; i < myCardsTran.childCount; i++){
				myCardsTran.GetChild(i).gameObject.SetActive(false);
			}

			mycardslist.Clear();
			MonoSingleton<DDZBigBangManager>.Instance.discardCard = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.discardCards;
			MonoSingleton<DDZBigBangManager>.Instance.dizhuCardNum = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.dizhuCard;
			switch (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.state){
				case 99:
					topCom.UpdateState(MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.state);
					bottomCom.UpdateState(MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.state);
					tipCom.UpdateState(MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.state);
					break;
				case 11: //亮地主
				case 12: //换牌
				case 13: //弃牌
				case 20:

					MonoSingleton<DDZBigBangManager>.Instance.inGame = true;
					Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.myCardNote;
					MonoSingleton<DDZBigBangManager>.Instance.topCardTypeId = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.topCardTypeId;
					MonoSingleton<DDZBigBangManager>.Instance.topBombTypeId = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.topBombTypeId;
					MonoSingleton<DDZBigBangManager>.Instance.topcards = _tableInfo.stat.topcard;
					MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.dizhu;
					List<int> _identity = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.identity;
					for (int j = 0; j < _identity.Count; j++){
						if (_identity[j] == 2)
						{
							MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId = j+1;
						}	
					}
					
					MonoSingleton<DDZBigBangManager>.Instance.isNewRound = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.topseat == 0 || MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop;
					EventCenter.Instance.SendEvent(GameEvent.CARDPLY_RECORDER_INIT);
					myoperaCom.UpdateState(30);
					leftoperaCom.UpdateState(30);
					rightoperaCom.UpdateState(30);
					oppositeoperaCom.UpdateState(30);
					topCom.UpdateState(MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.state);
					bottomCom.UpdateState(MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.state);
					tipCom.UpdateState(MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.state);
					mycards = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.mySeatId].card;
					mycardZhaDict = DDZBigBangCardHelper.FindZhadanList(mycards);
					List<CardInfo> _cardinfolist = new List<CardInfo>();
					for (int j = 0; j < mycards.Count; j++){
						_cardinfolist.Add(new CardInfo(mycards[j]));
					}

					_cardinfolist = CardCommon.GetCardListSorted(_cardinfolist);
					SetCardList(_cardinfolist, myCardsTran, mycardslist);
					ResetMyCards(myCardsTran);
					yield return null;
					var myCardsGroup = myCardsTran.GetComponent<GridLayoutGroup>();
					myCardsGroup.cellSize = new Vector2(100, 214);
					DOTween.To(() => myCardsGroup.cellSize, (Vector2 x) => { myCardsGroup.cellSize = x; }, wideSpace, 0.5f);
					
					
					MonoSingleton<DDZBigBangManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;
					ClearnBrightState();
					myoperaCom.UpdateByTableSeat(MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.mySeatId], MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
					leftoperaCom.UpdateByTableSeat(MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.leftSeatId], MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
					rightoperaCom.UpdateByTableSeat(MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.rightSeatId], MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
					oppositeoperaCom.UpdateByTableSeat(MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId], MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
					var tuoguan = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.mySeatId].robot == 1;
					TuoguanStateSet(tuoguan);
					tipCom.leftSeatCard = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.leftSeatId].card.Count;
					tipCom.rightSeatCard = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.rightSeatId].card.Count;
					tipCom.oppositeSeatCard = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict[MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId].card.Count;
					leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
					rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
					oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
					if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZBigBangManager>.Instance.mySeatId && !MonoSingleton<DDZBigBangManager>.Instance.isNewRound){
						yield return DDZBigBangCardHelperIE.Tips(mycards, MonoSingleton<DDZBigBangManager>.Instance.topcards, MonoSingleton<DDZBigBangManager>.Instance.topCardTypeId);
						tipCard = DDZBigBangCardHelperIE.allTips;
					}

					if (MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId > 0){
						bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<DDZBigBangManager>.Instance.tableseatDict);
					}

					topCom.SetDiZhuCardNum(MonoSingleton<DDZBigBangManager>.Instance.dizhuCardNum);
					tipCom.ShowIdentityMsg(false, 0);
					
					InitPlayerIdentity();
                    InitNewStateInfo();

					break;
			}

			bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti, "");
			canNext = true;
		}

		private IEnumerator GameReadyHandler(TableCallGameReady gameReady){
			mycards = null;
			if (MonoSingleton<DDZBigBangManager>.Instance.mySeatId == 1){
				mycards = gameReady.cards0;
			} else if (MonoSingleton<DDZBigBangManager>.Instance.mySeatId == 2){
				mycards = gameReady.cards1;
			} else if (MonoSingleton<DDZBigBangManager>.Instance.mySeatId == 3){
				mycards = gameReady.cards2;
			} else if (MonoSingleton<DDZBigBangManager>.Instance.mySeatId == 4){
				mycards = gameReady.cards3;
			}

			MonoSingleton<DDZBigBangManager>.Instance.dizhuCardNum = gameReady.landlordCard;
			MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId = gameReady.landlordSeat;
			for (int i = 0; i < myCardsTran.childCount; i++){
				myCardsTran.GetChild(i).gameObject.SetActive(false);
			}

			mycardslist.Clear();
			var _cardinfolist = new List<CardInfo>();
			for (int i = 0; i < mycards.Count; i++){
				_cardinfolist.Add(new CardInfo(mycards[i]));
			}

			_cardinfolist = CardCommon.GetCardListSorted(_cardinfolist);

			//按下来自动检测是否有炸弹，如果有，有多少张炸弹,有几个炸弹。
			mycardZhaDict = DDZBigBangCardHelper.FindZhadanList(mycards);
			SetCardList(_cardinfolist, myCardsTran, mycardslist);

			yield return null;

			var myCardsGroup = myCardsTran.GetComponent<GridLayoutGroup>();

			myCardsGroup.cellSize = new Vector2(100, 214);
			
			Sequence seq = DOTween.Sequence();
			seq.Append(DOTween.To(() => myCardsGroup.cellSize, (Vector2 x) => { myCardsGroup.cellSize = x; }, wideSpace, 0.5f).SetEase(Ease.OutBack));

			seq.AppendInterval(0.2f);
			seq.AppendCallback(() => { SetZhaSelectFrame(myCardsTran, myBombSelectFrameTran); });
			
			SoundMgr.Instance.PlayVoice("mopai");
			tipCom.ShowRoomDesc();
			SetCardsNum(gameReady);
			Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
			EventCenter.Instance.SendEvent(GameEvent.CARDPLY_RECORDER_INIT);
			if (gameReady.firstSeat != MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
				yield return new WaitForSeconds(1);
				canNext = true;
			} else{
				canNext = true;
			}
		}

		private void SetCardsNum(TableCallGameReady gameReady){
			tipCom.leftSeatCard = 27;
			tipCom.rightSeatCard = 27;
			tipCom.oppositeSeatCard = 27;
			var seatList = new List<List<int>>();
			seatList.Add(gameReady.cards0);
			seatList.Add(gameReady.cards1);
			seatList.Add(gameReady.cards2);
			seatList.Add(gameReady.cards3);
			for (int i = 0; i < seatList.Count; i++){
				if (i == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId - 1){
					tipCom.leftSeatCard = seatList[i].Count;
				} else if (i == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId - 1){
					tipCom.rightSeatCard = seatList[i].Count;
				} else if (i == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId - 1){
					tipCom.oppositeSeatCard = seatList[i].Count;
				}
			}

			leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
			rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
			oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
		}

		private IEnumerator StartJiabeiHandler(TableCallStartJiabei startJiabei){
			yield return new WaitForSeconds(0.5f);
			myoperaCom.OpreateStartJiabei(startJiabei.optime);
			leftoperaCom.OpreateAll(startJiabei.optime);
			rightoperaCom.OpreateAll(startJiabei.optime);
			oppositeoperaCom.OpreateAll(startJiabei.optime);
			canNext = true;
		}

		private IEnumerator JiabeiEndHandler(TableUserJiaBei userJiaBei){
			//加倍语音
			string jiabeiVoice = "";
			TableVoiceHelper.JiaBeiType jiabeiType = TableVoiceHelper.JiaBeiType.BuJiaBei;
			switch (userJiaBei.multi){
				case 1:
					jiabeiType = TableVoiceHelper.JiaBeiType.BuJiaBei;
					break;
				case 2:
					jiabeiType = TableVoiceHelper.JiaBeiType.JiaBei;
					break;
				case 4:
					jiabeiType = TableVoiceHelper.JiaBeiType.ChaoJiJiaBei;
					break;
			}

			//超级加倍标记
			if (userJiaBei.multi == 4){
				MonoSingleton<DDZBigBangManager>.Instance.hasSuperJiabei = true;
			}

			if (MonoSingleton<DDZBigBangManager>.Instance.mySeatId == userJiaBei.seatId){
				myoperaCom.OutShowJiabei(userJiaBei.multi);
				myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
				jiabeiVoice = TableVoiceHelper.JiaBei(MonoSingleton<DDZBigBangManager>.Instance.myGender, jiabeiType);
			} else if (MonoSingleton<DDZBigBangManager>.Instance.rightSeatId == userJiaBei.seatId){
				rightoperaCom.OutShowJiabei(userJiaBei.multi);
				rightPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
				jiabeiVoice = TableVoiceHelper.JiaBei(MonoSingleton<DDZBigBangManager>.Instance.rightGender, jiabeiType);
			} else if (MonoSingleton<DDZBigBangManager>.Instance.leftSeatId == userJiaBei.seatId){
				leftoperaCom.OutShowJiabei(userJiaBei.multi);
				leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
				jiabeiVoice = TableVoiceHelper.JiaBei(MonoSingleton<DDZBigBangManager>.Instance.leftGender, jiabeiType);
			} else if (MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId == userJiaBei.seatId){
				oppositeoperaCom.OutShowJiabei(userJiaBei.multi);
				oppositePlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
				jiabeiVoice = TableVoiceHelper.JiaBei(MonoSingleton<DDZBigBangManager>.Instance.oppositeGender, jiabeiType);
			}

			if (jiabeiVoice != null){
				SoundMgr.Instance.PlayVoice(jiabeiVoice);
			}

			if (userJiaBei.jiabei_end){
				canNext = false;
				//超级加倍播放特殊语音时等待时间更长
				if (MonoSingleton<DDZBigBangManager>.Instance.hasSuperJiabei){
					yield return new WaitForSeconds(1f); //超级加倍时延迟一秒播加倍动画
					MonoSingleton<DDZBigBangManager>.Instance.hasSuperJiabei = false;
				} else{
					yield return new WaitForSeconds(0.5f);
				}

				myoperaCom.JiabeiEnd();
				leftoperaCom.JiabeiEnd();
				rightoperaCom.JiabeiEnd();
				oppositeoperaCom.JiabeiEnd();
				canNext = true;
			}
		}

		private IEnumerator NextHandler(TableCallNext callNext){
			MonoSingleton<DDZBigBangManager>.Instance.isNewRound = callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0;
			if (MonoSingleton<DDZBigBangManager>.Instance.isNewRound){
				Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
				if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow){
					topCom.cardMakerCom.ResetCardMaker();
				}
			}

			nextTime = 0;
			if (callNext.seatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
				nextTime = callNext.opTime;
			} else{
				nextTime = callNext.seenTime;
			}

			if (callNext.seatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
				MonoSingleton<DDZBigBangManager>.Instance.isMyOutTurn = true;
				tipIndex = 0;
                TempSetOpTime = System.DateTime.Now; //理牌时间
				if (MonoSingleton<DDZBigBangManager>.Instance.isNewRound){
					yield return new WaitForSeconds(0.5f);
					rightoperaCom.ClearOutCards();
					leftoperaCom.ClearOutCards();
					oppositeoperaCom.ClearOutCards();
					myoperaCom.ClearOutCards();
					myoperaCom.OpreateNextCard(MonoSingleton<DDZBigBangManager>.Instance.isNewRound, nextTime, MonoSingleton<DDZBigBangManager>.Instance.canCatchCardsServer);
				} else{
					if (MonoSingleton<DDZBigBangManager>.Instance.canCatchCardsServer == 1){
						yield return DDZBigBangCardHelperIE.Tips(mycards, MonoSingleton<DDZBigBangManager>.Instance.topcards, MonoSingleton<DDZBigBangManager>.Instance.topCardTypeId);
						tipCard = DDZBigBangCardHelperIE.allTips;
					}

					myoperaCom.ClearOutCards();
					myoperaCom.OpreateNextCard(MonoSingleton<DDZBigBangManager>.Instance.isNewRound, nextTime, MonoSingleton<DDZBigBangManager>.Instance.canCatchCardsServer);
				}

				if (MonoSingleton<DDZBigBangManager>.Instance.canCatchCardsServer == 0){
					bottomCom.SetImgCantAffordState(true);
				}
			} else if (callNext.seatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
				if (MonoSingleton<DDZBigBangManager>.Instance.isNewRound){
					yield return new WaitForSeconds(0.5f);
					rightoperaCom.ClearOutCards();
					oppositeoperaCom.ClearOutCards();
					myoperaCom.ClearOutCards();
					leftoperaCom.ClearOutCards();
					leftoperaCom.OpreateAll(nextTime);
				} else{
					leftoperaCom.ClearOutCards();
					leftoperaCom.OpreateAll(nextTime);
				}
			} else if (callNext.seatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
				if (MonoSingleton<DDZBigBangManager>.Instance.isNewRound){
					yield return new WaitForSeconds(0.5f);
					leftoperaCom.ClearOutCards();
					oppositeoperaCom.ClearOutCards();
					myoperaCom.ClearOutCards();
					rightoperaCom.ClearOutCards();
					rightoperaCom.OpreateAll(nextTime);
				} else{
					rightoperaCom.ClearOutCards();
					rightoperaCom.OpreateAll(nextTime);
				}
			} else if (callNext.seatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
				if (MonoSingleton<DDZBigBangManager>.Instance.isNewRound){
					yield return new WaitForSeconds(0.5f);
					leftoperaCom.ClearOutCards();
					oppositeoperaCom.ClearOutCards();
					myoperaCom.ClearOutCards();
					rightoperaCom.ClearOutCards();
					oppositeoperaCom.ClearOutCards();
					oppositeoperaCom.OpreateAll(nextTime);
				} else{
					oppositeoperaCom.ClearOutCards();
					oppositeoperaCom.OpreateAll(nextTime);
				}
			}

			canNext = true;
		}

		private IEnumerator GameWinHandler(){
			//处理金币飞行，显示金币飞行开始
			MonoSingleton<DDZBigBangManager>.Instance.PlayGameWinGoldFly();
			
			ClearWinds();
			bottomCom.UpdateState(199);
			topCom.ForShowJiesuan();
			TuoguanStateSet(false);

			List<int> playCards = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.cards[MonoSingleton<DDZBigBangManager>.Instance.mySeatId - 1];
			if (playCards != null && playCards.Count > 0){
				myoperaCom.ClearOutCards();
				myoperaCom.OutCardsHandler(playCards, mycardslist, _cardPrefab_M, 0, 0, true, 1);
			} else{
				DDZBigBangTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2.0f);
			}

			playCards = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.cards[MonoSingleton<DDZBigBangManager>.Instance.rightSeatId - 1];
			if (playCards != null && playCards.Count > 0){
				rightoperaCom.ClearOutCards();
				rightoperaCom.OutCardsHandler(playCards, _cardPrefab_M, 0, 0, true);
			} else{
				DDZBigBangTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2.0f);
			}

			playCards = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.cards[MonoSingleton<DDZBigBangManager>.Instance.leftSeatId - 1];
			if (playCards != null && playCards.Count > 0){
				leftoperaCom.ClearOutCards();
				leftoperaCom.OutCardsHandler(playCards, _cardPrefab_M, 0, 0, true);
			} else{
				DDZBigBangTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2.0f);
			}

			playCards = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.cards[MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId - 1];
			if (playCards != null && playCards.Count > 0){
				oppositeoperaCom.ClearOutCards();
				oppositeoperaCom.OutCardsHandler(playCards, _cardPrefab_M, 0, 0, true);
			} else{
				DDZBigBangTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", oppositePlayerHead.fxHeadUiPos, 2.0f);
			}

			myoperaCom.GrayOutAllCard();
			leftoperaCom.GrayOutAllCard();
			rightoperaCom.GrayOutAllCard();
			oppositeoperaCom.GrayOutAllCard();
			
			leftPlayerHead.SwitchHeadClick(false);
			rightPlayerHead.SwitchHeadClick(false);
			oppositePlayerHead.SwitchHeadClick(false);
			myPlayerHead.SwitchHeadClick(false);

			
			bool isWin =  MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId ==
			             (MonoSingleton<DDZBigBangManager>.Instance.gameWinData.dizhuwin == 1);
			
			SoundMgr.Instance.MuteBGInTime(6f);
			SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
			SoundMgr.Instance.PlayVoice(isWin ? "victory" : "failure");


			yield return new WaitForSeconds(1);
			float _delay = 0;
			
			if (MonoSingleton<DDZBigBangManager>.Instance.gameWinData.stat.topCardTypeId == 14) {
				_delay = 1.5f;
			}
			
			yield return new WaitForSeconds(_delay);

			//方框到记分器的动画，等待
			if (BFGetBulletMgr.Instance.showBulletRewardGetEff){
				yield return new WaitForSeconds(1.5f);
			}
			
			var selfWin = false; //自己是否获胜
			float _delayTime = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.stat.chuntian > 1 ? 1.1f : 0.6f;
			if (MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
				if (MonoSingleton<DDZBigBangManager>.Instance.gameWinData.dizhuwin == 1){
					DDZBigBangTableFxCtrl.Instance.PlayFx_HML("dizhushengli/dizhushengli.prefab", transform, _delayTime);
					selfWin = true;
				} else{
					DDZBigBangTableFxCtrl.Instance.PlayFx_HML("dizhushibai/dizhushibai.prefab", transform, _delayTime);
				}
			} else{
				if (MonoSingleton<DDZBigBangManager>.Instance.gameWinData.dizhuwin == 1){
					DDZBigBangTableFxCtrl.Instance.PlayFx_HML("nongminshibai/nongminshibai.prefab", transform, _delayTime);
				} else{
					DDZBigBangTableFxCtrl.Instance.PlayFx_HML("nongminshengli/nongminshengli.prefab", transform, _delayTime);
					selfWin = true;
				}
			}

			yield return new WaitForSeconds(_delayTime);

			yield return PlayJiesuanEffect(MonoSingleton<DDZBigBangManager>.Instance.gameWinData.roleEffects);
			DDZBigBangJiesuanMgr.Instance.ParseMsgGameWin();
			
			if (MonoSingleton<DDZBigBangManager>.Instance.gameWinData.stat.chuntian > 1){
				DDZBigBangTableFxCtrl.Instance.PlayFx_HML("chuntian/chuntian.prefab", transform, 2.5f);
				string _voice = TableVoiceHelper.ChunTian(MonoSingleton<DDZBigBangManager>.Instance.myGender, selfWin);
				if (_voice != null){
					SoundMgr.Instance.PlayVoice(_voice);
				}
			}
			
			canNext = true;
		}

		private void ResetMyCards(Transform ptrans){
			for (int i = 0; i < ptrans.childCount; i++){
				if (ptrans.GetChild(i).gameObject.activeSelf){
					var item = ptrans.GetChild(i).GetComponent<DDZBigBangCardEndgameClickable>();
					item.SetZhaShow(false);
					item.SetAnCardShow(false);
					item.SetCardGray(false);
					item.SetCanClick(true);
					perBombValue = -1;
					isShowAnCardSign = false;
				}
			}

			bool isShowDizhu = MonoSingleton<DDZBigBangManager>.Instance.mySeatId == MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
			for (int i = 0; i < ptrans.childCount; i++){
				var item = ptrans.GetChild(i).GetComponent<DDZBigBangCardEndgameClickable>();
				if (item.gameObject.activeSelf){
					int cardKey = DDZBigBangCardHelperVersion2.GetCardKey(item.cardnum);
					if (mycardZhaDict.ContainsKey(cardKey)){
						if (perBombValue != cardKey){
							item.SetZhaShow(true);
							List<int> _num = mycardZhaDict[cardKey];
							item.SetZhaText(_num.Count);
							perBombValue = cardKey;
						}
					}

					//非地主需要显示暗牌
					if (!isShowDizhu && item.cardnum == MonoSingleton<DDZBigBangManager>.Instance.dizhuCardNum && !isShowAnCardSign){
						isShowAnCardSign = true;
						item.SetAnCardShow(true);
					}
				}
			}
		}

		private void SetCardClickState(Transform ptrans, bool canClick){
			for (int i = 0; i < ptrans.childCount; i++){
				var item = ptrans.GetChild(i).GetComponent<DDZBigBangCardEndgameClickable>();
				item.SetSelected(false, false);
				if (item.cardnum == MonoSingleton<DDZBigBangManager>.Instance.dizhuCardNum){
					//换牌的时候地主牌不能选择
					item.SetCardGray(!canClick);
					item.SetCanClick(canClick);
				}
			}
		}

		private void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<DDZBigBangCardEndgameClickable> savelist, bool initShow = true, List<CardInfo> baseCardInfoList = null){
			if (cardInfoList == null || _cardPrefab == null){
				return;
			}

			HideAllMyCards();
			savelist.Clear();
			bool isShowDizhu = MonoSingleton<DDZBigBangManager>.Instance.mySeatId == MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
			var ldz = MonoSingleton<DDZBigBangManager>.Instance.mySeatId == MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId;
            
            
			List<int> indexList = new List<int>();
			for (int i = 0; i < cardInfoList.Count; i++)
			{
				DDZBigBangCardEndgameClickable card;
				if (i < ptrans.childCount)
				{
					card = ptrans.GetChild(i).GetComponent<DDZBigBangCardEndgameClickable>();					
				}
				else {

					var pred = Instantiate(_cardPrefab, ptrans);
					var trans = pred.transform;
					trans.LocalNormalize();
					card = trans.gameObject.AddComponent<DDZBigBangCardEndgameClickable>();
					card.transform.Find("Panel").SetTransActive(false);
					if (ptrans == myCardsTran)
					{
						EventTriggerListener.GetListener(card.gameObject).onPointerDown += OnPointerDown_Handler;
						EventTriggerListener.GetListener(card.gameObject).onPointerUp += OnPointerUp_Handler;
						EventTriggerListener.GetListener(card.gameObject).onPointerEnter += OnPointerEnter_Handler;
					}
				}
				savelist.Add(card);

				card.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
				card.gameObject.SetActive(true);
				if (baseCardInfoList == null)
				{
					card.ResetLocalPosition();
					card.SetSelected(false, false);
					card.transform.Find("Panel").SetTransActive(true);
				}
				else
				{
					for (int j = 0; j < baseCardInfoList.Count; j++)
					{
						if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum && indexList.IndexOf(i) == -1 && indexList.Count < 4)
						{
							card.SetSelected(false, false);
							card.transform.Find("Panel").SetTransActive(false);
							indexList.Add(i);
							baseCardInfoList.RemoveAt(j);
							break;
						}
					}
				}
				card.SetDizhuShow(false);
				card.SetAnDizhuShow(false);
				card.SetZhaShow(false);
				card.SetAnCardShow(false);
				perBombValue = -1;
				isShowAnCardSign = false;
			}

			if (baseCardInfoList != null)
			{
				StartCoroutine(AddBaseCards(cardInfoList, ptrans, indexList));
			}
			

			//最后一张地主可以炸谁 && 非地主的人最后地主牌是谁 && 最后一张暗地主可以炸谁
			var _lastCard = ptrans.GetChild(ptrans.childCount - 1)?.GetComponent<DDZBigBangCardEndgameClickable>();
			_lastCard?.SetDizhuShow(isShowDizhu);
			_lastCard?.SetAnCardShow(ldz);
		}

		private void SetZhaSelectFrame(Transform cardsTran, Transform ptrans)
		{
			for (int i = 0; i < myBombSelectFrameTran.childCount; i++)
			{
				Destroy(myBombSelectFrameTran.GetChild(i).gameObject);
			}

			Transform item;
			Vector2 spacing;
			
			var size = cardsTran.GetComponent<GridLayoutGroup>().cellSize;
			spacing = cardsTran.GetComponent<GridLayoutGroup>().spacing;
			
			float width = size.x;
			float height = size.y + 30;
			float offsetWidth = width + spacing.x;
			
			for (int i = 0; i < cardsTran.childCount; i++){
				item = cardsTran.GetChild(i);
				int cardKey = DDZBigBangCardHelperVersion2.GetCardKey(item.GetComponent<DDZBigBangCardEndgameClickable>().cardnum);
				if (mycardZhaDict.ContainsKey(cardKey)){

					int childIndex = i + mycardZhaDict[cardKey].Count - 1;
					if (childIndex >= cardsTran.childCount)
					{
						return;
					}
					Transform item1 = cardsTran.GetChild(childIndex);
					
					var pos = item.localPosition;
					var pos1 = item1.localPosition;

					var frameTran = Instantiate(mySelectFrameTran, ptrans);
					float fwidth = pos1.x - pos.x + width;
					if(childIndex != cardsTran.childCount - 1)
					{
						fwidth = offsetWidth * mycardZhaDict[cardKey].Count;
					}
					fwidth += 22;
					frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(fwidth, height);
					frameTran.localPosition = new Vector3(pos.x -width/2-5, pos.y, pos.z);
					frameTran.gameObject.SetActive(true);
					var img = frameTran.GetComponent<Image>();
					img.color = new Color(img.color.r, img.color.g, img.color.b, 0);
					img.DOColor(new Color(img.color.r, img.color.g, img.color.b, 1), 0.5f).SetLoops(6, LoopType.Yoyo).OnComplete(() =>
					{
						Destroy(frameTran.gameObject);
					});
					
					i = childIndex;
				}
			}
		}

		IEnumerator AddBaseCards(List<CardInfo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
			
			//底牌剩下牌之后再往中间回正
			yield return new WaitForSeconds(0.05f);
			
			DDZBigBangCardEndgameClickable card;
			for (int i = 0; i < cardInfoList.Count; i++)
            {
				card = ptrans.GetChild(i).GetComponent<DDZBigBangCardEndgameClickable>();
				if (basecardIndexList.IndexOf(i) == -1)
				{					
					card.ResetLocalPosition();
					card.SetSelected(false, false);
					card.transform.Find("Panel").SetTransActive(true);
				}
				else
				{
					card.SetBaseCardAniInitShow();
					CanvasGroup canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(card.gameObject);
					canvasGroup.alpha = 0;
					DOTween.To(() => { return canvasGroup.alpha; }, x => canvasGroup.alpha = x, 1.0f, 0.25f).SetEase(Ease.Linear);
					card.SetBaseCardDownAni();
				}
			}
			lockCards = true;
			yield return new WaitForSeconds(1.5f);
			lockCards = false;
		}

		/// <summary>
		/// 重新设置手牌中的地主Icon显示
		/// </summary>
		private void ResetDizhuIconShow(){
			bool isdizhu = MonoSingleton<DDZBigBangManager>.Instance.mySeatId == MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
			if (!isdizhu){
				return;
			}

			for (int i = myCardsTran.childCount - 1; i >= 0; i--){
				if (myCardsTran.GetChild(i).gameObject.activeSelf){
					myCardsTran.GetChild(i).GetComponent<DDZBigBangCardEndgameClickable>().SetDizhuShow(isdizhu);
					return;
				}
			}
		}

		private void ResetAnDizhuIconShow(){
			bool isAnDizhu = MonoSingleton<DDZBigBangManager>.Instance.mySeatId == MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId;
			if (!isAnDizhu){
				return;
			}

			for (int i = myCardsTran.childCount - 1; i >= 0; i--){
				if (myCardsTran.GetChild(i).gameObject.activeSelf){
					myCardsTran.GetChild(i).GetComponent<DDZBigBangCardEndgameClickable>().SetAnDizhuShow(isAnDizhu);
					return;
				}
			}
		}

		public void OnPointerDown_Handler(GameObject go, PointerEventData eventData){
			//加上 tuoguan 的判断
			if(lockCards || tuoguan)
			{
				return;
			}
			idnexCards = go.GetComponent<DDZBigBangCardEndgameClickable>();
			OnPointerEnter_Handler(go, eventData);
		}

		public void OnPointerUp_Handler(GameObject go, PointerEventData eventData){
            
			//加上 tuoguan 的判断
			if(lockCards || tuoguan)
			{
				return;
			}
			setSelectEndStat();
			EventCenter.Instance.SendEvent(GameEvent.GUIDE_REMIND_IN_TABLE);
			SoundMgr.Instance.PlayVoice("click_cards");
		}
		private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
		{
			if (idnexCards == null)
			{
				return;
			}
			if (lockCards || tuoguan)
			{
				return;
			}
			endindexCards = go.GetComponent<DDZBigBangCardEndgameClickable>();
			setSelectStat();
		}

        private void setSelectEndStat(){
			if (lockCards || tuoguan){
				return;
			}

			if (idnexCards == null || endindexCards == null){
				return;
			}

			List<int> cardList = new List<int>();
			List<int> actveCard = new List<int>();
			List<int> noActiveCard = new List<int>();
			int index = mycardslist.IndexOf(idnexCards);
			int endIndex = mycardslist.IndexOf(endindexCards);
			if (index > endIndex){
				for (int i = 0; i < mycardslist.Count; i++){
					if (i <= index && i >= endIndex && mycardslist[i].gameObject.activeSelf){
						if (!mycardslist[i].IsSelected() && mycardslist[i].IsCanClick() == true){
							cardList.Add(mycardslist[i].cardnum);
							actveCard.Add(i);
						} else{
							noActiveCard.Add(i);
						}
					}

					if (mycardslist[i].IsCanClick() == true){
						mycardslist[i].SetSelecting(false);
					}
				}
			} else{
				for (int i = 0; i < mycardslist.Count; i++){
					if (i >= index && i <= endIndex && mycardslist[i].gameObject.activeSelf){
						if (!mycardslist[i].IsSelected() && mycardslist[i].IsCanClick() == true){
							cardList.Add(mycardslist[i].cardnum);
							actveCard.Add(i);
						} else{
							noActiveCard.Add(i);
						}
					}

					if (mycardslist[i].IsCanClick() == true){
						mycardslist[i].SetSelecting(false);
					}
				}
			}

			for (int i = 0; i < mycardslist.Count; i++)
			{
				if (actveCard.IndexOf(i) != -1)
				{
					mycardslist[i].SetSelected(true, true);
				}

				if (noActiveCard.IndexOf(i) != -1)
				{
					mycardslist[i].SetSelected(false, true);
				}
			}

			idnexCards = null;
			endindexCards = null;
			CheckSelectCardsNum();
		}

		private void setSelectStat(){
			if (tuoguan){
				return;
			}

			if (idnexCards == null || endindexCards == null){
				return;
			}

			int index = mycardslist.IndexOf(idnexCards);
			int endIndex = mycardslist.IndexOf(endindexCards);

			if (index > endIndex){
				for (int i = 0; i < mycardslist.Count; i++){
					if (i <= index && i >= endIndex){
						if (mycardslist[i].IsCanClick()){
							mycardslist[i].SetSelecting(true);
						} else{
							GameCommon.ShowTips("地主牌不可以交换");
						}
					} else if (mycardslist[i].IsCanClick()){
						mycardslist[i].SetSelecting(false);
					}
				}
			} else{
				for (int i = 0; i < mycardslist.Count; i++){
					if (i >= index && i <= endIndex){
						if (mycardslist[i].IsCanClick()){
							mycardslist[i].SetSelecting(true);
						} else{
							GameCommon.ShowTips("地主牌不可以交换");
						}
					} else if (mycardslist[i].IsCanClick()){
						mycardslist[i].SetSelecting(false);
					}
				}
			}
		}

		private void TuoguanStateSet(bool state){
			bottomCom.TuoguanHandler(state);
			tuoguan = state;
			foreach (var item in mycardslist){
				item.SetSelected(false, true);
				item.SetCardGray(state);
			}
		}

		private void ChangeBaseHideCardShow(int isShow){
		}

		private void UpdateMyChipInfo(){
			myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
		}

		private void SetBaseCardShow(object param){
			ShowBaseCardParam info = (ShowBaseCardParam)param;
			if (param != null && basecardShow != null && (basecardShow.Count > 0)){
				_usedBaseCardItem = true;
				topCom.SetBaseCardShow(basecardShow, info.bcdesc, info.bcmulti);
				bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<DDZBigBangManager>.Instance.tableInfo.config.basemulti, info.bcmulti);
			}
		}

		private void UpdateDecoratin(){
			if (!Singleton<DecorationMgr>.Instance.all_wear_change){
				return;
			}

			myPlayerHead.UpdateMyPlayerDecoratin();
			if (swapCardsComment != null){
				if (swapCardsComment.tableClock != null){
					swapCardsComment.tableClock.SetDecoration(1001);
				}

				if (swapCardsComment.getCardsClock != null){
					swapCardsComment.getCardsClock.SetDecoration(1001);
				}
			} else{
				Debug.LogError("闹铃皮肤更新有bug");
			}

			myoperaCom.tableClock.SetDecoration(1001);
			topCom.Updateredpoint();
		}

		private void showSelectCardsTypeAni(){
			MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
			int cardNum = GetSelectCards().Count;
			if (cardNum < 4){
				return;
			}

			int len;
			int nowType = DDZBigBangCardHelper.GetBombType(GetSelectCards(), out len);
			if (nowType != 0){
				Vector3 pos = GetFirePosition();
				MonoSingleton<DDZTableCardEff>.Instance.showZhaDanFire(pos, cardNum);
			}
		}

		private Vector3 GetFirePosition(){
			Vector3 _pos = new Vector3(-1, -1, -1);
			List<int> cards = GetSelectCards();
			if (cards.Count > 0){
				foreach (var item in mycardslist){
					if (cards[0] == item.cardnum && item.IsSelected() && item.gameObject.activeSelf && item.EffPos != null){
						_pos = item.EffPos.position;
						break;
					}
				}
			}

			return _pos;
		}

		private List<int> GetSelectCards(){
			List<int> cards = new List<int>();
			foreach (var item in mycardslist){
				if (item.IsSelected() && item.gameObject.activeSelf){
					cards.Add(item.cardnum);
				}
			}

			return cards;
		}

		//亮地主
		private void ShowBrightIdBtn(){
			ResetMyCards(myCardsTran);
			int time = MonoSingleton<DDZBigBangManager>.Instance.brightIdentutyTime;
			myoperaCom.ShowBright(true, time);
			tipCom.ShowIdentityMsg(true, MonoSingleton<DDZBigBangManager>.Instance.myIdentity);
			topCom.SetDiZhuCardNum(MonoSingleton<DDZBigBangManager>.Instance.dizhuCardNum);
			if (MonoSingleton<DDZBigBangManager>.Instance.myIdentity == 1){
				GameCommon.ShowBottomTips("您为明地主，请等待他人是否表明身份!");
			}

			if (MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
				myPlayerHead.ShowDiZhuTag(true, MonoSingleton<DDZBigBangManager>.Instance.myIdentity);
				myoperaCom.ShowBright(false, 0);
			} else if (MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
				leftPlayerHead.ShowDiZhuTag(true, 1);
			} else if (MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
				rightPlayerHead.ShowDiZhuTag(true, 1);
			} else if (MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
				oppositePlayerHead.ShowDiZhuTag(true, 1);
			}
		}

		private void OnRecBrightStart(TableCallGameReady brightData){
			float _delayTime = 2f;
			var seq = DOTween.Sequence();
			seq.AppendInterval(_delayTime);
			seq.AppendCallback(() =>
			{
				canNext = true;
				MonoSingleton<DDZBigBangManager>.Instance.myIdentity = brightData.identity;
				MonoSingleton<DDZBigBangManager>.Instance.brightIdentutyTime = brightData.opTime;
				myPlayerHead.ShowDiZhuTag(true, brightData.identity);

				Transform pos = myPlayerHead.dizhumaoPos;
				if (MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
					pos = myPlayerHead.dizhumaoPos;
				} else if (MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
					pos = leftPlayerHead.dizhumaoPos;
				} else if (MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
					pos = rightPlayerHead.dizhumaoPos;
				} else if (MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
					pos = oppositePlayerHead.dizhumaoPos;
				}

				dizhuCardFlyCom.PlayDizhuCardFly(pos, brightData.landlordCard);
			});
		}

		private void OnRecBrightUser(TableBrightIdentityUser brightUserData){
			//点击亮牌按钮或者出现操作倒计时结束
			if (brightUserData.seatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
				myoperaCom.ShowBright(false, 0);
				tipCom.ShowIdentityMsg(false, 0);
				myoperaCom.ShowBrightImage(brightUserData.isReveal + 1);
			} else if (brightUserData.seatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
				leftoperaCom.ShowBrightImage(brightUserData.isReveal + 1);
			} else if (brightUserData.seatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
				rightoperaCom.ShowBrightImage(brightUserData.isReveal + 1);
			} else if (brightUserData.seatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
				oppositeoperaCom.ShowBrightImage(brightUserData.isReveal + 1);
			}

			if (brightUserData.isReveal == 1){
				int base_mul = MonoSingleton<DDZBigBangManager>.Instance.tableInfo.config.basemulti;
				base_mul *= brightUserData.revealMultiple;
				bottomCom.SetBrightMultipleAni(brightUserData.revealMultiple.ToString(), base_mul);
			}
		}

		private void ClearnBrightState(){
			myoperaCom.ShowBrightImage(0);
			leftoperaCom.ShowBrightImage(0);
			rightoperaCom.ShowBrightImage(0);
			oppositeoperaCom.ShowBrightImage(0);
			tipCom.ShowIdentityMsg(false, 0);
			swapCardsComment.SetSelectOpState(false);
		}

		//明牌结束
		private void OnRecBrightEnd(TableBrightIdentityEnd brightEndData){
			ClearnBrightState();
			foreach (var item in brightEndData.identity){
				if (item.Value != 0){
					if (int.Parse(item.Key) == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
						if (item.Value == 2){
							MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId = int.Parse(item.Key);
							dizhuMaoFlyCom.PlayAnDizhumaoFly(myPlayerHead._dizhuMao, MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId);
						} else{
							myPlayerHead.ShowDiZhuTag(true, item.Value);
						}
					} else if (int.Parse(item.Key) == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
						if (item.Value == 2){
							MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId = int.Parse(item.Key);
							dizhuMaoFlyCom.PlayAnDizhumaoFly(leftPlayerHead._dizhuMao, MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId);
						} else{
							leftPlayerHead.ShowDiZhuTag(true, item.Value);
						}
					} else if (int.Parse(item.Key) == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
						if (item.Value == 2){
							MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId = int.Parse(item.Key);
							dizhuMaoFlyCom.PlayAnDizhumaoFly(rightPlayerHead._dizhuMao, MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId);
						} else{
							rightPlayerHead.ShowDiZhuTag(true, item.Value);
						}
					} else if (int.Parse(item.Key) == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
						if (item.Value == 2){
							MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId = int.Parse(item.Key);
							dizhuMaoFlyCom.PlayAnDizhumaoFly(oppositePlayerHead._dizhuMao, MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId);
						} else{
							oppositePlayerHead.ShowDiZhuTag(true, item.Value);
						}
					}
				}
			}
		}

		private void OnRecSelectStart(TableSelectCardsStart selectStartData){
			MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
			ClearnBrightState();
			SetCardClickState(myCardsTran, false);
			float dlTime = 1f;
			GameCommon.DelayExecute(dlTime, (args) => {

				selectStartData.opTime -= (int)dlTime;
				swapCardsComment.initSelectStartData(selectStartData);

			});

		}

		//换牌收到某个人消息
		private void OnRecSelectUser(TableSelectCardsUser selectUserData){
			if (selectUserData.seatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
				MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
				MonoSingleton<DDZBigBangManager>.Instance.selectCards = selectUserData.outCards;
				swapCardsComment.SetSelectOpState(false);
				mycards = selectUserData.cards;
				mycardZhaDict = DDZBigBangCardHelper.FindZhadanList(mycards);
				HideMyCard(selectUserData.outCards);
				ResetMyCards(myCardsTran);
				SetCardClickState(myCardsTran, true);
			}

			UpdatePlayerCardNum(selectUserData.seatId, selectUserData.cards.Count);
			//换牌显示当前人
			swapCardsComment.ShowSelectCardsBg(selectUserData.seatId);
		}

		private void HideMyCard(List<int> cards){
			foreach (var item in cards){
				foreach (var card in mycardslist){
					if (card.cardnum == item && card.gameObject.activeSelf){
						card.gameObject.SetActive(false);
						break;
					}
				}
			}
		}
		private void HideAllMyCards() 
		{
			for (int i = 0; i < myCardsTran.childCount; i++)
			{
				myCardsTran.GetChild(i).gameObject.SetActive(false);
			}
		}


		private void OnRecSelectEnd(TableSelectCardsEnd selectEndData){
			MonoSingleton<DDZBigBangManager>.Instance.selectGetCards = selectEndData.inCards;
			swapCardsComment.OnSelectEnd(selectEndData, topCom._flyPos.transform.position);
		}
		//提示打牌最佳组合。
		private void OnClickSelectTips(){
			var tipCard = DDZBigBangCardHelperIE.THChoose(mycards);
			TipSelectCards(tipCard);
		}

		private void TipSelectCards(List<int> tipCard){
			foreach (var item in mycardslist){
				item.SetSelected(false, true);
			}

			if (tipCard.Count > 0){
				foreach (var item in tipCard){
					for (int i = 0; i < mycardslist.Count; i++){
						if (mycardslist[i].cardnum == item && mycardslist[i].gameObject.activeSelf && !mycardslist[i].IsSelected()){
							mycardslist[i].SetSelected(true, true);
							break;
						}
					}
				}
			}

			CheckSelectCardsNum();
		}

		//获取已选择要交换的牌，判断是否能选择完成
		private void CheckSelectCardsNum(){
			int selectedCount = 0;
			foreach (var item in mycardslist){
				if (item.IsSelected() && item.gameObject.activeSelf){
					selectedCount++;
				}
			}

			swapCardsComment.SetConfirmCanState(selectedCount == 4);
			if (selectedCount == 4){
				MonoSingleton<DDZBigBangManager>.Instance.selectCards.Clear();
				foreach (var item in mycardslist){
					if (item.IsSelected() && item.gameObject.activeSelf){
						MonoSingleton<DDZBigBangManager>.Instance.selectCards.Add(item.cardnum);
					}
				}
			}
		}
		#region 弃牌逻辑
		private void OnRecDiscardCardsStart(TableDiscardCardsStart discardCardsStart){
			swapCardsComment.initDiscardStartData(discardCardsStart);
		}

		private void OnRecDiscardCardsUser(TableDiscardCardsUser discardCardsUser){
			//显示头像框自己或者其他人
			swapCardsComment.ShowDiscardCardsBg(discardCardsUser);
			if (discardCardsUser.seatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId){
				myoperaCom.ShowQiPaiImage(discardCardsUser.dropCards.Count > 0 ? 0 : 1);
				var listCard = new List<int>();
				bool _canSave;
				foreach (var item in MonoSingleton<DDZBigBangManager>.Instance.selectGetCards){
					_canSave = true;
					foreach (var tps in discardCardsUser.dropCards){
						if (tps == item){
							_canSave = false;
							break;
						}
					}

					if (_canSave){
						listCard.Add(item);
					}
				}

				var listCardinfo = new List<CardInfo>();
				for (int i = 0; i < listCard.Count; i++){
					listCardinfo.Add(new CardInfo(listCard[i]));
				}

				listCardinfo = CardCommon.GetCardListSorted(listCardinfo);

				mycards = discardCardsUser.cards;
				var mycardsinfo = new List<CardInfo>();
				for (int i = 0; i < mycards.Count; i++){
					mycardsinfo.Add(new CardInfo(mycards[i]));
				}
				
				mycardsinfo = CardCommon.GetCardListSorted(mycardsinfo);
				mycardZhaDict = DDZBigBangCardHelper.FindZhadanList(mycards);
				SetCardList(mycardsinfo, myCardsTran, mycardslist, false, listCardinfo);
				ResetMyCards(myCardsTran);
				MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
			} else if (discardCardsUser.seatId == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
				leftoperaCom.ShowQiPaiImage(discardCardsUser.dropCards.Count > 0 ? 0 : 1);
			} else if (discardCardsUser.seatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
				rightoperaCom.ShowQiPaiImage(discardCardsUser.dropCards.Count > 0 ? 0 : 1);
			} else if (discardCardsUser.seatId == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
				oppositeoperaCom.ShowQiPaiImage(discardCardsUser.dropCards.Count > 0 ? 0 : 1);
			}

			UpdatePlayerCardNum(discardCardsUser.seatId, discardCardsUser.cards.Count);
		}

		private void OnRecDiscardCardsEnd(TableDiscardCardsEnd discardCardsEnd){
			myoperaCom.ShowQiPaiImage(0);
			leftoperaCom.ShowQiPaiImage(0);
			rightoperaCom.ShowQiPaiImage(0);
			oppositeoperaCom.ShowQiPaiImage(0);
			MonoSingleton<DDZBigBangManager>.Instance.discardCard = discardCardsEnd.discardCards;
			swapCardsComment.ShowAllPlayerDiscardCards(MonoSingleton<DDZBigBangManager>.Instance.discardCard);
			swapCardsComment.SetGetCardsCanState(false);
			topCom.bigBangDiscard.initDiscardCard();
			var seq = DOTween.Sequence();
			seq.AppendInterval(1f); //收牌的时候展示自己收的牌
			seq.AppendCallback(() => { swapCardsComment.ShowDiscardCardsAni(); });
		}

		private void OnDiscardShowAni(){
			topCom.DiscardNodeAni();
			swapCardsComment.SetSwapCommentState(false);
			swapCardsComment.SetSwapFinish(true);
		}
		#endregion

		private void OnDealRefund(TableInfo _tableInfo)
		{
			if (_tableInfo.refundCardInfo != null)
			{
				if (_tableInfo.refundCardInfo[MonoSingleton<DDZBigBangManager>.Instance.mySeatId - 1].refundCard)
				{
					myPlayerHead.ShowRefundCard(true);
				}
				if (_tableInfo.refundCardInfo[MonoSingleton<DDZBigBangManager>.Instance.leftSeatId - 1].refundCard)
				{
					leftPlayerHead.ShowRefundCard(false);
				}
				if (_tableInfo.refundCardInfo[MonoSingleton<DDZBigBangManager>.Instance.rightSeatId - 1].refundCard)
				{
					rightPlayerHead.ShowRefundCard(false);
				}
				if (_tableInfo.refundCardInfo[MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId - 1].refundCard)
				{
					oppositePlayerHead.ShowRefundCard(false);
				}
			}
		}

		private void UpdatePlayerCardNum(int seat, int cardNum){
			//弃牌时候返回剩下的手牌数量
			if (seat == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId){
				tipCom.leftSeatCard = cardNum;
				leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
			} else if (seat == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
				tipCom.rightSeatCard = cardNum;
				rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
			} else if (seat == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){
				tipCom.oppositeSeatCard = cardNum;
				oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
			}
		}

		private void UpdateMyHandCards(List<int> cards){
			mycards = cards;
			List<CardInfo> _myCardsinfo = new List<CardInfo>();
			for (int i = 0; i < mycards.Count; i++){
				_myCardsinfo.Add(new CardInfo(mycards[i]));
			}

			_myCardsinfo = CardCommon.GetCardListSorted(_myCardsinfo);
			mycardZhaDict = DDZBigBangCardHelper.FindZhadanList(mycards);
			SetCardList(_myCardsinfo, myCardsTran, mycardslist, false);
			ResetMyCards(myCardsTran);
		}

		#region 进入房间返回任务按钮
		public void CheckShowTargetTask()
		{
			if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
			{
				GameObjectEx.SetActiveEx(targetTaskNode.gameObject, true);
				if (targetTaskNode.childCount <1)
				{
					targetTaskNode.gameObject.AddComponent<UITargetTaskBtnView>();
				}
				else
				{
					targetTaskNode.gameObject.GetComponent<UITargetTaskBtnView>().RefrashUI();
				}

			}
			else
			{
				GameObjectEx.SetActiveEx(targetTaskNode.gameObject, false);
			}
		}

		public void HideTargetTask()
		{
			GameObjectEx.SetActiveEx(targetTaskNode.gameObject, false);
		}
		#endregion

	}
}
