/*
 * Keeps a boot-screen background image in a local cache file and loads it into a shared texture.
 * LoadBackground reads the cached file, if there is one, into the static BackageGround property,
 * and it runs synchronously. DownloadBackground is a coroutine. It compares the remote image's
 * Last-Modified header with the version stored in PlayerPrefs under BG_VERSION_KEY, and rewrites
 * the cache only when they differ or the file is missing. A download never touches BackageGround,
 * so a fresh image shows only after a later LoadBackground call.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace Fish
{
    public class BootBackground
    {
        /// <summary>
        /// PlayerPrefs key holding the Last-Modified value of the image now in the cache file. An
        /// empty value makes the next DownloadBackground fetch the image again.
        /// </summary>
        public const string BG_VERSION_KEY = "BG_VERSION_KEY";

        /// <summary>
        /// Null until LoadBackground succeeds, and it stays null when no cache file exists.
        /// </summary>
        public static Texture2D BackageGround { get; private set; }

        public static void LoadBackground()
        {
            var cacheFilePath = GetCacheBackgroundFilePath();
            if (!System.IO.File.Exists(cacheFilePath))
                return;

            try
            {
                // 读取文件
                byte[] bytes = System.IO.File.ReadAllBytes(cacheFilePath);
                // The 2x2 size is only a starting point; LoadImage resizes the texture to fit the
                // decoded image.
                Texture2D texture = new Texture2D(2, 2);
                texture.LoadImage(bytes);
                BackageGround = texture;
            }
            catch (Exception e)
            {
                // Clearing the stored version makes the cached file look stale, so the next
                // DownloadBackground replaces it instead of returning early.
                Debug.LogWarning("Failed to load image: " + e.Message);
                // clean
                PlayerPrefs.SetString(BG_VERSION_KEY, string.Empty);
            }
        }

        public static IEnumerator DownloadBackground()
        {
            // Get CDN image version
            string cacheFilePath = GetCacheBackgroundFilePath();
            var imageURL = "https://cdn.gamehost.example/u3d/img/boot_bg.jpg";
            var headRequest = UnityWebRequest.Head(imageURL);
            // Only the headers are requested here, so an unchanged image costs no body transfer.
            yield return headRequest.SendWebRequest();

            if (headRequest.result != UnityWebRequest.Result.Success)
            {
                Debug.LogWarning("Failed to get image version: " + headRequest.error);
                yield break; // 如果获取头信息失败，直接退出
            }

            string cdnVersion = headRequest.GetResponseHeader("Last-Modified");
            string cacheVersion = PlayerPrefs.GetString(BG_VERSION_KEY);
            // Both checks are needed: if the version matches but the file was deleted, the image
            // is still downloaded.
            if (cdnVersion == cacheVersion && System.IO.File.Exists(cacheFilePath))
            {
                yield break;
            }
            
            headRequest.Dispose();
            // 错开网络高峰
            yield return new WaitForSeconds(1f);

            // Download Background
            Debug.Log("Background image is outdated or not found, downloading new version.");
            // Runs after a one-second pause. The whole image is fetched and decoded into a texture
            // by the download handler.
            UnityWebRequest imageRequest = UnityWebRequestTexture.GetTexture(imageURL);
            yield return imageRequest.SendWebRequest();

            if (imageRequest.result != UnityWebRequest.Result.Success)
            {
                Debug.LogWarning("Failed to download image: " + imageRequest.error);
                yield break; // 如果获取图像失败，直接退出
            }

            // 删除旧的
            try
            {
                // The old file is removed first. If deletion throws, the coroutine ends and the
                // stored version stays as it was.
                if (System.IO.File.Exists(cacheFilePath))
                {
                    System.IO.File.Delete(cacheFilePath);
                }
            }
            catch (Exception)
            {
                yield break;
            }

            // 保存图片到缓存
            try
            {
                // Makes sure the folder for the cache path exists before writing.
                YooAsset.FileUtility.CreateFileDirectory(cacheFilePath);
                var downloadHandler = (DownloadHandlerTexture)imageRequest.downloadHandler;
                // The texture is re-encoded as PNG, to match the .png cache name, whatever format
                // the server sent.
                var pngData = downloadHandler.texture.EncodeToPNG();
                System.IO.File.WriteAllBytes(cacheFilePath, pngData);
            }
            catch (Exception e)
            {
                Debug.LogWarning("Failed to save image: " + e.Message);
                yield break; // 保存失败则不更新版本号
            }

            Debug.Log("Save background version : " + cdnVersion);
            // Written last, so the version only advances once the new file is fully saved. Any
            // earlier exit keeps the old version, and the next run tries again.
            PlayerPrefs.SetString(BG_VERSION_KEY, cdnVersion);
        }

        public static string GetCacheBackgroundFilePath()
        {
            // The cache sits under the sandbox root from SceneBoot with a fixed file name, so
            // LoadBackground and DownloadBackground always use the same file.
            return System.IO.Path.Combine(SceneBoot.GetDefaultSandboxRoot(), "boot_background.png");
        }
    }
}
