// Stands in for the player of the hall route: half a second after the login panel is up, presses its guest
// login button; half a second after the hall shows its chess entry, presses that; then, in the chess view, goes to
// the single-player tab and its endgame list and back to the main tab, a press each half second.
using System.Linq;
using Chess;
using Hall;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public class HallPlayer : MonoBehaviour
    {
        const float ReactionTime = 0.5f;
        /// <summary>The chess view's buttons in the order pressed: the shown tab's own, or the view's back button.</summary>
        static readonly string[] ChessPresses = { "btn_single", "btn_endgame", "btn_back", "btn_back" };
        float loginSeen = -1, chessSeen = -1, tabSeen = -1;
        int chessPress;

        void Update()
        {
            var login = FindObjectOfType<UILoginView>();
            if (login != null && Pressed(ref loginSeen)) login.btn_login.onClick.Invoke();
            var chess = FindObjectOfType<HallPluginPageNode>();
            if (chess != null && Pressed(ref chessSeen)) chess.GetComponent<Button>().onClick.Invoke();
            var view = FindObjectOfType<UIChessMainView>();
            if (view != null && view.LoadComplete && chessPress < ChessPresses.Length && Pressed(ref tabSeen))
            {
                string name = ChessPresses[chessPress++];
                (name == "btn_back" ? view.transform : ShownTab().transform).Find(name).GetComponent<Button>().onClick.Invoke();
                UITabBase tab = ShownTab();
                Debug.Log($"[player] chess: pressed {name}, tab shown: {tab.Key}"
                    + (tab is UITabSingleEndGame ? $" ({tab.GetComponentsInChildren<UIChessEndGameCell>().Length} endgames)" : ""));
                tabSeen = -1;
            }
        }

        /// <summary>The chess view's tab that is shown (the others are inactive).</summary>
        public static UITabBase ShownTab() => FindObjectsOfType<UITabBase>().Single();

        /// <summary>True once, ReactionTime after the first call: a press is done once.</summary>
        static bool Pressed(ref float seenAt)
        {
            if (seenAt < 0) seenAt = Time.time;
            if (float.IsPositiveInfinity(seenAt) || Time.time - seenAt < ReactionTime) return false;
            seenAt = float.PositiveInfinity;
            return true;
        }
    }
}
