// Stands in for the player of the hall route: half a second after the login panel is up, presses its guest
// login button; half a second after the hall shows its chess entry, presses that.
using Chess;
using Hall;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public class HallPlayer : MonoBehaviour
    {
        const float ReactionTime = 0.5f;
        float loginSeen = -1, chessSeen = -1;

        void Update()
        {
            var login = FindObjectOfType<UILoginView>();
            if (login != null && Pressed(ref loginSeen)) login.btn_login.onClick.Invoke();
            var chess = FindObjectOfType<HallPluginPageNode>();
            if (chess != null && Pressed(ref chessSeen)) chess.GetComponent<Button>().onClick.Invoke();
        }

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
