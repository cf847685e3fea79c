/*
 * Maskable graphic whose mesh is always cleared, so it renders nothing yet still has a rect that
 * UI raycasts can hit.
 */
namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Empty Image")]
    public class UIEmptyImage : MaskableGraphic
    {

        protected UIEmptyImage()
        {
            useLegacyMeshGeneration = false;
        }

        /// <summary>
        /// Image is drawn using OnPopulateMesh.
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
        }
    }
}
