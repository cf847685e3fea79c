// Stand-in for Spine.Attachment.
namespace Spine
{
    /// <summary>
    /// Not abstract here, unlike Spine's Attachment.
    /// </summary>
    public class Attachment
    {
        public Attachment(string name) { Name = name; }
        public string Name { get; }
    }
}
