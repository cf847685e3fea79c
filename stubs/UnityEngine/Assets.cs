// Part of the engine stand-in: makes the asset a load asks for, for Resources and the asset-bundle stand-ins.
// A prefab registered by the host gets its components; everything else is a blank placeholder of the asked type.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Assets
    {
        public static Object Make(string path, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = Placeholders.MakeAsset(name);
                if (Engine.Prefabs.TryGetValue(path, out Action<GameObject> build) || Engine.Prefabs.TryGetValue(name, out build))
                    build(prefab);
                return type == typeof(Object) || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            }
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
    }
}
