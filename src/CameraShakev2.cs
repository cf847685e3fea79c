/*
 * Jitters the transform's local position around a saved rest point. Each time shakeTimer passes
 * shakeTime, a random x/y offset scaled by shakeLevel is applied and shakeCount drops by one.
 * Shake() starts this, but shakeCount must first be set above zero, because its default of -1
 * fails the check.
 */
using UnityEngine;

public class CameraShakev2 : MonoBehaviour
{
    public float shakeTime = 0.002f;
    public int shakeLevel = 1;
    public int shakeCount = -1;

    private bool isShake;
    public float shakeTimer = 0;

    private Vector3 currentPosition;
    private Vector3 startPosition;
    void Update()
    {
        if (isShake == true)
        {
            shakeTimer += Time.deltaTime;
            if (shakeTimer > shakeTime && shakeCount > 0)
            {
                shakeCount -= 1;
                currentPosition.x = Random.Range(-1f, 1f) * shakeLevel;
                currentPosition.y = Random.Range(-1f, 1f) * shakeLevel;
                transform.localPosition = startPosition + currentPosition;
                // For example, shakeCount 4 applies offsets at 3 and 2, then at 1 restores the
                // rest position and stops.
                if (shakeCount == 1)
                {
                    transform.localPosition = startPosition;
                    isShake = false;
                }
                this.shakeTimer = 0;
            }
        }
    }
    public void Shake()
    {
        if (!isShake)
        {
            // The rest point is saved only when idle, so a repeated call cannot capture an already
            // displaced position.
            startPosition = transform.localPosition;
        }
        isShake = true;
    }
}
