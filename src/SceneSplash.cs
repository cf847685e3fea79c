using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSplash : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(GotoLauncher());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Shows the splash for one scaled-time second, then loads the launcher scene.
    /// </summary>
    IEnumerator GotoLauncher()
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("launcher");
    }
}
