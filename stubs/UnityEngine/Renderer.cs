// Stand-in for UnityEngine.Renderer: materials, sorting and visibility settings kept; nothing is drawn.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = { };
        bool enabledFlag = true;

        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
        public Material material
        {
            get { if (mats.Length == 0) mats = new[] { new Material(Shader.Find("Standard")) }; return mats[0]; }
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }
        /// <summary>
        /// sharedMaterial gives back the same object as material here, unlike Unity, where reading
        /// material gives this renderer its own copy of the shared material.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get => (Material[])mats.Clone(); set => mats = value ?? Array.Empty<Material>(); }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public void GetPropertyBlock(MaterialPropertyBlock properties) => properties.CopyFrom(block);
        public void SetPropertyBlock(MaterialPropertyBlock properties) { block = new MaterialPropertyBlock(); block.CopyFrom(properties); }
        MaterialPropertyBlock block = new MaterialPropertyBlock();
    }
}
