using UnityEngine;

/// <summary>
/// Hall more games component; its lifecycle methods are empty.
/// </summary>
public class UIHallMoreGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
