// Stand-in for UnityEngine.Graphics: drawing calls; nothing is drawn.
namespace UnityEngine
{
    public static class Graphics
    {
        /// <summary>
        /// Leaves dest unchanged; Unity copies source into it.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
        public static void ExecuteCommandBuffer(Rendering.CommandBuffer buffer) { }
    }
}
