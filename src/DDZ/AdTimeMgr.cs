using UnityEngine;
using UnityEngine.SceneManagement;
using Spine.Unity;
using Game;
using FMODUnity;

namespace DDZ
{
    /// <summary>
    /// Singleton with no members yet.
    /// </summary>
    public class AdTimeMgr : Singleton<AdTimeMgr>
    {
        
    }
}
