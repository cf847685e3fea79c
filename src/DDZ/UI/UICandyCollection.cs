/*
 * Declares a Unity component class that has no members.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UICandyCollection : MonoBehaviour
    {
    }
}
