// Part of the engine stand-in: makes the asset a load asks for, for Resources and the asset-bundle stand-ins.
// A prefab registered by the host gets its components, a text asset shipped under Resources its text; everything
// else is a blank placeholder of the asked type.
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
            if (type == typeof(TextAsset) && ShippedFile(path) is string file)
                return new TextAsset(File.ReadAllBytes(file)) { name = name };
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        /// <summary>A data file that ships with the game under Resources (copied beside the program), any extension.</summary>
        static string ShippedFile(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            return Directory.Exists(dir) ? Array.Find(Directory.GetFiles(dir), f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path) || Path.GetFileName(f) == Path.GetFileName(path)) : null;
        }
    }
}
