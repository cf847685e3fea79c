/*
 * Server reply for command "game", action "chess_piece". After base parsing, ParseResult reads the
 * JSON "list" field into a ChessPieceData array.
 */
using Core;
using System;
using UnityEngine;

namespace Chess
{
	//发送棋子初始信息
	public class ChessPieceResult : Core.MsgResultBase
	{
		public ChessPieceData[] list;

		public override void ParseResult(string json)
		{
			base.ParseResult(json);
			list = JsonResult["list"].ToObject<ChessPieceData[]>();
		}

		public static string Cmd = "game";
		public static string Action = "chess_piece";
	}
}
