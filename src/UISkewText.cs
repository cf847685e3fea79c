/*
 * A UGUI Text that shifts each vertex of its generated mesh by one of four serialized corner
 * offsets. The property setters call SetAllDirty so the mesh is rebuilt. OnPopulateMesh lets Text
 * build the glyph quads, then adds the offset chosen by each vertex's position within its group of
 * four.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(RectTransform))]
[DisallowMultipleComponent]
public class UISkewText : Text
{
    public Vector3 OffsetLeftButtom
    {
        get { return offsetLeftButtom; }
        set
        {
            offsetLeftButtom = value;
            SetAllDirty();
        }
    }

    public Vector3 OffsetRightButtom
    {
        get { return offsetRightButtom; }
        set
        {
            offsetRightButtom = value;
            SetAllDirty();
        }
    }
    
    public Vector3 OffsetLeftTop
    {
        get { return offsetLeftTop; }
        set
        {
            offsetLeftTop = value;
            SetAllDirty();
        }
    }

    public Vector3 OffsetRightTop
    {
        get { return offsetRightTop; }
        set
        {
            offsetRightTop = value;
            SetAllDirty();
        }
    }

    [SerializeField]
    private Vector3 offsetLeftButtom = Vector3.zero;
    
    [SerializeField]
    private Vector3 offsetRightButtom = Vector3.zero;
    
    [SerializeField]
    private Vector3 offsetLeftTop = Vector3.zero;
    
    [SerializeField]
    private Vector3 offsetRightTop = Vector3.zero;

    /// <summary>
    /// Maps a vertex index modulo 4 to a corner: 0 is left bottom, 1 is left top, 2 is right top,
    /// and anything else is right bottom.
    /// </summary>
    private Vector3 GetOffsetVector(int i)
    {
        if (i == 0)
        {
            return offsetLeftButtom;
        }

        if (i == 1)
        {
            return offsetLeftTop;
        }

        if (i == 2)
        {
            return offsetRightTop;
        }

        return offsetRightButtom;
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        base.OnPopulateMesh(toFill);
        
        int count = toFill.currentVertCount;

        for (int i = 0; i < count; i++)
        {
            UIVertex vertex = new UIVertex();
            toFill.PopulateUIVertex(ref vertex, i);
            // For example, vertex 6 gives 6 % 4 = 2, so it is moved by offsetRightTop.
            vertex.position += GetOffsetVector(i % 4);
            toFill.SetUIVertex(vertex, i);
        }
    }
}
