using System.IO;
using UnityEngine;
using YooAsset;

/// <summary>
/// 查询内置文件接口: a file is built in when it lies under StreamingAssets/yoo/{package}.
/// </summary>
public class GameQueryServices : IBuildinQueryServices
{
    public bool QueryStreamingAssets(string packageName, string fileName)
    {
        return File.Exists(Path.Combine(Application.streamingAssetsPath, "yoo", packageName, fileName));
    }
}
