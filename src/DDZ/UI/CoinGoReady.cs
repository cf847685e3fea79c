/*
 * Runs the coin challenge lobby screen: title, coin and item counts, open time, a horizontal strip
 * of challenge pages and a progress bar of win-count rewards. OnEnable subscribes to the refresh,
 * sign-in and 1100 events and then calls SetView, which copies the challenge data from CoinGoMgr,
 * builds or reuses one CoinGoPage per match, puts the strip at the current match and lays out the
 * reward markers. The left and right buttons change selectPage and slide the strip one page width
 * with a DOTween tween. While moveTweener is non-null, further arrow clicks are ignored. When the
 * target is won, a finish animation plays and the reward request is sent 2.1 seconds later.
 */
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using QFramework;
using Coffee.UIEffects;
using TMPro;
using EvmeTia;
using Image = UnityEngine.UI.Image;
using Slider = UnityEngine.UI.Slider;

namespace DDZ.UI
{
	/// <summary>
	///自动生成，请勿修改。
	///CoinGoReady
	///</summary>
	public class CoinGoReady : UIAniBaseView
	{	
		public Text m_title_Text;//title 
		public UISoundButton m_btn_back_UISoundButton;//返回按钮 
		public UISoundButton m_btn_rule_UISoundButton;//挑战规则按钮 
		public UISoundButton m_btn_coin_UISoundButton;//金币按钮 
		public UISoundButton m_btn_dao_UISoundButton;//道具按钮 
		public Text m_txtCoin_Text;//数值展示 
		public Text m_txtDao_Text;//数值展示 
		public Text m_openTime_Text;//开放时间 
		public UISoundButton m_btn_store_UISoundButton;//兑换中心按钮 
		public UISoundButton m_btn_rank_UISoundButton;//排行榜按钮 
		public Slider m_slider_Slider;//挑战进度 
		public RectTransform m_progressRewards_RectTransform;//进度进度奖励 
		public RectTransform m_centerMask_RectTransform;//个人中页面 
		public RectTransform m_center_RectTransform;//个人中页面 
		public UISoundButton m_leftBtn_UISoundButton;//个人中页面 
		public UISoundButton m_rightBtn_UISoundButton;//个人中页面 
		public CoinGoPage m_pagePre_CoinGoPage;//每人中页面 
		public RectTransform m_progressItem_RectTransform;//进度奖励 
		public Text m_sliderCurText_Text;//挑战进度当前数量 
		public Text m_sliderTargetText_Text;//挑战进度目标数量 
		public RectTransform m_tips_RectTransform;//领取奖励提示 
		public Text m_tipDesc_Text;//领取奖励描述 
		public Animator m_tips_Animator;//领取奖励提示动画 
		public Animator m_finishAni_Animator;//领取奖励提示动画 
		public RectTransform m_xinxiu_RectTransform;//熊猫 
		public RectTransform m_jingying_RectTransform;//熊猫 
		public RectTransform m_dianfeng_RectTransform;//熊猫 
		/// <summary>
		/// Snapshot taken in SetView. The rule and rank button handlers read it, so SetView must
		/// have run before they are clicked; OnEnable makes sure of that.
		/// </summary>
		public CoinGoChallengeInfoResult coinGoChallengeInfoResult;
		/// <summary>
		/// Local x of the strip when it is at rest. Each slide starts from this value, and it is
		/// only updated when a tween completes.
		/// </summary>
		private float curLocPos_X;
		/// <summary>
		/// Width of one page, taken from the page template in InitView. It is both the size given
		/// to new pages and the distance of one slide.
		/// </summary>
		private float prefWitdh;
		private float prefHeight;
		/// <summary>
		/// The match the data says is active; SetView uses it to position the strip and to pick the
		/// finish visual.
		/// </summary>
		public int curPage = 0;//当前挑战赛选择页面 
		/// <summary>
		/// The page being browsed. The arrow buttons move it, the rank button sends it, and SetView
		/// resets it to the active match.
		/// </summary>
		public int selectPage = 0;//选择页面 
		/// <summary>
		/// Non-null only while a slide runs. The onComplete handler clears it, which unblocks the
		/// arrow buttons.
		/// </summary>
		public Tweener moveTweener;
		public override void initView()
		{
			base.initView();
			InitUi();
		}

		public void InitUi()
		{
			//自动生成，请勿修改。
			//提示：将游戏物体(GameObject)赋值给public变量后，在Inspector视图中点击脚本组件上的【UI查找】按钮后自动绑定
			UIRuntimeComponents uIRuntimeComponents=gameObject.GetComponent<UIRuntimeComponents>();
			// After Reset, each CurrentObject call fills the next field in turn, so the order of
			// the assignments below is tied to the order of the bound component list.
			uIRuntimeComponents.Reset();

			m_title_Text = uIRuntimeComponents.CurrentObject() as Text;
			m_btn_back_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
			m_btn_rule_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
			m_btn_coin_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
			m_btn_dao_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
			m_txtCoin_Text = uIRuntimeComponents.CurrentObject() as Text;
			m_txtDao_Text = uIRuntimeComponents.CurrentObject() as Text;
			m_openTime_Text = uIRuntimeComponents.CurrentObject() as Text;
			m_btn_store_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
			m_btn_rank_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
			m_slider_Slider = uIRuntimeComponents.CurrentObject() as Slider;
			m_progressRewards_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
			m_centerMask_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
			m_center_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
			m_leftBtn_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
			m_rightBtn_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
			m_pagePre_CoinGoPage = uIRuntimeComponents.CurrentObject() as CoinGoPage;
			m_progressItem_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
			m_sliderCurText_Text = uIRuntimeComponents.CurrentObject() as Text;
			m_sliderTargetText_Text = uIRuntimeComponents.CurrentObject() as Text;
			m_tips_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
			m_tipDesc_Text = uIRuntimeComponents.CurrentObject() as Text;
			m_tips_Animator = uIRuntimeComponents.CurrentObject() as Animator;
			m_finishAni_Animator = uIRuntimeComponents.CurrentObject() as Animator;
			m_xinxiu_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
			m_jingying_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
			m_dianfeng_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
		}

		protected override void Awake()
		{
			base.Awake();
			// Unity calls Awake before OnEnable, so the template sizes are measured and the
			// templates hidden before the first SetView builds pages from them.
			InitView();
		}

		public void RegisterEventHandler()
		{
			EventCenter.Instance.Register(UIEventType.UI_COINGO_READY_REFRESH,SetView);
			EventCenter.Instance.Register(UIEventType.UI_COINGO_SIGNIN_SUCCEED,SigninSucceed);
			// Event 1100 only rewrites the coin text; see UpdateUserTopAssets.
			EventCenter.Instance.Register(1100,UpdateUserTopAssets);
		}
		
		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(UIEventType.UI_COINGO_READY_REFRESH,SetView);
			EventCenter.Instance.Unregister(UIEventType.UI_COINGO_SIGNIN_SUCCEED,SigninSucceed);
			EventCenter.Instance.Unregister(1100,UpdateUserTopAssets);
		}
		

		protected override void OnEnable()
		{
			base.OnEnable();
			// Handlers are registered before SetView, so refreshes that arrive while the window is
			// open are caught. The view is rebuilt from the manager's data each time the window is
			// shown.
			RegisterEventHandler();
			SetView();
		}
		
		protected override void OnDisable()
		{
			base.OnDisable();
			// Unregisters the same three handlers that were registered on enable, so a hidden
			// window gets no refreshes.
			UnRegisterEventHandler();
		}

		public override void OnAddListener()
		{
			m_btn_back_UISoundButton.RemoveAllListeners();
			m_btn_back_UISoundButton.AddListener(() =>
			{
				// Back closes this window first and then opens the lobby.
				DDZUIMgr.Instance.CloseWindow<CoinGoReady>();
				DDZUIMgr.Instance.OpenWindow<UILobbyView>();
			},true,false);
			m_btn_rule_UISoundButton.RemoveAllListeners();
			m_btn_rule_UISoundButton.AddListener((() =>
			{
				CommonRuleViewData commonRuleViewData = new CommonRuleViewData();
				commonRuleViewData.title = "规则";
				// ruleDesc comes from the snapshot of the last SetView.
				commonRuleViewData.content = coinGoChallengeInfoResult.ruleDesc;
				DDZUIMgr.Instance.OpenWindow<UICommonRule>(null,commonRuleViewData);
			}));
			m_btn_coin_UISoundButton.RemoveAllListeners();
			m_btn_coin_UISoundButton.AddListener((() =>
			{
				// Opens the coin store and passes CoinGoReady as the view to return to, then
				// records the click.
				MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin",StoreReturnView.CoinGoReady);
				MonoSingleton<GAManager>.Instance.track(GAEventId.ClickTopCoinButtonFromSubHall);
			}));
			m_btn_dao_UISoundButton.RemoveAllListeners();
			m_btn_dao_UISoundButton.AddListener((() =>
			{
				// Sends the same store request as the store button, without the tracking call.
				CoinGoMgr.Instance.SendMsgStore();
			}));
			m_btn_store_UISoundButton.RemoveAllListeners();
			m_btn_store_UISoundButton.AddListener((() =>
			{
				CoinGoMgr.Instance.SendMsgStore();
				string[] ets4 ={"card1", "exchange", };
				MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "coinrush_btn", ets4);
			}));
			m_btn_rank_UISoundButton.RemoveAllListeners();
			m_btn_rank_UISoundButton.AddListener((() =>
			{
				// Asks for the rank of the browsed page (selectPage), while the tracking data
				// records the active match (matchIndex).
				CoinGoMgr.Instance.SendMsgRank(selectPage,1);
				string[] ets3 ={"card1", "rank", "card2", coinGoChallengeInfoResult.matchIndex.ToString(), };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "coinrush_btn", ets3);
            }));
			m_leftBtn_UISoundButton.RemoveAllListeners();
			m_leftBtn_UISoundButton.AddListener((() =>
			{
				// Clicks during a slide are dropped, so selectPage can only change once per page
				// width of movement and stays in step with the strip position.
				if (moveTweener!=null)
				{
					return;
				}
				selectPage--;
				// Direction 1 moves the strip right by one page, bringing the previous page into
				// view.
				SetPageView(1);
			}));
			m_rightBtn_UISoundButton.RemoveAllListeners();
			m_rightBtn_UISoundButton.AddListener((() =>
			{
				if (moveTweener!=null)
				{
					return;
				}
				selectPage++;
				// Direction -1 moves the strip left by one page, bringing the next page into view.
				SetPageView(-1);
			}));
		}
		
		public override void OnRemoveListener()
		{
		}
		/// <summary>
		/// 配置界面
		/// </summary>
		public void InitView()
		{
			// With a centred pivot, rect.x is minus half the width, so doubling its absolute value
			// gives the full width (e.g. rect.x -360 gives 720). The height is worked out the same
			// way from rect.y.
			prefWitdh=Math.Abs(m_pagePre_CoinGoPage.GetComponent<RectTransform>().rect.x)*2;
			prefHeight=Math.Abs(m_pagePre_CoinGoPage.GetComponent<RectTransform>().rect.y)*2;
			// The templates are hidden; clones made from them are switched on one by one when they
			// are created.
			m_pagePre_CoinGoPage.gameObject.SetActiveEx(false);
			m_progressItem_RectTransform.gameObject.SetActiveEx(false);
			m_tips_RectTransform.gameObject.SetActiveEx(false);
			m_finishAni_Animator.gameObject.SetActiveEx(false);
		}
		/// <summary>
		/// 刷新界面信息
		/// </summary>
		public void SetView()
		{
			coinGoChallengeInfoResult = MonoSingleton<CoinGoMgr>.Instance.coinGoChallengeInfoResul;
			// curPage, selectPage and the manager's matchPage are all reset to the active match,
			// so browsing restarts there after each refresh.
			curPage = coinGoChallengeInfoResult.matchIndex;
			selectPage = coinGoChallengeInfoResult.matchIndex;
			MonoSingleton<CoinGoMgr>.Instance.matchPage = coinGoChallengeInfoResult.matchIndex;
			// The arrows show only when a neighbour page exists and signState is 0. Example: with
			// 3 matches and matchIndex 1, both show; with matchIndex 2, only the left one shows.
			m_leftBtn_UISoundButton.gameObject.SetActiveEx(selectPage>0&&coinGoChallengeInfoResult.signState==0);
			m_rightBtn_UISoundButton.gameObject.SetActiveEx(selectPage>=0&&selectPage<coinGoChallengeInfoResult.challengeMatches.Count-1&&coinGoChallengeInfoResult.signState==0);
			m_title_Text.text = coinGoChallengeInfoResult.title;
			//个人信息
			m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
			m_txtDao_Text.text = GameCommon.ConvertLongNum2DisplayStr(coinGoChallengeInfoResult.exItemCount);
			m_openTime_Text.text = coinGoChallengeInfoResult.timeStr;
			//页面
			for (int i = 0; i < coinGoChallengeInfoResult.challengeMatches.Count; i++)
			{
				// Existing children of the strip are reused by index, and the template is cloned
				// only for matches beyond the current child count.
				if (i<m_center_RectTransform.childCount)
				{
					m_center_RectTransform.GetChild(i).gameObject.TryAddComponent<CoinGoPage>().SetData(coinGoChallengeInfoResult,i);
				}
				else
				{
					var prefab=Instantiate(m_pagePre_CoinGoPage.transform,m_center_RectTransform);
					// Clones get the template's measured size, so every page is one prefWitdh
					// wide, which the slide distances assume.
					prefab.GetComponent<RectTransform>().sizeDelta=new Vector2(prefWitdh,prefHeight);
					prefab.gameObject.SetActiveEx(true);
					prefab.gameObject.TryAddComponent<CoinGoPage>().SetData(coinGoChallengeInfoResult,i);
				}
			}
			
			// Forces the ContentSizeFitter to resize the strip now, so its width includes any new
			// pages before it is positioned.
			m_center_RectTransform.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
			m_center_RectTransform.SetParent(m_centerMask_RectTransform);
			// Each match shifts the strip by one page width. Example: width 720 and curPage 2 give
			// -360 - 1440 = -1800.
			m_center_RectTransform.localPosition=new Vector2(-prefWitdh/2-prefWitdh*curPage,0);
			// The new position becomes the base for the next arrow slide.
			curLocPos_X = m_center_RectTransform.localPosition.x;
			SetProgressRewards();
			if (coinGoChallengeInfoResult.targetWinState==1)
			{
				m_finishAni_Animator.gameObject.SetActiveEx(true);
				// Exactly one of the three visuals is shown for curPage 0, 1 or 2; any other value
				// shows none of them.
				m_xinxiu_RectTransform.gameObject.SetActiveEx(curPage==0);
				m_jingying_RectTransform.gameObject.SetActiveEx(curPage==1);
				m_dianfeng_RectTransform.gameObject.SetActiveEx(curPage==2);
				m_finishAni_Animator.enabled = true;
				m_finishAni_Animator.Play("DDZ_jinbiCCC_ui_tiaozhanchenggong");
				// Once the 2.1 second delay has passed, the finish overlay is hidden and the
				// target reward is requested from CoinGoMgr.
				GameCommon.DelayExecute(2.1f,(obj =>
				{
					m_finishAni_Animator.gameObject.SetActiveEx(false);
					MonoSingleton<CoinGoMgr>.Instance.SendMsgGetTargetReward();
				}));
			}
		}

		public void SetPageView(int direction)
		{
			// Tells the manager which page is being browsed before the slide starts.
			MonoSingleton<CoinGoMgr>.Instance.matchPage=selectPage;
			// Example: curLocPos_X -1080, width 720 and direction -1 give a target of -1800.
			float X=curLocPos_X+prefWitdh*direction;
			moveTweener=m_center_RectTransform.DOLocalMoveX(X,0.3f).SetEase(Ease.Linear);
			moveTweener.onComplete += (() =>
			{
				// The position is read back from the transform rather than set to X, and clearing
				// moveTweener lets the arrows work again.
				curLocPos_X = m_center_RectTransform.localPosition.x;
				moveTweener = null;
			});
			// Here the arrow visibility depends only on where selectPage sits in the match list.
			m_leftBtn_UISoundButton.gameObject.SetActiveEx(selectPage>0);
			m_rightBtn_UISoundButton.gameObject.SetActiveEx(selectPage>=0&&selectPage<coinGoChallengeInfoResult.challengeMatches.Count-1);
		}
		/// <summary>
		/// 进度条进度奖励
		/// </summary>
		public void SetProgressRewards()
		{
			// The last entry's count is used as the bar's maximum, so the list must be non-empty
			// and end with the highest target.
			int maxNum = coinGoChallengeInfoResult
				.targetWinCountRewards[coinGoChallengeInfoResult.targetWinCountRewards.Count - 1].count;
			// Pixels per win: a bar 600 wide with maxNum 30 gives 20, so a reward at 10 wins sits
			// at x = 200.
			float num = m_progressRewards_RectTransform.sizeDelta.x/(maxNum);
			for (int i = 0; i < coinGoChallengeInfoResult.targetWinCountRewards.Count; i++)
			{
				// Existing markers are reused by index and only get new data. Only newly cloned
				// markers are given an anchored position.
				if (i<m_progressRewards_RectTransform.childCount)
				{
					m_progressRewards_RectTransform.GetChild(i).gameObject.TryAddComponent<CoinGoProgressItem>().SetView(coinGoChallengeInfoResult.targetWinCountRewards[i]);
				}
				else
				{
					var prefab=Instantiate(m_progressItem_RectTransform.transform,m_progressRewards_RectTransform);
					prefab.gameObject.SetActiveEx(true);
					prefab.gameObject.TryAddComponent<CoinGoProgressItem>().SetView(coinGoChallengeInfoResult.targetWinCountRewards[i]);
					prefab.GetComponent<RectTransform>().anchoredPosition=new Vector2(num*coinGoChallengeInfoResult.targetWinCountRewards[i].count,0);
				}
			}
			// The multiplications by 1f make this a float division. Example: 12 wins of 30 fill
			// the slider to 0.4.
			m_slider_Slider.value = (coinGoChallengeInfoResult.targetWinCount*1f) / (maxNum*1f);
			m_sliderCurText_Text.text = coinGoChallengeInfoResult.targetWinCount.ToString();
			// Shows the maximum with a leading slash, e.g. "/30", next to the current count.
			m_sliderTargetText_Text.text = string.Format("/{0}",maxNum);
		}
		
		/// <summary>
		/// 报名成功
		/// </summary>
		public void SigninSucceed()
		{
			m_tips_RectTransform.gameObject.SetActiveEx(true);
			m_tipDesc_Text.text = "报名成功";
			// Playing layer 0 from normalized time 0 restarts the tip animation even if it is
			// already showing.
			m_tips_Animator.Play("DDZ_DaFuWeng_tips_huode",0,0);
			// Invoke finds HideTip by its name, so renaming that method breaks the two-second
			// auto-hide.
			Invoke("HideTip",2);
		}
		
		public void HideTip()
		{
			m_tips_RectTransform.gameObject.SetActiveEx(false);
		}
		/// <summary>
		/// 刷新金币
		/// </summary>
		private void UpdateUserTopAssets()
		{
			// Only the coin count is refreshed; the item count still comes from the last SetView.
			m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
		}
	}
}
