// Stand-in for Spine's Animation: a named animation and its duration (one second for missing skeleton data).
namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; }
        public float Duration { get; set; }
        public override string ToString() => Name;
    }
}
