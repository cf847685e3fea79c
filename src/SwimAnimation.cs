/*
 * Sways the object's x and y rotation with a curve over time while keeping its current z rotation.
 */
using UnityEngine;

public class SwimAnimation: MonoBehaviour
{
    public Vector3 swimAngle;
    public Vector3 swimSpeed;
    public AnimationCurve swimCurve;

    private Transform cache;
    private Vector3 euler;

    // Use this for initialization
    void Start()
    {
        cache = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // A curve value v becomes 2v-1, so 0 gives -1, 0.5 gives 0 and 1 gives 1. The result
        // scales swimAngle.x for a swing to either side.
        float x = swimCurve.Evaluate(Time.time * swimSpeed.x) * 2 - 1;
        float y = swimCurve.Evaluate(Time.time * swimSpeed.y) * 2 - 1;
        euler.x = x * swimAngle.x;
        euler.y = y * swimAngle.y;
        // z is read back each frame, so rotation on that axis set elsewhere is kept.
        euler.z = cache.eulerAngles.z;
        cache.eulerAngles = euler;
    }
}
