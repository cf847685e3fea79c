/*
 * Declares an empty MonoBehaviour class with no members.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using UnityEngine;

namespace DDZ.UI
{
    public class UICandyTasksCom : MonoBehaviour
    {

    }

}
