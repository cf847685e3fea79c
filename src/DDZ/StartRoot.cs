/*
 * Loads the mainlog scene on the first frame, replacing every open scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DDZ
{
    public class StartRoot : MonoBehaviour
    {
        void Start()
        {
            SceneManager.LoadScene("AssetsDDZ/Scenes/mainlog", LoadSceneMode.Single);
        }
    }
}
