/*
 * Declares an empty MonoBehaviour, so attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ
{
    public class UICandyTaskBtn : MonoBehaviour
    {
       
    }
}
