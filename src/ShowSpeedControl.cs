using UnityEngine;

public class ShowSpeedControl: MonoBehaviour
{
    public AnimationCurve scaleCurve;

    private float time;

    private void OnEnable()
    {
        Time.timeScale = 1;
        time = Time.unscaledTime;
    }

    // Update is called once per frame
    void Update()
    {
        // Time.unscaledTime keeps advancing, so a curve value of 0 only pauses until the curve
        // rises again.
        Time.timeScale = scaleCurve.Evaluate(Time.unscaledTime - time);
    }

    private void OnDisable()
    {
        Time.timeScale = 1;
    }

    private void RotateActive()
    {
    }

}
