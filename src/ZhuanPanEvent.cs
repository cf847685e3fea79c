/*
 * Relays two calls to the shared EventCenter, one sending HIDE_16_SHADE and the other SHOW_16_DAN.
 */
using UnityEngine;
using DDZ;

public class ZhuanPanEvent : MonoBehaviour
{
    public void ZhuanPanLastSelected()
    {

        EventCenter.Instance.SendEvent(Evt.HIDE_16_SHADE);
    }

    public void ZhuanPanLastSelectedEnd()
    {

        EventCenter.Instance.SendEvent(Evt.SHOW_16_DAN);
    }
}
