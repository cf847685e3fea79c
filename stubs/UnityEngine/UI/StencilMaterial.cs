// Stand-in for UnityEngine.UI.StencilMaterial: the shared stencil copies of materials, counted by use.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.UI
{
    public static class StencilMaterial
    {
        static readonly Dictionary<Material, (Material source, int count)> used = new Dictionary<Material, (Material, int)>();

        public static Material Add(Material baseMat, int stencilID, StencilOp operation, CompareFunction compareFunction, ColorWriteMask colorWriteMask)
            => Add(baseMat, stencilID, operation, compareFunction, colorWriteMask, 255, 255);
        public static Material Add(Material baseMat, int stencilID, StencilOp operation, CompareFunction compareFunction, ColorWriteMask colorWriteMask, int readMask, int writeMask)
        {
            // stencilID ≤ 0 with ColorWriteMask.All, or a shader without stencil properties, still
            // gets a stencil copy here; Unity returns baseMat itself.
            if (baseMat == null) return null;
            // Reuse ignores the read and write masks, unlike Unity.
            foreach (var p in used)
                if (p.Value.source == baseMat && p.Key.GetInt("_Stencil") == stencilID && p.Key.GetInt("_StencilOp") == (int)operation
                    && p.Key.GetInt("_StencilComp") == (int)compareFunction && p.Key.GetInt("_ColorMask") == (int)colorWriteMask)
                {
                    used[p.Key] = (p.Value.source, p.Value.count + 1);
                    return p.Key;
                }
            var m = new Material(baseMat) { name = $"Stencil Id:{stencilID}, Op:{operation}, Comp:{compareFunction}, WriteMask:{writeMask}, ReadMask:{readMask}, ColorMask:{colorWriteMask} ({baseMat.name})" };
            m.SetInt("_Stencil", stencilID);
            m.SetInt("_StencilOp", (int)operation);
            m.SetInt("_StencilComp", (int)compareFunction);
            m.SetInt("_StencilReadMask", readMask);
            m.SetInt("_StencilWriteMask", writeMask);
            m.SetInt("_ColorMask", (int)colorWriteMask);
            used[m] = (baseMat, 1);
            return m;
        }
        public static void Remove(Material customMat)
        {
            if (customMat == null || !used.TryGetValue(customMat, out var entry)) return;
            if (entry.count <= 1) { used.Remove(customMat); Object.DestroyImmediate(customMat); }
            else used[customMat] = (entry.source, entry.count - 1);
        }
    }
}
