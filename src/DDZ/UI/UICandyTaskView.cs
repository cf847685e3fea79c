/*
 * Declares an empty MonoBehaviour class with no members.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;


namespace DDZ.UI
{ 
    public class UICandyTaskView : MonoBehaviour
    {
     

    }
}
