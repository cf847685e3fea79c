/*
 * Declares UIShareCoinMgr, an empty singleton class with no members.
 */
using QFramework;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;
using DDZ.UI;
using EvmeTia;
using DG.Tweening;
using System.Security.Policy;
using UnityEngine.UI;
using DDZ;
using System.Numerics;

namespace DDZ
{
    public class UIShareCoinMgr : Singleton<UIShareCoinMgr>
    {

    }
}
