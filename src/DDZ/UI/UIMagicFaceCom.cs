/*
 * Adds a MagicExpression component to the magicExpression child and passes it the send and receive
 * transforms for four seats, in the same order and defaulting to null. Each Init call adds one
 * more component.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIMagicFaceCom : MonoBehaviour
    {
        private MagicExpression magicScr;
        public void Init(Transform mySendPos = null, Transform leftSendPos = null, Transform rightSendPos = null,
            Transform oppoSendPos = null, Transform myGetPos = null, Transform leftGetPos = null, Transform rightGetPos = null,
            Transform oppoGetPos = null)
        {
            Transform trans = transform;
            magicScr = trans.Find("magicExpression").gameObject.AddComponent<MagicExpression>();
            magicScr.Init(mySendPos, leftSendPos, rightSendPos, oppoSendPos, myGetPos, leftGetPos, rightGetPos, oppoGetPos);
        }
    }
}
