/*
 * Draws the island map's isometric grid in the scene view, asking the hot-update map controller
 * for each cell whether it is occupied. The controller is found once through the scene object
 * slgScene and its Controller child, then cached. Free cells are outlined in white in a first pass
 * and occupied cells in blue in a second pass, so blue outlines are drawn over the edges they
 * share with white ones.
 */
using UnityEngine;

namespace Fish
{
public class IslandBuilderTilemapGizmos : MonoBehaviour
{
    public bool ShowGizmos = true;

    // 等距地图尺寸
    public int MapWidth = 60;
    public int MapHeight = 60;
    // 等距大格子尺寸
    public float RegionCellWidth = 2f;
    public float RegionCellHeight = 1f;
    // 存储ILRuntime数据
    object target;
    
    void OnDrawGizmos()
    {
        if (!ShowGizmos) return;
        if (target == null)
        {
            // The lookup runs only while no target is cached; if there is no slgScene, nothing is
            // drawn on this pass.
            GameObject slgScene = GameObject.Find("slgScene");
            if (slgScene == null)
                return;
            Transform controller = slgScene.transform.Find("Controller");
            target = ILRManager.Instance.GetHotBehaviour(controller.GetComponent<ILRBehaviour>());
        }
        // If the lookup yields nothing, drawing is skipped and the lookup is repeated on the next
        // pass.
        if (target == null) return;
        for (int y = 0; y < MapWidth; y++)
        {
            for (int x = 0; x < MapHeight; x++)
            {
                Vector2Int gridPos = new Vector2Int(y, x);
                // Maps grid to isometric position: with width 2 and height 1, cell (3,1) maps to x
                // = (3-1)*1 = 2 and y = (3+1)*0.5 + 0.5 = 2.5. The extra half height lifts the
                // diamond so that its bottom vertex sits at y = 2.
                float isoX = (gridPos.x - gridPos.y) * RegionCellWidth / 2;
                float isoY = (gridPos.x + gridPos.y) * RegionCellHeight / 2 + RegionCellHeight / 2;
                Vector3 center = new Vector3(isoX, isoY, 0);

                // 绘制可通行区块（白色框）
                bool isBlocked = (bool)ILRManager.Instance.InvokeMethod(target, "HotGame.IslandBuilderMapController", "IsOccupied", 20, false, new object[] { y, x }, new System.Type[] { typeof(int), typeof(int) });
                if (!isBlocked)
                {
                    Gizmos.color = Color.white;
                    DrawIsometricTile(center, new Vector3(RegionCellWidth, RegionCellHeight, 0));
                }
            }
        }
        // 绘制建筑/障碍物格子（蓝色框）
        for (int y = 0; y < MapWidth; y++)
        {
            for (int x = 0; x < MapHeight; x++)
            {
                Vector2Int gridPos = new Vector2Int(y, x);
                float isoX = (gridPos.x - gridPos.y) * RegionCellWidth / 2;
                float isoY = (gridPos.x + gridPos.y) * RegionCellHeight / 2 + RegionCellHeight / 2;
                Vector3 center = new Vector3(isoX, isoY, 0);

                bool isBlocked = (bool)ILRManager.Instance.InvokeMethod(target, "HotGame.IslandBuilderMapController", "IsOccupied", 20, false, new object[] { y, x }, new System.Type[] { typeof(int), typeof(int) });
                if (isBlocked)
                {
                    Gizmos.color = Color.blue;
                    DrawIsometricTile(center, new Vector3(RegionCellWidth, RegionCellHeight, 0));
                }
            }
        }
    }

    // 绘制菱形（2D等距视图专用）
    void DrawIsometricTile(Vector3 center, Vector3 cellSize)
    {
        // The diamond's width and height equal the cell size, it is centered on center, and it
        // uses whatever Gizmos color is current.
        float halfWidth = cellSize.x * 0.5f;
        float halfHeight = cellSize.y * 0.5f;

        // 四个顶点（注意：Z坐标保持一致）
        Vector3 topVertex = center + new Vector3(0, halfHeight, 0);
        Vector3 rightVertex = center + new Vector3(halfWidth, 0, 0);
        Vector3 bottomVertex = center + new Vector3(0, -halfHeight, 0);
        Vector3 leftVertex = center + new Vector3(-halfWidth, 0, 0);

        // 绘制菱形轮廓
        Gizmos.DrawLine(topVertex, rightVertex);
        Gizmos.DrawLine(rightVertex, bottomVertex);
        Gizmos.DrawLine(bottomVertex, leftVertex);
        Gizmos.DrawLine(leftVertex, topVertex);
    }
}
}
