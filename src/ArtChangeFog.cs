/*
 * Pushes this component's fog settings into the global RenderSettings on Start, and again from
 * Update whenever Steps differs from lastStep; destroying the component switches scene fog off.
 */
using UnityEngine;

public class ArtChangeFog : MonoBehaviour
{
    public int Steps = 0;
    public bool OpenFog = false;
    public Color FogColor;
    public float FogStartDistance;
    public float FogEndDistance;

    int lastStep = 0;
    // Start is called before the first frame update
    void Start()
    {
        ChangeFog();
    }

    private void Update()
    {
        if (lastStep != Steps)
        {
            ChangeFog();
        }
    }

    private void OnDestroy()
    {
        RenderSettings.fog = false;
    }

    void ChangeFog()
    {
        RenderSettings.fog = OpenFog;
        RenderSettings.fogMode = FogMode.Linear;
        RenderSettings.fogColor = FogColor;
        RenderSettings.fogStartDistance = FogStartDistance;
        RenderSettings.fogEndDistance = FogEndDistance;
        // Density only affects exponential fog modes, so with Linear set above the start and end
        // distances decide the fog.
        RenderSettings.fogDensity = 0.04f;
    }
}
