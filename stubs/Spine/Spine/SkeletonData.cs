// Stand-in for Spine's SkeletonData: the animations, skins, bones and slots of a skeleton, made by name on demand
// (the skeleton files are missing art).
namespace Spine
{
    public class SkeletonData
    {
        public const float DefaultDuration = 1f;
        public string Name { get; set; } = "";
        public ExposedList<Animation> Animations { get; } = new ExposedList<Animation>();
        public ExposedList<Skin> Skins { get; } = new ExposedList<Skin>();

        public Animation FindAnimation(string animationName)
        {
            if (string.IsNullOrEmpty(animationName)) return null;
            foreach (Animation a in Animations) if (a.Name == animationName) return a;
            var made = new Animation(animationName, DefaultDuration);
            Animations.Add(made);
            return made;
        }
        public Skin FindSkin(string skinName)
        {
            foreach (Skin s in Skins) if (s.Name == skinName) return s;
            var made = new Skin(skinName);
            Skins.Add(made);
            return made;
        }
    }
}
