/*
 * Keeps a loaded LightFishMask effect pinned to a deep bone of the fish's death rig: each frame
 * the mask moves to that bone's x and y at z 990. When this component is disabled, it plays the
 * mask's Dark2Day animation from the start and destroys the mask 1.5 seconds later.
 */
using UnityEngine;

namespace Fish
{
public class OutLightFishMaks : MonoBehaviour
{
    GameObject MaskPrefab;
    GameObject Mask;
    GameObject HammerBone;
    SpriteRenderer MaskMaterial;

    void Awake()
    {
        // The bone path is fixed, so the model must keep this exact hierarchy, otherwise Find
        // returns null.
        HammerBone = this.transform.Find("DieAction/fish_dly/Bone001/Bone013/Bone014/Bone015/Bone016/Bone017/Bone018/Bone019/Bone020").gameObject;
    }

    // Use this for initialization
    void Start()
    {
        Mask = Asset.LoadPrefab(null, "effect", "LightFishMask");
        MaskMaterial = Mask.GetComponentInChildren<SpriteRenderer>();
    }

    void OnDisable()
    {
        FishDeadAnimator();
        GameObject.Destroy(Mask, 1.5f);
    }

    void Update()
    {
        CalculatePos();
    }

    void CalculatePos()
    {
        Mask.transform.position = new Vector3(HammerBone.transform.position.x, HammerBone.transform.position.y, 990);
    }

    void FishDeadAnimator()
    {
        Mask.GetComponent<Animator>().Play("Dark2Day", 0, 0);
    }
}
}
