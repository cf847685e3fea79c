/*
 * Overlays the hot-update pathfinding grid in the scene view. It stays idle until Show is called,
 * which turns drawing on and caches the runtime instance behind this object's ILRBehaviour. Each
 * draw reads the walkable dictionary, whose keys are packed coordinates. It unpacks each key into
 * a sub-grid position, projects it to an isometric point and outlines a sub-cell diamond: walkable
 * cells first in WalkableColor, then blocked cells in BlockedColor on top.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
public class IslandBuilderTilemapPathFindingGizmos : MonoBehaviour
{
    public bool ShowGizmos = false;
    // 可行走路径颜色（半透明绿色）
    public Color WalkableColor = new Color(0f, 1f, 0f, 0.3f);
    // 障碍物颜色（红色）
    public Color BlockedColor = new Color(1f, 0f, 0f, 1f);

    // 子网格像素尺寸（需与寻路系统逻辑一致）
    public const int SubGridCount = 4; // 每格划分为4x4子格
    /// <summary>
    /// Each sub-cell is a quarter of a region cell in each direction, so it is 2/4 = 0.5 wide and
    /// 1/4 = 0.25 tall.
    /// </summary>
    public float CellWidth => RegionCellWidth / SubGridCount;
    public float CellHeight => RegionCellHeight / SubGridCount;
    public const float RegionCellWidth = 2f;
    public const float RegionCellHeight = 1f;
    private int _mapWidth = 0;
    private int _mapHeight = 0;
    object target = null;
    // 开启Gizmos图像
    public void Show()
    {
        this.ShowGizmos = true;
        // 获得 ILR 行为实例
        this.target = ILRManager.Instance.GetHotBehaviour(this.GetComponent<ILRBehaviour>());
    }
    // 网格坐标转世界位置
    public Vector3 GridToWorld(Vector2Int gridPos)
    {
        // Uses the same projection as region cells but at sub-cell size: (4,2) gives x =
        // (4-2)*0.25 = 0.5 and y = 6*0.125 + 0.125 = 0.875.
        float isoX = (gridPos.x - gridPos.y) * CellWidth / 2;
        float isoY = (gridPos.x + gridPos.y) * CellHeight / 2 + CellHeight / 2;
        return new Vector3(isoX, isoY, 0);
    }
    // 把packed反解成Vector2Int
    private static Vector2Int UnpackCoord(int packed)
    {
        // The arithmetic shift keeps the sign of x, and the cast to short sign-extends the low
        // half, so a packed value of 0x0003FFFF unpacks to (3, -1).
        int x = packed >> 16;  // 高16位取出x
        int y = (short)(packed & 0xFFFF);  // 低16位取出y
        return new Vector2Int(x, y);
    }
    void DrawIsometricTile(Vector3 center, Vector3 cellSize)
    {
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

        Gizmos.color = Gizmos.color; // 保持当前颜色
    }
    void OnDrawGizmos()
    {
        if (!ShowGizmos) return;
        if (target == null)
        {
            // Until Show has run, nothing is drawn, even if ShowGizmos is ticked in the inspector.
            return;
        }
        var walkableTiles = ILRManager.Instance.GetFieldValue(
            target,
            "HotGame.IsometricPathfinding",
            "walkable",
            20,
            false) as Dictionary<int, bool>;

        // 先绘制可行走区域
        foreach (var kvp in walkableTiles)
        {
            Vector2Int gridPos = UnpackCoord(kvp.Key);
            Vector3 worldPos = GridToWorld(gridPos);
            if (kvp.Value) // 可行走区块
            {
                Gizmos.color = WalkableColor;
                DrawIsometricTile(worldPos, new Vector3(CellWidth, CellHeight, 0));
            }
        }

        // 再绘制阻塞的
        foreach (var kvp in walkableTiles)
        {
            Vector2Int gridPos = UnpackCoord(kvp.Key);
            Vector3 worldPos = GridToWorld(gridPos);

            if (!kvp.Value) // 阻塞区域
            {
                Gizmos.color = BlockedColor;
                DrawIsometricTile(worldPos, new Vector3(CellWidth, CellHeight, 0));
            }
        }
    }
}
}
