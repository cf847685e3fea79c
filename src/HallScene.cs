using UnityEngine;
using QFramework;
using Hall;

/// <summary>
/// Carried by scene "hall": the hall's main panel opens as soon as the scene starts.
/// </summary>
public class HallScene : MonoBehaviour
{
    void Start()
    {
        UIKit.OpenPanel<UIHallMainView>(UILevel.Bg);
    }
}
