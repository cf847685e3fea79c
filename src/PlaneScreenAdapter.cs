/*
 * Scales this object once at Start so it fills screens whose aspect differs from 1136 by 640.
 */
using UnityEngine;

public class PlaneScreenAdapter : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        ScaleRoot();

    }

    // Update is called once per frame
    void Update()
    {
    }

    void ScaleRoot()
    {
        float ratio1 = Screen.width / (float)1136;
        float ratio2 = Screen.height / (float)640;
        // ratio is the screen aspect divided by 1136/640. For example, 2436x1125 gives about 1.22,
        // so x grows by 1.22. 1024x768 gives about 0.75, so z grows by about 1.33.
        float ratio = ratio1 / ratio2;
        Vector3 scale = transform.localScale;

        if (ratio >= 1f)
        {
            scale.x *= ratio;
        }
        else
        {
            scale.z /= ratio;
        }

        transform.localScale = scale;
    }
}
