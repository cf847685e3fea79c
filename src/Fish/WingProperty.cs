/*
 * Holds how long, in seconds, a wing is shown; the default is 2.
 */
using UnityEngine;

namespace Fish
{
    public class WingProperty : MonoBehaviour
    {
        public float showTime = 2f; //翅膀展示时长
    }
}
