/*
 * Singleton holding the client's state for the current chess table, kept up to date by network
 * message handlers. InitAsync must run to register those handlers. Quick start sets room, table
 * and seat; seat 1000 marks an observer, which keeps the existing game fields. Table info,
 * opening, move, over, watch and stand-up messages then fill in user ids, clocks, observer count,
 * check flag and move history. Reset returns the fields to their defaults, and each handler logs
 * the model after updating it.
 */
using Core;
using Hall;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Chess
{
	public class ChessGameModel : Singleton<ChessGameModel>
	{
		public int gameId = GameConst.GAME_ID_CHESS;

		//游戏房间信息
		//room gameInfo
		public int roomId;

		//游戏桌id
		//table gameInfo
		public long tableId;

		//我的座位id
		public int seatId;

		//桌台游戏状态
		public ChessTableState tableState;

		//每次落子时间
		public int stepTime = 90;

		//棋钟记录
		public int redTime;

		public int blackTime;

		/// <summary>
		/// Set by table info, each move and each watch message.
		/// </summary>
		public int observerNum;

		//为了断线重连下的数据备份
		public int roundNum;

		//为了断线重连下的数据备份
		public int moved;

		public ChessTableType tableType;

		public int selfUserId;

		public int opponentUserId;

		/// <summary>
		/// Last table info message; Reset leaves it as it was.
		/// </summary>
		public TableInfoData TableInfo { get; private set; }

		public int redUserId;

		//长将
		public bool isChecked;

		/// <summary>
		/// Multi-line dump of the fields, written out by the DLog.Log(this) calls.
		/// </summary>
		public override string ToString()
		{
			return "===Chess Game Info===\n" +
				$"room:{roomId} table:{tableId} seat:{seatId}\n" +
				$"state:{tableState}\n" +
				$"tableType:{tableType}\n" +
				$"selfUserId:{selfUserId} opponentUserId:{opponentUserId} redUserId:{redUserId}\n" +
				$"roundNum:{roundNum} moved:{moved}\n" +
				$"stepTime:{stepTime} redTime:{redTime} blackTime:{blackTime}\n" +
				$"observerNum:{observerNum}  isChecked:{isChecked}\n";

		}

		/// <summary>
		/// One entry appended per move message; cleared only by Reset.
		/// </summary>
		public List<TableCallMoveData> moveHistory = new List<TableCallMoveData>();

		/// <summary>
		/// Replaced by each game-over message and untouched by Reset.
		/// </summary>
		public TableCallOverData gameOverData = new TableCallOverData();

		private ChessGameModel() { }

		public override void OnSingletonInit()
		{
		}

		public override IEnumerator InitAsync()
		{
			RegisterMsgListener();
			return base.InitAsync();
		}

		/// <summary>
		/// Called when a player takes a seat and on stand-up; stepTime goes back to 90, as in its
		/// initializer.
		/// </summary>
		private void Reset()
		{
			roomId = 0;
			tableId = 0;
			seatId = 0;
			tableState = ChessTableState.None;

			stepTime = 90;
			redTime = 0;
			blackTime = 0;
			observerNum = 0;
			selfUserId = 0;
			opponentUserId = 0;
			redUserId = 0;

			isChecked = false;

			roundNum = 0;
			moved = 0;

			tableType = ChessTableType.Noraml;

			moveHistory.Clear();
			DLog.Log(this);
		}

		private void RegisterMsgListener()
		{
			NetManager.Instance.RegisterMsg<Hall.QuickStartResult>(OnQuickStart);
			NetManager.Instance.RegisterMsg<Hall.TableInfoResult>(OnTableInfo);
			NetManager.Instance.RegisterMsg<Hall.TableCallOpening>(OnTableCallOpening);
			NetManager.Instance.RegisterMsg<Hall.TableCallMove>(OnTableCallMove);
			NetManager.Instance.RegisterMsg<Hall.TableCallOver>(OnTableCallOver);
			NetManager.Instance.RegisterMsg<Hall.TableCallWatch>(OnTableCallWatch);
			NetManager.Instance.RegisterMsg<Hall.StandUpResult>(OnStandUp);
		}

		//开始匹配
		public void OnQuickStart(Core.MsgResultBase msg)
		{
			QuickStartData d = (msg as QuickStartResult).Data;

			// While matching, only the state changes here, but room, table and seat below are
			// still copied.
			if (d.matching)
			{
				tableState = ChessTableState.Matching;
			}
			else
			{
				if (d.seatId != 1000)
				{
					//1000 观察模式 0 1 才记录游戏状态
					//观战者只更改桌台id
					Reset();
					tableState = ChessTableState.Gaming;
				}
			}
			roomId = d.roomId;
			tableId = d.tableId;
			// The observer test above uses the seat in this message.
			seatId = d.seatId;
			// Evaluation tables are the cloud-battlefield type.
			tableType = d.isEvaluation ? ChessTableType.Evaluation : ChessTableType.Noraml;

			DLog.Log(this);
		}

		//开始游戏返回
		public void OnTableInfo(Core.MsgResultBase msg)
		{
			TableInfoResult trmsg = msg as TableInfoResult;

			TableInfo = trmsg.Data;

			// otherUser must be present in the message, or this throws.
			observerNum = TableInfo.observerN;
			selfUserId = TableInfo.userId;
			opponentUserId = TableInfo.otherUser.userId;

			DLog.Log(this);
		}

		//对局开始
		public void OnTableCallOpening(Core.MsgResultBase msg)
		{
			TableCallOpening trmsg = msg as TableCallOpening;
			// Overwrites the id set by table info with the one from the opening message.
			selfUserId = trmsg.Data.userId;
			redUserId = trmsg.Data.redUserId;
			stepTime = trmsg.Data.stepTime;

			DLog.Log(this);
		}

		//对局落子
		public void OnTableCallMove(Core.MsgResultBase msg)
		{
			TableCallMove trmsg = msg as TableCallMove;

			moveHistory.Add(trmsg.Data);

			redTime = trmsg.Data.redTime;
			blackTime = trmsg.Data.blackTime;
			observerNum = trmsg.Data.observerN;
			stepTime = trmsg.Data.stepTime;
			// Only the value 1 counts as check; 0 or any other value gives false.
			isChecked = trmsg.Data.@checked == 1 ? true : false;
			moved = trmsg.Data.moved;
			roundNum = trmsg.Data.roundNum;

			DLog.Log(this);
		}

		//对局结束 仅更改状态
		public void OnTableCallOver(Core.MsgResultBase msg)
		{
			TableCallOver trmsg = msg as TableCallOver;

			gameOverData = trmsg.Data;
			// Room and table come from the over message, so they stay valid for the next round.
			tableState = ChessTableState.GameEndButSitting;
			roomId = trmsg.Data.roomId;
			tableId = trmsg.Data.tableId;

			DLog.Log(this);
		}

		//观战人数
		public void OnTableCallWatch(Core.MsgResultBase msg)
		{
			TableCallWatch trmsg = msg as TableCallWatch;
			observerNum = trmsg.Data.watchnum;

			DLog.Log(this);
		}

		//站起
		public void OnStandUp(Core.MsgResultBase msg)
		{
			// Reset already sets the state to None and logs once itself.
			Reset();
			tableState = ChessTableState.None;

			DLog.Log(this);
		}
	}
}
