using DG.Tweening;
using UnityEngine;


/// <summary>
/// Every callback is empty, so this component has no effect.
/// </summary>
public class CameraEffect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    void Update()
    {
    }

    private void OnEnable()
    {
    }
}
