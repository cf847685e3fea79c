/*
 * Switches off the Animator on this GameObject whenever AnimatorEnableOff is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAnimatiorEnableControl : MonoBehaviour
{
    public void AnimatorEnableOff()
    {
        this.GetComponent<Animator>().enabled = false;
    }
}
