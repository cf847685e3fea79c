/*
 * Declares an empty Unity component with no fields or methods.
 */
using UnityEngine;

namespace DDZ
{
    public class QFlashLogoAnimation : MonoBehaviour
    {
    }
}
