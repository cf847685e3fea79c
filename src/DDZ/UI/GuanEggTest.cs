/*
 * Empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;

namespace DDZ.UI {
public class GuanEggTest : MonoBehaviour {

}
}
