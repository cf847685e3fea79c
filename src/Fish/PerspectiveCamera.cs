/*
 * Ties the camera's animator to game events. EVT_FREEZE stops it by setting speed to 0,
 * EVT_UNFREEZE restores speed 1, and EVT_PERSPECTIVE_CAMERA_INIT plays the default state after a
 * delay. The listeners are attached while the component is enabled and removed when it is
 * disabled.
 */
using UnityEngine;
using DG.Tweening;

namespace Fish
{
public class PerspectiveCamera : MonoBehaviour
{
    public Animator animator;

    void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
    }

    void OnEnable()
    {
        EventCenter.Listen("EVT_FREEZE", OnEventFreeze);
        EventCenter.Listen("EVT_UNFREEZE", OnEventUnFreeze);
        EventCenter.Listen("EVT_PERSPECTIVE_CAMERA_INIT", OnEventCameraInit);
    }

    void OnDisable()
    {
        EventCenter.Ignore("EVT_FREEZE", OnEventFreeze);
        EventCenter.Ignore("EVT_UNFREEZE", OnEventUnFreeze);
        EventCenter.Ignore("EVT_PERSPECTIVE_CAMERA_INIT", OnEventCameraInit);
    }

    void OnEventFreeze(params object[] arr)
    {
        animator.speed = 0;
    }

    void OnEventUnFreeze(params object[] arr)
    {
        animator.speed = 1;
    }

    void OnEventCameraInit(params object[] arr)
    {
        // The first argument must be a boxed float; an int or double payload makes the unboxing
        // cast throw.
        float delayTime = (float)arr[0];
        // Builds a wait-then-call sequence, so animator.Play runs delayTime seconds later rather
        // than at once.
        this.gameObject.RunAction(
            GAction.Sequence
            (
                GAction.DelayTime(delayTime),
                GAction.CallFunc(
                    () => {
                        animator.Play("default");
                    }
                )
            )
        );
    }
}
}
