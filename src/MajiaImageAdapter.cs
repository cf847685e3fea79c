/*
 * Inspector data for a RectTransform: each Set flag pairs with the value beside it (native size,
 * scale, anchored position, anchors and size deltas). The class itself only stores them.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class MajiaImageAdapter : MonoBehaviour
{
	public bool SetNativeSize = false;

	public bool SetLocalScale = false;
	public Vector3 LocalScale = Vector3.one;

	public bool SetAnchoredPosition = false;
	public Vector3 AnchoredPosition = Vector3.zero;

	public bool SetAnchorMin = false;
	public Vector2 AnchorMin = Vector2.one;

	public bool SetAnchorMax = false;
	public Vector2 AnchorMax = Vector2.one;

	public bool SetDeltaSize = false;
	public int DeltaWidth = 0;
	public int DeltaHeight = 0;
}
