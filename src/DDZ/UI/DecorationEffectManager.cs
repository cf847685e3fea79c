/*
 * Loads a decoration effect prefab under a given parent and lifts its sorting orders by a base
 * amount so it draws above the surrounding UI. SetEffectShow instantiates only when the parent is
 * empty, then calls SetChildOrder on that parent and optionally applies a particle mask.
 * ClearEffect resets the parent's graphic colour and destroys its children, so a later
 * SetEffectShow can fill it again.
 */
using UnityEngine;
using System;

namespace DDZ.UI
{
    public class DecorationEffectManager : MonoSingleton<DecorationEffectManager>
    {
        protected override void Init()
        {
            base.Init();
        }

        #region 装扮动效
        public void SetEffectShow(int baseOrder, Transform parentTrans, int kindId, string prefabPath, bool haveMask = false, Action<GameObject> callBack = null)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadItem<GameObject>(prefabPath, (go) =>
            {
                if (go != null)
                {
                    // An existing child blocks a new instance, so repeated calls without
                    // ClearEffect keep the first effect and skip callBack.
                    if (parentTrans.childCount <= 0)
                    {
                        GameObject effect = GameObject.Instantiate<GameObject>(go, parentTrans);
                        effect.transform.localPosition = Vector3.zero;
                        SetChildOrder(baseOrder, parentTrans);
                        ParticleMask particleMask = effect.GetComponent<ParticleMask>();
                        // The stencil mask is applied only when the caller asks for it and the
                        // prefab carries a ParticleMask.
                        if (particleMask != null && haveMask)
                        {
                            particleMask.SetMaskStencil();
                        }
                        if (callBack != null)
                        {
                            callBack.Invoke(effect);
                        }
                    }
                }
                else
                {
                    QDebug.LogError("装扮动效资源加载失败   " + kindId);
                }
            }, false);
        }

        /// <summary>
        /// 设置层级
        /// </summary>
        public void SetChildOrder(int baseOrder, Transform parentTrans)
        {
            // The offset is added, not assigned: a renderer at order 2 with baseOrder 100 ends at
            // 102, and running this twice on the same parent adds it again. Inactive particle
            // systems are included.
            var particleRenders = parentTrans.GetComponentsInChildren<ParticleSystem>(true);
            if (particleRenders != null)
            {
                for (int i = 0; i < particleRenders.Length; i++)
                {
                    particleRenders[i].GetComponent<Renderer>().sortingOrder += baseOrder;
                }
            }

            var canvasRenders = parentTrans.GetComponentsInChildren<Canvas>();
            if (canvasRenders != null)
            {
                for (int i = 0; i < canvasRenders.Length; i++)
                {
                    // The parent's own Canvas keeps its order; only nested canvases are shifted,
                    // and this lookup skips inactive ones.
                    if (canvasRenders[i].transform != parentTrans)
                    {
                        canvasRenders[i].sortingOrder += baseOrder;
                    }
                }
            }
            parentTrans.gameObject.SetActive(true);
        }

        /// <summary>
        /// 清理动画
        /// </summary>
        public void ClearEffect(Transform effectParent)
        {
            var graphic = effectParent.GetComponent<UnityEngine.UI.Graphic>();
            if (graphic != null)
            {
                graphic.color = Color.white;
            }
            int childCount = effectParent.childCount;
            // Destroy takes effect after the current frame, so the children stay in place and the
            // indices remain valid during the loop.
            for (int i = childCount - 1; i >= 0; i--)
            {
                GameObject.Destroy(effectParent.GetChild(i).gameObject);
            }
        }
        #endregion
    }
}
