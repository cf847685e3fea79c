/*
 * Decides whether the device has room for a download of the given byte size. It returns true when
 * nothing is needed or when free space cannot be read.
 */
using Fish;
using UnityEngine;

public class StorageSpace
{
    public static bool CheckMobileStorageSpaceEnough(long totalDownloadSize)
    {
        if (totalDownloadSize == 0) 
            return true;
        
        // 获取手机可用空间容量
        var availableSpace = Framework4Unity.Instance.sdkInterface.GetDeviceAvailableSpace();
        // 默认返回-1则表示获取失败
        if (availableSpace < 0L) 
            return true;
            
        GameLogger.Info($"Mobile free space = {availableSpace} Download total bytes = {totalDownloadSize}");
        
        // 灵动埋点 -- 存储空间不足的报警埋点
        if (availableSpace <= totalDownloadSize)
        {
            BI.Inst.ReportBi(120222,
                "FreeSpace", availableSpace,
                "NeedSpace", totalDownloadSize);
        }

        // Strictly more space is required: equal space returns false, and that case is also
        // reported by the event above.
        return availableSpace > totalDownloadSize;
    }
}
