// Stands in for the player of the "chessboard" scene: half a second after the pieces are set out, clicks one (it is
// picked up), and half a second later clicks a free drop point (the held piece is put down there), both through the
// piece's own pointer handler with the pointer over what is clicked.
using System.Collections;
using System.Linq;
using Chess;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    public class ChessBoardPlayer : MonoBehaviour
    {
        const float ReactionTime = 0.5f;

        IEnumerator Start()
        {
            Chess3DPieceController piece = null;
            yield return new WaitUntil(() => (piece = FindObjectOfType<Chess3DPieceController>()) != null);
            yield return new WaitForSeconds(ReactionTime);
            Click(piece, piece.transform.position);
            Debug.Log($"[player] chessboard: picked up {piece.GetComponentInChildren<TMPro.TextMeshPro>().text} at {piece.transform.position}");
            yield return new WaitForSeconds(ReactionTime);
            var taken = FindObjectsOfType<Chess3DPieceController>().Select(p => p.transform.position).ToList();
            GameObject point = GameObject.FindGameObjectsWithTag("PiecePos").First(p => !taken.Contains(p.transform.position));
            Click(piece, point.transform.position);
            yield return new WaitForSeconds(ReactionTime);
            Debug.Log($"[player] chessboard: put down on {point.transform.parent.name}/{point.name}, piece at {piece.transform.Find("piece").position}");
        }

        /// <summary>A click with the pointer over the world point, on the piece.</summary>
        public static void Click(Chess3DPieceController piece, Vector3 at)
        {
            Input.mousePosition = Camera.main.WorldToScreenPoint(at);
            ExecuteEvents.Execute(piece.gameObject, new PointerEventData(EventSystem.current) { position = Input.mousePosition }, ExecuteEvents.pointerClickHandler);
        }
    }
}
