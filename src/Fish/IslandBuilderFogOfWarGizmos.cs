/*
 * Draws editor gizmos for a hot-update fog renderer. The first OnDrawGizmos call finds the
 * ILRBehaviour record named SDFFogRenderer on this object and caches its runtime instance. Later
 * calls read that instance's _revealedPoints list and transitionWidth through ILRManager. Each
 * point is drawn in the XY plane as a small green sphere and as a yellow sphere of radius
 * transitionWidth.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
public class IslandBuilderFogOfWarGizmos : MonoBehaviour
{
    // 存储你的战争迷雾脚本实例
    private object _target;
    
    // 获取战争迷雾组件
    private void GetTarget()
    {
        // 获取挂载的ILRuntime行为记录
        ILRBehaviour[] behaviourlist = this.gameObject.GetComponents<ILRBehaviour>();
        // If several records match, the last one is kept; if none match, _target stays null and
        // the lookup is tried again on the next draw.
        foreach (var item in behaviourlist)
        {
            // 判断是否挂载对应行为记录
            if (item.ClassName == "SDFFogRenderer")
            {
                // 如果挂载了对应行为，便获取ILRuntime真实实例
                object behaviour = ILRManager.Instance.GetHotBehaviour(item);
                _target = behaviour;
            }
        }
    }

    // 绘制Gizmos
    private void OnDrawGizmos()
    {
        if (_target == null)
        {
            // 获取对应的行为
            GetTarget();
            // Drawing begins on the following gizmo pass, once a target has been cached.
            return;   
        }
        
        // 获取探索点数据
        var revealedPoints = (List<Vector2>)ILRManager.Instance.GetFieldValue(
            _target, 
            "HotGame.SDFFogRenderer", 
            "_revealedPoints", 
            36, 
            false);

        // 绘制所有探索点中心
        Gizmos.color = Color.green;
        foreach (var point in revealedPoints)
        {
            Gizmos.DrawWireSphere(new Vector3(point.x, point.y, 0), 0.3f);
        }

        var transitionWidth = (float)ILRManager.Instance.GetFieldValue(
            _target,
            "HotGame.SDFFogRenderer",
            "transitionWidth",
            20,
            false);
        
        // 大范围掩码
        Gizmos.color = Color.yellow;
        foreach (var point in revealedPoints)
        {
            Gizmos.DrawWireSphere(new Vector3(point.x, point.y, 0), transitionWidth);
        }
    }
}
}
