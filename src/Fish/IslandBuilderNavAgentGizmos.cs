/*
 * Draws editor gizmos for a hot-update navigation agent. On the first draw it caches the runtime
 * instance behind the ILRBehaviour record named IsometricNavAgent. Each later draw reads that
 * instance's _currentPath list through ILRManager and draws every waypoint as a sphere, joined to
 * the previous waypoint by a green line.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
public class IslandBuilderNavAgentGizmos : MonoBehaviour
{
    // 存储你的寻路脚本实例
    private object _target;
    private Color _gizmoColor;

    /// <summary>
    /// Picks one random color per component in Awake, so the waypoints of different agents can be
    /// told apart in the scene view.
    /// </summary>
    void Awake()
    {
        // 为 Gizmos 生成随机颜色
        Color gizmoColor = new Color(
            UnityEngine.Random.value,
            UnityEngine.Random.value,
            UnityEngine.Random.value
        );
        _gizmoColor = gizmoColor;
    }

    // 获取寻路组件
    private void GetTarget()
    {
        // 获取挂载的ILRuntime行为记录
        ILRBehaviour[] behaviourlist = this.gameObject.GetComponents<ILRBehaviour>();
        foreach (var item in behaviourlist)
        {
            // 判断是否挂载对应行为记录
            if (item.ClassName == "IsometricNavAgent")
            {
                // 如果挂载了对应行为，便获取ILRuntime真实实例
                object behaviour = ILRManager.Instance.GetHotBehaviour(item);
                _target = behaviour;
            }
        }
    }
    
    // 绘制路径
    void OnDrawGizmos()
    {
        if (_target == null)
        {
            // 获取对应的行为
            GetTarget();
            // Nothing is drawn on the pass that performs the lookup.
            return;
        }
        
        // 获取寻路坐标
        var path = (List<Vector3>)ILRManager.Instance.GetFieldValue(
            _target, 
            "HotGame.IsometricNavAgent", 
            "_currentPath", 
            36, 
            false);
        
        // 绘制路径点
        for (int i = 0; i < path.Count; i++)
        {
            Vector3 point = path[i];
            Gizmos.color = _gizmoColor;
            Gizmos.DrawSphere(point, .1f);
            
            // 绘制连接线
            if (i > 0)
            {
                Vector3 prevPoint = path[i - 1];
                Gizmos.color = Color.green;
                Gizmos.DrawLine(prevPoint, point);
            }
        }
    }
}
}
