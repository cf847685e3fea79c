/*
 * Declares a Unity component class that has no members.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class CandyReward : MonoBehaviour
    {
    }
}
