/*
 * Makes a board piece respond to the pointer. A click toggles between picked up and put down,
 * starting a drag picks up, and ending a drag puts down. Picking up tweens the inner "piece" child
 * upward and tilts it, then enables the board's cell colliders. Putting down asks the board for
 * the cell under the pointer, then either slides there and drops or falls back in place, and
 * finally disables the colliders. SetBoard must be called before any pointer event.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Chess
{
	public class Chess3DPieceController : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
	{
		//控制和拿起落下动作
		private Transform realPiece;

		private Vector3 initPos;

		//棋子文字
		private TextMeshPro text;

		//棋盘
		private Chess3DBoardController board;

		//是否处于拿起状态
		private bool isPickUp = false;

		private void Awake()
		{
			realPiece = transform.Find("piece");
			// The child's local rest position; every drop tween returns to this height.
			initPos = realPiece.transform.localPosition;
			text = realPiece.GetComponentInChildren<TextMeshPro>();
		}

		public void SetBoard(Chess3DBoardController board)
		{
			this.board = board;
		}

		public void SetChessPieceInfo(ChessPiecePos info)
		{
			// A piece with no TextMeshPro child gets no label.
			if(text == null) { return; }
			switch (info.type)
			{
				case ChessConst.ChessPiece.Bing:
					text.text = info.side == ChessConst.ChessSide.Black ? "卒" : "兵";
					break;
				case ChessConst.ChessPiece.Jiang://帅 将
					text.text = info.side == ChessConst.ChessSide.Black ? "將" : "帥";
					break;
				case ChessConst.ChessPiece.Ju:
					text.text = info.side == ChessConst.ChessSide.Black ? "車" : "車";
					break;
				case ChessConst.ChessPiece.Ma:
					text.text = info.side == ChessConst.ChessSide.Black ? "馬" : "馬";
					break;
				case ChessConst.ChessPiece.Pao:
					text.text = info.side == ChessConst.ChessSide.Black ? "砲" : "炮";
					break;
				case ChessConst.ChessPiece.Shi:
					text.text = info.side == ChessConst.ChessSide.Black ? "士" : "仕";
					break;
				case ChessConst.ChessPiece.Xiang:
					text.text = info.side == ChessConst.ChessSide.Black ? "象" : "相";
					break;
				default:
					break;
			}
		}

		//拿起棋子
		public void PickUp()
		{
			//上升来选中棋子
			realPiece.DOLocalMoveY(
				initPos.y + 0.1f,
				0.3f
				);
			//绕x轴旋转一定角度
			realPiece.DOLocalRotate(
				new Vector3(10, 0, 0),
				0.2f,
				RotateMode.Fast
				);

			//开启落点检测
			isPickUp = true;
			// Needs board from SetBoard, or this throws.
			board.SetMoveCheck(true);
		}

		//放下棋子
		public void PutDown()
		{
			//回正
			isPickUp = false;
			realPiece.DOLocalRotate(
				new Vector3(0, 0, 0),
				0.2f,
				RotateMode.Fast
				);

			//落到目标位置
			var pmove = board.GetMoveTarget();
			// Zero is the board's signal for no cell under the pointer.
			if (pmove != Vector3.zero)
			{
				// Only the child moves: it slides onto the cell while still raised, and the piece
				// root stays where it was.
				realPiece.DOMove(
					new Vector3(pmove.x, initPos.y + 0.125f, pmove.z),
					0.2f
					);
				void ShakeDown()
				{
					realPiece.DOLocalMoveY(initPos.y, 0.075f)
					.SetEase(Ease.InBack);
				}
				// After 0.125, matching the 0.2 slide only in part, the piece drops 0.125 to rest
				// over 0.075 with a back ease.
				CustomTimer.Timer.Register(0.125f, ShakeDown);
			}
			else
			{
				realPiece.DOLocalMoveY(
					initPos.y,
					0.1f
					).SetEase(Ease.InBack);
			}
			// Must follow GetMoveTarget, because the raycast needs the cell colliders active.
			board.SetMoveCheck(false);
		}

		//移动棋子
		public void Move()
		{
		}

		//吃棋子
		public void Eat()
		{
		}

		//被吃
		public void BeEat()
		{
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			// Clicks alternate: the first lifts the piece, the next places it.
			if (isPickUp)
			{
				PutDown();
			}
			else
			{
				PickUp();
			}
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			PickUp();
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			PutDown();
		}

		/// <summary>
		/// Left empty, but implementing IDragHandler is what lets the event system deliver begin
		/// and end drag to this object.
		/// </summary>
		public void OnDrag(PointerEventData eventData)
		{
		}

		void GetMoveTarget()
		{
		}
	}
}
