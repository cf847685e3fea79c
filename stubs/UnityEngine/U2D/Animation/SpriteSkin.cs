// Stand-in for the 2D Animation package's SpriteSkin: a sprite deformed by bones; bones kept, nothing deformed.
namespace UnityEngine.U2D.Animation
{
    public class SpriteSkin : MonoBehaviour
    {
        public Transform rootBone { get; set; }
        public Transform[] boneTransforms { get; set; } = new Transform[0];
        public bool alwaysUpdate { get; set; } = true;
    }
}
