/*
 * Base view for a fish. It holds the references to the animators, bone, renderers and explode
 * nodes, plus a copy of the spawn data that FishNode.Init passes in. Subclasses add their own
 * fields.
 */
using UnityEngine;

namespace Fish
{
public class FishView : MonoBehaviour
{
    [HideInInspector]
    public FishWave wave;
    [HideInInspector]
    public int fishResId;
    [HideInInspector]
    public int fishId;
    [HideInInspector]
    public int pathId;
    [HideInInspector]
    public double enterTime;
    [HideInInspector]
    public double frozenTime;
    public Animator animatorDie;
    public Animator animatorBone;
    public Animator animatorShadow;
    /// <summary>
    /// Scale factor for the fish, defaulting to 1.
    /// </summary>
    public float fishSize = 1;
    public GameObject bone;
    public Renderer[] renderers;
    public FishGoldExplodeNode[] nodes;

    [HideInInspector]
    public float animatorSpeed = 1;

    private GameObject lockImage;
    private GameObject matchMark;
    [HideInInspector]
    public GameObject cannonEffect;

    /// <summary>
    /// Stores the spawn values only. It touches no animator or transform.
    /// </summary>
    public void Init(FishWave wave, int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
    {
        this.wave = wave;
        this.fishResId = fishResId;
        this.fishId = fishId;
        this.pathId = pathId;
        this.enterTime = enterTime;
        this.frozenTime = frozenTime;
    }

}
}
