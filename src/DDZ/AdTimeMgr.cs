/*
 * Declares AdTimeMgr, a Singleton with no members of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Spine.Unity;
using FMODUnity;

namespace DDZ
{
    public class AdTimeMgr : Singleton<AdTimeMgr>
    {
        
    }
}
