using UnityEngine;

/// <summary>
/// This also runs in edit mode, so line, pos1 and pos2 must be assigned or Update throws every
/// frame.
/// </summary>
[ExecuteInEditMode]
public class LineManager : MonoBehaviour
{
    public LineRenderer line;
    public Transform pos1;
    public Transform pos2;

    // Use this for initialization
    void Start()
    {
        line.positionCount = 2;
    }

    // Update is called once per frame
    void Update()
    {
        line.SetPosition(0, pos1.position);
        line.SetPosition(1, pos2.position);
    }
}
