// Stand-in for QFramework ResKit's ResLoader: queued loads run on LoadAsync, each listener told of its asset.
using System;
using System.Collections.Generic;

namespace QFramework
{
    public class ResLoader
    {
        readonly List<(string name, Type type, Action<bool, IRes> listener)> queue = new List<(string, Type, Action<bool, IRes>)>();

        public static ResLoader Allocate() => new ResLoader();

        public void Add2Load(List<string> assetNames)
        {
            foreach (string name in assetNames) Add2Load(name);
        }

        public void Add2Load(string assetName, Action<bool, IRes> listener = null, bool lastOrder = true)
            => queue.Add((assetName, typeof(UnityEngine.Object), listener));

        public void Add2Load<T>(string assetName, Action<bool, IRes> listener = null, bool lastOrder = true)
            => queue.Add((assetName, typeof(T), listener));

        public void Add2Load<T>(string ownerBundle, string assetName, Action<bool, IRes> listener = null, bool lastOrder = true)
            => queue.Add((assetName, typeof(T), listener));

        /// <summary>
        /// Loads every queued asset at once and calls each listener before returning; ResKit's
        /// LoadAsync loads over later frames and calls back as each asset finishes.
        /// </summary>
        public void LoadAsync(Action listener = null)
        {
            var loads = queue.ToArray();
            queue.Clear();
            foreach (var (name, type, onLoaded) in loads)
            {
                Res res = Res.Load(name, type);
                onLoaded?.Invoke(res.Asset != null, res);
            }
            listener?.Invoke();
        }

        public T LoadSync<T>(string assetName) where T : UnityEngine.Object => (T)Res.Load(assetName, typeof(T)).Asset;

        public T LoadSync<T>(string ownerBundle, string assetName) where T : UnityEngine.Object => LoadSync<T>(assetName);
    }
}
