/*
 * Loads the board model and the piece and hint prefabs asynchronously. It then builds a 10-row by
 * 9-column grid of world positions from the board's "model/positions" children and maps each
 * cell's collider back to its row and column. It spawns pieces from ChessPiecePos data and
 * raycasts the mouse to find the cell a lifted piece should drop onto. If InitBoard is called
 * before loading finishes, its data is stored and replayed once the load callback runs.
 * SetMoveCheck shows the cell root only while a piece is picked up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Chess
{
	public class Chess3DBoardController : ChessBoardControllerBase
	{
		private GameObject obj_board = null;

		//座标系
		private Vector3[][] positions = null;

		/// <summary>
		/// Lets a raycast hit be turned back into {row, col}, which indexes positions.
		/// </summary>
		Dictionary<Collider, int[]> node_positions = null;

		private GameObject node_posroot = null;
		private GameObject prefab_black = null;
		private GameObject prefab_red = null;
		private GameObject prefab_hint_point = null;
		private GameObject node_points = null;

		//棋子
		private List<GameObject> pieces = null;
		/// <summary>
		/// Raycasts in GetMoveTarget only hit colliders on layer index 9.
		/// </summary>
		private int piecePosMask = 1 << 9;

		private QFramework.ResLoader resLoader = QFramework.ResLoader.Allocate();

		private ChessPiecePos[] initData;
		private bool initialed = false;

		public void Init(Transform chessRoot)
		{
			resLoader.Add2Load<GameObject>("chess_default", "board", OnBoardLoaded, true);
			resLoader.Add2Load<GameObject>("chess_default", "chess_piece_mobile", OnPrefabBlackLoaded, true);
			resLoader.Add2Load<GameObject>("chess_default", "chess_piece_mobile", OnPrefabRedLoaded, true);
			resLoader.Add2Load<GameObject>("chess_default", "hint_point", OnPrefabHintPointLoaded, true);
			// Runs after every queued asset callback, so obj_board and the prefabs are set before
			// InitByModel uses them.
			resLoader.LoadAsync(() =>
			{
				initialed = true;

				InitByModel();
				if(initData !=null){
					InitBoard(initData);
				}
			});

			void OnBoardLoaded(bool success, QFramework.IRes res)
			{
				GameObject prefab = res.Asset as GameObject;
				obj_board = GameObject.Instantiate(prefab);
				obj_board.transform.SetParent(chessRoot);
			}

			void OnPrefabBlackLoaded(bool success, QFramework.IRes res)
			{
				prefab_black = res.Asset as GameObject;
			}

			void OnPrefabRedLoaded(bool success, QFramework.IRes res)
			{
				prefab_red = res.Asset as GameObject;
			}
			void OnPrefabHintPointLoaded(bool success, QFramework.IRes res)
			{
				prefab_hint_point = res.Asset as GameObject;
			}
		}

		private void InitByModel(){
			positions = new Vector3[10][];
			node_positions = new Dictionary<Collider, int[]>();
			pieces = new List<GameObject>();

			//解析座标系
			Transform root = obj_board.transform.Find("model/positions");
			node_posroot = root.gameObject;
			// This is the same object as node_posroot, so hint sprites sit under the root that
			// SetMoveCheck toggles and are hidden with the cell colliders.
			node_points = obj_board.transform.Find("model/positions").gameObject;
			node_points.transform.SetParent(root);

			for (int i = 0; i < 10; i++)
			{
				// Hint sprites are appended as later children of root, so children 0 to 9 stay the
				// ten row objects throughout the loop.
				Transform rowRoot = root.GetChild(i);
				positions[i] = new Vector3[9];
				for (int j = 0; j < 9; j++)
				{
					Transform posTrans = rowRoot.GetChild(j);
					positions[i][j] = posTrans.position;
					node_positions[posTrans.GetComponent<Collider>()] = new int[] { i, j };

					var obj_hint = GameObject.Instantiate(prefab_hint_point);
					SpriteRenderer sr = obj_hint.GetComponent<SpriteRenderer>();
					sr.transform.SetParent(node_points.transform, false);
					// Each hint sits at the cell's x and z but at world height 0.
					sr.transform.position = new Vector3(positions[i][j].x, 0, positions[i][j].z);
				}
			}
		}

		//初始化棋盘
		public void InitBoard(ChessPiecePos[] pieces)
		{
			// Before loading completes, only the latest call's data is kept and replayed by the
			// load callback.
			if (!initialed) {
				initData = pieces;
				return;
			}
			ClearBoard();
			foreach (ChessPiecePos pp in pieces) {
				CreatePiece(pp);
			}
			// Drops the stored data so a later call is not overridden by an old replay.
			if(initData !=null){
				initData = null;
			}
			// Cells start hidden; a piece's PickUp turns them on.
			SetMoveCheck(false);
		}

		//清理棋盘
		public void ClearBoard()
		{
			foreach (var item in pieces)
			{
				GameObject.Destroy(item);
			}
			pieces.Clear();
		}

		//创建棋子
		private Transform CreatePiece(ChessPiecePos pieceInfo)
		{
			var prefab = pieceInfo.side == ChessConst.ChessSide.Black ? prefab_black : prefab_red;
			var obj_piece = GameObject.Instantiate(prefab);
			obj_piece.transform.SetParent(obj_board.transform);
			// row must be 0 to 9 and col 0 to 8 to index the grid built in InitByModel.
			obj_piece.transform.position = positions[pieceInfo.row][pieceInfo.col];
			Chess3DPieceController pieceController = obj_piece.GetComponent<Chess3DPieceController>();
			pieceController?.SetChessPieceInfo(pieceInfo);
			pieceController?.SetBoard(this);
			pieces.Add(obj_piece);
			return obj_piece.transform;
		}

		//获取目标落点
		public Vector3 GetMoveTarget()
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			bool hasHit = Physics.Raycast(ray, out var hitinfo, Mathf.Infinity, piecePosMask);
			if (hasHit && hitinfo.transform.CompareTag("PiecePos"))
			{
				// Any PiecePos-tagged collider on layer 9 must be a registered cell, or this
				// lookup throws.
				var p = node_positions[hitinfo.collider];
				return positions[p[0]][p[1]];
			}
			// Vector3.zero means no cell is under the pointer; the piece's PutDown tests for it.
			return Vector3.zero;
		}

		//开启落点检测
		public void SetMoveCheck(bool isOn)
		{
			node_posroot.SetActive(isOn);
		}

		/// <summary>
		/// Table event hooks; none of them changes the board.
		/// </summary>
		public void OnGameStart(Hall.TableCallOpeningData msg)
		{
		}
		public void OnGameOver(Hall.TableCallOverData msg)
		{
		}
		public void OnMove(Hall.TableCallMoveData msg)
		{
		}
	}
}
