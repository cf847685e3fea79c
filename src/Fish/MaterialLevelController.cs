/*
 * Swaps the skinned mesh's materials for a low, middle or high set according to the stored
 * quality_level preference. It applies once at start and again on every SET_GRAPHIC_QUALITY event.
 * The handler ignores the event's payload and reads PlayerPrefs again, so the level must be saved
 * before the event is posted.
 */
using UnityEngine;

namespace Fish
{
public class MaterialLevelController : MonoBehaviour
{
    [Header("材质分级")]
    public SkinnedMeshRenderer SkinnedMeshRenderer;
    public Material[] materials_low;
    public Material[] materials_middle;
    public Material[] materials_high;

    void OnEnable()
    {
        EventCenter.Listen("SET_GRAPHIC_QUALITY", SetMaterialLevel);
    }

    void OnDisable()
    {
        EventCenter.Ignore("SET_GRAPHIC_QUALITY", SetMaterialLevel);
    }

    // Use this for initialization
    void Start()
    {
        SetMaterialLevel(null);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void SetMaterialLevel(object[] arr)
    {
        // A missing preference defaults to 1 (middle); any value outside 0 to 2 leaves the current
        // materials untouched.
        int level = PlayerPrefs.GetInt("quality_level", 1);
        switch (level)
        {
            case 0:
                SetMaterialLow();
                break;
            case 1:
                SetMaterialMiddle();
                break;
            case 2:
                SetMaterialHigh();
                break;
            default:
                return;
        }
    }

    void SetMaterialLow()
    {
        // Renderer.materials returns a copy, so the array is edited and then assigned back. Only
        // the first materials_low.Length slots are replaced, and the rest keep their current
        // materials, so the set must not be longer than the renderer's material count.
        Material[] materials = SkinnedMeshRenderer.materials;
        for (int i = 0; i < materials_low.Length; i++)
        {
            materials[i] = materials_low[i];
        }
        SkinnedMeshRenderer.materials = materials;
    }

    void SetMaterialMiddle()
    {
        Material[] materials = SkinnedMeshRenderer.materials;
        for (int i = 0; i < materials_middle.Length; i++)
        {
            materials[i] = materials_middle[i];
        }
        SkinnedMeshRenderer.materials = materials;
    }

    void SetMaterialHigh()
    {
        Material[] materials = SkinnedMeshRenderer.materials;
        for (int i = 0; i < materials_high.Length; i++)
        {
            materials[i] = materials_high[i];
        }
        SkinnedMeshRenderer.materials = materials;
    }
}
}
