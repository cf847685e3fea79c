/*
 * Every frame, in the editor as well as in play, sets this object's sizeDelta to the target's
 * sizeDelta plus the extra width and height. For example, a target of 100x40 with extensions 20
 * and 10 gives 120x50.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ResizeUIByOther : MonoBehaviour
{
    [Header("需要对齐的目标")] public RectTransform TargetRect;
    [Header("需要额外增加的宽度")] public float ExtendWidth = 0;
    [Header("需要额外增加的高度")] public float ExtendHeight = 0;

    private RectTransform selfRect;
    private Vector2 tmpRect = Vector2.zero;

    private void Awake()
    {
        selfRect = this.gameObject.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (TargetRect == null || selfRect == null)
            return;
        tmpRect = TargetRect.sizeDelta;
        tmpRect.x = tmpRect.x + ExtendWidth;
        tmpRect.y = tmpRect.y + ExtendHeight;
        selfRect.sizeDelta = tmpRect;
    }
}
