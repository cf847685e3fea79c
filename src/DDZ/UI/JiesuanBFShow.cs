using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    /// <summary>
    /// Result-screen helper.
    /// </summary>
    public class JiesuanBFShow : MonoBehaviour
    {
        Button jsBFBtn;
        GameObject jsBFBubble;
        private Vector3 largeScale = new Vector3(1.05f, 1.05f, 1f);
        private void Awake()
        {
            Init();
        }
        private void Init()
        {
        }
        public void SwitchBubbleShow(bool showBubble)
        {
            if (jsBFBubble == null)
            {
                Init();
            }
            
            // Shows this GameObject only when asked to, after Init has run if jsBFBubble is still null.
            this.gameObject.SetActive(showBubble);
        }
    }
}
