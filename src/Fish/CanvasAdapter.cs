/*
 * Keeps the CanvasScaler's reference resolution equal to View's UI width and height. It applies
 * the size once at start and again on each DEVICE_ORIENTATION event, then posts CANVAS_CHANGE so
 * other listeners can lay out again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
public class CanvasAdapter : MonoBehaviour
{
    private CanvasScaler canvasScaler;
    void OnEnable()
    {
        EventCenter.Listen("DEVICE_ORIENTATION", OnEvtScreenChange);
    }
    
    void OnDisable()
    {
        EventCenter.Ignore("DEVICE_ORIENTATION", OnEvtScreenChange);
    }

    // Use this for initialization
    void Start()
    {
        canvasScaler = GetComponent<CanvasScaler>();
        // Applies the current size once at start; the handler ignores its argument, so null is
        // fine.
        OnEvtScreenChange(null);
    }

    public void OnEvtScreenChange(object[] arr)
    {
        var w = View.UIWidth;
        var h = View.UIHeight;
        canvasScaler.referenceResolution = new Vector2(w, h);
        EventCenter.Post("CANVAS_CHANGE");
    }
}
}
