/*
 * Every frame, sizes this object's width to the text's preferred width, clamped to
 * MinWidth..MaxWidth, plus ExtendWidth. It also switches the text to lower-left alignment once it
 * no longer fits under MaxWidth.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ResizeWidthByText : MonoBehaviour
{
    public float MinWidth = 130;
    public float MaxWidth = 350;

    [Header("需要对齐的目标")] public Text TargetTxt;
    [Header("需要额外增加的宽度")] public float ExtendWidth = 0;

    private RectTransform selfRect;
    private float curWidth;

    private void Awake()
    {
        selfRect = this.gameObject.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (TargetTxt == null || selfRect == null)
            return;
        curWidth = TargetTxt.preferredWidth;
        if (curWidth < MaxWidth)
        {
            TargetTxt.alignment = TextAnchor.LowerCenter;
        }
        else
        {
            TargetTxt.alignment = TextAnchor.LowerLeft;
        }

        // For example, a preferred width of 80 becomes 130 and one of 400 becomes 350, before
        // ExtendWidth is added.
        curWidth = Mathf.Clamp(curWidth, MinWidth, MaxWidth);
        
        selfRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, curWidth + ExtendWidth);
    }
}
