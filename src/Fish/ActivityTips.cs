/*
 * Declares ActivityTips, a component with no fields, methods or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fish
{
    public class ActivityTips : MonoBehaviour
    {

    }
}
