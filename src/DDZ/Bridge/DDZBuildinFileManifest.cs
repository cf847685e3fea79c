/*
 * Asset listing built-in file names, loaded from Resources by DDZStreamingAssetsHelper for
 * lookups.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.Bridge
{
    /// <summary>
    /// 资源文件清单
    /// </summary>
    public class DDZBuildinFileManifest : ScriptableObject
    {
        public List<string> BuildinFiles = new List<string>();
    }
}
