/*
 * Drives a village screen that shows the village's details, its animal pen, its activities and its
 * news. initView looks up every child node by a fixed path and wires the buttons. It then asks
 * VillageOfAnchorMgr for the details and the news, and starts a loop that requests pen data every
 * 60 seconds. The manager's replies fill VillageMainData, VillageSheepData and VillageNewsData and
 * raise the events registered in OnAddListener. The handlers for those events read that data back
 * and redraw the text, buttons and animals. The pen is a fixed set of slot transforms split
 * between a shown list and a hidden list; each add or remove moves one random slot from one list
 * to the other and fades that slot's animal in or out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
	/// <summary>
	/// Handlers read fields assigned by the Init methods, so no event should reach this view before
	/// initView has run.
	/// </summary>
	public class UIVillageOfAnchorMainView : UIAniBaseView
	{
		/// <summary>
		/// Currency counters in the top-right corner, all refreshed together by UpDataDiamond.
		/// </summary>
		private Text _coinNum;
		private Text _diamondNum;
		private Text _fukaNum;
		
		//抽奖主
		private Text villageName;
		private Text fansNum;
		private Text boomNum;
		
		//抽奖者
		private Text canFeed;
		private Text currCollect;
		private Text allCollect;
		
		private Text allSheepWorth;
		/// <summary>
		/// Label on the collect button; UpdateIntroduction replaces its text when the animal type
		/// is "sheep".
		/// </summary>
		private Text getCoinName;
		
		private URLRawImage villageIcon;
		
		/// <summary>
		/// Follow and cancel-follow images are shown opposite to each other, and both are hidden
		/// when the viewer is the anchor.
		/// </summary>
		private Transform followImg;
		private Transform cancleFollowImg;
		
		private Transform activeScrContent;
		private Transform starActive;
		
		/// <summary>
		/// Template node that is cloned when there are more news entries than items already under
		/// newsScrContent.
		/// </summary>
		private Transform newsItem;
		private Transform newsScrContent;
		
		private Transform sheepflodAnchor;
		private Transform sheepflodPlayer;
		/// <summary>
		/// Template cloned into empty pen slots; it starts as the chicken node and
		/// UpdateIntroduction swaps it for the sheep node.
		/// </summary>
		private Transform sheepPrefab;
		private Transform foodPrefab;
		/// <summary>
		/// A single gold animation node that ShowAniChickenCoin moves above a random animal each
		/// time it plays.
		/// </summary>
		private Transform chickenGoldPrefab;//鸡吐金币
		private SkeletonGraphic foodSkeleton;
		private UIVillageOfAnchorMainDogView dogPrefab;
		
		private Button feedBtn;
		private Button collectBtn;

		private Button fudaiBtn;
		private Button honorBtn;
		private GameObject fudaiRedPoint;

		private Coroutine flyCoin;
		/// <summary>
		/// Six-second pause between gold animations, created once and reused on every pass of the
		/// loop.
		/// </summary>
		private WaitForSeconds wait = new WaitForSeconds(6f);
		/// <summary>
		/// Pause between pen requests, built in initView from time.
		/// </summary>
		private WaitForSeconds waitForSeconds;
		
		/// <summary>
		/// Every child of the sheepNode container sits in exactly one of these two lists; all of
		/// them start in the hidden list.
		/// </summary>
		private List<Transform> showSheepNodeList = new List<Transform>();
		private List<Transform> hideSheepNodeList = new List<Transform>();

		private UIVillageOfAnchorBarrageView barrageView;
		
		/// <summary>
		/// Seconds between pen requests; ShowSheepCoin also spreads its waits over this span.
		/// </summary>
		private int time = 60;
		/// <summary>
		/// Collect cooldown flag: cleared on each accepted collect and set again by ResetState two
		/// seconds later.
		/// </summary>
		private bool isCanClick = true;
		/// <summary>
		/// Guards the feed reaction sequence so that repeated feed events do not stack it.
		/// </summary>
		private bool isFeeding = false;

		Color32 normalColor = new Color32(172, 74, 22, 255);
		Color32 zeroColor = new Color32(251, 43, 43, 255);
		/// <summary>
		/// True when the village's animal type is "sheep"; it picks the sheep sound and the feed
		/// reaction state.
		/// </summary>
		private bool isStar;
		/// <summary>
		/// Lets UpDateSheeps start the gold loop only on its first call.
		/// </summary>
		private bool isCanShowCoin = true;
		/// <summary>
		/// The gold loop keeps running only while this is true; UpDateSheepWorth clears it once the
		/// pen's total worth reaches the threshold.
		/// </summary>
		private bool isCanAddCoin = true;
		
		/// <summary>
		/// The Init methods must run before the two requests, because the replies raise events
		/// whose handlers use the fields those methods assign.
		/// </summary>
		public override void initView()
		{
			waitForSeconds = new WaitForSeconds(time);
			
			InitIntroduction();
			InitUpRight();
			InitSheepfold();
			InitStore();
			InitActive();
			InitDynamic();
			VillageOfAnchorMgr.Instance.SendDetails();
			VillageOfAnchorMgr.Instance.SendNews();
			StartCoroutine(UpdateSheepfold());
		}
		
		protected override void OnEnable()
		{
			base.OnEnable();
		}

		/// <summary>
		/// Manager data is always cleared; listData and showInfoData are cleared only when the
		/// VillageOfAnchorList window is not active.
		/// </summary>
		protected override void OnDisable()
		{
			VillageOfAnchorMgr.Instance.ClearnData();
			if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<VillageOfAnchorList>())
			{
				VillageOfAnchorMgr.Instance.listData = null;
				VillageOfAnchorMgr.Instance.showInfoData.Clear();
			}
			base.OnDisable();
		}

		/// <summary>
		/// Each registration here is paired with an Unregister in OnRemoveListener; adding one
		/// without the other leaves the event calling into this view after it closes.
		/// </summary>
		public override void OnAddListener()
		{
			EventCenter.Instance.Register(EventCenterDefine.VillageAnchor_Collect, ShowAniCollect);
			EventCenter.Instance.Register(EventCenterDefine.VillageAnchor_Feed, ShowAniFeed);
			EventCenter.Instance.Register(EventCenterDefine.VillageAnchor_Collect_Notice, UpDateCollectNotice);
			
			EventCenter.Instance.Register(EventCenterDefine.VillageAnchor_CollectTimes, UpDateCollectTimes);
			EventCenter.Instance.Register(EventCenterDefine.VillageAnchor_FeedTimes, UpDateFeedTimes);
			EventCenter.Instance.Register(EventCenterDefine.VillageAnchor_AddOneSheep, AddOneSheep);
			EventCenter.Instance.Register(EventCenterDefine.VillageAnchor_ResetSheepfold, ResetSheepfold);
			EventCenter.Instance.Register(EventCenterDefine.VillageAnchor_UpDateSheeps, UpDateSheeps);
			EventCenter.Instance.Register(EventCenterDefine.VillageAnchor_UpDateSheepWorth, UpDateSheepWorth);
			
			
			EventCenter.Instance.Register(EventCenterDefine.VillageAnchor_UpDateSelectState, UpDateSelectState);
			EventCenter.Instance.Register(EventCenterDefine.VillageAnchor_Introduction, UpdateIntroduction);
			EventCenter.Instance.Register(EventCenterDefine.VillageAnchor_News, UpdateNews);
			
			EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_LISTUPDATE2, OpenDefendingAnchorList);

			EventCenter.Instance.Register(EventCenterDefine.UpDateBuyCoin, UpDataDiamond);
			//刷新粉丝福袋小红点
			EventCenter.Instance.Register(EventCenterDefine.UpdateFuDaiRedPoint, UpdateFuDaiRedPoint);
		}

		public override void OnRemoveListener()
		{
			EventCenter.Instance.Unregister(EventCenterDefine.VillageAnchor_Collect, ShowAniCollect);
			EventCenter.Instance.Unregister(EventCenterDefine.VillageAnchor_Feed, ShowAniFeed);
			EventCenter.Instance.Unregister(EventCenterDefine.VillageAnchor_Collect_Notice, UpDateCollectNotice);
			
			EventCenter.Instance.Unregister(EventCenterDefine.VillageAnchor_CollectTimes, UpDateCollectTimes);
			EventCenter.Instance.Unregister(EventCenterDefine.VillageAnchor_FeedTimes, UpDateFeedTimes);
			EventCenter.Instance.Unregister(EventCenterDefine.VillageAnchor_AddOneSheep, AddOneSheep);
			EventCenter.Instance.Unregister(EventCenterDefine.VillageAnchor_ResetSheepfold, ResetSheepfold);
			EventCenter.Instance.Unregister(EventCenterDefine.VillageAnchor_UpDateSheeps, UpDateSheeps);
			EventCenter.Instance.Unregister(EventCenterDefine.VillageAnchor_UpDateSheepWorth, UpDateSheepWorth);
			
			EventCenter.Instance.Unregister(EventCenterDefine.VillageAnchor_UpDateSelectState, UpDateSelectState);
			EventCenter.Instance.Unregister(EventCenterDefine.VillageAnchor_Introduction, UpdateIntroduction);
			EventCenter.Instance.Unregister(EventCenterDefine.VillageAnchor_News, UpdateNews);
			
			EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_LISTUPDATE2, OpenDefendingAnchorList);

			EventCenter.Instance.Unregister(EventCenterDefine.UpDateBuyCoin, UpDataDiamond);
			EventCenter.Instance.Unregister(EventCenterDefine.UpdateFuDaiRedPoint, UpdateFuDaiRedPoint);
		}
		
		/// <summary>
		/// Every path below is fixed; renaming a node in the prefab makes Find return null and the
		/// lookup that follows throw.
		/// </summary>
		private void InitIntroduction()
		{
			var topLeftNode = transform.Find("ContentRoot/topLeftNode");
			villageName = topLeftNode.Find("instroduction/villName").GetComponent<Text>();
			fansNum = topLeftNode.Find("instroduction/fansCount").GetComponent<Text>();
			boomNum = topLeftNode.Find("instroduction/bigCount").GetComponent<Text>();
			followImg = topLeftNode.Find("instroduction/btn_anchor/follow");
			cancleFollowImg = topLeftNode.Find("instroduction/btn_anchor/cancleFollow");
			villageIcon = topLeftNode.Find("instroduction/picVill").GetComponent<URLRawImage>();
			
			GameCommon.RegisterButtonClickEvent(topLeftNode.Find("instroduction/btn_anchor").GetComponent<Button>(), SelectBtnFunc);
			GameCommon.RegisterButtonClickEvent(topLeftNode.Find("btn_history").GetComponent<Button>(), HistoryBtnFunc);
			GameCommon.RegisterButtonClickEvent(topLeftNode.Find("bank").GetComponent<Button>(), BankBtnFunc);
			GameCommon.RegisterButtonClickEvent(topLeftNode.Find("tittleNode/btn_help").GetComponent<Button>(),HelpBtnFunc);
			// The back button is wired with onClick.AddListener directly, because BackBtnFunc
			// takes no Button argument.
			topLeftNode.Find("backbg/btn_back").GetComponent<Button>().onClick.AddListener(BackBtnFunc);
		}

		/// <summary>
		/// 返回
		/// </summary>
		private void BackBtnFunc()
		{
			SoundMgr.Instance.PlayVoice("btn_click_negative");
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIVillageOfAnchorMainView>();
		}

		private void HistoryBtnFunc(Button btn)
		{
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageOfAnchorDiary>();
		}

		private void BankBtnFunc()
		{
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageOfAnchorExperience>();
		}

		private void FuDaiBtnFunc()
		{
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageLuckyList>();
		}
		private void HonorBtnFunc()
		{
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageOfAnchorHonor>();
		}
		

		/// <summary>
		/// When listData or its help text is null, the rule window opens with only the title set.
		/// </summary>
		private void HelpBtnFunc()
		{
			CommonRuleViewData data = new CommonRuleViewData();
			data.title = "规则";
			if (VillageOfAnchorMgr.Instance.listData!=null&&VillageOfAnchorMgr.Instance.listData.help!=null)
			{
				data.content = VillageOfAnchorMgr.Instance.listData.help;
			}
			
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, data);
		}

		/// <summary>
		/// currSelectState is not changed here; the follow images change only when
		/// UpDateSelectState runs on its event.
		/// </summary>
		private void SelectBtnFunc(Button btn)
		{
			if (VillageOfAnchorMgr.Instance.VillageMainData.isAnchor)
			{
				//主播ID和抽奖者ID相同
				return;
			}
			
			//1选中，2取消选中
			var state = VillageOfAnchorMgr.Instance.currSelectState ? 2 : 1;
			VillageOfAnchorMgr.Instance.SendSelect(state);
			UpdateFuDaiRedPoint();
		}

		/// <summary>
		/// Reads luckyBagRedPoint from the listData entry whose id equals currSelectVillageId; when
		/// listData is null it does nothing.
		/// </summary>
		public void UpdateFuDaiRedPoint()
		{
			if(VillageOfAnchorMgr.Instance.listData == null)
				return;
			//更新福袋小红点
			fudaiRedPoint.SetActiveEx(VillageOfAnchorMgr.Instance.listData.list.Find(data => data.id == VillageOfAnchorMgr.Instance.currSelectVillageId).luckyBagRedPoint);
		}
		
		/// <summary>
		/// Handler for VillageAnchor_Introduction. It copies the basic data into the manager's
		/// current fields, so that UpDateFans and UpDateSelectState read the manager rather than
		/// basic.
		/// </summary>
		private void UpdateIntroduction()
		{
			if (VillageOfAnchorMgr.Instance.VillageMainData.basic!=null)
			{
				isStar = VillageOfAnchorMgr.Instance.VillageMainData.basic.animalType.Equals("sheep");
				if (isStar)
				{
					// Only later clones use the sheep node, because AddOneSheep instantiates only
					// into empty slots and slots that are already filled keep their chicken.
					sheepPrefab = transform.Find("ContentRoot/centerNode/ani_sheep_prefab");
					getCoinName.text = "薅羊毛";
				}
				
				var basicData = VillageOfAnchorMgr.Instance.VillageMainData.basic;
				villageName.text = basicData.name;
				VillageOfAnchorMgr.Instance.currFans = basicData.fans;
				VillageOfAnchorMgr.Instance.currProsperity = basicData.prosperity;
				villageIcon.ImgUrl = basicData.icon;
				VillageOfAnchorMgr.Instance.currSelectState = basicData.haveJoined;
				
				UpDateFans();
				UpDateSelectState();
			}

			UpDateSheepfold();
			UpdateActive();
			// The lucky bag button is shown only when luckyBag equals 1.
			fudaiBtn.gameObject.SetActiveEx(VillageOfAnchorMgr.Instance.VillageMainData.luckyBag == 1);
			UpdateFuDaiRedPoint();
		}

		private void UpDateFans()
		{
			fansNum.text = GameCommon.ConvertLongNum2DisplayStr(VillageOfAnchorMgr.Instance.currFans);
			boomNum.text = GameCommon.ConvertLongNum2DisplayStr(VillageOfAnchorMgr.Instance.currProsperity);
		}

		/// <summary>
		/// Also the handler for VillageAnchor_UpDateSelectState, so a follow or unfollow reply
		/// redraws the images from currSelectState.
		/// </summary>
		private void UpDateSelectState()
		{
			if (VillageOfAnchorMgr.Instance.VillageMainData.isAnchor)
			{
				//主播ID和抽奖者ID相同
				followImg.gameObject.SetActiveEx(false);
				cancleFollowImg.gameObject.SetActiveEx(false);
				return;
			}
			
			followImg.gameObject.SetActiveEx(!VillageOfAnchorMgr.Instance.currSelectState);
			cancleFollowImg.gameObject.SetActiveEx(VillageOfAnchorMgr.Instance.currSelectState);
		}

		/// <summary>
		/// The coin counter's world position is stored once as _FlyPrefabEndPos; it is not
		/// refreshed if the layout moves later.
		/// </summary>
		private void InitUpRight()
		{
			var topRightNode = transform.Find("ContentRoot/topRightNode");
			GameCommon.RegisterButtonClickEvent(topRightNode.Find("btn_fuka").GetComponent<Button>(),fukaBtnFunc);
			GameCommon.RegisterButtonClickEvent(topRightNode.Find("btn_coin").GetComponent<Button>(),coinBtnFunc);
			GameCommon.RegisterButtonClickEvent(topRightNode.Find("btn_diamond").GetComponent<Button>(),diamondBtnFunc);
			GameCommon.RegisterButtonClickEvent(topRightNode.Find("btn_fuka/dui").GetComponent<Button>(), fukaHelpBtnFunc);
			_coinNum = topRightNode.Find("btn_coin/txtCoin").GetComponent<Text>();
			_diamondNum = topRightNode.Find("btn_diamond/txtDiamond").GetComponent<Text>();
			_fukaNum = topRightNode.Find("btn_fuka/txtFuka").GetComponent<Text>();
			VillageOfAnchorMgr.Instance._FlyPrefabEndPos = _coinNum.transform.position;
			UpDataDiamond();
		}
		
		/// <summary>
		/// Also the handler for UpDateBuyCoin; it shows chip, diamond and glory from UserData as
		/// display strings.
		/// </summary>
		public void UpDataDiamond()
		{
			_coinNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
			_diamondNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
			_fukaNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
		}
		private void fukaHelpBtnFunc(Button btn)
		{
			MonoSingleton<StoreMgr>.Instance.SendToolsRuleMsg();
		}
		private void fukaBtnFunc(Button btn)
		{
			DecorationMgr.Instance.OpenStoreDecorationView();
		}

		private void coinBtnFunc(Button btn)
		{
			StoreMgr.Instance.ShowStoreView("coin", StoreReturnView.Lobby);
		}

		private void diamondBtnFunc(Button btn)
		{
			StoreMgr.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
		}
		/// <summary>
		/// The barrage and dog views are added as components at run time. sheepPrefab defaults to
		/// the chicken node until UpdateIntroduction finds the type is "sheep".
		/// </summary>
		private void InitSheepfold()
		{
			barrageView = transform.Find("ContentRoot/UIDefendingAnchorBarrage").gameObject.AddComponent<UIVillageOfAnchorBarrageView>(); 
			var centerNode = transform.Find("ContentRoot/centerNode");
			feedBtn = centerNode.Find("playerNode/btnFeed").GetComponent<Button>();
			collectBtn = centerNode.Find("playerNode/btnCollect").GetComponent<Button>();
			getCoinName = centerNode.Find("playerNode/btnCollect/state0/Text").GetComponent<Text>();
			GameCommon.RegisterButtonClickEvent(feedBtn,FeedBtnFunc);
			GameCommon.RegisterButtonClickEvent(collectBtn,CollectBtnFunc);
			GameCommon.RegisterButtonClickEvent(centerNode.Find("anchorNode/btnSale").GetComponent<Button>(),SaleBtnFunc);
			GameCommon.RegisterButtonClickEvent(centerNode.Find("dogNode/btnDog").GetComponent<Button>(),DogBtnFunc);

			allSheepWorth = centerNode.Find("ImageSale/txtCoin").GetComponent<Text>();
			canFeed = centerNode.Find("playerNode/feedTimes/times").GetComponent<Text>();
			currCollect = centerNode.Find("playerNode/collectTimes/times").GetComponent<Text>();
			allCollect = centerNode.Find("playerNode/collectTimes/allTimes").GetComponent<Text>();
			sheepflodAnchor = centerNode.Find("anchorNode");
			sheepflodPlayer = centerNode.Find("playerNode");
			sheepPrefab = centerNode.Find("ani_chicken_prefab");
			foodPrefab = centerNode.Find("ani_weisiliao_prefab");
			foodPrefab = centerNode.Find("ani_weisiliao_prefab");
			VillageOfAnchorMgr.Instance._fxFlyPrefab = centerNode.Find("DDZ_gandengyan20_jinbi_fly_particle_05").gameObject;
			foodSkeleton = foodPrefab.gameObject.GetComponent<SkeletonGraphic>();
			dogPrefab = centerNode.Find("dogNode/ani_dog_prefab").gameObject.AddComponent<UIVillageOfAnchorMainDogView>();
			chickenGoldPrefab = centerNode.Find("ji_gold_prefab");
			var sheepNodeList = centerNode.Find("sheepNode");
			for (int i = 0; i < sheepNodeList.childCount; i++)
			{
				hideSheepNodeList.Add(sheepNodeList.GetChild(i));
			}
			
			fudaiBtn = centerNode.Find("btn_fudai").GetComponent<Button>();
			fudaiRedPoint=  centerNode.Find("btn_fudai/red").gameObject; 
			GameCommon.RegisterButtonClickEvent(fudaiBtn, FuDaiBtnFunc);
			
			honorBtn = centerNode.Find("btn_honor").GetComponent<Button>();
			GameCommon.RegisterButtonClickEvent(honorBtn,HonorBtnFunc);
		}

		/// <summary>
		/// The anchor sees the anchor node with the sale button, and any other viewer sees the feed
		/// and collect controls. Worth is refreshed for both, but counts are stored only for the
		/// non-anchor viewer.
		/// </summary>
		public void UpDateSheepfold()
		{
			if (VillageOfAnchorMgr.Instance.VillageMainData.sheepfold!=null)
			{
				var sheepData = VillageOfAnchorMgr.Instance.VillageMainData.sheepfold;
				
				feedBtn.gameObject.SetActiveEx(!VillageOfAnchorMgr.Instance.VillageMainData.isAnchor);
				collectBtn.gameObject.SetActiveEx(!VillageOfAnchorMgr.Instance.VillageMainData.isAnchor);
				sheepflodPlayer.gameObject.SetActiveEx(!VillageOfAnchorMgr.Instance.VillageMainData.isAnchor);
				sheepflodAnchor.gameObject.SetActiveEx(VillageOfAnchorMgr.Instance.VillageMainData.isAnchor);
				
				UpDateSheepWorth();
				
				if (VillageOfAnchorMgr.Instance.VillageMainData.isAnchor) 
				{
					//主播ID和抽奖者ID相同
					return;
				}
				else
				{
					VillageOfAnchorMgr.Instance.currCanFeedTimes = sheepData.feedCount;
					VillageOfAnchorMgr.Instance.currCanCollectTimes = sheepData.remainLottery;
					UpDateFeedTimes();
					UpDateCollectTimes();

					allCollect.text = sheepData.lotteryCount.ToString();
				}
			}
		}

		/// <summary>
		/// The threshold is checked on every worth update. For example, a worth of 20000000000
		/// stops the gold loop, and 19999999999 allows it. The loop reads the flag only between its
		/// six-second waits, so it stops after its current pass.
		/// </summary>
		public void UpDateSheepWorth()
		{
			allSheepWorth.text = GameCommon.ConvertLongNum2DisplayStr(VillageOfAnchorMgr.Instance.currAllSheepWorth);
			if (VillageOfAnchorMgr.Instance.currAllSheepWorth >= 20000000000L)
			{
				isCanAddCoin = false;
			}
			else
			{
				isCanAddCoin = true;
			}
		}
		
		/// <summary>
		/// A count of 0 or less is drawn in zeroColor, and any positive count in normalColor.
		/// </summary>
		public void UpDateFeedTimes()
		{
			canFeed.text = VillageOfAnchorMgr.Instance.currCanFeedTimes.ToString();
			canFeed.color = VillageOfAnchorMgr.Instance.currCanFeedTimes > 0 ? normalColor : zeroColor;
		}
		
		public void UpDateCollectTimes()
		{
			currCollect.text = VillageOfAnchorMgr.Instance.currCanCollectTimes.ToString();
			currCollect.color = VillageOfAnchorMgr.Instance.currCanCollectTimes > 0 ? normalColor : zeroColor;
		}

		/// <summary>
		/// Invoke finds this method by its name string, so renaming it would keep the collect
		/// cooldown from ever ending.
		/// </summary>
		private void ResetState()
		{
			isCanClick = true;
		}

		/// <summary>
		/// Picks a random shown slot; Random.Range with int bounds excludes the upper bound, so
		/// with 3 shown slots ran is 0, 1 or 2. Coins appear only when currGetCoin is above 0, and
		/// the sheep sound plays only when isStar is true.
		/// </summary>
		private void ShowAniCollect(int state)
		{
			dogPrefab.ShowShockState();
			var ran = UnityEngine.Random.Range(0, showSheepNodeList.Count);
			var chickenParent =showSheepNodeList[ran] .GetChild(0);
			if (chickenParent!=null)
			{
				var chicken = chickenParent.GetComponent<UIVillageOfAnchorMainChickenView>();
				chicken.ShowCollectState(state);
				if (VillageOfAnchorMgr.Instance.currGetCoin>0)
				{
					if (isStar)
					{
						SoundMgr.Instance.PlayVoice("village_voice_sheep");
					}
					chicken.ShowCoin(VillageOfAnchorMgr.Instance.currGetCoin,showSheepNodeList[ran].localScale);
				}
			}
		}

		/// <summary>
		/// The food animation restarts on every call. The reaction runs at most once at a time:
		/// after 1.7 s every shown animal gets state 1 for sheep or 2 otherwise, and isFeeding
		/// clears 3 s later. Feed events within about 4.7 s therefore only replay the food
		/// animation.
		/// </summary>
		private void ShowAniFeed()
		{
			foodPrefab.gameObject.SetActiveEx(true);
			foodSkeleton.AnimationState.SetAnimation(0,"animation",false);
			
			if (isFeeding)
			{
				return;
			}

			isFeeding = true;
			Sequence feedSq = DOTween.Sequence();
			feedSq.AppendInterval(1.7f);
			feedSq.AppendCallback(() =>
			{
				foreach (var chickenParent in showSheepNodeList)
				{
					int state = isStar ? 1 : 2;
					chickenParent.GetChild(0).GetComponent<UIVillageOfAnchorMainChickenView>().ShowCollectState(state);
				}
			});
			
			feedSq.AppendInterval(3f);
			feedSq.AppendCallback(() =>
			{
				isFeeding = false;
			});
		}

		/// <summary>
		/// Each pass places the shared gold node 1.85 units above a random shown animal, plays
		/// gold_Animation once, and waits six seconds.
		/// </summary>
		IEnumerator ShowAniChickenCoin()
		{
			while (isCanAddCoin)
			{
				var ran = UnityEngine.Random.Range(0, showSheepNodeList.Count);
				var chickenParent =showSheepNodeList[ran] .GetChild(0);
				chickenGoldPrefab.position = chickenParent.position + new Vector3(0, 1.85f, 0);
				chickenGoldPrefab.gameObject.GetComponent<SkeletonGraphic>().AnimationState.SetAnimation(0, "gold_Animation", false);
				yield return wait;
			}
		}
		
		/// <summary>
		/// The dog button opens the same diary window as the history button.
		/// </summary>
		private void DogBtnFunc(Button btn)
		{
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageOfAnchorDiary>();
		}

		private void FeedBtnFunc(Button btn)
		{
			VillageOfAnchorMgr.Instance.SendFeed();
		}
		
		/// <summary>
		/// Non-followers are turned away before the cooldown is checked. After an accepted click,
		/// further clicks are refused for two seconds whatever the reply.
		/// </summary>
		private void CollectBtnFunc(Button btn)
		{
			if (!VillageOfAnchorMgr.Instance.currSelectState)
			{
				GameCommon.ShowTips("只有粉丝可以操作");
				return;
			}
			
			if (!isCanClick)
			{
				GameCommon.ShowTips("操作过快，请稍后尝试~");
				return;
			}

			isCanClick = false;
			Invoke("ResetState",2f);
			VillageOfAnchorMgr.Instance.SendCollect();
		}

		private void SaleBtnFunc(Button btn)
		{
			VillageOfAnchorMgr.Instance.SendSale();
		}
		
		/// <summary>
		/// Sends the first request at once and then one every 60 seconds. Unity stops the loop when
		/// this GameObject is deactivated.
		/// </summary>
		IEnumerator UpdateSheepfold()
		{
			while (true)
			{
				VillageOfAnchorMgr.Instance.SendSheepfold();
				yield return waitForSeconds;
			}
		}

		/// <summary>
		/// Matches the shown animals to sheepCount. For example, with 4 shown and a count of 15,
		/// cha is 11: the first 6 adds reach the cap of 10 and the other 5 only show the tip. With
		/// 7 shown and a count of 2, cha is -5 and five removals run.
		/// </summary>
		public void UpDateSheeps()
		{
			if (VillageOfAnchorMgr.Instance.VillageSheepData!=null)
			{
				UpDateFans();
				UpdateActive();
				var cha = VillageOfAnchorMgr.Instance.VillageSheepData.sheepCount - showSheepNodeList.Count;
				if (cha < 0)
				{
					int oo = Math.Abs(cha);
					for (int i = 0; i < oo; i++)
					{
						ReduceOneSheep();
					}
				}
				else if (cha > 0)
				{
					for (int i = 0; i < cha; i++)
					{
						AddOneSheep();
					}
				}

				if (flyCoin !=null)
				{
					StopCoroutine(ShowSheepCoin());
				}
				
				// The gold loop is started from here only once, on the first pen update.
				if (isCanShowCoin)
				{
					isCanShowCoin = false;
					StartCoroutine(ShowAniChickenCoin());
				}
			}
		}
		
		/// <summary>
		/// Also the handler for VillageAnchor_AddOneSheep. A random hidden slot becomes shown; an
		/// empty slot gets a new clone with a chicken view, starting at alpha 0. Either way the
		/// animal fades to full alpha over 0.5 s.
		/// </summary>
		public void AddOneSheep()
		{
			if (showSheepNodeList.Count >= 10)
			{
				GameCommon.ShowTips("最多10只");
				return;
			}
			
			var ran = UnityEngine.Random.Range(0, hideSheepNodeList.Count);
			var sheepParent = hideSheepNodeList[ran];
			if (sheepParent.childCount < 1)
			{
				var sheep = Instantiate(sheepPrefab, sheepParent);
				sheep.LocalNormalize();
				sheep.gameObject.AddComponent<UIVillageOfAnchorMainChickenView>();
				sheepParent.GetChild(0).GetComponent<CanvasGroup>().alpha = 0;
				sheepParent.GetChild(0).GetComponent<CanvasGroup>().DOFade(1, 0.5f);
			}
			else
			{
				sheepParent.GetChild(0).GetComponent<CanvasGroup>().DOFade(1, 0.5f);
			}

			hideSheepNodeList.RemoveAt(ran);
			showSheepNodeList.Add(sheepParent);
		}

		/// <summary>
		/// Refuses to go below one shown animal. The removed animal is faded out but kept in its
		/// slot, so a later AddOneSheep reuses it instead of cloning.
		/// </summary>
		public void ReduceOneSheep()
		{
			if (showSheepNodeList.Count < 2)
			{
				GameCommon.ShowTips("最少1只");
				return;
			}
			
			var ran = UnityEngine.Random.Range(0, showSheepNodeList.Count);
			var sheepParent = showSheepNodeList[ran];
			if (sheepParent.childCount>0)
			{
				sheepParent.GetChild(0).GetComponent<CanvasGroup>().DOFade(0, 0.5f);
			}
			showSheepNodeList.RemoveAt(ran);
			hideSheepNodeList.Add(sheepParent);
		}

		/// <summary>
		/// Spreads incrGoldSheepCount waits over time using integer division; for example, 7 coins
		/// give 60 / 7 = 8 seconds per wait.
		/// </summary>
		public IEnumerator ShowSheepCoin()
		{
			if (VillageOfAnchorMgr.Instance.VillageSheepData.incrGoldSheepCount>0)
			{
				var count = VillageOfAnchorMgr.Instance.VillageSheepData.incrGoldSheepCount;
				
				for (int i = 0; i < count; i++)
				{
					var ran = UnityEngine.Random.Range(0, showSheepNodeList.Count);
					var start = showSheepNodeList[ran].position;
					yield return new WaitForSeconds(time / count);					
				}
			}
		}
		
		/// <summary>
		/// Every shown animal flies its coin first; 0.2 s later the loop runs Count - 1 removals,
		/// so 6 shown animals end as 1. The gold loop is then re-enabled and started again.
		/// </summary>
		public void ResetSheepfold()
		{
			for (int i = 0; i < showSheepNodeList.Count; i++)
			{
				 showSheepNodeList[i].GetChild(0).GetComponent<UIVillageOfAnchorMainChickenView>().FlyCoin();
			}

			Sequence sq = DOTween.Sequence();
			sq.AppendInterval(0.2f);
			sq.AppendCallback((() =>
			{
				for (int i = showSheepNodeList.Count - 1; i > 0; i--)
				{
					ReduceOneSheep();
				}
			}));
			
			isCanAddCoin = true;
			StartCoroutine(ShowAniChickenCoin());
		}
		
		private void InitStore()
		{
			GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/CenterRightNode/btnStore").GetComponent<Button>(), StoreBtnFunc);
		}
		
		/// <summary>
		/// Opens the shop window with a data object whose id is 1.
		/// </summary>
		private void StoreBtnFunc(Button btn)
		{
			var data = new VillageOfAnchorExperienceViewData();
			data.id = 1;
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageOfAnchorShop>(null, data);
		}
		
		/// <summary>
		/// The three activity buttons are found by their node names under the scroll content.
		/// </summary>
		private void InitActive()
		{
			var downRightNode = transform.Find("ContentRoot/downRightNode");
			activeScrContent = downRightNode.Find("activeNode/ScrollView/Viewport/Content");
			starActive = downRightNode.Find("activeNode/spokesmanBox");
			GameCommon.RegisterButtonClickEvent(activeScrContent.Find("juji").GetComponent<Button>(), SniperBtnFunc);
			GameCommon.RegisterButtonClickEvent(activeScrContent.Find("baowei").GetComponent<Button>(), DefentBtnFunc);
			GameCommon.RegisterButtonClickEvent(activeScrContent.Find("zhubosai").GetComponent<Button>(), CompetitionBtnFunc);
		}

		/// <summary>
		/// Each activity finds the child named by its type; types with no matching node are
		/// skipped, and nodes not named in the list are left as they are. For the anchor, state1 is
		/// always shown. For other viewers, state0 or state1 follows the activity state, and the
		/// buttons are reordered to match the list order.
		/// </summary>
		private void UpdateActive()
		{
			if (VillageOfAnchorMgr.Instance.VillageMainData.activity!=null)
			{
				var activeList = VillageOfAnchorMgr.Instance.VillageMainData.activity;
				int onParentActiveIndex = 0;

				starActive.gameObject.SetActiveEx(false);
				activeScrContent.gameObject.SetActiveEx(true);
				foreach (var activeData in activeList)
				{
					var btn = activeScrContent.Find(activeData.type); 
					if (btn!=null)
					{
						btn.gameObject.SetActiveEx(true);
						if (VillageOfAnchorMgr.Instance.VillageMainData.isAnchor)
						{
							btn.Find("state0").gameObject.SetActiveEx(false);
							btn.Find("state1").gameObject.SetActiveEx(true);
						}
						else
						{
							btn.Find("state0").gameObject.SetActiveEx(activeData.state==0);
							btn.Find("state1").gameObject.SetActiveEx(activeData.state==1);
						
							btn.SetSiblingIndex(onParentActiveIndex);	
						}
						onParentActiveIndex++;						
					}
				}
			}
		}

		/// <summary>
		/// All three activity handlers report the same value 4 through GABtnClick before acting.
		/// </summary>
		private void SniperBtnFunc(Button btn)
		{
			if (CheckShowTips(btn))
			{
				return;
			}
			VillageOfAnchorMgr.Instance.GABtnClick(4);
			SniperAnchorMgr.Instance.SendReqAnchorList();
		}
		
		private void DefentBtnFunc(Button btn)
		{
			if (CheckShowTips(btn))
			{
				return;
			}
			VillageOfAnchorMgr.Instance.GABtnClick(4);
			DefendingAnchorMgr.Instance.SendAnchorList2();
		}

		private void CompetitionBtnFunc(Button btn)
		{
			if (CheckShowTips(btn))
			{
				return;
			}
			VillageOfAnchorMgr.Instance.GABtnClick(4);
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISelfBuiltComAnchorCode>();
		}

		/// <summary>
		/// 判断是否处于无法开启中
		/// </summary>
		/// <param name="btn"></param>
		/// <returns></returns>
		private bool CheckShowTips(Button btn)
		{
			if (btn.transform.Find("state0").gameObject.activeSelf)
			{
				GameCommon.ShowTips("主播暂未开启活动");
				return true;
			}
			return false;
		}
		
		private void InitDynamic()
		{
			var downLeftNode = transform.Find("ContentRoot/downLeftNode");
			newsScrContent = downLeftNode.Find("ScrollView/Viewport/Content");
			newsItem = downLeftNode.Find("item");
		}

		/// <summary>
		/// With more entries than items, existing items are reused in order and the template is
		/// cloned for the rest; for example, 5 items and 8 entries give 5 reused and 3 clones.
		/// Otherwise the first entries fill items in order and the rest are hidden; for example, 8
		/// items and 3 entries leave 5 hidden.
		/// </summary>
		private void UpdateNews()
		{
			if (VillageOfAnchorMgr.Instance.VillageNewsData == null || VillageOfAnchorMgr.Instance.VillageNewsData.news == null)
			{
				return;
			}
			
			var index = 0;
			if (VillageOfAnchorMgr.Instance.VillageNewsData.news.Count>newsScrContent.childCount)
			{
				foreach (var itemData in VillageOfAnchorMgr.Instance.VillageNewsData.news)
				{
					Transform temp;
					
					if (index < newsScrContent.childCount) //复用
					{
						temp = newsScrContent.GetChild(index);
						temp.gameObject.SetActiveEx(true);
					}
					else //新建
					{
						temp = (Instantiate(newsItem.gameObject, newsScrContent)).transform;
					}
					index++;
					temp.gameObject.AddComponent<UIVillageOfAnchorMainNewItemView>().InitData(itemData);
				}
			}
			else
			{
				for (int i = 0; i < newsScrContent.childCount; i++)
				{
					var temp = newsScrContent.GetChild(i);
					if (i < VillageOfAnchorMgr.Instance.VillageNewsData.news.Count)
					{
						var itemData = VillageOfAnchorMgr.Instance.VillageNewsData.news[i];
						temp.gameObject.SetActiveEx(true);
						temp.gameObject.AddComponent<UIVillageOfAnchorMainNewItemView>().InitData(itemData);
					}
					else
					{
						temp.gameObject.SetActiveEx(false);
					}
				}
			}
			
			StartCoroutine(DealLayoutRebuilder());
		}
		
		/// <summary>
		/// Waits one frame so that cloned and reactivated items are in place, then forces the
		/// content's layout to rebuild at once.
		/// </summary>
		IEnumerator DealLayoutRebuilder()
		{
			yield return null;
			LayoutRebuilder.ForceRebuildLayoutImmediate(newsScrContent.gameObject.GetComponent<RectTransform>());
		}
		
		/// <summary>
		/// Shows the collect notice text in the barrage, passing null as the second argument.
		/// </summary>
		private void UpDateCollectNotice(string str)
		{
			barrageView.AddBarrage(str, null);
		}
		private void OpenDefendingAnchorList()
		{
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorListView2>();
		}
	}
}
