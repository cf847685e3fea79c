/*
 * Declares BtnStartPress, an empty MonoBehaviour with no fields or methods.
 */
using EvmeTia;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class BtnStartPress : MonoBehaviour
    {
    }
}
