/*
 * Loads textures, sprites and audio clips from URLs, with a disk cache and merging of repeated
 * requests. Download keys each request by the URL's hash code. A second request for a URL still in
 * flight adds its callback to the pending entry. A new request takes a pooled holder and reads the
 * cached file if there is one, or else fetches the URL and caches the bytes. ToLoad always
 * finishes by calling its completion action, which runs the callbacks and returns the holder to
 * the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace DDZ
{
  public class MWebRequest
  {
    private Stack<MWebRequest.MObject<UnityEngine.Object>> pool = new Stack<MWebRequest.MObject<UnityEngine.Object>>();
    private Dictionary<int, MWebRequest.MObject<UnityEngine.Object>> loadingDic = new Dictionary<int, MWebRequest.MObject<UnityEngine.Object>>();
    /// <summary>
    /// Cache folder under persistent data; the constructor creates it if it is missing.
    /// </summary>
    private static string path = Application.persistentDataPath + "/Cache/";

    public MWebRequest()
    {
      if (Directory.Exists(MWebRequest.path))
        return;
      Directory.CreateDirectory(MWebRequest.path);
    }

    public void Load<T>(string url, Action<UnityEngine.Object> callback) where T : UnityEngine.Object
    {
      MonoSingleton<CoroutineMgr>.Instance.StartCoroutine(this.Download<T>(url, callback));
    }

    public IEnumerator Download<T>(string url, Action<UnityEngine.Object> callback) where T : UnityEngine.Object
    {
      // A null or empty URL does nothing, and its callback is never called.
      if (!string.IsNullOrEmpty(url))
      {
        int hashCode = url.GetHashCode();
        MWebRequest.MObject<UnityEngine.Object> mObject;
        if (this.loadingDic.TryGetValue(hashCode, out mObject))
        {
          if (callback != null)
            mObject.callBack += callback;
        }
        else
        {
          if (this.pool.Count > 0)
            mObject = this.pool.Pop();
          else
            mObject = new MWebRequest.MObject<UnityEngine.Object>();
          mObject.callBack = callback;
          MWebRequest.MObject<UnityEngine.Object> mobject = mObject;
          this.loadingDic.Add(hashCode, mobject);
          string extension = Path.GetExtension(url);
          // The cache file is named by hash plus the URL's extension; a URL ending in icon.png
          // whose hash is 12345 maps to 12345.png in the cache folder.
          string filePath = MWebRequest.path + hashCode.ToString() + extension;
          if (File.Exists(filePath))
          {
            string str = "file://" + filePath;
            yield return this.ToLoad<T>(str, (data, obj) =>
            {
                if (mObject.callBack != null)
                {
                    mObject.callBack(obj);
                    mObject.callBack = null;
                }
                this.loadingDic.Remove(hashCode);
                this.pool.Push(mObject);
            });
          }
          else
          {
            yield return this.ToLoad<T>(url, (data, obj) =>
            {
                if (mObject.callBack != null)
                {
                    mObject.callBack(obj);
                    mObject.callBack = null;
                }
                this.loadingDic.Remove(hashCode);
                this.pool.Push(mObject);
                // Bytes are written to the cache only when the request succeeded, after the
                // callbacks have run.
                if (data != null)
                    File.WriteAllBytes(filePath, data);
            });
          }
        }
      }
    }

    public IEnumerator ToLoad<T>(string url, Action<byte[], UnityEngine.Object> loadEnd) where T : UnityEngine.Object
    {
      UnityWebRequest request = null;
      byte[] data = null;
      UnityEngine.Object obj = null;
      // The loader is chosen by the type's name. Any type other than these three sends no request
      // and ends with null data and a null object.
      string name = typeof (T).Name;
      if (name != null)
      {
        switch (name)
        {
          case "Texture2D":
            request = UnityWebRequest.Get(url);
            yield return request.SendWebRequest();
            if (string.IsNullOrEmpty(request.error))
            {
              data = request.downloadHandler.data;
              // LoadImage replaces this 2x2 placeholder with the decoded image and its size.
              Texture2D texture2D = new Texture2D(2, 2, TextureFormat.ASTC_6x6, false);
              texture2D.LoadImage(data, false);
              obj = texture2D;
              break;
            }
            break;
          case "Sprite":
            request = UnityWebRequest.Get(url);
            yield return request.SendWebRequest();
            if (string.IsNullOrEmpty(request.error))
            {
              data = request.downloadHandler.data;
              Texture2D texture2D = new Texture2D(2, 2, TextureFormat.ASTC_6x6, false);
              texture2D.LoadImage(data, false);
              // The sprite covers the whole texture, with its pivot at the bottom-left corner.
              obj = Sprite.Create(texture2D, new Rect(Vector2.zero, new Vector2(texture2D.width, texture2D.height)), Vector2.zero);
              break;
            }
            break;
          case "AudioClip":
            request = UnityWebRequestMultimedia.GetAudioClip(url, AudioType.UNKNOWN);
            yield return request.SendWebRequest();
            if (string.IsNullOrEmpty(request.error))
            {
              data = request.downloadHandler.data;
              obj = DownloadHandlerAudioClip.GetContent(request);
              break;
            }
            break;
        }
      }
      if (request != null)
        request.Dispose();
      // Called once on every path; on error both arguments are null, so callers get null.
      loadEnd(data, obj);
    }

    public void Clear()
    {
      // Stops the coroutines on the shared CoroutineMgr and drops pending entries and pooled
      // holders.
      MonoSingleton<CoroutineMgr>.Instance.StopAllCoroutines();
      this.loadingDic.Clear();
      this.pool.Clear();
    }

    /// <summary>
    /// The type parameter named Object is filled with UnityEngine.Object.
    /// </summary>
    private class MObject<Object>
    {
      public Action<Object> callBack;
    }
  }
}
