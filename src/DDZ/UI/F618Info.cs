/*
 * Declares an empty MonoSingleton subclass that adds no state or methods.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class F618Info : MonoSingleton<F618Info>
    {

    }
}
