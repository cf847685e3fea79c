/*
 * Marks a point with a size on a fish's body, by position and size alone.
 */
using UnityEngine;

namespace Fish
{
public class FishGoldExplodeNode : MonoBehaviour
{
    public Vector3 center = Vector3.zero;
    public float size;
}
}
