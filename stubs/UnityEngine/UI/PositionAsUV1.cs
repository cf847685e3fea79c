// Stand-in for UnityEngine.UI.PositionAsUV1: writes each vertex's position into its second UV channel.
namespace UnityEngine.UI
{
    public class PositionAsUV1 : BaseMeshEffect
    {
        public override void ModifyMesh(VertexHelper vh)
        {
            var v = new UIVertex();
            for (int i = 0; i < vh.currentVertCount; i++)
            {
                vh.PopulateUIVertex(ref v, i);
                v.uv1 = new Vector4(v.position.x, v.position.y);
                vh.SetUIVertex(v, i);
            }
        }
    }
}
