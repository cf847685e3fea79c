/*
 * A UI Graphic that builds no mesh and so draws nothing, yet keeps MaskableGraphic's clipping and
 * stencil bookkeeping. UpdateClipParent registers it with the nearest active RectMask2D, and that
 * mask then calls Cull, SetClipRect and RecalculateClipping on it. Enable, disable, reparenting
 * and canvas changes rerun that registration and mark the material dirty. Cull compares the mask's
 * clip rect with rootCanvasRect, and UpdateCull acts only when the cull state actually flips,
 * raising onCullStateChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

namespace DDZ
{
    public class InvisibleGraphic : Graphic, IClippable, IMaskable
    {
        [SerializeField]
        private CullStateChangedEvent m_OnCullStateChanged = new CullStateChangedEvent();
        [NonSerialized]
        protected bool m_ShouldRecalculateStencil = true;

        /// <summary>
        /// Event delegates triggered when the culling state of the graphic has changed.
        /// </summary>
        public CullStateChangedEvent onCullStateChanged { get { return m_OnCullStateChanged; } set { m_OnCullStateChanged = value; } }

        [NonSerialized]
        protected Material m_MaskMaterial;

        /// <summary>
        /// The RectMask2D this graphic is registered with, or null. UpdateClipParent compares
        /// against it to decide when to unregister.
        /// </summary>
        [NonSerialized]
        private RectMask2D m_ParentMask;

        // m_Maskable is whether this graphic is allowed to be masked or not. It has the matching public
        // property maskable.
        // The default for m_Maskable is true, so graphics under a mask can be masked out of the box.
        [NonSerialized]
        private bool m_Maskable = true;

        [NonSerialized]
        [Obsolete("Not used anymore.", true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool m_IncludeForMasking = false;

        [NonSerialized]
        [Obsolete("Not used anymore", true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool m_ShouldRecalculate = true;

        [NonSerialized]
        protected int m_StencilValue;

        /// <summary>
        /// Scratch buffer for rootCanvasRect, reused on every call instead of being allocated each
        /// time.
        /// </summary>
        private readonly Vector3[] m_Corners = new Vector3[4];

        // must override, recalculates culling
        // Cull based on RectMask2D
        public virtual void Cull(Rect clipRect, bool validRect)
        {
            // The graphic is culled when the mask has no valid rect or its rect misses the
            // graphic's bounds in root canvas space. The true argument lets Overlaps accept rects
            // with negative width or height.
            var cull = !validRect || !clipRect.Overlaps(rootCanvasRect, true);
            UpdateCull(cull);
        }

        private void UpdateCull(bool cull)
        {
            // Acting only on a change stops onCullStateChanged and OnCullingChanged from firing
            // each time the mask re-culls.
            if (canvasRenderer.cull != cull)
            {
                canvasRenderer.cull = cull;
                UISystemProfilerApi.AddMarker("MaskableGraphic.cullingChanged", this);
                m_OnCullStateChanged.Invoke(cull);
                OnCullingChanged();
            }
        }

        // dont remove, needed
        public virtual void SetClipRect(Rect clipRect, bool validRect)
        {
            if (validRect)
                canvasRenderer.EnableRectClipping(clipRect);
            else
                canvasRenderer.DisableRectClipping();
        }

        // dont remove, needed
        public virtual void SetClipSoftness(Vector2 clipSoftness)
        {
        }

        // methods from MaskableGraphic.cs
        protected override void OnEnable()
        {
            base.OnEnable();

            m_ShouldRecalculateStencil = true;
            UpdateClipParent();
            SetMaterialDirty();

            // A Mask on this object makes it a stencil source, so maskable graphics beneath it are
            // told to recompute.
            if (GetComponent<Mask>() != null)
                MaskUtilities.NotifyStencilStateChanged(this);
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            m_ShouldRecalculateStencil = true;
            SetMaterialDirty();
            UpdateClipParent();
            // Hands the stencil material back to the shared StencilMaterial pool before the
            // reference is dropped.
            StencilMaterial.Remove(m_MaskMaterial);
            m_MaskMaterial = null;
            if (GetComponent<Mask>() != null)
                MaskUtilities.NotifyStencilStateChanged(this);
        }

        protected override void OnTransformParentChanged()
        {
            base.OnTransformParentChanged();

            // While inactive, the change is ignored; OnEnable repeats the same registration later.
            if (!isActiveAndEnabled)
                return;

            m_ShouldRecalculateStencil = true;
            UpdateClipParent();
            SetMaterialDirty();
        }

        [Obsolete("Not used anymore.", true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ParentMaskStateChanged()
        {
        }

        protected override void OnCanvasHierarchyChanged()
        {
            base.OnCanvasHierarchyChanged();

            if (!isActiveAndEnabled)
                return;

            m_ShouldRecalculateStencil = true;
            UpdateClipParent();
            SetMaterialDirty();
        }

        private Rect rootCanvasRect
        {
            get
            {
                rectTransform.GetWorldCorners(m_Corners);

                // Without a canvas the corners stay in world space.
                if (canvas)
                {
                    var rootCanvasTransformComponent = canvas.rootCanvas.transform;
                    var rootCanvasWorldToLocalMatrix = rootCanvasTransformComponent.worldToLocalMatrix;

                    for (int i = 0; i < 4; ++i)
                        m_Corners[i] = rootCanvasWorldToLocalMatrix.MultiplyPoint(m_Corners[i]);
                }

                // Takes the axis-aligned bounds of the four corners, so a rotated rect is still
                // covered. Corners (0,0), (0,10), (20,10) and (20,0) give Rect(0,0,20,10).
                Vector2 bottomLeft = m_Corners[0];
                Vector2 topRight = m_Corners[0];

                for (int j = 1; j < 4; j++)
                {
                    bottomLeft.x = Mathf.Min(m_Corners[j].x, bottomLeft.x);
                    bottomLeft.y = Mathf.Min(m_Corners[j].y, bottomLeft.y);
                    topRight.x = Mathf.Max(m_Corners[j].x, topRight.x);
                    topRight.y = Mathf.Max(m_Corners[j].y, topRight.y);
                }

                return new Rect(bottomLeft, topRight - bottomLeft);
            }
        }

        private void UpdateClipParent()
        {
            // Only a maskable, active graphic looks for a RectMask2D; otherwise newParent is null
            // and any old mask is released.
            var newParent = (maskable && IsActive()) ? MaskUtilities.GetRectMaskForClippable(this) : null;

            // A null newParent always differs from a non-null m_ParentMask, so IsActive is called
            // only on a non-null newParent. Unculling on the way out keeps the graphic from
            // staying hidden by a mask it has left.
            if (m_ParentMask != null && (newParent != m_ParentMask || !newParent.IsActive()))
            {
                m_ParentMask.RemoveClippable(this);
                UpdateCull(false);
            }

            if (newParent != null && newParent.IsActive())
                newParent.AddClippable(this);

            m_ParentMask = newParent;
        }

        // dont remove, needed
        public virtual void RecalculateClipping()
        {
            UpdateClipParent();
        }

        public virtual void RecalculateMasking()
        {
            // Returns the pooled stencil material and marks the material for rebuilding.
            StencilMaterial.Remove(m_MaskMaterial);
            m_MaskMaterial = null;

            m_ShouldRecalculateStencil = true;
            SetMaterialDirty();
        }

        public bool maskable
        {
            get { return m_Maskable; }
            set
            {
                // Assigning the current value does nothing, so no material rebuild is queued.
                if (value == m_Maskable)
                    return;

                m_Maskable = value;
                m_ShouldRecalculateStencil = true;
                SetMaterialDirty();
            }
        }
        GameObject IClippable.gameObject { get { return gameObject; } }

        /// <summary>
        /// Both mesh hooks are empty, so the CanvasRenderer gets no geometry. The object still
        /// keeps its RectTransform and Graphic's raycast handling.
        /// </summary>
        protected override void UpdateGeometry()
        {
            //do nothing
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            //do nothing
        }

        /// <summary>
        /// UnityEvent that is invoked when the culling state changes.
        /// </summary>
        [Serializable]
        public class CullStateChangedEvent : UnityEvent<bool>
        {}
    }

}
