/*
 * Holds a fixed, read-only list of assembly file names as plain strings; the class keeps no
 * per-instance state.
 */
using UnityEngine;
using System.Collections.Generic;
public class AOTGenericReferences : MonoBehaviour
{
    // 该列表包含AOT代码中的类型。
    // 它还用于在运行时稳定裁剪(如果启用了该特性)。
    // 但是,它不必包含所有AOT类型。
    public static readonly IReadOnlyList<string> PatchedAOTAssemblyList = new List<string>
    {
        "Assembly-CSharp.dll",
        "DOTween.dll",
        "Newtonsoft.Json.dll",
        "System.Core.dll",
        "System.dll",
        "UniFramework.Utility.dll",
        "Unity.Postprocessing.Runtime.dll",
        "UnityEngine.CoreModule.dll",
        "UnityEngine.UI.dll",
        "YooAsset.dll",
        "mscorlib.dll",
        "spine-unity.dll",
        "zxing.unity.dll",
    };

    /// <summary>
    /// Has an empty body, so calling it does nothing at runtime.
    /// </summary>
    public void RefMethods()
    {
    }
}
