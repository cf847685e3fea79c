// Stand-in for QFramework's ViewController: a behaviour of a view.
namespace QFramework
{
    public class ViewController : UnityEngine.MonoBehaviour
    {
    }
}
