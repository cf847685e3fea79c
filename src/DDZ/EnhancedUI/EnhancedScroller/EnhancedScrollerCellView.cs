using UnityEngine;
 
namespace DDZ.EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// This is the base cell view that must be implmented for your cell views. It handles some common
    /// actions that it passes on to its enhanced scroller.
    /// </summary>
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        /// <summary>
        /// The type of the cell
        /// </summary>
        public string cellIdentifier;
 
        /// <summary>
        /// We keep track of the index for testing purposes
        /// </summary>
        [System.NonSerialized]
        public int cellIndex;
 
        /// <summary>
        /// We keep track of the data index for testing purposes
        /// </summary>
        [System.NonSerialized]
        public int dataIndex;
 
        /// <summary>
        /// We keep track of the active state for testing purposes
        /// </summary>
        [System.NonSerialized]
        public bool active;
 
        /// <summary>
        /// This function lets us know that our cell is going to be active shortly
        /// </summary>
        public virtual void RefreshCellView()
        {
        }
    }
}
