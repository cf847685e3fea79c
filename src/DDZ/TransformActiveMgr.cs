/*
 * Hides and shows transforms by setting their local scale to zero instead of deactivating the
 * GameObject, through one lazily created shared instance. SetActive always leaves the GameObject
 * active and records the transform's current scale before changing it, so showing it again
 * restores that scale. Only scales that are non-zero and not within EPSILON of one are recorded,
 * and a transform with no record comes back at exactly one. IsActive reports the result as
 * non-zero local scale.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 主要缩放transform方式来控制活跃度
    ///  代替gameObject.SetActive
    /// 解决粒子系统及layout 在挂载状态变化时报错
    /// 解决方法 
    /// 1. 销毁动态产生的粒子系统
    /// 2. 缩放transform方式来控制活跃度。
    /// </summary>
    public class TransformActiveMgr
    {
        private static TransformActiveMgr _instance = null;
        public static TransformActiveMgr Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new TransformActiveMgr();
                }

                return _instance;
            }
        }
        /// <summary>
        /// Per-axis tolerance for ScaleIsOne.
        /// </summary>
        private float EPSILON = 0.1f;
        /// <summary>
        /// Keeps transform references until Clear; entries are only replaced, never removed one by
        /// one.
        /// </summary>
        Dictionary<Transform, Vector3> _dicScale = new Dictionary<Transform, Vector3>();

        public void Clear()
        {
            _dicScale.Clear();
        }

        /// <summary>
        /// 如果父物体或者子物体是 粒子系统 或 layout group 系统，则unity会报错
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="active"></param>
        public void SetActive(Transform trans, bool active)
        {
            if (null == trans)
            {
                QDebug.Log(CATEGORY.UI, "GameObjActiveMgr::SetActive Param transform is null");
                return;
            }

            
            var obj = trans.gameObject;
            // Forces the object active so zero scale is the only way this manager hides it.
            if (!obj.activeSelf)
            {
                obj.SetActive(true);
            }

            // Saving before the change matters: scale (2,2,2) is recorded, hiding sets (0,0,0),
            // and showing returns (2,2,2). A scale of (1.05,1,1) is not recorded and comes back as
            // (1,1,1).
            Save2DicScale(trans);

            Vector3 scale = active ? GetScaleFromDic(trans) : Vector3.zero;
            trans.localScale = scale;
        }

        /// <summary>
        /// Only logs when the parent has a LayoutGroup or the transform or its children hold a
        /// ParticleSystem; it changes nothing.
        /// </summary>
        void CheckTransform(Transform trans)
        {
            if (null != trans.parent)
            {
                var layoutGroup = trans.parent.GetComponent<LayoutGroup>();
                if (null != layoutGroup)
                {
                    QDebug.Log(CATEGORY.UI, "SetActive Parent is layoutGroup , " + trans);
                }
            }

            var particleSystems = trans.GetComponentsInChildren<ParticleSystem>();
            if (particleSystems.Length > 0)
            {
                QDebug.Log(CATEGORY.UI, "SetActive Children have particleSystems , " + trans);
            }
        }

        public bool IsActive(Transform trans)
        {
            // Compares exactly with zero, so only a scale of exactly zero counts as hidden.
            return !trans.localScale.Equals(Vector3.zero);
        }

        void Save2DicScale(Transform trans)
        {
            // A zero scale is skipped so hiding twice keeps the earlier record; an old record also
            // survives if the scale later becomes one.
            if (!trans.localScale.Equals(Vector3.zero) && !ScaleIsOne(trans.localScale))
            {
                _dicScale[trans] = trans.localScale;
            }
        }

        bool ScaleIsOne(Vector3 scale)
        {
            return (CommonTools.MathAbs(scale.x - 1) <= EPSILON &&
                CommonTools.MathAbs(scale.y - 1) <= EPSILON &&
                CommonTools.MathAbs(scale.z - 1) <= EPSILON);
        }

        Vector3 GetScaleFromDic(Transform trans)
        {
            Vector3 scale;
            if (!_dicScale.ContainsKey(trans))
            {
                scale = Vector3.one;
            }
            else
            {
                scale = _dicScale[trans];
            }

            return scale;
        }
    }
}
