/*
 * Queues tag-based resource downloads so that only the task at the head of the list runs, and
 * pauses every other queued task each frame. Callers push a tag to the back (background) or the
 * front (front), and pausing or resuming by hand moves it the same way. LateUpdate calls
 * StartFirstTask every frame until the list empties, then destroys the singleton. A coroutine
 * creates each tag's downloader on first start and removes the task when it ends. Successful tags
 * are cached in a static dictionary so later checks skip creating a downloader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using YooAsset;

namespace DDZ
{
    /// <summary>
    /// Singleton that drives the queue from LateUpdate, so it must stay alive while tasks exist and
    /// removes itself once the list is empty.
    /// </summary>
    public class ResTagDownloadMgr : MonoSingleton<ResTagDownloadMgr>
    {
        /// <summary>
        /// StartFirstTask, CheckHasDownloaded and the After* methods send these two tags down their
        /// own branches instead of the generic downloader path.
        /// </summary>
        private const string FishTag = "Fish";
        private const string MJTag = "FHmj";
        
        /// <summary>
        /// Static, so it survives DestroySelfMonno. Only true is ever stored, and lookups test key
        /// presence alone.
        /// </summary>
        private static Dictionary<string ,bool> loadedTagStatus = new Dictionary<string, bool>();
        /// <summary>
        /// Order is priority: index 0 is resumed or started each frame and every later entry is
        /// paused. Each tag appears at most once because both push methods remove an existing entry
        /// before adding it again.
        /// </summary>
        private List<TagDownloadTask> tasks = new List<TagDownloadTask>();

        //添加下载任务,非立即下载,适用于下载非交互的资源
        public void PushBackgroundTask(string tagName)
        {
            // A tag already queued keeps its task object, so its downloader, progress and
            // manual-pause flag carry over. It is only switched to background mode and moved to
            // the end, for example [A,B,C] with A pushed gives [B,C,A].
            TagDownloadTask task = GetByTagName(tagName);
            if (task != null)
            {
                task.ChangeTaskMode(false);
                tasks.Remove(task);
            }
            else
            {
                task = new TagDownloadTask(tagName, false);
            }
            tasks.Add(task);
        }
        
        //添加下载任务,立即下载,适用于需要交互的资源
        public void PushFrontTask(string tagName)
        {
            // Clears any manual pause and moves the task to index 0, for example [A,B,C] with C
            // pushed gives [C,A,B], so the next LateUpdate resumes C and pauses A and B.
            TagDownloadTask task = GetByTagName(tagName);
            if (task != null)
            {
                task.ChangeTaskMode(true);
                task.ManualResume();
                tasks.Remove(task);
            }
            else
            {
                task = new TagDownloadTask(tagName, true);
            }
            tasks.Insert(0, task);
        }
        
        public void PushBackgroundFishTask()
        {
            PushBackgroundTask(FishTag);
        }
        public void PushFrontFishTask()
        {
            PushFrontTask(FishTag);
        }
        public void PushBackgroundMJTask()
        {
            PushBackgroundTask(MJTag);
        }
        public void PushFrontMJTask()
        {
            PushFrontTask(MJTag);
        }
        public void PauseDownloadManual(string tagName)
        {
            // The manual flag keeps AutoResume from restarting this task even if it later reaches
            // the head again. Moving it to the back lets the next task take over. An unqueued tag
            // is ignored.
            TagDownloadTask task = GetByTagName(tagName);
            if (task != null)
            {
                task.ManualPause();
                PushBackgroundTask(tagName);
            }
        }
        public void ResumeDownloadManual(string tagName)
        {
            TagDownloadTask task = GetByTagName(tagName);
            if (task != null)
            {
                // PushFrontTask calls ManualResume again, which is harmless because it only
                // resumes and clears the flag.
                task.ManualResume();
                PushFrontTask(tagName);
            }
        }

        public static bool CheckHasDownloaded(string tagName)
        {
            // These two tags are never reported as downloaded here, so the ResourceMgr wrappers
            // always queue or show a window for them.
            if (tagName == FishTag || tagName == MJTag)
            {
                return false;
            }
            if(loadedTagStatus.ContainsKey(tagName))
            {
                return true;
            }

            // A missing package is treated as "downloaded" so that callers do not queue a task
            // that StartTask could not run anyway.
            ResourcePackage package = ResourceMgr.Instance.GetCurrentPackage();
            if (package == null)
            {
                QDebug.LogError("错误：1未获得Package DDZBSBMainPackage");
                return true;
            }
            // The downloader is created only to count the files still missing and is never
            // started. The arguments are YooAsset's concurrency, retry and timeout settings. A
            // non-zero count is not cached, so the check runs again on the next call.
            var downloader = package.CreateResourceDownloader(tagName, 20, 3, 60);
            if (downloader.TotalDownloadCount <= 0)
            {
                loadedTagStatus[tagName] = true;
                return true;
            }
            return false;
        }

        public long GetLeftDownloadSizeByTagName(string tagName)
        {
            // Returns 0 both for unqueued tags and for queued tasks whose downloader has not been
            // created yet.
            TagDownloadTask task = GetByTagName(tagName);
            if (task != null)
            {
                return task.GetLeftSize();
            }
            return 0L;
        }
        public float GetProgressByTagName(string tagName)
        {
            TagDownloadTask task = GetByTagName(tagName);
            if (task != null)
            {
                return task.GetProgress();
            }
            return 0f;
        }
        
        private TagDownloadTask GetByTagName(string tagName)
        {
            for (int i = 0; i < tasks.Count; i++)
            {
                if (tasks[i].ResTag == tagName)
                {
                    return tasks[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Once the last task is removed, whether by success or failure in StartTask, the next
        /// frame destroys the manager.
        /// </summary>
        void LateUpdate()
        {
            if (tasks.Count <= 0)
            {
                DestroySelfMonno();
                return;
            }
            
            StartFirstTask();
        }
        
        /// <summary>
        /// Runs every frame, so each branch must be idempotent: starting happens once because
        /// SetDownLoader runs before the coroutine's first yield, which makes HasStarted true by
        /// the next frame.
        /// </summary>
        private void StartFirstTask()
        {
            if (tasks.Count > 0)
            {
                //处理第一个(恢复暂停状态 或 启动下载)
                if (tasks[0].ResTag == FishTag)
                {
                    if (!CheckFishDownloadFinished())
                    {
                        ResumeFishDownloadAuto();
                    }
                }
                else if (tasks[0].ResTag == MJTag)
                {
                    if (!CheckMJDownloadFinished())
                    {
                        ResumeMJDownloadAuto();
                    }
                }
                else
                {
                    // AutoResume does nothing while the task is manually paused, so a head task
                    // paused by the user stays paused.
                    if (tasks[0].HasStarted())
                    {
                        tasks[0].AutoResume();
                    }
                    else
                    {
                        // An unstarted background task waits until the device reports a local-area
                        // (Wi-Fi or cable) connection. Front tasks start on any network. If the
                        // package is missing, StartTask exits before SetDownLoader and the start
                        // is tried again next frame.
                        if (!tasks[0].IsFront && Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
                        {
                            return;
                        }
                        StartCoroutine(StartTask(tasks[0]));
                    }
                }
                //处理其他(暂停下载)
                for (int i = 1; i < tasks.Count; i++)
                {
                    if (tasks[i].ResTag == FishTag)
                    {
                        PauseFishDownloadAuto();
                    }
                    else if (tasks[i].ResTag == MJTag)
                    {
                        PauseMJDownloadAuto();
                    }
                    else
                    {
                        tasks[i].AutoPause();
                    }
                }
            }
        }
        
        private void ResumeFishDownloadAuto()
        {
        }
        
        private void PauseFishDownloadAuto()
        {
        }

        public void AfterResumeFishDownloadManual()
        {
            // Clears the manual pause before moving the tag to the front. If no task exists yet,
            // PushFrontFishTask creates one.
            TagDownloadTask task = GetByTagName(FishTag);
            if (task != null)
            {
                task.ManualResume();
            }
            PushFrontFishTask();
        }

        public void AfterPauseFishDownloadManual()
        {
            // Sets the manual pause and sends the tag to the back. A new background task is
            // created if none exists.
            TagDownloadTask task = GetByTagName(FishTag);
            if (task != null)
            {
                task.ManualPause();
            }
            PushBackgroundFishTask();
        }

        private bool CheckFishDownloadFinished()
        {
            return true;
        }
        
        private void ResumeMJDownloadAuto()
        {
        }
        
        private void PauseMJDownloadAuto()
        {
        }
        
        public void AfterResumeMJDownloadManual()
        {
            TagDownloadTask task = GetByTagName(MJTag);
            if (task != null)
            {
                task.ManualResume();
            }
            PushFrontMJTask();
        }

        public void AfterPauseMJDownloadManual()
        {
            TagDownloadTask task = GetByTagName(MJTag);
            if (task != null)
            {
                task.ManualPause();
            }
            PushBackgroundMJTask();
        }

        private bool CheckMJDownloadFinished()
        {
            return true;
        }

        public void PauseAll()
        {
        }
        
        public void ResumeAll()
        {
        }
        
        /// <summary>
        /// Runs once per task. The outcome is applied when the yielded downloader finishes.
        /// </summary>
        IEnumerator StartTask(TagDownloadTask task)
        {
            ResourcePackage package = ResourceMgr.Instance.GetCurrentPackage();
            if (package == null)
            {
                QDebug.LogError("错误：2未获得Package DDZBSBMainPackage");
                yield break;
            }
             
            // The tag is read from the current head. The task was the head when this coroutine was
            // started, and the downloader is attached to it synchronously.
            var downloader = package.CreateResourceDownloader(tasks[0].ResTag, 20, 3, 60);
            task.SetDownLoader(downloader);
            downloader.BeginDownload();
            yield return downloader;
            
            // 检测下载结果
            if (downloader.Status != EOperationStatus.Succeed)
            {
                // A failed task is removed without being requeued. Its tag is not cached, so a
                // later CheckHasDownloaded or push starts it again.
                QDebug.LogError("下载" + task.ResTag + "失败:" + downloader.Error);
                tasks.Remove(task);
            }
            else
            {
                tasks.Remove(task);
                // Caching here lets CheckHasDownloaded answer true without creating a downloader.
                loadedTagStatus[task.ResTag] = true;
            }
        }


        /// <summary>
        /// LateUpdate calls this once the list is empty. Afterwards tasks is null until a new
        /// instance is created.
        /// </summary>
        public void DestroySelfMonno()
        {
            tasks.Clear();
            tasks = null;
            DestroySelf();
        }
        
        /// <summary>
        /// Wraps one tag's downloader with two pause sources: automatic, which comes from queue
        /// position, and manual, which the user controls. Only the manual flag blocks AutoResume.
        /// </summary>
        private class TagDownloadTask
        {
            private string tag;
            private bool isFront;
            private ResourceDownloaderOperation downLoader;
            private bool manualPausing;
            
            public string ResTag => tag;
            public bool IsFront => isFront;
            public bool IsManualPausing => manualPausing;
         
            public TagDownloadTask(string tg, bool frontDownloadMode)
            {
                tag = tg;
                isFront = frontDownloadMode;
            }
            
            public void ChangeTaskMode(bool frontDownloadMode)
            {
                isFront = frontDownloadMode;
            }

            public void SetDownLoader(ResourceDownloaderOperation loader)
            {
                downLoader = loader;
                if (downLoader != null)
                {
                    // Progress and completion callbacks are routed to this task, so UI events
                    // carry its front mode and tag.
                    downLoader.OnDownloadProgressCallback = OnDownloadProgress;
                    downLoader.OnDownloadOverCallback = OnDownloadOver;
                }
            }

            public bool HasStarted()
            {
                return downLoader != null;
            }

            public void AutoPause()
            {
                if (downLoader != null)
                {
                    downLoader.PauseDownload();
                }
            }
            
            public void AutoResume()
            {
                if (downLoader != null && !manualPausing)
                {
                    downLoader.ResumeDownload();
                }
            }   
            
            public void ManualPause()
            {
                if (downLoader != null)
                {
                    downLoader.PauseDownload();
                }
                // The flag is set even without a downloader, so a task paused before it starts
                // will not be auto-resumed after it starts.
                manualPausing = true;
            }
            
            public void ManualResume()
            {
                if (downLoader != null)
                {
                    downLoader.ResumeDownload();
                }
                manualPausing = false;
            }

            public long GetLeftSize()
            {
                if (downLoader != null)
                {
                    // Remaining bytes, for example 100 MB total with 25 MB done gives 75 MB. It is
                    // 0 before the downloader exists.
                    return downLoader.TotalDownloadBytes - downLoader.CurrentDownloadBytes;
                }
                return 0L;
            }
            public float GetProgress()
            {
                if (downLoader != null)
                {
                    // Fraction done in 0..1, for example 25 MB of 100 MB gives 0.25.
                    return downLoader.CurrentDownloadBytes / (float)downLoader.TotalDownloadBytes;
                }
                return 0f;
            }
            
            //下载进度回调
            private void OnDownloadProgress(int totalDownloadCount, int currentDownloadCount, long totalDownloadBytes, long currentDownloadBytes)
            {
                // Only front-mode tasks report progress, so background downloads stay silent in
                // the UI.
                if (isFront)
                {
                    float p1 = currentDownloadBytes / (float)totalDownloadBytes;
                    long p2 = totalDownloadBytes - currentDownloadBytes;
                    // Remaining bytes are clamped to at least 1 MiB before integer division. 300
                    // KiB left shows "1", and 5.5 MiB left shows "5".
                    p2 = p2 > 1024 * 1024 ? p2 : 1024 * 1024;
                    long MB = p2 / (1024 * 1024);
                    EventCenter.Instance.SendEvent(UIEventType.UI_DDZ_TAGRDOWNLOAD_PROSS, p1);
                    EventCenter.Instance.SendEvent(UIEventType.UI_DDZ_TAGRDOWNLOAD_PROSSEX, MB.ToString());
                }
            }
            //下载结果回调
            private void OnDownloadOver(bool isSucceed)
            {
                // Sent on both success and failure and in either mode, with progress forced to 1
                // and the tag as payload for finish listeners.
                EventCenter.Instance.SendEvent(UIEventType.UI_DDZ_TAGRDOWNLOAD_PROSS, 1);
                EventCenter.Instance.SendEvent(UIEventType.UI_DDZ_TAGDOWNLOAD_FINISH, this.tag);
            }  
        }
    }
}
