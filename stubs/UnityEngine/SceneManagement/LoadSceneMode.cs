// Stand-in for UnityEngine.SceneManagement.LoadSceneMode.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }
}
