using UnityEngine;

namespace Core
{
    /// <summary>
    /// A cell of UIScrollviewEnhanced: Init once when it is made, Set to show the item at an index, Clear when
    /// it is taken back.
    /// </summary>
    public abstract class ReUseableCell : MonoBehaviour
    {
        public abstract void Init();
        public abstract void Set(int index);
        public abstract void Clear();
    }
}
