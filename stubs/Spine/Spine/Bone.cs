// Stand-in for Spine's Bone: a named bone at the skeleton's origin.
namespace Spine
{
    public class Bone
    {
        public Bone(string name) { Name = name; }
        public string Name { get; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Rotation { get; set; }
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public void SetToSetupPose() { X = Y = Rotation = 0f; ScaleX = ScaleY = 1f; }
    }
}
