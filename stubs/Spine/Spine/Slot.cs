// Stand-in for Spine's Slot: a named slot, its colour and attachment.
namespace Spine
{
    public class Slot
    {
        public Slot(string name, Bone bone) { Name = name; Bone = bone; }
        public string Name { get; }
        public Bone Bone { get; }
        public float R { get; set; } = 1f;
        public float G { get; set; } = 1f;
        public float B { get; set; } = 1f;
        public float A { get; set; } = 1f;
        public void SetToSetupPose() { R = G = B = A = 1f; }
    }
}
