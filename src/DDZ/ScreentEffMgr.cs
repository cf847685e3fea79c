using UnityEngine;

namespace DDZ
{
    public class ScreentEffMgr : MonoBehaviour
    {
        /// <summary>
        /// Logs on every rendered frame and copies sourceTexture into destTexture.
        /// </summary>
        void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
        {
            QDebug.LogError("OnRenderImage");
            Graphics.Blit(sourceTexture, destTexture);
        }
    }
}
