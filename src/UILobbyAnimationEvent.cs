/*
 * Sends LOBBY_ANIM_END through the shared EventCenter instance whenever AnimationDone is called.
 */
using DDZ;
using UnityEngine;

public class UILobbyAnimationEvent : MonoBehaviour
{
    public void AnimationDone()
    {
        EventCenter.Instance.SendEvent(Evt.LOBBY_ANIM_END);
    }

}
