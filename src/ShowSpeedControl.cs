using UnityEngine;

public class ShowSpeedControl: MonoBehaviour
{
    public AnimationCurve scaleCurve;

    private float time;

    private void OnEnable()
    {
        Time.timeScale = 1;
        time = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // Time.time is scaled, so a curve value of 0 stops the clock and the scale stays 0.
        Time.timeScale = scaleCurve.Evaluate(Time.time - time);
    }

    private void OnDisable()
    {
        Time.timeScale = 1;
    }

    private void RotateActive()
    {
    }

}
