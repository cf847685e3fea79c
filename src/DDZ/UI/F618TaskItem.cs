/*
 * Declares an empty MonoBehaviour with no fields or behaviour of its own.
 */
using EvmeTia;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class F618TaskItem : MonoBehaviour
    {
        
    }
}
