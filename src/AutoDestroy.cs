using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float delay;
    // Start is called before the first frame update
    void Start()
    {
        // delay counts in seconds from Start; zero removes the object this frame.
        Destroy(gameObject, delay);
    }
}
