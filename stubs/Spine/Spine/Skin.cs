// Stand-in for Spine's Skin.
namespace Spine
{
    public class Skin
    {
        public Skin(string name) { Name = name; }
        public string Name { get; }
        /// <summary>
        /// Empty here; Spine's Clear removes the skin's attachments.
        /// </summary>
        public void Clear() { }
        public override string ToString() => Name;
    }
}
