// The card games name this base by its short name from every DDZ namespace.
global using DDZMonoBehaviour = DDZ.Framework.DDZMonoBehaviour;

using UnityEngine;

namespace DDZ.Framework
{
    /// <summary>
    /// Base of the card games' behaviours (MonoSingleton, UIBaseView and the views and items).
    /// </summary>
    public class DDZMonoBehaviour : MonoBehaviour
    {
    }
}
