/*
 * Keeps the state of a resource update check (flags, file count, total byte size, progress) and
 * reports each stage as a small JSON event through NativeInterface. SendNeedUpdate announces the
 * update and asks the player through a message box. Confirming runs StartUpdate, which checks the
 * download size against free device space, and declining exits the plugin game. SendUpdateComplete
 * sends the completion event, calls StartGame and hides the exit button that StartUpdate showed.
 * Reset returns every flag and total to its default for a new check.
 */
using System;
using GamePlugin;
using UnityEngine;
using UnityEngine.UI;
using YooAsset;

namespace MotionFramework.Resource
{
    public class UpdateHelper : GamePlugin.PluginMonoSingleton<UpdateHelper>
    {
        [NonSerialized] public bool checkedUpdate = false;
        [NonSerialized] public bool needUpdate = false;
        [NonSerialized] public bool updateDone = false;

        [NonSerialized] public int totalFileCount = 0;
        [NonSerialized] public long totalFileSize = 0;
        [NonSerialized] public float progress=0f;
        

        /// <summary>
        /// 返回值为正表示没有足够的磁盘空间, 返回值为负表示一切正常, 不需要下载, 返回值为0表示可以进入下一步操作
        /// </summary>
        static long CheckMobileStorageSpaceEnough(long totalDownloadSize)
        {
            // 如果检查不到更新文件，则不用检测硬件空间
            if (totalDownloadSize == 0)
                return 0;

            long availableBytes = Fish.Framework4Unity.Instance.sdkInterface.GetDeviceAvailableSpace();
            // 如果获取不到空闲空间，则返回0
            if (availableBytes < 0)
                return 0;

            Fish.GameLogger.Info($"Mobile free space = {availableBytes} Download total bytes = {totalDownloadSize}");

            // A positive result is the shortfall in bytes: 300 MB to download with 200 MB free
            // returns 100 MB. A zero or negative result means the space is enough.
            return totalDownloadSize - availableBytes;
        }

        public void Reset()
        {
            checkedUpdate = false;
            needUpdate = false;
            updateDone = false;

            totalFileCount = 0;
            totalFileSize = 0;
            progress = 0;
        }
        public void StartUpdate()
        {
            // The exit button stays visible while downloading and is hidden again in
            // SendUpdateComplete.
            Manage.Instance.SetFishExitButton(true);
            long need = CheckMobileStorageSpaceEnough(totalFileSize);
            // Zero also covers an empty download and a device that cannot report its free space,
            // so both cases go ahead.
            if (need <= 0)
            {
                updateDone = false;
            }
            else
            {
                // Ceiling division, so any partial megabyte counts as a whole one: a shortfall of
                // 1 byte reports 1 and 1048577 bytes reports 2.
                long nMB = (need + 1024 * 1024 - 1) / (1024 * 1024);
                PluginMonoSingleton<NativeInterface>.Instance.SendJSEvent("{\"event\":\"StorageNotEnough\",\"need\":\"" + nMB.ToString() + "\"}");
            }
        }
        
        public void StartGame()
        {
        }

        public   void SendNeedUpdate()
        {
            Debug.Log($"[UpdateHelper]SendNeedUpdate,count:{totalFileCount},size:{totalFileSize}");
            // Rounded up to whole megabytes in the same way as the storage shortfall, so 0 bytes
            // gives 0.
            long MB = (totalFileSize + 1024 * 1024 - 1) / (1024 * 1024);
            PluginMonoSingleton<NativeInterface>.Instance.SendJSEvent("{\"event\":\"NeedUpdate\",\"count\":\"" + totalFileCount.ToString() + "\",\"size\":\"" + MB.ToString() + "\"}");

            // The first callback, confirm, starts the download check, and the second, cancel,
            // leaves the plugin game.
            BootMessageBox.ShowMessageBox("发现更新", $"本次更新共{totalFileCount}个文件,总计大小{MB}M,是否现在下载?",
                Manage.Instance.transform, () => { StartUpdate(); }, () => { Manage.Instance.ExitPluginGame(); });
        }

        
        public void SendUpdateComplete()
        {
            Debug.Log("[UpdateHelper]SendUpdateComplete");
            PluginMonoSingleton<NativeInterface>.Instance.SendJSEvent("{\"event\":\"UpdateComplete\"}");
            StartGame();
            Manage.Instance.SetFishExitButton(false);
        }
        public void SendUpdateProgress()
        {
            // The invariant culture keeps '.' as the decimal separator, so the number stays valid
            // JSON in locales that use a comma. Progress is written unquoted, unlike the other
            // events' string values.
            PluginMonoSingleton<NativeInterface>.Instance.SendJSEvent("{\"event\":\"OnUpdate\",\"progress\":" + progress.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}");
        }

    }


}
