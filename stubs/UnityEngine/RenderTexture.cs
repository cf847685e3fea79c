// Stand-in for UnityEngine.RenderTexture: a render target that is never drawn into.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
        /// <summary>
        /// Only size and depth come from desc; Unity also uses its colour format and msaaSamples.
        /// </summary>
        public RenderTexture(RenderTextureDescriptor desc) : this(desc.width, desc.height, desc.depthBufferBits) { }
        internal RenderTexture() : this(256, 256, 0) { }

        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTextureDescriptor descriptor
        {
            get => new RenderTextureDescriptor(width, height, format, depth) { msaaSamples = antiAliasing };
            set { width = value.width; height = value.height; format = value.colorFormat; depth = value.depthBufferBits; antiAliasing = value.msaaSamples; }
        }
        public void MarkRestoreExpected() { }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;
        public void Release() { }

        /// <summary>
        /// Always a new texture; Unity reuses pooled ones returned by ReleaseTemporary.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height, 0);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => new RenderTexture(width, height, depthBuffer);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => new RenderTexture(width, height, depthBuffer, format);
        public static RenderTexture GetTemporary(RenderTextureDescriptor desc) => new RenderTexture(desc);
        public static void ReleaseTemporary(RenderTexture temp) => temp?.Release();
    }
}
