// Stand-in for Coffee's UIEffect: the tone, colour and blur settings of a graphic's effect; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Coffee.UIEffects
{
    public class UIEffect : BaseMeshEffect
    {
        public override void ModifyMesh(VertexHelper vh) { }
    }
}
