/*
 * Loads game assets through YooAsset resource packages and returns instantiated prefabs, fonts,
 * raw audio files and configuration text or bytes. InitAsset must run first. It caches the fish
 * package in a static field that most loaders dereference, and it parses the prefab manifest that
 * resolves names for 'fish' and 'effect' bundles. Prefab requests are routed by bundle-name prefix
 * to either a manifest lookup or a composed path. Every prefab load ends in LoadPrefabEx, which
 * instantiates the asset and ties the load handle's lifetime to the new instance. Text
 * configuration comes from the base package, while byte configuration, fonts, audio and prefabs
 * come from the fish package.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using YooAsset;

namespace Fish
{
    public class Asset
    {
        /// <summary>
        /// Fish package cached by InitAsset. It stays null until then, so LoadPrefabEx, LoadFntEx,
        /// LoadFmodObjectEx and LoadByteEx throw a NullReferenceException if called first.
        /// </summary>
        private static ResourcePackage _package;
        /// <summary>
        /// Name-to-path table for fish and effect prefabs. Only the Parse call in InitAsset fills
        /// it, so lookups made before that find nothing.
        /// </summary>
        private static readonly PrefabManifest _prefabManifest = new PrefabManifest();

        /// <summary>
        /// Call this once before any load. Parse throws if the manifest text is missing or empty,
        /// or if it lists a prefab name twice.
        /// </summary>
        public static void InitAsset()
        {
            _package = YooAssets.GetPackage(Game.FishPackageName);
            _prefabManifest.Parse();
        }

        public static void  ClearAll()
        {
        }

        /// <summary>
        /// Does nothing if InitAsset has not yet set the package.
        /// </summary>
        public static void UnloadUnusedAsets()
        {
            if (_package != null)
            {
                _package.UnloadUnusedAssets();
            }
        }

        /// <summary>
        /// 获取预制体路径
        /// </summary>
        public static string GetPrefabPath(string bundleName, string prefabName)
        {
            // Uses the same prefix routing as LoadPrefab and LoadGeneralPrefab. Where those log or
            // throw on an unresolvable name, this returns an empty string.
            string value = string.Empty;

            // Fish and effect names are resolved through the manifest. A name missing from it
            // falls through to the empty string at the end.
            if (bundleName.StartsWith("fish") || bundleName.StartsWith("effect"))
            {
                if (_prefabManifest.TryGetValue(prefabName, out value))
                {
                    return value;
                }
            }
            else
            {
                if (bundleName.StartsWith("ui_"))
                {
                    // Replace removes every 'ui_' in the name, not just the prefix. For example,
                    // 'ui_shop' with 'Main.prefab' gives
                    // Assets/GameRes/UIPanel/Prefab/shop/Main.prefab.
                    string fileName = bundleName.Replace("ui_", string.Empty);
                    return $"Assets/GameRes/UIPanel/Prefab/{fileName}/{prefabName}";
                }
                else if (bundleName.StartsWith("Assets/"))
                {
                    // A bundle name that is already an asset folder is joined to the prefab name
                    // with a slash.
                    return $"{bundleName}/{prefabName}";
                }
            }

            return "";
        }

        /// <summary>
        /// 加载预制体
        /// </summary>
        public static GameObject LoadPrefab(Transform parent, string bundleName, string prefabName, bool warning = true)
        {
            // Only the prefab name is checked here. A null bundleName throws at the StartsWith
            // calls below.
            if (string.IsNullOrEmpty(prefabName))
            {
                GameLogger.LogWarning($"LoadPrefabNew : prefab name is null or empty. Bundle name : {bundleName}");
                return null;
            }

            // The prefix checks are case-sensitive. A name such as 'Fish01' does not match,
            // reaches LoadGeneralPrefab and throws there.
            if (bundleName.StartsWith("fish") || bundleName.StartsWith("effect"))
            {
                return LoadEffectFishPrefab(parent, prefabName, warning);
            }

            return LoadGeneralPrefab(parent, bundleName, prefabName, warning);
        }

        /// <summary>
        /// 加载预制体
        /// </summary>
        public static GameObject LoadPrefabEx(Transform parent, string assetPath, bool warning = true)
        {
            // With warning off, a location the package does not know returns null with no log.
            // With warning on, the load is attempted and a failure logs an error below.
            if (!warning && !_package.CheckLocationValid(assetPath))
            {
                return null;
            }

            // Every branch below either releases this handle or hands it to an AutoReleaseHandle:
            // a failed status or a null instance releases it, and a successful instance keeps it.
            AssetOperationHandle handle = _package.LoadAssetSync<GameObject>(assetPath);
            if (handle.Status == EOperationStatus.Succeed)
            {
                GameObject item = null;
                if (handle.AssetObject != null)
                {
                    item = UnityEngine.Object.Instantiate(handle.AssetObject as GameObject);
                }
                //如果失败，释放
                if (item == null)
                {
                    handle.Release();
                }
                else//否则附着自动释放脚本
                {
                    // The handle is parked on a child object of the instance. Destroying the
                    // instance also destroys the child, and AutoReleaseHandle.OnDestroy then
                    // releases the load handle, so each instance holds its own handle.
                    var go = new GameObject("HandleWatch");
                    AutoReleaseHandle autoReleaseHandle = go.AddComponent<AutoReleaseHandle>();
                    autoReleaseHandle.Handle = handle;
                    //挂载到加载出来的物体上
                    go.transform.SetParent(item.transform);
                }

                if (item != null)
                {
                    // Names the instance after the asset file instead of Unity's '(Clone)' name.
                    // For example, a path ending in '/Boss01.prefab' gives 'Boss01'.
                    item.name = System.IO.Path.GetFileNameWithoutExtension(assetPath);
                    if (parent != null)
                    {
                        Utils.SetParent(item.transform, parent);
                    }
                }

                return item;
            }
            else
            {
                // A failed status releases the handle and falls through to the error log, whatever
                // the warning flag is.
                handle.Release();
            }

            Debug.LogError("加载预制体资源失败 : " + assetPath);
            return null;
        }

        /// <summary>
        /// 加载炮台预制体
        /// </summary>
        public static GameObject LoadTurretPrefab(Transform parent, string cannonFolder, string assetName, bool warning)
        {
            // Fixed layout: folder 'Default' and name 'Base' give
            // Assets/Fishes/Turret/Prefab/Default/Base.prefab. Cannons use the same layout under
            // Cannon instead of Turret.
            string assetPath = $"Assets/Fishes/Turret/Prefab/{cannonFolder}/{assetName}.prefab";
            return LoadPrefabEx(parent, assetPath, warning);
        }

        /// <summary>
        /// 加载炮台预制体
        /// </summary>
        public static GameObject LoadCannonPrefab(Transform parent, string cannonFolder, string assetName, bool warning)
        {
            string assetPath = $"Assets/Fishes/Cannon/Prefab/{cannonFolder}/{assetName}.prefab";
            return LoadPrefabEx(parent, assetPath, warning);
        }

        /// <summary>
        /// 加载常规预制体
        /// </summary>
        private static GameObject LoadGeneralPrefab(Transform parent, string bundleName, string prefabName, bool warning)
        {
            string assetPath = string.Empty;

            // Unlike GetPrefabPath, which returns an empty string, this method throws for a bundle
            // name with neither prefix.
            if (bundleName.StartsWith("ui_"))
            {
                string fileName = bundleName.Replace("ui_", string.Empty);
                assetPath = $"Assets/GameRes/UIPanel/Prefab/{fileName}/{prefabName}";
            }
            else if (bundleName.StartsWith("Assets/"))
            {
                assetPath = $"{bundleName}/{prefabName}";
            }
            else
            {
                throw new System.Exception("无效的BundleName：" + bundleName);
            }

            return LoadPrefabEx(parent, assetPath, warning);
        }

        /// <summary>
        /// 加载鱼和特效预制体
        /// </summary>
        private static GameObject LoadEffectFishPrefab(Transform parent, string prefabName, bool warning)
        {
            // A name missing from the manifest logs a warning and returns null even when warning
            // is false. The flag only affects LoadPrefabEx.
            if (!_prefabManifest.TryGetValue(prefabName, out string assetPath))
            {
                GameLogger.LogWarning($"Not found mapping fish or effect prefab : {prefabName}");
                return null;
            }

            return LoadPrefabEx(parent, assetPath, warning);
        }

        /// <summary>
        /// 加载预制体
        /// </summary>
        public static T LoadPrefab<T>(Transform parent, string bundleName, string assetName, bool warning = true) where T : Component
        {
            GameObject prefab = LoadPrefab(parent, bundleName, assetName, warning);
            if (prefab == null)
            {
                return null;
            }

            // The method adds a component of type T when the instance lacks one. The result is
            // therefore null only when the prefab itself failed to load.
            T component = prefab.GetComponent<T>();
            if (component == null)
            {
                component = prefab.AddComponent<T>();
            }

            return component;
        }

        /// <summary>
        /// 加载字体
        /// </summary>
        public static Font LoadFnt(string fontName, string bundleName = "")
        {
            // For example, 'Score' resolves to Assets/GameRes/UIPanel/Font/Score.fontsettings in
            // the fish package.
            string assetPath = $"Assets/GameRes/UIPanel/Font/{fontName}.fontsettings";
            return LoadFntEx(assetPath);
        }

        /// <summary>
        /// 加载字体
        /// </summary>
        public static Font LoadFntEx(string assetPath)
        {
            AssetOperationHandle handle = _package.LoadAssetSync<Font>(assetPath);
            if (handle.Status == EOperationStatus.Succeed)
            {
                return handle.AssetObject as Font;
            }

            Debug.LogError("加载字体资源失败 : " + assetPath);
            return null;
        }

        /// <summary>
        /// 加载Fmod音频资源
        /// </summary>
        public static RawFileOperationHandle LoadFmodObjectEx(string assetPath)
        {
            // The handle is returned even when loading failed. Callers must check its Status and
            // are responsible for releasing it.
            RawFileOperationHandle handle = _package.LoadRawFileSync(assetPath);
            if (handle.Status != EOperationStatus.Succeed)
            {
                Debug.LogError("加载FMOD资源失败 : " + assetPath);
            }

            return handle;
        }

        /// <summary>
        /// 加载配置
        /// </summary>
        public static string LoadText(string fileName, string config = "Config")
        {
            string assetPath = string.Empty;

            // Five fixed names sit directly in the config folder. Other names are routed by
            // prefix: 'ct_' to ct/, 'cj_' to json/, and anything else to tracks/. For example,
            // 'cj_shop' with the default config gives Assets/GameRes/Config/json/cj_shop.
            if (fileName == "fishes" || fileName == "path" || fileName == "path_portrait" || fileName == "prefab_atlas" || fileName == "prefab_bundle")
            {
                assetPath = $"Assets/GameRes/{config}/{fileName}";
            }
            else if (fileName.StartsWith("ct_"))
            {
                assetPath = $"Assets/GameRes/{config}/ct/{fileName}";
            }
            else if (fileName.StartsWith("cj_"))
            {
                assetPath = $"Assets/GameRes/{config}/json/{fileName}";
            }
            else
            {
                assetPath = $"Assets/GameRes/{config}/tracks/{fileName}";
            }

            return LoadTextEx(assetPath);
        }

        /// <summary>
        /// 加载配置
        /// </summary>
        public static string LoadTextEx(string assetPath)
        {
            // Reads from the base package, fetched by name, rather than the cached fish package.
            // The text is read into a string before the handle is released, and a failed load
            // returns null after logging.
            AssetOperationHandle handle = YooAssets.GetPackage(Game.BasePackageName).LoadAssetSync<TextAsset>(assetPath);
            if (handle.Status == EOperationStatus.Succeed)
            {
                string result = (handle.AssetObject as TextAsset).text;
                handle.Release();
                return result;
            }

            Debug.LogError("加载配置资源失败 : " + assetPath);
            return null;
        }

        /// <summary>
        /// 加载配置
        /// </summary>
        public static byte[] LoadByte(string fileName)
        {
            return LoadByteEx("Assets/GameRes/Config/" + fileName);
        }

        /// <summary>
        /// 加载配置
        /// </summary>
        public static byte[] LoadByteEx(string assetPath)
        {
            // Unlike LoadTextEx, this reads from the fish package cached by InitAsset.
            AssetOperationHandle handle = _package.LoadAssetSync<TextAsset>(assetPath);
            if (handle.Status == EOperationStatus.Succeed)
            {
                byte[] result = (handle.AssetObject as TextAsset).bytes;
                handle.Release();
                return result;
            }

            Debug.LogError("加载配置资源失败 : " + assetPath);
            return null;
        }

        /// <summary>
        /// 获取预制体资源路径
        /// </summary>
        public static string GetPrefabManifestAssetPath(string key)
        {
            // Returns null for an unknown key, whereas GetPrefabPath returns an empty string.
            if (_prefabManifest.TryGetValue(key, out string path))
            {
                return path;
            }

            return null;
        }

        /// <summary>
        /// Searches every manifest path by substring. See PrefabManifest for the matching rules.
        /// </summary>
        public static List<string> GetIncludeNameKeyAssetPaths(string nameKey)
        {
            return _prefabManifest.GetIncludeNameKeyAssetPaths(nameKey);
        }
    }
}
