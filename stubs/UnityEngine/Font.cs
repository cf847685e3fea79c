// Stand-in for UnityEngine.Font: a font by name; no glyphs are rasterised.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        internal static Font Default { get; } = new Font("Arial");

        public Font() { }
        public Font(string name) { this.name = name; }

        public Material material { get; set; } = new Material(Shader.Find("UI/Default Font"));
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) => GetCharacterInfo(ch, out info, size, FontStyle.Normal);
        /// <summary>
        /// Always true here; Unity returns false until the character is in the font texture.
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            int w = (int)UI.Text.CharWidth(ch, size == 0 ? 16 : size);
            info = new CharacterInfo { index = ch, advance = w, glyphWidth = w, glyphHeight = size, size = size, style = style };
            return true;
        }
    }
}
