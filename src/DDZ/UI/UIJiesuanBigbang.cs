/*
 * Settlement window for the big-bang mode, built on UIJiesuanBase by overriding its hooks. Button
 * handlers close this window, then either raise table events or restart the mode through
 * DDZBigBangManager. The analytics hook reports the round, and the data getters return what
 * UIJiesuanFourMgr holds for seats, the table and worn items. The win flag is read from and
 * written to DDZBigBangJiesuanMgr, so streak keeping and the win check share that state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using DG.Tweening;
using EvmeTia;
using UnityEngine.Events;
using DDZ.Table;


namespace DDZ.UI
{
	public class UIJiesuanBigbang : UIJiesuanBase
	{
//-----------------------------点击事件根据需求重写----------------------------//
		protected override void OnClickBtnReturn(Button btn)
		{
			returnFunc();
		}

		/// <summary>
		/// Announces the return to the table before closing, then sends the phone switch event with
		/// 1.
		/// </summary>
		private void returnFunc()
		{
			//清空界面逻辑
			EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_RETURN_TABLE);
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanBigbang>(true);
			EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
		}

		protected override void BankruptToLobby()
		{
			//没钱后返回大厅
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanBigbang>(true);
		}
		protected override void OnClickBtnContinue(Button btn)
		{
			ContinueFunc();
		}

		/// <summary>
		/// Sends the same events as returnFunc, but after closing, then starts a new round with
		/// false; the bright-card start below passes true and sends neither event.
		/// </summary>
		protected void ContinueFunc()
		{
			//清空界面逻辑
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanBigbang>(true);
			EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_RETURN_TABLE);
			EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
			DDZBigBangManager.Instance.StartGame(false);

		}
		protected override void OnClickBtnSniperAgain(Button btn)
		{
		}

		protected override void OnClickBtnMingPaiStart(Button btn)
		{
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanBigbang>(true);
			DDZBigBangManager.Instance.StartGame(true);
		}
		/// <summary>
		/// 初始化时添加监听
		/// </summary>
		public override void OnAddListener()
		{
			base.OnAddListener();
			// ShowJiesuanBtn comes from the base class; OnRemoveListener unregisters this same
			// delegate.
			EventCenter.Instance.Register(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS, ShowJiesuanBtn);
		}

		/// <summary>
		/// 界面关闭时移除监听
		/// </summary>
		public override void OnRemoveListener()
		{
			base.OnRemoveListener();
			EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS, ShowJiesuanBtn);
		}

//--------------------------------特殊场次通用功能的开关-------------------------------//

		protected override void OnClickReportBtn(Button btn)
		{
			ReportMgr.Instance.tableType = 1;
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
		}
//--------------------------------埋点---------------------------//
		protected override void GaFinishGame()
		{
			// Stays 0 when the result carries no count list. Otherwise it is read at the local
			// user's position in playUserIds, so the user id has to be present there.
			int playedBankruptCount = 0;
			if (gameWin.playModeCountList != null)
			{
				int selfIndex = gameWin.playUserIds.IndexOf(UserData.Instance.userId);
				playedBankruptCount = gameWin.playModeCountList[selfIndex];
			}

			// Key and value pairs for the tracker; bankruptcy is "0" when isPochanSelf is true and
			// "1" otherwise.
			string[] paraAry = {
					"product", "battling",
					"coreplay", "BigBang",
					"session", MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString(),
					"session_round",  playedBankruptCount.ToString(),
					"result", DDZBigBangJiesuanMgr.Instance.isWin ? "win" : "fail",
					"coin", deltaCoinSelf.ToString(),
					"bankruptcy", isPochanSelf ? "0" : "1",
					"card9", DDZBigBangManager.Instance.gameWinData.publicmulti.ToString()
					};
			GAManager.Instance.track(GAManager.EventType.game, "finishGame", paraAry);
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
		}

		protected override void KeepWinStreakSuccess()
		{
			// The flags are set before the base call runs, so IsSelfWin already returns true
			// during it.
			DDZBigBangJiesuanMgr.Instance.isKeepWin = true;
			DDZBigBangJiesuanMgr.Instance.isWin = true;
			base.KeepWinStreakSuccess();
		}

		protected override void PaySuccessForKeepWinStreak()
		{
			// The base handling runs first; only then is the pending-payment flag cleared and the
			// streak request sent.
			base.PaySuccessForKeepWinStreak();
			DDZBigBangJiesuanMgr.Instance.keepWinPay = false;
			Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
		}
		protected override bool IsSelfWin()
		{
			return DDZBigBangJiesuanMgr.Instance.isWin;
		}

		protected override void SetJiesuanMgrData()
		{
			// Fills UIJiesuanFourMgr, which every seat, table and item getter below reads from.
			UIJiesuanFourMgr.Instance.SetData();
		}
		protected override TableCallGameWin GetGameWinData()
		{
			return UIJiesuanFourMgr.Instance.gameWinData;
		}

		protected override void ShowTargetTaskRewards()
		{
			// Clearing the small target on the result data leaves no target rewards to show.
			gameWin.smallTarget = null;
		}

		protected override int GetMySeatId()
		{
			return UIJiesuanFourMgr.Instance.mySeatId;
		}
		protected override int GetLeftSeatId()
		{
			return UIJiesuanFourMgr.Instance.leftSeatId;
		}
		protected override int GetRightSeatId()
		{
			return UIJiesuanFourMgr.Instance.rightSeatId;
		}
		private int GetOppositeSeatId()
		{
			return UIJiesuanFourMgr.Instance.oppositeSeatId;
		}
		protected override int GetDizhuSeatId()
		{
			return UIJiesuanFourMgr.Instance.dizhuSeatId;
		}

		protected override Dictionary<int, TableSeat> GetTableSeatDic()
		{
			return UIJiesuanFourMgr.Instance.tableseatDict;
		}

		protected override WoreItemData GetWoreItemData(int seatId)
		{
			return UIJiesuanFourMgr.Instance.GetWoreItemData(seatId);
		}

		protected override WoreItemData GetGuajianItemData(int seatId)
		{
			return UIJiesuanFourMgr.Instance.GetGuajianItemData(seatId);
		}

		protected override TableInfo GetTableInfo()
		{
			return UIJiesuanFourMgr.Instance.tableInfo;
		}


		protected override VideoRankData GetVideoRankData()
		{
			return null;
		}
		protected override void SetPlayersInfo(bool isGuide = false)
		{
			// The guide flag is ignored; the base always runs with false.
			base.SetPlayersInfo(false);

			// Assumes playerInfos has an entry for each rank slot. Each slot's landlord tag is
			// driven by the identity at that slot's showInfoIndex, not at i.
			for (int i = 0; i < sitForRankList.Count; i++)
			{
				int tempInfoIndex = sitForRankList[i].showInfoIndex;
				GameObject diZhuTag = playerInfos[i].Find("Root/nodeRoot/landLord").gameObject;
				MonoSingleton<DDZBigBangGlobleFunc>.Instance.ShowDiZhuTag(diZhuTag,gameWin.identity[tempInfoIndex]);
			}
		}
	}
}
