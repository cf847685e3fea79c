/*
 * Rebuilds a set of files from reference files already on disk plus byte ranges of a tar file,
 * using a native merge routine. CheckReference reads a JSON manifest, resolves which references
 * exist, and queues one MergeTask per output whose inputs are all present. MergeAsync is a Unity
 * coroutine: it starts one worker per processor to drain that shared queue, and polls once per
 * frame to report progress. Static state (running and cancellationTokenSource) allows only one
 * merge at a time and lets MergeCancel stop the current run.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System.Threading;
using System.Threading.Tasks;

namespace Fish
{
    /// <summary>
    /// native c so接口类
    /// </summary>
    public class LibC 
    {
        /// <summary>
        /// Native entry point in the fishc library. oldfiles is the comma-joined list of reference
        /// entries, tarpos and tarsize are the offset and length computed in CheckReference, and
        /// the int result is not read here.
        /// </summary>
        [DllImport("fishc", EntryPoint = "merge")]
        private static extern int merge(string olddir, string oldfiles, string tarfile, long tarpos, long tarsize, string newfile);
        private static CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Shared across callers: a second MergeAsync started while one runs ends at once, without
        /// merging or reporting progress.
        /// </summary>
        private static bool running = false;
        public static IEnumerator MergeAsync(string oldDir, string jsonFile, string tarFile, string newDir, Action<float> cbProgress)
        {
            if (running)
            {
                yield break;
            }

            running = true;
            var queue = CheckReference(oldDir, jsonFile, tarFile, newDir);
            if (queue == null || queue.Count == 0)
            {
                running = false;
                yield break;
            }

            if (!Directory.Exists(newDir))
            {
                Directory.CreateDirectory(newDir);
            }

            // Replaced on every run, so MergeCancel reaches only the most recent merge.
            cancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = cancellationTokenSource.Token;
            List<Task> tasks = new List<Task>();
            // All workers drain the same queue, so output files are produced in no fixed order.
            for (int i = 0; i < Environment.ProcessorCount; i++)
            {
                Task task = Task.Run(() => ProcessQueue(oldDir, tarFile, queue, cancellationToken), cancellationToken);
                tasks.Add(task);
            }

            int taskDone = 0;
            int taskTotal = queue.Count;
            while (!tasks.TrueForAll(t => t.IsCompleted))
            {
                // Counts dequeued entries rather than finished ones; for example, 40 queued with
                // 10 left gives 0.75. The callback fires only when this value rises, and at most
                // once per frame.
                var done = taskTotal - queue.Count;
                if (done > taskDone)
                {
                    taskDone = done;
                    cbProgress?.Invoke((float)done / taskTotal);
                }

                yield return null;
            }

            running = false;
            // 1 is reported once every worker has completed, which includes runs stopped by
            // MergeCancel.
            cbProgress?.Invoke(1);
        }

        public static void MergeCancel()
        {
            if (cancellationTokenSource != null)
            {
                // Workers check the token before each dequeue, so a native merge already in
                // progress runs to completion.
                cancellationTokenSource.Cancel();
            }
        }

        private static void ProcessQueue(string oldDir, string tarFile, ConcurrentQueue<MergeTask> queue, CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested && queue.TryDequeue(out MergeTask task))
            {
                if (task != null && task.oldfiles != null && task.newfile != null)
                {
                    merge(oldDir, task.oldfiles, tarFile, task.tarpos, task.tarsize, task.newfile);
                }
            }
        }

        private static ConcurrentQueue<MergeTask> CheckReference(string oldDir, string jsonFile, string tarFile, string newDir)
        {
            if (!Directory.Exists(oldDir))
            {
                Debug.LogError("merge - old dir not exist");
                return null;
            }

            if (!File.Exists(jsonFile))
            {
                Debug.LogError("merge - json file not exist");
                return null;
            }

            if (!File.Exists(tarFile))
            {
                Debug.LogError("merge - tar file not exist");
                return null;
            }

            if (!Directory.Exists(newDir))
            {
                Debug.LogError("merge - new dir not exist");
                return null;
            }

            JArray data;
            try
            {
                // Expected layout: element 0 is an array of "name=..." reference strings, and each
                // later element is [newFile, size, refIndex...].
                data = JArray.Parse(File.ReadAllText(jsonFile));
            }
            catch (Exception ex)
            {
                Debug.LogError("merge - error: " + ex.Message);
                return null;
            }

            var refList = new List<string>();
            var refCheck = new List<bool>();
            var missing = new List<int>();
            var refs = (JArray)data[0];
            for (int i = 0; i < refs.Count; i++)
            {
                var refFile = (string)refs[i];
                // Only the text before '=' names the file on disk; the full entry, including the
                // part after '=', is what later gets passed to merge.
                var eqIndex = refFile.IndexOf('=');
                var file = refFile.Substring(0, eqIndex);
                var path = $"{oldDir}/{file}";
                refList.Add(file);
                var exist = IsInsideDir(oldDir, file) && File.Exists(path);
                refCheck.Add(exist);
                if (!exist)
                {
                    missing.Add(i);
                }
            }

            if (missing.Count > 0)
            {
                // Missing references are logged by index. Outputs that need them are skipped
                // below, rather than failing the whole run.
                Debug.LogWarningFormat("merge - missing ref files: {0}", string.Join(",", missing));
            }

            var queue = new ConcurrentQueue<MergeTask>();
            // Data offset in tarFile, summed from the tarsize of all earlier entries. For
            // example, sizes 100 and 250 give offsets 0 and 100.
            long tarpos = 0;
            var oldfiles = new List<string>();
            for (int i = 1; i < data.Count; i++)
            {
                var datai = (JArray)data[i];
                oldfiles.Clear();
                var allOldExist = true;
                var newfile = (string)datai[0];
                var tarsize = (long)datai[1];
                if (!IsInsideDir(newDir, newfile))
                {
                    Debug.LogWarningFormat("merge - invalid new file: {0}", newfile);
                    // The offset still advances past a skipped entry, so later entries keep their
                    // correct positions in the tar file.
                    tarpos += tarsize;
                    continue;
                }

                for (int j = 2; j < datai.Count; j++)
                {
                    var op = (int)datai[j];
                    if (op >= refList.Count || !refCheck[op])
                    {
                        allOldExist = false;
                        break;
                    }
                    oldfiles.Add((string)refs[op]);
                }

                // An entry with no reference indexes keeps allOldExist true and is queued with an
                // empty oldfiles string.
                if (allOldExist)
                {
                    MergeTask task = new MergeTask();
                    task.oldfiles = string.Join(",", oldfiles);
                    task.tarpos = tarpos;
                    task.tarsize = tarsize;
                    task.newfile = $"{newDir}/{newfile}";
                    queue.Enqueue(task);
                }

                tarpos += tarsize;
            }

            return queue;
        }

        private static bool IsInsideDir(string baseDir, string relative)
        {
            if (string.IsNullOrEmpty(relative) || System.IO.Path.IsPathRooted(relative))
            {
                return false;
            }

            // Trimming, then appending one separator, makes a sibling fail the prefix test. For
            // example, base /data/old with ../old2/a resolves to /data/old2/a, which does not
            // start with /data/old/ and is rejected.
            var root = System.IO.Path.GetFullPath(baseDir).TrimEnd('/', '\\') + System.IO.Path.DirectorySeparatorChar;
            var full = System.IO.Path.GetFullPath(System.IO.Path.Combine(root, relative));
            return full.StartsWith(root, StringComparison.Ordinal);
        }

        /// <summary>
        /// Inputs for a single native merge call; workers skip any task whose oldfiles or newfile
        /// is null.
        /// </summary>
        private class MergeTask
        {
            public string oldfiles;
            public long tarpos;
            public long tarsize;
            public string newfile;
        }
    }
}
