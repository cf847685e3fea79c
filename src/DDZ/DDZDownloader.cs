/*
 * Downloads a zip archive over HTTP on a background thread, resuming from a partial file when one
 * exists, and then extracts it into a target folder. Sync builds a persistent GameObject that
 * carries a DDZDownZip component, stores it in the static instance and starts the worker thread at
 * SyncCoroutine. The worker streams bytes into "<name>.temp" under DDZUtil.DownTempPath, renames
 * that file to "<name>" once it is complete, unzips it into the save path and deletes it. The
 * worker reports back through progress, retry and finish fields, which Update polls on the main
 * thread to raise the callbacks and then call Stop. Failed attempts retry through OnFailed after a
 * one-second pause.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DDZ
{
    public class DDZDownloader
    {
        /// <summary>
        /// Pairs the archive URL with the folder the archive is extracted into; the URL's last path
        /// segment also names the temporary files.
        /// </summary>
        public class DDZDownloadUnit {
            public string downUrl;
            public string savePath;
            public DDZDownloadUnit(string url, string path) {
                this.downUrl = url;
                this.savePath = path;
            }
        }

        
        /// <summary>
        /// cs代码下载类 开启一个线程下载、解压缩
        /// </summary>
        public class DDZDownZip : MonoBehaviour
        {

            /// <summary>
            /// Shared by every attempt and reset to 3 only when SyncCoroutine is entered without
            /// needSleep; OnFailed tests it before decrementing, so the values 3, 2 and 1 allow a
            /// retry and a fourth failure in a row ends the download, for at most four attempts.
            /// </summary>
            private static int MaxTryTime = 3;
            const int oneReadLen = 16384;
            /// <summary>
            /// Raised at the start of each download attempt and lowered by reset; OnDestroy closes
            /// handleDone only when this is zero, and Stop forces it back to zero.
            /// </summary>
            private static int serverCount = 0;
            const int ReadWriteTimeOut = 2 * 1000;//超时等待时间  
            const int TimeOutWait = 5 * 1000;//超时等待时间  
            /// <summary>
            /// Gate checked before every chunk is written: SyncCoroutine sets it so the loop runs,
            /// and Stop and OnDestroy reset it so a worker still in the loop blocks at WaitOne
            /// instead of writing. Being static, it is shared by every component.
            /// </summary>
            private static ManualResetEvent handleDone = new ManualResetEvent(true);
            /// <summary>
            /// Only one download is tracked at a time: each Sync overwrites this reference, and
            /// Stop and GetSurplusCount act on whatever it points to.
            /// </summary>
            private static DDZDownZip instance = null;
            private string fileUrl;
            private string filePath;
            /// <summary>
            /// Path of the complete but not yet extracted archive; the partial download lives at
            /// this path plus ".temp".
            /// </summary>
            private string tempPath = "";
            private string fileName;
            private System.Action<string, float> OnProgress;
            private System.Action<long> OnProgressEx;
            private System.Action<string ,bool> OnFinish;
            private System.Action<int> OnRetry;
            private Thread m_thread;
            public float m_progress = 0.0f;
            public long m_curSize = 0;
            /// <summary>
            /// Written by the worker and read by Update; it stays -1 until a response arrives,
            /// which keeps Update from reporting progress before the size is known.
            /// </summary>
            public long m_totalSize = -1;
            
            public bool m_isStart = false;
            /// <summary>
            /// 0 while running, 1 after a successful extraction, 2 after a final failure; Update
            /// turns 1 or 2 into a single OnFinish call and then stops the download.
            /// </summary>
            public int m_isOver = 0;
            /// <summary>
            /// The worker raises m_CurRetry and Update compares it with m_LastRetry, so OnRetry
            /// fires once per change and carries the retry count.
            /// </summary>
            public int m_LastRetry = 0;
            public int m_CurRetry =0 ;
            [NonSerialized]
            public FileStream fs = null;
            private HttpWebRequest request = null;
            private WebResponse respone = null;
            Stream ns = null;
            /// <summary>
            /// Set by Stop and OnDestroy so the read loop exits and any exception from the closed
            /// streams does not start a retry.
            /// </summary>
            bool isDestroy = false;

            /// <summary>
            /// Takes the file name from the last URL segment. For example, a URL ending in
            /// "/pkg/code.zip" gives fileName "code.zip", the archive path DownTempPath/code.zip
            /// and the partial download DownTempPath/code.zip.temp.
            /// </summary>
            public static void Sync(DDZDownloadUnit downUnit, System.Action<string, float> OnProgress = null, System.Action<string , bool> OnFinish = null, System.Action<int> OnRetry = null, System.Action<long> OnProgressEx = null)
            {
                GameObject obj = new GameObject("DDZDownZip");
                instance = obj.AddComponent<DDZDownZip>();
                DontDestroyOnLoad(obj);
                var names = downUnit.downUrl.Split('/');
                instance.fileName = names[names.Length - 1];
                instance.fileUrl = downUnit.downUrl;
                instance.filePath = downUnit.savePath;
                instance.tempPath = DDZUtil.DownTempPath + "/" + instance.fileName;
                instance.OnProgress = OnProgress;
                instance.OnProgressEx = OnProgressEx;
                instance.OnFinish = OnFinish;
                instance.OnRetry = OnRetry;
                // The lambda captures this local rather than the static field, so the thread keeps
                // working on this component even if a later Sync replaces instance.
                DDZDownZip unit = instance;
                instance.m_thread = new Thread(() => { unit.SyncCoroutine(false); });
                long timestamp = DDZUtil.ConvertDateTimeToLong(DateTime.Now);
                Debug.Log("下载线程开始-----------------= " + timestamp.ToString());
                instance.m_thread.Start();
                // A background thread does not keep the process alive at exit.
                instance.m_thread.IsBackground = true;
            }
            /// <summary>
            /// 获取某个我们需要还剩余大小
            /// </summary>
            /// <param name="downUnit"></param>
            /// <param name="progress"></param>
            /// <returns></returns>
            public static long GetSurplusCount(DDZDownloadUnit downUnit, out float progress)
            {
                // When the same URL is downloading now with an open file, the worker's own
                // counters are returned.
                if (instance != null && instance.fileUrl != null && downUnit.downUrl.Equals(instance.fileUrl ,StringComparison.Ordinal) && instance.fs != null)
                {
                    progress = instance.m_progress;
                    return instance.m_totalSize - instance.m_curSize;
                }
                var names = downUnit.downUrl.Split('/');
                var fileName = names[names.Length - 1];
                //临时路径
                string tempPath = DDZUtil.DownTempPath + "/" + fileName + ".temp";

                long curSize = 0;
                long totalSize = 0;
                // An archive that is fully downloaded but not yet extracted is reported as 0.99
                // progress with a fixed 1024 * 1024 bytes remaining.
                if (File.Exists(DDZUtil.DownTempPath + "/" + fileName))
                {
                    progress = 0.99f;
                    return 1024 * 1024;
                }
                if (File.Exists(tempPath))
                {
                    // The size of a partial download is the number of bytes already on disk.
                    FileStream fileStream = File.OpenRead(tempPath);
                    curSize = fileStream.Length;
                    fileStream.Flush();
                    fileStream.Close();
                    fileStream.Dispose();
                }
                
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(downUnit.downUrl);
                // HEAD reads the full size without transferring the body.
                req.Method = "HEAD";
                HttpWebResponse resp;
                try
                {
                    resp = (HttpWebResponse)req.GetResponse();
                }
                catch (WebException)
                {
                    // totalSize is still 0 here, so the result is 0 minus the bytes on disk.
                    progress = 0.0f;
                    return totalSize - curSize;
                }
                if (resp.StatusCode == HttpStatusCode.OK)
                {
                    totalSize = resp.ContentLength;
                    req.Abort();
                    resp.Close();
                    resp.Dispose();
                    // Example: 4096 bytes on disk and a ContentLength of 10240 give progress 0.4
                    // and 6144 bytes remaining; the 0.99 cap leaves 1.0 for a finished extraction.
                    var _progress = curSize / (float)totalSize;
                    progress = Mathf.Min(_progress, 0.99f);
                    return (totalSize - curSize);
                }
                else
                {
                    progress = 0.0f;
                    return totalSize - curSize;
                }
                
            }
            
            //主线程回调，在主线程上帮助进度更新
            void Update()
            {
                // Progress callbacks fire every frame while the download runs and its size is
                // known.
                if (m_isStart && m_totalSize > 0)
                {
                    OnProgress?.Invoke(fileName, m_progress);
                    OnProgressEx?.Invoke(m_totalSize - m_curSize);
                }
                if (m_isOver == 1)
                {
                    OnFinish?.Invoke(fileName, true);
                    // DestroyObje calls the static Stop, which sets m_isOver back to 0 and
                    // destroys the component, so the finish callback fires once.
                    DestroyObje();
                }
                else if (m_isOver == 2)
                {
                    OnFinish?.Invoke(fileName, false);
                    DestroyObje();
                }

                if (m_CurRetry != m_LastRetry)
                {
                    m_LastRetry = m_CurRetry;
                    OnRetry?.Invoke(m_CurRetry);
                }
            }
            /// <summary>
            /// These three run on the worker thread and only set fields; Update raises the matching
            /// callbacks later on the main thread.
            /// </summary>
            public void _OnProgress(float progress)
            {
                m_progress = progress;
            }

            public void _OnFinish(bool isSuccess)
            {
                m_isStart = false;
                if (isSuccess)
                {
                    m_isOver = 1;
                }
                else {
                    m_isOver = 2;
                }
            }

            public void _OnRetry()
            {
                m_CurRetry++;
            }

            /// <summary>
            /// 下载并解压文件
            /// </summary>
            /// <returns></returns>
            private void SyncCoroutine(bool needSleep = false)
            {
                if (!needSleep)
                    MaxTryTime = 3;
                m_isStart = true;
                // A finished archive left from an earlier run is extracted without downloading
                // anything.
                if (File.Exists(tempPath))
                {
                    _OnProgress(0.99f);
                    UnZipFile();
                }
                else
                {
                    Debug.LogFormat("SYNC START: {0}", this.fileUrl);

                    long dRange = 0;
                    string _savePath = tempPath + ".temp";

                    handleDone.Set();
                    serverCount++;
                    if (File.Exists(_savePath))
                    {
                        fs = File.OpenWrite(_savePath);
                        dRange = fs.Length;
                        // OpenWrite starts at position 0, so seeking dRange from the current
                        // position moves to the end and new bytes append to the partial file.
                        fs.Seek(dRange, SeekOrigin.Current);
                    }
                    else
                    {
                        var fileDir = Path.GetDirectoryName(_savePath);
                        if (!Directory.Exists(fileDir))
                        {
                            Directory.CreateDirectory(fileDir);
                        }
                        fs = new FileStream(_savePath, FileMode.Create);
                    }
                    if (needSleep)
                        Thread.Sleep(1000);
                    try
                    {
                        request = WebRequest.Create(fileUrl) as HttpWebRequest;
                        request.ReadWriteTimeout = ReadWriteTimeOut;
                        request.Timeout = TimeOutWait;
                        // Asks the server only for the bytes from dRange onward.
                        if (dRange > 0)
                            request.AddRange((int)dRange);

                        respone = request.GetResponse();
                        ns = respone.GetResponseStream();
                        // A server that answers a range request with anything but 206 sends the
                        // whole file, so the partial file is emptied and counting restarts from
                        // zero.
                        if (dRange > 0 && ((HttpWebResponse)respone).StatusCode != HttpStatusCode.PartialContent)
                        {
                            fs.SetLength(0);
                            fs.Seek(0, SeekOrigin.Begin);
                            dRange = 0;
                        }

                        // ContentLength covers only the bytes being sent, so the bytes already on
                        // disk are added back: 4000 on disk plus a 206 with ContentLength 6000
                        // gives a total of 10000.
                        m_totalSize = respone.ContentLength + dRange;
                        var total = m_totalSize;
                        m_curSize = dRange;
                        long hasRead = dRange;
                        // Nothing is left to receive, so the partial file is closed by reset,
                        // renamed to the archive name and extracted.
                        if (dRange == total)
                        {
                            reset();
                            if (File.Exists(tempPath))
                            {
                                File.Delete(tempPath);
                            }
                            File.Move(_savePath, tempPath);
                            UnZipFile();
                        }
                        else
                        {
                            byte[] buffer = new byte[oneReadLen];
                            // The first chunk is read before the loop and each later chunk at the
                            // end of the loop, so the body always has a buffer to write.
                            int readlen = ns.Read(buffer, 0, oneReadLen);
                            while (hasRead < total && fs != null && !isDestroy)
                            {
                                // Blocks while Stop or OnDestroy holds the gate reset.
                                handleDone.WaitOne();
                                // A read of zero bytes before the total means the connection ended
                                // early; the exception goes to the catch and so to a retry.
                                if (readlen <= 0)
                                    throw new IOException("Connection closed before the full content was received.");
                                fs.Write(buffer, 0, readlen);
                                hasRead += readlen;
                                m_curSize = hasRead;
                                // On the last chunk the file is closed, replaces any older archive
                                // at tempPath and is extracted on this same thread.
                                if (hasRead == total)
                                {
                                    reset();
                                    if (File.Exists(tempPath))
                                    {
                                        File.Delete(tempPath);
                                    }
                                    File.Move(_savePath, tempPath);
                                    UnZipFile();
                                    break;
                                }
                                // Example: 5000 of 10000 bytes gives 0.5, and the 0.99 cap leaves
                                // 1.0 for unZip after extraction.
                                var _progress = hasRead / (float)total;
                                _progress = Mathf.Min(_progress, 0.99f);
                                _OnProgress(_progress);

                                readlen = ns.Read(buffer, 0, oneReadLen);
                            }
                        }

                        
                    }
                    catch (Exception)
                    {
                        // After Stop or OnDestroy, exceptions from the torn-down streams are
                        // ignored rather than retried.
                        if (!isDestroy)
                        {
                            OnFailed();
                        }
                    }
                }
            }
            void DestroyObje()
            {
                Stop();
            }
            /// <summary>
            /// Releases the file, response stream, response and request of the current attempt and
            /// lowers serverCount; it runs before each retry and before a finished file is renamed.
            /// </summary>
            private void reset() {
                serverCount--;
                if (fs != null)
                {
                    fs.Flush();
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
                if (ns != null)
                {
                    ns.Close();
                }
                if (respone != null)
                    respone.Close();
                if (request != null)
                    request.Abort();
            }
            /// <summary>
            /// Main-thread teardown of the current instance: it closes the gate, aborts the worker,
            /// releases every stream and clears the progress state. Destroy takes effect at the end
            /// of the frame, so the callbacks can still be cleared afterwards, and OnDestroy then
            /// finds the resources already null.
            /// </summary>
            public static void Stop()
            {   
                if(instance != null)
                {
                    handleDone.Reset();
                    instance.isDestroy = true;
                    if(instance.m_thread != null)
                    {
                        instance.m_thread.Abort();
                        instance.m_thread = null;
                    }
                    if (instance.fs != null)
                    {
                        instance.fs.Flush();
                        instance.fs.Close();
                        instance.fs.Dispose();
                        instance.fs = null;
                    }
                    if (instance.ns != null)
                    {
                        instance.ns.Close();
                        instance.ns.Dispose();
                        instance.ns = null;
                    }
                    if (instance.respone != null)
                    {
                        instance.respone.Close();
                        instance.respone.Dispose();
                        instance.respone = null;
                    }
                    if (instance.request != null)
                    {
                        instance.request.Abort();
                        instance.request = null;
                    }
                    instance.m_progress = 0.0f;
                    instance.m_curSize = 0;
                    instance.m_totalSize = -1;
                    instance.m_isStart = false;
                    instance.m_isOver = 0;
                    instance.m_LastRetry = 0;
                    instance.m_CurRetry = 0;
                    serverCount = 0;
                    Destroy(instance.gameObject);
                    Destroy(instance);
                    instance.OnProgress = null;
                    instance.OnProgressEx = null;
                    instance.OnRetry = null;
                    instance.OnFinish = null;
                    instance = null;
                }
                
            }
            
            /// <summary>
            /// Also runs when the object is destroyed without Stop, such as at application quit, so
            /// it repeats the release steps and only logs any error.
            /// </summary>
            private void OnDestroy()
            {
                // The shared gate is closed only when no attempt is counted as active.
                if(serverCount == 0)
                    handleDone.Reset();
                isDestroy = true;
                try
                {
                    if (m_thread != null)
                    {
                        m_thread.Abort();
                        m_thread = null;
                    }
                    if (fs != null)
                    {
                        fs.Flush();
                        fs.Close();
                        fs.Dispose();
                        fs = null;
                    }
                    if (ns != null)
                    {
                        ns.Close();
                        ns.Dispose();
                        ns = null;
                    }
                    if (respone != null)
                    {
                        respone.Close();
                        respone.Dispose();
                        respone = null;
                    }
                    if (request != null)
                    {
                        request.Abort();
                        request = null;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogWarning("catche exception:" + e.Message);
                }
            }
            /// <summary>
            /// Called from the catch in SyncCoroutine on the worker thread. A retry releases the
            /// failed attempt, raises the retry counter and re-enters SyncCoroutine, which reopens
            /// the partial file and resumes from its length.
            /// </summary>
            private void OnFailed()
            {
                if (MaxTryTime-- > 0)
                {
                    Debug.Log("下载出错：--------------------------------------------" + MaxTryTime.ToString());
                    this._OnRetry();
                    reset();
                    SyncCoroutine(true);
                }
                else
                {
                    Debug.Log("下载出错：--------------------------------------------");
                    // With no retries left, progress goes to 1.0 and the failure flag makes Update
                    // raise OnFinish with false.
                    _OnProgress(1.0f);
                    _OnFinish(false);
                }

            }

            private void UnZipFile() {
                long timestamp = DDZUtil.ConvertDateTimeToLong(DateTime.Now);
                Debug.Log("解压开始-----------------= " + timestamp.ToString());
                this.unZip(tempPath, filePath);
                Debug.Log("UnZipFile 成功-----2------------= " + (DDZUtil.ConvertDateTimeToLong(DateTime.Now) - timestamp).ToString());
            }
            private float _preDelaTime = 0.0f;

            /// <summary>
            /// Extracts every entry of saveFile under targetPath, then deletes the archive at
            /// tempPath and reports success. Any exception, including a rejected entry, reports
            /// failure and leaves the archive in place, and entries already extracted stay on disk.
            /// </summary>
            public void unZip(string saveFile, string targetPath)
            {
                QDebug.Log("Unzip to target!");
                try
                {
                    // Normalizes the target and appends a separator so the prefix test below
                    // cannot match a sibling folder; without it, a base "C:\data" would accept
                    // "C:\data2\x".
                    string baseDir = Path.GetFullPath(targetPath);
                    if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseDir.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                    {
                        baseDir += Path.DirectorySeparatorChar;
                    }
                    using (ZipArchive archive = ZipFile.Open(saveFile, ZipArchiveMode.Read))
                    {
                        // 遍历ZIP文件中的所有文件和文件夹
                        foreach (ZipArchiveEntry entry in archive.Entries)
                        {
                            string destination = Path.Combine(targetPath, entry.FullName);
                            string fullDestination = Path.GetFullPath(Path.Combine(baseDir, entry.FullName));
                            // An entry whose resolved path leaves the target folder, for example
                            // through "../", stops the whole extraction.
                            if (!fullDestination.StartsWith(baseDir, StringComparison.Ordinal))
                            {
                                throw new IOException("Zip entry is outside the target directory: " + entry.FullName);
                            }
                            ExtractToFile(entry, destination, false);
                        }
                    }
                    if (File.Exists(tempPath))
                    {
                        File.Delete(tempPath);
                    }
                    _OnProgress(1.0f);
                    _OnFinish(true);
                }
                catch(Exception e)
                {
                    Debug.Log(string.Format("Exception: {0}", e));
                    _OnFinish(false);
                }
            }

            /// <summary>
            /// Entries whose names end in a slash are folders and produce no file; missing parent
            /// folders are created, and FileMode.Create replaces any existing file.
            /// </summary>
            public void ExtractToFile(ZipArchiveEntry source, string destinationFileName, bool overwrite)
            {
                if (source == null)
                {
                    throw new ArgumentNullException("source");
                }
                if (destinationFileName == null)
                {
                    throw new ArgumentNullException("destinationFileName");
                }
                if (destinationFileName.EndsWith("/") || destinationFileName.EndsWith("\\"))
                {
                    return;
                }
                var dir = Path.GetDirectoryName(destinationFileName);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                using (Stream destination = new FileStream(destinationFileName, FileMode.Create))
                {
                    using (Stream stream2 = source.Open())
                    {
                        stream2.CopyTo(destination);
                    }
                }
            }
        }


    }
}
