// Stand-in for QFramework ResKit's asset loading: "resources://path" loads through Resources, "netimage:url" is a
// blank texture (no download: missing art), any other name is the bundle asset of that name (a placeholder).
using System;
using UnityEngine;

namespace QFramework
{
    internal class Res : IRes
    {
        public string AssetName { get; private set; }
        public UnityEngine.Object Asset { get; private set; }

        internal static Res Load(string assetName, Type type)
        {
            const string resources = "resources://", netImage = "netimage:";
            string path = assetName;
            if (path.StartsWith(resources)) path = path.Substring(resources.Length);
            else if (path.StartsWith(netImage)) { path = path.Substring(netImage.Length); type = typeof(Texture2D); }
            return new Res { AssetName = assetName, Asset = Resources.Load(path, type) };
        }
    }
}
