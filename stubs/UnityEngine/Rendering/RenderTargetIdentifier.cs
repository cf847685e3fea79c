// Stand-in for UnityEngine.Rendering.RenderTargetIdentifier.
namespace UnityEngine.Rendering
{
    public struct RenderTargetIdentifier
    {
        readonly int id;
        readonly Texture texture;
        public RenderTargetIdentifier(int nameID) { id = nameID; texture = null; }
        public RenderTargetIdentifier(string name) { id = Shader.PropertyToID(name); texture = null; }
        public RenderTargetIdentifier(Texture tex) { id = 0; texture = tex; }
        /// <summary>
        /// Unlike Unity, a built-in type is kept here as a plain name ID.
        /// </summary>
        public RenderTargetIdentifier(BuiltinRenderTextureType type) { id = (int)type; texture = null; }
        public static implicit operator RenderTargetIdentifier(int nameID) => new RenderTargetIdentifier(nameID);
        public static implicit operator RenderTargetIdentifier(string name) => new RenderTargetIdentifier(name);
        public static implicit operator RenderTargetIdentifier(Texture tex) => new RenderTargetIdentifier(tex);
        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) => new RenderTargetIdentifier(type);
    }
}
