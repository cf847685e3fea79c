/*
 * Declares a Unity component class that has no members.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class Candy : MonoBehaviour
    {
    }
}
