/*
 * View data for a fish with two sets of roots, colliders and explode nodes, per-stage laser
 * effects, and timing fields for enter and exit animations.
 */
using UnityEngine;

namespace Fish
{
public class FishView1542 : FishViewNormal
{
    public Animator effectAnimator;
    bool isFreeze;
    bool isExit;
    float waveTime;
    float exitTime;
    /// <summary>
    /// Length of the exit animation in seconds.
    /// </summary>
    float exitAnimationTime = 3.5f;
    float timer;
    private int colorIndex;
    string exitAnimationName = "exit";
    string enterAnimationName = "enter";
    public Material[] mats;
    /// <summary>
    /// One stage's laser objects, their end effects and its own effects.
    /// </summary>
    [System.Serializable]
    public class Effects {
        public GameObject[] lasers;
        public GameObject[] lasers_end;
        public GameObject[] selfEffects;
    }

    public FishAnchor[] fishAnchors;
    public GameObject[] fishRoots;
    public FishCollider[] fishColliders1;
    public FishCollider[] fishColliders2;
    public FishGoldExplodeNode[] fishGoldExplodeNodes1;
    public FishGoldExplodeNode[] fishGoldExplodeNodes2;

    public Effects[] effects;
    public GameObject[] Shots;
}
}
