/*
 * Builds a dictionary from prefab names to asset paths by parsing a tab-separated text asset from
 * the base package. It then answers exact-name lookups and substring searches over the paths.
 */
using System.Collections.Generic;
using UnityEngine;
using YooAsset;

namespace Fish
{
    /// <summary>
    /// 预制体资源清单，将无规则的预制体资源路径映射为统一的路径。
    /// </summary>
    public class PrefabManifest
    {
        /// <summary>
        /// The initial capacity of 1000 only presizes the table. More entries still fit.
        /// </summary>
        private readonly Dictionary<string, string> _fileMapping = new Dictionary<string, string>(1000);

        public void Parse()
        {
            string text = null;
            AssetOperationHandle handle = YooAssets.GetPackage(Game.BasePackageName).LoadAssetSync<TextAsset>(AssetDefine.PrefabManifestAssetPath);
            if (handle.AssetObject != null)
            {
                text = (handle.AssetObject as TextAsset).text;
            }
            
            // An empty or missing manifest throws before Clear runs, so a failed reparse keeps the
            // earlier entries.
            if (string.IsNullOrEmpty(text))
            {
                throw new System.Exception("Failed Parse Assets/GameRes/Config/PrefabManifest.bytes");
            }

            _fileMapping.Clear();

            var lines = text.Replace("\r", "").Split('\n');
            foreach (var textLine in lines)
            {
                // Trim also strips leading tabs, so a line whose first column is empty collapses
                // to a single column and is skipped.
                var line = textLine.Trim();
                if (string.IsNullOrEmpty(line) || string.IsNullOrWhiteSpace(line) ||line.StartsWith("//"))
                {
                    continue;
                }

                var strs = line.Split('\t');
                // Only the first two tab-separated columns are used, and lines with fewer are
                // ignored. For example, 'boss01<TAB>Assets/Fishes/Boss/boss01.prefab' maps boss01
                // to that path.
                if (strs.Length >= 2)
                {
                    string key = strs[0];
                    string value = strs[1];

                    if (!_fileMapping.ContainsKey(key))
                    {
                        _fileMapping.Add(key, value);
                    }
                    else
                    {
                        // Duplicate names abort the whole parse. Entries added before the
                        // duplicate stay in the table.
                        throw new System.Exception("Found same prefab name : " + key);
                    }
                }
            }
        }

        /// <summary>
        /// 获取映射路径
        /// </summary>
        public bool TryGetValue(string key, out string value)
        {
            return _fileMapping.TryGetValue(key, out value);
        }

        public List<string> GetIncludeNameKeyAssetPaths(string nameKey)
        {
            List<string> result = new List<string>(10);
            foreach (var v in _fileMapping.Values)
            {
                // Matching is a case-sensitive ordinal substring test, so an empty nameKey matches
                // every path. Results follow dictionary enumeration order, and the list is empty
                // when nothing matches.
                if (v.Contains(nameKey))
                {
                    result.Add(v);
                }
            }

            return result;
        }
    }
}
