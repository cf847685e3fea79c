/*
 * Applies the inspector's sortingOrder to every SkinnedMeshRenderer on this object and its active
 * children, in Start and on each OnEnable. Renderers added or activated later pick up the value
 * when the object is enabled again.
 */
using UnityEngine;

namespace DDZ
{
    public class ModifiySortingOrder : MonoBehaviour
    {
        public int sortingOrder;
        // Start is called before the first frame update
        void Start()
        {
            var allRenders = GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var item in allRenders)
            {
                item.sortingOrder = sortingOrder;
            }
        }

        void OnEnable()
        {
            var allRenders = GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var item in allRenders)
            {
                item.sortingOrder = sortingOrder;
            }
        }
    }
}
