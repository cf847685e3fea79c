// The card games' prefabs that GameMgr's managers load by name on the way to the login, with the references each
// hands its reader in list order.
using DDZ.UI;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterCardGames()
        {
            // DDZ3DMgr: the 3D camera, the lobby (background, stage, role), the match roles, the several-role row.
            Engine.Prefabs["DDZ3DMgr"] = root => Wire(root,
                ("m_Camera", typeof(Camera)), ("m_Lobby", typeof(GameObject)), ("m_BG", typeof(Transform)),
                ("m_Stage", typeof(Transform)), ("m_Role", typeof(Transform)),
                ("m_Match", typeof(GameObject)), ("m_MatchRole1", typeof(Transform)), ("m_MatchRole2", typeof(Transform)),
                ("m_MatchRole3", typeof(Transform)), ("m_MatchRole4", typeof(Transform)),
                ("m_Camera_PostProcessLayer", typeof(PostProcessLayer)), ("m_0215Light", typeof(GameObject)),
                ("m_Camera_CameraSetting", typeof(CameraSetting)),
                ("m_SeveralRole", typeof(GameObject)), ("m_SeveralRole1", typeof(Transform)),
                ("m_SeveralRole2", typeof(Transform)), ("m_SeveralRole3", typeof(Transform)));
        }

        /// <summary>The card games' prefabs (CardGameScenes.cs).</summary>
        static partial void RegisterCardGames();
    }
}
