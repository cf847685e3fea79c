using UnityEngine;

namespace DDZ
{
    public class ScreentEffMgr : MonoBehaviour
    {
        /// <summary>
        /// Logs on every rendered frame and does not write destTexture.
        /// </summary>
        void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
        {
            QDebug.LogError("OnRenderImage");
        }
    }
}
