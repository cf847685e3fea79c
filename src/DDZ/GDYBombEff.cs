/*
 * Declares a MonoBehaviour component that has no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GDYBombEff : MonoBehaviour
    {
       
    }
}
