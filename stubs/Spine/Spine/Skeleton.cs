// Stand-in for Spine's Skeleton: its data, skin, colour, scale, and bones and slots made by name on demand.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public Skeleton(SkeletonData data) { Data = data; }
        public SkeletonData Data { get; }
        public Skin Skin { get; private set; }
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float Time { get; set; }
        public void SetSkin(string skinName) => Skin = Data.FindSkin(skinName);
        /// <summary>
        /// No code here ever adds to bones or slots, so the setup-pose calls change nothing, unlike
        /// Spine.
        /// </summary>
        public void SetSlotsToSetupPose() { foreach (Slot s in slots.Values) s.SetToSetupPose(); }
        public void SetBonesToSetupPose() { foreach (Bone b in bones.Values) b.SetToSetupPose(); }
        public void SetToSetupPose() { SetBonesToSetupPose(); SetSlotsToSetupPose(); }
        public void Update(float delta) => Time += delta;
    }
}
