using UnityEngine;
using QFramework;
using Hall;

public class LoginScene : MonoBehaviour
{
    ResLoader _resLoader = ResLoader.Allocate();

    // Start is called before the first frame update
    void Start()
    {
        // The login panel opens at background UI level as soon as the scene starts.
        UIKit.OpenPanel<UILoginView>(UILevel.Bg);
    }
}
