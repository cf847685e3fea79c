/*
 * Fetches asset bundles by URL, caches their raw bytes under persistentDataPath/ResCache, and
 * hands the first asset in each bundle to typed callers. The public Set*ByWebRequest methods queue
 * a callback per URL, and GetAssetBundleByWebRequest starts at most one coroutine per URL. It
 * downloads over the network when no cached file exists and reads the local file otherwise. Both
 * coroutines load the bundle from memory, run and drop the queued callbacks, write the bytes to
 * the cache and unload the bundle. webRequestDic marks URLs in flight, and both dictionaries use
 * the same URL key.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace DDZ.UI
{
    /// <summary>
    /// 通过webrequest加载远程bundle资源并缓存到本地
    /// </summary>
    public class ResByWebRequest : MonoSingleton<ResByWebRequest>
    {
        /// <summary>
        /// 下载的bundle资源的本地缓存路径
        /// </summary>
        static string path;
        // 正在进行的请求
        private Dictionary<string, UnityWebRequest> webRequestDic = new Dictionary<string, UnityWebRequest>(10);
        /// <summary>
        /// Several callers asking for one URL while it loads share one request, and DoCallBack
        /// answers them all.
        /// </summary>
        private Dictionary<string, List<System.Action<AssetBundle>>> downLoadCallBackDic = new Dictionary<string, List<System.Action<AssetBundle>>>(10);

        protected override void Init()
        {
            // The path is static, so it is set once and shared. The directory is created if
            // missing so the later File.WriteAllBytes calls have a target.
            if (string.IsNullOrEmpty(path))
            {
                path = Application.persistentDataPath + "/ResCache/";
            }
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
        /// <summary>
        /// 将资源下载到本地
        /// </summary>
        /// <param name="url">资源地址</param>
        /// <returns></returns>
        IEnumerator DownloadAssetBundle(string url)
        {
            using (UnityWebRequest uwr = UnityWebRequest.Get(url))
            {
                // Registering before the send marks the URL as in flight. Dictionary.Add throws on
                // a duplicate key, so GetAssetBundleByWebRequest checks this dictionary before
                // starting a coroutine.
                webRequestDic.Add(url, uwr);

                yield return uwr.SendWebRequest();
                if (uwr.error != null)
                {
                    webRequestDic.Remove(url);
                    // The URL leaves the in-flight set before the throw, so a later call can
                    // retry. Queued callbacks stay in downLoadCallBackDic, and the next successful
                    // load of that URL runs them.
                    throw new System.Exception("load error" + uwr.error);
                }
                if (!uwr.isDone)
                {
                    yield return null;
                }
                // 从web获取stream
                byte[] bytes = uwr.downloadHandler.data;
                AssetBundle bundle = AssetBundle.LoadFromMemory(bytes);
                DoCallBack(bundle, url);
                // The cache file name is the URL string's hash code plus .assetbundle.
                // GetAssetBundleByWebRequest and LoadLocalAssetBundle build the same name to find
                // it.
                File.WriteAllBytes(path + url.GetHashCode().ToString() + ".assetbundle", bytes); //缓存到本地
                // Unload(false) frees the bundle but keeps assets the callbacks already loaded, so
                // callbacks must load what they need inside DoCallBack.
                bundle.Unload(false);

                webRequestDic.Remove(url);
            }
        }
        /// <summary>
        /// 加载已下载到本地的资源
        /// </summary>
        /// <param name="url">资源地址</param>
        /// <returns></returns>
        IEnumerator LoadLocalAssetBundle(string url)
        {
            string localUrl = "file:///" + path + url.GetHashCode().ToString() + ".assetbundle";

            using (UnityWebRequest uwr = UnityWebRequest.Get(localUrl))
            {
                webRequestDic.Add(url, uwr);

                yield return uwr.SendWebRequest();
                if (uwr.error != null)
                {
                    webRequestDic.Remove(url);
                    // Deleting the cache file on a failed read makes the next call for this URL
                    // download it again.
                    File.Delete(path + url.GetHashCode().ToString() + ".assetbundle");
                    throw new System.Exception("load error" + uwr.error);
                }
                if (!uwr.isDone)
                {

                    yield return null;
                }
                // 从本地文件获取数据
                byte[] bytes = uwr.downloadHandler.data;
                AssetBundle bundle = AssetBundle.LoadFromMemory(bytes);
                DoCallBack(bundle, url);
                File.WriteAllBytes(path + url.GetHashCode().ToString() + ".assetbundle", bytes); //缓存到本地
                bundle.Unload(false);

                webRequestDic.Remove(url);
            }
        }
        /// <summary>
        /// 根据访问路径异步加载资源
        /// </summary>
        /// <param name="url">url: 绝对路径  本地路径: file:///.../../StreamingAssets/....</param>
        /// <param name="callback">加载完成时执行的回调  AssetBundle: 通过webrequest获取到的读取ab包</param>
        private void GetAssetBundleByWebRequest(string url, System.Action<AssetBundle> callback)
        {
            // The callback is queued before the in-flight check, so a caller arriving mid-load is
            // still answered when the running coroutine finishes.
            CheckAndAddCallBackByURL(url, callback);
            // 判断是否正在加载
            if (webRequestDic.ContainsKey(url))
            {
                return;//正在加载 直接返回
            }
            if (!File.Exists(path + url.GetHashCode().ToString() + ".assetbundle"))//第一次联网下载 或者资源已更新 需要重新下载
            {
                StartCoroutine(DownloadAssetBundle(url));
            }
            else
            {
                // 从本地资源目录加载
                StartCoroutine(LoadLocalAssetBundle(url));
            }
        }
        /// <summary>
        /// 执行下载的回调
        /// </summary>
        /// <param name="bundle"></param>
        /// <param name="url"></param>
        private void DoCallBack(AssetBundle bundle, string url)
        {
            if (downLoadCallBackDic.ContainsKey(url))
            {
                foreach (var item in downLoadCallBackDic[url])
                {
                    // Callbacks run in the order they were added. The entry is then removed so the
                    // next request starts with a fresh queue.
                    item(bundle);
                }
                downLoadCallBackDic[url].Clear();
                downLoadCallBackDic.Remove(url);
            }
        }
        /// <summary>
        /// 检查并添加回调事件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="callback"></param>
        private void CheckAndAddCallBackByURL(string url, System.Action<AssetBundle> callback)
        {
            if (downLoadCallBackDic.ContainsKey(url))
            {
                downLoadCallBackDic[url].Add(callback);
            }
            else
            {
                downLoadCallBackDic[url] = new List<System.Action<AssetBundle>>();
                downLoadCallBackDic[url].Add(callback);
            }
        }

        public void SetImageByWebRequest(string url, System.Action<Sprite> cb)
        {
            GetAssetBundleByWebRequest(url, (bundle) =>
            {
                // Each loader takes only the first name from GetAllAssetNames and casts with as,
                // so a first asset of another type reaches the callback as null.
                Sprite sprite = bundle.LoadAsset(bundle.GetAllAssetNames()[0]) as Sprite;
                cb(sprite);
            });
        }

        public void SetAudioByWebRequest(string url, System.Action<AudioClip> cb)
        {
            GetAssetBundleByWebRequest(url, (bundle) =>
            {
                AudioClip sprite = bundle.LoadAsset(bundle.GetAllAssetNames()[0]) as AudioClip;
                cb(sprite);
            });
        }


        public void SetSpineByWebRequest(string url, System.Action<GameObject> cb)
        {
            GetAssetBundleByWebRequest(url, (bundle) =>
            {
                GameObject prefab = bundle.LoadAsset(bundle.GetAllAssetNames()[0]) as GameObject;
                cb(prefab);
            });
        }

        public void SetTextureByWebRequest(string url, System.Action<Texture2D> cb)
        {
            GetAssetBundleByWebRequest(url, bundle =>
            {
                Texture2D txt = bundle.LoadAsset(bundle.GetAllAssetNames()[0]) as Texture2D;
                cb(txt);
            });
        }
    }
}
